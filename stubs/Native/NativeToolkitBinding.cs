using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

// Stand-in of the native plug-in: the device and its platform SDKs (store billing,
// 91 / Renren / OPPO / 360 sign-in, analytics, camera and album).
// It answers as a native plug-in does, by UnitySendMessage to the "Global" object.
// The permission check always refuses ("0"). Purchases answer unpaid; only a test
// may set purchasesPaid. This device has no SDK account signed in; its album and
// camera hand over the newest picture of its camera folder, and refuse when it has none.
public static class NativeToolkitBinding
{
	// Set by tests only: the store then answers a purchase as paid.
	public static bool purchasesPaid;

	public static string server;
	private static readonly Dictionary<string, object> markParams = new Dictionary<string, object>();

	private static void Answer(string method, string param)
	{
		GameObject global = GameObject.Find("Global");
		if (global != null)
		{
			global.SendMessage(method, param);
		}
	}

	public static void Init(string serverUrl)
	{
		server = serverUrl;
	}

	// The platform's permission check: refused.
	public static void ChkBusi()
	{
		Answer("DoChkBusi", "0");
	}

	#region Billing
	public static void purchaseProduct(NativeToolParam param)
	{
		AnswerPurchase(param.itemId, param.productId);
	}

	public static void DoOppoBuy(string amount, string callBackUrl, string partnerOrder, string productDesc, string productName, string type, string count)
	{
		AnswerPurchase(partnerOrder, productName);
	}

	private static void AnswerPurchase(string item, string product)
	{
		if (!purchasesPaid)
		{
			Answer("BuyReceiveExecute", "{\"rs\":\"0\"}");
			return;
		}
		string receipt = "{\"item_id\":\"" + item + "\",\"product_id\":\"" + product
			+ "\",\"order_id\":\"" + Guid.NewGuid().ToString("N") + "\"}";
		Answer("BuyReceiveExecute", "{\"rs\":\"1\",\"receipt\":\"" + receipt.Replace("\"", "\\\"") + "\"}");
	}
	#endregion

	#region Generic calls
	public static void CallNative(string method, params object[] args)
	{
		switch (method)
		{
			case "createDialog": // 短信计费对话框: item id, description
				AnswerPurchase(args.Length > 0 ? args[0] as string : null, null);
				break;
			case "pay": // 银联: data, order id, order time
				AnswerPurchase(args.Length > 1 ? args[1] as string : null, null);
				break;
			default: // pcmStart, pcmStop, pcmPlay, PaySuccess: nothing comes back
				Debug.Log("[NativeToolkitBinding.CallNative] " + method);
				break;
		}
	}

	public static string CallNativeRet(string method)
	{
		switch (method)
		{
			case "getMemInfo": // availMem_threshold_totalMem in bytes
				GCMemoryInfo info = GC.GetGCMemoryInfo();
				long total = info.TotalAvailableMemoryBytes;
				return (total - info.MemoryLoadBytes) + "_" + info.HighMemoryLoadThresholdBytes + "_" + total;
			default:
				return string.Empty;
		}
	}
	#endregion

	#region Device
	public static bool HasSDCard()
	{
		return true;
	}

	public static string GetExternalStorageDirectory()
	{
		return Application.persistentDataPath + "/";
	}

	public static string GetWriteFileDir()
	{
		return Application.persistentDataPath + "/";
	}

	// No telephony id on this device: the game falls back to its own unique id.
	public static string GetMeid()
	{
		return string.Empty;
	}

	// The camera view hands over a picture (as the head the game asked for), or is dismissed when the device has none.
	public static void activateUIWithController(NativeToolParam param)
	{
		Debug.Log("[NativeToolkitBinding.activateUIWithController] " + param.viewController);
		string picture = NewestPicture();
		if (picture != null)
		{
			Answer("CallbackLocalImgPath", Deliver(picture, param.rwPath));
		}
	}

	// The album hands over a picture at the path asked for, or is closed without a choice when the device has none.
	public static void ChooseImg(string path, int width, int height)
	{
		string picture = NewestPicture();
		Answer("ChooseOk", picture == null ? "close" : Deliver(picture, path));
	}

	// The device's newest picture: in its camera folder, where the game saves the photos it takes.
	private static string NewestPicture()
	{
		DirectoryInfo camera = new DirectoryInfo(GetExternalStorageDirectory() + "DCIM/Camera/");
		if (!camera.Exists)
		{
			return null;
		}
		return camera.GetFiles().Where(f => f.Extension == ".png" || f.Extension == ".jpg" || f.Extension == ".jpeg")
			.OrderByDescending(f => f.LastWriteTimeUtc).Select(f => f.FullName).FirstOrDefault();
	}

	// The plug-in writes the chosen picture where the game asked for it.
	private static string Deliver(string picture, string path)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.Copy(picture, path, true);
		return path;
	}

	// The crop tool keeps the whole picture.
	public static void CropScreenShot(string path)
	{
		Answer("CallbackScreenShot", path + "," + DateTime.Now.ToString("yyyy.MM.dd"));
	}
	#endregion

	#region Platform SDKs: no account is signed in
	private static void AnswerNoLogin()
	{
		Answer("MsgFromPlat", "{\"m\":\"login\",\"rs\":\"0\"}");
	}

	public static void PlatLogin() { AnswerNoLogin(); }
	public static void PlatSwitchAccount() { AnswerNoLogin(); }
	public static void autoLogin() { AnswerNoLogin(); }
	public static void LoginRenren() { AnswerNoLogin(); }
	public static void Login91() { AnswerNoLogin(); }
	public static void LoginOppo() { AnswerNoLogin(); }
	public static void ReloginOppo() { AnswerNoLogin(); }

	public static bool IsTokenValid() { return false; }
	public static bool IsRenrenTokenValid() { return false; }
	public static bool Is91TokenValid() { return false; }

	public static void PlatLogout() { }
	public static void RenrenLoginOut() { }
	public static void Logout91() { }

	// Platform pages and dialogs that need a signed-in account open nothing.
	public static void Enter91() { }
	public static void EnterNearMe() { }
	public static void InviteFrd(NativeToolParam param) { }
	public static void GetFreeBone(NativeToolParam param) { }
	public static void RenrenInvite(string url, string platId, string msg) { }
	public static void RenrenFeedDialog(string name, string description, string url, string imageUrl, string caption, string actionName, string actionLink, string message) { }
	public static void SetOPPOLevelScore(string score) { }
	public static void UnlockOPPOAche(string achieve) { }
	#endregion

	#region Analytics
	public static void UserInfo(string id, int lv, bool isBoy, string nick)
	{
		Debug.Log("[NativeToolkitBinding.UserInfo] " + id + " lv " + lv + (isBoy ? " boy " : " girl ") + nick);
	}

	public static void MarkErr(string errId, string msg, string cls)
	{
		Debug.Log("[NativeToolkitBinding.MarkErr] " + errId + " " + cls + ": " + msg);
	}

	public static void MarkEvt(string evtId)
	{
		Debug.Log("[NativeToolkitBinding.MarkEvt] " + evtId);
	}

	public static void AddMarkParam(string key, object val)
	{
		markParams[key] = val;
	}

	// Sends the event with the parameters added since the last one.
	public static void MarkParam(string evtId)
	{
		string s = evtId;
		foreach (KeyValuePair<string, object> kv in markParams)
		{
			s += " " + kv.Key + "=" + kv.Value;
		}
		markParams.Clear();
		Debug.Log("[NativeToolkitBinding.MarkParam] " + s);
	}
	#endregion
}
