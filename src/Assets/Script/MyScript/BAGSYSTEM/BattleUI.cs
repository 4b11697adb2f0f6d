/*
 * Keeps the selected cat's GameData in a static field and requests and parses that cat's servant
 * relations. The data comes from the open BattleBagUI when there is one, else from DataFactory by
 * DogMgr.mySltName; both OnEnable and RequireCurSelectDogXiaodiInfo fill it.
 * RequireCurSelectDogXiaodiInfo sends a "battlemsg" 17 request unless jsonDict already holds the
 * dog's id. InitRalation takes the reply's "btdata" records and stores one parsed GameData per
 * related cat in servantGameData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleUI : MonoBehaviour {
	public static GameData curCatData;

	public static float DRAG_CRITICAL_VAL = 4f;
	public static Dictionary<int,JSONObject> jsonDict = new Dictionary<int, JSONObject>();
	
	public GameObject rootObj;

	public static BattleUI _i;
	public static BattleUI i{
		get{
			return _i;
		}
	}

	/// <summary>
	/// Each Awake overwrites the static instance, so the last enabled BattleUI is the one the
	/// accessor returns.
	/// </summary>
	void Awake() {
		_i = this;
	}
	
	// Use this for initialization
	void OnEnable() {
		if (BattleBagUI.i != null) {
			curCatData = BattleBagUI.i.curCatData;
		} else {
			curCatData = DataFactory.GetData<GameData>(DogMgr.mySltName);
		}
	}

	public void OnCloseBag() {
		Destroy(rootObj);
	}
	
	public static void RequireCurSelectDogXiaodiInfo() {
		if(curCatData == null)
		{
			if(BattleBagUI.i != null)
			{
				curCatData = BattleBagUI.i.curCatData;
			}
			else
			{
				curCatData = DataFactory.GetData<GameData>(DogMgr.mySltName);
			}
		}
		// userId stays empty unless the cat is a servant whose master has a userId; then it is the
		// master CatID's string.
		string userId = string.Empty,Xdlt = curCatData.battleData.xdlt;
		if(curCatData.battleData.servantData != null)
		{
			if(curCatData.battleData.servantData.MasterInfo.userId != null && curCatData.battleData.servantData.IsServant)
			{
				userId = curCatData.battleData.servantData.MasterInfo.ToString();
            }
		}
		
		int dogId = curCatData.dogId;
		// The request is skipped when jsonDict already has an entry for this dog.
		if(!jsonDict.ContainsKey(dogId))
			GameUtils.SendMsg ("battlemsg", "17", "dog_id", dogId,"servant_mater",userId, "servant_xiaodi", Xdlt);
	}
	
	public static void InitRalation(JSONObject json) {
		// Related cats with a date: the master with servantEndTM if this cat is a servant, plus
		// each GetServantList entry, which replaces the master's date on an equal key.
		Dictionary<CatID,System.DateTime> catDic = new Dictionary<CatID, System.DateTime>();
        if(curCatData.battleData == null || curCatData.battleData.servantData == null)
			return;
		
		if(curCatData.battleData.servantData.IsServant) {
			catDic[curCatData.battleData.servantData.MasterInfo] = curCatData.battleData.servantData.servantEndTM;
		}
		
		Dictionary<CatID,System.DateTime> tempCatDic = curCatData.battleData.servantData.GetServantList();
        
		foreach(KeyValuePair<CatID,System.DateTime> kv in tempCatDic) {
			catDic[kv.Key] = kv.Value;
		}
		
		// Returns early when there are no related cats or the reply has no "btdata".
		if(catDic.Count <= 0)
			return;
		
		if(!json.RecdHasKey("btdata"))
			return;

        Hashtable gameRecord = json.GetRecd<Hashtable>("btdata");
		
		string catIdKey,catIdKey2,recdKey1 = null,recdKey2 = null;
		
		bool bHasType1,bHasType2;
		GameData cat;
		CatID masterCatID = curCatData.battleData.servantData.MasterInfo;

		Debug.Log(masterCatID.ToString());
		foreach( CatID catId in catDic.Keys) {
			catIdKey = catId.ToString();
			catIdKey2 = catIdKey;
			catIdKey += "_";
			catIdKey += CommonUtils.GetFormatDate(catDic[catId],"yyyy-MM-dd");
			bHasType1 = false;
			bHasType2 = false;
			// A containing key is kept only until an exact key turns up. For bare id "12": keys
			// "123" then "12" give "12", and keys "12" then "123" keep "12".
			foreach(string key in gameRecord.Keys) {
				if(key.Contains(catIdKey) && (!bHasType1 || key == catIdKey)) {
					bHasType1 = true;
					recdKey1 = key;
				}
				
				if(key.Contains(catIdKey2) && (!bHasType2 || key == catIdKey2)) {
					bHasType2 = true;
					recdKey2 = key;
				}
			}
			
			if(!bHasType1 && !bHasType2)
				continue;
			
			cat = new GameData();
			// A dated record wins over a bare-id record.
			if(bHasType1) {
				UserDataAction.ParseDogData(cat,(Hashtable)(gameRecord[recdKey1]));
			} else if(bHasType2) {
				UserDataAction.ParseDogData(cat,(Hashtable)(gameRecord[recdKey2]));
			}
			curCatData.battleData.servantData.servantGameData[catId] = cat;
		}
	}
}
