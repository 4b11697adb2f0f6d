/*
 * Check and equip buttons for a bag row. What they do depends on BattleBagUI.curCheckType. On the
 * skill tab, equip works as a toggle: a skill the selected dog already has is taken off its slot,
 * otherwise it goes into the slot GetFirstField picks. On the relation tab, equip starts a revolt
 * battle when the clicked dog is the selected dog's master, and otherwise sends a free-servant
 * request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillItem : MonoBehaviour {
	public TextMesh txt_Check;
	public TextMesh txt_Equip;

	List<SkillField> skillFieldList;

	// Use this for initialization

	void Awake () {
		InitFont ();
		InitSkillList ();
	}

	public void InitFont () {
		txt_Check.font = Global.i.nFont;
		txt_Check.renderer.material = Global.i.nFontMat;
		txt_Check.text = LocalLang.Battle.Battle_Check;

		txt_Equip.font = Global.i.nFont;
		txt_Equip.renderer.material = Global.i.nFontMat;
		txt_Equip.text = LocalLang.Battle.Battle_Equip;
	}
	
	public void InitSkillList() {
		skillFieldList = new List<SkillField>();
		skillFieldList.Add(SkillField.LeftTop);
		skillFieldList.Add(SkillField.LeftMid);
		skillFieldList.Add(SkillField.LeftBtm);
		skillFieldList.Add(SkillField.RightTop);
		skillFieldList.Add(SkillField.RightMid);
		skillFieldList.Add(SkillField.RightBtm);
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnClickCheck(){
		if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL) {
			Skill skill = transform.parent.GetComponent<BagItemEvent>().skill;
			CheckUI.i.CheckSkill(skill);
		} else if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION) {
			CheckUI.i.CheckRelation(BattleBagUI.i.curClickGameData);
		} else if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_ITEM) {
		}
	}

	/// <summary>
	/// Walks the selected dog's selectSkills in dictionary enumeration order and returns the first
	/// slot that is unlocked and empty. If no slot is free it returns SkillField.Begin, which
	/// OnClickEquip passes to PutOnSkill unchanged.
	/// </summary>
	public SkillField GetFirstField() {
		string userId = DataFactory.MyUserId;
		GameData data = BattleBagUI.i.curCatData;
		BattleData tmpdata = ClientBattleManager.i.GetDogBattleData(userId,data.dogId);
		foreach(KeyValuePair<SkillField,SkillFieldInfo> tmp in tmpdata.selectSkills) {
			if(tmp.Value.skill == null && tmp.Value.isUnLock)
				return tmp.Key;
		}			

		return SkillField.Begin;
	}
	
	public void OnClickEquip(){
		
		if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL) {
			string userId = DataFactory.MyUserId;
			GameData data = BattleBagUI.i.curCatData;

			SkillTable skillId = transform.parent.GetComponent<BagItemEvent>().skill.id;
			// This is checked first, so clicking an equipped skill takes it off instead of
			// equipping it a second time.
			if(data.battleData.HasEquipmentSkill(skillId)) {

				SkillField pos = data.battleData.GetSkillField(skillId);

				ClientBattleManager.i.TakeOffSkill(userId,data.dogId,skillId,pos);
				BattleBagUI.i.FreshSkillUI();
				return;
			}

			SkillField skillf = GetFirstField();

			ClientBattleManager.i.PutOnSkill(userId,data.dogId,skillId,skillf);
			BattleBagUI.i.FreshSkillUI();
		} else if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION) {
			// The clicked dog is identified by owner id and dog index, so it can be compared with
			// the selected dog's master record.
			CatID catId = new CatID(BattleBagUI.i.curClickGameData.UserId,BattleBagUI.i.curClickGameData.dogId);
			if(BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.Equals(catId)) {
				ClientBattleManager.i.RequestBattle(BattleBagUI.i.curCatData.UserId,BattleBagUI.i.curCatData.dogId,catId.userId,catId.index,BattleType.BT_REVOLT);
			} else {
				Debug.Log("shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang");
				ClientBattleManager.i.ServerNotify(BattleCmd.ReqFreeServant,new object[]{BattleBagUI.i.curCatData.dogId,catId.userId,catId.index});
			}
		} else if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_ITEM) {
			return;
		}
	}
}
