/*
 * An options panel kept as one live instance: it turns background music and sound effects on or
 * off and saves each choice to prefs, and it offers logout, an about or platform-center button and
 * a close button. ToggleUI flips the visible state of the live instance, or, when there is none
 * yet, loads its scene and files the parameters under that scene name. Awake registers the
 * instance under Global. Start builds the textures, lays them out on a 960 by 640 canvas and then
 * shows the panel. MouseDown only swaps in pressed pictures, and MouseUp runs the action and
 * restores the picture.
 */
using UnityEngine;

public class OptUI:BaseUI
{
	public Texture2D picBgWhole;
	public Texture2D picMusicOn;
	public Texture2D picMusicOnPressed;
	public Texture2D picMusicOff;
	public Texture2D picMusicOffPressed;
	public Texture2D picSoundEffectOn;
	public Texture2D picSoundEffectOnPressed;
	public Texture2D picSoundEffectOff;
	public Texture2D picSoundEffectOffPressed;
	public Texture2D picLogout;
	public Texture2D picLogoutDown;
	public Texture2D picClose;
	public Texture2D picCloseDown;
	public Texture2D picAbout;
	public Texture2D picAboutDown;
	public Texture2D pic91Center;
	public Texture2D pic91CenterDown;
	public Texture2D picNearMeCenter;
	public Texture2D picNearMeCenterDown;

	private GUITexture guiPlatCenter;

	private GUITexture bgWhole;
	private GUITexture btnMusic;
	private GUITexture btnEffect;
	private GUITexture btnLogout;
	private GUITexture btnClose;
	private GUITexture btnAbout;
	
	//语言
	private GUIText m_btnMusucText;
	private GUIText m_btnSoundText;
	private GUIText m_btnLogoutText;
	private GUIText m_btnAboutText;

	/// <summary>
	/// Set in Awake and not cleared here, so ToggleUI loads the scene only while no instance
	/// exists; after that it just shows or hides the panel.
	/// </summary>
	private static OptUI _i;
	public static OptUI i{
		get{return _i;}
	}
	public static void ToggleUI(string sence,params object[] paramVals)
	{
		if(i!=null){
			i.IsAct = !i.IsAct;
		}
		else{
			LoadLevel (sence);
			pVals [sence] = paramVals;
		}
	}
	public static void Unact()
	{
		if(i==null){
			return;
		}
		i.IsAct = false;
	}

	private bool isAct;
	/// <summary>
	/// Start creates the music and effect buttons with their "on" pictures, so showing the panel
	/// swaps in the "off" picture for any setting that is off. On WEB_QQ the about and logout
	/// buttons and their labels are hidden again after the panel is shown.
	/// </summary>
	private bool IsAct{
		get{return isAct;}
		set{
			isAct = value;
			if(isAct){
				Tool.ActComp(true,this);
				if(!Constants.isEffectOn){
					btnEffect.texture=picSoundEffectOff;
				}
				if(!Constants.isMusicOn){
					btnMusic.texture=picMusicOff;
				}
				if(Native.i.myPlat == MyPlat.WEB_QQ){
					Tool.ActComp(false,btnAbout,btnLogout,m_btnAboutText,m_btnLogoutText);
				}
			}else{
				Tool.ActComp(false,this);
				// Sets the GameObject active again after ActComp has hidden the panel, with its
				// children, as the note says.
				gameObject.active = true;		//孩子们也要
			}
		}
	}

	public void Awake()
	{
		transform.parent = Global.i.transform;
		_i = this;
	}

	ResInfo picCloseInfo;
	ResInfo picBgWholeInfo;
	ResInfo picLogoutInfo;
	public void Start()
	{
		string picClosePath = "Scene/ShopRes/Shop/Close";
		picCloseInfo= ResInfoMgr.i.GetPic(picClosePath);

		string picBgWholePath = "Scene/UiRes/Opt/option_panel";
		picBgWholeInfo = ResInfoMgr.i.GetPic(picBgWholePath);
		
		string picButtonPath = "Lang/sound1";
		picLogoutInfo = ResInfoMgr.i.GetPic(picButtonPath);
		
		string picAboutPath = "Scene/UiRes/Opt/about";
		bgWhole = Tool.BldGuiTt(picBgWhole,this,picBgWholePath);
		btnMusic = Tool.BldGuiTt(picMusicOn,this,picButtonPath);
		btnEffect = Tool.BldGuiTt(picSoundEffectOn,this,picButtonPath);
		btnLogout = Tool.BldGuiTt(picLogout,this,picButtonPath);
		btnClose = Tool.BldGuiTt(picClose,this,picClosePath);

		m_btnMusucText = GameUtils.GetGUITextOrgMat (this.transform,"m_btnMusucText",TextAnchor.MiddleCenter, 0, 0, LocalLang.UITxtConst.BTNMUSIC);
		m_btnSoundText = GameUtils.GetGUITextOrgMat (this.transform,"m_btnSoundText",TextAnchor.MiddleCenter, 0, 0, LocalLang.UITxtConst.BTNSOUND);
		m_btnLogoutText = GameUtils.GetGUITextOrgMat (this.transform,"m_btnLogoutText",TextAnchor.MiddleCenter, 0, 0, LocalLang.UITxtConst.BTNLOGOUT);

		float width= 10;
		float height =20f;		//文字横向偏移量
		
		// Rows are one button height plus 10 apart, and the four rows are centred on the 640 axis.
		// For v = 60 each row is 70, the total is 280, the offset is 180 and the far edge is at
		// 460.
		float buttonHeight = picLogoutInfo.v+10;
		float totalHeight = buttonHeight*4;
		float totalHeightOffset = (640-totalHeight)/2;
		float totalHeightRight = totalHeightOffset + totalHeight;

		// The panel and the buttons are both centred across the 960 width. The panel is then moved
		// 15 along x and 30 along y.
		float winXOffset = (960 - picBgWholeInfo.h)/2+15;
		float buttonOffset = (960 - picLogoutInfo.h)/2;
		float winYOffset = (640 - picBgWholeInfo.v)/2+30;

		Tool.GuiEHV(bgWhole,winXOffset,winYOffset);
		ResInfo music = ResInfoMgr.i.GetPic("Lang/sound1");

		// The first row sits one row in from the far edge, plus 10. With the numbers above, topY
		// is 400, and each later row subtracts 70, giving 330, 260 and 190.
		float topY = totalHeightRight + width - buttonHeight;

		Tool.GuiEHV(btnMusic,buttonOffset,topY);
		
		// Labels are anchored at the centre of the button picture and shifted by the horizontal
		// text offset.
		float f = buttonOffset+music.h/2+height;	
		float f2 = topY+music.v/2;
		Tool.GuiEHV(m_btnMusucText,f,f2);

		topY=topY-buttonHeight;
		Tool.GuiEHV(btnEffect,buttonOffset,topY);
		Tool.GuiEHV(m_btnSoundText,buttonOffset+music.h/2+height,topY+music.v/2);

		//Logout(S)
		topY=topY-buttonHeight;
		Tool.GuiEHV(btnLogout,buttonOffset,topY);
		Tool.GuiEHV(m_btnLogoutText,buttonOffset+music.h/2+height,topY+music.v/2);

		// The fourth row holds a platform-center button on 91 or OPPO and an about button with a
		// label elsewhere. On PLG_WEB_DE it holds nothing, and btnAbout and its label stay null.
		topY=topY-buttonHeight;
		if(SwithPlat.Is91Plat()){
			guiPlatCenter = Tool.BldGuiTt(pic91Center,this,picAboutPath);
			Tool.GuiEHV(guiPlatCenter,buttonOffset,topY);
		}else if(SwithPlat.IsOPPO()){
			guiPlatCenter = Tool.BldGuiTt(picNearMeCenter,this,picAboutPath);
			Tool.GuiEHV(guiPlatCenter,buttonOffset,topY);
		}else{
			if(Native.i.myPlat != MyPlat.PLG_WEB_DE){
				btnAbout = Tool.BldGuiTt(picAbout,this,picAboutPath);
				Tool.GuiEHV(btnAbout,buttonOffset,topY);

				m_btnAboutText = GameUtils.GetGUITextOrgMat (this.transform,"m_btnAboutText",TextAnchor.MiddleCenter, 0, 0, LocalLang.UITxtConst.BTNABOUTUS);
				Tool.GuiEHV(m_btnAboutText,buttonOffset+music.h/2+height,topY+music.v/2);
			}
		}
		// Places the close button so that its far corner lies 14 along x and 10 along y inside the
		// far corner of the panel.
		Tool.GuiEHV(btnClose, (winXOffset + picBgWholeInfo.h - picCloseInfo.h-14), (winYOffset+picBgWholeInfo.v-picCloseInfo.v-10));
		// The depth list matches what the layout built: guiPlatCenter on 91 and OPPO, and the
		// about pair otherwise.
		if(SwithPlat.Is91Plat()||SwithPlat.IsOPPO()){
			Tool.DepthComp (9000,bgWhole, btnMusic,m_btnMusucText,btnEffect,m_btnSoundText,btnLogout,m_btnLogoutText,guiPlatCenter,btnClose);
		}else{
			Tool.DepthComp (9000,bgWhole, btnMusic,m_btnMusucText, btnEffect,m_btnSoundText, btnLogout,m_btnLogoutText, btnAbout,m_btnAboutText, btnClose);
		}
		IsAct = true;
	}
	
	/// <summary>
	/// A label counts as a hit on its button. The music and effect buttons pick the pressed picture
	/// that matches their current setting.
	/// </summary>
	public override void MouseDown(GUIElement guiE,Vector3 posi)
	{
		if (guiE == btnClose) {
			btnClose.texture = picCloseDown;
		}else if(guiE == btnLogout || guiE == m_btnLogoutText){
			btnLogout.texture = picLogoutDown;
		}else if(guiE == btnAbout|| guiE == m_btnAboutText){
			btnAbout.texture = picAboutDown;
		}else if(guiE == guiPlatCenter){
			if(SwithPlat.Is91Plat()){
				guiPlatCenter.texture = pic91CenterDown;
			}else if(SwithPlat.IsOPPO()){
				guiPlatCenter.texture = picNearMeCenterDown;
			}
		}else if(guiE == btnMusic || guiE == m_btnMusucText){
			if(Constants.isMusicOn){
				btnMusic.texture = picMusicOnPressed;
			}else{
				btnMusic.texture = picMusicOffPressed;
			}
		}else if(guiE == btnEffect || guiE == m_btnSoundText){
			if(Constants.isEffectOn){
				btnEffect.texture = picSoundEffectOnPressed;
			}else{
				btnEffect.texture = picSoundEffectOffPressed;
			}
		}
	}
	
	public override void MouseUp(GUIElement guiE,Vector3 posi)
	{
		// Each toggle flips the shared Constants flag, swaps the picture and writes "1" or "0" to
		// prefs. Music also stops or starts playback here, while the effect toggle only changes
		// the flag.
		if(guiE == btnMusic || guiE == m_btnMusucText){
			if(Constants.isMusicOn){
				Constants.isMusicOn = false;
				btnMusic.texture = picMusicOff;
				SoundManager.Instance.StopMusic();
				Tool.SetPrefs("music", "0");
			}else{
				Constants.isMusicOn = true;
				btnMusic.texture = picMusicOn;
				SoundManager.Instance.PlayMusic();
				Tool.SetPrefs("music", "1");
			}
		}else if(guiE == btnEffect || guiE == m_btnSoundText){
			if(Constants.isEffectOn){
				Constants.isEffectOn = false;
				btnEffect.texture = picSoundEffectOff;
				Tool.SetPrefs("soundEffect", "0");		
			}else{
				Constants.isEffectOn = true;
				btnEffect.texture = picSoundEffectOn;
				Tool.SetPrefs("soundEffect", "1");
			}
		}else if(guiE == btnLogout || guiE == m_btnLogoutText){
			btnLogout.texture = picLogout;
			// With no user id, the alert's callback is BindLogout. On Huawei only a hint is shown
			// and no logout happens. Otherwise the confirm dialog calls Native.i.Logout.
			if(string.IsNullOrEmpty(LoadMgr.i.uId)){
			   MsgConfirmUI.i.Alert(false, BindLogout, null, "10152");
			}else if(SwithPlat.IsHuaWei()){
				MsgConfirmUI.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.SWITCH_ACCOUNT_HINT_HUWEI);
			}else{
				MsgConfirmUI.i.Alert(true, Native.i.Logout, true, null, null, "10037");
			}
		}else if(guiE == btnClose){
			btnClose.texture = picClose;
			// Hiding keeps the instance, so the next ToggleUI shows it again without reloading.
			IsAct = false;
		}else if(guiE == btnAbout|| guiE == m_btnAboutText){
			btnAbout.texture = picAbout;
			Native.i.AboutUs();
		}else if(guiE == guiPlatCenter){
			if(SwithPlat.Is91Plat()){
				guiPlatCenter.texture = pic91Center;
				MobileNative.i.Enter91();
			}else if(SwithPlat.IsOPPO()){
				guiPlatCenter.texture = picNearMeCenter;
				MobileNative.i.EnterNearMe();
			}
		}
	}
	/// <summary>
	/// Callback of the alert shown when the user id is empty; it marks the login screen for binding
	/// before logging out.
	/// </summary>
	private void BindLogout(object param)
	{
		LoginUi.isBind = true;
		Native.i.Logout(true);
	}
}
