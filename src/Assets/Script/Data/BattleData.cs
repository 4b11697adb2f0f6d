/*
 * Holds the battle data model: skills, buffs, equipment, skill slots, tower layers and nickname
 * lists, plus BattleDataCons, a static holder of constants, tuning values and lookup tables keyed
 * by table ids. Skill turns a comma-separated formula into a base damage figure, using attributes
 * read through DataFactory for the two cats involved. Equipment builds itself either from a
 * StdItem or from a BagItem; the BagItem path reads base attributes from
 * BattleDataCons.equipmentTable and scales them by the upgrade level that ClientBattleManager
 * derives from experience. Item id strings are parsed to integers and masked against the bit
 * patterns in BattleDataCons to classify them. The Clone methods build fresh dictionaries and
 * lists, so a copy's collections can be edited without touching the source's.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Skill
{
	/// <summary>
	/// Every dictionary is allocated here, so a fresh Skill can be enumerated or filled without
	/// null checks; Clone and DepthCopy depend on the source's dictionaries being non-null.
	/// </summary>
	public Skill ()
	{
		buffs = new Dictionary<int, BuffTable> ();
		failType = new Dictionary<BattleDataAttrIdx, bool> ();
		attackCount = new Dictionary<int, int> ();
		demageSection = new Dictionary<int, int> ();
		percentSection = new Dictionary<int, float> ();
		addHpPer = new Dictionary<HpSkillHurtType, float>();
	}

	public float anmLength;
	public SkillTable id;
	public string name;
	public string descript;

	public bool initiative;           // 主动技能：生命值低于N时才会触发；被动技能：首次受到攻击时开始准备。
	public bool isAttack;
	public UseType use { get { return isAttack ? UseType.UT_NORMAL : UseType.UT_BUFF; } }	// 攻击技能为普通使用，否则为增益
	public bool ignoreFlag;
	
	public SkillField equipmentField;
	
	public SkillTable nextSkill; // 下一个技能
	public SkillTargetType targetType; // 攻击对象
	public int priority;              // 优先度。越小越高。
	public int coolDown;              // 冷却时间。被动技能：一场战斗只能触发一次。
	// 使用条件
	public int mustUseThisCondition;           // 必须使用条件
	public int canUseThisCondition;            // 有可能使用条件
	// 属性
	public Dictionary<int, BuffTable> buffs;   // 如果出现多BOUT重复赋值，则用最后的一次	
	public int hitRate; // 暴击率
	public Dictionary<BattleDataAttrIdx, bool> failType;  // 使用失败：出现某个属性值为负数时使用失败，使用失败时省略技能的使用。
	public Dictionary<int, int> attackCount; // 每个回合攻击的次数
	public Dictionary<int, int> demageSection; // 每个回合攻击的额外伤害值
	public Dictionary<int, float> percentSection; // 每个回合攻击的额外概率
	public Dictionary<HpSkillHurtType, float> addHpPer;					// 根据HP比率计算的伤害
	public BattleDataAttrIdx myCalcAttrIndex;      // 根据自己属性计算
	public BattleDataAttrIdx theirCalcAttrIndex;   // 根据对方属性计算
	
	public string formulas; // 伤害计算公式
	
	public float defensePer; // 防御减免百分比

	public string SummonID; // 召唤技能，若SERVENT则就是ServantID，召唤物为BOSS则为bossID
	public int petAmount; // 召唤物数目
	/// <summary>
	/// A skill counts as equipped only when its slot is a real slot, meaning neither the None nor
	/// the Last boundary value of SkillField.
	/// </summary>
	public bool isEquipt         // Cat是否装备了本技能
	{
		get{return equipmentField != SkillField.None && equipmentField != SkillField.Last;}	
	}

	/// <summary>
	/// The base implementation does nothing, so a plain Skill has no in-battle effect unless a
	/// derived type overrides this method.
	/// </summary>
	virtual public void UseSkill(IDTransform attacker, Dictionary<int, IDTransform> injurer, HitCallBack hitCall)
	{
		
	}

	virtual public void Init(SkillTable skillName)
	{
		
	}

	/// <summary>
	/// The base answer to this query and the ones below is false, so a skill gets none of these
	/// extra movements or effects unless a derived type returns true.
	/// </summary>
	virtual public bool NeedRunToTarget()
	{
		return false;
	}
	
	virtual public bool NeedShowTrail()
	{
		return false;
	}
	virtual public bool NeedJumpToTarget()
	{
		return false;	
	}
	
	virtual public bool NeedShiHou()
	{
		return false;	
	}
	
	virtual public bool NeedXuLi()
	{
		return false;	
	}
	
	/// <summary>
	/// Evaluates the comma-separated formula strictly left to right, with no operator precedence.
	/// The first three entries are operand, operand, operator; after that each pair is operand,
	/// operator, applied to the running result. "A" reads the attacker's base attribute at
	/// myCalcAttrIndex, "B" reads the target's at theirCalcAttrIndex, and anything else is parsed
	/// as a number. Example: "A,2,*,10,+" with A = 30 gives 30*2 = 60, then 60+10 = 70. The final
	/// float is truncated toward zero when cast to int.
	/// </summary>
	public int GetSkillBaseDamage(CatID friendId, CatID enemyId)
	{
		GameData friendData = DataFactory.GetGameData(friendId.userId, friendId.index);
		GameData enemyData = DataFactory.GetGameData(enemyId.userId, enemyId.index);
		// If game data is missing for either cat, the damage is 0 rather than an exception.
		if (friendData == null || enemyData == null)
		{
			Debug.LogWarning("target gameData is null");
			return 0;
		}
		
		// The formula needs at least three entries, and then whole pairs; an odd tail would index
		// past the end of the array.
		string[] formulas = this.formulas.Split(',');
		string member1, member2, operation;
		float result = 0, value1 = 0, value2 = 0, tmpResult = 0, tmpValue2 = 0;
		
		int idx = 0;
		
		{
			// 获取公式中的每个部分		
			member1 = formulas[idx++];
			member2  = formulas[idx++];
			operation = formulas[idx++];

			// 获取每个部分的数值
			if (member1 == "A")
			{
				value1 = friendData.battleData.baseAttr[myCalcAttrIndex];	
			}
			else if (member1 == "B")
			{
				value1 = enemyData.battleData.baseAttr[theirCalcAttrIndex];
			}
			else
			{
				value1 = CommonUtils.ParseFloat(member1);
			}
			
			if (member2 == "A")
			{
				value2 = friendData.battleData.baseAttr[myCalcAttrIndex];	
			}
			else if (member2 == "B")
			{
				value2 = enemyData.battleData.baseAttr[theirCalcAttrIndex];
			}
			else
			{
				value2 = CommonUtils.ParseFloat(member2);
			}
			
			// 根据公式计算result
			if (operation == "+")
			{
				tmpResult = value1 + value2;
			}
			else if (operation == "-")
			{
				tmpResult = value1 - value2;
			}
			else if (operation == "*")
			{
				tmpResult = value1 * value2;
			}
			else if (operation == "/")
			{
				tmpResult = value1 / value2;
			}						
		}
		
		result = tmpResult;
		
		
		// Each further pair folds into result. An unrecognised operator leaves tmpResult equal to
		// the previous result, so that pair has no effect.
		while (idx < formulas.Length)
		{
			// 获取公式中的每个部分		
			
			member2  = formulas[idx++];
			operation = formulas[idx++];

			// 获取每个部分的数值
			if (member2 == "A")
			{
				tmpValue2 = friendData.battleData.baseAttr[myCalcAttrIndex];	
			}
			else if (member2 == "B")
			{
				tmpValue2 = enemyData.battleData.baseAttr[theirCalcAttrIndex];
			}
			else
			{
				tmpValue2 = CommonUtils.ParseFloat(member2);
			}
			
			// 根据公式计算result
			if (operation == "+")
			{
				tmpResult = result + tmpValue2;
			}
			else if (operation == "-")
			{
				tmpResult = result - tmpValue2;
			}
			else if (operation == "*")
			{
				tmpResult = result * tmpValue2;
			}
			else if (operation == "/")
			{
				// Division follows float rules, so a zero divisor yields infinity or NaN, and the
				// int cast at the end then gives an unspecified value.
				tmpResult = result / tmpValue2;
			}	
			
			result = tmpResult;
		}
		
		return (int)tmpResult;
	}
	
	/// <summary>
	/// Overwrites this skill with the values of res. Scalars are assigned directly, and each
	/// dictionary is rebuilt as a new instance holding the same keys and values, so later edits to
	/// either skill's dictionaries stay separate. res and all of its dictionaries must be non-null.
	/// </summary>
	public void DepthCopy(Skill res)
	{
		id = res.id;
		name = res.name;
		descript = res.descript;
		initiative = res.initiative;
		isAttack = res.isAttack;
		ignoreFlag = res.ignoreFlag;
		nextSkill = res.nextSkill;
		targetType = res.targetType;
		priority = res.priority;
		coolDown = res.coolDown;
		mustUseThisCondition = res.mustUseThisCondition;
		canUseThisCondition = res.canUseThisCondition;
		equipmentField = res.equipmentField;
		
		// 属性
		buffs = new Dictionary<int, BuffTable> (); // 如果出现多BOUT重复赋值，则用最后的一次
		// Keys in the source dictionary are unique, so each entry is written exactly once and the
		// new dictionary mirrors res.buffs. The BuffTable values are assigned as they are, not
		// copied.
		foreach (KeyValuePair<int, BuffTable> item in res.buffs)
		{
			if (buffs.ContainsKey (item.Key))
			{
				buffs[item.Key] = item.Value;
			}
			else
			{
				buffs.Add(item.Key, item.Value);
			}
		}
			
		hitRate = res.hitRate; // 暴击率
		failType = new Dictionary<BattleDataAttrIdx, bool>();
		foreach (KeyValuePair<BattleDataAttrIdx, bool> item in res.failType)
		{
			if (failType.ContainsKey (item.Key))
			{
				failType[item.Key] = item.Value;
			}
			else
			{
				failType.Add(item.Key, item.Value);
			}
		}
			// 使用失败：出现某个属性值为负数时使用失败，使用失败时省略技能的使用。
		attackCount = new Dictionary<int, int>();
		foreach (KeyValuePair<int, int> item in res.attackCount)
		{
			if (attackCount.ContainsKey (item.Key))
			{
				attackCount[item.Key] = item.Value;
			}
			else
			{
				attackCount.Add(item.Key, item.Value);
			}
		}
			// 每个回合攻击的次数
		demageSection = new Dictionary<int, int>(); // 每个回合攻击的额外伤害值
		foreach (KeyValuePair<int, int> item in res.demageSection)
		{
			if (demageSection.ContainsKey (item.Key))
			{
				demageSection[item.Key] = item.Value;
			}
			else
			{
				demageSection.Add(item.Key, item.Value);
			}
		}
		percentSection = new Dictionary<int, float> (); // 每个回合攻击的额外概率
		foreach (KeyValuePair<int, float> item in res.percentSection)
		{
			if (percentSection.ContainsKey (item.Key))
			{
				percentSection[item.Key] = item.Value;
			}
			else
			{
				percentSection.Add(item.Key, item.Value);
			}
		}
		
		myCalcAttrIndex = res.myCalcAttrIndex; // 根据自己属性计算
		theirCalcAttrIndex = res.theirCalcAttrIndex; // 根据对方属性计算
		
		SummonID = res.SummonID;
	}
	
	/// <summary>
	/// Builds a new Skill through the constructor, which allocates every dictionary, then copies
	/// the scalar fields and rebuilds each of the copied dictionaries entry by entry. The result
	/// can be stored in a SkillFieldInfo and changed without affecting the shared entry in
	/// BattleDataCons.skillTable.
	/// </summary>
	public Skill Clone()
	{
		Skill res = new Skill();
		res.id = id;
		res.name = name;
		res.descript = descript;
		res.initiative = initiative;
		res.isAttack = isAttack;
		res.ignoreFlag = ignoreFlag;
		res.nextSkill = nextSkill;
		res.targetType = targetType;
		res.priority = priority;
		res.coolDown = coolDown;
		res.mustUseThisCondition = mustUseThisCondition;
		res.canUseThisCondition = canUseThisCondition;
		// 属性
		res.buffs = new Dictionary<int, BuffTable> (); // 如果出现多BOUT重复赋值，则用最后的一次
		foreach (KeyValuePair<int, BuffTable> item in buffs)
		{
			if (res.buffs.ContainsKey (item.Key))
			{
				res.buffs[item.Key] = item.Value;
			}
			else
			{
				res.buffs.Add(item.Key, item.Value);
			}
		}
			
		res.hitRate = hitRate; // 暴击率
		res.failType = new Dictionary<BattleDataAttrIdx, bool>();
		foreach (KeyValuePair<BattleDataAttrIdx, bool> item in failType)
		{
			if (res.failType.ContainsKey (item.Key))
			{
				res.failType[item.Key] = item.Value;
			}
			else
			{
				res.failType.Add(item.Key, item.Value);
			}
		}
			// 使用失败：出现某个属性值为负数时使用失败，使用失败时省略技能的使用。
		res.attackCount = new Dictionary<int, int>();
		foreach (KeyValuePair<int, int> item in attackCount)
		{
			if (res.attackCount.ContainsKey (item.Key))
			{
				res.attackCount[item.Key] = item.Value;
			}
			else
			{
				res.attackCount.Add(item.Key, item.Value);
			}
		}
			// 每个回合攻击的次数
		res.demageSection = new Dictionary<int, int>(); // 每个回合攻击的额外伤害值
		foreach (KeyValuePair<int, int> item in demageSection)
		{
			if (res.demageSection.ContainsKey (item.Key))
			{
				res.demageSection[item.Key] = item.Value;
			}
			else
			{
				res.demageSection.Add(item.Key, item.Value);
			}
		}
		res.percentSection = new Dictionary<int, float> (); // 每个回合攻击的额外概率
		foreach (KeyValuePair<int, float> item in percentSection)
		{
			if (res.percentSection.ContainsKey (item.Key))
			{
				res.percentSection[item.Key] = item.Value;
			}
			else
			{
				res.percentSection.Add(item.Key, item.Value);
			}
		}
		
		res.myCalcAttrIndex = myCalcAttrIndex; // 根据自己属性计算
		res.theirCalcAttrIndex = theirCalcAttrIndex; // 根据对方属性计算
		
		res.SummonID = SummonID;
		
		return res;
	}
}

/// <summary>
/// A buff's static definition, together with its runtime expiry time; the three attribute
/// dictionaries start out empty and are filled by whoever loads the buff table.
/// </summary>
public class Buff
{
	public Buff ()
	{
		addAttr = new Dictionary<BattleDataAttrIdx, int> ();
		addPerAttr = new Dictionary<BattleDataAttrIdx, float> ();
		addHpPer = new Dictionary<HpHurtType, float> ();
	}
	
	public BuffTable id;	
	public string name;
	public string descript;
	
	public LimitType limitType;                // 一场战斗中；在被攻击下该效果消失；取决于真实时间（使用道具时间）；施展者死亡后部分效果消失。
	public int duration;                 // 当回合数
	public int effectCount;              // 有效次数
	public int successRate;              // 成功状态变化（概率）
	public int coolDown;				  // 状态消失后，至少要有一个回合是经历后才会生效，这个时间。
	public float durationHours;           // 持续时间（小时）
	public float vampire;                 // 吸血指数
	public DefendFromHarmType defendFromHarmType;   // 免疫属性 默认为空
	public Dictionary<BattleDataAttrIdx, int> addAttr;              // 对方属性附加值     
	public Dictionary<BattleDataAttrIdx, float> addPerAttr;              // 属性附加百分比	
	public Dictionary<HpHurtType, float> addHpPer;              // 血量附加百分比	
	
	public int AddEnemyDamageNum;		// 扣除对手数值
	public float AddEnemyDamagePer;		// 扣除对手百分比
	
	public int AddFriendDamageNum;		// 扣除自己数值
	public float AddFriendDamagePer;		// 扣除自己百分比
	
	public DateTime badTime; // 技能失败记时结束后，Buff 结束生命
	
	/// <summary>
	/// Copies the scalars and rebuilds each attribute dictionary. The loops index the source by
	/// every BattleDataAttrIdx from Strength up to Last and every HpHurtType from AmountHp up to
	/// HpLast, so the source must hold every one of those keys, or a KeyNotFoundException is
	/// thrown.
	/// </summary>
	public Buff Clone()
	{
		Buff buff = new Buff ();
		buff.addAttr = new Dictionary<BattleDataAttrIdx, int> ();
		buff.addPerAttr = new Dictionary<BattleDataAttrIdx, float> ();
		
		buff.id = id;
		buff.name = name;
		buff.descript = descript;
		buff.limitType = limitType;
		buff.duration = duration;
		buff.effectCount = effectCount;
		buff.durationHours = durationHours;
		buff.vampire = vampire;
		buff.defendFromHarmType = defendFromHarmType;
		for (BattleDataAttrIdx i = BattleDataAttrIdx.Strength; i < BattleDataAttrIdx.Last; ++i)
		{
			buff.addAttr.Add(i, addAttr[i]);
			buff.addPerAttr.Add(i, addPerAttr[i]);
		}
		
		// buff.addHpPer is already empty here because the Buff constructor allocated it; only
		// addAttr and addPerAttr are allocated again above.
		for(HpHurtType i = HpHurtType.AmountHp; i < HpHurtType.HpLast; ++i)
		{
			buff.addHpPer.Add(i, addHpPer[i]);
		}
		
		buff.AddEnemyDamageNum = AddEnemyDamageNum;
		buff.AddEnemyDamagePer = AddEnemyDamagePer;
		
		buff.AddFriendDamageNum = AddFriendDamageNum;
		buff.AddFriendDamagePer = AddFriendDamagePer;
		
		buff.badTime = badTime;
		
		return buff;
	}
}

/// <summary>
/// Per-buff particle display record: the buff id with its bout, duration and effect count.
/// </summary>
public class BuffParticleInfo
{
	public BuffTable id;
	public int bout;
	public int duration;              // 持续时间
	public int effectCount;           // 有效次数	
	public BuffParticleInfo()
	{
	}
}

public class Equipment
{
	public Equipment() {
		equipmentCatId = 0;
		addAttr = new Dictionary<BattleDataAttrIdx, int>();
	}
	
	public Equipment(string id)
	{
		equipmentCatId = 0;
		addAttr = new Dictionary<BattleDataAttrIdx, int>();
	}
	
	/// <summary>
	/// A null item returns at once, leaving every field at its default, including a null addAttr.
	/// </summary>
	public Equipment(StdItem item)
	{
		if (item == null)
		{
			return;
		}
		id = item.sId;
		name = item.name;
		type = GetEquimentType(CommonUtils.ParseInt16(id));
		minLevel = item.lvl;
		descript = item.des;
		addAttr = new Dictionary<BattleDataAttrIdx, int>();
		// The attribute at enum value n is read from equipmentAttrs[n - 1], so the string array is
		// ordered from Strength upward. It must hold at least one entry per attribute below Last.
		string[] strings = item.equipmentAttrs;
		for (BattleDataAttrIdx i = BattleDataAttrIdx.Strength; i < BattleDataAttrIdx.Last; ++i )
		{
			int idx = (int) i - 1;
			addAttr[i] = CommonUtils.ParseInt(strings[idx]);
		}
		equipmentCatId = 0;
		exp = 0;
	}
		
	/// <summary>
	/// Starts from the catalogue entry for this id and scales each attribute by its upgrade level.
	/// When the id is missing from equipmentTable, name, type, stats and exp stay at their defaults
	/// and addAttr stays null; only the wearer id is still set.
	/// </summary>
	public Equipment(BagItem item)
	{
		if (item == null)
		{
			return;
		}
		id = item.sId;
		
		if (BattleDataCons.equipmentTable.ContainsKey(id))
		{
			name = BattleDataCons.equipmentTable[id].name;
			type = GetEquimentType(CommonUtils.ParseInt16(id));
			minLevel = BattleDataCons.equipmentTable[id].minLevel;
			descript = BattleDataCons.equipmentTable[id].descript;
			exp = item.exp;
			addAttr = new Dictionary<BattleDataAttrIdx, int>();
			
			for (BattleDataAttrIdx i = BattleDataAttrIdx.Strength; i < BattleDataAttrIdx.Last; ++i)
			{	
				addAttr[i] = BattleDataCons.equipmentTable[id].addAttr[i];
				// The level depends only on exp, so it is the same on every pass of this loop.
				// equUpgradeInfo must contain an entry for that level.
				int lvl = ClientBattleManager.i.GetEquipmentLevel(exp);
				// The bonus is applied as base × (attrAddPer + 1), then truncated. Example: a base
				// of 20 with attrAddPer 0.5 gives 20 × 1.5 = 30.
				float addPer = addAttr[i] * (BattleDataCons.equUpgradeInfo[lvl].attrAddPer + 1f);
				addAttr[i] = (int)addPer;
			}
		}
		// A dKey that splits into exactly two parts on '_' carries the wearer's cat id in its
		// second part; for example "abc_7" gives 7. Any other shape means nobody wears the item
		// (0).
		string[] splitString = item.dKey.Split('_');
		if (splitString.Length == 2)
		{
			equipmentCatId = CommonUtils.ParseInt(splitString[1]);
		}	
		else
		{
			equipmentCatId = 0;
		}
	}
	
	/// <summary>
	/// Item ids that IsAddToBattleBag accepts, compared as exact strings.
	/// </summary>
	public static string[] battleItemIdArr = {"30130001","30500001", "30500002", "30500003"}; 
	public string id;
	public string name;
	public EquimentIdx type;
	public int minLevel;
	public string descript;
	public Dictionary<BattleDataAttrIdx, int> addAttr;
	public int equipmentCatId;	// 穿戴该装备的猫Id
	public int exp;				// 装备经验
	/// <summary>
	/// 0 matches BattleDataCons.NONE_CAT_EQUIPT, the value that marks an item no cat is wearing.
	/// </summary>
	public bool IsEquipt 	// 本装备是否已经装备给猫猫
	{
		get
		{ 
			return equipmentCatId != 0;
		}
	}
	
	/// <summary>
	/// Copies every field and rebuilds addAttr as a new dictionary, so the copy's stats can be
	/// scaled without changing the catalogue entry. The source addAttr must be non-null.
	/// </summary>
	public Equipment Clone()
	{
		Equipment res = new Equipment();
		res.id = id;
		res.name = name;
		res.type = type;
		res.minLevel = minLevel;
		res.descript = descript;
		res.addAttr = new Dictionary<BattleDataAttrIdx, int>();
		foreach (KeyValuePair<BattleDataAttrIdx, int> item in addAttr)
		{
			if (res.addAttr.ContainsKey(item.Key))
			{
				res.addAttr[item.Key] = item.Value;
			}
			else
			{
				res.addAttr.Add(item.Key, item.Value);
			}
		}
		res.equipmentCatId = equipmentCatId;
		res.exp = exp;
		
		return res;
	}
	
	/// <summary>
	/// The parsed id is masked with 0x7F000F00, keeping the category byte and the slot nibble.
	/// Example: 0x12000317 masks to 0x12000300, which equals EQUIMENT_SHOES, so the result is true.
	/// Any value that matches none of the six slot constants returns false.
	/// </summary>
	public static bool IsEquipment(string itmeId)
	{
		int itemId = CommonUtils.ParseInt16(itmeId);
		int type = itemId & 0x7F000F00;
		switch (type)
		{
		case BattleDataCons.EQUIMENT_WEAPON:	// 武器
			return true;
		case BattleDataCons.EQUIMENT_CLOTH:	// 衣服
			return true;
		case BattleDataCons.EQUIMENT_SHIELD:	// 盾牌
			return true;
		case BattleDataCons.EQUIMENT_SHOES:	// 鞋
			return true;
		case BattleDataCons.EQUIMENT_CUFF: // 项圈
			return true;
		case BattleDataCons.EQUIMENT_SNECKLACE: // 项链
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// A linear scan over the four listed ids. Matching is exact and case-sensitive, so an id with
	/// extra spaces or other formatting does not match.
	/// </summary>
	public static bool IsAddToBattleBag(string itemId)
	{
		foreach (string str in battleItemIdArr)
		{
			if (itemId == str)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The mask 0x7FFF0000 keeps only the upper category bits. Example: 0x50500008 masks to
	/// 0x50500000, which equals OTHER_THING_TYPE, so it counts as an other-thing item.
	/// </summary>
	public static bool IsOtherThing(string itemId)
	{
		int tmpId = CommonUtils.ParseInt16(itemId);
		int type = tmpId & 0x7FFF0000;
		if (type == BattleDataCons.OTHER_THING_TYPE)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Uses the same mask as IsEquipment. A value that matches no slot constant returns
	/// EquimentIdx.Begin, which callers can treat as "not a known slot".
	/// </summary>
	public static EquimentIdx GetEquimentType(int eqId)
	{
		int type = eqId & 0x7F000F00;
		EquimentIdx eq = EquimentIdx.Begin;
		switch (type)
		{
		case BattleDataCons.EQUIMENT_WEAPON:	// 武器
			eq = EquimentIdx.Weapon;
			break;
		case BattleDataCons.EQUIMENT_CLOTH:	// 衣服
			eq = EquimentIdx.Clothes;
			break;
		case BattleDataCons.EQUIMENT_SHIELD:	// 盾牌
			eq = EquimentIdx.Shield;
			break;
		case BattleDataCons.EQUIMENT_SHOES:	// 鞋
			eq = EquimentIdx.Shoes;
			break;
		case BattleDataCons.EQUIMENT_CUFF:
			eq = EquimentIdx.Necklace;
			break;
		case BattleDataCons.EQUIMENT_SNECKLACE:
			eq = EquimentIdx.Cuff;
			break;
		}
		return eq;
	}
	
	/// <summary>
	/// Builds one "label: +value" line for each attribute with a non-zero value, each line ending
	/// in a newline. Lines appear in the dictionary's enumeration order, and attributes not listed
	/// in the switch are left out. With Strength 5 and everything else 0, the result is the
	/// Strength label followed by ": +5\n"; with every value 0, it is an empty string.
	/// </summary>
	public string GetAttrString()
	{
		string res = String.Empty;
		// 输出装备的描述
		foreach(KeyValuePair<BattleDataAttrIdx, int> item in addAttr)
		{
			switch (item.Key)
			{
			case BattleDataAttrIdx.Strength: // 力量
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Strength + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.Agile:
				if (item.Value != 0)
				{
					res +=LocalLang.Battle.Battle_Agile + ": +" + item.Value + "\n";}
				break;
				
			case BattleDataAttrIdx.Stamina:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Stamina + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.Damage:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Damage + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.Defence:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Defence + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.HP:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_HP + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.Speed:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Speed + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.Parry:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Parry + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.Dodge:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Dodge + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.CriticalStrike:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_CriticalStrike + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.StrikeBack:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_StrikeBack + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.DoubleHit:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_DoubleHit + ": +" + item.Value + "\n";
				}
				break;
				
			case BattleDataAttrIdx.Interrupt:
				if (item.Value != 0)
				{
					res += LocalLang.Battle.Battle_Interrupt + ": +" + item.Value + "\n";
				}
				break;


			}
		}
		return res;
	}
}

/// <summary>
/// Purchase requirement for a skill slot: the minimum level and the bone cost, stored per
/// SkillField in BattleDataCons.SkillFieldPrice.
/// </summary>
public struct SkillFiledBuyCondiion
{
	public SkillFiledBuyCondiion(int lvl, int bone)
	{
		level = lvl;
		this.bone = bone;
	}
	
	public int level;
	public int bone;
}

/// <summary>
/// A skill slot's state: whether it is unlocked, which skill it holds (null when it is empty), and
/// its remaining cooldown, which starts at 0.
/// </summary>
public class SkillFieldInfo
{
	public bool isUnLock;
	public Skill skill;
	public int coolDown;
	public SkillFieldInfo(bool flag, Skill sk)
	{
		isUnLock = flag;
		skill = sk;
		coolDown = 0;
	}
	public SkillFieldInfo()
	{
		isUnLock = false;
		skill = null;
		coolDown = 0;
	}
	
	/// <summary>
	/// Deep-copies the slot; a held skill is copied through Skill.Clone, so the clone's skill
	/// dictionaries are independent of the original's.
	/// </summary>
	public SkillFieldInfo Clone()
	{
		SkillFieldInfo skillInfo = new SkillFieldInfo();
		skillInfo.isUnLock = isUnLock;
		skillInfo.coolDown = coolDown;
		skillInfo.skill = null;
		if (skill != null)
		{
			skillInfo.skill = skill.Clone();
		}
		return skillInfo;
	}
}


/// <summary>
/// One tower layer's data: its layer number, description, boss count and the award ids listed for
/// it.
/// </summary>
public class TowerInfos
{
	public TowerInfos()
	{
		awards = new List<string>();
		
		layer = 0;
		des = String.Empty;
		bossNumber= 0;
	}
	
	public int layer;
	public String des;
	public int bossNumber;
	public List<String> awards;
}

public class BattleDataCons
{	
	/// <summary>
	/// Const.
	/// </summary>
	public const String BOSS_ID = "BOSS";
	public const String PVP_SCENE = "Pvp";
	public const String TOWER_SCENE = "Tower";
	
	public const String BATTLE_NAME_TRANSFORM_NAME = "BattleName";
	
	public const String BATTLE_EFFECT_PARTICLE_PATH = "battle/Particle/";
	public const String BATTLE_BUFF_EFFECT_PARTICLE_PATH = "battle/Particle/BuffParticle/";
	public const String BATTLE_TOWER_PREFAB = "battle/Prefab/Tower";
	public const String BATTLE_EFFECT_XULI_PATH = "battle/Particle/XuLi";
	public const String BATTLE_EFFECT_ZHUAHEN_PATH = "battle/Particle/ZhuaHen";
	public const String BATTLE_KUILEI_PATH = "ItemRes/toy/20310000";
	public const String BATTLE_SKILL_ICON_PATH = "battle/Textures/skill/";
	public const String BATTLE_TEXTURE_PATH = "battle/Textures/";
	public const String CARTOON_PATH = "battle/Prefab/Cartoon"; // 小动画路径
	
	public const String PARK_TOWER_NAME = "ParkTower";
	
	public const String ATTACKED = "_attacked";
	public const String BEGIN = "_begin";
	public const String KISS = "_kiss";
	
	public const float CartoonMinH = -151f;	// 小动画最低高度
	public const float CartoonMaxH = -3.4f;    // 小动画最高高度
	
	public const int RECD_VICTORY_GROUP_ENEMY = 0;	// 战报胜利组
	public const int RECD_VICTORY_GROUP_FRIEND = 1;  // 己方胜利组
	
	public const int BOSS_TYPE_MOUSE = 1;
	public const int BOSS_TYPE_CAT = 2;
	public const int BOSS_TYPE_SCORPIN = 3;
	public const int BOSS_TYPE_BEAR = 4;
	public const int BOSS_TYPE_JUNWANG = 5;
	public const int BOSS_TYPE_DOG = 6;
	
	public const float MinStealTime = 10f;
	
	/// <summary>
	/// The tables and static fields below start empty or at default values and are shared by the
	/// whole process, so whatever loads the game data must fill them before battle code reads them.
	/// </summary>
	public static List<String> NPC_RAND_ANMS = new List<string>(); 
	public static int DefaultRecdSpeed = 1;
	public static int BattleVersion = 10000;		// 战斗版本
	public static int MIN_TOWER_LEVEL = 18;		//开启爬塔模式时猫猫的最低等级
	public static int MIN_PK_COMQUER_LEVEL = 18; // 开启 PVE PVP 的最低等级
	public static int MAX_TAKE_NUMBER = 2; // 最大接单数目
	/// <summary>
	/// An empty user id with index 0 marks "no cat".
	/// </summary>
	public static CatID InvalidCatID = new CatID(String.Empty, 0);
		
	#region 属性
	public static int BaseAttrMinNum = 15;
	public static int EACH_STONE_EXP = 10;
	public static int MAX_EQUIPMENT_UPGRADE_LEVEL = 5;   // 最大装备升级
	
	public static int MAX_SERVANT_NUM = 10; // 最大仆从数目
	public static int MAX_SERVANT_PER_DOG = 3;	// 每只狗最多只能带三个仆从
	public static int MAX_CONQUER_TIMES = 3;	// 每日征服上限
	public static int MAX_REVOLT_TIMES = 3;		// 每日反抗上限
	public static int MAX_SERVANT_DAY = 3;		// 每只狗每次最多带3个仆从
	public static int MAX_BATTLE_TIMES = 5;		// 每日闯关上限
	public static int MAX_TOWER_TIMES = 3;		// 每日闯塔上限
	public static int MAX_BUY_TOWER_TIMES = 10;	// 可购买闯塔次数上限
	public static int MAX_BUY_BATTLE_TIMES = 5; // 可购买闯关次数上限
	public static int MAX_BUY_CONQUER_TIMES = 10;// 可购买征服次数上限
	
	public static int EACH_BATTLE_POWER = 3;    // 每次闯关体力消耗
	public static int EACH_BATTLE_HUNGER = 50;	// 每次闯关饥饿度消耗
	public static int EACH_BATTLE_WATER = 30;	// 每次闯关口渴度消耗
	public static int EACH_BATTLE_CLEAN = 20;	// 每次闯关干净度消耗
	public static int EACH_BATTLE_HAPPY = 30;	// 每次闯关高兴度消耗
	
	public static int BUY_BATTLE_BONE_INCREMENT = 10; // 每次增加闯关骨头价格
	public static int BUY_BATTLE_MAX_BONE = 50;		// 闯关骨头价格上限
	public static int BUY_TOWER_BONE_INCREMENT = 20; // 每次增加闯塔骨头价格
	public static int BUY_TOWER_MAX_BONE = 80;		// 闯塔骨头价格上限
							
	public static Dictionary<int, TowerInfos> TowerLayerInfo = new Dictionary<int, TowerInfos>();
	public static Dictionary<int,int> towerBossNumber = new Dictionary<int, int>();
	
	public static Dictionary<CatLifeProperties, float> CatLifeProPercent = new Dictionary<CatLifeProperties, float>();
	
	//技能表信息
	public static Dictionary<SkillTable, Skill> skillTable = new Dictionary<SkillTable, Skill>();
	//作用效果表信息
	public static Dictionary<BuffTable, Buff> buffTable = new Dictionary<BuffTable, Buff>();
	//作用效果表信息(Particle)
	public static Dictionary<BuffTable, BuffParticleInfo> buffParticleTable = new Dictionary<BuffTable, BuffParticleInfo>();
	// 宠物
	public static Dictionary<string, Pet> petTable = new Dictionary<string, Pet>();
	
	// BOSS猫信息
	public static Dictionary<CatID, Boss> bossTable = new Dictionary<CatID, Boss>();	
	
	// 装备信息
	public static Dictionary<string, Equipment> equipmentTable = new Dictionary<string, Equipment>();
	
	// 装备升级所需信息
	public static Dictionary<int, EquipmentUpgradeInfo> equUpgradeInfo = new Dictionary<int, EquipmentUpgradeInfo>();	
	
	// 技能映射表
	public static Dictionary<SkillTable, Type> skillMap = new Dictionary<SkillTable, Type>();
	
	// 技能槽购买条件（等级骨头）
	public static Dictionary<SkillField, SkillFiledBuyCondiion> SkillFieldPrice = new Dictionary<SkillField, SkillFiledBuyCondiion>();
	#endregion
	
	#region 动画配置
	/// <summary>
	/// Vector3 is a struct, but these static fields are not readonly, so assigning to them changes
	/// the value for every reader.
	/// </summary>
	public static Vector3 Gravity = new Vector3(0, -9.8f, 0);
	public static Vector3 DEFAULT_DRAG_SCALE = new Vector3(88, 88, 88);
	public static float MAX_FLY_HIGHT = 30;		// 角色在空中的那些技能最高飞行高度
	public static float MAX_THROW_HIGHT = 15;	// 角色丢出去的高度
	#endregion

	
	#region 战斗参数
	public const int NONE_CAT_EQUIPT = 0;
	public static int MAX_SKILLFIELD_COUNT = 6;		// 技能槽最大数目（除装备栏）
	public static int MAX_TOWER_LAYERS = 6;			// 塔最大层数
	public static int MAX_TOWER_LAYER_CHOICES = 3;	// 每层塔给出的选择种类
	public static int MAX_BATTLE_PERSON_NUMBER = 6;		// 单挑
	
	public static Dictionary<StandPos, Vector3> pvpStandPos = new Dictionary<StandPos, Vector3>();	// pvp位置
	public static Dictionary<StandRotation, Vector3> pvpStandRot = new Dictionary<StandRotation, Vector3>();	// pvp方向
	
	#region 战斗时延控制
	/// <summary>
	/// Base times in seconds at display speed 1; the properties below divide them by the current
	/// replay speed.
	/// </summary>
	private const float pvp_run_time = 1;	// pvp 跑到另一方的时间
	private const float pvp_fly_time = 1;	// 角色飞出时间	
	
	/// <summary>
	/// A faster replay shortens the delay. Example: a display speed of 2 turns the 1-second base
	/// into 0.5 seconds.
	/// </summary>
	public static float PVP_RUN_TIME {
		get {return pvp_run_time / ClientBattleManager.i.RecdDisplaySpeed;}
	}
	
	public static float PVP_FLY_TIME {
		get {return pvp_fly_time / ClientBattleManager.i.RecdDisplaySpeed;}
	}
	#endregion
	
	#region 装备位置数据	
	/// <summary>
	/// The top byte marks the equipment category and bits 8–11 mark the slot, which is the layout
	/// that the 0x7F000F00 mask in Equipment reads.
	/// </summary>
	public const int EQUIMENT_TYPE = 0x12000000;
	public const int EQUIMENT_WEAPON = 0x12000000;
	public const int EQUIMENT_CLOTH = 0x12000100;
	public const int EQUIMENT_SHIELD = 0x12000200;
	public const int EQUIMENT_SHOES = 0x12000300;
	public const int EQUIMENT_SNECKLACE = 0x12000400;
	public const int EQUIMENT_CUFF = 0x12000500;
	#endregion
	
	#region 其他物品位置
	public const int BATTLE_OTHER_TYPE = 0x50500000;
	/// <summary>
	/// Matched against ids masked with 0x7FFF0000; the specific item ids below share this prefix
	/// and differ only in their low bits.
	/// </summary>
	public const int OTHER_THING_TYPE = 0x50500000;
	public const int OTHER_ISSKILLITEM = 0x50500006;	
	
	public const int TOWER_TICKET = 0x50500006;					// 魔塔门票
	public const int SKILL_BOOK_CHUI_SI_ZHENG_ZHA = 0x50500007;  // 技能书：垂死挣扎
	public const int STRENGTH_STONE = 0x50500008;   // 强化石
	#endregion
	#endregion
	
	/// <summary>
	/// Inserts or replaces by id, so the last equipment registered with a given id wins. A null
	/// argument is ignored, and a null table is recreated before use.
	/// </summary>
	public static void AddEquipment(Equipment eq)
	{
		if (eq == null)
		{
			return;
		}
		
		if (equipmentTable == null)
		{
			equipmentTable = new Dictionary<string, Equipment>();
		}
		
		if (equipmentTable.ContainsKey(eq.id))
		{
			equipmentTable[eq.id] = eq;
		}
		else
		{
			equipmentTable.Add(eq.id, eq);
		}
	}
}

/// <summary>
/// A de-duplicated list of nicknames and the one currently selected; the selection is a copy of a
/// string from the list, not an index into it.
/// </summary>
public class BattleNickNames
{
	private List<string> nickNames;
	public string curSelectNickName;
	
	public BattleNickNames()
	{
		nickNames = new List<string>();
	}
	
	/// <summary>
	/// A name already in the list is ignored, so the list never holds duplicates and each name
	/// keeps its first position.
	/// </summary>
	public void AddNickName(string name)
	{
		if (nickNames.Contains(name))
		{
			return ;
		}
		nickNames.Add (name);
	}
	
	/// <summary>
	/// Only the first occurrence is removed, which covers the whole name because Add never stores
	/// duplicates. curSelectNickName is not cleared, so it can still hold a name that has just been
	/// removed.
	/// </summary>
	public void DelNickName(string name)
	{
		if (!nickNames.Contains(name))
		{
			return;
		}
		nickNames.Remove (name);
	}
	
	/// <summary>
	/// Returns the live list, not a copy, so a caller that adds or removes entries changes this
	/// object directly and bypasses the duplicate check.
	/// </summary>
	public List<string> GetNickNames()
	{
		return nickNames;
	}
	
	/// <summary>
	/// An index outside 0..Count-1 is rejected with false and the current selection is kept; an
	/// empty list therefore rejects every index.
	/// </summary>
	public bool SetNickName(int index)
	{
		if (index < 0 || index >= nickNames.Count)
		{
			return false;
		}
		curSelectNickName = nickNames[index];
		return true;
	}
	
	/// <summary>
	/// Builds a new list with the same names in the same order, so later edits to one object's list
	/// do not change the other's.
	/// </summary>
	public BattleNickNames Clone()
	{
		BattleNickNames bn = new BattleNickNames();
		foreach (string nick in nickNames)
		{
			bn.nickNames.Add(nick);
		}
		bn.curSelectNickName = curSelectNickName;
		return bn;
	}
	
	// 系统生成的随机昵称
	public static string CreateNickName(string masterName)
	{
		return masterName + LocalLang.Battle.somebody_servant;
	}
}
