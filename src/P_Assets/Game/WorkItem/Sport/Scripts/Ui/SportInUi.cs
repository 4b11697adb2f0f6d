/*
 * Builds and runs the in-race overlay for the sport scene: a ready button with a countdown, a race
 * clock, help panels with tip labels, and a horizontal progress map with three lanes of markers.
 * Start creates every element once and hides them all. Setting isAct to true resets and shows the
 * clock and help. InitReady then shows the ready button. Pressing and releasing ready, or a
 * 2-second wait in Bet mode, runs CountDown. On its last frame CountDown calls Sport.i.Ready and
 * InitMap, then advances the clock each fixed step. UpdMap pushes a lane's markers along the map
 * by a fraction of its length.
 */
using UnityEngine;
using System.Collections;

public class SportInUi : MouseUi
{
	public Texture2D readyTt;
	public Texture2D readyOnTt;
	public Texture2D[] readyTts;
	public Texture2D readyGoTt;
	public Texture2D clockTt;
	public Texture2D mapBgTtL;
	public Texture2D mapBgTtM;
	public Texture2D mapTtS;
	public Texture2D mapTtE;
	public Texture2D iMapPicTt;
	public Texture2D xMapPicTt;
	public Texture2D[] helpTts;
	public AudioClip runMusic;
	public AudioClip bgMusic;
	
	/// <summary>
	/// Set in Awake, so the most recently awakened instance is the one other code reaches.
	/// </summary>
	public static SportInUi i;
	
	private GUITexture ready;
	
	private GUITexture clockBg;
	[HideInInspector]
	public GUIText clockTx;
	
	private GUITexture mapBgL;
	private GUITexture mapBgM;
	private GUITexture mapBgR;
	private GUITexture[] mapSs;
	private GUITexture[] mapEs;
	private GUITexture[] uPics;
	private GUITexture[] uPicOns;
	private GUITexture[] dPics;
	private GUITexture[] dPicOns;
	private GUITexture[] dPicBgs;

	private GUITexture[] helps;
	/// <summary>
	/// Counted in DateTime ticks of 100 ns, so 10,000,000 is one second.
	/// </summary>
	private long timeTick;

	private float mapSH;
	private float mapEH;
	private float mapLen;
	
	private GUIText[] txtSportDesArr;
	private bool _isAct;
	
	public string[] TXT_LABEL_SPORT_DES_ARR;
	
	/// <summary>
	/// Repeated assignments of the same value are ignored, so Init and _Unact run only when the
	/// state changes.
	/// </summary>
	public bool isAct {
		get {
			return _isAct;
		}
		set {
			if (_isAct == value)
				return;
			_isAct = value;
			if (value)
				Init();
			else
				_Unact();
		}
	}
	
	public void Awake()
	{
		i = this;
		// Filled in Awake because Start reads indices 0 to 3 of this array for the four tip
		// labels.
		TXT_LABEL_SPORT_DES_ARR = new string[]{LocalLang.UITxtConst.LABELRUNTIP, LocalLang.UITxtConst.LABELJUMP, LocalLang.UITxtConst.LABELGUOPI, LocalLang.UITxtConst.LABELRUNJIASU};
	}
	
	public void Start()
	{
		ResInfo bgRi = ResInfoMgr.i.GetPic("Scene/SportRes/Ui/MapBgL");
		ResInfo sRi = ResInfoMgr.i.GetPic("Scene/SportRes/Ui/MapS");
		ResInfo picRi = ResInfoMgr.i.GetPic("Scene/SportRes/Ui/MapPic");
		//======================
		mapSH = 100f;
		mapEH = 960f - mapSH;
		mapLen = mapEH - mapSH;
		//=======================
		ready = Tool.BldGuiTt(readyTt, 352f, 192f, this);
		clockBg = Tool.BldGuiTt(clockTt, 352f, 537f, this, "Scene/SportRes/Ui/Clock");
		clockTx = FontTool.GetGUITextWhiteMatCC(this, 480f, 601f);
		mapBgL = Tool.BldGuiTt(mapBgTtL, 0, 0, mapSH, bgRi.v, this);
		mapBgM = Tool.BldGuiTt(mapBgTtM, mapSH, 0, mapLen, bgRi.v, this);
		mapBgR = Tool.BldGuiTt(mapBgTtL, mapEH, 0, mapSH, bgRi.v, this);
		//======================
		float inH = mapSH - picRi.h;
		float inPicY = inH + 2f;
		// The end limit is pulled back by the end-mark width, e.g. a width of 20 gives mapEH 840
		// and mapLen 740.
		mapEH -= sRi.h;
		mapLen = mapEH - mapSH;
		//=======================
		uPics = new GUITexture[3];
		uPicOns = new GUITexture[uPics.Length];
		dPics = new GUITexture[uPics.Length];
		dPicOns = new GUITexture[dPics.Length];
		dPicBgs = new GUITexture[dPics.Length];
		mapSs = new GUITexture[uPics.Length];
		// Twice as many end marks as lanes, stacked one mark-height apart.
		mapEs = new GUITexture[2 * mapSs.Length];
		//=====================
		for (int i = 0; i < mapSs.Length; ++i) {
			mapSs[i] = Tool.BldGuiTt(mapTtS, mapSH, 20f + i * 64.5f, sRi.h, sRi.v, this);
		}
		for (int i = 0; i < mapEs.Length; ++i) {
			mapEs [i] = Tool.BldGuiTt (mapTtE, mapEH, 6f + i * sRi.h, sRi.h, sRi.v, this);
		}
		//=======================
		for (int i = 0; i < uPics.Length; ++i) {
			// Lanes are 67 units apart vertically.
			float tmp = 67 * i;
			GUITexture uPic = Tool.BldGuiTt(inPicY, 6f + tmp, 60f, 60f, this);
			GUITexture uPicOn = Tool.BldGuiTt(inH, 4f + tmp, picRi.h, picRi.v, this);
			// The d markers start as clones of the u markers; dPicBg is a copy of the frame with a
			// white texture behind it.
			GUITexture dPicBg = Tool.Inst<GUITexture>(uPicOn);
			dPicBg.texture = DarkUi.i.whiteTt;
			
			uPics[i] = uPic;
			uPicOns[i] = uPicOn;
			dPics[i] = Tool.Inst<GUITexture>(uPic);
			dPicOns[i] = Tool.Inst<GUITexture>(uPicOn);
			dPicBgs[i] = dPicBg;
		}
		//======================
		helps = new GUITexture[helpTts.Length];
		float hx = 0f;
		float hy = 0f;
		for (int i = 0; i < helpTts.Length; ++i) {
			ResInfo hRi = ResInfoMgr.i.GetPic("Scene/SportRes/Ui/Help" + i);
			helps[i] = Tool.BldGuiTt(helpTts[i], hx, hy, hRi.h, hRi.v, this);
			// After the fourth panel (i == 3) the layout wraps to a second row at that panel's
			// height.
			if (i == 3) {
				hx = 0f;
				hy = hRi.v;
			} else {
				hx += hRi.h;
			}
		}
		//=====================
		txtSportDesArr = new GUIText[4];
		for (int i = 0; i < txtSportDesArr.Length; i++){
			// The first label sits at x 20 and later ones at 220*i+80, e.g. i = 2 gives 520.
			int tmp2 = i>0? 80: 20;
			txtSportDesArr[i] = GameUtils.GetGUITextOrgMat(base.transform, "txtSportDesArr", TextAnchor.LowerLeft, 220 * i + tmp2, 10f, TXT_LABEL_SPORT_DES_ARR[i]);
		}
		
		
		//=====================
		Tool.DepthComp(5000f, helps, txtSportDesArr, 
			clockBg, clockTx, mapBgL, mapBgM, mapBgR, mapSs, mapEs, uPics, uPicOns, dPicBgs, dPics, dPicOns, ready);
		//=====================
		_Unact();
	}
	
	private void _Unact()
	{
		Tool.ActComp(false, this);
		gameObject.active = true;//避免准备出现一半就ReadyTimeOver而导致EnterRaceM错误
	}
	
	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		// While ready shows readyGoTt, every press goes to Sport.i.HandleClick instead of the
		// button logic.
		if (ready.texture == readyGoTt) {
			Sport.i.HandleClick(guiE, posi);
			return;
		}
		//===============
		if (guiE == ready) {
			// Bet mode ignores presses because InitReady starts its countdown automatically.
			if (ready.texture != readyTt || Sport.i.mode == SportMode.Bet)
				return;
			ready.texture = readyOnTt;
			SoundManager.ClickBtn();
			return;
		}
	}
	
	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
		//============
		if (guiE == ready) {
			// Only a release that follows a valid press, which set readyOnTt, starts the
			// countdown.
			if (ready.texture != readyOnTt)
				return;
			StartCoroutine(CountDown(0f));
			return;
		}
	}
	
	private void Init()
	{
		timeTick = 0;
		clockTx.text = "00:00:00";
		Tool.ActComp(true, helps, txtSportDesArr, clockBg, clockTx);
	}
	
	public void InitReady()
	{
		ready.texture = readyTt;
		Tool.ActComp(true, ready);
		SportMode sm = Sport.i.mode;
		switch(sm) {
		case SportMode.Pract:
		case SportMode.Match:
			break;
		case SportMode.Bet:
			StartCoroutine(CountDown(2f));
			break;
		}
	}
	
	private void InitMap()
	{
		for (int i = 0; i < uPics.Length; ++i) {
			GUITexture uPicOn = uPicOns[i];
			GUITexture dPicOn = dPicOns[i];
			// Lane portraits come from SportOutUi. The lane whose currUs matches iDog.u gets the
			// iMapPicTt frame, and the others get xMapPicTt.
			uPics[i].texture = SportOutUi.i.uPics[i].texture;
			dPics[i].texture = SportOutUi.i.dPics[i].texture;
			if (SportOutUi.i.currUs[i] == Sport.i.iDog.u) {
				uPicOn.texture = iMapPicTt;
				dPicOn.texture = iMapPicTt;
			} else {
				uPicOn.texture = xMapPicTt;
				dPicOn.texture = xMapPicTt;
			}
		}
		Tool.ActComp(true, mapBgL, mapBgM, mapBgR, mapSs, mapEs, uPics, uPicOns, dPics, dPicOns, dPicBgs);//干净
		Tool.ActComp(false, helps, txtSportDesArr);
		//======================
		float dPicY = mapSH + 2f;
		for (int i = 0; i < dPics.Length; ++i) {
			Tool.GuiEH(dPics[i], dPicY);
			Tool.GuiEH(dPicOns[i], mapSH);
			Tool.GuiEH(dPicBgs[i], mapSH);
		}
	}
	
	private IEnumerator CountDown(float delay)
	{
		SoundManager.Instance.ChgMusic(runMusic, false);
		if (delay > 0){
			yield return new WaitForSeconds(delay);
		}
		// Each countdown frame lasts one second. The race starts when the last frame appears, so
		// the clock is later given that second.
		for (int i = 0; i < readyTts.Length; ++i) {
			ready.texture = readyTts[i];
			if (i == readyTts.Length - 1) {
				Sport.i.Ready();
				InitMap();
				SoundManager.Instance.PlayMusic();
			}
			yield return new WaitForSeconds(1f);
		}
		timeTick += 10000000;
		Tool.ActComp(false, ready);
		//=====================
		while (true) {
			if (Sport.i.iDog == null || Sport.i.iDog.IsEndOver()){
				break;
			}
			// Shown as minutes, seconds and hundredths.
			clockTx.text = new System.DateTime(timeTick).ToString("mm:ss:ff");
			yield return new WaitForFixedUpdate();
			timeTick += Global.i.fixTick;
		}
		// Reached once iDog is null or reports IsEndOver, so the background music returns.
		SoundManager.Instance.ChgMusic(bgMusic, false);
	}
	
	/// <summary>
	/// per is added to the current position, not set as one. For example, per 0.01 on a 740-long
	/// track moves 7.4 units. Past mapEH, all three markers are pinned at the end.
	/// </summary>
	public void UpdMap(int idx, float per)
	{
		GUITexture dPic = dPics[idx];
		GUITexture dPicOn = dPicOns[idx];
		GUITexture dPicBg = dPicBgs[idx];
		//====================
		float delta = per * mapLen;
		float x = Tool.GuiEH(dPic) + delta;
		float x2 = Tool.GuiEH(dPicOn) + delta;
		float x3 = Tool.GuiEH(dPicBg) + delta;
		if (x2 > mapEH){
			x = mapEH + 2f;
			x2 = mapEH;
			x3 = mapEH;
		}
		Tool.GuiEH(dPic, x);
		Tool.GuiEH(dPicOn, x2);
		Tool.GuiEH(dPicBg, x3);
	}
}
