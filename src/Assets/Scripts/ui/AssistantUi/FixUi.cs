/*
 * Builds and runs the fixed button overlay shown over the house, yard, park and other scenes.
 * Start creates each GUITexture and GUIText widget, positions it, attaches MsgRecvr tooltips and
 * hides the park menu items. The On* methods then choose which widgets are active for the locale
 * being entered. MouseDown only swaps in a pressed texture and plays the click sound, while
 * MouseUp restores the texture and carries out the action: switching between room and yard,
 * climbing stairs, entering the park or opening a panel. Update polls the dog's screen position in
 * Room and Yard to show the prev and next arrows, and the static helpers reach the component
 * through i, which Awake sets.
 */
using System;
using System.Collections;
using UnityEngine;

public class FixUi : MouseUi
{
	/// <summary>
	/// Minimum level, of the owner or of the visited user, needed to use the stairs button; a level
	/// of 29 is refused with an alert.
	/// </summary>
	public const int SECONDFLOOR_LEVEL = 30;

	public Texture2D roomTt;
	public Texture2D roomOnTt;
	public Texture2D yardTt;
	public Texture2D yardOnTt;
	public Texture2D parkTt;
	public Texture2D parkOnTt;
	public Texture2D homeTt;
	public Texture2D homeOnTt;
	public Texture2D optTt;
	public Texture2D optOnTt;
	public Texture2D bangdingTt;
	public Texture2D bangdingOnTt;
	public Texture2D prevTt;
	public Texture2D prevOnTt;
	public Texture2D nextTt;
	public Texture2D nextOnTt;
	public Texture2D picStar;
	public Texture2D picStarDown;
	public Texture2D picCharts;
	public Texture2D picChartsDown;
	public Texture2D picLottery;
	public Texture2D picLotteryDown;
	public Texture2D picStairs;
	public Texture2D picStairsDown;
	public Texture2D picGuild;
	public Texture2D picGuildDown;
	public Texture2D butyTt;
	public Texture2D butyOnTt;

	public Texture2D picBgLove;
	public Texture2D picIconLove;
	public Texture2D picMenuParkClose;
	public Texture2D picMenuParkOpen;
	private GUITexture guiMenuPark;

	public Texture2D picCity;
	public Texture2D picCityDown;
	private GUITexture guiCity;

	public Texture2D picSport;
	public Texture2D picSportDown;
	private GUITexture guiSport;

	private GUITexture guiBgLove;
	private GUITexture guiIconLove;

	public static FixUi i;

	GUITexture roomYard;
	GUITexture park;
	GUITexture opt;
	GUITexture bangding;
	GUITexture prev, next;

	/// <summary>
	/// Counts Update calls so that DirectDog does its viewport check only on every 60th call.
	/// </summary>
	int camCheckCnt = 0;
	/// <summary>
	/// Reused for each tooltip set up in Start, so afterwards it holds roomYard's receiver, and the
	/// On* methods that assign its tipTxt change roomYard's tooltip.
	/// </summary>
	MsgRecvr ryRecvr;
	GUITexture guiStar;
	GUITexture guiCharts, guiLottery, guiStairs, butyRank, buty;
	GUIText txtLove;
	/// <summary>
	/// Base y of the left button column: roomYard at 350, park at 285 (or 295 in the room), the
	/// star at 220 and the stairs at 224.
	/// </summary>
	private int menuY = 350;
	ResInfo iconInfo;

	public Texture2D m_taskSign;
	public Texture2D m_taskSignPressed;
	private GUITexture m_taskGUI;
	public Texture2D m_taskNum;
	public Texture2D m_taskNumPressed;
	private GUITexture m_taskNumGUI;
	private GUIText m_txtTaskNum;

	public Texture2D picMenuParkOpenPressed;
	public Texture2D picMenuParkClosePressed;

	//title按钮背景图片
	public Texture2D m_menuBackgroundH; 
	private GUITexture m_menuHGUI;
	public Texture2D m_menuBackgroundV; 
	private GUITexture m_menuVGUI;

	public Transform parentTransform;

	/// <summary>
	/// True while the park menu is expanded; OnClickParkMenu flips it, and OnPark and
	/// OnStreetAuction reset it to false.
	/// </summary>
	public bool menuParkVisible = false;

	public void Awake()
	{
		// Parenting to Global's transform ties this overlay to that object's lifetime instead of
		// the current scene's.
		transform.parent = Global.i.transform;
		i = this;
	}

	public void Start()
	{
		// The backyard icon's size is the unit for the right-hand column layout: 960 - iconInfo.h
		// sets a button one icon width in from the right edge, and disV shifts it by one icon
		// height.
		iconInfo = ResInfoMgr.i.GetPic("Scene/UiRes/Fix/backyard");
		float disV = - iconInfo.v;
		guiBgLove = Tool.BldGuiTt(picBgLove, 5, 513, this, "Scene/UiRes/Fix/bg_love");
		guiIconLove = Tool.BldGuiTt(picIconLove, 0, 505, this, "Scene/UiRes/Fix/icon_love");

		m_taskGUI = Tool.BldGuiTt(m_taskSign, 8, 430, parentTransform, "Scene/UiRes/Fix/backyard");
		m_taskNumGUI = Tool.BldGuiTt(m_taskNum, 45, 430, parentTransform, "Scene/UiRes/Fix/tasknum");

		roomYard = Tool.BldGuiTt(yardTt, 8, menuY, this, "Scene/UiRes/Fix/backyard");	//公寓按钮
		park = Tool.BldGuiTt(parkTt, 8, menuY - 65, this, "Scene/UiRes/Fix/neighbour");		//邻居
		guiStairs = Tool.BldGuiTt(picStairs, 8, menuY - 130 + 4, this, "Scene/UiRes/Fix/backyard");		//楼梯
		guiStar = Tool.BldGuiTt(picStar, 8, menuY - 130, this, "Scene/UiRes/Fix/backyard");			//绿星
		opt = Tool.BldGuiTt(optTt, 892, 575, this, "Scene/UiRes/Fix/option");


		bangding = Tool.BldGuiTt(bangdingTt, 892, 510, this, "Scene/UiRes/Fix/option");

		prev = Tool.BldGuiTt(prevTt, 80, 402, this, "Scene/UiRes/Fix/go_l");
		next = Tool.BldGuiTt(nextTt, this, "Scene/UiRes/Fix/go_r");
		// For example, an 80 by 80 icon puts buty at y 640 - 400 + 145 - 80 = 305, guiLottery at
		// 640 - 480 - 80 + 135 = 215 and guiSport at 640 - 320 + 150 - 80 = 390.
		buty = Tool.BldGuiTt(butyTt, 960 - iconInfo.h, 640-5* iconInfo.h + 145 + disV, this);						//选美大赛
		guiCharts = Tool.BldGuiTt(picCharts, 960 - 3*iconInfo.h + 5, 550, this, "Scene/UiRes/Fix/backyard");	//兰花排行榜

		// butyRank is made from guiCharts by Tool.Inst and then moved by the broadcast picture's
		// size. It shares picCharts and picChartsDown with guiCharts in both mouse handlers.
		butyRank = Tool.Inst<GUITexture>(guiCharts);
		string broradcaseRes = "Scene/UiRes/User/broadcast";
		ResInfo bcInfo = ResInfoMgr.i.GetPic(broradcaseRes);
		Tool.GuiEHV(butyRank, 960 - bcInfo.h, 640 - bcInfo.v * 3);//兰花选美排行榜

		guiLottery = Tool.BldGuiTt(picLottery, 960-iconInfo.h, 640 - 6 * iconInfo.h + disV + 135, this, "Scene/UiRes/Fix/backyard");		//彩票

		guiMenuPark = Tool.BldGuiTt(picMenuParkOpen, 960-iconInfo.h, 550, this, "Scene/UiRes/Fix/backyard");		//菜单

		m_menuHGUI = Tool.BldGuiTt(m_menuBackgroundH, 660, 550, this, "Scene/UiRes/Fix/menuh");
		m_menuVGUI = Tool.BldGuiTt(m_menuBackgroundV, 960-iconInfo.h, 220, this, "Scene/UiRes/Fix/menuv");
		
		guiCity = Tool.BldGuiTt(picCity, 960 - 4 * iconInfo.h, 550, this, "Scene/UiRes/Fix/backyard");			//新闻
		MsgRecvr msRecvr = guiCity.gameObject.AddComponent<MsgRecvr>();
		msRecvr.tipDir = Dir.L;
		msRecvr.tipTxt = LocalLang.TipsConst.TIPS_CITY_MSG;
		guiSport = Tool.BldGuiTt(picSport, 960 - iconInfo.h, 640 - iconInfo.v * 4 + 150 + disV, this, "Scene/UiRes/Fix/backyard");	//运动
		msRecvr = guiSport.gameObject.AddComponent<MsgRecvr>();
		msRecvr.tipDir = Dir.L;
		msRecvr.tipTxt = LocalLang.TipsConst.TIPS_SPORT_MSG;
		txtLove = GameUtils.GetGUIText(transform, "txtLove", CustomColor.COLOR_ORG, TextAnchor.MiddleCenter);
		Tool.GuiEHV(txtLove, 60, 526);
		FreshTxtLove();
		m_txtTaskNum = GameUtils.GetGUIText(transform, "txtTaskNum", CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter);
		Tool.GuiEHV(m_txtTaskNum, 60, 445);
		RefreshTaskNum();

		Tool.GuiEV(next, 402);
		next.gameObject.AddComponent<MsgRecvr>();
		prev.gameObject.AddComponent<MsgRecvr>();
		
		ryRecvr = buty.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_buty;

		ryRecvr = guiCharts.gameObject.AddComponent<MsgRecvr>();	//兰花排行榜
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_charts;

		ryRecvr = guiLottery.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_lottery;

		ryRecvr = butyRank.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_buty_rank;

		ryRecvr = opt.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_opt;

		ryRecvr = bangding.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.L;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_bangding;

		// The task icon and its count badge both use isParent and the same tip, so either widget
		// shows the same tooltip.
		ryRecvr = m_taskGUI.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.isParent = true;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_task;

		ryRecvr = m_taskNumGUI.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.isParent = true;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_task;

		ryRecvr = park.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_park;

		ryRecvr = guiStairs.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_upstairs;

		//start state
		ryRecvr = roomYard.gameObject.AddComponent<MsgRecvr>();
		ryRecvr.tipDir = Dir.R;
		
		Tool.DepthComp(8000, roomYard, m_taskGUI, m_taskNumGUI, m_txtTaskNum, park, guiBgLove, guiIconLove, txtLove, guiStar, m_menuHGUI, m_menuVGUI,
			guiCharts, guiLottery, butyRank, buty, opt, prev, next, guiStairs, guiMenuPark, guiCity, guiSport	);


		// Places the next arrow at its default x of 880.
		OnRMenu(false);

		// A non-empty uId hides the binding button; it stays visible only when no uId is set.
		if (!String.IsNullOrEmpty(LoadMgr.i.uId))
		{
			Tool.ActComp(false, bangding);
		}
	}

	/// <summary>
	/// True once Awake has stored an instance in i; the static helpers check it before touching
	/// widgets.
	/// </summary>
	public static bool IsOpen
	{
		get
		{
			return i!=null;
		}
	}

	/// <summary>
	/// Safe to call from anywhere: when no overlay exists, the love count is simply not shown.
	/// </summary>
	public static void FreshTxtLove()
	{
		if (IsOpen)
		{
			i.txtLove.text = DataFactory.MyUserData.love.ToString();
		}
	}

	public void Update()
	{
		// The dog arrows matter only in Room and Yard, so the check is skipped in other locales.
		if (Global.i.loc == Locale.Room || Global.i.loc == Locale.Yard)
		{
			DirectDog();
		}
	}

	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		// While the cat shop is open, no pressed texture is shown; MouseUp ignores the click too.
		if (CatShopUI.IsOpen)
		{
			return;
		}
		if (guiE == buty)
		{
			buty.texture = butyOnTt;
			SoundManager.ClickBtn();
		}
		else if (guiE == roomYard)
		{
			// The room/yard button shows where it leads, so its pressed texture depends on the
			// current locale: yard from the room, room from the yard, home from the park. Other
			// locales leave the texture unchanged.
			switch (Global.i.loc)
			{
			case Locale.Room:
				roomYard.texture = yardOnTt;
				break;
				
			case Locale.Yard:
				roomYard.texture = roomOnTt;
				break;
				
			case Locale.Park:
				roomYard.texture = homeOnTt;
				break;
			}
			SoundManager.ClickBtn();
		}
		else if (guiE == guiStairs)
		{
			guiStairs.texture = picStairsDown;
			SoundManager.ClickBtn();
		}
		else if (guiE == m_taskGUI || guiE == m_taskNumGUI)
		{
			m_taskGUI.texture = m_taskSignPressed;
			m_taskNumGUI.texture = m_taskNumPressed;
			SoundManager.ClickBtn();
		}
		else if (guiE == park)
		{
			park.texture = parkOnTt;
			SoundManager.ClickBtn();
		}
		else if (guiE == opt)
		{
			opt.texture = optOnTt;
			SoundManager.ClickBtn();
		}
		else if (guiE == bangding)
		{
			bangding.texture = bangdingOnTt;
			SoundManager.ClickBtn();
		}
		else if (guiE == prev)
		{
			prev.texture = prevOnTt;
			SoundManager.ClickBtn();
		}
		else if (guiE == next)
		{
			next.texture = nextOnTt;
			SoundManager.ClickBtn();
		}
		else if (guiE == guiStar)
		{
			guiStar.texture = picStarDown;
		}
		else if (guiE == guiCharts)
		{
			guiCharts.texture = picChartsDown;
		}
		else if (guiE == guiLottery)
		{
			guiLottery.texture = picLotteryDown;
		}
		else if (guiE == butyRank)
		{
			butyRank.texture = picChartsDown;
		}

		else if (guiE == guiCity)
		{
			guiCity.texture = picCityDown;
		}
		else if (guiE == guiSport)
		{
			guiSport.texture = picSportDown;
		}
		// This is a separate if rather than another else-if, but guiMenuPark matches none of the
		// branches above, so only this block handles it. The pressed image follows the menu's
		// state before OnClickParkMenu flips it on release.
		if (guiE == guiMenuPark)
		{
			if (menuParkVisible)
			{
				guiMenuPark.texture = picMenuParkClosePressed;
			}
			else
			{
				guiMenuPark.texture = picMenuParkOpenPressed;
			}
		}
	}

	/// <summary>
	/// Undoes a pressed look left by MouseDown on roomYard or park when a release is swallowed
	/// because another panel is open. The icon is picked from the locale, with TowerOutSide using
	/// the home icon as the park does.
	/// </summary>
	private void ReSetRoomParkYardTexture()
	{
		switch (Global.i.loc)
		{
			case Locale.Room:
				roomYard.texture = yardTt;
				break;
			case Locale.Yard:
				roomYard.texture = roomTt;
				break;
			case Locale.Park:
				roomYard.texture = homeTt;
				break;
			case Locale.TowerOutSide:
				roomYard.texture = homeTt;
				break;
		}
		park.texture = parkTt;
	}

	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		// Each guard below swallows the release while another panel (the cat shop, rankings,
		// family page, storage or lottery) is open. It resets only the roomYard and park textures
		// before returning.
		if (CatShopUI.IsOpen)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		if (CPhbUI.i != null && CPhbUI.i.IsAct)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		if (FamilyHomePageUI.i != null && FamilyHomePageUI.i.isAct)
		{
			ReSetRoomParkYardTexture();
			return;
		}

		if (StorageUI.i != null && StorageUI.i.isAct)
		{
			ReSetRoomParkYardTexture();
			return;
		}
		if (LotteryPanelCtrl.i!=null)
		{
			ReSetRoomParkYardTexture();
			return;
		}
		if (guiE == buty)
		{
			buty.texture = butyTt;
			Park.Act(Locale.Buty);
		}
		else if (guiE == roomYard)
		{
			switch (Global.i.loc)
			{
			// Leaving the room for the yard. DogMgr.outOptType is set only in the player's own
			// room, and TaskManager.OptFunc(36) is called after the camera switch.
			case Locale.Room:
				House.optType = 3;
				if (Global.i.IsMyRoom)
				{
					DogMgr.outOptType = 3;
				}
				roomYard.texture = yardTt;
				House.i.Room2Yard(House.i.ActCam, House.i.yardCam);
				//星光大赛-从房间的房子图标退出得到奖励
				TaskManager.OptFunc(36);
				break;

			case Locale.Yard:
				House.optType = 2;
				if (Global.i.IsMyRoom)
				{
					DogMgr.outOptType = 2;
				}
				roomYard.texture = roomTt;
				House.i.Yard2Room(House.i.ActCam, House.i.roomCam);
				break;
				
			case Locale.Park:
				roomYard.texture = homeTt;
				House.optType = 2;
				if (Global.i.IsMyRoom)
				{
					DogMgr.outOptType = 2;
				}
				House.i.Enter();
				break;
				
			// From the auction street the button goes to the park, not the house, and the texture
			// is left as set elsewhere.
			case Locale.AuctionStreet: 
				//拍卖街中的我的家
				House.optType = 4;
				Park.Act(Locale.Park);
				break;
			// Game2Yard leaves the game only if it has not started; otherwise this click does
			// nothing.
			case Locale.Game:
				Game2Yard();
				break;
			case Locale.TowerOutSide:
				roomYard.texture = roomTt;
				House.optType = 2;
				House.i.Battle2Room();
				break;
			}
		}
		else if (guiE == guiStairs)
		{
			guiStairs.texture = picStairs;

			// The floor check uses the owner's data in their own room and the visited user's data
			// elsewhere.
			UserData topFloorData = null;
			if (Global.i.IsMyRoom)
			{
				topFloorData = DataFactory.MyUserData;
			}
			else
			{
				topFloorData = DataFactory.OUserData;
			}

			if (topFloorData.OnlyOneFloor)
			{
				//only one floor
				MsgConfirmUI.i.Alert("10276");
				return;
			}

			if (topFloorData.level < SECONDFLOOR_LEVEL)
			{
				//用户等级不够
				MsgConfirmUI.i.Alert("10274");
				return;
			}

			// This is reached only when the user has more than one floor and a level of at least
			// SECONDFLOOR_LEVEL; TaskManager.TaskExecute(37, 1) then records the step.
			House.i.SwitchStairs();
			TaskManager.TaskExecute(37, 1);
		}
		else if (guiE == m_taskGUI || guiE == m_taskNumGUI)
		{
			m_taskGUI.texture = m_taskSign;
			m_taskNumGUI.texture = m_taskNum;
			TaskUI.OpenUI();
		}
		else if (guiE == park)
		{
			park.texture = parkTt;
			
			//跑步时不能切换场景
			if (Sport.iIsRun)
			{
				MsgConfirmUI.i.Alert(true, Park.Act, Locale.Park, null, null, "10077");
				return;
			}
			
			// With no dog, the owner gets BabyUI page 14. A visitor is asked only when that user
			// has dogs in care: confirm calls DogBack and cancel calls BackCancel. If there are
			// none, nothing happens.
			if (DogMgr.i.IsNoDog)
			{
				if (Global.i.IsMyRoom)
				{
					BabyUI.OpenUI(14);
				}
				else
				{
					if (DogMgr.i.GetCareDogCnt(DataFactory.VisitUserId) > 0)
					{
						MsgConfirmUI.i.Alert(true, DogBack, DataFactory.VisitUserId, BackCancel, null, "10226");
					}
				}
			}
			else
			{
				DogMgr.i.CalcLeadDogCount();
				//进公园时，如果发现没有小狗，现有小狗名字先要进行显示
				if (Global.i.loc == Locale.Room && Global.i.IsMyRoom && !DogMgr.i.HasCurFloorDog)
				{
					string firstName = DogMgr.i.GetDogNowFloorFirst();
					DogMgr.myNowActName = firstName;
					DogMgr.mySltName = DogMgr.myNowActName;
					DogMgr.nowSltName = DogMgr.myNowActName;
					
					if (CommonUtils.IsEmpty(DogMgr.myNowActName))
					{
						MsgConfirmUI.i.Alert("10275");
						return;
					}
					else
					{
						House.optType = 4;
						Park.Act(Locale.Park);
					}
				}
				else
				{
					House.optType = 4;
					Park.Act(Locale.Park);
				}
			}
		}
		else if (guiE == opt)
		{
			opt.texture = optTt;

			OptUI.ToggleUI("OptUI");
		}
		else if (guiE == bangding)
		{
			bangding.texture = bangdingTt;
			if (String.IsNullOrEmpty(LoadMgr.i.uId))
			{
				MsgConfirmUI.i.Alert(false, BindLogout, null, "10287");
			}
		}
		else if(guiE == prev)
		{
			prev.texture = prevTt;
			// prev and next both recentre the camera on the dog's x; DirectDog shows only the
			// arrow on the side where the dog is off screen.
			float x = Tool.CompX(DogMgr.i.iDog);
			Global.i.actBaseCam.MoveX2(x);
		}
		else if(guiE == next)
		{
			next.texture = nextTt;
			float x = Tool.CompX(DogMgr.i.iDog);
			Global.i.actBaseCam.MoveX2(x);
		}
		else if (guiE == guiStar)
		{
			guiStar.texture = picStar;
			// Only confirming the alert runs StarFunc; cancelling leaves the star as it was.
			MsgConfirmUI.i.Alert(true, StarFunc, null, "10156");
		}
		else if (guiE == guiCharts)
		{
			guiCharts.texture = picCharts;
			CPhbDataMgr.i.OpenPhbUI(0);
			// Opening the chart also runs the show animation for the park menu items, without
			// changing menuParkVisible.
			Global.i.StartCoroutine(ClickMenuPark(true));
		}
		else if(guiE == guiLottery)
		{
			NActivity.OpenUI();
			guiLottery.texture = picLottery;
		}
		else if(guiE == butyRank)
		{
			butyRank.texture = picCharts;
			CPhbDataMgr.i.OpenBeautyPHBUI();
		}
		else if(guiE == guiCity)
		{
			guiCity.texture = picCity;
			NewsUI.ReqNoticeMsg(6);
			NewsUI.OpenUI(6);
			Global.i.StartCoroutine(ClickMenuPark(true));
		}
		else if(guiE == guiSport)
		{
			guiSport.texture = picSport;
			GameData gameData = DataFactory.GetData<GameData>(DogMgr.myNowActName);
			// Running is refused while babyTime is 4320 or less: 4320 is refused and 4321 passes.
			// The lookup uses the active dog's name.
			if (gameData.babyTime <= 4320)
			{
				//小狗还是幼年小狗，不能跑步
				MsgConfirmUI.i.Alert("10149");
				return;
			}
			Sport.Act();
		}
		else if(guiE ==guiMenuPark)
		{
			OnClickParkMenu();
		}
	}

	/// <summary>
	/// Flips the menu state, sets the button to the icon for the next action (close when open), and
	/// animates the items through ClickMenuPark.
	/// </summary>
	public void OnClickParkMenu()
	{
		menuParkVisible = !menuParkVisible;

		if (menuParkVisible)
		{
			guiMenuPark.texture = picMenuParkClose;
		}
		else
		{
			guiMenuPark.texture = picMenuParkOpen;
		}

		// The coroutine runs on Global's component rather than on this one.
		Global.i.StartCoroutine(ClickMenuPark(menuParkVisible));
	}

	/// <summary>
	/// Shows or hides the park menu in steps. The two backgrounds switch at once, and then one
	/// vertical and one horizontal item change per step, with 0.02 s between steps.
	/// </summary>
	public IEnumerator ClickMenuPark(bool visible)
	{
		GUITexture[] showV = new GUITexture[]{guiLottery, buty, guiSport};
		GUITexture[] showH = new GUITexture[]{guiCharts,  guiCity};

		Tool.ActComp(visible, new object[]{m_menuHGUI, m_menuVGUI});

		int nV_Length = showV.Length;
		int nH_Length = showH.Length;
		// With three vertical and two horizontal items, nCount is 3. Showing goes i = 0 (charts,
		// lottery), i = 1 (city, buty), i = 2 (sport only, since i >= nH_Length). Hiding walks the
		// same steps from i = 2 down to 0.
		int nCount = nV_Length > nH_Length ? nV_Length : nH_Length;

		if (visible)
		{
			for (int i = 0; i < nCount; i++)
			{
				if (i >= nV_Length && i < nH_Length)
				{
					Tool.ActComp(visible, showH[i]);
				}
				else if (i < nV_Length && i >= nH_Length)
				{
					Tool.ActComp(visible, showV[i]);
				}
				else if (i >= nV_Length && i >= nH_Length)
				{
					break;
				}
				else
				{
					Tool.ActComp(visible, showH[i]);
					Tool.ActComp(visible, showV[i]);
				}
			
				yield return new WaitForSeconds(0.02f);
			}
		}
		else
		{
			for (int i = nCount - 1; i >= 0; i--)
			{
				if (i >= nV_Length && i < nH_Length)
				{
					Tool.ActComp(visible, showH[i]);
				}
				else if (i < nV_Length && i >= nH_Length)
				{
					Tool.ActComp(visible, showV[i]);
				}
				else if (i >= nV_Length && i >= nH_Length)
				{
					break;
				}
				else
				{
					Tool.ActComp(visible, showH[i]);
					Tool.ActComp(visible, showV[i]);
				}
				
				yield return new WaitForSeconds(0.02f);
			}
		}

	}

	public void Game2Yard()
	{
		// For the frisbee and big-stomach games, the scene changes only before the game starts;
		// the dark overlay is raised here and lowered again by OnYard. Other game types are
		// ignored.
		switch (Global.i.m_gameType)
		{
		case GameType.ENUM_CatchFresbee:
			if (!FresbeeMgr.i.IsGameStart())
			{
				DarkUi.i.isAct = true;
				FresbeeMgr.i.GC();
				roomYard.texture = yardTt;
				House.i.Game2Yard();
				OnYard();
			}
			break;
		case GameType.ENUM_BigStomach:
			if (!BigStomachDog.i.IsGameStart())
			{
				DarkUi.i.isAct = true;
				BigStomachDog.i.GC();
				roomYard.texture = yardTt;
				House.i.Game2Yard();
				OnYard();
			}
			break;
		default:
			break;
		}
	}

	private void DogBack(object param)
	{
		// Passes "c_all" and the visited user's id, taken from the alert's parameter, to
		// ParkMgr.i.ReqCareDog.
		string userId = param as string;
		object[] p = new object[3] {"c_all", userId, null};
		ParkMgr.i.ReqCareDog(p);
	}

	/// <summary>
	/// Cancelling the dog-care question returns the player into the house with optType 2, the same
	/// way the room/yard button does from the park.
	/// </summary>
	private void BackCancel(object param)
	{
		House.optType = 2;
		if (Global.i.IsMyRoom)
		{
			DogMgr.outOptType = 2;
		}

		House.i.Enter();
	}

	/// <summary>
	/// On confirm, sends the "up" message, opens the market through the native bridge and shows a
	/// second alert whose confirm is StarOk.
	/// </summary>
	private void StarFunc(object param)
	{
		GameUtils.SendMsg("up", "3");
		MsgConfirmUI.i.Alert(true, StarOk, null, "10160");
		Native.i.CallNative("openMarket");
	}

	/// <summary>
	/// Setting star to 3 makes visibleStar false, so later locale changes keep the star button
	/// hidden.
	/// </summary>
	private void StarOk(object param)
	{

		Tool.ActComp(false, guiStar);
		DataFactory.MyUserData.star = 3;
		GameUtils.SendMsg("up", "3");
	}

	/// <summary>
	/// Room layout: the task, stairs and option buttons are shown, the park menu is hidden, and
	/// park moves 10 above its yard y (295 rather than 285).
	/// </summary>
	public void OnRoom()
	{
		Tool.ActComp(true, roomYard, m_taskGUI, m_taskNumGUI, m_txtTaskNum, park, opt, guiBgLove, txtLove, guiStairs);
		Tool.ActComp(visibleStar, guiStar);
		
		
		Tool.ActComp(false, guiIconLove, prev, next, guiCharts, guiLottery, m_menuHGUI, m_menuVGUI, butyRank, buty, guiCity, guiSport, guiMenuPark);
		Tool.GuiEHV(park, 8, menuY - 65 + 10);
		roomYard.texture = yardTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_yard;
	}

	//进入游戏狗吃东西
	public void OnEnterGame()
	{
		// Only the room/yard button is left, so leaving the game is the sole action; clicking it
		// goes through Game2Yard.
		Tool.ActComp(true, roomYard);	//只显示公寓按钮
		Tool.ActComp(false, park, opt, prev, next, guiStar, guiCharts, guiLottery, butyRank, buty, guiIconLove, txtLove,m_menuHGUI,m_menuVGUI, guiBgLove, guiStairs, guiCity, guiSport, guiMenuPark);
		roomYard.texture = yardTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_yard;
	}

	public void OnYard()
	{
		Tool.ActComp(true, roomYard, park, opt, guiBgLove, txtLove);
		Tool.ActComp(visibleStar, guiStar);
		
		Tool.ActComp(false, prev, next, guiCharts, guiLottery, butyRank, buty, guiIconLove, guiStairs, guiCity, guiSport, guiMenuPark, m_menuHGUI, m_menuVGUI);
		Tool.GuiEHV(park, 8, menuY - 65);
		roomYard.texture = roomTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_room;

		// Lowers the dark overlay raised by Game2Yard.
		DarkUi.i.isAct = false;
	}

	public void OnPark()
	{
		// Closes the park menu state. The first call activates the widgets, and the second then
		// deactivates city, sport, charts, buty, lottery and the menu backgrounds. The net result
		// is that only the menu toggle, roomYard, the love display and the task widgets stay
		// visible.
		menuParkVisible = false;
		Tool.ActComp(true, roomYard, guiCharts, guiLottery, buty, guiBgLove, txtLove, guiCity, m_menuHGUI, m_menuVGUI, guiSport, guiMenuPark, m_txtTaskNum, m_taskNumGUI, m_taskGUI);
		Tool.ActComp(false, guiCity, guiSport, guiCharts, buty, guiLottery, guiIconLove, m_menuHGUI, m_menuVGUI);

		guiMenuPark.texture = picMenuParkOpen;
		Tool.GuiEHV(park, 8, menuY - 65);
		Tool.ActComp(visibleStar, guiStar);
		Tool.ActComp(false, park, opt, prev, next, butyRank, guiStairs, bangding);
		roomYard.texture = homeTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_home;
	}

	public void OnStreetAuction()
	{
		menuParkVisible = false;
		Tool.ActComp(true, roomYard, guiCharts, guiLottery, buty, guiBgLove, txtLove, guiCity, m_menuHGUI, m_menuVGUI, m_txtTaskNum, m_taskNumGUI, m_taskGUI);
		Tool.ActComp(false, guiCity, guiSport, guiCharts, buty, guiLottery, guiIconLove, m_menuHGUI, m_menuVGUI, guiMenuPark, guiSport, bangding);
		
		Tool.GuiEHV(park, 8, menuY - 65);
		Tool.ActComp(visibleStar, guiStar);
		Tool.ActComp(false, park, opt, prev, next, butyRank, guiStairs);
		// The same collapse as OnPark, but the menu toggle and sport stay hidden and roomYard
		// shows the park icon.
		roomYard.texture = parkTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_home;
	}

	public void OnButy()
	{
		Tool.ActComp(true, park, txtLove, guiBgLove, butyRank, m_txtTaskNum, m_taskNumGUI, m_taskGUI);
		Tool.ActComp(false, roomYard, opt, prev, next, guiStar, buty, guiIconLove, guiCharts, guiLottery, m_menuHGUI, m_menuVGUI, guiStairs, guiCity, guiSport, guiMenuPark);
		// With roomYard hidden, park takes its slot at 354, 4 above roomYard's 350.
		Tool.GuiEHV(park, 8, menuY + 4);
	}

	public void OnSport()
	{
		Tool.ActComp(true, park);
		Tool.ActComp(false, roomYard, opt, prev, next, guiStar, guiCharts, guiLottery, butyRank, buty, guiIconLove, txtLove, m_menuHGUI, m_menuVGUI, guiBgLove, guiStairs, guiCity, guiSport, guiMenuPark, m_taskGUI, m_taskNumGUI, m_txtTaskNum);
		// Only the park button stays, at a fixed y of 576.
		Tool.GuiEHV(park, 8, 576);
	}

	public void OnBattle()
	{
		Tool.ActComp(true, txtLove, guiBgLove, roomYard, park, m_taskGUI, m_taskNumGUI, m_txtTaskNum);
		Tool.ActComp(false, guiIconLove, prev, next, guiStar, guiCharts, guiLottery, opt, butyRank, buty, m_menuHGUI, m_menuVGUI, guiStairs, guiCity, guiSport, guiMenuPark);
		roomYard.texture = roomTt;
		ryRecvr.tipTxt = LocalLang.FixUi.tip_room;
	}

	public void OnPvp()
	{
		// Hides every locale widget, including the love display and task widgets; opt and bangding
		// are not touched by UnactLocaleBtn.
		Tool.ActComp(false, guiIconLove, txtLove, guiBgLove, opt, roomYard, park, m_taskGUI, m_taskNumGUI, m_txtTaskNum, prev, next, guiStar, guiCharts, guiLottery, butyRank, buty, m_menuHGUI, m_menuVGUI, guiStairs, guiCity, guiSport, guiMenuPark);
	}

	public void OnChoose()
	{

	}

	public void OnBattleBag()
	{
		Tool.ActComp(false, guiIconLove, txtLove, guiBgLove, opt, roomYard, park, m_taskGUI, m_taskNumGUI, m_txtTaskNum, prev, next, guiStar, guiCharts, guiLottery, butyRank, buty, m_menuHGUI, m_menuVGUI, guiStairs, guiCity, guiSport, guiMenuPark);
	}

	public void OnRMenu(bool isAct)
	{
		// Shifts the next arrow left to x 762 while the right-hand menu is active and puts it back
		// at 880 otherwise.
		Tool.GuiEH(next, isAct ? 762 : 880);
	}

	private bool visibleStar
	{
		get
		{
			// Shown only when the stored star value is 2 and the platform check passes; StarOk
			// moves the value to 3.
			return DataFactory.MyUserData.star == 2 && SwithPlat.IsComment();
		}
	}

	/// <summary>
	/// Re-shows the buttons for the current locale after UnactLocaleBtn hid them. It does not reset
	/// menuParkVisible, and in the park it shows the menu items directly. Locales not listed stay
	/// hidden.
	/// </summary>
	public void RevertLocaleBtn()
	{
		switch (Global.i.loc)
		{
		case Locale.Room:
			Tool.ActComp(true, roomYard, park, guiBgLove, txtLove, guiStairs);
			Tool.ActComp(false, guiIconLove);
			Tool.ActComp(visibleStar, guiStar);
			break;
		case Locale.Yard:
			Tool.ActComp(true, roomYard, park, guiBgLove, txtLove);
			Tool.ActComp(false, guiIconLove);
			Tool.ActComp(visibleStar, guiStar);
			break;
		case Locale.Park:
			Tool.ActComp(true, roomYard, guiCharts, buty, guiBgLove, txtLove, guiCity, m_menuHGUI, m_menuVGUI, guiSport, guiMenuPark);
			Tool.ActComp(false, guiIconLove);
			Tool.ActComp(visibleStar, guiStar);
			break;

		case Locale.Buty:
			Tool.ActComp(true, park, butyRank);
			break;
		case Locale.Sport:
			Tool.ActComp(true, park);
			break;
		case Locale.TowerOutSide:
			Tool.ActComp(false, guiStairs);
			break;
		}
	}

	public void UnactLocaleBtn()
	{
		Tool.ActComp(false, roomYard, park, guiCharts, guiLottery, butyRank, buty, guiStar, guiBgLove, guiIconLove, m_menuHGUI, m_menuVGUI, 
		             txtLove, guiStairs, guiCity, guiSport, guiMenuPark);
	}

	void DirectDog()
	{
		// Throttle: after 59 early returns, the 60th call does the check and resets the counter.
		++camCheckCnt;
		if (camCheckCnt < 60)
		{
			return;
		}
		camCheckCnt = 0;
		
		if (DogMgr.i.iDog != null)
		{
			// Viewport x runs from 0 at the left screen edge to 1 at the right, so below 0 shows
			// prev and above 1 shows next; a dog on screen hides both.
			Vector3 dogPoint = Global.i.actCamera.camera.WorldToViewportPoint(DogMgr.i.iDog.position);
			
			Tool.ActComp(dogPoint.x < 0, prev);
			Tool.ActComp(dogPoint.x > 1, next);
		}
	}

	public void RefreshTaskNum()
	{
		// Needs m_txtTaskNum, so it may be called only after Start; unlike FreshTxtLove it does
		// not check IsOpen.
		m_txtTaskNum.text = TaskManager.GetTaskCount().ToString();
	}

	private void BindLogout(object param)
	{
		//login Ui
		LoginUi.isBind = true;
		// Sets LoginUi.isBind before the native logout.
		Native.i.Logout(true);
	}

	public void UpdateUpStairsTip(string tip)
	{
		// A null or empty tip leaves the stairs tooltip as it was.
		if(tip == null || tip.Length <= 0)
			return;
		// A local receiver is used here, so ryRecvr still refers to roomYard's receiver. An
		// existing component is reused, and one is added only when missing.
		MsgRecvr ryRecvr = guiStairs.gameObject.GetComponent<MsgRecvr>();
		if(ryRecvr == null)
		{
			ryRecvr = guiStairs.gameObject.AddComponent<MsgRecvr>();
		}
		ryRecvr.tipDir = Dir.R;
		ryRecvr.tipTxt = tip;
	}
}
