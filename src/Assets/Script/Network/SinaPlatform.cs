/*
 * Connects the game to Weibo through a singleton that is created on first use and owns a
 * SinaApiClent. The page's "as" message stores the session key from "xlsk" in SinaAPIValidation
 * and starts login through Native. The game server's "l" reply stores the uid and requests the
 * friend list. Every Weibo call here goes through CallGetMethod, so each one is signed by the game
 * server and then sent as a GET. Payment ends in a page PostOrder call, while achievements and
 * leaderboard scores are reported with no callback.
 */
using UnityEngine;

public class SinaPlatform : IWebPlatform
{
	/**
	 * 单例对象
	 */
	static SinaPlatform instance = null;

	/**
	 * 构造函数
	 */
	SinaPlatform()
	{
	}

	/// <summary>
	/// 获取SinaPlatform对象
	/// </summary>
	/// <returns></returns>
	public static SinaPlatform GetInstance()
	{
		if(instance == null)
		{
			instance = new SinaPlatform();
			instance.Init();
		}
		return instance;
	}

	/// <summary>
	/// logout
	/// </summary>
	public static void SubLogout()
	{
		instance = null;
	}

	/// <summary>
	/// 初始化
	/// </summary>
	private void Init()
	{
		this.ApiClient = new SinaApiClent();
		SetPlatData (new PlatformData ());
	}

	/// <summary>
	/// 将web的参数更新到Unity
	/// </summary>
	/// <param name="json"></param>
	public override void SetPlatformInfo (JSONObject json)
	{
		string m = json.GetRecd<string> ("m");
		switch (m) {
		case "as":
			string u = json.GetRecd<string> ("data");
			// The session key is stored before ChkBusi, so later signed calls carry it through
			// AddParams. The message kind "as" itself becomes the password.
			SinaAPIValidation.AddField(SinaAPIValidation.PARAME_NAME_Access_String,json.GetRecd<string>("xlsk"));
			Native.i.platCmd = "7";
			Native.i.myPlat = MyPlat.WEB_SINA;
			LoadMgr.i.uId = u; LoadMgr.i.uPw = m;
			Native.i.ChkBusi();
			break;
		case "openPay":
			if(!TaskManager.IsOnGuide){
				CatShopUI.OpenUIBone (null);
			}else{
				NoticeUi.iNoteForever (LocalLang.TaskConst.GUIDE_NOT_OVER);
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 将server的参数更新到Unity
	/// </summary>
	/// <param name="json"></param>
	public override void SetPlatformServerInfo (JSONObject json)
	{
		string m = json.GetSend<string> ("m");
		switch (m) {
		case "l":
			SinaAPIValidation.AddField (SinaAPIValidation.PARAME_NAME_Sina_ID, json.GetRecd<string> ("uid"));
			GetFriendsInfo();
			break;
		default:
			break;
		}
	}
	
	private void GetFriendsInfo()
	{
		string methodName = SinaAPIConfig.Api_GetFriends;
		// count "200" and trim "1" stay in the client's signing set for this method until
		// CallGetMethod signs and sends them.
		ApiClient.AddParam(methodName,"count","200");
		ApiClient.AddParam(methodName,"trim","1");
		ApiClient.CallGetMethod(methodName, null , GetFriendsInfoExecute);
	}

	public override void PublishFeed(string feedId, string[] argus)
	{
		if (IPlatform.feedDict [feedId] == null) {
			return;
		}
		
		string  message= IPlatform.feedDict [feedId].Message;
		string picture = IPlatform.feedDict[feedId].Image;
		
		// Weibo feeds link to Constants.sinaAppUrl and always open the page's dialog.
		string hit_url = Constants.sinaAppUrl;
		switch (feedId) 
		{
		case FEED_ID_GETDOG:
			picture = string.Format (picture,argus[0]);
			// argus[0] is a 1-based dog index; for example, "1" selects DOG_NAMES[0].
			message = string.Format(message,Constants.DOG_NAMES[int.Parse(argus[0])-1]);
			break;
		case FEED_ID_ACHIEVEMENT:
			message = string.Format (message, argus[0]);
			picture = string.Format (picture,argus[1]);
			break;
		case FEED_ID_GROWUP:
		case FEED_ID_SICK:
		case FEED_ID_REHAB:
			message = string.Format(IPlatform.feedDict[feedId].Message,argus[0]);
			break;
		case FEED_ID_GETGIFT:
			message = string.Format(IPlatform.feedDict[feedId].Message,argus[0],argus[1]);
			picture = string.Format (picture,argus[2]);
			break;
		case FEED_ID_BREAKRECORD:
			message = string.Format(IPlatform.feedDict[feedId].Message,argus[0],argus[1]);
			break;
		case FEED_ID_GUIDEEND:
			message = string.Format(IPlatform.feedDict[feedId].Message,argus[0]);
			break;
		case FEED_ID_EARN1000:
			message = string.Format(IPlatform.feedDict[feedId].Message,argus[0],argus[1]);
			break;
		case FEED_ID_ACTIVEUNLOCK:
			message = string.Format(IPlatform.feedDict[feedId].Message,argus[0]);
			picture = string.Format (picture,argus[1]);
			break;
		default:
			message = string.Format(IPlatform.feedDict[feedId].Message,argus);
			break;
		}
		Native.i.JSCall ("FeedDialog", 
		                         hit_url, message, IPlatform.feedDict [feedId].Name, IPlatform.feedDict [feedId].Caption, IPlatform.feedDict [feedId].Description, IPlatform.feedDict [feedId].Action_name,
		                         hit_url,picture
		                         );
	}

	public override void PayRegOrder (string id)
	{
		string methodName = SinaAPIConfig.Api_GetPayOrder;
		JSONObject json = new JSONObject ();
		// The id is sent as desc to the game server, whose reply supplies the order_id, amount and
		// desc used in the signed GET.
		json.Add ("desc", id);
		
		ApiClient.CallGetMethod (methodName, json, PayRegOrderCallback);
	}
	
	public override void PayRegOrderCallback (JSONObject json, JSONObject preJson)
	{
		// An error reply from Weibo shows a pay error notice and stops before any page call is
		// made.
		if(json.RecdHasKey("error_code"))
		{
			NoticeUi.iNote (LocalLang.CommConst.PAY_ERROR);
			return;
		}
		string token = json.GetRecd<string> ("token");
		
		string orderId = preJson.GetSend<string> ("order_id");
		string desc = preJson.GetSend<string> ("desc");
		string amount = preJson.GetSend<string> ("amount");
		// Arguments go to the page in this order: return URL, order id, desc, amount, token.
		Native.i.JSCall ("PostOrder", SinaAPIConfig.PayPostOrderBackUrl, orderId, desc, amount,token);
	}		

	/// <summary>
	/// 设置成就
	/// </summary>
	/// <param name="AchieveID">成就ID.</param>
	/// <param name="AchieveLevel">成就等级（成就级数）.</param>
	public void SetAchievements (int AchieveID,int AchieveLevel)
	{
		// The id is "1", then the level minus one, then the achievement id. For example, id 5 at
		// level 3 gives "125", and id 12 at level 1 gives "1012".
		string achv_id = "1" + (AchieveLevel - 1).ToString () + AchieveID.ToString ();
		string methodName = SinaAPIConfig.Api_AchievementsSet;
		ApiClient.AddParam (methodName, "achv_id", achv_id);
		// No callback is registered for this call.
		ApiClient.CallGetMethod (methodName, null, null);
	}
	
	/// <summary>
	/// 设置排行榜成绩
	/// </summary>
	/// <param name="lev">成绩.</param>
	public void SetTopRank (int lev)
	{
		string methodname = SinaAPIConfig.Api_LeaderBoardsSet;
		//设置刷新排行榜
		ApiClient.AddParam (methodname, "rank_id", "1");
		// Always reports to leaderboard "1", with the score sent as its decimal string.
		ApiClient.AddParam (methodname, "value", lev.ToString ());
		ApiClient.CallGetMethod (methodname, null, null);
	}
}
