/*
 * Runs a race mini-game in three modes (practice, match and bet) from an XML config plus server
 * replies. The xml setter fills the cost and reward tables and the race layouts for each mode.
 * Play picks a random layout for Sport.i.mode, places its props, sends a request and, for practice
 * and match, deducts costs at once. Replies arrive through DoSuccess and are routed by cmd. The
 * mNum setter turns the match-win count into a match level, which swaps the active match costs,
 * rewards and race pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;

public class SportMgr : AbstractBaseAction
{
	/// <summary>
	/// Start height of the racers, computed as born_per times raceStdH while the params are parsed.
	/// </summary>
	public float bornH;
	/// <summary>
	/// Distance between the start line and the end line of the race currently in play, set by
	/// InitProp.
	/// </summary>
	public float raceH;
	/// <summary>
	/// Practice coin rewards, indexed by the finishing position that PerOver receives.
	/// </summary>
	public int[] pGainCoins;
	public int[] pGainExps;
	public int mGainCoin;
	public int mGainExp;
	/// <summary>
	/// Stays -1 from Init until the first mNum assignment finds a level, so that first assignment
	/// always loads the level data.
	/// </summary>
	public int mLv;
	public int bMinCost;
	
	private float maxOffset;
	private float raceStdH;
	private int pCnt;
	private int pMaxCnt;
	/// <summary>
	/// Index 0 is power, 1 hunger, 2 water and 3 clean, matching both the checks in IsForbidP and
	/// the deductions in Play.
	/// </summary>
	private int[] pCosts;
	private int mCnt;
	/// <summary>
	/// Every mLv* and mCost* array is indexed by match level and read only in the mNum setter, so
	/// each one needs at least as many entries as match_lv_num.
	/// </summary>
	private int[] mLvCoins;
	private int[] mLvBones;
	private int[] mLvNums;
	private int[] mMaxCnts;
	private int[] mCostPs;
	private int[] mCostHs;
	private int[] mCostWs;
	private int[] mCostCs;
	private int[] mGainCoins;
	private int[] mGainExps;
	private int mLvCoin;
	private int mLvBone;
	private int mMaxCnt;
	private int mCostP;
	private int mCostH;
	private int mCostW;
	private int mCostC;
	/// <summary>
	/// Race templates by id and prop types by name are held only while the xml setter runs, so the
	/// race lists can resolve references, and are then set to null.
	/// </summary>
	private Dictionary<string, LinkedList<PropData>> raceTypes;
	private Dictionary<string, PropType> propTypes;
	private Dictionary<SportMode, LinkedList<PropData>[]> racess;
	/// <summary>
	/// One race pool per match level; index 0 to 3 matches the junior to expert tags and the four
	/// jobLvs names.
	/// </summary>
	private LinkedList<PropData>[][] mRacess;
	
	private LinkedList<PropData> props;
	/// <summary>
	/// Cursor into props that InitProp and outside callers move with GetProp, PassProp and
	/// ResetProp.
	/// </summary>
	private LinkedListNode<PropData> propNode;
	private bool isInit;
	
	private static SportMgr _i;
	public  static string[] jobLvs = new string[] {LocalLang.Sport.jobLv1, LocalLang.Sport.jobLv2, LocalLang.Sport.jobLv3,
		LocalLang.Sport.jobLv4};
	
	public static SportMgr i {
		get {
			if (_i == null) {
				_i = new SportMgr ();
				_i.Init ();
			}
			return _i;
		}
	}
	
	public new static void LogoutGC()
	{
		_i = null;
	}
	
	private int _mNum;
	private int mNum{
		get {
			return _mNum;
		}
		set {
			_mNum = value;
			//====================
			for (int i = mLvNums.Length - 1; i > -1; --i) {
				if (value >= mLvNums[i]){
					// If the level has not changed, nothing is reloaded and no level-up reward is
					// paid twice. If the value is below every threshold, nothing changes at all.
					if (mLv == i){
						break;
					}
					mLv = i;
					mLvCoin = mLvCoins[i];
					mLvBone = mLvBones[i];
					mMaxCnt = mMaxCnts[i];
					mCostP = mCostPs[i];
					mCostH = mCostHs[i];
					mCostW = mCostWs[i];
					mCostC = mCostCs[i];
					mGainCoin = mGainCoins[i];
					mGainExp = mGainExps[i];
					racess[SportMode.Match] = mRacess[i];
					//======================
					if (isInit){
						MsgConfirmUI.i.Alert("10110", new string[]{SportOutUi.i.me.dNick, value.ToString(), jobLvs[i], mLvCoin.ToString(), mLvBone.ToString()});
						DataFactory.MyUserData.AddGameMoney(mLvCoin);
						DataFactory.MyUserData.AddRMBMoney(mLvBone);
					}
					//======================
					break;
				}
			}
		}
	}
	
	public string xml{
		set{
			raceTypes = new Dictionary<string, LinkedList<PropData>>();
			propTypes = new Dictionary<string, PropType>();
			// Sections are handled in document order, and later sections depend on earlier ones.
			// props must come before races and races before any *_races section, or the dictionary
			// lookups throw KeyNotFoundException.
			XmlElement xmlDoc = XMLFactory.ParseXML(value);
			foreach (XmlNode root in xmlDoc.ChildNodes){
				switch (root.Name){
				case "params" :
					ParseParam(root.ChildNodes);
					break;
				case "props" :
					ParsePropType(root.ChildNodes);
					break;
				case "races" :
					ParseRaceTypes(root.ChildNodes);
					break;
				case "pract_races" :
					racess[SportMode.Pract] = ParseRaces(root.ChildNodes);
					break;
				case "junior_races" :
					mRacess[0] = ParseRaces(root.ChildNodes);
					break;
				case "middle_races" :
					mRacess[1] = ParseRaces(root.ChildNodes);
					break;
				case "senior_races" :
					mRacess[2] = ParseRaces(root.ChildNodes);
					break;
				case "expert_races" :
					mRacess[3] = ParseRaces(root.ChildNodes);
					break;
				case "bet_races" :
					racess[SportMode.Bet] = ParseRaces(root.ChildNodes);
					break;
				}
			}
			raceTypes = null;
			propTypes = null;
		}
	}

	private void ParseParam(XmlNodeList nodes)
	{
		foreach (XmlNode node in nodes){
			string val = node.Attributes["val"].Value;
			switch (node.Name){
			// race_std_len must come before born_per and prop_max_offset_per, and before any prop,
			// because those values are scaled by raceStdH. Otherwise they scale by 0.
			case "race_std_len" :
				raceStdH = float.Parse(val, CultureInfo.InvariantCulture);
				break;
			case "born_per" :
				bornH = float.Parse(val, CultureInfo.InvariantCulture) * raceStdH;
				break;
			case "prop_max_offset_per" :
				maxOffset = float.Parse(val, CultureInfo.InvariantCulture) * raceStdH;
				break;
			case "pract_max_cnt" :
				pMaxCnt = int.Parse(val);
				break;
			case "pract_costs" :
				// Values separated by underscores become one array entry each.
				pCosts = Tool.Split<int>(val, '_');
				break;
			case "pract_gain_coins" :
				pGainCoins = Tool.Split<int>(val, '_');
				break;
			case "pract_gain_exps" :
				pGainExps = Tool.Split<int>(val, '_');
				break;
			case "match_lv_coin" :
				mLvCoins = Tool.Split<int>(val, '_');
				break;
			case "match_lv_bone" :
				mLvBones = Tool.Split<int>(val, '_');
				break;
			case "match_lv_num" :
				mLvNums = Tool.Split<int>(val, '_');
				break;
			case "match_max_cnt" :
				mMaxCnts = Tool.Split<int>(val, '_');
				break;
			case "match_cost_power" :
				mCostPs = Tool.Split<int>(val, '_');
				break;
			case "match_cost_hunger" :
				mCostHs = Tool.Split<int>(val, '_');
				break;
			case "match_cost_water" :
				mCostWs = Tool.Split<int>(val, '_');
				break;
			case "match_cost_clean" :
				mCostCs = Tool.Split<int>(val, '_');
				break;
			case "match_gain_coin" :
				mGainCoins = Tool.Split<int>(val, '_');
				break;
			case "match_gain_exp" :
				mGainExps = Tool.Split<int>(val, '_');
				break;
			case "bet_min_cost" :
				bMinCost = int.Parse(val);
				break;
			}
		}
	}
	
	private void ParsePropType(XmlNodeList nodes)
	{
		foreach (XmlNode node in nodes){
			PropType val = new PropType();
			foreach (XmlAttribute attr in node.Attributes){
				string txt = attr.Value;
				switch (attr.Name){
				case "name" :
					val.name = txt;
					// A repeated name overwrites the earlier type with the same name.
					propTypes[txt] = val;
					break;
				case "benefit" :
					// Only the exact text "1" marks the type as beneficial; any other value leaves
					// isFit false.
					val.isFit = txt == "1";
					break;
				case "offset" :
					val.offset = float.Parse(txt, CultureInfo.InvariantCulture);
					break;
				case "range" :
					val.range = float.Parse(txt, CultureInfo.InvariantCulture);
					break;
				case "perfect" :
					val.fit = float.Parse(txt, CultureInfo.InvariantCulture);
					break;
				case "speed_per" :
					val.speedP = float.Parse(txt, CultureInfo.InvariantCulture);
					break;
				case "speed_delta" :
					val.speedD = float.Parse(txt, CultureInfo.InvariantCulture);
					break;
				case "speed_val" :
					val.speedV = float.Parse(txt, CultureInfo.InvariantCulture);
					break;
				case "speed_lvs" :
					val.speedLs = Tool.Split<float>(txt, '_');
					break;
				case "speed_deltas" :
					val.speedDs = Tool.Split<float>(txt, '_');
					break;
				case "speed_times" :
					val.speedTs = Tool.Split<float>(txt, '_');
					break;
				}
			}
		}
	}
	
	private void ParseRaceTypes(XmlNodeList nodes)
	{
		foreach (XmlNode node in nodes){
			LinkedList<PropData> val = ParseRaceType(node.ChildNodes);
			foreach (XmlAttribute attr in node.Attributes){
				string txt = attr.Value;
				switch (attr.Name){
				case "id" :
					raceTypes[txt] = val;
					break;
				}
			}
		}
	}
	
	private LinkedList<PropData> ParseRaceType(XmlNodeList nodes)
	{
		LinkedList<PropData> val = new LinkedList<PropData>();
		foreach (XmlNode node in nodes){
			switch (node.Name){
			case "prop" :
				PropData n = ParseProp(node);
				val.AddLast(n);
				break;
			}
		}
		return val;
	}
	
	private PropData ParseProp(XmlNode node)
	{
		PropData val = new PropData();
		foreach (XmlAttribute attr in node.Attributes){
			string txt = attr.Value;
			switch (attr.Name){
			case "type" :
				// Fails if the type name was not declared in the props section.
				val.type = propTypes[txt];
				break;
			case "posi_per" :
				val.stdH = float.Parse(txt, CultureInfo.InvariantCulture) * raceStdH;
				break;
			}
		}
		return val;
	}

	private LinkedList<PropData>[] ParseRaces(XmlNodeList nodes)
	{
		// One slot per child node. A child without a type attribute leaves its slot null, and
		// RdmRace could then pick that null layout.
		LinkedList<PropData>[] val = new LinkedList<PropData>[nodes.Count];
		for (int i = 0; i < nodes.Count; ++i){
			foreach (XmlAttribute attr in nodes[i].Attributes){
				string txt = attr.Value;
				switch (attr.Name){
				case "type" :
					// Races share the template's list object, not a copy, so every race that uses
					// the same template sees the midH values that InitProp writes.
					val[i] = raceTypes[txt];
					break;
				}
			}
		}
		return val;
	}

	private void Init()
	{
		mLv = -1;
		mRacess = new LinkedList<PropData>[4][];
		racess = new Dictionary<SportMode, LinkedList<PropData>[]>();
	}
	
	/// <summary>
	/// Already initialized, the game is entered directly. Otherwise Enter runs later, from DoInit,
	/// when the server answers the init request.
	/// </summary>
	public void InitSport()
	{
		if (isInit){
			Sport.i.Enter();
		} else{
			ReqInit();
		}
	}
	
	private void InitProp()
	{
		// One random shift, drawn between -maxOffset and maxOffset, moves every prop except the
		// start and end lines by the same amount, so the track length never changes.
		float offset = Tool.Rdm(-maxOffset, maxOffset);
		float x1 = 0f;
		float x2 = 0f;
		ResetProp();
		while (true){
			PropData prop = GetProp();
			if (prop == null){
				break;
			}
			string tn = prop.type.name;
			bool isFix = tn == "start_line" || tn == "end_line";
			prop.midH = isFix? prop.stdH: prop.stdH + offset;
			prop.InitH();
			switch (tn){
			case "start_line" :
				x1 = prop.minH;
				break;
			case "end_line" :
				x2 = prop.minH;
				break;
			}
			PassProp();
		}
		// Uses the minH values that InitH gave the two lines. With the start at 2 and the end at
		// 102, raceH is 100.
		raceH = x2 - x1;
		// Leaves the cursor on the first prop for the caller that steps through the race after
		// this.
		ResetProp();
	}

	public PropData GetProp()
	{
		return (propNode == null)? null: propNode.Value;
	}
	
	/// <summary>
	/// Only call this while GetProp returns non-null, because at the end of the list propNode is
	/// null.
	/// </summary>
	public void PassProp()
	{
		propNode = propNode.Next;
	}
	
	public void ResetProp()
	{
		propNode = props.First;
	}

	private void RdmRace()
	{
		// Throws if no race list was parsed for the current mode, and for Match if no level has
		// been reached yet.
		LinkedList<PropData>[] val = racess[Sport.i.mode];
		int i = Tool.Rdm(val.Length);
		props = val[i];
	}

	public bool IsForbidP()
	{
		// Checks run in a fixed order, and only the first failing one shows its alert before the
		// method returns true.
		if (DataFactory.MyUserData.power < pCosts[0]){
			GameUtils.AlertPower("10060", new string[]{DataFactory.MyGameData.Name, pCosts[0].ToString()});
			return true;
		}
		GameData gd = DataFactory.GetData<GameData>(DogMgr.mySltName);
		if (gd.Hunger < pCosts[1] || gd.Water < pCosts[2] || gd.Clean < pCosts[3]){
			MsgConfirmUI.i.Alert("10090", new string[]{gd.Name});
			return true;
		}
		if (pCnt >= pMaxCnt){
			MsgConfirmUI.i.Alert("10061", new string[]{pMaxCnt.ToString()});
			return true;
		}
		return false;
	}
	
	public bool IsForbidM()
	{
		GameData gd = DataFactory.GetData<GameData>(DogMgr.mySltName);
		if (DataFactory.MyUserData.power < mCostP){
			GameUtils.AlertPower("10062", new string[]{gd.Name, mCostP.ToString()});
			return true;
		}
		if (gd.Hunger < mCostH || gd.Water < mCostW || gd.Clean < mCostC){
			MsgConfirmUI.i.Alert("10090", new string[]{gd.Name});
			return true;
		}
		if (mCnt >= mMaxCnt){
			MsgConfirmUI.i.Alert("10063", new string[]{mMaxCnt.ToString()});
			return true;
		}
		return false;
	}
	
	public bool IsForbidB()
	{
		if (DataFactory.MyUserData.gameMoney < bMinCost){
			GameUtils.AlertMoney();
			return true;
		}
		return false;
	}
	
	public void Play()
	{
		// The layout is chosen and placed before Sport.i.Play runs, so the race starts with props
		// and raceH already set.
		RdmRace();
		InitProp();
		GameData pdLeave = DataFactory.GetData<GameData>(DogMgr.nowSltName);
		switch (Sport.i.mode){
		case SportMode.Pract:
			// Practice and match costs are deducted locally right after the request is sent,
			// without waiting for a reply.
			Sport.i.Play();
			ReqPlayP();
			pCnt ++;
			DataFactory.MyUserData.power -= pCosts[0];
			pdLeave.Hunger -= pCosts[1];
			pdLeave.Water -= pCosts[2];
			pdLeave.Clean -= pCosts[3];
			break;
		case SportMode.Match:
			Sport.i.Play();
			ReqPlayM();
			mCnt ++;
			DataFactory.MyUserData.power -= mCostP;
			pdLeave.Hunger -= mCostH;
			pdLeave.Water -= mCostW;
			pdLeave.Clean -= mCostC;
			break;
		case SportMode.Bet:
			// A bet does not start here. The race begins in DoPlayB once the server returns the
			// ranking, and money changes only there.
			string ids = Sport.i.CalcPath();
			ReqPlayB(ids);
			break;
		}
	}
	
	public void PerOver(int idx, string ids, string paths)
	{
		GameData pd = DataFactory.GetData<GameData>(DogMgr.nowSltName);
		switch (Sport.i.mode){
		case SportMode.Pract:
			ReqOverPM(true, ids, paths);
			// idx is the finishing position and must be within the pract_gain arrays.
			DataFactory.MyUserData.AddGameMoney(pGainCoins[idx]);
			pd.AddExp(pGainExps[idx]);
			break;
		case SportMode.Match:
			ReqOverPM(false, ids, paths);
			// A match pays reward only for first place, at the current level's mGainCoin and
			// mGainExp.
			if (idx == 0){
				DataFactory.MyUserData.AddGameMoney(mGainCoin);
				pd.AddExp(mGainExp);
			}
			break;
		case SportMode.Bet:
			break;
		}
	}
	
	public void PostOver()
	{
		if (SportOutUi.i.isWin) {
			switch (Sport.i.mode) {
			case SportMode.Pract:
				break;
			case SportMode.Match:
				// Increments through the mNum setter, so a win can raise the match level and pay
				// its level reward.
				mNum ++;
				break;
			case SportMode.Bet:
				break;
			}
		} else {
			switch (Sport.i.mode){
			case SportMode.Pract:
				break;
			case SportMode.Match:
				break;
			case SportMode.Bet:
				break;
			}
		}
	}
	
	public void RdmPlayer()
	{
		ReqRdm();
	}
	
	/// <summary>
	/// Resets the daily play counters that IsForbidP and IsForbidM compare with the max counts.
	/// </summary>
	public void ChgDay()
	{
		pCnt = 0;
		mCnt = 0;
	}
	
	private void ReqInit()
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "sp");
		jo.Add("cmd", "1");
		GameUtils.SendMsg(jo);
	}
	
	private void ReqRdm()
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "sp");
		jo.Add("cmd", "2");
		// The mode is sent so DoRdm can drop a reply that arrives after the mode has changed.
		jo.Add("pm", Sport.i.mode);
		GameUtils.SendMsg(jo);
	}
	
	private void ReqPlayP()
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "sp");
		jo.Add("cmd", "3");
		GameUtils.SendMsg(jo);
	}
	
	private void ReqPlayM()
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "sp");
		jo.Add("cmd", "5");
		GameUtils.SendMsg(jo);
	}
	
	private void ReqPlayB(string ids)
	{
		JSONObject jo = new JSONObject();
		jo.Add("m", "sp");
		jo.Add("cmd", "7");
		jo.Add("bu", ids);
		jo.Add("bc", SportOutUi.i.cost);
		jo.Add("bcn", SportOutUi.i.isBetCoin);
		GameUtils.SendMsg(jo);
	}
	
	private void ReqOverPM(bool isPract, string ids, string paths)
	{
		JSONObject jo = new JSONObject();
		// cmd 4 marks a practice result and 6 a match result. The dog id is added only when game
		// data is found for DogMgr.myNowActName.
		string cmd = isPract? "4": "6";
		jo.Add("m", "sp");
		jo.Add("cmd", cmd);
		jo.Add("pr", ids);
		jo.Add("rc", paths);
		GameData gd = DataFactory.GetData<GameData>(DogMgr.myNowActName);
		if(null!=gd)
			jo.Add("di", gd.dogId);
		
		GameUtils.SendMsg(jo);
	}
	
	public override void DoSuccess(JSONObject jo)
	{
		string cmd = jo.GetSend<string>("cmd");
		// Only cmd 1, 2 and 7 have reply handling here; other replies are ignored.
		switch (cmd){
		case "1" :
			DoInit(jo);
			break;
		case "2" :
			DoRdm(jo);
			break;
		case "7" :
			DoPlayB(jo);
			break;
		}
	}
	
	private void DoInit(JSONObject jo)
	{
		pCnt = jo.GetRecd<int>("pc");
		mCnt = jo.GetRecd<int>("mc");
		mNum = jo.GetRecd<int>("mn");
		isInit = true;
		Sport.i.Enter();
	}
	
	private void DoRdm(JSONObject jo)
	{
		SportMode mode = jo.GetSend<SportMode>("pm");
		// Drops the reply when the sport scene is gone or its mode differs from the mode in the
		// request.
		if (Sport.i == null || mode != Sport.i.mode){
			return;
		}
		ArrayList sds = jo.GetRecd<ArrayList>("sd");
		foreach (Hashtable sd in sds){
			User user = new User(sd);
			bool isMe = user.nId == SportOutUi.i.me.nId;
			switch (mode){
			case SportMode.Match :
				if (isMe){
					continue;//丢弃前面的，后台自动推荐我的
				}
				break;
			}
			// In modes other than Match, the local me object replaces the entry the server sent
			// for this player.
			if (isMe){
				user = SportOutUi.i.me;
			}
			// Stops filling cards once SetCard returns false.
			if (!SportOutUi.i.SetCard(user, false)){
				break;
			}
		}
	}
	
	private void DoPlayB(JSONObject jo)
	{
		string ids = jo.GetRecd<string>("bu");
		string[] ary = Tool.Split<string>(ids, '_');
		Sport.i.RankDog(ary);
		Sport.i.Play();
		//==================
		bool isIn = SportOutUi.i.slct.name == ary[0];
		int cost = SportOutUi.i.cost;
		bool isBetCoin = jo.GetSend<bool>("bcn");
		int gain = isIn? cost: -cost;
		// bcn, read from the sent request, chooses whether game money or RMB money is settled.
		if (isBetCoin) {
			DataFactory.MyUserData.AddGameMoney(gain);
		} else {
			DataFactory.MyUserData.AddRMBMoney(gain);
		}
		if(isIn){
			TaskManager.TaskExecute(45, gain);
		}
	}
}
