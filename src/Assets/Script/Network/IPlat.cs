/// <summary>
/// 运行平台。没有社交平台的版本就用它本身；渠道 SDK（360、米努、OPPO、人人、91）的登录结果
/// {"m":"login","rs":"1","id":平台 id,"token":令牌} 经 MsgFromPlat 传来，随后用它登录游戏
/// </summary>
public class IPlat
{
	/// <summary>
	/// Static, so every platform instance shares it; IWebPlatform.SetPlatData and
	/// IPlatform.LogoutGC replace it.
	/// </summary>
	public static PlatformData PlatData = new PlatformData();	// 平台上的好友

	public string platId;
	public string platToken;

	public virtual void SetCookie(string val)
	{
	}

	// 登录回复中的平台参数
	public virtual void PlatformServerMsg(JSONObject json)
	{
	}

	public virtual void MsgFromPlat(string param)
	{
		JSONObject json = JSONObject.Parse(param);
		// Login goes ahead only for a parsed message with m "login" and rs "1"; anything else is
		// ignored without a message.
		if (json == null || !json.RecdHasKey("m") || json.GetRecd<string>("m") != "login"
			|| json.GetRecd<string>("rs") != "1")
		{
			return;
		}
		platId = json.GetRecd<string>("id");
		platToken = json.GetRecd<string>("token");
		// Set before ReqLogin so the login request knows the channel.
		LoginAction.i.tempPlat = SwithPlat.ChannelPlat();
		LoginAction.i.ReqLogin(false, platId, platToken);
	}

	// 人人安卓渠道用 SDK 的新鲜事对话框，其它版本没有可发的平台
	public virtual void PublishFeed(string feedId, params string[] argus)
	{
		// The FeedDict indexer returns null for an unknown id, so this check covers missing feeds.
		IPlatform.Feed feed = IPlatform.feedDict[feedId];
		if (feed == null || !SwithPlat.IsRenrenPlat())
		{
			return;
		}
		string url = Constants.rrIvtUrl;
		// argus fill the {0}… placeholders in both Image and Message; the invite url is passed
		// twice.
		MobileNative.i.FeedDialog(feed.Name, feed.Description, url, string.Format(feed.Image, argus),
			feed.Caption, feed.Action_name, url, string.Format(feed.Message, argus));
	}

	// 问服务器平台好友中谁也在玩（m=u cmd=7，"pis" 为平台 id 列表，回复由 ParkMgr 处理）
	public static void ChkPlatFrds()
	{
		string ids = PlatData.GetIds();
		// No request is sent when there are no platform friend ids.
		if (ids.Length > 0)
		{
			GameUtils.SendMsg("u", "7", "pis", ids);
		}
	}
}
