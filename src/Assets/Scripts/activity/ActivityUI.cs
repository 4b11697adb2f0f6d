/*
 * Runs the activity window, which has three tabs: register, recharge and a god intro tab. It is
 * built from TextMesh labels and NGUI sprites. A static instance, set in Awake, lets the action
 * handlers and ActivityMgr push server replies back into the window, and those handlers skip their
 * work while it is null. Start fills the fixed texts and opens the register tab. Each
 * Refresh*Panel call sets the isOn flags, swaps tab sprites and scales, shows one item column and,
 * on the first visit, has ActivityMgr send a refresh request. The Refrash* methods that apply the
 * replies act only while their tab is the current one.
 */
using UnityEngine;

public class ActivityUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in CloseUI; RegisterAction and RechargeAction check ActivityUI.i
    /// for null before passing replies on to ActivityMgr.
    /// </summary>
    private static ActivityUI _i;

    public static ActivityUI i
    {
        get
        {
            return _i;
        }
    }

    public TextMesh m_acticity_tip;
    public TextMesh m_tab_reg;
    public TextMesh m_tab_rch;

    public TextMesh m_lbl_register;
    /// <summary>
    /// Indexed by activity id minus one, like m_activityItemPrefab and m_item_parent;
    /// HideUnnecessaryObjects leaves only the entry for the current activity visible.
    /// </summary>
    public GameObject[] m_top_notice;
    public GameObject m_panel_help;
    public TextMesh m_lbl_act_direction;
    public TextMesh m_lbl_act_direction1;
    public TextMesh m_lbl_act_direction2;
    public TextMesh m_lbl_time;
    public TextMesh m_lbl_act_time;

    /// <summary>
    /// Slot id-1 holds the row prefab and the parent column for activity id, so id 1 uses slot 0;
    /// rows are built once per column and reused on later tab visits.
    /// </summary>
    public GameObject[] m_activityItemPrefab;
    public Transform[] m_item_parent;
    public UIDraggableCamera _draggableCam;
    public GameObject m_btn_reg;
    public GameObject m_btn_rch;
    public GameObject m_btn_close;
    public GameObject m_btn_register;
    public GameObject m_btn_help;
    public GameObject m_btn_closehelp;
    public UISprite m_tab_register;
    public UISprite m_tab_recharge;

    /// <summary>
    /// Format text for the recharge header; it holds a {0} slot only when the recharge activity was
    /// valid during InitText, and RefrashBoneNum fills that slot.
    /// </summary>
    private string tipsRechargeBones;
    /// <summary>
    /// After any Refresh*Panel call exactly one of these is true; each refresh method returns at
    /// once when its own flag is already set, and the Refrash* callbacks use them to ignore replies
    /// for a tab that is not showing.
    /// </summary>
    private bool isOnRegister, isOnRecharge, isOnGod;

    /// <summary>
    /// Make sure the server refresh request for each activity goes out only on the first visit of
    /// its tab during this window's life.
    /// </summary>
    private bool hasSendRegisterMsg, hasSendRechargeMsg;

    #region  狂神界面用

    public GameObject m_btn_god;
    public UISprite m_tab_god;
    public TextMesh m_lbl_god;
    public GameObject objGod;
    public TextMesh txt_god_tips;
    public TextMesh txt_god_content;



    #endregion

    public GameObject objRegister;
    public GameObject objRecharge;
    public TextMesh txtRegisterDays;
    public TextMesh txtRechargeBones;

    void Awake()
    {
        _i = this;
    }
    void Start()
    {
        // Without a Global object, LoadMgr pre-parses its XML data first; otherwise the window is
        // parented under Global's transform.
        if (Global.i == null)
        {
            LoadMgr.i.PreParseXml();
        }
        else
        {
            transform.parent = Global.i.transform;
        }

        // Texts are set before the register tab opens, because RefreshRegisterPanel may show the
        // not-open tip whose text InitText assigns.
        InitText();
        RefreshRegisterPanel();
    }

    void InitText()
    {
        // All tab labels share one colour; which tab is selected is shown only by sprite and
        // scale.
        SetTextColor(m_tab_reg, new Color(73.0f / 255.0f, 36.0f / 255.0f, 0));
        m_tab_reg.text = LocalLang.ACTIVITY.BTN_REGISTER;
        SetTextColor(m_tab_rch, new Color(73.0f / 255.0f, 36.0f / 255.0f, 0));
        m_tab_rch.text = LocalLang.ACTIVITY.BTN_RECHARGE;
        SetTextColor(m_lbl_god, new Color(73.0f / 255.0f, 36.0f / 255.0f, 0));
        m_lbl_god.text = LocalLang.ACTIVITY_GODS;
        if (txtRegisterDays != null)
        {
            SetTextColor(txtRegisterDays, Color.white);
            // Shows a count of 0 until RefrashRegisterNum supplies the real number.
            txtRegisterDays.text = LocalLang.ACTIVITY.REGISTER_DIRECTION_1 + "【0】" + LocalLang.ACTIVITY.REGISTER_DIRECTION_2;
        }
        tipsRechargeBones = LocalLang.ACTIVITY.RECHARGE_DIRECTION_1 + LocalLang.ACTIVITY.RECHARGE_DIRECTION_2 + LocalLang.ACTIVITY.RECHARGE_DIRECTION_3;
        // When the recharge activity is valid, the header gains the activity date range and a
        // 【{0}】 slot; otherwise string.Format below has no slot to fill and the text stays fixed.
        ActivityItem recharge = ActivityMgr.i.GetActivityData((int)ACT_ID.SPRING_FESTIVAL_RECHARGE);
        if (recharge != null && recharge.m_valid == 1)
            tipsRechargeBones = LocalLang.ACTIVITY.RECHARGE_DIRECTION_1 + "(" + BaseData.actSpringStartTime + "~" + BaseData.actSpringEndTime + ")" + LocalLang.ACTIVITY.RECHARGE_DIRECTION_2 + "【{0}】" + LocalLang.ACTIVITY.RECHARGE_DIRECTION_3;
        if (txtRechargeBones != null)
        {
            SetTextColor(txtRechargeBones, Color.white);
            txtRechargeBones.text = string.Format(tipsRechargeBones, 0);
        }
        SetTextColor(m_lbl_register, new Color(246.0f / 255.0f, 255.0f / 255.0f, 145.0f / 255.0f));
        m_acticity_tip.text = LocalLang.ACTIVITY.ACTIVITY_ISNOT_OPEN;
        txt_god_tips.text = LocalLang.ROBOT_SHUOMING;
        txt_god_content.text = LocalLang.ACTIVITY_GODS_INTRO;
    }

    /// <summary>
    /// Tints a TextMesh by setting the colour of the first material on its MeshRenderer; when the
    /// object has no renderer it only logs a message.
    /// </summary>
    public static void SetTextColor(TextMesh label, Color col)
    {

        MeshRenderer mr = label.transform.GetComponent<MeshRenderer>();
        if (mr != null)
        {
            mr.materials[0].color = col;
        }
        else
        {
            Debug.Log("没有找到textmesh 的material 。");
        }
    }

    public static void OpenUI()
    {
        Native.i.LoadLv("Activity");
    }

    /// <summary>
    /// The static reference is cleared before destroying, so action handlers that check
    /// ActivityUI.i see null and skip their work.
    /// </summary>
    public void CloseUI()
    {
        _i = null;
        Tool.Destroy(gameObject);
    }

    /// <summary>
    /// Instantiates one row per award from the activity's prefab into its column, 150 units apart
    /// from y 50 (rows at 50, -100, -250, ...); nothing is built if the prefab slot is null. Each
    /// row joins the shared drag camera, and its Btn_receive button targets this object, so claim
    /// clicks come back here. Row i is the i-th child, which SetRegisterProp and SetRechargeProp
    /// rely on to match it with m_awardLis[i].
    /// </summary>
    public void CreatItem(ActivityItem item)
    {
        int geshu = item.m_awardLis.Count;
        int id = item.m_id;
        if (m_activityItemPrefab[id - 1] != null)
        {
            for (int i = 0; i < geshu; i++)
            {
                GameObject go = Tool.Inst(m_activityItemPrefab[id - 1]);
                if (go != null)
                {
                    go.name = "item_" + i;
                    go.transform.parent = m_item_parent[id - 1];
                    go.transform.localPosition = new Vector3(0, 50 - i * 150, 0);
                    go.transform.localScale = Vector3.one;
                    UIDragCamera drag = go.GetComponent<UIDragCamera>();
                    if (drag != null)
                    {
                        drag.draggableCamera = _draggableCam;
                    }

                    Transform trs = go.transform.FindChild("Btn_receive");
                    UIButtonMessage btn = trs.GetComponent<UIButtonMessage>();
                    if (btn != null)
                    {
                        btn.target = gameObject;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches to the register tab. If the register activity is missing or has m_valid 0, it shows
    /// the not-open tip and hides the action, help and god objects. Otherwise the rows are built
    /// and filled once, the first visit sends a server refresh while later visits only ask
    /// ActivityMgr to refresh the button, and the drag camera is bound to the register column.
    /// </summary>
    public void RefreshRegisterPanel()
    {
        if (isOnRegister) return;
        ActivityItem register = ActivityMgr.i.GetActivityData((int)ACT_ID.SPRING_FESTIVAL_REGISTER);
        if (register == null || register.m_valid == 0)//跨年活动未开始
        {
            Tool.SetObjActive(m_acticity_tip.gameObject, true);
            isOnRegister = true;
            isOnRecharge = false;
            isOnGod = false;
            // The selected tab uses the tab_on sprite at 146x64; unselected tabs use tab at
            // 129x46.
            m_tab_register.spriteName = "tab_on";
            m_tab_register.transform.localScale = new Vector3(146, 64, 1);
            m_tab_recharge.spriteName = "tab";
            m_tab_recharge.transform.localScale = new Vector3(129, 46, 1);
            m_tab_god.spriteName = "tab";
            m_tab_god.transform.localScale = new Vector3(129, 46, 1);
            HideUnnecessaryObjects((int)ACT_ID.NONE);
            Tool.SetObjActive(m_btn_register, false);
            if (m_btn_help.active)
            {
                Tool.SetObjActive(m_btn_help, false);
            }
            Tool.SetObjActive(objGod, false);
            return;
        }

        Tool.SetObjActive(m_acticity_tip.gameObject, false);
        isOnRegister = true;
        isOnRecharge = false;
        isOnGod = false;
        // A column that already has children was built and filled on an earlier visit, so its rows
        // are reused as they are.
        if (m_item_parent[register.m_id - 1].transform.childCount == 0)
        {
            CreatItem(register);
            SetRegisterProp(register);
        }
        if (!hasSendRegisterMsg)
        {
            ActivityMgr.i.SendRefrashMsg(register.m_id);
            hasSendRegisterMsg = true;
        }
        else
        {
            ActivityMgr.i.RefrashBtnRegister();
        }
        m_tab_register.spriteName = "tab_on";
        m_tab_register.transform.localScale = new Vector3(146, 64, 1);
        m_tab_recharge.spriteName = "tab";
        m_tab_recharge.transform.localScale = new Vector3(129, 46, 1);
        m_tab_god.spriteName = "tab";
        m_tab_god.transform.localScale = new Vector3(129, 46, 1);
        _draggableCam.rootForBounds = m_item_parent[register.m_id - 1];
        HideUnnecessaryObjects(register.m_id);
        // The help button is made visible only here, on a valid register tab, and every other
        // branch hides it, so InitHelpInfo normally runs while the register tab is current.
        Tool.SetObjActive(m_btn_help, true);
        Tool.SetObjActive(m_btn_register, true);
        Tool.SetObjActive(objGod, false);
    }

    /// <summary>
    /// Mirrors RefreshRegisterPanel for the recharge activity, with three differences: later visits
    /// send nothing, the help button stays hidden, and the action button is relabelled through
    /// RefrashBtnRegister(true).
    /// </summary>
    public void RefreshRechargePanel()
    {
        if (isOnRecharge) return;
        ActivityItem recharge = ActivityMgr.i.GetActivityData((int)ACT_ID.SPRING_FESTIVAL_RECHARGE);
        if (recharge == null || recharge.m_valid == 0)
        {
            Tool.SetObjActive(m_acticity_tip.gameObject, true);
            isOnRegister = false;
            isOnRecharge = true;
            isOnGod = false;
            m_tab_register.spriteName = "tab";
            m_tab_register.transform.localScale = new Vector3(129, 46, 1);
            m_tab_recharge.spriteName = "tab_on";
            m_tab_recharge.transform.localScale = new Vector3(146, 64, 1);
            m_tab_god.spriteName = "tab";
            m_tab_god.transform.localScale = new Vector3(129, 46, 1);
            HideUnnecessaryObjects((int)ACT_ID.NONE);
            Tool.SetObjActive(m_btn_register, false);
            Tool.SetObjActive(m_btn_help, false);
            Tool.SetObjActive(objGod, false);
            return;
        }

        Tool.SetObjActive(m_acticity_tip.gameObject, false);
        isOnRegister = false;
        isOnRecharge = true;
        isOnGod = false;
        if (m_item_parent[recharge.m_id - 1].transform.childCount == 0)
        {
            CreatItem(recharge);
            SetRechargeProp(recharge);
        }
        if (!hasSendRechargeMsg)
        {
            ActivityMgr.i.SendRefrashMsg(recharge.m_id);
            hasSendRechargeMsg = true;
        }
        m_tab_register.spriteName = "tab";
        m_tab_register.transform.localScale = new Vector3(129, 46, 1);
        m_tab_recharge.spriteName = "tab_on";
        m_tab_recharge.transform.localScale = new Vector3(146, 64, 1);
        m_tab_god.spriteName = "tab";
        m_tab_god.transform.localScale = new Vector3(129, 46, 1);
        _draggableCam.rootForBounds = m_item_parent[recharge.m_id - 1];
        HideUnnecessaryObjects(recharge.m_id);
        // Runs after isOnRecharge is set, so RefrashBtnRegister takes its recharge branch:
        // recharge label and an enabled collider.
        RefrashBtnRegister(true);
        Tool.SetObjActive(m_btn_help, false);
        Tool.SetObjActive(m_btn_register, true);
        Tool.SetObjActive(objGod, false);
    }

    /// <summary>
    /// Shows the god content and hides both activity columns directly. It needs no server data and
    /// does not call HideUnnecessaryObjects, so the m_top_notice entries keep whatever state they
    /// had.
    /// </summary>
    public void RefreshGodPanel()
    {
        if (isOnGod) return;
        Tool.SetObjActive(objGod, true);
        Tool.SetObjActive(m_acticity_tip.gameObject, false);
        isOnRegister = false;
        isOnRecharge = false;
        isOnGod = true;
        m_tab_register.spriteName = "tab";
        m_tab_register.transform.localScale = new Vector3(129, 46, 1);
        m_tab_recharge.spriteName = "tab";
        m_tab_recharge.transform.localScale = new Vector3(129, 46, 1);
        m_tab_god.spriteName = "tab_on";
        m_tab_god.transform.localScale = new Vector3(146, 64, 1);
        Tool.SetObjActive(m_btn_help, false);
        Tool.SetObjActive(m_btn_register, false);
        Tool.SetObjActive(objRegister, false);
        Tool.SetObjActive(objRecharge, false);
        Tool.SetObjActive(m_item_parent[0].gameObject, false);
        Tool.SetObjActive(m_item_parent[1].gameObject, false);
    }

    private void SetRegisterProp(ActivityItem item)
    {
        int geshu = item.m_awardLis.Count;
        for (int i = 0; i < geshu; i++)
        {
            // Child i is the row CreatItem made for award i, so this must run right after
            // CreatItem on an empty column.
            ActivityItemUI itemUI = m_item_parent[(int)ACT_ID.SPRING_FESTIVAL_REGISTER - 1].GetChild(i).GetComponent<ActivityItemUI>();
            if (itemUI != null)
            {
                itemUI.SetItemProp(item.m_awardLis[i]);//给活动物件设置奖励信息
            }
        }
    }

    private void SetRechargeProp(ActivityItem item)
    {
        int geshu = item.m_awardLis.Count;
        for (int i = 0; i < geshu; i++)
        {
            ActivityRechargeItemUI itemUI = m_item_parent[(int)ACT_ID.SPRING_FESTIVAL_RECHARGE - 1].GetChild(i).GetComponent<ActivityRechargeItemUI>();
            if (itemUI != null)
            {
                itemUI.SetItemProp(item.m_awardLis[i]);//给活动物件设置奖励信息
            }
        }
    }

    /// <summary>
    /// One click handler for every button in the window; it dispatches by comparing the sender with
    /// each button field.
    /// </summary>
    public void OnBtnClick(GameObject obj)
    {
        if (obj == m_btn_reg)
        {
            RefreshRegisterPanel();
        }
        else if (obj == m_btn_rch)
        {
            RefreshRechargePanel();
        }
        else if (obj == m_btn_god)
        {
            RefreshGodPanel();
        }
        else if (obj == m_btn_close)
        {
            Tool.Destroy(gameObject);
        }
        else if (obj == m_btn_register)
        {
            // The action button works only while server time lies within the activity dates, both
            // ends inclusive; outside that window an alert shows the start date.
            if (BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actSpringStartTime) && BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actSpringEndTime))
            {
                if (isOnRegister && !isOnRecharge)
                {
                    // The collider is turned off so the register request cannot be sent twice;
                    // RefrashBtnRegister is where it gets enabled again.
                    m_btn_register.GetComponent<BoxCollider>().enabled = false;
                    ActivityMgr.i.SendRegisterMsg();
                }
                else if (!isOnRegister && isOnRecharge)
                {
                    // On the recharge tab the same button opens the bone shop and closes this
                    // window.
                    CatShopUI.OpenUIBone(null);
                    CloseUI();
                }
            }
            else
            {
                TipDlg.i.AlertMsg(string.Format(LocalLang.ACTIVITY_START_AT, BaseData.actSpringStartTime));
            }
        }
        else if (obj == m_btn_help)
        {
            Tool.SetObjActive(m_panel_help, true);
            InitHelpInfo();
        }
        else if (obj == m_btn_closehelp)
        {
            Tool.SetObjActive(m_panel_help, false);
        }
    }

    /// <summary>
    /// Handles a Btn_receive click. The button's parent row carries the AwardID, and the current
    /// tab decides which activity id the claim is sent for. On the god tab neither branch matches
    /// and nothing is sent.
    /// </summary>
    public void OnReceiveAward(GameObject obj)
    {
        Transform parent = obj.transform.parent;
        if (parent != null)
        {
            if (isOnRegister && !isOnRecharge)
            {
                ActivityItemUI item = parent.GetComponent<ActivityItemUI>();
                if (item != null)
                {
                    int award_id = item.AwardID;
                    Debug.Log(string.Format("发送签到领奖消息：领取{0}号奖励", award_id));
                    ActivityMgr.i.SendReceiveMsg((int)ACT_ID.SPRING_FESTIVAL_REGISTER, award_id);
                }
            }
            else if (!isOnRegister && isOnRecharge)
            {
                ActivityRechargeItemUI item = parent.GetComponent<ActivityRechargeItemUI>();
                if (item != null)
                {
                    int award_id = item.AwardID;
                    Debug.Log(string.Format("发送充值领奖消息：领取{0}号奖励", award_id));
                    ActivityMgr.i.SendReceiveMsg((int)ACT_ID.SPRING_FESTIVAL_RECHARGE, award_id);
                }
            }
        }
    }

    /// <summary>
    /// Fills the help panel headers. The period and introduction come from the register activity
    /// only when the register tab is current; otherwise SetHelpInfo gets an empty string.
    /// </summary>
    private void InitHelpInfo()
    {
        SetTextColor(m_lbl_act_direction, new Color(238.0f / 255.0f, 121.0f / 255.0f, 7.0f / 255.0f));
        m_lbl_act_direction.text = LocalLang.ACTIVITY.ACTIVITY_INTRO;
        SetTextColor(m_lbl_time, new Color(214.0f / 255.0f, 0.0f / 255.0f, 246.0f / 255.0f));
        m_lbl_time.text = LocalLang.ACTIVITY.ACTIVITY_PERIOD;
        string info = string.Empty;
        if (isOnRegister && !isOnRecharge)
        {
            ActivityItem item = ActivityMgr.i.GetActivityData((int)ACT_ID.SPRING_FESTIVAL_REGISTER);
            SetTextColor(m_lbl_act_time, Color.white);
            m_lbl_act_time.text = BaseData.actSpringStartTime + "~" + BaseData.actSpringEndTime;
            info = item.m_introduction;
        }

        SetHelpInfo(info);
    }

    /// <summary>
    /// Splits the introduction into a first line and a wrapped body. The first line keeps 8
    /// characters (18 if the text contains During), and the rest breaks every 13 characters (30 in
    /// the During case). Example: a 40-character text without During gives an 8-character first
    /// line and a 32-character body. totalCount is (40-8-1)/13 = 2, so newlines go at 13 and 27;
    /// the extra 1 per step steps over the newline inserted before.
    /// </summary>
    private void SetHelpInfo(string info)
    {
        SetTextColor(m_lbl_act_direction1, new Color(48.0f / 255.0f, 24.0f / 255.0f, 0.0f));
        SetTextColor(m_lbl_act_direction2, new Color(48.0f / 255.0f, 24.0f / 255.0f, 0.0f));
        int indexNum = 8;
        if (info.Contains("During"))
            indexNum = 18;
        int textLength = 13;
        m_lbl_act_direction1.text = info.Remove(indexNum);
        string str = info.Remove(0, indexNum);
        if (indexNum == 18)
            textLength = 30;
        int totalCount = (info.Length - indexNum - 1) / textLength;
        for (int j = 1; j <= totalCount; ++j)
        {
            str = str.Insert(textLength * j + 1 * (j - 1), "\n");
        }
        m_lbl_act_direction2.text = str;
    }

    /// <summary>
    /// Shows the notice and item column at index act_id - 1 and hides all others; for example,
    /// activity 2 leaves only index 1 visible in both arrays.
    /// </summary>
    private void HideUnnecessaryObjects(int act_id)
    {
        int index = (int)act_id - 1;
        for (int i = 0; i < m_top_notice.Length; i++)
        {
            if (i == index)
            {
                Tool.SetObjActive(m_top_notice[i], true);
            }
            else if (i != index)
            {
                Tool.SetObjActive(m_top_notice[i], false);
            }
        }
        for (int i = 0; i < m_item_parent.Length; i++)
        {
            if (i == index)
            {
                Tool.SetObjActive(m_item_parent[i].gameObject, true);
            }
            else if (i != index)
            {
                Tool.SetObjActive(m_item_parent[i].gameObject, false);
            }
        }
    }

    /// <summary>
    /// 刷新抢注领奖按钮状态
    /// </summary>
    public void RefrashBtnRegister(bool canRegister)
    {
        // On the register tab the label and collider follow canRegister, with the
        // already-registered text shown when it is false. On the recharge tab the label is fixed
        // and only the collider follows it. On the god tab nothing changes.
        if (isOnRegister && !isOnRecharge)
        {
            if (canRegister)
            {
                m_lbl_register.text = LocalLang.ACTIVITY.BTN_REGISTER;
            }
            else
            {
                m_lbl_register.text = LocalLang.ACTIVITY.BTN_HAVE_REGISTER;
            }
            m_btn_register.GetComponent<BoxCollider>().enabled = canRegister;
        }
        else if(!isOnRegister && isOnRecharge)
        {
            m_lbl_register.text = LocalLang.ACTIVITY.BTN_RECHARGE;
            m_btn_register.GetComponent<BoxCollider>().enabled = canRegister;
        }
    }

    /// <summary>
    /// 刷新抢注置顶标题
    /// </summary>
    public void RefrashRegisterNum(int num)
    {
        // Applied only while the register tab is showing; the count goes between 【 and 】, in place
        // of the 0 set by InitText.
        if (isOnRegister && !isOnRecharge && txtRegisterDays != null)
        {
            SetTextColor(txtRegisterDays, Color.white);
            txtRegisterDays.text = LocalLang.ACTIVITY.REGISTER_DIRECTION_1 + "【" + num + "】" + LocalLang.ACTIVITY.REGISTER_DIRECTION_2;
        }
    }

    /// <summary>
    /// 刷新抢注奖励按钮状态
    /// </summary>
    public void RefrashRegisterAwardState(int id, int state)
    {
        if (isOnRegister && !isOnRecharge)
        {
            // id is the 1-based award number, so award 1 is child 0 of the register column, in the
            // order CreatItem built them.
            ActivityItemUI itemUI = m_item_parent[(int)ACT_ID.SPRING_FESTIVAL_REGISTER - 1].GetChild(id - 1).GetComponent<ActivityItemUI>();
            if (itemUI != null)
            {
                itemUI.SetReceiveBtnState(state);
            }
        }
    }

    /// <summary>
    /// 刷新充值置顶标题
    /// </summary>
    public void RefrashBoneNum(int num)
    {
        if (!isOnRegister && isOnRecharge && txtRechargeBones != null)
        {
            // Fills the {0} slot; if the recharge activity was not valid at InitText, the format
            // has no slot and num does not appear.
            txtRechargeBones.text = string.Format(tipsRechargeBones, num);
        }
    }

    /// <summary>
    /// 刷新充值奖励按钮状态
    /// </summary>
    public void RefrashRechargeAwardState(int id, int state)
    {
        if (!isOnRegister && isOnRecharge)
        {
            // Same 1-based mapping as RefrashRegisterAwardState, applied to the recharge column.
            ActivityRechargeItemUI itemUI = m_item_parent[(int)ACT_ID.SPRING_FESTIVAL_RECHARGE - 1].GetChild(id - 1).GetComponent<ActivityRechargeItemUI>();
            if (itemUI != null)
            {
                itemUI.SetReceiveBtnState(state);
            }
        }
    }


}
