/*
 * Handles replies to a watering request. On success it only defers to the base handler. On failure
 * it maps the reply's "rt" code to one of three alerts.
 */
using UnityEngine;

public class WateringAction : AbstractBaseAction
{

    #region implemented abstract members of AbstractBaseAction
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoSuccess(json);
        // A missing "rt", or a code other than "3", "4" or "5", shows no alert.
        if (json.RecdHasKey("rt"))
        {
            string rt = json.GetRecd<string>("rt");
            switch (rt)
            {
                case "3":
                    MsgConfirmUI.i.Alert("10240", new string[0]);
                    break;
                case "4":
                    MsgConfirmUI.i.Alert("10239", new string[0]);
                    break;
                case "5":
                    MsgConfirmUI.i.Alert("10238", new string[0]);
                    break;
            }
        }
    }
    #endregion
}
