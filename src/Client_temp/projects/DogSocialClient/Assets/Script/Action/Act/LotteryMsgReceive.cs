/*
 * Handles lottery and activity replies, dispatching on the sent "cmd". For cmd "1", each optional
 * section of the reply is applied only when its key is present: the final wheel index, money, a
 * won item and user property updates. Cmds "2" and "3" are passed whole to NActivityMgr for
 * parsing.
 */
using System.Collections;

/// <summary>
/// 抽奖 对应的action
/// </summary>
public class LotteryMsgReceive:AbstractBaseAction
{
	public LotteryMsgReceive ()
	{

	}
	
	public override void  DoSuccess (JSONObject json)
	{
		base.DoSuccess (json);
		base.DoSuccess (json);
		
		Debug.Log("[LotteryMsgReceive]  成功收到活动消息");

		string cmd = json.GetSend<string>("cmd");
		Debug.Log("[LotteryMsgReceive]  cmd " + cmd);
		
		switch(cmd){
		case "1":
			if(json.RecdHasKey("lndex")){
				// The final index is set through a static method, while the money goes to the
				// LotteryPanelCtrl instance.
				int window_index = json.GetRecd<int>("lndex");
				LotteryPanelCtrl.SetFinalIndex(window_index);
			}
			
			if(json.RecdHasKey("md")){
				Hashtable mdata = json.GetRecd<Hashtable>("md");
				
				if(mdata != null)
				{	
					LotteryPanelCtrl.i.SetMoney (mdata);
				}
			}
			
			if(json.RecdHasKey("bd")){
				Debug.Log("得到物品");

				Hashtable itemdata = json.GetRecd<Hashtable>("bd");
				// The item id "i" and index "idx" from "bd" are both passed to BagMgr.AddItem.
				string itemID = CommonUtils.GetVal<string>(itemdata, "i");
				Debug.Log("itemID ==            " + itemID);
				string idx= CommonUtils.GetVal<string>(itemdata, "idx");
				Debug.Log("idx ==               " + idx);
				
				BagMgr.i.AddItem(itemID,idx);
			}
			
			
			if(json.RecdHasKey("upda")){
				Hashtable upda = json.GetRecd<Hashtable>("upda");
				// "upda" is parsed into the current user's data.
				UserDataAction.ParseUserPropData(DataFactory.MyUserData,upda);
			}
			
			break;
		case "2":
			{
				NActivityMgr.i.ParseInitMsg(json);
			}
			break;
		case "3"://代领物品的客户端数据
		{
			NActivityMgr.i.ParseGetMsg(json);
			
			break;
		}
		default:
			break;
		}
	}

	public override void  DoFail (JSONObject json)
	{
		base.DoSuccess (json);
		
		if(json.RecdHasKey("rt")){
		}
	}

}
