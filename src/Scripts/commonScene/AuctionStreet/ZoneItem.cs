/*
 * Links a street slot index to its AuctionStoreData and the ZoneHouse on the same object. It
 * forwards point requests to the street UI.
 */
using UnityEngine;
using System.Collections;

public class ZoneItem : MonoBehaviour
{

	public Transform byPass;
	public Transform plant;
	public Transform grass;
	public Transform wall;

	ZoneHouse m_ZoneHouse;
	public ZoneHouse mZoneHouse {
		get {
			return m_ZoneHouse;
		}
	}

	public AuctionStoreData m_data;
	/// <summary>
	/// Stays 999 until SetZoneInfo is called.
	/// </summary>
	public int m_nIdx = 999;

	void Awake() {
		m_ZoneHouse = GetComponent<ZoneHouse>();
	}

	public void OnPoint(float offsetX)
	{
		if (null != AuctionStreetUI.i) {
			AuctionStreetUI.i.ShowHomeInfo(m_nIdx, m_data, offsetX, 215);
		} else {
			// Retries once a second until AuctionStreetUI exists.
			StartCoroutine(WaitAndOnPoint(1f, offsetX));
		} 
	}


	IEnumerator WaitAndOnPoint(float fWaitTime, float offsetX)
	{
		yield return new WaitForSeconds(fWaitTime);
		OnPoint(offsetX);
	}

	public void SetZoneInfo(int nIdx)
	{
		m_nIdx = nIdx;
		// The slot's data is looked up from AuctionStreetMgr, then the house is redrawn with it.
		m_data = AuctionStreetMgr.i.GetDataByIndex(nIdx, true);
		if (null != m_ZoneHouse) {
			m_ZoneHouse.SetData(m_data, nIdx);
		}
	}

	void Start()
	{
	}

	public void DressShared() {
		DressSpecial();
	}

	public void DressSpecial() {
	}
}
