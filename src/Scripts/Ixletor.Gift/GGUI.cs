/*
 * A Unity panel for writing and viewing notice messages. It builds its textures and labels in
 * Start, then ShowUI sets them up for a type and a user id. The first opening reaches Start
 * through the parameters that OpenUI stores in pVals. OnGUI draws an editable text field only
 * while isOnGUI is set, and ShowTxtMsg and HideTxtMsg switch between that field and a read-only
 * text display. Button releases either open a paid confirmation through MsgConfirmUI that leads to
 * SendMsg, or post a personal message straight through NoticeUserMng.
 */
using UnityEngine;
using System;

public class GGUI : BaseUI {
	/// <summary>
	/// Type codes passed as the first open parameter; ShowUI has no case for TYPE_NONE or other
	/// values, so those leave the buttons as they were.
	/// </summary>
	public const int TYPE_NONE = 0;
	public const int TYPE_PER = 1;
	public const int TYPE_CITY = 2;
	public const int TYPE_FRD = 3;
	public const int TYPE_LOVE = 4;
	public const int TYPE_SYS = 5;
	//pic
	public Texture2D picTitle;
	public Texture2D picInputbg;
	public Texture2D picDec;
	public Texture2D picBtnClear,picBtnClearDown;
	public Texture2D picBtnFB,picBtnFBDown;
	public Texture2D picBtnCityFB,picBtnCityFBDown;
	public Texture2D picBtnTopClose,picBtnTopCloseDown;
	//gui
	private GUITexture guiTitle; 
	private GUITexture guiMid, guiDec;
	private GUITexture guiBtnClear, guiBtnFB, guiBtnCityFB, guiBtnTopClose;
	private GUIText guiTxtMsg, guiTxtName;
	private GUIText m_BtnFBText, m_BtnClearText, m_BtnAllCityNotice,m_TitleSay;

	//param
	private static GGUI _i;
	private bool isAct;
	/// <summary>
	/// Selects the layout in ShowUI, the branch taken on the send button in MouseUp, and the
	/// command code in SendMsg.
	/// </summary>
	private int type;
	//用于保存用户id
	private string userId;
	private ResInfo picBtnCityFBInfo,picTitleInfo,picBtnFBInfo;
	private float initX;
	/// <summary>
	/// Gates OnGUI; it is false while guiTxtMsg displays text, so the input field is not drawn
	/// underneath it.
	/// </summary>
	private bool isOnGUI;
	public string inputMsg;

	//input
	private Rect textRect;
	/// <summary>
	/// False while inputMsg holds placeholder text, so the first focus of the field wipes it; true
	/// once the field holds real content.
	/// </summary>
	private bool firstFocus;
	///////////////////////////////////////////// main /////////////////////////////////////////////
	public static void OpenUI(params object[] paramVals){
		Debug.Log("[GGUI.OpenUI]");
		if(i!=null){
			i.IsAct = true;
			i.ShowUI((int)paramVals[0],(string)paramVals[1]);
		}else{
			LoadLevel(GG_UI);
			pVals[GG_UI] = paramVals;
		}
	}
	
	public static GGUI i{
		get{
			return _i;
		}
	}
	/// <summary>
	/// Registers this instance as the singleton that OpenUI, IsOpen and Unact reach through i.
	/// </summary>
	public void Awake(){
		_i = this;
		transform.parent = Global.i.transform;
	}

	public static bool IsOpen{
		get{
			return i!=null && i.IsAct;
		}
	}

	/// <summary>
	/// Setting it also switches the component on or off through Tool.ActComp, so closing the panel
	/// goes through this property.
	/// </summary>
	private bool IsAct{
		get{
			return isAct;
		}
		set{
			isAct = value;
			Tool.ActComp(isAct,this);
		}

	}

	public static void Unact(){
		if(IsOpen){
			i.IsAct=false;
		}
	}

	/// <summary>
	/// The name label is cleared first so a previous user's name does not linger.
	/// </summary>
	private void ShowUI(int type,string userId){
		this.type = type;
		this.userId = userId;
		guiTxtName.text = string.Empty;
		switch(this.type){
		// Broadcast types show the placeholder, hide the clear and city buttons, and move the send
		// button and its label to the screen centre.
		case TYPE_CITY:
		case TYPE_FRD:
		case TYPE_LOVE:
		case TYPE_SYS:
			firstFocus = false;
			inputMsg = LocalLang.CommConst.STR_NOTICE_MSG;

			Tool.ActComp(false,guiBtnClear,m_BtnClearText);
			Tool.ActComp(false,guiBtnCityFB,m_BtnAllCityNotice);
			// Centres the button: the left edge is half its width left of Cons.hGameH, plus 20.
			Tool.GuiEH(guiBtnFB,Cons.hGameH-picBtnFBInfo.h/2+20);
			Tool.GuiEH(m_BtnFBText,Cons.hGameH-picBtnFBInfo.h/2+picBtnFBInfo.h/2+20);
			HideTxtMsg(null);
			break;
		case TYPE_PER:
			// Only the player's own personal page is editable; another user's page hides every
			// button and shows that user's message.
			if(DataFactory.MyUserId==userId){
				Tool.ActComp(true,guiBtnClear,m_BtnClearText);
				Tool.ActComp(true,guiBtnFB,m_BtnFBText);
				Tool.GuiEH(guiBtnFB,initX+picTitleInfo.h*4f/12f+20);
				Tool.GuiEH(m_BtnFBText,initX+picTitleInfo.h*4f/12f+20+picBtnFBInfo.h/2);
				FreshMyMsg();
				HideTxtMsg(null);
			}else{
				Tool.ActComp(false,guiBtnClear,m_BtnClearText);
				Tool.ActComp(false,guiBtnFB,m_BtnFBText);
				Tool.ActComp(false,guiBtnCityFB,m_BtnAllCityNotice);
				FreshMsg(userId);
			}
			break;
		}
	}

	/// <summary>
	/// While NoticeUserMng reports the first click is pending, only a fetching notice shows.
	/// Otherwise a stored, non-empty notice replaces the placeholder, and firstFocus is set so
	/// focusing the field does not erase it.
	/// </summary>
	public void FreshMyMsg(){
		if(NoticeUserMng.i.firstClickGGUI){
			inputMsg = LocalLang.CommConst.STR_NOTICE_GETING;
		}else{
			inputMsg = LocalLang.CommConst.STR_NOTICE_MSG;
			MsgData d = DataFactory.GetData<MsgData>(DataFactory.MyUserId);
			firstFocus = (d.isNotice&&!CommonUtils.IsEmpty(MsgManager.GetMsgContent(d)));
			if(firstFocus){
				inputMsg = MsgManager.GetMsgContent(d);
			}
		}
	}

	public void Start(){
		string picTitleInfoName = "Scene/SettleUI/MsgRes/tips_gg_bg";
		string picInputbgInfoName = "Lang/ggIptbg";
		string picDecInfoName = "Lang/ggDec";
		string picBtnCityFBInfoName = "Lang/broadcast_b";
		string picBtnTopCloseInfoName = "Scene/ShopRes/Shop/Close";
		string picBtnFBInfoName = "Lang/b_finish";
		
		picTitleInfo = ResInfoMgr.i.GetPic(picTitleInfoName);
		picBtnCityFBInfo = ResInfoMgr.i.GetPic(picBtnCityFBInfoName);
		ResInfo ri = ResInfoMgr.i.GetPic(picBtnTopCloseInfoName);
		picBtnFBInfo = ResInfoMgr.i.GetPic(picBtnFBInfoName);

		int inputLine = 6;
		// Six lines of 30 px give a 180 px input area; titleh adds the title picture height to
		// that.
		int midh = inputLine*30;
		float titleh = picTitleInfo.v+midh;
		float x= Cons.hGameH,y= Cons.hGameV;
		// Left edge that centres the title picture horizontally; every other element is placed
		// from it.
		initX = x-picTitleInfo.h/2;

		guiTitle = Tool.BldGuiTt(picTitle, initX, y-196, this, picTitleInfoName);

		float inputOffX = -16;
		guiMid = Tool.BldGuiTt(picInputbg, initX+inputOffX+65, y-midh/2-10, this, picInputbgInfoName);
		Tool.GuiTtV(guiMid,midh+2);

		guiDec = Tool.BldGuiTt(picDec,initX+inputOffX+50,y+100,this,picDecInfoName);

		float remWidth = 120f;

		// The clear and send buttons sit at 1/12 and 4/12 of the title width; for a width of 480
		// that is initX+60+20 and initX+160+20.
		guiBtnClear = Tool.BldGuiTt(picBtnClear,initX+picTitleInfo.h/12f+20,y-titleh/2+remWidth,this,picBtnFBInfoName);
		guiBtnFB = Tool.BldGuiTt(picBtnFB,initX+picTitleInfo.h*4f/12f+20,y-titleh/2+remWidth,this,picBtnFBInfoName);
		m_BtnFBText = GameUtils.GetGUITextBtnMat(this.transform,"m_BtnFBText",TextAnchor.MiddleCenter,initX+picTitleInfo.h*4f/12f-10+picBtnFBInfo.h/2,y-titleh/2+remWidth+picBtnFBInfo.v/2,LocalLang.UITxtConst.BTNSEND);
		m_BtnClearText = GameUtils.GetGUITextBtnMat(this.transform,"m_BtnClearText",TextAnchor.MiddleCenter,initX+picTitleInfo.h/12f+20+picBtnFBInfo.h/2,y-titleh/2+remWidth+picBtnFBInfo.v/2,LocalLang.UITxtConst.BTNCLEAR);

		// The -h/2 and +h/2 cancel, so the label lands on the horizontal centre of the city button
		// placed below.
		m_BtnAllCityNotice = GameUtils.GetGUITextBtnMat(this.transform,"m_BtnAllCityNotice",TextAnchor.MiddleCenter,x+picTitleInfo.h/4f-picBtnCityFBInfo.h/2+picBtnCityFBInfo.h/2,y-titleh/2+remWidth+picBtnCityFBInfo.v/2,LocalLang.UITxtConst.BTNCITYNOTICE);
		m_TitleSay = GameUtils.GetGUITextBtnMat(this.transform,"m_TitleSay",TextAnchor.MiddleCenter,initX+picTitle.width/2-20,y+midh/5*4,LocalLang.UITxtConst.BTNSHUOSHUO);

		guiBtnCityFB = Tool.BldGuiTt(picBtnCityFB,x+picTitleInfo.h/4f-picBtnCityFBInfo.h/2,y-titleh/2+remWidth,this,picBtnCityFBInfoName);
		guiBtnTopClose = Tool.BldGuiTt(picBtnTopClose,initX+picTitleInfo.h-ri.h+20,y+midh/2+60,this,picBtnTopCloseInfoName);
		
		guiTxtMsg=GameUtils.GetGUITextOrgMat(this.transform,"txtMsg",TextAnchor.MiddleCenter);
		Tool.GuiEHV(guiTxtMsg,x,y);
		
		guiTxtName=GameUtils.GetGUITextOrgMat(this.transform,"txtName",TextAnchor.MiddleLeft);
		Tool.GuiEHV(guiTxtName,initX+60,y+midh/2-45);
		
		// All elements share one depth so they draw as a single layer.
		Tool.DepthComp(16000f,guiTitle,m_TitleSay,guiDec,guiMid,guiTxtMsg,guiTxtName,guiBtnCityFB,m_BtnAllCityNotice,guiBtnClear,m_BtnClearText,guiBtnFB,m_BtnFBText,guiBtnTopClose);
		IsAct = true;
		textRect = Tool.PxRect(initX+inputOffX+75,y-midh/2+20,340,160);

		firstFocus = false;
		isOnGUI = true;

		// Reads the parameters OpenUI stored, so opening must have gone through OpenUI before
		// Start runs.
		ShowUI((int)pVals[GG_UI][0],(string)pVals[GG_UI][1]);
	}

	public void OnGUI(){
		if(!isOnGUI){
			return;
		}
		Native.i.GuiTxSetting();
		inputMsg = Native.i.NameField("GGUI.msg",textRect,inputMsg,false,140);
		
		// On first focus the placeholder is dropped and the keyboard is cleared, so the user types
		// into an empty field.
		if(!firstFocus){
			if(Native.i.IsFieldFocus("GGUI.msg")){
				firstFocus = true;
				inputMsg = string.Empty;
				Native.i.ClearKb();
			}
		}
	}

	///////////////////////////////////////////// other /////////////////////////////////////////////
	public override void MouseDown(GUIElement guiE,Vector3 posi){
		base.MouseDown(guiE,posi);
		if(guiE == guiBtnCityFB||guiE == m_BtnAllCityNotice){
			guiBtnCityFB.texture = picBtnCityFBDown;
		}else if(guiE == guiBtnTopClose){
			guiBtnTopClose.texture = picBtnTopCloseDown;
		}else if(guiE == guiBtnFB||guiE ==m_BtnFBText){
			guiBtnFB.texture = picBtnFBDown;
		}else if(guiE == guiBtnClear||guiE ==m_BtnClearText){
			guiBtnClear.texture = picBtnClearDown;
		}
	}
	public override void MouseUp(GUIElement guiE,Vector3 posi){
		base.MouseUp(guiE,posi);
		if(guiE == guiBtnCityFB||guiE ==m_BtnAllCityNotice){
			guiBtnCityFB.texture = picBtnCityFB;
			// The message is shown read-only while the dialog is open. Every dialog path ends in
			// HideTxtMsg, directly or through Cancel or SendMsg, which restores the field.
			ShowTxtMsg(inputMsg);
			// If allRMB is below the cost, only an alert appears. Otherwise a confirmation shows
			// the cost and passes inputMsg on to SendMsg.
			if(DataFactory.MyUserData.allRMB<Constants.NOTICE_CITY_RMB){
				MsgConfirmUI.i.Alert(false,new OkFunction(HideTxtMsg),new CancelFunction(HideTxtMsg),"10042");
			}else{
				MsgConfirmUI.i.Alert(true,new OkFunction(SendMsg),inputMsg,new CancelFunction(Cancel),null,"10097",Constants.NOTICE_CITY_RMB.ToString());
			}
		}else if(guiE == guiBtnTopClose){
			guiBtnTopClose.texture = picBtnTopClose;
			IsAct = false;
		}else if(guiE == guiBtnFB||guiE ==m_BtnFBText){
			guiBtnFB.texture = picBtnFB;
			switch(type){
			case TYPE_CITY:
			case TYPE_FRD:
			case TYPE_LOVE:
			case TYPE_SYS:
				ShowTxtMsg(inputMsg);
				if(DataFactory.MyUserData.allRMB<Constants.NOTICE_CITY_RMB){
					MsgConfirmUI.i.Alert(false,new OkFunction(HideTxtMsg),new CancelFunction(HideTxtMsg),"10042");
				}else{
					MsgConfirmUI.i.Alert(true,new OkFunction(SendMsg),inputMsg,new CancelFunction(Cancel),null,"10097",Constants.NOTICE_CITY_RMB.ToString());
				}
				break;
			// A personal message is recorded locally with the current time and sent at once as
			// command "4", with no cost check or confirmation.
			case TYPE_PER:
				MsgData d = DataFactory.GetData<MsgData>(DataFactory.MyUserId);
				NoticeUserMng.i.ParseMsgData(DataFactory.MyUserId,DataFactory.MyUserData.NickName,inputMsg,CommonUtils.GetFormatDate(DateTime.Now,"HH:mm:ss"),d);
				NoticeUserMng.i.SendMsg("4","nm",CommonUtils.Base64Encode(inputMsg),"s",1);
				break;
			}
		}else if(guiE == guiBtnClear||guiE ==m_BtnClearText){
			guiBtnClear.texture=picBtnClear;
			inputMsg = string.Empty;
		}
	}

	/// <summary>
	/// Cancel the specified param.
	/// </summary>
	/// <param name="param">Param.</param>
	private void Cancel(object param){
		HideTxtMsg(null);
	}

	/// <summary>
	/// Maps the type to a command code and start time. Any type not listed keeps the defaults "3"
	/// and startTime; TYPE_PER also keeps startTime.
	/// </summary>
	private void SendMsg(object param){
		string cmd = "3";
		string st = NoticeUserMng.i.startTime;
		switch(type){
		case TYPE_SYS:
			cmd = "10";
			st = NoticeUserMng.i.startSysTime;
			break;
		case TYPE_CITY:
			cmd = "3";
			st = NoticeUserMng.i.startTime;
			break;
		case TYPE_FRD:
			cmd = "7";
			st = NoticeUserMng.i.startFrdTime;
			break;
		case TYPE_LOVE:
			cmd = "8";
			st = NoticeUserMng.i.startLoveTime;
			break;
		case TYPE_PER:
			cmd = "4";
			MsgData d = DataFactory.GetData<MsgData>(DataFactory.MyUserId);
			NoticeUserMng.i.ParseMsgData(DataFactory.MyUserId,DataFactory.MyUserData.NickName,(string)param,CommonUtils.GetFormatDate(DateTime.Now,"HH:mm:ss"),d);
			break;
		}
		int retype = 2;

		TaskManager.TaskExecute(25,1);

		// The text sent is the dialog parameter, meaning inputMsg as it was when the confirmation
		// opened, Base64-encoded.
		NoticeUserMng.i.SendMsg(cmd,"nm",CommonUtils.Base64Encode((string)param),"s",retype,"st",st);
		HideTxtMsg(null);
	}

	///////////////////////////////////////////// msg /////////////////////////////////////////////
	public void ShowTxtMsg(string param){
		isOnGUI = false;
		guiTxtMsg.text = Tool.BreakLine(param,24);
		Tool.ActComp(true,guiTxtMsg);
	}

	public void HideTxtMsg(object param){
		isOnGUI = true;
		Tool.ActComp(false,guiTxtMsg);
	}

	/// <summary>
	/// Ignores requests for anyone but the user being shown. When no notice is held locally, it
	/// shows a fetching message and asks the server with command "1"; the reply is expected to come
	/// back through FreshMsg(MsgData).
	/// </summary>
	private void FreshMsg(string userId){
		if(this.userId!=userId){
			return;
		}
		MsgData d = DataFactory.GetData<MsgData>(userId);
		if(d.isNotice){
			FreshMsg(d);
		}else{
			//收不到用户留言的时候，向服务器请求备份留言
			ShowTxtMsg(LocalLang.CommConst.STR_NOTICE_GETING);
			NoticeUserMng.i.SendMsg("1","u",userId);
		}
	}

	public void FreshMsg(MsgData msgData){
		// Drops null data and data from another user, so late replies for a previously opened user
		// do not overwrite the display.
		if(msgData==null || userId!=msgData.fromId){
			return;
		}
		string msg = MsgManager.GetMsgContent(msgData);
		ShowTxtMsg(msg);
		guiTxtName.text = MsgManager.GetMsgContent("10104",ParkMgr.i.GetNbById(userId).uNick);
	}
}
