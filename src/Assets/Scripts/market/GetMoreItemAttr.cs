/*
 * A "more" entry at the end of a list: clicking it asks MarketMgr for more results using the
 * stored type and uuid, then destroys the entry.
 */
using UnityEngine;

/// <summary>
/// unity code
/// </summary>
public class GetMoreItemAttr : BaseDragItem {
	
	public TextMesh m_txtText;
	
	private int m_nType = 0;
	private int m_nRqUUID = 0;
	
	public void SetData(int type, int uuid)
	{
		m_nType = type;
		m_nRqUUID = uuid;
		m_txtText.text = LocalLang.Market.MORE;
	}
	
	
	void OnBtnClick(GameObject obj)
	{
		if(obj == base.gameObject)
		{
		MarketMgr.i.SendGetRQ(m_nType, m_nRqUUID);
		
		Destroy(base.gameObject);
		}
	}
	
}
