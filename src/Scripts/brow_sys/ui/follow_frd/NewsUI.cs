/*
 * Runs a scrollable message window with tabs for visitors, gifts, notices, battle records,
 * relationship messages, the message board and four notice-board categories. The static OpenUI
 * picks a tab and stores it in BaseUI.pVals. It then either activates the existing singleton or
 * loads its scene, and setting IsAct calls SetVisible, which records showType, rebinds the list
 * through ShowNews and GetMsgList, and shows that tab's controls. The list reuses a pool of twenty
 * NewsItem rows under dragParent: pointer moves and paging buttons add to a pending scroll amount,
 * which Update spends a little each frame through StartDrag, recycling rows that leave the view
 * onto the next or previous message. MouseDown shows pressed textures and per-row action buttons,
 * and MouseUp runs the action, asks the managers for more messages or switches tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Subclass of BaseUI whose overridden MouseDown, MouseMove and MouseUp receive the GUIElement
/// under the pointer; the live instance is held in the static _i.
/// </summary>
public class NewsUI : BaseUI{
	//显示类型：无
	public const int SHOW_TYPE_NONE = 0;
	//显示类型：访客
	public const int SHOW_TYPE_VISIT = 1;
	//显示类型：礼物
	public const int SHOW_TYPE_GIFT = 2;
	//显示类型：战绩
	public const int SHOW_TYPE_BATTLE_RECD = 4;
	//显示类型：通知
	public const int SHOW_TYPE_NOTICE = 11;
	//显示类型：好友
	public const int SHOW_TYPE_FRIEND = 3;
	//显示类型：表情信
	public const int SHOW_TYPE_EMAIL = 12;
	//显示类型：紧密度
	public const int SHOW_TYPE_INTER = 5;
	//显示类型：城市
	public const int SHOW_TYPE_CITY = 6;
	//显示类型：好友公告
	public const int SHOW_TYPE_FRD = 7;
	//显示类型：情侣
	public const int SHOW_TYPE_LOVE = 8;
	//显示类型：系统通知
	public const int SHOW_TYPE_SYS = 9;
	//显示类型：公告
	public const int SHOW_TYPE_BTY_VOTE = 10;
	/// <summary>
	/// Alias of SHOW_TYPE_INTER, so both names carry the same tab value.
	/// </summary>
	public const int SHOW_INTER = SHOW_TYPE_INTER;
	
	//紧密度的高拜/乞花状态（InterMng.InterLvlUp 的返回值）
	public const int INTER_NO = ProtocolConstants.InterConst.INTER_OK;
	/// <summary>
	/// Each name here aliases a result code from ProtocolConstants.InterConst; the numbers are
	/// whatever those protocol constants hold, not values set in this class.
	/// </summary>
	public const int INTER_OK_NORMAL = ProtocolConstants.InterConst.INTER_ERR_LVL, INTER_OK_NEXT = ProtocolConstants.InterConst.INTER_ERR_LVL_T, INTER_SELF_OK = ProtocolConstants.InterConst.INTER_ERR_QH;
	public const int INTER_GB_SELF_OK = ProtocolConstants.InterConst.INTER_ERR_GB, INTER_GB_WAIT = ProtocolConstants.InterConst.INTER_ERR_GB_ING, INTER_GB_SELF_ED = ProtocolConstants.InterConst.INTER_ERR_GB_ED;
	public const int INTER_QH_WAIT = ProtocolConstants.InterConst.INTER_ERR_QH_ING, INTER_QH_SELF_ED = ProtocolConstants.InterConst.INTER_ERR_QH_ED, INTER_GB_OK = ProtocolConstants.InterConst.INTER_ERR_XXOO_REQ;
	
	//NewsUI单例
	private static NewsUI _i;
	
	//消息菜单：背景图
	public Texture2D picMenuBg;
	//消息菜单：背景图，焦点
	public Texture2D picMenuBgDown;
	//消息菜单：访客图
	public Texture2D picMenuVisit;
	//消息菜单：通知图
	public Texture2D picMenuNotice;
	//消息菜单：礼物图
	public Texture2D picMenuGift;
	//消息菜单：表情信
	public Texture2D picMenuEmail;
	//消息菜单：对战
	public Texture2D picMenuBattleRecd;
	//消息菜单：紧密度Title图
	public Texture2D picInterTitle;
	//消息菜单：留言板Title图
	public Texture2D picEmailTitle;
	//消息菜单：城市Title图
	public Texture2D picCityTitle;

	//访客菜单：圆形底图
	public Texture2D picTop;
	//访客菜单：中间底图
	public Texture2D picMid;
	//访客菜单：好友申请图
	public Texture2D picMid2;
	//访客菜单：底图
	public Texture2D picBtm;
	//访客菜单：关闭按钮
	public Texture2D picBtnClose;
	//访客菜单：关闭按钮，焦点
	public Texture2D picBtnCloseDown;
	//访客菜单：消息菜单，Log灯
	public Texture2D picLogLight;
	
	//消息菜单：改为GuiTexture
	private GUITexture guiMenuBg;
	//消息菜单：改为GuiTexture，焦点
	private GUITexture guiMenuBgDown;
	
	//消息菜单：背景GuiTexture列表
	private GUITexture[] guiMenuBgArr;
	//消息菜单：背景GuiTexture焦点列表
	private GUITexture[] guiMenuBgDownArr;
	//消息菜单：访客GuiTexture
	private GUITexture guiMenuVisit;
	//消息菜单：通知GuiTexture
	private GUITexture guiMenuNotice;
	//消息菜单：礼物GuiTexture
	private GUITexture guiMenuGift;
	//消息菜单：Email GuiTexture
	private GUITexture guiMenuEmail;
	//消息菜单：BattleRecord GuiTexture
	private GUITexture guiMenuBattleRecd;
	
	//消息菜单：菜单GuiTexture列表
	private GUITexture[] guiMenuArr;
	//消息菜单：好友紧密度子菜单Title
	private GUITexture guiInterTitle;
	//消息菜单：留言板子菜单Title
	private GUITexture guiEmailTitle;
	//消息菜单：消息Title文本
	private GUIText txtTtl;
	
	//公告菜单：城市背景图
	public Texture2D picMenuCity;
	//公告菜单：好友背景图
	public Texture2D picMenuFrd;
	//公告菜单：情侣背景图
	public Texture2D picMenuLove;
	//公告菜单：系统背景图
	public Texture2D picMenuSys;
	//公告菜单：系统背景GuiTexture
	private GUITexture guiMenuSysBG;
	//公告菜单：城市背景GuiTexture
	private GUITexture guiMenuCityBG;
	//公告菜单：好友背景Texture
	private GUITexture guiMenuFrdBG;
	//公告菜单：情侣背景Texture
	private GUITexture guiMenuLoveBG;
	//公告菜单：系统GuiTexture
	private GUITexture guiMenuSys;
	//公告菜单：城市GuiTexture
	private GUITexture guiMenuCity;
	//公告菜单：好友GuiTexture
	private GUITexture guiMenuFrd;
	//公告菜单：情侣GuiTexture
	private GUITexture guiMenuLove;
	
	//好友申请按钮：高拍
	public Texture2D picBtnGB;
	//好友申请按钮：高拍，焦点
	public Texture2D picBtnGBDown;
	//好友申请按钮：位移
	public Texture2D picBtnCancel;
	//好友申请按钮：位移，焦点
	public Texture2D picBtnCancelDown;
	//好友申请按钮：求婚
	public Texture2D picBtnQH;
	//好友申请按钮：求婚，焦点
	public Texture2D picBtnQHDown;
	//好友申请按钮：恢复
	public Texture2D picBtnBack;
	//好友申请按钮：恢复，焦点
	public Texture2D picBtnBackDown;
	//好友申请按钮：删除
	public Texture2D picBtnDel;
	//好友申请按钮：删除，焦点
	public Texture2D picBtnDelDown;
	//好友申请按钮：解除
	public Texture2D picBtnRemove;
	//好友申请按钮：解除，焦点
	public Texture2D picBtnRemoveDown;
	
	//Top背景GUITexture
	private GUITexture bgTop;
	//Mid背景GUITexture
	private GUITexture bgMid;
	//Mid2背景GUITexture
	private GUITexture bgMid2;
	//Mid3背景GUITexture
	private GUITexture bgMid3;
	//Btm背景GUITexture
	private GUITexture bgBtm;
	//Close按钮GUITexture
	private GUITexture btnClose;
	//好有申请信Log指示灯
	private GUITexture logLight;
	//上1项
	private GUITexture up;
	//上1页
	private GUITexture upAll;
	//下1项
	private GUITexture down;
	//下1页
	private GUITexture downAll;
	
	//Mid3背景
	public Texture2D picMid3;
	//送礼按钮
	public Texture2D picSend;
	//送礼按钮，焦点
	public Texture2D picSendDown;
	//详细按钮
	public Texture2D picDetail;
	//详细按钮，焦点
	public Texture2D picDetailDown;
	//参观按钮
	public Texture2D picDisplay;
	//参观按钮，焦点
	public Texture2D picDisplayDown;
	//加入黑名单按钮
	public Texture2D bgBlackList;
	//加入黑名单按钮，焦点
	public Texture2D bgBlackListDown;
	//访问按钮
	public Texture2D bgVisit;
	//访问按钮，焦点
	public Texture2D bgVisitDown;
	//男设置按钮
	public Texture2D bgBoy;
	//女设置按钮
	public Texture2D bgGirl;
	
	//上1项
	public Texture2D upTt;
	//上1项，焦点
	public Texture2D upOnTt;
	//上1页
	public Texture2D upAllTt;
	//上1页，焦点
	public Texture2D upAllOnTt;
	//下1项
	public Texture2D downTt;
	//下1项，焦点
	public Texture2D downOnTt;
	//下1页
	public Texture2D downAllTt;
	//下1页，焦点
	public Texture2D downAllOnTt;
	
	//紧密度菜单子项 空心图标
	public Texture2D[] picInterLvl;
	//紧密度菜单子项 实心图标
	public Texture2D[] picInterLvl2;
	
	//公告城市按钮
	public Texture2D picBtnCity;
	//公告城市按钮，焦点
	public Texture2D picBtnCityDown;
	//公告城市按钮
	private GUITexture guiBtnCity;
	
	//留言板按钮
	public Texture2D picBtnEmail;
	//留言板按钮，焦点
	public Texture2D picBtnEmailDown;
	//清空按钮
	public Texture2D picBtnClear;
	//清空按钮，焦点
	public Texture2D picBtnClearDown;
	
	//留言板按钮
	private GUITexture guiBtnEmail;
	//清空按钮
	private GUITexture guiBtnClear;
	//留言板按钮
	private GUIText txtBtnEmail;
	//清空按钮
	private GUIText txtBtnClear;
	//公告按钮图列表
	public Texture2D[] picBtnGGArr;
	//公告按钮图列表，焦点
	public Texture2D[] picBtnGGDownArr;
	//城市按钮文本
	private GUIText txtBtnCity;
		
	//拖拽父级
	public Transform dragParent;
	//上次刷新时间
	private float preFreshTime;
	//项高度
	private float itemHeight;
	//项初始位置
	private float initX;
	//是否弹出
	private bool isAct;
	//是否重建item
	private bool isFirst;
	//拖动坐标
	private KvList<GUIElement, Vector3> dragPosis;
	//当前待拖拽值
	private float dragVal = 0;
	//当前拖拽值
	private float currDragVal = 0;
	//拖拽时间
	private float dragTime = 0;
	//是否拖拽中
	private bool isDrag = false;
	//最大拖拽值
	private float maxDragVal;
	//拖拽速度
	private float dragSpeed = 0;
	
	//蝴蝶结
	public Texture2D m_closeBg;
	//蝴蝶结GUI
	private GUITexture m_closeBgGUI;
	//头像框
	public Texture2D m_headBox;
	
	//显示的类型
	public int showType = 0;
	//显示的条目数量
	private int showCnt = 20;
	//消息为空时显示的默认列表
	private List<MsgData> dftList = new List<MsgData>();
	
	//城市按钮文本
	public string[] TXT_BTN_GG_ARR;
	//资源信息：底图
	private ResInfo bgBtmInfo;
	//资源信息：中间底图
	private ResInfo bgMidInfo;
	//资源信息：顶图
	private ResInfo bgTopInfo;
	//资源信息：消息图
	private ResInfo logTitleInfo;
	//资源信息：送礼图
	private ResInfo giftTitleInfo;
	//草丛城市按钮
	private ResInfo picBtnCityInfo;
	//留言板按钮
	private ResInfo picBtnEmailInfo;
	
	//菜单初始位置
	private float menuInitX;
	//菜单项宽度
	private float itemWidth;
	//点击按钮
	private GUITexture clickTexture;
	
	//New消息列表
	private List<MsgData> newMsgList;
	//展示的消息起始值
	public int showMsgIdx;
	//Item对象列表
	public List<NewsItem> itemList;
	//提示弹框的Title
	public string[] ALERT_TITLES;
	
	/// <summary>
	/// Parents the UI under the Global object and registers the singleton before Start runs, so
	/// OpenUI, IsOpen and the other static helpers find the instance as soon as the scene is
	/// loaded.
	/// </summary>
	public void Awake() {
		transform.parent = Global.i.transform;
		_i = this;
		
		// Indexed like the notice-board tabs in SetVisible: city 0, friend 1, couple 2, system 3.
		// ALERT_TITLES below is indexed by the alertIdx chosen in MouseUp.
		TXT_BTN_GG_ARR = new string[]{LocalLang.UITxtConst.BTNQUANCHENGSEND, LocalLang.UITxtConst.BTNFINDFRIEND, LocalLang.UITxtConst.BTNDOGLOVE, LocalLang.UITxtConst.SYSNOTICE};
		ALERT_TITLES = new string[]{LocalLang.CommConst.ALERT_TITLE_1, LocalLang.CommConst.ALERT_TITLE_2, LocalLang.CommConst.ALERT_TITLE_3, LocalLang.CommConst.ALERT_TITLE_4};
	}
	
	//获取单例
	public static NewsUI i{
		get{
			// Null before Awake and after GC, which is why every static helper checks i before
			// using it.
			return _i;
		}
	}
	
	//打开访客菜单UI
	public static void OpenUI(params object[] paramVals) {
		// With no argument the tab is chosen here. Visiting another room always opens tab 1. In
		// your own room, a pending new-message flag wins: the first true key in hasNewMsgDict
		// becomes the tab and its flag is cleared. Otherwise the last tab is restored unless it is
		// 3, 5, 6, 7, 8 or 12, and those fall back to 1.
		if(paramVals == null || paramVals.Length <= 0){
			//[消息界面/Open] 如果有新消息，弹出有新消息的Tab
			Dictionary<int, bool> hasNewDict = MsgManager.Instance.hasNewMsgDict;
			if(!Global.i.IsMyRoom){//造访进入，打开通知菜单
				paramVals = new object[]{1};
			}else if(MsgManager.Instance.hasNewMsg && hasNewDict!=null){//如果有新消息
				///声明：由于进入园区时有新消息则会弹出，所以每次检查有没哟新消息，有的话设为false
				foreach(int key in hasNewDict.Keys){
					if(hasNewDict[key]){
						paramVals = new object[]{key};
						hasNewDict[key] = false;
						break;
					}
				}
			}else if (i != null && i.showType != 5 && i.showType != 9 && 
				i.showType != 6 && i.showType != 7 && i.showType != 8 && 
				  i.showType != SHOW_TYPE_EMAIL && i.showType != 3){//恢复打开界面类型
				paramVals = new object[]{i.showType};
			}else {//无消息弹界面
				paramVals = new object[]{1};
			}
		}
		
		// The IsAct setter reads the first element of pVals[NEWS_UI] as the tab to show, so with a
		// live instance the parameters are stored first and IsAct = true then applies them at
		// once.
		if (i != null) {//访客界面已创建，则设为激活然后打开（传递参数）
			BaseUI.pVals[NEWS_UI] = paramVals;
			i.IsAct = true;
		} else {//创建访客访问，异步导场景UI，并传递参数
			// No instance yet: the scene is loaded and the parameters are stored for Start, whose
			// own IsAct = true reads this same pVals entry.
			BaseUI.LoadLevel(NEWS_UI);
			BaseUI.pVals[NEWS_UI] = paramVals;
		}
	}
	
	//关闭访客界面
	public static void Unact(){
		if (i == null)
			return;
		// Going through the IsAct setter makes SetVisible hide the window and cancel any scroll in
		// progress.
		i.IsAct = false;
	}
	
	//判断界面是否打开
	public static bool IsOpen{
		get{
			return i != null && i.IsAct; 
		}
	}
	
	//判断是否打开消息界面，type：消息类型（3：好友，4：战绩，5：紧密度，1：访客）
	public static bool IsOpenType(int type){
		// Used by FreshNewUI so that only a visible window on the given tab is rebuilt.
		return i != null && i.IsAct && i.showType == type; 
	}
	
	//判断是否刷新菜单
	public static void FreshNewUI(int type){
		// Re-opening with the same type rebinds the list to the managers' current data; nothing
		// happens when the window is hidden or on another tab.
		if(IsOpenType(type)){
			OpenUI(new object[]{type});
		}
	}
	
	//访客菜单激活性
	public bool IsAct {
		get{
			return isAct;
		}
		set{
			this.isAct = value;
			// Every assignment, even of the same value, runs SetVisible with the first stored
			// parameter; a stored type of 0 keeps the current showType. pVals[NEWS_UI] must
			// already hold at least one int, as OpenUI leaves it.
			this.SetVisible(this.isAct, (int)pVals[NEWS_UI][0]);
		}
	}
	
	//刷新菜单位置
	private void FreshMenu(){
		//不是自已房间，只显示访客、礼物和通知菜单
		if(Global.i.IsMyRoom){
			// At home the notice tab (index 2) stays in the third slot. When visiting, the gift
			// tab is hidden, so the notice tab moves one slot left: with menuInitX 180 and
			// itemWidth 120 it sits at 420 at home and 300 when visiting.
			Tool.GuiEH(guiMenuArr[2],  menuInitX+(itemWidth*2));//给通知菜单定位
			Tool.GuiEH(guiMenuBgArr[2],  menuInitX+(itemWidth*2));//给通知菜单的背景定位
			Tool.GuiEH(guiMenuBgDownArr[2],  menuInitX+(itemWidth*2));//给通知菜单的背景定位
		}else{
			Tool.GuiEH(guiMenuArr[2], menuInitX+itemWidth);//给通知菜单定位
			Tool.GuiEH(guiMenuBgArr[2],  menuInitX+itemWidth);//给通知菜单的背景定位
			Tool.GuiEH(guiMenuBgDownArr[2],  menuInitX+itemWidth);//给通知菜单的背景定位
		}
	}
	
	//修改预显性
	private void SetVisible(bool visible, int type) {
		// Enables or disables this component first; hiding still reaches the last lines of this
		// method, which clear the new-message flag.
		Tool.ActComp(visible, this);
		// A type of 0 keeps the previously recorded showType, which is how OpenUI and the IsAct
		// setter can reshow the last tab.
		if(visible && type != 0){//如果可见且类型不为0则将记录类型（用于恢复界面）
			showType = type;
		}
		
		if (visible) {
			//隐藏项背景
			bgMid.gameObject.active = false;
			bgMid3.gameObject.active = false;
			//显示消息列表
			ShowNews();
			//默认隐藏所有菜单
			Tool.ActComp(false, guiMenuBgDownArr, guiMenuArr, guiMenuBgArr, 
				guiInterTitle, guiEmailTitle, txtTtl, guiBtnCity,guiBtnEmail,guiBtnClear, 
				txtBtnEmail,txtBtnClear, guiMenuSysBG, guiMenuCityBG, guiMenuFrdBG, guiMenuLoveBG, guiMenuSys, 
				guiMenuCity, guiMenuFrd, guiMenuLove, txtBtnCity);
			
			// Tabs 1 to 4 highlight guiMenuBgDownArr[showType - 1] because guiMenuArr holds visit,
			// gift, notice and battle record in that order and MouseUp sets showType to index + 1;
			// type 11 also highlights index 2. Types 6 to 9 show the four notice-board tabs
			// instead, giving their own tab picMenuBgDown and the others picMenuBg.
			switch (showType) {//根据类型打开不同的界面
			case 1://访客
				if (Global.i.IsMyRoom) {//访问自已园子则隐藏红点
					// Clearing the dict flag here stops OpenUI from jumping back to this tab for
					// the same news.
					MsgManager.Instance.hasNewMsgDict[showType] = false;
					Tool.ActComp(true, guiMenuBgDownArr[showType - 1], guiMenuArr, guiMenuBgArr);
				} else {//访问别人园子 则显示访客菜单其它隐藏
					Tool.ActComp(true, guiMenuBgDownArr[showType - 1], guiMenuArr, guiMenuBgArr);
					// When visiting, indexes 1, 2 and 3 are hidden again, so only the visit tab
					// remains.
					Tool.ActComp(false, guiMenuArr[1], guiMenuBgArr[1],guiMenuArr[2], guiMenuBgArr[2],guiMenuArr[3], guiMenuBgArr[3]);
				}
				break;
			// Type 10 shows no tab controls; only the list is rebound.
			case 10://公告
				break;
			case 3://好友
				// When visiting, type 3 leaves every tab hidden.
				if(Global.i.IsMyRoom){
					MsgManager.Instance.hasNewMsgDict[showType] = false;
					Tool.ActComp(true, guiMenuBgDownArr[showType-1], guiMenuArr, guiMenuBgArr);
				}
				break;
			case 2://礼物
				MsgManager.Instance.hasNewMsgDict[showType] = false;
				Tool.ActComp(true, guiMenuBgDownArr[showType-1], guiMenuArr, guiMenuBgArr);
				break;
			case 11://通知
				if(Global.i.IsMyRoom){
					MsgManager.Instance.hasNewMsgDict[showType] = false;
					Tool.ActComp(true, guiMenuBgDownArr[2], guiMenuArr, guiMenuBgArr);
				}else{
					//显示访客菜单其它隐藏
					Tool.ActComp(true, guiMenuBgDownArr[2], guiMenuArr, guiMenuBgArr);
					// When visiting, the notice tab shows but the gift tab at index 1 is hidden,
					// which is why FreshMenu shifts the notice tab left.
					Tool.ActComp(false, guiMenuArr[1], guiMenuBgArr[1]);
				}
				break;
			case 12://表情信
				//只显示标注Title及“留言板”和“清空”
				Tool.ActComp(true, txtTtl, guiBtnEmail, guiBtnClear, txtBtnEmail, txtBtnClear);
				txtTtl.text = LocalLang.UITxtConst.BTNLIUYANBAN;
				if(Global.i.IsMyRoom){//自已则显示留言和清空
					// At home the post button sits right of Cons.hGameH, with Clear already placed
					// to its left in Start. When visiting, the post button is centred by moving it
					// back half its width, and Clear is hidden.
					Tool.GuiEH(guiBtnEmail, Cons.hGameH + 32);//留言按钮
					Tool.GuiEH(txtBtnEmail, Cons.hGameH + 32 + picBtnEmailInfo.h/2);//留言文本
				}else{//拜访则只显示留言板一个
					Tool.GuiEH(guiBtnEmail, Cons.hGameH - (picBtnEmailInfo.h/2));//留言按钮
					Tool.GuiEH(txtBtnEmail, Cons.hGameH);//留言文本
					Tool.ActComp(false, guiBtnClear, txtBtnClear);
				}
				break;
			case 5://紧密度
				// Type 5 shows only the title image and label; the tab row stays hidden.
				Tool.ActComp(true, guiInterTitle, txtTtl);
				txtTtl.text = LocalLang.UITxtConst.BTNRELAITONSHIP;
				break;
			case 9://系统通知
				//公告菜单到公告系统菜单按钮效果
				guiMenuSysBG.texture = picMenuBgDown;
				guiMenuCityBG.texture = picMenuBg;
				guiMenuFrdBG.texture = picMenuBg;
				guiMenuLoveBG.texture = picMenuBg;
				
				//公告菜单到公告系统菜单按钮文本效果
				guiBtnCity.texture = picBtnGGDownArr[3];
				txtBtnCity.text = TXT_BTN_GG_ARR[3];
				Tool.ActComp(true, guiBtnCity);
				Tool.ActComp(true, txtBtnCity);
				
				Tool.ActComp(true, guiMenuSysBG, guiMenuCityBG, guiMenuFrdBG, guiMenuLoveBG, guiMenuSys, 
				guiMenuCity, guiMenuFrd, guiMenuLove);
				break;
			case 6://城市
				guiMenuSysBG.texture = picMenuBg;
				guiMenuCityBG.texture = picMenuBgDown;
				guiMenuFrdBG.texture = picMenuBg;
				guiMenuLoveBG.texture = picMenuBg;
				
				//公告菜单到公告城市菜单按钮文本效果
				guiBtnCity.texture = picBtnGGArr[0];
				txtBtnCity.text = TXT_BTN_GG_ARR[0];
				Tool.ActComp(true, guiBtnCity);
				Tool.ActComp(true, txtBtnCity);
				
				Tool.ActComp(true, guiMenuSysBG, guiMenuCityBG, guiMenuFrdBG, guiMenuLoveBG, guiMenuSys, 
				guiMenuCity, guiMenuFrd, guiMenuLove);
				break;
			case 7://好友
				guiMenuSysBG.texture = picMenuBg;
				guiMenuCityBG.texture = picMenuBg;
				guiMenuFrdBG.texture = picMenuBgDown;
				guiMenuLoveBG.texture = picMenuBg;
				
				//公告菜单到公告好友菜单按钮文本效果
				guiBtnCity.texture = picBtnGGArr[1];
				txtBtnCity.text = TXT_BTN_GG_ARR[1];
				Tool.ActComp(true, guiBtnCity);
				Tool.ActComp(true, txtBtnCity);
				
				Tool.ActComp(true, guiMenuSysBG, guiMenuCityBG, guiMenuFrdBG, guiMenuLoveBG, guiMenuSys, 
				guiMenuCity, guiMenuFrd, guiMenuLove);
				break;
			case 8://情侣
				guiMenuSysBG.texture = picMenuBg;
				guiMenuCityBG.texture = picMenuBg;
				guiMenuFrdBG.texture = picMenuBg;
				guiMenuLoveBG.texture = picMenuBgDown;
				
				//公告菜单到公告情侣菜单按钮文本效果
				guiBtnCity.texture = picBtnGGArr[2];
				txtBtnCity.text = TXT_BTN_GG_ARR[2];
				Tool.ActComp(true, guiBtnCity);
				Tool.ActComp(true, txtBtnCity);
				
				Tool.ActComp(true, guiMenuSysBG, guiMenuCityBG, guiMenuFrdBG, guiMenuLoveBG, guiMenuSys, 
				guiMenuCity, guiMenuFrd, guiMenuLove);
				break;
			case 4://战绩
				// Battle records highlight index 3 and set the title text.
				Tool.ActComp(true, guiMenuBgDownArr[showType-1], guiMenuArr, guiMenuBgArr);
				txtTtl.text = LocalLang.UITxtConst.BTNBATTLERECD;//标注Title文本
				break;
			}
			
			// Runs after the switch, because the notice tab's slot depends on whether this is your
			// own room.
			FreshMenu();//刷新菜单位置
		}else{
			// The hide path keeps the GameObject itself active and cancels any scroll momentum and
			// its pending offset.
			gameObject.active = true;
			StopDrag();//停止拖拽
		}
		
		// Both showing and hiding clear the global new-message flag, which ends the blinking in
		// Update, and turn the log light off.
		MsgManager.Instance.hasNewMsg = false;
		logLight.gameObject.active = false;//隐藏log红点指示灯
	}
	
		
	public void GC() {
		// Releases the singleton so i returns null and OpenUI loads the scene again, then lets
		// each row release its own objects; inside the loop i is a local counter that hides the
		// static property.
		_i = null;
		for(int j = itemList.Count, i = 0; i < j; i++){
			NewsItem item = itemList[i];
			item.GC();
		}
	}
	
	////回到顶部
	private void GotoTop() {
		// Returns to the first message and drops all pending motion, so that currDragVal 0 matches
		// the start layout InitItemDatas applies next.
		showMsgIdx = 0;
		isDrag = false;
		dragSpeed = 0;
		dragVal = 0;
		currDragVal = 0;
	}
	
	// Use this for initialization
	public void Start () {
		// Makes the first InitItemDatas call create the row pool instead of reusing it.
		isFirst = true;
		string bgBtmPic = "Scene/SettleUI/Res/find-out_cat03";
		bgBtmInfo = ResInfoMgr.i.GetPic(bgBtmPic);
		
		string bgMidPic = "Scene/SettleUI/Res/projects_p_cat03";
		bgMidInfo = ResInfoMgr.i.GetPic(bgMidPic);

		//消息界面的大图
		string bgMid2Pic = "Scene/SettleUI/NewsRes/message_p_cat02";
		//消息界面的背景
		string bgTopPic = "Scene/SettleUI/NewsRes/message_p_cat01";
		bgTopInfo = ResInfoMgr.i.GetPic(bgTopPic);
		
		string picBtnGiftPath = "Lang/button_liwu";
		ResInfo picBtnGiftInfo = ResInfoMgr.i.GetPic(picBtnGiftPath);
		
		// Layout uses a 960 by 640 screen, with a ResInfo's h as width and v as height: an
		// 800-wide top image gives initX = (960 - 800) / 2 = 80, centring the window.
		initX = (960 - bgTopInfo.h)/2;//背景位置
		// Tabs sit 30 below the vertical middle of the top image, measured down from the 640 top
		// edge.
		float menuY = 640 - bgTopInfo.v/2 - 30;//菜单项垂直位置
		
		//左上角菜单
		guiMenuBg = Tool.BldGuiTt(picMenuBg, initX, menuY, this, "Scene/SettleUI/NewsRes/button_defult");//菜单项底图
		guiMenuBgDown = Tool.BldGuiTt(picMenuBgDown, initX, menuY, this, "Scene/SettleUI/NewsRes/button_defult");//菜单项底图，焦点
		
		guiMenuVisit = Tool.BldGuiTt(picMenuVisit, initX, menuY, this, picBtnGiftPath);//菜单访客项
		guiMenuNotice = Tool.BldGuiTt(picMenuNotice, initX, menuY, this, picBtnGiftPath);//菜单通知项
		guiMenuBattleRecd = Tool.BldGuiTt(picMenuBattleRecd, initX, 5+menuY ,this, picBtnGiftPath);//菜单战绩
		guiMenuGift = Tool.BldGuiTt(picMenuGift, initX, menuY, this, picBtnGiftPath);//菜单礼物项
		
		// This order fixes the tab indexes (0 visit, 1 gift, 2 notice, 3 battle record), and
		// SetVisible, FreshMenu and MouseUp all depend on it.
		guiMenuArr = new GUITexture[]{guiMenuVisit, guiMenuGift, guiMenuNotice, guiMenuBattleRecd};

		int size = 4;
		guiMenuBgArr = new GUITexture[size];
		guiMenuBgDownArr = new GUITexture[size];

		itemWidth = picBtnGiftInfo.h;//项目宽度
		// Centres four tabs across the top image, then shifts them 60 left: initX 80, width 800
		// and itemWidth 120 give 80 + (800 - 480) / 2 - 60 = 180.
		menuInitX = initX + (bgTopInfo.h - itemWidth*4)/2 - 60;//左上角菜单坐标起始值
		
		// Each tab gets its own clone of the normal and pressed backgrounds, so they can be shown
		// separately; tab i sits at menuInitX + i * itemWidth.
		for(int i = 0; i < size; i++){
			guiMenuBgArr[i] = Tool.Inst(guiMenuBg);//复制得到一样背景图
			guiMenuBgDownArr[i] = Tool.Inst(guiMenuBgDown);//复制得到一样背景图-获取焦点
			Tool.GuiEH(guiMenuBgArr[i], menuInitX + (i*itemWidth));
			Tool.GuiEH(guiMenuBgDownArr[i], menuInitX + (i*itemWidth));
			
			Tool.GuiEH(guiMenuArr[i], menuInitX + (i*itemWidth));
		}
		
		//删除默认（用于复制背景）
		Tool.Destroy(guiMenuBg, guiMenuBgDown);
		
		//Inter菜单Title
		string blName = "Lang/relationship_p00";
		// The relationship-title size is used to centre both the relationship title and the
		// message-board title.
		ResInfo blInfo = ResInfoMgr.i.GetPic(blName);
		//好友菜单Title
		guiInterTitle = Tool.BldGuiTt(picInterTitle, initX + (bgTopInfo.h/2) - blInfo.h/2, 640 - bgTopInfo.v, this, blName);
		//留言板菜单Title
		guiEmailTitle = Tool.BldGuiTt(picEmailTitle, initX + (bgTopInfo.h/2) - blInfo.h/2, 640 - bgTopInfo.v, this, blName);
		
		//消息菜单Title
		txtTtl = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtInterTtl"
			,initX + (bgTopInfo.h/2)+10, 640 - bgTopInfo.v/2 + 10, LocalLang.UITxtConst.BTNRELAITONSHIP);
		
		menuInitX = initX + (bgTopInfo.h - itemWidth*4)/2-60;//左上角菜单坐标起始值
		
		//公告菜单按钮
		int msgX = -10;//消息按钮横向偏移位置
		//城市背景
		guiMenuCityBG = Tool.BldGuiTt(picMenuBg, menuInitX , menuY, this, "Scene/SettleUI/NewsRes/button_defult");
		//好友背景
		guiMenuFrdBG = Tool.BldGuiTt(picMenuBg, menuInitX + itemWidth, menuY, this, "Scene/SettleUI/NewsRes/button_defult");
		//情侣背景
		guiMenuLoveBG = Tool.BldGuiTt(picMenuBg, menuInitX + itemWidth*2, menuY, this, "Scene/SettleUI/NewsRes/button_defult");
		//系统背景
		guiMenuSysBG = Tool.BldGuiTt(picMenuBg, menuInitX + itemWidth*3, menuY ,this, "Scene/SettleUI/NewsRes/button_defult");
		//城市按钮
		guiMenuCity = Tool.BldGuiTt(picMenuCity, msgX + menuInitX , menuY, this, "Scene/SettleUI/NewsRes/button_defult");
		//好友按钮
		guiMenuFrd = Tool.BldGuiTt(picMenuFrd, msgX + menuInitX + itemWidth, menuY, this, "Scene/SettleUI/NewsRes/button_defult");
		//情侣按钮
		guiMenuLove = Tool.BldGuiTt(picMenuLove, msgX + menuInitX + itemWidth*2, menuY, this, "Scene/SettleUI/NewsRes/button_defult");
		//系统按钮
		guiMenuSys = Tool.BldGuiTt(picMenuSys, msgX + menuInitX + itemWidth*3, menuY, this, "Scene/SettleUI/NewsRes/button_defult");
		
		//Bottom背景图
		bgBtm = Tool.BldGuiTt(picBtm, initX, 0 , this, bgBtmPic);
		//中间的背景
		bgMid = Tool.BldGuiTt(picMid, initX, bgBtmInfo.v, dragParent, bgMidPic);
		//第二中间的背景，去问好友列表的背景图
		bgMid2 = Tool.BldGuiTt(picMid2, initX+0, bgBtmInfo.v-1, dragParent, bgMid2Pic);
		
		//Top背景图
		bgTop = Tool.BldGuiTt(picTop, initX, 640-bgTopInfo.v, this, bgTopPic);
		
		//访客菜单：提示灯
		logLight = Tool.BldGuiTt(picLogLight, initX + 70, 640-bgTopInfo.v+10, this, "Scene/UiRes/User/message01");
		//Close按钮
		btnClose = Tool.BldGuiTt(picBtnClose, initX + 70 + 643, 557, this, "Scene/ShopRes/Shop/Close");
		//关闭按钮的背景
		m_closeBgGUI = Tool.BldGuiTt(m_closeBg, initX + 70 + 630, 550 - 6, this, "Scene/ShopRes/Shop/CloseBg");
		
		//Mid3背景
		bgMid3 = Tool.BldGuiTt(picMid3, this, bgMidPic);
		
		//翻页按钮
		string  colBtnFlg = "Scene/SettleUI/NewsRes/up1";
		//创建按钮
		up = Tool.BldGuiTt(upTt, initX + 560, 35, this, colBtnFlg);
		upAll = Tool.BldGuiTt(upAllTt, initX + 630, 35, this, colBtnFlg);
		down = Tool.BldGuiTt(downTt, initX + 150, 35, this, colBtnFlg);
		downAll = Tool.BldGuiTt(downAllTt, initX + 80, 35, this, colBtnFlg);
		//增加recvr组件
		up.gameObject.AddComponent<MsgRecvr>();
		upAll.gameObject.AddComponent<MsgRecvr>();
		down.gameObject.AddComponent<MsgRecvr>();
		downAll.gameObject.AddComponent<MsgRecvr>();
		
		//“草丛城市”切换菜单按钮
		string  cityBtnPath = "Lang/broadcast_b";
		//留言板切换菜单按钮
		string  emailBtnPath = "Lang/btn_128_64";
		// Kept in a field because SetVisible repositions the post button and its label from this
		// width.
		picBtnEmailInfo = ResInfoMgr.i.GetPic(emailBtnPath);
		picBtnCityInfo = ResInfoMgr.i.GetPic(cityBtnPath);
		
		//“留言板”按钮
		guiBtnEmail = Tool.BldGuiTt(picBtnEmail, Cons.hGameH + 32, 28, this, emailBtnPath);
		//“清空”按钮
		guiBtnClear = Tool.BldGuiTt(picBtnClear, Cons.hGameH - picBtnEmailInfo.h-32, 28, this, emailBtnPath);
		//创建文本
		txtBtnEmail = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnEmail"
			, Cons.hGameH + 32 + picBtnEmailInfo.h/2, 28 + picBtnEmailInfo.v/2, LocalLang.UITxtConst.BTNLIUYAN);
		txtBtnClear = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnClear"
			, Cons.hGameH - picBtnEmailInfo.h/2-32, 28 + picBtnEmailInfo.v/2, LocalLang.UITxtConst.BTNCLEAR); 
		
		//“草丛城市”按钮
		guiBtnCity = Tool.BldGuiTt(picBtnCity, Cons.hGameH - picBtnCityInfo.h/2, 28, this, cityBtnPath);
		//城市按钮文本
		txtBtnCity = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtBtnGGArr"
			,Cons.hGameH + 3, 28 + picBtnEmailInfo.v/2, TXT_BTN_GG_ARR[0]);
				
		//深度设置，设定的值间隔为100，可设为小类，从大到小排序
		//背景图
		Tool.DepthComp(11000f, bgMid2, bgMid, bgMid3);
		//入口按钮
		Tool.DepthComp(11100f, bgTop, bgBtm, up, upAll, down, downAll,
		              logLight, guiMenuBgArr, guiMenuBgDownArr, guiMenuArr,
		              m_closeBgGUI, btnClose,guiInterTitle, guiEmailTitle,txtTtl, guiBtnCity, guiBtnEmail,
		              guiBtnClear, txtBtnEmail, txtBtnClear, guiMenuSysBG, guiMenuCityBG, guiMenuFrdBG, guiMenuLoveBG, guiMenuSys,
		              guiMenuCity, guiMenuFrd, guiMenuLove, txtBtnCity);
				
		//项高度
		itemHeight = bgMidInfo.v;
		pageV = 4 * itemHeight;
		//NewsItem列表
		itemList = new List<NewsItem>();
		dragPosis = new KvList<GUIElement, Vector3>();
		
		// Applies the parameters OpenUI stored in pVals and, on this first call, builds the twenty
		// rows.
		IsAct = true;
	}
	
	//每一帧
	public void Update() {
		//拖动中
		if (isDrag) {
			// Each frame spends part of the pending scroll; StartDrag ends the motion once less
			// than one unit is left.
			StartDrag();
		}
		
		//闪烁消息Log灯
		if(MsgManager.Instance.hasNewMsg){
			// Toggles the log light every half second while new messages exist.
			if(Time.time - preFreshTime > 0.5f && Time.time - preFreshTime > 0.5f){
				preFreshTime = Time.time;
				logFlag = !logFlag;
				Tool.ActComp(logFlag, logLight);
			}
		}
	}

	/// <summary>
	/// Distance of one up or down press, four row heights, set in Start.
	/// </summary>
	private float pageV;
	//消息Log灯闪烁状态
	private bool logFlag;
	
	//停止拖拽
	private void StopDrag() {
		// currDragVal already counts the pending part as scrolled, so subtracting dragVal leaves
		// it equal to what was actually applied: a total of 300 with 40 pending becomes 260.
		isDrag = false;
		dragSpeed = 0;
		//结算当前值
		currDragVal -= dragVal;
		//重置待结算值
		dragVal = 0;
	}
	
	//开始拖拽
	private void StartDrag() {
		// dragVal is what is still to be scrolled; under one unit the motion ends, and StopDrag
		// removes the remainder from currDragVal.
		if (Mathf.Abs(dragVal) < 1) {//速度很小了则停止
			StopDrag();
			return;
		}
		//平滑过渡（ref可用于处理数值双向改变的情况）
		float disV = Mathf.SmoothDamp(0, dragVal, ref dragSpeed,
				dragTime);
		
		int nsiSize = itemList.Count;
		// A positive step moves rows up. A row whose top has passed 960 goes one row below the
		// current last row, moves to the end of the list and takes message showMsgIdx + showCnt. i
		// is not advanced, since Remove shifted the next row into slot i; the moved row gets its
		// step when the loop reaches the end. Example: with 20 rows at showMsgIdx 0, the top row
		// takes message 20 and showMsgIdx becomes 1.
		if (disV > 0) {
			int i = 0;
			while (i < nsiSize) {
				NewsItem nsi = itemList[i];
				if (nsi.topY > 960) {
					//item放回到列表的前边
					nsi.SetPosY(itemList[nsiSize - 1].topY - itemHeight);
					itemList.Remove(nsi);
					itemList.Add(nsi);
					SetItemMsg(showMsgIdx + showCnt, nsi);//为新加入的显示头的item设置消息
					showMsgIdx++;
				} else {
					nsi.DragY(disV);
					i++;
				}
			}
		} else {
			// A negative step walks from the end: a row whose top is below -320 becomes the new
			// first row, one row above the current first, and takes message showMsgIdx - 1. After
			// Insert(0), slot i holds the row that was before it, so i stays put.
			int i = nsiSize - 1;
			while (i >= 0) {
				NewsItem nsi = itemList[i];
				if (nsi.topY < -320) {
					//item放到列表的后边
					showMsgIdx -= 1;
					SetItemMsg(showMsgIdx, nsi);
					nsi.SetPosY(itemList[0].topY + itemHeight);
					itemList.Remove(nsi);
					itemList.Insert(0, nsi);
				} else {
					nsi.DragY(disV);
					i--;
				}
			}
		}
		// Only the applied step is removed, so the remainder is eased out over the next frames.
		dragVal -= disV;
	}
	
	//设置相应条目的显示消息
	private void SetItemMsg(int msgIdx, NewsItem item){
		// Binds a row to message msgIdx and records that index on it. A null list leaves the row
		// untouched, an index inside the list binds the message, and the index one past the last
		// may become a more row. Any other index, negative ones included, blanks the row.
		if(newMsgList == null){
			return;
		}
		int newMsgCnt = newMsgList.Count;
		
		if(msgIdx < newMsgCnt && msgIdx >= 0){
			MsgData msg = newMsgList[msgIdx];
			item.SetMsg(msg);
			
		}else{
			//游戏中点击更多
			if(newMsgCnt != 0 && msgIdx == newMsgCnt){
				bool isClickMore = ( showType == 1 && !MsgManager.msgEnd) || 
							( showType == 10 && !MsgManager.msgBtyVoteEnd ) || 
								( showType == 2 && !GiftManager.i.msgEnd ) || 
							( showType == 3 && !GiftManager.i.msgEnd ) || 
								( showType == 6 && !NoticeUserMng.i.msgEnd) || 
								( showType == 9 && !NoticeUserMng.i.msgSysEnd) || 
								( showType == 7 && !NoticeUserMng.i.msgFrdEnd) || 
								( showType == 8 && !NoticeUserMng.i.msgLoveEnd) || 
							( showType == 12 && !EmailMng.i.msgEnd ) || 
							( showType == 4 && !(DataFactory.MyUserData.userBattleData.RecdNum < 10) );
				if (isClickMore) {
					//非末条数据，显示不能消失的最后一条（更多）
					Debug.Log("[NewsUI.SetItemMsg] show click get more msg... ");
					// The row is blanked and then given a new orange label and a new click area on
					// dragParent, built from initX, 600 and the row height; clickTexture keeps the
					// latest one so MouseUp can recognise a tap on it.
					item.SetMsg(null);
					
					GUIText clickMoreTxt = GameUtils.GetGUIText(dragParent,
						"msgNext", CustomColor.COLOR_ORG, TextAnchor.UpperCenter);
					clickMoreTxt.text = LocalLang.CommConst.STR_CLICK_GET_MORE;
					item.msgNext = clickMoreTxt;
					clickTexture = Tool.BldGuiTt(initX, 0, 600, (int)itemHeight, dragParent);
					item.ClickTexture = clickTexture;
					item.SetMsgNext(initX);
					
					Tool.ActComp(true, clickTexture);
				} else {
					item.SetMsg(null);
				}
			} else {
				item.SetMsg(null);
			}
		}
		item.msgIdx = msgIdx;
	}
	
	//创建消息项
	private void CreateNewsItems() {
		// Creates showCnt rows (20) bound to messages 0 to 19; CreateItem places each below the
		// last from the current itemList count.
		for (int idx = 0; idx < showCnt; idx++) {
			NewsItem item = CreateItem();
			SetItemMsg(idx, item);
		}
	}
	
	//显示消息列表
	private void ShowNews() {
		// GetMsgList falls back to the empty dftList, so the count below is 0 when the tab has no
		// data.
		newMsgList = GetMsgList();
		if (newMsgList == null) {
			newMsgList = dftList;
		}
		int msgCnt = newMsgList.Count;
		showMsgIdx = 0;
		//可视区域高度
		float viewH = 640 - bgTopInfo.v - bgBtmInfo.v;
		maxDragVal = (msgCnt + 1) * itemHeight - viewH;
		if (maxDragVal < 0) {
			maxDragVal = 0;
		}
		InitItemDatas();
	}
	
	//根据显示类型获取消息列表
	private List<MsgData> GetMsgList() {
		// When not in your own room, the visited user's id replaces your own; the gift,
		// notice-board, relationship, battle-record and system-notice sources ignore it. A type
		// without a case, such as 0, yields the empty dftList, as does any source that returns
		// null.
		List<MsgData> msgList = null;
		string userId = DataFactory.MyUserId;
		if (!Global.i.IsMyRoom) {
			userId = DataFactory.VisitUserId;
		}
		switch (showType) {
		case SHOW_TYPE_VISIT://访客
			// The second argument selects a MsgManager category: visitors use 5, the vote tab 11
			// and the friend tab 12.
			msgList = MsgManager.Instance.GetMsgDataList(userId, 5);
			break;
		case SHOW_TYPE_BTY_VOTE://公告
			msgList = MsgManager.Instance.GetMsgDataList(userId, 11);
			break;
		case SHOW_TYPE_NOTICE://通知
			msgList = MsgManager.Instance.GetMsgDataList(Constants.MSG_SYSTEM_SID, 1);
			break;
		case SHOW_TYPE_GIFT://礼物
			msgList = GiftManager.i.giftMsgList;
			break;
		case SHOW_TYPE_FRIEND://好友
			msgList = MsgManager.Instance.GetMsgDataList(userId, 12);
			break;
		case SHOW_TYPE_EMAIL://表情信
			msgList = EmailMng.i.GetMsgList(userId);
			break;
		case SHOW_TYPE_INTER://紧密度
			msgList = InterMng.Instance.GetMsgList();
			break;
		case SHOW_TYPE_SYS://系统通知
			msgList = NoticeUserMng.i.msgSysList;
			break;
		case SHOW_TYPE_CITY://城市
			msgList = NoticeUserMng.i.msgList;
			break;
		case SHOW_TYPE_FRD://好友公告
			msgList = NoticeUserMng.i.msgFrdList;
			break;
		case SHOW_TYPE_LOVE://情侣
			msgList = NoticeUserMng.i.msgLoveList;
			break;
		case SHOW_TYPE_BATTLE_RECD://战绩
			msgList = DataFactory.MyUserData.userBattleData.GetRecdMsgList();
			break;
		}
		if (msgList == null) {
			msgList = dftList;
		}
		return msgList;
	}
	
	//有新消息时刷新列表
	public void FreshNews(int newCnt) {
		// Moving showMsgIdx and currDragVal forward by newCnt rows keeps each row on the message
		// it showed when the new entries went in ahead of the old ones: newCnt 2 with rows of 80
		// adds 160. Rows are not moved, only rebound, and maxDragVal is recomputed as in ShowNews.
		showMsgIdx += newCnt;
		newMsgList = GetMsgList();
		int msgCnt = newMsgList.Count;
		currDragVal += newCnt * itemHeight;
		//可视区域高度
		float viewH = 640 - bgTopInfo.v - bgBtmInfo.v;
		maxDragVal = (msgCnt + 1) * itemHeight - viewH;
		if (maxDragVal < 0) {
			maxDragVal = 0;
		}
		for (int idx = 0; idx < itemList.Count; idx++) {
			NewsItem item = itemList[idx];
			SetItemMsg(showMsgIdx + idx, item);
		}
	}
	
	//初始化消息项数据
	private void InitItemDatas() {
		// Later calls scroll back to the top and lay out the existing rows again: row idx goes to
		// y = 640 - top height - (idx + 1) * itemHeight, so with a 100-high top and rows of 80,
		// row 0 sits at 460 and row 1 at 380. The pool must already hold showCnt rows.
		if (isFirst) {//首次则创建消息项
			isFirst = false;
			CreateNewsItems();
			return;
		}
		GotoTop();
		for (int idx = 0; idx < showCnt; idx++) {
			NewsItem item = itemList[idx];
			item.SetPos(initX + 30, 640 - bgTopInfo.v - idx * itemHeight - itemHeight);
			SetItemMsg(idx, item);
		}
	}
	
	//刷新指定用户的头像
	public void FreshHead(string userId) {
		// Updates the head image only on rows whose sender matches userId, skipping null rows.
		foreach (NewsItem item in itemList) {
			if (item == null) {
				continue;
			}
			if (item.fromUserId == userId) {
				item.FreshHeadImg(userId);
			}
		}
	}

	//消息项获取数据
	private NewsItem CreateItem() {
		// Builds one row with its controls parented to dragParent, so every row shares the drag
		// handling in MouseDown and MouseMove, and appends it to itemList.
		NewsItem ni = new NewsItem();
		GUIText c_2 = GameUtils.GetGUITextOrgMat(dragParent, "msgText", TextAnchor.UpperLeft);//内容
		GUIText t_9 = GameUtils.GetGUITextOrgMat(dragParent, "dateText", TextAnchor.UpperRight);//时间
		GUIText ni_msgName = GameUtils.GetGUITextOrgMat(dragParent, "nameText", TextAnchor.UpperLeft);//标题（发送者）
	
		// The creation position is counted before the Add at the end of this method.
		ni.itemIdx = itemList.Count;
		
		GUITexture GTBg_1 = null;
		// Rows alternate backgrounds by creation order: odd positions clone bgMid and even ones
		// clone bgMid3.
		if(itemList.Count % 2 == 1){
			GTBg_1 = (GUITexture)GameObject.Instantiate(bgMid);//项目背景
		}else{
			GTBg_1 = (GUITexture)GameObject.Instantiate(bgMid3);//项目背景
		}
		GTBg_1.transform.parent = dragParent;
		ni.bgTexture = GTBg_1;
		ni.headTtBox = Tool.BldGuiTt(m_headBox, dragParent, "Lang/head_box");
		//加入黑名单按钮
		ni.guiAddBlackList = Tool.BldGuiTt(bgBlackList, dragParent, "Lang/visit01");
		//访问按钮
		ni.visitTt = Tool.BldGuiTt(bgVisit, dragParent, "Lang/visit01");
		//送礼按钮
		ni.guiSend = Tool.BldGuiTt(picSend, dragParent, "Lang/gift_log_b");
		//详情按钮
		ni.guiDetail = Tool.BldGuiTt(picDetail, dragParent, "Lang/accept_b");
		//参观按钮
		ni.guiDisplay = Tool.BldGuiTt(picDisplay, dragParent, "Lang/button_display");
		//男头像
		ni.headTt = Tool.BldGuiTt(bgBoy, dragParent, "Lang/npc_photo_b");
		//高拍按钮
		ni.guiBtnGB = Tool.BldGuiTt(picBtnGB, dragParent, "Lang/accept_b");
		//位移按钮
		ni.guiBtnCancel = Tool.BldGuiTt(picBtnCancel, dragParent, "Lang/accept_b");
		//求婚按钮
		ni.guiBtnQH = Tool.BldGuiTt(picBtnQH, dragParent, "Lang/accept_b");
		//恢复按钮
		ni.guiBtnBack = Tool.BldGuiTt(picBtnBack, dragParent, "Lang/accept_b");
		//删除按钮
		ni.guiBtnDel = Tool.BldGuiTt(picBtnDel, dragParent, "Lang/accept_b");
		//解除按钮
		ni.guiBtnRemove = Tool.BldGuiTt(picBtnRemove, dragParent, "Lang/accept_b");
		
		ni.msgText = c_2;
		ni.dateText = t_9;
		ni.m_selfName = ni_msgName;
		// Button labels are created at 0,0 with their localized text.
		ni.txtBtnBlackList = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnBlackList", 0, 0,LocalLang.UITxtConst.JUEJIAO);
		ni.txtBtnVisit = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnVisit", 0, 0,LocalLang.UITxtConst.BTNVISIT);
		ni.txtBtnSend = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnSend", 0, 0,LocalLang.UITxtConst.BTNSENDGIFT);
		ni.txtBtnDetail = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnDetail", 0, 0,LocalLang.UITxtConst.BTNWATCH);
		ni.txtBtnDisp = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnDisplay", 0, 0,LocalLang.UITxtConst.BTNDISPLAY);
		
		ni.txtBtnGB = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnGB", 0, 0,LocalLang.UITxtConst.BTNGAOBAI);
		ni.txtBtnCancel = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnCancel", 0, 0,LocalLang.UITxtConst.BTNCANCEL);
		ni.txtBtnQH = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnQH", 0, 0,LocalLang.UITxtConst.BTNQIUHUN);
		ni.txtBtnBack = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnBack", 0, 0,LocalLang.UITxtConst.BTNHUIFU);
		ni.txtBtnDel = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnDel", 0, 0,LocalLang.UITxtConst.BTNDELETE);
		ni.txtBtnRemove = GameUtils.GetGUITextBtnMatMidCenter(dragParent, "txtBtnRemove", 0, 0,LocalLang.UITxtConst.BTNJIECHU);
		
		//紧密度图标
		ni.guiInterLvl = Tool.BldGuiTt(picInterLvl[0], dragParent, "Scene/InterUI/res/bar_sign1");
		//紧密度等级
		ni.txtLvlName = GameUtils.GetGUITextBtnMatMidCenter(transform, "txtLvlName",
					0, 0, Constants.textSameSex[0]);
		
		//位置与总个数有关，总个数大于3
		ni.SetPos(initX + 30, 640 - bgTopInfo.v - itemList.Count * itemHeight - itemHeight);
		
		itemList.Add(ni);
		return ni;
	}
	
	//项鼠标按下
	public override void MouseDown(GUIElement guiE, Vector3 posi) {
		//关闭按钮
		if (guiE == btnClose) {
			// Only the pressed look is set here; MouseUp restores it and closes the window.
			btnClose.texture = picBtnCloseDown;
		}
		else if (guiE.transform.parent == dragParent) {//拖动项被点击
			// The press position is stored per element; MouseMove measures from it and MouseUp
			// removes it, so a drag needs a press on that same element first.
			dragPosis.Add(guiE, posi);
			
			// Rows are scanned in list order, and each row's action buttons and labels are hidden
			// as the loop reaches it, before the pressed element is compared with that row's
			// controls.
			foreach (NewsItem item in itemList) {
				Tool.ActComp(false, item.visitTt, item.guiAddBlackList, item.guiSend,item.guiDetail, item.guiDisplay,
				item.guiBtnBack, item.guiBtnDel, item.guiBtnCancel, item.guiBtnRemove,
				item.txtBtnVisit, item.txtBtnBlackList, item.txtBtnSend, item.txtBtnDetail, item.txtBtnDisp,
				item.txtBtnBack, item.txtBtnDel,   item.txtBtnCancel,  item.txtBtnRemove);
				
				// A press on a row button or its label only shows the pressed texture and ends the
				// scan; the action itself runs in MouseUp.
				if (guiE == item.visitTt || guiE == item.txtBtnVisit) {
					item.visitTt.texture = bgVisitDown;
					return;
				}
				else if (guiE == item.guiAddBlackList || guiE == item.txtBtnBlackList) {
					item.guiAddBlackList.texture = bgBlackListDown;
					return;
				}
				else if (guiE == item.guiSend || guiE == item.txtBtnSend) {
					item.guiSend.texture = picSendDown;
					return;
				}
				else if (guiE == item.guiDetail || guiE == item.txtBtnDetail) {
					item.guiDetail.texture = picDetailDown;
					return;
				}
				else if (guiE == item.guiDisplay || guiE == item.txtBtnDisp) {
					item.guiDisplay.texture = picDisplayDown;
					return;
				}
				else if (guiE == item.guiBtnGB || guiE == item.txtBtnGB) {
					item.guiBtnGB.texture = picBtnGBDown;
					return;
				}
				else if (guiE == item.guiBtnQH || guiE == item.txtBtnQH) {
					item.guiBtnQH.texture = picBtnQHDown;
					return;
				}
				else if (guiE == item.guiBtnBack || guiE == item.txtBtnBack) {
					item.guiBtnBack.texture = picBtnBackDown;
					return;
				}
				else if (guiE == item.guiBtnDel || guiE == item.txtBtnDel) {
					item.guiBtnDel.texture = picBtnDelDown;
					return;
				}
				else if (guiE == item.guiBtnRemove || guiE == item.txtBtnRemove) {
					item.guiBtnRemove.texture = picBtnRemoveDown;
					return;
				}
				else if (guiE == item.guiBtnCancel || guiE == item.txtBtnCancel) {
					item.guiBtnCancel.texture = picBtnCancelDown;
					return;
				}
				else {
					// A press elsewhere on a row shows tab-specific buttons, only on the row whose
					// Clicked accepts the element; the matching labels are switched off while the
					// buttons show.
					switch (showType) {
					case 1://参访
						if (item.Clicked(guiE)) {
							//如果不是自已的消息则显示相关按钮
							if(item.fromUserId != DataFactory.MyUserId){
								// Visit and send show when not at home, for any message id other
								// than "10099", or when the sender is already a friend, plus the
								// blacklist button unless the sender is on the blacklist. At home,
								// a "10099" message from a non-friend shows visit and detail
								// instead.
								if(!Global.i.IsMyRoom || item.msgData.MsgId != "10099" || ParkMgr.i.HasFrdByYxId(item.fromUserId)){
									Tool.ActComp(true, item.visitTt, item.guiSend);
									Tool.ActComp(false, item.txtBtnVisit, item.txtBtnSend);
									if(!ParkMgr.i.IsInBlackList(item.msgData.fromId)) {
										Tool.ActComp(true, item.guiAddBlackList);
										Tool.ActComp(false, item.txtBtnBlackList);
									}else {
										Tool.ActComp(false, item.guiAddBlackList, item.txtBtnBlackList); 
									}
								}else{//陌生人显示详细按钮
									Tool.ActComp(true, item.visitTt, item.guiDetail);
									Tool.ActComp(false, item.txtBtnVisit, item.txtBtnDetail);
								}
							}
						}
						break;
					case 10://参访
						if (item.Clicked(guiE) && item.fromUserId != DataFactory.MyUserId) {
							Tool.ActComp(true, item.visitTt);
							Tool.ActComp(false, item.txtBtnVisit);
						}
						break;
					case 3://好友
						// The friend tab offers visit and detail only for another user's "10099"
						// message.
						if (item.Clicked(guiE) && item.fromUserId != DataFactory.MyUserId
							&& item.msgData.MsgId == "10099") {
							Tool.ActComp(true, item.visitTt, item.guiDetail);
							Tool.ActComp(false, item.txtBtnVisit, item.txtBtnDetail);
						}
						break;
					case 2://礼物
						if (item.Clicked(guiE) && item.fromUserId != DataFactory.MyUserId) {
							GiftData gift = item.msgData.gift;
							// The gift tab offers buttons only when the message carries gift data.
							if (gift!=null) {
								Tool.ActComp(true, item.visitTt, item.guiDetail);
								Tool.ActComp(false, item.txtBtnVisit, item.txtBtnDetail);
							}
						}
						break;
					case SHOW_TYPE_EMAIL://表情信
						if (item.Clicked(guiE)) {
							// At home, another user's message offers visit, reply and delete, plus
							// blacklist unless the sender is already on it, while your own offers
							// delete only. When visiting, another user's message offers visit,
							// blacklist and reply, and your own offers nothing.
							if(Global.i.IsMyRoom){
								if(item.fromUserId != DataFactory.MyUserId){
									Tool.ActComp(true, item.visitTt, item.guiBtnBack, item.guiBtnDel);
									Tool.ActComp(false, item.txtBtnDel,item.txtBtnVisit);
									if(!ParkMgr.i.IsInBlackList(item.msgData.fromId)){
										Tool.ActComp(true, item.guiAddBlackList);
										Tool.ActComp(false, item.txtBtnBlackList);
									}else {
										Tool.ActComp(false, item.guiAddBlackList, item.txtBtnBlackList);
									}
								}else{
									Tool.ActComp(true, item.guiBtnDel);
									Tool.ActComp(false, item.txtBtnDel);
								}
							}else{
								if(item.fromUserId != DataFactory.MyUserId){
									//只显示加入黑名单，恢复和访问
									Tool.ActComp(true, item.visitTt, item.guiAddBlackList, item.guiBtnBack);
									Tool.ActComp(false, item.txtBtnVisit, item.txtBtnBlackList, item.txtBtnBack);
								}
							}
						}
						break;
					case 5://好友恩惠
						if (item.Clicked(guiE) && item.fromUserId != DataFactory.MyUserId) {
							//粉丝访问显示访问按钮
							Tool.ActComp(true, item.visitTt);
							Tool.ActComp(false, item.txtBtnVisit);
							// interCode picks the extra buttons: 5 and 8 add detail, 4 and 7 add
							// cancel with its label, and 10 adds detail and remove at initX + 320.
							// 0 adds remove at initX + 450 only when opt is "7". Labels sit 60 to
							// the right of their button.
							switch (item.interCode) {
							case 5:
							case 8:
								Tool.ActComp(true, item.guiDetail);
								Tool.ActComp(false, item.txtBtnDetail);
								break;
							case 4:
							case 7:
								Tool.ActComp(true, item.guiBtnCancel, item.txtBtnCancel);
								break;
							case 10:
								Tool.ActComp(true, item.guiDetail, item.guiBtnRemove, item.txtBtnRemove);
								Tool.ActComp(false, item.txtBtnDetail);
								Tool.GuiEH(item.guiBtnRemove, initX+320);
								Tool.GuiEH(item.txtBtnRemove, initX+320+60);
								break;
							case 0:
								InterData dataTmp = item.msgData.interData;//好友数据
								if(dataTmp.opt == "7"){
									Tool.ActComp(true, item.guiBtnRemove, item.txtBtnRemove);
									Tool.GuiEH(item.guiBtnRemove, initX+450);
									Tool.GuiEH(item.txtBtnRemove, initX+450+60);
								}
								break;
							}
						}
						break;
					case SHOW_TYPE_CITY://草丛城市
					case SHOW_TYPE_FRD://草丛好友
					case SHOW_TYPE_LOVE://草丛情侣
					case SHOW_TYPE_SYS://系统公告
						//显示菜单项详细按钮
						if (item.Clicked(guiE)) {
							// Notice-board rows always offer detail and offer visit only for other
							// users.
							Tool.ActComp(item.fromUserId != DataFactory.MyUserId, item.visitTt);
							Tool.ActComp(false, item.txtBtnVisit,item.txtBtnDetail);	
							Tool.ActComp(true, item.guiDetail);
						}
						break;
					case SHOW_TYPE_BATTLE_RECD://战绩
						if (item.Clicked(guiE)) {
							if (item.fromUserId != DataFactory.MyUserId) {
								Tool.ActComp(true, item.visitTt);
							}
							//显示详细按钮
							Tool.ActComp(true, item.guiDisplay);
						}
						break;
						
					default:
						break;
					}
				}
			}
		}else if (guiE == up) {//上1条项目UI
			// Paging buttons only change texture on press; the scroll happens in MouseUp.
			up.texture = upOnTt;
		}else if (guiE == upAll) {//上1页项目UI
			upAll.texture = upAllOnTt;
		}else if(guiE == down) {
			down.texture = downOnTt;
		}
		else if (guiE == downAll) {
			downAll.texture = downAllOnTt;
		}else if(guiE == guiBtnCity || guiE == txtBtnCity){//广告城市按钮
			// The pressed image index follows the notice tab (city 0, friend 1, couple 2, system
			// 3); on any other tab the press is ignored.
			int idx = 0;
			switch (showType) {
			case SHOW_TYPE_CITY:
				idx = 0;
				break;
			case SHOW_TYPE_FRD:
				idx = 1;
				break;
			case SHOW_TYPE_LOVE:
				idx = 2;
				break;
			case SHOW_TYPE_SYS:
				idx = 3;
				break;
			default:
				return;
			}
			
			guiBtnCity.texture = picBtnGGDownArr[idx];
			//文本
			Tool.ActComp(true, txtBtnCity);
			txtBtnCity.text = TXT_BTN_GG_ARR[idx];
		}
		else if(guiE == guiBtnEmail || guiE == txtBtnEmail){//留言板
			guiBtnEmail.texture = picBtnEmailDown;
		}
		else if(guiE == guiBtnClear || guiE == txtBtnClear){//清空
			guiBtnClear.texture = picBtnClearDown;
		}
		else if(guiE == guiMenuCityBG || guiE == guiMenuCity){//城市按钮
			// Only the pressed look of these tabs changes here; the tab switch happens in MouseUp.
			guiMenuCityBG.texture = picMenuBgDown;
			guiMenuFrdBG.texture = picMenuBg;
			guiMenuLoveBG.texture = picMenuBg;
		}      
		else if(guiE == guiMenuFrdBG || guiE == guiMenuFrd){//好友按钮
			guiMenuCityBG.texture = picMenuBg;
			guiMenuFrdBG.texture = picMenuBgDown;
			guiMenuLoveBG.texture = picMenuBg;
		}else if(guiE == guiMenuLoveBG || guiE == guiMenuLove){//情侣按钮
			guiMenuCityBG.texture = picMenuBg;
			guiMenuFrdBG.texture = picMenuBg;
			guiMenuLoveBG.texture = picMenuBgDown;
		}else{//菜单
			// Falls through to the main tab row: the pressed tab's highlight replaces all others,
			// and the switch waits for MouseUp.
			int size = guiMenuArr.Length;
			for(int i = 0; i < size; i++){
				if(guiE == guiMenuBgArr[i] || guiE == guiMenuArr[i]){
					Tool.ActComp(false, guiMenuBgDownArr);
					Tool.ActComp(true, guiMenuBgDownArr[i]);

					break;
				}
			}
		}
	}

	//鼠标在某项上移动
	public override void MouseMove(GUIElement guiE, Vector3 posi) {
		//如果鼠标移动的GUIElement是dragParent的子项
		if(guiE.transform.parent == dragParent){
			//鼠标的相对移动值（下移为负）
			float innerV = Tool.UnPxV(posi.y - dragPosis[guiE].y);
			//累计可拖拽值
			dragVal += innerV;
			// The pending amount and the total both grow by the move since the last recorded
			// position: going from y 300 to 320 adds UnPxV(20) to each. ValidDragVal(168) lets a
			// drag pull up to 168 beyond either end before the total is held there.
			currDragVal += innerV;
			//验证是否合法化
			ValidDragVal(168);
			//拖拽处理
			dragTime = 0.1f;
			// The short 0.1 smoothing keeps the list close behind the pointer.
			isDrag = true;
			
			// Storing each position makes the next move relative to this one rather than to the
			// original press.
			dragPosis[guiE] = posi;//记录上一次移动的坐标
		}
	}
	
	//鼠标抬起
	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		if (guiE == btnClose) {//关闭访客界面
			// Closing through IsAct hides the window and stops scrolling; in the park location a
			// FixUi coroutine is started on Global.
			IsAct = false;
			
			btnClose.texture = picBtnClose;
			if(Locale.Park == Global.i.loc){
				Global.i.StartCoroutine(FixUi.i.ClickMenuPark(true));
			}
		}
		else {
			// Squared distance between the release and the last recorded position of this element;
			// it is only used for the more row.
			float posiVal = (posi - dragPosis[guiE]).sqrMagnitude;
			if(guiE == clickTexture){
				// Less than 400, that is under 20 units of movement, counts as a tap. It asks the
				// current tab's source for more with "3" as the request mode, and the notice-board
				// tabs and message board also send their stored old time.
				if(posiVal < 400){//判断是否拖动
					string userId = DataFactory.MyUserId;
					if(!Global.i.IsMyRoom){
						userId = DataFactory.VisitUserId;
					}
					//请求更多消息
					switch (showType) {
					case SHOW_TYPE_VISIT:
						MsgManager.Instance.SendMsg(userId, 5, "3");
						break;
					case SHOW_TYPE_BTY_VOTE:
						MsgManager.Instance.SendMsg(userId, 11, "3");
						break;
					case SHOW_TYPE_GIFT:
						GiftManager.i.SendGetGiftMsg(DataFactory.MyUserId, "3");
						break;
					case SHOW_TYPE_FRIEND:
						MsgManager.Instance.SendMsg(userId, 5, "3");
						break;
					case SHOW_TYPE_SYS:
						NoticeUserMng.i.SendMsg("9", "gt", "3", "st", NoticeUserMng.i.oldSysTime);
						break;
					case SHOW_TYPE_CITY:
						NoticeUserMng.i.SendMsg("2", "gt", "3", "st", NoticeUserMng.i.oldTime);
						break;
					case SHOW_TYPE_FRD:
						NoticeUserMng.i.SendMsg("5", "gt", "3", "st", NoticeUserMng.i.oldFrdTime);
						break;
					case SHOW_TYPE_LOVE:
						NoticeUserMng.i.SendMsg("6", "gt", "3", "st", NoticeUserMng.i.oldLoveTime);
						break;
					case SHOW_TYPE_EMAIL:
						EmailMng.i.SendMsg("1", "tu", userId, "gt", "3", "st", EmailMng.i.GetOldTime(userId));
						break;
					}
					//隐藏点击更多
					Tool.ActComp(false, clickTexture);
				}
			}else if (guiE.transform.parent == dragParent) {//鼠标拖出某个item
				// A final move that MouseMove did not see is applied first, then the press record
				// is dropped.
				if (posi != dragPosis[guiE]) {//即把 guiE的posi赋值为松开瞬间的posi
					MouseMove(guiE, posi);
				}
				dragPosis.Del(guiE);
				
				//如果超出范围则回弹
				if (ValidDragVal(0)) {
					dragTime = 0.2f;
					isDrag = true;
				}
				
				//遍历每一个
				foreach (NewsItem item in itemList) {
					//访问按钮
					if (guiE == item.visitTt || guiE == item.txtBtnVisit) {
						//关闭界面
						IsAct = false;
						//访问该用户
						ParkMgr.i.VisitUser(item.fromUserId);
						item.visitTt.texture = bgVisit;
						return;
					}
					else if (guiE == item.guiDisplay || guiE == item.txtBtnDisp) {//参观房间按钮
						// Leaves the current place (park, room or yard) before replaying the
						// record's battle.
						IsAct = false;
						if (Global.i.loc == Locale.Park) {
							Park.i.Leave();
						}
						else if (Global.i.loc == Locale.Room) {
							House.i.LeaveRoom();
						}
						else if (Global.i.loc == Locale.Yard) {
							House.i.LeaveYard();
						}
						DarkUi.i.isAct = true;
						//敌方数据
						ClientBattleManager.i.DisplayRecd(item.msgData.recdData, true);
						return;
					}
					else if (guiE == item.guiAddBlackList || guiE == item.txtBtnBlackList) {//加入黑名单
						// The confirmation passes the sender's id to ParkMgr.SendAddToBlacklistRQ
						// when accepted.
						MsgConfirmUI.i.Alert(true, ParkMgr.i.SendAddToBlacklistRQ, item.fromUserId
							, null, null, "10260");
						item.guiAddBlackList.texture = bgBlackList;
						return;
					}
					//好友列表
					else if (guiE == item.guiBtnGB || guiE == item.txtBtnGB) {//高拍
						item.guiBtnGB.texture = picBtnGB;
						//申请好友高拍弹框
						InterData dataTmp = item.msgData.interData;
						GiftUI.OpenUI(5, dataTmp);
						return;
					}
					else if (guiE == item.guiBtnQH || guiE == item.txtBtnQH) {//求婚
						item.guiBtnQH.texture = picBtnQH;
						//得到好友数据
						InterData dataTmp = item.msgData.interData;
						// A proposal needs tLvl of at least 25, and below that the alert names
						// Constants.INTER_LAST_OPEN_LVL. Otherwise InterLvlUp returns a state code
						// for the level derived from Val, and the gift dialog opens only when
						// AlertInterMsg accepts that code.
						if (dataTmp.tLvl < 25) {
							MsgConfirmUI.i.Alert("10084", Constants.INTER_LAST_OPEN_LVL.ToString());
							return;
						}
						int qhRes = InterMng.Instance.InterLvlUp(dataTmp
							, InterMng.GetInterLvl(dataTmp.Val), false);
						if (InterMng.Instance.AlertInterMsg(qhRes)) {
							GiftUI.OpenUI(5,dataTmp);
						}
						return;
					}
					else if (guiE == item.guiBtnBack || guiE == item.txtBtnBack) {//恢复
						item.guiBtnBack.texture = picBtnBack;
						
						// A reply opens the board dialog in mode 6 with state 2 and a message
						// naming the sender.
						GiftData gift = new GiftData();
						gift.state = 2;
						gift.fromUserId = item.fromUserId;
						gift.fromUserName = item.msgData.fromName;
						gift.msg = string.Format(LocalLang.CommConst.GIFT_EMAIL_BACK, gift.fromUserName);
						GiftUI.OpenUI(6, gift);//表情信弹框
						return;
					}
					else if (guiE == item.guiBtnDel || guiE == item.txtBtnDel) {//删除
						item.guiBtnDel.texture = picBtnDel;
						// Deletion waits for confirmation, after which DelFunc receives this row's
						// message.
						MsgConfirmUI.i.Alert(true, DelFunc, item.msgData
							, null, null, "10089");
						return;
					}
					else if (guiE == item.guiBtnRemove || guiE == item.txtBtnRemove) {//解除
						item.guiBtnRemove.texture = picBtnRemove;
						InterData interData = item.msgData.interData;
						// The relationship label comes from the same-sex or opposite-sex table at
						// the pair's level and fills the confirmation text along with the other
						// user's name.
						string sexStr = interData.SameSex?Constants.textSameSex[interData.GetLvl()]
						: Constants.textDiffSex[interData.GetLvl()];
						//对方名;关系:。点OK进行解除  恋人，朋友
						MsgConfirmUI.i.Alert(true, RemoveFunc, interData
							, null, null, "10107",
						  interData.tUserName,sexStr);
						return;
					}
					switch (showType) {
					case 1://参访
						//送礼按钮
						if (guiE == item.guiSend || guiE == item.txtBtnSend) {
							item.guiSend.texture = picSend;
							//送礼跳转
							GiftUI.OpenUI(1, item.fromUserId, item.msgData.ParamValues[0]);
						}
						break;
					case 3://好友
						//详细按钮
						if (guiE == item.guiDetail || guiE == item.txtBtnDetail) {
							item.guiDetail.texture = picDetail;
							//申请加好友详情弹框
							MsgManager.ShowAddFrdMsg(item.msgData);
						}
						break;
					case 2://礼物
						if (guiE == item.guiSend || guiE == item.txtBtnSend) {
							item.guiSend.texture = picSend;
							GiftUI.OpenUI(1, item.fromUserId, item.msgData.gift.fromUserName);
						}
						else if (guiE == item.guiDetail || guiE == item.txtBtnDetail) {//签收
							item.guiDetail.texture = picDetail;
							GiftData gift = item.msgData.gift;
							// States 1 to 3 open gift dialog mode 2, states 4, 5, 7 and 8 open
							// mode 3, and any other state does nothing.
							switch (gift.state) {
							case 1:
							case 2:
							case 3:
								GiftUI.OpenUI(2, item.msgData.gift);
								break;
							case 4:
							case 5:
							case 7:
							case 8:
								GiftUI.OpenUI(3, item.msgData.gift);
								break;
							}
						}
						break;
					case SHOW_TYPE_EMAIL://表情信
						break;
					case SHOW_TYPE_INTER://好友关系
						if(item.msgData == null){
							break;
						}
						InterData interData = item.msgData.interData;
						if (guiE == item.guiDetail || guiE == item.txtBtnDetail) {
							item.guiDetail.texture = picDetail;
							// Detail opens the gift view when opt is neither "4" nor "7" and a
							// gift is attached. Otherwise only opt "7" continues: baby 1 stops, 4
							// and 5 need isMy, and 2 and 3 need it false, or alert "10124" shows.
							// Baby 5 and 3 choose message id "10125" over "10121" for the alert
							// built below.
							if (interData.opt != "4"
								&& interData.opt != "7"
								&& item.msgData.gift != null) {//签收礼物
								//查看详情
								GiftUI.OpenUI(2, item.msgData.gift);
							}else {//仅 专属道具消息可跳转
								if (interData.opt != "7") {//降级
									return;
								}
								//转换前宝宝等级
								bool isMyBaby = false;
								switch (interData.baby) {
								case 1:
									return;
								case 5:
									if (!interData.isMy) {
										MsgConfirmUI.i.Alert("10124");
										return;
									}
									isMyBaby = true;
									break;
								case 4:
									if (!interData.isMy) {
										MsgConfirmUI.i.Alert("10124");
										return;
									}
									break;
								case 3:
									if (interData.isMy) {
										MsgConfirmUI.i.Alert("10124");
										return;
									}
									isMyBaby = true;
									break;
								case 2:
									if (interData.isMy) {
										MsgConfirmUI.i.Alert("10124");
										return;
									}
									break;
								}
								MsgData msgDataTmp = new MsgData();
								msgDataTmp.MsgId = isMyBaby?"10125":"10121";
								msgDataTmp.fromId = interData.targetUserId;
								msgDataTmp.SetParamValues(new string[]{
									interData.tUserName, interData.tDogId.ToString(), interData.dogId.ToString()
								});
								MsgManager.AlertBabyMsg(msgDataTmp);//菜单项详细按钮弹出
							}
						}
						else if (guiE == item.guiBtnGB || guiE == item.guiBtnGB) {//高拍
							item.guiBtnGB.texture = picBtnGB;
							// Opens gift dialog mode 5 with the sender's id and the other user's
							// name.
							GiftUI.OpenUI(5, item.fromUserId, interData.tUserName);
						}
						else if (guiE == item.guiBtnCancel || guiE == item.txtBtnCancel) {
							item.guiBtnCancel.texture = picBtnCancel;
							// Cancelling waits for confirmation, after which CancelGB receives
							// this row's relationship data.
							MsgConfirmUI.i.Alert(true, CancelGB, interData, null, null
								, "10094", interData.tUserName);
						}
						break;
					case SHOW_TYPE_CITY://草丛城市
					case SHOW_TYPE_FRD: 
					case SHOW_TYPE_LOVE:
					case SHOW_TYPE_SYS:
						if (guiE == item.guiDetail || guiE == item.txtBtnDetail) {
							item.guiDetail.texture = picDetail;
							//按钮索引
							int alertIdx = 0;
							switch (showType) {
							case SHOW_TYPE_SYS:
								alertIdx = 0;
								break;
							case SHOW_TYPE_CITY:
								alertIdx = 1;
								break;
							case SHOW_TYPE_FRD:
								alertIdx = 2;
								break;
							case SHOW_TYPE_LOVE:
								alertIdx = 3;
								break;
							}
							
							// The alert body is the "10104" prefix with the sender's name followed
							// by the message's own content.
							MsgConfirmUI.i.AlertMsg(ALERT_TITLES[alertIdx],
								MsgManager.GetMsgContent("10104"
							                         , item.msgData.fromName) + MsgManager.GetMsgContent(item.msgData));
						}
						break;
					case SHOW_TYPE_BATTLE_RECD://战绩菜单项
						break;
					}
				
				}
			}
			//上一条
			else if (guiE == up) {
				up.texture = upTt;
				// Up and down move four rows. The all variants pass maxDragVal, which ValidDragVal
				// trims to the range, so they jump to the first or last message.
				TurnPage(-pageV);
			}
			//上一页
			else if (guiE == upAll) {
				upAll.texture = upAllTt;
				TurnPage(-maxDragVal);
			}
			//下一条
			else if (guiE == down) {
				down.texture = downTt;
				TurnPage(pageV);
			}
			//下一页
			else if (guiE == downAll) {
				downAll.texture = downAllTt;
				TurnPage(maxDragVal);
			}
			else if (guiE == guiBtnCity || guiE == txtBtnCity) {//广告条（城市、好友、情侣）
				// GGUI gets 2 to 5 for city, friend, couple and system, and 2 on any other tab;
				// for the system tab it opens only when your id equals Constants.NPC_SID.
				int guiIdx = 2;
				switch (showType) {
				case SHOW_TYPE_CITY:
					guiIdx = 2;
					guiBtnCity.texture = picBtnGGArr[0];
					break;
				case SHOW_TYPE_FRD:
					guiIdx = 3;
					guiBtnCity.texture = picBtnGGArr[1];
					break;
				case SHOW_TYPE_LOVE:
					guiIdx = 4;
					guiBtnCity.texture = picBtnGGArr[2];
					break;
				case SHOW_TYPE_SYS:
					guiIdx = 5;
					guiBtnCity.texture = picBtnGGDownArr[3];
					//系统公告是自运营的，拜访显示不一样
					if(DataFactory.MyUserId != Constants.NPC_SID){
						return;
					}
					break;
				}
				//展示广告条界面
				GGUI.OpenUI(guiIdx, DataFactory.MyUserId);
			}
			else if (guiE == guiBtnEmail || guiE == txtBtnEmail) {//底部按钮“留言板”
				guiBtnEmail.texture = picBtnEmail;
				
				// A new post opens board dialog mode 6 with state 1, addressed to your own id at
				// home or to the visited user.
				GiftData emailData = new GiftData();
				emailData.state = 1;
				emailData.msg = LocalLang.CommConst.GIFT_EMAIL_NEW;
				if (Global.i.IsMyRoom) {
					emailData.fromUserId = DataFactory.MyUserId;
				}
				else {
					emailData.fromUserId = DataFactory.VisitUserId;
				}
				GiftUI.OpenUI(6, emailData);//表情信弹框
			}
			else if (guiE == guiBtnClear || guiE == txtBtnClear) {
				guiBtnClear.texture = picBtnClear;
				// Clearing waits for confirmation, then DelAllFunc runs.
				MsgConfirmUI.i.Alert(true, DelAllFunc
					, null, "10105");
			}else if (guiE == guiMenuSysBG || guiE == guiMenuSys) {//系统通知菜单
				// Notice-board tabs switch straight to their type, then ReqNoticeMsg may ask the
				// server for newer entries.
				SetVisible(true, SHOW_TYPE_SYS);
				ReqNoticeMsg(SHOW_TYPE_SYS);
			}else if (guiE == guiMenuCityBG || guiE == guiMenuCity) {//城市菜单
				SetVisible(true, SHOW_TYPE_CITY);
				ReqNoticeMsg(SHOW_TYPE_CITY);
			}else if (guiE == guiMenuFrdBG || guiE == guiMenuFrd) {//好友菜单
				SetVisible(true, SHOW_TYPE_FRD);
				ReqNoticeMsg(SHOW_TYPE_FRD);
			}else if (guiE == guiMenuLoveBG || guiE == guiMenuLove) {//情侣菜单
				SetVisible(true, SHOW_TYPE_LOVE);
				ReqNoticeMsg(SHOW_TYPE_LOVE);
			}else {//切换菜单按钮
				// Tab index i becomes showType i + 1 (1 visit, 2 gift, 3 for the notice tab, 4
				// battle record); battle data is requested from the server until isGetRecdData is
				// set.
				int size = guiMenuArr.Length;
				for(int i = 0; i < size; i++){
					if(guiE == guiMenuBgArr[i] || guiE == guiMenuArr[i]){
						//设置show
						showType = i + 1;
						//战绩：还没取过则向服务器取
						if (showType == SHOW_TYPE_BATTLE_RECD && !DataFactory.MyUserData.userBattleData.isGetRecdData) {
							ClientBattleManager.i.ServerNotify(BattleCmd.GetBattleData);
						}
						//刷新菜单文本
						SetVisible(true, showType);
						break;
					}
				}
			}
		}
	}
	
	/** 点击关系菜单时：请求草丛城市SHOW_TYPE_CITY,草丛好友SHOW_TYPE_FRD,草丛情侣SHOW_TYPE_LOVE,系统通知SHOW_TYPE_SYS */
	public static void ReqNoticeMsg(int type){
		// The defaults equal the system-notice values, so a type without a case behaves like
		// system notices.
		string userStartTime = NoticeUserMng.i.startTime;
		string reqType = "9";
		DateTime userTime = NoticeUserMng.i.preSysGetTime;
		switch (type) {
		case SHOW_TYPE_SYS://系统通知菜单
			userStartTime = NoticeUserMng.i.startSysTime;
			reqType = "9";
			userTime = NoticeUserMng.i.preSysGetTime;
			break;
		case SHOW_TYPE_CITY://城市菜单
			userStartTime = NoticeUserMng.i.startTime;
			reqType = "2";
			userTime = NoticeUserMng.i.preGetTime;
			break;
		case SHOW_TYPE_FRD://好友菜单
			userStartTime = NoticeUserMng.i.startFrdTime;
			reqType = "5";
			userTime = NoticeUserMng.i.preFrdGetTime;
			break;
		case SHOW_TYPE_LOVE://情侣菜单
			userStartTime = NoticeUserMng.i.startLoveTime;
			reqType = "6";
			userTime = NoticeUserMng.i.preLoveGetTime;
			break;
		}
		
		//如果没获取过本类消息
		if(CommonUtils.IsEmpty(userStartTime)){
			NoticeUserMng.i.SendMsg(reqType, "gt", "1");//全获取
			FreshPreGetTime(type);
		}else{
			//如果超过一定时间
			if(DateTime.Now.Subtract(userTime).TotalMinutes > 5){
				FreshPreGetTime(type);
				//有获取过
				NoticeUserMng.i.SendMsg(reqType, "gt", "2", "st", userStartTime);//增量刷新
			}
		}
	}
	
	//根据参数获取NoticeUserMng的preGetTime
	private static void FreshPreGetTime(int type){
		// Stamps the last-fetch time for one notice-board tab; any other type changes nothing.
		switch (type) {
		case SHOW_TYPE_SYS://系统通知菜单
			NoticeUserMng.i.preSysGetTime = DateTime.Now;
			break;
		case SHOW_TYPE_CITY://城市菜单
			NoticeUserMng.i.preGetTime = DateTime.Now;
			break;
		case SHOW_TYPE_FRD://好友菜单
			NoticeUserMng.i.preFrdGetTime = DateTime.Now;
			break;
		case SHOW_TYPE_LOVE://情侣菜单
			NoticeUserMng.i.preLoveGetTime = DateTime.Now;
			break;
		}
	}
	//解除待定关系
	private void RemoveFunc(object param){
		// Callback from the remove confirmation; param must be the InterData passed there. Sends
		// request "4" with the target user, both dog ids, and "1" for a same-sex pair or "2"
		// otherwise.
		InterData dataTmp = (InterData)param;
		InterMng.Instance.SendMsg("4",
		                          "tu", dataTmp.targetUserId//目标用户
		                          ,"di", dataTmp.dogId//狗id
		                          , "tdi", dataTmp.tDogId
		                          ,"ss", dataTmp.SameSex?"1":"2"
		                          );
	}
	//移除目标
	private void CancelGB(object param){
		// Callback from the cancel confirmation; sends GiftManager request "9" with the target
		// user, both dog ids and the relationship's opt value.
		InterData dataTmp = (InterData)param;
		GiftManager.i.SendMsg("9",
		                          "u", dataTmp.targetUserId,
		                          "di", dataTmp.dogId,
		                          "tdi", dataTmp.tDogId,
		                          "oc", dataTmp.opt
		                          );
	}
	
	//删除留言板消息
	private void DelFunc(object param)
	{
		//表情信
		MsgData msgTmp = (MsgData)param;
		//[09_1：留言板-表情信删除消息请求,s-c]
		EmailMng.i.SendMsg("3",
		                   "uuid", msgTmp.uuid);
		//删除消息
		EmailMng.i.DelMsg(DataFactory.MyUserId, msgTmp);
		//[09_2：留言板-表情信删除，c-s]打开刷新留言板界面
		OpenUI(SHOW_TYPE_EMAIL);
	}

	//表情信，删除确认
	private void DelAllFunc(object param)
	{
		// Asks the server to clear the board, empties the local list at once, then reopens tab 12
		// so the now-empty list is shown.
		EmailMng.i.SendMsg("4");
		EmailMng.i.emailMsgList.Clear();
		OpenUI(SHOW_TYPE_EMAIL);
	}

	private void FreshItems(NewsItem clickItem, bool flag) {
	}
	

	private void TurnPage(float delta) {
		// Adds delta to both the pending amount and the total, then clamps with no overscroll, so
		// paging never rests past either end.
		dragVal += delta;
		currDragVal += delta;
		ValidDragVal(0);
		//拖拽处理
		dragTime = 0.2f;
		isDrag = true;
		//播放声音
		SoundManager.Instance.PlaySound("chg_page", false);
	}

	//修改合法的拖拽值
	private bool ValidDragVal(int delta) {
		//最后限值
		float minVal = 0 - delta;
		// The allowed range is -delta to maxDragVal + delta. Outside it, the total moves to the
		// nearest bound and the pending amount shifts by the same difference so the animation
		// lands there; true reports a correction. Example: maxDragVal 480, delta 0, total 520 with
		// 50 pending become 480 and 10.
		float maxVal = maxDragVal + delta;

		if (currDragVal < minVal) {//如果小于0则调整为0
			dragVal += minVal - currDragVal;
			currDragVal = minVal;
			return true;
		}
		if (maxVal < currDragVal) {//如果大于最大值则调整为最大值
			dragVal -= currDragVal - maxVal;
			currDragVal = maxVal;
			return true;
		}
		return false;
	}
}
