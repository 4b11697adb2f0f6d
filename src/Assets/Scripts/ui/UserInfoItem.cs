/*
 * Holds the widgets of a profile panel, lays them out and fills them from a UserData record, then
 * writes edited values back to the current user. InitTexts must run first: it creates the private
 * GUIText fields, places and layers everything, and sets the input rects through changePosByEdtor.
 * UpdateData copies a user's fields into the display texts and into the tmp edit buffers. IptGui
 * draws native input fields that read and rewrite those buffers, and CommitInfo copies the buffers
 * into DataFactory.MyUserData. Visible and SetEditor switch between view and edit layouts with
 * Tool.ActComp, and both branch on Global.i.IsMyRoom.
 */
using System;
using UnityEngine;


public class UserInfoItem {
	//headItem start
	//个人ui item
	//头像背景
	public GUITexture guiVIP, bgView, bgViewBk;
	public GUITexture guiBtnAddFriend;

	//头像
	public GUITexture bgHead, picHead, btnHead;
	public string headURL;
	//性别图片
	public GUITexture bgSex;
	//等级
	public GUITexture bgLvl;
	private GUIText txtLvl, txtExp, txtMoney;

	//车牌号
	public GUITexture bgPlate;
	private GUIText txtPlate;
	//进入编辑模式显示
	public GUITexture btnModify, btnComplete;

	//headItem end

	//个性签名
	private GUIText txtNickName;
	private GUIText txtSign;
	private GUIText txtRealName;
	private GUIText txtBirthDay;
	private GUIText txtConstellation;
	private GUIText txtAddress;

	public GUIText m_btnChangeText, m_btnCompleteText, m_btnAddFriendText, m_btnHeadChgText;

	public GUIText m_textRealName, m_textBrithday, m_textAddress, m_textConstellation, m_textPlate;

	public GUITexture guiNickName, guiLblPlate;


	public GUITexture m_backgroundGUI;
	public GUITexture m_lvSignGUI;
	public GUITexture m_expSignGUI;

	public GUITexture m_yyGUI,m_mmGUI,m_ddGUI;
	public GUITexture m_returnGUI;
	//-- DogSlider
	public GUITexture[] m_sliderBackgroundGUI;
	public GUIText m_title;
	public GUIText m_txtLingYang;
	public GUITexture m_btnLingYangGUI;
	public GUITexture m_btnLeftGUI;    
	public GUITexture m_btnRightGUI;
	public GUITexture[] m_dogPic;

	public GUITexture guiTxtSign, guiTxtName, guiTxtBirthday, guiTxtCon, guiTxtAddress;

	public GUITexture guiBoy, guiGirl;

	public GUITexture guiFamily;
	private GUIText txtFamily;
	/// <summary>
	/// Edit buffers. UpdateData seeds them, IptGui rewrites them, and CommitInfo and makeallinfo
	/// read them.
	/// </summary>
	string tmpTxtSign = string.Empty;
	string tmpTxtRealName = string.Empty;
	string tmpTxtYear = string.Empty;
	string tmpTxtMonth = string.Empty;
	string tmpTxtDay = string.Empty;
	string tmpTxtAddress = string.Empty;
	string tmpTxtConstellation = string.Empty;

	/// <summary>
	/// Screen rects for the native input fields. They keep their default value until
	/// changePosByEdtor assigns them.
	/// </summary>
	Rect txtNickRect, txtSignRect, txtRealNameRect, txtYearRect,txtMonthRect,txtDayRect, txtAddressRect, txtConstellationRect;

	private bool visible = false;
	/// <summary>
	/// Write-only. It shows or hides the view-mode widgets by value and turns the VIP badge on only
	/// when shown and the VIP level is above zero. In the own room the level comes from MyUserData,
	/// and in someone else's room from OUserData.
	/// </summary>
	public bool Visible
	{
		set
		{
			visible = value;

			Tool.ActComp(visible,m_sliderBackgroundGUI,m_dogPic);

			Tool.ActComp(visible, guiBtnAddFriend, m_btnAddFriendText, m_backgroundGUI);

			Tool.ActComp(visible, m_textRealName, m_textBrithday, m_textConstellation, m_textAddress);

			Tool.ActComp(visible, picHead, bgSex);
			Tool.ActComp(visible, txtNickName, txtLvl, txtExp, txtSign, txtRealName, m_lvSignGUI, m_expSignGUI, 
			             m_btnLingYangGUI, m_btnLeftGUI, m_btnRightGUI,
			             txtBirthDay, txtConstellation, txtAddress, txtPlate,
			             m_title, m_txtLingYang, guiFamily, txtFamily);

			// These are hidden whatever value is, so showing the panel always lands in view mode.
			// SetEditor(true) is what brings up the edit widgets.
			Tool.ActComp(false, btnModify, m_btnChangeText,
			             btnComplete, m_btnCompleteText,
			             bgHead, bgLvl, bgPlate,
			             txtMoney, guiLblPlate, m_returnGUI, btnHead, m_btnHeadChgText, 
			             bgViewBk, bgView, guiBoy, guiGirl, guiNickName, m_textPlate);
			if (Global.i.IsMyRoom) {
				bool vipV = visible && (DataFactory.MyUserData.vipLvl > 0);
				Tool.ActComp(vipV, guiVIP);
				if (vipV) {
					guiVIP.texture = ResRef.i.vipLvs(DataFactory.MyUserData.vipLvl);
				}
				Tool.ActComp(false, guiBtnAddFriend, m_btnAddFriendText);
			}else {
				bool vipV = visible && (DataFactory.OUserData.vipLvl > 0);
				Tool.ActComp(vipV, guiVIP);
				if (vipV) {
					guiVIP.texture = ResRef.i.vipLvs(DataFactory.OUserData.vipLvl);
				}
			}
		}
	}

	private bool isEditor = false;
	public bool IsEditor {
		get { return isEditor;}
		set { isEditor = value;}
	}

	/// <summary>
	/// Swaps view widgets (shown when editor is false) for edit widgets (shown when editor is
	/// true). It does not move anything; placement comes from changePosByEdtor.
	/// </summary>
	public void SetEditor(bool editor)
	{
		isEditor = editor;
		Tool.ActComp(!editor, btnModify, txtBirthDay, txtSign, m_btnLeftGUI, m_txtLingYang,txtRealName, txtBirthDay, txtConstellation, m_btnRightGUI, txtAddress, txtNickName, guiFamily, txtFamily, m_btnLingYangGUI, txtLvl, txtExp, bgSex, m_lvSignGUI, m_expSignGUI);
		Tool.ActComp(!editor,m_sliderBackgroundGUI,m_dogPic);
	
		Tool.ActComp(editor, btnComplete, btnHead);
		Tool.ActComp(editor, guiTxtName, guiTxtCon, guiTxtAddress, m_yyGUI, m_mmGUI, m_ddGUI, guiBoy, guiGirl, guiNickName,guiTxtSign);
		Tool.ActComp(false, bgViewBk, bgView, guiBtnAddFriend, m_btnAddFriendText, bgLvl,
					 m_btnChangeText, m_btnCompleteText, txtMoney, guiTxtBirthday, m_btnHeadChgText);
		// When visiting another room the modify button stays hidden. The add-friend button appears
		// only if the visited user is not already a friend.
		if (!Global.i.IsMyRoom) {
			Tool.ActComp(false, btnModify, m_btnChangeText);
			//还没有添加到该好友,增加添加好友信息
			if (!ParkMgr.i.HasFrdByYxId(DataFactory.VisitUserId)) {
				Tool.ActComp(true, guiBtnAddFriend, m_btnAddFriendText);
			}
		}
	}

	public UserData userData;


	/// <summary>
	/// 通过二进制判断是否是数字，1是数字，2是字母
	/// 只能从右往左删除，删除成二进制一致即可输入
	/// </summary>
	/// <param name="val">Value.</param>
	/// <param name="type">Type.</param>
	private string GetStrByType(string val, int type)
	{
		// Type 1 drops only the last character when the whole string fails CommonUtils.IsNumeric.
		// For "19a" it gives "19"; for "1ab" it gives "1a", and the next pass gives "1". Other
		// types return val unchanged.
		if (type == 1) {
			if (!CommonUtils.IsEmpty(val) && !CommonUtils.IsNumeric(val)) {
				val = val.Substring(0, val.Length -1);
			}
		}		
		return val;
	}

	public void IptGui()
	{	
		//输入昵称
		tmpNickName = Native.i.NameField("cent.nike", txtNickRect, tmpNickName, false, 28);
				
		//输入个人签名
		tmpTxtSign = Native.i.NameField("cent.sign", txtSignRect, tmpTxtSign, false, 100);
		
		//输入你的名字
		tmpTxtRealName = Native.i.NameField("cent.realName", txtRealNameRect, tmpTxtRealName, false, 20);
		
		//输入生日年
		tmpTxtYear = GetStrByType(tmpTxtYear, 1);
		// The buffer is trimmed before the field is drawn. A non-digit typed this pass is
		// therefore removed on the next IptGui call, not immediately.
		tmpTxtYear = Native.i.NameField("cent.year", txtYearRect, tmpTxtYear, true, 4);
		
		//输入生日月
		tmpTxtMonth = GetStrByType(tmpTxtMonth, 1);
		tmpTxtMonth = Native.i.NameField("cent.month", txtMonthRect, tmpTxtMonth, true, 2);
		
		//输入生日日
		tmpTxtDay = GetStrByType(tmpTxtDay, 1);
		tmpTxtDay = Native.i.NameField("cent.day", txtDayRect, tmpTxtDay, true, 2);

		//输入星座		
		tmpTxtConstellation = Native.i.NameField("cent.constel", txtConstellationRect, tmpTxtConstellation, true, 20);
		
		//输入地址
		tmpTxtAddress = Native.i.NameField("cent.addr", txtAddressRect, tmpTxtAddress, true, 100);		


	}
	/// <summary>
	/// Joins nickname, address, constellation, real name and sign in that order with no separator.
	/// Birthday and sex are left out, so "Tom", "", "Leo", "", "hi" gives "TomLeohi".
	/// </summary>
	public String makeallinfo()
	{
		string allinfo = tmpNickName+tmpTxtAddress+tmpTxtConstellation+tmpTxtRealName+tmpTxtSign;
		return allinfo;
	}

	/// <summary>
	/// Nickname edit buffer, seeded by UpdateData alongside txtNickName.
	/// </summary>
	string tmpNickName = string.Empty;

	/// <summary>
	/// Writes every buffer into MyUserData, including sex from sltSex. Only the current user's
	/// record is changed, even if UpdateData last showed another user.
	/// </summary>
	public void CommitInfo()
	{
		UserData myUser = DataFactory.MyUserData;

		//提交昵称
		myUser.NickName = tmpNickName;
		//提交个人签名
		myUser.Sign = tmpTxtSign;
		//提交真实姓名
		myUser.RealName = tmpTxtRealName;
		//提交生日
		myUser.Birthday = tmpTxtYear + "-" +tmpTxtMonth + "-" + tmpTxtDay;
		
		//提交地址
		myUser.Address = tmpTxtAddress;
		//提交星座
		myUser.Constellation = tmpTxtConstellation;
		//提交性别
		myUser.Sex = sltSex;

		// Copies the new nickname and sex to the park's own user and to any friend entry with the
		// same ID. The nick_name cookie is written only when that friend entry exists and cookies
		// are enabled.
		if (ParkMgr.i.me!=null) {
			ParkMgr.i.me.uNick = tmpNickName;
			ParkMgr.i.me.uIsBoy = myUser.IsBoy;

			//更新nickName cookie
			User fri = ParkMgr.i.GetFrdByYxId(myUser.ID);
			if (fri != null) {
				fri.uNick = tmpNickName;
				fri.uIsBoy = myUser.IsBoy;
				if (ProtocolConstants.CookieConst.USE_COOKIE) {
					HTTPBase.SetCookieVal("nick_name", tmpNickName);
				}
			}
		}
	}

	/// <summary>
	/// "1" when the shown user is a boy and "2" otherwise, as set by UpdateData.
	/// </summary>
	public string sltSex = "1";

	/// <summary>
	/// Must run before Visible, SetEditor or UpdateData, because they dereference the GUIText
	/// fields created here. Text positions add fixed offsets, e.g. txtSign lands at (290+80,
	/// 418+20) = (370, 438).
	/// </summary>
	public void InitTexts(Transform parent) {
		var extHtH = 20f;
		var extWtW = 80f;

		txtNickName = GameUtils.GetGUITextOrgMat(parent, "txtNickName", TextAnchor.MiddleCenter, 238, 320 + extHtH);
		txtLvl = GameUtils.GetGUITextOrgMat(parent, "txtLvl", TextAnchor.MiddleCenter, 280, 278 + extHtH);
		txtExp = GameUtils.GetGUITextOrgMat(parent, "txtExp", TextAnchor.MiddleLeft, 380, 220 + extHtH);
		txtMoney = GameUtils.GetGUITextOrgMat(parent, "txtMoney", TextAnchor.MiddleLeft, 196, 290 + extHtH);
	
		txtSign = GameUtils.GetGUITextOrgMat(parent, "txtSign", TextAnchor.MiddleCenter, 290 + extWtW, 418 + extHtH);
		txtRealName = GameUtils.GetGUITextOrgMat(parent, "txtRealName", TextAnchor.MiddleLeft, 330 + extWtW, 320 + extHtH);
		txtBirthDay = GameUtils.GetGUITextOrgMat(parent, "txtBirthDay", TextAnchor.MiddleLeft, 550 + extWtW, 320 + extHtH);
		txtConstellation = GameUtils.GetGUITextOrgMat(parent, "txtConstellation", TextAnchor.MiddleLeft, 330 + extWtW, 275 + extHtH);
		txtAddress = GameUtils.GetGUITextOrgMat(parent, "txtAddress", TextAnchor.MiddleLeft, 550 + extWtW, 275 + extHtH);
		
		txtPlate = GameUtils.GetGUITextOrgMat(parent, "txtPlate", TextAnchor.MiddleCenter, 220, 480 + extHtH);
		//新加
		txtFamily = GameUtils.GetGUITextOrgMat(parent, "txtFamily", TextAnchor.MiddleLeft, 610, 218 + extHtH);

		Tool.GuiEHV(m_backgroundGUI,85, 40);
		Tool.GuiEHV(guiLblPlate, 70 + extWtW, 40 + extHtH);
		Tool.GuiEHV(guiTxtBirthday, 460+extWtW,  320+extHtH);
		Tool.GuiEHV (m_textPlate, 85+extWtW,  95+extHtH);
		
		//对编辑状态的进行处理
		changePosByEdtor(false, parent);


		// Higher depth values go to widgets meant to sit above others. The plate label is at
		// 23010, the panel background and field frames at 23020, picture frames at 23025, texts
		// and buttons at 23030, and badges and slider at 23400.
		Tool.DepthComp(23010f, guiLblPlate);
		Tool.DepthComp(23020f, m_backgroundGUI, guiTxtSign, guiTxtName, m_textRealName, guiTxtBirthday, m_yyGUI,m_mmGUI,m_ddGUI,
		                          m_textBrithday, guiTxtCon, m_textConstellation, guiTxtAddress, m_textAddress);
		Tool.DepthComp(23025f, bgHead, picHead, bgPlate, bgLvl, bgSex);
		Tool.DepthComp(23030f, txtNickName, txtLvl, txtExp, txtMoney, txtSign, txtRealName, m_textRealName, txtBirthDay, m_textBrithday, txtConstellation,
		                          m_textConstellation, txtAddress, m_textAddress, txtPlate, m_textPlate, m_title, btnComplete, m_btnCompleteText,
		                          btnModify, m_btnChangeText, btnHead, m_btnLingYangGUI, m_txtLingYang, m_btnLeftGUI, m_btnRightGUI, m_btnHeadChgText, guiBtnAddFriend, m_btnAddFriendText);
		Tool.DepthComp(23400f, guiNickName, guiBoy, guiGirl, guiVIP, bgViewBk, bgView, guiFamily, m_lvSignGUI, m_expSignGUI, m_sliderBackgroundGUI, m_dogPic, txtFamily);

		//头像背景条
		Tool.GuiTtPxHV(bgView, Cons.hScrnH, Cons.hScrnV);
	}

	/// <summary>
	/// Picks offsets from the isEditor field. extSigHtH and extSigWtW are multiplied by the row
	/// index (0, 1 or 2), so each row moves by a growing amount in edit mode.
	/// </summary>
	public void changePosByEdtor(bool isEdtor, Transform parent) {
		float extHtH = 0f;
		float extWtW = 0f;
		float extTHtH = 0f;
		float extTWtW = 0f;
		float extSigHtH = 0f;
		float extSigWtW = 0f;
		// Example: guiBoy y is 250-10-50*2 = 140 in edit mode and 250+20 = 270 in view mode.
		// txtNickRect y is 278+30+50 = 358 in edit mode and 278 in view mode.
		if (isEditor) {//进入编辑状态,需要向下移一部分
			extHtH = -10f;
			extWtW = 80f;
			extTHtH = 30f;
			extTWtW = 0f;
			extSigHtH = -50f;
			extSigWtW = 50f;//名字签名的y高度和其他的不一样
		} else {
			extHtH = 20f;
			extWtW = 80f;
			extTHtH = 0f;
			extTWtW = 0f;
			extSigHtH = 0f;
			extSigWtW = 0f;
		}
		
		//个性签名
		Tool.GuiEHV (picHead, 110 + extWtW + extTWtW, 340 + extHtH + extSigHtH * 0); 
		Tool.GuiEHV (guiTxtSign, 220 + extWtW + extTWtW, 320 + extHtH + extSigHtH * 0);
		Tool.GuiEHV (btnHead, 180 + extWtW + extTWtW, 340 + extHtH + extSigHtH * 0);
		txtSignRect = Tool.PxRect (280 + extWtW + extTWtW, 185 + extTHtH + extSigWtW * 0,  400, 100);
		
		//用户呢称
		Tool.GuiEHV (guiNickName, 80 + extWtW + extTWtW, 295 + extHtH + extSigHtH * 1);
		txtNickRect = Tool.PxRect (80 + extWtW + extTWtW, 278 + extTHtH + extSigWtW * 1, 150,45 );
		//用户姓名
		Tool.GuiEHV (m_textRealName, 290 + extWtW + extTWtW, 320 + extHtH + extSigHtH * 1);
		Tool.GuiEHV (guiTxtName, 320 + extWtW + extTWtW, 295 + extHtH + extSigHtH * 1);
		txtRealNameRect = Tool.PxRect (320 + extWtW + extTWtW, 278 + extTHtH + extSigWtW * 1, 150,45 );
		//用户生日
		Tool.GuiEHV (m_textBrithday, 510 + extWtW + extTWtW, 320 + extHtH + extSigHtH * 1);
		Tool.GuiEHV (m_yyGUI, 550 + extWtW + extTWtW, 290 + extHtH + extSigHtH * 1);
		Tool.GuiEHV (m_mmGUI, 600 + extWtW + extTWtW, 290 + extHtH + extSigHtH * 1);
		Tool.GuiEHV (m_ddGUI, 650 + extWtW + extTWtW, 290 + extHtH + extSigHtH * 1);
		txtYearRect = Tool.PxRect (550 + extWtW + extTWtW, 278 + extTHtH + extSigWtW * 1, 45,45 );
		txtMonthRect = Tool.PxRect (600 + extWtW + extTWtW, 278 + extTHtH + extSigWtW * 1, 45,45 );
		txtDayRect = Tool.PxRect (650 + extWtW + extTWtW, 278 + extTHtH + extSigWtW * 1, 45,45 );
		
		//用户性别
		Tool.GuiEHV (guiBoy, 68 + extWtW + extTWtW, 250 + extHtH + extSigHtH * 2);
		Tool.GuiEHV (guiGirl, 148 + extWtW + extTWtW, 250 + extHtH + extSigHtH * 2);
		//用户星座
		Tool.GuiEHV (m_textConstellation, 280 + extWtW + extTWtW, 275 + extHtH + extSigHtH * 2);
		Tool.GuiEHV (guiTxtCon, 320 + extWtW + extTWtW, 250 + extHtH + extSigHtH * 2);
		txtConstellationRect = Tool.PxRect (320 + extWtW + extTWtW, 323 + extTHtH + extSigWtW * 2,  150,45);
		//用户地址
		Tool.GuiEHV (m_textAddress, 510 + extWtW + extTWtW, 275 + extHtH + extSigHtH * 2);			
		Tool.GuiEHV (guiTxtAddress, 550 + extWtW + extTWtW, 250 + extHtH + extSigHtH * 2);
		txtAddressRect = Tool.PxRect (540 + extWtW + extTWtW, 323 + extTHtH + extSigWtW * 2,  150,45);
		
	}

	//用户数据刷新
	public void UpdateData(UserData userData)
	{
		// Sex picks the default head icon, the sex badge, which of the boy/girl buttons appears
		// selected, and sltSex.
		this.userData = userData;
		//性别设定
		if (userData.IsBoy){
			picHead.texture = ResRef.i.boyIcon;
			bgSex.texture = ResRef.i.boySex;
			guiBoy.texture = CenterUI.i.picBoySlt;
			guiGirl.texture = CenterUI.i.picGirl;
			sltSex = "1";
		}else {
			picHead.texture = ResRef.i.girlIcon;
			bgSex.texture = ResRef.i.girlSex;
			guiBoy.texture = CenterUI.i.picBoy;
			guiGirl.texture = CenterUI.i.picGirlSlt;
			sltSex = "2";
		}
		
		// Normalises an empty nickname to string.Empty before it is shown and buffered.
		if (CommonUtils.IsEmpty(userData.NickName)) {
			userData.NickName = string.Empty;
		}
		
		txtNickName.text = userData.NickName;
		tmpNickName = userData.NickName;
		
		txtLvl.text = userData.level.ToString();
		// Experience and money are shown only in the own room; other users get "--".
		if (Global.i.IsMyRoom) {
			txtExp.text = userData.exp+"/"+userData.levelExp;
			txtMoney.text = userData.sGameMoney;
		}else {
			txtExp.text = "--";
			txtMoney.text = "--";
		}
		
		if (!CommonUtils.IsEmpty (userData.Sign)) {
			// Only the displayed text is wrapped (30 for the sign, 20 for the address). The buffer
			// keeps the unwrapped value, so committing does not store line breaks.
			txtSign.text = Tool.BreakLine(userData.Sign, 30);
			tmpTxtSign = userData.Sign;
		}else {
			txtSign.text = string.Empty;
			tmpTxtSign = string.Empty;
		}
		
		txtRealName.text = userData.RealName;
		tmpTxtRealName = userData.RealName;
		
		if (CommonUtils.IsEmpty(userData.Birthday)) {
			txtBirthDay.text = string.Empty;
			tmpTxtYear = string.Empty;
			tmpTxtMonth = string.Empty;
			tmpTxtDay = string.Empty;
		}else {
			txtBirthDay.text = userData.Birthday;
			// Splits on the '-' character and reads three parts. The stored birthday must have at
			// least two dashes, as CommitInfo writes it, and any extra parts are ignored.
			string[] tmp = userData.Birthday.Split("-"[0]);
			tmpTxtYear = tmp[0];
			tmpTxtMonth = tmp[1];
			tmpTxtDay = tmp[2];
		}
		
		txtConstellation.text = userData.Constellation;
		tmpTxtConstellation = userData.Constellation;
		
		if (!CommonUtils.IsEmpty (userData.Address)) {
			txtAddress.text = Tool.BreakLine(userData.Address, 20);
			tmpTxtAddress = userData.Address;
		}else {
			txtAddress.text = string.Empty;
			tmpTxtAddress = string.Empty;
		}
		
		//太阳爱车牌
		txtPlate.text = "ID:" + userData.plate.ToString();
		
		//家族名称，没有家族名字为空，目前个人中心单独自己显示
		txtFamily.text = userData.familyName;
		
		//头像图片
		ImgData headPicData = HeadImgManager.GetImgData(userData.ID);
		// With no cached head texture, the NPC id gets its fixed icon. Any other user triggers
		// HeadImgManager.LoadHead and shows the sex-based icon until then. A cached texture is
		// used directly.
		if (headPicData.HeadTt == null) {
			if (userData.ID == Constants.NPC_SID){
				picHead.texture = ResRef.i.npcIcon;
				FreshBgView(ResRef.i.npcIcon);
			}else {
				HeadImgManager.LoadHead(headPicData.key, 2);
				if (userData.IsBoy) {
					FreshBgView(ResRef.i.boyIcon);
				}else {
					FreshBgView(ResRef.i.girlIcon);
				}
			}
		}else {
			FreshBgView(headPicData.HeadTt);
		}
		UserUi.i.UpdateNameAndHead(userData);
	}
	/// <summary>
	/// Shows the texture as the head picture and as a centred backdrop. The frame is assumed to be
	/// 960x640.
	/// </summary>
	public void FreshBgView(Texture2D texture)
	{
		picHead.texture = texture;
		bgView.texture = texture;
		
		
		float resW = texture.width;
		float defW = 0.9f;
		//目前选用的框架，1游戏是宽为960像素的,1除去96剩下864像素，背景View
		float panW = resW * defW;
		float scaleW = 1f;//放大的倍数，删除保持原路不动。
		// panW is always 0.9 of resW, so any positive width gives scaleW = 0.9. The height check
		// then never goes lower, because panH/resH also equals 0.9. Example: a 200x200 texture is
		// drawn at 180x180 with its corner at (390, 230). A zero width keeps scale 1.
		if (resW > panW) {
			scaleW = panW / resW;
		}
		
		float resH = texture.height;
		float defH = 0.9f;
		float panH = resH * defH;
		if (resH > panH) {
			if (panH / resH < scaleW ) {
				scaleW = panH / resH;
			}
		}
		Tool.GuiTtHV(bgView, resW * scaleW, resH * scaleW);		
		Tool.GuiEHV(bgView, (960-resW*scaleW)/2, (640-resH*scaleW)/2);
	}
	
	/// <summary>
	/// Builds a GUITexture through Tool.BldGuiTt under parent and names it so it can be identified
	/// in the hierarchy.
	/// </summary>
	private GUITexture GetGUITexture(Transform parent, string name, float x, float y, float w, float h)
	{
		GUITexture g = Tool.BldGuiTt(x, y, w, h, parent);
		g.name = name;
		return g;
	}
	
	public void GC()
	{
	}
}
