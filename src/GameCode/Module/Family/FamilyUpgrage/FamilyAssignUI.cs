/*
 * Drives the screen for handing the family over to another user, whose id the player types into
 * yx_input. ClickButton checks that the input is not empty, that the player leads the family and
 * that the id is not the player's own, then asks for confirmation. AssignFamilyCallBack then sends
 * the request.
 */
using UnityEngine;

public class FamilyAssignUI : MonoBehaviour {


    static FamilyAssignUI _i;

    public TextMesh txt_title;

    public TextMesh txt_tishi;

    public TextMesh txt_ok;

    public Transform btn_ok;
    public Transform btn_close;

    public YxInput yx_input;

    public static FamilyAssignUI i
    {
        get { return _i;  }
    }

    public static void OpenUI()
    {
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }

    public bool isAct
    {
        get { return gameObject.active; }
    }

    void Awake()
    {
        _i = this;
    }


	// Use this for initialization
	void Start () {
        InitFont();
	}

    /// <summary>
    /// Only toggles visibility; the input text is kept.
    /// </summary>
    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);
    }

    void InitFont()
    {
        txt_ok.font = Global.i.btnFont;
        txt_ok.renderer.material = Global.i.btnMat;
        txt_ok.text = LocalLang.OK;


        txt_tishi.font = Global.i.nFont;
        txt_tishi.renderer.material = Global.i.nFontMat;
        txt_tishi.text = LocalLang.FAMILY_ZR_ID;


        txt_title.font = Global.i.btnFont;
        txt_title.renderer.material = Global.i.btnMat;
        txt_title.text = LocalLang.FAMILY_ZHUANGRANG;

        yx_input.label.font = Global.i.nFont;
        yx_input.label.renderer.material = Global.i.nFontMat;
    }


    /// <summary>
    /// Empty input returns silently; the other two failed checks show the same no-authory prompt.
    /// </summary>
    void ClickButton(GameObject obj)
    {
        Transform t = obj.transform;

        if (t == btn_ok)
        {
            if (string.IsNullOrEmpty(yx_input.text))
            {
                return;
            }

            if (FamilyMgr.i.self_familyInfo.f_leaderId != DataFactory.MyUserId)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                return;
            }

            if (yx_input.text == DataFactory.MyUserId)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                return;
            }

            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_ZR_INS, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, AssignFamilyCallBack);
            return;
        }
        else if (t == btn_close)
        {
            // Closing returns to the family main page and manager screens.
            SetAwake(false);
            FMainPageUI.OpenUI();
            FamilyMgrUI.OpenUI();
        }


    }

    /// <summary>
    /// The id sent is whatever yx_input holds when the dialog is confirmed.
    /// </summary>
    public void AssignFamilyCallBack(System.Object param)
    {
        GameUtils.SendMsg("familylist", "15", new object[] {"id", FamilyMgr.i.self_familyInfo.f_id,"t_user_id",yx_input.text});
    }

    public void ShowTipDlg(string text)
    {
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
    }

}
