/*
 * Singleton that holds market listings per tab type, pages them for MarketUI, and builds the
 * market requests sent to the server. Incoming listings go through AddItemData into a lazily
 * created TypeDict per type. The smallest Item and Pet UUIDs seen are tracked and handed to
 * MarketUI.InstMoreItem once the last page is shown. OpenTab, ShowList and the page methods keep
 * m_nCurrType and m_nCurrPage in step with what MarketUI displays. A static fee table, loaded from
 * the marketFee XML when the instance is built, answers fee lookups.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;

public class MarketMgr
{
	public const int CNT_PER_PAGE = 10;
	
	private static MarketMgr _i;

	/// <summary>
	/// Created on first access; the constructor loads the fee XML, so the first access also fills
	/// the fee table.
	/// </summary>
	public static MarketMgr i
	{
		get
		{
			if (_i == null)
			{
				_i = new MarketMgr();
			}
			return _i;
		}
	}
	
	public static void GC()
	{
		Debug.Log("________GC");
		xml = null;
		_i = null;
		if (i != null)
		{
			i.m_dict = new Dictionary<int, TypeDict>();
		}
		System.GC.Collect();
	}
	
	/// <summary>
	/// Defaults to the Item tab and page 1 until OpenTab or ShowList change them.
	/// </summary>
	private int _currType = (int)MarketType.Item;
	public int m_nCurrType
	{
		set
		{
			_currType = value;
		}
		
		get
		{
			return _currType;
		}
	}
	
	private int _currPage = 1;
	public int m_nCurrPage
	{
		set
		{
			_currPage = value;
		}
		
		get
		{
			return _currPage;
		}
	}
	
	/// <summary>
	/// Smallest Item UUID passed in, where -1 means none yet. The setter only ever lowers it:
	/// setting 50, then 30, then 40 leaves 30.
	/// </summary>
	private int _minItemUUID = -1;
	public int m_nMinItemUUID
	{
		set
		{
			if(_minItemUUID == -1)
			{
				_minItemUUID = value;
			}
			else if(value < _minItemUUID)
			{
				_minItemUUID = value;
			}
		}
		
		get
		{
			return _minItemUUID;
		}
	}
	
	/// <summary>
	/// Same rule as m_nMinItemUUID, applied to Pet listings.
	/// </summary>
	private int _minPetUUID = -1;
	public int m_nMinPetUUID
	{
		set
		{
			if(_minPetUUID == -1)
			{
				_minPetUUID = value;
			}
			else if(value < _minPetUUID)
			{
				_minPetUUID = value;
			}
		}
		
		get
		{
			return _minPetUUID;
		}
	}
	
	/// <summary>
	/// One TypeDict per MarketType value. An entry exists once GetTypeDict has been called for that
	/// type, whether or not any data arrived.
	/// </summary>
	private Dictionary<int, TypeDict> m_dict = new Dictionary<int, TypeDict>();

	private MarketMgr() 
	{
		xml = Store.i.GetRes<string>("xml/marketFee");
	}

	/// <summary>
	/// Only checks for an entry. GetTypeDict, GetList, RemoveData and ShowList all create one,
	/// after which OpenTab shows the cached list instead of requesting it.
	/// </summary>
	public bool HasTypeData(int type)
	{
		return m_dict.ContainsKey(type);
	}

	public TypeDict GetTypeDict(int type)
	{
		if (!m_dict.ContainsKey(type))
		{
			m_dict[type] = new TypeDict(type);
		}
		return m_dict[type];
	}

	public List<MarketListItemData> GetList(int type, int page)
	{
		TypeDict dict = GetTypeDict(type);
		return dict.GetDataList(page);
	}
	
	public bool AddItemData(MarketListItemData data, int type)
	{
		return AddItemData(data, type, true);
	}

	//add,如果是过期物品，就加到 MyExpire 类型里
	public bool AddItemData(MarketListItemData data, int type, bool bTail)
	{
		if (IsEmptyData(data))
		{
			return false;
		}
		
		// The UUID minimum is updated before the expiry check, so an expired Item or Pet listing
		// still lowers it even though it is not stored.
		if ((int)MarketType.Item == type)
		{
			m_nMinItemUUID = data.m_tradeData.m_nUUID;
		}
		else if ((int)MarketType.Pet == type)
		{
			m_nMinPetUUID = data.m_tradeData.m_nUUID;
		}

		if (IsExpireData(data))
		{
			if ((int)MarketType.MyAdd == type)
			{
				GetTypeDict((int)MarketType.MyExpire).AddData(data);
				return true;
			}
			
			return false;
		}
		
		if (bTail)
		{
			GetTypeDict(type).AddData(data);
		}
		else
		{
			GetTypeDict(type).AddDataAtHead(data);
		}
		
		return true;
	}
	
	public static bool IsEmptyData(MarketListItemData data)
	{
		if (data == null || data.m_tradeData == null)
		{
			return true;
		}
		
		return false;
	}
	
	public static bool IsExpireData(MarketListItemData data)
	{
		// Expired means m_endTime is strictly earlier than server time; an end time equal to it
		// still counts as live. Callers must rule out empty data first, as AddItemData does.
		int res = DateTime.Compare(data.m_tradeData.m_endTime, BaseData.nowServerDateTime);
		Debug.Log(data.m_tradeData.m_endTime.ToString() + "_____" + BaseData.nowServerDateTime.ToString());
		Debug.Log(res);
		return res < 0;
	}
	
	public bool RemoveData(int uuid, int type)
	{
		return GetTypeDict(type).RemoveData(uuid);
	}

	/// <summary>
	/// Redraws only when the given type is the one on screen, and keeps the current page.
	/// </summary>
	public void FreshCurrPage(int type)
	{
		if (type == m_nCurrType)
		{
			ShowList(m_nCurrType, m_nCurrPage);
		}
	}

	/// <summary>
	/// Records type and page as current, then hands that page and the page count to MarketUI. On
	/// the last page of the Item or Pet tab it also passes that type's smallest UUID to
	/// InstMoreItem: page 3 of 3 on Item triggers this, page 2 of 3 does not.
	/// </summary>
	public void ShowList(int type, int page)
	{
		m_nCurrType = type;
		m_nCurrPage = page;
		TypeDict dict = GetTypeDict(m_nCurrType);
		List<MarketListItemData> list = dict.GetDataList(_currPage);
        MarketUI.i.FreshList(list, _currType);
		
		MarketUI.i.SetPage(m_nCurrPage, dict.m_nPageCount);
		
		if (m_nCurrPage == dict.m_nPageCount)
		{
			if ((int)MarketType.Item == type)
			{
				MarketUI.i.InstMoreItem(type, m_nMinItemUUID);
			}
			else if ((int)MarketType.Pet == type)
			{
				MarketUI.i.InstMoreItem(type, m_nMinPetUUID);
			}
		}
	}

	/// <summary>
	/// Does nothing on page 1; otherwise it redraws the previous page and starts
	/// MarketAction.FreshCurrPage for the current type.
	/// </summary>
	public void ShowPrePage()
	{
		int newPage = m_nCurrPage - 1;
		if (newPage >= 1)
		{
            ShowList(m_nCurrType, newPage);
			Global.i.StartCoroutine(MarketAction.FreshCurrPage(i.m_nCurrType));
		}
	}
	
	/// <summary>
	/// Does nothing on the last page; otherwise it redraws the next page and starts the same
	/// coroutine.
	/// </summary>
	public void ShowNextPage()
	{
		int pageCount = GetTypeDict(m_nCurrType).m_nPageCount;
		int newPage = m_nCurrPage + 1;
		if (newPage <= pageCount)
		{
            ShowList(m_nCurrType, newPage);
			Global.i.StartCoroutine(MarketAction.FreshCurrPage(i.m_nCurrType));
		}
	}

    public void OpenTab(MarketType type)
    {
        OpenTab((int)type);
    }

	/// <summary>
	/// Accepts types 1 to 4 only. Opens MarketUI if it is absent, otherwise switches to the
	/// zero-based tab at type - 1, and resets to page 1. It then shows cached data, or sends a
	/// request and clears the list.
	/// </summary>
	private void OpenTab(int type)
	{
		if (type <= 0 || type > 4)
		{
			Debug.Log("类型有误 : " + type);
			return;
		}

		Debug.Log("打开类型 : " + type);
		m_nCurrType = type;
		m_nCurrPage = 1;
		
		if (MarketUI.i == null)
		{
			MarketUI.OpenUI(m_nCurrType);
		}
		else
		{
			MarketUI.i.ShowTab(m_nCurrType - 1);
		}
		
		bool hasTypeData = HasTypeData(m_nCurrType);
		if (hasTypeData)
		{
			ShowList(m_nCurrType, 1);
		}
		else
		{
			// MyExpire is requested with the type value one below it. Expired entries reach
			// MyExpire only through AddItemData, which files expired MyAdd listings there.
			if (m_nCurrType == (int)MarketType.MyExpire)
			{
				SendGetRQ(m_nCurrType - 1);
			}
			else
			{
				SendGetRQ(m_nCurrType);
			}
			MarketUI.iClearList();
		}
		
		if (MarketUI.i != null)
		{
			MarketUI.i.Reposition();
		}
	}
	
	/// <summary>
	/// Comparison for List.Sort that puts higher UUIDs first: for a = 5 and b = 9 it returns 4, so
	/// b sorts before a.
	/// </summary>
	public static int SortByUUID(MarketListItemData a, MarketListItemData b)
	{
		return b.m_tradeData.m_nUUID - a.m_tradeData.m_nUUID;
	}

    /// <summary>
    /// Fetches a tab's listings at once, with no confirmation step; the overload below adds a uuid
    /// field to the same request.
    /// </summary>
    public void SendGetRQ(int type)
    {
        Debug.Log("[MarketMgr.SendGetRQ] type : " + type);
        
        JSONObject json = new JSONObject();
        json.Add("m", "market");
        json.Add("cmd", "1");
        json.Add("market_type", type);
        GameUtils.SendMsg(json);
    }
	
	public void SendGetRQ(int type, int uuid)
	{
		Debug.Log("[MarketMgr.SendGetRQ] type : " + type + ", uuid : " + uuid);
		
		JSONObject json = new JSONObject();
		json.Add("m", "market");
		json.Add("cmd", "1");
		json.Add("market_type", type);
		json.Add("uuid", uuid);
		GameUtils.SendMsg(json);
	}
	
	/// <summary>
	/// Checks funds before asking for confirmation. A gold price is compared to gameMoney and any
	/// other price to allRMB, so a 500-gold listing with 300 gameMoney only shows payTip and sends
	/// nothing.
	/// </summary>
	public void SendBuyRQ(MarketListItemData md)
	{
		TradeData tradeData = md.m_tradeData;
		if (tradeData.m_bGold && tradeData.m_nPrice > DataFactory.MyUserData.gameMoney) 
		{
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.ConfirmUi.payTip, LocalLang.OK);
			return;
		}
		
		if (!tradeData.m_bGold && tradeData.m_nPrice > DataFactory.MyUserData.allRMB) 
		{
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.ConfirmUi.rmbTip, LocalLang.OK);
			return;
		}
		
		SendBuyRQ(md.m_tradeData.m_nUUID, md.m_strName);
	}
	
	private void SendBuyRQ(int uuid, string name)
	{
		Debug.Log("[MarketMgr.SendBuyRQ] uuid : " + uuid);
		
		JSONObject json = new JSONObject();
		json.Add("m", "market");
		json.Add("cmd", "2");
		json.Add("uuid", uuid);
		// The request is not sent here. TipDlg receives it along with RealSendRQ, which sends it,
		// and CancelSendRQ, which only logs; the listing name goes in as the last argument.
		TipDlg.i.AlertMsg(2, "10334", new BtnClickCall(RealSendRQ), json, new BtnClickCall(CancelSendRQ), null, name);
	}
	
	public void SendContinueAddRQ(MarketListItemData md)
	{
		SendContinueAddRQ(md.m_tradeData.m_nUUID, md.m_strName);
	}

	private void SendContinueAddRQ(int uuid, string name)
	{
		Debug.Log("[MarketMgr.SendContinueAddRQ] uuid : " + uuid);
		
		JSONObject json = new JSONObject();
		json.Add("m", "market");
		json.Add("cmd", "7");
		json.Add("uuid", uuid);
		TipDlg.i.AlertMsg(2, "10337", new BtnClickCall(RealSendRQ), json, new BtnClickCall(CancelSendRQ), null, name);
	}
	
	/// <summary>
	/// Listing an item and listing a pet both use cmd 3, and obj_type tells them apart. The item
	/// request sends id and idx, the pet request sends di, and bGold is sent as 1 or 0.
	/// </summary>
	public void SendAddItemRQ(string id, string idx, int price, bool bGold, int timeId, string name, string des)
	{
		int go = bGold ? 1 : 0;
		
		Debug.Log("[MarketMgr.SendAddItemRQ] id : " + id + " idx : " + idx);
		
		JSONObject json = new JSONObject();
		json.Add("m", "market");
		json.Add("cmd", "3");
		json.Add("obj_type", (int)MarketType.Item);
		json.Add("i", id);
		json.Add("idx", idx);
		json.Add("price", price);
		json.Add("price_is_gold", go);
		json.Add("time_limit", timeId);
		json.Add("seller_des", des);
		
		TipDlg.i.AlertMsg(2, "10335", new BtnClickCall(RealSendRQ), json, new BtnClickCall(CancelSendRQ), null, name);
	}
	
	public void SendAddPetRQ(int dogId, int price, bool bGold, int timeId, string name, string des)
	{
		int go = bGold ? 1 : 0;
		
		Debug.Log("[MarketMgr.SendAddPetRQ] dogId : " + dogId);
		
		JSONObject json = new JSONObject();
		json.Add("m", "market");
		json.Add("cmd", "3");
		json.Add("di", dogId);
		json.Add("obj_type", (int)MarketType.Pet);
		json.Add("price", price);
		json.Add("price_is_gold", go);
		json.Add("time_limit", timeId);
		json.Add("seller_des", des);
		
		TipDlg.i.AlertMsg(2, "10335", new BtnClickCall(RealSendRQ), json, new BtnClickCall(CancelSendRQ), null, name);
	}
	
	public void SendRemoveRQ(MarketListItemData md)
	{
		SendRemoveRQ(md.m_tradeData.m_nUUID, md.m_strName);
	}

	private void SendRemoveRQ(int uuid, string name)
	{
		Debug.Log("[MarketMgr.SendRemoveRQ] uuid : " + uuid);
		
		JSONObject json = new JSONObject();
		json.Add("m", "market");
		json.Add("cmd", "4");
		json.Add("uuid", uuid);
		TipDlg.i.AlertMsg(2, "10336", new BtnClickCall(RealSendRQ), json, new BtnClickCall(CancelSendRQ), null, name);
	}
	
	/// <summary>
	/// Confirm callback: param must be the JSONObject built by the request method, and it is sent
	/// unchanged.
	/// </summary>
	private void RealSendRQ(object param)
	{
		Debug.Log("-----[RealSendRQ]");
		JSONObject json = (JSONObject)param;
		GameUtils.SendMsg(json);
	}
	
	private void CancelSendRQ(object param)
	{
		Debug.Log("-----[QuitSendRQ]");
	}

	
	/// <summary>
	/// Fee entries by id. The table is static, so it is shared across instances, and only the xml
	/// setter changes it.
	/// </summary>
	private static Dictionary<int, MarketFeeData> m_dicFee = new Dictionary<int, MarketFeeData>();
	/// <summary>
	/// Write-only. Null empties the table; any other value is parsed as XML, and each child node
	/// becomes one MarketFeeData read from its id, time, type and count attributes. Other
	/// attributes are ignored, a missing one stays 0, and a repeated id keeps the later node. A
	/// non-numeric value makes int.Parse throw, leaving the table partly filled.
	/// </summary>
	public static string xml
	{
		set
		{
			if (value == null)
			{
				m_dicFee.Clear();
				Debug.Log("______清空MarketFee xml");
				return;
			}
			m_dicFee.Clear();
			Debug.Log("______加载MarketFee xml");

			XmlNode xmlNode = XMLFactory.ParseXML(value);
			foreach (XmlNode item in xmlNode.ChildNodes)
			{
				MarketFeeData data = new MarketFeeData();
				
				foreach (XmlAttribute att in item.Attributes)
				{
					switch (att.Name) 
					{
					case "id":
						data.id = int.Parse(att.Value);
						break;
					case "time":
						data.m_nTime = int.Parse(att.Value);
						break;
					case "type":
						data.m_nType = int.Parse(att.Value);
						break;
					case "count":
						data.m_nCount = int.Parse(att.Value);
						break;
					}
				}
				
				m_dicFee[data.id] = data;
			}
		}
	}

	public bool HasFeeId(int id)
	{
		return m_dicFee.ContainsKey(id);
	}
	
	/// <summary>
	/// Returns null, with a warning, for an unknown id; HasFeeId checks the same thing without
	/// logging.
	/// </summary>
	public MarketFeeData GetDataById(int id)
	{
		if (m_dicFee.ContainsKey(id))
		{
			return m_dicFee[id];
		}
		Debug.LogWarning("没有该手续费数据 " + id);
		return null;
	}
}
