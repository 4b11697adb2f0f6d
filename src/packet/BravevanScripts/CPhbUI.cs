/*
 * Shows a scrollable ranking panel in one of two modes: a tabbed general ranking (m_nCurType 100)
 * and a beauty-cup ranking (101), through one static instance i. Open and OpenBeautyPHB set the
 * static mode, tab and page, then either load the scene or reactivate the existing instance. Start
 * builds the frame, headers and buttons and then sets IsAct, which runs SetVisible, ShowNews and
 * InitItemDatas to fill a pool of showCnt row objects from CPhbDataMgr lists. While scrolling, the
 * rows are recycled: pointer moves and page buttons add to dragVal, Update eases it off through
 * StartDrag, and rows that pass a bound move to the other end and take the next or previous entry.
 * Tapping the extra row after the last loaded entry asks CPhbDataMgr for another page, and
 * FreshNews rebinds the rows to the refreshed list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CPhbUI : BaseUI
{

	/// <summary>
	/// Mode values stored in m_nCurType. curTypePHB is also compared against entry indices in
	/// SetItemMsg, so the load-more row is only offered while fewer than 100 entries are loaded.
	/// </summary>
	private const int curTypePHB = 100;
	private const int curTypeBTY = 101;
	
	/// <summary>
	/// Current mode. Start reads it to decide which widgets to build, so the Open methods close an
	/// existing instance whose mode differs before storing the new value.
	/// </summary>
	public static int m_nCurType = 0;//标记现在是哪个排行榜

	//页翻动的速度
	private float pageV = 0;

	
	/// <summary>
	/// Tab index of the general ranking, 0 to 5. It indexes the six-entry tab arrays built in Start
	/// and picks the CPhbDataMgr list and own-rank entry, so it must stay inside that range.
	/// </summary>
	public static int nCurDataType = 0;
	public static int nCurDataPage = 1;//下一页数据

	
	public Texture2D ImgbgTop;
	public Texture2D ImgbgMid;
	public Texture2D ImgbgBottom;
	public Texture2D ImgbgCover;
	public Texture2D ImgTextbgMid;
	public Texture2D ImgTextbgMid2;
	public Texture2D ImgTextbgMid3;
	public Texture2D ImgCloseBg;
	
	GUITexture GuiCloseBg;
	GUITexture GuibgTop;
	GUITexture GuibgMid;
	GUITexture GuibgBtm;
	GUITexture GuibgCover;
	/// <summary>
	/// Background of the player's own row in beauty mode. It is created only in that mode, and
	/// FreshMyPHB shows or hides it.
	/// </summary>
	GUITexture m_pGUIMyPHB;
	
	public Texture2D ImgtbNormal;
	public Texture2D ImgtbSelect;
	
	public Texture2D ImgtbLevel;
	public Texture2D ImgtbCoins;
	public Texture2D ImgtbRenqi;
	public Texture2D ImgtbLove;
	public Texture2D imgtbFamily;
	//魅力杯icon
	public Texture2D ImgtbBeautyCup;

	GUITexture GuitbNormal;
	GUITexture GuitbSelect;
	
	/// <summary>
	/// Parallel per-tab arrays, one slot per tab index. Start clones a normal and a selected
	/// texture for each tab, and only the selected texture of the current tab is left active.
	/// </summary>
	GUITexture[] GuitbBtnNormalArr;
	GUITexture[] GuitbBtnSelectArr;
	GUITexture[] GuitbBtnIconArr;
	
	GUITexture GuitbLevelIcon;
	GUITexture GuitbCoinsIcon;
	GUITexture GuitbRenqiIcon;
	GUITexture GuitbLoveIcon;
	GUITexture guitbFamilyIcon;
	//魅力杯icon
	GUITexture GuitbBeautyCupIcon;
	
	GUIText ListHeadText1;
	GUIText ListHeadText2;
	GUIText ListHeadText3;
	GUIText ListHeadText4;
	/// <summary>
	/// Texts of the player's own beauty-cup row. They are created only in beauty mode and filled by
	/// FreshMyPHB.
	/// </summary>
	GUIText m_pMyOrderText;
	GUIText m_pMyTicketText;
	GUIText m_pMyNickText;//myNick
	GUIText m_pMyApplyText;//myApply
	GUIText ListHeadTitle;
	GUIText txtMyPHB;//我的排名
    GUIText m_pMyTicket;//我的赞
	
	public Texture2D ImgbtnCloseNormal;
	public Texture2D ImgbtnCloseDown;
	GUITexture GuibtnClose;
	
	public Texture2D ImgbtnLastNormal;
	public Texture2D ImgbtnLastDown;
	GUITexture GuibtnLast;
	
	public Texture2D ImgbtnNextNormal;
	public Texture2D ImgbtnNextDown;
	GUITexture GuibtnNext;
	
	public Texture2D ImgbtnPrevNormal;
	public Texture2D ImgbtnPrevDown;
	GUITexture GuibtnPrev;
	
	public Texture2D ImgbtnFirstNormal;
	public Texture2D ImgbtnFirstDown;
	GUITexture GuibtnFirst;
	
	public Texture2D picSend;
	public Texture2D picSendDown;
	public Texture2D bgVisit;
	public Texture2D bgVisitDown;
	public Texture2D picSearch;
	public Texture2D picSearchDown;
	
	
	/// <summary>
	/// Parent of every scrolling row element. The mouse handlers treat any element under it as part
	/// of the list rather than as a fixed button.
	/// </summary>
	public Transform dragParent;
	
	private float preFreshTime;
	private float initX;
	
	bool isAct = false;
	bool isFirst = false;
	/// <summary>
	/// Last pointer position for each pressed list element. MouseDown adds it, MouseMove updates it
	/// and MouseUp removes it, so each move measures the change since the previous event.
	/// </summary>
	KvList<GUIElement,Vector3> dragPosis;
	/// <summary>
	/// Scroll distance still to be animated. StartDrag consumes it one SmoothDamp step per frame
	/// and stops once less than 1 remains.
	/// </summary>
	float dragVal = 0f;
	/// <summary>
	/// Target scroll offset, including whatever is still pending in dragVal. ValidDragVal clamps it
	/// to 0..maxDragVal, a range widened by 168 on each side during a finger drag.
	/// </summary>
	float currDragVal = 0f;
	/// <summary>
	/// SmoothDamp smoothing time: 0.1 while following a finger, and 0.2 for page turns and
	/// snap-backs.
	/// </summary>
	float dragTime = 0f;
	bool isDrag = false;
	/// <summary>
	/// Largest allowed scroll offset. ShowNews and FreshNews recompute it from the entry count.
	/// </summary>
	float maxDragVal = 500f;
	float dragSpeed = 0f;
	
	/// <summary>
	/// Entries of the general ranking. ShowNews replaces a null result with dftList, so code after
	/// ShowNews can read Count without a null check.
	/// </summary>
	List<PhbItem> newMsgList;
	
	/// <summary>
	/// Data index bound to the first row in the list. Scrolling shifts it by one for each recycled
	/// row, and FreshNews shifts it by the number of new entries.
	/// </summary>
	public int showMsgIdx;
	
	/// <summary>
	/// Pooled general-ranking rows in screen order, top first. StartDrag moves rows between the
	/// ends instead of creating new ones.
	/// </summary>
	public List<CPhbItem> itemList;
	private List<BeautyPHBItem> m_pnewMsgList;
	public List<CBeautyItem> m_pitemList;
	/// <summary>
	/// Tap target of the most recently built load-more row. MouseUp compares against it to request
	/// the next page.
	/// </summary>
	GUITexture clickTexture;
	
	/// <summary>
	/// Row height and row spacing, used by every position and scroll-range formula.
	/// </summary>
	private float itemHeight = 78;
	private float ITEM_BG_WIDTH = 629;
	
	/// <summary>
	/// Number of pooled rows. It is even, so moving the first row behind the last keeps the
	/// alternating row backgrounds in step.
	/// </summary>
	private int showCnt = 20;
	/// <summary>
	/// Empty fallback lists used when CPhbDataMgr returns null.
	/// </summary>
	private List<PhbItem> dftList = new List<PhbItem>();
	private List<BeautyPHBItem> m_pdftList = new List<BeautyPHBItem>();

	string 	txtBgBoxPath = "Scene/SettleUI/NewsRes/txt-bg-box";
	ResInfo bgBtmInfo;
	ResInfo bgMidInfo;
	ResInfo bgTopInfo;
	ResInfo bgCoverInfo;
	ResInfo txtBgBoxInfo;
	
	ResInfo logTitleInfo;
	ResInfo giftTitleInfo;
	ResInfo picBtnCityInfo;
	
	float menuInitX;
	float itemWidth;
	
	float topBtmY;

	public CPhbUI()
	{
	}
	
	/// <summary>
	/// The live instance. Awake sets it and Close clears it; the static methods act through it.
	/// </summary>
	public static CPhbUI i = null;
	/// <summary>
	/// Column centres, added to initX, for the four header texts and the own-row texts.
	/// </summary>
	public static float[] titleCenterX = {135f, 320f, 485f, 630f};
	static float manualWidth = 720;
	

	void Init()
	{
	}
	
	/// <summary>
	/// Setting this property also shows or hides the panel through SetVisible, using the current
	/// tab.
	/// </summary>
	public bool IsAct
	{
		get
		{ return isAct; }
		set
		{
			isAct = value;
			SetVisible(isAct, nCurDataType);
		}
	}

	/// <summary>
	/// Hides the panel without destroying it. Does nothing when no instance exists.
	/// </summary>
	public static void Unact()
	{
		if (i == null)
		{
			return;
		}
		i.IsAct = false;
	}
	
	public static bool IsOpen
	{
		get
		{ return (i != null) && i.IsAct; }
	}

	/// <summary>
	/// Opens the general ranking on tab nType. With no instance, the params are parked in pVals
	/// under PHB_UI and the scene is loaded, unless a load is already pending. With an instance of
	/// the same mode, the panel is reactivated in place.
	/// </summary>
	public static void Open(int nType, int nPage, params object[] param)
	{
		Debug.Log("open enter"); 
		if (i != null && m_nCurType != curTypePHB)
		{
			Close();
		}
		m_nCurType = curTypePHB;
		if (i == null)
		{
			// A pending PHB_UI entry in pVals means a load was already started, so a second call
			// does nothing, not even storing its tab.
			if(! pVals.ContainsKey(PHB_UI))
			{
			pVals[PHB_UI] = param;
			LoadLevel(PHB_UI);
			nCurDataType = nType;
			nCurDataPage = nPage;
			}
		}
		else
		{
			// The tab must be stored before IsAct is set, because SetVisible reads nCurDataType to
			// refill the rows and select the tab.
			nCurDataType = nType;
			nCurDataPage = nPage;
			i.IsAct = true;
			i.Init();
			if(pVals.ContainsKey(PHB_UI))
			{
			pVals.Remove(PHB_UI);
			}
		}
	}
	
	/// <summary>
	/// Opens the beauty-cup ranking the same way as Open. There is no tab, so nCurDataType is left
	/// unchanged.
	/// </summary>
	public static void OpenBeautyPHB(int nPage, params object[] param)
	{
		if (i != null && m_nCurType != curTypeBTY)
		{
			Close();
		}
		m_nCurType = curTypeBTY;
		if ( i == null ) 
		{
			pVals[PHB_UI] = param;
			LoadLevel(PHB_UI);
			nCurDataPage = nPage;
		}
		else 
		{
			nCurDataPage = nPage;
			i.IsAct = true;
			i.Init();
		}
	}

	/// <summary>
	/// Destroys the instance and drops its PHB_UI data. Clearing i makes the next Open load the
	/// scene again.
	/// </summary>
	public static void Close()
	{
		if (i != null)
		{
			Tool.Destroy(i);
			i.RemoveData(PHB_UI);
			i = null;
		}
	}

	/// <summary>
	/// Registers the singleton and parents the panel under Global.i. Awake runs before Start, so
	/// the static methods can reach the instance before its widgets exist.
	/// </summary>
	public void Awake()
	{
		transform.parent = Global.i.transform;
		i = this;
	}
	
	/// <summary>
	/// When showing, this reloads the data and rebuilds the rows. In general mode it also
	/// re-highlights the tab and relabels the headers for type. When hiding, it stops any scroll
	/// animation.
	/// </summary>
	void SetVisible(bool visible, int type)
	{
		Tool.ActComp(visible, this);
		if (visible)
		{
			ShowNews();
			if (m_nCurType == curTypePHB)
			{
				// Deselects every tab, then selects the tab at index type. type must be 0 to 5.
				Tool.ActComp(false, GuitbBtnSelectArr);
				Tool.ActComp(true, GuitbBtnSelectArr[type]);
				string List4 = string.Empty;
				switch(type)
				{
				case 0:
					List4 = LocalLang.PhbConst.PHB_LEVEL;
					break;
				case 1:
					List4 = LocalLang.PhbConst.PHB_COINS;
					break;
				case 2:
					List4 = LocalLang.PhbConst.PHB_RENQI;
					break;
				case 3:
					List4 = LocalLang.PhbConst.PHB_LOVE;
					break;
				case 4:
					List4 = LocalLang.PhbConst.PHB_COINS;//家族
					break;
				case 5:
					List4 = LocalLang.PhbConst.PHB_BEAUTY_CUP;
					break;
				}
				ListHeadText4.text = List4;
				// Tab 4 uses family headers for columns 2 and 3; every other tab uses the user and
				// number headers.
				switch(type)
				{
				case 4:
					ListHeadText3.text = LocalLang.PHB_FAMILY_HEAD;
					ListHeadText2.text = LocalLang.PHB_FAMILY_NAME;
					break;
				default:
					ListHeadText3.text = LocalLang.PhbConst.PHB_USER;
					ListHeadText2.text = LocalLang.PhbConst.PHB_NO;
					break;
				}
			}
		}
		else
		{
			// The game object itself is set active even on hide, while Tool.ActComp receives false
			// for the component.
			base.gameObject.active = true;
			StopDrag();
		}
	}
	
	/// <summary>
	/// Resets the scroll state to the top. showMsgIdx 0 means the first row shows entry 0.
	/// </summary>
	void GotoTop()
	{
		showMsgIdx = 0;

		isDrag = false;
		dragSpeed = 0f;
		dragVal = 0f;
		currDragVal = 0f;
	}
	
	/// <summary>
	/// Runs one step of the scroll animation per frame while one is pending.
	/// </summary>
	public void Update()
	{
		if (isDrag)
		{
			StartDrag();
		}
	}
	
	/// <summary>
	/// Removes the part of dragVal that was never animated from currDragVal, so the target offset
	/// matches how far the rows actually moved.
	/// </summary>
	void StopDrag()
	{
		isDrag = false;
		dragSpeed = 0f;
		
		currDragVal -= dragVal;
		dragVal = 0;
	}
	
	/// <summary>
	/// Moves the pooled rows by one eased step. Rows that pass the top or bottom bound are recycled
	/// to the other end of the list and rebound to the matching entry, so only showCnt rows ever
	/// exist.
	/// </summary>
	void StartDrag()
	{
		if (Mathf.Abs(dragVal) < 1f)
		{
			StopDrag();
			return;
		}
		if (m_nCurType == curTypePHB)
		{
			// SmoothDamp from 0 toward dragVal gives this frame's step. For example, with dragVal
			// 468 the step is a fraction of 468, and that step is later subtracted from dragVal.
			float dy = Mathf.SmoothDamp(0f, dragVal, ref dragSpeed, dragTime);
			int itemCnt = itemList.Count;
			if (dy > 0)
			{
				// i only advances when a row is moved in place. A recycled row is appended to the
				// end, which shifts the next row into slot i, and itemCnt stays the same.
				for (int i = 0; i < itemCnt; )
				{
					CPhbItem item = itemList[i];
					// A row whose top is above 768 goes directly below the current last row. It
					// then shows entry showMsgIdx + showCnt, the one after the last shown. For
					// example, with showMsgIdx 0 it takes entry 20, and showMsgIdx becomes 1.
					if (item.topY > 768)
					{
						item.SetPosY(itemList[itemCnt - 1].topY - itemHeight);
						itemList.Remove(item);
						itemList.Add(item);
						SetItemMsg(showMsgIdx + showCnt, item);
						showMsgIdx++;
					}
					else
					{
						item.DragY(dy);
						i++;
					}
				}
			}
			else
			{
				// Scrolling the other way walks the list from the end, so rows that drop below
				// -128 are moved to the front in order.
				for (int i = itemCnt - 1; i >= 0; )
				{
					CPhbItem item = itemList[i];
					if (item.topY < -128f)
					{
						showMsgIdx--;
						SetItemMsg(showMsgIdx, item);
						item.SetPosY(itemList[0].topY + itemHeight);
						itemList.Remove(item);
						itemList.Insert(0, item);
					}
					else
					{
						item.DragY(dy);
						i--;
					}
				}
			}
			// Removes the distance just applied, so the animation ends when dragVal gets close to
			// 0.
			dragVal -= dy;			
		}
		else if (m_nCurType == curTypeBTY)
		{
			// Same recycling for the beauty-cup rows, which use their own list and entry type.
			float dy = Mathf.SmoothDamp(0f, dragVal, ref dragSpeed, dragTime);
			int itemCnt = m_pitemList.Count;
			if (dy > 0)
			{
				for (int i = 0; i < itemCnt; )
				{
					CBeautyItem item = m_pitemList[i];
					if (item.topY > 768)
					{
						item.SetPosY(m_pitemList[itemCnt - 1].topY - itemHeight);
						m_pitemList.Remove(item);
						m_pitemList.Add(item);
						SetItemMsg(showMsgIdx + showCnt, item);
						showMsgIdx++;
					}
					else
					{
						item.DragY(dy);
						i++;
					}
				}
			}
			else
			{
				for (int i = itemCnt - 1; i >= 0; )
				{
					CBeautyItem item = m_pitemList[i];
					if (item.topY < -128f)
					{
						showMsgIdx--;
						SetItemMsg(showMsgIdx, item);
						item.SetPosY(m_pitemList[0].topY + itemHeight);
						m_pitemList.Remove(item);
						m_pitemList.Insert(0, item);
					}
					else
					{
						item.DragY(dy);
						i--;
					}
				}
			}
			dragVal -= dy;			
		}
	}
	
	/// <summary>
	/// Binds one row to entry msgIdx. Any in-range index shows that entry. The index just past a
	/// non-empty list, while below 100, becomes a load-more row with a fresh tap target. Every
	/// other index leaves the row empty.
	/// </summary>
	private void SetItemMsg(int msgIdx, CPhbItem item)
	{
		if (newMsgList == null)
		{
			return;
		}
		int msgCnt = newMsgList.Count;
		// With 20 entries: index 5 shows entry 5, index 20 becomes the load-more row, and index 21
		// or -1 is left blank.
		if (msgIdx < msgCnt && msgIdx >= 0)
		{
			PhbItem msg = newMsgList[msgIdx];
			item.SetMsg(msg);
		}
		else if (msgCnt != 0 && msgIdx == msgCnt && msgIdx < curTypePHB)
		{
			Debug.Log("[NewsUI.SetItemMsg] show click get more msg... ");
			item.SetMsg(null);
			GUIText msgNext = GameUtils.GetGUITextOrgMat(dragParent, "msgNext", TextAnchor.UpperCenter);
			msgNext.text = LocalLang.CommConst.STR_CLICK_GET_MORE;
			item.msgNext = msgNext;
			// Each load-more row builds a new texture and overwrites clickTexture, so only the
			// newest one is recognised by MouseUp.
			clickTexture = Tool.BldGuiTt(initX, 0, 600, (int)itemHeight,dragParent);
			item.ClickTexture = clickTexture;
			item.SetMsgNext(initX);
			Tool.ActComp(true, clickTexture);
		}
		else
		{
			item.SetMsg(null);
		}
		// The row remembers its index even when it is empty.
		item.msgIdx = msgIdx;
	}
	
	/// <summary>
	/// Beauty-cup version of SetItemMsg, with the same three cases.
	/// </summary>
	private void SetItemMsg(int msgIdx, CBeautyItem item)
	{
		if (m_pnewMsgList == null)
		{
			return;
		}
		int msgCnt = m_pnewMsgList.Count;
		if (msgIdx < msgCnt && msgIdx >= 0)
		{
		    BeautyPHBItem msg = m_pnewMsgList[msgIdx];
			item.SetMsg(msg);
		}
		else if (msgCnt != 0 && msgIdx == msgCnt && msgIdx < curTypePHB)
		{
			Debug.Log("[NewsUI.SetItemMsg] show click get more msg... ");
			item.SetMsg(null);
			GUIText msgNext = GameUtils.GetGUITextOrgMat(dragParent, "msgNext", TextAnchor.UpperCenter);
			msgNext.text = LocalLang.CommConst.STR_CLICK_GET_MORE;
			item.msgNext = msgNext;
			clickTexture = Tool.BldGuiTt(initX, 0, 600, (int)itemHeight,dragParent);
			item.ClickTexture = clickTexture;
			item.SetMsgNext(initX);
			Tool.ActComp(true, clickTexture);
		}
		else
		{
			item.SetMsg(null);
		}
		item.msgIdx = msgIdx;
	}
	
	/// <summary>
	/// Builds the showCnt pooled rows for the current mode and binds row i to entry i. It is only
	/// called on the first fill after Start.
	/// </summary>
	private void CreateNewsItems()
	{
		for (int i = 0; i < showCnt; i++)
		{
			if ( m_nCurType == curTypePHB ) 
			{
				CPhbItem item = CreateItem();
				SetItemMsg(i, item);
			}
			else if ( m_nCurType == curTypeBTY ) 
			{
				CBeautyItem item = CreateBeautyItem();
				SetItemMsg(i,item);
			}
		}
	}
	
	/// <summary>
	/// Reloads the current mode's list, resets to the top, recomputes the scroll range, fills the
	/// rows and refreshes the player's own rank.
	/// </summary>
	void ShowNews()
	{
		if (m_nCurType == curTypePHB)
		{
			newMsgList = GetMsgList();
			if (newMsgList == null)
			{
				newMsgList = dftList;
			}
			int realCnt = newMsgList.Count;
			showMsgIdx = 0;
			// Visible list height. For example, if bgTopInfo.v + bgBtmInfo.v is 100, this gives
			// 390, and 10 entries allow (10 + 1) × 78 − 390 = 468 of scrolling. The +1 leaves room
			// for the load-more row. A short list clamps to 0.
			float itemViewHig = 640f - bgTopInfo.v - bgBtmInfo.v-150;
			maxDragVal = (realCnt + 1) * itemHeight - itemViewHig;
			if (maxDragVal < 0) maxDragVal = 0;
			InitItemDatas();
			FreshMyPHB();
		}
		else if (m_nCurType == curTypeBTY)
		{
			m_pnewMsgList = GetBeautyMsgList();
			if (m_pnewMsgList == null)
			{
				m_pnewMsgList = m_pdftList;
			}
			int realCnt =  m_pnewMsgList.Count;
			showMsgIdx = 0;
			float itemViewHig = 640f - bgTopInfo.v - bgBtmInfo.v-150;
			maxDragVal = (realCnt + 1) * itemHeight - itemViewHig;
			if (maxDragVal < 0) 
				maxDragVal = 0;
			InitItemDatas();
			FreshMyPHB();
		}
	}
	
	/// <summary>
	/// Shows the player's own entry. General mode falls back to an out-of-range text. Beauty mode
	/// hides the own row and blanks its texts when there is no entry.
	/// </summary>
	public void FreshMyPHB()
	{
		if (m_nCurType == curTypePHB)
		{
			PhbItem myPHBItem = GetMyPHB();
			if (myPHBItem == null)
			{
				txtMyPHB.text = LocalLang.PhbConst.MY_PHB + LocalLang.PhbConst.MY_PHB_OUT_1000;
			}
			else
			{
				txtMyPHB.text = LocalLang.PhbConst.MY_PHB +myPHBItem.nUserOrderIndex;
			}
		}
		else if (m_nCurType == curTypeBTY)
		{
			BeautyPHBItem myPHBItem = GetMyBeautyPB();
			if (myPHBItem == null)
			{
				Tool.ActComp(false,m_pGUIMyPHB);
				txtMyPHB.text = string.Empty;
                m_pMyTicket.text = string.Empty;

                m_pMyApplyText.text = string.Empty;
                m_pMyNickText.text = string.Empty;
                m_pMyOrderText.text = string.Empty;
                m_pMyTicketText.text = string.Empty;
		    }
			else
			{
				Tool.ActComp(true,m_pGUIMyPHB);
				txtMyPHB.text = LocalLang.BeautyPHBConst.MY_PHB + myPHBItem.m_nUserOrder;
			    m_pMyTicket.text = LocalLang.BeautyPHBConst.MY_TICKET + myPHBItem.m_nTicketCount;

                m_pMyApplyText.text = string.Empty + myPHBItem.m_nApplyID;
                m_pMyNickText.text = myPHBItem.m_strUserNickName;
                m_pMyOrderText.text = string.Empty + myPHBItem.m_nUserOrder;
                m_pMyTicketText.text = string.Empty + myPHBItem.m_nTicketCount;
			}
		}
	}
	
	/// <summary>
	/// Own entry for the current tab, looked up by nCurDataType.
	/// </summary>
	PhbItem GetMyPHB()
	{
		PhbItem myPHBItem = CPhbDataMgr.i.arrmyPhbItem[nCurDataType];
		return myPHBItem;
	}
	
	BeautyPHBItem GetMyBeautyPB()
	{
		BeautyPHBItem myPHBItem = CPhbDataMgr.i.m_pBeautyItem;
		return myPHBItem;
	}
	/// <summary>
	/// Current tab's list from CPhbDataMgr, or the empty dftList instead of null.
	/// </summary>
	List<PhbItem> GetMsgList()
	{
		List<PhbItem> destroyList = null;
		destroyList = CPhbDataMgr.i[nCurDataType];
		if (destroyList == null)
		{
			destroyList = dftList;
		}
		return destroyList;
	}
	
	List<BeautyPHBItem> GetBeautyMsgList()
	{
		List<BeautyPHBItem> destroyList = null;
		destroyList = CPhbDataMgr.i.getBeautyList();
		if (destroyList == null)
		{
			destroyList = m_pdftList;
		}
		return destroyList;
	}

	/// <summary>
	/// Rebinds the existing rows after the list has been refreshed, without moving them. showMsgIdx
	/// and currDragVal both grow by newCnt, so the rows stay on the same entries and the scroll
	/// range matches the longer list.
	/// </summary>
	public void FreshNews(int newCnt)
	{
		if (m_nCurType == curTypePHB)
		{
			showMsgIdx += newCnt;
			newMsgList = GetMsgList();
			int realCnt = newMsgList.Count;
			// Each new entry adds one row height to the offset. For example, newCnt 10 adds 780.
			currDragVal += newCnt * itemHeight;
			float itemViewHig = 640f - bgTopInfo.v - bgBtmInfo.v-150;
			maxDragVal = (realCnt + 1) * itemHeight - itemViewHig;
			if (maxDragVal <= 0) 
				maxDragVal = 0;
			for (int i = 0; i < itemList.Count; i++)
			{
				CPhbItem item = itemList[i];
				SetItemMsg(showMsgIdx + i, item);
			}
		}
		else if (m_nCurType == curTypeBTY)
		{
			showMsgIdx += newCnt;
			m_pnewMsgList = GetBeautyMsgList();
			int realCnt = m_pnewMsgList.Count;
			currDragVal += newCnt * itemHeight;
			float itemViewHig = 640f - bgTopInfo.v - bgBtmInfo.v-150;
			maxDragVal = (realCnt + 1) * itemHeight - itemViewHig;
			if (maxDragVal <= 0) 
				maxDragVal = 0;
			for (int i = 0; i < m_pitemList.Count; i++)
			{
				CBeautyItem item = m_pitemList[i];
				SetItemMsg(showMsgIdx + i, item);
			}
		}
	}

	
	/// <summary>
	/// The first call after Start creates the rows. Later calls reset the scroll state and put each
	/// pooled row back at its starting slot, bound to entries 0 to showCnt − 1.
	/// </summary>
	void InitItemDatas()
	{
		if (m_nCurType == curTypePHB)
		{
			if (isFirst)
			{
				isFirst = false;
				CreateNewsItems();
				return;
			}
			GotoTop();
			for (int i = 0; i < showCnt; i++)
			{
				CPhbItem item = itemList[i];
				// Row i starts at 640 − 78i − 156 − 40 = 444 − 78i: row 0 is at 444 and row 19 at
				// −1038.
				item.SetPos(initX, 640 - i * itemHeight - itemHeight * 2f-40);
				SetItemMsg(i, item);
			}
		}
		else if (m_nCurType == curTypeBTY)
		{
			if (isFirst)
			{
				isFirst = false;
				CreateNewsItems();
				return;
			}
			GotoTop();
			for (int i = 0; i < showCnt; i++)
			{
				CBeautyItem item = m_pitemList[i];
				// In beauty mode every row moves down one more row height when the player has an
				// own entry, leaving space for the own row above the list.
				item.SetPos(initX, 640 - i * itemHeight - itemHeight * 2f-(40+(GetMyBeautyPB()== null? 0:itemHeight)));
				SetItemMsg(i, item);
			}			
		}
	}
	
	public void FreshHead(string userId)
	{
		if (m_nCurType == curTypePHB)
		{
			foreach (CPhbItem item in itemList)
			{
				if (item == null)
				{
					continue;
				}
			}
		}
		else if (m_nCurType == curTypeBTY)
		{
			foreach (CBeautyItem item in m_pitemList)
			{
				if (item == null)
				{
					continue;
				}
			}			
		}
	}

	/// <summary>
	/// Alternates the two row backgrounds by creation index: even indices get ImgTextbgMid, odd
	/// indices get ImgTextbgMid2.
	/// </summary>
	Texture2D getTextBg(int index)
	{
		return (index % 2 == 0) ? ImgTextbgMid : ImgTextbgMid2;
	}
	
	/// <summary>
	/// Creates one pooled general-ranking row under dragParent. Its index and starting position
	/// come from the current itemList count, so the rows must be created in order.
	/// </summary>
	CPhbItem CreateItem()
	{
		CPhbItem item = new CPhbItem();
		GUIText msgOrderText = GameUtils.GetGUITextOrgMat(dragParent, "msgOrderText", TextAnchor.UpperCenter);
		GUIText msgNOText = GameUtils.GetGUITextOrgMat(dragParent, "msgNOText", TextAnchor.UpperCenter);
		GUIText msgNameText = GameUtils.GetGUITextOrgMat(dragParent, "msgNameText", TextAnchor.UpperCenter);
		GUIText msgValue = GameUtils.GetGUITextOrgMat(dragParent, "msgValue", TextAnchor.UpperCenter);
		// The index is fixed at creation, so a row keeps its background stripe while it is
		// recycled.
		item.itemIdx = itemList.Count;
		GUITexture gTxtBgBox = Tool.BldGuiTt(getTextBg(item.itemIdx), 
			initX  + (bgBtmInfo.h - txtBgBoxInfo.h)/2f, topBtmY - bgCoverInfo.v - txtBgBoxInfo.v, this, txtBgBoxPath);
		Tool.DepthComp(10500f, GuibgMid, gTxtBgBox);
		Tool.GuiTtHV(gTxtBgBox, ITEM_BG_WIDTH, itemHeight);
		gTxtBgBox.transform.parent = dragParent;
		item.bgTexture = gTxtBgBox;

		float itemX = initX;
		// Same slot formula as InitItemDatas, so a freshly created row and a reset row line up.
		float itemY = 640 - itemList.Count * itemHeight - itemHeight * 2f-40;
		
		Tool.GuiEHV(item.bgTexture, initX + (bgBtmInfo.h - txtBgBoxInfo.h)/2f, itemY);
		
		item.visitTt = Tool.BldGuiTt(bgVisit, dragParent, "Lang/visit01");
		item.guiSend = Tool.BldGuiTt(picSend, dragParent, "Lang/gift_log_b");
		// Visit and send buttons stay hidden until MouseDown selects the row.
		Tool.ActComp(false, item.visitTt, item.guiSend);
		
		item.msgOrderText = msgOrderText;
		item.msgNOText = msgNOText;
		item.msgNameText = msgNameText;
		item.msgValue = msgValue;
		
		item.SetPos(itemX, itemY);
		itemList.Add(item);
		return item;
	}
	
	/// <summary>
	/// Beauty-cup version of CreateItem. Its second button uses the search image, and its rows are
	/// offset for the own row.
	/// </summary>
	CBeautyItem CreateBeautyItem()
	{
		CBeautyItem item = new CBeautyItem();
		GUIText msgOrderText = GameUtils.GetGUITextOrgMat(dragParent, "msgOrderText", TextAnchor.UpperCenter);
		GUIText msgNOText = GameUtils.GetGUITextOrgMat(dragParent, "msgNOText", TextAnchor.UpperCenter);
		GUIText msgNameText = GameUtils.GetGUITextOrgMat(dragParent, "msgNameText", TextAnchor.UpperCenter);
		GUIText msgValue = GameUtils.GetGUITextOrgMat(dragParent, "msgValue", TextAnchor.UpperCenter);
		item.itemIdx = m_pitemList.Count;
		GUITexture gTxtBgBox = Tool.BldGuiTt(getTextBg(item.itemIdx),  
			initX + (bgBtmInfo.h - txtBgBoxInfo.h) / 2f, topBtmY - bgCoverInfo.v - txtBgBoxInfo.v, this, txtBgBoxPath);
		Tool.DepthComp(10500f, GuibgMid, gTxtBgBox);
		Tool.GuiTtHV(gTxtBgBox, ITEM_BG_WIDTH, itemHeight);
		gTxtBgBox.transform.parent = dragParent;
		item.bgTexture = gTxtBgBox;
		float itemX = initX;
		float itemY = 640 - m_pitemList.Count * itemHeight - itemHeight * 2f-(40+(GetMyBeautyPB()== null? 0:itemHeight));
		Tool.GuiEHV(item.bgTexture, initX + (bgBtmInfo.h - txtBgBoxInfo.h) / 2f, itemY);
		item.visitTt = Tool.BldGuiTt(bgVisit, dragParent, "Lang/visit01");
		//查找
		item.guiSend = Tool.BldGuiTt(picSearch, dragParent, "Lang/b_check");
		Tool.ActComp(false, item.visitTt, item.guiSend);
		item.msgOrderText = msgOrderText;
		item.msgNOText = msgNOText;
		item.msgNameText = msgNameText;
		item.msgValue = msgValue;
		item.SetPos(itemX, itemY);
		m_pitemList.Add(item);
		return item;
	}
	
	/// <summary>
	/// Starts an animated scroll by delta and clamps it to the scroll range. For example, First
	/// from offset 200 with maxDragVal 468 goes to −268, and the clamp adds 268 back, animating
	/// −200 to offset 0.
	/// </summary>
	void TurnPage(float delta)
	{
		dragVal += delta;
		currDragVal += delta;
		ValidDragVal(0);
		dragTime = 0.2f;
		isDrag = true;
		SoundManager.Instance.PlaySound("chg_page", false);
	}
	
	/// <summary>
	/// Clamps currDragVal to [−delta, maxDragVal + delta] and applies the same correction to
	/// dragVal, so the animation ends on the bound. It returns true when a clamp happened. For
	/// example, with max 468, offset 500 and delta 0, dragVal loses 32.
	/// </summary>
	bool ValidDragVal(int delta)
	{
		float minDragVal = 0-delta;
		float maxNewDragVal = maxDragVal + delta;
		if (currDragVal < minDragVal)
		{
			dragVal += minDragVal - currDragVal;
			currDragVal = minDragVal;
			return true;
		}
		else if (maxNewDragVal < currDragVal)
		{
			dragVal -= currDragVal - maxNewDragVal;
			currDragVal = maxNewDragVal;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Builds every widget once. The mode and tab stored by Open decide which headers and buttons
	/// exist. isFirst makes the first fill create the rows.
	/// </summary>
	public void Start()
	{
		Debug.Log("Start enter");
		isFirst = true;
		
		string bgBtmPath = "Lang/box-bottom";
		bgBtmInfo = ResInfoMgr.i.GetPic(bgBtmPath);
		string bgMidPath = "Lang/box-mid";
		bgMidInfo = ResInfoMgr.i.GetPic(bgMidPath);
		string bgTopPath = "Lang/box-top";
		bgTopInfo = ResInfoMgr.i.GetPic(bgTopPath);
		string bgCoverPath = "Scene/PhbUI/res/bg-cover";
		bgCoverInfo = ResInfoMgr.i.GetPic(bgCoverPath);

		string infoBtnCloseBgPath = "Lang/button_liwu";
		ResInfo infoBtnCloseBg = ResInfoMgr.i.GetPic(infoBtnCloseBgPath);
		
		// Both top and bottom are forced to 720, so initX = (960 − 720) / 2 = 120.
		bgBtmInfo.h = manualWidth;
		bgTopInfo.h = manualWidth;		
		
		initX = (960f - bgTopInfo.h) / 2f;
		topBtmY = 640f - bgTopInfo.v;
		
		GuibgTop = Tool.BldGuiTt(ImgbgTop, initX, topBtmY, manualWidth, this, bgTopPath);
		GuibgMid = Tool.BldGuiTt(ImgbgMid, initX, bgBtmInfo.v, manualWidth, this, bgMidPath);
		GuibgBtm = Tool.BldGuiTt(ImgbgBottom, initX, 0, manualWidth, this, bgBtmPath);
		GuibgCover = Tool.BldGuiTt(ImgbgCover, initX, bgMidInfo.v + bgBtmInfo.v - 20, manualWidth, this, bgCoverPath);

		float di = topBtmY + 20;
		float dj = di - 15;
		if (m_nCurType == curTypePHB)
		{
			GuitbNormal = Tool.BldGuiTt(ImgtbNormal, initX, di, this, "Scene/SettleUI/NewsRes/button_defult");
			GuitbSelect = Tool.BldGuiTt(ImgtbSelect, initX, di, this, "Scene/SettleUI/NewsRes/button_defult");

			float diff = 7;
			GuitbLevelIcon = Tool.BldGuiTt(ImgtbLevel, initX, di + diff, this, "Scene/PhbUI/res/leve-up");
			GuitbCoinsIcon = Tool.BldGuiTt(ImgtbCoins, initX, di + diff, this, "Scene/PhbUI/res/riches");
			GuitbRenqiIcon = Tool.BldGuiTt(ImgtbRenqi, initX, di + diff, this, "Scene/PhbUI/res/popularity");
			GuitbLoveIcon = Tool.BldGuiTt(ImgtbLove, initX, di + diff, this, "Scene/PhbUI/res/loveing-heart");
			guitbFamilyIcon = Tool.BldGuiTt(imgtbFamily, initX, di + diff, this, "Scene/PhbUI/res/loveing-heart");
			GuitbBeautyCupIcon = Tool.BldGuiTt(ImgtbBeautyCup, initX, di + diff, this, "Scene/PhbUI/res/loveing-heart");
			// The order here defines the tab index used by nCurDataType and CPhbDataMgr.OpenPhbUI.
			GuitbBtnIconArr = new GUITexture[]{GuitbLevelIcon, GuitbCoinsIcon, GuitbRenqiIcon, 
				GuitbLoveIcon, guitbFamilyIcon, GuitbBeautyCupIcon};

			int count = GuitbBtnIconArr.Length;
			GuitbBtnNormalArr = new GUITexture[count];
			GuitbBtnSelectArr = new GUITexture[count];
			itemWidth = infoBtnCloseBg.h - 4;
			// Tab i sits at menuInitX + i × itemWidth, with its icon 16 further right. For
			// example, if itemWidth were 100, menuInitX would be 120 + 110 − 60 = 170.
			menuInitX = initX + (bgTopInfo.h - itemWidth * 5) / 2f - 60;
			for (int i = 0; i < count; i++)
			{
				GuitbBtnSelectArr[i] = Tool.Inst<GUITexture>(GuitbSelect);
				GuitbBtnNormalArr[i] = Tool.Inst<GUITexture>(GuitbNormal);
				Tool.GuiEH(GuitbBtnNormalArr[i], menuInitX + i * itemWidth);
				Tool.GuiEH(GuitbBtnSelectArr[i], menuInitX + i * itemWidth);
				Tool.GuiEH(GuitbBtnIconArr[i], menuInitX + i * itemWidth + 16);
			}
			// The two originals are only templates for the per-tab clones.
			Tool.Destroy(GuitbNormal, GuitbSelect);
			Tool.ActComp(false, GuitbBtnSelectArr);
			Tool.ActComp(true, GuitbBtnSelectArr[nCurDataType]);
			
			string List4 = LocalLang.PhbConst.PHB_NONE;
			switch(nCurDataType)
			{
			case 0:
				List4 = LocalLang.PhbConst.PHB_LEVEL;
				break;
			case 1:
				List4 = LocalLang.PhbConst.PHB_COINS;
				break;
			case 2:
				List4 = LocalLang.PhbConst.PHB_RENQI;
				break;
			case 3:
				List4 = LocalLang.PhbConst.PHB_LOVE;
				break;
			case 4:
				//家族
				List4 = LocalLang.PhbConst.PHB_COINS;
				break;
			case 5:
				List4 = LocalLang.PhbConst.PHB_BEAUTY_CUP;
				break;
			}
			ListHeadText4 = FontTool.GetGUITextCC(this, initX + titleCenterX[3], dj, List4);
			switch(nCurDataType)
			{
			case 4:
				ListHeadText3 = FontTool.GetGUITextCC(this, initX + titleCenterX[2], dj, LocalLang.PHB_FAMILY_HEAD);
				ListHeadText2 = FontTool.GetGUITextCC(this, initX + titleCenterX[1], dj, LocalLang.PHB_FAMILY_NAME);
				break;
			default:
				ListHeadText3 = FontTool.GetGUITextCC(this, initX + titleCenterX[2], dj, LocalLang.PhbConst.PHB_USER);
				ListHeadText2 = FontTool.GetGUITextCC(this, initX + titleCenterX[1], dj, LocalLang.PhbConst.PHB_NO);
				break;
			}
			ListHeadText1 = FontTool.GetGUITextCC(this, initX + titleCenterX[0], dj, LocalLang.PhbConst.PHB_ORDER);
		}
		else if (m_nCurType == curTypeBTY)
		{			
			ListHeadText4 = FontTool.GetGUITextCC(this, initX + titleCenterX[3], dj, LocalLang.BeautyPHBConst.TICKET);
			ListHeadText3 = FontTool.GetGUITextCC(this, initX + titleCenterX[2], dj, LocalLang.BeautyPHBConst.USERNAME);
			ListHeadText2 = FontTool.GetGUITextCC(this, initX + titleCenterX[1], dj, LocalLang.BeautyPHBConst.APPLYID);
			ListHeadText1 = FontTool.GetGUITextCC(this, initX + titleCenterX[0], dj, LocalLang.BeautyPHBConst.ORDER);
			//魅力杯标题
			ListHeadTitle = FontTool.GetGUITextCC(this, 480, dj + 65, LocalLang.BeautyPHBConst.TITLE);	
			// Placeholder texts, replaced by FreshMyPHB.
			m_pMyOrderText = FontTool.GetGUITextCC( this,initX + titleCenterX[0], topBtmY-28-40, "aa");
			m_pMyApplyText = FontTool.GetGUITextCC( this,initX + titleCenterX[1], topBtmY-28-40, "bb");
			m_pMyNickText = FontTool.GetGUITextCC( this,initX + titleCenterX[2], topBtmY-28-40, "cc");
			m_pMyTicketText = FontTool.GetGUITextCC( this,initX + titleCenterX[3], topBtmY-28-40, "dd");
        }

		if (m_nCurType == curTypeBTY)
		{
			// Placed one row height below the cover line, where the beauty rows leave their extra
			// gap.
			m_pGUIMyPHB = Tool.BldGuiTt(ImgTextbgMid3,
				initX  + 67,
				bgMidInfo.v + bgBtmInfo.v - 20 - itemHeight, this);
			Tool.GuiTtHV(m_pGUIMyPHB, ITEM_BG_WIDTH,itemHeight);		
		}

		{//翻页
			// Page buttons along the bottom: Last at +80, Next at +150, Prev at +540 and First at
			// +610.
			float di1 = 40;
			string infoBtnPrevPath = "Scene/SettleUI/NewsRes/up1";
			GuibtnPrev = Tool.BldGuiTt(ImgbtnPrevNormal, initX + 540, di1, this, infoBtnPrevPath);
			GuibtnFirst = Tool.BldGuiTt(ImgbtnFirstNormal, initX + 610, di1, this, infoBtnPrevPath);
			GuibtnNext = Tool.BldGuiTt(ImgbtnNextNormal, initX + 150, di1, this, infoBtnPrevPath);
			GuibtnLast = Tool.BldGuiTt(ImgbtnLastNormal, initX + 80, di1, this, infoBtnPrevPath);
		}
		{//关闭按钮
			string picBgPath = "Scene/SettleUI/NewsRes/close-bg";
			ResInfo picBgInfo = ResInfoMgr.i.GetPic(picBgPath);
			// Puts the close button's background at the right edge of the panel, with the button
			// centred on it.
			float infoDx = initX + bgBtmInfo.h - picBgInfo.h/2f - 5;
			float infoDy = topBtmY;
			GuiCloseBg = Tool.BldGuiTt(ImgCloseBg, infoDx, infoDy, this, picBgPath);
			string picBtnCPath = "Scene/ShopRes/Shop/Close";
			ResInfo picBtnCInfo = ResInfoMgr.i.GetPic(picBtnCPath);
			GuibtnClose = Tool.BldGuiTt(ImgbtnCloseNormal, infoDx + (picBgInfo.h - picBtnCInfo.h) / 2f, infoDy + (picBgInfo.v - picBtnCInfo.v) / 2f, this, picBtnCPath);
		}
		//显示排行榜玩家自己的排名
		txtMyPHB = GameUtils.GetGUITextOrgMat(transform, "txtMyPHB", TextAnchor.MiddleCenter, 480, 80);//展示我的排名
		m_pMyTicket = GameUtils.GetGUITextOrgMat(transform, "myTicket", TextAnchor.MiddleCenter, 480, 40);		
		txtBgBoxInfo = ResInfoMgr.i.GetPic(txtBgBoxPath);

		// Attaches MsgRecvr to each page button.
		GuibtnPrev.gameObject.AddComponent<MsgRecvr>();
		GuibtnFirst.gameObject.AddComponent<MsgRecvr>();
		GuibtnNext.gameObject.AddComponent<MsgRecvr>();
		GuibtnLast.gameObject.AddComponent<MsgRecvr>();

		if (m_nCurType == curTypePHB)
		{
			
			// Each mode passes only the widgets it created.
			Tool.DepthComp(10700f, GuibgTop, GuibgBtm, GuibgCover, GuitbBtnNormalArr, GuitbBtnSelectArr, GuitbBtnIconArr,
			               ListHeadText1, ListHeadText2, ListHeadText3, ListHeadText4, GuiCloseBg,GuibtnClose, 
				           GuibtnPrev, GuibtnFirst, GuibtnNext, GuibtnLast,txtMyPHB);
		}
		else if (m_nCurType == curTypeBTY)
		{
			Tool.DepthComp(10700f, GuibgTop, GuibgBtm, GuibgCover, ListHeadText1,m_pGUIMyPHB,
			               ListHeadText2, ListHeadText3,  ListHeadText4,ListHeadTitle,  GuiCloseBg,GuibtnClose, 
				           GuibtnPrev, GuibtnFirst, GuibtnNext, GuibtnLast,txtMyPHB, m_pMyTicket,
			               m_pMyOrderText, m_pMyApplyText, m_pMyNickText, m_pMyTicketText
				           );		
		}
		pageV = 6 * itemHeight;

		// The row lists must exist before IsAct is set below, because that setter fills them.
		itemList = new List<CPhbItem>();
		m_pitemList = new List<CBeautyItem>();
		dragPosis = new KvList<GUIElement, Vector3>();
		
		// Triggers the first SetVisible, ShowNews and CreateNewsItems pass.
		IsAct = true;
	}

	/// <summary>
	/// Press feedback: swaps pressed textures, highlights a tab, or records a list press and shows
	/// the row actions of the pressed row.
	/// </summary>
	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		if (guiE == GuibtnClose)
		{
			GuibtnClose.texture = ImgbtnCloseDown;
		}
		else if (guiE.transform.parent == dragParent)
		{
			// Stores the press point, which MouseMove and MouseUp measure against.
			dragPosis.Add(guiE, posi);
			if (m_nCurType == curTypePHB)
			{
				// Hides the action buttons of each row it passes. When a button of a row is
				// pressed, it returns at once with the button shown as pressed. A tap on another
				// user's row reveals that row's buttons.
				foreach (CPhbItem item in itemList)
				{
					Tool.ActComp(false, item.visitTt, item.guiSend);
                
					if (guiE == item.visitTt)
					{
						item.visitTt.texture = bgVisitDown;
						return;
					}
					else if (guiE == item.guiSend)
					{
						item.guiSend.texture = picSendDown;
						return;
					}
					else if (item.Clicked(guiE) && item.fromUserId != DataFactory.MyUserId)
					{
						// Rows that belong to the local user never show visit or send.
						Tool.ActComp(true, item.visitTt, item.guiSend);
					}
				}
			}
			else if (m_nCurType == curTypeBTY)
			{
				foreach (CBeautyItem item in m_pitemList)
				{
					Tool.ActComp(false, item.visitTt, item.guiSend);
                    if (guiE == item.visitTt)
		            {
			            item.visitTt.texture = bgVisitDown;
			            return;
		            }
		            else if (guiE == item.guiSend)
		            {
			            item.guiSend.texture = picSearchDown;
			            return;
		            }
		            else if (item.Clicked(guiE) && item.fromUserId != DataFactory.MyUserId)
		            {
			            Tool.ActComp(true, item.visitTt, item.guiSend);
		            }
				}				
			}
		}
		else if (guiE == GuibtnPrev)
		{
			GuibtnPrev.texture = ImgbtnPrevDown;
		}
		else if (guiE == GuibtnFirst)
		{
			GuibtnFirst.texture = ImgbtnFirstDown;
		}
		else if (guiE == GuibtnNext)
		{
			GuibtnNext.texture = ImgbtnNextDown;
		}
		else if (guiE == GuibtnLast)
		{
			GuibtnLast.texture = ImgbtnLastDown;
		}
		else if (m_nCurType == curTypePHB)
		{
			// Only highlights the pressed tab here; MouseUp performs the switch.
			int count = GuitbBtnNormalArr.Length;
			for (int i = 0; i < count; i++)
			{
				if (guiE == GuitbBtnNormalArr[i] || guiE == GuitbBtnIconArr[i])
				{
					Tool.ActComp(false, GuitbBtnSelectArr);
					Tool.ActComp(true, GuitbBtnSelectArr[i]);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Finger drag: adds the pointer movement since the last event to both the pending and the
	/// target scroll, allowing up to 168 of overscroll. It uses the shorter 0.1 smoothing so the
	/// rows follow the finger closely.
	/// </summary>
	public override void MouseMove(GUIElement guiE, Vector3 posi)
	{
		if (guiE.transform.parent == dragParent)
		{
			float ddy = Tool.UnPxV(posi.y - dragPosis[guiE].y);
			dragVal += ddy;
			currDragVal += ddy;
			ValidDragVal(168);
			dragTime = 0.1f;
			isDrag = true;
			dragPosis[guiE] = posi;
		}
	}

	/// <summary>
	/// Release handling: closes the panel, requests more data, snaps the list back into range, runs
	/// row actions, turns pages or switches tabs, depending on the element.
	/// </summary>
	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		if (guiE == GuibtnClose)
		{
			IsAct = false;
			GuibtnClose.texture = ImgbtnCloseNormal;
			Close();
			// The coroutine runs on Global.i rather than on this component, which Close has just
			// passed to Tool.Destroy.
			if (Global.i.loc == Locale.Park)
			{
				Global.i.StartCoroutine(FixUi.i.ClickMenuPark(true));
			}
		}
		else
		{
			// Squared movement since the press. Below 400 means it moved less than 20 units, which
			// counts as a tap on the load-more row.
			float dis = (posi-dragPosis[guiE]).sqrMagnitude;
			if (guiE == clickTexture)
			{
				Debug.Log("[CPhbUi.MouseUp] dis: " + dis);
				if (dis < 400)
				{
					if (m_nCurType == curTypePHB)
					{
						Tool.ActComp(false, clickTexture);
						// Asks for another page only when the count is a multiple of 10, the page
						// size. For example, 20 entries request page "2", while 25 entries are
						// taken as complete and request nothing.
						if (newMsgList.Count % 10 == 0)
						{
							int nextPageId = newMsgList.Count/10;
							CPhbDataMgr.i.ReqPhbData(nCurDataType, nextPageId.ToString());
						}
					}
					else if (m_nCurType == curTypeBTY)
					{
						Tool.ActComp(false, clickTexture);
						if (m_pnewMsgList.Count % 10 == 0)
						{
							int nextPageId = m_pnewMsgList.Count/10;
							CPhbDataMgr.i.RequestBeautyPHBData(nextPageId.ToString());
						}
					}
					return;
				}
				else 
				{
					Tool.ActComp(false, clickTexture);
				}
			}
			if (guiE.transform.parent == dragParent)
			{
				// A final move is applied first, so the last pointer movement is not lost.
				if (posi != dragPosis[guiE])
				{
					MouseMove(guiE, posi);
				}
				dragPosis.Del(guiE);
				// Snaps any overscroll back into 0..maxDragVal, with a 0.2 animation.
				if (ValidDragVal(0))
				{
					dragTime = 0.2f;
					isDrag = true;
				}
				if (m_nCurType == curTypePHB)
				{
					foreach (CPhbItem item in itemList)
					{
						if (guiE == item.visitTt)
						{
							// Hides the panel before moving to the user's park.
							IsAct = false;
							ParkMgr.i.VisitUser(item.fromUserId);
			                item.visitTt.texture = bgVisit;
							return;
						}
						else if (guiE == item.guiSend)
						{
							item.guiSend.texture = picSend;
							GiftUI.OpenUI(1, item.fromUserId, item.msgItem.userNickname);
							return;
						}
					}
				}
				else if (m_nCurType == curTypeBTY)
				{
					foreach (CBeautyItem item in m_pitemList)
					{
						if (guiE == item.visitTt)
						{
							//展示排行榜玩家
							IsAct = false;
							ParkMgr.i.VisitUser(item.fromUserId);
			                item.visitTt.texture = bgVisit;
							return;
						
				        }
				        else if (guiE == item.guiSend)
				        {
							//换场景 查询魅力杯选手
							item.guiSend.texture = picSearch;
							// Checks the apply id before jumping. An invalid id raises an alert
							// with that id and keeps the panel open.
							int py_applyid = item.msgItem.m_nApplyID;
							if (!ParkMgr.i.IsValidPy(py_applyid))
							{
								MsgConfirmUI.i.Alert("10203", new string[] { item.msgItem.m_nApplyID.ToString() });
								return;
							}
							//跳转前先关闭排行榜界面
							Close();
							ParkMgr.i.FindPy(py_applyid);
		            		return;
				        }
					}
				}
				return;
			}
			if (guiE == GuibtnPrev)
			{
				GuibtnPrev.texture = ImgbtnPrevNormal;
				// Prev scrolls by one page in the negative direction and Next in the positive
				// direction. First and Last use the whole range, and TurnPage clamps the result to
				// the ends.
				TurnPage(-pageV);
				return;
			}
			else if (guiE == GuibtnFirst)
			{
				GuibtnFirst.texture = ImgbtnFirstNormal;
				TurnPage(-maxDragVal);
				return;
			}
			else if (guiE == GuibtnNext)
			{
				GuibtnNext.texture = ImgbtnNextNormal;
				TurnPage(+pageV);
				return;
			}
			else if (guiE == GuibtnLast)
			{
				GuibtnLast.texture = ImgbtnLastNormal;
				TurnPage(+maxDragVal);
				return;
			}
			if (m_nCurType == curTypePHB)
			{
				int count = GuitbBtnNormalArr.Length;
				for (int i = 0; i < count; i++)
				{
					if (guiE == GuitbBtnNormalArr[i] || guiE == GuitbBtnIconArr[i])
					{
						// CPhbDataMgr takes over the tab switch using the tab index i.
						CPhbDataMgr.i.OpenPhbUI(i);
						return;
					}
				}
			}
		}
	}
}
