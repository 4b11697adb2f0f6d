/*
 * Shows a detail panel for one cat (GameData) and lets the owner rename it, change its sex, send
 * it away, set it as guard, switch care settings and browse two lists. OpenCatInfo stores the cat
 * in a static field and either loads the "CatInfo" level or reuses the live instance. On a fresh
 * load, Awake registers the instance and Start reads that static field, so the field must be set
 * before the level loads. InitCatInfo fills every label and derives the care state. The tab
 * handlers then toggle groups of widgets and rebuild the friend or Xiaodi rows under their grid
 * parents. Edits are pushed to the server through GameUtils.SendMsg and confirmation dialogs from
 * MsgConfirmUI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Single live panel, reachable through the static property i once Awake has run; null before the
/// "CatInfo" level has loaded.
/// </summary>
public class CatInfo : MonoBehaviour {

    public static CatInfo i
    {
        get
        {
            return _i;
        }
    }
    private static CatInfo _i;
    /// <summary>
    /// Cat shown by the panel; static so OpenCatInfo can set it before an instance exists and Start
    /// can pick it up after the level loads.
    /// </summary>
    private static GameData m_catData;
    public Transform setGuardCatBtn;
    public TextMesh txtLVL;
    public TextMesh txtNick;
    public TextMesh txtNickTitle;
    public TextMesh txtMeiLi;
    public TextMesh TxtMeiLiTitle;
    public TextMesh txtBirthday;
    public TextMesh txtBirthdayTitle;
    public TextMesh txtAge;
    public TextMesh txtAgeTitle;
    public TextMesh txtShiDai;
    public TextMesh txtShiDaiTitle;
    public UISlicedSprite btnVisitFather;
    public TextMesh txtFather;
    public TextMesh txtFatherTitle;
    public UISlicedSprite btnVisitMother;
    public TextMesh txtMother;
    public TextMesh txtMotherTitle;
    public TextMesh txtChunDu;
    public TextMesh txtXueTong;
    public TextMesh txtXueTongTitle;
    public UISlicedSprite btnVisitBanLv;
    public TextMesh txtBanLv;
    public TextMesh txtBanLvTitle;

    public UISlicedSprite btnMale;
    public UISlicedSprite btnFemale;
    public UISlicedSprite faceBackground;
    public UISlicedSprite lvlSign;

    public UISlicedSprite btnSend;
    public UISlicedSprite btnTakeCare;
    public UISlicedSprite btnSelf;
    public UISlicedSprite btnFriend;
    public UISlicedSprite btnFriendSign;
    public UISlicedSprite spriteXiaodi;
    public Transform tfBtnXiaodi;
    public UISlicedSprite btnModifyOrSave;
    public UISlicedSprite btnBack;
    public UITexture sexTexture;
    public UITexture faceTexture;
    public UISlicedSprite InputNameBackground;
    public TextMesh InputNameText;

    /// <summary>
    /// Pictures indexed by interaction level, one array for same-sex pairs and one for mixed;
    /// GetPicInterByLv reads them.
    /// </summary>
    public Texture2D[] picInterLvSame;
    public Texture2D[] picInterLvDifferent;

    /// <summary>
    /// Active tab; InitFriendList, InitXiaodiList, UpdateItems and OnClickModifyOrSave all check
    /// it.
    /// </summary>
    private TAB_TYPE type = TAB_TYPE.TAB_TYPE_SELF;
    
    /// <summary>
    /// True while the panel is in view mode and false while name and sex are being edited;
    /// InitCatInfo and FinishSave set it to true, and OnClickModifyOrSave or OnClickBack flip it.
    /// </summary>
    private bool bModify = false;
    /// <summary>
    /// Sex currently chosen in the edit widgets; UpDataCatData resets it from the cat's IsBoy, and
    /// ChangeData compares the two.
    /// </summary>
    private bool bMale = false;

    public CatInfoItem m_item;
    public Transform tfFriend;
    public Transform parentTransform;
    public UIDraggableCamera camFriend;
    /// <summary>
    /// Rows from InterMng kept by InitFriendList; UpdateItems ignores friend-tab clicks while it is
    /// null or empty.
    /// </summary>
    List<MsgData> friendListData;

    public CatInfoItemXiaodi m_itemXiaodi;
    public Transform tfXiaodiList;
    public Transform tfXiaodiParent;
    public UIDraggableCamera camXiaodi;

    /// <summary>
    /// Care mode picked in InitCatInfo from room ownership and cat state; ClickCareBtn switches on
    /// it.
    /// </summary>
    private CareType dogCare;
    private UserData userData;
    /// <summary>
    /// The three isVisit flags record whether a father, mother or partner name exists; they gate
    /// the visit buttons and their click handlers.
    /// </summary>
    private bool isVisitFather = false;
    private bool isVisitMother = false;
    private bool isVisitBanLv = false;

    public int interCode;

    /// <summary>
    /// Starts at construction time, so the five-second limit in OnClickSetGuard also counts from
    /// when the component was created.
    /// </summary>
    DateTime lastSetGuardTime = DateTime.Now;

    /// <summary>
    /// Sets the selected key and cached cat first, so that Start can read them if the level still
    /// has to load; an existing instance is shown and refilled at once.
    /// </summary>
    public static void OpenCatInfo(GameData catData)
    {
        DogMgr.nowSltName = catData.key;
        m_catData = catData;
        if (i == null)
        {
            Native.i.LoadLv("CatInfo");
        }
        else
        {
            i.SetBoxShow(true);
            i.InitCatInfo(catData);
        }
    }

    /// <summary>
    /// True only when the panel exists, is active, and shows the given tab.
    /// </summary>
    public static bool IsOpen(TAB_TYPE type)
    {
        return i != null && i.gameObject.active && i.type == type;
    }

    private void SetBoxShow(bool bShow)
    {
        NGUITools.SetActive(this.gameObject, bShow);
    }

    /// <summary>
    /// Registers the singleton and parents the panel under Global's transform, before Start runs
    /// InitCatInfo.
    /// </summary>
    public void Awake()
    {
        _i = this;
        _i.transform.parent = Global.i.transform;
    }
    // Use this for initialization
    void Start()
    {
        // Runs once after a level load; later openings go through OpenCatInfo, which calls
        // InitCatInfo directly.
        if (i != null)
            i.InitCatInfo(m_catData);
    }
    // Update is called once per frame
    void Update()
    {
        // Trims the name input every frame so typed text never exceeds the width limit in
        // UpdataNick.
        UpdataNick();
    }

    #region BtnEven
    public void OnClickSetGuard() {
        // 频繁点击设置守护
        if (m_catData.UserId != DataFactory.MyUserId || DateTime.Now.Subtract(lastSetGuardTime).TotalSeconds < 5) {
            NoticeUi.iNote(LocalLang.Battle.opt_frequently);
            return;
        }

        UserData me = DataFactory.MyUserData;
        // Proceeds only if this cat is not already the defence cat; the old guard is looked up so
        // both names can fill alert 10310.
        if (me.userBattleData.defenceCat.index != m_catData.dogId) {
            GameData oldDefenceCat = DataFactory.GetGameData(me.userBattleData.defenceCat.userId, me.userBattleData.defenceCat.index);

            GameData guardCat = m_catData;
            string[] str = new string[] { oldDefenceCat.Name, guardCat.Name};
            MsgConfirmUI.i.Alert(true, (obj) => {
                // Runs only when the user confirms; it sends the request, restarts the 5-second
                // window and switches the button art to "cancelGuard" without waiting for a reply.
                ClientBattleManager.i.ServerNotify(BattleCmd.ReqSetGuardCat, new object[] { m_catData.dogId });
                lastSetGuardTime = DateTime.Now;

                setGuardCatBtn.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "cancelGuard";
            }, null, "10310", str);
        }else{
            NoticeUi.iNote(string.Format(LocalLang.Battle.already_guard, m_catData.Name));
        }
    }

    /// <summary>
    /// Returns to the own-info tab: it shows the info widgets, clears any friend rows, and hides
    /// the Xiaodi list.
    /// </summary>
    public void OnClickSelfInfo()
    {
        type = TAB_TYPE.TAB_TYPE_SELF;
        setGuardCatBtn.gameObject.SetActiveRecursively(true);
        setChooseSexBtnVisiable(false);
        setOptBtnVisiable(true);
        setSelfInfoVisiable(true);
        btnSend.depth = 17;
        // Walks backwards because destroying children while counting forwards would skip indices.
        for (int i = parentTransform.childCount - 1; i >= 0; i--)
        {
            Transform tfChild = parentTransform.GetChild(i);
            if (tfChild != null)
            {
                NGUITools.Destroy(tfChild.gameObject);
            }
        }
        btnModifyOrSave.spriteName = "modify";
        btnSelf.spriteName = "tab1";
        btnFriend.spriteName = "tab2";
        spriteXiaodi.spriteName = "tab2";
        Tool.NGUIActive(false, tfXiaodiParent);
    }

    public void OnClickFriendInfo()
    {
        // The friend and Xiaodi tabs are only for the signed-in user's own cats.
        if (m_catData.UserId != DataFactory.MyUserId)
            return;
        setGuardCatBtn.gameObject.SetActiveRecursively(false);
        type = TAB_TYPE.TAB_TYPE_FRIEND;
        setChooseSexBtnVisiable(false);
        setOptBtnVisiable(false);
        setSelfInfoVisiable(false);
        btnSend.depth = 0;
        btnSelf.spriteName = "tab2";
        btnFriend.spriteName = "tab1";
        spriteXiaodi.spriteName = "tab2";
        // These tabs set view mode and blank the modify and back buttons, so OnClickModifyOrSave,
        // which also requires the self tab, does nothing here.
        bModify = true;
        btnModifyOrSave.spriteName = "empty";
        btnBack.spriteName = "empty";
        Tool.NGUIActive(true, tfFriend);
        Tool.NGUIActive(false, tfXiaodiList);
        InitFriendList();
    }

    public void OnClickXiaodi()
    {
        if (m_catData.UserId != DataFactory.MyUserId)
            return;
        setGuardCatBtn.gameObject.SetActiveRecursively(false);
        type = TAB_TYPE.TAB_TYPE_XIAODI;
        setChooseSexBtnVisiable(false);
        setOptBtnVisiable(false);
        setSelfInfoVisiable(false);
        btnSend.depth = 0;
        btnSelf.spriteName = "tab2";
        btnFriend.spriteName = "tab2";
        spriteXiaodi.spriteName = "tab1";
        bModify = true;
        btnModifyOrSave.spriteName = "empty";
        btnBack.spriteName = "empty";
        Tool.NGUIActive(true, tfXiaodiList);
        Tool.NGUIActive(false, tfFriend);
        InitXiaodiList();
    }
    
    public void OnClickVisitFather()
    {
        // Allowed in view mode or when a father is known; the handler closes the panel before
        // switching to the park of that relative's user.
        if (!bModify && !isVisitFather)
            return;
        SetBoxShow(false);
        
        // Relation entries hold the user id before the first underscore, so an entry like "u42_7"
        // visits user "u42".
        string relaString = m_catData.relationArr[1];
        string[] arrid = relaString.Split(new char[] { '_' });
        string userId = arrid[0];
        ParkMgr.i.VisitUser(userId);
    }

    public void OnClickVisitMother()
    {
        if (!bModify && !isVisitMother)
            return;
        SetBoxShow(false);

        string relaString = m_catData.relationArr[2];
        string[] arrid = relaString.Split(new char[] { '_' });
        string userId = arrid[0];
        ParkMgr.i.VisitUser(userId);
    }

    public void OnClickVisitBanLv()
    {
        if (!bModify && !isVisitBanLv)
            return;
        SetBoxShow(false);
        // The partner's user id is stored directly on the cat, so no splitting is needed.
        ParkMgr.i.VisitUser(m_catData.blUserId);
    }

    public void OnClickSend()
    {
        // Sending works only in view mode and only for the user's own cat.
        if (!bModify)
            return;
        GameData catData = m_catData;
        if (catData.UserId != DataFactory.MyUserId)
            return;
        // Cat id 1 is refused with alert 10135, and babyTime values below 4321 are refused with
        // alert 10247, before the confirmation dialog is shown.
        if (catData.dogId == 1)
        {
            MsgConfirmUI.i.Alert("10135");
            return;
        }
        if (catData.babyTime < 4321)
        {
            MsgConfirmUI.i.Alert("10247");
            return;
        }
        // On confirmation SendDog gets the cat as its parameter.
        MsgConfirmUI.i.Alert(true, SendDog, catData, null, null, "10136", catData.Name);
       
    }

    private void SendDog(object param)
    {
        // Closes this panel before BabyUI opens so the two panels do not show together.
        OnClickClose();
        BabyUI.OpenUI(9, param);
    }

    public void OnClickTakeCare()
    {
        if (!bModify)
            return;
        ClickCareBtn();
    }

    public void OnClickClose()
    {
        btnBack.spriteName = "empty";
        SetBoxShow(false);
    }

    public void OnClickMale()
    {
        // Sex buttons respond only in edit mode (bModify false), and a click on the already
        // selected sex changes nothing.
        if (bModify)
            return;
        if (!bMale)
        {
            bMale = true;
            btnMale.spriteName = "maleChoose";
            btnFemale.spriteName = "female";
        }
    }

    public void OnClickFemale()
    {
        if (bModify)
            return;
        if (bMale)
        {
            bMale = false;
            btnMale.spriteName = "male";
            btnFemale.spriteName = "femaleChoose";
        }
    }

    public void OnClickBack()
    {
        // Cancels editing: it hides the edit widgets and returns to view mode without sending
        // anything; it does nothing when already in view mode.
        if (!bModify)
        {
            setChooseSexBtnVisiable(false);
            setOptBtnVisiable(true);
            btnModifyOrSave.spriteName = "modify";
            btnBack.spriteName = "empty";
            bModify = !bModify;
        }
    }

    public void OnClickModifyOrSave()
    {
        // Only the owner on the self tab can edit; the first click enters edit mode, and the
        // second saves through ChangeData.
        if (type != TAB_TYPE.TAB_TYPE_SELF || m_catData.UserId != DataFactory.MyUserData.ID)
            return;

        if (bModify)
        {
            setChooseSexBtnVisiable(true);
            setOptBtnVisiable(false);
            btnModifyOrSave.spriteName = "sava";
            btnBack.spriteName = "back";
            bModify = !bModify;
        }
        else
        {
            ChangeData();
        }
        // The guard button is hidden whenever editing starts or a save is made; OnClickSelfInfo
        // shows it again.
        setGuardCatBtn.gameObject.SetActiveRecursively(false);
    }

    //Button even
    public void OnClick()
    {
        // Passes the panel's own transform, which matches no row, so every row's buttons are
        // hidden.
        UpdateItems(type, transform);
    }

    /// <summary>
    /// Highlights the row whose transform is tf by showing its action children and hiding them on
    /// all other rows. Rows are looked up by the child names "visit", "over", "fangkang" and
    /// "shifang", so these names must exist on the row prefabs.
    /// </summary>
    public void UpdateItems(TAB_TYPE type, Transform tf)
    {
        if (type == TAB_TYPE.TAB_TYPE_FRIEND)
        {
            if (friendListData == null || friendListData.Count == 0)
                return;
            for (int i = 0; i < parentTransform.childCount; i++)
            {
                Transform tfChild = parentTransform.GetChild(i);
                if (tfChild != tf)
                {
                    Transform t1 = tfChild.FindChild("visit");
                    Transform t2 = tfChild.FindChild("over");
                    NGUITools.SetActive(t1.gameObject, false);
                    NGUITools.SetActive(t2.gameObject, false);
                }
                else
                {
                    Transform t1 = tfChild.FindChild("visit");
                    Transform t2 = tfChild.FindChild("over");
                    NGUITools.SetActive(t1.gameObject, true);
                    NGUITools.SetActive(t2.gameObject, true);
                }
            }
        }
        else if(type == TAB_TYPE.TAB_TYPE_XIAODI){
            for (int i = 0; i < tfXiaodiParent.childCount; i++)
            {
                Transform tfChild = tfXiaodiParent.GetChild(i);
                if (tfChild != tf)
                {
                    Transform t1 = tfChild.FindChild("visit");
                    Transform t2 = tfChild.FindChild("fangkang");
                    Transform t3 = tfChild.FindChild("shifang");
                    NGUITools.SetActive(t1.gameObject, false);
                    NGUITools.SetActive(t2.gameObject, false);
                    NGUITools.SetActive(t3.gameObject, false);
                }
                else
                {
                    Transform t1 = tfChild.FindChild("visit");
                    Transform t2 = tfChild.FindChild("fangkang");
                    Transform t3 = tfChild.FindChild("shifang");
                    NGUITools.SetActive(t1.gameObject, true);
                    NGUITools.SetActive(t2.gameObject, false);
                    NGUITools.SetActive(t3.gameObject, false);
                    CatInfoItemXiaodi item = tf.GetComponent<CatInfoItemXiaodi>();
                    // On the Xiaodi tab the selected row shows "shifang" when the row is a Xiaodi
                    // and "fangkang" otherwise, never both.
                    if (item.isXiaodi())
                    {
                        NGUITools.SetActive(t3.gameObject, true);
                    }
                    else
                    {
                        NGUITools.SetActive(t2.gameObject, true);
                    }
                }
            }
        }
    }

    private void SetParentActive(Transform child, bool bActive)
    {
        // Toggles the parent too, because the buttons sit inside containers that must be shown or
        // hidden with them.
        NGUITools.SetActive(child.parent.gameObject, bActive);
    }

    /// <summary>
    /// Saves the edit: it prices a sex change, sends a name change, then returns to view mode.
    /// </summary>
    private void ChangeData()
    {
        if (m_catData == null)
        {
            FinishSave();
            return;
        }
        string strName = InputNameText.text;
        // A sex change costs 50 unless FirstSex is 1, when it is free; for example, with FirstSex
        // 2 and allRMB 30 the user gets alert 10285 with "50".
        int control = 50;
        if (m_catData.FirstSex == 1)
        {
            control = 0;
        }
        string sex = bMale ? "1" : "2";
        UserData myData = DataFactory.MyUserData;
        if (m_catData.IsBoy != bMale)
        {
            if (myData.allRMB < control)
            {
                MsgConfirmUI.i.Alert("10285", control.ToString());
            }
            else
            {
                // The sex change is applied only in ConfirmModifySex after the user accepts;
                // UpDataCatData below first redraws the stored sex.
                MsgConfirmUI.i.Alert(true, ConfirmModifySex, sex, CancleModifySex, null, "10284", new string[] { m_catData.Name, GetSexByIfMale(m_catData.IsBoy), GetSexByIfMale(bMale), control.ToString() });
            }
        }
        // The name is stored locally and sent Base64-encoded only when it differs from the current
        // name.
        if (strName != m_catData.Name)
        {
            m_catData.Name = strName;
            GameUtils.SendMsg("d", "16", new object[] { "di", m_catData.dogId, "name", CommonUtils.Base64Encode(m_catData.Name) });
        }
        FinishSave();
        UpDataCatData(m_catData);
    }

    /// <summary>
    /// Flips bModify, so it must be reached from edit mode (false) to land in view mode.
    /// </summary>
    private void FinishSave()
    {
        setChooseSexBtnVisiable(false);
        setOptBtnVisiable(true);
        btnModifyOrSave.spriteName = "modify";
        btnBack.spriteName = "empty";
        bModify = !bModify;
    }

    private string GetSexByIfMale(bool isMale)
    {
        return isMale ? LocalLang.UITxtConst.BTNBOY : LocalLang.UITxtConst.BTNGIRL;
    }

    private void ConfirmModifySex(object sex)
    {
        // The parameter is "1" for male or "2" for female, as built in ChangeData. FirstSex then
        // becomes 2, so the next change costs 50.
        sex = (string)sex;
        m_catData.IsBoy = (string)sex == "1";
        m_catData.FirstSex = 2;
        UpDataCatData(m_catData);
        GameUtils.SendMsg("d", "15", new object[] { "di", m_catData.dogId, "s", sex });
    }

    private void CancleModifySex(object param)
    {
        // Redraws the stored sex, which undoes the choice in the widgets, and sends the current
        // name again.
        UpDataCatData(m_catData);
        GameUtils.SendMsg("d", "16", new object[] { "di", m_catData.dogId, "name", CommonUtils.Base64Encode(m_catData.Name) });
    }

    #endregion

    #region 控制UI

    /// <summary>
    /// Shows or hides the edit widgets: the two sex buttons and the name input, each with its
    /// container.
    /// </summary>
    private void setChooseSexBtnVisiable(bool bVisiable)
    {
        NGUITools.SetActive(btnMale.gameObject, bVisiable);
        SetParentActive(btnMale.transform, bVisiable);
        NGUITools.SetActive(btnFemale.gameObject, bVisiable);
        SetParentActive(btnFemale.transform, bVisiable);
        NGUITools.SetActive(InputNameBackground.gameObject, bVisiable);
        NGUITools.SetActive(InputNameText.gameObject, bVisiable);
        SetParentActive(InputNameBackground.transform, bVisiable);
    }
    /// <summary>
    /// Shows or hides the view-mode widgets: the level badge, the send and care buttons, the
    /// nickname and the sex icon.
    /// </summary>
    private void setOptBtnVisiable(bool bVisiable)
    {
        NGUITools.SetActive(lvlSign.gameObject, bVisiable);
        NGUITools.SetActive(txtLVL.gameObject, bVisiable);
        NGUITools.SetActive(btnSend.gameObject, bVisiable);
        SetParentActive(btnSend.transform, bVisiable);
        NGUITools.SetActive(btnTakeCare.gameObject, bVisiable);
        SetParentActive(btnTakeCare.transform, bVisiable);
        NGUITools.SetActive(txtNick.gameObject, bVisiable);
        NGUITools.SetActive(sexTexture.gameObject, bVisiable);
    }

    /// <summary>
    /// Also sets every title text from LocalLang each time it runs. Visit buttons appear only when
    /// the tab is visible and the matching isVisit flag is set.
    /// </summary>
    private void setSelfInfoVisiable(bool bVisiable)
    {
        NGUITools.SetActive(faceBackground.gameObject, bVisiable);
        NGUITools.SetActive(txtNick.gameObject, bVisiable);
        NGUITools.SetActive(txtNickTitle.gameObject, bVisiable);
        txtNickTitle.text = LocalLang.UITxtConst.BTNNICK;
        NGUITools.SetActive(txtMeiLi.gameObject, bVisiable);
        NGUITools.SetActive(TxtMeiLiTitle.gameObject, bVisiable);
        TxtMeiLiTitle.text = LocalLang.DogInfoConst.ARR_10;
        NGUITools.SetActive(txtBirthday.gameObject, bVisiable);
        NGUITools.SetActive(txtBirthdayTitle.gameObject, bVisiable);
        txtBirthdayTitle.text = LocalLang.DogInfoConst.ARR_8;
        NGUITools.SetActive(txtAge.gameObject, bVisiable);
        NGUITools.SetActive(txtAgeTitle.gameObject, bVisiable);
        txtAgeTitle.text = LocalLang.DogInfoConst.ARR_9;
        NGUITools.SetActive(txtShiDai.gameObject, bVisiable);
        NGUITools.SetActive(txtShiDaiTitle.gameObject, bVisiable);
        txtShiDaiTitle.text = LocalLang.DogInfoConst.ARR_1;
        NGUITools.SetActive(btnVisitFather.gameObject, bVisiable && isVisitFather);
        NGUITools.SetActive(txtFather.gameObject, bVisiable);
        NGUITools.SetActive(txtFatherTitle.gameObject, bVisiable);
        txtFatherTitle.text = LocalLang.DogInfoConst.ARR_3;
        if (bVisiable)
        {
            txtFatherTitle.text = LocalLang.DogInfoConst.ARR_3;
        }
        NGUITools.SetActive(btnVisitMother.gameObject, bVisiable && isVisitMother);
        NGUITools.SetActive(txtMother.gameObject, bVisiable);
        // The mother title stays hidden whatever bVisiable is.
        NGUITools.SetActive(txtMotherTitle.gameObject, false);
        txtMotherTitle.text = LocalLang.DogInfoConst.ARR_3;
        NGUITools.SetActive(txtChunDu.gameObject, bVisiable);
        NGUITools.SetActive(txtXueTong.gameObject, bVisiable);
        NGUITools.SetActive(txtXueTongTitle.gameObject, bVisiable);
        txtXueTongTitle.text = LocalLang.DogInfoConst.ARR_2;
        NGUITools.SetActive(btnVisitBanLv.gameObject, bVisiable && isVisitBanLv);
        NGUITools.SetActive(txtBanLv.gameObject, bVisiable);
        NGUITools.SetActive(txtBanLvTitle.gameObject, bVisiable);
        txtBanLvTitle.text = LocalLang.DogInfoConst.ARR_5;
        NGUITools.SetActive(faceTexture.gameObject, bVisiable);
    }

    /// <summary>
    /// Fills the whole panel from catData and returns true; it returns false, leaving the panel
    /// unchanged, when catData is null.
    /// </summary>
    private bool InitCatInfo(GameData catData)
    {
        bool isSet = false;
        if (catData == null)
            return isSet;
        btnSend.depth = 17;
        for (int i = parentTransform.childCount - 1; i >= 0; i--)
        {
            Transform tfChild = parentTransform.GetChild(i);
            if (tfChild != null)
            {
                NGUITools.Destroy(tfChild.gameObject);
            }
        }
        setChooseSexBtnVisiable(false);
        setOptBtnVisiable(true);
        setSelfInfoVisiable(true);
        btnSelf.spriteName = "tab1";
        btnFriend.spriteName = "tab2";
        spriteXiaodi.spriteName = "tab2";

        // The friend and Xiaodi tab buttons are shown only for the user's own cat.
        if (catData.UserId != DataFactory.MyUserId)
        {
            NGUITools.SetActive(btnFriend.gameObject, false);
            NGUITools.SetActive(btnFriendSign.gameObject, false);
            NGUITools.SetActive(spriteXiaodi.gameObject, false);
            NGUITools.SetActive(tfBtnXiaodi.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(btnFriend.gameObject, true);
            NGUITools.SetActive(btnFriendSign.gameObject, true);
            NGUITools.SetActive(spriteXiaodi.gameObject, true);
            NGUITools.SetActive(tfBtnXiaodi.gameObject, true);
        }
        // Always starts in view mode on the self tab; the modify button is blanked for other
        // users' cats.
        bModify = true;
        btnModifyOrSave.spriteName = "modify";
        type = TAB_TYPE.TAB_TYPE_SELF;

        if (catData.UserId != DataFactory.MyUserData.ID)
        {
            btnModifyOrSave.spriteName = "empty";
        }
        UpDataCatData(catData);

        faceTexture.material.mainTexture = ResRef.i.dogPics(catData.type);
        txtBanLv.text = catData.blName;
        // An empty partner name hides the visit button and clears isVisitBanLv.
        if (catData.blName != string.Empty)
        {
            NGUITools.SetActive(btnVisitBanLv.gameObject, true);
            isVisitBanLv = true;
        }
        else
        {
            NGUITools.SetActive(btnVisitBanLv.gameObject, false);
            isVisitBanLv = false;
        }
        txtBirthday.text = CommonUtils.GetFormatDate(catData.dateCreate, "yyyy-MM-dd");
        txtMeiLi.text = BagMgr.i.GetMVal(catData).ToString();
        txtLVL.text = catData.Level.ToString();
        // Age counts whole days since creation plus one, clamped so that a future date gives 1: a
        // cat created 36 hours ago shows 2 days.
        int dogAge = Mathf.FloorToInt((float)DateTime.Now.Subtract(catData.dateCreate).TotalDays);
        if (dogAge < 0)
            dogAge = 0;
        dogAge++;
        txtAge.text = dogAge + " " + LocalLang.DogInfoConst.STR_DAY;
        txtShiDai.text = catData.dx.ToString();
        // Purity of 50 or less shows the STR_FCZ text with no percent. Above that it shows the
        // breed from DOG_NAMES, where type is 1-based, and the purity, for example "(80%)".
        txtXueTong.text = catData.xt <= 50 ? LocalLang.DogInfoConst.STR_FCZ : Constants.DOG_NAMES[catData.type - 1];
        txtChunDu.text = catData.xt <= 50 ? string.Empty : "(" + catData.xt + "%)";
        txtFather.text = catData.GetRelaName(1);
        txtMother.text = catData.GetRelaName(2);
        // The visit flags are set here, after setSelfInfoVisiable has already run; the
        // OnClickSelfInfo call at the end shows the buttons again with these values.
        if (catData.GetRelaName(1) != string.Empty)
        {
            NGUITools.SetActive(btnVisitFather.gameObject, true);
            isVisitFather = true;
        }
        else
        {
            NGUITools.SetActive(btnVisitFather.gameObject, false);
            isVisitFather = false;
        }
        if (catData.GetRelaName(2) != string.Empty)
        {
            NGUITools.SetActive(btnVisitMother.gameObject, true);
            isVisitMother = true;
        }
        else
        {
            NGUITools.SetActive(btnVisitMother.gameObject, false);
            isVisitMother = false;
        }

        userData = DataFactory.GetData<UserData>(catData.UserId);
        // The owner is compared by reference with MyUserData to tell whether the viewer owns the
        // cat.
        bool isYuanGuanNow = userData == DataFactory.MyUserData;
        // In the user's own room the mode depends only on ownership. Elsewhere it also depends on
        // whether the cat is currently cared for.
        if (Global.i.IsMyRoom)
        {
            dogCare = isYuanGuanNow ? CareType.iDogIn : CareType.oDogIn;
        }
        else
        {
            if (isYuanGuanNow)
            {
                dogCare = catData.isCared ? CareType.iDogOut : CareType.iDogIn;
            }
            else
            {
                dogCare = catData.isCared ? CareType.oDogIn : CareType.oDogOut;
            }
        }
        
        // The guard button art shows "cancelGuard" when this cat is the owner's defence cat and
        // "setGuard" otherwise; the button is hidden for other users' cats.
        if (m_catData.UserId == DataFactory.MyUserId)
        {
            if (userData.userBattleData.defenceCat.index == m_catData.dogId)
            {
                setGuardCatBtn.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "cancelGuard";
            }
            else
            {
                setGuardCatBtn.FindChild("Background").GetComponent<UISlicedSprite>().spriteName = "setGuard";
            }
        }
        else
        {
            setGuardCatBtn.gameObject.SetActiveRecursively(false);
        }

        // Runs after userData is assigned, which FreshCareState reads.
        FreshCareState();

        isSet = true;
        // Ends on the self tab, which clears friend rows and reapplies visibility with the flags
        // set above.
        OnClickSelfInfo();
        return isSet;
    }

    private void UpdataNick()
    {
        // Counts a character for which Tool.IsAsc is true as 1 and any other as 2. Once the total
        // reaches 13 the text is cut just before that character. For example, 7 two-unit
        // characters total 14, so the text is cut to 6 and keeps a total of at most 12.
        YxInput input = (YxInput)InputNameText.transform.parent.gameObject.GetComponent("YxInput");
        int sum = 0;
        int sumCheck = 0;
        int currCount = 0;

        char temp;
        string text = input.text;
        for (int i = 0; i < text.Length; i++)
        {
            temp = text[i];
            currCount++;
            sumCheck = Tool.IsAsc(temp) ? 1 : 2;
            sum = sum + sumCheck;
            if (sum >= 13)
            {
                string res = input.text.Substring(0, currCount - 1);
                input.SetTxtAndDefault(res);
                return;
            }
        }
    }

    private void InitInput(Transform t, string str)
    {
        // The YxInput component sits on the parent of the text mesh; setting both text and default
        // keeps the field in line with the cat's name.
        YxInput input = (YxInput)t.parent.gameObject.GetComponent("YxInput");
        input.SetTxtAndDefault(str);
    }

    /// <summary>
    /// Redraws the name fields, the nickname label, the sex icon and the sex buttons from catData,
    /// and resets bMale to its IsBoy.
    /// </summary>
    private void UpDataCatData(GameData catData)
    {
        InputNameText.text = catData.Name;
        InitInput(InputNameText.transform, catData.Name);
        txtNick.text = catData.Name;
        bMale = catData.IsBoy;
        if (bMale)
        {
            sexTexture.material.mainTexture = ResRef.i.boySex;
            btnMale.spriteName = "maleChoose";
            btnFemale.spriteName = "female";
        }
        else
        {
            sexTexture.material.mainTexture = ResRef.i.girlSex;
            btnMale.spriteName = "male";
            btnFemale.spriteName = "femaleChoose";
        }
    }

    [HideInInspector]
    public List<CatInfoItem> itemList;
    /// <summary>
    /// Returns true without work when not on the friend tab. Returns false if InterMng has no list,
    /// leaving the grid parent hidden. Otherwise it rebuilds one row per matching message.
    /// </summary>
    public bool InitFriendList()
    {
        if (type != TAB_TYPE.TAB_TYPE_FRIEND)
            return true;

        bool flag = false;
        // The parent is hidden while the old rows are destroyed and is shown again before the new
        // ones are added.
        NGUITools.SetActive(parentTransform.gameObject, false);
        friendListData = InterMng.Instance.GetMsgList();

        if (friendListData == null)
            return flag;
        if (itemList != null)
        {
            itemList.Clear();
        }
        else
        {
            itemList = new List<CatInfoItem>();
        }
        //清楚老数据
        for (int i = parentTransform.childCount - 1; i >= 0; i--)
        {
            Transform tfChild = parentTransform.GetChild(i);
            if (tfChild != null)
            {
                NGUITools.Destroy(tfChild.gameObject);
            }
        }
        NGUITools.SetActive(parentTransform.gameObject, true);
        int idx = 0;
        for (int i = 0; i < friendListData.Count; i++)
        {
            MsgData data = friendListData[i];
            // Keeps only messages about this cat with a nonzero Val. Row names use the source
            // index, while idx counts only the rows shown.
            if (m_catData.dogId != data.interData.dogId || data.interData.Val == 0)
                continue;
            GameObject obj = (GameObject)Instantiate(m_item.gameObject);
            obj.name = "item" + i;
            obj.transform.parent = parentTransform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.layer = parentTransform.gameObject.layer;
            UIDragCamera camera = (UIDragCamera)obj.transform.gameObject.GetComponent("UIDragCamera");
            camera.draggableCamera = camFriend;
            CatInfoItem item = obj.GetComponent<CatInfoItem>();
            item.InitData(data, idx);
            itemList.Add(item);
            idx++;
        }
        // Resets the scroll camera and turns off its SpringPosition so it does not pull the view
        // back; repositionNow makes UIGrid lay out the new rows.
        camFriend.transform.localPosition = Vector3.zero;
        SpringPosition pos = camFriend.GetComponent<SpringPosition>();
        if (pos != null)
        {
            pos.enabled = false;
        }
        UIGrid grid = (UIGrid)parentTransform.gameObject.GetComponent("UIGrid");
        grid.repositionNow = true;
        flag = true;
        return flag;
    }

    [HideInInspector]
    public List<CatInfoItemXiaodi> itemXiaodiList;
    /// <summary>
    /// Builds the Xiaodi rows from the cat's servant data. It returns false when the dictionary is
    /// null and true otherwise, including when it is not on this tab.
    /// </summary>
    public bool InitXiaodiList()
    {
        if (type != TAB_TYPE.TAB_TYPE_XIAODI)
            return true;

        bool flag = false;
        Transform target = tfXiaodiParent;
        NGUITools.SetActive(target.gameObject, false);

        ServantData serData = m_catData.battleData.servantData;
        Dictionary<CatID, GameData> catXiaodi = serData.servantGameData;
        if (catXiaodi == null)
            return flag;

        // With no servants cached and no stored reply for this cat in BattleUI.jsonDict, it asks
        // the server for the list. The master info is included only when this cat is itself a
        // servant. Rows are still built now from whatever is cached.
        if (catXiaodi.Count <= 0 && !BattleUI.jsonDict.ContainsKey(m_catData.dogId)){
            string servantMater = string.Empty;
            if (serData.IsServant)
            {
                servantMater = serData.MasterInfo.ToString();
            }
            ReqXiaodiList(m_catData.dogId, servantMater, ClientBattleManager.i.GetServantString(m_catData.UserId, m_catData.dogId));
        }

        if (itemXiaodiList != null)
        {
            itemXiaodiList.Clear();
        }
        else
        {
            itemXiaodiList = new List<CatInfoItemXiaodi>();
        }
        
        //清楚老数据
        for (int i = target.childCount - 1; i >= 0; i--)
        {
            Transform tfChild = target.GetChild(i);
            if (tfChild != null)
            {
                NGUITools.Destroy(tfChild.gameObject);
            }
        }
        NGUITools.SetActive(target.gameObject, true);
        int idx = 0;

        foreach (GameData gameData in catXiaodi.Values)
        {
            GameObject obj = (GameObject)Instantiate(m_itemXiaodi.gameObject);
            obj.name = "item" + idx;
            obj.transform.parent = target;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.layer = target.gameObject.layer;
            UIDragCamera camera = (UIDragCamera)obj.transform.gameObject.GetComponent("UIDragCamera");
            camera.draggableCamera = camXiaodi;
            CatInfoItemXiaodi item = obj.GetComponent<CatInfoItemXiaodi>();
            // Each row gets both the viewed cat and the servant's own data.
            item.InitData(m_catData, gameData, idx);
            itemXiaodiList.Add(item);
            idx++;
        }

        camXiaodi.transform.localPosition = Vector3.zero;
        SpringPosition pos = camXiaodi.GetComponent<SpringPosition>();
        if (pos != null)
        {
            pos.enabled = false;
        }
        UIGrid grid = (UIGrid)target.gameObject.GetComponent("UIGrid");
        grid.repositionNow = true;
        flag = true;
        return flag;
    }

    private void ClickCareBtn()
    {
        // iDogIn cycles the owner's care permission. oDogIn asks to take the dog back. iDogOut
        // asks with "c_o_o" to end the care of the owner's dog held elsewhere.
        switch (dogCare)
        {
            case CareType.iDogIn:
                SwitchCare();
                break;
            case CareType.oDogIn:
                TakeDogBack();
                break;
            case CareType.oDogOut:
                if (m_catData.isCared && m_catData.careUID == DataFactory.MyUserId)
                {
                    TakeDogBack();
                }
                else if (m_catData.isCared)
                {
                    MsgConfirmUI.i.Alert("10202", m_catData.Name);
                    break;
                }
                if (userData.level < Constants.careLvl)
                {
                    MsgConfirmUI.i.Alert("10227", Constants.careLvl.ToString());
                    break;
                }
                if (userData.isOnline)
                {
                    MsgConfirmUI.i.Alert("10190", m_catData.Name);
                    break;
                }
                if (userData.allowCare == CareType.None)
                {
                    MsgConfirmUI.i.Alert("10191", userData.NickName, m_catData.Name);
                    break;
                }
                InterData interData = InterMng.Instance.GetMaxInterData(DataFactory.MyUserId, m_catData.UserId);
                // Lover permission requires interaction opt "7". Friend permission requires a
                // stored relation at level 2 or higher.
                bool allowLover = userData.allowCare == CareType.Lover && interData.opt == "7";
                bool allowFreid = userData.allowCare == CareType.Friend && interData.dbData && interData.GetLvl() >= 2;
                if (allowLover || allowFreid)
                {
                    UserData data = DataFactory.MyUserData;
                    // The request is offered only while the user's live dog count, excluding
                    // stored dogs, is below liveDogCnt; otherwise alert 10195 is shown.
                    if (data.nowDogCntNoStore < data.liveDogCnt)
                    {
                        object[] param = new object[] { "c_on", m_catData.key, m_catData };
                        MsgConfirmUI.i.Alert(true, ParkMgr.i.ReqCareDog, param, null, null, "10188", Constants.careNeedRMB.ToString());
                    }
                    else
                    {
                        MsgConfirmUI.i.Alert("10195");
                    }
                }
                else if (userData.allowCare == CareType.Lover)
                {
                    MsgConfirmUI.i.Alert("10193", userData.NickName);
                }
                else if (userData.allowCare == CareType.Friend)
                {
                    MsgConfirmUI.i.Alert("10192", userData.NickName);
                }
                break;
            case CareType.iDogOut:
                object[] param1 = new object[] { "c_o_o", m_catData.key, m_catData };
                MsgConfirmUI.i.Alert(true, ParkMgr.i.ReqCareDog, param1, null, null, "10230", m_catData.Name);
                break;
        }
    }

    /// <summary>
    /// 拉取小弟列表
    /// </summary>
    /// <param name="dogId">狗ID</param>
    /// <param name="brother">兄弟</param>
    /// <param name="xiaodi">我的小弟</param>
    private void ReqXiaodiList(int dogId, string brother, string xiaodi)
    {
        // Sends the dog id with the master and servant strings as the Xiaodi list request.
        GameUtils.SendMsg("battlemsg", "17", new object[] { "dog_id", dogId, "servant_mater", brother, "servant_xiaodi", xiaodi });
    }

    #region

    /// <summary>
    /// True when the cat is under care and the carer is the signed-in user.
    /// </summary>
    private bool isMyCareDog()
    {
        return m_catData.isCared && m_catData.careUID == DataFactory.MyUserId;
    }

    /// <summary>
    /// 刷新托管状态
    /// </summary>
    private void FreshCareState()
    {
        // Shows the take-back art for a dog the user cares for; otherwise the art follows the
        // owner's permission: none, friend or lover.
        if (isMyCareDog())
        {
            btnTakeCare.spriteName = "takeCareBack";
        }
        else
        {
            switch (userData.allowCare)
            {
                case CareType.None:
                    btnTakeCare.spriteName = "takeCare2";
                    break;
                case CareType.Friend:
                    btnTakeCare.spriteName = "takeCare";
                    break;
                case CareType.Lover:
                    btnTakeCare.spriteName = "takeCare3";
                    break;
            }
        }
    }

    /// <summary>
    /// 切换托管类型
    /// </summary>
    private void SwitchCare()
    {
        // Cycles None → Friend → Lover → None, sends the new value, refreshes the button and shows
        // the matching alert.
        switch (userData.allowCare)
        {
            case CareType.None:
                userData.allowCare = CareType.Friend;
                break;
            case CareType.Friend:
                userData.allowCare = CareType.Lover;
                break;
            case CareType.Lover:
                userData.allowCare = CareType.None;
                break;
        }
        ParkMgr.i.ReqCareSwitch(userData.allowCare);
        string content = string.Empty;
        switch (userData.allowCare)
        {
            case CareType.None:
                content = "10187";
                break;
            case CareType.Friend:
                content = "10186";
                break;
            case CareType.Lover:
                content = "10194";
                break;
        }
        ClickUp();
        MsgConfirmUI.i.Alert(content);
    }

    private void ClickUp()
    {
        FreshCareState();
    }

    public void FreshHead(string userId)
    {
        // Refreshes the head image on every friend and Xiaodi row from userId and skips destroyed
        // rows.
        foreach (CatInfoItem item in itemList)
        {
            if (item == null)
                continue;
            if (item.fromUserId == userId)
            {
                item.FreshHeadImg(userId);
            }
        }

        foreach (CatInfoItemXiaodi item in itemXiaodiList)
        {
            if (item == null)
                continue;
            if (item.fromUserId == userId)
            {
                item.FreshHeadImg(userId);
            }
        }
    }

    /// <summary>
    /// Returns the picture for level lv from the same-sex or mixed array, or null when lv is
    /// outside that array.
    /// </summary>
    public Texture2D GetPicInterByLv(bool sameSex, int lv)
    {
        if (sameSex)
        {
            if (lv >= 0 && lv < picInterLvSame.Length)
            {
                return picInterLvSame[lv];
            }
        }
        else
        {
            if (lv >= 0 && lv < picInterLvDifferent.Length)
            {
                return picInterLvDifferent[lv];
            }
        }
        return null;
    }

    private void TakeDogBack()
    {
        // "c_off" with the cat key is passed to ReqCareDog only when the user confirms alert
        // 10189.
        object[] param = new object[] { "c_off", m_catData.key, m_catData };
        MsgConfirmUI.i.Alert(true, ParkMgr.i.ReqCareDog, param, null, null, "10189");
    }

    #endregion

    /// <summary>
    /// Lets other code refresh the friend rows while the panel is active; InitFriendList does
    /// nothing unless the friend tab is current.
    /// </summary>
    public static void FreshFriendList()
    {
        if (i != null && i.gameObject.active)
        {
            i.InitFriendList();
        }
    }

    #endregion
}
