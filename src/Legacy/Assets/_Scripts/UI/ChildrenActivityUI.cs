/*
 * Drives a four-tab activity window (HuoDong, QianDao, DuiHuan, JiFen) that fills its labels from
 * LocalLang, swaps panels and textures, and passes user actions to ChildrenActivityMgr. Awake
 * stores the instance in the static _i; OpenUI loads the "ChildrenActivity" level only while _i is
 * null, and CloseUI clears _i before destroying the object. Clicks go through private handlers
 * that record the chosen slot index, disable colliders while a request is pending, and open a
 * confirm popup whose OK button runs the callOk delegate set by the last Show method.
 * ChildrenActivityMgr pushes counts back through the public Update methods and ShowJoyPanel, and
 * the joy panel's OK button or a tab switch re-enables the disabled item colliders.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 儿童节活动界面.
/// </summary>
public class ChildrenActivityUI : MonoBehaviour
{
	#region const

    /// <summary>
    /// Names the visible tab. UpdatePanel is the only writer, and the cancel, help-close, joy-OK
    /// and CloseDuiHuan paths read it to decide which hidden labels or colliders to restore.
    /// </summary>
    public enum CurrentPanel
    {
        HuoDong = 0,
        QianDao = 1,
        DuiHuan = 2,
        JiFen = 3,
    };
    /// 选中标签的深度
    private int deepDepth = 6;
    /// 未选中标签的深度
    private int shallowDepth = 1;

    /// <summary>
    /// DuiHuanItems的对应ItemID
    /// </summary>
    private static string[] ITEM_IDS = new string[] { 
        "40430002", 
        "40430003",
        "10101801",
        "10b00104",
        "40430004"
    };

	#endregion
	
    // 当前显示的面板
    public CurrentPanel currenPanel;

    /// <summary>
    /// Action run by the shared confirm button tipsOk. ShowRechargeTips and ShowDuiHuanDetail
    /// replace it each time panelRecharge opens, and it stays unassigned until one of them has run.
    /// </summary>
    public CallOKBack callOk;
	#region Text
	// 标题
	public TextMesh text0;
	// 期间
	public TextMesh text1;
	// 点击“签到”按钮即可进行签到。期间可补签，每次补签需要消耗25个骨头
	public TextMesh text2;
	// 期内通过签到和补签的行为，可以获得所有奖励。
	public TextMesh text3;
	
	// Tabs Text
	public TextMesh huodong;
	public TextMesh qiandao;
	public TextMesh duihuan;
	public TextMesh jifen;
	
	// 兑换界面
	public TextMesh text_jifen;
	public TextMesh num_jifen;
	public TextMesh text_btn_recharge;
	public TextMesh jifen_tips_1;
	public TextMesh jifen_tips_2;
	// 积分兑换元素
	public GameObject	jifen1;
	public GameObject	jifen2;
	public GameObject	jifen3;
	public GameObject	jifen4;
	public GameObject	jifen5;

    private int jifenIdx;

	// 签到界面
	public TextMesh text_qiandao;
	public TextMesh text_buqian;
	public TextMesh num_buqian;
	public Transform lockParent;
	/// <summary>
	/// One lock per sign-in day, matched by position to the children of panelQianDao/items.
	/// UpdateRegisterPanel indexes it with the same loop counter, so it needs at least as many
	/// entries as that child count.
	/// </summary>
	public Transform[] locks;
	
	// 礼物兑换
	public TextMesh num_tangguo;
	/// <summary>
	/// Candy-cost labels, one per exchange slot in order. Popups and the help view hide them all,
	/// and the matching close paths show them again.
	/// </summary>
	public TextMesh[] duihuanMeshes;
    /// <summary>
    /// These only seed the counters that InitText shows. Later values arrive through
    /// UpdateJiFenPanel and UpdateDuiHuanPanel.
    /// </summary>
    private int jifenNum = 0;
    private int tangguoNum = 0;
	public Transform duihuans;
	public GameObject duihuan1;
	public GameObject duihuan2;
	public GameObject duihuan3;
	public GameObject duihuan4;
	public GameObject duihuan5;
	
	// Panel 
	public Transform panelHuoDong;
	public Transform panelQianDao;
	public Transform panelDuiHuan;
	public Transform panelJiFen;
    public Transform panelEndTips;
    public TextMesh text_endTips;
	
	// 背景
	public UITexture sprBg;
	public Texture texHuoDong;
	public Texture texQianDao;
	public Texture texDuiHuan;
	public Texture texJifen;

    // 每次补签的骨头数
    private int boneBuQian = 25;

    /// <summary>领奖提示面板
    /// </summary>
    public Transform panelJoy;
    /// <summary>领奖提示面板的确认按钮，点击后关闭面板
    /// </summary>
    public GameObject btnJoyOk;
    /// <summary>Joy提示标题
    /// </summary>
    public TextMesh text_joyTips;
    /// <summary>提示中奖详情
    /// 领取信息
    /// </summary>
    public TextMesh text_joyContent;
    /// <summary>Joy 确定Text
    /// </summary>
    public TextMesh text_joyOk;
	
	// 弹出面板
	public Transform panelRecharge;
	/// <summary>
	/// These buttons and texts belong to panelRecharge, which serves both the recharge prompt and
	/// the candy-exchange confirmation.
	/// </summary>
	public GameObject tipsOk;
	public GameObject tipsCancel;
	public TextMesh textBtnOk;
	public TextMesh textBtnCancel;
	public TextMesh text_tips;
	public TextMesh text_content;

	public Transform panelHelp;
	public TextMesh text_help;
	public TextMesh text_helpContent;

	/// <summary>
	/// Popup for points exchange. ShowJiFenDetail reads jifenItems by position: 0 is the reward
	/// count, 1 is candy and 2 is bones.
	/// </summary>
	public Transform jifenTipsPanel;
    public Transform[] jifenItems;
    public GameObject btnJiFen;
    public TextMesh btnjifen_text;
    public GameObject btnJiFenCancel;
    public TextMesh btnJiFenCancel_text;

	public GameObject tabHuoDong;
	public GameObject tabQianDao;
	public GameObject tabDuiHuan;
	public GameObject tabJiFen;
	public GameObject tabClose;

    /// <summary>
    /// 积分商店帮助按钮
    /// </summary>
    public GameObject btnJiFenHelp;
    /// <summary>
    /// 兑换糖果帮助按钮
    /// </summary>
    public GameObject btnDuiHuanHelp;
	public GameObject btnQianDao;
	public GameObject btnBuQian;
	#endregion

	/// 积分兑换Items索引
	private int jiFenIdx;
	
	/// 兑换物品Items索引
	private int duiHuanIdx;
	/// 对换物品
	public GameObject[] duiHuanItems;
    /// <summary>
    /// Item id sent with an exchange request. It is copied from the name of the chosen duiHuanItems
    /// object, which UpdateDuiHuanPanel and OnChangeDuiHuanSex overwrite with the id of the icon
    /// they display.
    /// </summary>
    private string duiHuanItemId = string.Empty;

    /// <summary>
    /// Bone cost shown on the makeup-sign counter at startup. UpdateRegisterPanel later writes the
    /// server's figure straight into num_buqian and does not go through this property.
    /// </summary>
    public int BoneBuQian
    {
        get
        {
            return boneBuQian;
        }
        set
        {
            boneBuQian = value;
        }
    }

    /// <summary>
    /// Live window instance. Awake sets it, CloseUI clears it, and OpenUI checks it so no second
    /// level load starts while a window exists.
    /// </summary>
    private static ChildrenActivityUI _i;
    public static ChildrenActivityUI i
    {
        get
        {
            if (_i != null)
                return _i;
            return null;
        }
    }

    void Awake()
    {
        _i = this;
    }

	void Start ()
	{
		// When Global.i is null, the language and activity XML are loaded here so the LocalLang
		// and ChildrenActivityMgr data read by InitText exist. Otherwise the window is parented
		// under Global.i's transform.
		if(null == Global.i)
		{
			LangMgr.xml = Store.i.GetRes<string>("xml/lang/cn");
			ChildrenActivityMgr.xml = Store.i.GetRes<string>("xml/children_activity");
		}
		else
		{
			transform.parent = Global.i.transform;
		}
		
		InitText();
		// Selects the first tab through the normal click path. For HuoDong that path skips the
		// date check and the server requests.
		OnBtnClick(tabHuoDong);
	}

	public static void OpenUI()
	{
		// Returns early while an instance is registered. Otherwise the level is loaded and the new
		// window registers itself in Awake.
		if(null != _i)
			return;
		Native.i.LoadLv("ChildrenActivity");
	}
	
	public void CloseUI()
	{
		// Cleared before the destroy so that a later OpenUI call loads the level again.
		_i = null;
		Tool.Destroy(gameObject);
	}
	
	#region Init Text

	private void InitText()
	{
        Debug.Log("ChildrenActivityUI  [InitText]");
		text0.text = LocalLang.CHILDREN_ACTIVITY.DIRECTION_0;
		// Builds the period from Year.Month.Day of startTime and endTime with no zero padding, so
		// month 6 prints as "6", not "06".
		text1.text = string.Format(LocalLang.CHILDREN_ACTIVITY.DIRECTION_1, ChildrenActivityMgr.startTime.Year + "." + ChildrenActivityMgr.startTime.Month + "." + ChildrenActivityMgr.startTime.Day + "-" + ChildrenActivityMgr.endTime.Year + "." + ChildrenActivityMgr.endTime.Month + "." + ChildrenActivityMgr.endTime.Day);
		text2.text = LocalLang.CHILDREN_ACTIVITY.DIRECTION_2;
		text3.text = LocalLang.CHILDREN_ACTIVITY.DIRECTION_3;
		
		// tab
		huodong.text = LocalLang.CHILDREN_ACTIVITY.TAB_HUODONG;
		qiandao.text = LocalLang.CHILDREN_ACTIVITY.TAB_QIANDAO;
		duihuan.text = LocalLang.CHILDREN_ACTIVITY.TAB_DUIHUAN;
		jifen.text = LocalLang.CHILDREN_ACTIVITY.TAB_JIFEN;
		
		// 积分兑换
		text_jifen.text = LocalLang.CHILDREN_ACTIVITY.TAB_JIFEN;
        // jifenNum and tangguoNum are still 0 at this point; the real counts come from the Update
        // methods.
        num_jifen.text = jifenNum.ToString();
		text_btn_recharge.text = LocalLang.CHILDREN_ACTIVITY.BTN_RECHARGE;
		jifen_tips_1.text = LocalLang.CHILDREN_ACTIVITY.JIFEN_TIPS_1;
		jifen_tips_2.text = LocalLang.CHILDREN_ACTIVITY.JIFEN_TIPS_2;
		// 签到
		text_qiandao.text = LocalLang.CHILDREN_ACTIVITY.TAB_QIANDAO;
		text_buqian.text = LocalLang.CHILDREN_ACTIVITY.BTN_BUQIAN;
		num_buqian.text = BoneBuQian.ToString();
		// 糖果兑换
        num_tangguo.text = tangguoNum.ToString();
		// 弹出面板
		textBtnOk.text = LocalLang.CHILDREN_ACTIVITY.BTN_OK;
		textBtnCancel.text = LocalLang.CHILDREN_ACTIVITY.BTN_CANCEL;
		text_tips.text = LocalLang.CHILDREN_ACTIVITY.TIPS;

		// The points-exchange confirm button reuses the DuiHuan tab label.
		btnjifen_text.text = LocalLang.CHILDREN_ACTIVITY.TAB_DUIHUAN;
		btnJiFenCancel_text.text = LocalLang.CHILDREN_ACTIVITY.BTN_CANCEL;
		// 帮助说明
		text_help.text = LocalLang.CHILDREN_ACTIVITY.CHILDREN_ACTIVITY_HELP;

        // 尾声界面提示
        text_endTips.text = LocalLang.CHILDREN_ACTIVITY.CHILDREN_END_HELP;
        // Joy 提示
        text_joyTips.text = LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_TIPS;
        text_joyOk.text = LocalLang.CHILDREN_ACTIVITY.BTN_OK;
	}
	
	#endregion


	#region Icon Click
	
	/// <summary>
	/// Single dispatcher for the window's buttons. It compares the clicked object with the
	/// serialized references in order, so an object assigned to two fields triggers only the first
	/// matching branch.
	/// </summary>
	private void OnBtnClick(GameObject obj)
	{
		Debug.Log("ChildrenActivityUI [OnBtnClick] obj:  " + obj.name);
		if(obj == tabHuoDong || obj == tabQianDao || obj == tabDuiHuan || obj == tabJiFen) 
		{
            // 如果活动尚未开始，而且点击的不是活动详情
            if (obj != tabHuoDong)
            {
                // Any tab other than HuoDong is refused outside the window from
                // BaseData.actStartTime to actEndTime, both ends inclusive and parsed on each
                // click. A refused click shows tip "10347" and leaves the current panel unchanged.
                if (!(BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actStartTime) &&
                      BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actEndTime)))
                {
                    TipDlg.i.AlertMsgTypeNullParam(1, "10347");
                    return;
                }
            }
			// Tab visuals switch before the sign-in cutoff check, so a late QianDao click still
			// highlights that tab before ShowRegisterEnd hides its panel.
			UpdatePanel(obj);

            // Each data tab first fills from the manager's current data through its Update call,
            // then SendRefrashMsg asks for fresh data. A sign-in tab past its cutoff returns
            // before either step.
            if (obj != tabHuoDong)
            {
                // ts.Days counts whole days since registerStartTime. For example, 15 days and 23
                // hours gives 15 and the panel still shows, while 16 days gives the end tips.
                TimeSpan ts = BaseData.nowServerDateTime - ChildrenActivityMgr.registerStartTime;
                // 已经过了签到时间
                if (obj == tabQianDao && ts.Days >= 16)
                {
                    ShowRegisterEnd();
                    return;
                }
                // 服务器返回数据的时候才需要update,刷新请求也会走的，但是用处不同
                if (obj == tabQianDao)
                    ChildrenActivityMgr.i.UpdateRegisterPanel();
                else if (obj == tabDuiHuan)
                    ChildrenActivityMgr.i.UpdateDuiHuanPanel();
                else if (obj == tabJiFen)
                    ChildrenActivityMgr.i.UpdateJiFenPanel();

                // 请求界面信息
                ChildrenActivityMgr.i.SendRefrashMsg();
            }
		}
		else if(obj == tabClose)
		{
			CloseUI();
		}
		else if(obj == btnQianDao)
		{
			ChildrenActivityMgr.i.SendRegisterMsg();
			// The collider is disabled right after sending so repeated taps can't resend.
			// UpdateRegisterPanel sets it again from canQiandao.
			btnQianDao.transform.GetComponent<BoxCollider>().enabled = false;
		}
		else if(obj == btnBuQian)
		{
			ChildrenActivityMgr.i.CheckBuQian();
			// The collider is disabled in the same way, until UpdateRegisterPanel applies
			// canBuqian.
			btnBuQian.transform.GetComponent<BoxCollider>().enabled = false;
		}
		else if(obj == tipsOk)
		{
            Debug.Log("tipsOk");
			// Runs whichever callback the last popup set: RechargeCallBack, DuiHuanCallBack or
			// CloseDuiHuan.
			callOk();
		}else if(obj == tipsCancel)
		{
			panelRecharge.gameObject.SetActive(false);
			// Cost labels are restored only on the DuiHuan tab, because ShowDuiHuanDetail hid them
			// there.
			if(currenPanel == CurrentPanel.DuiHuan)
			{
				for(int i=0, cnt=duihuanMeshes.Length; i<cnt; i++)
				{
					duihuanMeshes[i].gameObject.SetActive(true);
				}
			}
		}else if(obj == btnJiFen)
		{
            // jiFenIdx is the 1–5 slot picked in OnBtnJiFen. The point-item colliders stay
            // disabled until the joy panel's OK button runs or the JiFen tab is selected again.
            ChildrenActivityMgr.i.SendJiFenMsg(jiFenIdx);
			jifenTipsPanel.gameObject.SetActive(false);
			// 积分兑换按钮
			SetJiFenBtnState(false);
		}else if(obj == btnJiFenCancel)
		{
			jifenTipsPanel.gameObject.SetActive(false);
		}else if(obj == btnJiFenHelp)
		{
			// Leaves this window: it closes itself, then opens CatShopUI with argument 5.
			CloseUI();
			CatShopUI.OpenUI(5);
		}else if(obj == btnDuiHuanHelp){
			// The help view overlaps the counters, so the cost labels and the candy count are
			// hidden until OnCloseHelp restores them.
			for(int i=0, cnt=duihuanMeshes.Length; i<cnt; i++)
			{
				duihuanMeshes[i].gameObject.SetActive(false);
			}
			num_tangguo.gameObject.SetActive(false);
			// 对换关闭时间
			DateTime actEnd = ChildrenActivityMgr.endTime;
			text_helpContent.text = string.Format(
            LocalLang.CHILDREN_ACTIVITY.CHILDREN_CANDY_HELP,actEnd.Month,actEnd.Day+1);//关闭兑换的日期+1
			panelHelp.gameObject.SetActive(true);
		}else if(obj == btnJoyOk)
        {
            // Re-enables whichever item colliders were disabled when the request was sent. On
            // DuiHuan it also shows the cost labels that ShowJoyPanel hid.
            panelJoy.gameObject.SetActive(false);
            if (currenPanel == CurrentPanel.JiFen)
            {
                // 积分兑换按钮
                SetJiFenBtnState(true);
            }
            else if (currenPanel == CurrentPanel.DuiHuan)
            {
                for (int i = 0, cnt = duihuanMeshes.Length; i < cnt; i++)
                {
                    duihuanMeshes[i].gameObject.SetActive(true);
                }
                // 兑换糖果按钮
                SetDuiHuanBtnState(true);
            }
        }

	}
	
	
	private void OnBtnJiFen(GameObject obj)
	{
		Debug.Log("ChildrenActivityUI [OnBtnJiFen] obj:  " + obj.name);
		// Slot n reads jifenDic[n], so the dictionary must hold keys 1 to 5. An object matching
		// none of jifen1–5 leaves item as a new JiFenItem and keeps the previous jiFenIdx.
		JiFenItem item = new JiFenItem();
		if(obj == jifen1)
		{
			item = ChildrenActivityMgr.jifenDic[1];
            jiFenIdx = 1;
		}else if(obj == jifen2)
		{
			item = ChildrenActivityMgr.jifenDic[2];
            jiFenIdx = 2;
		}else if(obj == jifen3)
		{
			item = ChildrenActivityMgr.jifenDic[3];
            jiFenIdx = 3;
		}else if(obj == jifen4)
		{
			item = ChildrenActivityMgr.jifenDic[4];
            jiFenIdx = 4;
		}else if(obj == jifen5)
		{
			item = ChildrenActivityMgr.jifenDic[5];
            jiFenIdx = 5;
		}
		ShowJiFenDetail(item);
	}
	
	private void OnBtnDuiHuan(GameObject obj)
	{
		Debug.Log("ChildrenActivityUI [OnBtnDuiHuan] obj:  " + obj.name);
		// Same mapping for exchange slots. duiHuanIdx is 1-based, so slot n reads duihuanDic[n]
		// and duiHuanItems[n-1].
		DuiHuanItem item = new DuiHuanItem();
		if(obj == duihuan1)
		{
			item = ChildrenActivityMgr.duihuanDic[1];
			duiHuanIdx = 1;
		}else if(obj == duihuan2)
		{
			item = ChildrenActivityMgr.duihuanDic[2];
			duiHuanIdx = 2;
		}else if(obj == duihuan3)
		{
			item = ChildrenActivityMgr.duihuanDic[3];
			duiHuanIdx = 3;
		}else if(obj == duihuan4)
		{
			item = ChildrenActivityMgr.duihuanDic[4];
			duiHuanIdx = 4;
		}else if(obj == duihuan5)
		{
			item = ChildrenActivityMgr.duihuanDic[5];
			duiHuanIdx = 5;
		}
        // The id sent later is the object's current name, which holds either the last gender
        // choice or the default set by UpdateDuiHuanPanel.
        duiHuanItemId = duiHuanItems[duiHuanIdx - 1].name;
        ShowDuiHuanDetail(item);
	}

	/// <summary>
	/// Reverses the hiding done by the help button on DuiHuan, and on JiFen shows num_jifen again.
	/// </summary>
	private void OnCloseHelp()
	{
		panelHelp.gameObject.SetActive(false);
		if(currenPanel == CurrentPanel.DuiHuan)
		{
			for(int i=0, cnt=duihuanMeshes.Length; i<cnt; i++)
			{
				duihuanMeshes[i].gameObject.SetActive(true);
			}
			num_tangguo.gameObject.SetActive(true);
		}
		else if(currenPanel == CurrentPanel.JiFen)
		{
			num_jifen.gameObject.SetActive(true);
		}
	}
	
	private void OnChangeDuiHuanSex(GameObject obj)
	{
		// dui duihuanitem
		string dh = obj.transform.parent.parent.name;
		// male or female
		string touxiang = obj.name;
		
		// The slot comes from the fifth character of the grandparent's name, so "item3" gives "3".
		// The lookup therefore works only for single-digit slots named in that pattern.
		string idxStr = dh[4] + "";
		Transform item = duihuans.FindChild("item" + idxStr);
		int idx = int.Parse(idxStr);
		DuiHuanItem dui = ChildrenActivityMgr.duihuanDic[idx];
		
		string itemId = string.Empty;
		
		// The clicked object's own name, "male" or "female", picks which reward string supplies
		// the id. The id is the text before the first underscore, so "X_2" gives "X". Any other
		// name leaves itemId empty.
		if(touxiang == "male")
		{
			itemId = dui.maleReward.Split('_')[0];
		}else if(touxiang == "female")
		{
			itemId = dui.femaleReward.Split('_')[0];
		}
		// Swaps the icon and renames the slot object, so the next exchange of this slot sends the
		// chosen id.
		duiHuanItems[idx-1].GetComponent<UITexture>().mainTexture = Store.i.GetIconTt(itemId);
        duiHuanItems[idx - 1].name = itemId;
	}

	#endregion
	
	#region Helper
	// 更新面板信息
	private void UpdatePanel(GameObject obj)
	{
		// Tab border
		tabHuoDong.transform.FindChild("bg").GetComponent<UISprite>().spriteName = obj == tabHuoDong ? "tab_on" : "tab_off";
		// The selected tab gets "tab_on" and depth deepDepth (6), so its background draws above
		// the others, which stay at shallowDepth (1).
		tabHuoDong.transform.FindChild("bg").GetComponent<UISprite>().depth = obj == tabHuoDong ? deepDepth : shallowDepth;
		tabQianDao.transform.FindChild("bg").GetComponent<UISprite>().spriteName = obj == tabQianDao ? "tab_on" : "tab_off";
		tabQianDao.transform.FindChild("bg").GetComponent<UISprite>().depth = obj == tabQianDao ? deepDepth : shallowDepth;
		tabDuiHuan.transform.FindChild("bg").GetComponent<UISprite>().spriteName = obj == tabDuiHuan ? "tab_on" : "tab_off";
		tabDuiHuan.transform.FindChild("bg").GetComponent<UISprite>().depth = obj == tabDuiHuan ? deepDepth : shallowDepth;
		tabJiFen.transform.FindChild("bg").GetComponent<UISprite>().spriteName = obj == tabJiFen ? "tab_on" : "tab_off";
		tabJiFen.transform.FindChild("bg").GetComponent<UISprite>().depth = obj == tabJiFen ? deepDepth : shallowDepth;

        // 面板显示对应的panel
        panelHuoDong.gameObject.SetActive(obj == tabHuoDong);
		panelQianDao.gameObject.SetActive(obj == tabQianDao);
		// The lock overlay is toggled together with the sign-in panel; ShowRegisterEnd also hides
		// it.
		lockParent.gameObject.SetActive(obj == tabQianDao);
		panelDuiHuan.gameObject.SetActive(obj == tabDuiHuan);
		panelJiFen.gameObject.SetActive(obj == tabJiFen);
        // End tips are hidden on every switch. OnBtnClick shows them again after this call when
        // the sign-in period is over.
        panelEndTips.gameObject.SetActive(false);
        
		// 页面改变
		if(obj == tabHuoDong) 
		{
			currenPanel = CurrentPanel.HuoDong;
			sprBg.mainTexture = texHuoDong;
		}
		else if(obj == tabQianDao)
		{
			currenPanel = CurrentPanel.QianDao;
			sprBg.mainTexture = texQianDao;
		}
		else if(obj == tabDuiHuan)
		{
			currenPanel = CurrentPanel.DuiHuan;
			// Entering DuiHuan re-enables the exchange colliders, which clears any disable left by
			// a pending request. JiFen below does the same for point items.
			sprBg.mainTexture = texDuiHuan;
			// 兑换糖果按钮
			SetDuiHuanBtnState(true);
		}
		else if(obj == tabJiFen)
		{
			currenPanel = CurrentPanel.JiFen;
			sprBg.mainTexture = texJifen;
			// 积分兑换按钮
			SetJiFenBtnState(true);
		}
	}
	
	// 更新签到界面包装物
	private void UpdateQianDaoItem(Transform item, bool isRegistered)
	{
		item.FindChild("awards").gameObject.SetActive(!isRegistered);
		item.FindChild("flag").gameObject.SetActive(isRegistered);
	}
	
	#endregion
	
	#region Public Method
    /// <summary>
    /// 每次刷新界面的时候都会调用
    /// </summary>
    /// <param name="days"></param>
    /// <param name="canDays"></param>
    /// <param name="bones"></param>
    /// <param name="canQiandao"></param>
    /// <param name="canBuqian"></param>
	public void UpdateRegisterPanel(int days, int canDays, int bones, bool canQiandao, bool canBuqian)
	{
		// Visits every child of panelQianDao/items by 1-based day idx. Days up to days show flag
		// and hat, later days show awards, and days beyond canDays get a lock. For example, days=3
		// and canDays=5 give items 1–3 flagged, 4–5 open with awards, and 6 onward locked.
		// registerDic needs a key for each day.
		Transform items = panelQianDao.FindChild("items");
		for(int i=0, cnt=items.childCount; i<cnt; i++)
		{
			int idx = i+1;
			string idxStr = string.Empty;
			// Child names are zero-padded to two digits: idx 7 looks up "item07" and idx 12 looks
			// up "item12".
			if(idx<10) 
			{
				idxStr = "0" + idx;
			}
			else 
			{
				idxStr = idx+"";
			}
			Transform item = items.FindChild("item" + idxStr);
			
			// 对比签到信息
			item.FindChild("awards").gameObject.SetActive(idx>days);
			item.FindChild("flag").gameObject.SetActive(idx<=days);
			item.FindChild("hat").gameObject.SetActive(idx<=days);
			
			// locks
			locks[i].gameObject.SetActive(idx>canDays);
			
			RegisterItem registerItem = ChildrenActivityMgr.registerDic[idx];
			// 物品数量
			item.FindChild("awards").FindChild("num").GetComponent<TextMesh>().text = "X" + registerItem.candyNum;
            // The icon changes only when a reward string exists. Its id is the text before the
            // first underscore.
            if (!string.IsNullOrEmpty(registerItem.reward))
            {
                UITexture tt = item.FindChild("awards").GetComponentInChildren<UITexture>();
                if (tt != null)
                {
                    tt.mainTexture = Store.i.GetIconTt(registerItem.reward.Split('_')[0]);
                }
            }
		}
		
		num_buqian.text = bones.ToString();
		
		// 签到按钮
		Color colorQian = Color.white;
		// A false server flag dims the button and disables its collider. A true flag restores
		// white and re-enables the collider that the click handler turned off.
		if(!canQiandao)
			colorQian = new Color(0.49019608f, 0.49019608f, 0.49019608f);
		btnQianDao.transform.FindChild("bg").GetComponent<UISprite>().color = colorQian;
		btnQianDao.transform.GetComponent<BoxCollider>().enabled = canQiandao;
		
		// 补签按钮
		Color colorBu = Color.white;
		if(!canBuqian)
			colorBu = new Color(0.49019608f, 0.49019608f, 0.49019608f);
		btnBuQian.transform.FindChild("bg").GetComponent<UISprite>().color = colorBu;
		btnBuQian.transform.GetComponent<BoxCollider>().enabled = canBuqian;
	}
	
	public void UpdateDuiHuanPanel(int num)
	{
		num_tangguo.text = num.ToString();
		
		// Exchange children are named "item1" to "item5" without padding and visited from 1 to
		// childCount. duihuanMeshes, duiHuanItems and ITEM_IDS are indexed i-1, so each needs at
		// least childCount entries.
		for(int i=1, cnt=duihuans.childCount; i<=cnt; i++)
		{
			Transform item = duihuans.FindChild("item" + i);
			
			DuiHuanItem duihuanItem = ChildrenActivityMgr.duihuanDic[i];
			duihuanMeshes[i-1].text = duihuanItem.candyNum.ToString();
			// The ITEM_IDS entry is the fallback icon when maleReward is empty; otherwise the male
			// reward's id is the default. The slot is renamed to that id for a later exchange.
			string itemId = ChildrenActivityUI.ITEM_IDS[i-1];
			if(!CommonUtils.IsEmpty(duihuanItem.maleReward))
			{
				itemId = duihuanItem.maleReward.Split('_')[0];
			}
            duiHuanItems[i - 1].GetComponent<UITexture>().mainTexture = Store.i.GetIconTt(itemId);
            duiHuanItems[i - 1].name = itemId;
		}
	}
	
	public void UpdateJiFenPanel(int points)
	{
		num_jifen.text = points.ToString();
	}

    /// <summary>
    /// 隐藏签到面板，只显示尾声界面
    /// </summary>
    public void ShowRegisterEnd()
    {
        // Swaps the sign-in panel and its locks for the end tips. The tab highlight set by
        // UpdatePanel stays.
        panelEndTips.gameObject.SetActive(true);
        panelQianDao.gameObject.SetActive(false);
        lockParent.gameObject.SetActive(false);
    }

	public void ShowRechargeTips()
	{
		text_content.text = LocalLang.CHILDREN_ACTIVITY.TIPS_CONTENT;
		panelRecharge.gameObject.SetActive(true);
		// Its confirm button then opens the shop's bone page and closes this window.
		callOk = new CallOKBack(RechargeCallBack);
	}
	
	public void ShowDuiHuanDetail(DuiHuanItem item)
	{
		// Compares the manager's current candyNum with the item's cost. With enough candy, confirm
		// sends the exchange; otherwise confirm only closes the popup. Either way the cost labels
		// stay hidden while the popup is open.
		if(ChildrenActivityMgr.i.candyNum >= item.candyNum)
		{
			text_content.text = string.Format(LocalLang.CHILDREN_ACTIVITY.TIPS_DUIHUAN, item.candyNum);
            Debug.Log("duiHuanItemId : " + duiHuanItemId);
			callOk = new CallOKBack(DuiHuanCallBack);
		}
		else 
		{
			text_content.text = LocalLang.CHILDREN_ACTIVITY.TIPS_CANNOT_DUIHUAN;
			callOk = new CallOKBack(CloseDuiHuan);
		}
		
		for(int i=0, cnt=duihuanMeshes.Length; i<cnt; i++)
		{
			duihuanMeshes[i].gameObject.SetActive(false);
		}
		
		panelRecharge.gameObject.SetActive(true);
	}
	
	public void ShowJiFenDetail(JiFenItem item)
	{
		// The reward must look like "id_count". The part after the first underscore is parsed, so
		// "X_3" shows 3, and a string with no underscore or a non-numeric count throws.
		int itemNum = int.Parse(item.reward.Split('_')[1]);
		int candyNum = item.candy;
		int boneNum = item.bone;
		// itemNum
		
		TextMesh itemNumMesh = jifenItems[0].FindChild("num").GetComponent<TextMesh>();
		itemNumMesh.text = itemNum.ToString();
		TextMesh candyMesh = jifenItems[1].FindChild("num").GetComponent<TextMesh>();
		candyMesh.text = candyNum.ToString();
		TextMesh boneMesh = jifenItems[2].FindChild("num").GetComponent<TextMesh>();
		boneMesh.text = boneNum.ToString();
		
		// btnJiFen
		GameObject btnjifen = jifenTipsPanel.FindChild("Btn_jifen").gameObject;
		// The confirm button is white and clickable only when rechargePoints is at least
		// neededPoints. For example, 80 against 100 leaves it dimmed with its collider off.
		int nowPoints = ChildrenActivityMgr.i.rechargePoints;
		int needPoints = item.neededPoints;
		btnjifen.GetComponent<BoxCollider>().enabled = nowPoints >= needPoints;
		btnjifen.transform.FindChild("bg").GetComponent<UISprite>().color = 
			nowPoints >= needPoints ? Color.white : new Color(0.49019608f, 0.49019608f, 0.49019608f);
		
		jifenTipsPanel.gameObject.SetActive(true);
	}
	/// <summary>Shows the joy panel.
    /// 在签到或兑换成功后显示领取的物品
    /// 参数dic Server返回的领取物品
    /// 参数cmd 不同的cmd提示不同
    /// </summary>
	public void ShowJoyPanel(Dictionary<string,int> dic,string cmd)
    {
        // cmd "2" or "3" gives the sign-in heading plus a line built from registerDays and the
        // name of the fixed item "20910002". cmd "4" or "5" gives the exchange heading and hides
        // the cost labels. Any other cmd leaves the heading empty.
        string tips = string.Empty;
        switch (cmd)
        {
            case "2":
            case "3":
                tips = LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_QIANDAO;
                string jointId = "20910002";
                tips += "\n" + string.Format(LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_GET,
                                    ChildrenActivityMgr.i.registerDays, ItemMgr.i[jointId].name);
                break;
            case "4":
            case "5":
                tips = LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_DUIHUAN;
                for (int i = 0, cnt = duihuanMeshes.Length; i < cnt; i++)
                {
                    duihuanMeshes[i].gameObject.SetActive(false);
                }
                break;
        }
        // 具体兑换的东东嘛
        List<string> texts = new List<string>();
        // Each dic entry adds one line with its count and item name, in dictionary enumeration
        // order. A null dic adds nothing.
        if(null != dic)
        {
            foreach(string key in dic.Keys)
            {
                string str = string.Format(LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_GET,
                                    dic[key], ItemMgr.i[key].name);
                texts.Add(str);
            }
        }
        for(int i=0,cnt=texts.Count;i<cnt;i++)
        {
            tips = tips + "\n" + texts[i];
        }
        text_joyContent.text = tips;
        panelJoy.gameObject.SetActive(true);
    }

	public void RechargeCallBack()
	{
        // Opens the shop's bone page first, then closes this window, which clears _i.
        ShopUi.ActBonePage(null);
		CloseUI();
	}
	
	public void DuiHuanCallBack()
	{
        Debug.Log("DuiHuanCallBack");
		// Sends the slot and its id, and closes the popup so the labels reappear. It then disables
		// the exchange colliders until the joy panel's OK button runs or the tab is selected
		// again.
		ChildrenActivityMgr.i.SendDuiHuanMsg(duiHuanIdx, duiHuanItemId);
		CloseDuiHuan();
		SetDuiHuanBtnState(false);
	}
	
	public void CloseDuiHuan()
	{
		// Shared close path for the exchange popup. Labels are shown again only when DuiHuan is
		// the current tab.
		panelRecharge.gameObject.SetActive(false);
		if(currenPanel == CurrentPanel.DuiHuan)
		{
			for(int i=0, cnt=duihuanMeshes.Length; i<cnt; i++)
			{
				duihuanMeshes[i].gameObject.SetActive(true);
			}
		}
	}
	
	public void SetJiFenBtnState(bool isAvilable)
	{
		// Toggles the colliders of all five point items together. The items themselves stay
		// visible.
		jifen1.GetComponent<BoxCollider>().enabled = isAvilable;
		jifen2.GetComponent<BoxCollider>().enabled = isAvilable;
		jifen3.GetComponent<BoxCollider>().enabled = isAvilable;
		jifen4.GetComponent<BoxCollider>().enabled = isAvilable;
		jifen5.GetComponent<BoxCollider>().enabled = isAvilable;
	}
	
	public void SetDuiHuanBtnState(bool isAvilable)
	{
		// Same for the five exchange items. DuiHuanCallBack turns them off and the joy panel's OK
		// button or a DuiHuan tab switch turns them back on.
		duihuan1.GetComponent<BoxCollider>().enabled = isAvilable;
		duihuan2.GetComponent<BoxCollider>().enabled = isAvilable;
		duihuan3.GetComponent<BoxCollider>().enabled = isAvilable;
		duihuan4.GetComponent<BoxCollider>().enabled = isAvilable;
		duihuan5.GetComponent<BoxCollider>().enabled = isAvilable;
	}
	#endregion
}
