/*
 * Drives the upgrade screen with three tabs (family, storage and shop), chosen by the private tab
 * field. SwitchUI redraws the tab sprites and the description text for the current tab, reading
 * current levels from FamilyMgr and next-level costs from FUpgradeMgr. UpGrage checks the level
 * cap, the family level and money locally, then asks for confirmation, and UpdateCallback sends
 * the upgrade request for the tab. SetAwake resets to the family tab on every showing.
 */
using UnityEngine;

public class FUpgradeUI : MonoBehaviour {

    /// <summary>
    /// Value passed to Tool.BreakLine for every content text on this screen.
    /// </summary>
    public const int LINENUM = 28;

    static FUpgradeUI _i;

    public Transform t_familyTab;

    public TextMesh txt_family;

    public Transform t_storageTab;
    public TextMesh txt_storage;

    public Transform t_shopTab;
    public TextMesh txt_shop;

    public Transform t_ok;
    public TextMesh txt_ok;

    public TextMesh txt_content;

    public TextMesh txt_title;
    public Transform t_familyTag;

    /// <summary>
    /// 0 family, 1 storage, 2 shop. ClickTabBtn sets it, and SwitchUI, UpGrage and UpdateCallback
    /// read it; this order differs from the outer keys of FUpgradeMgr.updateMsgDic, where storage
    /// is 2.
    /// </summary>
    int tab;
    public static FUpgradeUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }

    [HideInInspector]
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
        FreshUI();
	}

    void InitFont()
    {
        txt_ok.font = Global.i.btnFont;
        txt_ok.renderer.material = Global.i.btnMat;
        txt_ok.text = LocalLang.UPD_LVL;

        txt_shop.font = Global.i.btnFont;
        txt_shop.renderer.material = Global.i.btnMat;
        txt_shop.text = LocalLang.SHOP;

        txt_storage.font = Global.i.btnFont;
        txt_storage.renderer.material = Global.i.btnMat;
        txt_storage.text = LocalLang.FixUi.tip_storage;

        txt_family.font = Global.i.btnFont;
        txt_family.renderer.material = Global.i.btnMat;
        txt_family.text = LocalLang.FixUi.tip_guild;


        txt_title.font = Global.i.btnFont;
        txt_title.renderer.material = Global.i.btnMat;
        txt_title.text = LocalLang.FAMILY_UPDATE;

        txt_content.font = Global.i.nFont;
        txt_content.renderer.material = Global.i.nFontMat;

    }



    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);

        if (isShow)
        {
            // Each showing starts on the family tab.
            tab = 0;
            FreshUI();
        }
    }

    public void FreshUI()
    {
        SwitchUI();
    }

    void SwitchUI()
    {
        // Any value other than 0 to 2 leaves the screen unchanged.
        switch (tab)
        {
            case 0:
                InitFamilyUI();
                break;
            case 1:
                InitStroageUI();
                break;
            case 2:
                InitShopUI();
                break;
        }

    }

    void InitFamilyUI()
    {
        t_familyTab.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        t_shopTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        t_storageTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";

        NGUITools.SetActive(t_familyTag.gameObject, true);

        // The sprite name is built from the level, so level 3 gives family_lv3, and a sprite must
        // exist for each level.
        t_familyTag.GetComponent<UISprite>().spriteName = "family_lv" + FamilyMgr.i.self_familyInfo.f_level; 

        // Level 5 is the cap. Below it, the next level's row is read, so level 2 shows money 10000
        // and numLimit 40 from key 3; a level outside 1 to 4 has no next row and the lookup
        // throws.
        if (FamilyMgr.i.self_familyInfo.f_level == 5)
        {
            txt_content.text = LocalLang.LVL_TOP;
        }
        else
        {
            txt_content.text = Tool.BreakLine(string.Format(LocalLang.FAMILY_UPDATE_INS, FamilyMgr.i.self_familyInfo.f_level,
                FamilyMgr.i.self_familyInfo.f_level + 1, 
                FUpgradeMgr.i.updateMsgDic[0][FamilyMgr.i.self_familyInfo.f_level + 1].money,
                FUpgradeMgr.i.updateMsgDic[0][FamilyMgr.i.self_familyInfo.f_level + 1].numLimit), FUpgradeUI.LINENUM);
        }
    }

    void InitStroageUI()
    {
        t_familyTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        t_shopTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        t_storageTab.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        NGUITools.SetActive(t_familyTag.gameObject, false);

        if (FamilyMgr.i.self_familyInfo.f_storage_lv == 5)
        {
            txt_content.text = LocalLang.LVL_TOP;
        }
        else
        {
            // The format gets the current level, the next level twice, the next storage cost from
            // outer key 2 and StorageMgr's value for the next level.
            txt_content.text = Tool.BreakLine(string.Format(LocalLang.FAMILY_STORAGE_UPDATE_INS, FamilyMgr.i.self_familyInfo.f_storage_lv,
                FamilyMgr.i.self_familyInfo.f_storage_lv + 1, 
                FamilyMgr.i.self_familyInfo.f_storage_lv + 1,
                FUpgradeMgr.i.updateMsgDic[2][FamilyMgr.i.self_familyInfo.f_storage_lv + 1].money,
                StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv + 1]), FUpgradeUI.LINENUM);
        }
        
    }

    void InitShopUI()
    {
        t_familyTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        t_shopTab.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        t_storageTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        NGUITools.SetActive(t_familyTag.gameObject, false);

        txt_content.text = LocalLang.FAMILY_SHOP_NOT_OPEN;

    }

    /// <summary>
    /// Button handler. Each failed check returns before the confirmation dialog; on the family tab,
    /// level 5 returns silently, while the storage tab reports it with a prompt.
    /// </summary>
    void UpGrage()
    {
        switch (tab)
        {
            case 0:
                if (FamilyMgr.i.self_familyInfo.f_level == 5)
                    return;

                if (FamilyMgr.i.self_familyInfo.f_money < FUpgradeMgr.i.updateMsgDic[0][FamilyMgr.i.self_familyInfo.f_level + 1].money)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_MONEY_LIMIT, LocalLang.OK);
                    return;
                }
                break;
            case 1:
                if (FamilyMgr.i.self_familyInfo.f_storage_lv == 5)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.LVL_TOP, LocalLang.OK);
                    return;
                }

                // Storage may not go past the family level: storage level 2 with family level 2 is
                // blocked because 3 > 2.
                if (FamilyMgr.i.self_familyInfo.f_storage_lv + 1 > FamilyMgr.i.self_familyInfo.f_level)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LVL_LIMIT, LocalLang.OK);
                    return;
                }

                // Cost is checked against family money on the client; the request itself carries
                // only the family id.
                if (FamilyMgr.i.self_familyInfo.f_money < FUpgradeMgr.i.updateMsgDic[2][FamilyMgr.i.self_familyInfo.f_storage_lv + 1].money)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_MONEY_LIMIT, LocalLang.OK);
                    return;
                }
                break;
            case 2:
                break;
        }


        // The request is sent from UpdateCallback, and only once the player confirms.
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.OK_UPDATE, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, UpdateCallback);

    }

    /// <summary>
    /// param is not read; the message code sent depends on tab at the moment of confirmation.
    /// </summary>
    public void UpdateCallback(System.Object param)
    {
        switch (tab)
        {
            case 0:
                GameUtils.SendMsg("familylist", "9",new object[] { "id", FamilyMgr.i.self_familyInfo.f_id });
                break;
            case 1:
                GameUtils.SendMsg("familylist", "10",new object[] { "id", FamilyMgr.i.self_familyInfo.f_id });
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// A click on any other object leaves tab unchanged but still redraws.
    /// </summary>
    void ClickTabBtn(GameObject obj)
    {
        Transform t = obj.transform;
        if (t == t_familyTab)
        {
            tab = 0;
        }
        else if (t == t_storageTab)
        {
            tab = 1;
        }
        else if (t == t_shopTab)
        {
            tab= 2;
        }

        SwitchUI();
    }



    /// <summary>
    /// Hides this screen and shows the family main page and manager screens again.
    /// </summary>
    void Close()
    {
        SetAwake(false);
        FMainPageUI.OpenUI();
        FamilyMgrUI.OpenUI();
    }


    /// <summary>
    /// Shows text in a prompt with a single OK button.
    /// </summary>
    public void ShowTipDlg(string text)
    {
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
    }
}
