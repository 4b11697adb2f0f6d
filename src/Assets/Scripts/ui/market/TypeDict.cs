/*
 * Keeps one market type's list items in pages numbered from 1, each a dictionary keyed by trade
 * UUID and holding at most MarketMgr.CNT_PER_PAGE items when filled by these methods. AddData
 * appends to the last page, AddDataAtHead inserts at page 1 and pushes overflow down the pages,
 * and RemoveData searches the pages up to m_nPageCount, while m_nTotalCount counts additions minus
 * removals.
 */
using UnityEngine;
using System.Collections.Generic;

public class TypeDict
{
	public int m_nType = 0;
	public int m_nPageCount = 1;
	public Dictionary<int, Dictionary<int, MarketListItemData>> m_dict = null;
	public int m_nTotalCount = 0;

	public TypeDict(int type)
	{
		m_nType = type;
		m_nPageCount = 1;
		m_nTotalCount = 0;
		m_dict = new Dictionary<int, Dictionary<int, MarketListItemData>>();
	}

	public List<MarketListItemData> GetDataList(int page)
	{
		Debug.Log("取类型 " + m_nType + " 词典的 " + page + " 页");
		List<MarketListItemData> list = new List<MarketListItemData>();
		if (m_dict.ContainsKey(page))
		{
			foreach (MarketListItemData item in m_dict[page].Values)
			{
				list.Add(item);
			}
		}
		return list;
	}
	
	public void AddData(MarketListItemData data)
	{
		// Only the last page's size decides whether a new page opens: with a cap of 10 and 10
		// items on page 2, the item goes to page 3.
		int lastPageCount = GetDataList(m_nPageCount).Count;
		if (lastPageCount >= MarketMgr.CNT_PER_PAGE)
		{
			m_nPageCount += 1;
		}
		
		if (!m_dict.ContainsKey(m_nPageCount))
		{
			m_dict[m_nPageCount] = new Dictionary<int, MarketListItemData>();
		}
		
		// A UUID already on the target page is ignored and not counted.
		if (!m_dict[m_nPageCount].ContainsKey(data.m_tradeData.m_nUUID))
		{
			m_dict[m_nPageCount].Add(data.m_tradeData.m_nUUID, data);
			m_nTotalCount++;
		}
	}

	public void AddDataAtHead(MarketListItemData data)
	{
		if (!m_dict.ContainsKey(1))
		{
			m_dict[1] = new Dictionary<int, MarketListItemData>();
		}
		if (!m_dict[1].ContainsKey(data.m_tradeData.m_nUUID))
		{
			List<MarketListItemData> carry = new List<MarketListItemData>();
			carry.Add(data);
			// Each pass rebuilds a page with the carried items first, then its old items up to the
			// cap, and carries the rest to the next page. The loop ends when nothing overflows.
			for (int page = 1; carry.Count > 0; page++)
			{
				if (!m_dict.ContainsKey(page))
				{
					m_dict[page] = new Dictionary<int, MarketListItemData>();
				}
				Dictionary<int, MarketListItemData> next = new Dictionary<int, MarketListItemData>();
				List<MarketListItemData> overflow = new List<MarketListItemData>();
				foreach (MarketListItemData item in carry)
				{
					next[item.m_tradeData.m_nUUID] = item;
				}
				foreach (MarketListItemData item in m_dict[page].Values)
				{
					if (next.Count < MarketMgr.CNT_PER_PAGE)
					{
						next[item.m_tradeData.m_nUUID] = item;
					}
					else
					{
						overflow.Add(item);
					}
				}
				m_dict[page] = next;
				carry = overflow;
				if (page > m_nPageCount)
				{
					m_nPageCount = page;
				}
			}
			m_nTotalCount++;
		}
	}
	
	public bool RemoveData(int uuid)
	{
		// max is fixed at entry, missing pages are created empty during the scan, and the first
		// match wins.
		for (int i = 1, max = m_nPageCount; i <= max; i++)
		{
			if (!m_dict.ContainsKey(i))
			{
				m_dict[i] = new Dictionary<int, MarketListItemData>();
			}
			if (m_dict[i].ContainsKey(uuid))
			{
				Debug.Log("成功删除 " + uuid);
				m_dict[i].Remove(uuid);
				m_nTotalCount--;
				return true;
			}
		}
		
		Debug.Log("没有找到 " + uuid);
		
		return false;
	}
}
