/*
 * Plain data holders for an auction store entry and its standard settings; an entry counts as
 * overdue once the server clock reaches its end time.
 */
using UnityEngine;
using System;

public class AuctionStoreData
{
	public string strName;
	public string strAuctionDeclare;
	public string strAuctionIcon;
	public string strFamilyName;
	public string strFamilyLv;
	public int nId;
	public int nFamilyId;
	public int nType;
	public int nIdx;
	public int nRateMoney;
	public DateTime endDateTime;
	public AuctionStoreStd auctionStd;

	public bool bIsOverDue
	{
		get
		{
			// Zero or negative seconds left counts as overdue, so a store ending exactly now has
			// already expired.
			return 0 >= endDateTime.Subtract(BaseData.nowServerDateTime).TotalSeconds;
		}
	}
}

public class AuctionStoreStd
{
	public int nId;
	public int nSpace;
	public int nRateMoney;
	public string strName;
}
