/*
 * A single-instance dialog built from GUITexture and GUIText elements that can show one of several
 * modes, chosen by the integer in the first parameter. OpenUI reuses the live instance, or loads
 * the BABY_UI level and stores the parameters in pVals for Start. Start builds every element once
 * and layers it by depth; ShowUI then hands off to the Show method for the mode, which places and
 * activates only what that mode needs. Update runs the progress bar for TYPE_XXOO or TYPE_BABY and
 * eases the scrolling dog list. The mouse handlers from BaseUI swap pressed textures, store the
 * selected row in sltType and, on release, send a message or switch to another mode. Setting IsAct
 * to false ends the instance through GC.
 */
using UnityEngine;

public class BabyUI : BaseUI {
	/// <summary>
	/// Source textures assigned from outside; Start turns them into private GUI elements. Each
	/// "Down" variant is swapped in by MouseDown and the normal texture is restored by MouseUp.
	/// </summary>
	public Texture2D picTop;
	public Texture2D picBtm;
	public Texture2D picMid;

	public Texture2D picBtnSend;
	public Texture2D picBtnSendDown;

	public Texture2D picFlower;

	GUIText txtBtnSend;

    GUIText txtTtl;

	public Texture2D picSltBg;
	public Texture2D picSlt;

	public Texture2D picBtnXXOO;
	public Texture2D picBtnXXOODown;

	public Texture2D picBtnAddRate;


	public Texture2D picBarBGL;
	public Texture2D picBarBGM;
	public Texture2D picBarBGR;
	
	public Texture2D picBarFL;
	public Texture2D picBarFM;
	public Texture2D picBarFR;

	public Texture2D picClose;
	public Texture2D picCloseDown;

	public Texture2D picBtnOK;
	public Texture2D picBtnOKDown;

	public Texture2D picBtnBack;
	public Texture2D picBtnBackDown;

	GUIText txtBtnOK;
	GUIText txtBtnBack;

	public Texture2D picVisit;
	public Texture2D picVisitDown;

	public Texture2D picInputBG;
	public Texture2D picDesBG;
	public Texture2D picBabyTt;
	GUITexture guiBaby;

	public Texture2D picJiantou;
	GUITexture guiJiantou;

	public Texture2D picBtnSysBk;
	public Texture2D picBtnSysBkDown;
	GUITexture guiBtnSysBk;

	public Texture2D picBtnLater;
	public Texture2D picBtnLaterDown;
	GUITexture guiBtnLater;

	/// <summary>
	/// Size records for resource paths; only their h and v values are read, to lay out the panel
	/// pieces and buttons.
	/// </summary>
	ResInfo picTopInfo;
	ResInfo picBtmInfo;
	ResInfo picReqTitleInfo;
	ResInfo picBtnSendInfo;
	ResInfo picBtnXXOOInfo;
	ResInfo picBarInfo;
	ResInfo picCloseInfo;

	GUITexture guiTop;
	GUITexture guiMid;
	GUITexture guiBtm;
	GUITexture guiFlower;

	/// <summary>
	/// One-pixel coloured textures that are stretched into fill panels by the REQ and ACCEPT views.
	/// </summary>
	GUITexture guiMidFTop;
	GUITexture guiMidFBtm;

	/// <summary>
	/// Full-screen 960 by 640 one-pixel background; ShowXXOOUI and ShowBabyUI each set its colour
	/// again before showing it.
	/// </summary>
	GUITexture guiXXOOBG;

	GUITexture guiBtnSend;
	GUITexture guiBtnXXOO;

	GUITexture guiBtnAddRate;
	GUIText txtRate;
	GUIText txtRateDes;

	GUITexture guiBarBGL;
	GUITexture guiBarBGM;
	GUITexture guiBarBGR;
	GUITexture guiBarFL;
	GUITexture guiBarFM;
	GUITexture guiBarFR;

	GUITexture guiClose;

	GUITexture guiBtnOK;
	GUITexture guiBtnBack;

	GUITexture guiShowPic;

	/// <summary>
	/// Selection frames. Start makes two for the two-choice views, and ShowSysBkUI replaces the
	/// array with one frame per listed dog. A frame's index in this array is what MouseDown turns
	/// into sltType.
	/// </summary>
	GUITexture[] guiSltBgArr;
	GUITexture guiSlt;

	GUITexture guiNameBG;

	GUITexture guiDesBG;

	GUIText txtDesTip;
	GUIText txtDes;
	GUIText txtSltTitle;
	GUIText txtTar;
    GUIText txtMe;

	GUIText txtSltTop;
	GUIText txtSltBtm;

	GUIText txtNameDes;

    /// <summary>
    /// Current mode, one of the TYPE_ constants. Start and ShowUI set it; OnGUI, Update and every
    /// mouse handler branch on it.
    /// </summary>
    int type;

    /// <summary>
    /// Values passed as the first element of OpenUI's parameters; each one picks a Show method in
    /// ShowUI.
    /// </summary>
    public const int TYPE_REQ = 1;
    public const int TYPE_ACCEPT = 2;
    public const int TYPE_XXOO = 3;
    public const int TYPE_BABY = 4;
    public const int TYPE_SLT_BABY = 5;
    public const int TYPE_NAME = 6;
    public const int TYPE_GET_BABY = 7;
    public const int TYPE_GET_BABY_NAME = 8;
    public const int TYPE_SEND = 9;
    public const int TYPE_INPUT_CODE = 10;
    public const int TYPE_SYS_BK = 11;
    public const int TYPE_ONLY_ONE = 12;
    public const int TYPE_BEAUTY = 13;
    public const int TYPE_VST_CARE = 14;

    /// <summary>
    /// Static dog ids that ShowReqUI sets from the two looked-up GameData records; releasing the
    /// send button puts them in message "100".
    /// </summary>
    static int tDogId;
    static int dogId;

	InterData interData;
	/// <summary>
	/// Becomes true once the XXOO bar run has ended, by filling or by emptying, so that
	/// FreshXXOOBar sends its message only once.
	/// </summary>
	bool result = false;

	/// <summary>
	/// Extra height added above the bottom piece when placing the fill panels, for example
	/// picBtmInfo.v + 50.
	/// </summary>
	float midFAddY = 50;

	/// <summary>
	/// True until the first release of the XXOO button starts the bar. The add-rate alert in
	/// MouseDown is offered only while it is still true.
	/// </summary>
	bool first = true;
	/// <summary>
	/// Selected row. REQ stores 1 or 2 (frame index plus one). SLT_BABY and the list modes store a
	/// 0-based index into dogIdArr and the head arrays. GET_BABY_NAME works it out from the baby
	/// state.
	/// </summary>
	int sltType = 1;

	/// <summary>
	/// OnGUI draws the text field only after ShowNameUI or ShowInputCodeUI has set this.
	/// </summary>
	bool isOnGUI;

	BabyData babyData;
	bool needName;
	/// <summary>
	/// Optional third parameter of the baby views. Together with the baby's owner and state, it
	/// decides whether the user goes on to name the baby.
	/// </summary>
	bool isNOWSlt;

	/// <summary>
	/// Bar progress from 0 to 100, shared by the XXOO and BABY bars; ShowUI sets it back to 0 for
	/// each new mode.
	/// </summary>
	float val;

	float itemHeight;
	bool isFirst;

	bool isAct;
	/// <summary>
	/// Setting this in either direction first calls Tool.ActComp(false, this) and then sets the
	/// GameObject's active state. Setting false runs GC, raises MsgManager's alertFlag and releases
	/// the dark overlay. Setting true puts the overlay depth at 19999, just below the 20000 layer
	/// Start gives the backing panels.
	/// </summary>
	public bool IsAct {
		get {
			return isAct;
		}
		set {
			isAct = value;
			Tool.ActComp(false, this);
            gameObject.SetActive(value);
			
			if(!isAct) {
				GC ();
				MsgManager.Instance.alertFlag = true;
				DarkUi.i.Unact();
			}
			else {
				DarkUi.i.darkDepth = 19999;
			}
		}
	}
	/// <summary>
	/// Static close that does nothing when no instance has been registered.
	/// </summary>
	public static void Unact() {
		if(i == null) {
			return;
		}
		i.IsAct = false;
	}

	/// <summary>
	/// Filled in by Awake; the static helpers and OpenUI reach the live dialog through i.
	/// </summary>
	static BabyUI _i;
	public static BabyUI i {
		get {
			return _i;
		}
	}

    public BabyUI()
        : base() {
	}

	/// <summary>
	/// Passes this instance to Tool.Destroy and removes the BABY_UI entry in the parameter store.
	/// </summary>
	void GC() {
		Tool.Destroy(this);
		RemoveData(BABY_UI);
	}

	/// <summary>
	/// paramVals[0] must be a boxed int mode. The later elements depend on the mode: two GameData
	/// keys for REQ, a MsgData for ACCEPT, an InterData for XXOO, a BabyData (plus an optional
	/// bool) for the baby modes, and a GameData for SEND. While mustSysBkDog is set, every mode
	/// except TYPE_SYS_BK is refused.
	/// </summary>
	public static void OpenUI(params object[] paramVals) {
        Debug.Log("[BabyUI.OpenUI]");

		int type = (int)paramVals[0];
		if(type != TYPE_SYS_BK && DataFactory.MyUserData.mustSysBkDog) {
			return;
		}

		if(i != null) {
			i.IsAct = true;
			i.ShowUI(paramVals);
			return;
		}

		// No instance exists yet, so the level is loaded and the parameters are stored under
		// BABY_UI for Start to read.
		LoadLevel(BABY_UI);
        pVals[BABY_UI] = paramVals;
	}

	/// <summary>
	/// Screen-centre coordinates taken from Cons. Other parts of the layout are written against a
	/// fixed 960 by 640 space, such as the close button corner and the full-screen background.
	/// </summary>
	int midX;
	int midY;
	
	/// <summary>
	/// Full length of the bar's middle section: twice sltLen, so 500.
	/// </summary>
	int barAllLen;
    /// <summary>
    /// Registers the instance as the one that i returns before Start runs, so OpenUI and the static
    /// refresh helpers can find it.
    /// </summary>
    public void Awake(){
        _i = this;
        transform.parent = Global.i.transform;
    }
	string picSltBgPath;
	string picSltPath;
	string picMidPath;
	string picBtnSendPath;
	/// <summary>
	/// Builds every element once, gives each a depth, hides the selection pieces, resets the
	/// per-run state, then hands the stored parameters to ShowUI. Because the mode is read from
	/// pVals first, OpenUI must have stored them.
	/// </summary>
	public void Start () {
		type = (int)pVals[BABY_UI][0];

		string picTopPath = "Scene/SettleUI/TaskRes/award011";
		picMidPath = "Scene/SettleUI/TaskRes/award012";
		string picBtmPath = "Scene/SettleUI/TaskRes/award013";

		string picFlowerPath = "Scene/SettleUI/TaskRes/flower";

		picBtnSendPath = "Lang/gift_b_send01";

		string picReqTitlePath = "Lang/yunyu";

		picSltBgPath = "Scene/BabyUI/res/select_frame";
		picSltPath = "Scene/BabyUI/res/ok";

		string picBtnXXOOPath = "Scene/InterUI/res/w4";
		string picBarPath = "Scene/LoadRes/Load/Ui/Bar1";

		string picClosePath = "Scene/ShopRes/Shop/Close";

		string desBGPath = "Scene/BabyUI/res/desBG";

		//预设置

		picTopInfo = ResInfoMgr.i.GetPic(picTopPath);
		// Sizes for the panel pieces and buttons; the layout arithmetic below depends on them.
		picBtmInfo = ResInfoMgr.i.GetPic(picBtmPath);

		picBtnSendInfo = ResInfoMgr.i.GetPic(picBtnSendPath);

		picReqTitleInfo = ResInfoMgr.i.GetPic(picReqTitlePath);

		picBtnXXOOInfo = ResInfoMgr.i.GetPic(picBtnXXOOPath);

		picBarInfo = ResInfoMgr.i.GetPic(picBarPath);

		picCloseInfo = ResInfoMgr.i.GetPic(picClosePath);

		//计算
		midX = (int)Cons.hGameH;
		// midY is used to place the XXOO button and its rate text.
		midY = (int)Cons.hGameV;


		//设置
		guiTop = Tool.BldGuiTt(picTop, this, picTopPath);
		guiMid = Tool.BldGuiTt(picMid, this, picMidPath);
		guiBtm = Tool.BldGuiTt(picBtm, this, picBtmPath);

		// The RGB values make solid colours; each one-pixel texture is sized later with GuiTtHV.
		guiMidFTop = Tool.BldGuiTt(Tool.Bld1PxTt(255, 210, 217), this);
		guiMidFBtm = Tool.BldGuiTt(Tool.Bld1PxTt(254, 225, 209), this);
		
		guiXXOOBG = Tool.BldGuiTt(Tool.Bld1PxTt(168, 57, 87), this);
		// Centred on the screen by taking off half the texture's width and height.
		guiBtnXXOO = Tool.BldGuiTt(picBtnXXOO, midX - picBtnXXOOInfo.h/2, midY - picBtnXXOOInfo.v/2, this, picBtnXXOOPath);

		// The bar's middle runs from midX - 250 to midX + 250 at height 60, with the end caps
		// outside it. With midX at 480, the middle covers 230 to 730 and the left cap starts at
		// 230 minus the cap width.
		int sltLen = 250;
		barAllLen = sltLen*2;
		float barTopY = 60;
		guiFlower = Tool.BldGuiTt(picFlower, 200, 200, this, picFlowerPath);

		guiBarBGL = Tool.BldGuiTt(picBarBGL, midX - sltLen - picBarInfo.h, barTopY, this, picBarPath);
		guiBarBGM = Tool.BldGuiTt(picBarBGM, midX - sltLen, barTopY, this, picBarPath);
		Tool.GuiTtH(guiBarBGM, barAllLen);
		guiBarBGR = Tool.BldGuiTt(picBarBGR, midX + sltLen, barTopY, this, picBarPath);
		
		guiBarFL = Tool.BldGuiTt(picBarFL, midX - sltLen - picBarInfo.h, barTopY, this, picBarPath);
		guiBarFM = Tool.BldGuiTt(picBarFM, midX - sltLen, barTopY, this, picBarPath);
		guiBarFR = Tool.BldGuiTt(picBarFR, midX + sltLen, barTopY, this, picBarPath);

		// Top-right corner, keeping a 20 pixel margin from the 960 by 640 edges.
		guiClose = Tool.BldGuiTt(picClose, 960 - picCloseInfo.h - 20, 640 - picCloseInfo.v - 20, this, picClosePath);

		// Button centred on midX at height 40, with its label at the button's vertical centre.
		guiBtnOK = Tool.BldGuiTt(picBtnOK, midX - picBtnSendInfo.h/2, 40, this, picBtnSendPath);
		txtBtnOK = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnOK", midX, 40 +  picBtnSendInfo.v/2, LocalLang.UITxtConst.BTNOK);

		guiShowPic = Tool.BldGuiTt(picBtnXXOO, midX - picBtnXXOOInfo.h/2, 140, this, picBtnXXOOPath);

		string picAddRatePath = "Scene/BabyUI/res/medical_born";
		ResInfo picAddRateInfo = ResInfoMgr.i.GetPic(picAddRatePath);
		guiBtnAddRate = Tool.BldGuiTt(picBtnAddRate, 50, 620 - picAddRateInfo.v, this, picAddRatePath);
		guiJiantou = Tool.BldGuiTt(picJiantou, 50+picAddRateInfo.h, 620 - picAddRateInfo.v, this, "Scene/Guide/arrowL");
		txtRate = GameUtils.GetGUIText(transform, "txtRate", CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter);
		txtRateDes = GameUtils.GetGUIText(transform, "txtRateDes", CustomColor.COLOR_WHITE, TextAnchor.MiddleLeft);

		Tool.GuiEHV(txtRate, midX - picBtnXXOOInfo.h/2, midY - picBtnXXOOInfo.v/2 - 100);
		Tool.GuiEHV(txtRateDes, 10, 640 - picAddRateInfo.v - 100);

        txtTtl = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtTtl", midX, 0, LocalLang.UITxtConst.OOXXREQUEST);

		// Two frames for the two-choice views; ShowReqUI and InitGuiHead move them into place.
		guiSltBgArr = new GUITexture[2];
		for(int i=0; i<guiSltBgArr.Length; i++) {
			guiSltBgArr[i] = Tool.BldGuiTt(picSltBg, this, picSltBgPath);
		}
		guiSlt = Tool.BldGuiTt(picSlt, this, picSltPath);

		txtDes = GameUtils.GetGUITextOrgMat(transform, "txtSltTitle", TextAnchor.MiddleCenter);

		txtSltTitle = GameUtils.GetGUITextOrgMat(transform, "txtSltTitle", TextAnchor.MiddleCenter);
		txtTar = GameUtils.GetGUITextOrgMat(transform, "txtSltTitle", TextAnchor.MiddleCenter);
        txtMe = GameUtils.GetGUITextOrgMat(transform, "txtSltTitle", TextAnchor.MiddleCenter);

		txtSltTop = GameUtils.GetGUITextOrgMat(transform, "txtSltTop", TextAnchor.MiddleLeft);
		txtSltBtm = GameUtils.GetGUITextOrgMat(transform, "txtSltBtm", TextAnchor.MiddleLeft);

		guiBtnSend = Tool.BldGuiTt(picBtnSend, this, picBtnSendPath);
		guiBtnBack = Tool.BldGuiTt(picBtnBack, midX - picBtnSendInfo.h/4, 40, this, picBtnSendPath);

		txtBtnSend = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnSend", 0, 0, LocalLang.UITxtConst.BTNSENDOUT);
		txtBtnBack = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnBack", midX + picBtnSendInfo.h/4, 40 +  picBtnSendInfo.v/2, LocalLang.UITxtConst.BTNBACK);		
		guiBaby = Tool.BldGuiTt(picBabyTt, midX - picBtnXXOOInfo.h/2, 140, this, picBtnXXOOPath);

		guiDesBG = Tool.BldGuiTt(picDesBG, this, desBGPath);
		txtDesTip = GameUtils.GetGUITextOrgMat(transform, "txtDesTip", TextAnchor.MiddleLeft);

		guiNameBG = Tool.BldGuiTt(picInputBG, initX + 150, 130, this, "Scene/UiRes/Center/info/u_m_key_number");
        txtNameDes = GameUtils.GetGUITextOrgMat(transform, "txtHunxueDes", TextAnchor.MiddleCenter);

		// Depth bands: 20000 for the backing panel, 20200 for content and buttons, 20300 for the
		// name box and tip overlays. The list items get 20100 in ShowSysBkUI and InitDogImg.
		Tool.DepthComp(20000, new object[]{guiMid, guiMidFTop, guiMidFBtm});
		Tool.DepthComp(20200, new object[]{guiTop, guiBtm, guiBtnSend, txtBtnSend, txtTtl, guiSltBgArr, guiSlt,
				guiXXOOBG, guiBtnXXOO, guiBtnAddRate, guiJiantou, txtRate, txtRateDes, guiBarBGL, guiBarBGM, guiBarBGR, 
				guiBarFL, guiBarFM, guiBarFR, guiShowPic, guiBtnOK, txtBtnOK, guiClose, guiBtnBack, txtBtnBack,
				txtDes, guiFlower, txtSltTitle, txtTar, txtMe, txtSltTop, txtSltBtm, guiBaby});
        Tool.DepthComp(20300, new object[] { txtNameDes, guiNameBG, guiDesBG, txtDesTip });

		// The marker and frames stay hidden until a mode that offers a choice turns them on.
		Tool.ActComp(false, new object[]{guiSlt, guiSltBgArr});

		// Left edge of the panel: the top piece centred on midX. The Show methods place elements
		// relative to it.
		initX = midX - picTopInfo.h/2;

		// Fresh-run state: the XXOO bar has not started, progress is at zero and no result has
		// been sent.
		first = true;
		val = 0;
		result = false;

		// The placeholder text stays in the field until OnGUI sees it focused for the first time.
		inputName = LocalLang.BabyConst.INPUT_NAME;
		firstFocus = false;
        sltType = 0;

		IsAct = true;

		// Where the native text field is drawn; ShowInputCodeUI moves it for the code view.
		msgRect = Tool.PxRect(initX + 130, 460, 300, 40);

        // Starts with no list scrolling pending.
        isDrag = false;
		ShowUI(pVals[BABY_UI]);
	}
	
	Rect msgRect;
	/// <summary>
	/// Only the naming and code modes draw the native text field. The first time it gains focus,
	/// the placeholder is cleared and the keyboard reset once; firstFocus stops this from
	/// repeating.
	/// </summary>
	public void OnGUI() {
		if(!isOnGUI) {
			return;
		}
		switch(type) {
		case TYPE_NAME:
		case TYPE_GET_BABY_NAME:
		case TYPE_INPUT_CODE:
			Native.i.GuiTxSetting();
			inputName = Native.i.NameField("BabyUI.name", msgRect, inputName, false, 20);
			if(!firstFocus && Native.i.IsFieldFocus("BabyUI.name")) {
				firstFocus = true;
				inputName = string.Empty;
				Native.i.ClearKb();
			}
			break;
		}
	}
	string inputName;
    bool firstFocus;

	Transform dragParent;
	
	/// <summary>
	/// Does nothing while the dialog is inactive. Otherwise it steps the list easing, then runs
	/// both bar refreshers; each returns early unless the current mode is its own.
	/// </summary>
	void Update () {
		if(!isAct) {
			return;
		}
        if (isDrag) {
            StartDrag();
        }

		FreshXXOOBar();
		FreshBabyBar();
	}

	/// <summary>
	/// Fills by 5 per second, so from 0 to 100 in 20 seconds. When full and the user has babies, it
	/// switches to TYPE_SLT_BABY for the first baby with the bool set to true, and returns before
	/// redrawing. With no babies, the bar stays full.
	/// </summary>
	void FreshBabyBar() {
		if(type != BabyUI.TYPE_BABY) {
			return;
		}
		val += Time.deltaTime * 5;
		if(val >= 100) {
			val = 100;
			if(DataFactory.MyUserData.babyList != null && DataFactory.MyUserData.babyList.Count>0) {
				OpenUI(TYPE_SLT_BABY, DataFactory.MyUserData.babyList[0], true);
				return;
			}
		}

		// Fill width scales with progress: at val 40 the middle is 200 long and the right cap sits
		// at midX - 250 + 200.
		Tool.GuiTtH(guiBarFM, barAllLen*val/100);
		Tool.GuiEH(guiBarFR, midX - barAllLen/2 + barAllLen*val/100);
	}

	float preFreshTime;
	float preClickTime;
	/// <summary>
	/// Runs only in XXOO mode, after the first button release and before a result. More than 0.2
	/// seconds after the last release, val falls each frame by that elapsed time times 0.3, so the
	/// drain speeds up: one second after a release it loses 0.3 per frame. Within 0.2 seconds of a
	/// release, it rises by 5 per second.
	/// </summary>
	void FreshXXOOBar() {
		if(type!=BabyUI.TYPE_XXOO || first || result) {
			return;
		}
		
		float deltaTime = Time.time - preClickTime;
		float duration = 0.2f;
		if(deltaTime > duration) {
			// Reaching zero closes the dialog, raises xoCnt, shows alert 10126 filled with 5 minus
			// the new count (3 once xoCnt is 2) and sends "105". If the InterData is missing, it
			// is fetched by the two selected names.
			val -= deltaTime*0.3f;
			if(val <= 0) {
				val = 0;
				IsAct = false;
				if(interData == null) {
					interData = InterMng.Instance.GetInterDataByKey(DogMgr.mySltName, DogMgr.tarSltName);
				}
				interData.xoCnt ++;
				MsgConfirmUI.i.Alert("10126", new string[]{(5 - interData.xoCnt).ToString()});
	            InterMng.Instance.SendMsg("105", new object[] { "tu", DataFactory.VisitUserId, "di", interData.dogId,
	                                    "tdi", interData.tDogId });
				result = true;
				return;
			}
		}
		else {
			val += Time.deltaTime * 5;
		}
		
		// Reaching 100 locks the result and sends "103" with the visited user and both dog ids.
		// Starting from the 30 that the first release sets, this takes 14 seconds of releases no
		// more than 0.2 seconds apart.
		if(val >= 100) {
			val = 100;
			result = true;
			if(interData == null) {
				interData = InterMng.Instance.GetInterDataByKey(DogMgr.mySltName, DogMgr.tarSltName);
			}
            InterMng.Instance.SendMsg("103", new object[] { "tu", DataFactory.VisitUserId, 
                    "di", interData.dogId, "tdi", interData.tDogId});
		}

		Tool.GuiTtH(guiBarFM, barAllLen*val/100);
		Tool.GuiEH(guiBarFR, midX - barAllLen/2 + barAllLen*val/100);
	}

	/// <summary>
	/// Resets progress and sets the mode before choosing a Show method. The three list modes share
	/// ShowSysBkUI, and the two naming modes share ShowNameUI.
	/// </summary>
	public void ShowUI(params object[] paramVals) {
		val = 0;

		type = (int)paramVals[0];
		switch(type) {
        case BabyUI.TYPE_REQ:
			ShowReqUI(paramVals);
			break;
        case BabyUI.TYPE_ACCEPT:
			ShowAcceptUI(paramVals);
			break;
        case BabyUI.TYPE_XXOO:
			ShowXXOOUI(paramVals);
			break;
        case BabyUI.TYPE_BABY:
			ShowBabyUI(paramVals);
			break;
        case BabyUI.TYPE_SLT_BABY:
			ShowSltBabyUI(paramVals);
			break;
        case BabyUI.TYPE_NAME:
        case BabyUI.TYPE_GET_BABY_NAME:
			ShowNameUI(paramVals);
			break;
        case BabyUI.TYPE_GET_BABY:
			ShowGetBabyUI(paramVals);
			break;
        case BabyUI.TYPE_SEND:
			ShowSendUI(paramVals);
			break;
        case BabyUI.TYPE_INPUT_CODE:
			ShowInputCodeUI(paramVals);
			break;
        case BabyUI.TYPE_SYS_BK:
        case BabyUI.TYPE_BEAUTY:
        case BabyUI.TYPE_VST_CARE:
			ShowSysBkUI(paramVals);
			break;
		}
	}

	#region 宝宝回收  图鉴选择  参观农场
	/// <summary>
	/// Builds a scrollable list with one row per dog. The count comes from the mode: every dog but
	/// the main one for SYS_BK, every dog for BEAUTY, careDogCnt for VST_CARE. The arrays are sized
	/// from that count, so the loop's filter must not let more dogs through than the count allows.
	/// Rows sit 150 apart, going down from txtTopY, and hang under dragParent; that parent is how
	/// the mouse handlers recognise draggable elements.
	/// </summary>
	void ShowSysBkUI(params object[] paramVals) {
		// The middle piece is 20 pixels taller than the gap between the top and bottom pieces, so
		// it overlaps both.
		float height = 640 - picTopInfo.v - picBtmInfo.v + 20;
		float topY = 640 - picTopInfo.v + 10;
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h,
		          topY, picBtmInfo.v - 35, -35, height);

		txtTopY = midY - 10;

		int max = 0;
		int dogCnt = 0;
		switch(type) {
        case BabyUI.TYPE_SYS_BK:
			txtTtl.text = LocalLang.UITxtConst.BTNFORCEHUISHOU;
			// The main dog is left out here, and the loop below skips it for the same reason.
			dogCnt = DataFactory.MyUserData.dogDict.Count - 1;
			break;
        case BabyUI.TYPE_BEAUTY:
			txtTtl.text = LocalLang.UITxtConst.BTNCHOOSEDOG;
			dogCnt = DataFactory.MyUserData.dogDict.Count;
			break;
        case BabyUI.TYPE_VST_CARE:
			txtTtl.text = LocalLang.UITxtConst.BTNCHOOSEDOG;
			dogCnt = DogMgr.i.careDogCnt;
			break;
		}

		guiHeadArr = new GUITexture[dogCnt];

        txtNameArr = new GUIText[dogCnt];
		guiSexArr = new GUITexture[dogCnt];

        txtSexDesArr = new GUIText[dogCnt];
		txtHunxueDesArr = new GUIText[dogCnt];
		txtHunxueArr = new GUIText[dogCnt];


		dogIdArr = new int[dogCnt];

		// A new parent for this list's rows; DragUI moves the rows through their arrays, not
		// through this transform.
		dragParent = new GameObject("dragParent").transform;
		dragParent.parent = transform;

		guiSltBgArr = new GUITexture[dogCnt];

        // max is both the row count so far and the index for the next row. Row n sits 150*n below
        // the first row.
        foreach (GameData gameData in DataFactory.MyUserData.dogDict.Values) {

			switch(type) {
            case BabyUI.TYPE_SYS_BK:
				if(gameData.dogId == DataFactory.MyUserData.mainDog) {
					continue;
				}
				if(max >= guiHeadArr.Length) {
					break;
				}
				break;
            case BabyUI.TYPE_VST_CARE:
				if(!gameData.isCared) {
					continue;
				}
				break;
			}

			guiHeadArr[max] = Tool.BldGuiTt(ResRef.i.dogPics(gameData.type), midX - 100, txtTopY - 150*max,
			            dragParent, "Scene/LoadRes/Adopt/Icon/d_01");

			txtSexDesArr[max] = GameUtils.GetGUITextOrgMat(dragParent, "txtSexDes", TextAnchor.MiddleLeft, midX + 30, txtTopY + 90 - 150*max);
			txtSexDesArr[max].text = LocalLang.BabyConst.SLT_SEX_DES;

			txtNameArr[max] = GameUtils.GetGUITextOrgMat(dragParent, "txtNameArr", TextAnchor.MiddleLeft, midX + 30, txtTopY + 10 - 150*max);
			txtNameArr[max].text = gameData.Name;

			Texture2D sex = gameData.IsBoy? ResRef.i.boySex: ResRef.i.girlSex;
			guiSexArr[max] = Tool.BldGuiTt(sex, midX + 100, txtTopY + 80 - 150*max,
			            dragParent, "Scene/ParkRes/Friend/Textures/sex_b");

			txtHunxueDesArr[max] = GameUtils.GetGUITextOrgMat(dragParent, "txtHunxueDes", TextAnchor.MiddleLeft, midX + 30, txtTopY + 90 - 40 - 150*max);
			txtHunxueDesArr[max].text = LocalLang.BabyConst.SLT_HUNXUE_DES;

			txtHunxueArr[max] = GameUtils.GetGUITextOrgMat(dragParent, "txtHunxueDes", TextAnchor.MiddleLeft, midX + 120, txtTopY + 90 - 40 - 150*max);
			txtHunxueArr[max].text = gameData.hunxue.ToString();

			// dogIdArr turns the selected row index (sltType) back into a dog id for the button
			// actions.
			dogIdArr[max] = gameData.dogId;

			guiSltBgArr[max] = Tool.BldGuiTt(picSltBg, dragParent, picSltBgPath);

            guiSltBgArr[max] = Tool.BldGuiTt(picSltBg, dragParent, picSltBgPath);
			Tool.GuiEHV(guiSltBgArr[max], initX + 50, txtTopY + 30 - 150*max);

			max ++;
		}

		// Height of the first row's frame. DragUI shifts it along with the rows, so that MouseDown
		// can place the marker on a row after scrolling.
		sltInitY = txtTopY + 30;

		Tool.GuiEHV(guiSlt, initX + 50, sltInitY);

		// The two button labels are created on the first visit only and are reused when a list
		// mode is opened again.
		if(txtBtnLater == null) {
			txtBtnLater = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnLater", midX + picBtnSendInfo.h/2 + 20, 40 +  picBtnSendInfo.v/2, LocalLang.UITxtConst.BTNPOUSE);
		}
		if(txtBtnSysBk == null) {
			txtBtnSysBk = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnSysBk", midX - picBtnSendInfo.h/2 - 20, 40 +  picBtnSendInfo.v/2, LocalLang.UITxtConst.BTNSUIBIANZHUANZHUAN);
		}
		switch(type) {
        case BabyUI.TYPE_SYS_BK:
			guiBtnSysBk = Tool.BldGuiTt(picBtnSysBk, midX - picBtnSendInfo.h - 20, 40, this, picBtnSendPath);
			guiBtnLater = Tool.BldGuiTt(picBtnLater, midX + 20, 40, this, picBtnSendPath);

			txtDes.text = string.Format(LocalLang.BabyConst.BABY_SYS_BK_DES, DataFactory.MyUserData.liveDogCnt);

			txtBtnLater.text = LocalLang.UITxtConst.BTNPOUSE;
			txtBtnSysBk.text = LocalLang.UITxtConst.BTNHUISHOU;
			break;
        case BabyUI.TYPE_BEAUTY:
			guiBtnSysBk = Tool.BldGuiTt(picBtnOK, midX - picBtnSendInfo.h - 20, 40, this, picBtnSendPath);
			guiBtnLater = Tool.BldGuiTt(picBtnBack, midX + 20, 40, this, picBtnSendPath);
			
			txtDes.text = LocalLang.BabyConst.BABY_BEAUTY_DES;
			
			txtBtnLater.text = LocalLang.UITxtConst.BTNBACK;
			txtBtnSysBk.text = LocalLang.UITxtConst.BTNOK;
			break;
        case BabyUI.TYPE_VST_CARE:
			guiBtnSysBk = Tool.BldGuiTt(picBtnBack, midX - picBtnSendInfo.h - 20, 40, this, picBtnSendPath);
			guiBtnLater = Tool.BldGuiTt(picVisit, midX + 20, 40, this, picBtnSendPath);
			
			txtDes.text = LocalLang.BabyConst.BABY_CARE_DES;
			
			txtBtnLater.text = LocalLang.UITxtConst.BTNVISIT;
			txtBtnSysBk.text = LocalLang.UITxtConst.BTNBACK;
			break;
		}
		Tool.GuiEHV(txtDes, midX, txtTopY + 210);


		Tool.GuiEHV(guiBtnOK, midX - picBtnSendInfo.h, 40);
		Tool.GuiEHV(txtBtnOK, midX - picBtnSendInfo.h/2, 40 +  picBtnSendInfo.v/2);

		// Strips of the middle texture, 100 high, above and below the list area, sharing the 20100
		// layer with the rows.
		zzTop = Tool.BldGuiTt(picMid, initX, topY - 100, this, picMidPath);
		Tool.GuiTtV(zzTop, 100);
		
		zzBtm = Tool.BldGuiTt(picMid, initX, picBtmInfo.v - 40, this, picMidPath);
		Tool.GuiTtV(zzBtm, 100);

		Tool.DepthComp(20100, new object[]{guiHeadArr, guiSexArr, txtSexDesArr, txtHunxueDesArr, txtHunxueArr, txtNameArr, 
				guiSltBgArr, guiSlt, zzTop, zzBtm,
				guiBtnSysBk, txtBtnSysBk, guiBtnLater, txtBtnLater});


		Tool.ActComp(true, new object[]{guiHeadArr, guiSexArr, txtSexDesArr, txtHunxueDesArr, txtHunxueArr,
				guiSltBgArr, guiSlt, txtDes, txtNameArr, guiBtnSysBk, txtBtnSysBk, guiBtnLater, txtBtnLater});

		// The second button is hidden only in SYS_BK when the user has more than 20 dogs in total.
		Tool.ActComp(type != BabyUI.TYPE_SYS_BK || DataFactory.MyUserData.allDogCnt <= 20, new object[]{guiBtnLater, txtBtnLater});

        // Last pointer position for each pressed list element. MouseDown adds to it, MouseMove
        // updates it and MouseUp removes from it.
        dragPosis = new KvList<GUIElement, Vector3>();

        // Scroll range in pixels. Two rows fit without scrolling, so five dogs give (5 - 2) * 150
        // = 450.
        maxDragVal = (dogCnt - 2) * 150;
        currDragVal = 0;
	}
	
	GUITexture[] guiHeadArr;
	GUITexture[] guiSexArr;

	GUIText[] txtNameArr;
	GUIText[] txtSexDesArr;
	GUIText[] txtHunxueDesArr;
	GUIText[] txtHunxueArr;

	int[] dogIdArr;

	/// <summary>
	/// dragVal is the distance still to animate. currDragVal is the total scroll offset that
	/// ValidDragVal checks against 0 to maxDragVal. dragTime is the SmoothDamp smoothing time, and
	/// dragSpeed is its velocity.
	/// </summary>
	float dragVal;
    float currDragVal;
    float dragTime;
    bool isDrag;
    float maxDragVal;

    KvList<GUIElement, Vector3> dragPosis;

    float dragSpeed;

	GUITexture zzTop;
	GUITexture zzBtm;

	float sltInitY;

	/// <summary>
	/// Moves the marker, every frame and every row element up or down by the same amount, and keeps
	/// sltInitY in step. The null checks cover modes in which the list arrays were never built.
	/// </summary>
	void DragUI(float lerp) {
		sltInitY += lerp;
		if(guiSlt != null) {
			Tool.GuiEDeltaV(guiSlt, lerp);
		}

		if(guiSltBgArr != null) {
			foreach(GUITexture gt in guiSltBgArr) {
				Tool.GuiEDeltaV(gt, lerp);
			}
		}

		if(guiHeadArr != null) {
			foreach(GUITexture gt in guiHeadArr) {
				Tool.GuiEDeltaV(gt, lerp);
			}
		}
		if(txtNameArr != null) {
			foreach(GUIText gt in txtNameArr) {
				Tool.GuiEDeltaV(gt, lerp);
			}
		}
		if(guiSexArr != null) {
			foreach(GUITexture gt in guiSexArr) {
				Tool.GuiEDeltaV(gt, lerp);
			}
		}
		if(txtSexDesArr != null) {
			foreach(GUIText gt in txtSexDesArr) {
				Tool.GuiEDeltaV(gt, lerp);
			}
		}

		if(txtHunxueDesArr != null) {
			foreach(GUIText gt in txtHunxueDesArr) {
				Tool.GuiEDeltaV(gt, lerp);
			}
		}
		if(txtHunxueArr != null) {
			foreach(GUIText gt in txtHunxueArr) {
				Tool.GuiEDeltaV(gt, lerp);
			}
		}
	}

	#endregion
	GUIText txtBtnSysBk;

	GUIText txtBtnLater;

	float txtTopY;
	
	float initX;
	/// <summary>
	/// Code-entry view. The text field moves into the panel and starts empty, and OnGUI is turned
	/// on so the field is drawn.
	/// </summary>
	void ShowInputCodeUI(params object[] paramVals) {
		msgRect = Tool.PxRect(initX + 150, 310, 300, 40);
		inputName = string.Empty;

		// For a 320 high panel, the bottom piece goes at 140 and the middle starts at picBtmInfo.v
		// + 140.
		float height = 320;
        float topY = 480;
		
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h, topY, 
		          picBtmInfo.v + height/2 - 20, height/2 - 20, height);
		
		txtTtl.text = LocalLang.UITxtConst.BTNLINGYANGDOG;
		txtDes.text = LocalLang.BabyConst.INPUT_CODE_DES;
		txtNameDes.text = LocalLang.BabyConst.INPUT_CODE_PRE;
		
		Tool.GuiEHV(txtDes, midX, midY + 120);
		
		Tool.GuiEHV(guiNameBG, initX + 180, midY - 30);
		Tool.GuiEHV(txtNameDes, initX + 110, midY - 10);
		Tool.GuiEV(guiBtnOK, 210);
		Tool.GuiEV(txtBtnOK, 210 +  picBtnSendInfo.v/2);
		Tool.GuiEHV(guiClose, midX + 170, midY + 160 + 30);
		
		Tool.ActComp(true, new object[]{guiNameBG, txtNameDes, txtDes, guiBtnOK, txtBtnOK, guiClose});
		isOnGUI = true;
	}

	void ShowSendUI(params object[] paramVals) {
		GameData gameData = (GameData)paramVals[1];

		float height = 320;
        float topY = 480;
		
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h, topY, 
		          picBtmInfo.v + height/2 - 20, height/2 - 20, height);
		
		txtTtl.text = LocalLang.UITxtConst.ZHUHENI;
		// With no code yet, a placeholder is shown and request "17" is sent; FreshTxtSendCode
		// later fills in the code.
		if(CommonUtils.IsEmpty(gameData.sendCode)) {
			txtDes.text = string.Format(LocalLang.BabyConst.SEND_DES, LocalLang.CommConst.STR_NOTICE_GETING);
			GameUtils.SendMsg("d", "17", new object[]{"di", gameData.dogId});
		}
		else {
			txtDes.text = string.Format(LocalLang.BabyConst.SEND_DES, gameData.sendCode);
		}
		
		Tool.GuiEHV(txtDes, midX, midY + 80);
		Tool.GuiEV(guiBtnOK, 210);
		Tool.GuiEV(txtBtnOK, 210 + picBtnSendInfo.v/2);
		
		Tool.ActComp(true, new object[]{txtDes, guiBtnOK, txtBtnOK});
	}

	void FreshSendCode(GameData gameData) {
		txtDes.text = string.Format(LocalLang.BabyConst.SEND_DES, gameData.sendCode);
	}
	
	/// <summary>
	/// Static entry for a late code; it is ignored unless the dialog is open.
	/// </summary>
	public static void FreshTxtSendCode(GameData gameData) {
		if(IsOpen) {
			i.FreshSendCode(gameData);
		}
	}

	/// <summary>
	/// Shows the babies from a BabyData. A single baby gets one row and no naming step. Two or more
	/// set needName, show the friend's name, and place the rows 200 apart, in a direction set by
	/// the state.
	/// </summary>
	void ShowGetBabyUI(params object[] paramVals) {
		babyData = (BabyData)paramVals[1];

		float height = 640 - picTopInfo.v - picBtmInfo.v + 20;
		float topY = 640 - picTopInfo.v;
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h,
		          topY, picBtmInfo.v - 20, -20, height);

		

		txtTtl.text = LocalLang.UITxtConst.BTNFENPEIDOG;

        needName = false;
        InitDogImg(babyData);

		txtTopY = midY - 20;

		string[] sexArr = babyData.dogType.Split(',');
		
		int cnt = sexArr.Length;
		if(cnt == 1) {
			txtDes.text = Tool.BreakLine(string.Format(LocalLang.BabyConst.SLT_BABY_ONE, babyData.matherName, string.Empty, LocalLang.BabyConst.SLT_BABY_ONE_END), 34);
			Tool.GuiEHV(guiHeadArr[0], midX - 100, txtTopY);
			Tool.GuiEHV(guiSexArr[0], midX + 100, txtTopY + 80);
			Tool.GuiEHV(txtSexDesArr[0], midX + 50, txtTopY + 90);

			Tool.GuiEHV(txtHunxueDesArr[0], midX + 50, txtTopY + 50);
			Tool.GuiEHV(txtHunxueArr[0], midX + 120, txtTopY + 50);

		}
		else {
            needName = true;
            string friendName = DataFactory.GetData<UserData>(babyData.userId).NickName;
			// For states 3 and 4, the other user's nickname (tUserId) is shown instead of
			// userId's.
			if(babyData.state == 3 || babyData.state == 4) {
                friendName = DataFactory.GetData<UserData>(babyData.tUserId).NickName;
			}
	        txtSltTop.text = Tool.BreakLine(string.Format(LocalLang.BabyConst.SLT_TXT_TOP, friendName), 34);
	        txtSltBtm.text = Tool.BreakLine(LocalLang.BabyConst.SLT_TXT_BTM, 34);
			Tool.GuiEHV(txtSltTop, initX + 60, 480);
			Tool.GuiEHV(txtSltBtm, initX + 60, 300);

			txtTopY = midY - 20;

			float addYVal = 200;
			// States 1 and 3 start high (midY + 20) and go down by 200. Other states start at midY
			// - 180 and go up, so the first row ends at the bottom.
			if(babyData.state == 1 || babyData.state == 3) {
				txtTopY = midY + 20;
				addYVal = -200;
			}
			else {
				txtTopY = midY - 180;
				addYVal = 200;
			}

			for(int i=0; i<cnt; i++) {
				float addY = addYVal*i;
				Tool.GuiEHV(guiHeadArr[i], midX - 100, txtTopY + addY);
				Tool.GuiEHV(guiSexArr[i], midX + 100, txtTopY + 80 + addY);
				Tool.GuiEHV(txtSexDesArr[i], midX + 50, txtTopY + 90 + addY);

				Tool.GuiEHV(txtHunxueDesArr[i], midX + 50, txtTopY + 50 + addY);
				Tool.GuiEHV(txtHunxueArr[i], midX + 120, txtTopY + 50 + addY);
			}

			Tool.ActComp(true, new object[]{txtSltTop, txtSltBtm});
		}


		Tool.ActComp(true, new object[]{guiHeadArr, guiSexArr, txtSexDesArr, txtHunxueArr, txtHunxueDesArr,
			guiBtnOK, txtBtnOK});
		Tool.ActComp(false, new object[]{guiNameBG, txtNameDes});
	}

	/// <summary>
	/// Shows only the head at index sltType, so the head arrays must already have been built by an
	/// earlier baby view on this instance. TYPE_NAME keeps the index chosen in SLT_BABY and adds a
	/// back button. GET_BABY_NAME centres OK and works the index out from the state.
	/// </summary>
	void ShowNameUI(params object[] paramVals) {
		float height = 640 - picTopInfo.v - picBtmInfo.v + 20;
		float topY = 640 - picTopInfo.v;
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h,
						topY, picBtmInfo.v - 20, -20, height);

		txtDes.text = LocalLang.BabyConst.NAME_DES;

		txtTopY = midY - 20;
		switch(type) {
        case BabyUI.TYPE_NAME:
			Tool.GuiEH(guiBtnOK, midX + picBtnSendInfo.h/4);
			Tool.GuiEH(txtBtnOK, midX + picBtnSendInfo.h*3/4);
			
			Tool.GuiEH(guiBtnBack, midX - picBtnSendInfo.h/4 - picBtnSendInfo.h);
			Tool.GuiEH(txtBtnBack, midX - picBtnSendInfo.h/4 - picBtnSendInfo.h/2);
			
			Tool.ActComp(true, new object[]{guiBtnBack, txtBtnBack});
			break;
        case BabyUI.TYPE_GET_BABY_NAME:
			Tool.GuiEH(guiBtnOK, midX - picBtnXXOOInfo.h/2);
			Tool.GuiEH(txtBtnOK, midX);

            int state = ((BabyData)paramVals[1]).state;
            // States 1 and 3 select the second entry; every other state selects the first.
            sltType = (state == 1 || state == 3) ? 1 : 0;
			break;
		}
		// All five pieces of the chosen row are put in one spot, just below the screen centre.
		Tool.GuiEHV(guiHeadArr[sltType], midX - 100, txtTopY);
		Tool.GuiEHV(guiSexArr[sltType], midX + 100, txtTopY + 80);
		Tool.GuiEHV(txtSexDesArr[sltType], midX + 50, txtTopY + 90);

		Tool.GuiEHV(txtHunxueDesArr[sltType], midX + 50, txtTopY + 50);
		Tool.GuiEHV(txtHunxueArr[sltType], midX + 120, txtTopY + 50);

		txtNameDes.text = LocalLang.BabyConst.STR_NAME;
		Tool.GuiEHV(txtNameDes, initX + 110, 160);
		Tool.GuiEHV(guiNameBG, initX + 150, 130);


		Tool.ActComp(true, new object[]{guiHeadArr[sltType], guiSexArr[sltType], txtHunxueArr[sltType], txtHunxueDesArr[sltType], 
			txtSexDesArr[sltType], txtDes, guiNameBG, txtNameDes, guiBtnOK, txtBtnOK});

		isOnGUI = true;
	}

    /// <summary>
    /// Each comma list in the BabyData is read at the same position: dogType gives the row count,
    /// and dogSex and hunxue must have at least as many entries. A sex of "1" picks the boy
    /// texture. A hunxue of 0 or less shows the SLT_CHUZHONG text instead of the number. The rows
    /// hang under this object, not dragParent, so they cannot be dragged.
    /// </summary>
    void InitDogImg(BabyData babyData) { 
        string[] typeArr = babyData.dogType.Split(',');
        string[] sexArr = babyData.dogSex.Split(',');

        int cnt = typeArr.Length;

        guiHeadArr = new GUITexture[cnt];

        txtNameArr = new GUIText[cnt];
        guiSexArr = new GUITexture[cnt];

        txtSexDesArr = new GUIText[cnt];
        txtHunxueDesArr = new GUIText[cnt];
        txtHunxueArr = new GUIText[cnt];

		txtTopY = midY - 20;

        for (int i = 0; i < cnt; i++) {
            guiHeadArr[i] = Tool.BldGuiTt(ResRef.i.dogPics(CommonUtils.ParseInt(typeArr[i])), midX - 100, txtTopY - 150 * i, this, "Scene/LoadRes/Adopt/Icon/d_01");

            txtSexDesArr[i] = GameUtils.GetGUITextOrgMat(transform, "txtSexDes", TextAnchor.MiddleCenter, midX + 50, txtTopY + 90 - 150 * i);
            txtSexDesArr[i].text = LocalLang.BabyConst.SLT_SEX_DES;

            Texture2D sex = sexArr[i] == "1" ? ResRef.i.boySex : ResRef.i.girlSex;
            guiSexArr[i] = Tool.BldGuiTt(sex, midX + 100, txtTopY + 80 - 150 * i, this, "Scene/ParkRes/Friend/Textures/sex_b");

            txtHunxueDesArr[i] = GameUtils.GetGUITextOrgMat(transform, "txtHunxueDes", TextAnchor.MiddleCenter, midX + 50, txtTopY + 90 - 40 - 150 * i);
            txtHunxueDesArr[i].text = LocalLang.BabyConst.SLT_HUNXUE_DES;

            txtHunxueArr[i] = GameUtils.GetGUITextOrgMat(transform, "txtHunxueDes", TextAnchor.MiddleCenter, midX + 120, txtTopY + 90 - 40 - 150 * i);

            string hunxue = babyData.hunxue.Split(',')[i];
            int hunxueInt = CommonUtils.ParseInt(hunxue);
            txtHunxueArr[i].text = hunxueInt > 0 ? hunxue : LocalLang.BabyConst.SLT_CHUZHONG;
        }

        txtNameDes.text = LocalLang.BabyConst.STR_NAME;
        Tool.GuiEHV(txtNameDes, initX + 110, 160);

        Tool.DepthComp(20100, new object[] { guiHeadArr, guiSexArr, txtSexDesArr, txtHunxueDesArr, txtHunxueArr, txtNameArr });
    }

	/// <summary>
	/// Keeps InitGuiHead to one build per instance; the back button clears it so the heads are
	/// built again.
	/// </summary>
	bool initedGUIHead = false;

	bool gotoInputName = false;

	/// <summary>
	/// Builds the heads and the name box, then sets gotoInputName and the message text.
	/// </summary>
	void InitGuiHead(params object[] paramVals) {

		if(initedGUIHead) {
			return;
		}

		initedGUIHead = true;

		gotoInputName = false;

		babyData = (BabyData)paramVals[1];

        isNOWSlt = false;
		if(paramVals.Length >= 3) {
			isNOWSlt = (bool)paramVals[2];
		}

        InitDogImg(babyData);

		string[] typeArr = babyData.dogType.Split(',');
		int cnt = typeArr.Length;

		guiNameBG = Tool.BldGuiTt(picInputBG, initX + 150, 130, this, "Scene/UiRes/Center/info/u_m_key_number");
        txtNameDes = GameUtils.GetGUITextOrgMat(transform, "txtHunxueDes", TextAnchor.MiddleCenter, initX + 110, 160);
		txtNameDes.text = LocalLang.BabyConst.STR_NAME;

		string txtSlt = string.Empty;

		// The user goes on to naming when a current selection belongs to them, or when it is not a
		// current selection and the state is 0.
		if((isNOWSlt && babyData.userId == DataFactory.MyUserId) || !isNOWSlt && babyData.state == 0) {

			gotoInputName = true;

			if(cnt <= 1) {
                txtSlt = string.Format(LocalLang.BabyConst.SLT_BABY_ONE, babyData.matherName, LocalLang.CommConst.STR_YOU, string.Empty);
			}
			else {
                txtSlt = string.Format(LocalLang.BabyConst.SLT_BABY_TWO, babyData.matherName);

				int cntI = 0;
				// Frames are lined up with the head rows, 150 apart, and the marker starts on the
				// first row.
				foreach(GUITexture gt in guiSltBgArr) {
					Tool.GuiEHV(gt, initX + 90, txtTopY + 20 - 150*cntI);
					cntI ++;
				}

				if(guiSlt == null) {
					guiSlt = Tool.BldGuiTt(picSlt, initX + 110, txtTopY - 150, transform, picSltPath);
				}
				Tool.GuiEHV(guiSlt, initX + 90, txtTopY + 20);
				Tool.ActComp(true, new object[]{guiSltBgArr, guiSlt});
			}
		}
		else {
			if(cnt <= 1) {
                txtSlt = string.Format(LocalLang.BabyConst.SLT_BABY_ONE, babyData.matherName, LocalLang.BabyConst.SLT_BABY_TA, LocalLang.BabyConst.SLT_BABY_ONE_END);
			}
			else {
				txtSlt = string.Format(LocalLang.BabyConst.SLT_BABY_TWO_TA, babyData.matherName);
			}
		}
		
		txtDes.text = Tool.BreakLine(txtSlt, 34);
		Tool.GuiEHV(txtDes, midX, txtTopY + 170);
	}

	/// <summary>
	/// Picks the message and rows through InitGuiHead and hides the name box until the naming view.
	/// </summary>
	void ShowSltBabyUI(params object[] paramVals) {
		babyData = (BabyData)paramVals[1];
		
		float height = 640 - picTopInfo.v - picBtmInfo.v + 20;
		float topY = 640 - picTopInfo.v;
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h,
						topY, picBtmInfo.v - 20, -20, height);
		
		txtTtl.text = LocalLang.UITxtConst.ZHUHENI;

		InitGuiHead(paramVals);

		Tool.GuiEH(guiBtnOK, midX - picBtnSendInfo.h/2);
		Tool.GuiEH(txtBtnOK, midX);

		Tool.DepthComp(20200, new object[]{guiNameBG, txtNameDes});

		Tool.ActComp(true, new object[]{guiHeadArr, guiSexArr, txtSexDesArr, txtHunxueDesArr, txtHunxueArr,
			guiBtnOK, txtBtnOK, txtDes});
		Tool.ActComp(false, new object[]{guiNameBG, txtNameDes});
	}

	/// <summary>
	/// Pale full-screen background with the empty bar and the baby picture; FreshBabyBar then fills
	/// the bar.
	/// </summary>
	void ShowBabyUI(params object[] paramVals) {
		guiXXOOBG.texture = Tool.Bld1PxTt(255, 196, 182);
		Tool.GuiEHV(guiXXOOBG, 0, 0);
		Tool.GuiTtHV(guiXXOOBG, 960, 640);

		txtDes.text = LocalLang.BabyConst.BABY_DES;
		Tool.GuiEHV(txtDes, midX, 540);

		Tool.ActComp(true, new object[]{guiXXOOBG, guiBarBGL, guiBarBGM, guiBarBGR, txtDes, guiBaby});
		Tool.ActComp(true, new object[]{guiBarFL, guiBarFM, guiBarFR});
    }

	/// <summary>
	/// Keeps the InterData for the bar, add-rate and message calls, and shows the rate and add-rate
	/// value. The bar fill stays hidden until the first button release.
	/// </summary>
	void ShowXXOOUI(params object[] paramVals) {
		guiXXOOBG.texture = Tool.Bld1PxTt(168, 57, 87);

		interData = (InterData)paramVals[1];

		Tool.GuiEHV(guiXXOOBG, 0, 0);
		Tool.GuiTtHV(guiXXOOBG, 960, 640);

		Tool.GuiEHV(guiDesBG, midX + 100, midY - 80);
		Tool.GuiEHV(txtDesTip, midX + 150, midY + 10);
        txtDesTip.text = LocalLang.BabyConst.XXOO_DES;

		txtRate.text = string.Format(LocalLang.BabyConst.TXT_RATE, interData.rate);

        txtRateDes.text = string.Format(LocalLang.BabyConst.RATE_DES, InterMng.GetAddRateVal(interData.rate));

        Tool.ActComp(true, new object[] { base.gameObject, guiXXOOBG, guiBtnXXOO, guiBtnAddRate, guiJiantou, txtRate, txtRateDes, guiClose,
                guiBarBGL, guiBarBGM, guiBarBGR, guiDesBG, txtDesTip});
	}

	/// <summary>
	/// The message text comes from the MsgData, wrapped at 34, above a 400 high fill panel.
	/// </summary>
	void ShowAcceptUI(params object[] paramVals) {
		float height = 640 - picTopInfo.v - picBtmInfo.v + 20;
		float topY = 640 - picTopInfo.v;
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h,
		          topY, picBtmInfo.v - 20, -20, height);

		txtTtl.text = LocalLang.UITxtConst.ZHUHENI;


		txtDes.text = Tool.BreakLine(MsgManager.GetMsgContent((MsgData)paramVals[1]), 34);

		float midFHeight = 400;
		Tool.GuiEHV(guiMidFBtm, initX + 40, picBtmInfo.v + midFAddY);
		Tool.GuiTtHV(guiMidFBtm, picTopInfo.h - 75, midFHeight);

		Tool.GuiEHV(txtDes, midX, midY + 50);

		Tool.ActComp(true, new object[]{txtDes, guiShowPic, guiBtnOK, txtBtnOK});
	}
	/// <summary>
	/// Parameters 1 and 2 are GameData keys; their dog ids go into the static fields for the send
	/// message.
	/// </summary>
	void ShowReqUI(params object[] paramVals) {

        GameData gameData = DataFactory.GetData<GameData>((string)paramVals[1]);
        GameData tGameData = DataFactory.GetData<GameData>((string)paramVals[2]);

		dogId = gameData.dogId;
		tDogId = tGameData.dogId;

		float height = 640 - picTopInfo.v - picBtmInfo.v + 20;
		float topY = 640 - picTopInfo.v;
		InitBkPos(guiTop, guiMid, guiBtm, guiFlower, picReqTitleInfo.h, midX, picTopInfo.h,
		          topY, picBtmInfo.v - 20, -20, height);

		float midFHeight = 300;

		Tool.GuiTtHV(guiMidFTop, picTopInfo.h - 75, 100);
		Tool.GuiTtHV(guiMidFBtm, picTopInfo.h - 75, midFHeight);

		Tool.GuiEHV(guiMidFTop, initX + 40, picBtmInfo.v + midFHeight + midFAddY);
		Tool.GuiEHV(guiMidFBtm, initX + 40, picBtmInfo.v + midFAddY);

		Tool.GuiEHV(guiBtnSend, midX - picBtnSendInfo.h/2, 40);
		Tool.GuiEHV(txtBtnSend, midX, 40 +  picBtnSendInfo.v/2);

		txtTtl.text = LocalLang.UITxtConst.OOXXREQUEST;
        txtDes.text = string.Format(LocalLang.BabyConst.REQ_DES, DataFactory.OUserData.NickName);

		txtSltTitle.text = LocalLang.BabyConst.REQ_SLT_TITLE;

		txtTar.text = LocalLang.BabyConst.REQ_SLT_TAR;
		txtMe.text = LocalLang.BabyConst.REQ_SLT_ME;

		// With a 300 high fill panel, txtTopY becomes picBtmInfo.v + 350. The two choice frames
		// sit 150 and 230 below it.
		txtTopY = picBtmInfo.v + midFHeight + midFAddY;
		Tool.GuiEHV(txtDes, midX, txtTopY + 50);
		Tool.GuiEHV(txtSltTitle, midX, txtTopY - 50);
		Tool.GuiEHV(txtTar, midX + 30, txtTopY - 120);
		Tool.GuiEHV(txtMe, midX + 30, txtTopY - 200);


		int cnt = 0;
		foreach(GUITexture gt in guiSltBgArr) {
			Tool.GuiEHV(gt, initX + 110, txtTopY - 150 - 80*cnt);
			cnt ++;
		}

		if(guiSlt == null) {
			guiSlt = Tool.BldGuiTt(picSlt, initX + 110, txtTopY - 150, transform, picSltPath);
		}
		Tool.GuiEHV(guiSlt, initX + 110, txtTopY - 150);
		// The first option is selected by default; REQ numbers its options from 1.
		sltType = 1;



		Tool.GuiEHV(guiDesBG, midX + 100, txtTopY - 200);
		Tool.GuiEHV(txtDesTip, midX + 160, txtTopY - 110);
		txtDesTip.text = Tool.BreakLine(LocalLang.BabyConst.REQ_SLT_TAR_DES, 28);

		Tool.ActComp(true, new object[]{guiMidFTop, guiMidFBtm, guiBtnSend, txtBtnSend, txtDes, txtSltTitle, txtTar, txtMe, guiSltBgArr, guiSlt, guiDesBG, txtDesTip});
	}

	/// <summary>
	/// Centres the top, middle and bottom pieces on midX at the given heights. The middle piece is
	/// stretched to midHeight. The flower and title are placed relative to topY, and the whole set
	/// is activated.
	/// </summary>
	void InitBkPos(GUITexture top, GUITexture mid, GUITexture btm, GUITexture flower, float titleWith, float midX, float with, float topY, 
	               float midBtmY, float btmY, float midHeight) {
		float left = midX - with/2;
		Tool.GuiEHV(top, left, topY);
		Tool.GuiEHV(mid, left, midBtmY);
		Tool.GuiTtV(mid, midHeight);
		Tool.GuiEHV(btm, left, btmY);
		Tool.GuiEHV(flower, left + 40, topY + 5);
		Tool.GuiEHV(txtTtl, midX, topY + 35);


		Tool.ActComp(true, new object[]{gameObject, top, mid, btm, flower, txtTtl});
	}

    public override void MouseDown(GUIElement guiE, Vector3 posi) {
        base.MouseDown(guiE, posi);
		// In the list modes, pressing a row element or the middle panel starts tracking it for
		// dragging. A frame press also goes on to the selection check below.
		if(type == BabyUI.TYPE_SYS_BK || type == BabyUI.TYPE_BEAUTY || type == BabyUI.TYPE_VST_CARE) {
			if(guiE.transform.parent == dragParent || guiE == guiMid) {
                dragPosis.Add(guiE, posi);
            }
		}

		if(guiE == guiBtnSend || guiE == txtBtnSend) {
			guiBtnSend.texture = picBtnSendDown;
		}
		else if(guiE == guiBtnXXOO) {
			guiBtnXXOO.texture = picBtnXXOODown;
		}
		else if(guiE == guiBtnOK || guiE == txtBtnOK) {
			guiBtnOK.texture = picBtnOKDown;
		}
		else if(guiE == guiBtnSysBk || guiE == txtBtnSysBk) {
			switch(type) {
			case BabyUI.TYPE_SYS_BK:
				guiBtnSysBk.texture = picBtnSysBkDown;
				break;
			case BabyUI.TYPE_BEAUTY:
				guiBtnSysBk.texture = picBtnOKDown;
				break;
			case BabyUI.TYPE_VST_CARE:
				guiBtnSysBk.texture = picBtnBackDown;
				break;
			}
		}
		else if(guiE == guiBtnLater || guiE == txtBtnLater) {
			switch(type) {
			case BabyUI.TYPE_SYS_BK:
				guiBtnLater.texture = picBtnLaterDown;
				break;
			case BabyUI.TYPE_BEAUTY:
				guiBtnLater.texture = picBtnBackDown;
				break;
			case BabyUI.TYPE_VST_CARE:
				guiBtnLater.texture = picVisitDown;
				break;
			}
		}
		else if(guiE == guiClose){
			guiClose.texture = picCloseDown;
		}
		else if(guiE == guiBtnBack || guiE == txtBtnBack) {
			guiBtnBack.texture = picBtnBackDown;
		}
		else if(guiE == guiBtnAddRate) {
			// Add-rate is offered only before the XXOO bar starts; the confirm calls AddRate.
			if(first) {
                MsgConfirmUI.i.Alert(true, AddRate, null, "10151", new string[] { InterMng.GetAddRateVal(interData.rate).ToString() });
			}
		}
		else {
			// Hit-tests the selection frames. REQ stores index plus one and moves the tip box 90
			// per option. SLT_BABY stores the plain index. The list modes place the marker at
			// sltInitY - 150 * index, so it follows the scroll.
			int len = guiSltBgArr.Length;
			for(int i=0; i<len; i++) {
				if(guiE == guiSltBgArr[i]) {
					switch(type) {
                    case BabyUI.TYPE_REQ:
                        Tool.GuiEV(guiSlt, txtTopY - 140 - 80 * i);
                        sltType = i + 1;

						Tool.GuiEHV(guiDesBG, midX + 100, txtTopY - 200 - i*90);
						Tool.GuiEHV(txtDesTip, midX + 160, txtTopY - 110 - i*90);
						string tips = i == 0? LocalLang.BabyConst.REQ_SLT_TAR_DES : LocalLang.BabyConst.REQ_SLT_ME_DES;
						txtDesTip.text = Tool.BreakLine(tips, 28);
						break;
                    case BabyUI.TYPE_SLT_BABY:
                        Tool.GuiEV(guiSlt, txtTopY + 20 - 150 * i);
                        sltType = i;
						break;
                    case BabyUI.TYPE_SYS_BK:
                    case BabyUI.TYPE_BEAUTY:
                    case BabyUI.TYPE_VST_CARE:
						Tool.GuiEV(guiSlt, sltInitY - 150 * i);
						sltType = i;
						break;
					}

					return;
				}
			}
		}


    }


    /// <summary>
    /// Needs an earlier MouseDown on the same element, since it reads that element's last position.
    /// The pixel delta goes into both the pending animation and the total offset. The offset may
    /// run 168 past either end while dragging, with a short 0.1 second smoothing.
    /// </summary>
    public override void MouseMove(GUIElement guiE, Vector3 posi) {
		if(type == BabyUI.TYPE_SYS_BK || type == BabyUI.TYPE_BEAUTY || type == BabyUI.TYPE_VST_CARE) {
			if(guiE.transform.parent == dragParent || guiE == guiMid) {
				float deltaV = Tool.UnPxV(posi.y - dragPosis[guiE].y);
                dragVal += deltaV;

                currDragVal += deltaV;
                ValidDragVal(168);

                dragTime = 0.1f;
                isDrag = true;

				dragPosis[guiE] = posi;
			}
		}
    }
    /// <summary>
    /// In the list modes, a final move is applied if the pointer moved, tracking stops, and an
    /// offset outside 0 to maxDragVal springs back with 0.2 second smoothing. Then the released
    /// element's action runs.
    /// </summary>
    public override void MouseUp(GUIElement guiE, Vector3 posi) {
        base.MouseUp(guiE, posi);

		if(type == BabyUI.TYPE_SYS_BK || type == BabyUI.TYPE_BEAUTY || type == BabyUI.TYPE_VST_CARE) {
			if(guiE.transform.parent == dragParent || guiE == guiMid) {

				if(posi != dragPosis[guiE]) {
					MouseMove(guiE, posi);
				}

                dragPosis.Del(guiE);

                bool isValid = ValidDragVal(0);
                if (isValid) {
                    dragTime = 0.2f;
                    isDrag = true;
                }
			}
		}

		if(guiE == guiBtnSend || guiE == txtBtnSend) {
			guiBtnSend.texture = picBtnSend;

			// Closes before checking for a visited user; with none, no request is sent.
			IsAct = false;
            if (CommonUtils.IsEmpty(DataFactory.VisitUserId)) {
                return;
            }
            InterMng.Instance.SendMsg("100", new object[] { "tu", DataFactory.VisitUserId, "di", dogId,
                                    "tdi", tDogId, "bst", sltType });
		}
		else if(guiE == guiBtnXXOO) {
			guiBtnXXOO.texture = picBtnXXOO;
			// The first release starts the bar at 30 and shows the fill. Every release resets the
			// 0.2 second window that FreshXXOOBar uses.
			if(first) {
				first = false;
				val = 30;
	
				Tool.ActComp(true, new object[]{guiBarFL, guiBarFM});
	
				Tool.GuiTtH(guiBarFM, barAllLen*val/100);
			}
			
			preClickTime = Time.time;
		}
		else if(guiE == guiBtnOK || guiE == txtBtnOK) {
			guiBtnOK.texture = picBtnOK;
			switch(type) {
			case TYPE_SLT_BABY:
				// Hides the current elements and keeps the GameObject active, then reopens the
				// same instance in naming mode.
				if(gotoInputName) {
					Tool.ActComp(false, this);
                    gameObject.SetActive(true);
					OpenUI(TYPE_NAME, babyData);
				}
				else {
					IsAct = false;
				}
				break;

			case TYPE_NAME:
			case TYPE_GET_BABY_NAME:
                MsgConfirmUI.i.Alert(true, OKFunc, null, "10129");
				break;
			case TYPE_GET_BABY:
				if(needName) {
					Tool.ActComp(false, this);
                    gameObject.SetActive(true);
					OpenUI(TYPE_GET_BABY_NAME, babyData);
				}
				else {
					IsAct = false;
				}

				break;
			case TYPE_INPUT_CODE:
				// Checks in order: the overall dog cap, then the live-dog count (which leads to a
				// two-step confirm), then an empty code. Only then is the code sent in Base64.
				if(DataFactory.MyUserData.nowDogCntNoStore >= Constants.MAX_DOG_CNT) {
					MsgConfirmUI.i.Alert("10150", new string[]{Constants.MAX_DOG_CNT.ToString()});
					return;
				}
				else if(DataFactory.MyUserData.nowDogCntNoStore >= DataFactory.MyUserData.liveDogCnt) {
					MsgConfirmUI.i.Alert(true, InputOK, null, "10182");
					return;
				}
                else if (CommonUtils.IsEmpty(inputName)) {
                    MsgConfirmUI.i.Alert("10144");
					return;
				}

                BabyMng.SendMsg("4", new object[] { "sc", CommonUtils.Base64Encode(inputName) });
				break;
			case TYPE_SYS_BK:
                BabyMng.SendMsg("7", new object[] { "di", dogIdArr[sltType] });
				break;
			default:
				IsAct = false;
				break;
			}

		}
		else if(guiE == guiBtnSysBk || guiE == txtBtnSysBk) {
			switch(type) {
			case TYPE_SYS_BK:
				guiBtnSysBk.texture = picBtnSysBk;

				// The selected row's dog id is passed to the confirm as context; SysBkOK gets it
				// back as its parameter.
				string dogName = DataFactory.MyUserData.dogDict[dogIdArr[sltType]].Name;
                MsgConfirmUI.i.Alert(true, SysBkOK, dogIdArr[sltType], null, null, "10282", new string[] { dogName });
				break;
			case TYPE_BEAUTY:
				guiBtnSysBk.texture = picBtnOK;
				guiBtnLater.texture = picBtnBack;

				// Checks in order: butyNum, level 20, a bag value of 20, then 20 allRMB. The first
				// one that fails shows its alert and nothing is sent.
				if(DataFactory.MyUserData.butyNum > 0) {
					MsgConfirmUI.i.Alert("10225");
					return;
				}

				GameData gameData = DataFactory.GetMyGameData(dogIdArr[sltType]);
				if(gameData.Level<20) {
					MsgConfirmUI.i.Alert("10222");
					return;
				}

				if(BagMgr.i.GetMVal(gameData) < 20) {
					MsgConfirmUI.i.Alert("10223");
					return;
				}

				if(DataFactory.MyUserData.allRMB < 20) {
					MsgConfirmUI.i.Alert("10042");
					return;
				}

				GameUtils.SendMsg("u", "21", new object[]{"di", dogIdArr[sltType]});
				break;
			case TYPE_VST_CARE:
				guiBtnLater.texture = picBtnBack;
				IsAct = false;
				break;
			}

		}
		else if(guiE == guiBtnLater || guiE == txtBtnLater) {
			switch(type) {
			case TYPE_SYS_BK:
				guiBtnLater.texture = picBtnLater;

				MsgConfirmUI.i.Alert(true, LaterOK, null, "10180");
				break;

			case TYPE_BEAUTY:
				guiBtnLater.texture = picBtnBack;
				IsAct = false;
				break;
			case TYPE_VST_CARE:
				guiBtnLater.texture = picVisitDown;
				// Visits the care id of the selected row's dog, then closes.
				GameData gameData = DataFactory.GetMyGameData(dogIdArr[sltType]);
				ParkMgr.i.VisitUser(gameData.careId.ToString());
				IsAct = false;
				break;
			}

		}
		else if(guiE == guiClose) {
			guiClose.texture = picClose;
			IsAct = false;
		}
		else if(guiE == guiBtnBack || guiE == txtBtnBack) {
			guiBtnBack.texture = picBtnBack;

			Tool.ActComp(false, this);
            gameObject.SetActive(true);

			// Clearing the guard and the selection makes SLT_BABY build its heads again and start
			// on the first row.
			initedGUIHead = false;
            sltType = 0;

            OpenUI(TYPE_SLT_BABY, babyData, isNOWSlt);
		}
    }

	/// <summary>
	/// Confirm callback; the parameter is the boxed dog id given to the alert.
	/// </summary>
	void SysBkOK(object param) {
		int dogId = (int)param;
        BabyMng.SendMsg("7", new object[] { "di", dogId });
	}

	/// <summary>
	/// The first confirm leads to a second one, which calls LaterOK.
	/// </summary>
	void InputOK(object param) {
		MsgConfirmUI.i.Alert(true, LaterOK, null, "10180");
	}

	/// <summary>
	/// Sends "8" only when the dog cap is not reached and allRMB is at least 100; otherwise it
	/// alerts and stays open.
	/// </summary>
	void LaterOK(object param) {
		if(DataFactory.MyUserData.liveDogCnt >= Constants.MAX_DOG_CNT) {
			MsgConfirmUI.i.Alert("10183");
			return;
		}
		else if(DataFactory.MyUserData.allRMB < 100) {
			MsgConfirmUI.i.Alert("10042");
			return;
		}
		
		BabyMng.SendMsg("8");
		
		IsAct = false;
	}

    /// <summary>
    /// Removes the distance never animated from the total offset, so that currDragVal matches what
    /// is shown. For example, 0.6 left over lowers currDragVal by 0.6.
    /// </summary>
    void StopDrag() {
        isDrag = false;
        dragSpeed = 0;
        currDragVal -= dragVal;
        dragVal = 0;
    }

    /// <summary>
    /// Called each frame while dragging. SmoothDamp from 0 toward the remaining distance gives this
    /// frame's step, which is applied and then taken off. Less than 1 unit left ends the motion.
    /// </summary>
    void StartDrag() {
        float absDVal = Mathf.Abs(dragVal);
        if (absDVal < 1) {
            StopDrag();
            return;
        }

        float f = Mathf.SmoothDamp(0, dragVal, ref dragSpeed, dragTime);
        DragUI(f);
        dragVal -= f;
    }

    bool ValidDragVal(int delta) {
        // The allowed offset runs from -delta to maxDragVal + delta. An offset outside it is
        // clamped, and the excess is added to dragVal in the opposite direction so the list eases
        // back. For example, with a maximum of 450, delta 0 and offset 500, dragVal falls by 50,
        // the offset becomes 450 and the result is true.
        float dragMinVal = 0 - delta;
        float dragMaxVal = maxDragVal + delta;
        if (currDragVal < dragMinVal) {
            dragVal += dragMinVal - currDragVal;
            currDragVal = dragMinVal;
            return true;
        }
        else if (dragMaxVal < currDragVal) {
            dragVal -= currDragVal - dragMaxVal;
            currDragVal = dragMaxVal;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sends the entered name in Base64 with the baby uuid. TYPE_NAME also sends sltType as the
    /// chosen index. The dialog closes either way.
    /// </summary>
    void OKFunc(object param) {
        switch (type) {
            case BabyUI.TYPE_NAME:
                BabyMng.SendMsg("1", new object[] { "name", CommonUtils.Base64Encode(inputName), "dt", sltType, "uuid", babyData.uuid });
                break;
            case BabyUI.TYPE_GET_BABY_NAME:
                BabyMng.SendMsg("2", new object[] { "name", CommonUtils.Base64Encode(inputName), "uuid", babyData.uuid });
                break;
        }

        IsAct = false;
    }

    /// <summary>
    /// Needs at least 5 allRMB before sending "106" with the target user and both dog ids.
    /// </summary>
    void AddRate(object param) {
        if(DataFactory.MyUserData.allRMB < 5) {
        	MsgConfirmUI.i.Alert("10042");
        	return;
        }
		InterMng.Instance.SendMsg("106", new object[] { "di", interData.dogId, "tu", interData.targetUserId
                                    , "tdi", interData.tDogId });
    }

    #region 同步评分
    /// <summary>
    /// True only when an instance exists and is active; the static refresh calls check it first.
    /// </summary>
    public static bool IsOpen {
        get { return i != null && i.IsAct; }
    }

    /// <summary>
    /// Updates the rate text from outside while the dialog is open; otherwise the call is ignored.
    /// </summary>
    public static void FreshRate(int rate) {
        if (IsOpen) {
            i.FreshRatePvt(rate);
        }
    }

    void FreshRatePvt(int rate) {
        txtRate.text = string.Format(LocalLang.BabyConst.TXT_RATE, rate);
        txtRateDes.text = string.Format(LocalLang.BabyConst.RATE_DES, InterMng.GetAddRateVal(rate));
    }
    #endregion
}
