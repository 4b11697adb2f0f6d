/*
 * Batches the coins and experience picked up in the room and reports them to the server, and
 * tracks the coin icons on money-making furniture. collectMoney, collectMoneyDog and cltExpDict
 * grow as items are collected. They are emptied either by riding along with another request (the
 * Add...InMsg methods) or by UpdateSecond once SEND_DELAY seconds have passed since the last
 * collect time, and Exit flushes both. Icons are MoneyOpt components kept in optDict by furniture
 * key, and settle replies reach them by item id and index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 赚钱家具（有店员状态 settleTypes 的家具）上的金币图标 MoneyOpt，按道具键管理；处理结算（m = "st"）的回复。
/// 捡到的金币、经验先累计，停手几秒后一起发给服务器（金币 m = "c" cmd 2：v 数量，item_name_dog 其中狗掉的；
/// 经验 m = "e"），或随其它请求带上（agm 金币、item_name_dog 其中狗掉的、dexp 狗经验、uexp 用户经验）。
/// </summary>
public class MoneyManager
{
	private const double SEND_DELAY = 5;	// 停止收集多少秒后发送

	public static int collectMoney;			// 未发送的金币
	public static int collectMoneyDog;		// 其中狗掉的
	public static DateTime preMoneySendTime = DateTime.Now;	// 最近一次收集金币的时间
	/// <summary>
	/// Entries are zeroed, not removed, once taken.
	/// </summary>
	public static Dictionary<int, int> cltExpDict = new Dictionary<int, int>();	// 未发送的经验，键 0 为用户经验，其它为狗ID
	public static DateTime preExpSendTime = DateTime.Now;	// 最近一次收集经验的时间

	private static MoneyManager instance;

	public static MoneyManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MoneyManager();
			}
			return instance;
		}
	}

	private Dictionary<string, MoneyOpt> optDict = new Dictionary<string, MoneyOpt>();

	#region 金币、经验的累计与发送
	/// <summary>
	/// A missing key starts from 0.
	/// </summary>
	public static void AddCltExp(int dogId, int val)
	{
		int old;
		cltExpDict.TryGetValue(dogId, out old);
		cltExpDict[dogId] = old + val;
	}

	/// <summary>
	/// 把未发送的金币带在请求里
	/// </summary>
	public static void AddMoneyInMsg(JSONObject json)
	{
		if (collectMoney <= 0)
		{
			return;
		}
		json.Add(ProtocolConstants.MoneyData.ADD_GAME_MONEY, collectMoney);
		json.Add(ProtocolConstants.CoinData.ITEM_NAME_DOG, collectMoneyDog);
		// Zeroed so that SendMoney does not send the same coins again.
		collectMoney = 0;
		collectMoneyDog = 0;
	}

	/// <summary>
	/// 把这只狗未发送的经验带在请求里
	/// </summary>
	public static void AddExpInMsg(JSONObject json, int dogId)
	{
		int val = TakeExp(dogId);
		if (val > 0)
		{
			json.Add("dexp", val);
		}
	}

	/// <summary>
	/// 把用户未发送的经验带在请求里
	/// </summary>
	public static void AddUserExpInMsg(JSONObject json)
	{
		int val = TakeExp(0);
		if (val > 0)
		{
			json.Add("uexp", val);
		}
	}

	private static int TakeExp(int dogId)
	{
		int val;
		// && binds before ||, so this returns 0 when a non-zero dogId is not among the user's
		// dogs, or when there is no entry; key 0 skips the dog check.
		if (dogId != 0 && !DataFactory.MyUserData.dogDict.ContainsKey(dogId) || !cltExpDict.TryGetValue(dogId, out val))
		{
			return 0;
		}
		cltExpDict[dogId] = 0;
		return val;
	}

	private static void SendMoney()
	{
		if (collectMoney <= 0)
		{
			return;
		}
		GameUtils.SendMsg(ProtocolConstants.CoinData.MSG_VAL, ProtocolConstants.CoinData.CMD_GET_NEW,
			ProtocolConstants.CoinData.COIN_VAL, collectMoney, ProtocolConstants.CoinData.ITEM_NAME_DOG, collectMoneyDog);
		collectMoney = 0;
		collectMoneyDog = 0;
	}

	private static void SendExp()
	{
		// The keys are copied because the loop writes to cltExpDict, which would break enumeration
		// of the live key collection.
		foreach (int dogId in new List<int>(cltExpDict.Keys))
		{
			int val = cltExpDict[dogId];
			if (val <= 0)
			{
				continue;
			}
			// Zeroed before the ownership check, so experience for a dog no longer owned is
			// dropped.
			cltExpDict[dogId] = 0;
			if (dogId != 0 && !DataFactory.MyUserData.dogDict.ContainsKey(dogId))
			{
				continue;
			}
			// With userCache the total allExp is sent (cmd 3) instead of the amount gained (cmd
			// 2).
			if (Constants.userCache)
			{
				int allExp = dogId == 0 ? DataFactory.MyUserData.allExp : DataFactory.GetMyGameData(dogId).allExp;
				GameUtils.SendMsg("e", "3", new object[] { "v", allExp, "di", dogId });
			}
			else
			{
				GameUtils.SendMsg("e", "2", new object[] { "v", val, "di", dogId });
			}
		}
	}

	public void UpdateSecond()
	{
		if (collectMoney > 0 && DateTime.Now.Subtract(preMoneySendTime).TotalSeconds >= SEND_DELAY)
		{
			SendMoney();
		}
		// Unlike the coin check, this one has no pending-amount test; SendExp itself skips zero
		// entries.
		if (DateTime.Now.Subtract(preExpSendTime).TotalSeconds >= SEND_DELAY)
		{
			SendExp();
		}
	}

	/// <summary>
	/// 退出、注销时把累计的都发出去
	/// </summary>
	public void Exit()
	{
		if (DataFactory.MyUserData == null)
		{
			return;
		}
		SendMoney();
		SendExp();
	}
	#endregion

	#region 家具上的金币图标
	/// <summary>
	/// 摆放了赚钱家具时，在它上面放金币图标
	/// </summary>
	public void NewMoneyIcon(Transform tf, BagItem item)
	{
		if (item.std == null || item.std.settleTypes == null || item.std.settleTypes.Length == 0)
		{
			return;
		}
		// Any icon already under this key is removed first, so one piece of furniture has at most
		// one icon.
		GC(tf.name);
		GameObject go = Store.i.GetGo("other/find_coin", tf);
		MoneyOpt opt = go.GetComponent<MoneyOpt>();
		if (opt == null)
		{
			opt = go.AddComponent<MoneyOpt>();
		}
		opt.itemData = item;
		opt.SetTimePos();
		// settleType 0 gives START. Otherwise, with settleNow 10:00 and settleLeft 3600, the icon
		// is COLLECT from 11:00 on and PROCESS before that.
		if (item.settleType == 0)
		{
			opt.NowType = MoneyOpt.MONEY_TYPE_START;
		}
		else if (DateTime.Now.Subtract(item.settleNow).TotalSeconds >= item.settleLeft)
		{
			opt.NowType = MoneyOpt.MONEY_TYPE_COLLECT;
		}
		else
		{
			opt.NowType = MoneyOpt.MONEY_TYPE_PROCESS;
		}
		optDict[tf.name] = opt;
	}

	public MoneyOpt GetMoneyOpt(string key)
	{
		MoneyOpt opt;
		optDict.TryGetValue(key, out opt);
		return opt;
	}

	public int GetMoneyNowType(string key)
	{
		MoneyOpt opt = GetMoneyOpt(key);
		return opt == null ? MoneyOpt.MONEY_TYPE_NONE : opt.NowType;
	}

	/// <summary>
	/// 家具被拿起时隐藏金币图标，放下时恢复
	/// </summary>
	public void ActTarget(string key, bool flag)
	{
		MoneyOpt opt = GetMoneyOpt(key);
		if (opt != null)
		{
			opt.ActTarget(flag);
		}
	}

	/// <summary>
	/// 点家具时显示结算剩余时间
	/// </summary>
	public void ClickPaint(Transform tf)
	{
		MoneyOpt opt = GetMoneyOpt(tf.name);
		if (opt != null && opt.NowType == MoneyOpt.MONEY_TYPE_PROCESS)
		{
			opt.ShowProcessTime();
		}
	}

	/// <summary>
	/// 家具被收起或销毁
	/// </summary>
	public void GC(string key)
	{
		MoneyOpt opt = GetMoneyOpt(key);
		if (opt == null)
		{
			return;
		}
		optDict.Remove(key);
		opt.GC();
	}

	public void OutRoom()
	{
		// Only coins are flushed here; experience waits for UpdateSecond or Exit.
		SendMoney();
		foreach (string key in new List<string>(optDict.Keys))
		{
			GC(key);
		}
	}

	public void Update()
	{
		// Iterates a copy, so changes to optDict made during the calls do not break the loop.
		foreach (MoneyOpt opt in new List<MoneyOpt>(optDict.Values))
		{
			opt.UpdateFunc();
			opt.UpdateCoinVisible();
			opt.UpdateHideTag();
		}
	}

	public void UpdatePerMin()
	{
		foreach (MoneyOpt opt in new List<MoneyOpt>(optDict.Values))
		{
			opt.UpdatePerMin();
		}
	}
	#endregion

	#region 结算回复
	private MoneyOpt GetRespOpt(JSONObject json)
	{
		// The key is the sent item id and index joined by "_", so "12" and "3" give "12_3".
		// Replies for furniture without an icon are ignored.
		return GetMoneyOpt(json.GetSend<string>(ProtocolConstants.SettleData.ITEM_ID) + "_" + json.GetSend<string>(ProtocolConstants.SettleData.ITEM_IDX));
	}

	public void RetSuccess(JSONObject json)
	{
		MoneyOpt opt = GetRespOpt(json);
		if (opt == null)
		{
			return;
		}
		switch (json.GetSend<string>("cmd"))
		{
			case ProtocolConstants.SettleData.CMD_START:
				opt.Started(json);
				break;
			case ProtocolConstants.SettleData.CMD_COLLECT:
				opt.GenCoins();
				break;
			case ProtocolConstants.SettleData.CMD_TIMEOUT:
				opt.Collected();
				break;
			case ProtocolConstants.SettleData.CMD_COLLECT_NOW:
				opt.CltNow(json);
				break;
		}
	}

	public void RetFail(JSONObject json)
	{
		MoneyOpt opt = GetRespOpt(json);
		if (opt == null)
		{
			return;
		}
		switch (json.GetRecd<string>(ProtocolConstants.SettleData.RET_TYPE))
		{
			case ProtocolConstants.SettleData.RET_TYPE_COLLECTED:
				opt.Collected();
				break;
			case ProtocolConstants.SettleData.RET_TYPE_TIME_NO_REACHED:
				opt.TimeNoReched();
				break;
			case ProtocolConstants.SettleData.RET_TYPE_TIME_OUT:
				opt.NowType = MoneyOpt.MONEY_TYPE_TIMEOUT;
				break;
			case ProtocolConstants.SettleData.RET_TYPE_EXPIRE:
				GameUtils.AlertExpire(opt.itemData);
				break;
		}
	}
	#endregion

	public static void LogoutGC()
	{
		// Dropping the instance also drops optDict; the next Instance call builds an empty one.
		instance = null;
		collectMoney = 0;
		collectMoneyDog = 0;
		cltExpDict.Clear();
	}
}
