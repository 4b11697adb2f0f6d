/*
 * Shows the game's task pop-ups on one singleton panel: a welcome message, a task-reward list, a
 * finish panel with no content of its own, and a level-up panel with an optional share button.
 * Callers go through OpenUI, which stores a per-task or per-level confirm callback and either
 * shows the pop-up at once or loads the UI and leaves its arguments in pVals for Start to pick up.
 * Only one pop-up is shown at a time: others are queued in static lists and fields, and MouseUp
 * plays the next one when the current one is dismissed. Dismissing a pop-up runs its stored
 * callback through ExecuteFunc.
 */
using UnityEngine;
using System.Collections.Generic;
//取得奖励框UI
public class TaskComUI : BaseUI
{
	/// <summary>
	/// Set in Awake; stays null until the loaded UI object has woken, which is how OpenUI tells
	/// whether it must load the UI first.
	/// </summary>
	private static TaskComUI _i; //单例
	
	/// <summary>
	/// Keys are a TaskData.Id for task pop-ups or the level number as a string for level-up
	/// pop-ups, so both kinds share one key space; an entry is removed right after its callback
	/// runs.
	/// </summary>
	private static Dictionary<string, OkFunction> funcDict = new Dictionary<string, OkFunction>(); //弹出框确定执行的函数字典
	
	private static Dictionary<string, object> okParamDict = new Dictionary<string, object>(); //弹出框确定执行的函数参数字典
	
	/// <summary>
	/// Parallel queue with showTaskTypeList: index n of both lists describes the same waiting task
	/// pop-up, so they are always added to and removed from together.
	/// </summary>
	private static List<TaskData> saveTaskDataList = new List<TaskData>();
	
	private static List<int> showTaskTypeList = new List<int>();
	
	public static TaskComUI i // 访问BaseUI的惟一入口
	{
		get
		{
			return _i;
		}
	}
	
	/// <summary>
	/// paramVals holds [0] a TaskData (or an int level when [1] is 4), [1] the pop-up type (1
	/// welcome, 2 award, 3 finish, 4 level-up) and, for type 4 only, [2] whether sharing is
	/// allowed; a wrong element type throws an InvalidCastException.
	/// </summary>
	public static void OpenUI(OkFunction okFunc, object okParam, params object[] paramVals)
	{
		if (okFunc != null) {
			
			// For level-up the key is the level, e.g. level 10 is stored under "10", which is the
			// key ExecuteFunc later builds from nowLevel.
			if ((int)paramVals[1] == 4) {
				
				funcDict[((int)paramVals[0]).ToString()] = okFunc;
				okParamDict[((int)paramVals[0]).ToString()] = okParam;
			} else {
				
				funcDict[((TaskData)paramVals[0]).Id] = okFunc;
				okParamDict[((TaskData)paramVals[0]).Id] = okParam;
			}
		}
		
		// While the UI is being loaded (pVals already holds this UI's entry), a further request is
		// kept instead: level-ups overwrite the single pending level, while tasks append to the
		// queue that MouseUp drains.
		if (TaskComUI.i != null) {
			
			TaskComUI.i.IsAct = true;
			
			if ((int)paramVals[1] == 4) {
				
				
				TaskComUI.i.AlertLvlUp((int)paramVals[0], (bool)paramVals[2]);
			} else {
				
				TaskComUI.i.AlertMsg((TaskData)paramVals[0], (int)paramVals[1]);
			}
		} else {
			if (pVals.ContainsKey(TASK_COM_UI)) {
				
				if ((int)paramVals[1] == 4) {
					
					saveLevel = (int)paramVals[0];
					shareLevel = (bool)paramVals[2];
				} else {
					
					saveTaskDataList.Add((TaskData)paramVals[0]);
					showTaskTypeList.Add((int)paramVals[1]);
				}
			} else {
				
				// The arguments are stored under TASK_COM_UI so that Start can show the first
				// pop-up once the loaded object starts, and then remove them.
				LoadLevel(TASK_COM_UI);
				pVals[TASK_COM_UI] = paramVals;
			}
		}
	}
	
	/// <summary>
	/// Does not use this panel at all; it forwards to MsgConfirmUI with a fixed message key and the
	/// given strings.
	/// </summary>
	public static void OpenNGUI(OkFunction okFunc, object okParam, params string[] paramVals)
	{
		MsgConfirmUI.i.Alert(true, okFunc, okParam, null, null, "10323", paramVals);
	}
	
	// Called when the script instance is being loaded.
	public void Awake()
	{
		// Parents the panel to the Global object and publishes the instance that the static entry
		// points use.
		transform.parent = Global.i.transform;
		
		_i = this; //单例模式的实例化
	}
	
	public bool IsAct
	{
		get {
			return isAct;
		}
		
		// Switching off passes this to Tool.ActComp with false, then keeps the GameObject itself
		// active and asks DarkUi to restore the darkened background; switching on only sets the
		// flag.
		set {
			isAct = value;
			
			//非アクテブへ切り替え
			if (!value) {
				Tool.ActComp(false, this);
				gameObject.active = true;
				
				//ゲームオブジェクトの色を元どおりに
				DarkUi.i.Unact();
			}
		}
	}
	
	private GUIText m_btnOKText;
	private GUIText m_btnShareText;
	private GUIText txtMsg;
	private GUIText txtTitle;
	private GUIText txtRewardTxt;
	private GUIText guiAwardTitle;
	private GUIText lvlUpTitle;
	private GUIText guiWelcomeTitle;
	
	
	private GUIText lvlUpTxt;
	private GUIText lvlUpGrowupTxt;
	private GUIText lvlUpAnimTxt;
	private GUIText lvlUpAnimDesTxt;
	
	public Texture2D btnOKTt; //OK按钮
	public Texture2D btnOKDownTt; //OK按钮（按下状态）
	public Texture2D btnCloseTt; //close按钮
	public Texture2D btnCloseDownTt; //close按钮（按下状态）
	
	private GUITexture btnOK; //OK按钮GUIElement
	private GUITexture btnOKDown; //OK按钮GUIElement
	private GUITexture btnClose; //close按钮GUIElement
	private GUITexture btnCloseDown; //close按钮GUIElement
	
	private GUITexture bgWTop;
	private GUITexture bgWMid;
	private GUITexture bgWBtm;
	
	private GUITexture bgATop;
	private GUITexture bgAMid;
	private GUITexture bgABtm;
	
	public Texture2D btnShare; //分享按钮
	public Texture2D btnShareDown; //分享按钮（按下状态）
	private GUITexture guiBtnShare;
	
	public Texture2D picLvlUpBgTop;
	public Texture2D picLvlUpBgMid;
	public Texture2D picLvlUpBgBtm;
	public Texture2D picLvlUpImg;
	
	private GUITexture lvlUpTop;
	private GUITexture lvlUpMid;
	private GUITexture lvlUpBtm;
	private GUITexture lvlUpImg;
	private GUITexture lvlUpClose;
	
	/// <summary>
	/// Holds the reward-row texts that APos creates at run time so that GCText can destroy them
	/// after the award pop-up's callback has run.
	/// </summary>
	private List<GUIText> textList;
	
	private bool isAct = false;
	
	/// <summary>
	/// Left edge that centres the panel in a 960-wide layout, e.g. a 560-wide bottom picture gives
	/// (960 - 560) / 2 = 200.
	/// </summary>
	private float initX;
	
	private float freshTime;
	
	private ResInfo btnCloseInfo;
	private ResInfo btnShareInfo;
	private ResInfo lvlUpBtmInfo;
	private ResInfo lvlUpMidInfo;
	private ResInfo lvlUpTopInfo;
	private ResInfo lvlUpImgInfo;
	private ResInfo picWelcomeTitleInfo;
	private ResInfo picAwardTitleInfo;
	
	/// <summary>
	/// Level whose level-up pop-up is pending or shown; 0 means none, which MouseUp tests before
	/// replaying a level-up.
	/// </summary>
	private static int saveLevel;
	
	private static bool shareLevel;
	
	private int nowLevel;
	
	/// <summary>
	/// Type 4 only activates the object, because level-up elements are switched by SetLvlUpVisible
	/// instead.
	/// </summary>
	private void SetVisible(bool visible, int type)
	{
		// One below the 22000 depth that Start gives every panel element, so the darkening layer
		// is kept just under them.
		DarkUi.i.darkDepth = 21999f;
		
		gameObject.active = visible;
		
		switch (type)
		{
		case 1:
			WelcomeVisible(visible);
			break;
			
		case 2:
			AwardVisible(visible);
			break;
			
		case 3:
			FinishVisible(visible);
			break;
			
		case 4:
			break;
		}
	}
	
	// Use this for initialization
	public void Start()
	{
		string CANCEL_RES = "Scene/ShopRes/Shop/Close";
		btnCloseInfo = ResInfoMgr.i.GetPic(CANCEL_RES);
		
		string BTN_SHARE = "Lang/b_share";
		
		btnShareInfo = ResInfoMgr.i.GetPic(BTN_SHARE);
		
		string LVLUP_BG_BTM_RES = "Scene/SettleUI/TaskRes/award013";
		lvlUpBtmInfo = ResInfoMgr.i.GetPic(LVLUP_BG_BTM_RES);
		
		string LVLUP_BG_MID_RES = "Scene/SettleUI/TaskRes/award012";
		lvlUpMidInfo = ResInfoMgr.i.GetPic(LVLUP_BG_MID_RES);
		
		string LVLUP_BG_TOP_RES = "Scene/SettleUI/TaskRes/award011";
		lvlUpTopInfo = ResInfoMgr.i.GetPic(LVLUP_BG_TOP_RES);
		
		string LVLUP_IMG_RES = "Scene/SettleUI/TaskRes/lvupTips";
		lvlUpImgInfo = ResInfoMgr.i.GetPic(LVLUP_IMG_RES);
		
		
		string WELCOME_TITLE = "Lang/welcome_back";
		picWelcomeTitleInfo = ResInfoMgr.i.GetPic(WELCOME_TITLE);
		
		string AWARD_TITLE = "Lang/jiangli";
		picAwardTitleInfo = ResInfoMgr.i.GetPic(AWARD_TITLE);
		
		// The ResInfo h and v values are used throughout as picture width and height when placing
		// elements.
		initX = (960f - lvlUpBtmInfo.h) / 2;
		
		
		btnOK = Tool.BldGuiTt(btnOKTt, initX + 160 + 25, 140 - 10, this, "Lang/b_ok");
		
		btnOKDown = Tool.BldGuiTt(btnOKDownTt, initX + 160 + 25, 140 - 10, this, "Lang/b_ok");
		
		m_btnOKText = GameUtils.GetGUITextBtnMat(transform, "m_btnOKText", TextAnchor.MiddleCenter,
									initX + 140 + btnShareInfo.h / 2, 40 + btnShareInfo.v / 2 , LocalLang.UITxtConst.BTNOK);
		
		btnClose = Tool.BldGuiTt(btnCloseTt, initX + 180 + 220, 790, this, "Lang/close_with_bg");
		
		btnCloseDown = Tool.BldGuiTt(btnCloseDownTt, initX + 180 + 220, 790, this, "Lang/close_with_bg");
		
		m_btnShareText = GameUtils.GetGUITextBtnMat(transform, "m_btnOKText", TextAnchor.MiddleCenter,
									initX + lvlUpTopInfo.h / 2 + btnShareInfo.h / 2, btnShareInfo.v / 2 , LocalLang.UITxtConst.BTNSHARE);
		
		
		//欢迎回来
		//BTM
		bgWBtm = Tool.BldGuiTt(picLvlUpBgBtm, initX, 100, this, LVLUP_BG_BTM_RES);
		//MID
		bgWMid = Tool.BldGuiTt(picLvlUpBgMid, initX, lvlUpBtmInfo.v, this, LVLUP_BG_MID_RES);
		//TOP
		bgWTop = Tool.BldGuiTt(picLvlUpBgTop, initX, 120, this, LVLUP_BG_TOP_RES);
		
		guiWelcomeTitle = GameUtils.GetGUITextBtnMat(transform, "lvlUpTitle", TextAnchor.MiddleCenter,
									initX + lvlUpTopInfo.h / 2, 100 + picAwardTitleInfo.h / 2, LocalLang.UITxtConst.WELCOMEBACK);
		
		guiAwardTitle = GameUtils.GetGUITextBtnMat(transform, "lvlUpTitle", TextAnchor.MiddleCenter,
									initX + lvlUpTopInfo.h / 2, 100 + picAwardTitleInfo.h / 2, LocalLang.UITxtConst.BTNGETBONUS);
		
		txtMsg = FontTool.GetGUITextTC(this, initX + lvlUpTopInfo.h / 2, lvlUpTopInfo.v + 10);
		
		txtTitle = FontTool.GetGUITextTC(this, initX + lvlUpTopInfo.h / 2, 640 - lvlUpTopInfo.v - 5);
		
		txtRewardTxt = FontTool.GetGUITextTC(this, initX + lvlUpTopInfo.h / 2, 640 - lvlUpTopInfo.v - 5 - 48);
		
		
		//奖励
		//BTM
		bgABtm = Tool.BldGuiTt(picLvlUpBgBtm, initX, 100, this, LVLUP_BG_BTM_RES);
		//MID
		bgAMid = Tool.BldGuiTt(picLvlUpBgMid, initX, lvlUpBtmInfo.v, this, LVLUP_BG_MID_RES);
		//TOP
		bgATop = Tool.BldGuiTt(picLvlUpBgTop, initX, 100, this, LVLUP_BG_TOP_RES);
		
		guiBtnShare = Tool.BldGuiTt(btnShare, initX + lvlUpTopInfo.h / 2 , 0, this, BTN_SHARE);
		
		
		lvlUpTop = Tool.BldGuiTt(picLvlUpBgTop, this, LVLUP_BG_TOP_RES);
		
		lvlUpMid = Tool.BldGuiTt(picLvlUpBgMid, this, LVLUP_BG_MID_RES);
		
		lvlUpBtm = Tool.BldGuiTt(picLvlUpBgBtm, this, LVLUP_BG_BTM_RES);

		lvlUpTitle = GameUtils.GetGUITextBtnMat(transform, "lvlUpTitle", TextAnchor.MiddleCenter, 0, 0, LocalLang.UITxtConst.ZHUHENI);
		
		
		
		
		lvlUpImg = Tool.BldGuiTt(picLvlUpImg, initX + 100, 320, this, LVLUP_IMG_RES);
		
		lvlUpClose = Tool.Inst<GUITexture>(btnClose);
		
		lvlUpTxt = FontTool.GetGUITextCC(this);

		lvlUpGrowupTxt = FontTool.GetGUITextCC(this);
		
		lvlUpAnimTxt = FontTool.GetGUITextTC(this);
		
		lvlUpAnimDesTxt = GameUtils.GetGUITextOrgMat(transform, "lvlUpAnimDesTxt", TextAnchor.MiddleLeft);
		
		// All panel elements get depth 22000; APos later puts the item icons and reward texts at
		// 22010.
		Tool.DepthComp(22000f,
						bgWMid, bgWBtm, bgWTop,
						bgABtm, bgAMid, bgATop,
						guiWelcomeTitle, guiAwardTitle,
						btnClose, btnCloseDown,
						btnOK, btnOKDown, m_btnOKText,
						txtMsg, txtTitle, txtRewardTxt,
						lvlUpTop, lvlUpBtm, lvlUpMid, lvlUpTitle, lvlUpImg, lvlUpTxt, lvlUpGrowupTxt, lvlUpAnimTxt, lvlUpAnimDesTxt,
						lvlUpClose, guiBtnShare, m_btnShareText);
		
		textList = new List<GUIText>();
		
		// These flags are static, so each Start clears any busy state left over from an earlier
		// instance before the first pop-up is shown.
		levelUp = false;
		
		showTask = false;
		
		// Hides everything first, so only the elements switched on by the AlertMsg or AlertLvlUp
		// call below become visible.
		IsAct = false;
		
		// Relies on OpenUI having stored this entry before the load finished; RemoveData then
		// clears it so that later OpenUI calls reach the live instance.
		if ((int)pVals[TASK_COM_UI][1] == 4)
		{
			
			AlertLvlUp((int)pVals[TASK_COM_UI][0], (bool)pVals[TASK_COM_UI][2]);
		}
		else
		{
			AlertMsg((TaskData)pVals[TASK_COM_UI][0], (int)pVals[TASK_COM_UI][1]);
		}
		
		RemoveData(TASK_COM_UI);
	}

	/// <summary>
	/// True while a task pop-up is on screen; together with levelUp it decides whether new requests
	/// are shown or queued.
	/// </summary>
	private static bool showTask = false;

	private TaskData nowTask = null;

	/// <summary>
	/// Either queues the task or shows it at once, choosing the layout by type; type 2 ends early,
	/// with the panel hidden, when TaskManager has no TaskProp for the id.
	/// </summary>
	public void AlertMsg(TaskData taskData, int type)
	{
		Debug.Log("task id:" + taskData.Id + "    type: " + type);
		
		// A task that arrives while any pop-up is up goes to the back of the queue with its type,
		// and is shown later by MouseUp.
		if (showTask || levelUp)
		{
			saveTaskDataList.Add(taskData);
			
			showTaskTypeList.Add(type);
		}
		else
		{
			showTask = true;
			nowTask = taskData;

			SoundManager.Instance.PlaySound("task",false);
			switch (type)
			{
			case 1:
				string content = TaskManager.GetTaskContent(taskData.Id, 
					new string[] { DataFactory.MyGameData.Name });
				
				// Wraps the welcome text at 32, and the number of resulting lines sets the panel
				// height in WPosi.
				string[] contentArr = Tool.BreakLines(content, 32);
				
				string taskContent = Tool.Concat(contentArr);
				
				txtMsg.text = taskContent;
				
				WPosi(contentArr.Length);
				
				break;
				
			case 2:
				TaskProp taskPropData = TaskManager.GetTask(taskData.Id);
				
				if (taskPropData == null)
				{
					showTask = false;
					IsAct = false;
					return;
				}
				
				string item = taskPropData.item;

				string[] itemArr = null;
				
				// An empty item string leaves itemArr null, which APos treats as zero item rows.
				if (!CommonUtils.IsEmpty(item))
				{
					
					itemArr = item.Split(',');
				}
				
				APos(taskPropData.Id, taskPropData.name, itemArr, 
					taskPropData.RMB, taskPropData.money, taskPropData.exp, taskPropData.rewardTxt);
				
				break;

			case 3:
				FPos(1);
				break;
			}
		}
	}
	
	
	/// <summary>
	/// True while the level-up panel is on screen; reset by every MouseUp path that dismisses a
	/// pop-up.
	/// </summary>
	private static bool levelUp = false;
	
	
	/// <summary>
	/// Always records the level and share flag first, so a level-up that arrives while a task is
	/// shown is kept and replayed by MouseUp; a second such call replaces the first.
	/// </summary>
	public void AlertLvlUp(int level, bool share)
	{
		saveLevel = level;
		
		shareLevel = share;
		
		if (showTask)
		{
			return;
		}
		
		levelUp = true;
		
		nowLevel = level;

		SetLvlUpVisible(true);
		
		float gH = Cons.hGameH;
		
		float gV = Cons.hGameV;
		
		// x is the panel's left edge: half of the top picture's width to the left of the centre
		// gH, less 5.
		float x = gH - lvlUpTopInfo.h / 2 - 5;
		
		
		float imgHeight = 0;
		
		float imgTopOffset = 70;

		float imgBtmOffset = 0;
				
		// Levels 10, 15, 20 and 25 get an extra 140 of height for the growth text added further
		// down.
		if (level == 10 || level == 15 || level == 20 || level == 25)
		{
			imgHeight = 140;
		}
		
		string name = null;
		
		BehavBaseData behavBaseData = null;
		
		if (BehavBase.lvlBehavDict.ContainsKey(level))
		{
			
			behavBaseData = BehavBase.lvlBehavDict[level];
			name = behavBaseData.Img;
			
			if (!CommonUtils.IsEmpty(name))
			{
				// A level with a behaviour image adds 190 for the unlock text and description.
				imgBtmOffset = 190;
			}
		}
		
		// Example: level 10 with a behaviour image gives 140 + 70 + 190 = 400 plus the bottom, top
		// and share-button heights.
		float totalHeight = imgHeight + imgTopOffset + imgBtmOffset
			+ lvlUpBtmInfo.v + lvlUpTopInfo.v + btnShareInfo.v;
		
		
		// Despite its name this is the panel's top edge, so the panel spans gV - totalHeight / 2
		// to gV + totalHeight / 2.
		float centerY = gV + totalHeight / 2;
		
		
		Tool.GuiEHV(lvlUpTop, x, centerY - lvlUpTopInfo.v);
		
		
		Tool.GuiEHV(lvlUpMid, x, centerY - totalHeight + lvlUpBtmInfo.v);
		
		// The middle picture is stretched to fill what the top and bottom pictures leave, starting
		// right above the bottom piece.
		Tool.GuiTtV(lvlUpMid, totalHeight - lvlUpTopInfo.v - lvlUpBtmInfo.v);
		
		
		Tool.GuiEHV(lvlUpBtm, x, centerY - totalHeight);


		// The share button shows only when the platform supports sharing and the caller passed
		// share as true; otherwise it is hidden.
		if (SwithPlat.IsShare())
		{
			Tool.GuiEHV(guiBtnShare, x + lvlUpTopInfo.h / 2 - btnShareInfo.h / 2, centerY - totalHeight + lvlUpBtmInfo.v - 15);
			
			Tool.GuiEHV(m_btnShareText, x + lvlUpTopInfo.h / 2, centerY - totalHeight + lvlUpBtmInfo.v - 15 + btnShareInfo.v / 2);
			Tool.ActComp(share, guiBtnShare, m_btnShareText);
		}
		else
		{
			Tool.ActComp(false, guiBtnShare, m_btnShareText);
		}

		
		Tool.GuiEHV(lvlUpTitle, gH, centerY - lvlUpTopInfo.v / 2);
		
		Tool.GuiEHV(lvlUpImg, gH - 180, centerY - lvlUpTopInfo.v / 2 - 140);
		
		Tool.GuiEHV(lvlUpTxt, gH, centerY - lvlUpTopInfo.v / 2 - 180);

		
		lvlUpTxt.text = LocalLang.TaskConst.LVL_UP_TXT + level;
		
		// SetLvlUpVisible has just switched every level-up text on, so the growth text and, below,
		// the unlock texts must be switched off again when they do not apply.
		if ((level == 10 || level == 15 || level == 20 || level == 25))
		{
			Tool.GuiEHV(lvlUpImg, gH - 180, centerY - lvlUpTopInfo.v / 2 - 140);
			
			Tool.GuiEHV(lvlUpTxt, gH, centerY - lvlUpTopInfo.v / 2 - 180);
			
			Tool.GuiEHV(lvlUpGrowupTxt, gH, centerY - lvlUpTopInfo.v / 2 - 285);

			lvlUpGrowupTxt.text = LocalLang.TaskConst.LVL_UP_GROWUP_TXT;
		}
		else
		{
			lvlUpGrowupTxt.gameObject.active = false;
		}
		
		if (!CommonUtils.IsEmpty(name))
		{
			float topY = imgBtmOffset - 8 + btnShareInfo.v - 130;
			
			
			Tool.GuiEHV(lvlUpAnimTxt, gH, centerY - totalHeight + lvlUpBtmInfo.v + topY);
			
			string[] labels = Tool.BreakLines(LocalLang.TaskConst.LVL_UP_ANIM_TXT, 38);
			
			lvlUpAnimTxt.text = Tool.Concat(labels);
			
			// Each wrapped line of the unlock text beyond the first moves the description 30
			// lower, e.g. three lines give 60.
			Tool.GuiEHV(lvlUpAnimDesTxt, gH - 205, centerY - totalHeight + lvlUpBtmInfo.v 
							+ btnShareInfo.v
							- 30 * (labels.Length - 1) + lvlUpImgInfo.v / 2 - 75);
			
			string[] desLabels = Tool.BreakLines(behavBaseData.Des, 34);
			
			lvlUpAnimDesTxt.text = Tool.Concat(desLabels);
			
		}
		else
		{
			lvlUpAnimTxt.gameObject.active = false;
			
			lvlUpAnimDesTxt.gameObject.active = false;
		}
		
		// Puts the close button at the top-right corner of the panel.
		Tool.GuiEHV(lvlUpClose, x + lvlUpTopInfo.h - btnCloseInfo.h + 10, centerY - btnCloseInfo.v + 25);
	}
	
	
	/// <summary>
	/// Covers every level-up element except the share button and its label, whose visibility
	/// AlertLvlUp sets on its own.
	/// </summary>
	private void SetLvlUpVisible(bool visible)
	{
		
		lvlUpTop.gameObject.active = visible;
		
		lvlUpMid.gameObject.active = visible;
		
		lvlUpBtm.gameObject.active = visible;
		
		lvlUpTitle.gameObject.active = visible;
		
		lvlUpImg.gameObject.active = visible;
		
		lvlUpTxt.gameObject.active = visible;

		lvlUpGrowupTxt.gameObject.active = visible;

		lvlUpAnimTxt.gameObject.active = visible;

		lvlUpClose.gameObject.active = visible;

		lvlUpAnimDesTxt.gameObject.active = visible;
	}
	
	
	//欢迎界面位置设置
	private void WPosi(int len)
	{
		// Sizes the welcome panel around the vertical centre gV from the number of wrapped text
		// lines.
		int space = 24;
		
		float gV = Cons.hGameV;
		
		// Example: 3 lines give 24 * 3 + 20 plus the share-button height as the message height.
		float msgHeight = space * len + btnShareInfo.v + 20;
		
		Tool.GuiEV(bgWMid, gV - msgHeight / 2);
		
		float bottomY = gV - lvlUpBtmInfo.v - msgHeight / 2;
		Tool.GuiEV(bgWBtm, bottomY);
		Tool.GuiEV(bgWTop, gV + msgHeight / 2 + 50);
		
		Tool.GuiEV(guiWelcomeTitle, gV + msgHeight / 2 + 5 + picWelcomeTitleInfo.v / 2);
		
		Tool.GuiEV(txtMsg, gV + msgHeight / 2 - 10);
		
		Tool.GuiEV(btnOK, bottomY + lvlUpBtmInfo.v - 20);
		
		Tool.GuiEV(m_btnOKText, bottomY + lvlUpBtmInfo.v + btnShareInfo.v / 2 - 40);
		
		Tool.GuiEV(btnOKDown, bottomY + lvlUpBtmInfo.v - 20);
		
		// The middle picture is stretched to the message height plus another button height and 20,
		// reaching past the message block to cover the OK button.
		Tool.GuiTtV(bgWMid, msgHeight + btnShareInfo.v + 20);
		
		SetVisible(true, 1);
	}
	
	
	private void WelcomeVisible(bool visible)
	{
		
		bgWBtm.gameObject.active = visible;
		
		bgWMid.gameObject.active = visible;
		
		bgWTop.gameObject.active = visible;
		
		txtMsg.gameObject.active = visible;
		
		btnOK.gameObject.active = visible;
		
		m_btnOKText.gameObject.active = visible;
		
		// The pressed OK picture always starts hidden; MouseDown and MouseUp swap it with the
		// normal one.
		btnOKDown.gameObject.active = false;
		
		guiWelcomeTitle.gameObject.active = visible;
	}
	
	
	//奖励界面位置设置
	private void APos(string id, string titile, string[] items, int rmb, int money, int exp, string rewardTxt)
	{
		// Sizes the award panel from the reward rows, places the texts, creates an icon and name
		// for each item, and then shows the award elements.
		int feeSize = 0;
		
		int itemSize = 0;
		
		if (items != null)
		{
			itemSize = items.Length;
		}
		
		if (rmb > 0)
		{
			
			feeSize++;
		}
		
		if (money > 0)
		{
			
			feeSize++;
		}
		
		if (exp > 0)
		{
			
			feeSize++;
		}
		
		// The reward text is wrapped at 20 characters; each resulting line counts as one extra
		// text row in the height.
		int rewardTxtNum = 0;
		
		if (!CommonUtils.IsEmpty(rewardTxt))
		{
			string[] rewardTxtArr = Tool.BreakLines(rewardTxt, 20);
			
			rewardTxtNum = rewardTxtArr.Length;
			
			txtRewardTxt.text = Tool.Concat(rewardTxtArr);
		}
		else
		{
			txtRewardTxt.text = string.Empty;
		}
		
		float space = 30;

		float itemHeight = 128;
		
		float gV = Cons.hGameV;
		
		
		// feeSize counts rmb, money and exp only when each is above 0, and 2 more rows are
		// reserved for the title and spacing; each item adds 128.
		float msgHeight = space * lvlUpMidInfo.v * (feeSize + 2 + rewardTxtNum) + itemSize * itemHeight;
		
		// Shifts the whole block by half the height difference between the top and bottom pictures
		// so that it looks balanced between them.
		float offset = ((lvlUpTopInfo.v - lvlUpBtmInfo.v)) / 2;
		
		float bottomY = gV - lvlUpBtmInfo.v - msgHeight / 2 - offset;
		
		if (SwithPlat.IsShare())
		{
			// Only this one task id gets a share button; its height is added to the panel and the
			// bottom edge is computed again.
			if (id == "10017")
			{
				msgHeight += btnShareInfo.v;
				
				bottomY = gV - lvlUpBtmInfo.v - msgHeight / 2 - offset;
				
				Tool.ActComp(true, guiBtnShare, m_btnShareText);

				Tool.GuiEHV(guiBtnShare, initX + lvlUpTopInfo.h / 2 - btnShareInfo.h / 2, bottomY + lvlUpBtmInfo.v);
				
				Tool.GuiEHV(m_btnShareText, initX + lvlUpTopInfo.h / 2, bottomY + lvlUpBtmInfo.v + btnShareInfo.v / 2);
			}
			else
			{
				Tool.ActComp(false, guiBtnShare, m_btnShareText);
			}
		}
		else
		{
			Tool.ActComp(false, guiBtnShare, m_btnShareText);
		}
		
		
		Tool.GuiEV(bgAMid, gV - msgHeight / 2 - offset);

		Tool.GuiEV(bgABtm, bottomY);
		
		Tool.GuiEV(bgATop, gV + msgHeight / 2 - 0 - offset);
		
		Tool.GuiEV(guiAwardTitle, gV + msgHeight / 2 - offset + 5 + picAwardTitleInfo.v / 2);
		
		Tool.GuiEV(btnClose, gV + msgHeight / 2 + lvlUpTopInfo.v - btnCloseInfo.v - offset + 40);
		
		Tool.GuiEV(btnCloseDown, gV + msgHeight / 2 + lvlUpTopInfo.v - btnCloseInfo.v - offset + 40);
		
		Tool.GuiTtV(bgAMid, msgHeight);
		
		txtTitle.text = LocalLang.CommConst.TASK_COMPLETE_PREFIX + ": " + titile;
		
		Tool.GuiEV(txtTitle, gV + msgHeight / 2 - offset);

		Tool.GuiEV(txtRewardTxt, gV + msgHeight / 2 - space - offset);

		
		// Vertical space taken by the reward text lines, used to push the item and currency rows
		// below them.
		float rewardTxtHeight = rewardTxtNum * space;
		
		int num = 0;
		
		if (items != null)
		{
			foreach (string itemId in items)
			{
				// Item row num (counted from 0) has its icon one item height plus 10 lower than
				// its name text, so icon and name line up in the same row.
				GUITexture guiTexture = 
					Store.i.GetIcon(itemId, initX + 70, gV 
					                + msgHeight / 2 
					                - (num + 1) * itemHeight - space - rewardTxtHeight - offset + 10,
					                Global.i.itemTier);
				
				Tool.DepthComp(22010f, guiTexture);
				
				// Item names are looked up through ItemMgr by id; an id missing there is not
				// handled here.
				GUIText name = FontTool.GetGUITextCC(this, initX + 240, gV + msgHeight / 2 - num * itemHeight - 20 - space - rewardTxtHeight - offset,
											  ItemMgr.i[itemId].name);
				
				name.name = "itemText";
				
				Tool.DepthComp(22010f, name);
				
				ItemManager.AddAwardPic(guiTexture);
				
				textList.Add(name);
				
				num++;
			}
		}
		
		// Currency rows are spaced at 32 instead of 30, and numTxt starts at 1 so that the first
		// row sits one spacing below the last item.
		space += 2;
		
		int numTxt = 1;
		
		if (rmb > 0)
		{
			GUIText name = FontTool.GetGUITextCC(this, initX + 70, gV + msgHeight / 2 - num * itemHeight - numTxt * space - rewardTxtHeight - offset,
											  LocalLang.CommConst.STR_BONE  +": " + rmb.ToString());
			
			name.name = "itemText";
			
			Tool.DepthComp(22010f, name);
			
			numTxt++;
			
			textList.Add(name);
		}
		
		if (money > 0)
		{
			GUIText name = FontTool.GetGUITextCC(this, initX + 70, gV + msgHeight / 2 - num * itemHeight - numTxt * space 
				- rewardTxtHeight
				- offset,
											  LocalLang.CommConst.STR_MONEY + ": " + money.ToString());
			
			name.name = "itemText";
			
			Tool.DepthComp(22010f, name);
			
			numTxt++;
			
			textList.Add(name);
		}
		
		if (exp > 0)
		{
			GUIText name = FontTool.GetGUITextCC(this, initX + 70, gV + msgHeight / 2 - num * itemHeight - numTxt * space 
				- rewardTxtHeight - offset,
											  LocalLang.CommConst.STR_EXP + ": " + exp.ToString());
			
			name.name = "itemText";
			
			Tool.DepthComp(22010f, name);
			
			numTxt++;
			
			textList.Add(name);
		}
		
		// The created icons and texts stay in textList and ItemManager until GCText runs after
		// this task's callback.
		SetVisible(true, 2);
		
	}
	
	
	//奖励界面可视化设置
	private void AwardVisible(bool visible)
	{
		
		bgABtm.gameObject.active = visible;
		
		bgAMid.gameObject.active = visible;
		
		bgATop.gameObject.active = visible;
		
		txtTitle.gameObject.active = visible;
		
		txtRewardTxt.gameObject.active = visible;
		
		btnClose.gameObject.active = visible;
		
		btnCloseDown.gameObject.active = false;
		
		guiAwardTitle.gameObject.active = visible;
	}
	
	/// <summary>
	/// The length argument is ignored; FinishVisible has no elements, so the finish type only
	/// activates the object.
	/// </summary>
	private void FPos(int len)
	{
		SetVisible(true, 3);
	}
	
	//完成界面可视化设置
	private void FinishVisible(bool visible)
	{
		
	}
	
	/// <summary>
	/// Pressing swaps each button to its pressed picture; its label text counts as the button, and
	/// the share button changes texture instead of swapping objects.
	/// </summary>
	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		if (guiE == btnOK || guiE == m_btnOKText)
		{
			Tool.ActComp(true, btnOKDown);
			Tool.ActComp(false, btnOK);
		}
		else if (guiE == btnClose)
		{
			Tool.ActComp(true, btnCloseDown);
			Tool.ActComp(false, btnClose);
		}
		else if (guiE == guiBtnShare || guiE == m_btnShareText)
		{
			guiBtnShare.texture = btnShareDown;
		}
	}
	
	/// <summary>
	/// Runs and removes the callback for whichever pop-up is active: task by Id, level-up by level
	/// string; with no entry it does nothing.
	/// </summary>
	private void ExecuteFunc()
	{
		if (showTask)
		{
			// Award rows are cleared only here, and only when a callback was registered for this
			// task.
			if (nowTask != null && funcDict.ContainsKey(nowTask.Id))
			{
				funcDict[nowTask.Id](okParamDict[nowTask.Id]);
				
				funcDict.Remove(nowTask.Id);
				okParamDict.Remove(nowTask.Id);
				
				GCText();
			}
		}
		else if (levelUp && funcDict.ContainsKey(nowLevel.ToString()))
		{
			funcDict[nowLevel.ToString()](okParamDict[nowLevel.ToString()]);
			
			funcDict.Remove(nowLevel.ToString());
			okParamDict.Remove(nowLevel.ToString());
		}
	}
	
	/// <summary>
	/// Every dismiss path runs the callback, clears the busy flags and shows the next queued task;
	/// pending tasks come before a pending level-up.
	/// </summary>
	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		if (guiE == btnOK || guiE == btnClose || guiE == m_btnOKText)
		{
			if (guiE == btnClose)
			{
				Tool.ActComp(true, btnClose);
				Tool.ActComp(false, btnCloseDown);
			}
			else
			{
				Tool.ActComp(true, btnOK);
				Tool.ActComp(false, btnOKDown);
			}
			
			IsAct = false;
			
			// The flags are cleared only after ExecuteFunc, which needs showTask or levelUp to
			// choose the right callback key.
			ExecuteFunc();
			
			levelUp = false;
			showTask = false;
			
			// Takes the oldest queued task; AlertMsg now sees no busy flag and shows it straight
			// away.
			if (saveTaskDataList.Count > 0)
			{
				AlertMsg(saveTaskDataList[0], showTaskTypeList[0]);
				
				saveTaskDataList.RemoveAt(0);
				showTaskTypeList.RemoveAt(0);
			}
			else if (saveLevel != 0)
			{
				// A level-up deferred behind a task is shown now; saveLevel stays set until the
				// level-up panel is closed or shared.
				AlertLvlUp(saveLevel, shareLevel);
			}
		}
		else if (guiE == lvlUpClose)
		{
			// Closing a level-up shows the milestone message and drops the pending level; only
			// queued tasks are replayed afterwards.
			ExecuteFunc();
			
			ShowMsg(saveLevel);
			
			levelUp = false;
			saveLevel = 0;
			IsAct = false;
			showTask = false;
			
			if (saveTaskDataList.Count > 0)
			{
				AlertMsg(saveTaskDataList[0], showTaskTypeList[0]);
				
				saveTaskDataList.RemoveAt(0);
				showTaskTypeList.RemoveAt(0);
			}
		}
		else if (guiE == guiBtnShare || guiE == m_btnShareText)
		{
			guiBtnShare.texture = btnShare;
			
			if (showTask)
			{
				// Sharing from a task pop-up posts a platform feed with the player's nickname,
				// then continues the same way as OK.
				IPlatform.IPlat.PublishFeed("guide_end", new string[] { DataFactory.MyUserData.NickName });
				
				ExecuteFunc();
				
				levelUp = false;
				showTask = false;
				
				if (saveTaskDataList.Count > 0)
				{
					AlertMsg(saveTaskDataList[0], showTaskTypeList[0]);
					
					saveTaskDataList.RemoveAt(0);
					showTaskTypeList.RemoveAt(0);
				}
				else if (saveLevel != 0)
				{
					AlertLvlUp(saveLevel, shareLevel);
				}
			}
			else
			{
				// Feeds are only sent from level 9 up: growth levels 10, 15, 20 and 25 come first,
				// and any other level with a behaviour entry sends an unlock feed.
				if (saveLevel >= 9)
				{
					// Reads the stored callback parameter before ExecuteFunc removes it below;
					// reversing this order would always give null.
					GameData gameData = okParamDict.ContainsKey(saveLevel.ToString()) ? (GameData)okParamDict[saveLevel.ToString()] : null;
					
					if (gameData != null && (saveLevel == 10 || saveLevel == 15 || saveLevel == 20 || saveLevel == 25))
					{
						IPlatform.IPlat.PublishFeed("dog_growup", new string[] { gameData.Name });
					}
					else if (gameData != null && BehavBase.lvlBehavDict.ContainsKey(saveLevel))
					{
						IPlatform.IPlat.PublishFeed("active_unlock", new string[] { gameData.Name, saveLevel.ToString() });
					}
					
					if (SwithPlat.IsOPPO())
					{
						((AndroidOppoPlatform)IPlatform.IPlat).SetTopRank(saveLevel);
					}
					
					ShowMsg(saveLevel);
				}
				
				ExecuteFunc();
				
				// Cleared after ExecuteFunc because the level callback is found through nowLevel,
				// which this reset does not touch.
				saveLevel = 0;
				levelUp = false;
				IsAct = false;
				showTask = false;
				
				if (saveTaskDataList.Count > 0)
				{
					AlertMsg(saveTaskDataList[0], showTaskTypeList[0]);
					
					saveTaskDataList.RemoveAt(0);
					showTaskTypeList.RemoveAt(0);
				}
			}
		}
	}
	
	/// <summary>
	/// Only levels 10, 15, 18 and 25 show a follow-up message; every other level shows nothing.
	/// </summary>
	private void ShowMsg(int lvl)
	{
		if (lvl == 10)
		{
			MsgConfirmUI.i.Alert("10111", new string[0]);
		}
		else if (lvl == 15)
		{
			MsgConfirmUI.i.Alert("10112", new string[0]);
		}
		else if (lvl == 18)
		{
			MsgConfirmUI.i.Alert("10113", new string[0]);
		}
		else if (lvl == 25)
		{
			MsgConfirmUI.i.Alert("10114", new string[0]);
		}
	}
	
	private void GCText()
	{
		// Destroys the created reward texts from the back, then empties the list so that the next
		// award pop-up starts clean.
		for (int index = textList.Count - 1; index >= 0; index--)
		{
			Tool.Destroy(textList[index]);
		}
		
		textList.Clear();
		
		// Plays the effect on the award icons registered with ItemManager in APos.
		ItemManager.PlayAwardEffect();
	}
}
