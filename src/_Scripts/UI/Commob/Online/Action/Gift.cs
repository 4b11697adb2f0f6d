/*
 * Handles server replies to gift requests, branching on the "cmd" value of the sent request:
 * loading gift data, sending a message or a gift, receiving or accepting a gift, and an
 * interaction update. Received gifts set the player's money, add bag items and set the leaf count.
 * Accepting also stores the option code from the reply in InterMng's interaction data, then
 * refreshes the friend list and news view. Failure replies are handled only when they carry "rt".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GiftAction : AbstractBaseAction
{
	private static IDictionary<string,int> getList = new  Dictionary<string, int > (){
        { SysConfig.CMD, 0 },
    { SysConfig.STARTPOS , 0 },
    { SysConfig.NUM , 0 },
    { SysConfig.TYPE , 0 } ,
    { SysConfig.SUBTYPE , 0 },
    { SysConfig.T_USER_ID , 0 }
	};

    private static IDictionary<string, int> del_use_json = new Dictionary<string, int>() {
            {SysConfig.CMD,0},
            {SysConfig.ID,0},
            {SysConfig.TYPE,0},
            {SysConfig.SUBTYPE,0}
		};

	private static IDictionary<string, int> add_use_json = new Dictionary<string, int>() {
			{SysConfig.CMD,0},
			{SysConfig.SRC,0},
			{SysConfig.TYPE,0},
			{SysConfig.SUBTYPE,0},
			{SysConfig.DEVICE_ID,0}
		};

    public GiftAction()
	{
	}

	public override void DoSuccess(JSONObject json)
	{
        base.DoSuccess(json);

        // cmd is taken from the sent request, not the reply.
        string cmd = json.GetSend<string>("cmd");

        switch (cmd)
        {
            case "1":
                GiftManager.i.ParseGiftDatas(json);
                break;
            case "4":
                SendMsgSuccess();
                break;
            // Commands 2, 10 and 11 share one send handler.
            case "2":
            case "10":
            case "11":
                GiftSend(json);
                break;
            case "3":
                GiftRec(json);
                break;
            case "6":
                Accept(json);
                break;
            // The interaction is found from the player's id, "di", and the friend's "u" and "tdi"
            // in the sent request. Its opt is then remapped: "2" or "3" become "1", "5" or "6"
            // become "4", and any other value is left unchanged.
            case "9":
                string friendUserId = json.GetSend<string>("u");
                int my_di = json.GetSend<int>("di");
                int t_di = json.GetSend<int>("tdi");
                InterData data = InterMng.Instance.GetInterData(DataFactory.MyUserId, my_di, friendUserId, t_di);
                switch (data.opt)
                {
                    case "2":
                    case "3":
                        data.opt = "1";
                        break;
                    case "5":
                    case "6":
                        data.opt = "4";
                        break;
                }
             
                MsgConfirmUI.i.Alert("10115");
                NewsUI.FreshNewUI(5);
                CatInfo.FreshFriendList();
                break;
        }
	}


    private void SendMsgSuccess()
    {
        GiftUI.i.ShowSendMsgSuccessUI();
    }

	/// <summary>
	/// Achievements are parsed first. "gm" and "rmb" in the reply are string totals that replace
	/// the player's money; they are not added to it. The UI steps run only when GiftUI exists.
	/// </summary>
	private void GiftSend(JSONObject json)
	{
        AchieveManager.ParseSomeTypeAchieve(json);
        if (GiftUI.i != null)
        {
            GiftUI.i.ShowSendSuccessUI();
        }
		DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt(json.GetRecd<string>("gm"));
		DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt(json.GetRecd<string>("rmb"));
        if (GiftUI.i != null)
        {
            GiftUI.i.FreshMoney();
        }
	}

	/// <summary>
	/// Applies the same reward handling as GiftRec first, then stores the reply's "oc" as the
	/// interaction's opt.
	/// </summary>
	private void Accept(JSONObject json)
	{
        GiftRec(json);
        string tUserId = json.GetSend<string>("u");
        int divMyIid = json.GetSend<int>("di");
        int divTIid = json.GetSend<int>("tdi");
        string opt = json.GetRecd<string>("oc");

        InterData data = InterMng.Instance.GetInterData(DataFactory.MyUserId, divMyIid, tUserId, divTIid);
        data.opt = opt;

        CatInfo.FreshFriendList();

        NewsUI.FreshNewUI(5);
	}


	/// <summary>
	/// Each block runs only when its key is in the reply. "md" holds money totals as strings, "bd"
	/// is a list of items each with "i" and "idx", and "upda" sets the leaf count from "cl". A
	/// top-level "i" and "idx" pair adds one more item.
	/// </summary>
	private void GiftRec(JSONObject json)
	{
		if(json.RecdHasKey("md"))
		{
			Hashtable mdHashTable = json.GetRecd<Hashtable>("md");
			DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt((string)mdHashTable["rmb"]); 
			DataFactory.MyUserData.gameMoney  = CommonUtils.ParseInt((string)mdHashTable["gm"]);
        }
		if(json.RecdHasKey("bd"))
		{
			ArrayList bd = json.GetRecd<ArrayList>("bd");
            foreach (Hashtable table in bd)
            {
                string itemId = CommonUtils.GetVal<string>(table, "i");
                string idx = CommonUtils.GetVal<string>(table, "idx");
                AddGiftItem(itemId, idx);
            }
		}
		if(json.RecdHasKey("upda"))
		{
            Hashtable updt = json.GetRecd<Hashtable>("upda");
			DataFactory.MyUserData.prop.m_nLeaf = CommonUtils.GetVal<int>(updt, "cl");
		}
        if (json.RecdHasKey("i"))
        {
            string itemId = json.GetRecd<string>("i");
            string idx = json.GetRecd<string>("idx");

            AddGiftItem(itemId, idx);
        }
	}
	/// <summary>
	/// BagMgr.AddItem returning null means nothing was added, so the method stops there. Items with
	/// either of the two listed sub values are also placed into the scene.
	/// </summary>
	private void AddGiftItem(string itemId,string idx)
	{
        BagItem bagItem = BagMgr.i.AddItem(itemId, idx);
        if (bagItem == null)
        {
            return;
        }
		
		if(bagItem.sub==541065216 || bagItem.sub==1346371584)
		{
			GameUtils.AddItemToScene(bagItem);
		}
	}

	/// <summary>
	/// Only replies that carry "rt" are handled. rt "2" marks the interaction as accepted and
	/// stores the decoded "n" nickname before alerting.
	/// </summary>
	public override void DoFail(JSONObject json)
	{
        if (json.RecdHasKey("rt"))
        {
            string rt = json.GetRecd<string>("rt");
            int di, tdi;
            string u;
            switch (rt)
            {
                case "1":
					MsgConfirmUI.i.Alert ("10095");
                    break;
                case "2":
                    di = json.GetSend<int>("di");
                    u = json.GetSend<string>("u");
                    tdi = json.GetSend<int>("tdi");
                    InterMng.Instance.SetAccept(di, u, tdi, true);
                    string nickname = CommonUtils.Base64Decode(json.GetRecd<string>("n"));
                    InterMng.Instance.SetAcceptName(di, u, tdi, nickname);
					MsgConfirmUI.i.Alert ("10106", nickname);
                    CatInfo.FreshFriendList();
                    NewsUI.FreshNewUI(5);
                    break;
                case "3":
                    u = json.GetSend<string>("u");
                    di = json.GetSend<int>("di");
                    tdi = json.GetSend<int>("tdi");
                    // For rt "3", no alert is shown when no interaction data exists for these ids.
                    InterData interData = InterMng.Instance.GetInterData(DataFactory.MyUserId, di, u, tdi);
                    if (interData == null)
                    {
                        return;
                    }
                    nickname = CommonUtils.Base64Decode(json.GetRecd<string>("n"));
					MsgConfirmUI.i.Alert ("10120", interData.tUserName, nickname);
                    break;
            }
        }	
	}
}
