/*
 * A fold-out menu on the right: a closed box button opens it, a second box button closes it, and
 * its item buttons open tabs of the pet shop UI. Setting isAct starts a SmoothDamp countdown that
 * Update runs. It also starts the OpenMenu coroutine, which reveals or hides the items one by one
 * and then opens or closes the shop. Item buttons carry their index as their name and sit on an
 * item layer, so the mouse handlers get the index by parsing the name; the last item is the shop
 * and is found by hit test instead. The dust and pack methods switch box pictures while something
 * is dragged over them.
 */
using UnityEngine;
using System.Collections;

public class RMenuUi : MouseUi
{
	#region menus
	public const int FEED = 0;
	public const int DRESS = 1;
	public const int PAINT = 2;
	public const int BONE = 3;
	public const int MAX_V = 4;
	#endregion
	public Texture2D[] picMenus;
	public Texture2D[] picMenuOns;

	GUITexture[] menus;
	public GUITexture menuBg;
	public GUITexture boxBg;
	// boxC
	public Texture2D picBoxC;
	public Texture2D picBoxCOn;
	GUITexture boxC;
	public Texture2D picBoxCC;
	public Texture2D picBoxCCC;
	GUITexture boxCC;
	GUITexture boxCCC;
	public Texture2D picBoxOB;
	public Texture2D picBoxOBOn;
	GUITexture boxOB;
	public Texture2D picDustCC;
	public Texture2D picDustCCC;
	GUITexture dustCC;
	GUITexture dustCCC;
	GUITexture shop;

	public static RMenuUi i;
	public bool isExt;
	public bool isFold;
	public bool isMove;
	public float moveSpeed;
	public float moveTime;
	public float moveVal;
	public int maxV;
	public int starIdx;
	public bool isFlash;
	public int flashCnt;
	private bool _isAct;

	bool preState = true;
	bool openShopUI = false;
	/// <summary>
	/// Setting the current value again does nothing, so repeated clicks don't restart the
	/// animation. Opening adds maxV to the remaining travel with a 0.2 s smoothing time. Closing
	/// subtracts it with 0.1 s, hides the menu background and closes the shop at once.
	/// </summary>
	public bool isAct
	{
		get{return _isAct;}
		set{
			if(_isAct == value){
				return;
			}
			_isAct = value;
			if(value==true){
				moveVal += maxV;
				moveTime = 0.2f;
				isFold = false;
				isFlash = true;
				if(Global.i.IsMyRoom){
					Tool.ActComp(true,boxOB,menuBg);	
				}else{
					Tool.ActComp(true,boxOB,menuBg);
				}
				Tool.ActComp(false,boxC);
				TaskManager.OptFunc(11);
			}else{
				CatShopUI.Unact();
				moveVal -= maxV;
				moveTime = 0.1f;
				isExt = false;
				Tool.ActComp(false,menuBg);
				TaskManager.OptFunc(0);
			}
			StartCoroutine(OpenMenu(value));
			SoundManager.Instance.PlaySound("openui",false);
			FixUi.i.OnRMenu(value);
			isMove = true;
		}
	}
	
	/// <summary>
	/// Opening shows items from last to first, and closing hides them from first to last, 0.05 s
	/// apart. preState holds the latest requested state: if isAct flips during the loop, the newer
	/// coroutine overwrites it, so this loop breaks and sets openShopUI to follow the newer
	/// request. The final step then opens or closes the shop to match.
	/// </summary>
	IEnumerator OpenMenu(bool state)
	{
		float time = 0.05f;
		preState = state;
		openShopUI = state;
		if(state)
		{	
			for (int i = menus.Length-1; i>=0; i--) {
				if(!preState){
					openShopUI = false;
					break;
				}
				Tool.ActComp(state, menus[i]);
				yield return new WaitForSeconds(time);
			}
		}else{
			for (int i = 0; i< menus.Length; ++i) {
				if(preState){
					openShopUI = true;
					break;
				}
				Tool.ActComp(state, menus[i]);
				yield return new WaitForSeconds(time);
			}
		}
		if(openShopUI){
			//打开宠物商店
			CatShopUI.OpenUI(0);
		}else{
			CatShopUI.Unact();
			CloseBox();
		}
	}

	public void Awake()
	{
		transform.parent = Global.i.transform;
		i = this ;
		Native.i.LoadLv("House");
		tips = new string[]{LocalLang.RMenuUi.tip_feed,LocalLang.RMenuUi.tip_dress,LocalLang.RMenuUi.tip_paint,LocalLang.RMenuUi.tip_shop};
	}

	string[] tips = new string[0];
	public void Start ()
	{
		isFold = true;
		ResInfo boxBgInfo = ResInfoMgr.i.GetPic("Scene/UiRes/RMenu/BoxBg");
		Tool.InitGuiTt(boxBg,960 - boxBgInfo.h,0,"Scene/UiRes/RMenu/BoxBg");
		Tool.InitGuiTt(menuBg,890,78,"Scene/UiRes/RMenu/MenuBg");

        ResInfo boxCInfo = ResInfoMgr.i.GetPic("Scene/UiRes/RMenu/BoxC");

        float inity = 960 - boxCInfo.h;

		boxC = Tool.BldGuiTt(picBoxC,inity,0,this,"Scene/UiRes/RMenu/BoxC");
		boxCC = Tool.BldGuiTt(picBoxCC,inity,0,this,"Scene/UiRes/RMenu/BoxCC");
		boxCCC = Tool.BldGuiTt(picBoxCCC,inity,0,this,"Scene/UiRes/RMenu/BoxCC");
		boxOB = Tool.BldGuiTt(picBoxOB,inity,0,this,"Scene/UiRes/RMenu/BoxOB");

		dustCC = Tool.BldGuiTt(picDustCC,inity-40,5,this,"Scene/UiRes/RMenu/DustCC");
		dustCCC = Tool.BldGuiTt(picDustCCC,inity-40,5,this,"Scene/UiRes/RMenu/DustCCC");

		int matNum = picMenus.Length;
		menus = new GUITexture[matNum];
		for (int i = 0; i < matNum; ++i) {
			menus[i] = Tool.BldGuiTt(picMenus[i],this,"Scene/UiRes/RMenu/Paint");
			GUITexture gui_ = menus[i];
			MsgRecvr msgRecvr = gui_.gameObject.AddComponent<MsgRecvr>();
			if (i == matNum - 1) {
				shop = menus[i];
			}else{
				gui_.name = i.ToString();
				gui_.gameObject.layer = (int)Constants.LAYER_ITEM;
			}
			msgRecvr.tipDir = Dir.L;
			msgRecvr.tipTxt = tips[i];
			// maxV ends as 80 times the last index. Item i sits at 340 - 80i, so indices 0 to 3
			// land at 340, 260, 180 and 100.
			maxV = 80 * i;

			int siv = 340 - maxV;

			if (i<MAX_V) { // 不是商店
				Tool.InitGuiTt(gui_,890,siv, this,"Scene/UiRes/RMenu/Paint");
			}
		}
		// With four items the loop leaves maxV at 240, so each open adds 363 of travel.
		maxV += 123;
		// The menu starts folded, with only boxBg and boxC left visible.
		Tool.ActComp (false,menuBg,menus,boxOB,boxCC,boxCCC,dustCC,dustCCC);		//Panel

		Tool.DepthComp(10000,boxBg,boxC,menuBg,menus,boxOB,boxCC,boxCCC,dustCC,dustCCC);
		Checker.i.UiOk();
	}
	
	public void Update (){
		if(isMove)
		{
			Move();
		}
		if(isFlash)
		{
			PollFlash();
		}
	}
	
	public override void MouseDown(GUIElement guiE,Vector3 posi){
		//如果家具弹出框出现又点击菜单。则不应该弹出YES 或NO
		if(TreeInfoUI.i != null){
			TreeInfoUI.i.ShowPanel(false);
		}

		//隐藏查看menu
		if(TreeCtrlUI.i != null){
			TreeCtrlUI.i.HidePanel();
		}
		if(guiE == boxC ){
			boxC.texture = picBoxCOn;
			return ;
		}
		if(guiE== boxOB){
			boxOB.texture = picBoxOBOn; // 特殊对待，使用自己的脚本
			return ;
		}
		// The index comes from the object name set in Start. The shop is matched by HitTest, and
		// only while the menu is open.
		if(guiE.gameObject.layer == (int)Constants.LAYER_ITEM){

			int i = CommonUtils.ParseInt(guiE.name);
			menus[i].texture = picMenuOns[i];
			return ;
		}else if(isAct &&shop.HitTest (posi)){
			shop.texture = picMenuOns[3];
		}
	}
	

	public override void MouseUp(GUIElement guiE,Vector3 posi){

		//小工具，首先这个UI必须被load见boot.cs
		if (!LoadMgr.i.IsLoadResourceComplete (ResourceModule.RM_ICON)) {
			NoticeUi.iNote (LocalLang.Battle.down_load_resource);
			return;
		} 

		if(guiE == boxC ){
			boxC.texture = picBoxC;
			
			isAct = true;
			return ;
		}
		if(guiE== boxOB){
			boxOB.texture = picBoxOB; 
			
			isAct = false;
			return ;
		}
		if(guiE.gameObject.layer == (int)Constants.LAYER_ITEM){
			int i = int.Parse(guiE.name);
			// PAINT is refused outside the player's own room: its picture is reset, a notice is
			// shown and no shop tab opens.
			if (i == PAINT) {
				string str = null;
				if (!Global.i.IsMyRoom) {
					str = LocalLang.RMenuUi.oBan;
				}
				if (str != null) {
					menus[i].texture = picMenus [i];
					NoticeUi.iNote(str);
					return ;
				}
			}
			switch(i){
			case FEED:
				CatShopUI.OpenUI(0);
				break;
			case DRESS:
				CatShopUI.OpenUI(1);
				TaskManager.OptFunc(14);
				break;
			case PAINT: // 喷漆
				if (Global.i.loc == Locale.Park) {
					CatShopUI.OpenUI(2);
				} else {
					CatShopUI.OpenUI(2);
				}
				break;
			case BONE: // bone
				CatShopUI.OpenUI(5, 2);
				break;
			default:
				break;
			}
			// Stored so that UnsetMenu restores the normal picture of the item just released.
			nowSltIdx = i;
			RMenuUi.i.UnsetMenu();

			
			return ;
		 
		}else if(guiE.gameObject.layer == (int)Constants.LAYER_BG){
			CatShopUI.Unact();
			
			return ;
			
		}else if(shop.HitTest (posi)){
			shop.texture = picMenus[3];
			CatShopUI.OpenUI(5);
			return ;
		}

	}

	private void Move(){
		// moveVal is the remaining travel. Each frame removes one SmoothDamp step toward it, and
		// the move stops below 1. At that point an open menu is marked extended, and a closed one
		// stops flash polling.
		if (Mathf.Abs(moveVal) < 1) {
			isMove = false;
			moveSpeed = 0;
			if (isAct) { // 展开
				isExt = true;
			}else{ // 收起
				isFlash = false;
			}
			return ;
		}
		float f = Mathf.SmoothDamp(0, moveVal, ref moveSpeed, moveTime);
		moveVal -= f;
	}

	/// <summary>
	/// Runs when the close sequence ends: Revert clears bUnact and shows boxC, then boxOB is hidden
	/// and the menu is marked folded.
	/// </summary>
	void CloseBox(){
		Revert ();
		Tool.ActComp(false, boxOB);
    	Tool.ActComp((!bUnact && true), boxC);
    	isFold = true;
	}

	/// <summary>
	/// Counts frames from 0 to 4, then wraps back to 0.
	/// </summary>
	private void PollFlash(){
		++flashCnt;
		if (flashCnt < 5) {
			return;
		}else {
			flashCnt = 0;
		}
	}

	public void SetMenu(){

	}

	private int nowSltIdx = 0;
	public void UnsetMenu(){
		int i = nowSltIdx;
		menus[i].texture = picMenus[i];
	}

	/// <summary>
	/// Closes the menu. While folded, it shows dustCCC when the pointer is over it, and dustCC
	/// otherwise.
	/// </summary>
	public void DustDown(Vector3 posi){
		isAct = false;
		Tool.ActComp (false, boxC, boxCC, boxCCC);
		if (isFold) {
			if (dustCCC.HitTest(posi)) {
				Tool.ActComp(true,dustCCC);
				Tool.ActComp(false,dustCC);
			}else{
				Tool.ActComp(true, dustCC);
				Tool.ActComp(false, dustCCC);
			}
		}
	}

	/// <summary>
	/// Reads dustCCC's state through Tool.CompAct before both dust pictures are hidden and boxC
	/// returns, so the result reflects the last DustDown hit test.
	/// </summary>
	public bool DustUp(Vector3 posi){
		bool f = Tool.CompAct (dustCCC);
		Tool.ActComp(true, boxC);
		Tool.ActComp(false, dustCC, dustCCC);
		return f;
	}

	public void PackDown(Vector3 posi){
		// During the guide tasks listed here, a pack press is ignored entirely.
		if(TaskManager.IsOnGuide){
			if(TaskManager.IsCurrentTask("10005") || TaskManager.IsCurrentTask("10004")){
				return ;
			}
		}
		isAct = false;
		Tool.ActComp (false, boxC);
		if (isFold) {
			// boxCCC shows only while the pointer is over it; boxCC always shows while the menu is
			// folded.
			Tool.ActComp(boxCCC.HitTest(posi), boxCCC);
			Tool.ActComp(true, boxCC);
		}

	}
	
	public bool PackUp(Vector3 posi){
		bool f = Tool.CompAct (boxCCC);
		Tool.ActComp(true, boxC);
		Tool.ActComp(false, boxCC, boxCCC);
		return f;
	}

	/// <summary>
	/// Closes the menu and hides the whole box; Revert brings boxC back.
	/// </summary>
	public void Unact(){
		isAct = false;
		bUnact = true;
		Tool.ActComp (false, boxBg, boxC);
	}

	bool bUnact;
	public void Revert(){
		bUnact = false;
		Tool.ActComp (true, boxC);
		Tool.ActComp (false, boxBg);
	}
}
