/*
 * Shows a received gift's sender, message and a mode-dependent set of buttons, and routes each
 * button click to one shared handler object. InitAndShow stores the gift and mode, loads both
 * avatars and the sender's sex icon through GiftUI.i, fills in name and level, and chooses which
 * buttons appear and what each calls. refreshHeader swaps in avatar textures that arrive later,
 * and the blacklist button opens a confirm dialog before ParkMgr.i is asked to add the sender.
 */
using UnityEngine;

public class Acknowledge : MonoBehaviour {

	public TextMesh txt_msg;
	public TextMesh txt_btnLeft;
	public TextMesh txt_btnRight;
	public TextMesh txt_btnMid;
	public TextMesh txt_name;
	public TextMesh txt_lv;
	
	public UITexture pic_up;
	public UITexture pic_down;

	public GameObject gameO_btnAdd;
	public GameObject gameO_btnLeft;
	public GameObject gameO_btnRight;
	public GameObject gameO_btnMid;
	public GameObject gameO_global;
	public GameObject gameO_input;
	public GameObject gameO_btnBlackList;	//黑名单
	
	public UISlicedSprite spr_sex;
	public YxInput script_input;
	
	private GiftData giftData;
	private int showType;
	
	void Awake(){
	}
	
	// Use this for initialization
	void Start () {
		InitStaticContent();
	}

	private void InitStaticContent(){
		Tool.InitContentTextMesh(txt_msg,null);
		Tool.InitBtnTextMesh(txt_btnLeft,null);
		Tool.InitBtnTextMesh(txt_btnRight,null);
		Tool.InitBtnTextMesh(txt_name,null);
		Tool.InitBtnTextMesh(txt_lv,null);
	}

	/// <summary>
	/// A null gift returns at once and leaves the panel unchanged. All three buttons are made
	/// visible first, so each mode only hides the ones it doesn't use; a showType other than 6 or 3
	/// keeps all three with their earlier labels and targets.
	/// </summary>
	public void InitAndShow(GiftData giftData , int showType){
		if(giftData==null) return;
		
		this.giftData = giftData;
		this.showType = showType;
		
		//初始化显示
		InitParam();
		
		//显示
		NGUITools.SetActive(this.gameObject,true);
		
		// The add-friend button is only ever hidden here, so it stays hidden on later calls unless
		// something else shows it again.
		if(ParkMgr.i.IsFrdByYx(giftData.fromUserId)){
			NGUITools.SetActive(gameO_btnAdd,false);
		}
		
		// The input is filled before the mode switch, so when mode 3 state 2 replaces giftData.msg
		// with the default thanks text, the input still shows the original message.
		script_input.text = giftData.msg;
		script_input.mDefaultText = giftData.msg;
		
		UserData ud = DataFactory.GetData<UserData>(giftData.fromUserId);
		txt_name.text = ud.NickName;
		txt_lv.text = ud.level+"";
		NGUITools.SetActive(gameO_btnBlackList, false);	//黑名单默认不显示
		NGUITools.SetActive(gameO_btnLeft,true);
		NGUITools.SetActive(gameO_btnRight,true);
		NGUITools.SetActive(gameO_btnMid,true);
		switch(this.showType){
		// States 1 and 2 leave only the middle send button; any other state keeps all three
		// buttons.
		case 6:
			switch(giftData.state){
			case 1:
				txt_btnMid.text = LocalLang.UITxtConst.BTNSENDOUT;
				addButtonMessage(gameO_btnMid,"fun_btnThanksSend");
				NGUITools.SetActive(gameO_btnLeft,false);
				NGUITools.SetActive(gameO_btnRight,false);
				break;
			case 2:
				txt_btnMid.text = LocalLang.UITxtConst.BTNSENDOUT;
				addButtonMessage(gameO_btnMid,"fun_btnThanksSend");
				NGUITools.SetActive(gameO_btnLeft,false);
				NGUITools.SetActive(gameO_btnRight,false);
				break;
			}
			//添加黑名单按钮判断
			initBlackList();
			script_input.enabled=true;
			break;
		case 3:
			script_input.enabled=false;
			switch(giftData.state){
			case 2:
				giftData.msg = LocalLang.CommConst.GIFT_THKS_DFT_MSG;
				
				txt_btnLeft.text = LocalLang.UITxtConst.BTNBACK;
				addButtonMessage(gameO_btnLeft,"fun_btnBack");
				
				txt_btnRight.text = LocalLang.UITxtConst.BTNSENDOUT;
				addButtonMessage(gameO_btnRight,"fun_btnThanksSend");
				
				NGUITools.SetActive(gameO_btnMid,false);
				
				script_input.enabled=true;
				break;
			// State 7 has no statements, so it falls through and is handled exactly like state 8.
			case 7:
				
				
			case 8:
				
				txt_btnMid.text = LocalLang.UITxtConst.BTNCLOSE;
				addButtonMessage(gameO_btnMid,"fun_btnThanksClose");
				NGUITools.SetActive(gameO_btnLeft,false);
				NGUITools.SetActive(gameO_btnRight,false);
				break;
			default:
				txt_btnLeft.text = LocalLang.UITxtConst.BTNCLOSE;
				addButtonMessage(gameO_btnLeft,"fun_btnThanksClose");
				
				txt_btnRight.text = LocalLang.UITxtConst.BTNSENDGIFT;
				addButtonMessage(gameO_btnRight,"fun_btnSendGift");
				
				NGUITools.SetActive(gameO_btnMid,false);
				break;
			}
			break;
		}
	}
	
	private void InitParam(){
		GiftUI.i.loadHeader(giftData.fromUserId,pic_up);
		GiftUI.i.loadHeader(DataFactory.MyUserId,pic_down);
		
		GiftUI.i.setSexIcon(giftData.fromUserId,spr_sex);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//Global method.
	public string getMsg() {
		return script_input.text;
	}
	
	/**
	 * 按钮方法定义.
	 */
	private void close(){
		// The panel is hidden before GiftUI is told, so the handler sees it already closed.
		NGUITools.SetActive(this.gameObject,false);
		GiftUI.i.fun_btnThanksTopClose();
	}
	
	private void addFriend(){
		NGUITools.SetActive(gameO_btnAdd,false);
		GiftUI.i.fun_btnAddFriend();
	}
	
	
	private void initMsgHint(){
		script_input.text = giftData.msg;
	}
	
	/// <summary>
	/// One call can update both pictures if the id matches both users. A null texture is ignored.
	/// </summary>
	public void refreshHeader(string userId, Texture2D pic_header){
		if(pic_header==null) return;
		if(userId == giftData.fromUserId){
			pic_up.material.mainTexture = pic_header;
		}
		if(userId.Equals(DataFactory.MyUserId)){
			pic_down.material.mainTexture = pic_header;
		}
	}
	
	private void fun_clickBlackList(){
		// The sender's id is handed to the dialog and comes back as the param of
		// fun_addToBlackList.
		MsgConfirmUI.i.Alert(true,new OkFunction(fun_addToBlackList),giftData.fromUserId,(CancelFunction)null,null,"10260");
	}
	
	public void fun_addToBlackList(object param){
		NGUITools.SetActive(gameO_btnBlackList, false);	//加黑名单后直接不显示
		ParkMgr.i.SendAddToBlacklistRQ(param);	
	}

	/**
	 *初始化黑名单（判断当前用户数据获取上面的userId是否自己的和已经在黑名单中。
	 * 
	 * */
	private void initBlackList(){
		// Shown only when the sender isn't the current user and isn't already blacklisted;
		// otherwise it stays hidden from the reset in InitAndShow.
		if(giftData.fromUserId != DataFactory.MyUserId && ! ParkMgr.i.IsInBlackList(giftData.fromUserId)){
			NGUITools.SetActive(gameO_btnBlackList, true);
		}
	}

	/**
	 * 为Item添加按钮方法.
	 * */
	private void addButtonMessage(GameObject item , string funName){
		// An existing UIButtonMessage is reused, so repeated InitAndShow calls overwrite the
		// function name instead of stacking components.
		if(item==null || funName==null || funName.Length==0) return;
		//添加点击后信息
		UIButtonMessage bm = item.GetComponent<UIButtonMessage>();
		if(bm==null){
			bm = item.AddComponent<UIButtonMessage>();
		}
		bm.target = gameO_global;
		bm.functionName = funName;
	}
}
