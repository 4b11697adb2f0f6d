/*
 * Base for web social platforms: JSON from the page goes to SetPlatformInfo, and platform values
 * from the login reply go to SetPlatformServerInfo; subclasses supply both. The Execute methods
 * take the reply and the sent request, as ApiClient.CallMethodCallBack passes them. They read the
 * user list from "users" or "data", so they accept both plain object replies and wrapped array
 * replies. Each user entry may be a table of fields or a bare id.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 网页社交平台（人人、新浪、QQ）：网页 JS 传来的 JSON 参数、登录回复中的平台参数、平台 API 与新鲜事
/// </summary>
public abstract class IWebPlatform : IPlat
{
	// 新鲜事 id（xml/lang/feed）
	public const string FEED_ID_GETDOG = "get_dog";
	public const string FEED_ID_REHAB = "dog_rehabilitation";
	public const string FEED_ID_SICK = "dog_sick";
	public const string FEED_ID_GROWUP = "dog_growup";
	public const string FEED_ID_GETGIFT = "get_gift";
	public const string FEED_ID_GUIDEEND = "guide_end";
	public const string FEED_ID_ACTIVEUNLOCK = "active_unlock";
	public const string FEED_ID_BREAKRECORD = "break_record";
	public const string FEED_ID_ACHIEVEMENT = "achievement";
	public const string FEED_ID_EARN1000 = "earn_1000";

	public ApiClient ApiClient;

	protected void SetPlatData(PlatformData data)
	{
		// Replaces the static shared by all platforms, not a per-instance copy.
		PlatData = data;
	}

	public override void MsgFromPlat(string param)
	{
		// Unparsable text from the page is ignored.
		JSONObject json = JSONObject.Parse(param);
		if (json != null)
		{
			SetPlatformInfo(json);
		}
	}

	public override void PlatformServerMsg(JSONObject json)
	{
		SetPlatformServerInfo(json);
	}

	public abstract void SetPlatformInfo(JSONObject json);

	public abstract void SetPlatformServerInfo(JSONObject json);

	public abstract void PayRegOrder(string id);

	public abstract void PayRegOrderCallback(JSONObject json, JSONObject preJson);

	public virtual void GetInfo(JSONObject json)
	{
	}

	public virtual void GetFriendsId(JSONObject json)
	{
	}

	public virtual void GetFriendsInfo(JSONObject json)
	{
	}

	public virtual void PublishStatus(string status)
	{
	}

	// 自己在平台上的资料：第一个用户的 id
	public void GetInfoExecute(JSONObject json, JSONObject preJson)
	{
		ArrayList users = Users(json);
		if (users != null && users.Count > 0)
		{
			// Only the first user is used, with "uid" preferred over "id".
			platId = UserVal(users[0], "uid", "id");
		}
	}

	// 好友 id 列表，或好友资料（人人 uid/name/headurl，新浪 id/screen_name/profile_image_url），记入平台好友
	public void GetFriendsIdExecute(JSONObject json, JSONObject preJson)
	{
		// Id lists and info lists take the same path; bare ids give friends with a null name and
		// head image.
		GetFriendsInfoExecute(json, preJson);
	}

	public void GetFriendsInfoExecute(JSONObject json, JSONObject preJson)
	{
		ArrayList users = Users(json);
		if (users == null)
		{
			return;
		}
		foreach (object u in users)
		{
			PlatData.AddFrd(UserVal(u, "uid", "id"), UserVal(u, "name", "screen_name"), UserVal(u, "headurl", "profile_image_url"));
		}
	}

	public void PublishFeedExecute(JSONObject json, JSONObject preJson)
	{
		LogResult("PublishFeed", json);
	}

	public void PublishStatusExecute(JSONObject json, JSONObject preJson)
	{
		LogResult("PublishStatus", json);
	}

	private static ArrayList Users(JSONObject json)
	{
		if (json.RecdHasKey("users"))
		{
			return json.GetRecd<ArrayList>("users");
		}
		// With neither key this returns null, and the callers then do nothing.
		return json.RecdHasKey("data") ? json.GetRecd<ArrayList>("data") : null;
	}

	// 用户资料中的字段（两种平台的名字），只有 id 时就是它本身
	private static string UserVal(object user, string key, string otherKey)
	{
		Hashtable h = user as Hashtable;
		if (h == null)
		{
			// A bare entry such as 12345 yields "12345" for the id lookup and null for name and
			// head image.
			return key == "uid" ? user.ToString() : null;
		}
		// Uses key when present, otherwise otherKey even if that one is missing too.
		return CommonUtils.GetVal<string>(h, h.ContainsKey(key) ? key : otherKey);
	}

	private static void LogResult(string what, JSONObject json)
	{
		// Only replies carrying "error_code" are logged; success is silent.
		if (json.RecdHasKey("error_code"))
		{
			Debug.LogWarning("[IWebPlatform." + what + "] error_code: " + json.GetRecd<string>("error_code"));
		}
	}
}
