/*
 * Action panel for one equipment entry in the bag. On Awake it labels the check, equip and upgrade
 * buttons. Each click finds its equipment through the BagItemEvent on the parent transform. Check
 * shows the equipment in CheckUI. Equip puts it on the dog selected in BattleBagUI and redraws the
 * list. Upgrade passes the equipment and its bag index to the strength screen and then opens it.
 */
using UnityEngine;

public class DetailsItem : MonoBehaviour {
	
	public TextMesh txt_Check;
	public TextMesh txt_Equip;
	public TextMesh txt_Stregth;
	
	// Use this for initialization
	void Awake () {
		InitFont ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void InitFont () {
		txt_Check.font = Global.i.nFont;
		txt_Check.renderer.material = Global.i.nFontMat;
		txt_Check.text = LocalLang.Battle.Battle_Check;

		txt_Equip.font = Global.i.nFont;
		txt_Equip.renderer.material = Global.i.nFontMat;
		txt_Equip.text = LocalLang.Battle.Battle_Equip;

		txt_Stregth.font = Global.i.nFont;
		txt_Stregth.renderer.material = Global.i.nFontMat;
		txt_Stregth.text = LocalLang.Battle.Battle_Upgrade;
	}

	public void OnClickCheck(){
		Equipment equip = transform.parent.GetComponent<BagItemEvent>().equipment.equipment;
		CheckUI.i.CheckEquip(equip);
	}

	public void OnClickEquip(){
		string userId = DataFactory.MyUserId;
		// PutOnEquipment gets the BagItemEvent's equipment wrapper, while check and upgrade use
		// the Equipment inside it.
		ClientBattleManager.i.PutOnEquipment(userId,BattleBagUI.i.curCatData.dogId,transform.parent.GetComponent<BagItemEvent>().equipment);
		BattleBagUI.i.FreshEquipUI ();
	}

	public void OnClickStregth(){
		int index = transform.parent.GetComponent<BagItemEvent>().bagIndex;
		Equipment equip = base.transform.parent.GetComponent<BagItemEvent>().equipment.equipment;

		// Both fields are set before OpenUI, so the strength screen already has its target when it
		// opens.
		BattleBeforeUI.i.BattleStregthUI.GetComponent<StrengthUI>().curEquip = equip;
		BattleBeforeUI.i.BattleStregthUI.GetComponent<StrengthUI>().index = index;
		BattleBeforeUI.i.OpenUI(BattleBeforeUI.BattleUIType.BattleStregth);
	}
}
