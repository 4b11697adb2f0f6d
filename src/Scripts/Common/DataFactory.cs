/*
 * Holds the game's shared data: cached BaseData objects, the signed-in and visited user ids, and
 * the happiness tables. GetData builds and caches a missing entry on first request, and most
 * accessors here are built on it. LogoutGC clears the cache and the ids so the next session starts
 * empty. The restore helpers reset a dog's needs to their maxima and refresh its face.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
/// <summary>
/// The cache has two levels: the outer key is a user id or a GenKey result such as "100_3", and the
/// inner key is typeof(T).Name. Two types with the same short name therefore share one slot.
/// </summary>
public class DataFactory
{
	// data dict
	static Dictionary<string, Dictionary<string, BaseData>> dataDict;

	// 快乐值字典
	public static Dictionary<string, int> happyDict;

    public static Dictionary<string, bool> happyDictFlg;

	// 进入c++时，其它狗狗的状态
	public static Dictionary<string, int> otherDogsStateWhenEnterByDogId = new Dictionary<string, int>();

    // static user id
	static string myUserId;
	static int myUserNId = 0;
	static string visitUserId = string.Empty;
	static int visitNId = 0;
	/// <summary>
	/// Set once, when the class is first initialized.
	/// </summary>
	public static DateTime gameStartTime = DateTime.Now;

	// _oGameData，仅解决战斗回来的效果
	private static GameData oGameData;
	
	// 自己的User data
	static UserData myUserData = null;

	static DataFactory()
	{
		dataDict = new Dictionary<string, Dictionary<string, BaseData>>();
		happyDict = new Dictionary<string, int>();
        happyDictFlg = new Dictionary<string, bool>();
	}

    /// <summary>
    /// Removes only the T entry under key. The key's inner dictionary stays even when it is empty,
    /// and a missing key or type is ignored.
    /// </summary>
    public static void RemoveData<T>(string key) where T : BaseData
	{
		if (dataDict.ContainsKey(key))
		{
			string type = typeof(T).Name;
			if (dataDict[key].ContainsKey(type))
			{
				dataDict[key].Remove(type);
			}
		}
	}
	
	/// <summary>
	/// Overwrites any existing T entry for key, creating the key's inner dictionary first if
	/// needed.
	/// </summary>
	public static void SetData<T>(string key, T data) where T :BaseData
	{
		if (!dataDict.ContainsKey(key))
		{
			dataDict[key] = new Dictionary<string, BaseData>();
		}
		string type = typeof(T).Name;
		dataDict[key][type] = data;
	}

	public static GameData GetGameData(string userId, int dogId)
	{
		return GetData<UserData>(userId).GetGameData(dogId);
	}

	public static GameData GetGameData(string userId, int dogId, bool newInstance)
	{
		return GetData<UserData>(userId).GetGameData(dogId, newInstance);
	}

	public static bool IsMy(string userId)
	{
		return userId == MyUserId;
	}

	/// <summary>
	/// Expects a GenKey-style key: "100_3" splits into user "100" and dog 3. The user lookup goes
	/// through GetData, so an unknown user gets an empty UserData created for it.
	/// </summary>
	public static bool HasGameData(string key)
	{
        if (CommonUtils.IsEmpty(key))
		{
			return false;
		}
		
		string[] array = key.Split('_');
		if (array.Length < 2)
		{
			return false;
		}
		
		string userId = array[0];
		int dogId = CommonUtils.ParseInt(array[1]);
		
		UserData userData = GetData<UserData>(userId);
		if (userData.dogDict.ContainsKey(dogId))
		{
			return true;
		}
		return false;
	}
	
	public static GameData GetMyGameData(int dogId)
	{
		return GetGameData(MyUserId, dogId);
	}

	/// <summary>
	/// Returns null only for an empty key. A missing entry is built with the parameterless
	/// constructor, given its key through Init and stored, so later calls return that same object.
	/// </summary>
	public static T GetData<T>(string key) where T : BaseData
	{
        if (CommonUtils.IsEmpty(key))
		{
			return null;
		}

		Dictionary<string, BaseData> dict;

		string type = typeof(T).Name;
		T retVal = null;
		if (dataDict.ContainsKey(key))
		{
			dict = dataDict[key];
		}
		else
		{
			dict = new Dictionary<string, BaseData>();
			dataDict[key] = dict;
		}
		if (dict.ContainsKey(type))
		{
			retVal = (T)dict[type];
		}
		else
		{
			retVal = (T)System.Activator.CreateInstance(typeof(T));
			retVal.Init(key);
			dict[type] = retVal;
		} 
		return retVal;
	}

	public static string MyUserId
	{
		set 
		{
			myUserId = value;
			// int.Parse throws on a non-numeric id, so only numeric ids can be assigned here.
			myUserNId = int.Parse(value);
		}
		get
		{
			return myUserId;
		}
	}

	public static string MyNickName
	{
		get
		{
			if (myUserData != null)
				return myUserData.NickName;
			 
			return string.Empty;
		}
	}

	public static int MyUserNId
	{
		get
		{
			return myUserNId;
		}
	}
	
	public static string VisitUserId
	{
		get
		{
			return visitUserId;
		}
		set
		{
			visitUserId = value;
			// A null or empty value sets the numeric id to 0 instead of being parsed.
			visitNId = string.IsNullOrEmpty(value) ? 0 : int.Parse(value);
		}
	}
	
	public static int VisitNId
	{
		get
		{
			return visitNId;
		}
	}

	public static GameData MyGameData
	{
		get
		{
			return MyUserData.mainDogData;
		}
	}

	public static GameData OGameData
	{
		get
		{
			return OUserData.mainDogData;
		}
	}

	public static CmdData MyCmdData
	{
		get{
			return GetData<CmdData>(MyUserData.mainDogData.key);
		}
	}
	
	public static UserData MyUserData
	{
		get
		{
			// Caches the first non-null lookup for myUserId; LogoutGC clears the cache.
			if (myUserData == null)
			{
				myUserData = GetData<UserData>(myUserId);
			}
			return myUserData;
		}
	}

	public static UserData OUserData
	{
		get
		{
			return GetData<UserData>(VisitUserId);
		}
	}

	// methods 

	public static string GenKey(string userId, int dogId)
	{
		// GenKey(100, 3) gives "100_3", which is the format HasGameData splits on '_'.
		return userId + "_" + dogId;
	}

	public static string RandomUserId
	{
		get
		{
			// In the player's own room this always returns MyUserId. Elsewhere it returns MyUserId
			// when GetRandomInt(2) gives 0 and VisitUserId otherwise.
			if (Global.i.IsMyRoom)
			{
				return MyUserId;
			}
			int rnd = CommonUtils.GetRandomInt(2);
			if (rnd == 0)
			{
				return MyUserId;
			}
			return VisitUserId;
		}
	}

	public static void RevertPropertyToMax(GameData gameData)
	{
		// 恢复狗狗
		Transform dog = DogMgr.i.GetDog(gameData.key);
		// Needs are restored first and health second. Only after that are all push messages
		// cleared, the dog script's PushMsgs called, and HideThinkNow called.
		RevertPropertyToMaxNoHealth(gameData, dog);
		// 还原生命值 and 状态
		gameData.Health = gameData.MaxHealth;
        MobileNative.i.ClearPushMsgAll();
		DogMgr.i.iDogScript.PushMsgs();
		DogMgr.i.iDogScript.HideThinkNow();
	}
	
	public static void RevertPropertyToMaxNoHealth(GameData gameData, Transform dog)
	{
		// 还原饥饿度 喝水 洁净 趣味
		gameData.Hunger = gameData.MaxHunger;
		gameData.Water = gameData.MaxWater;
		gameData.Clean = gameData.MaxClean;
		gameData.Joyful = gameData.MaxJoyful;
		dog.GetComponent<BaseDogScript>().HideThinkNow();
		dog.GetComponent<BaseDogScript>().ChangeFace(gameData);
	}

	public static void LogoutGC(){
		myUserData = null;
		myUserId = null;
		myUserNId = 0;
		// Going through the setter also resets the numeric visit id to 0. happyDict, happyDictFlg
		// and otherDogsStateWhenEnterByDogId are not cleared.
		VisitUserId = string.Empty;
		dataDict.Clear();
	}

}
