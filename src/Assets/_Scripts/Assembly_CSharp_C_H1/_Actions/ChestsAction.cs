/*
 * Handles the reply to opening a chest. DoProcess routes on "rm". For "0" it deducts the chest's
 * power cost, opens the park box and grants the reward chosen by "t". Any other code removes the
 * box and shows an alert picked by "rt". Rewards are items from "cd", amounts parsed from "v", a
 * property restore for the main dog, or a message only. The level-up sound plays on every success.
 */
using System;
using System.Collections;

/// <summary>
/// 开宝箱
/// </summary>
public class ChestsAction : AbstractBaseAction
{
    public ChestsAction()
    {

    }

    public override void DoProcess(JSONObject respData)
    {
        // Any "rm" other than "0" goes to Fail, including a missing value.
        var rm = respData.GetRecd<string>("rm");
        switch (rm)
        {
            case "0": DoSuccess(respData); break;
            default: Fail(respData); break;
        }
    }

    public override void DoSuccess(JSONObject respData)
    {
        base.DoSuccess(respData);
        DataFactory.MyUserData.power -= Constants.USE_POWER_CHEST;
        Park.iOpenBox();
        var t = respData.GetRecd<string>("t");
        var v = respData.GetRecd<string>("v");
        int gemv, energyv;
        switch (t)
        {
            case "1":   //1道具
                Hashtable propHt = respData.GetRecd<Hashtable>("cd");
                string itemName = string.Empty;
                foreach (DictionaryEntry entry in propHt)
                {
                    var item = BagMgr.i.AddItem(entry.Key as string,entry.Value as string);
                    if (item != null)
                    {
                        // Builds a comma-separated list of added item names and skips items
                        // AddItem returns as null; for example, two items give "A,B".
                        if (itemName != string.Empty)
                            itemName += ",";
                        itemName += item.std.name;
                    }
                }
                MsgConfirmUI.i.Alert("10021", itemName);
                break;

            case "2":   //2宝石
                gemv = int.Parse(v);
                DataFactory.MyUserData.AddGameMoney(gemv);
                MsgConfirmUI.i.Alert("10022", gemv.ToString());
                break;

            case "3":   //3游戏币
                energyv = int.Parse(v);
                DataFactory.MyUserData.AddRMBMoney(energyv);
                MsgConfirmUI.i.Alert("10023", energyv.ToString());
                break;

            case "4":   //4游戏币和游戏宝石都有
                // For type "4", "v" holds both amounts as "first,second". For example, "30,5" adds
                // 30 through AddGameMoney and 5 through AddRMBMoney.
                string[] vArr = v.Split(',');
                gemv = int.Parse(vArr[0]);
                energyv = int.Parse(vArr[1]);
                DataFactory.MyUserData.AddGameMoney(gemv);
                DataFactory.MyUserData.AddRMBMoney(energyv);
                MsgConfirmUI.i.Alert("10024", gemv.ToString(), energyv.ToString());
                break;

            case "5":   //5修复出战猫属性
                DataFactory.RevertPropertyToMax(DataFactory.MyUserData.mainDogData);
                MsgConfirmUI.i.Alert("10025");
                break;

            case "6":   //6无法比较的惊喜
                MsgConfirmUI.i.Alert("10051");
                break;
        }
        SoundManager.Instance.PlaySound("up_level", false);
    }

    private void Fail(JSONObject respData)
    {
        Park.iDelBox();
        var rt = respData.GetRecd<string>("rt");
        // An "rt" of "1" shows the power alert with the current game data's name, and "2" shows
        // alert 10012. Any other code shows nothing after the box is removed.
        switch (rt)
        {
            case "1": GameUtils.AlertPower("10013", DataFactory.MyGameData.Name); break;
            case "2": MsgConfirmUI.i.Alert("10012"); break;
        }
    }
}
