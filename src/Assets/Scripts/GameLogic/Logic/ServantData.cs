/*
 * Keeps a pet's master while it serves one, and its own servants with their expiry times.
 * servantGameData holds fetched data for both sides and is pruned when either link is removed.
 * Clone gives a copy whose dictionaries can change without touching this one.
 */
using System;
using System.Collections.Generic;

// 宠物的主仆关系：主人（做小弟时）和自己的小弟
public class ServantData
{
	public CatID MasterInfo;			// 主人，无主人时为空
	public string masterName;
	public DateTime servantEndTM;		// 做小弟的到期时间
	public Dictionary<CatID, GameData> servantGameData = new Dictionary<CatID, GameData>();	// 主人和小弟的宠物数据（battlemsg 17 取得）

	private Dictionary<CatID, DateTime> servants = new Dictionary<CatID, DateTime>();	// 小弟 -> 到期时间

	public bool IsServant
	{
		get { return !MasterInfo.IsNull; }
	}

	public void AddMaster(CatID master)
	{
		MasterInfo = master;
	}

	public void DelMaster()
	{
		// Removed while MasterInfo still holds the master, since ClearInfo changes the key.
		servantGameData.Remove(MasterInfo);
		MasterInfo.ClearInfo();
		masterName = null;
		servantEndTM = DateTime.MinValue;
	}

	public void AddServant(CatID servant)
	{
		AddServant(servant, string.Empty);
	}

	// expireTime 为空时按 BattleDataCons.MAX_SERVANT_DAY 天计
	public void AddServant(CatID servant, string expireTime)
	{
		// Adding a servant again overwrites its expiry.
		servants[servant] = CommonUtils.IsEmpty(expireTime) ? DateTime.Now.AddDays(BattleDataCons.MAX_SERVANT_DAY) : CommonUtils.DateParse(expireTime);
	}

	public void DelServant(CatID servant)
	{
		servants.Remove(servant);
		servantGameData.Remove(servant);
	}

	public bool IsMyServant(CatID cat)
	{
		DateTime end;
		// Expired entries stay in the list but no longer count.
		return servants.TryGetValue(cat, out end) && end > DateTime.Now;
	}

	public Dictionary<CatID, DateTime> GetServantList()
	{
		return servants;
	}

	// 小弟列表 "用户Id_序号,用户Id_序号…"
	public string GetServantString()
	{
		List<string> ids = new List<string>();
		foreach (CatID id in servants.Keys)
		{
			ids.Add(id.ToString());
		}
		// With no servants this gives an empty string.
		return string.Join(",", ids.ToArray());
	}

	public ServantData Clone()
	{
		ServantData sd = new ServantData();
		sd.MasterInfo = MasterInfo;
		sd.masterName = masterName;
		sd.servantEndTM = servantEndTM;
		sd.servantGameData = new Dictionary<CatID, GameData>(servantGameData);
		sd.servants = new Dictionary<CatID, DateTime>(servants);
		return sd;
	}
}
