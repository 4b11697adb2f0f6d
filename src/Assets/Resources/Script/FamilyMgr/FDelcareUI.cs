/*
 * Shows one shared dialog for editing the family declaration, the family bulletin or the family
 * name, picking the mode from the static type set in OpenUI. OpenUI stores the type and, if the
 * panel is hidden, shows it through SetAwake, which calls FreshUI to switch the input fields and
 * prefill them from FamilyMgr.i.self_familyInfo. ClickBtn reads the visible input, sends it in a
 * "familylist" message, copies it into the matching FInfoMgrUI text and hides the dialog. The
 * static accessor i is only set in Awake, so OpenUI needs this component to have awoken first.
 */
using UnityEngine;

public class FDelcareUI : MonoBehaviour {

    /// <summary>
    /// FreshUI and ClickBtn switch on these values. With any other value, FreshUI sets only the
    /// button text and ClickBtn only closes the dialog.
    /// </summary>
    public const int TYPE_XUANYAN = 0;//宣言
    public const int TYPE_GG = 1;//公告
    public const int TYPE_MODIFY_NAME = 2;//修改名字

    /// <summary>
    /// Line width passed to Tool.BreakLine when prefilling the content. ClickBtn wraps its
    /// FInfoMgrUI copies at 20 instead.
    /// </summary>
    public const int LINENUM = 30;//一行显示字数

    private static FDelcareUI _i;

    public Transform btn_ok;
    public TextMesh txt_btn;

    public TextMesh txt_content;
    public TextMesh txt_title;

    public YxInput yx_input;

    public YxInput yxInputName;

    public TextMesh txtMNameTitle;
    public TextMesh txtMNameDes;

    /// <summary>
    /// Static so OpenUI can set it before the instance refreshes. It lasts between openings and
    /// decides the mode of both FreshUI and ClickBtn.
    /// </summary>
    public static int type;

    /// <summary>
    /// Last text submitted by ClickBtn. It is static, so it is still readable after the dialog
    /// closes.
    /// </summary>
    [HideInInspector]
    public static string newContent = string.Empty;


    private bool state;//false表示确定 true表示发表

    [HideInInspector]
    public bool isAct
    {
        get
        {
            // Reads the object's own active flag, which SetAwake toggles through
            // NGUITools.SetActive.
            return gameObject.active;
        }
    }

    public static FDelcareUI i
    {
        get
        {
            return _i;
        }
    }

    public static void OpenUI(int type)
    {
        FDelcareUI.type = type;

        // The type is stored either way, but the refresh runs only when the panel is hidden.
        // Opening a visible panel with a new type leaves the old fields shown until the next
        // refresh.
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }

    void Awake()
    {
        // Registers this instance as the static singleton that OpenUI uses.
        _i = this;
    }


    // Use this for initialization
    void Start()
    {
        // The first activation refreshes here as well as in SetAwake. Later openings refresh only
        // through SetAwake.
        FreshUI();
        InitFont();
    }

    private void InitFont()
    {
        // Each TextMesh gets a font and the matching material from Global.i. The material is set
        // on the renderer separately from the font.
        this.txt_title.font = Global.i.btnFont;
        this.txt_title.renderer.material = Global.i.btnMat;
        this.txt_btn.font = Global.i.btnFont;
        this.txt_btn.renderer.material = Global.i.btnMat;
        this.txt_content.font = Global.i.nFont;
        this.txt_content.renderer.material = Global.i.nFontMat;

        txtMNameDes.font = Global.i.nFont;
        txtMNameDes.renderer.material = Global.i.nFontMat;
        txtMNameDes.text = LocalLang.FAMILY_NAME_MODIFY_DES;
        txtMNameTitle.font = Global.i.nFont;
        txtMNameTitle.renderer.material = Global.i.nFontMat;
        txtMNameTitle.text = LocalLang.FAMILY_INPUT_NAME_TAG;
    }

    public void SetAwake(bool isShow)
    {
        // Content is refreshed only on show, so hiding keeps the last texts until the next
        // opening.
        NGUITools.SetActive(gameObject, isShow);
        if (isShow)
        {
            FreshUI();
        }
    }

    public void FreshUI()
    {
        state = false;
        this.txt_btn.text = LocalLang.PUBLISH;

        switch (type)
        {
            case TYPE_XUANYAN:
                // Declaration and bulletin share yx_input; the name controls are hidden in these
                // modes.
                Tool.NGUIActive(true, yx_input.gameObject);
                Tool.NGUIActive(false, yxInputName.gameObject, txtMNameDes.gameObject, txtMNameTitle.gameObject);
                txt_title.text = LocalLang.FAMILY_DECLARATION;
                // An empty declaration shows a placeholder in txt_content and leaves the input
                // untouched. Otherwise the text is wrapped to LINENUM characters per line and
                // copied into the input label, with the input's default text cleared.
                if (string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.f_declare))
                {
                    txt_content.text = LocalLang.FAMILY_NO_DECLARTION;
                }
                else
                {
                    txt_content.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_declare, LINENUM);
                    yx_input.mDefaultText = string.Empty;
                    yx_input.labelText = txt_content.text;
                }
                break;
            case TYPE_GG:
                Tool.NGUIActive(true, yx_input.gameObject);
                Tool.NGUIActive(false, yxInputName.gameObject, txtMNameDes.gameObject, txtMNameTitle.gameObject);
                txt_title.text = LocalLang.FAMILY_GONGGAO;
                // Same flow as the declaration case, reading f_bulletin instead.
                if (string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.f_bulletin))
                {
                    txt_content.text = LocalLang.FAMILY_NO_BULLETIN;
                }
                else
                {
                    txt_content.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin, LINENUM);
                    yx_input.mDefaultText = string.Empty;
                    yx_input.labelText = txt_content.text;
                }
                break;
            case TYPE_MODIFY_NAME:
                // Name mode swaps the visible inputs: yx_input is hidden and the name input with
                // its title and description is shown.
                Tool.NGUIActive(false, yx_input.gameObject);
                Tool.NGUIActive(true, yxInputName.gameObject, txtMNameDes.gameObject, txtMNameTitle.gameObject);
                txt_title.text = LocalLang.FAMILY_NAME;
                if (string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.f_name))
                {
                    yxInputName.labelText = LocalLang.FAMILY_NO_BULLETIN;
                }
                else
                {
                    yxInputName.mDefaultText = string.Empty;
                    // The name goes into the input unwrapped.
                    yxInputName.labelText = FamilyMgr.i.self_familyInfo.f_name;
                }
                break;
        }
    }

    private void SetBtnText()
    {
        if (!state)
        {
            txt_btn.text = LocalLang.OK;
        }
        else if (state)
        {
            txt_btn.text = LocalLang.PUBLISH;
        }
    }

    private void ClickBtn()
    {
        // Each case reads the input shown for its mode and sends it Base64-encoded with the family
        // id under its own "familylist" code. It then updates FInfoMgrUI locally right after
        // sending.
        switch (type)
        {
            case TYPE_XUANYAN:
                newContent = yx_input.text;
                GameUtils.SendMsg("familylist", "6", "id", FamilyMgr.i.self_familyInfo.f_id, "declaration", CommonUtils.Base64Encode(newContent));
                FInfoMgrUI.i.txtMsgXY.text = Tool.BreakLine(newContent, 20);
                break;
            case TYPE_GG:
                newContent = yx_input.text;
                GameUtils.SendMsg("familylist", "7", "id", FamilyMgr.i.self_familyInfo.f_id, "bulletin", CommonUtils.Base64Encode(newContent));
                FInfoMgrUI.i.txtMsgGG.text = Tool.BreakLine(newContent, 20);
                break;
            case TYPE_MODIFY_NAME:
                newContent = yxInputName.text;
                GameUtils.SendMsg("familylist", "16", "id", FamilyMgr.i.self_familyInfo.f_id, "name", CommonUtils.Base64Encode(newContent));
                // The name is copied as is, while declaration and bulletin are wrapped at 20
                // characters.
                FInfoMgrUI.i.txtFName.text = newContent;
                break;
        }
        // The dialog closes after every type, including values with no case.
        SetAwake(false);
    }

    private void Close()
    {
        SetAwake(false);
    }

    /// <summary>
    /// Shows text in the shared TipDlg prompt with an OK button.
    /// </summary>
    public static void ShowTiShi(string text)
    {
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
    }
}
