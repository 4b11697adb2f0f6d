/*
 * One fee record, filled by MarketMgr from the attributes of one XML node.
 */
using UnityEngine;

public class MarketFeeData 
{
	public int id;
	public int m_nTime;
	public int m_nType;
	public int m_nCount;
}
