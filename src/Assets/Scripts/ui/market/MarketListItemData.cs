/*
 * Data behind one market row: TradeData holds the listing's sale terms and timing, and
 * MarketListItemData pairs it with a bag item or a pet, depending on the constructor used.
 */
using UnityEngine;

public class TradeData
{
	public string m_strSellerID;
	public string m_strSellerName;
	public string m_strSellerDes;
	public int m_nPrice;
	public bool m_bGold;
	public int m_nLimitTime;	//单位为小时
	public System.DateTime m_addTime;
	public System.DateTime m_endTime;
	public int m_nType;
	/// <summary>
	/// Listing ID used in buy, remove and continue requests, for ordering, and for MarketMgr's
	/// smallest-UUID tracking.
	/// </summary>
	public int m_nUUID;
}

/*
 * 
 * MarketListItem 的 data
 * 
 */
public class MarketListItemData
{
	public BagItem m_bagItem;
	public GameData m_dogData;
	public TradeData m_tradeData;
	
	public MarketListItemData(BagItem bag, TradeData trade) 
	{
		m_bagItem = bag;
		m_tradeData = trade;
	}

	public MarketListItemData(GameData dog, TradeData trade)
	{
		m_dogData = dog;
		m_tradeData = trade;
	}
	
	/// <summary>
	/// Name of whichever payload is set, bag item first; an empty string when neither is set.
	/// </summary>
	public string m_strName
	{
		get
		{
			if (m_bagItem != null)
			{
				return m_bagItem.std.name;
			}
			else if (m_dogData != null)
			{
				return m_dogData.Name;
			}
			return string.Empty;
		}
	}
}
