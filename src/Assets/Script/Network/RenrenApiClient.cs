/*
 * Signs and sends Renren REST calls in two steps. CallMethod adds the method name and fixed
 * parameters to the per-method signing set, posts that set to the game server under "sg", and
 * remembers the callback. GetSigCallBack takes the server's "sig" and, for pay orders, adds the
 * order fields. It then posts the signed set to the Renren REST endpoint, and the reply goes to
 * CallMethodCallBack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// 人人平台API数据请求
/// </summary>
public class RenrenApiClient :ApiClient
{
	public RenrenApiClient ()
	{
		
	}
	
	public override void AddParams(JSONObject json)
	{
		json.Add("api_key",RenrenAPIConfig.ApiKey);
		json.Add("v","1.0");
		// The session key is read at call time, so it is empty until login has stored one.
		json.Add("session_key",new RenrenAPIValidation().GetSessionKey());
		json.Add("format",RenrenAPIConfig.Format);
	}

	public override void CallMethod(string methodName, JSONObject json, PlatformCallBack callback)
	{
		json.Add("method", methodName);
		JSONObject sigJson = AddParam(methodName, "method", methodName);
		AddParams(sigJson);
		
		if (callback != null) {
			// Only one callback is kept per method name; a second call for the same method made
			// before the reply arrives replaces it.
			callbackDict[methodName] = callback;
		}
		
		json.Add("sg", sigJson.SendDataJosn);
		Debug.Log("[RenrenApiClient.CallMethod] methodName: " + methodName);
		HTTPBase.PostDataThread(UrlMgr.server, json, GetSigCallBack);
	}


	public override void GetSigCallBack(ResponseData data)
	{
		Debug.Log("[RenrenApiClient.GetSigCallBack] data.www.text: " + data.wwwText);
		JSONObject msgJson = JSONObject.Parse(data.wwwText);
		string method = data.sendJson.GetSend<string>("method");
		
		JSONObject sigJson = sigJsonDict[method];
		// The signing set is taken out of the dictionary here, once its request is being built.
		sigJsonDict.Remove(method);
		sigJson.Add("sig", msgJson.GetRecd<string>("sig"));

		switch (data.sendJson.GetSend<string>("cmd")) {
		// cmd "3" is set by RenrenPlatform.PayRegOrder. In that case the server's order_id, amount
		// and desc join the signed set.
		case "3": // cmd = 3
			sigJson.Add("order_id", msgJson.GetRecd<string>("order_id"));
			sigJson.Add("amount", msgJson.GetRecd<string>("amount"));
			sigJson.Add("desc", msgJson.GetRecd<string>("desc"));
			break;
		default:
			break;
		}
		
		HTTPBase.PostDataThread(RenrenAPIConfig.RenRenAPIURL, sigJson, CallMethodCallBack);
	}
} 
