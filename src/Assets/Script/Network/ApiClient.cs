/*
 * Keeps two per-method tables for platform calls: signing parameters gathered under a method name,
 * and the callback registered for that method. Subclasses fill them in CallMethod and use them in
 * the signing callbacks. CallMethodCallBack then parses the platform reply, finds the callback by
 * the request's "method" value and runs it once.
 */
using System.Collections.Generic;

/// <summary>
/// 平台 API 调用：要签名的参数先交游戏服务器签名（子类的 GetSigCallBack），再带签名请求平台，
/// 平台的回复交给调用时登记的回调
/// </summary>
public abstract class ApiClient
{
	protected Dictionary<string, PlatformCallBack> callbackDict = new Dictionary<string, PlatformCallBack>();
	protected Dictionary<string, JSONObject> sigJsonDict = new Dictionary<string, JSONObject>();

	// 按方法名攒下一次调用要签名的参数
	public JSONObject AddParam(string methodName, string key, string val)
	{
		// GetParams creates the object on first use, so repeated AddParam calls for one method
		// build up a single parameter set.
		JSONObject sigJson = GetParams(methodName);
		sigJson.Add(key, val);
		return sigJson;
	}

	public JSONObject GetParams(string methodName)
	{
		JSONObject sigJson;
		if (!sigJsonDict.TryGetValue(methodName, out sigJson))
		{
			sigJson = new JSONObject();
			sigJsonDict[methodName] = sigJson;
		}
		return sigJson;
	}

	public abstract void AddParams(JSONObject json);

	public abstract void CallMethod(string methodName, JSONObject json, PlatformCallBack callback);

	public abstract void GetSigCallBack(ResponseData data);

	public virtual void CallGetMethod(string methodName, JSONObject json, PlatformCallBack callback)
	{
		CallMethod(methodName, json, callback);
	}

	public virtual void GetSigCallBack_GET(ResponseData data)
	{
		GetSigCallBack(data);
	}

	// 平台的回复（顶层是数组时放在 "data" 下）交给该方法登记的回调
	public void CallMethodCallBack(ResponseData data)
	{
		string text = data.wwwText;
		if (string.IsNullOrEmpty(text))
		{
			return;
		}
		// An array reply such as [1,2] becomes {"data":[1,2]}, so Parse always gets an object;
		// IWebPlatform reads such lists from "data".
		if (text.TrimStart().StartsWith("["))
		{
			text = "{\"data\":" + text + "}";
		}
		JSONObject json = JSONObject.Parse(text);
		// Replies without a "method" in the request cannot be matched and are dropped.
		if (json == null || !data.sendJson.SendHasKey("method"))
		{
			return;
		}
		string method = data.sendJson.GetSend<string>("method");
		PlatformCallBack callback;
		if (callbackDict.TryGetValue(method, out callback))
		{
			// Removed before the call, so a callback can register again for the same method; a
			// later reply with no new registration is dropped.
			callbackDict.Remove(method);
			callback(json, data.sendJson);
		}
	}
}
