/*
 * Caches per-key image records (head pictures, item icons and item models) and starts asynchronous
 * loads for ones not yet held. Records live in a dictionary by key and also in a capped queue;
 * once the queue holds more than 80 records, each new record first releases the oldest one's
 * resources. LoadImg returns a cached texture at once, or returns null and requests the image;
 * LoadHeadImgEnd later stores the texture and notifies the UI chosen by the source code. Item and
 * clothes callers are parked in per-source lists until a texture arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeadImgManager {
	public const int FROM_MSG = 1;
	public const int FROM_USER_DATA = 2;
	public const int FROM_GIFT = 3;
	public const int FROM_GIFT_UI = 4;
	public const int FROM_ITEM_BASE = 5;
	public const int FROM_CLOTHES = 6;
	public const int FROM_EMAIL = 7;
	public const int FROM_CATINFO = 8;

	private static ImgData myImgData;
	private static Dictionary<string, ImgData> imgDict = new Dictionary<string, ImgData>();
	private static Queue<ImgData> imgQueue = new Queue<ImgData>();
	private static Dictionary<int, ArrayList> paramArr = new Dictionary<int, ArrayList>();

	/// <summary>
	/// Every new record goes through here, so each one is registered in both the dictionary and the
	/// eviction queue.
	/// </summary>
	private static void AddImgData(ImgData data)
	{
		imgDict[data.key] = data;
		EnqueueImgData(data);
	}

	/// <summary>
	/// With 81 queued records, the next call dequeues the oldest and calls GC on it, so the queue
	/// stays at 81.
	/// </summary>
	private static void EnqueueImgData(ImgData data)
	{
		if (imgQueue.Count > 80)
		{
			ImgData oldest = imgQueue.Dequeue();
			if (oldest != null)
			{
				oldest.GC();
			}
		}
		imgQueue.Enqueue(data);
	}

	/// <summary>
	/// An existing key wins: url and ver are ignored and the cached record is returned unchanged.
	/// </summary>
	public static ImgData AddData(string key, string url, int ver)
	{
		if (imgDict.ContainsKey(key))
		{
			return imgDict[key];
		}
		ImgData data = new ImgData();
		data.key = key;
		data.HeadUrl = url;
		data.ImgVer = ver;
		AddImgData(data);
		return data;
	}

	/// <summary>
	/// Frees the texture and drops the key, so a later GetImgData builds a fresh, empty record.
	/// </summary>
	public static void DelData(string key)
	{
		if (!imgDict.ContainsKey(key))
		{
			return;
		}
		ImgData data = imgDict[key];
		if (data.HeadTt != null)
		{
			Tool.Destroy(data.HeadTt);
		}
		data.GC();
		imgDict.Remove(key);
	}

	public static ImgData MyImgData
	{
		get
		{
			// Cached after the first read; LogoutGC clears it so the next user's id is looked up
			// again.
			if (myImgData == null)
			{
				myImgData = GetImgData(DataFactory.MyUserId);
			}
			return myImgData;
		}
	}

	public static ImgData GetImgData(string key)
	{
		// Null or empty keys all share the single "dftimg" record.
		if (CommonUtils.IsEmpty(key))
		{
			key = "dftimg";
		}
		if (imgDict.ContainsKey(key))
		{
			return imgDict[key];
		}
		// A new record has no URL, so LoadImg issues no request for it until HeadUrl is set
		// elsewhere.
		ImgData data = new ImgData();
		data.key = key;
		AddImgData(data);
		return data;
	}

	/// <summary>
	/// Callback for LoadModel; the first element of paramVals must be the BagItem.
	/// </summary>
	private static void LoadModelEnd(WWW res, object paramVals)
	{
		string error = res.error;
		if (!CommonUtils.IsEmpty(error))
		{
			Debug.Log("[HeadImgManager.LoadModelEnd] error: " + error);
			return;
		}
		AssetBundle bundle = res.assetBundle;
		if (bundle == null)
		{
			return;
		}
		object[] vals = paramVals as object[];
		BagItem item = vals[0] as BagItem;
		// The model asset is cached on the "item_" record keyed by the item's model id.
		ImgData data = GetImgData("item_" + GameUtils.GetResModelById(item.sId));
		data.go = bundle.mainAsset as GameObject;
		// Called only after mainAsset has been read.
		Tool.GcAssetBundle(bundle);
		Debug.Log("[HeadImgManager.LoadModelEnd] item: " + item.key);
		GameObject obj = Tool.Inst(data.go);
		// The untouched paramVals are passed on to BuildItem.
		ItemManager.BuildItem(obj, paramVals);
	}

	public static void LoadModel(string itemId, NativeCallback nCall, object paramVals)
	{
		GameUtils.GetItemModel(itemId, nCall, new LoadCallback(LoadModelEnd), paramVals);
	}

	private static void LoadHeadImgEnd(string uId, Texture tt, object paramVals)
	{
		if (tt == null)
		{
			return;
		}
		ImgData data = GetImgData(uId);
		// The placeholder texture is not stored, so the head stays unloaded and can be requested
		// again.
		if (data == null || tt == DarkUi.i.noneTt)
		{
			return;
		}
		data.HeadTt = (Texture2D)tt;
		object[] vals = paramVals as object[];
		// Element 0 is the source code that LoadImg packed in.
		int from = (int)vals[0];
		switch (from)
		{
		case FROM_MSG:
		case FROM_GIFT:
		case FROM_EMAIL:
			if (NewsUI.i != null && NewsUI.i.IsAct)
			{
				NewsUI.i.FreshHead(uId);
			}
			break;
		case FROM_CATINFO:
			if (CatInfo.i != null)
			{
				CatInfo.i.FreshHead(uId);
			}
			break;
		case FROM_GIFT_UI:
			if (GiftUI.IsOpen)
			{
				GiftUI.i.UpdateHead(uId);
			}
			break;
		case FROM_USER_DATA:
			if (UserUi.i != null)
			{
				UserUi.i.FreshHead(uId, data.HeadTt);
			}
			if (uId == DataFactory.MyUserId)
			{
				Friend.iUpdMyPic(data.HeadTt);
				ShopUi.iUpdHead(data.HeadTt);
			}
			break;
		case FROM_ITEM_BASE:
			// The list is grouped by source only, not by key, so one completed load resets every
			// parked item with this texture and empties the list.
			if (paramArr.ContainsKey(from))
			{
				ArrayList items = paramArr[from];
				foreach (ItemBase item in items)
				{
					item.ResetTexture(tt);
				}
				paramArr[from].Clear();
			}
			(vals[1] as ItemBase).ResetTexture(tt);
			break;
		case FROM_CLOTHES:
			// Each parked entry must be a string user id.
			if (paramArr.ContainsKey(from))
			{
				ArrayList users = paramArr[from];
				foreach (string user in users)
				{
					Character.i.UserLastFalse(user);
				}
				paramArr[from].Clear();
			}
			break;
		}
	}

	public static Texture LoadImg(string key, int from, object param)
	{
		ImgData data = null;
		switch (from)
		{
		case FROM_ITEM_BASE:
		case FROM_CLOTHES:
			// Item keys use the "item_" prefix, so they do not collide with user-id keys.
			string itemKey = "item_" + key;
			data = GetImgData(itemKey);
			data.HeadUrl = GameUtils.GetResPathById(key) + ".png";
			data.ImgVer = 1;
			if (data.HeadTt != null)
			{
				return data.HeadTt;
			}
			if (!paramArr.ContainsKey(from))
			{
				paramArr[from] = new ArrayList();
			}
			// The caller is parked even if a request for this image is already pending.
			paramArr[from].Add(param);
			break;
		default:
			data = GetImgData(key);
			break;
		}
		if (data.HeadTt != null)
		{
			return data.HeadTt;
		}
		if (!CommonUtils.IsEmpty(data.HeadUrl))
		{
			// The source code and caller param are packed into an array that LoadHeadImgEnd
			// unpacks.
			GameUtils.GetImg(data, new ImgCall(LoadHeadImgEnd), new object[] { from, param });
		}
		return null;
	}

	public static void LoadHead(string userId, int from)
	{
		LoadImg(userId, from, null);
	}

	public static void LogoutGC()
	{
		myImgData = null;
	}
}
