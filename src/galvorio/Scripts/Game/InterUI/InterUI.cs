/*
 * Shows the interaction UI between two dogs, identified by slot names: a bar with the pair's
 * interaction level and progress, and a nested menu of InterItem entries. OpenUI reuses the live
 * instance in `i` when there is one; otherwise it loads the INTER_UI level and stores its
 * parameters, which Start reads once and then removes. Awake registers the instance and creates
 * the menu and bar parents, and Start builds the bar elements, so bar calls depend on Start having
 * run. Menu layout is shared through the static InterItem.interItems slot array, touchPos and
 * preClickTime. Mouse events find the clicked item from menuTop, and OpenMenu runs coroutines that
 * shift items between slots one step at a time.
 */
using UnityEngine;
using System.Collections;
using System;
using static LocalLang;

public class InterUI : BaseUI {
    /// <summary>
    /// Panel selectors passed as paramVals[0]; INTER_PANEL_ALL only sets up the UI and shows
    /// neither part.
    /// </summary>
    public const int INTER_PANEL_BAR = 1;
	public const int INTER_PANEL_MENU = 2;
	public const int INTER_PANEL_ALL = 3;
	
	#region 纹理对象
	public InterItem menuTop;
	public Texture2D picBarBg;
	public Texture2D[] picSameSexBarTitle;
	public Texture2D[] picDiffSexBarTitle;
	public Texture2D[] picBarPro;
	
	private GUITexture guiBarBg;
	private GUITexture guiBarTitle;
	private GUITexture guiBarPro;
	private GUIText guiTxtDes;
	#endregion
	
	private Transform menuParent;
	private Transform barParent;
	
	private bool isAct = false;
	
	/// <summary>
	/// Time.time of the last click or menu opening, with 0 meaning none recorded; the 10-second
	/// menu timeout is measured from it.
	/// </summary>
	public float preClickTime = 0;
	public int menuTipIndex;
	
	/// <summary>
	/// Set to (600, 580) in Awake; the bar sits here when no menu is open, and SetMenuVisible moves
	/// it to (Cons.hGameH-100, 80).
	/// </summary>
	public static Vector2 initBarPos;
	/// <summary>
	/// Screen anchor for every menu item; set from paramVals[1] and refreshed by FreshMenuPos.
	/// </summary>
	private static Vector2 touchPos;
	
	public static string mySltName;
	public static string tarSltName;
	
	public static bool single;
	
	private ResInfo picBarBgInfo;
	private ResInfo picBarProInfo;
	private ResInfo picTxtDesInfo;
	public bool intering = false;
	
	public bool menuAct = false;
	private bool clickMainMenu = false;
	private bool mouseDown = false;
	private InterItem preInterItem;
	public static bool isPK;
	public static bool m_bIsBaiNian;
	public bool isCanBaiNian;
	public static string pkIDog;
	public static string pkODog;
	/// <summary>
	/// Cleared when a child-menu coroutine starts and restored when it ends, so mouse clicks and
	/// further child openings are ignored while items are moving.
	/// </summary>
	private bool canOpenChildMenu = true;
	/// <summary>
	/// Delay per coroutine step; opening a child list with 3 shown entries takes about 3 × 0.08 =
	/// 0.24 s.
	/// </summary>
	private float waitTime = .08f;
	
	public static void OpenUI(params object[] paramVals)
	{
		Debug.Log(string.Concat("[InterUI.OpenUI]"));
		// paramVals layout: [0] panel constant; for the menu panel [1] Vector2 touch point, [2]
		// own slot name, [3] target slot name. Wrong types make the casts throw.
		int interPanel = (int)paramVals[0];
		switch(interPanel){
		case INTER_PANEL_BAR:{
			mySltName = DogMgr.mySltName;
			tarSltName = DogMgr.tarSltName;
			// An existing instance is reused and the level is not loaded again.
			if(i!=null){
				i.IsAct = true;
				i.SetBarVisible(true,initBarPos);
				return;
			}

		}break;
		case INTER_PANEL_MENU:{
			touchPos = (Vector2)paramVals[1];
			mySltName = (string)paramVals[2];
			tarSltName = (string)paramVals[3];
			if(i!=null){
				i.IsAct = true;
				i.SetMenuVisible(true);
				return;
			}
			
		}break;
		}
		// Start later reads pVals[INTER_UI][0] to choose what to show.
		LoadLevel(INTER_UI);
		BaseUI.pVals[INTER_UI] = paramVals;
	}
	
	private static InterUI _i = null;
	public static InterUI i{
		get{
			return _i;
		}
	}
	public static bool IsOpen{
		get{
			return i!=null && i.isAct;
		}
	}
	public static bool IsMenuAct{
		get{
			return i!=null && i.menuAct;
		}
	}
	public static bool IsMenuOpen{
		get {
            return i != null && i.menuAct && i.menuTop.opened;
		}
	}
	public bool IsAct {
		get{
			return isAct;
		}
		// True activates the GameObject; false passes false to Tool.ActComp for this component,
		// keeps the GameObject active and drops menuAct.
		set {
			isAct = value;
			if(isAct){
				Tool.SetActiveSelf(gameObject,true);
			}else{
				Tool.ActComp(isAct,this);
				Tool.SetActiveSelf (gameObject, true);
				menuAct = false;
			}
		}
	}
	
	public static void UnactAll()
	{
		if(i == null) return;
		i.IsAct = false;
	}
	public static void GC()
	{
		if(i == null) return;
		Tool.Destroy(i);	
	}
	
	/// <summary>
	/// Does nothing unless the menu is active; otherwise hides it and ends the interaction.
	/// </summary>
	public static void Unact ()
	{
		if(!IsMenuAct)return;
		i.SetMenuVisible(false);
		i.EndIA();
	}

	/// <summary>
	/// Plays cmd_ia_end on both dogs, returns the bar to initBarPos unless InfoUi is active, and
	/// resets preClickTime to 0, so the next SetMenuVisible takes its fresh-open branch.
	/// </summary>
	private void EndIA ()
	{
		i.IsAct = false;
		Transform tarDog = DogMgr.i.GetDog(tarSltName);
		Transform myDog = DogMgr.i.GetDog(mySltName);
		AnimationManager.PlayTargetAnimation(myDog, "cmd_ia_end");
		AnimationManager.PlayTargetAnimation(tarDog, "cmd_ia_end");
		intering = false;
        if (!InfoUi.IsAct)
        {
            i.SetBarVisible(true, initBarPos);
        }
		preClickTime = 0;
        
	}

	/// <summary>
	/// Keeps the menu on the target dog's screen position. If no button is held and more than 10 s
	/// have passed since preClickTime, it closes the menu and plays the end animation on each dog
	/// that is not busy. A missing target dog hides the bar.
	/// </summary>
	public void UpdVisible()
	{
		if(!menuAct)return;
		Transform tarDog = DogMgr.i.GetDog(tarSltName);
		if(tarDog == null){
			SetBarVisible(false,initBarPos);
			return;
		}
        FreshMenuPos(GameUtils.WorldToScreenPoint(tarDog.position));
		if(!mouseDown && Time.time-preClickTime >10){
			SetMenuVisible(false);
			intering = false;
            if (!InfoUi.IsAct)
            {
                SetBarVisible(true, initBarPos);
            }
            else
            {
                SetBarVisible(false, initBarPos);
            }

			if(tarDog!= null && !tarDog.GetComponent<BaseDogScript>().IsBusing()){
				AnimationManager.PlayTargetAnimation(tarDog, "cmd_ia_end");
			}
			Transform myDog = DogMgr.i.GetDog(mySltName);
			if(!myDog.GetComponent<BaseDogScript>().IsBusing()){
				AnimationManager.PlayTargetAnimation(myDog, "cmd_ia_end");
			}
		}
	}
	
	#region Unity方法
	

    public void Awake()
	{
		// A single instance is reached through `i`; a later Awake replaces it.
		_i = this;
		transform.parent = Global.i.transform;
		transform.localPosition = Vector3.zero;
		menuParent = new GameObject("menuParent").transform;
		barParent = new GameObject("barParent").transform;
		menuParent.parent = transform;
		barParent.parent = transform;
		menuParent.localPosition = Vector3.zero;
		barParent.localPosition = Vector3.zero;
		initBarPos = new Vector2(600f,580f);
	}
	public void Start()
	{

		menuTipIndex = 0;
		// Both bounds are inclusive, so the server time may equal either the start or the end
		// time.
		if (BaseData.nowServerDateTime <= CommonUtils.DateParse(BaseData.actSpringEndTime)
            && BaseData.nowServerDateTime >= CommonUtils.DateParse(BaseData.actSpringStartTime))
		{
			isCanBaiNian = true;
		}
		else
		{
			isCanBaiNian = false;
		}

		menuTop.Init(menuParent,0);
		
		string picBarBgPicPath = "Scene/InterUI/res/bar_bg";
		picBarBgInfo = ResInfoMgr.i.GetPic(picBarBgPicPath);
		string picBarProPicPath = "Scene/InterUI/res/c1";
		picBarProInfo = ResInfoMgr.i.GetPic(picBarProPicPath);
		
		string picTxtDesPath = "Lang/r_text_diren";
		picTxtDesInfo = ResInfoMgr.i.GetPic(picTxtDesPath);
		
		string picDynTitlePath = "Scene/InterUI/res/bar_sign1";
		
		guiBarBg = Tool.BldGuiTt(picBarBg, barParent, picBarBgPicPath);
		// Title and progress start at index 0; FreshVal swaps them to the current level's
		// textures.
		guiBarTitle = Tool.BldGuiTt(picSameSexBarTitle[0], barParent, picDynTitlePath);
		guiBarPro = Tool.BldGuiTt(picBarPro[0], barParent, picBarProPicPath);
		guiTxtDes = GameUtils.GetGUITextBtnMat(barParent,"guiTxtDes",TextAnchor.MiddleCenter,0,0,UITxtConst.BTNENERMY);
		Tool.DepthComp(6000,guiBarBg,guiBarPro,guiBarTitle,guiTxtDes);
		// Starts inactive; the panel switch below can reactivate it through SetBarVisible or
		// SetMenuVisible.
		IsAct = false;
		
		canOpenChildMenu = true;
		preClickTime = 0;	
		
		int interPanel = (int)pVals[INTER_UI][0];
		switch(interPanel){
		case INTER_PANEL_BAR:{
			SetBarVisible(true,initBarPos);
		}break;
		case INTER_PANEL_MENU:{
			SetMenuVisible(true);
		}break;
		case INTER_PANEL_ALL:
			break;
		}

		// Removing the data means later openings go through the instance path in OpenUI.
		RemoveData(INTER_UI);
	}
	
	#endregion
	
	#region menu控制
	/// <summary>
	/// Always hides menuParent and clears menuAct first. When showing, a fresh open (no main-menu
	/// click, no click recorded, or more than 10 s since one) shows only the top item. Otherwise it
	/// reopens the top item's children and plays the hold animations. Example: clickMainMenu true,
	/// preClickTime 5, Time.time 12 gives 7 s, so it reopens.
	/// </summary>
	public void SetMenuVisible(bool visible)
	{
		Tool.ActComp(false,menuParent);
		menuAct = false;
		if(!visible)return;
		isAct = true;
		SetBarVisible(true,new Vector2(Cons.hGameH-100,80));
		
		menuAct = true;
		intering = true;
		Tool.SetActiveSelf(menuParent.gameObject,true);
		if(!clickMainMenu || preClickTime==0 || Time.time-preClickTime>10){
			clickMainMenu = false;
			ClearAllItems();
			menuTop.InitVisible(true,touchPos);
			menuTop.SetTipText(false);
		}else{			
			ClearAllItems();
			menuTop.SetVisible(true,touchPos);
			menuTop.SetTipText(true);	
			OpenMenu(menuTop);
			
			Transform tarDog = DogMgr.i.GetDog(tarSltName);
			Transform myDog = DogMgr.i.GetDog(mySltName);
			AnimationManager.PlayTargetAnimation(myDog, "cmd_ia_hold");
			AnimationManager.PlayTargetAnimation(tarDog, "cmd_ia_hold");			
		}
		preClickTime = Time.time;
		
		canOpenChildMenu = true;
	}
	
	/// <summary>
	/// Moves the top item and, when it is opened, every filled slot item to the new point.
	/// </summary>
	public void FreshMenuPos(Vector3 pos)
	{
		touchPos = pos;
		if(!menuTop.opened){
			menuTop.SetVisible(true,touchPos);
		}else{
			menuTop.SetVisible(true,touchPos);
			foreach(InterItem interItem in InterItem.interItems){
				if(interItem == null)continue;
				interItem.SetVisible(true,touchPos);
			}
		}
	}
	
	/// <summary>
	/// Hides and nulls every slot of the shared array, so later insertions start from empty slots.
	/// </summary>
	private void ClearAllItems()
	{
		for(int i=0;i<InterItem.interItems.Length;i++){
			if(InterItem.interItems[i] == null)continue;
			InterItem.interItems[i].SetVisible(false,Vector2.zero);
			InterItem.interItems[i] = null;
		}
	}
	#endregion
	
	#region 进度显示
	private void InitBarPos(Vector2 pos)
	{
		Tool.GuiEHV(guiBarBg,pos.x,pos.y);
		Tool.GuiEHV(guiBarTitle,pos.x,pos.y);
		// The progress bar sits 14 units in and is centred vertically in the background; with a
		// background height of 40 and a progress height of 20 the offset is 10. The text is
		// centred horizontally and 15 units above the vertical centre.
		Tool.GuiEHV(guiBarPro,14+pos.x,picBarBgInfo.v/2-picBarProInfo.v/2+pos.y);
		Tool.GuiEHV(guiTxtDes,picBarBgInfo.h/2+pos.x,picBarBgInfo.v/2+pos.y-15);
		FreshVal();
	}
	
	public void FreshVal()
	{
		GameData mainData = DataFactory.GetData<GameData>(mySltName);
		GameData tarData = DataFactory.GetData<GameData>(tarSltName);
		InterData interData = InterMng.Instance.GetInterData(mainData.UserId, mainData.dogId, tarData.UserId, tarData.dogId);
		if(interData == null)
			return;
		if(interData != null){
			int interVal = interData.Val;
			
			//本地无交互属性
			if(!interData.dbData){
				Tool.ActComp(false, barParent);
				return;
			}else{
                Tool.ActComp(true, barParent);
			}
			
			Texture2D[] picBarTitle = null;
			int interLvl = InterMng.GetInterLvl(interData.Val);
			
			// A nonzero result from InterLvlUp shows the level below. interLvl indexes the text,
			// title and progress arrays, so each needs at least interLvl+1 entries.
			if(InterMng.Instance.InterLvlUp(interData,interLvl,false) != 0){
				interLvl--;
			}
			
			if(interData.SameSex){
				picBarTitle = picSameSexBarTitle;
				guiTxtDes.text = Constants.textSameSex[interLvl];
			}else{
				picBarTitle = picDiffSexBarTitle;
				guiTxtDes.text = Constants.textDiffSex[interLvl];
			}
			guiBarTitle.texture = picBarTitle[interLvl];
			guiBarPro.texture = picBarPro[interLvl];
			float per = 1;
			// Fraction of the way from this level's threshold to the next one; the top level stays
			// full. With thresholds 100 and 300 and a value of 150 it is 50/200 = 0.25, so the
			// width is 158 × 0.25 = 39.5. Only the upper end is clamped.
			if(interLvl < Constants.INTERACTIVE_VAL_ARR.Length-1){
				per = 1.0f*(interVal - Constants.INTERACTIVE_VAL_ARR[interLvl])/(Constants.INTERACTIVE_VAL_ARR[interLvl+1]-Constants.INTERACTIVE_VAL_ARR[interLvl]);	
				if(per>1)per = 1;
			}
			Tool.GuiTtH(guiBarPro,158*per);
		}
	}
	
	/// <summary>
	/// Sets isAct directly, not through IsAct, so showing the bar does not change the GameObject's
	/// active state.
	/// </summary>
	public void SetBarVisible(bool visible,Vector2 pos)
	{
		Tool.ActComp(visible, barParent);
		if(!visible)return;
		InitBarPos(pos);
		isAct = true;
		FreshVal();
	}
	
	#endregion
	
	#region Menu按钮事件
	/// <summary>
	/// Records the press time even while a child menu is animating. A hit on any item sets
	/// clickMainMenu, so a SetMenuVisible within 10 s reopens the children.
	/// </summary>
	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		base.MouseDown(guiE, posi);
		mouseDown = true;
		preClickTime = Time.time;
		if(!canOpenChildMenu) return;
		InterItem interItem = ClickInterItem(menuTop,guiE);
		if(interItem != null){		
			clickMainMenu = true;
			interItem.MouseDown(guiE);
		}	
	}
	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		base.MouseUp (guiE, posi);
		mouseDown = false;
		preClickTime = Time.time;
		if(!canOpenChildMenu) return;
		InterItem interItem = ClickInterItem(menuTop,guiE);
		if(interItem != null){
			interItem.MouseUp(guiE);
		}	
	}

	//打开主菜单
	private IEnumerator OpenMainMenu(InterItem interItem)
	{
		// Closes the last opened child list's click state, then shows each child at its reset
		// slot, one per waitTime.
		if(preInterItem!=null){
			preInterItem.ReleaseClick();
			preInterItem = null;
		}
		foreach(InterItem child in interItem.childs){
			child.posIdx = child.resetPosIdx;
			child.SetVisible(true,touchPos);
			yield return new WaitForSeconds(waitTime);
		}
	}
	/// <summary>
	/// Counts children that are displayed: level-2 children marked disable are skipped.
	/// </summary>
	private static int ShownChildCnt(InterItem item)
	{
		int cnt = 0;
		foreach(InterItem child in item.childs){
			if(child.menuLvl == 2 && child.interXMLData.disable) continue;
			cnt++;
		}
		return cnt;
	}
	//打开子菜单
	private IEnumerator OpenChildMenu(InterItem interItem)
	{
		// Closing phase: each pass shifts every slot after the previously opened item up by one
		// and hides the level-2 item being overwritten. Example: item at slot 2, children in 3 and
		// 4, another item in 5. After two passes the item from 5 sits in slot 3.
		if(preInterItem!=null){
			preInterItem.ReleaseClick();
			int i = 0;
			int len = InterItem.guiPosArr.Length;
			
			int closeCnt = 0;//关闭数量
			while(preInterItem != null && preInterItem.childs != null && preInterItem.childs.Length>0 && closeCnt < ShownChildCnt(preInterItem)){
				i = preInterItem.posIdx+1;			

				for(;i<len-1;i++){
					if(InterItem.interItems[i] != null && InterItem.interItems[i]!=null 
						&& InterItem.interItems[i].menuLvl == 2){
						InterItem.interItems[i].SetVisible(false,Vector2.zero);
					}
					if(InterItem.interItems[i+1] != null){
						InterItem.interItems[i] = InterItem.interItems[i+1];
						InterItem.interItems[i].posIdx = i;
						InterItem.interItems[i].SetVisible(true,touchPos);
						InterItem.interItems[i+1] = null;
					}
				}
				
				// The final slot is left over after shifting and is hidden if it has no children.
				if(InterItem.interItems[i] != null){
					if(InterItem.interItems[i].childs == null || InterItem.interItems[i].childs.Length<=0){
						InterItem.interItems[i].SetVisible(false,Vector2.zero);
					}
				}
				closeCnt++;
				yield return new WaitForSeconds(waitTime);
			}
		}
		// Clicking the open item again only closes it; any other item opens next.
		if(preInterItem == interItem){
			preInterItem = null;
		}else{
			// Children are taken last to first, and each is inserted at posIdx+1 after later slots
			// shift down. For children A and B of an item at slot 2, B goes into slot 3, then A
			// takes slot 3 and pushes B to 4, keeping the childs order.
			int showChildIdx = interItem.childs.Length-1;
			while(showChildIdx >= 0){	
				Debug.Log("interItem.childs[showChildIdx].interXMLData.disable "+interItem.childs[showChildIdx].interXMLData.disable);
				if(interItem.childs[showChildIdx].menuLvl == 2 && interItem.childs[showChildIdx].interXMLData.disable)
				{
					Debug.Log("interItem.childs[showChildIdx].interXMLData.disable 1111 "+interItem.childs[showChildIdx].interXMLData.disable);
					showChildIdx--;
					continue;
				}
				
				int i=InterItem.guiPosArr.Length-1;
				for(i = InterItem.guiPosArr.Length-1;i>interItem.posIdx+1;i--){
					if(InterItem.interItems[i-1] == null)continue;
					InterItem.interItems[i] = InterItem.interItems[i-1];
					InterItem.interItems[i].posIdx = i;
					InterItem.interItems[i].SetVisible(true,touchPos);
				}
				InterItem.interItems[i] = interItem.childs[showChildIdx];
				InterItem.interItems[i].posIdx = i;
				InterItem.interItems[i].SetVisible(true,touchPos);
				showChildIdx--;
				yield return new WaitForSeconds(waitTime);
			}			
			preInterItem = interItem;
		}
		// Reopens the gate that OpenMenu closed.
		canOpenChildMenu = true;
	}
	
	/// <summary>
	/// Level 0 opens without the gate; deeper levels start only when no child coroutine is running.
	/// </summary>
	public void OpenMenu(InterItem interItem)
	{
        int menuLvl = interItem.menuLvl;
        if (menuLvl == 0)
        {
            StartCoroutine(OpenMainMenu(interItem));          
        }
        else 
        {
            if (canOpenChildMenu)
            {
                canOpenChildMenu = false;
                StartCoroutine(OpenChildMenu(interItem));
            }
        }
	}
	/// <summary>
	/// Depth-first search that checks the parent before its children and returns the first match,
	/// or null if nothing matches.
	/// </summary>
	private InterItem ClickInterItem(InterItem parent,GUIElement guiE)
	{
		if(parent.IsClicked(guiE)){
			return parent;
		}
		if(parent.childs == null || parent.childs.Length<=0){
			return null;
		}
		InterItem res = null;
		foreach(InterItem child in parent.childs){
			res = ClickInterItem(child,guiE);
			if(res != null){
				return res;
			}
		}
		return null;
	}
	#endregion
}
