/*
 * Shows a confirmation dialog that either buys a shop item or adopts one, with a chosen sex and a
 * typed nickname. The static iLayout stores the cancel callback and the layout type. If no
 * instance exists yet, it stashes the item and texture and requests the "ConfirmUi" level, and
 * Start lays them out later; otherwise it lays out at once. The isAct setter shows or hides the
 * panel, and hiding clears the item and the cancel callback. Gc destroys the instance and resets
 * the load flag, so the next call loads the level again.
 */
using UnityEngine;

public class ConfirmUi : MouseUi {
	public const int TYPE_SHOP = 1;
	public const int TYPE_GIFT = 2;
	
	public static ConfirmUi i;
	/// <summary>
	/// The cancel callback and its argument are static so iLayout can set them before the instance
	/// exists.
	/// </summary>
	static CancelFunction CcFunc;
	static object ccParam;
	
	static ShopItem startData;
	static Texture startTt;
	static int layoutType;
	
	/// <summary>
	/// Keeps Act from requesting the level load twice until Gc or LogoutGC clears it.
	/// </summary>
	static bool isLoadLv = false;
	
    
	public ShopItem buyData;
	public TextMesh txt_title, txt_pice, txt_nickName, txt_input, txt_desc, txt_btn;
	public GameObject gameO_input; 
	public Material mat;
	public UITexture pic_icon;
	public UISlicedSprite pic_male, pic_female;
	public TextMesh txt_male, txt_female;
	
	/// <summary>
	/// true代表男孩
	/// false 代表女孩
	/// </summary>
	bool sltDogSex; 
	
	#region
	//@api
	public static void iLayout(int type, ShopItem data, Texture tt) {
		iLayout(type, data, tt, null, null, null, null);
	}
	public static void iLayout(int t, ShopItem data, Texture tt, OkFunction OkF, object okP, CancelFunction CcF, object ccP) {
		CcFunc = CcF;
		ccParam = ccP;
		layoutType = t;
		
		// Start not exec when not loaded
		if (i == null) {
			startData = data;
			startTt = tt;
			
			Act();
		} else {
			i.Layout(data, tt);
		}
	}

	public static void Act() {
		if (isLoadLv) {
			return;
		}
		isLoadLv = true;
		
		Native.i.LoadLv("ConfirmUi");
	}
	public static void Unact() {
		if (i == null) {
			return;
		}
		i.Gc();
	}
	
	public static void iGcAdopt() {
		if (i == null) {
			return;
		}
		i.GcAdopt();
	}
	
	//@logout
	public static void LogoutGC() {
		isLoadLv = false;
	}
	#endregion api
	
	
	#region
	bool _isAct;
	bool isAct {
		set {
			// The early return makes repeated sets no-ops, so the click sound and the clearing of
			// fields only happen on a real change.
			if(_isAct == value) return;
			_isAct = value;
			
			if(value)
			{
				OnShow();
			}else{
				OnHide();
				
				buyData = null;
				CcFunc = null;
				ccParam = null;
			}
			SoundManager.ClickBtn();
		}
		get{return _isAct;}
	}
	
	void OnShow()
	{
		Tool.ActComp(true, this);
		NGUITools.SetActive(gameObject, true);
	}
	
	public void Awake() {
		transform.parent = Global.i.transform;
		i = this;
        //pic_icon是dog广告的图像，现在将mat的拷贝附加在pic_icon上
		pic_icon.material = Instantiate(mat) as Material;
	}
	
	void InitFont() {
		Tool.InitBtnTextMesh(txt_title, null);
		Tool.InitBtnTextMesh(txt_pice, null);		
		Tool.InitBtnTextMesh(txt_btn, LocalLang.UITxtConst.BTNBUY);
		Tool.InitBtnTextMesh(txt_nickName, string.Empty);
        
		Tool.InitContentTextMesh(txt_desc, null);
		Tool.InitContentTextMesh(txt_input, string.Empty);
		
		Tool.InitContentTextMesh(txt_male, LocalLang.UITxtConst.BOY);
		Tool.InitContentTextMesh(txt_female, LocalLang.UITxtConst.GIRL);
		
		//输入框初始化
		YxInput input = gameO_input.GetComponent<YxInput>();
		input.mDefaultText = LocalLang.ConfirmUi.nickBg;
	}

	public void Start() {
		InitFont();
		PostStart();
	}
	
	void PostStart() {
		// start	
		if (startData == null) return;  //Layout（）已经执行了，直接return
		// The data was queued by iLayout before the instance existed; clearing it stops a later
		// Start from showing stale data.
		Layout(startData, startTt);
		startData = null;
		startTt = null;
	}
	
	void OnHide()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
    /// <summary>
    ///界面按钮功能 
    /// </summary>
	void OnBuy() {
		if (layoutType == ConfirmType.Buy) {
			ShopMgr.i.BuyItem(buyData.sId);
			isAct = false;
			return;
		}
		// Text that is empty or still equal to the placeholder counts as no nickname, so an alert
		// shows and the dialog stays open.
		if (txt_input.text == string.Empty || txt_input.text == LocalLang.ConfirmUi.nickBg) {
			MsgConfirmUI.i.Alert("10108");
			return;
		}
		
		Adopt.i.MakeSure(buyData.sId, sltDogSex, txt_input.text);
		isAct = false;
	}
	
	void OnClose() {
		// These are copied first because setting isAct to false nulls the static fields.
		CancelFunction ccF = CcFunc;
		object ccP = ccParam;
		isAct = false;
		if (ccF != null) {
			ccF(ccP);		
		}
	}
	
	void OnBoy()
	{
	    pic_male.GetComponent<UISlicedSprite>().spriteName = "maleChoose";
        pic_female.GetComponent<UISlicedSprite>().spriteName = "female";
	    sltDogSex = true;
	    SoundManager.ClickBtn();
	}
	
	void OnGirl()
	{
	    pic_male.GetComponent<UISlicedSprite>().spriteName = "male";
        pic_female.GetComponent<UISlicedSprite>().spriteName = "femaleChoose";
	    sltDogSex = false;
	    SoundManager.ClickBtn();
	}
	
	void Layout(ShopItem data, Texture iconTt) {
		buyData = data;
		
		pic_icon.material.mainTexture = iconTt;
		txt_title.text = buyData.std.name;
		txt_pice.text = buyData.sPrice;
		// Embedded newlines are removed, then the text is rewrapped by Tool.BreakLine with a width
		// of 22.
		string temp = buyData.std.des.Replace("\n", string.Empty);
		txt_desc.text = Tool.BreakLine(temp, 22);
		txt_nickName.text = LocalLang.UITxtConst.BTNNICK;
		txt_input.text = LocalLang.ConfirmUi.nickBg;
		
		isAct = true;
	}
	
	void GcAdopt() {
		txt_input.text= string.Empty;
	}
	#endregion
	
	void Gc() {		
		if (i == null) {
			return;
		}
		
		// i
		Tool.Destroy(this);
		// Clearing i lets iLayout take its queue-and-load path again.
		i = null;

		// e
		isLoadLv = false;
	}
}
