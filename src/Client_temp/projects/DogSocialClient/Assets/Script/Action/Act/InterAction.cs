/*
 * Handles server replies to interaction requests, dispatching on the "cmd" value taken from the
 * sent part of the message. Commands "1", "3", "5", "7" and "9" go whole to InterMng, which parses
 * them itself. The other handled commands look up the InterData for the current user plus the sent
 * "di", "tu" and "tdi" values, copy received fields into it, and refresh the baby, news or friend
 * UI. On failure, cmd "103" turns the received "rt" code into an alert, and "104" resets BabyUI.
 */
using System.Collections;

/**
 * 互动活动
 * 
 */
public class InterAction : AbstractBaseAction
{
	public InterAction() {

	}


	/// <summary>
	/// Runs the base handling first, then chooses a branch by the request's cmd (GetSend), not by
	/// anything in the reply.
	/// </summary>
	public override void  DoSuccess (JSONObject json)
	{
		base.DoSuccess (json);
		
		string cmd = json.GetSend<string> ("cmd");
		InterData interD = null;

		switch (cmd) {
		case "1":
		case "5":
		case "3":
		case "7":
		case "9":
		{
			InterMng.Instance.MsgExecute (json);
		}
			break;
		case "2":
		{
			string tu = json.GetSend<string> ("tu");
			int df = json.GetSend<int> ("di");
			int tdf = json.GetSend<int> ("tdi");
			// The same lookup is used by cmds 2, 4, 103 and 106, so all of them update the one
			// shared InterData for this pair.
			interD = InterMng.Instance.GetInterData(DataFactory.MyUserId, df, tu, tdf);
			// isMy is true only when "im" is the string "1"; any other string gives false.
			interD.isMy = json.GetRecd<string> ("im") == "1";
			interD.Val = CommonUtils.ParseInt (json.GetRecd<string> ("v"));
			break;
		}
		case "4":
		{
			string tu = json.GetSend<string> ("tu");
			int df = json.GetSend<int> ("di");
			int tdf = json.GetSend<int> ("tdi");
			interD = InterMng.Instance.GetInterData(DataFactory.MyUserId, df, tu, tdf);
			interD.Val = CommonUtils.ParseInt (json.GetRecd<string> ("v"));
			interD.opt = json.GetRecd<string> ("oc");
			// After storing the value and "oc", refreshes the news UI with 5 and reloads the
			// friend list.
			NewsUI.FreshNewUI (5);
			CatInfo.FreshFriendList ();
			break;
		}
		// Only shows an alert; no data changes.
		case "100":
			MsgConfirmUI.i.Alert("10124");
			break;
		case "104":
		{
			// 结婚操作.
			ArrayList icl = json.GetRecd<ArrayList> ("bbd");
			// Runs only when the "bbd" list has entries; an empty list leaves babyList and every
			// babyTime unchanged.
			if (icl.Count > 0) {
				DataFactory.MyUserData.babyList = UserDataAction.ParseBabyData(icl);
				// The first parsed baby drives both the opened UI and which dog's babyTime is set,
				// depending on whether its userId is the current user.
				BabyData bd = DataFactory.MyUserData.babyList[0] as BabyData;
			    BabyUI.OpenUI (5, bd, true);
				if (bd.userId == DataFactory.MyUserId) {
					// 自己.
				    DataFactory.GetData<UserData> (bd.userId).GetGameData (bd.dogId).babyTime = 4321;
					if (!Global.i.IsMyRoom) {
						DataFactory.GetData<UserData> (bd.tUserId).GetGameData (bd.tDogId).babyTime = 4321;
					}
				} else {
					DataFactory.GetData<UserData> (bd.tUserId).GetGameData (bd.tDogId).babyTime = 4321;
					if (!Global.i.IsMyRoom) {
						DataFactory.GetData<UserData> (bd.tUserId).GetGameData (bd.tDogId).babyTime = 4321;
					}
				}
			}
			break;
		}
		case "103":
		{
			// 结婚操作.
			string tu = json.GetSend<string> ("tu");
			int df = json.GetSend<int> ("di");
			int tdf = json.GetSend<int> ("tdi");
			interD = InterMng.Instance.GetInterData(DataFactory.MyUserId, df, tu, tdf);
			interD.baby = CommonUtils.ParseInt (json.GetRecd<string> ("bb"));
			BabyUI.i.IsAct = false;

			GameData my = null;
			// IsBoy picks which side's GameData, userKey or tUserKey, gets its babyTime set and
			// supplies the name in the alert.
			if (interD.IsBoy) {
				my = DataFactory.GetData<GameData>(interD.userKey);
			} else {
				my = DataFactory.GetData<GameData>(interD.tUserKey);
			}
			string tn = my.Name;
			my.babyTime = 4320;
			MsgConfirmUI.i.Alert("10127", tn);
		    break;
		}
		case "106":
		{
			string tu = json.GetSend<string> ("tu");
			int df = json.GetSend<int> ("di");
			int tdf = json.GetSend<int> ("tdi");
			interD = InterMng.Instance.GetInterData(DataFactory.MyUserId, df, tu, tdf);
			// The rate is stored and pushed to BabyUI, and the rmb balance is overwritten with the
			// received "rmb".
			interD.rate = CommonUtils.ParseInt (json.GetRecd<string> ("rate"));
			BabyUI.FreshRate ( interD.rate);
			DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt(json.GetRecd<string> ("rmb"));
		    break;
		  }
		}
		
	}
	
	/// <summary>
	/// Only cmds "103" and "104" get handling beyond base.DoFail.
	/// </summary>
	public override void DoFail (JSONObject json)
	{
		base.DoFail (json);
		
		string cmd = json.GetSend <string> ("cmd");
		switch (cmd){
			case "103":
				string rt = json.GetRecd<string>("rt");
				string tu = json.GetSend<string> ("tu");
				int df = json.GetSend<int> ("di");
				int tdf = json.GetSend<int> ("tdi");
				InterData interData = InterMng.Instance.GetInterData( DataFactory.MyUserId, df, tu, tdf);
			// Any "rt" other than "2", "3" or "6" produces no alert.
			switch (rt) {
				// 只能跟同性做朋友.
				case "2":
					MsgConfirmUI.i.Alert("10133");
					break;
				// 5次接吻上限.
				case "3":
					string xc = json.GetRecd<string>("xc");
					interData.xoCnt = CommonUtils.ParseInt (xc);

					// Example: "xc" of 3 stores xoCnt 3 and the alert shows 2 (5 - 3).
					MsgConfirmUI.i.Alert("10126", (5 - interData.xoCnt).ToString ());
					BabyUI.i.IsAct = false;
					break;
				case "6":
					// Uses the xoCnt already stored on the InterData; this reply does not update
					// it.
					MsgConfirmUI.i.Alert ("10131", interData.xoCnt.ToString ());
					break;
			}
		    break;
		// A failed 104 only calls BabyUI.Unact.
		case "104":
			{
				// 结婚操作.
				BabyUI.Unact();
			}
			break;
		}
		
	}

}
