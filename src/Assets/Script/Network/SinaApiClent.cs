/*
 * Signs and sends Weibo game API calls in two steps. Each call posts the per-method parameter set
 * to the game server under "sg", after adding the session key, app key and timestamp. The server's
 * reply supplies a "signature", which is added to the set before the real request goes to the
 * endpoint registered for that method. CallMethod sends the signed set as a POST. CallGetMethod
 * turns it into a query string and sends a GET, adding order fields first for pay-token requests.
 */
using UnityEngine;
using System.Collections.Generic;

public class SinaApiClent : ApiClient
{
	
	/// <summary>
	/// Only the four methods registered in the constructor can be completed. The signature
	/// callbacks look up the endpoint by method name, and a missing name makes the Dictionary
	/// indexer throw KeyNotFoundException.
	/// </summary>
	private Dictionary<string, string> apiUrlDict = new Dictionary<string, string>();
	
	public SinaApiClent()
	{
		apiUrlDict[SinaAPIConfig.Api_GetFriends] = "http://api.weibo.com/game/1/user/friends.json";
		apiUrlDict[SinaAPIConfig.Api_GetPayOrder] = "http://api.weibo.com/game/1/pay/get_token.json";
		apiUrlDict[SinaAPIConfig.Api_AchievementsSet] = "http://api.weibo.com/game/1/achievements/set.json";
		apiUrlDict[SinaAPIConfig.Api_LeaderBoardsSet] = "http://api.weibo.com/game/1/leaderboards/set.json";
	}


	public override void AddParams(JSONObject json)
	{
		json.Add(SinaAPIValidation.PARAME_NAME_Access_String, SinaAPIValidation.GetAccessToken());
		json.Add(SinaAPIValidation.PARAME_NAME_AppKey,SinaAPIConfig.ApiKey);
		json.Add(SinaAPIValidation.PARAME_NAME_TimeStamp,SinaAPIConfig.timestamp);
	}
	public override void CallMethod(string methodName, JSONObject json, PlatformCallBack callback)
	{
		// A null json is replaced with a new object, so callers may pass null.
		if (json == null)
			json = new JSONObject();
		json.Add("m", "xl");
		json.Add("cmd", "1");
		json.Add("method", methodName);

		JSONObject sigJson = GetParams(methodName);
		AddParams(sigJson);

		if (callback != null) {
			// Null callbacks, such as those passed by SetAchievements, are not stored.
			callbackDict[methodName] = callback;
		}

		json.Add("sg", sigJson.SendDataJosn);
		HTTPBase.PostDataThread(UrlMgr.server, json, GetSigCallBack);
	}
	public override void GetSigCallBack(ResponseData data)
	{
		Debug.Log("[SinaApiClent.GetSigCallBack] data.www.text: " + data.wwwText);
		JSONObject msgJson = JSONObject.Parse(data.wwwText);
		string method = data.sendJson.GetSend<string>("method");
		JSONObject sigJson = sigJsonDict[method];
		sigJsonDict.Remove(method);
		sigJson.Add("signature", msgJson.GetRecd<string>("signature"));
		HTTPBase.PostDataThread(apiUrlDict[method], sigJson, CallMethodCallBack);
	}

	public override void CallGetMethod(string methodName, JSONObject json, PlatformCallBack callback)
	{
		if (json == null)
			json = new JSONObject();
		json.Add("m", "xl");
		// Only the pay-token method is sent with cmd "3", which tells GetSigCallBack_GET to add
		// the order fields.
		if (methodName == SinaAPIConfig.Api_GetPayOrder) {
			json.Add("cmd", "3");
		} else {
			json.Add("cmd", "1");
		}
		json.Add("method", methodName);
		
		JSONObject sigJson = GetParams(methodName);
		AddParams(sigJson);
		
		if (callback != null) {
			callbackDict[methodName] = callback;
		}
		
		json.Add("sg", sigJson.SendDataJosn);
		HTTPBase.PostDataThread(UrlMgr.server, json, GetSigCallBack_GET);
	}
	public override void GetSigCallBack_GET(ResponseData data)
	{
		Debug.Log("[SinaApiClent.GetSigCallBack_GET] data.www.text: " + data.wwwText);
		JSONObject msgJson = JSONObject.Parse(data.wwwText);
		string method = data.sendJson.GetSend<string>("method");
		JSONObject sigJson = sigJsonDict[method];
		sigJsonDict.Remove(method);
		sigJson.Add("signature", msgJson.GetRecd<string>("signature"));
		switch (data.sendJson.GetSend<string>("cmd")) {
		case "3":
			// int.Parse throws on a non-integer amount; for example, "6" becomes "600".
			int amountNum = int.Parse(msgJson.GetRecd<string> ("amount"));
			amountNum *= 100; // 以分为单位，所以要改之
			sigJson.Add ("order_id", msgJson.GetRecd<string> ("order_id"));
			sigJson.Add ("amount", amountNum.ToString());
			sigJson.Add ("desc", msgJson.GetRecd<string> ("desc"));
			sigJson.Add ("sign", msgJson.GetRecd<string> ("sign"));
			break;
		default:
			break;
		}


		// The signed set becomes the query string. data.sendJson, the request that was sent to the
		// game server, is passed along with the GET.
		string url = HTTPBase.GetGETUrl(apiUrlDict[method], sigJson);
		HTTPBase.GetDataThread(url, data.sendJson, CallMethodCallBack);
	}
}
