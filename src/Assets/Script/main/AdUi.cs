/*
 * Shows a pop-up ad whose image, download link and display rules come from a JSON record held in
 * static fields. setURL fills those fields, and OpenUI loads the AD_UI level only when an ad
 * exists, the user has not suppressed it for today, and no instance is open. Start lays out the
 * GUITextures and labels, keeps the panel hidden and starts the image download, and GetResCallback
 * shows the panel only once the image arrives and the platform is 0 or 1. The mouse handlers swap
 * button textures, open the download link and toggle the "don't remind today" flag, which is
 * stored in prefs as the current date.
 */
using System;
using UnityEngine;

public class AdUi : BaseUI
{ 
	public GUITexture bgBtm, bgMid2, bgTopTask, ad, mark, box,btnClose,btnURL;
	
	private GUIText remindText,m_btnCloseText,m_btnURLText;
	public Texture2D btnCloseTt,btnCloseOnTt;
	private float initX;
	
	private ResInfo bgBtmInfo, bgMidInfo, bgTopInfo, btnCloseInfo,btnCloseInfo2, adInfo;
	/// <summary>
	/// These statics outlive the panel instance, so setURL can run before any panel exists.
	/// </summary>
	private static bool haveAd = false;
	private static string img_url = null;
	private static string down_url = null;
	private static int img_v = 0;
	private static int plat = 0;
	
	private bool noRemind = false;
	private static AdUi _i;
	
	private bool isAct;
	private ResInfo picBtmInfo;

	public static AdUi i
	{
		get{return _i;}
	}
	public bool IsAct
	{
		get { return isAct; }
		set
		{
			isAct = value;
			Tool.ActComp(isAct, this);
			
			// Without a download link, the link button and its label are hidden, the close label
			// moves to x 480, and the button moves left by half its h so that its centre falls on
			// 480.
			if(isAct && CommonUtils.IsEmpty(down_url))
			{
				Tool.ActComp(false, m_btnURLText,btnURL);
				Tool.GuiEH(m_btnCloseText, 480);
				Tool.GuiEH(btnClose, 480 - btnCloseInfo.h/2);
			}
		}
	}
	
	public static bool IsOpen
	{
		get{return i != null && i.IsAct;}
	}
	
	public static void OpenUI()
	{
		
		Debug.Log("[OpenUI.OpenUI]");
		Debug.Log ("[OpenUI.OpenUI] have ad : "+haveAd+", no remind today : "+noRemindToday());
		// Returning here leaves the level unloaded, so nothing appears at all.
		if(!haveAd || noRemindToday())
			return;
		
		if(i != null)
			return;
		
		BaseUI.LoadLevel(AD_UI);
	}
	
	public void Awake()
	{
		_i = this;
		transform.parent = Global.i.transform;
	}
	
	public void GC()
	{
		Tool.Destroy(this);
		_i = null;
	}
	
	public void Start()
	{
		string TexName = "Scene/UiRes/Ad/bg_bottom" ;
		bgBtmInfo = ResInfoMgr.i.GetPic(TexName);
		
		string TexName2 = "Scene/UiRes/Ad/bg_top";
		bgTopInfo = ResInfoMgr.i.GetPic(TexName2);
		
		string CloseBtn = "Lang/Close";
		btnCloseInfo = ResInfoMgr.i.GetPic(CloseBtn);
		
		string CloseBtn2 = "Scene/ShopRes/Shop/Close";
		btnCloseInfo2 = ResInfoMgr.i.GetPic(CloseBtn2);
		
		initX = 200;
		
		Tool.InitGuiTt(bgBtm, initX, 0, TexName);
		// The middle strip starts 3 units below the top of the bottom piece and is 6 units taller
		// than the gap. With a bottom of 100 and a top of 80, it starts at 97 and is 466 tall,
		// ending at 563, which overlaps the top piece starting at 560.
		Tool.InitGuiTt(bgMid2, initX, (bgBtmInfo.v)-3, "Scene/UiRes/Ad/bg_mid");
		Tool.InitGuiTt(bgTopTask, initX, 640 - bgTopInfo.v, TexName2);
		Tool.GuiTtV(bgMid2, (640-bgTopInfo.v-bgBtmInfo.v) + 6);

		Tool.InitGuiTt(ad, initX + 25, 150, "Scene/UiRes/Ad/ad");

		Tool.InitGuiTt(box, initX + 205 - 10, btnCloseInfo.v / 2 + 50 + 45, "Scene/UiRes/Ad/box");
		Tool.InitGuiTt(mark, initX + 205 - 10, btnCloseInfo.v / 2 + 50 + 45, "Scene/UiRes/Ad/mark");
		remindText = GameUtils.GetGUITextBtnMat(transform, "remindText", TextAnchor.MiddleLeft, initX + 205 + 50, 50 + btnCloseInfo.v / 2 + 50 + 18, LocalLang.UITxtConst.REMINDME);
		
		int mirror = 130;
		// With initX 200, the close button sits at x 335 and the link button at x 75, both using
		// the close texture.
		Tool.InitGuiTt(btnClose, initX + 205+mirror, 50, CloseBtn);
		Tool.InitGuiTt(btnURL, initX + 205-mirror, 50, CloseBtn);

		m_btnCloseText = GameUtils.GetGUITextBtnMat(transform, "m_btnCloseText", TextAnchor.MiddleCenter, initX + 205 + mirror + btnCloseInfo.h / 2, 50 + btnCloseInfo.v / 2, LocalLang.UITxtConst.BTNCLOSE);
		m_btnURLText = GameUtils.GetGUITextBtnMat(transform, "m_btnURLText", TextAnchor.MiddleCenter, initX + 205 - mirror + btnCloseInfo.h / 2, 50 + btnCloseInfo.v / 2, LocalLang.UITxtConst.BTNDOWNGAME);
		
		// The ad and the middle strip get the lower depth, so the frame, buttons and checkbox are
		// drawn above them.
		Tool.DepthComp(WIN25000, ad, bgMid2);
		Tool.DepthComp(WIN25100, bgBtm, bgTopTask , btnClose , m_btnCloseText, btnURL,m_btnURLText, box, mark, remindText);
		
		
		// The panel stays hidden until the ad image has been downloaded.
		IsAct = false;

		SetPhoto();
	}
	
	private void InitGUIText(GUIText text, string txtName, Material mat, TextAnchor anchor)
	{
		text.name = txtName;
		text.anchor = anchor;
		text.font = Global.i.font;
		text.material = mat;
	}
	
	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		if(guiE == btnClose || guiE == m_btnCloseText)
		{
			btnClose.texture = btnCloseOnTt;
		}
		else if(guiE == btnURL || guiE == m_btnURLText)
		{
			btnURL.texture = btnCloseOnTt;
		}
	}
	
	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		if(guiE == btnClose || guiE == m_btnCloseText)
		{
			btnClose.texture = btnCloseTt;
			close();
		}
		else if(guiE == btnURL || guiE == m_btnURLText)
		{
			btnURL.texture = btnCloseTt;
			
			if(!CommonUtils.IsEmpty(down_url))
				Application.OpenURL(down_url);
			close();
		}
		else if(guiE == box || guiE == mark || guiE == remindText)
		{
			// Clicking the box, the mark or its label toggles the flag. When it is on, today's
			// date is saved; when it is off, the saved date is removed.
			noRemind = !noRemind;
			Tool.ActComp(noRemind, mark);
			if(noRemind)
			{
				Tool.SetPrefs("adNoRemindData", getTadayDateTime());
			}
			else
			{
				if(Tool.HasPrefs("adNoRemindData"))
					Tool.DelPrefs("adNoRemindData");
			}
		}
	}
	
	public static void setURL(JSONObject json)
	{
		img_url = CommonUtils.URLDecode(json.GetRecd<string>("img_url"));
		down_url = json.GetRecdBase64Decode("dapp");//down_url
		img_v = json.GetRecd<int>("img_v");
		plat = json.GetRecd<int>("ad_plat");
		// Only an isalert value of "0" enables the ad; any other value disables it.
		haveAd = json.GetRecd<string>("isalert") == "0";
		Debug.Log("game ad :  haveAd=" + haveAd + "  img_url" + img_url + "   down_url=" + down_url + "  img_v=" + img_v);
	}
	
	public void close()
	{	
		GC();
		IsAct =false;	
	}
	
	public static string getTadayDateTime()
	{
		// Dates use local time in yyyy-MM-dd form, so the stored value matches only on the same
		// calendar day.
		return CommonUtils.GetFormatDate( DateTime.Now, "yyyy-MM-dd");
	}
	
	public void SetPhoto()
	{
		GameUtils.GetWWW(new ImgData(){HeadUrl = img_url, ImgVer=img_v}, GetResCallback, null);
	}
	
	public void GetResCallback(WWW www, object param)
	{
		// A null request or a non-empty error string both count as a failed download, and the
		// panel then stays hidden.
		Texture2D tex = (www == null || !CommonUtils.IsEmpty(www.error)) ? null : www.texture;
		if(tex == null)
		{
			Debug.LogWarning("down ad picture failure!!!!");
			return;
		}
		// Showing the ad also removes any saved suppression date, so the flag starts unticked each
		// time it appears.
		if(plat == 0 || plat == 1)
		{
			ad.texture = tex;
			IsAct =true;
			Tool.ActComp(noRemind, mark);
			if(Tool.HasPrefs("adNoRemindData") )
				Tool.DelPrefs("adNoRemindData");
		}
	}
	
	
	
	public static bool noRemindToday()
	{
		// Returns true only when the stored date string equals today's, so suppression ends at the
		// next local day.
		return getTadayDateTime() == Tool.GetStrPrefs("adNoRemindData");
	}
}
