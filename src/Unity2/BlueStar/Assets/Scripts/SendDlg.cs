using UnityEngine;

public class SendDlg : MonoBehaviour {

	public TextMesh txt_title = null;

	public TextMesh txt_btn = null;
	
	// Use this for initialization
	void Start () 
	{	
		InitStaticContent();
	}
	
	
	// init static text
	void InitStaticContent()
	{
		Tool.InitBtnTextMesh(txt_title, LocalLang.UITxtConst.BTNGIFTSUC);
		Tool.InitBtnTextMesh(txt_btn, LocalLang.UITxtConst.BTNCLOSE);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void hidePanel()
	{
		NGUITools.SetActive(gameObject, false);
	}


	public void showPanel ()
	{
		NGUITools.SetActive (gameObject, true);
	}
}
