/*
 * Check and take-off buttons for a slot that is already filled on the selected dog. Their
 * behaviour follows BattleBagUI.curCheckType.
 */
using UnityEngine;

public class EquipItem : MonoBehaviour {

	public TextMesh txt_Check;
	public TextMesh txt_Down;

	// Use this for initialization
	void Start () {
		InitFont ();
	}

	public void InitFont () {
		txt_Check.font = Global.i.nFont;
		txt_Check.renderer.material = Global.i.nFontMat;
		txt_Check.text = LocalLang.Battle.Battle_Check;

		txt_Down.font = Global.i.nFont;
		txt_Down.renderer.material = Global.i.nFontMat;
		txt_Down.text = LocalLang.Battle.Battle_Down;
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClickCheck(){
		// Opens CheckUI for the current category as a whole, not for a particular item.
		CheckUI.i.InitUI(BattleBagUI.i.curCheckType);
	}

	public void OnClickDown(){
		string userId = DataFactory.MyUserId;
		GameData data = BattleBagUI.i.curCatData;

		// On the equipment, relation and item tabs the button only redraws the equipment list.
		// Only the skill tab actually removes something.
		if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT || 
		   BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION||
		   BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_ITEM){
			BattleBagUI.i.FreshEquipUI ();
		}
		else if(BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL){
			BattleData tmpdata = ClientBattleManager.i.GetDogBattleData(userId,data.dogId);
			SkillField skillf = BattleBagUI.i.skillFieId;

			// The skill id is read from the dog's battle data at the slot in skillFieId, so that
			// slot must hold a skill.
			ClientBattleManager.i.TakeOffSkill(userId,data.dogId,tmpdata.selectSkills[skillf].skill.id,skillf);
			BattleBagUI.i.FreshSkillUI();
		}
	}
}
