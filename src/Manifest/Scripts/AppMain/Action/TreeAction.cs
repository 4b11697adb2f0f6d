/*
 * Handles tree replies by the sent "cmd". On success it stores returned tree data for the user the
 * request targeted and passes shake or fruit results to TreeMgr. On failure it maps a per-command
 * result code to an alert.
 */
using System.Collections;
using UnityEngine;

public class TreeAction: AbstractBaseAction {

	public TreeAction(){}

	public override void DoSuccess(JSONObject json){
		base.DoSuccess(json);
		Hashtable upda = null;
		string flag = json.GetSend<string>("cmd");
		
		
		switch(flag){
		
		case "1":
			upda = json.GetRecd<Hashtable>("upda");
			string uid1 = json.GetSend<string>("t_u");
			// Tree data goes into the current user's record when the target id is theirs,
			// otherwise into the other user's record, before TreeMgr refreshes from it.
			if(uid1 == DataFactory.MyUserId)
			{
				UserDataAction.ParseTreeData(DataFactory.MyUserData,upda);
			}else{
				UserDataAction.ParseTreeData(DataFactory.OUserData,upda);
			}
			TreeMgr.i.SetOwnerTreeData();
			break; 
		case "2":
			TreeMgr.i.DealShakeTreeRS(json);
			break;
		case "3":
			upda = json.GetRecd<Hashtable>("upda");
			// Same routing as cmd "1", but the target id is sent as "foid", and the fruit result
			// is handled only after the tree data is refreshed.
			string uid2 = json.GetSend<string>("foid");
			if(uid2 == DataFactory.MyUserId)
			{
				UserDataAction.ParseTreeData(DataFactory.MyUserData,upda);
			}else{
				UserDataAction.ParseTreeData(DataFactory.OUserData,upda);
			}
			TreeMgr.i.SetOwnerTreeData();
			TreeMgr.i.DealFruitRS(json);
			break;
		}
	}
	
	public override void DoFail(JSONObject json)
	{
		base.DoFail(json);
		string flag = json.GetSend<string>("cmd");
		// Each command reads its own received key (rt, srt, frt); a missing key or an unlisted
		// code shows no alert.
		switch(flag){
		
		case "1":
			Debug.Log("浇水错误");
			if(json.RecdHasKey("rt"))
			{
				string rt = json.GetRecd<string>("rt");
				switch(rt)
				{
				case "3":
					MsgConfirmUI.i.Alert("10240");
					break;
				case "4":
					MsgConfirmUI.i.Alert("10239");
					break;
				case "5":
					MsgConfirmUI.i.Alert("10238");
					break;
				}
			}
			break; 
		case "2":
			Debug.Log("摇树错误");
			if(json.RecdHasKey("srt"))
			{
				string rt = json.GetRecd<string> ("srt");
				switch(rt)
				{
				
				case "9":
					MsgConfirmUI.i.Alert("10244");
					break;
				case "10":
					MsgConfirmUI.i.Alert("10241");
					break;
				case "11":
					MsgConfirmUI.i.Alert("10243");
					break;
				}
			}
			break;
		case "3":
			if(json.RecdHasKey("frt"))
			{
				string rt =json.GetRecd<string>("frt");
				switch(rt)
				{
				case "frp":
					MsgConfirmUI.i.Alert("10249");
					break;
				case "frot":
					MsgConfirmUI.i.Alert("10250");
					break;
				}	
			}
			break;
		}
	}
}
