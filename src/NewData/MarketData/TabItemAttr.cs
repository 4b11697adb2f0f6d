/*
 * Switches a tab background between enabled ('tab', depth 1) and disabled ('tab2', depth -1).
 */
using UnityEngine;

public class TabItemAttr : MonoBehaviour 
{
	public UISprite m_tabBg;
	public UISprite m_tabIcon;
	
	public void Enable(bool bAble)
	{
		if (bAble)
		{
			m_tabBg.spriteName = "tab";
			m_tabBg.depth = 1;
		}
		else
		{
			m_tabBg.spriteName = "tab2";
			m_tabBg.depth = -1;
		}
		m_tabBg.MakePixelPerfect();
	}
}
