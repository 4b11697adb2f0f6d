/*
 * Holds one row of a ranking list: a background, two buttons, four text columns, and an optional
 * second-line text and click texture. SetMsg fills the texts from a BeautyPHBItem or clears them,
 * and removes the optional elements. SetPos, SetPosY and DragY move the row's elements and keep
 * topY current, so ClickTexture and SetMsgNext can later place their element at the row's present
 * height. Clicked reports hits only for rows bound to a user.
 */
using UnityEngine;

public class CBeautyItem
{
	public int itemIdx;
	public string fromUserId;
	public int msgIdx;
	public float topY;
	
	public GUITexture bgTexture;
	public GUITexture headTt = null;
	public GUITexture visitTt;//拜访
	public GUITexture guiSend;//送东西
	
	public GUIText msgOrderText;//排名
	public GUIText msgNOText;//账号
	public GUIText msgNameText;
	public GUIText msgValue;
	public GUIText msgNext = null;
	
	public int interCode;//拜访(send,urge,) 常量,ConstInterCode
	
	public GUITexture ClickTexture
	{
		get { return clickTexture; }
		// Assigning places the texture at topY with depth value 10620, so set it only after the
		// row has been positioned.
		set
		{
			clickTexture = value;
			Tool.GuiEV(clickTexture, topY);
			Tool.DepthComp(10620,clickTexture);
		}
	}
	
	public BeautyPHBItem msgItem;
	
	private GUITexture clickTexture;
	private float TXT_OFFSET_Y = 50;
	
	#region 增加第二行
	
	/// <summary>
	/// Puts msgNext 400 to the right of initX and TXT_OFFSET_Y below topY, level with the text
	/// columns. msgNext must already be assigned, since SetMsg destroys it and sets it to null.
	/// </summary>
	public void SetMsgNext(float initX)
	{
		Tool.GuiEHV(msgNext, initX+400, topY + TXT_OFFSET_Y);
		Tool.DepthComp(10610, msgNext);
	}
	
	#endregion
	#region 修改矩形的位置
	public const int BTN_LEFT_ADD_X = 120;
	public const int BTN_RIGHT_ADD_X = 145;
	
	#endregion
	#region 数据
	public void SetMsg(BeautyPHBItem item)
	{
		msgItem = item;
		// Both buttons get ActComp false on every call, whatever item is passed, so a caller that
		// wants them must re-enable them afterwards.
		Tool.ActComp(false, visitTt,guiSend);
		if (msgItem == null)
		{
			fromUserId = string.Empty;
			msgNameText.text = string.Empty;
			msgValue.text = string.Empty;
			msgOrderText.text = string.Empty;
			msgNOText.text = string.Empty;
		}
		else
		{
			fromUserId = msgItem.m_strUserID;
			msgNOText.text = msgItem.m_nApplyID.ToString();
			msgOrderText.text = msgItem.m_nUserOrder.ToString();
			msgNameText.text = msgItem.m_strUserNickName;
			msgValue.text = msgItem.m_nTicketCount.ToString();
		}
		
		//重置第二行
		if (msgNext != null)
		{
			// Every rebind destroys the second line and the click texture, so callers must
			// re-create them after SetMsg if the new item needs them.
			Tool.Destroy(msgNext);
			msgNext = null;
		}
		if (clickTexture != null)
		{
			Tool.Destroy(clickTexture);
			clickTexture = null;
		}
	}
	
	#endregion
	
	public void SetPos(float posX,float posY)
	{
		topY = posY;
		// Example: SetPos(100, 200) sets topY to 200, puts the buttons at y 213 with x offsets of
		// -85 and +40 around column 3, and puts the texts at y 250.
		Tool.GuiEHV(visitTt, posX + CPhbUI.titleCenterX[3] - 85, posY + 13);
		Tool.GuiEHV(guiSend, posX + CPhbUI.titleCenterX[3] + 40, posY + 13);
		Tool.GuiEHV(msgOrderText, posX + CPhbUI.titleCenterX[0], posY + TXT_OFFSET_Y);
		Tool.GuiEHV(msgNOText, posX + CPhbUI.titleCenterX[1], posY + TXT_OFFSET_Y);
		Tool.GuiEHV(msgNameText, posX + CPhbUI.titleCenterX[2], posY + TXT_OFFSET_Y);
		Tool.GuiEHV(msgValue, posX + CPhbUI.titleCenterX[3], posY + TXT_OFFSET_Y);
		Tool.GuiEV(bgTexture, posY);
		
		Tool.DepthComp(10600, bgTexture, msgOrderText, msgNOText, msgNameText, msgValue, visitTt,guiSend);
	}
	
	public void SetPosY(float posY)
	{
		topY = posY;
		Tool.GuiEV(visitTt, posY + 13);
		Tool.GuiEV(guiSend, posY + 13);
		Tool.GuiEV(msgOrderText, posY + TXT_OFFSET_Y);
		Tool.GuiEV(msgNOText, posY + TXT_OFFSET_Y);
		Tool.GuiEV(msgNameText, posY + TXT_OFFSET_Y);
		Tool.GuiEV(msgValue, posY + TXT_OFFSET_Y);
		Tool.GuiEV(bgTexture, posY);
	}
	public void DragY(float lerp)
	{
		// Moves everything by a delta, including the optional elements that SetPosY leaves alone.
		// For example, topY 200 with lerp -10 becomes 190.
		topY += lerp;
		Tool.GuiEDeltaV(visitTt,lerp);
		Tool.GuiEDeltaV(guiSend, lerp);
		Tool.GuiEDeltaV(msgOrderText, lerp);
		Tool.GuiEDeltaV(msgNOText, lerp);
		Tool.GuiEDeltaV(msgNameText, lerp);
		Tool.GuiEDeltaV(msgValue, lerp);
		Tool.GuiEDeltaV(bgTexture, lerp);
		if (msgNext != null) Tool.GuiEDeltaV(msgNext, lerp);
		if (clickTexture != null) Tool.GuiEDeltaV(clickTexture, lerp);
	}
	
	public bool Clicked(GUIElement guiE)
	{
		// Rows cleared by SetMsg(null) have an empty fromUserId and never count as clicked.
		// clickTexture is not among the elements checked.
		if (CommonUtils.IsEmpty(fromUserId)) return false;
		if (guiE == visitTt || guiE == guiSend || guiE == bgTexture
		    || guiE == msgOrderText || guiE == msgNOText 
		    || guiE == msgNameText || guiE == msgValue || guiE == msgNext)
			return true;
		return false;
	}
}
