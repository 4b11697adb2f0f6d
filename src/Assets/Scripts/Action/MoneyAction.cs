/*
 * Applies money replies and server-side VIP updates, and pages through the VIP description
 * dialogs. DoSuccess overwrites both balances and then calls ChkVIP, which PayAction also calls.
 * The static nowVIPDes is the shared page index that ShowVIPDes, DownVIP and PreVIP move between
 * dialogs.
 */
using UnityEngine;
using System.Collections;

public class MoneyAction : AbstractBaseAction
{
    public static int nowVIPDes = 0;
    /// <summary>
    /// Message ids passed to MsgConfirmUI and MsgManager. ChkVIP indexes this array directly by VIP
    /// level, so levels are expected to be within 0 to 6.
    /// </summary>
    private static string[] vipDesMsgArr = { "10179", "10172", "10173", "10174", "10175", "10176", "10177" };
    public override void DoSuccess(JSONObject json)
    {
        DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt(json.GetRecd<string>("rmb"));
        DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt(json.GetRecd<string>("gm"));
        ChkVIP(json);
    }

    public static void ChkVIP(JSONObject json)
    {
        if (json.RecdHasKey("upda"))
        {
            Hashtable updaTable = json.GetRecd<Hashtable>("upda");
            // vipLvl is read before and after vipVal and vipTestLvl are set. The alert appears
            // only when those new values change the level.
            int tOldVipLvl = DataFactory.MyUserData.vipLvl;
            DataFactory.MyUserData.vipVal = CommonUtils.GetVal<int>(updaTable, "vipv");
            DataFactory.MyUserData.vipTestLvl = CommonUtils.GetVal<int>(updaTable, "viptl");
            DataFactory.MyUserData.vipTestExpire = CommonUtils.GetVal<string>(updaTable, "vipte");
            int tNewVipLvl = DataFactory.MyUserData.vipLvl;
            if (tNewVipLvl != tOldVipLvl)
            {
                // ShowVIPDes is the alert's callback, with the new level as its parameter, so
                // confirming opens the description page for that level.
                MsgConfirmUI.i.Alert(9, ShowVIPDes, tNewVipLvl, null, null, "10178", new string[] { tNewVipLvl.ToString(), MsgManager.GetMsgContent(vipDesMsgArr[tNewVipLvl]) });
            }
            // The Park and Shop VIP displays are refreshed on every "upda", whether or not the
            // level changed.
            ParkMgr.i.UpdIVipLv();
            ShopUi.iUpdVipLv();
            if (json.RecdHasKey("mp")) {
                DataFactory.MyUserData.maxPower = CommonUtils.GetVal<int>(updaTable, "mp");
            }
        }
    }

    /// <summary>
    /// The parameter is ignored. The next page is taken from the shared index.
    /// </summary>
    public static void DownVIP(object param)
    {
        nowVIPDes++;
        ShowVIPDes(nowVIPDes);
    }

    public static void ShowVIPDes(object param)
    {
        nowVIPDes = (int)param;
        // Paging rule: the last index (6) offers only PreVIP, indexes 2 to 5 offer both
        // directions, and 0 or 1 offer only DownVIP. So from 1 there is no way back to 0.
        if (nowVIPDes >= vipDesMsgArr.Length - 1)
        {
            MsgConfirmUI.i.Alert(10, null, PreVIP, vipDesMsgArr[nowVIPDes]);
        }
        else if (nowVIPDes > 1)
        {
            MsgConfirmUI.i.Alert(9, DownVIP, PreVIP, vipDesMsgArr[nowVIPDes]);
        }
        else
        {
            MsgConfirmUI.i.Alert(11, DownVIP, null, vipDesMsgArr[nowVIPDes]);
        }
    }

    public static void PreVIP(object param)
    {
        nowVIPDes--;
        ShowVIPDes(nowVIPDes);
    }
}
