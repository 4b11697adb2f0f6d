/*
 * Shows the player's own family details (level, name, leader name, money, num and fix values,
 * wrapped bulletin and declaration text, and a downloaded photo) and routes edit buttons to a
 * shared editing panel. Awake stores the instance statically so OpenUI can reactivate it, and each
 * SetAwake call, whether opening or closing, re-reads FamilyMgr data through FreshUI. Declaration
 * and bulletin edits first test permission bits for the member's post, while the name edit does
 * not. Close hides this panel and opens the main page and family hall panels.
 */
using UnityEngine;

public class FInfoMgrUI : MonoBehaviour {

    public const int LINENUM = 20;//一行显示字数

    public Transform tfDelcareUI;

    public TextMesh txtFName;
    public TextMesh txtFLeadName;
    public TextMesh txtLvl;
    public TextMesh txtMoney;
    public TextMesh txtFix;
    public TextMesh txtGongxian;
    public TextMesh txtNum;

    public TextMesh txtTitleXY;
    public TextMesh txtTitleGG;

    public TextMesh txtMsgGG;
    public TextMesh txtMsgXY;

    public UITexture uiPhoto;

    public TextMesh txtTitle;


    /// <summary>
    /// Assigned in Awake, so the last instance to awake is the one that i and OpenUI reach.
    /// </summary>
    private static FInfoMgrUI _i;

    public static FInfoMgrUI i
    {
        get
        {
            return _i;
        }
    }

    public static void OpenUI()
    {
        i.SetAwake(true);
    }

    public void Awake()
    {
        _i = this;
    }

    public void Start()
    {
        // The panel is filled with data before fonts are applied; the three titles get fixed
        // localized text here, while FreshUI sets every other field.
        SetAwake(true);
        txtTitleGG.font = Global.i.nFont;
        txtTitleGG.renderer.material = Global.i.nFontMat;
        txtTitleGG.text = LocalLang.FAMILY_GONGGAO;

        txtTitleXY.font = Global.i.nFont;
        txtTitleXY.renderer.material = Global.i.nFontMat;
        txtTitleXY.text = LocalLang.FAMILY_DECLARATION;

        txtLvl.font = Global.i.nFont;
        txtLvl.renderer.material = Global.i.nFontMat;
        txtFName.font = Global.i.nFont;
        txtFName.renderer.material = Global.i.nFontMat;
        txtFLeadName.font = Global.i.nFont;
        txtFLeadName.renderer.material = Global.i.nFontMat;
        txtMoney.font = Global.i.nFont;
        txtMoney.renderer.material = Global.i.nFontMat;
        txtNum.font = Global.i.nFont;
        txtNum.renderer.material = Global.i.nFontMat;
        txtFix.font = Global.i.nFont;
        txtFix.renderer.material = Global.i.nFontMat;
        txtMsgGG.font = Global.i.nFont;
        txtMsgGG.renderer.material = Global.i.nFontMat;

        txtMsgXY.font = Global.i.nFont;
        txtMsgXY.renderer.material = Global.i.nFontMat;

        txtTitle.font = Global.i.nFont;
        txtTitle.renderer.material = Global.i.nFontMat;
        txtTitle.text = LocalLang.FAMILY_MGR;
    }

    /// <summary>
    /// The refresh also runs when hiding, so closing still reads FamilyMgr data.
    /// </summary>
    void SetAwake(bool state)
    {
        Tool.NGUIActive(state, gameObject);
        FreshUI();
    }

    void FreshUI()
    {
        // With no family info loaded, every field keeps its previous text.
        if (FamilyMgr.i.self_familyInfo != null)
        {
            txtLvl.text = FamilyMgr.i.self_familyInfo.f_level.ToString();

            txtFName.text = FamilyMgr.i.self_familyInfo.f_name;

            txtFLeadName.text = FamilyMgr.i.self_familyInfo.f_leaderName;

            txtMoney.text = FamilyMgr.i.self_familyInfo.f_money.ToString();

            txtNum.text = FamilyMgr.i.self_familyInfo.f_num.ToString();

            txtFix.text = FamilyMgr.i.self_familyInfo.f_fix.ToString();

            // Bulletin and declaration are passed to Tool.BreakLine with LINENUM, which is 20.
            txtMsgGG.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin, LINENUM);

            txtMsgXY.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_declare, LINENUM);

            SetPhoto(FamilyMgr.i.self_familyInfo);
        }
        
    }

    public void SetPhoto(FamilyInfo data)
    {
        // The photo loads asynchronously; GetResCallback applies it once the request finishes.
        GameUtils.GetWWW(new ImgData() { HeadUrl = data.headURL, ImgVer = data.imgVer }, GetResCallback, data);
    }

    public void GetResCallback(WWW www, object param)
    {
        // A null request, an error string or a null texture leaves the previous photo in place.
        if (www == null || !string.IsNullOrEmpty(www.error))
        {
            return;
        }
        Texture2D tex = www.texture;
        if (tex == null)
        {
            return;
        }
        uiPhoto.material.mainTexture = tex;
    }

    public void OnModifyXY()
    {
        // Bit 8 of the post's authory mask gates the declaration edit. For example, a mask of 24
        // passes here and in OnModifyGG, while 16 fails here because 16 & 8 is 0.
        if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 8) == 0)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
            return;
        }
        // With no FDelcareUI instance yet, the panel object is activated and its static type is
        // set directly; otherwise FDelcareUI.OpenUI receives the mode.
        if (FDelcareUI.i == null)
        {
            Tool.NGUIActive(true, tfDelcareUI);
            FDelcareUI.type = FDelcareUI.TYPE_XUANYAN;
        }
        else
        {
            FDelcareUI.OpenUI(FDelcareUI.TYPE_XUANYAN);
        }
    }

    public void OnModifyGG()
    {
        // Bit 16 gates the bulletin edit the same way; a mask of 8 fails here.
        if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 16) == 0)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
            return;
        }
        if (FDelcareUI.i == null)
        {
            Tool.NGUIActive(true, tfDelcareUI);
            FDelcareUI.type = FDelcareUI.TYPE_GG;
        }
        else
        {
            FDelcareUI.OpenUI(FDelcareUI.TYPE_GG);
        }
    }

    public void OnModifyFName()
    {
        // A name change opens the same panel with no permission check.
        if (FDelcareUI.i == null)
        {
            Tool.NGUIActive(true, tfDelcareUI);
            FDelcareUI.type = FDelcareUI.TYPE_MODIFY_NAME;
        }
        else
        {
            FDelcareUI.OpenUI(FDelcareUI.TYPE_MODIFY_NAME);
        }
    }

    public void Close()
    {
        // Hides this panel before the main page and family hall panels are opened, in that order.
        SetAwake(false);
        FMainPageUI.OpenUI();

        //关闭家族管理界面，打开家族大厅界面
        FamilyMgrUI.OpenUI();
    }
}
