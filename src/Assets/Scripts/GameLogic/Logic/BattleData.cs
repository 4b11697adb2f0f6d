/*
 * Holds one combatant's battle state: raw attributes, equipment slots, buffs, owned skills and the
 * skill slots chosen for battle. GetAttrSubValues works out each final attribute from baseAttr,
 * adds bonuses from equipment and buffs, and recurses into a basic attribute for derived ones.
 * FreshSubAttr stores those results in subAttr. PutOnEquipment and TakeOffEquipment take items
 * from the ClientBattleManager bag and mark them with dogIdx. Clone copies the state through each
 * element's own Clone.
 */
using UnityEngine;
using System.Collections.Generic;

//export class
public class BattleData
{
	// base Attribute
	public int dogIdx = 0;				//battleData.all genDogAll(gen)idx

	/// <summary>
	/// Raw attribute values. GetAttrSubValues reads Strength, Agile and Stamina straight from here,
	/// and FreshSubAttr derives one subAttr entry for each key found here.
	/// </summary>
	public Dictionary<BattleDataAttrIdx, int>  baseAttr;

	/// <summary>
	/// Cache of derived totals, written only by FreshSubAttr; it stays stale after any change to
	/// attributes, equipment or buffs until FreshSubAttr runs again.
	/// </summary>
	public Dictionary<BattleDataAttrIdx, int>  subAttr;

	/// <summary>
	/// One entry per equipment slot; a null value marks an empty slot, and GetAttrSubValues skips
	/// it.
	/// </summary>
	public Dictionary<EquimentIdx, Equipment>  eqmpts;

	/// <summary>
	/// Order matters: GetAttrSubValues applies each buff's percentage to the running total built by
	/// the buffs before it.
	/// </summary>
	public List<Buff> buff;

	public List<Skill> skills;

	/// <summary>
	/// A slot whose skill is null is empty; PutOnSkill and TakeOffSkill change only slots whose
	/// isUnLock is set.
	/// </summary>
	public Dictionary<SkillField, SkillFieldInfo> selectSkills;
	public List<CatID> battleNotes;
	public string xdlt;
	public ServantData servantData;
	public BattleNickNames btNickName;

	//constructor
	public BattleData()
	{
		baseAttr = new Dictionary<BattleDataAttrIdx, int>();
		subAttr = new Dictionary<BattleDataAttrIdx, int>();
		eqmpts = new Dictionary<EquimentIdx, Equipment>();
		buff = new List<Buff>();
		skills = new List<Skill>();
		battleNotes = new List<CatID>();
		servantData = new ServantData();
		btNickName = new BattleNickNames();
		selectSkills = new Dictionary<SkillField, SkillFieldInfo>();
		// Creates a slot for each SkillField from LeftTop up to underlying value 6.
		for(SkillField i = SkillField.LeftTop;(int)i<7;i++)
		{
			// A slot starts unlocked only when its underlying value is below 4.
			selectSkills.Add(i, new SkillFieldInfo(((int)i<4), null));
		}
		// Equipment slots start empty (null) so that later code can index them without checking.
		for(EquimentIdx i = EquimentIdx.Weapon;(int)i<7;i++)
		{
			eqmpts.Add(i, null);
		}
		buff.Clear();
	}

	/// <summary>
	/// The collections are stored as given, so the caller and this object share them. subAttr is
	/// the only new collection, and it is filled at once.
	/// </summary>
	public BattleData(Dictionary<BattleDataAttrIdx, int> _baseAttr, Dictionary<EquimentIdx, Equipment>  _eqmpts, List<Buff> _buff, List<Skill> _skill, Dictionary<SkillField, SkillFieldInfo> _selectSkills,List<CatID> _notes, ServantData _servantData,BattleNickNames nickNames)
	{
		baseAttr = _baseAttr;
		subAttr = new Dictionary<BattleDataAttrIdx, int>();
		eqmpts = _eqmpts;
		buff = _buff;
		skills = _skill;
		selectSkills = _selectSkills;
		battleNotes = _notes;
		servantData = _servantData;
		btNickName = nickNames;
		FreshSubAttr();
	}
	/// <summary>
	/// Returns null for a slot that does not exist.
	/// </summary>
	public SkillFieldInfo GetSkillFieldInfo (SkillField index)
	{
		if(selectSkills.ContainsKey (index)) return selectSkills [index];
		return null;
	}
	public void FreshSubAttr()
	{
		foreach(KeyValuePair<BattleDataAttrIdx, int> pair in baseAttr)
		{
			subAttr[pair.Key] = GetAttrSubValues(pair.Key); 
		}
	}
	
	/// <summary>
	/// Returns the first slot, in dictionary order, that holds a skill with the given id, or null.
	/// </summary>
	public SkillFieldInfo GetSelectedSkill (SkillTable skill)
	{
		foreach (KeyValuePair<SkillField, SkillFieldInfo> info in selectSkills)
		{
			if(info.Value.skill == null) continue;
			if(info.Value.skill.id == skill) return info.Value;
		}
		return null;
	}

	/// <summary>
	/// Builds on the default constructor, so every slot already exists and gets overwritten by key.
	/// subAttr is not copied; call FreshSubAttr on the copy before reading it.
	/// </summary>
	public BattleData Clone()
	{
		BattleData newBattleData = new BattleData();
		newBattleData.servantData = servantData.Clone();
		newBattleData.btNickName = btNickName.Clone();
		foreach(KeyValuePair<BattleDataAttrIdx, int> pair in baseAttr)
		{
			BattleDataAttrIdx key = pair.Key;
			int value = pair.Value;
			if(newBattleData.baseAttr.ContainsKey(key))
				newBattleData.baseAttr[key] = value;
			else
				newBattleData.baseAttr.Add(key, value);
		}
		
		foreach(KeyValuePair<EquimentIdx, Equipment>  pair in eqmpts)
		{
			EquimentIdx key = pair.Key;
			Equipment value = null;
			// Empty slots stay null; filled ones get their own Equipment copy.
			if(pair.Value != null)value = (Equipment)pair.Value.Clone();
			if(newBattleData.eqmpts.ContainsKey(key))
				newBattleData.eqmpts[key] = value;
			else
				newBattleData.eqmpts.Add(key, value);
		}
		
		foreach(KeyValuePair<SkillField, SkillFieldInfo> pair in selectSkills)
		{
			SkillField key = pair.Key;
			SkillFieldInfo value = (SkillFieldInfo)pair.Value.Clone();
			if(newBattleData.selectSkills.ContainsKey(key))
				newBattleData.selectSkills[key] = value;
			else
				newBattleData.selectSkills.Add(key, value);
		}

		foreach(Buff b in buff)
		{
			Buff newB = b.Clone ();
			newBattleData.buff.Add (newB);
		}

		foreach(Skill s in skills)
		{
			Skill newS = s.Clone ();
			newBattleData.skills.Add(newS);
		}

		// Notes are added as they are, with no Clone call.
		foreach(CatID cid in battleNotes)
		{
			CatID newCID = cid;
			newBattleData.battleNotes.Add(newCID);
		}

		return newBattleData;
	}
	public bool HasEquipmentSkill(SkillTable sk)
	{
		foreach(KeyValuePair<SkillField, SkillFieldInfo> pair in selectSkills)
		{
			if(pair.Value.skill!=null&&pair.Value.skill.id==sk)
			{
				return true;
			}
		}
		return false;
	}
	public SkillField GetSkillField(SkillTable sk)
	{
		foreach(KeyValuePair<SkillField, SkillFieldInfo> pair in selectSkills)
		{
			if(pair.Value.skill!=null&&pair.Value.skill.id==sk)
			{
				return pair.Key;
			}
		}
		// Begin means that no slot holds the skill.
		return SkillField.Begin;
	}

	/// <summary>
	/// Scale from the basic attribute to a derived one; for example, Strength 30 gives Parry 30 ×
	/// 1/15 = 2. Any unlisted index gets 0.
	/// </summary>
	float getAttrCoe(BattleDataAttrIdx AttrIdx)
	{
		float coe = 0.0f;
		switch(AttrIdx)
		{
		case BattleDataAttrIdx.Strength:coe = 1; break;	//力量
		case BattleDataAttrIdx.Damage:	coe = 2;	break;	//伤害
		case BattleDataAttrIdx.Parry:	coe = 1.0f/15;	break;	//格挡率
		case BattleDataAttrIdx.Agile:	coe = 1;	break; //敏捷度
		case BattleDataAttrIdx.Speed:	coe = 1;		break;	//先攻优势
		case BattleDataAttrIdx.Dodge:		coe = 1.0f/15;	break;	//闪避值
		case BattleDataAttrIdx.CriticalStrike:	coe = 1.0f/15;	break;	//暴击优势
		case BattleDataAttrIdx.Stamina:	coe = 1;	break;	//生命
		case BattleDataAttrIdx.HP:	coe = 6;		break;	//HP生命值
		case BattleDataAttrIdx.Defence:		coe = 1.0f/3;	break;	//防御值
		}
		return coe;
	}
	/// <summary>
	/// Maps each attribute to the basic attribute it derives from; unmapped ones return Begin and
	/// get only flat equipment and buff bonuses.
	/// </summary>
	BattleDataAttrIdx convertIdx(BattleDataAttrIdx AttrIdx)
	{
		 //力量，STR     影响伤害，格挡
         //敏捷，AGI  影响闪避，暴击，先攻优势
         //耐久，CON    影响HP和防御
		switch (AttrIdx) {
		case BattleDataAttrIdx.Strength:
		case BattleDataAttrIdx.Damage:
		case BattleDataAttrIdx.Parry:
			return BattleDataAttrIdx.Strength;

		case BattleDataAttrIdx.Agile:
		case BattleDataAttrIdx.Speed:
		case BattleDataAttrIdx.Dodge:
		case BattleDataAttrIdx.CriticalStrike:
			return BattleDataAttrIdx.Agile;
		case BattleDataAttrIdx.Stamina:
		case BattleDataAttrIdx.Defence:
		case BattleDataAttrIdx.HP:
			return BattleDataAttrIdx.Stamina;
		default:
			return BattleDataAttrIdx.Begin;
		}
	}
	/// <summary>
	/// Puts a clone of the table template in the slot, so changes to it, such as its cooldown,
	/// never touch the shared template. A missing or locked slot is silently ignored.
	/// </summary>
	public void PutOnSkill(SkillTable sk, SkillField sf)
	{
		if(selectSkills.ContainsKey(sf) && selectSkills[sf].isUnLock)
			selectSkills[sf].skill = (Skill)BattleDataCons.skillTable[sk].Clone();
	}
	
	public void TakeOffSkill(SkillField sf)
	{
		if(selectSkills.ContainsKey(sf) && selectSkills[sf].isUnLock)
			selectSkills[sf].skill = null;
	}
	
	/// <summary>
	/// The slot is chosen from the type of the parsed equipment id. The item must be in the bag, or
	/// nothing changes.
	/// </summary>
	public void PutOnEquipment(string eqId, int bagIdx)
	{
		int i = CommonUtils.ParseInt16(eqId);
		EquimentIdx k = Equipment.GetEquimentType(i);
		if(eqmpts.ContainsKey(k))
		{
			if(!ClientBattleManager.i.HasEquipmentInBag(eqId))
			{
				return;
			}
			Equipment eqm = ClientBattleManager.i.GetEquipmentInBag(eqId, bagIdx);
			if(null!=eqm)
			{
				// The item being replaced is detached by setting its owner tag to 0.
				if(null!=eqmpts[k] && eqmpts[k]!=eqm) eqmpts[k].equipmentCatId = 0;
				eqmpts[k] = eqm;
				// Tags the item with this combatant's dogIdx as its owner.
				eqmpts[k].equipmentCatId = dogIdx;
			}
		}
	}
	
	public void TakeOffEquipment(string eqId, int bagIdx)
	{
		int i = CommonUtils.ParseInt16(eqId);
		EquimentIdx k = Equipment.GetEquimentType(i);
		if(eqmpts.ContainsKey(k))
		{
			if(!ClientBattleManager.i.HasEquipmentInBag(eqId))
			{
				return;
			}
			Equipment eqm = ClientBattleManager.i.GetEquipmentInBag(eqId, bagIdx);
			if(null!=eqm)
			{
				// Clears whatever occupies the slot of that type and resets its owner tag.
				if(null!=eqmpts[k]) eqmpts[k].equipmentCatId = 0;
				eqmpts[k] = null;
			}
		}
	}
	
	/// <summary>
	/// Resets the cooldown to 0 on every slot, locked or empty ones included.
	/// </summary>
	public void FreshSkillCollDown()
	{
		foreach(KeyValuePair<SkillField, SkillFieldInfo> info in selectSkills)
		{
			info.Value.coolDown = 0;
		}
	}


	//parse attribute
	public int GetAttrSubValues(BattleDataAttrIdx AttrIdx)
	{
		// Example: base Strength 10 with no equipment or buffs gives Strength 10, so Damage = 10 ×
		// 2 = 20.
		bool basicAttr = AttrIdx == BattleDataAttrIdx.Strength || AttrIdx == BattleDataAttrIdx.Agile || AttrIdx == BattleDataAttrIdx.Stamina;
		BattleDataAttrIdx extIdx = convertIdx(AttrIdx);
		float val = 0f;
		
		if(BattleDataAttrIdx.Begin != extIdx)
		{//parse
			if(basicAttr)
			{
				// Requires baseAttr to hold this key.
				val += baseAttr[AttrIdx];
			}
			else
			{
				// Derived attributes recurse into their basic attribute, so the Strength total
				// already includes its own equipment and buffs.
				val += GetAttrSubValues(extIdx) * getAttrCoe(AttrIdx);
			}
		}
		
		foreach(Equipment eq in eqmpts.Values)
		{
			if(null==eq) continue;
			if(eq.addAttr.ContainsKey(AttrIdx))
			{
				val += eq.addAttr[AttrIdx];
			}
		}
		for(int i=0; i<buff.Count; i++)
		{
			Buff b = buff[i];
			
			// A buff counts only if its addAttr has this key, and then its addPerAttr must hold
			// the key too.
			if(!b.addAttr.ContainsKey(AttrIdx))
			{
				continue;
			}
			val += b.addAttr[AttrIdx];
			if(basicAttr)
			{
				// The percentage multiplies the running total, equipment included: 20 with +0.1
				// gives 22.
				val *= (1 + b.addPerAttr[AttrIdx]);
			}
			else if(BattleDataAttrIdx.Begin != extIdx)
			{
				// Example: Damage 20 from Strength 10, and a buff with +3 flat and 0.1 percent,
				// gives 23 + 10 × 2 × 0.1 = 25.
				val += GetAttrSubValues(extIdx)*getAttrCoe(AttrIdx)*b.addPerAttr[AttrIdx];
			}
		}

		// The cast truncates the fraction, so a Parry of 1.93 becomes 1.
		return (int)val;
	}
	
	/// <summary>
	/// Matches by buff id, not by reference.
	/// </summary>
	public bool HasBuff(Buff bf)
	{
		for(int i=0; i<buff.Count; i++)
		{
			if(buff[i].id == bf.id)
			{
				return true;
			}
		}
		return false;
	}

	public bool HasBuff(BuffTable bf)
	{
		
		for(int i=0; i<buff.Count; i++)
		{
			if(buff[i].id == bf)
			{
				return true;
			}
		}		
		
		return false;
	}

	/// <summary>
	/// Removes by reference and returns how many buffs remain.
	/// </summary>
	public int RemoveBuff(Buff bf)
	{
		if(buff.Contains(bf))
			buff.Remove(bf);
		return buff.Count;
	}

	public void  RemoveBuff(BuffTable bfId)
	{
		foreach(Buff b in buff)
		{
			if(b.id == bfId)
			{
				buff.Remove(b);
				// Stopping at once is needed because removing during foreach would throw on the
				// next step; only the first match is removed.
				break;
			}
		}

	}
	/// <summary>
	/// Duplicates are allowed, and stacked copies all count in GetAttrSubValues.
	/// </summary>
	public int AddBuff(Buff bf)
	{
		buff.Add(bf);
		return buff.Count;
	}
}
