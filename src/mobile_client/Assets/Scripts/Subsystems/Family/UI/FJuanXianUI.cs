/*
 * Runs a single panel where the player types an amount to contribute to their family. Awake
 * registers the instance. Start styles the labels with the shared fonts and localized text, then
 * FreshUI clears the input and shows the player's current t_juanxian from FamilyMgr. Clickbuttons
 * rejects a zero amount or one above allRMB, then asks for confirmation. JuanXianCallback, passed
 * to that dialog, sends the amount and family id as a "familylist" message. Cancel and close both
 * hide the panel and reopen the family main page.
 */
using UnityEngine;

public class FJuanXianUI : MonoBehaviour {

    /// <summary>
    /// Set only in Awake, so OpenUI and other users of i need an instance that has already woken.
    /// </summary>
    private static FJuanXianUI _i;
    public static FJuanXianUI i {
        get { return FJuanXianUI._i; }
    }
    public TextMesh txt_title;
    public TextMesh txt_selfJuanXian;
    public TextMesh txt_inputtishi;
    public TextMesh txt_boneJuanXian;
    public YxInput yx_input;

    public Transform btn_ok;
    public TextMesh txt_ok;
    public Transform btn_cancel;
    public TextMesh txt_cancel;
    public Transform btn_close;
    public TextMesh txt_tishi;
    [HideInInspector]
    public bool isAct {
        get { return gameObject.active; }
    }

    public static void OpenUI() {
        // Opening only when hidden keeps a repeated call from clearing text the player is typing.
        if (!i.isAct) {
            i.SetAwake(true);
        }
    }
    public void SetAwake(bool isShow) {
        NGUITools.SetActive(this.gameObject, isShow);
        // Only showing refreshes, so every reopening starts with an empty input and the current
        // total.
        if (isShow) {
            FreshUI();
        }
    }
    void Awake() {
        FJuanXianUI._i = this;
    }
    // Use this for initialization
    void Start() {
        Init();
        FreshUI();
    }
    public void FreshUI() {
        yx_input.text = string.Empty;
        // With no selfInfo, the total label keeps whatever text it last had.
        if (FamilyMgr.i.selfInfo != null) {
            SetSelfJuanXian(FamilyMgr.i.selfInfo.t_juanxian);
        }
    }

    private void SetSelfJuanXian(int juanxian) {
        // The label is the localized prefix followed by the number, so a total of 120 shows the
        // prefix then "120".
        txt_selfJuanXian.text = LocalLang.FAMILY_SELF_JUANXIAN + juanxian.ToString();//family_self_juanxian
    }
    void Init() {
        // Buttons and title use btnFont and btnMat, and body labels use nFont and nFontMat. Each
        // material is set with its font so they match. txt_selfJuanXian gets no text here because
        // FreshUI fills it.
        txt_ok.font = Global.i.btnFont;
        txt_ok.renderer.material = Global.i.btnMat;
        txt_ok.text = LocalLang.OK;
        txt_cancel.font = Global.i.btnFont;
        txt_cancel.renderer.material = Global.i.btnMat;
        txt_cancel.text = LocalLang.UITxtConst.BTNCANCEL;
        txt_boneJuanXian.font = Global.i.nFont;
        txt_boneJuanXian.renderer.material = Global.i.nFontMat;
        txt_boneJuanXian.text = LocalLang.FAMILY_BONE_JUANXIAN;
        txt_inputtishi.font = Global.i.nFont;
        txt_inputtishi.renderer.material = Global.i.nFontMat;
        txt_inputtishi.text = LocalLang.FAMILY_INPUT_BONENUM_TAG;
        txt_selfJuanXian.font = Global.i.nFont;
        txt_selfJuanXian.renderer.material = Global.i.nFontMat;
        txt_title.font = Global.i.btnFont;
        txt_title.renderer.material = Global.i.btnMat;
        txt_title.text = LocalLang.FAMILY_JUANXIAN_TAG;
        yx_input.label.font = Global.i.nFont;
        yx_input.label.renderer.material = Global.i.nFontMat;
        txt_tishi.font = Global.i.nFont;
        txt_tishi.renderer.material = Global.i.nFontMat;
        txt_tishi.text = LocalLang.FAMILY_JUANXIAN_INS;
    }

    public void Clickbuttons(GameObject obj) {
        // The button is identified by comparing its transform with the serialized references, so
        // clicks from any other object do nothing.
        Transform btn = obj.transform;
        if (btn == btn_ok) {
            // Empty input, or input that parses to 0, gets a prompt and sends nothing.
            if (string.IsNullOrEmpty(yx_input.text) || CommonUtils.ParseInt(yx_input.text) == 0) {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_JUANXIAN_ZERO, LocalLang.OK);
                return;
            }
            // The amount is checked against allRMB; typing 50 with allRMB at 30 shows the
            // not-enough alert.
            if (CommonUtils.ParseInt(yx_input.text) > DataFactory.MyUserData.allRMB) {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.TreeConst.BONE_NOT_ENOUGH, LocalLang.OK);
                return;
            }
            // The confirmation text embeds the raw input, and the send happens through
            // JuanXianCallback rather than here.
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.FAMILY_JUAN_TISHI, yx_input.text), LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, JuanXianCallback, null, null, null);
        } else if (btn == btn_cancel) {
            SetAwake(false);
            FMainPageUI.OpenUI();
        } else if (btn == btn_close) {
            SetAwake(false);
            FMainPageUI.OpenUI();
        }
    }
    public void JuanXianCallback(object param) {
        // The amount is parsed again from the input field at callback time, and sent with message
        // id "8" as money/id key-value pairs.
        GameUtils.SendMsg("familylist", "8", new object[] { "money", CommonUtils.ParseInt(yx_input.text), "id", DataFactory.MyUserData.family_id });
    }
    public void ShowTipDlg(string text) {
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
    }
}
