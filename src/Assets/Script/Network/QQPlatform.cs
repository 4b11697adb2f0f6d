/*
 * Connects the game to the QQ web platform through a singleton that is created on first use and
 * owns a QQApiClient and a new PlatformData. The hosting page sends JSON messages to
 * SetPlatformInfo. The "lg" message stores the four QQ login values, fills Native and LoadMgr, and
 * then starts ChkBusi. The "buyok" message forwards a request through GameUtils.SendMsg. Outgoing
 * actions go back to the page through Native.i.JSCall, either to set a cookie or to open a feed
 * dialog built from a template in IPlatform.feedDict.
 */
using UnityEngine;
using System.Security.Cryptography;

/**
 * 腾讯平台构造
 */
public class QQPlatform : IWebPlatform
{
	/**
	 * 单例对象
	 */
	static QQPlatform instance = null;
	//QQ登录参数
	public string openid;
	/// <summary>
	/// openkey, pf and pfkey, like openid above, are assigned together only by the "lg" message in
	/// SetPlatformInfo.
	/// </summary>
	public string openkey;
	public string pf;
	public string pfkey;
	
	/**
	 * 构造函数
	 */
	QQPlatform()
	{
	}

	/// <summary>
	/// 获取QQPlatform对象
	/// </summary>
	/// <returns></returns>
	public static QQPlatform GetInstance()
	{
		// The instance is built and initialised on the first request. After SubLogout sets it to
		// null, the next call builds a new one with a new API client and new platform data.
		if(instance == null)
		{
			instance = new QQPlatform();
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
		this.ApiClient = new QQApiClient();
		SetPlatData (new PlatformData ());
	}



	/// <summary>
	/// 将web的参数更新到Unity
	/// </summary>
	/// <param name="json"></param>
	public override void SetPlatformInfo (JSONObject json)
	{
		string m = json.GetRecd<string> ("m");
		Debug.Log ("QQPlatForm:" + m);
		switch (m) {
		// For "buyok", no field of the message other than "m" is read.
		case "buyok":
			GameUtils.SendMsg ("p", "qq", "req_type","1");
			break;
		case "lg":
			string openid = json.GetRecd<string> ("openid");
			string openkey = json.GetRecd<string> ("openkey");
			string pf = json.GetRecd<string> ("pf");
			string pfkey = json.GetRecd<string> ("pfkey");
			this.openid = openid;
			this.openkey = openkey;
			this.pf = pf;
			this.pfkey = pfkey;
			
			Debug.Log ("QQ user login  " + openid + " " +pf);
			// ChkBusi is called last, after every value it could need here is already in place.
			Native.i.platCmd = "201";
			Native.i.myPlat = MyPlat.WEB_QQ;
			LoadMgr.i.uId = openid;
			// The password slot holds openkey and pf joined by one space; for example, openkey
			// "abc" and pf "p1" give "abc p1".
			LoadMgr.i.uPw = openkey+" "+pf;//为了和renren区分平台做准备
			Debug.Log ("Native.i.platCmd=" + Native.i.platCmd + " Native.i.myPlat=" + Native.i.myPlat + " LoadMgr.i.uId=" + LoadMgr.i.uId);
			Native.i.ChkBusi ();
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
	}

	/// <summary>
	/// 获取用信息
	/// </summary>
	/// <param name="json"></param>
	public override void GetInfo (JSONObject json)
	{
	}

	/// <summary>
	/// 获取用户Id
	/// </summary>
	/// <param name="json"></param>
	public override void GetFriendsId (JSONObject json)
	{
	}
	public override void SetCookie (string val)
	{
		base.SetCookie (val);
		// After the base handling, the same value is passed to the page's SetUnityCookie function.
		Native.i.JSCall ("SetUnityCookie", val);
	}
	/// <summary>
	/// 获取用户的好友信息
	/// </summary>
	/// <param name="json"></param>
	public override void GetFriendsInfo (JSONObject json)
	{

	}


	/// <summary>
	/// 发布Feed
	/// </summary>
	/// <param name="feedId">Feed id.</param>
	/// <param name="argus">Argus.</param>
	public override void PublishFeed (string feedId, string[] argus)
	{
		// Returns without publishing when the template stored for feedId is null.
		if (IPlatform.feedDict [feedId] == null) {
			return;
		}

		string  message= IPlatform.feedDict [feedId].Message;
		string picture = IPlatform.feedDict[feedId].Image;

		// The link comes from the Renren config and is passed to the dialog call twice.
		string hit_url = RenrenAPIConfig.APP_URL;

		switch (feedId) 
		{
		// argus[0] is formatted into the image and is also a 1-based index into
		// Constants.DOG_NAMES, so "2" picks DOG_NAMES[1]; int.Parse throws on non-numeric input.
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
			// The whole argus array fills the template's placeholders in order: {0} from argus[0],
			// {1} from argus[1], and so on.
			message = string.Format(IPlatform.feedDict[feedId].Message,argus);
			break;
		}

		// Argument order: link, message, the template's Name, Caption, Description and
		// Action_name, the link again, then the image.
		Native.i.JSCall ("FeedDialog", 
		                         hit_url, message, IPlatform.feedDict [feedId].Name, IPlatform.feedDict [feedId].Caption, IPlatform.feedDict [feedId].Description, IPlatform.feedDict [feedId].Action_name,
		                         hit_url,picture
		                         );
	}

	/// <summary>
	/// 发布status
	/// </summary>
	/// <param name="status">Status.</param>
	public override void PublishStatus (string status)
	{
	}
	/// <summary>
	/// 服务器交易 转换成json处理
	/// </summary>
	/// <param name="data"></param>
	public void SubmitOrder(ResponseData data)
	{
		// Only logs the response text.
		Debug.Log("SubmitOrder " + data.wwwText);
	}
	public override void PayRegOrder (string id)
	{
	}

	public override void PayRegOrderCallback (JSONObject json, JSONObject preJson)
	{
	}

}
