/*
 * Builds and runs a 960x640 GUITexture panel with two tabs: a user-info view and a scrolling
 * achievement list. OpenUI either refreshes the live singleton or loads the scene and stores its
 * parameters in pVals; Start reads them, copies the user's dog list, builds the frame, activates
 * the panel and fills it. The widgets for each tab are built the first time that tab is shown. The
 * MouseDown, MouseMove and MouseUp overrides swap button textures on press and release, switch
 * tabs, page the dog pictures, submit the profile and feed a drag distance. Update then eases that
 * distance into the achievement items with SmoothDamp. Setting IsAct to false stops any drag,
 * clears the singleton and hands the component to Tool.Destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class CenterUI : BaseUI
{

	/// <summary>
	/// Values taken by sltIdx; SetVisible, ShowUI and UpdateData switch on them, and any other
	/// value makes those switches do nothing.
	/// </summary>
	public const int TYPE_INFO = 0;
	public const int TYPE_ACHIEVE = 1;

	// menu
	public Texture2D menuInfo;
	public Texture2D menuInfoDown;
	public Texture2D menuAchieve;
	public Texture2D menuAchieveDown;
	public Texture2D menuClose;
	public Texture2D menuCloseDown;

	/// <summary>
	/// Built in InitMainUI. SetMainVisible passes the two menu buttons to Tool.ActComp with false
	/// whatever its argument, while close and return follow the argument.
	/// </summary>
	private GUITexture btnMenuInfo;
	private GUITexture btnMenuAchieve;
	private GUITexture btnClose;

	// main ======

	public Texture2D picTopL;
	public Texture2D picTop;
	public Texture2D picTopR;
	public Texture2D picBtmL;
	public Texture2D picBtm;
	public Texture2D picBtmR;

	public Texture2D picMidH;
	public Texture2D picMidVTop;
	public Texture2D picMidVBtm;


	public Texture2D picBook;
	public Texture2D picWenH;
	public Texture2D picWenV;

	// main gui
	private GUITexture guiTopL;
	private GUITexture guiTop;
	private GUITexture guiTopR;

	private GUITexture guiBtmL;
	private GUITexture guiBtm;
	private GUITexture guiBtmR;

	private GUITexture guiMidH;
	private GUITexture guiMidVTop;
	private GUITexture guiMidVBtm;

	/// <summary>
	/// Fixed sizes set in InitMainUI: 4 books, 16 horizontal and 6 vertical decorations.
	/// </summary>
	private GUITexture[] guiBooks;
	private GUITexture[] guiWenH;
	private GUITexture[] guiWenV;

	// achieve =====

	public Texture2D bgAItem;
	public Texture2D bgAItem2;
	public Texture2D bgCupKing;
	public Texture2D bgCupSliver;
	public Texture2D bgCupCopper;
	public Texture2D bgCupNone;
	public Texture2D picMaskTop;
	public Texture2D picMaskBtm;
	public Texture2D picAVal;
	public Texture2D picFamily;

	// achieve gui
	private GUITexture guiMaskTop;
	private GUITexture guiMaskBtm;

	public Transform achieveParent;


	// info ======
	public Texture2D bgHeadPic;
	public Texture2D bgLvl;
	public Texture2D bgPlate;
	public Texture2D btnHead;
	public Texture2D btnComplete;
	public Texture2D btnCompleteDown;
	public Texture2D btnModify;
	public Texture2D btnModifyDown;
	public Texture2D picLblPlate;

	public Texture2D m_background;

	public Texture2D m_lvSign;

	public Texture2D m_expSign;

	public Texture2D m_yy;
	public Texture2D m_mm;
	public Texture2D m_dd;

	public Texture2D btnHeadPressed;

	public Texture2D m_return;
	public Texture2D m_returnPressed;
	private GUITexture m_returnGUI;


	public Texture2D m_sliderBackground;
	public Texture2D m_sliderBackgroundChoose;

	public Texture2D m_btnLingYang;
	public Texture2D m_btnLingYangPressed;

	
	public Texture2D m_btnLeft;
	public Texture2D m_btnLeftPressed;

	public Texture2D m_btnRight;
	public Texture2D m_btnRightPressed;

	/// <summary>
	/// Index in m_selfDogList of the selected dog. DoLeftPressed and DoRightPressed keep it within
	/// 0..Count-1 whenever the list is not empty.
	/// </summary>
	private int m_nChooseIndex;

	/// <summary>
	/// Inclusive window of dog indexes shown in the four slots. It starts at 0..3, and slot k shows
	/// m_selfDogList[m_nStartIndex + k].
	/// </summary>
	private int m_nStartIndex;
	private int m_nEndIndex;


	public Texture2D picTxtSign;
	public Texture2D picTxtName;
	public Texture2D picTxtBirthday;
	public Texture2D picTxtCon;
	public Texture2D picTxtAddress;
	public Texture2D bgViewBk;
	public Texture2D picBtnAddFriend;
	public Texture2D picBtnAddFrendDown;

	public Texture2D picBoy;
	public Texture2D picBoySlt;
	public Texture2D picGirl;
	public Texture2D picGirlSlt;
	
	public Transform infoParent;

	private UserInfoItem infoItem;


	/// <summary>
	/// Last pointer position for each pressed achievement element. MouseDown adds the entry,
	/// MouseMove reads and updates it, and MouseUp deletes it.
	/// </summary>
	private KvList<GUIElement, Vector3> dragPosis;

	/// <summary>
	/// dragVal is the scroll distance not yet applied to the items. currDragVal is the target
	/// scroll offset, which ValidDragVal keeps near 0..maxDragVal.
	/// </summary>
	private float dragVal;
	private float currDragVal;

	/// <summary>
	/// dragTime is the SmoothDamp time: 0.1 while the pointer moves and 0.2 for the spring-back
	/// after release. While isDrag is set and the achievement tab is selected, Update calls
	/// StartDrag every frame. maxDragVal and dragSpeed belong to the same easing.
	/// </summary>
	private float dragTime;
	private bool isDrag;
	private float maxDragVal;
	private float dragSpeed;

	private bool isIpt;

	private int shellCnt;

	private int sltIdx;

	/// <summary>
	/// Height left between the top and bottom frame pieces, which is the visible scroll area.
	/// maxDragVal subtracts it.
	/// </summary>
	private float midHeight;

	private bool isAct;
	/// <summary>
	/// Set in Awake and cleared in GC, so i is null before the scene loads and after teardown.
	/// </summary>
	private static CenterUI _i;
	public static CenterUI i
	{
		get{ return _i; }
	}
	
	private LinkedList<GameData> dogList;
	private List<GameData> m_selfDogList;

	/// <summary>
	/// If an instance exists, it is reactivated and refreshed with paramVals[0]. Otherwise the
	/// parameters are stored under CENTER_UI for Start, which casts paramVals[0] to UserData, so
	/// that element must be a UserData.
	/// </summary>
	public static void OpenUI (params object[] paramVals)
	{
		if (i != null) {
			i.IsAct = true;
			i.UpdateData((UserData)paramVals [0]);
			return;
		}
		LoadLevel (CENTER_UI);
		pVals [CENTER_UI] = paramVals;
	}

	/// <summary>
	/// Does nothing when no instance exists.
	/// </summary>
	public static void Unact ()
	{
		if (i == null) {
			return;
		}
		i.IsAct = false;
	}

	public static bool IsOpen
	{
		get {
			if (i == null) {
				return false;
			}
			return i.IsAct;
		}
	}

	public bool IsAct
	{
		get { return isAct; }
		// Applies visibility to the frame and to the selected tab. With TYPE_INFO selected,
		// SetInfoVisible builds the info widgets if they are missing, even while the panel is
		// being hidden.
		set {
			isAct = value;
			SetMainVisible (isAct);
			SetVisible (sltIdx, isAct);

			if (isAct) {
			} else {
				// Drag state is reset before GC clears the singleton. After that IsOpen returns
				// false, so FreshHead ignores late downloads.
				StopDrag ();
				GC ();
				Tool.Destroy (this);
				Tool.MemoryUpDeep();
			}
		}
	}

	/// <summary>
	/// Clears the singleton and forwards GC to the info item and to every built achievement item.
	/// achieveList is null only before Start runs.
	/// </summary>
	public void GC ()
	{
		_i = null;
		if (infoItem != null) {
			infoItem.GC();
		}
		if(achieveList != null && achieveList.Count>0)
		{
			foreach(CenterAItem itm in achieveList)
			{
				itm.GC();
			}
		}
	}

	public void Awake ()
	{
		// Reparents under Global.i and registers the singleton before Start, so OpenUI calls made
		// in between take the refresh path.
		transform.parent = Global.i.transform;
		_i = this;
	}

	public void Start ()
	{
		// Reads the parameters OpenUI stored. RemoveData at the end of Start drops them once the
		// panel is filled.
		UserData userData = (UserData)pVals [CENTER_UI] [0];
		dogList = userData.dogList;

		// The linked list is copied into a List because DogPicRun reads dogs by index. This copy
		// must be filled before IsAct = true, because that setter can reach InitInfoGui, which
		// reads it.
		m_selfDogList = new List<GameData>();
		m_selfDogList.Clear();
		foreach(GameData gd in dogList)
		{
			m_selfDogList.Add(gd);
		}
		sltIdx = 0;
		InitMainUI ();
		// Needs picTopInfo and picBtmInfo, which InitMainUI has just filled.
		midHeight = 640 - picTopInfo.v - picBtmInfo.v;
		achieveList = new List<CenterAItem> ();
		dragPosis = new KvList<GUIElement, Vector3>();

		// Activating runs SetVisible(sltIdx, true); UpdateData then calls it again and fills the
		// selected tab.
		IsAct = true;

		UpdateData (userData);

		RemoveData (CENTER_UI);
	}

	/// <summary>
	/// Only the achievement tab animates; the info tab needs no per-frame work.
	/// </summary>
	public void Update ()
	{
		if (sltIdx == TYPE_INFO) {
		} else if (sltIdx == TYPE_ACHIEVE) {
			if (isDrag) {
				StartDrag ();
			}
		}
	}

	public void OnGUI()
	{
		// Immediate-mode text fields are drawn only while the info item is in editor mode. IptGui
		// applies Native.i.GuiTxSetting before infoItem draws its fields.
		if (infoItem != null && infoItem.IsEditor) {
			IptGui ();
		}
	}

	private void IptGui()
	{
		Native.i.GuiTxSetting();
		infoItem.IptGui ();
	}


	private void SetMainVisible(bool visible)
	{
		Tool.ActComp (visible, btnClose, m_returnGUI);
		Tool.ActComp (false, btnMenuAchieve, btnMenuInfo);
	}
	/// <summary>
	/// Reads pixel sizes from ResInfoMgr: h is used as a width and v as a height. It places pieces
	/// in 960x640 coordinates with y = 0 at the bottom edge. Right pieces sit at 960 - width, and
	/// each middle piece sits just left of its right piece.
	/// </summary>
	public void InitMainUI()
	{

		string keyBgL = "Scene/UiRes/Center/um_bg2_01";
		string keyBg = "Scene/UiRes/Center/um_bg2_03";
		string keyBgR = "Scene/UiRes/Center/um_bg2_04";
		picTopLInfo = ResInfoMgr.i.GetPic(keyBgL);
		picTopInfo = ResInfoMgr.i.GetPic (keyBg);
		picTopRInfo = ResInfoMgr.i.GetPic(keyBgR);
		
		string keyTmL = "Scene/UiRes/Center/um_bg_01";
		string keyTm = "Scene/UiRes/Center/um_bg_03";
		string keyTmR = "Scene/UiRes/Center/um_bg_04";
		picBtmLInfo = ResInfoMgr.i.GetPic(keyTmL);
		picBtmInfo = ResInfoMgr.i.GetPic (keyTm);
		picBtmRInfo = ResInfoMgr.i.GetPic(keyTmR);
		
		string keyBmH = "Scene/UiRes/Center/um_bg_002";
		
		string keyMV1 = "Scene/UiRes/Center/um_bg2_02";
		string keyMV2 = "Scene/UiRes/Center/um_bg_02";
		
		picMidVTopInfo = ResInfoMgr.i.GetPic (keyMV1);

		string keyWenH = "Scene/UiRes/Center/wen_h";
		picWenHInfo = ResInfoMgr.i.GetPic (keyWenH);
		string keyWenV = "Scene/UiRes/Center/wen_v";
		picWenVInfo = ResInfoMgr.i.GetPic (keyWenV);
		
		string keyAM1 = "Scene/UiRes/Center/um_award_bg1";
		picMaskTopInfo = ResInfoMgr.i.GetPic (keyAM1);
		string keyAM2 = "Scene/UiRes/Center/um_award_bg2";
		
		string keyMB1 = "Scene/UiRes/Center/u_m_b1";
		menuInfoInfo = ResInfoMgr.i.GetPic (keyMB1);
		string keyMB2 = "Scene/UiRes/Center/u_m_b2";
		menuAchieveInfo = ResInfoMgr.i.GetPic (keyMB2);

		guiTopL = Tool.BldGuiTt(picTopL, 0, 640 - picTopRInfo.v, this, keyBgL);
		guiTop = Tool.BldGuiTt(picTop, 960 - (float)picTopRInfo.h-picTopInfo.h, 640 - (float)picTopInfo.v, this, keyBg);
		guiTopR = Tool.BldGuiTt(picTopR, 960-(float)picTopRInfo.h, 640 - (float)picTopRInfo.v, this, keyBgR);

		guiBtmL = Tool.BldGuiTt(picBtmL, 0, 0, this, keyTmL);
		guiBtm = Tool.BldGuiTt(picBtm, 960 - (float)picBtmRInfo.h-picBtmInfo.h, 0, this, keyTm);
		guiBtmR = Tool.BldGuiTt(picBtmR, 960-(float)picBtmRInfo.h, 0, this, keyTmR);

		//中间:
		guiMidH = Tool.BldGuiTt (picMidH, 0, picBtmInfo.v, this, keyBmH);
		// The middle strip is stretched to the gap between the top and bottom pieces plus 10. For
		// example, top and bottom heights of 100 give 640 - 100 - 100 + 10 = 450.
		Tool.GuiTtV (guiMidH, 640 - (float)picBtmInfo.v - (float)picTopInfo.v + 10);

		// Both vertical pieces start at x = picBtmInfo.h. They are widened to 960 minus the widths
		// of the three bottom pieces.
		guiMidVTop = Tool.BldGuiTt (picMidVTop, picBtmInfo.h, 640 - (float)picMidVTopInfo.v, this, keyMV1);
		Tool.GuiTtH (guiMidVTop, 960 - (float)picBtmLInfo.h- (float)picBtmRInfo.h - (float)picBtmInfo.h);
		guiMidVBtm = Tool.BldGuiTt (picMidVBtm, picBtmInfo.h, 0, this, keyMV2);
		Tool.GuiTtH (guiMidVBtm, 960 - (float)picBtmLInfo.h- (float)picBtmRInfo.h - (float)picBtmInfo.h);

		guiBooks = new GUITexture[4];
		for(int i=0;i<guiBooks.Length;i++)
		{
			// Books sit at x 0 and at y 100, 220, 340 and 460.
			guiBooks[i] = Tool.BldGuiTt(picBook, 0, 100+120*i, this, "Scene/UiRes/Center/n_01");
		}
		guiWenH = new GUITexture[16];
		for(int i=0;i<guiWenH.Length;i++)
		{
			// i/2 picks the column (0..7), spaced by width + 20. i%2 picks the row: y = -7 at the
			// bottom, or y = 646 - height at the top. For example, i = 5 lands in column 2 on the
			// top row.
			guiWenH[i] = Tool.BldGuiTt (picWenH, picBtmLInfo.h+(picWenHInfo.h+20)*(i/2), -7 + (653-(float)picWenHInfo.v)*(i%2), this, keyWenH);
		}
		guiWenV = new GUITexture[6];
		for(int i=0;i<guiWenV.Length;i++)
		{
			// Stacked upward from the top of the bottom piece, spaced by height + 20, with the
			// right edge at x = 860.
			guiWenV[i] = Tool.BldGuiTt (picWenV, 860 - (float)picWenVInfo.h, picBtmInfo.v+(picWenVInfo.v+20)*i, this, keyWenV);
		}

		// close
		btnClose = Tool.BldGuiTt(menuClose, 788, 516, this, "Scene/ShopRes/Shop/Close");
		m_returnGUI = Tool.BldGuiTt(m_return,715,532,this,"Scene/ShopRes/Shop/return_sign");
		
		// menu
		btnMenuInfo = Tool.BldGuiTt(menuInfo, 960-(float)menuInfoInfo.h-33, 640-(float)picTopRInfo.v-(float)menuInfoInfo.v-20, this, keyMB1);
		btnMenuAchieve = Tool.BldGuiTt(menuAchieve, 960-(float)menuInfoInfo.h-33, 640-(float)picTopRInfo.v-(float)menuInfoInfo.v-(float)menuAchieveInfo.v-20, this, keyMB2);

		guiMaskTop = Tool.BldGuiTt (picMaskTop, picTopLInfo.h, 640 - (float)picMaskTopInfo.v, this, keyAM1);
		guiMaskBtm = Tool.BldGuiTt (picMaskBtm, picBtmLInfo.h, 0, this, keyAM2);
		Tool.GuiTtH (guiMaskTop, 960 - (float)picBtmLInfo.h- (float)picBtmRInfo.h - (float)picBtmInfo.h);
		Tool.GuiTtH (guiMaskBtm, 960 - (float)picBtmLInfo.h- (float)picBtmRInfo.h - (float)picBtmInfo.h);


		// Gives the frame one depth value and the masks, decorations and buttons another, 300
		// apart.
		Tool.DepthComp (23000, guiMidH, 
						guiMidVBtm, guiMidVTop,
						guiTopL, guiTop, guiTopR,
						guiBtmL, guiBtm, guiBtmR);

		Tool.DepthComp (23300, guiMaskTop, guiMaskBtm, 
		             guiWenH, guiWenV, guiBooks,
		             btnMenuInfo, btnMenuAchieve, btnClose,
		             m_returnGUI);

		Tool.ActComp (false, guiMidH, 
		              guiMidVBtm, guiMidVTop,
		              guiTopL, guiTop, guiTopR, 
		              guiBtmL, guiBtm, guiBtmR);

		Tool.ActComp (false, guiBooks, guiWenH, guiWenV);
	}
	
	public ResInfo bgViewBkInfo;
	public ResInfo bgInfo2Info;
	public ResInfo bgHeadInfo;
	public ResInfo bgLvlInfo;
	public ResInfo picHeadInfo;
	/// <summary>
	/// Builds every info widget once, on the first call from SetInfoVisible or ShowUI. The head
	/// picture starts as the girl icon. It becomes the boy icon if the user is a boy, the NPC icon
	/// if there is no custom head and the user is the NPC, and the custom head texture whenever one
	/// exists.
	/// </summary>
	private void InitInfoGui()
	{
		string keyVb = "Scene/UiRes/Center/info/photo-frame";
		bgViewBkInfo = ResInfoMgr.i.GetPic (keyVb);
		string keyVb2 = "Scene/UiRes/Center/info/u_m_info02";
		bgInfo2Info = ResInfoMgr.i.GetPic (keyVb2);
		string keyBH = "Scene/UiRes/Center/info/head_pic_frame";
		bgHeadInfo = ResInfoMgr.i.GetPic (keyBH);
		string keyBL = "Scene/UiRes/Center/info/u_m_info03";
		bgLvlInfo = ResInfoMgr.i.GetPic (keyBL);

		string keyPH = "Scene/ParkRes/NbInfo/Textures/npc_photo_b";
		picHeadInfo = ResInfoMgr.i.GetPic (keyPH);
		ResInfo infoBtnChgInfo = ResInfoMgr.i.GetPic ("Lang/b_change");
		infoItem = new UserInfoItem ();
		
		//user view
		infoItem.bgViewBk = Tool.BldGuiTt (bgViewBk, (960 - bgViewBkInfo.h) / 2, (640 - (float)bgViewBkInfo.v) / 2f, infoParent, keyVb);
		
		infoItem.bgHead = Tool.BldGuiTt(bgHeadPic, 140, 640-(float)picTopLInfo.v-(float)bgHeadInfo.v+30, infoParent, keyBH);

		infoItem.picHead = Tool.BldGuiTt(ResRef.i.girlIcon, 190, 360, infoParent, keyPH);
		// The head picture is resized to 76% of the frame's pixelInset xMax and yMax.
		Tool.GuiTtPxHV (infoItem.picHead, infoItem.bgHead.pixelInset.xMax * 0.76f, infoItem.bgHead.pixelInset.yMax * 0.76f);
		infoItem.bgSex = Tool.BldGuiTt (ResRef.i.girlSex, 185, 282, infoParent, "Scene/ParkRes/Friend/Textures/sex_b");
		//vip level
		infoItem.guiVIP = Tool.BldGuiTt (ResRef.i.vipLvs (DataFactory.MyUserData.vipLvl), 
		                                 140, 160, this, "Scene/ShopRes/Shop/vip_1");

		if(DataFactory.MyUserData.IsBoy)
		{
			infoItem.picHead.texture = ResRef.i.boyIcon;
			infoItem.bgSex.texture = ResRef.i.boySex;
		}
		if(HeadImgManager.MyImgData.HeadTt==null)
		{
			if(DataFactory.MyUserNId==Constants.NPC_NID)
			{
				infoItem.picHead.texture = ResRef.i.npcIcon;
			}
		}
		else
		{
			infoItem.picHead.texture = HeadImgManager.MyImgData.HeadTt;
		}

		infoItem.btnHead = Tool.BldGuiTt(btnHead, 260, 360, infoParent, "Lang/head_pic_frame_choose");
		infoItem.m_btnLingYangGUI = Tool.BldGuiTt(m_btnLingYang, 414, 70, infoParent, "Lang/btn_lingyang");

		infoItem.m_btnLeftGUI = Tool.BldGuiTt(m_btnLeft, 150, 145, infoParent, "Lang/btn_dir");
		infoItem.m_btnRightGUI = Tool.BldGuiTt(m_btnRight, 745, 145, infoParent, "Lang/btn_dir");
		// The enlarged view is built with whatever head texture was chosen above, so it opens on
		// the same image.
		infoItem.bgView = Tool.BldGuiTt(infoItem.picHead.texture, 240, 160, infoParent);

		infoItem.bgLvl = Tool.BldGuiTt(bgLvl, 125, 640-(float)picTopLInfo.v-(float)bgHeadInfo.v-(float)bgLvlInfo.v-20, infoParent, keyBL);
		infoItem.bgPlate = Tool.BldGuiTt(bgPlate, 250, 60, infoParent, "Scene/UiRes/Center/info/u_m_key_number");
		// Complete and modify share one position, and their two text labels share another.
		infoItem.btnComplete= Tool.BldGuiTt(btnComplete, 807, 445, infoParent, "Lang/b_change");
		infoItem.btnModify = Tool.BldGuiTt(btnModify, 807, 445, infoParent, "Lang/b_change");

		infoItem.m_btnCompleteText = GameUtils.GetGUITextBtnMat(infoParent, "m_btnCompleteText", TextAnchor.MiddleCenter,  560 + infoBtnChgInfo.h/2, 50 + infoBtnChgInfo.v/2, LocalLang.UITxtConst.BTNFINISH);
		infoItem.m_btnChangeText = GameUtils.GetGUITextBtnMat(infoParent, "m_btnChangeText", TextAnchor.MiddleCenter,  560 + infoBtnChgInfo.h/2, 50 + infoBtnChgInfo.v/2, LocalLang.UITxtConst.BTNCHANGE);

		infoItem.m_btnAddFriendText = GameUtils.GetGUITextBtnMat (infoParent, "m_btnAddFriendText", TextAnchor.MiddleCenter, 580 + infoBtnChgInfo.h/2, 50 + infoBtnChgInfo.v/2, LocalLang.UITxtConst.BTNHAOYOU);

		infoItem.m_btnHeadChgText = GameUtils.GetGUITextOrgMat (infoParent, "m_btnHeadChgText", TextAnchor.MiddleCenter, 145 + btnHead.width/2, 640-(float)picTopLInfo.v-(float)bgHeadInfo.v+30 + btnHead.height/2, LocalLang.UITxtConst.BTNCHANGE);

		string keyBA = "Lang/add_b";
		infoItem.guiBtnAddFriend = Tool.BldGuiTt (picBtnAddFriend, 580, 60, infoParent, keyBA);

		infoItem.guiLblPlate = Tool.BldGuiTt (picLblPlate, infoParent, "Lang/u_m_key");
		infoItem.m_backgroundGUI = Tool.BldGuiTt (m_background, infoParent, "Scene/UiRes/Center/info/bg_frame");


		infoItem.guiNickName = Tool.BldGuiTt (picTxtName, infoParent, "Scene/UiRes/Center/info/name_frame");

		infoItem.guiTxtSign = Tool.BldGuiTt (picTxtSign, infoParent, "Scene/UiRes/Center/info/chat_frame");
		infoItem.guiTxtName = Tool.BldGuiTt (picTxtName, infoParent, "Scene/UiRes/Center/info/name_frame");
		infoItem.guiTxtBirthday = Tool.BldGuiTt (picTxtBirthday, infoParent, "Scene/UiRes/Center/info/date_frame");

		infoItem.m_yyGUI = Tool.BldGuiTt(m_yy,infoParent, "Scene/UiRes/Center/info/yy_frame");
		infoItem.m_mmGUI = Tool.BldGuiTt(m_mm,infoParent, "Scene/UiRes/Center/info/mm_frame");
		infoItem.m_ddGUI = Tool.BldGuiTt(m_dd,infoParent, "Scene/UiRes/Center/info/dd_frame");

		infoItem.guiTxtCon = Tool.BldGuiTt (picTxtCon, infoParent, "Scene/UiRes/Center/info/xingzuo_frame");
		infoItem.guiTxtAddress = Tool.BldGuiTt (picTxtAddress, infoParent, "Scene/UiRes/Center/info/cp_frame");

		infoItem.m_textRealName = GameUtils.GetGUITextBtnMat (transform, "m_textRealName", TextAnchor.MiddleCenter,  0, 0, LocalLang.UITxtConst.NAME);

		infoItem.m_title = GameUtils.GetGUITextBtnMat (transform, "m_title", TextAnchor.MiddleCenter, 480, 520, LocalLang.UITxtConst.TITLE_SELF_INFO);

		infoItem.m_txtLingYang = GameUtils.GetGUITextBtnMat (transform, "m_LingYang", TextAnchor.MiddleCenter, 465, 98, LocalLang.UITxtConst.TXT_LING_YANG);

		infoItem.m_textBrithday = GameUtils.GetGUITextBtnMat (transform, "m_textBrithday", TextAnchor.MiddleCenter,  0, 0, LocalLang.UITxtConst.BIRTHDAY);

		infoItem.m_textConstellation = GameUtils.GetGUITextBtnMat (transform, "m_textConstellation", TextAnchor.MiddleCenter,  0, 0, LocalLang.UITxtConst.XINGZUO);

		infoItem.m_textAddress = GameUtils.GetGUITextBtnMat (transform, "m_textAddress", TextAnchor.MiddleCenter,  0, 0, LocalLang.UITxtConst.LOCATION);
		infoItem.m_textPlate = GameUtils.GetGUITextBtnMat (transform, "m_textPlate", TextAnchor.MiddleCenter,  0, 0, LocalLang.UITxtConst.BTNDOORID);

		infoItem.guiBoy = Tool.BldGuiTt(picBoy, infoParent, "Scene/UiRes/Center/info/boy");
		infoItem.guiGirl = Tool.BldGuiTt(picGirl, infoParent, "Scene/UiRes/Center/info/boy");
		infoItem.guiFamily = Tool.BldGuiTt(picFamily, 550, 215, infoParent, "Scene/UiRes/Center/info/family");

		infoItem.m_lvSignGUI = Tool.BldGuiTt(m_lvSign,230,285,infoParent,"Scene/UiRes/Center/info/lvSign");

		infoItem.m_expSignGUI = Tool.BldGuiTt(m_expSign,315,225,infoParent,"Scene/UiRes/Center/info/expSign");


		infoItem.m_sliderBackgroundGUI = new GUITexture[4];
		ResInfo GZPInfo = ResInfoMgr.i.GetPic("Scene/UiRes/Center/info/sliderBackground");
		infoItem.m_dogPic = new GUITexture[4];
		// Four slots placed GZPInfo.h apart starting at x 192. Each dog picture is offset 28 right
		// and 9 up inside its slot.
		for(int i=0;i<4;i++)
		{
			infoItem.m_sliderBackgroundGUI[i] =Tool.BldGuiTt(m_sliderBackground,192+GZPInfo.h*i, 120, infoParent,"Scene/UiRes/Center/info/sliderBackground");
			infoItem.m_dogPic[i] = Tool.BldGuiTt(220+GZPInfo.h*i, 129, infoParent, "Scene/UiRes/Center/info/dogPic_send");
		}
		
		#region 初始化正在放送宠物
		// Selects the first dog and the window 0..3, then fills up to four pictures. With fewer
		// than four dogs the remaining slots keep the texture they were built with. With no dogs
		// the indexes stay at their default 0.
		if(m_selfDogList.Count>0)
		{
			m_nChooseIndex = 0;
			m_nStartIndex = 0;
			m_nEndIndex = 3;	
			infoItem.m_sliderBackgroundGUI[m_nChooseIndex].texture = m_sliderBackgroundChoose;			
			int max = m_selfDogList.Count>4?4:m_selfDogList.Count;
			for(int i=0;i<max;i++)
			{
				GameData gameData = m_selfDogList[i];
				infoItem.m_dogPic[i].texture = ResRef.i.dogPics (gameData.type);
			}
		}
		#endregion
	
		
		infoItem.InitTexts (infoParent);
		
		Tool.ActComp (false, guiMaskTop, guiMaskBtm);
		
	}

	/// <summary>
	/// Does nothing before the info widgets exist.
	/// </summary>
	public void UpdateHead(Texture texture)
	{
		if(infoItem!=null)
		{
			infoItem.picHead.texture = texture;
		}
	}
	
	private ResInfo picTopLInfo;
	private ResInfo picTopInfo;
	private ResInfo picTopRInfo;
	private ResInfo picBtmLInfo;
	private ResInfo picBtmInfo;
	private ResInfo picBtmRInfo;
	private ResInfo picMidVTopInfo;
	private ResInfo picWenHInfo;
	private ResInfo picWenVInfo;
	private ResInfo picMaskTopInfo;
	private ResInfo menuInfoInfo;
	private ResInfo menuAchieveInfo;
	
	/// <summary>
	/// Each achievement row is 623x134. For example, 10 rows with a midHeight of 400 give
	/// maxDragVal = 1340 - 400 = 940. If the rows are shorter than the view, maxDragVal is
	/// negative.
	/// </summary>
	private float aItemHeight = 134;
	private float aItemWidth = 623;
	private List<CenterAItem> achieveList;
	
	public ResInfo bgAItemInfo;

	/// <summary>
	/// Creates one item per AchieveManager.propDict entry, with achieveType "1" to "n" and
	/// alternating backgrounds. Rows stack downward from below the top frame: row i is placed at
	/// 640 - picTopInfo.v - 134*(i+1).
	/// </summary>
	public void InitAGui()
	{
		string keyAI = "Scene/UiRes/Center/achieve/u_m_award03";
		bgAItemInfo = ResInfoMgr.i.GetPic (keyAI);
		float posX = 130;
		int itmCount = AchieveManager.propDict.Count;
		for(int i=0;i<itmCount;i++)
		{
			CenterAItem itm = new CenterAItem();
			itm.achieveType = (i+1).ToString();
			if(i%2==0)
			{
				itm.bgGui = Tool.BldGuiTt(bgAItem, achieveParent, keyAI);
			}
			else
			{
				itm.bgGui = Tool.BldGuiTt(bgAItem2, achieveParent, "Scene/UiRes/Center/achieve/u_m_award04");
			}
			Tool.GuiTtHV(itm.bgGui, aItemWidth, aItemHeight);

			itm.guiAVal = Tool.BldGuiTt(picAVal, achieveParent, "Scene/UiRes/Center/achieve/award_bg_2");

			itm.bgCup = Tool.BldGuiTt(bgCupNone, achieveParent, "Scene/UiRes/Center/achieve/award_cup4");

			itm.InitTexts(achieveParent);
			itm.InitPos(posX, 640 - picTopInfo.v - aItemHeight*(i+1));
			achieveList.Add(itm);
		}
		maxDragVal = achieveList.Count * aItemHeight - midHeight;
	}


	/// <summary>
	/// Showing builds the rows if none exist, refreshes their data and shows the masks. Hiding only
	/// deactivates achieveParent; SetInfoVisible hides the masks.
	/// </summary>
	private void SetAVisble(bool visible)
	{
		Tool.ActComp (visible, achieveParent);
		if (visible) {
			if(achieveList.Count<=0){
				InitAGui ();
			}
			FreshAchieve();

			Tool.ActComp (true, guiMaskTop, guiMaskBtm);
		}
	}

	private void FreshAchieve()
	{
		int itmCount = achieveList.Count;
		for(int i=0;i<itmCount;i++)
		{
			CenterAItem itm = achieveList[i];
			itm.FreshData();
		}
	}

	/// <summary>
	/// Builds the info widgets if missing, even when hiding. Showing always returns the item to
	/// view mode in its non-editor layout.
	/// </summary>
	private void SetInfoVisible(bool visible)
	{
		if (infoItem == null) {
			InitInfoGui();
		}
		
		infoItem.Visible = visible;
		if (visible) {
			infoItem.SetEditor(false);
			infoItem.changePosByEdtor(false, this.infoParent);
		}

		Tool.ActComp (false, guiMaskTop, guiMaskBtm);
	}

	/// <summary>
	/// Shows the chosen tab and hides the other.
	/// </summary>
	private void SetVisible(int sltIdx, bool visible)
	{
		switch (sltIdx) {
		case TYPE_INFO:
			SetInfoVisible (visible);
			SetAVisble (false);
			break;
		case TYPE_ACHIEVE:
			SetInfoVisible (false);
			SetAVisble (visible);
			break;
		}
	}


	public void ShowUI(int sltIdx)
	{
		// MouseUp assigns sltIdx only after this call, so this check compares against the tab that
		// was showing.
		if (this.sltIdx == sltIdx) {
			return;
		}
		switch (sltIdx) {
		case TYPE_INFO:
			if (infoItem == null) {
				InitInfoGui();
			}
			SetVisible(sltIdx, true);
			break;
		case TYPE_ACHIEVE:
			if(achieveList.Count<=0){
				InitAGui ();
			}
			SetVisible(sltIdx, true);

			// Recomputed because midHeight or the row count may have changed since InitAGui set
			// it.
			maxDragVal = achieveList.Count * aItemHeight - midHeight;
			break;
		}
	}


	/// <summary>
	/// SmoothDamp from 0 toward dragVal gives this frame's step. Every row moves by that step and
	/// dragVal shrinks by it. Easing ends once less than 1 unit remains.
	/// </summary>
	private void StartDrag()
	{
		if (Mathf.Abs (dragVal) < 1) {
			StopDrag ();
			return;
		}
		float nextVal = Mathf.SmoothDamp (0, dragVal, ref dragSpeed, dragTime);
		
		int itmCount = achieveList.Count;
		for(int i=0;i<itmCount;i++)
		{
			CenterAItem itm1 = achieveList[i];
			itm1.DragV(nextVal);
		}

		dragVal -= nextVal;
	}
	/// <summary>
	/// Subtracts the unapplied remainder from currDragVal, so the target equals what the rows
	/// actually moved.
	/// </summary>
	private void StopDrag()
	{
		isDrag = false;
		dragSpeed = 0;
		currDragVal -= dragVal;
		dragVal = 0;
	}

	public override void MouseDown (GUIElement guiE, Vector3 posi)
	{
		// Any press hides the enlarged head view.
		if (infoItem != null) {
			Tool.ActComp (false,
				(infoItem.bgViewBk), (infoItem.bgView));

		}
		if (guiE == btnClose) {
			btnClose.texture = menuCloseDown;
		}
		else if(guiE == m_returnGUI){
			m_returnGUI.texture = m_returnPressed;
		}
		else if (guiE == btnMenuInfo) {
			btnMenuInfo.texture = menuInfoDown;
		}
		else if (guiE == btnMenuAchieve) {
			btnMenuAchieve.texture = menuAchieveDown;
		}
#region infoitem btn test
		else if (guiE == infoItem.btnHead)
		{
			infoItem.btnHead.texture = this.btnHeadPressed;
		}

		else if (guiE == infoItem.m_btnLingYangGUI || guiE == infoItem.m_txtLingYang)
		{
			infoItem.m_btnLingYangGUI.texture = m_btnLingYangPressed;
		}

		else if(guiE == infoItem.m_btnLeftGUI){
			infoItem.m_btnLeftGUI.texture = this.m_btnLeftPressed;
		}
		else if(guiE == infoItem.m_btnRightGUI){
			infoItem.m_btnRightGUI.texture = this.m_btnRightPressed;
		}
#endregion

		else if (guiE.transform.parent == achieveParent) {
			dragPosis.Add(guiE, posi);
		}
		else if (guiE.transform.parent == infoParent) {
			if (guiE == infoItem.btnComplete || guiE == infoItem.m_btnCompleteText) {
				infoItem.btnComplete.texture = btnCompleteDown;
			}
			else if (guiE == infoItem.guiBtnAddFriend || guiE == infoItem.m_btnAddFriendText) {
				infoItem.guiBtnAddFriend.texture = picBtnAddFrendDown;
			}
			else if (guiE == infoItem.btnModify) {
				infoItem.btnModify.texture = btnModifyDown;
			}
		}
	}

	/// <summary>
	/// Removes the highlight from all four slots.
	/// </summary>
	public void ResetSliderList()
	{
		for(int i=0;i<4;i++)
		{
			infoItem.m_sliderBackgroundGUI[i].texture = m_sliderBackground;
		}
	}
	/// <summary>
	/// Recomputes the window after m_nChooseIndex changes. The first dog resets the window to 0..3.
	/// An inner index inside the window only moves the highlight. Passing the end of the window,
	/// before the last dog, shifts it right by one, and passing the start shifts it left by one.
	/// Otherwise, when the last dog is selected, the last four are shown. For example, with 6 dogs
	/// and the window 0..3, choosing 4 makes the window 1..4; choosing 5 then makes it 2..5 with
	/// slot 3 highlighted.
	/// </summary>
	public void DogPicRun()
	{
		if(m_selfDogList.Count==0)
		{
			return;
		}
		if(m_nChooseIndex==0)
		{
			m_nStartIndex = 0;
			m_nEndIndex = 3;
			ResetSliderList();
			infoItem.m_sliderBackgroundGUI[m_nChooseIndex].texture = m_sliderBackgroundChoose;			
			int max = m_selfDogList.Count>4?4:m_selfDogList.Count;
			for(int i=0;i<max;i++)
			{
				GameData gameData = m_selfDogList[i];
				infoItem.m_dogPic[i].texture = ResRef.i.dogPics (gameData.type);
			}
		}
		else if(m_nStartIndex<=m_nChooseIndex 
			&& m_nChooseIndex <=m_nEndIndex
			&& m_nChooseIndex != m_selfDogList.Count-1
			&& m_nChooseIndex != 0)
		{			
			ResetSliderList();
			infoItem.m_sliderBackgroundGUI[m_nChooseIndex-m_nStartIndex].texture = m_sliderBackgroundChoose;
		}
		else if(m_nEndIndex<m_nChooseIndex && m_nChooseIndex<m_selfDogList.Count-1)
		{
			m_nStartIndex++;
			m_nEndIndex++;
			for(int i=0;i<4;i++)
			{
				GameData gameData = m_selfDogList[i+m_nStartIndex];
				infoItem.m_dogPic[i].texture = ResRef.i.dogPics (gameData.type);
			}		
		}
		else if(m_nStartIndex>m_nChooseIndex)
		{
			m_nStartIndex--;
			m_nEndIndex--;
			for(int i=0;i<4;i++)
			{
				GameData gameData = m_selfDogList[i+m_nStartIndex];
				infoItem.m_dogPic[i].texture = ResRef.i.dogPics (gameData.type);
			}
		}
		//chooseIndex == count-1.
		else{			
			m_nEndIndex = m_selfDogList.Count-1;
			// Max keeps the start at 0 when there are fewer than four dogs; for example, 3 dogs
			// give 0..2.
			m_nStartIndex = Mathf.Max(0, m_nEndIndex - 3);
			ResetSliderList();
			infoItem.m_sliderBackgroundGUI[m_nChooseIndex-m_nStartIndex].texture = m_sliderBackgroundChoose;
			int max = Mathf.Min(4, m_selfDogList.Count);
			for(int i=0;i<max;i++)
			{
				GameData gameData = m_selfDogList[i+m_nStartIndex];
				infoItem.m_dogPic[i].texture = ResRef.i.dogPics (gameData.type);
			}
		}
		Debug.Log("chooseIndex ="+m_nChooseIndex);
		Debug.Log("startIndex ="+m_nStartIndex);
		Debug.Log("endIndex ="+m_nEndIndex);
	}
	
	/// <summary>
	/// Clamps at the last index. With no dogs this gives -1, and DogPicRun returns at once.
	/// </summary>
	public void DoRightPressed()
	{
		this.m_nChooseIndex = this.m_nChooseIndex+1;
		if(this.m_nChooseIndex >= this.m_selfDogList.Count)
		{
			this.m_nChooseIndex = this.m_selfDogList.Count-1;
			
		}
		DogPicRun();
	}
	public void DoLeftPressed()
	{
		this.m_nChooseIndex = this.m_nChooseIndex - 1;
		if(this.m_nChooseIndex <0)
		{
			this.m_nChooseIndex = 0;
			
		}
		
		DogPicRun();
	}
	/// <summary>
	/// The change in pointer y is converted by Tool.UnPxV and added to both the pending and the
	/// target scroll. ValidDragVal(168) allows an overshoot of up to 168 past either end while the
	/// pointer is held. The indexer needs the entry added in MouseDown.
	/// </summary>
	public override void MouseMove (GUIElement guiE, Vector3 posi)
	{
		if (guiE.transform.parent == achieveParent) {
			float delta = Tool.UnPxV (posi.y - dragPosis [guiE].y);
			dragVal += delta;
			currDragVal += delta;
			ValidDragVal (168);
			dragTime = 0.1f;
			isDrag = true;
			dragPosis [guiE] = posi;
		}
	}

	public override void MouseUp (GUIElement guiE, Vector3 posi)
	{
		if (guiE == btnClose) {
			btnClose.texture = menuClose;
			// Returns immediately because the component has just been torn down.
			IsAct = false;
			return;
		}
		else if(guiE == m_returnGUI){
			m_returnGUI.texture = m_return;
			// false submits the current user data without taking the edited values.
			CommitInfo(false);
		}
		else if (guiE == btnMenuInfo) {
			btnMenuInfo.texture = menuInfo;
			ShowUI(TYPE_INFO);
			sltIdx = TYPE_INFO;
		}
		else if (guiE == btnMenuAchieve) {
			btnMenuAchieve.texture = menuAchieve;
			ShowUI(TYPE_ACHIEVE);
			sltIdx = TYPE_ACHIEVE;
		}
		else if (guiE.transform.parent == achieveParent) {
			// Applies any last movement, then forgets the element. Clamping with 0 pulls an
			// overshoot back exactly to the ends, and a slower 0.2 easing animates the return.
			if (posi != dragPosis [guiE]) {
				MouseMove(guiE, posi); 
			}
			dragPosis.Del (guiE);
			if (ValidDragVal (0)) {
				dragTime = 0.2f;
				isDrag = true;
			}
		}
		else if (guiE == infoItem.m_btnLingYangGUI  || guiE == infoItem.m_txtLingYang)
		{
			infoItem.m_btnLingYangGUI.texture = m_btnLingYang;
		}
#region infioItem btn test
		else if (guiE.transform.parent == infoParent) {
			if(guiE == infoItem.btnModify || guiE == infoItem.m_btnChangeText)
			{
				infoItem.btnModify.texture = btnModify;
				infoItem.SetEditor(true);
				infoItem.changePosByEdtor(true, this.infoParent);
			}
			else if(guiE == infoItem.btnComplete || guiE == infoItem.m_btnCompleteText)
			{
				infoItem.btnComplete.texture = btnComplete;
				CommitInfo(true);
			}
			else {
				if (infoItem.IsEditor) {
					// In editor mode, tapping the head opens the native picker. SetLocalImgPath
					// receives the chosen path.
					if (guiE == infoItem.btnHead || guiE == infoItem.picHead) {
						infoItem.btnHead.texture = btnHead;
						Native.i.ActView("CameIphoneViewController",   SetLocalImgPath );
						return;
					}
				}
				if(guiE == infoItem.m_btnLeftGUI)
				{
					infoItem.m_btnLeftGUI.texture = m_btnLeft;
					DoLeftPressed();
					
				}
				else if(guiE == infoItem.m_btnRightGUI)
				{
					infoItem.m_btnRightGUI.texture = m_btnRight;
					DoRightPressed();
				}
#endregion

				else if (!infoItem.IsEditor && guiE == infoItem.picHead) {
					Tool.ActComp (true, infoItem.bgViewBk, infoItem.bgView);
					ImgData hImgData = HeadImgManager.GetImgData (infoItem.userData.ID);
					if (hImgData.HeadTt != null) {
						infoItem.FreshBgView (hImgData.HeadTt);
					}
					ImgData hImgDataBig = HeadImgManager.GetImgData (infoItem.userData.ID + "_big");
					hImgDataBig.HeadUrl = "img/" + infoItem.userData.ID + "_big_head.jpg";
					hImgDataBig.ImgVer = HeadImgManager.GetImgData (infoItem.userData.ID).ImgVer;
					GameUtils.GetWWW (hImgDataBig, FreshHead, infoItem.userData.ID);
				}
				else if (guiE == infoItem.guiBtnAddFriend || guiE == infoItem.m_btnAddFriendText) {
					infoItem.guiBtnAddFriend.texture = picBtnAddFriend;

					// At the friend limit an alert is shown, and the button stays visible and is
					// not pressed.
					if(ParkMgr.i.GetAllFriendCount() >= ParkMgr.MaxFriendCount)
					{
						TipDlg.i.AlertMsg( string.Format(LocalLang.FRIEND_COUNT_REACH_MAX, ParkMgr.MaxFriendCount));
						return;
					}

					ParkMgr.i.BeFrd(DataFactory.VisitUserId);
					Tool.ActComp(false, infoItem.guiBtnAddFriend, infoItem.m_btnAddFriendText);
				}

				else if (guiE == infoItem.guiBoy) {
					infoItem.guiBoy.texture = picBoySlt;
					infoItem.guiGirl.texture = picGirl;
					infoItem.sltSex = "1";
				}
				else if (guiE == infoItem.guiGirl) {
					infoItem.guiBoy.texture = picBoy;
					infoItem.guiGirl.texture = picGirlSlt;
					infoItem.sltSex = "2";
				}
			}
		}
	}





	
	/// <summary>
	/// Ignores the download after the panel closes, on a download error, or if the info view now
	/// shows a different user than the one requested.
	/// </summary>
	public void FreshHead(WWW www, object param)
	{
		if (IsOpen) {
			if (infoItem.userData.ID == (string)param && CommonUtils.IsEmpty (www.error)) {
				Texture2D tt = Tool.WWWTexture (www);
				infoItem.FreshBgView (tt );
			}
		}
	}

	//点完成，取消按钮 提交个人信息
	private void CommitInfo(bool flag)
	{
		infoItem.SetEditor (false);
		infoItem.changePosByEdtor (false, this.infoParent);

		//提交数据 把UI保存的数据拿出来提交并把自己的数据更新到最新
		UserData userData = DataFactory.MyUserData;
		JSONObject jb = new JSONObject ();
		if (flag) {
			infoItem.CommitInfo ();
			infoItem.UpdateData (userData);

		}
		jb.Add ("m", "u");
		jb.Add ("cmd", "4");
		jb.Add ("rn", CommonUtils.Base64Encode (userData.RealName));
		jb.Add ("s", CommonUtils.Base64Encode (userData.Sign));
		jb.Add ("cn", CommonUtils.Base64Encode (userData.Constellation));
		jb.Add ("a", CommonUtils.Base64Encode (userData.Address));
		jb.Add ("b", userData.Birthday);
		jb.Add ("us", infoItem.sltSex);
		jb.Add ("n", CommonUtils.Base64Encode (userData.NickName));
		//如果修改了img  需要 发6命令

		//图片上传 中间携带很多不可见字符 无法正常发送请求 所以先发json包
		if (!CommonUtils.IsEmpty (infoItem.headURL)) {
			int idx = infoItem.headURL.LastIndexOf (".");
			string suffix = infoItem.headURL.Substring (idx);
			jb.Add ("img", userData.ID + "_head" + suffix);

			JSONObject jb_ = GameUtils.GetJSONObject ("u", "6");
			GameUtils.UploadImg (infoItem.headURL, jb_);
		}
		GameUtils.SendMsg (jb);
	}

	/// <summary>
	/// Callback for the local image load. The texture built by GameUtils.GetImgToData updates this
	/// panel's head and enlarged view, and the UserUi head if that UI is open. For the player's own
	/// ID, it also updates Friend and ShopUi.
	/// </summary>
	private void LoadEndFunc(WWW res, object param)
	{
		string userId = param as string;
		ImgData hImgData = HeadImgManager.GetImgData (userId);
		Texture2D imgTexture = GameUtils.GetImgToData (hImgData, res);
		UpdateHead (imgTexture);
		if (UserUi.i != null) {
			UserUi.i.FreshHead (userId, imgTexture);
		}
		if (this.infoItem != null) {
			infoItem.FreshBgView (imgTexture);
		}

		//如果是自己,刷好友进
		if (userId == DataFactory.MyUserId) {
			Friend.iUpdMyPic(imgTexture);
			ShopUi.iUpdHead(imgTexture);
		}
	}



	/// <summary>
	/// Keeps the full path for upload and stores only the part after the last '/' as HeadUrl; for
	/// example, "/a/b/p.jpg" gives "p.jpg". A path with no '/' is stored whole, since -1 + 1 is 0.
	/// </summary>
	public void SetLocalImgPath (object param)
	{
		string path = param as string;
		infoItem.headURL = path;
		HeadImgManager.MyImgData.HeadUrl = path.Substring (path.LastIndexOf ('/')+1);
		GameUtils.StartGetLocalWWW (path, LoadEndFunc, DataFactory.MyUserId);
	}



	/// <summary>
	/// Clamps currDragVal into [-delta, maxDragVal + delta] and adds the same correction to
	/// dragVal, so the pending easing carries the rows back. Returns true only when it clamped. For
	/// example, with maxDragVal 500, delta 0 and currDragVal 530, dragVal drops by 30 and
	/// currDragVal becomes 500.
	/// </summary>
	private bool ValidDragVal(int delta)
	{
		float minVal = 0 - delta;
		float maxVal = maxDragVal + delta;
		if (currDragVal < minVal) {
			dragVal += minVal - currDragVal;
			currDragVal = minVal;
			return true;
		}
		if (maxVal < currDragVal) {
			dragVal -= currDragVal - maxVal;
			currDragVal = maxVal;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Makes the selected tab visible, which also builds the info widgets if missing. It then
	/// refreshes only that tab, so infoItem is never null when it is used here.
	/// </summary>
	public void UpdateData(UserData userData)
	{
		SetVisible (sltIdx, true);
		switch (sltIdx) {
		case TYPE_INFO:
			infoItem.UpdateData (userData);
			break;
		case TYPE_ACHIEVE:
			FreshAchieve();
			break;
		}
	}
}
