/*
 * Shows the daily login reward panel: three day markers with the current login day highlighted,
 * and a 3x3 grid of covered boxes the player opens while reward tries remain. One instance is kept
 * in _i from Awake until GC, and OpenUI reactivates it or loads the RWD_UI level. Opening a box
 * sends an "rwd" message with the slot index and decrements the local count. FreshItem then shows
 * the returned reward id, and once tries run out the remaining boxes are revealed with random
 * rewards after one second. Closing destroys the panel and then opens the baby panel or the queued
 * alerts.
 */
using UnityEngine;
using System.Collections;

public class RwdUI : BaseUI
{
	public Texture2D picClose,picCloseDown;
	private GUIText m_titleText;
	
	public Texture2D picTop;
	public Texture2D picMid;
	public Texture2D picBtm;
	public Texture2D picFlower;
	
	public Texture2D picDayLine;
	public Texture2D picDayBgSlt,picDayBgDisable;
	public Texture2D[] picDayNumArr;
	public Texture2D[] picDayNumSltArr;
	
	public Texture2D[] picRewards;
	public Texture2D[] picNums;
	public Texture2D picSltBg,picClick,picSelect;
	
	public Texture2D picItemBg;
	public Texture2D picItem;
	public Texture2D picItemBox;
	
	private GUITexture[] guiItemBgArr,guiItemBgSelect,guiItemArr,guiItemBoxArr;
	private bool[] clickArr;
	private GUITexture[][] guiItemNumArr;
	
	private GUITexture guiClose,guiTop,guiMid,guiBtm,guiFlower;
	private GUITexture guiDayLine;
	private GUITexture[] guiDayBgArr,guiDayNumArr;
	private GUIText[] guiTxtDayDes;
	private GUIText guiTxtMsg;
	
	private static RwdUI _i;
	public static RwdUI i{get{return _i;}}
	public static void OpenUI(params object[] paramVals)
	{
		Debug.Log("[OpenUI.OpenUI]");
		// If the panel exists, only IsAct is set. Otherwise the parameters are stored in pVals
		// under RWD_UI after LoadLevel.
		if (i != null)
		{
			i.IsAct = true;
			return;
		}
		
		LoadLevel(RWD_UI);
		pVals[RWD_UI] = paramVals;
	}
	
	private bool isAct = false;
	public bool IsAct
	{
		get{ return isAct;}
		set
		{
			isAct = value;
			Tool.ActComp(isAct, this);
			
			if (isAct)
			{
				// 23999 is one below the 24000 that Start gives the panel's elements. The digit
				// textures stay hidden until GenNum shows them.
				DarkUi.i.darkDepth = 23999;
				Tool.ActComp(false, guiItemNumArr);
			}
			else
			{
				// Deactivating also destroys the panel through GC, so a later OpenUI loads it
				// again instead of reusing it.
				DarkUi.i.Unact();
				GC();
				
				//宝宝起名
				if (DataFactory.MyUserData.hasBaby)
				{
					BabyUI.OpenUI(5,DataFactory.MyUserData.babyList[0],false);
				}
				else
				{
					//中奖信息
					MsgManager.Instance.alertFlag=true;
					MsgManager.AlertMsgData();	
				}
			}
		}
	}
	public static bool IsOpen
	{get{return i != null && i.IsAct;}}
	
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
		string prefix1 = "Lang/everyday_login";
		string prefixBg = "Scene/SettleUI/TaskRes/award011";
		string prefixBgMid = "Scene/SettleUI/TaskRes/award012";
		string prefixBgBtm = "Scene/SettleUI/TaskRes/award013";
		
		string prefixLine = "Scene/RwdUI/res/day_count_bg1";
		string prefixBg2 = "Scene/RwdUI/res/day_count_bg3";
		
		string prefix2 = "Scene/ShopRes/Shop/Close";
		
		ResInfo rInfo1 = ResInfoMgr.i.GetPic(prefix1);
		ResInfo rInfoBg = ResInfoMgr.i.GetPic(prefixBg);
		picBtmInfo = ResInfoMgr.i.GetPic(prefixBgBtm);
		
		ResInfo rInfoBg2 = ResInfoMgr.i.GetPic(prefixLine);
		ResInfo rInfo2 = ResInfoMgr.i.GetPic(prefix2);
		
		float hCenter = Cons.hGameH;
		
		// initX is the background's left edge when it is centred on hCenter. GenRwdItem reuses
		// initX and picBtmInfo, so Start must run before any reward is shown.
		initX = hCenter - rInfoBg.h/2;
		float vInit = 640 - rInfoBg.v;
		guiClose = Tool.BldGuiTt(picClose, initX + rInfoBg.h-rInfo2.h+5, (640-rInfo2.v+5), this, prefix2);
		m_titleText = GameUtils.GetGUITextBtnMat(transform,"m_titleText",TextAnchor.MiddleCenter, hCenter, 640-rInfo1.v + 40, LocalLang.UITxtConst.BTNDAILYBONUS);
		
		guiTop = Tool.BldGuiTt(picTop, initX , vInit -2 ,this, prefixBg);
		guiMid = Tool.BldGuiTt(picMid, initX, picBtmInfo.v-4 ,this, prefixBgMid);
		Tool.GuiTtV(guiMid, 640 - rInfoBg.v-picBtmInfo.v + 47);
		guiBtm = Tool.BldGuiTt(picBtm, initX, 0,this, prefixBgBtm);
		
		guiFlower = Tool.BldGuiTt(picFlower, initX , vInit +5, this, prefixBg);
		
		guiTxtMsg = GameUtils.GetGUITextOrgMat(transform, "txtMsg", TextAnchor.MiddleLeft);
		guiTxtMsg.text = GetTxtMsg();
		Tool.GuiEHV(guiTxtMsg, initX + 40, vInit - 150);
		
		//日期 一二三
		guiDayBgArr = new GUITexture[3];
		guiDayNumArr = new GUITexture[3];
		guiTxtDayDes = new GUIText[3];
		
		#region 历史
		float hInit = rInfoBg2.h;
		float vInit2 = vInit-rInfoBg2.v;
		
		guiDayLine = Tool.BldGuiTt(picDayLine, hCenter-hInit-hInit, vInit2+10, this, prefixBg2);
		Tool.GuiTtH(guiDayLine, hInit*4);
		
		for (int i = 0; i < 3; i++)
		{
			// Markers are 2*hInit apart: i = 0, 1, 2 give left edges at hCenter minus 2.5, minus
			// 0.5 and plus 1.5 times hInit, and each label is centred hInit/2 to the right of its
			// marker's left edge.
			guiDayBgArr[i] = Tool.BldGuiTt(picDayBgDisable, hCenter - hInit/2+hInit*2*(i-1), vInit2 - 10, this, prefixLine);
			guiDayNumArr[i] = Tool.BldGuiTt(picDayNumArr[i], hCenter - hInit/2+hInit*2*(i-1), vInit2 - 10, this, prefixLine);
			guiTxtDayDes[i] = GameUtils.GetGUITextOrgMat(transform, "txtDes", TextAnchor.MiddleCenter);
			Tool.GuiEHV(guiTxtDayDes[i], hCenter+hInit*2*(i-1), vInit2 - 25);
			guiTxtDayDes[i].text = string.Format(LocalLang.CommConst.STR_DAY_TEXT, i+1);
		}
		
		// loginDays must be 1 to 3 here, because loginDays-1 indexes the three markers and
		// picDayNumSltArr.
		int loginDays = DataFactory.GetData<UserData>(DataFactory.MyUserId).loginDays-1;
		
		guiDayBgArr[loginDays].texture = picDayBgSlt;
		guiDayNumArr[loginDays].texture = picDayNumSltArr[loginDays];
		#endregion
		
		#region 礼物列表
		string prefixItem = "Scene/RwdUI/res/item";
		string prefixNum = "Scene/RwdUI/res/0";
		
		guiItemBgArr = new GUITexture[9];
		guiItemBgSelect = new GUITexture[9];
		guiItemBoxArr = new GUITexture[9];
		guiItemArr = new GUITexture[9];
		
		guiItemNumArr = new GUITexture[9][];
		clickArr = new bool[9];
		
		for (int i = 0; i < 9; i++)
		{
			// Slot i goes to column i % 3 and row i / 3, using integer division. For example, slot
			// 5 is column 2, row 1, at initX+310 and picBtmInfo.v+90.
			guiItemBgArr[i] = Tool.BldGuiTt(picItemBg, initX+40 + 135 * (i % 3), picBtmInfo.v - 35 + 125 * Mathf.FloorToInt(i / 3), this, prefixItem);
			guiItemBgSelect[i] = Tool.BldGuiTt(picItemBg, initX+40 + 135 * (i % 3), picBtmInfo.v - 35 + 125 * Mathf.FloorToInt(i / 3), this, prefixItem);
			guiItemBoxArr[i] = Tool.BldGuiTt(picItemBox, initX+40 + 135 * (i % 3), picBtmInfo.v - 35 + 125 * Mathf.FloorToInt(i / 3), this, prefixItem);
			guiItemArr[i] = Tool.BldGuiTt(picItemBg, initX+40 + 135 * (i % 3), picBtmInfo.v - 35 + 125 * Mathf.FloorToInt(i / 3), this, prefixItem);
			
			guiItemNumArr[i] = new GUITexture[4];
			for (int j = 0; j < 4; j++)
			{
				guiItemNumArr[i][j] = Tool.BldGuiTt(picNums[0], initX+55+ 135 * (i % 3)+j*20, picBtmInfo.v -35 + 125 * Mathf.FloorToInt(i / 3), this, prefixNum);
			}
			
			clickArr[i] = false;
		}
		#endregion
		
		#region 设置深度
		Tool.DepthComp(
			24000
			, guiMid, guiTop, guiBtm, m_titleText
			, guiDayLine, guiDayBgArr, guiDayNumArr,guiTxtDayDes
			, guiItemBgSelect, guiItemBgArr, guiItemArr,guiItemBoxArr
			, guiFlower, guiItemNumArr , guiTxtMsg
			, guiClose
		);
		#endregion
		
		IsAct = true;
		
	}
	
	float initX;
	private ResInfo picBtmInfo;
	
	
	private string GetTxtMsg()
	{
		UserData data = DataFactory.GetData<UserData>(DataFactory.MyUserId);
		return string.Format(LocalLang.CommConst.STR_RWD_TEXT, data.loginDays, data.rwdTimes);
	}
	
	
	/// <summary>
	/// Writes num right-aligned, one decimal digit per slot from the last. For 125, the digits 5, 2
	/// and 1 go into slots 3, 2 and 1, and the trailing loop blanks and hides slot 0. Zero blanks
	/// all four slots, and num must fit in four digits.
	/// </summary>
	private void GenNum(int sltIdx, int num)
	{
		int len = guiItemNumArr[sltIdx].Length;
		int curVal = 1;
		while (num > 0)
		{
			int aVal = num % 10;
			guiItemNumArr[sltIdx][len - curVal].texture = picNums[aVal];
			Tool.ActComp(true, guiItemNumArr[sltIdx][len - curVal]);
			num = Mathf.FloorToInt(num / 10);
			
			curVal++;
		}
		
		for (; curVal <= len; curVal++)
		{
			guiItemNumArr[sltIdx][len - curVal].texture = DarkUi.i.noneTt;
			Tool.ActComp(false, guiItemNumArr[sltIdx][len - curVal]);
		}
	}
	
	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		base.MouseDown(guiE, posi);
		if (guiE == guiClose)
		{
			guiClose.texture = picCloseDown;
		}
		SoundManager.Instance.PlaySound("openui",false);
	}
	
	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		base.MouseUp(guiE, posi);
		if (guiE == guiClose)
		{
			guiClose.texture = picClose;
			IsAct = false;
		}
		else
		{
			for (int i = 0; i < guiItemBoxArr.Length; i++)
			{
				if (guiE == guiItemBoxArr[i])
				{
					//已经点了
					if (clickArr[i]) return;
					//没次数了
					UserData data = DataFactory.GetData<UserData>(DataFactory.MyUserId);
					// rwdTimes is the local count of remaining tries. It is decremented below as
					// soon as the message is sent.
					if (data.rwdTimes <= 0)
					{
						MsgConfirmUI.i.Alert("10109");
						return;
					}
					// clickArr is set before sending, so a second tap on the same box returns
					// early.
					guiItemBgSelect[i].texture = picSelect;
					clickArr[i] = true;
					guiItemBoxArr[i].texture = picClick;
					
					guiItemBgArr[i].texture = picSltBg;
					
					// The message carries only the slot index under "si". FreshItem reads "si" and
					// the reward id "r_i" from the JSON it is given.
					JSONObject json = GameUtils.GetJSONObject("rwd", "1");
					json.JustAdd("si", i);
					GameUtils.SendMsg(json);
					
					data.rwdTimes--;
					guiTxtMsg.text = GetTxtMsg();
					
					return;
				}
			}
		}
	}
	
	public void FreshItem(JSONObject json)
	{
		int sltIdx = json.GetSend<int>("si");
		
		// The slot comes from GetSend under the same "si" key that MouseUp sends. Deactivating the
		// box cover reveals the reward underneath.
		guiItemBgArr[sltIdx].texture = picSltBg;
		
		Tool.ActComp(false, guiItemBoxArr[sltIdx]);
		
		int rwdIdVal = CommonUtils.ParseInt(json.GetRecd<string>("r_i"));
		GenRwdItem(rwdIdVal, sltIdx);
		
		SoundManager.Instance.PlaySound("up_level",false);
		
		// Uses the locally decremented count, so opening the last allowed box starts revealing the
		// rest.
		if(DataFactory.GetData<UserData>(DataFactory.MyUserId).rwdTimes <= 0)
			StartCoroutine(OpenOther());
	}
	
	private IEnumerator OpenOther()
	{
		yield return new WaitForSeconds(1);
		// The panel may have closed during the wait. Each unclicked slot is marked clicked, so
		// MouseUp ignores it, and gets a random reward id.
		if (IsAct)
		{
			for (int i = 0; i < clickArr.Length; i++)
			{
				if(clickArr[i])continue;
				clickArr[i] = true;
				
				int randId = RwdMng.RandID;
				
				GenRwdItem(randId, i);
				Tool.ActComp(false, guiItemBoxArr[i]);
			}
		}
	}
	
	private void GenRwdItem(int id, int idx)
	{
		RwdXMLData data = RwdMng.GetData(id);
		int scaleVal = 64;
		int addVal = 30;
		// Types 1 to 3 show picRewards[type-1] with data.val as a number, at size 64 and offset
		// 30. Type 4 loads an icon named by data.val.
		switch (data.type)
		{
			case 1:
				guiItemArr[idx].texture = picRewards[0];
				GenNum(idx, CommonUtils.ParseInt(data.val));
				break;
			case 2:
				guiItemArr[idx].texture = picRewards[1];
				GenNum(idx, CommonUtils.ParseInt(data.val));
				break;
			case 3:
				guiItemArr[idx].texture = picRewards[2];
				GenNum(idx, CommonUtils.ParseInt(data.val));
				break;
			case 4:
				// The changes to scaleVal and addVal here only affect the size and offset below if
				// the callback runs before GetIconTt returns.
				Store.i.GetIconTt(data.val,delegate(string path, object obj, object param1) 
				{
					guiItemArr[idx].texture = (obj as Texture);
					scaleVal = 120 ;
					addVal = 0;
				}, null);
				break;
		}
		
		
		Tool.GuiTtH(guiItemArr[idx], scaleVal);
		Tool.GuiTtV(guiItemArr[idx], scaleVal);
		Tool.GuiEHV(guiItemArr[idx], initX + 40 + 135 * (idx % 3) + addVal, picBtmInfo.v -35 + 125 * Mathf.FloorToInt(idx / 3) + addVal);
	}
}
