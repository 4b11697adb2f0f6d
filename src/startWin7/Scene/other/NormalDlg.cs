/*
 * A general two-button dialog. Awake registers the static i so callers can reach it before Start.
 * Start then applies the Global fonts and materials and deactivates the object, so the dialog
 * begins hidden. Callers fill it through SetTitle, SetText and SetBtnLabel and then call
 * ShowPanel(true). SendShakeTreeMsg hides the panel, with a click sound through HidePanel, before
 * asking TreeMgr to send the shake message.
 */
using UnityEngine;

public class NormalDlg : MonoBehaviour {
	public const int LINE_LENGTH = 15;
	public TextMesh m_label;
	public TextMesh m_title;
	public TextMesh m_OKLabel;
	public TextMesh m_CancelLabel;
	public UIButtonMessage m_OKBtn;
	public UIButtonMessage m_CancelBtn;
	
	public static NormalDlg i;
	
	public void ShowPanel(bool bshow)
	{
		NGUITools.SetActive(gameObject, bshow);
	}
	
	public void SetTitle(string strTitle)
	{
		m_title.text = strTitle;	
	}
	
	public void SetText(string strText)
	{
		string strlines = Tool.EnterLines(strText, LINE_LENGTH);
		m_label.text = strlines;
	}
	
	public void SetBtnLabel(string OKText, string CancelText)
	{
		m_OKLabel.text = OKText;
		m_CancelLabel.text = CancelText;
	}
		
	// Use this for initialization
	void Awake() {
		i = this;
	}
	
	// Use this for initialization
	void Start () {
		m_OKLabel.font = Global.i.btnFont;
		m_OKLabel.renderer.material = Global.i.btnMat;		
		m_CancelLabel.font = Global.i.btnFont;
		m_CancelLabel.renderer.material = Global.i.btnMat;
		
		m_label.font = Global.i.font;
		m_label.renderer.material = Global.i.fontOrgMat;
		
		m_title.font = Global.i.font;
		m_title.renderer.material = Global.i.fontOrgMat;
		
		// Because Start deactivates the object, a ShowPanel(true) issued before this Start has run
		// is undone here.
		NGUITools.SetActive(gameObject, false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void SendShakeTreeMsg()
	{
		// Hides the panel first, so the dialog is already closed when TreeMgr sends its message.
		HidePanel();		
		TreeMgr.i.SendShakeTreeMsg();
	}
	
	void HidePanel()
	{
		SoundManager.ClickBtn();
		ShowPanel(false);	
	}
}
