/*
 * Drives the bone-input and tapping UI of the Fresbee and BigStomach mini games through STATE.
 * OnGameStart shows the prompt and input button. InputBone, when rmbMoney is positive, starts the
 * boneFlowDown drop and passes the bone to FresbeeMgr or BigStomachDog; BoneInputed then sets
 * HAVE_INPUT_BONES. A tap in that state starts the game, and later taps in DOG_GETED_PANEL or
 * ADD_SUCCESS_RATE count into clicks. GameOver stops the blinking hint and resets the widgets.
 */
using UnityEngine;
using System;
public class SmallGameIng : MonoBehaviour {
	/// <summary>
	/// onClickBegin reacts only to HAVE_INPUT_BONES, DOG_GETED_PANEL and ADD_SUCCESS_RATE.
	/// </summary>
	public enum STATE{
		NOT_INPUT_BONES 	= 0,
		INPUTING_BONES		= 1,
		HAVE_INPUT_BONES	= 2,
		CHOOSING_A_DOG		= 3,
		DOG_NOT_GET_PANEL	= 4,
		DOG_GETED_PANEL		= 5,
		ADD_SUCCESS_RATE	= 6,
		GAME_OVER			= 7,
	}
	public BoneFlowDown boneFlowDown;
	/// <summary>
	/// Set in Awake, so other scripts reach the latest instance through SmallGameIng.i.
	/// </summary>
	public static SmallGameIng i;
	public GameObject tishi_1;
	public GameObject tishi_2;

	public GameObject btnInputBone;

	public TextMesh tou;	// 美元\或-符号

	public UISprite clickQuick;
	public GameObject myBoneNum;
	public TextMesh myBoneNum_textMesh;	// 显示剩余骨头数量

	public UISprite pointer;
	public UISprite boom;
	public UISprite bone;
	public UISprite inputBoneNum;

	private STATE state;
	/// <summary>
	/// Flips between 0 and 1 in QuickClick to alternate the hint sprite.
	/// </summary>
	private int tick;
	/// <summary>
	/// Counts taps in the tapping states, is reset by OnGameStart and is read through clicks.
	/// </summary>
	private int click;
	private int boneNum				= 0;	// 骨头数量
	private DateTime m_startTime;

	public int boneNums{
		get{ return boneNum;}
		set{boneNum = value;}
	}
	/// <summary>
	/// Click 
	/// </summary>
	public int clicks{
		get{return click;}
	}
	void Awake(){
		i = this;
	}

	/// <summary>
	/// setUI fills the bone count from rmbMoney, then InitUI hides the widgets and sets the input
	/// number sprite to 0.
	/// </summary>
	void Start () {
		state = STATE.NOT_INPUT_BONES;
		setUI();
		InitUI();
	}

	void Update () {
	}
	public void InitUI(){
		ShowObject(tishi_1.gameObject, false);
		ShowObject(tishi_2.gameObject, false);
		ShowObject(pointer.gameObject, false);
		ShowObject(bone.gameObject, false);
		ShowObject(btnInputBone.gameObject, false);
		ShowObject(boom.gameObject, false);
		// Hiding the parent hides the whole tap hint group, not only the sprite.
		ShowObject(clickQuick.transform.parent.gameObject, false);
		setInputBoneNum(0);
	}

	/// <summary>
	/// On game start . Now Init the UI .
	/// </summary>
	public void OnGameStart(){
		state = STATE.NOT_INPUT_BONES;
		click = 0;
		ShowObject(tishi_1.gameObject, true);
		ShowObject(bone.gameObject, false);
		ShowObject(btnInputBone.gameObject, true);
	}
	/// <summary>
	/// On catched fresbee. After Dog Comes back .
	/// </summary>
	public void OnCatchedFresbee(){
		state = STATE.DOG_GETED_PANEL;
		ShowObject(clickQuick.transform.parent.gameObject, true);
		// Flips the hint sprite every 0.1 s from now on, until GameOver cancels it.
		InvokeRepeating("QuickClick",0,.1f);
	}
	public void GameOver(){
		state = STATE.GAME_OVER;
		CancelInvoke("QuickClick");
		ShowObject(clickQuick.transform.parent.gameObject, false);
		InitUI();
	}
	void QuickClick(){
		if(tick == 0){
			clickQuick.spriteName = "clickdown";
			tick = 1;
		}
		else if(tick == 1){
			clickQuick.spriteName = "clickup";
			tick = 0;
		}

	}
	
	void setUI(){
		tou.font = Global.i.btnFont;
		tou.renderer.material = Global.i.btnMat;
		tou.text = LocalLang.Game_1_Const.TOU;
		SetCurBones(DataFactory.MyUserData.rmbMoney);
	}

	void InputBone(){
		// With no rmbMoney, only the prompt dialog is shown; state and widgets stay unchanged.
		if(DataFactory.MyUserData.rmbMoney <= 0){
			NormalDlg.i.SetTitle(LocalLang.CommConst.STR_PROMPT);	
			NormalDlg.i.SetText(LocalLang.ConfirmUi.rmbTip);
			NormalDlg.i.SetBtnLabel(LocalLang.UITxtConst.BTNOK,LocalLang.UITxtConst.BTNCANCEL);
			NormalDlg.i.ShowPanel(true);
			return;
		}
		ShowObject(bone.gameObject, true);
		ShowObject(tishi_2.gameObject, false);
		ShowObject(tishi_1.gameObject, false);
		ShowObject(btnInputBone.gameObject, false);
		// The drop starts before the cap check, so it plays even when no bone is added.
		boneFlowDown.OnStart();
		if(Global.i.m_gameType==GameType.ENUM_Fresbee){
			// Once 10 bones are added, 10+1 > 10 skips OnClickBone, so the manager receives
			// nothing.
			if(FresbeeMgr.i.GetCurAddBone() + 1 > 10){	// 最多只能亿下10个
				ShowObject(tishi_1.gameObject, false);
				ShowObject(btnInputBone.gameObject, false);
			}
			else{
				FresbeeMgr.i.OnClickBone();
			}
		}
		else if(Global.i.m_gameType == GameType.ENUM_BigStomach){
			if(BigStomachDog.i.GetCurAddBone() + 1 > 10){	// 最多只能亿下10个
				ShowObject(tishi_1.gameObject, false);
				ShowObject(btnInputBone.gameObject, false);
			}
			else{
				BigStomachDog.i.OnClickBone();
			}
		}
		// Set even when the cap blocked the bone; onClickBegin has no case for this state.
		state = STATE.INPUTING_BONES;
	}

	/// <summary>
	/// Raises the click begin event. Little boy click the screen. Check the action
	/// of little boy .
	/// </summary>
	void onClickBegin(){
		switch(state){
		case STATE.NOT_INPUT_BONES:
			break;
		case STATE.HAVE_INPUT_BONES:
			ShowObject(tishi_1.gameObject, false);
			ShowObject(tishi_2.gameObject, false);
			ShowObject(pointer.gameObject, false);
			ShowObject(btnInputBone.gameObject, false);
			// Fresbee stays here until OnCatchedFresbee sets DOG_GETED_PANEL; BigStomach moves
			// there at once.
			state = STATE.DOG_NOT_GET_PANEL;
			if(Global.i.m_gameType == GameType.ENUM_Fresbee){
				FresbeeMgr.i.OnStartGame();
			}
			else if(Global.i.m_gameType == GameType.ENUM_BigStomach){
				BigStomachDog.i.OnClickStartEat();
				state = STATE.DOG_GETED_PANEL;	// 这里吃完 大嘴狗就是这个状态
			}
			SoundManager.Instance.PlaySound("LGBtnDown", false);
			break;
		case STATE.DOG_GETED_PANEL:				// 抓到了飞盘，Ui上显示
			// The boom shows while the screen is pressed; OnReleaseBegin hides it.
			ShowObject(boom.gameObject, true);
			click++;
			if(Global.i.loc == Locale.Game){
				if(Global.i.m_gameType == GameType.ENUM_BigStomach){
					// Stopping first and playing once restarts the eat animation from its start on
					// every tap.
					BigStomachDog.i.m_dog.animation.Stop();
					BigStomachDog.i.m_dog.animation["eat"].wrapMode = WrapMode.Once;
					BigStomachDog.i.m_dog.animation.Play("eat");
					BigStomachDog.i.m_sweatEmite.emit = true;
				}
			}
			// The first tap moves on to ADD_SUCCESS_RATE, which keeps counting without changing
			// state.
			state = STATE.ADD_SUCCESS_RATE;
			SoundManager.Instance.PlaySound("LGBtnDown", false);
			break;
		case STATE.ADD_SUCCESS_RATE:
			ShowObject(boom.gameObject, true);
			click++;
			if(Global.i.loc == Locale.Game){
				if(Global.i.m_gameType == GameType.ENUM_BigStomach){
					BigStomachDog.i.m_dog.animation.Stop();
					BigStomachDog.i.m_dog.animation["eat"].wrapMode = WrapMode.Once;
					BigStomachDog.i.m_dog.animation.Play("eat");
					BigStomachDog.i.m_sweatEmite.emit = true;
				}
			}
			SoundManager.Instance.PlaySound("LGBtnDown", false);
			break;
		}
	}
	/// <summary>
	/// Raises the release begin event. Little boy release the screen. Check state . 
	/// </summary>
	void OnReleaseBegin(){		// Boom is disappear ! 
		if(state == STATE.DOG_GETED_PANEL || state == STATE.ADD_SUCCESS_RATE){
			ShowObject(boom.gameObject, false);
		}
	}
	// Set the input bone number !
	public void setInputBoneNum(int i){
		// The sprite names are the digits themselves, so the number picks its sprite directly.
		inputBoneNum.spriteName = i.ToString();
	}
	void BoneInputed(){
		// The next tap in onClickBegin starts the game from this state.
		state = STATE.HAVE_INPUT_BONES;
		setInputBoneNum(boneNums);
		bool isContinue = true;	// 如果继续加一个骨头，还可以要显示我的骨头
		// The displayed text is the stored count; int.Parse throws if it holds anything but an
		// integer.
		int thisBone = int.Parse(myBoneNum_textMesh.text);
		// Outside Locale.Game, isContinue stays true and the input button is shown again.
		if(Global.i.loc == Locale.Game){
			if(Global.i.m_gameType == GameType.ENUM_Fresbee){
				// Hides further input at the 10-bone cap or when no bones remain.
				if(FresbeeMgr.i.GetCurAddBone() + 1 > 10 || thisBone <= 0){
					isContinue = false;
				}
			}
			else if(Global.i.m_gameType == GameType.ENUM_BigStomach){
				if(BigStomachDog.i.GetCurAddBone() + 1 > 10 || thisBone <= 0){
					isContinue = false;
				}
			}
		}
		ShowObject(tishi_2.gameObject, true);
		ShowObject(tishi_1.gameObject, isContinue);
		ShowObject(pointer.gameObject, true);
		ShowObject(btnInputBone.gameObject, isContinue);
		SoundManager.Instance.PlaySound("LGAddBone", false);
	}
	public void ShowObject(GameObject oneObject,bool isShow){
		NGUITools.SetActive(oneObject, isShow);
	}
	public void ShowPanel(bool bshow){
		NGUITools.SetActive(gameObject, bshow);
	}
	/// <summary>
	/// The text mesh doubles as the store for the player's bone count that GetCurBones reads back.
	/// </summary>
	public void SetCurBones(int bones){
		myBoneNum_textMesh.text = bones.ToString();
		NGUITools.SetActive(myBoneNum_textMesh.gameObject, true);
	}
	public int GetCurBones(){
		return int.Parse(myBoneNum_textMesh.text);
	}
}
