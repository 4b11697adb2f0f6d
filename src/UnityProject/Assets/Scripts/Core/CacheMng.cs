/*
 * Keeps per-user values in a nested Hashtable, stores it as a DES-encrypted JSON string in one
 * file under the native read-write path, and sends selected branches to the server. Init builds
 * the file path and calls Load, which opens one FileStream shared by a reader and a writer and
 * parses the file into dataTable. Each write walks its key path, creating missing levels, then
 * calls Save, which rewrites the whole table. Of the lazily created instances i, t and m, only t
 * calls Init itself, and dataTable is assigned only in Load. When Constants.userCache is false,
 * most methods return a default without touching the file.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;

public class CacheMng
{
	//************************公共管理器********************
	private string cacheFile;
	/// <summary>
	/// Root of the cache tree; inner levels are Hashtables and the last key of a path holds the
	/// stored value.
	/// </summary>
	private Hashtable dataTable;
	private StreamWriter sw;
	private StreamReader sr;
	/// <summary>
	/// Shared by sr and sw, so reading and rewriting go through the same open file handle.
	/// </summary>
	private FileStream fs;
	/// <summary>
	/// Set before the path is built, so any later Init call, even with another user id, is ignored
	/// and the instance stays bound to the first file.
	/// </summary>
	private bool inited;
	
	public CacheMng() 
	{
	}
	
	private static CacheMng _i;
	public static CacheMng i {
		get {
			if (_i == null)
			{
				 _i = new CacheMng();
			}
			return _i;
		}
	}
	
	
	//****************user cache*******************
	private static CacheMng _t;
	public static CacheMng t {
		get {
			if (_t == null)
			{
				 _t = new CacheMng();
				 // The literal "t" is the user id, giving a file named cache_t_ followed by
				 // Constants.cacheVer.
				 _t.Init("t");
			}
			return _t;
		}
	}
	
	//****************user cache manual*******************
	private static CacheMng _m;
	public static CacheMng m {
		get {
			if (_m == null)
			{
				 _m = new CacheMng();
			}
			return _m;
		}
	}
	
	public void Init(string userId)
	{
		if (!Constants.userCache)
		{
			return;
		}
		if (CommonUtils.IsEmpty(userId))
		{
			return;
		}
		if (inited)
		{
			return;
		}
		inited = true;
		// Example: userId "42" gives rwPath + "data/cache_42_" + cacheVer; the directory is
		// created on first use.
		cacheFile = Native.i.rwPath + "data";
		if (!Directory.Exists(cacheFile))
		{
			Directory.CreateDirectory(cacheFile);
		}
		cacheFile = cacheFile + "/cache_" + userId + "_" + Constants.cacheVer;
		Load();
	}
	
	private void Load()
	{
		if (!Constants.userCache)
		{
			return;
		}
		// OpenOrCreate means a first run gets an empty file, so ReadToEnd returns nothing and
		// dataTable starts as a new Hashtable.
		fs = new FileStream(cacheFile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
		sr = new StreamReader(fs); 
		sw = new StreamWriter(fs);
		string content = sr.ReadToEnd();
		if(!CommonUtils.IsEmpty(content))
		{
			content = CommonUtils.DecryptDES(content);
			Debug.Log("[CacheMng.Load] data : " + content);
			dataTable = JSONObject.Parse(content).RecdData;
		}
		
		// Also covers a parse result whose RecdData is null.
		if (dataTable == null)
		{
			dataTable = new Hashtable();
		}
	}
	
	/// <summary>
	/// After this, the next access to i, t or m builds a fresh instance; only t reloads its file
	/// automatically.
	/// </summary>
	public static void LogoutGC()
	{
		if (_i != null)
		{
			_i.GC();
			_i = null;
		}
		if (_t != null)
		{
			_t.GC();
			_t = null;
		}
		if (_m != null)
		{
			_m.GC();
			_m = null;
		}
	}
	
	public void GC()
	{
		if (sr != null)
		{
			sr.Close();
		}
		if (sw != null)
		{
			sw.Close();
		}
		if (fs != null)
		{
			fs.Close();
		}
	}
	
	private void Save()
	{	
		// The whole table is serialized on every save; an empty result leaves the file unchanged.
		string data = JSONObject.ToString(dataTable);
		if (CommonUtils.IsEmpty(data))
		{
			return;
		}
		Debug.Log("[CacheMng.Save] data : " + data);
		data = CommonUtils.EncryptDES(data);
		// Truncating to zero also moves the stream position back to the start, so the new text
		// replaces the old instead of being appended after it.
		fs.SetLength(0);
		sw.Write(data);
		sw.Flush();
	}
	
	/// <summary>
	/// 保存数据栈
	/// </summary>
	/// <param name='saveTable'>
	/// 数据内容
	/// </param>
	/// <param name='keys'>
	/// Keys.
	/// </param>
	public void SaveVals(Hashtable saveTable, params object[] keys)
	{
		if (!Constants.userCache)
		{
			return;
		}
		Hashtable table = dataTable;
		string key = null;
		int keysLength = keys.Length;
		// All keys except the last form the path, each turned into a string; missing or null
		// levels are replaced by new Hashtables. Example: keys ("dd", 3, "st") reach
		// dataTable["dd"]["3"] and store under "st".
		for (int i = 0; i < keysLength - 1; i++)
		{
			key = keys[i].ToString();
			if (!table.ContainsKey(key) || table[key] == null)
			{
				table[key] = new Hashtable();
			}
			table = (Hashtable)table[key];
		}
		key = keys[keysLength - 1].ToString();
		table[key] = saveTable;
		Save();
	}
	
	public void SaveVal(object val, params object[] keys)
	{
		if (!Constants.userCache)
		{
			return;
		}
		Hashtable table = dataTable;
		int keysLength = keys.Length;
		for (int i = 0; i < keysLength - 1; i++)
		{
			string key = keys[i].ToString();
			if (!table.ContainsKey(key) || table[key] == null)
			{
				table[key] = new Hashtable();
			}
			table = (Hashtable)table[key];
		}
		table[keys[keysLength - 1]] = val;
		Save();
	}
	
	public bool DelVal(params object[] keys)
	{
		if (!Constants.userCache)
		{
			// With the cache disabled, deletion reports success.
			return true;
		}
		Hashtable table = dataTable;
		int keysLength = keys.Length;
		for (int i = 0; i < keysLength - 1; i++)
		{
			string key = keys[i].ToString();
			if (!table.ContainsKey(key))
			{
				// A missing path level returns false without saving; a missing last key is still
				// reported as removed and the file is rewritten.
				return false;
			}
			table = (Hashtable)table[key];
		}
		table.Remove(keys[keysLength - 1]);
		Save();
		return true;
	}
	
	/// <summary>
	/// Adds to the integer stored at the path. Example: stored "5" plus val 3 stores and returns 8;
	/// with no stored value the result is just 3. Returns 0 when the cache is disabled.
	/// </summary>
	public int AddVal(int val, params object[] keys)
	{
		int result = 0; 
		if (!Constants.userCache)
		{
			return result; 
		}
		Hashtable table = dataTable;
		int keysLength = keys.Length;
		for (int i = 0; i < keysLength - 1; i++)
		{
			string key = keys[i].ToString();
			if (!table.ContainsKey(key) || table[key] == null)
			{
				Debug.Log("[CacheMng.SaveVal] has no data in cache, key : " + key);
				table[key] = new Hashtable();
			}
			else 
			{
				Debug.Log("[CacheMng.SaveVal] exists data in cache, key : " + key);
			}
			table = (Hashtable)table[key];
		}
		string key2 = keys[keysLength - 1].ToString();
		if (!table.ContainsKey(key2))
		{
			result = val;	
		}
		else 
		{
			result = CommonUtils.ParseInt(table[key2].ToString()) + val;
		}
		table[key2] = result;
		Save();		
		return result;
	}
	
	public T GetVal<T>(params object[] keys)
	{
		// For T int, default(T) boxes 0, so the check below is true and the stored value is parsed
		// from its string form; for reference types default is null and the value is cast as is.
		// Missing or null entries return default(T).
		object obj = default(T);
		if (!Constants.userCache)
		{
			return (T)obj;
		}
		object val = dataTable;
		for (int i = 0; i < keys.Length; i++)
		{
			Hashtable table = (Hashtable)val;
			string key = keys[i].ToString();
			if (!table.ContainsKey(key))
			{
				return (T)obj;
			}
			val = table[key];
			if (val == null)
			{
				return (T)obj;
			}
		}
		if (obj is int)
		{
			obj = CommonUtils.ParseInt(val.ToString());
		}
		else 
		{
			obj = val;
		}
		return (T)obj;
	}
	
	public bool HasKey(params object[] keys)
	{
		if (!Constants.userCache)
		{
			return false;
		}
		object obj = dataTable;
		for (int i = 0; i < keys.Length; i++)
		{
			Hashtable table = (Hashtable)obj;
			string key = keys[i].ToString();
			if (!table.ContainsKey(key))
			{
				return false;
			}
			obj = table[key];
		}
		// True once every key exists, even if the final value is null.
		return true;
	}
	
	
	//==========================游戏部分缓存数据接口=======================
	
	public bool hasGameMoney
	{
		get {//默认游戏里需要2个数据就行了：1、梦币；2、各狗狗的状态，配合记录信息去得到最终数据；
			return HasKey("md", "gm");
		}	
	}
	
	
	// 获取本局游戏得到的游戏金币
	public int GetGameMoney()
	{
		return GetVal<int>("md", "gm");
	}
	
	public void SetGameMoney(int val)
	{
		SaveVal(val, "md", "gm");
	}
	
	// 获取狗狗信息，type：hos, st, dur
	public int GetDogData(int dogId, string type)
	{
		return GetVal<int>("dd", dogId, type);
	}
	
	public void SetDogData(int dogId, int val, string type)
	{
		SaveVal(val, "dd", dogId, type);	
	}
	
	
	// 获取User信息
	public bool HasUserPropKey(string key)
	{
		return HasKey("upda", key);
	}
	
	public int GetUserExp()
	{
		return GetVal<int>("upda", "exp");
	}
	
	public void SetUserExp(int val)
	{
		SaveVal(val, "upda", "exp");
	}
	
	
	// 物品数据接口
	public void SaveBagData(BagItem item)
	{
		// A used-up item is removed from "bd" and its table recorded under "bd_del", which
		// SyncData sends on every sync.
		if (item.num <= 0)
		{
			DelBagItem(item);	
			Hashtable cacheTable = item.cacheTable;
			SaveVal(cacheTable, "bd_del", item.key);
		}
		else 
		{
			Hashtable cacheTable = item.cacheTable;
			SaveVal(cacheTable, "bd", item.key);
		}
	}
	
	public void DelBagItem(BagItem item)
	{
		DelVal("bd", item.key);
	}
	
	public bool ExpireData(Hashtable table)
	{
		return ExpireData(table, 1440);
	}
	
	/// <summary>
	/// A null table or one without "fresh_time" counts as expired. Example: a time 25 hours old is
	/// 1500 minutes, above the one-parameter overload's default of 1440, so it returns true.
	/// </summary>
	public bool ExpireData(Hashtable table, int expireMin)
	{
		if (table == null)
		{
			return true;
		}
		if (!table.ContainsKey("fresh_time"))
		{
			return true;
		}
		string freshTime = (string)table["fresh_time"];
		DateTime date = CommonUtils.DateParse(freshTime);
		if (DateTime.Now.Subtract(date).TotalMinutes > expireMin)
		{
			return true;
		}
		return false;
	}
	
	public bool Expire(params object[] keys)
	{
		Hashtable table = GetVal<Hashtable>(keys);
		return ExpireData(table);
	}
	
	
	// 由于切换联网状态（wifi 3g, none）可能会造成授权失败的情况，这个时候需要提示玩家，并在玩家再次连上网络后再试
	public void Update()
	{
		if (!Global.i.isEnterGame)
		{
			return;
		}
		if (!Constants.userCache)
		{
			return;
		}
		// Syncs only after entering the game, when Native reports a network change to a connection
		// other than NONE; only the partial set is sent.
		if (!Native.i.netChged || Native.i.NetSetting == NetSettings.NONE)
		{
			return;
		}
		Debug.LogWarning("[CacheMng.Update] netSetting is change : " + Native.i.NetSetting);
		SyncData(false);
	}
	
	// 获取保存在缓存里的daily task数据
	public string GetTaskDailyCom()
	{
		string result = null;
		// The stored day is read from the shared instance i, not this one. A different date than
		// today returns the "dc" entry as a JSON string; the same day returns null.
		string day = i.GetVal<string>("td", "dc", "g_m");
		string curDay = CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd");
		if (curDay != day)
		{
			object dc = GetVal<object>("td", "dc");
			result = dc is Hashtable ? JSONObject.ToString((Hashtable)dc) : (string)dc;
		}
		return result; 
	}
	
	/// <summary>
	/// With all false only "bd_del", "bd_pos" and "td" are sent; all true adds "upda", "md" and
	/// "dd". The JSON is Base64-encoded before sending, and nothing is removed from dataTable
	/// afterwards.
	/// </summary>
	public void SyncData(bool all)
	{
		if (!Constants.userCache)
		{
			return;
		}
		if (dataTable.Count <= 0)
		{
			return;
		}
		Hashtable sendTable = new Hashtable();
		if (all && dataTable.ContainsKey("upda"))
		{
			sendTable["upda"] = dataTable["upda"];//体力、体力恢复时间、经验、等级
		}
		if (all && dataTable.ContainsKey("md"))
		{
			sendTable["md"] = dataTable["md"];// gm：gameMoney
		}
		if (all && dataTable.ContainsKey("dd"))
		{
			sendTable["dd"] = dataTable["dd"];// hos：hungry, st：Strong, dur：Durable, pt:Potential, en:Exp
		}
		if (dataTable.ContainsKey("bd_del"))
		{
			sendTable["bd_del"] = dataTable["bd_del"];
		}
		if (dataTable.ContainsKey("bd_pos"))
		{
			sendTable["bd_pos"] = dataTable["bd_pos"];
		}
		if (dataTable.ContainsKey("td"))
		{
			sendTable["td"] = dataTable["td"];
			// Copies the task entries into TaskManager while the "td" branch is being sent.
			TaskManager.cacheCom = GetVal<string>("td", "c");
			TaskManager.strComDaily = GetTaskDailyCom();
		}
		if (sendTable.Count > 0)
		{
			string packet = JSONObject.ToString(sendTable);
			Debug.Log("CacheMng.i.SyncData] SendMsg : " + packet);
			GameUtils.SendMsg("cache", "1", "cached", CommonUtils.Base64Encode(packet));
		}
	}

}
