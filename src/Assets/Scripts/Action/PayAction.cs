/*
 * Handles payment replies. DoSuccess and DoFail both first clear DarkUi.i.isAct. DoSuccess then
 * dispatches on the sent "cmd": starting native payment flows, confirming purchases, and removing
 * pending local payment records. Most commands then share the "md" and VIP updates at its end. The
 * static helpers classify items as payment items by bit masks on their ids and types.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PayAction : AbstractBaseAction
{
    /// <summary>
    /// Filled by cmd "4" with the reply's order id and time, and shared statically.
    /// </summary>
    public static string nowOrderId = null;
    public static string nowOrderTime;

    /// <summary>
    /// The parameter is ignored, so this fits as a dialog callback. It sends a request with "m" set
    /// to "am" and "cmd" set to "1".
    /// </summary>
    public static void PayOK(object param)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", "am");
        jo.Add("cmd", "1");
        GameUtils.SendMsg(jo);
    }

    public override void DoSuccess(JSONObject json)
    {
        DarkUi.i.isAct = false;
        base.DoSuccess(json);
		string cmd = null;
		if(json.SendHasKey("cmd"))
		{
			cmd = json.GetSend<string>("cmd");
		}
		// A missing or empty cmd returns before the money and VIP updates at the end.
		if(CommonUtils.IsEmpty(cmd))
		{
			return;
		}
        string rcode = null;
        if(json.RecdHasKey("rs"))
		{
        	rcode = json.GetRecd<string>("rs");
		}
        string pay_plat = null;
        switch(cmd)
        {
            case "4"://网站兑换
                string jsdata = json.GetRecd<string>("ylprd");
                jsdata = CommonUtils.URLDecode(jsdata);
                string orderId = json.GetRecd<string>("ymoi");
                string orderTime = json.GetRecd<string>("ymot");
                nowOrderId = orderId;
                nowOrderTime = orderTime;
                Debug.Log("data = " + jsdata);
                Debug.Log("orderId = " + orderId);
                Debug.Log("orderTime = " + orderTime);
                Native.i.CallNative("pay",jsdata,orderId,orderTime);
                // This branch returns, so the "md" and VIP handling at the end is skipped for cmd
                // "4".
                return;
            case "yl":
                if (json.RecdHasKey("upda"))
                {
                    Hashtable updaTable = json.GetRecd<Hashtable>("upda");
                    DataFactory.MyUserData.vipVal = CommonUtils.GetVal<int>(updaTable, "vipv");
                    DataFactory.MyUserData.maxPower = CommonUtils.GetVal<int>(updaTable, "mp");
                }
                break;
            case "5"://oppo
                // The ShopItem object is read back from the sent data, so the request must have
                // carried it.
                ShopItem curitem = json.GetSend<ShopItem>("ShopItem");
                string orderid = json.GetRecd<string>("order_id");
                string notify = UrlMgr.server+"oppo/oppopay.php";
                string des = curitem.std.des;
                string name = curitem.std.name;
                string amount = curitem.std.amount;
                Debug.Log("orderID &&&&&&&& "+orderid);
                Debug.Log("url &&&&&&&& "+notify);
                Debug.Log("prduce &&&&&&&& "+des);
                Debug.Log("name &&&&&&&& "+name);
                Debug.Log("amount &&&&&&&& "+amount);
                Native.i.DoOppoBuy(amount,notify,orderid,des,name,"1","1");
                break;
            case "1"://购买
                // Only rs "2" is handled. Any other rcode, or a missing one, skips straight to the
                // shared updates.
                switch (rcode)
                {
                    case "2"://成功
                        string t_iId = json.GetRecd<string>("i");
                        StdItem t_std = ItemMgr.i[t_iId];
                        MsgConfirmUI.i.Alert("10028", new string[] { t_std.name });
                        // ChkVIP runs again at the end. The second call reads the level this call
                        // already stored, so with the same "upda" the level-change alert appears
                        // only once.
                        MoneyAction.ChkVIP(json);
                        if (json.SendHasKey("pay_plat"))
                        {
                            pay_plat = json.GetSend<string>("json_str");
                            PayFileOpt.i.Remove("iPhone", pay_plat);
                            PayFileOpt.i.SaveFileOpt();
                        }
                        break;
                    default:
                        break;
                }
                break;
            // androidpay回调
            case "gg":
                Debug.Log("gg pay add bone success : " + json.ToString());
                pay_plat = json.GetSend<string>("json_str");
                PayFileOpt.i.Remove("android",pay_plat);
                PayFileOpt.i.SaveGGOpt();
				Native.i.CallNative("PaySuccess",json.GetSend<string>("pm"));
                break;
			case "kr":
				pay_plat = json.GetSend<string>("json_str");
				PayFileOpt.i.Remove("kr",pay_plat);
				PayFileOpt.i.SaveKROpt();
				break;
			case "qq":
				string reqType = json.GetSend<string>("req_type");
				switch(reqType)
				{
				case "1"://扫码拿参数
					break;
				}
				break;
        }

        // Reached for every cmd except "4" and an empty cmd.
        if (json.RecdHasKey("md"))
        {
            Hashtable mdTable = json.GetRecd<Hashtable>("md");
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(mdTable, "rmb");
            DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt(json.GetRecd<string>("gm"));
        }
        MoneyAction.ChkVIP(json);
    }

    // 购买道具存储在本地的数据
    private void RemovePayRecode(JSONObject json)
    {
        if (json.SendHasKey("pay_plat"))
        {
            string pay_plat = json.GetSend<string>("json_str");
            PayFileOpt.i.Remove("iPhone", pay_plat);
            PayFileOpt.i.SaveFileOpt();
        }
    }

    public override void DoFail(JSONObject json)
    {
        DarkUi.i.isAct = false;
        base.DoFail(json);
        string rRcode = json.GetRecd<string>("rs");
        // Codes "3" to "6" all show alert 10029, but only "3" also removes the stored payment
        // record. Other codes show nothing.
        switch (rRcode)
        {
            case "3"://未知
                MsgConfirmUI.i.Alert("10029");
                RemovePayRecode(json);
                break;
            case "5"://不存在
                MsgConfirmUI.i.Alert("10029");
                break;
            case "6":
                MsgConfirmUI.i.Alert("10029");
                break;
            case "4":
               MsgConfirmUI.i.Alert("10029");
               break;
        }
    }

    public static bool IsPayItem(BaseItem item)
    {
        // The mask keeps bits 12 to 30 of nId. For example, 0x601FF123 masks to 0x601FF000 and
        // counts as bone-to-money, while 0x60100005 masks to 0x60100000 and counts as a pay item.
        return IsBone(item) && (item.nId & 0x7FFFF000) != 0x601FF000;
    }

    public static bool IsBoneToMoney(BaseItem item)
    {
        return IsBone(item) && (item.nId & 0x7FFFF000) == 0x601FF000;
    }

    public static bool IsBone(BaseItem item)
    {
        // Type must equal 0x60000000 exactly, and sub must be neither of the two excluded values.
        return item.type == 0x60000000 && item.sub != 0x60200000 && item.sub != 0x60300000;
    }
}
