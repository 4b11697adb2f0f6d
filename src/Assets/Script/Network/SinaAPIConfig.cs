/*
 * Static settings for the Weibo game API: the app key, the method names that SinaApiClent maps to
 * endpoints, and the payment return address.
 */
using UnityEngine;

/// <summary>
/// S api config.
/// </summary>
public class SinaAPIConfig
{
	public SinaAPIConfig ()
	{
	}
	
	public static string ApiKey
	{
		get{return "YOUR_WEIBO_APP_KEY";}
	}
	
	public static string timestamp
	{
		// Rebuilt from DateTime.Now.Ticks on every read, so each signed request carries the
		// current time counted in 100-nanosecond ticks.
		get{return System.DateTime.Now.Ticks.ToString();}
	}

	public static string Api_GetFriends
	{
		get{return "user/friends";}
	}

	public static string  Api_GetPayOrder
	{
		get{return "pay/get_token";}
	}
	public static string Api_AchievementsSet
	{
		get{return "achievements/set";}
	}
	public static string Api_LeaderBoardsSet
	{
		get{return "leaderboards/set";}
	}

	public static string PayPostOrderBackUrl
	{
		get{return UrlMgr.server + "renren/PayOK.html";}
	}
}
