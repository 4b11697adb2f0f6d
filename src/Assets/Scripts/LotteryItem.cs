/*
 * Shows one lottery prize. The first SetItemInfo gives the texture its own copy of m_itemMat, and
 * counts appear only when positive.
 */
using UnityEngine;
/// <summary>
/// unity code
/// </summary>
public class LotteryItem : MonoBehaviour 
{
	public UITexture m_itemPic;
	public Material m_itemMat;
	public string m_strName ;
	public TextMesh m_itemCount;
	
	void Awake () 
	{
	}
	
	public void SetItemInfo(string strName,Texture pic)
	{
		if(m_itemPic.material == null)
		{
			Material mat = (Material)Object.Instantiate(m_itemMat);
			m_itemPic.material = mat;
		}

		m_itemPic.material.mainTexture = pic;
		m_strName = strName;
	}
	
	public void SetItemCount(int count)
	{
		// A zero or negative count leaves the previous text unchanged.
		if(count>0) m_itemCount.text = count.ToString();
	}
}
