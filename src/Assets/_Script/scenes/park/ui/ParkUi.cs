/*
 * Drives a slide-out search panel for the park, beauty and auction street scenes. Start builds the
 * panel textures off to one side and hides them. Setting isAct shows the elements and queues a
 * slide of maxV, which Update steps through Move until it settles; the panel then either enables
 * the number field or hides itself. Mouse handlers swap pressed textures and, on release, send
 * find or random actions to the scene's manager according to Global.i.loc.
 */
using UnityEngine;
using System;

public class ParkUi:MouseUi {
	public Texture2D findExtTt,findExtOnTt;
	public Texture2D findFoldTt,findFoldOnTt;
	public Texture2D findBgTt;
	public Texture2D findOkTt,findOkOnTt;
	public Texture2D rdmTt,rdmOnTt;

	public static ParkUi i;
	public  GUITexture findExt,findFold,findBg,findOk,rdm;
	public GUIText findTx;
	public Rect findRect;
	public string findStr;

	/// <summary>
	/// Gates the OnGUI number field, and is set only once an opening slide finishes.
	/// </summary>
	public bool isExt;
	public bool isFold;
	public bool isMove;
	public float moveSpeed;
	public float moveTime;
	/// <summary>
	/// Remaining distance still to slide: positive after opening, negative after closing, and
	/// consumed by Move each frame.
	/// </summary>
	public float moveVal;
	public int maxV;

	private bool _isAct;
	public bool isAct {
		get {
			return _isAct;
		}
		set {
			// The early return keeps a repeated click from adding maxV again and sliding the panel
			// twice as far.
			if(_isAct==value) return;

			_isAct=value;
			if(value){
				Tool.ActComp(true,rdm,findBg,findOk,findFold);
				// The hint text is shown only while the field is empty.
				Tool.ActComp(findStr==string.Empty,findTx);
				Tool.ActComp(false,findExt);
				moveVal+=maxV;
				moveTime=.16f;
				isFold=false;
			}
			else{
				Tool.ActComp(true,findExt);
				moveVal-=maxV;
				moveTime=.1f;
				isExt=false;
			}

			SoundManager.Instance.PlaySound("openui",false);
			isMove=true;
		}
	}

	public new void Awake(){
		i=this;
	}
	
	void Start(){
		// Equals the folded offset of the fold button, so one full slide of 489 moves it from -489
		// to 0.
		maxV=489;
		findRect=Tool.PxRect(47,304,206,48);
		string findTxStr=string.Empty;
		switch (Global.i.loc){
			case(Locale.Park):
			case(Locale.AuctionStreet):
			findTxStr=LocalLang.Park.findBg;
			break;
			case(Locale.Buty):
			findTxStr=LocalLang.Park.bFindBg;
			break;
		}

		findExt=Tool.BldGuiTt(findExtTt,8,280,this,"Scene/ParkRes/Ui/find_me01");
		findFold=Tool.BldGuiTt(findFoldTt,-489,280,this,"Scene/ParkRes/Ui/find_c_01");
		findBg=Tool.BldGuiTt(findBgTt,-430,280,this,"Scene/ParkRes/Ui/find_bg");
		findOk=Tool.BldGuiTt(findOkTt,-255,285,this,"Scene/ParkRes/Ui/find01");
		rdm=Tool.BldGuiTt(rdmTt,-186,252,this,"Scene/ParkRes/Ui/random");
		findTx=FontTool.GetGUITextGrayMatCC(this,-333,312,findTxStr);

		MsgRecvr msgRecvr=findExt.gameObject.AddComponent<MsgRecvr>();
		msgRecvr.tipDir=Dir.R;
		msgRecvr.tipTxt=LocalLang.FixUi.tip_find;

		Tool.DepthComp(3000,findExt,rdm,findBg,findOk,findFold,findTx);

		// Starts folded, with only the expand button visible.
		Fold();
	}

	void Update(){
		if(isMove) Move();
	}

	void OnGUI(){
		if(isExt) IptGui();
	
	}

	public override void MouseDown (GUIElement guiE, Vector3 posi){
		// A press only swaps in the highlighted texture; the action waits for MouseUp.
		if(guiE==findExt) {findExt.texture=findExtOnTt;return;}
		if(guiE==findFold) {findFold.texture=findFoldOnTt;return;}
		if(guiE==findOk) {findOk.texture=findOkOnTt;return;}
		if(guiE==rdm) {rdm.texture=rdmOnTt;return;}
	}

	public override void MouseUp (GUIElement guiE, Vector3 posi){
		if(guiE==findExt) {findExt.texture=findExtTt;isAct=true;return;}
		if(guiE==findFold) {findFold.texture=findFoldTt;isAct=false;return;}

		if(guiE==findOk) {
			findOk.texture=findOkTt;
			switch (Global.i.loc){
			case Locale.Park:
				FindNb();
				break;
			case Locale.Buty:
				FindPy();
				break;
			case Locale.AuctionStreet:
				FindAuctionNb();
				break;
			}
			return;
		}
		if(guiE==rdm) {
			rdm.texture=rdmTt;
			switch (Global.i.loc){
				case Locale.Park:
					ParkMgr.i.RdmNb();
					break;
				case Locale.Buty:
					ParkMgr.i.RdmPy();
					break;
				case Locale.AuctionStreet:
					// 随机摊位
					AuctionStreetMgr.i.RandomHouseData();
					break;
			}

			ClearIpt();
			return;
		}
	}

	private void FindAuctionNb(){

		if(!Tool.IsNum(findStr)){
			MsgConfirmUI.i.Alert("10055",new string[0]);
			return;
		}
		
		int _nb=int.Parse(findStr);
		
		// Typed numbers count from 1 while the auction street takes a zero-based index, so
		// entering 1 finds index 0.
		AuctionStreetMgr.i.DoRealFind(_nb - 1);

		ClearIpt();
		isAct=false;
	}
	
	private void FindNb(){
		if(!Tool.IsNum(findStr)){
			MsgConfirmUI.i.Alert("10055",new string[0]);
			return;
		}
	
		int _nb=int.Parse(findStr);
		
		// An invalid number leaves the input and the panel open so the player can correct it.
		if(!ParkMgr.i.IsValidNb(_nb)){
			MsgConfirmUI.i.Alert("10054",new string[]{findStr});
			return;
		}
		
		ParkMgr.i.FindNb(_nb);
		
		ClearIpt();
		isAct=false;
		
		// Task progress counts only successful park searches.
		TaskManager.TaskExecute(24, 1);
	}
	
	private void FindPy(){
		if(!Tool.IsNum(findStr)){
			MsgConfirmUI.i.Alert("10204",new string[0]);
			return;
		}
		
		int _nb=int.Parse(findStr);
		
		if(!ParkMgr.i.IsValidPy(_nb)){
			MsgConfirmUI.i.Alert("10203",new string[]{findStr});
			return;
		}
		
		ParkMgr.i.FindPy(_nb);
		
		ClearIpt();
		isAct=false;
	}
	
	#region 动作
	void Move(){
		// When less than one unit remains, the slide stops. An opening ends by enabling the input
		// field, a closing by hiding the panel.
		if(Mathf.Abs(moveVal)<1){isMove=false;moveSpeed=0;(isAct?(Action)delegate{isExt=true;}:Fold)();return;}
		// SmoothDamp from 0 toward the remaining distance gives this frame's step. With moveVal
		// 489 the step starts large and shrinks as moveVal nears zero, and subtracting it keeps
		// the total moved equal to maxV.
		float _moveVal=Mathf.SmoothDamp(0,moveVal,ref moveSpeed,moveTime);
		moveVal-=_moveVal;
		Tool.GuiEDeltaH(rdm,_moveVal);
		Tool.GuiEDeltaH(findBg,_moveVal);
		Tool.GuiEDeltaH(findOk,_moveVal);
		Tool.GuiEDeltaH(findFold,_moveVal);
		Tool.GuiEDeltaH(findTx,_moveVal);
	}

	void Fold(){
		Tool.ActComp(false,rdm,findBg,findOk,findFold,findTx);
		isFold=true;
	}
	#endregion

	#region gui
	void IptGui(){

		Native.i.GuiTxSetting();
		findStr=Native.i.NumField("Park.find",findRect,findStr,false,Constants.parkFindLen);
		// The hint text hides as soon as the field gains focus, even while it is empty.
		if(Native.i.IsFieldFocus("Park.find")) 
			findTx.gameObject.active=false;
	}
	#endregion

	void ClearIpt(){
		// Closes the native keyboard, then empties the field and shows the hint again.
		Native.i.UnactKb();

		findStr=string.Empty;
		Tool.ActComp(true,findTx);
	}

	public void OnBattle(){
		// Hides every panel element, including the expand button, without changing isAct or the
		// slide state.
		Tool.ActComp(false,rdm,findBg,findOk,findFold,findTx,findExt);
	}
}
