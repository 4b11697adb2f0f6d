/*
 * Popup that shows lottery or tip text wrapped by Tool.BreakLine at LINE_LENGTH, with an optional
 * prize picture. Each SetLotteryInfo call sets the picture through a fresh copy of m_mat. Hiding
 * clears the picture's material, and closing hides the popup and calls TaskManager.TaskExecute(39,
 * 1).
 */
using UnityEngine;
using System;

/// <summary>
/// unity code
/// </summary>
public class LotteryTipUI : MonoBehaviour 
{
	public const int LINE_LENGTH = 30;
	public Material m_mat;
	public TextMesh m_text;
	public TextMesh m_title;
	public TextMesh m_OKBtnLabel;
	public UITexture m_pic;
	
	
	public void SetLotteryInfo(string strText,Texture pic)
	{
		m_text.text = Tool.BreakLine(strText,LINE_LENGTH);
        
        Material mat = (Material)UnityEngine.Object.Instantiate(m_mat);
		m_pic.material = mat;
		mat.mainTexture = pic;
	}
	
	public void SetTipText(string strText)
	{
		string str = Tool.BreakLine(strText,LINE_LENGTH);
		m_text.text = str;
	}
	
	public void SetShow(bool bShow)
	{
		NGUITools.SetActive(this.gameObject,bShow);
		
		if(!bShow)
	    {
        m_pic.material = null;
		}
	}
	
	public void SetTitle(string strText)
	{
		// m_title may be unassigned, in which case the title change is skipped.
		if(m_title !=null)
		{
		m_title.text = strText;
		}
	}
	
	void OnClickClose()
	{
		SetShow(false);
		TaskManager.TaskExecute(39, 1);
	}
	
	void Start () 
	{
		Tool.InitBtnTextMesh(m_OKBtnLabel, LocalLang.UITxtConst.BTNOK);
	    Tool.InitBtnTextMesh(m_title);
        Tool.InitContentTextMesh(m_text);
	}
}
