/**
 * 人人平台配置文件
 */
public class RenrenAPIConfig
{
	/// <summary>
	/// These method names are sent as the "method" parameter and also serve as keys in
	/// RenrenApiClient's per-method callback and signing dictionaries.
	/// </summary>
	public const string METHOD_USERS_GETINFO="users.getInfo";
	public const string METHOD_FRIENDS_GET = "friends.get";
	public const string METHOD_FRIENDS_GET_FRIENDS="friends.getFriends";
	
	public const string METHOD_PUBLISH_FEED="feed.publishFeed";
	public const string METHOD_PUBLISH_STATUS="status.set";
	
	/// <summary>
	/// Switches METHOD_PAY_REG_ORDER and SubmitOrder between their test and live values. Both read
	/// the flag on every access, so a change applies from the next read.
	/// </summary>
	public static bool SAND_BOX = false;
	
	public static string METHOD_PAY_REG_ORDER
	{
		get
		{
			return SAND_BOX ? "pay4Test.regOrder" : "pay.regOrder";
		}
	}
	
	public static string Format
	{
		get{return "json";}
	}
	/// <summary>
	/// Sent as api_key with every Renren request, while AppId is passed to the page's PostOrder
	/// call.
	/// </summary>
	public static string ApiKey
	{
		get{return "YOUR_RENREN_API_KEY";}
	}
	
	public static string AppId
	{
		get
		{
			return "YOUR_RENREN_APP_ID";
		}
    }
	
	public static string AuthorizationURL
	{
		get{return "https://graph.renren.com/oauth/authorize";}
	}
	
	public static string AccessURL
	{
		get{return "https://graph.renren.com/oauth/token";}
	}
	
	public static string SessionURL
	{
		get{return "https://graph.renren.com/renren_api/session_key";}
	}

	public static string RenRenAPIURL
	{
		get{return "http://api.renren.com/restserver.do";}
    }
	
	/// <summary>
	/// Both server-relative addresses are rebuilt from UrlMgr.server on each read.
	/// </summary>
	public static string CallBackURL
	{
		get { return UrlMgr.server + "renren/"; }
    }
	
	public static string PayPostOrderUrl
	{
		get{return UrlMgr.server + "renren/closewindow.html";}
	}

	/// <summary>
	/// Used as the feed link by both the Renren and QQ platforms.
	/// </summary>
	public static string APP_URL
	{
		get{ return "http://app-download.example/download/andoird.php?plat=rr";}
	}

	public static string SubmitOrder
	{
		get
		{
			return SAND_BOX ? 
            "http://app.renren.com/pay/web4test/submitOrder"
            :
            "http://app.renren.com/pay/web/submitOrder";
        }
    }
}
