/*
 * A house on the auction street that shows a store's texture and post code and has lamps that can
 * be switched. MouseDown on a LAYER_TEMP1 part switches the parent house's lamps. MouseUp on a
 * LAYER_BLOCK part converts the part's position to a screen x and asks the parent house's ZoneItem
 * to show its home info.
 */
using UnityEngine;


public class ZoneHouse : MouseGo
{
	public TextMesh m_txtPostCode;
	public ZoneItem m_ZoneItem;
	public int m_nIndx;

	public Transform m_tfHouse;

	public Transform m_light;
	bool m_bLightOn;
	void Awake()
	{
		// Lamps start on at night and off by day.
		m_bLightOn = !Global.i.isDay;

		if (null == m_light)
			return;

		for (int i = 0; i < m_light.childCount; i++)
			Tool.ActComp(m_bLightOn, m_light.GetChild(i));
	}
	/// <summary>
	/// Null data shows texture type 0 with a blank post code.
	/// </summary>
	public void SetData(AuctionStoreData data, int nIdx)
	{
		m_nIndx = nIdx;
		if (null == data) {
			m_tfHouse.renderer.material.mainTexture = Store.i.GetRes<Texture>("AuctionHouseRes/auction_house_" + 0);
			m_txtPostCode.text = string.Empty;
			return;
		}
		// The post code is one-based, so index 0 shows "1".
		m_txtPostCode.text = (nIdx + 1) .ToString();
		Texture tt = Store.i.GetRes<Texture>("AuctionHouseRes/auction_house_" + data.nType);
		// If the texture for data.nType is not found, the previous texture stays.
		if (null != tt) m_tfHouse.renderer.material.mainTexture = tt;


	}

	public void SwitchLamp(Transform trans)
	{
		if (null == trans)
			return;
		if (null == trans.parent)
			return;

		// 补充开关灯
		m_bLightOn = !m_bLightOn;
		// trans is only checked for a null value and a parent; every lamp child follows the
		// flipped flag.
		for (int i = 0; i < m_light.childCount; i++) {
			Tool.ActComp(m_bLightOn, m_light.GetChild(i));
		}
	}

	public override void MouseDown(Transform tf, Vector3 posi)
	{
		if (NbInfo.i.dog != null)
			NbInfo.i.Unact();

		if (tf.gameObject.layer == Constants.LAYER_TEMP1) {
			tf.parent.GetComponent<ZoneHouse>().SwitchLamp(tf);
			return;
		}

	}

	public override void MouseUp(Transform tf, Vector3 posi)
	{
		if (tf.gameObject.layer == Constants.LAYER_BLOCK) {
			Vector3 vector=Global.i.actBaseCam.camera.WorldToViewportPoint(tf.position);
			ZoneHouse zh = tf.parent.GetComponent<ZoneHouse>();
			if (null != zh) {
				if (null == zh.m_ZoneItem) return;
				// Compares this component's index, not the parent house's; when the current house
				// is tapped with info already showing, the info is hidden.
				if (m_nIndx == AuctionStreetMgr.i.m_nCurrIndx) {
					if (null != AuctionHomeInfoUI.i) {
						if (AuctionHomeInfoUI.i.bIsShowing) {
							AuctionHomeInfoUI.i.HideAllInfo();
						} else {
							// Viewport x times screen width: 0.5 on a screen 1280 wide gives 640.
							zh.m_ZoneItem.OnPoint(vector.x * Screen.width);
						}
					}
					return;
				}
				zh.m_ZoneItem.OnPoint(vector.x * Screen.width);
			}
			return;
		}




	}
}
