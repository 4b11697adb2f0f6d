/*
 * Displays one row of a scrolling message list, built from separate GUITexture and GUIText
 * elements. SetMsg fills the row from a MsgData: it hides every action button, sets the sender's
 * head image, then shows either the interaction-level icon and label or the date, depending on
 * NewsUI.i.showType. SetPos lays the row out, SetPosY resets only vertical offsets, and DragY
 * shifts everything by a delta while scrolling. The shared topY field tracks the row's current top
 * and is read when the ClickTexture and msgNext overlays are placed. Clicked reports whether a hit
 * element belongs to this row, and only when the row has a sender.
 */
using System;
using UnityEngine;

public class NewsItem
{
	public int itemIdx;
	/// <summary>
	/// Set by SetMsg from the message's fromId; when it is empty, Clicked returns false for every
	/// element.
	/// </summary>
	public string fromUserId;
	public int msgIdx;
	/// <summary>
	/// Kept current by SetPos, SetPosY and DragY, and read by the ClickTexture setter and
	/// SetMsgNext to place overlays on the row.
	/// </summary>
	public float topY;
	public GUITexture bgTexture;
	public GUITexture headTt, headTtBox, visitTt;
	public GUITexture guiAddBlackList, guiSend, guiDetail;
	
	public GUITexture guiBtnGB, guiBtnCancel, guiBtnQH, guiBtnBack, guiBtnDel, guiBtnRemove;
	public GUIText m_selfName, msgText, msgNext, dateText;
	public GUITexture guiInterLvl, guiDisplay;
	public GUIText txtBtnDisp, txtBtnBlackList, txtBtnVisit, txtBtnSend, txtBtnDetail;
	public GUIText txtBtnGB, txtBtnCancel, txtBtnQH, txtBtnBack, txtBtnDel, txtBtnRemove;
	public GUIText txtLvlName;
	/// <summary>
	/// Result of InterMng.Instance.InterLvlUp, recomputed by both SetMsg overloads.
	/// </summary>
	public int interCode;
	
	public const int BTN_LEFT_ADD_X = 320;
	public const int BTN_RIGHT_ADD_X = 450;
	/// <summary>
	/// Extra offsets for the button labels in SetPos; SetPosY derives smaller ones from posAddY:
	/// 30/3 = 10, 30/5 = 6 and 2.5 * 30 = 75.
	/// </summary>
	private float posAddX = 55f, posAddY = 30f;
    private GUITexture clickTexture;
	public MsgData msgData;
	/// <summary>
	/// Assigning places the texture vertically at topY and gives it depth 11003, above the 11001
	/// used for the row elements and the 11002 used for msgNext; SetMsg destroys it and resets it
	/// to null.
	/// </summary>
	public GUITexture ClickTexture 
	{
		get {return clickTexture;}
		set {
			clickTexture = value;
			Tool.GuiEV(clickTexture, topY);
			Tool.DepthComp(11003f, clickTexture);
		}
	}
    
    /// <summary>
    /// Replaces the head texture only when HeadImgManager has an image for userId; otherwise the
    /// placeholder set by SetMsg stays.
    /// </summary>
    public void FreshHeadImg(string userId)
    {
        ImgData imgd = HeadImgManager.GetImgData(userId);
        if(imgd.HeadTt != null){
            Debug.Log("begin fresh*************************************************************");
            headTt.texture = imgd.HeadTt;
        }
    }    
    
	/// <summary>
	/// Uses topY, so it must come after SetPos or SetPosY; DragY then moves msgNext, and the next
	/// SetMsg destroys it.
	/// </summary>
	public void SetMsgNext (float initX)
	{
		Tool.GuiEHV(msgNext, initX + 300, topY + 80);
		Tool.DepthComp(11002f, msgNext);
	}
	/// <summary>
	/// A null message clears the row. For message id 10098 the interaction level is adjusted before
	/// the message parameters are filled: interCode 4 or 5 forces INTER_LVL_CNT - 3, codes 0 and 10
	/// keep the level, and any other code lowers it by one (level 3 with code 2 gives 2).
	/// </summary>
	public void SetMsg (MsgData msgData)
	{
		this.msgData = msgData;
		if (this.msgData == null) {
			SetMsg (msgData, string.Empty);
			return;
		} else if (this.msgData.MsgId == "10098") {
			InterData data = this.msgData.interData;
			int interLvl = InterMng.GetInterLvl (data.Val);
			interCode = InterMng.Instance.InterLvlUp (data, interLvl, false);
			if (interCode == 5 || interCode == 4)
				interLvl = Constants.INTER_LVL_CNT - 3;
			else if (interCode != 0 && interCode != 10)
				interLvl--;
			string sexText = Constants.textDiffSex[interLvl];
			if (data.SameSex) {
				sexText = Constants.textSameSex [interLvl];
			}
			this.msgData.SetParamValues (new string[]{data.tUserName, data.tDogName, sexText, 
				DataFactory.GetMyGameData (data.dogId).Name});	
		} 
		// The final text comes from MsgManager using the parameters set above, so SetParamValues
		// must run first.
		string msg = MsgManager.GetMsgContent (this.msgData);
		SetMsg (this.msgData, msg);
	}
	
	/// <summary>
	/// Because the row is reused for different messages, every visual state is reset here rather
	/// than assumed from the last call.
	/// </summary>
	private void SetMsg (MsgData msgData, string msg)
	{
		string fromId;
		string date;
		string fromName;
		if (msgData == null) {
			fromId = string.Empty;
			date = string.Empty;
			fromName = string.Empty;
		} else {
			fromId = msgData.fromId;
			date = msgData.DateCreate;
			// Reads this.msgData, which the public SetMsg has just set to the same object.
			fromName = MsgManager.GetMsgContent ("10104", new string[]{this.msgData.fromName});
		}
		
		fromUserId = fromId;
		// Hides every button and label first; only the interaction branch below turns specific
		// ones back on, so nothing carries over from a previous message.
		Tool.ActComp (false, visitTt, guiAddBlackList, guiSend, guiDetail, guiDisplay, guiBtnGB,
			guiBtnCancel, guiBtnRemove, guiBtnQH, guiBtnBack, guiBtnDel
			, txtBtnVisit, txtBtnBlackList, txtBtnSend, txtBtnDetail, txtBtnDisp, txtBtnGB
			, txtBtnCancel, txtBtnRemove, txtBtnQH, txtBtnBack, txtBtnDel);
		if (CommonUtils.IsEmpty (fromId))
			Tool.ActComp (false, headTt);
		else {
			Tool.ActComp (true, headTt);
			
            // A cached head image is used directly. Otherwise a boy or girl placeholder is shown
            // and LoadHead is requested, and FreshHeadImg can later swap in the loaded image.
            ImgData imgData = HeadImgManager.GetImgData(fromUserId);
		    if(imgData.HeadTt != null){
                headTt.texture = imgData.HeadTt;
            }else{
    			UserData user = DataFactory.GetData<UserData> (fromId);
                Debug.Log("begin port*********************************************************");
                headTt.texture = user.IsBoy ? NewsUI.i.bgBoy : NewsUI.i.bgGirl;

                if(headTt.texture != null){
                    Debug.Log("end port*********************************************************");
                }

                HeadImgManager.LoadHead(fromUserId, 1);
            }
		}
		// Line width passed to Tool.BreakLine, narrowed to 26 in the interaction view.
		int size = 30;
		int showType = NewsUI.i.showType;
		if (showType == NewsUI.SHOW_INTER) {
			size = 26;
			Tool.ActComp (false, dateText, m_selfName);
			InterData data = null;
			if (this.msgData != null)
				data = this.msgData.interData;
			if (data != null) {
				int t = 0;
				int interLvl = InterMng.GetInterLvl (data.Val);
				interCode = InterMng.Instance.InterLvlUp (data, interLvl, false);
				if (data.SameSex) {
					guiInterLvl.texture = NewsUI.i.picInterLvl [interLvl];
					txtLvlName.text = Constants.textSameSex [interLvl];
				} else {
					guiInterLvl.texture = NewsUI.i.picInterLvl2 [interLvl];
					txtLvlName.text = Constants.textDiffSex [interLvl];
				}
				
				// && binds tighter than ||, so this is (second-highest level and different sex) or
				// any level from INTER_LVL_CNT - 1 up. t starts one level below, and only INTER_NO
				// keeps it at interLvl.
				if (interLvl == Constants.INTER_LVL_CNT - 2 && !data.SameSex || 
					interLvl >= Constants.INTER_LVL_CNT - 1) {
					t = interLvl - 1;			 
					switch (interCode) {
					case NewsUI.INTER_GB_OK:
						txtLvlName.text = LocalLang.UITxtConst.BTNBABYREQ;
						Tool.ActComp (true, guiDetail, txtBtnDetail);
						break;
					// Several cases replace msg with a formatted status string, and that string is
					// what gets broken into lines and displayed below.
					case NewsUI.INTER_GB_WAIT:
						msg = string.Format (LocalLang.CommConst.STR_INTER_GB_ING, 
							data.tUserName, data.tDogName, 
							DataFactory.GetMyGameData (data.dogId).Name);
						txtLvlName.text = LocalLang.UITxtConst.BTNWAITING;
						break;
					case NewsUI.INTER_QH_WAIT:
						msg = string.Format (LocalLang.CommConst.STR_INTER_QH_ING, 
							data.tUserName, data.tDogName, 
							DataFactory.GetMyGameData (data.dogId).Name);
						txtLvlName.text = LocalLang.UITxtConst.BTNWAITING;
						break;
					case NewsUI.INTER_GB_SELF_OK:
						txtLvlName.text = LocalLang.UITxtConst.BTNGAOBAIOK;
						Tool.ActComp (true, guiBtnGB, txtBtnGB);
						break;
					case NewsUI.INTER_GB_SELF_ED:
						msg = string.Format (LocalLang.CommConst.STR_INTER_GB_ED, 
							data.tUserName, data.tDogName, 
							DataFactory.GetMyGameData (data.dogId).Name);
						
						txtLvlName.text = LocalLang.UITxtConst.BTNZHUIQIUZHE;
						Tool.ActComp (true, guiDetail, txtBtnDetail);
						break;
					case NewsUI.INTER_QH_SELF_ED:
						msg = string.Format (LocalLang.CommConst.STR_INTER_QH_ED, 
							data.tUserName, data.tDogName, 
							DataFactory.GetMyGameData (data.dogId).Name);
						
						txtLvlName.text = LocalLang.UITxtConst.BTNZHUIQIUZHE;
						Tool.ActComp (true, guiDetail, txtBtnDetail);
						break;
					case NewsUI.INTER_OK_NORMAL:
					case NewsUI.INTER_OK_NEXT:
					case NewsUI.INTER_SELF_OK:
						txtLvlName.text = LocalLang.UITxtConst.BTNQIUHUNOK;
						Tool.ActComp (true, guiBtnQH, txtBtnQH);
						break;
					case NewsUI.INTER_NO:
						t = interLvl;
						break;
					}
					// Only the same-sex icon uses t. For example, a same-sex pair at level 5 with
					// INTER_GB_WAIT shows picInterLvl[4], while with INTER_NO it shows
					// picInterLvl[5]; different-sex always uses interLvl.
					if (data.SameSex)
						guiInterLvl.texture = NewsUI.i.picInterLvl [t];
					else
						guiInterLvl.texture = NewsUI.i.picInterLvl2 [interLvl];
				}
			}
			// Runs after the switch, so a replaced msg counts; an empty message hides the level
			// icon and label.
			Tool.ActComp (!CommonUtils.IsEmpty (msg), guiInterLvl, txtLvlName);
		} else {
			Tool.ActComp (true, dateText, m_selfName);
			Tool.ActComp (false, guiInterLvl, txtLvlName);
			if (CommonUtils.IsEmpty (date)) {
				dateText.text = string.Empty;
			} else {
				// A date from today shows as time (HH:mm:ss), any other day as yy-MM-dd.
				DateTime dt = CommonUtils.DateParse (date);
				if (CommonUtils.IsSameDay (dt, DateTime.Now))
					dateText.text = CommonUtils.GetFormatDate (dt, "HH:mm:ss");
				else
					dateText.text = CommonUtils.GetFormatDate (dt, "yy-MM-dd");
			}			
		}
		// With no text, the sender name is shown in full; otherwise it is cut to 12 characters
		// plus "..." (a 15-character name keeps its first 12).
		if (CommonUtils.IsEmpty (msg)) {
			msgText.text = string.Empty;
			m_selfName.text = fromName;
		} else {
			string msgStr = Tool.BreakLine(msg, size);
			string fromStr = fromName;
			if (fromStr.Length > 12)
                fromStr = fromName.Substring(0, 12) + "...";
			// Show types 1 to 3 hide the sender name, and types 6 to 9 cut the already line-broken
			// text at 30 characters, so line breaks count toward the limit.
			if (NewsUI.i.showType == 1 || NewsUI.i.showType == 2 ||
				NewsUI.i.showType == 3)
				fromStr = string.Empty;
			switch (NewsUI.i.showType) {
			case 6:
			case 7:
			case 8:
			case 9:
				if (msgStr.Length > 30)
					msgStr = msgStr.Substring (0, 30) + "...";
				break;
			}
			// A failed assignment is logged and leaves the text empty instead of propagating.
			try {
				msgText.text = msgStr;
			} catch (Exception e) {
				Debug.LogWarning ("[NewsUI.SetMsg] set msg exception : " + e.Message);
				msgText.text = string.Empty;
			}
			m_selfName.text = fromStr;
			
		}
		// Both overlays belong to one message, so they are destroyed and nulled; DragY checks for
		// null before moving them.
		if (msgNext != null) {
            Tool.Destroy(msgNext);
		    msgNext = null;
        }

        if (clickTexture != null)
        {
            Tool.Destroy(clickTexture);
            clickTexture = null;
        }
	}
	
	/// <summary>
	/// Sets topY and places each element at fixed offsets from (posX, posY). Button labels add
	/// posAddX and posAddY, so txtBtnSend lands at posX + 525, posY + 40. All row elements then get
	/// depth 11001; msgNext and clickTexture are not placed here.
	/// </summary>
	public void SetPos (float posX, float posY)
	{
		topY = posY;
		Tool.GuiEHV (headTt, posX + 55f, posY + 20f);
		Tool.GuiEHV (headTtBox, posX + 47f, posY + 13f);
		Tool.GuiEHV (visitTt, posX + 135f, posY + 55f);
		Tool.GuiEHV (guiAddBlackList, posX + 135f, posY + 6f);
		Tool.GuiEHV (guiSend, posX + 600f, posY + 6f);
		Tool.GuiEHV (guiDetail, posX + 600f, posY + 6f);
		Tool.GuiEHV (guiDisplay, posX + 600f, posY + 6f);
		Tool.GuiEHV (guiBtnGB, posX + 450f, posY + 10f);
		Tool.GuiEHV (guiBtnCancel, posX + 450f, posY + 10f);
		Tool.GuiEHV (guiBtnQH, posX + 450f, posY + 10f);
		Tool.GuiEHV (guiBtnBack, posX + 600f, posY + 6f);
		Tool.GuiEHV (guiBtnDel, posX + 600f, posY + 55f);
		Tool.GuiEHV (guiBtnRemove, posX + 450f, posY + 10f);
		Tool.GuiEHV (m_selfName, posX + 180f, posY + 107f);
		Tool.GuiEHV (msgText, posX + 170f + 20f, posY + 70f);
		Tool.GuiEHV (dateText, posX + 600f, posY + 107f);
		Tool.GuiEHV (bgTexture, posX + 34, posY);
		Tool.GuiEHV (guiInterLvl, posX + 475f, posY + 85f);
		Tool.GuiEHV (txtLvlName, posX + 510f, posY + 75f);
		
		Tool.GuiEHV (txtBtnVisit, posX + 150f + posAddX, posY + 75f + posAddY);
		Tool.GuiEHV (txtBtnBlackList, posX + 150f + posAddX, posY + 8f + posAddY);
		Tool.GuiEHV (txtBtnSend, posX + 470f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnDetail, posX + 455f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnDisp, posX + 455f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnGB, posX + 455f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnCancel, posX + 455f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnQH, posX + 455f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnBack, posX + 455f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnDel, posX + 350f + posAddX, posY + 10f + posAddY);
		Tool.GuiEHV (txtBtnRemove, posX + 455f + posAddX, posY + 10f + posAddY);
		
		Tool.DepthComp (11001f, bgTexture, msgText, dateText, 
			headTt, headTtBox, m_selfName,
			guiInterLvl, txtLvlName,
			visitTt, guiAddBlackList, guiSend, guiDetail, guiDisplay, guiBtnGB
			, guiBtnCancel, guiBtnRemove, guiBtnQH, guiBtnBack, guiBtnDel
			, txtBtnVisit, txtBtnBlackList, txtBtnSend, txtBtnDetail, txtBtnDisp, txtBtnGB
			, txtBtnCancel, txtBtnRemove, txtBtnQH, txtBtnBack, txtBtnDel);
	}
	/// <summary>
	/// Changes only vertical placement and leaves depth untouched. For example, guiBtnGB goes to
	/// posY + 10 and txtLvlName to posY + 75.
	/// </summary>
	public void SetPosY (float posY)
	{
		topY = posY;
		Tool.GuiEV (headTt, posY + posAddY / 3);
		Tool.GuiEV (headTtBox, posY + posAddY / 3);
		Tool.GuiEV (visitTt, posY + 55f);
		Tool.GuiEV (guiAddBlackList, posY + posAddY / 5);
		Tool.GuiEV (guiSend, posY + posAddY / 5);
		Tool.GuiEV (guiDetail, posY + posAddY / 5);
		Tool.GuiEV (guiDisplay, posY + posAddY / 5);
		Tool.GuiEV (guiBtnGB, posY + posAddY / 3);
		Tool.GuiEV (guiBtnCancel, posY + posAddY / 3);
		Tool.GuiEV (guiBtnQH, posY + posAddY / 3);
		Tool.GuiEV (guiBtnBack, posY + posAddY / 5);
		Tool.GuiEV (guiBtnDel, posY + 55f);
		Tool.GuiEV (guiBtnRemove, posY + posAddY / 3);
		Tool.GuiEV (m_selfName, posY + 107f);
		Tool.GuiEV (msgText, posY + 82f);
		Tool.GuiEV (dateText, posY + 107f);
		Tool.GuiEV (bgTexture, posY);
		Tool.GuiEV (guiInterLvl, posY + 85f);
		Tool.GuiEV (txtLvlName, posY + 2.5f * posAddY);
		
		Tool.GuiEV (txtBtnVisit, posY + 75f + posAddY);
		Tool.GuiEV (txtBtnBlackList, posY + 8f + posAddY);
		Tool.GuiEV (txtBtnSend, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnDetail, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnDisp, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnGB, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnCancel, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnQH, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnBack, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnDel, posY + 10f + posAddY);
		Tool.GuiEV (txtBtnRemove, posY + 10f + posAddY);
	}
	/// <summary>
	/// Adds the scroll delta to topY, so overlays added later through ClickTexture or SetMsgNext
	/// land at the dragged position.
	/// </summary>
	public void DragY (float lerp)
	{
		topY += lerp;
		Tool.GuiEDeltaV (headTt, lerp);
		Tool.GuiEDeltaV (headTtBox, lerp);
		Tool.GuiEDeltaV (visitTt, lerp);
		Tool.GuiEDeltaV (guiAddBlackList, lerp);
		Tool.GuiEDeltaV (guiSend, lerp);
		Tool.GuiEDeltaV (guiDetail, lerp);
		Tool.GuiEDeltaV (guiDisplay, lerp);
		Tool.GuiEDeltaV (guiBtnGB, lerp);
		Tool.GuiEDeltaV (guiBtnCancel, lerp);
		Tool.GuiEDeltaV (guiBtnQH, lerp);
		Tool.GuiEDeltaV (guiBtnBack, lerp);
		Tool.GuiEDeltaV (guiBtnDel, lerp);
		Tool.GuiEDeltaV (guiBtnRemove, lerp);
		Tool.GuiEDeltaV (m_selfName, lerp);
		Tool.GuiEDeltaV (msgText, lerp);
		Tool.GuiEDeltaV (dateText, lerp);
		Tool.GuiEDeltaV (bgTexture, lerp);
		Tool.GuiEDeltaV (guiInterLvl, lerp);
		Tool.GuiEDeltaV (txtLvlName, lerp);
		if (msgNext != null)
			Tool.GuiEDeltaV (msgNext, lerp);
		if (clickTexture != null)
			Tool.GuiEDeltaV (clickTexture, lerp);
		
		Tool.GuiEDeltaV (txtBtnVisit, lerp);
		Tool.GuiEDeltaV (txtBtnBlackList, lerp);
		Tool.GuiEDeltaV (txtBtnSend, lerp);
		Tool.GuiEDeltaV (txtBtnDetail, lerp);
		Tool.GuiEDeltaV (txtBtnDisp, lerp);
		Tool.GuiEDeltaV (txtBtnGB, lerp);
		Tool.GuiEDeltaV (txtBtnCancel, lerp);
		Tool.GuiEDeltaV (txtBtnQH, lerp);
		Tool.GuiEDeltaV (txtBtnBack, lerp);
		Tool.GuiEDeltaV (txtBtnDel, lerp);
		Tool.GuiEDeltaV (txtBtnRemove, lerp);
	}
	
	/// <summary>
	/// headTtBox, m_selfName, msgNext and clickTexture are not in the list, so clicks on them
	/// return false.
	/// </summary>
	public bool Clicked (GUIElement guiE)
	{
		if (CommonUtils.IsEmpty (fromUserId)) {
			return false;
		}
		if (guiE == headTt || guiE == msgText || guiE == dateText || guiE == bgTexture
			|| guiE == visitTt || guiE == guiAddBlackList || guiE == guiSend || guiE == guiDetail ||
			guiE == guiDisplay || guiE == guiBtnGB || guiE == guiBtnCancel ||
			guiE == guiBtnQH || guiE == guiBtnBack || guiE == guiBtnDel || 
			guiE == guiBtnRemove || guiE == guiInterLvl || guiE == txtBtnVisit || guiE == txtBtnBlackList || 
			guiE == txtBtnSend || guiE == txtBtnDetail || guiE == txtBtnGB || 
			guiE == txtBtnCancel || guiE == txtBtnQH || guiE == txtBtnBack || guiE == txtBtnDel ||
			guiE == txtBtnDetail || guiE == txtBtnDisp || guiE == txtLvlName)
			return true;
		return false;
	}
	
	public void GC ()
	{
		
	}
}
