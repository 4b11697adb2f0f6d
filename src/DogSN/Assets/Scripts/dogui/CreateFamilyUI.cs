/*
 * Shows the family-creation panel: Start fills its labels with the global fonts and localized
 * texts, and CreateFamily checks the typed name and the user's level, game money and bones before
 * SendMsg posts the request with Base64-encoded names. The single instance is exposed through i,
 * which Awake sets, so OpenUI needs Awake to have run first. isAct mirrors the object's active
 * state through SetAwake.
 */
using UnityEngine;
using System;

public class CreateFamilyUI : MonoBehaviour
{
	private static CreateFamilyUI _i;
	public static CreateFamilyUI i {  
		get {
			return _i;
		}  
	}

	public TextMesh txt_createTag;
	public TextMesh txt_inputTag ;
	public TextMesh txt_createConditionTag ;
	public TextMesh txt_createCondition ;
	public YxInput yx_inputName;

	public Transform t_createButton;
	public TextMesh txt_cbutton;

	[HideInInspector]
	public bool isAct;

	public static void OpenUI() {
		// Only activates when the panel is not already marked active, and relies on _i having been
		// set by Awake.
		if (!i.isAct)
			i.SetAwake(true);
	}

	public void SetAwake(bool awake) {
		isAct = awake;
		NGUITools.SetActive(gameObject, isAct);
	}

	void GC() {
		isAct = false;
		NGUITools.SetActive(gameObject, isAct);
		Store.i.ClearRes();
	}
	
	// Use this for initialization
	void Awake () {
		_i = this;
		// Starts as active, matching an object whose Awake just ran, so OpenUI does nothing until
		// SetAwake(false) is called.
		isAct = true;
	}

	void Start() {
		InitFont();
	}

	void InitFont() {
		txt_createTag.font = Global.i.nFont;
		txt_createTag.renderer.material = Global.i.nFontMat;
		txt_createTag.text = LocalLang.FAMILY_CREATE;

		txt_inputTag.font = Global.i.nFont;
		txt_inputTag.renderer.material = Global.i.nFontMat;
		txt_inputTag.text = LocalLang.FAMILY_INPUT_NAME_TAG;

		txt_createConditionTag.font = Global.i.nFont;
		txt_createConditionTag.renderer.material = Global.i.nFontMat;
		txt_createConditionTag.text = LocalLang.FAMILY_CREATE_CONDITION_TAG;

		txt_createCondition.font = Global.i.nFont;
		txt_createCondition.renderer.material = Global.i.nFontMat;
		// Fills the condition text with the same three limits CreateFamily checks: level 35, 5000
		// game money and 100 of allRMB.
		txt_createCondition.text = string.Format(LocalLang.FAMILY_CREATE_CONDITION, 35, 5000, 100);

		txt_cbutton.font = Global.i.btnFont;
		txt_cbutton.renderer.material = Global.i.btnMat;
		txt_cbutton.text = LocalLang.OK;

		yx_inputName.label.font = Global.i.nFont;
		yx_inputName.label.renderer.material = Global.i.nFontMat;
		yx_inputName.label.text = string.Empty;
	}

	void CreateFamily() {
		string fName = yx_inputName.text;
		if (string.IsNullOrEmpty(fName)) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CREATE_NAME_NOT_NULL, LocalLang.OK);
			return;//名字不能为空
		}
		// The checks run in the order name, level, money, bones, so only the first failing one is
		// shown.
		if (DataFactory.MyUserData.level < 35) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.FAMILY_APPLY_LVL, 35), LocalLang.OK);
			return;//等级没有到35级
		}
		if (DataFactory.MyUserData.gameMoney < 5000) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CREATE_MONEY_LIMIT, LocalLang.OK);
			return;//游戏币不足5000
		}
		if (DataFactory.MyUserData.allRMB < 100) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CREATE_BONE_LIMIT, LocalLang.OK);
			return;//骨头不足100
		}
		SendMsg();
	}
	
	void Close() {
		SetAwake(false);
		HomePageUI.OpenUI();
	}
	
	void SendMsg() {
		GameUtils.SendMsg("familylist", "2", 
			"user_id", DataFactory.MyUserId,
			"nick_name", CommonUtils.Base64Encode(DataFactory.MyUserData.NickName),
			"name", CommonUtils.Base64Encode(yx_inputName.text));
	}

	public void ShowTipDlg(string text) {
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
	}
}
