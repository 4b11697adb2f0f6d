/*
 * A popup that asks whether to pick a fruit now. Start registers the instance in the static i and
 * sets the label texts, fonts and materials from LocalLang and Global. SetFruitType stores a type
 * that OnClickOK later passes to TreeMgr.i.SendPickFruitRQ, and both button handlers hide the
 * panel.
 */
using UnityEngine;

public class DlgUI : MonoBehaviour {
	public const int LINE_LENGTH = 15;
	public TextMesh m_label;
	public TextMesh m_OKLabel;
	public TextMesh m_CancelLabel;
	public int m_nFruitType;	// 果子类型
	
	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static DlgUI i;
	
	// Use this for initialization
	void Start () {
		i = this;
		m_OKLabel.text = LocalLang.TreeConst.START_PICK_BTN_TEXT;
		m_CancelLabel.text = LocalLang.TreeConst.WAIT_PICK_BTN_TEXT;			
		m_OKLabel.font = Global.i.btnFont;
		m_OKLabel.renderer.material = Global.i.btnMat;		
		m_CancelLabel.font = Global.i.btnFont;
		m_CancelLabel.renderer.material = Global.i.btnMat;
		
		m_label.font = Global.i.font;
		m_label.renderer.material = Global.i.fontOrgMat;
	}
	
	/// <summary>
	/// 设置果子类型 ，1为普通果子，2为金果子
	/// </summary>
	public void SetFruitType(int type)
	{
		m_nFruitType = type;
	}
	
		
	public void ShowPanel(bool bshow)
	{
		NGUITools.SetActive(gameObject, bshow);
	}
	
	public void SetText(string strText)
	{
		// The text goes through Tool.EnterLines with LINE_LENGTH, 15, before it is displayed.
		string strlines = Tool.EnterLines(strText, LINE_LENGTH);
		m_label.text = strlines;
	}
	
	/// <summary>
	/// 点击开始盗摘按钮
	/// </summary>
	void OnClickOK()
	{
		SoundManager.Instance.PlaySound("click_btn");
		// Sends the type last stored by SetFruitType, then closes the dialog.
		TreeMgr.i.SendPickFruitRQ(m_nFruitType);		
		ShowPanel(false);
	}
	
	/// <summary>
	/// 点击等待盗摘按钮
	/// </summary>
	void OnClickCancel()
	{	
		SoundManager.Instance.PlaySound("click_btn");
		ShowPanel(false);
	}
}
