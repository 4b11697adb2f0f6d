/*
 * Runs the rules panel shown before a mini game. InitPanel fills the localized labels and fonts
 * and the instruction text wrapped by Tool.BreakLine. It shows the get-bones button only when
 * Global.i.IsMyRoom is true. Start and Cancel forward to FresbeeMgr or BigStomachDog by
 * Global.i.m_gameType, or return to the yard. OnClickGetBones sends its request at most once per
 * instance, and after that ShowPanel no longer re-shows the button.
 */
using UnityEngine;
public class SmallGameReady : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so other scripts reach the latest instance through SmallGameReady.i.
	/// </summary>
	public static SmallGameReady i;
	public const int LINE_LENGTH =	15;

	public TextMesh m_start;	// 开始按钮
	public TextMesh m_cancle;	// 取消按钮
	public TextMesh m_instruction;	// ”游戏介绍“
	public TextMesh m_getBone;	// “领骨头”
	public TextMesh m_title;	// “游戏规则”
	/// <summary>
	/// Latched true by the first OnClickGetBones and never cleared here.
	/// </summary>
	private bool isGetBone;
	public GameObject getBones;

	public bool isGetBones{get{return isGetBone;}}
	void Awake(){
		i =this;
	}
	// Use this for initialization
	void Start () {
		InitPanel();
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// 点击取消.
	/// </summary>
	public void OnClickCancle(){
		SoundManager.ClickBtn();
		FixUi.i.Game2Yard();
	}
	/// <summary>
	/// 点击开始.
	/// </summary>
	public void OnClickStart(){
		SoundManager.ClickBtn();
		// Game types other than these two make Start only play the click sound.
		if(Global.i.m_gameType == GameType.ENUM_Fresbee){
			FresbeeMgr.i.OnClickOK();
		}
		else if(Global.i.m_gameType == GameType.ENUM_BigStomach){
			BigStomachDog.i.OnClickOK();
		}
	}
	/// <summary>
	/// 点击领取骨头.
	/// </summary>
	public void OnClickGetBones(){
		SoundManager.ClickBtn();
		// Repeated clicks still play the sound but send nothing.
		if(isGetBone)
			return;
		isGetBone = true;
		showObject(getBones.gameObject, false);
		if(Global.i.m_gameType == GameType.ENUM_Fresbee){
			FresbeeMgr.i.SendGetMoneyRQ();
		}
		else if(Global.i.m_gameType == GameType.ENUM_BigStomach){
			BigStomachDog.i.SendGetMoneyRQ();
		}
	}
	/// <summary>
	/// 初始化游戏规则Panel
	/// </summary>
	public void InitPanel(){
		m_start.text = LocalLang.Game_1_Const.START_BUTTON;
		m_cancle.text = LocalLang.Game_1_Const.CANCLE_BUTTON;
		m_getBone.text = LocalLang.Game_1_Const.GET_BONE;
		// Other game types leave the instruction text unchanged.
		if(Global.i.m_gameType == GameType.ENUM_Fresbee){
			SetContent(Tool.BreakLine(LocalLang.Game_1_Const.GAME_1_INSTRUCTION,36));
		}
		else if(Global.i.m_gameType == GameType.ENUM_BigStomach){
			SetContent(Tool.BreakLine(LocalLang.Game_1_Const.GAME_2_INSTRUCTION,36));
		}

		SetTitle(LocalLang.Game_1_Const.GAME_RULE);

		m_start.font = Global.i.btnFont;
		m_start.renderer.material = Global.i.btnMat;
		m_cancle.font = Global.i.btnFont;
		m_cancle.renderer.material = Global.i.btnMat;
		m_getBone.font = Global.i.btnFont;
		m_getBone.renderer.material = Global.i.btnMat;
		m_instruction.font = Global.i.nFont;
		m_instruction.lineSpacing = 1.5f;
		m_instruction.renderer.material = Global.i.nFontMat;
		m_title.font = Global.i.btnFont;
		m_title.renderer.material = Global.i.btnMat;
		bool isMyRoom = Global.i.IsMyRoom;

		// Uses IsMyRoom at init; ShowPanel checks it again on every open until bones are claimed.
		NGUITools.SetActive(getBones.gameObject, isMyRoom);
	}
	/// <summary>
	/// 显示面板.
	/// </summary>
	/// <param name="bshow">If set to <c>true</c> bshow.</param>
	public void ShowPanel(bool bshow){
		NGUITools.SetActive(gameObject, bshow);
		// Skipped once bones are claimed, so the button stays hidden.
		if(bshow && !isGetBone){
			bool isMyRoom = Global.i.IsMyRoom;
			NGUITools.SetActive(getBones.gameObject, isMyRoom);
		}
	}
	public void showObject(GameObject oneObject,bool isShow){
		NGUITools.SetActive(oneObject, isShow);
	}
	/// <summary>
	/// 设置标题
	/// </summary>
	/// <param name="strTitle">String title.</param>
	public void SetTitle(string strTitle){
		m_title.text = strTitle;
	}
	/// <summary>
	/// 设置Panle的游戏简介
	/// </summary>
	/// <param name="strContent">String content.</param>
	public void SetContent(string strContent){
		m_instruction.text = strContent;
	}
	/// <summary>
	/// Shows the game result  - Win the Game .
	/// </summary>
	public void ShowGameResult(){
		NGUITools.SetActive(gameObject, true);
		// Hiding the label's parent removes the whole get-bone button for the result view.
		NGUITools.SetActive(m_getBone.transform.parent.gameObject, false);
	}
}
