/*
 * Connects the game to Renren through a singleton that is created on first use and owns a
 * RenrenApiClient. SetPlatformInfo handles messages from the hosting page: login, payment done,
 * open shop, and browser cookie. SetPlatformServerInfo handles the game server's login reply by
 * storing the session key and then requesting the friend list. Feeds, status updates and payment
 * orders are built here as per-method parameters on the API client and sent through its two-step
 * signed CallMethod. A pay order ends in PayRegOrderCallback, which passes the token and order id
 * to the page's PostOrder function.
 */
using UnityEngine;


/**
 * 人人平台构造
 */
public class RenrenPlatform : IWebPlatform
{
	/**
	 * 单例对象
	 */
	private static RenrenPlatform instance = null;
	
	/**
	 * 构造函数
	 */
	RenrenPlatform()
	{
	
	}
	
	/// <summary>
	/// 获取RenrenPlatform对象
	/// </summary>
	/// <returns></returns>
	public static RenrenPlatform GetInstance()
	{
		if(instance == null)
		{
			// A new instance created after SubLogout gets a new client, but the Renren credentials
			// stay in RenrenAPIValidation's static dictionary.
			instance = new RenrenPlatform();
			instance.Init();
		}
		return instance;
	}
	
	/// <summary>
	/// 注销登陆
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
		this.ApiClient = new RenrenApiClient();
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
		case "gt":
		case "sk":
		case "at":
			string u = json.GetRecd<string> ("data");
			Native.i.platCmd = "6";
			Native.i.myPlat = MyPlat.WEB_RR;
			// The RENREN cookie is set only when cookies are enabled in ProtocolConstants.
			if(ProtocolConstants.CookieConst.USE_COOKIE)
				HTTPBase.SetCookieVal("RENREN","web");
			// gt, sk and at are handled the same way. "data" becomes the user id, and the message
			// kind itself becomes the password, so "sk" stores uPw "sk".
			LoadMgr.i.uId = u; LoadMgr.i.uPw = m;
			// ChkBusi runs only after platCmd, the platform and the credentials are set.
			Native.i.ChkBusi();
			break;
		case "pay":
			PayAction.PayOK(null);
			break;
		case "openPay":
			// The shop opens only once the guide is over; while the guide is running, a persistent
			// notice is shown instead.
			if(!TaskManager.IsOnGuide){
				CatShopUI.OpenUIBone (null);
			}else{
				NoticeUi.iNoteForever (LocalLang.TaskConst.GUIDE_NOT_OVER);
			}
			break;
		case "GetCookie":
			HTTPClientManager.i.browserCookie = json.GetRecd<string>("data");
			Debug.Log("HTTPClientManager.browserCookie : " + HTTPClientManager.i.browserCookie);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 将server的参数更新到Unity
	/// </summary>
	/// <param name="json"></param>
	public override void SetPlatformServerInfo(JSONObject json)
	{
		// Unlike SetPlatformInfo, this reads the message kind from the sent part of the message.
		string m = json.GetSend<string> ("m");
		switch (m) {
		case "l":
			// The key string equals RenrenAPIValidation.SESSION_KEY. It has to be stored before
			// GetFriendsInfo runs, because RenrenApiClient.AddParams reads the session key when
			// the call is made.
			RenrenAPIValidation.AddField("session_key",json.GetRecd<string>("rsk"));
			//获取好友信息
			JSONObject jsonGetInfo = new JSONObject();
			GetFriendsInfo(jsonGetInfo);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 获取用信息
	/// </summary>
	/// <param name="json"></param>
	public override void GetInfo(JSONObject json)
	{
		string methodName = RenrenAPIConfig.METHOD_USERS_GETINFO;
		ApiClient.CallMethod(methodName, json, GetInfoExecute);
	}

	/// <summary>
	/// 获取用户Id
	/// </summary>
	/// <param name="json"></param>
	public override void GetFriendsId(JSONObject json)
	{
		string methodName = RenrenAPIConfig.METHOD_FRIENDS_GET;
		ApiClient.CallMethod(methodName, json, GetFriendsIdExecute);
	}
	public override void SetCookie (string val)
	{
		base.SetCookie (val);
		Native.i.JSCall ("SetUnityCookie", val);
	}
	/// <summary>
	/// 获取用户的好友信息
	/// </summary>
	/// <param name="json"></param>
	public override void GetFriendsInfo(JSONObject json)
	{
		// m and cmd "1" go to the game server with the request. The fields list is added to the
		// signing set before CallMethod sends it.
		json.Add ("m", "rr");
		json.Add ("cmd", "1");
		ApiClient.AddParam(RenrenAPIConfig.METHOD_FRIENDS_GET_FRIENDS,"fields","uid,name,headurl");
		ApiClient.CallMethod(RenrenAPIConfig.METHOD_FRIENDS_GET_FRIENDS, json ,GetFriendsInfoExecute);
	}


	/// <summary>
	/// 发布Feed
	/// </summary>
	/// <param name="feedId">Feed id.</param>
	/// <param name="argus">Argus.</param>
	public override void PublishFeed(string feedId, string[] argus)
	{
		if (IPlatform.feedDict [feedId] == null) {
			return;
		}
		string  message= IPlatform.feedDict [feedId].Message;
		string picture = IPlatform.feedDict[feedId].Image;
		
		string callId = RenrenAPIConfig.METHOD_PUBLISH_FEED;
		string hit_url = RenrenAPIConfig.APP_URL;
		switch (feedId) 
		{
		case FEED_ID_GETDOG:
			picture = string.Format (picture,argus[0]);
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
		
		// Templates flagged IsOpenDialog open the page's feed dialog; all others go directly to
		// feed.publishFeed as a signed REST call.
		if (IPlatform.feedDict[feedId].IsOpenDialog) {
			Native.i.JSCall ("FeedDialog", 
			                         hit_url, message, IPlatform.feedDict [feedId].Name, IPlatform.feedDict [feedId].Caption, IPlatform.feedDict [feedId].Description, IPlatform.feedDict [feedId].Action_name,
			                         hit_url,picture
			                         );
		} else {
			JSONObject jsonPublishFeed=new JSONObject();
			jsonPublishFeed.Add("m","rr");
			jsonPublishFeed.Add("cmd","1");
			// hit_url is used both as the feed url and as the action_link.
			ApiClient.AddParam(callId,"url",hit_url);
			ApiClient.AddParam(callId,"name",IPlatform.feedDict[feedId].Name);
			ApiClient.AddParam(callId,"description",IPlatform.feedDict[feedId].Description);
			ApiClient.AddParam(callId,"caption",IPlatform.feedDict[feedId].Caption);
			ApiClient.AddParam(callId,"action_name",IPlatform.feedDict[feedId].Action_name);
			ApiClient.AddParam(callId,"action_link",hit_url);
			ApiClient.AddParam(callId,"image",picture);
			ApiClient.AddParam(callId,"message",message);
			
			ApiClient.CallMethod(callId, jsonPublishFeed, PublishFeedExecute);
		}
	}
	
	/// <summary>
	/// 发布status
	/// </summary>
	/// <param name="status">Status.</param>
	public override void PublishStatus(string status)
	{
		// Follows the same pattern as the REST feed path: m "rr", cmd "1", and one signed status
		// parameter.
		JSONObject jsonPublishStatus=new JSONObject();

		string callId = RenrenAPIConfig.METHOD_PUBLISH_STATUS;
		jsonPublishStatus.Add("m","rr");
		jsonPublishStatus.Add("cmd","1");
		ApiClient.AddParam(callId,"status",status);
		ApiClient.CallMethod(callId,jsonPublishStatus,PublishStatusExecute);
	}
	/// <summary>
	/// 服务器交易 转换成json处理
	/// </summary>
	/// <param name="data"></param>
	public void SubmitOrder(ResponseData data)
	{
		Debug.Log("SubmitOrder " + data.wwwText);
	}
	public override void PayRegOrder (string id)
	{
		JSONObject json = new JSONObject ();
		json.Add ("m", "rr");
		// cmd "3" makes RenrenApiClient.GetSigCallBack copy the server's order_id, amount and desc
		// into the signed call. The id passed in here is sent as desc.
		json.Add ("cmd", "3");
		json.Add ("desc", id);
		
		ApiClient.CallMethod (RenrenAPIConfig.METHOD_PAY_REG_ORDER, json, PayRegOrderCallback);
	}

	public override void PayRegOrderCallback (JSONObject json, JSONObject preJson)
	{
		// token comes from the Renren reply, and order_id from the sent fields of preJson. They go
		// to the page's PostOrder in this order: app id, order id, token, PayPostOrderUrl.
		string token = json.GetRecd<string> ("token");
		
		string orderId = preJson.GetSend<string> ("order_id");
		
		string url = RenrenAPIConfig.PayPostOrderUrl;
		Native.i.JSCall ("PostOrder", RenrenAPIConfig.AppId, orderId, token, url);
	}

}
