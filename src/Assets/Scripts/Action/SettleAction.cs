/*
 * An "rm" of "0" goes to MoneyManager.RetSuccess. Any other value, including a missing one, goes
 * to RetFail.
 */
using UnityEngine;

public class SettleAction : AbstractBaseAction
{
    public override void DoProcess(JSONObject respData)
    {
       switch (respData.GetRecd<string>("rm"))
        {
            case "0":
                MoneyManager.Instance.RetSuccess(respData);
                break;
            default:
                MoneyManager.Instance.RetFail(respData);
                break;
        }
    }
}
