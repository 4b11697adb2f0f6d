/*
 * Drives the family main page: it fills the family info labels from FamilyMgr.i.self_familyInfo,
 * runs a three-tab message area and routes button presses to the donation, member visit, member
 * and device management, family management, storage and exit views. Message types 1 and 2 are
 * scrolled lists of FMsgInfo rows, and type 3 is the bulletin text. The selected tab is kept in
 * FMainPageMgr.i.type, and per-type dictionaries there hold the loaded messages, the end flag for
 * older pages, the paging counter and the last refresh time, so FreshPageUI, SendGetMsg, GetOldMsg
 * and GetNewMsg all read the same state. Opening goes through OpenUI or SetAwake(true), which both
 * end in FreshUI; FreshUI resets to tab 1, redraws it and asks for messages. Sub-views are shown
 * by activating their root transform while their i member is still null, or by their own OpenUI
 * otherwise.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class FMainPageUI : MonoBehaviour {

	/// <summary>
	/// Line width passed to Tool.BreakLine whenever the bulletin text is put into txt_gonggao, both
	/// in FreshFamilyUI and on the bulletin tab.
	/// </summary>
	public const int LINENUM = 30;
	
	/// <summary>
	/// Set in Awake and returned by the static i property, so OpenUI and other static access only
	/// work after this component's Awake has run.
	/// </summary>
	private static FMainPageUI _i;

	public TextMesh txt_title;


	/// <summary>
	/// 仓功能
	/// </summary>
	public Transform t_FStorageUI;
	/// <summary>
	/// 看望
	/// </summary>
	public Transform t_FMemberLookUI;
	/// <summary>
	/// 成员管理
	/// </summary>
	public Transform t_FMemberMgrUI;
	/// <summary>
	/// 申请资料界面
	/// </summary>
	public Transform tfFInfoMgrUI;
	/// <summary>
	/// 捐献界面
	/// </summary>
	public Transform t_FJuanXianUI;



	/// <summary>
	/// 设施管理
	/// </summary>
	public Transform t_FDeviceMgrUI;

	/// <summary>
	/// 家族信息管理界面
	/// </summary>
	public Transform t_FamilyMgrUI;


	/// <summary>
	/// Family info labels filled by FreshFamilyUI; InitFont gives each of them the normal font and
	/// material.
	/// </summary>
	public TextMesh txt_flv;
	public TextMesh txt_fname;
	public TextMesh txt_fleaderName;
	public TextMesh txt_fmoney;
	public TextMesh txt_ffix;
	public TextMesh txt_fmembers;
	public TextMesh txt_fpaihang;
	public TextMesh txt_fgongxiang;


	/// <summary>
	/// 看望按钮
	/// </summary>
	public Transform btn_look;
	/// <summary>
	/// 捐献按钮
	/// </summary>
	public Transform btn_fjuanxian;
	public TextMesh txt_bjuanxian; 
	
	/// <summary>
	/// 设施管理按钮
	/// </summary>
	public Transform btn_fsheshimgr; 
	public TextMesh txt_bsheshimgr;
	
	/// <summary>
	/// 成员管理按钮
	/// </summary>
	public Transform btn_fmembermgr;
	public TextMesh txt_bmembermgr;
	
	
	/// <summary>
	/// 称号按钮
	/// </summary>
	public Transform btn_fchenghao;
	public TextMesh txt_bchenghao; 
	
	/// <summary>
	/// 商店按钮
	/// </summary>
	public Transform btn_fshop;
	public TextMesh txt_bshop; 
	
	
	/// <summary>
	/// 仓库按钮
	/// </summary>
	public Transform btn_fstorage;
	public TextMesh txt_bstorage;
	
	/// <summary>
	/// 家族管理
	/// </summary>
	public Transform btn_fmgr;
	public TextMesh txt_bmgr;
	
	
	/// <summary>
	/// 家族退出
	/// </summary>
	public Transform btn_fexit; 
	public TextMesh txt_bexit;
	
	/// <summary>
	/// 获取更多
	/// </summary>
	public Transform btn_more; 
	public TextMesh txt_more;

	/// <summary>
	/// 给族产留言
	/// </summary>
	public Transform btn_lvmsg; 
	public TextMesh txt_blvmsg;

	/// <summary>
	/// 留言界面
	/// </summary>
	public Transform btn_flvmsgpage; 
	/// <summary>
	/// Tab buttons for type 3 (bulletin) and type 2; together with btn_flvmsgpage (type 1), their
	/// child "bg" sprite is switched between "select" and "unselect" to mark the current tab.
	/// </summary>
	public Transform btn_fbroadcastpage;
	public Transform btn_fneweventpage;
	
	
	/// <summary>
	/// 列表界面
	/// </summary>
	public Transform t_lsitViewRoot; 
	/// <summary>
	/// Parent of the list rows: InitPanelList reuses its children, adds prefab copies when there
	/// are more messages than children, and lays them out through its UIGrid. moveCamera is the
	/// camera every row is bound to for dragging, and the one the paging methods drag.
	/// </summary>
	public Transform t_listViewParent;
	public UIDraggableCamera moveCamera;
	
	
	/// <summary>
	/// 广播界面
	/// </summary>
	public TextMesh txt_gonggao;
	
	
	
	/// <summary>
	/// 上一条
	/// </summary>
	public Transform btn_lastOne;
	
	/// <summary>
	/// 下一条
	/// </summary>
	public Transform btn_nextOne;
	
	
	/// <summary>
	/// 上一页
	/// </summary>
	public Transform btn_lastPage;
	
	/// <summary>
	/// 下一页
	/// </summary>
	public Transform btn_nextPage;
	
	
	/// <summary>
	/// 公告
	/// </summary>
	public Transform t_gonggao;
	
	
	
	/// <summary>
	/// 公会标志
	/// </summary>	
	public UITexture photo;



	/// <summary>
	/// Row whose FItemEvent is currently shown as selected; ClickItem swaps it, and FreshPageUI
	/// clears it on each redraw.
	/// </summary>
	[HideInInspector]
	public GameObject selectedObj;
	
	
	/// <summary>
	/// Row template instantiated by AddPanelListItem.
	/// </summary>
	public GameObject prefab;
	

	public static FMainPageUI i
	{
		get { return _i; }
	}
	
	/// <summary>
	/// True only while this GameObject exists and is active; OpenUI uses it to choose between
	/// waking the page and just refreshing it.
	/// </summary>
	[HideInInspector]
	public bool isAct
	{
		get
		{
			return gameObject != null && gameObject.active;
		}
	}

	/// <summary>
	/// Either branch ends in exactly one FreshUI call, because SetAwake(true) refreshes too; i must
	/// already have been set by Awake.
	/// </summary>
	public static void OpenUI()
	{
		if (!i.isAct) 
		{
			i.SetAwake(true);
		} 
		else
		{
			i.FreshUI();
		}
	}
	
	
	
	/// <summary>
	/// Shows or hides the page and the list root together. Hiding leaves the message data alone, so
	/// the next wake only redraws and requests.
	/// </summary>
	public void SetAwake(bool isAwake)
	{
		NGUITools.SetActive(gameObject, isAwake);
		
		NGUITools.SetActive(t_lsitViewRoot.gameObject, isAwake);
		
		if (isAwake) 
		{
			FreshUI();
		}
	}
	
	void Awake()
	{
		_i = this;
	}
	
	void Start()
	{
		InitFont();
	}
	
	
	/// <summary>
	/// Becomes true once ParseGetStore has run; until then the storage button sends the store
	/// request instead of showing the storage view.
	/// </summary>
	bool hasRequest = false;

	/// <summary>
	/// Labels are left untouched when self_familyInfo is null, but the player's own contribution is
	/// refreshed in any case. SetPhoto starts an image fetch whose result is applied in
	/// GetResCallback.
	/// </summary>
	public void FreshFamilyUI()
	{
		if (FamilyMgr.i.self_familyInfo != null) 
		{
			txt_flv.text = FamilyMgr.i.self_familyInfo.f_level.ToString();
			txt_fname.text = FamilyMgr.i.self_familyInfo.f_name;
			
			txt_fleaderName.text = FamilyMgr.i.self_familyInfo.f_leaderName;
			txt_fmoney.text = FamilyMgr.i.self_familyInfo.f_money.ToString();
			txt_fmembers.text = FamilyMgr.i.self_familyInfo.f_num.ToString();
			txt_ffix.text = FamilyMgr.i.self_familyInfo.f_fix.ToString();
			txt_fpaihang.text = FamilyMgr.i.self_familyInfo.f_pangming.ToString();
			txt_gonggao.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin, LINENUM);
			txt_fmembers.text = FamilyMgr.i.self_familyInfo.f_num.ToString();
			
			
			SetPhoto(FamilyMgr.i.self_familyInfo);
		}
		FreshSelfJuanXian();

	}
	
	public void FreshSelfJuanXian()
	{
		if (FamilyMgr.i.selfInfo != null && txt_fgongxiang != null) 
		{
			txt_fgongxiang.text = FamilyMgr.i.selfInfo.t_juanxian.ToString();
		}
	}
	
	
	/// <summary>
	/// Always returns the page to type 1: it highlights btn_flvmsgpage, sets FMainPageMgr.i.type to
	/// 1, redraws that tab and then requests older or newer messages through SendGetMsg.
	/// </summary>
	public void FreshUI()
	{
		btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
		btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select";
		btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
		FreshFamilyUI();
		FMainPageMgr.i.type  = FMainPageMgr.i.type = 1;
		FreshPageUI(FMainPageMgr.i.type);
		
		SendGetMsg();
		
	}
	
	
	/// <summary>
	/// 初始化各种字体
	/// </summary>
	private void InitFont()
	{
		txt_flv.font = Global.i.nFont;
		txt_flv.renderer.material = Global.i.nFontMat;
		txt_fname.font = Global.i.nFont;
		txt_fname.renderer.material = Global.i.nFontMat;
		
		txt_fleaderName.font = Global.i.nFont;
		
		txt_fleaderName.renderer.material = Global.i.nFontMat;
		
		txt_fmoney.font = Global.i.nFont;
		txt_fmoney.renderer.material = Global.i.nFontMat;
		txt_ffix.font = Global.i.nFont;
		txt_ffix.renderer.material = Global.i.nFontMat;
		
		txt_fmembers.font = Global.i.nFont;
		txt_fmembers.renderer.material = Global.i.nFontMat;
		txt_fpaihang.font = Global.i.nFont;
		txt_fpaihang.renderer.material = Global.i.nFontMat;
		
		txt_fgongxiang.font = Global.i.nFont;
		txt_fgongxiang.renderer.material = Global.i.nFontMat;
		
		// Button captions use the button font and material and get their localized text here; the
		// info labels above only get the normal font, because their text comes from FreshFamilyUI.
		txt_bjuanxian.font = Global.i.btnFont;
		txt_bjuanxian.renderer.material = Global.i.btnMat;
		txt_bjuanxian.text = LocalLang.FAMILY_JUANXIAN_TAG;
		
		txt_bsheshimgr.font = Global.i.btnFont;
		txt_bsheshimgr.renderer.material = Global.i.btnMat;
		txt_bsheshimgr.text = LocalLang.FAMILY_SHESHI_MGR;
		
		txt_bmembermgr.font = Global.i.btnFont;
		txt_bmembermgr.renderer.material = Global.i.btnMat;
		txt_bmembermgr.text = LocalLang.FAMILY_MEMBER_MGR;
		
		txt_bchenghao.font = Global.i.btnFont;
		txt_bchenghao.renderer.material = Global.i.btnMat;
		txt_bchenghao.text = LocalLang.FAMILY_CHENGHAO;
		
		txt_bshop.font = Global.i.btnFont;
		txt_bshop.renderer.material = Global.i.btnMat;
		txt_bshop.text = LocalLang.FAMILY_SHOP;

		txt_bstorage.font = Global.i.btnFont;
		txt_bstorage.renderer.material = Global.i.btnMat;
		txt_bstorage.text = LocalLang.FAMILY_STORAGE;
		
		
		txt_bmgr.font = Global.i.btnFont;
		txt_bmgr.renderer.material = Global.i.btnMat;
		txt_bmgr.text = LocalLang.FAMILY_MGR;
		
		txt_bexit.font = Global.i.btnFont;
		txt_bexit.renderer.material = Global.i.btnMat;
		txt_bexit.text = LocalLang.FAMILY_EXIT;
		
			
		
		txt_blvmsg.font = Global.i.btnFont;
		txt_blvmsg.renderer.material = Global.i.btnMat;
		txt_blvmsg.text = LocalLang.CommConst.GIFT_EMAIL_TITLE;
		
		
		txt_more.font = Global.i.nFont;
		txt_more.renderer.material = Global.i.nFontMat;
		txt_more.text = LocalLang.GET_MORE;
		
		
		
		txt_gonggao.font = Global.i.nFont;
		txt_gonggao.renderer.material = Global.i.nFontMat;

		txt_title.font = Global.i.btnFont;
		txt_title.renderer.material = Global.i.btnMat;
		txt_title.text = LocalLang.FAMILY_My;

	}
	
	/// <summary>
	/// Dispatches a press by comparing the pressed object's transform with each button field, and
	/// the first match wins. Tabs 1 and 2 redraw and then request messages, while tab 3 only
	/// redraws, because the bulletin comes from the family info already loaded.
	/// </summary>
	private void Clickbuttons(GameObject gameObject)
	{
		Transform btn = gameObject.transform;
		if (btn == btn_fneweventpage) 
		{
			
			btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select";
			btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			FMainPageMgr.i.type  = 2;
			FreshPageUI(FMainPageMgr.i.type);
			SendGetMsg();
			
			
			
		} 
		else if (btn == btn_flvmsgpage) 
		{
			btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select";
			btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			FMainPageMgr.i.type  = 1;
			FreshPageUI(FMainPageMgr.i.type);
			SendGetMsg();
			
			
		
		}
		else if (btn == btn_fbroadcastpage) 
		{
			btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select";
			FMainPageMgr.i.type  = 3;
			FreshPageUI(FMainPageMgr.i.type);
		}
			
		//捐献
		else if (btn == btn_fjuanxian) 
		{
			BtnJuanXian();
		}
		
		//看望
		else if (btn == btn_look) 
		{
			
			BtnMemberLook();
		}
		
		//FMemberMgrUI  
		else if (btn == btn_fmembermgr) 
		{
			BtnMemberMgr();
		}
		
		
		//DeviceMgrUI
		else if (btn == btn_fsheshimgr) 
		{
			BtnDeviceMgr();
		}
		
		//Family info mgr
		else if (btn == btn_fmgr) 
		{
			BtnFamilyMgr();
		}
		
		
		//仓功能
		else if (btn == btn_fstorage) 
		{
			BtnStorageUI();
		}
		
		
		//退出
		else if (btn == btn_fexit) 
		{
					
			ExitFamily();
		}
		
		
		else if(btn == btn_fchenghao)
		{
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NOT_OPEN, LocalLang.OK);
		}
		
		
		else if(btn == btn_fshop)
		{
			// Loads the auction street scene and then calls FamilyUI.i.GC(), the same call the
			// exit callback makes.
			AuctionStreetScene.LoadStreet(Locale.AuctionStreet);
			FamilyUI.i.GC();
			
		}
		
	}
	
	
	
	/// <summary>
	/// Redraws only the currently selected type; a call with any other type clears selectedObj and
	/// returns. Type 3 hides the list, paging and more buttons and shows the bulletin. Any other
	/// type shows the list built from FMainPageMgr.i.dataDic[type] and shows btn_more only while
	/// endDic[type] is false.
	/// </summary>
	public void FreshPageUI(int type)
	{
		selectedObj = null;
		if (type != FMainPageMgr.i.type) 
		{
			return;
		}
		
		
		//公告
		if (type == 3) 
		{
			NGUITools.SetActive(btn_lastOne.gameObject, false);
			NGUITools.SetActive(btn_nextOne.gameObject, false);
			NGUITools.SetActive(btn_lastPage.gameObject, false);
			NGUITools.SetActive(btn_nextPage.gameObject, false);
			
			NGUITools.SetActive(t_lsitViewRoot.gameObject, false);
			NGUITools.SetActive(btn_more.gameObject, false);
			
			NGUITools.SetActive(t_gonggao.gameObject, true);
			
			if (FamilyMgr.i.self_familyInfo != null) 
			{
				txt_gonggao.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin, LINENUM);
			}

			
		}
		//留言
		else 
		{
			NGUITools.SetActive(btn_lastOne.gameObject, true);
			NGUITools.SetActive(btn_nextOne.gameObject, true);
			NGUITools.SetActive(btn_lastPage.gameObject, true);
			NGUITools.SetActive(btn_nextPage.gameObject, true);
			
			NGUITools.SetActive(t_gonggao.gameObject, false);
			
			NGUITools.SetActive(t_lsitViewRoot.gameObject, true);
			InitPanelList(FMainPageMgr.i.dataDic[type], t_listViewParent);
			
			if (FMainPageMgr.i.endDic[type] == true) 
			{
				NGUITools.SetActive(btn_more.gameObject, false);
			}
			else 
			{
				NGUITools.SetActive(btn_more.gameObject, true);
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Keeps at least three visible rows by padding with empty rows (null data), and hides surplus
	/// children rather than destroying them.
	/// </summary>
	private void InitPanelList(List<FMsgInfo> s, Transform listviewParent)
	{	
		if (s == null || s.Count == 0) 
		{
			// With a null or empty list, the first three children become empty rows, and any
			// further child is hidden and moved back to the origin.
			for (int i = 0; i < listviewParent.GetChildCount(); i++) 
			{
				if (i < 3) 
				{
					SetListViewItem(listviewParent.GetChild(i).gameObject, i, null);
				} 
				else 
				{
					NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
					listviewParent.GetChild(i).localPosition = Vector3.zero;
				}
				
			}
			listviewParent.GetComponent<UIGrid>().Reposition();
			SpringPosition sp = listviewParent.GetComponent<SpringPosition>();
			if (sp != null) 
			{
				sp.enabled = false;
			}
			
			moveCamera.transform.localPosition = Vector3.zero;
			
			return;
		}
		
		// hasCount is taken before new rows are added, so the hide loop below only touches
		// children that existed at the start.
		int hasCount = listviewParent.GetChildCount();
		for (int i = 0; i < hasCount; i++) 
		{
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject, true);
			listviewParent.GetChild(i).localPosition = Vector3.zero;
		}
		
		int count = s.Count;
		// Example: with 5 existing children and 2 messages, rows 0 and 1 get data, row 2 is padded
		// empty so count becomes 3, and children 3 and 4 are hidden. With 2 children and 4
		// messages, two rows are reused and two prefab copies are added.
		for (int i = 0; i < count; i++) 
		{
			Transform item = null;
			if (i >= hasCount) 
			{
				item = null;
				AddPanelListItem(null, s[i], i, listviewParent);
			}
			else 
			{
				item = listviewParent.GetChild(i);
				AddPanelListItem(item.gameObject, s[i], i, listviewParent);
			}
		}
		
		if (count < 3) 
		{
			// Padding uses GetChild(i), so it relies on the parent already holding at least three
			// children.
			for (int i = count; i < 3; i++) 
			{
				count ++;
				SetListViewItem(listviewParent.GetChild(i).gameObject, i, null);
			}
		}
		
		for (int i = count; i < hasCount; i++) 
		{
			
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
		}
		
		// Once rows are set, the grid is laid out again, any SpringPosition on the parent is
		// disabled and the camera goes back to its origin, so each redraw starts from the same
		// scroll position.
		listviewParent.GetComponent<UIGrid>().Reposition();
		SpringPosition sp1 = listviewParent.GetComponent<SpringPosition>();
		if (sp1 != null) 
		{
			sp1.enabled = false;
		}
		
		moveCamera.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Creates a row from prefab only when no existing child is given, placing it under t on t's
	/// layer with unit scale and no offset or rotation, then fills it like a reused row.
	/// </summary>
	private void AddPanelListItem(GameObject item, FMsgInfo data, int i, Transform t)
	{
		if (item == null) 
		{
			item = Instantiate(prefab) as GameObject;
			item.layer = t.gameObject.layer;
			item.transform.parent = t;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.transform.localEulerAngles = Vector3.zero;
		}
		
		SetListViewItem(item, i, data);
	}
	
	/// <summary>
	/// Binds the row to moveCamera for dragging and makes its UIButtonMessage target this object,
	/// so row presses come back to this component. fe.index alternates 0 and 1 by row parity, and
	/// data is null for an empty row.
	/// </summary>
	private void SetListViewItem(GameObject item, int i, FMsgInfo data)
	{
		item.transform.localScale = Vector3.one;
		item.GetComponent<UIDragCamera>().draggableCamera = moveCamera;
		item.GetComponent<UIButtonMessage>().target = gameObject;
		
		FItemEvent fe = item.GetComponent<FItemEvent>();
		
		fe.data = data;
		fe.index = i % 2;
		fe.InitUI();
	}
	
	/// <summary>
	/// Deselects the previous row before selecting the new one, so at most one row is shown
	/// selected.
	/// </summary>
	private void ClickItem(GameObject gameObject)
	{
		FItemEvent fe = null;
		if (selectedObj != null) 
		{
			fe = selectedObj.GetComponent<FItemEvent>();
			fe.Selected(false);
		}
		selectedObj = gameObject;
		fe = selectedObj.GetComponent<FItemEvent>();
		fe.Selected(true);
	}
	
	/// <summary>
	/// 获取更多
	/// </summary>
	private void GetMore()
	{
		// Same older-page step as in SendGetMsg: GetOldMsg sends the current countDic value and
		// then increments it, and once the counter passes 3, endDic for this type is set so the
		// next FreshPageUI hides btn_more. For example, a counter of 3 sends idx 3, becomes 4 and
		// marks the end.
		GetOldMsg();
		if (FMainPageMgr.i.countDic[FMainPageMgr.i.type] > 3) 
		{
			FMainPageMgr.i.endDic[FMainPageMgr.i.type] = true;
		}
	}
	
	/// <summary>
	/// Sends nothing itself: it builds the family message payload (own family id, type 1, own user
	/// id) and hands it with the key "content" to LeaveMsgUI before opening that view.
	/// </summary>
	private void LvMsgToFamily()
	{
		JSONObject json2 = GameUtils.GetJSONObject("familymsg","2", 
		                                           "id", DataFactory.MyUserData.family_id, "type", 1, "user_id", DataFactory.MyUserId);
		LeaveMsgUI.json = json2;
		LeaveMsgUI.key = "content";
		LeaveMsgUI.OpenUI();
	}
	
	
	/// <summary>
	/// 捐献
	/// </summary>        
	private void BtnJuanXian()
	{
		// Hides the main page first. The donation view is shown by activating its root while
		// FJuanXianUI.i is null, and otherwise through FJuanXianUI.OpenUI.
		SetAwake(false);		
		if(FJuanXianUI.i == null)
		{
			NGUITools.SetActive(t_FJuanXianUI.gameObject, true);
		}
		else
		{	
			FJuanXianUI.OpenUI();	
		}
		
		
	}
	
	/// <summary>
	/// 看望
	/// </summary>
	private void BtnMemberLook()
	{
		SetAwake(false);
		// Post data is requested again only when FamilyPostMgr.i.isGetFromNet is false or more
		// than a minute has passed since FamilyMgrUI.preGuildFreshTime; that timestamp is shared
		// with the other buttons that make the same check.
		if (!FamilyPostMgr.i.isGetFromNet || DateTime.Now.Subtract(FamilyMgrUI.preGuildFreshTime).TotalMinutes > 1) 
		{
			FamilyMgrUI.preGuildFreshTime = DateTime.Now;
			GameUtils.SendMsg("familypost", "1", "id", DataFactory.MyUserData.family_id);
		}
		
		
		// Members are requested only when the list keyed 105 is empty.
		if (FamilyMembersMgr.i.fmembersDic[105].Count == 0) 
		{
			GameUtils.SendMsg("familypeople", "4", "id", DataFactory.MyUserData.family_id);
		}
		
		if(FMemberLookUI.i == null)
		{
			NGUITools.SetActive(t_FMemberLookUI.gameObject, true);
		}
		else
		{	
			FMemberLookUI.OpenUI();	
		}
		
		
	}
	
	
	/// <summary>
	/// 成员管理
	/// </summary>
	private void BtnMemberMgr()
	{
		if (!FamilyPostMgr.i.isGetFromNet || DateTime.Now.Subtract(FamilyMgrUI.preGuildFreshTime).TotalMinutes > 1) 
		{
			FamilyMgrUI.preGuildFreshTime = DateTime.Now;
			GameUtils.SendMsg("familypost", "1", "id", DataFactory.MyUserData.family_id);
		}
		
		// Because && binds tighter than ||, the member request is sent when the lists keyed 106
		// and 105 are both empty, or when currentListDic[105] is empty.
		if (FamilyMembersMgr.i.fmembersDic[106].Count == 0 && FamilyMembersMgr.i.fmembersDic[105].Count == 0 
		    || FamilyMembersMgr.i.currentListDic[105].Count == 0) 
		{
			GameUtils.SendMsg("familypeople", "4", "id", DataFactory.MyUserData.family_id);
		}
		// Here the page is hidden only after the requests have been sent.
		SetAwake(false);		
		if(FMembermgrUI.i == null)
		{
			NGUITools.SetActive(t_FMemberMgrUI.gameObject, true);
		}
		else
		{	
			FMembermgrUI.OpenUI();	
		}
	}
	
	/// <summary>
	/// 设施管理
	/// </summary>
	private void BtnDeviceMgr()
	{
		
		
		SetAwake(false);		
		if(FDeviceMgrUI.i == null)
		{
			NGUITools.SetActive(t_FDeviceMgrUI.gameObject, true);
		}
		else
		{	
			FDeviceMgrUI.OpenUI();	
		}
	}
	
	
	/// <summary>
	/// 家族管理
	/// </summary>
	private void BtnFamilyMgr()
	{
		// Same post refresh check as the other management buttons. This one does not call
		// SetAwake(false), so the main page stays active under the family management view.
		if (!FamilyPostMgr.i.isGetFromNet || DateTime.Now.Subtract(FamilyMgrUI.preGuildFreshTime).TotalMinutes > 1) 
		{
			FamilyMgrUI.preGuildFreshTime = DateTime.Now;
			GameUtils.SendMsg("familypost", "1", "id", DataFactory.MyUserData.family_id);
		}
		
		if(FamilyMgrUI.i == null)
		{
			NGUITools.SetActive(t_FamilyMgrUI.gameObject, true);
		}
		else
		{	
			FamilyMgrUI.OpenUI();	
		}
	}
	
	
	/// <summary>
	/// 仓库
	/// </summary>
	public void ParseGetStore(JSONObject json)
	{
		// A null response is ignored and leaves hasRequest false, so the next storage press sends
		// the request again.
		if (json == null) 
		{
			return;
		}
		
		// Each entry in the "dd" table is added to the player's data through
		// UserDataAction.AddDogData before StorageMgr.i.Init runs.
		Hashtable ht = json.GetRecd<Hashtable>("dd");
		if (ht != null) 
		{
			foreach (Hashtable dogHt in ht.Values) 
			{
				UserDataAction.AddDogData(DataFactory.MyUserData, dogHt);
			}
		}
	
		hasRequest = true;
		
		StorageMgr.i.Init();
		
		if (FStorageUI.i == null)
		{
			NGUITools.SetActive(t_FStorageUI.gameObject, true);
		}
		else 
		{
			FStorageUI.OpenUI();
		}
	}
	
	
	/// <summary>
	/// SetAwake(false) hides the main page in every case. While hasRequest is false, both branches
	/// send the store request and show nothing, and ParseGetStore opens the view itself.
	/// </summary>
	private void BtnStorageUI()
	{
		SetAwake(false);
		
		if (FStorageUI.i == null) 
		{
			if (hasRequest) 
			{
				NGUITools.SetActive(t_FStorageUI.gameObject, true);
			} 
			else 
			{
				GameUtils.SendMsg("d", "20", "store", 200, "client_flag", "200");
			}
		}
		else 
		{
			if (hasRequest) 
			{
				FStorageUI.OpenUI();
			} 
			else 
			{
				GameUtils.SendMsg("d", "20", "store", 200, "client_flag", "200");
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Older messages are requested only when the current type has no loaded messages and is not
	/// marked finished; otherwise only newer ones are requested, subject to the one-minute limit in
	/// GetNewMsg.
	/// </summary>
	private void SendGetMsg()
	{
		if (FMainPageMgr.i.dataDic[FMainPageMgr.i.type].Count == 0 && FMainPageMgr.i.endDic[FMainPageMgr.i.type] == false) 
		{
			GetOldMsg();
			if (FMainPageMgr.i.countDic[FMainPageMgr.i.type] > 3) 
			{
				FMainPageMgr.i.endDic[FMainPageMgr.i.type] = true;
			}
			
		}
		else 
		{
			GetNewMsg();
		}
	}
	
	
	/// <summary>
	/// 获取老消息
	/// </summary>
	private void GetOldMsg()
	{
		// idx uses a post-increment, so the request carries the counter before it grows; g_c comes
		// from oldGmtCreateDic for the current type.
		GameUtils.SendMsg("familymsg", "1", "id", DataFactory.MyUserData.family_id, "type", FMainPageMgr.i.type, 
		                  "g_c", FMainPageMgr.i.oldGmtCreateDic[FMainPageMgr.i.type], "idx", FMainPageMgr.i.countDic[FMainPageMgr.i.type]++);
	}
	
	/// <summary>
	/// 获取新消息
	/// </summary>
	public void GetNewMsg()
	{
		// The first call for a type records the time and sends at once. Later calls send only when
		// at least one minute has passed since the time in lastTimeDic, which GetNewMsgNow
		// updates.
		if (!FMainPageMgr.i.lastTimeDic.ContainsKey(FMainPageMgr.i.type)) 
		{
			FMainPageMgr.i.lastTimeDic.Add(FMainPageMgr.i.type, DateTime.Now);
			GameUtils.SendMsg("familymsg", "4", "id", DataFactory.MyUserData.family_id, "type", FMainPageMgr.i.type, "g_c", FMainPageMgr.i.gmtCreateDic[FMainPageMgr.i.type]);
			
			return;
		}
		
		if ((DateTime.Now - FMainPageMgr.i.lastTimeDic[FMainPageMgr.i.type]).TotalMinutes >= 1) 
		{
			GetNewMsgNow();
		}
	}
	
	/// <summary>
	/// Sends without the time check and restarts the one-minute window for the current type; g_c
	/// comes from gmtCreateDic.
	/// </summary>
	public void GetNewMsgNow()
	{
		
		GameUtils.SendMsg("familymsg", "4", "id", DataFactory.MyUserData.family_id, "type", FMainPageMgr.i.type, "g_c", FMainPageMgr.i.gmtCreateDic[FMainPageMgr.i.type]);
		FMainPageMgr.i.lastTimeDic[FMainPageMgr.i.type] = DateTime.Now;
	}
	
	
	
	/// <summary>
	/// 退出家族
	/// </summary>
	private void ExitFamily()
	{
		// Checks run in order: missing own info does nothing, post 100 gets the
		// FAMILY_LEADER_LEAVE prompt, and a non-empty storageDic[200] gets the FAMILY_LEAVE_DOGS
		// prompt. Only then is the confirm dialog shown, with ExitFamilyCallBack passed as its
		// callback.
		if (FamilyMgr.i.selfInfo == null) return;
		if (FamilyMgr.i.selfInfo.t_post == 100) 
		{
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LEADER_LEAVE, LocalLang.OK);
			return;
		}
		
		
		
		if (StorageMgr.i.storageDic[200].Count > 0) 
		{
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LEAVE_DOGS, LocalLang.OK);
			return;
		}
		
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LEAVE, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, ExitFamilyCallBack, null, null, null);
	}
	
	/// <summary>
	/// Clears family_id and family_post locally right after sending the leave request, without
	/// waiting for a reply, then calls FamilyUI.i.GC().
	/// </summary>
	public void ExitFamilyCallBack(object param)
	{
		GameUtils.SendMsg("familypeople", "3", "id", FamilyMgr.i.self_familyInfo.f_id, "t_user_id", DataFactory.MyUserId);
		DataFactory.MyUserData.family_id = 0;
		DataFactory.MyUserData.family_post = 0;
		
		FamilyUI.i.GC();
	}
	
	/// <summary>
	/// Paging simulates a press, a drag and a release on moveCamera. NextOne and LastOne drag 50
	/// along y in opposite directions, and NextPage and LastPage drag 150.
	/// </summary>
	public void NextOne()
	{
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, 50f));
		moveCamera.Press(false);
	}
	
	public void LastOne()
	{
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, -50f));
		moveCamera.Press(false);
	}
	
	public void NextPage()
	{
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, 150f));
		moveCamera.Press(false);
	}
	
	public void LastPage()
	{
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, -150f));
		moveCamera.Press(false);
	}
	
	
	/// <summary>
	/// 公会简介图片
	/// </summary>
	private void UploadFPhoto()
	{
		// Requires bit 64 in the authority of the player's own post; for example, an authority of
		// 70 has that bit and 63 does not.
		if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 64) == 0) 
		{
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
			return;
		}
		
		Native.i.ActView("CameFamily", SetLocalImgPath);
	}
	
	/// <summary>
	/// The chosen file is shown at once through LoadEndFunc, keyed by the family id, and is
	/// uploaded separately with a "u"/"26" request.
	/// </summary>
	public void SetLocalImgPath(object param)
	{
		string path = param as string;
		
		int familyId = DataFactory.MyUserData.family_id;
		GameUtils.StartGetLocalWWW(path, LoadEndFunc, familyId.ToString());
		
		JSONObject json = GameUtils.GetJSONObject("u", "26");
		GameUtils.UploadImg(path, json);
	}
	
	
	void LoadEndFunc(WWW res, object param)
	{
		string key = param as string;
		// The key is "family_head_" plus the family id, for example "family_head_42" for family
		// 42.
		ImgData data = HeadImgManager.GetImgData("family_head_" + key);
		
		Texture2D texture = GameUtils.GetImgToData(data, res);
		
		photo.material.mainTexture = texture;
	}
	
	public void SetPhoto(FamilyInfo data)
	{
		// The fetch is keyed by the family's headURL and imgVer, and GetResCallback applies the
		// result.
		GameUtils.GetWWW(new ImgData() { HeadUrl = data.headURL, ImgVer = data.imgVer }, GetResCallback, data);
	}

	public void GetResCallback(WWW www, object param)
	{
		// A null request, an error or a missing texture leaves the current photo in place.
		if (www == null || !string.IsNullOrEmpty(www.error)) 
		{
			return;
		}
		Texture2D tex = www.texture;
		if (tex == null)
		{
			return;
		}
		
		photo.material.mainTexture = tex;
	}
}
