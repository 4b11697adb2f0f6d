/*
 * Drives the market screen as a scene-loaded singleton: it fills tab and button captions, shows
 * the player's three balances, and lists the market entries that MarketMgr hands it through
 * FreshList. Static OpenUI destroys any live instance via GC, loads the scene and leaves a
 * requested tab in m_nTabToOpen for Start to pass to MarketMgr.OpenTab. Clicks and hovers come
 * back through OnBtnClick, OnMouseOver and OnMouseOut. These forward paging and tab changes to
 * MarketMgr and open MarketAuctionUI for listing an item or a pet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MarketUI : MonoBehaviour
{
	public GameObject[] m_tabs = new GameObject[4];
	
	public GameObject m_btnClose;
	public GameObject m_btnLeft;
	public GameObject m_btnRight;
	public GameObject m_btnAdd;
	public GameObject m_btnAddObj;
	public GameObject m_btnAddPet;

	public GameObject m_gAddBg;
	public GameObject m_gAddWindow;
	public GameObject m_gLockBone;
	public GameObject m_gLockTip;

	public TextMesh m_txtUserGold;     //用户游戏币
	public TextMesh m_txtUserBone;	   //用户骨币
	public TextMesh m_txtUserBoneLock;  //用户绑定骨币
	
	public TextMesh m_txtPage;
	
	public GameObject m_listItemPrefab;
	public GameObject m_getMoreItemPrefab;//查看更多和购买记录
	public Transform m_listViewChild;
	
	private bool m_bShowAddBtns = false;
	
	const int TIP_WIDTH = 22;
	
	public UIDraggableCamera m_draggableCamera; //修正拖拽摄像机
	/// <summary>
	/// Local position the drag camera returns to whenever the list is cleared or rebuilt, so each
	/// new list starts from the same scroll position.
	/// </summary>
	private Vector3 vCamPos0 = new Vector3(0, -131, 0);
	
	/// <summary>
	/// Set in Awake; the static helpers do nothing when no instance exists.
	/// </summary>
	private static MarketUI _i;
	public static MarketUI i
	{
		get
		{
			return _i;
		}
	}
	/// <summary>
	/// Tab requested by OpenUI(int) and read once in Start, where -1 means MarketType.Item. It
	/// holds a MarketType value directly, unlike the zero-based m_tabs index used in OnBtnClick.
	/// </summary>
	private static int m_nTabToOpen = -1;
	
	public static void	OpenUI()
	{
		Debug.Log("[MarketUI.OpenUI]");
		GC();
		Native.i.LoadLv("MarketUI");
	}
	public static void	OpenUI(int tab)
	{
		Debug.Log("[MarketUI.OpenUI] tab : " + tab);
		GC();
		Native.i.LoadLv("MarketUI");
		// Stored after GC, because GC resets it to -1 when an instance exists.
		m_nTabToOpen = tab;
		
	}
	/// <summary>
	/// Clears the pending tab, destroys the scene object and calls MarketMgr.GC. With no live
	/// instance it changes nothing, m_nTabToOpen included.
	/// </summary>
	public static void GC()
	{
		if(i!=null)
		{
			m_nTabToOpen = -1;
			Destroy(i.gameObject);
			MarketMgr.GC();
		}
	}

	/// <summary>
	/// Refreshes the balance labels from outside; does nothing when the market isn't open.
	/// </summary>
	public static void iUpdMoney()
	{
		if(i==null)
			return;
		i.UpdMoney();	
	}
	private void UpdMoney()
	{
		m_txtUserGold.text = DataFactory.MyUserData.sGameMoney;
		m_txtUserBone.text = DataFactory.MyUserData.sRMBMoney;
		m_txtUserBoneLock.text = DataFactory.MyUserData.bindRMB.ToString();
	}

	void	Awake()
	{
		
		_i = this;
		// With a Global object the market is parented under it. Otherwise Global.InitMap runs and
		// ItemMgr and ShopMgr are loaded with the item, item-description and shop XML from Store,
		// so the scene can also start without a Global.
		if(Global.i!=null)
		{
			transform.parent = Global.i.transform;
		}
		else
		{
			Global.InitMap();
			ItemMgr.i.coreXml = Store.i.GetRes<string>("xml/item");
			ItemMgr.i.desXml = Store.i.GetRes<string>("xml/lang/item_des");
			ShopMgr.i.xml = Store.i.GetRes<string>("xml/shop");		
		}
	}
	void	Start()
	{
		InitUI();
		// InitUI runs first so captions and balances are set before MarketMgr fills the list; a
		// tab from OpenUI(int) is cast straight to MarketType.
		if( m_nTabToOpen != -1)
		{
			MarketMgr.i.OpenTab((MarketType)m_nTabToOpen);
		}
		else
		{
			MarketMgr.i.OpenTab(MarketType.Item);
		}
	}
	void	InitUI()
	{
		Tool.GetBtnText(m_tabs[0]).text = LocalLang.Market.ITEM;
		Tool.GetBtnText(m_tabs[1]).text = LocalLang.Market.PET;
		Tool.GetBtnText(m_tabs[2]).text = LocalLang.Market.MYADD;
		Tool.GetBtnText(m_tabs[3]).text = LocalLang.Market.MYREMOVE;
		
		Tool.GetBtnText(m_btnAdd).text = LocalLang.Market.ADD;
		Tool.GetBtnText(m_btnAddObj).text = LocalLang.Market.ITEM;
		Tool.GetBtnText(m_btnAddPet).text = LocalLang.Market.PET;
		
		Tool.GetBtnText(m_gLockTip).text = Tool.BreakLine(LocalLang.Market.LOCKTIP, TIP_WIDTH); 
		
		i.UpdMoney();
		// The page label reads 0/0 until MarketMgr reports counts through SetPage, e.g. SetPage(2,
		// 5) shows "2/5".
		SetPage(0,	0);
		ShowAddBtns(false);	
		SetShowLockTip(false);
	}

	public void SetPage(int curr, int max)
	{
		m_txtPage.text = curr.ToString() + "/" + max.ToString();
	}
	
	public void ShowAddBtns(bool bShow)
	{
		// The stored state lets the add button toggle the panel, and the caption switches between
		// the cancel and add texts to match.
		m_bShowAddBtns = bShow;
		Tool.NGUIActive(bShow , m_gAddWindow);
		if (bShow)
		{
			Tool.GetBtnText(m_btnAdd).text = LocalLang.Market.CANCLEADD;
		}
		else
		{
			Tool.GetBtnText(m_btnAdd).text = LocalLang.Market.WILLADD;
		}
	}
	public void ShowTab(int index)
	{
		// All four tabs get the plain sprite at depth 1, then the chosen one gets the lit sprite
		// at depth 3 so it draws over its neighbours; index must be 0–3.
		for (int i = 0 ; i < 4; i ++)
		{
			UISprite spTab = Tool.GetBtnSprite(m_tabs[i]);
			spTab.spriteName = "label";
			spTab.MakePixelPerfect();
			spTab.depth = 1;
		}
		UISprite spTab2 = Tool.GetBtnSprite(m_tabs[index]);
		spTab2.spriteName = "labelOn";
		spTab2.MakePixelPerfect();
		spTab2.depth = 3;
	}
	
	public static void iClearList()
	{
		if(i!=null)
		{
			Debug.Log("...........Clear");
			Tool.DestroyAllChild(i.m_listViewChild);
			i.ResetDragCamera();
		}
	}

	public void	Reposition()
	{
		UIGrid grid = m_listViewChild.GetComponent<UIGrid>();
		grid.repositionNow = true;
		ResetDragCamera();
	}

	public void FreshList(List<MarketListItemData> list, int type)
	{
	
		Debug.Log("...........FreshList");
		// Old rows are removed and the camera reset first, so a null or empty list leaves an empty
		// view.
		Tool.DestroyAllChild(m_listViewChild);
		Reposition();
		ResetDragCamera();
		if(list==null || list.Count==0)
			return;

		// Sorts in place, so the caller's list is reordered too.
		list.Sort(MarketMgr.SortByUUID);
				
		int count = 0;
		foreach (MarketListItemData listItem in list)
		{
			InstItem(listItem, count, type);
			count ++;
		}
		Reposition();
	}

	private void	ResetDragCamera()
	{
		if (m_draggableCamera != null)
		{
			m_draggableCamera.transform.localPosition = vCamPos0;
		}	
	}
	private void	InstItem(MarketListItemData listItem, int count, int type)
	{
		GameObject itemObj = Instantiate(m_listItemPrefab) as GameObject;
		// Parenting keeps the prefab's world transform, so scale, rotation and position are reset
		// afterwards. Rows are named _item_N by zero-based place, e.g. the third is _item_2.
		itemObj.transform.parent = m_listViewChild;
		itemObj.transform.localScale = Vector3.one;
		itemObj.transform.localEulerAngles = Vector3.zero;
		itemObj.transform.localPosition = Vector3.zero;
		System.Text.StringBuilder sbName = new System.Text.StringBuilder();
		sbName.Append("_item_");
		sbName.Append(count);
		itemObj.transform.name = sbName.ToString();
		MarketListItemAttr	attr = itemObj.GetComponent<MarketListItemAttr>();
		attr.SetData(listItem, type, count);
		attr.draggableCamera = m_draggableCamera;
		
		Debug.Log("------------------");
	}	
	
	public void InstMoreItem(int type, int uuid)
	{
		// Adds one 'get more' row carrying the given type and uuid, with the same transform reset
		// as InstItem.
		GameObject itemObj = Instantiate(m_getMoreItemPrefab) as GameObject;
		itemObj.transform.parent = m_listViewChild;
		itemObj.transform.localScale = Vector3.one;
		itemObj.transform.localEulerAngles = Vector3.zero;
		itemObj.transform.localPosition = Vector3.zero;
		itemObj.transform.name = "item_GetMore";
		GetMoreItemAttr attr = itemObj.GetComponent<GetMoreItemAttr>();
		attr.SetData(type, uuid);
		attr.draggableCamera = m_draggableCamera;
		 
		Debug.Log("==================");
	}
	
	private MarketListItemAttr m_lastSel;
	public void SetSelected(MarketListItemAttr attr)
	{
		
		// Only one row is highlighted at a time; passing null just clears the current highlight.
		if(m_lastSel!=null)
		{
			m_lastSel.Selected(false);
		}
		
		if(attr!=null)
		{
			attr.Selected(true);
		}
		m_lastSel = attr;
	}
	
	void	OnBtnClick(GameObject obj)
	{		
		if(obj == this.m_btnClose)
		{
			GC();
		}
		else if(obj == this.m_btnLeft)
		{
			MarketMgr.i.ShowPrePage();
		}
		else if(obj == this.m_btnRight)
		{
			MarketMgr.i.ShowNextPage();
		}	
		else if(obj == this.m_btnAdd)
		{
			ShowAddBtns(!m_bShowAddBtns);
		}		
		else if(obj == this.m_btnAddObj)
		{
			MarketAuctionUI.OpenUI(MarketObjType.Item);
		}
		else if(obj == this.m_btnAddPet)
		{
			MarketAuctionUI.OpenUI(MarketObjType.Pet);
		}
		else if(obj == this.m_gAddBg)
		{
			ShowAddBtns(false);
		}
		else
		{
			// Any other sender is matched against the tabs: tab index i opens MarketType i + 1, so
			// tab 0 opens value 1.
			for (int i = 0 ; i < 4; i ++)
			{
				if(obj == this.m_tabs[i])
				{
					MarketMgr.i.OpenTab((MarketType)(i + 1));
				}	
			}
		}
		
		
	}
	void	OnMouseOver(GameObject obj)
	{
		// Hovering the bound-bone balance shows the lock tip and leaving hides it; other objects
		// are ignored.
		if(obj==this.m_gLockBone)
		{
			SetShowLockTip(true);
		}
	}
	void	OnMouseOut(GameObject obj)
	{
		if(obj==this.m_gLockBone)
		{
			SetShowLockTip(false);
		}
	}
	private void SetShowLockTip(bool bShow)
	{
		Tool.NGUIActive(bShow, m_gLockTip);
	}
}
