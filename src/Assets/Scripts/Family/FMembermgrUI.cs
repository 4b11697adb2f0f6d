/*
 * Runs the family member-management panel, a four-tab view (post changes, applications, removals,
 * invite) over member lists that FamilyMembersMgr keys by 105 for members and 106 for applicants.
 * A tab click goes to ClickTabBtn, which may request fresh data and then calls SwitchUI; its
 * Init*UI method shows the right widgets and computes the page count, and SetPageData then fills
 * the item rows for the current page. Clicking a row stores it in selectedObj, and the yellow and
 * green buttons act on that row: they check permission bits and post rank, update local data and
 * send a familypeople message. The tab, currentPage, pageSize and selectedObj fields are shared by
 * all these steps, and every list addition or removal is followed by FreshCurrentPage to reclamp
 * the page.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class FMembermgrUI : MonoBehaviour
{
    /// <summary>
    /// Number of list entries shown per page; each page starts at list offset (currentPage - 1) *
    /// ONEPAGESIZE.
    /// </summary>
    public const int ONEPAGESIZE = 4;
    /// <summary>
    /// Backing field for the singleton accessor; set in Awake.
    /// </summary>
    static FMembermgrUI _i;
    [HideInInspector]
    public int tab = 0;
    public Transform btn_yellow;
    public TextMesh txt_yellow;
    public Transform btn_green;
    public TextMesh txt_green;
    public Transform btn_lastPage;
    public TextMesh pagepercentage;
    public Transform btn_nextPage;
    public Transform btn_proTab;
    public TextMesh txt_proTab;
    public Transform btn_applyTab;
    public TextMesh txt_applyTab;
    public Transform btn_dropTab;
    public TextMesh txt_dropTab;
    public Transform btn_inviteTab;
    public TextMesh txt_inviteTab;
    public Transform t_propertyPro;
    public Transform t_propertyother;
    public Transform t_proitems;
    public Transform t_otheritems;
    public Transform t_invite;
    public YxInput yx_input;
    public Transform t_down;
    public Transform btn_send;
    public TextMesh txt_send;
    public TextMesh txt_inviteIns;
    /// <summary>
    /// One-based page number, set to 0 when the list is empty so the counter reads "0/0".
    /// </summary>
    int currentPage = 1;
    /// <summary>
    /// Holds the number of pages, not rows; recomputed whenever a tab is built or a list changes.
    /// </summary>
    int pageSize = 4;
    /// <summary>
    /// Item row picked by ClickItem; cleared after each action or page change so a button never
    /// acts on a row that now shows other data.
    /// </summary>
    GameObject selectedObj = null;
    public TextMesh txt_title;

    #region basemethod
    /// <summary>
    /// Holds null until this component's Awake has run.
    /// </summary>
    public static FMembermgrUI i
    {
        get
        {
            return _i;
        }
    }
    /// <summary>
    /// Shows the panel only if it is hidden, so an open panel keeps its tab and page.
    /// </summary>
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
        get
        {
            return gameObject.active;
        }
    }
    /// <summary>
    /// Showing always resets to tab 0 and page 1; hiding leaves the state as it is.
    /// </summary>
    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);
        if (isShow)
        {
            tab = 0;
            FreshUI();
        }
    }
    void Awake()
    {
        _i = this;
    }

    /// <summary>
    /// Builds the first tab before fonts are applied; InitFont also sets the fixed localized
    /// labels.
    /// </summary>
    void Start()
    {
        tab = 0;
        FreshUI();
        InitFont();
    }
    /// <summary>
    /// Gives each label the shared button or normal font with its matching material; a TextMesh
    /// needs both to render that font.
    /// </summary>
    void InitFont()
    {
        txt_yellow.font = Global.i.btnFont;
        txt_yellow.renderer.material = Global.i.btnMat;
        txt_green.font = Global.i.btnFont;
        txt_green.renderer.material = Global.i.btnMat;
        pagepercentage.font = Global.i.nFont;
        pagepercentage.renderer.material = Global.i.nFontMat;
        txt_proTab.font = Global.i.btnFont;
        txt_proTab.renderer.material = Global.i.btnMat;
        txt_proTab.text = LocalLang.FAMILY_UPDOWN_POST;
        txt_applyTab.font = Global.i.btnFont;
        txt_applyTab.renderer.material = Global.i.btnMat;
        txt_applyTab.text = LocalLang.FAMILY_APPLY_IN;
        txt_dropTab.font = Global.i.btnFont;
        txt_dropTab.renderer.material = Global.i.btnMat;
        txt_dropTab.text = LocalLang.FAMILY_DEL_MEMBER;
        txt_inviteTab.font = Global.i.btnFont;
        txt_inviteTab.renderer.material = Global.i.btnMat;
        txt_inviteTab.text = LocalLang.INVITE_JOIN;
        txt_send.font = Global.i.btnFont;
        txt_send.renderer.material = Global.i.btnMat;
        txt_send.text = LocalLang.SEND_MSG;
        txt_title.font = Global.i.btnFont;
        txt_title.renderer.material = Global.i.btnMat;
        txt_title.text = LocalLang.FAMILY_MEMMRG;
        yx_input.label.font = Global.i.nFont;
        yx_input.label.renderer.material = Global.i.nFontMat;
        txt_inviteIns.font = Global.i.nFont;
        txt_inviteIns.renderer.material = Global.i.nFontMat;
    }
    #endregion
    /// <summary>
    /// selectedObj is cleared after the rebuild, so the first page starts with nothing selected.
    /// </summary>
    public void FreshUI()
    {
        currentPage = 1;
        SwitchUI();
        selectedObj = null;
    }
    /// <summary>
    /// Resets to page 1 before the Init*UI method runs, because that method writes currentPage into
    /// the page counter; the invite tab has no list and skips SetPageData.
    /// </summary>
    void SwitchUI()
    {
        currentPage = 1;
        switch (tab)
        {
            case 0:
                InitProUI();
                SetPageData();
                break;
            case 1:
                InitApplyUI();
                SetPageData();
                break;
            case 2:
                InitDropoutUI();
                SetPageData();
                break;
            case 3:
                InitInviteUI();
                break;

        }
    }
    /// <summary>
    /// Hides both lists, the bottom bar, the page counter and the input, and shows the invite panel
    /// with a message text.
    /// </summary>
    void InitInviteUI()
    {
        btn_proTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_applyTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_dropTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_inviteTab.GetComponentInChildren<UISlicedSprite>().spriteName = "select";

        NGUITools.SetActive(t_propertyPro.gameObject, false);
        NGUITools.SetActive(t_propertyother.gameObject, false);
        NGUITools.SetActive(t_otheritems.gameObject, false);
        NGUITools.SetActive(t_proitems.gameObject, false);
        NGUITools.SetActive(t_down.gameObject, false);

        NGUITools.SetActive(btn_send.gameObject, true);
        NGUITools.SetActive(t_invite.gameObject, true);
        NGUITools.SetActive(pagepercentage.gameObject, false);
        NGUITools.SetActive(yx_input.gameObject, false);
        txt_inviteIns.text = LocalLang.FAMILY_NOT_OPEN;
        NGUITools.SetActive(btn_send.gameObject, false);
    }
    /// <summary>
    /// Member list with the post columns; green promotes, yellow demotes.
    /// </summary>
    void InitProUI()
    {
        btn_proTab.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        btn_applyTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_dropTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_inviteTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        NGUITools.SetActive(t_down.gameObject, true);
        NGUITools.SetActive(t_invite.gameObject, false);
        NGUITools.SetActive(btn_send.gameObject, false);

        NGUITools.SetActive(t_propertyPro.gameObject, true);
        NGUITools.SetActive(t_propertyother.gameObject, false);
        NGUITools.SetActive(t_otheritems.gameObject, false);
        NGUITools.SetActive(t_proitems.gameObject, true);
        NGUITools.SetActive(btn_green.gameObject, true);
        txt_green.text = LocalLang.FAMILY_UP_POST;
        NGUITools.SetActive(btn_yellow.gameObject, true);
        txt_yellow.text = LocalLang.FAMILY_DOWN_POST;
        // Rounds up to whole pages: 9 members give 9 % 4 = 1, so 9 / 4 + 1 = 3 pages; 8 members
        // give 2 pages.
        int sunSize = FamilyMembersMgr.i.officialSize % ONEPAGESIZE;
        pageSize = (sunSize == 0) ? FamilyMembersMgr.i.officialSize / ONEPAGESIZE : FamilyMembersMgr.i.officialSize / ONEPAGESIZE + 1;
        // An empty list gives 0 pages; page 0 keeps the counter at "0/0" and makes the paging
        // buttons do nothing.
        if (pageSize == 0)
        {
            currentPage = 0;
        }
        pagepercentage.text = currentPage + "/" + pageSize;
    }
    /// <summary>
    /// Applicant list (key 106) with agree on green and refuse on yellow; pages are counted from
    /// applyingSize.
    /// </summary>
    void InitApplyUI()
    {
        btn_proTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_applyTab.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        btn_dropTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_inviteTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";

        NGUITools.SetActive(t_down.gameObject, true);
        NGUITools.SetActive(t_invite.gameObject, false);
        NGUITools.SetActive(btn_send.gameObject, false);

        NGUITools.SetActive(t_propertyPro.gameObject, false);
        NGUITools.SetActive(t_propertyother.gameObject, true);
        NGUITools.SetActive(t_otheritems.gameObject, true);
        NGUITools.SetActive(t_proitems.gameObject, false);
        NGUITools.SetActive(btn_green.gameObject, true);
        txt_green.text = LocalLang.AGREE;
        NGUITools.SetActive(btn_yellow.gameObject, true);
        txt_yellow.text = LocalLang.CommConst.STR_REFUSE;
        int sunSize = FamilyMembersMgr.i.applyingSize % ONEPAGESIZE;
        pageSize = (sunSize == 0) ? FamilyMembersMgr.i.applyingSize / ONEPAGESIZE : FamilyMembersMgr.i.applyingSize / ONEPAGESIZE + 1;
        if (pageSize == 0)
        {
            currentPage = 0;
        }
        pagepercentage.text = currentPage + "/" + pageSize;
    }

    /// <summary>
    /// Same member list as tab 0, shown in the other layout, with only the yellow delete button.
    /// </summary>
    void InitDropoutUI()
    {
        btn_proTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_applyTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
        btn_dropTab.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
        btn_inviteTab.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";

        NGUITools.SetActive(t_down.gameObject, true);
        NGUITools.SetActive(t_invite.gameObject, false);
        NGUITools.SetActive(btn_send.gameObject, false);

        NGUITools.SetActive(t_propertyPro.gameObject, false);
        NGUITools.SetActive(t_propertyother.gameObject, true);
        NGUITools.SetActive(t_otheritems.gameObject, true);
        NGUITools.SetActive(t_proitems.gameObject, false);
        NGUITools.SetActive(btn_green.gameObject, false);
        NGUITools.SetActive(btn_yellow.gameObject, true);
        txt_yellow.text = LocalLang.FAMILY_DEL;
        int sunSize = FamilyMembersMgr.i.officialSize % ONEPAGESIZE;
        pageSize = (sunSize == 0) ? FamilyMembersMgr.i.officialSize / ONEPAGESIZE : FamilyMembersMgr.i.officialSize / ONEPAGESIZE + 1;
        if (pageSize == 0)
        {
            currentPage = 0;
        }
        pagepercentage.text = currentPage + "/" + pageSize;
    }
    /// <summary>
    /// Demotes (tab 0), refuses an applicant (tab 1) or removes a member (tab 2), acting on
    /// selectedObj.
    /// </summary>
    void YellowBtn()
    {
        // With no row picked, only a prompt is shown; tab 3 leaves the message empty.
        if (selectedObj == null)
        {
            string s = string.Empty;
            switch (tab)
            {
                case 0:
                    s = LocalLang.FAMILY_CHOOSE_ONE_MEM;
                    break;
                case 1:
                    s = LocalLang.FAMILY_CHOOSE_ONE_APPLY;
                    break;
                case 2:
                    s = LocalLang.FAMILY_CHOOSE_ONE_MEM;
                    break;
            }
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, s, LocalLang.OK);
            return;
        }
        FMItemEvent fE = selectedObj.GetComponent<FMItemEvent>();
        switch (tab)
        {
            case 0:
                {
                    // The leader's post can never be changed from here.
                    if (fE.data.t_userid == FamilyMgr.i.self_familyInfo.f_leaderId)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_IS_LEADER, LocalLang.OK);
                        return;
                    }
                    // Bit 0x0001 of the caller's post authority allows post changes; the post
                    // number must be a key in postAuthoryDic.
                    if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 0x0001) == 0)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                        return;
                    }
                    // A lower post number outranks a higher one, so the caller may act only on
                    // members with a strictly larger number; equal posts are refused too.
                    if (FamilyMgr.i.selfInfo.t_post >= fE.data.t_post)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_DOWN_POST_1, LocalLang.OK);
                        return;
                    }
                    // Demoting means raising the number; a member already at 105 would go to 106,
                    // so the change is undone and nothing is sent.
                    fE.data.t_post += 1;
                    if (fE.data.t_post > 105)
                    {
                        fE.data.t_post -= 1;
                        return;
                    }
                    // The row is redrawn with the new post before the message is sent, so the
                    // display changes without waiting for a reply.
                    fE.InitUI();
                    GameUtils.SendMsg("familypeople", "8", "id", DataFactory.MyUserData.family_id, "t_user_id", fE.data.t_userid, "post", fE.data.t_post);
                    selectedObj = null;
                    break;
                }
            case 1:
                {
                    // Bit 0x0002 allows handling applications.
                    if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 0x0002) == 0)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                        return;
                    }
                    // Message 9 refuses the application; the applicant is then dropped from both
                    // the keyed map and the ordered list so the pages no longer show them.
                    GameUtils.SendMsg("familypeople", "9", "id", fE.data.f_id, "t_user_id", fE.data.t_userid);
                    FamilyMembersMgr.i.fmembersDic[106].Remove(fE.data.t_userid);
                    FamilyMembersMgr.i.currentListDic[106].Remove(fE.data);
                    FreshCurrentPage(1);
                    selectedObj = null;
                    break;
                }
            // Removal adds checks for the leader, for the caller's own row and for rank, and uses
            // permission bit 0x0004.
            case 2:
                if (fE.data.t_userid == FamilyMgr.i.self_familyInfo.f_leaderId)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_IS_LEADER, LocalLang.OK);
                    return;
                }
                if (fE.data.t_userid == DataFactory.MyUserId)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_MY_SELF, LocalLang.OK);
                    return;
                }
                if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 0x0004) == 0)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                    return;
                }
                if (FamilyMgr.i.selfInfo.t_post >= fE.data.t_post)
                {
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_DOWN_POST_1, LocalLang.OK);
                    return;
                }
                // Message 6 carries the family name Base64-encoded; the member is then dropped
                // locally and the family's member count lowered by one.
                GameUtils.SendMsg("familypeople", "6", "id", fE.data.f_id, "name", CommonUtils.Base64Encode(fE.data.f_name), "t_user_id", fE.data.t_userid);
                FamilyMembersMgr.i.fmembersDic[105].Remove(fE.data.t_userid);
                FamilyMembersMgr.i.currentListDic[105].Remove(fE.data);
                FamilyMgr.i.self_familyInfo.f_num--;
                FreshCurrentPage(2);
                selectedObj = null;
                break;
        }
    }
    /// <summary>
    /// Promotes (tab 0) or accepts an applicant (tab 1); tab 2 does nothing here because its green
    /// button is hidden.
    /// </summary>
    void GreenBtn()
    {
        if (selectedObj == null)
        {
            string s = string.Empty;
            switch (tab)
            {
                case 0:
                    s = LocalLang.FAMILY_CHOOSE_ONE_MEM;
                    break;
                case 1:
                    s = LocalLang.FAMILY_CHOOSE_ONE_APPLY;
                    break;
                case 2:
                    s = LocalLang.FAMILY_CHOOSE_ONE_MEM;
                    break;
            }
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, s, LocalLang.OK);
            return;
        }
        FMItemEvent fE = selectedObj.GetComponent<FMItemEvent>();
        switch (tab)
        {
            case 0:
                {
                    // A member at post 100 cannot be promoted further, and no prompt is shown.
                    if (fE.data.t_post == 100)
                    {
                        return;
                    }
                    if (fE.data.t_userid == DataFactory.MyUserId)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_MY_SELF, LocalLang.OK);
                        return;
                    }
                    if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 0x0001) == 0)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                        return;
                    }
                    if (FamilyMgr.i.selfInfo.t_post >= fE.data.t_post)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_DOWN_POST_1, LocalLang.OK);
                        return;
                    }
                    // Promoting lowers the number; 101 would become 100, so that step is reverted
                    // and nothing is sent, which keeps 100 out of reach here.
                    fE.data.t_post -= 1;
                    if (fE.data.t_post < 101)
                    {
                        fE.data.t_post += 1;
                        return;
                    }
                    fE.InitUI();
                    GameUtils.SendMsg("familypeople", "8", "id", DataFactory.MyUserData.family_id, "t_user_id", fE.data.t_userid, "post", fE.data.t_post);
                    selectedObj = null;
                    break;
                }
            case 1:
                {
                    if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 0x0002) == 0)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                        return;
                    }
                    // Message 5 accepts the applicant, who is then moved locally from the 106
                    // entries to the 105 entries with post 105.
                    GameUtils.SendMsg("familypeople", "5", "id", fE.data.f_id, "name", CommonUtils.Base64Encode(fE.data.f_name), "t_user_id", fE.data.t_userid);
                    //更自己家族信息
                    fE.data.t_post = 105;
                    FamilyMembersMgr.i.currentListDic[106].Remove(fE.data);
                    FamilyMembersMgr.i.fmembersDic[106].Remove(fE.data.t_userid);
                    FamilyMembersMgr.i.fmembersDic[105].Add(fE.data.t_userid, fE.data);
                    FamilyMembersMgr.i.currentListDic[105].Add(fE.data);

                    // FreshCurrentPage clears selectedObj, so this branch needs no separate reset.
                    FamilyMgr.i.self_familyInfo.f_num++;
                    FreshCurrentPage(1);
                    break;
                }
            case 2: break;
        }
    }
    /// <summary>
    /// Deselects the old row, picks the tab from the clicked button and rebuilds through SwitchUI.
    /// </summary>
    void ClickTabBtn(GameObject obj)
    {
        if (selectedObj != null)
        {
            FMItemEvent f = selectedObj.GetComponent<FMItemEvent>();
            f.Selected(false);
        }
        selectedObj = null;
        if (obj.transform == btn_proTab)
        {
            tab = 0;
            // An empty member list always triggers request 4; a time is recorded only if none
            // exists yet.
            if (FamilyMembersMgr.i.currentListDic[105].Count == 0)
            {
                GameUtils.SendMsg("familypeople", "4", "id", DataFactory.MyUserData.family_id);
                if (!FamilyMembersMgr.i.fmemLastTimeDic.ContainsKey(105))
                {
                    FamilyMembersMgr.i.fmemLastTimeDic[105] = DateTime.Now;
                }
            }
            else
            {
                if (!FamilyMembersMgr.i.fmemLastTimeDic.ContainsKey(105))
                {
                    FamilyMembersMgr.i.fmemLastTimeDic[105] = DateTime.Now;
                }
                else
                {
                    // With data present, request 4 is resent at most once a minute: a click 40
                    // seconds after the last request sends nothing.
                    if ((DateTime.Now - FamilyMembersMgr.i.fmemLastTimeDic[105]).TotalMinutes >= 1)
                    {
                        GameUtils.SendMsg("familypeople", "4", "id", DataFactory.MyUserData.family_id);
                        FamilyMembersMgr.i.fmemLastTimeDic[105] = DateTime.Now;
                    }
                }
            }
        }
        else if (obj.transform == btn_applyTab)
        {
            tab = 1;
            if (FamilyMembersMgr.i.currentListDic[106].Count == 0)
            {
                // Same rule as the member tab, using request 7 and key 106.
                GameUtils.SendMsg("familypeople", "7", "id", DataFactory.MyUserData.family_id);
                if (!FamilyMembersMgr.i.fmemLastTimeDic.ContainsKey(106))
                {
                    FamilyMembersMgr.i.fmemLastTimeDic[106] = DateTime.Now;
                }
            }
            else
            {
                if (!FamilyMembersMgr.i.fmemLastTimeDic.ContainsKey(106))
                {
                    FamilyMembersMgr.i.fmemLastTimeDic[106] = DateTime.Now;
                }
                else
                {
                    if ((DateTime.Now - FamilyMembersMgr.i.fmemLastTimeDic[106]).TotalMinutes >= 1)
                    {
                        GameUtils.SendMsg("familypeople", "7", "id", DataFactory.MyUserData.family_id);
                        FamilyMembersMgr.i.fmemLastTimeDic[106] = DateTime.Now;
                    }
                }
            }
        }
        else if (obj.transform == btn_dropTab)
        {
            // The removal and invite tabs send no request; the removal tab shows whatever member
            // list is already loaded.
            tab = 2;
        }
        else if (obj.transform == btn_inviteTab)
        {
            tab = 3;
        }
        SwitchUI();
    }
    void SendInvite()
    {
        string str = yx_input.text;
        if (string.IsNullOrEmpty(str))
        {
            return;
        }
        str = Regex.Replace(str, "[^0-9]", string.Empty);
    }
    /// <summary>
    /// Selects a row, ignoring clicks on the current row and on empty rows whose data is null.
    /// </summary>
    void ClickItem(GameObject obj)
    {
        if (obj == selectedObj) return;
        FMItemEvent fE = null;
        fE = obj.GetComponent<FMItemEvent>();
        if (fE.data == null)
        {
            return;
        }
        // The new row is highlighted before the old one is cleared; both may be on screen at once.
        fE.Selected(true);
        if (selectedObj != null)
        {
            fE = selectedObj.GetComponent<FMItemEvent>();
            fE.Selected(false);
        }
        selectedObj = obj;
    }
    /// <summary>
    /// Binds one person to a row and redraws it; objects without FMItemEvent are skipped.
    /// </summary>
    void InitItem(GameObject obj, FamilyPerson info)
    {
        FMItemEvent fE = obj.GetComponent<FMItemEvent>();
        if (fE != null)
        {
            fE.data = info;
            fE.InitUI();
        }
    }
    /// <summary>
    /// Stops at the last page; with 0 pages, currentPage is 0 and this returns at once.
    /// </summary>
    void ShowNextPage()
    {
        if (currentPage >= pageSize) return;
        currentPage++;
        pagepercentage.text = currentPage + "/" + pageSize;
        selectedObj = null;
        SetPageData();
    }
    /// <summary>
    /// Stops at page 1, and also at page 0 when the list is empty.
    /// </summary>
    void ShowLastPage()
    {
        if (currentPage <= 1) return;
        currentPage--;
        pagepercentage.text = currentPage + "/" + pageSize;
        selectedObj = null;
        SetPageData();
    }
    /// <summary>
    /// Fills the rows under the tab's parent from currentListDic for currentPage; it must run after
    /// pageSize and currentPage are set.
    /// </summary>
    void SetPageData()
    {
        Transform parent = null;
        // This local shadows the field and holds the list key, 105 or 106, not the tab number.
        int tab = 105;
        if (this.tab == 0)
        {
            parent = t_proitems;
            tab = 105;
        }
        else if (this.tab == 1)
        {
            parent = t_otheritems;
            tab = 106;
        }
        else if (this.tab == 2)
        {
            parent = t_otheritems;
            tab = 105;
        }
        // With no pages, every row is cleared to null data and redrawn, and the rows keep their
        // active state.
        if (pageSize == 0)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                FMItemEvent fE = child.GetComponent<FMItemEvent>();
                // Rows get index 0, 1, 0, 1 by position.
                fE.index = i % 2;
                fE.data = null;
                fE.InitUI();
            }
            return;
        }
        // All rows are activated before filling; empty ones are then drawn with null data.
        for (int itemIndex = 0; itemIndex < parent.childCount; itemIndex++)
        {
            NGUITools.SetActive(parent.GetChild(itemIndex).gameObject, true);
        }
        // Offset of the page's first entry: page 3 starts at (3 - 1) * 4 = 8.
        int currentDogCnt = (currentPage - 1) * ONEPAGESIZE;
        // On a page before the last, each row takes the entry at offset + row position.
        if (pageSize != currentPage)//非最后一页
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                FMItemEvent fE = child.GetComponent<FMItemEvent>();
                fE.data = FamilyMembersMgr.i.currentListDic[tab][currentDogCnt + i];
                fE.index = i % 2;
                fE.InitUI();
            }
        }
        else
        {
            // The last page fills only the remaining count: 9 members on page 3 give 9 - 8 = 1
            // filled row, and rows 1 to 3 are cleared.
            int size = 0;
            if (this.tab == 0 || this.tab == 2)
            {
                size = FamilyMembersMgr.i.officialSize - currentDogCnt;
                Debug.Log("currentListDic ============  " + FamilyMembersMgr.i.officialSize + ", " + currentDogCnt);
            }
            else if(this.tab == 1)
            {
                size = FamilyMembersMgr.i.applyingSize - currentDogCnt;
            }
            for (int i = 0; i < size; i++)
            {
                Transform child = parent.GetChild(i);
                FMItemEvent fE = child.GetComponent<FMItemEvent>();
                // If the list holds fewer entries than the size count, that row is skipped and
                // keeps the data it had.
                if (FamilyMembersMgr.i.currentListDic[tab].Count <= currentDogCnt + i)
                {
                    continue;
                }
                fE.data = FamilyMembersMgr.i.currentListDic[tab][currentDogCnt + i];
                fE.index = i % 2;
                fE.InitUI();
            }
            for (int i = size; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                FMItemEvent fE = child.GetComponent<FMItemEvent>();
                fE.index = i % 2;
                fE.data = null;
                fE.InitUI();
            }
        }
    }
    /// <summary>
    /// The argument picks which count sets pageSize, while SetPageData still reads the tab field.
    /// </summary>
    public void FreshCurrentPage(int tab)
    {
        int sunSize = 0;
        switch (tab)
        {
            case 0:
                sunSize = FamilyMembersMgr.i.officialSize % ONEPAGESIZE;
                pageSize = (sunSize == 0) ? FamilyMembersMgr.i.officialSize / ONEPAGESIZE : FamilyMembersMgr.i.officialSize / ONEPAGESIZE + 1;
                break;
            case 1:
                sunSize = FamilyMembersMgr.i.applyingSize % ONEPAGESIZE;
                pageSize = (sunSize == 0) ? FamilyMembersMgr.i.applyingSize / ONEPAGESIZE : FamilyMembersMgr.i.applyingSize / ONEPAGESIZE + 1;
                break;
            case 2:
                sunSize = FamilyMembersMgr.i.officialSize % ONEPAGESIZE;
                pageSize = (sunSize == 0) ? FamilyMembersMgr.i.officialSize / ONEPAGESIZE : FamilyMembersMgr.i.officialSize / ONEPAGESIZE + 1;
                break;
        }
        // Pulls the page back after entries are removed: 5 applicants on page 2 falling to 4 give
        // pageSize 1 and page 1; an empty list gives page 0.
        if (currentPage > pageSize)
        {
            currentPage = pageSize;
        }
        pagepercentage.text = currentPage + "/" + pageSize;
        selectedObj = null;
        SetPageData();
    }
    /// <summary>
    /// Hides this panel and opens the family main page.
    /// </summary>
    void Close()
    {
        SetAwake(false);
        FMainPageUI.OpenUI();
    }
}
