/*
 * Runs the out-of-race sport screen: a menu of three modes (practice, match, bet), a row of three
 * player cards, a four-digit bet panel, and the result board shown after a race. Start builds
 * every GUI element once and hides it. The isAct setter slides the backgrounds in or out, which
 * MoveBg carries out frame by frame from Update. When the slide ends, either the result board is
 * shown or control passes to SportInUi. MouseDown only swaps in pressed textures; MouseUp does the
 * work. Much of the state is read back from textures: whether OK/Go are enabled, which currency is
 * chosen, and each bet digit.
 */
using UnityEngine;

public class SportOutUi : MouseUi {
	#region StaticMember
	/// <summary>
	/// Number of player slots. It sizes the static user arrays and every per-card array, and is the
	/// rank count used to index pmGains, bGains, cupTts and rankTts.
	/// </summary>
	public const int uCnt = 3;
	public static SportOutUi i;
	
	/// <summary>
	/// One slot array per mode. Because they are static, picks survive this instance. MouseUp
	/// points currUs at one of them, so card edits write straight into it.
	/// </summary>
	private static User[] pUsers;	//练习数据集
	private static User[] mUsers;	//竞技数据集
	private static User[] bUsers;	//竞猜数据集
	
	#region ResRef
	public Texture2D[] bgTts;
	public Texture2D practTt;
	public Texture2D practOnTt;
	public Texture2D matchTt;
	public Texture2D matchOnTt;
	public Texture2D betTt;
	public Texture2D betOnTt;
	public Texture2D cardTt;
	public Texture2D xCardTt;
	public Texture2D xCardOnTt;
	public Texture2D betCoinTt;
	public Texture2D betCoinOnTt;
	public Texture2D betBoneTt;
	public Texture2D betBoneOnTt;
	public Texture2D betBgTt;
	public Texture2D betMidTt;
	public Texture2D betUpTt;
	public Texture2D betUpOnTt;
	public Texture2D betDownTt;
	public Texture2D betDownOnTt;
	public Texture2D betMaxTt;
	public Texture2D betMaxOnTt;
	public Texture2D betMinTt;
	public Texture2D betMinOnTt;
	public Texture2D rtnTt;
	public Texture2D rtnOnTt;
	public Texture2D okTt;
	public Texture2D okOnTt;
	public Texture2D okOffTt;
	public Texture2D goTt;
	public Texture2D goOnTt;
	public Texture2D goOffTt;
	public Texture2D slctTt;
	public Texture2D coinTt;
	public Texture2D boneTt;
	public Texture2D pTitleTt;
	public Texture2D mTitleTt;
	public Texture2D bTitleTt;
	public Texture2D gainTt;
	public Texture2D[] cupTts;
	public Texture2D[] rankTts;
	public Texture2D expTt;
	public Texture2D cardBgTt;
	public Texture2D xCardBgTt;
	
	/// <summary>
	/// Filled in Awake with three localized formats each, indexed by finishing rank in ActGain.
	/// </summary>
	private string[] pmGains = new string[]{};
	private string[] bGains = new string[]{};
	#endregion
	#endregion
	
	#region NormalMember
	private GUITexture mask;
	public GUITexture[] bgs;
	private GUITexture pract;
	private GUITexture match;
	private GUITexture bet;
	private GUITexture title;
	private GUIText mLv;
	private GUITexture cardBg;
	public GUITexture[] cardBgs;
	public GUITexture[] sexs;
	public GUITexture[] uPics;
	public GUITexture[] dPics;
	public GUITexture[] cards;
	public GUIText[] lvs;
	public GUIText[] uNicks;
	public GUIText[] dNicks;
	private GUITexture betCoin;
	private GUITexture betBone;
	private GUITexture betMmBg;
	private GUITexture betMax;
	private GUITexture betMin;
	public GUITexture[] betBgs;
	public GUITexture[] betMids;
	public GUITexture[] betNums;
	public GUITexture[] betUps;
	public GUITexture[] betDowns;
	private GUITexture rtn;
	private GUITexture ok;
	private GUITexture go;
	[HideInInspector]public GUITexture slct;
	private GUITexture money;
	private GUIText moneyTx;
	private GUITexture gain;
	private GUITexture cup;
	private GUITexture rank;
	private GUITexture coin;
	private GUITexture exp;
	private GUIText gainTx;
	private GUIText reward;
	private GUIText coinTx;
	private GUIText expTx;
	
	private GUIText txtPract;
	private GUIText txtMatch;
	private GUIText txtBet;
	private GUIText txtTtl;
	
	/// <summary>
	/// isExt becomes true once a slide-in finishes; isFold becomes true once a slide-out finishes
	/// and the menu is hidden.
	/// </summary>
	public bool isExt=false;
	public bool isFold=false;
	public bool isMoveBg=false;
	public float moveBgSpeed=0;
	public float moveBgTime=0;
	/// <summary>
	/// Distance still left to slide. The isAct setter adds or subtracts bgMaxV, and MoveBg consumes
	/// it until less than 1 remains.
	/// </summary>
	public float moveBgVal=0f;
	public float bgMaxV;
	
	public User me=null;
	public User[] currUs=null;
	
	/// <summary>
	/// cardD is the horizontal step between cards. slctH is the selection bar's offset for slot 0,
	/// so the bar sits at 220, 471 or 722.
	/// </summary>
	public float cardD=0;	//字典键-卡牌间隔
	public float slctH=0;	//字典值-选取条挪高
	
	public int betCnt=0;	//竞猜面板数位数
	/// <summary>
	/// Bet amount, kept in step with the betNums digit textures. The up/down buttons change it
	/// incrementally, and UpdCost rewrites the amount and the digits together.
	/// </summary>
	public int cost=0;	//竞猜所耗
	public bool isWin=false; //竞猜是否胜利
	public bool isPlay=false;
	private bool _isAct=false;
	/// <summary>
	/// Setting the same value again does nothing, which keeps the slide distance from being applied
	/// twice. Opening subtracts 512 with a 0.2s smooth time; closing adds 512 with 0.1s. On
	/// opening, a finished race shows the result board, otherwise the menu is shown with fresh
	/// state.
	/// </summary>
	public bool isAct{
		get{return _isAct;}
		set{
			if(_isAct==value) return;
			_isAct = value;
			if(value){
				moveBgVal-=bgMaxV;
				moveBgTime=0.2f;
				isFold=false;
				if(Sport.i.isOver) ActGain();
				else{ActMenu();Reset();}
			}else{
				moveBgVal+=bgMaxV;
				moveBgTime=0.1f;
				isExt=false;
				ActMenu();
			}
			SoundManager.Instance.PlaySound("openui");
			isMoveBg = true;
		}
	}
	
	/// <summary>
	/// The currency is read from betBone's texture: while betBone shows its "on" texture, coin is
	/// the chosen currency. Start creates it that way, so coin is the default.
	/// </summary>
	public bool isBetCoin{get{return (betBone.texture==betBoneOnTt);}}
	#endregion
	
	#region Normal
	/// <summary>
	/// Allocates the slot arrays once per type load; Init can be called again to empty them.
	/// </summary>
	static SportOutUi(){
		Init();
	}
	public static void Init(){
		pUsers = new User[uCnt];
		mUsers = new User[uCnt];
		bUsers = new User[uCnt];
	}
	/// <summary>
	/// Puts the local user into its own slot, Sport.i.iIdx, for practice and match only. It needs i
	/// and me, so it can only run from Start onward.
	/// </summary>
	private static void SetUser(){
		pUsers[Sport.i.iIdx] = i.me;
		mUsers[Sport.i.iIdx] = i.me;
	}
	/// <summary>
	/// Lets other code refresh the balance text, and does nothing when no instance exists.
	/// </summary>
	public static void iUpdMoney(){
		if(i==null) return;
		i.UpdMoney();
	}
	
	// Use this for initialization
	public void Awake () {
		// Registers the singleton before Start, since SetUser and iUpdMoney reach the instance
		// through i.
		i = this;
		bGains = new string[]{LocalLang.Sport.bGain1,LocalLang.Sport.bGain2,LocalLang.Sport.bGain3,};
		pmGains = new string[]{LocalLang.Sport.pmGain1,LocalLang.Sport.pmGain2,LocalLang.Sport.pmGain3,};
	}
	
	public void Start () {
		isFold = true;
		
		bgMaxV = 512;	//仅适用5:3
		
		cardD = 251;		//仅适用5:3
		slctH = 190+30;	//仅适用5:3
		
		// me must be built before SetUser, which copies it into the slot arrays.
		me = Global.i.BldMe();
		SetUser();
		
		mask = Tool.BldGuiTt(DarkUi.i.darkTtD,0,0,960,640,this);
		pract = Tool.BldGuiTt(practTt,82,782,this);
		match = Tool.BldGuiTt(matchTt,332,847,this);
		bet = Tool.BldGuiTt(betTt,600,752,this);
		rtn = Tool.BldGuiTt(rtnTt,804,576,this);
		ok = Tool.BldGuiTt(okOffTt,405,523+160,this,"Scene/SportRes/Ui/Ok");
		go = Tool.BldGuiTt(goOffTt,720,40,this);
		slct = Tool.BldGuiTt(slctTt,0,472,this);
		money = Tool.BldGuiTt(coinTt,10,0,this);
		moneyTx = FontTool.GetGUITextWhiteMatCL(this,55+23,30);
		
		bgs = new GUITexture[bgTts.Length];
		float _bgH = 0;	//仅适用5:3
		// Background strips are laid side by side starting at vertical 640, each placed at the
		// running sum of the previous widths from ResInfo.
		for(int i=0;i<bgs.Length;i++){
			ResInfo _info = ResInfoMgr.i.GetPic("Scene/SportRes/Ui/Bg"+i);
			bgs[i] = Tool.BldGuiTt(bgTts[i],_bgH,640,_info.h,_info.v,this);
			_bgH += _info.h;	//仅适用5:3
		}
		
		#region Cards-Role
		float _baseH = 136;
		float _baseV = 295;
		//卡片;
		cardBgs = new GUITexture[uCnt];
		//性别;
		sexs = new GUITexture[uCnt];
		//用户显示头像;
		uPics = new GUITexture[uCnt];
		//宠物显示头像;
		dPics = new GUITexture[uCnt];
		//幕布;
		cards = new GUITexture[uCnt];
		//等级;
		lvs = new GUIText[uCnt];
		//用户昵称;
		uNicks = new GUIText[uCnt];
		//宠物昵称;
		dNicks = new GUIText[uCnt];
		
		for(int i=0;i<uCnt;i++){
			// Card slots start at 136, 387 and 638 horizontally.
			float _h = _baseH+i*cardD;
			//卡片背景框;
			GUITexture _cardBg = Tool.BldGuiTt(cardBgTt,_h,_baseV,this,"Scene/SportRes/Ui/Card");
			//性别标志;
			GUITexture _sex = Tool.BldGuiTt(ResRef.i.boySex,_h+100,_baseV+236,this);
			//用户头像;
			GUITexture _uPic = Tool.BldGuiTt(_h+18,_baseV+192,80,80,this);
			//宠物头像;
			GUITexture _dPic = Tool.BldGuiTt(ResRef.i.dogPics(0),_h+24,_baseV+35,this,"Scene/SportRes/Ui/Help6");
			//卡片幕布;
			GUITexture _card = Tool.BldGuiTt(_h,_baseV,this,Constants.LAYER_ITEM,"Scene/SportRes/Ui/Card");
			//等级;
			GUIText _lv = FontTool.GetGUITextCC(this,_h+150,_baseV+211,Constants.LAYER_ITEM);
			//拥有者昵称;
			GUIText _uNick = FontTool.GetGUITextCC(this,_h+90,_baseV+173,Constants.LAYER_ITEM);
			//宠物昵称;
			GUIText _dNick = FontTool.GetGUITextCC(this,_h+90,_baseV+28,Constants.LAYER_ITEM);
			
			// The slot index is stored as the element name so the click handlers can int.Parse it
			// back. The cover on LAYER_ITEM is what routes clicks to the card branch.
			_card.name = i.ToString();
			_lv.name = _card.name;
			_uNick.name = _card.name;
			_dNick.name = _card.name;
			
			cardBgs[i] = _cardBg;
			sexs[i] = _sex;
			uPics[i] = _uPic;
			dPics[i] = _dPic;
			cards[i] = _card;
			lvs[i] = _lv;
			uNicks[i] = _uNick;
			dNicks[i] = _dNick;
		}
		#endregion
		
		#region Momo Coin Bone
		//竞猜面板数位数;
		betCnt = 4;
		
		float _moneyH = 60;
		float _mmBaseH = _moneyH+45;	//仅竞猜面板
		float _mmNumH = _mmBaseH+32;	//仅竞猜面板
		float _mmUpH = _mmBaseH+128;	//仅竞猜面板
		
		float _mmBgV = 515;		//整体右偏;
		float _mmBaseD = 127;	//竞猜面板间隔;
		// With 4 digits, 515 - 4*127 = 7, which puts the currency toggles left of the digits.
		// _cInfoA = 642 is the column for max/min, right of the units digit.
		float _mmBgH = _mmBgV-betCnt*_mmBaseD;	//整体偏移;
		
		float _cInfoA = _mmBgV+_mmBaseD;	//仅竞猜面板缩放
		
		betCoin = Tool.BldGuiTt(betCoinTt,_mmBgH,60,this);
		betBone = Tool.BldGuiTt(betBoneOnTt,_mmBgH,60+91,this);
		betMmBg = Tool.BldGuiTt(betBgTt,_cInfoA,_moneyH,this,"Scene/SportRes/Ui/BetBg");
		betMax = Tool.BldGuiTt(betMaxTt,_cInfoA+20,_mmUpH,this,"Scene/SportRes/Ui/BetUp");
		betMin = Tool.BldGuiTt(betMinTt,_cInfoA+20,_moneyH-11,this,"Scene/SportRes/Ui/BetUp");
		
		betBgs = new GUITexture[betCnt];
		betUps = new GUITexture[betCnt];
		betMids = new GUITexture[betCnt];
		betNums = new GUITexture[betCnt];
		betDowns = new GUITexture[betCnt];
		
		// Digit i sits at 515 - i*127, so index 0 (the units) is rightmost at 515 and index 3 is
		// at 134. Each up/down button carries its index as its name, and its layer (TEMP1 or
		// TEMP2) tells MouseUp which way to step.
		for(int i=betCnt-1;i>-1;i--){
			float _bitH = _mmBgV-i*_mmBaseD;	//位偏移;
			
			GUITexture _betBg = Tool.BldGuiTt(betBgTt,_bitH,_moneyH,this,"Scene/SportRes/Ui/BetBg");
			GUITexture _betMid = Tool.BldGuiTt(betMidTt,_bitH,_mmBaseH+2,this);
			GUITexture _betNum = Tool.BldGuiTt(ResRef.i.nums(0),_bitH+32,_mmNumH,this);
			GUITexture _betUp = Tool.BldGuiTt(betUpTt,_bitH+20,_mmUpH,this,Constants.LAYER_TEMP1,"Scene/SportRes/Ui/BetUp");
			GUITexture _betDown = Tool.BldGuiTt(betDownTt,_bitH+20,_moneyH-11,this,Constants.LAYER_TEMP2,"Scene/SportRes/Ui/BetUp");
			_betUp.name = i.ToString();
			_betDown.name = _betUp.name;
			_betUp.gameObject.AddComponent<MsgRecvr>();
			_betDown.gameObject.AddComponent<MsgRecvr>();
			
			betBgs[i] = _betBg;
			betMids[i] = _betMid;
			betNums[i] = _betNum;
			betUps[i] = _betUp;
			betDowns[i] = _betDown;
		}
		#endregion
		
		title = Tool.BldGuiTt(pTitleTt,120,575,this,"Lang/SportTitleP");
		mLv = FontTool.GetGUITextCC(this,331,610);
		
		//胜利提示板;
		gain = Tool.BldGuiTt(gainTt,250,822,460,256,this);
		//战斗排名结果-奖杯;
		cup = Tool.BldGuiTt(cupTts[0],370,922,this);
		//战斗排名结果-名次;
		rank = Tool.BldGuiTt(rankTts[0],260,992,this);
		//战斗奖励-所耗coin;
		coin = Tool.BldGuiTt(coinTt,300,822,this);
		//战斗奖励-所得exp;
		exp = Tool.BldGuiTt(expTt,515,827,this,"Scene/ShopRes/Item/coins");
		//胜利提示板文字;
		gainTx = FontTool.GetGUITextCC(this,480,937);
		//战斗奖励;
		reward = FontTool.GetGUITextCL(this,270,892);	//奖励;
		//战斗所耗货币;
		coinTx = FontTool.GetGUITextCL(this,380,852);	//-coin;
		//战斗所耗经验;
		expTx = FontTool.GetGUITextCL(this,600,852);	//成长;
		
		#region OPBurns
		pract.gameObject.AddComponent<MsgRecvr>();
		match.gameObject.AddComponent<MsgRecvr>();
		bet.gameObject.AddComponent<MsgRecvr>();
		rtn.gameObject.AddComponent<MsgRecvr>();
		betMax.gameObject.AddComponent<MsgRecvr>();
		betMin.gameObject.AddComponent<MsgRecvr>();
		#endregion
		
		Tool.DftTx(new GUIText[]{
			moneyTx,mLv,
			gainTx,reward,coinTx,expTx,
		});
		
		UpdMoney();
		
		int _nudgeW = 140;
		int _nudgeH = 50;
		txtPract = GameUtils.GetGUITextBtnMatMidCenter(transform,"txtPract",82+_nudgeW,782+_nudgeH,LocalLang.UITxtConst.TIAOZHANSAI);
		txtMatch = GameUtils.GetGUITextBtnMatMidCenter(transform,"txtMatch",332+_nudgeW,847+_nudgeH,LocalLang.UITxtConst.JINGJISAI);
		txtBet = GameUtils.GetGUITextBtnMatMidCenter(transform,"txtBet",600+_nudgeW,752+_nudgeH,LocalLang.UITxtConst.BTNDUZHU);
		txtTtl = GameUtils.GetGUITextOrgMat(transform,"txtTtl",TextAnchor.MiddleLeft,210,610,LocalLang.UITxtConst.SAIPAODUZHU);
		
		Tool.DepthComp(4000f,
			mask,bgs,
			pract,match,bet,
			txtPract,txtMatch,txtBet,
				title,txtTtl,mLv,
				cardBgs,sexs,uPics,dPics,cards,lvs,uNicks,dNicks,
				ok,
				slct,money,moneyTx,
				betBone,betCoin,betMmBg,betMax,betMin,betBgs,betMids,betNums,betUps,betDowns,
				go,
				rtn,
				gain,cup,rank,coin,exp,gainTx,reward,coinTx,expTx
		);
		
		// Everything starts hidden until isAct is set.
		_Unact();
	}
	
	//暗写使激活
	private void _Unact(){
		// After the elements are hidden, the component's own GameObject is re-enabled so Update
		// and the mouse callbacks keep running.
		Tool.ActComp(false,this);
		gameObject.active = true;
	}
	
	public void Update () {
		if(isMoveBg) MoveBg();
	}
	
	/// <summary>
	/// Only gives visual and sound feedback. OK, Go and cards take the pressed look only from their
	/// enabled or empty texture, which lets MouseUp tell a real press apart.
	/// </summary>
	public override void MouseDown(GUIElement guiE,Vector3 posi){
		if(guiE==pract||guiE==txtPract){
			pract.texture = practOnTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==match||guiE==txtMatch){
			match.texture = matchOnTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==bet||guiE==txtBet){
			bet.texture = betOnTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==rtn){
			rtn.texture = rtnOnTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==ok){
			if(ok.texture==okTt){
				ok.texture = okOnTt;
				SoundManager.ClickBtn();
			}
		}
		else if(guiE==go){
			if(go.texture==goTt){
				go.texture = goOnTt;
				SoundManager.ClickBtn();
			}
		}else if(guiE.gameObject.layer==Constants.LAYER_ITEM){
			// The card name holds its slot index, set in Start.
			int _idx = int.Parse(guiE.name);
			GUITexture _card = cards[_idx];
			if(_card.texture==xCardTt){
				_card.texture = xCardOnTt;
				SoundManager.ClickBtn();
			}
		}
		else if(guiE.gameObject.layer==Constants.LAYER_TEMP1){
			(guiE as GUITexture).texture = betUpOnTt;
			SoundManager.ClickBtn();
		}
		else if(guiE.gameObject.layer==Constants.LAYER_TEMP2){
			(guiE as GUITexture).texture = betDownOnTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==betCoin){
			if(betCoin.texture==betCoinTt) return;
			betCoin.texture = betCoinTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==betBone){
			if(betBone.texture==betBoneTt) return;
			betBone.texture = betBoneTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==betMax){
			betMax.texture = betMaxOnTt;
			SoundManager.ClickBtn();
		}
		else if(guiE==betMin){
			betMin.texture = betMinOnTt;
			SoundManager.ClickBtn();
		}
	}
	public override void MouseUp(GUIElement guiE,Vector3 posi){
		if(guiE==pract||guiE==txtPract){
			pract.texture = practTt;
			// The released texture is restored before the forbid check, so a refused mode still
			// un-presses its button.
			if(SportMgr.i.IsForbidP())return;
			// Aliases the static practice array, so cards cleared here stay cleared until
			// replaced.
			currUs = SportOutUi.pUsers;
			Sport.i.mode = SportMode.Pract;
			Friend.Act();
			ActMode();
			title.texture = pTitleTt;
			txtTtl.text = LocalLang.UITxtConst.TIAOZHANSAI;
			Tool.ActComp(true,ok);
		}else if(guiE==match||guiE==txtMatch){
			match.texture = matchTt;
			if(SportMgr.i.IsForbidM())return;
			currUs = SportOutUi.mUsers;
			Sport.i.mode = SportMode.Match;
			// Match and bet top up missing slots with random players; practice fills them through
			// the Friend list opened above.
			if(!IsEnough()) SportMgr.i.RdmPlayer();
			ActMode();
			title.texture = mTitleTt;
			txtTtl.text = LocalLang.UITxtConst.JINGJISAI;
			mLv.text = SportMgr.jobLvs[SportMgr.i.mLv];
			Tool.ActComp(true,new object[]{mLv,ok});
		}else if(guiE==bet||guiE==txtBet){
			bet.texture = betTt;
			if(SportMgr.i.IsForbidB())return;
			currUs = SportOutUi.bUsers;
			Sport.i.mode = SportMode.Bet;
			if(!IsEnough()) SportMgr.i.RdmPlayer();
			ActMode();
			title.texture = bTitleTt;
			txtTtl.text = LocalLang.UITxtConst.SAIPAODUZHU;
			Tool.ActComp(true,new object[]{
				money,moneyTx,
				betCoin,betBone,betMmBg,betMax,betMin,betBgs,betMids,betNums,betUps,betDowns,
				go,
			});
		}
		//控制类查询结果;
		else if(guiE==rtn){
			rtn.texture = rtnTt;
			ActMenu();
			Reset();
		}
			//开始比赛;
		else if(guiE==ok){
			// After a race, OK acts as "continue": results are posted, the race is cleaned up and
			// the menu returns. SetUser runs last because Reset has just dropped currUs, and
			// SetUser writes the static arrays directly.
			if(Sport.i.isOver){//点击继续按钮;
				SoundManager.Instance.PlayMusic();
				SportMgr.i.PostOver();
				Sport.i.OverGc();
				ActMenu();
				Reset();
				SetUser();
			}else{
				if(!IsEnough()){NoticeUi.iNoteFormat(LocalLang.Sport.noPlayer,new string[]{uCnt.ToString()});return;}
				ok.texture = okTt;
				Play();
			}
		}
			//竞猜done;
		else if(guiE==go){
			// Checks run in order: funds, minimum bet, a chosen runner, full slots. Only the first
			// failure is reported, and Play is never reached.
			if(cost>(isBetCoin?DataFactory.MyUserData.gameMoney:DataFactory.MyUserData.rmbMoney)){GameUtils.AlertMoney();return;}
			if(cost<SportMgr.i.bMinCost){NoticeUi.iNoteFormat(LocalLang.Sport.noCoin,new string[]{SportMgr.i.bMinCost.ToString()});return;}
			if(slct.name==string.Empty){NoticeUi.iNote(LocalLang.Sport.noBet);return;}
			if(!IsEnough()){NoticeUi.iNoteFormat(LocalLang.Sport.noPlayer,new string[]{uCnt.ToString()});return;}
			go.texture = goTt;
			Play();
		}
		//配置卡牌(包含设置为空);
		else if(guiE.gameObject.layer==Constants.LAYER_ITEM){
			int _idx = int.Parse(guiE.name);
			GUITexture _card = cards[_idx];
			// An empty card that was pressed just returns to its empty look.
			if(_card.texture==xCardOnTt){
				_card.texture = xCardTt;
				return;
			}
			switch(Sport.i.mode){
			case SportMode.Pract:
				if(_idx==Sport.i.iIdx)NoticeUi.iNote(LocalLang.Sport.myCard);
				else UnsetCard(_idx);
				break;
			case SportMode.Match:
				NoticeUi.iNote(LocalLang.Sport.chgPlayer);
				break;
			case SportMode.Bet:
				// In bet mode, the selection bar moves over the slot, and the chosen user's sId in
				// slct.name marks the bet target.
				Tool.GuiEH(slct,slctH+_idx*cardD);
				Tool.ActComp(true,slct);
				slct.name = currUs[_idx].sId;
				ChkBet();
				break;
			}
		}
		//竞猜增加;
		else if(guiE.gameObject.layer==Constants.LAYER_TEMP1){
			(guiE as GUITexture).texture = betUpTt;
			int _idx = int.Parse(guiE.name);
			GUITexture _betNum = betNums[_idx];
			// The digit's current value is parsed from its texture name. Stepping 9 up at index 1
			// gives 0 and _dV = 10 * -9 = -90, so cost goes from 95 to 5. No carry passes into the
			// next digit.
			int _val = int.Parse(_betNum.texture.name)+1;
			int _dV = (int)Mathf.Pow(10,_idx);
			if(_val>9){
				_val = 0;
				_dV = _dV*-9;
			}
			_betNum.texture = ResRef.i.nums(_val);
			cost += _dV;
			ChkBet();
		}
		//竞猜减少;
		else if(guiE.gameObject.layer==Constants.LAYER_TEMP2){
			(guiE as GUITexture).texture = betDownTt;
			int _idx = int.Parse(guiE.name);
			GUITexture _betNum = betNums[_idx];
			// Stepping 0 down at index 2 gives 9 and _dV = -900; subtracting it adds 900, keeping
			// cost equal to the shown digits.
			int _val = int.Parse(_betNum.texture.name)-1;
			int _dV = (int)Mathf.Pow(10,_idx);
			if(_val<0){
				_val = 9;
				_dV = _dV*-9;
			}
			_betNum.texture = ResRef.i.nums(_val);
			cost -= _dV;
			ChkBet();
		}
		//选择货币-coin;
		else if(guiE==betCoin){
			// Ignored when coin is already chosen. Otherwise the two toggles swap depth, the icons
			// switch, and a cost above the new balance is lowered to that balance.
			if(betBone.texture==betBoneOnTt) return;
			betBone.texture = betBoneOnTt;
			Tool.CompDeltaDepth(betCoin,1);
			Tool.CompDeltaDepth(betBone,-1);
			money.texture = coinTt;
			coin.texture = coinTt;
			int _maxCost = UpdMoney();
			if(_maxCost<cost) UpdCost(_maxCost);
		}
		//选择货币-bone;
		else if(guiE==betBone){
			if(betCoin.texture==betCoinOnTt) return;
			betCoin.texture = betCoinOnTt;
			Tool.CompDeltaDepth(betBone,1);
			Tool.CompDeltaDepth(betCoin,-1);
			money.texture = boneTt;
			coin.texture = boneTt;
			int _maxCost = UpdMoney();
			if(_maxCost<cost) UpdCost(_maxCost);
		}
		//竞猜项增加置顶;
		else if(guiE==betMax){
			betMax.texture = betMaxTt;
			// The cap is 10^4 - 1 = 9999, further limited by the current balance.
			int _maxCost = (int)Mathf.Pow(10,betCnt)-1;	//游戏货币上限处理;
			if(isBetCoin){
				_maxCost = Mathf.Min(_maxCost,DataFactory.MyUserData.gameMoney);
			}else{
				_maxCost = Mathf.Min(_maxCost,DataFactory.MyUserData.rmbMoney);
			}
			UpdCost(_maxCost);
		}
		//竞猜重置为min;
		else if(guiE==betMin){
			betMin.texture = betMinTt;
			// The minimum bet is lowered to the balance when the balance is smaller, so Go can
			// stay disabled after this.
			int _minCost = 0;
			if(isBetCoin){
				_minCost = Mathf.Min(SportMgr.i.bMinCost,DataFactory.MyUserData.gameMoney);
			}else{
				_minCost = Mathf.Min(SportMgr.i.bMinCost,DataFactory.MyUserData.rmbMoney);
			}
			UpdCost(_minCost);
		}
	}
	
	private void MoveBg(){
		// A slide counts as finished once less than one unit remains. The speed is cleared so the
		// next slide starts from rest.
		if(Mathf.Abs(moveBgVal)<1){
			isMoveBg = false;
			moveBgSpeed = 0;
			if(isAct){
				isExt=true;
				if(Sport.i.isOver){
					if(isWin){
						switch(Sport.i.mode){
						case SportMode.Pract:
						case SportMode.Match:
							// Task 30 is counted for a win in practice or match, task 31 for a win
							// in bet.
							TaskManager.TaskExecute(30,1);
							break;
						case SportMode.Bet:
							TaskManager.TaskExecute(31,1);
							break;
						}
						SoundManager.Instance.PlaySound("iwin");
					}else{
						SoundManager.Instance.PlaySound("lose");
					}
				}
			}else{
				Tool.ActComp(false,new object[]{
					bgs,
					pract,match,bet,
					txtPract,txtMatch,txtBet,
				});
				isFold = true;
				// The slide-out has finished, so the in-race UI takes over.
				SportInUi.i.isAct = true;
			}
		}else{
			// SmoothDamp from 0 toward the remaining distance gives this frame's step. Subtracting
			// it keeps moveBgVal as the distance left, and moveBgSpeed carries velocity between
			// frames. The cards and bet panel are not moved.
			float _dV = Mathf.SmoothDamp(0,moveBgVal,ref moveBgSpeed,moveBgTime);
			moveBgVal -= _dV;
			foreach(GUITexture bg in bgs) Tool.GuiEDeltaV(bg,_dV);
			Tool.GuiEDeltaV(pract,_dV);
			Tool.GuiEDeltaV(match,_dV);
			Tool.GuiEDeltaV(bet,_dV);
			Tool.GuiEDeltaV(ok,_dV);
			//胜利提示板;
			Tool.GuiEDeltaV(gain,_dV);
			//战斗排名结果-奖杯;
			Tool.GuiEDeltaV(cup,_dV);
			//战斗排名结果-名次;
			Tool.GuiEDeltaV(rank,_dV);
			//战斗奖励-所耗coin;
			Tool.GuiEDeltaV(coin,_dV);
			//战斗奖励-所得exp;
			Tool.GuiEDeltaV(exp,_dV);
			//胜利提示板文字;
			Tool.GuiEDeltaV(gainTx,_dV);
			Tool.GuiEDeltaV(reward,_dV);
			Tool.GuiEDeltaV(coinTx,_dV);
			Tool.GuiEDeltaV(expTx,_dV);
			Tool.GuiEDeltaV(txtPract,_dV);
			Tool.GuiEDeltaV(txtMatch,_dV);
			Tool.GuiEDeltaV(txtBet,_dV);
		}
	}
	//选择进入游戏;
	private void ActMode(){
		// Shows the card row and hides the mode buttons. Empty slots show the empty-card texture,
		// and filled slots are drawn by SetCard.
		Tool.ActComp(true,new object[]{title,txtTtl,
		cardBgs,sexs,uPics,dPics,cards,
		rtn});
		Tool.ActComp(false,new object[]{
			pract,match,bet,
			txtPract,txtMatch,txtBet,
		});
		//卡片初始化;
		for(int i=0;i<uCnt;i++){
			User _u = currUs[i];
			if(_u==null) cards[i].texture = xCardTt;
			else SetCard(i,_u);
		}
	}
	//返回菜单;
	private void ActMenu(){
		// OK and Go are put back to disabled before the menu is shown, so a later mode starts with
		// them off.
		ok.texture = okOffTt;
		go.texture = goOffTt;
		_Unact();
		Tool.ActComp(true,new object[]{
			mask,bgs,
			pract,match,bet,
			txtPract,txtMatch,txtBet,
		});
		Friend.Unact();
		NoticeUi.iUnactAll();
	}
	//结算排名请求;
	private void ActGain(){
		// Bet mode keeps Sport.i.iRank; other modes use the position of the player's own dog in
		// dRanks. _rkStr joins the ranked sIds with underscores, for example "a_b_c", and _gcStr
		// stays empty.
		int _rank = Sport.i.iRank;
		SportDog _dog = Sport.i.iDog;
		string _rkStr = string.Empty;
		string _gcStr = string.Empty;
		for(int i=0;i<uCnt;i++){
			SportDog _rDog = Sport.i.dRanks[i];
			if(Sport.i.mode!=SportMode.Bet && _rDog==Sport.i.iDog)_rank = i;
			if(i!=0)_rkStr += '_';
			_rkStr += _rDog.u.sId;
		}
		isWin = _rank==0;
		SportMgr.i.PerOver(_rank,_rkStr,_gcStr);
		ok.texture = okTt;
		// Both texture arrays are indexed by rank, so each needs at least uCnt entries.
		cup.texture = cupTts[_rank];
		rank.texture = rankTts[_rank];
		Tool.ActComp(true,new object[]{
			mask,bgs,
			ok,money,moneyTx,
			gain,cup,rank,coin,gainTx,reward,coinTx,
		});
		money.texture = coinTt;
		switch(Sport.i.mode){
		case SportMode.Pract:
			gainTx.text = string.Format(pmGains[_rank],_dog.u.dNick,_dog.time);
			reward.text = LocalLang.Sport.reward;
			coinTx.text = SportMgr.i.pGainCoins[_rank].ToString();
			expTx.text = SportMgr.i.pGainExps[_rank].ToString();
			Tool.ActComp(true,new object[]{exp,expTx});
			TaskManager.TaskExecute(48,1);
			break;
		case SportMode.Match:
			gainTx.text = string.Format(pmGains[_rank],_dog.u.dNick,_dog.time);
			reward.text = LocalLang.Sport.reward;
			coinTx.text = (isWin?SportMgr.i.mGainCoin:0).ToString();
			expTx.text = (isWin?SportMgr.i.mGainExp:0).ToString();
			Tool.ActComp(true,new object[]{exp,expTx});
			TaskManager.TaskExecute(49,1);
			break;
		case SportMode.Bet:
			gainTx.text = string.Format(bGains[_rank],_dog.u.dNick);
			if(isWin){
				if(isBetCoin)reward.text = LocalLang.Sport.winBet;
				else reward.text = LocalLang.Sport.winBone;
				// A winning bet shows twice the stake; a losing bet shows the stake.
				coinTx.text = (2*cost).ToString();
			}else{
				if(isBetCoin)reward.text = LocalLang.Sport.loseBet;
				else reward.text = LocalLang.Sport.loseBone;
				coinTx.text = cost.ToString();
			}
			break;
		}
		
		UpdMoney();
	}
	//清除指定卡牌;
	private void UnsetCard(int idx){
		// Writes null into the aliased static array, so the slot stays empty for this mode. OK or
		// Go is disabled because the slots are no longer full.
		currUs[idx] = null;
		cards[idx].texture = xCardTt;
		Tool.ActComp(false,new object[]{lvs[idx],uNicks[idx],dNicks[idx]});
		switch(Sport.i.mode){
		case SportMode.Pract:
		case SportMode.Match:
			ok.texture = okOffTt;
			break;
		case SportMode.Bet:
			go.texture = goOffTt;
			break;
		}
	}
	/// <summary>
	/// With isUnset, clears the slot holding user and returns true. If user is not found, or
	/// isUnset is false, user is added to the first empty slot. Returns false only when every slot
	/// is full. Adding does not check for duplicates.
	/// </summary>
	public bool SetCard(User user,bool isUnset){
		if(isUnset){
			for(int i=0;i<uCnt;i++){
				if(user!=currUs[i]) continue;
				UnsetCard(i);
				return true;
			}
		}
		
		for(int i=0;i<uCnt;i++){
			if(currUs[i]!=null) continue;
			currUs[i] = user;
			SetCard(i,user);
			return true;
		}
		return false;
	}
	private void SetCard(int idx,User u){
		Debug.Log("[SportOutUi.SetCard] idx: "+idx+", id: "+u.sId);
		GUITexture _cardBg = cardBgs[idx];
		GUITexture _sex = sexs[idx];
		GUITexture _uPic = uPics[idx];
		GUITexture _dPic = dPics[idx];
		GUITexture _card = cards[idx];
		GUIText _lv = lvs[idx];
		GUIText _uNick = uNicks[idx];
		GUIText _dNick = dNicks[idx];
		Tool.ActComp(true,new object[]{_lv,_uNick,_dNick});
		if(u.uIsBoy){
			_sex.texture = ResRef.i.boySex;
			_uPic.texture = ResRef.i.boyIcon;
		}
		else{
			_sex.texture = ResRef.i.girlSex;
			_uPic.texture = ResRef.i.girlIcon;
		}
		//用户NPC;
		if(u.nId==Constants.NPC_NID) _uPic.texture = ResRef.i.npcIcon;
		
		// The player's own card gets its own background, which tells it apart from the others.
		_cardBg.texture = (u==me)?cardBgTt:xCardBgTt;
		_dPic.texture = ResRef.i.dogPics(u.dType);
		_card.texture = cardTt;
		_lv.text = u.lv+"";
		_uNick.text = u.uNick;
		_dNick.text = u.dNick;
		
		// OK is enabled only once all slots are filled. Bet mode instead re-runs the Go check.
		if(IsEnough()){
			switch(Sport.i.mode){
			case SportMode.Pract:
			case SportMode.Match:
				ok.texture = okTt;
				break;
			case SportMode.Bet:
				ChkBet();
				break;
			}
		}
		
		//设置用户头像名用于过滤;
		_uPic.name = u.sId;
		GameUtils.GetImg(u.sId,new ImgCall(GetImgBack),_uPic);
	}
	//获取用户头像回调函数;
	private void GetImgBack(string id,Texture tt,object param){
		GUITexture _guiTt = param as GUITexture;
		if(tt==null){
			Debug.LogWarning("[SportOutUi.GetImgBack] Callback texture is null. id: "+id);
			return;
		}
		// A stale reply, where the slot now shows another user, is ignored.
		if(_guiTt==null || _guiTt.name!=id){
			return;
		}
		_guiTt.texture = tt;
	}
	
	#region Sport Logic
	public void Play(){
		// Opens a confirm dialog whose OK callback is the overload below.
		MsgConfirmUI.i.Alert(true,new OkFunction(Play),null,"10074");
	}
	private void Play(object param){
		// Guards against a second start; Reset clears the flag.
		if(isPlay)return;
		isPlay = true;
		// Sliding out ends in MoveBg activating SportInUi.
		isAct = false;
		for(int i=0;i<uCnt;i++){
			User _u = currUs[i];
			object[] _param = new object[]{_u,i};
			// The own dog is set up directly; the others are loaded through ParkMgr. Both receive
			// {user, slot index}.
			if(_u==me) Sport.i.InitDog(_u.sId,_param);
			else ParkMgr.i.VisitData(_u.sId,new VisitCall(Sport.i.InitDog),_param);
		}
	}
	//将Ui部分复位,准备初次进入选择菜单的状态;
	private void Reset(){
		// Only drops the currUs reference; the static arrays keep their users for the next visit.
		isPlay = false;
		currUs = null;
		slct.name = string.Empty;
		Sport.i.mode = SportMode.None;
	}
	private bool IsEnough(){
		if(currUs==null){
			Debug.LogWarning("[SportOutUi.IsEnough] currUs == null");
			return false;
		}
		// Also false when currUs is null, which Reset leaves behind.
		foreach(User user in currUs)if(user==null) return false;
		return true;
	}
	#endregion
	#region Bet Logic
	private void ChkBet(){
		// Go is enabled only with at least the minimum stake and a chosen runner. Balance and full
		// slots are checked on release instead.
		go.texture = (cost<SportMgr.i.bMinCost || slct.name==string.Empty)?goOffTt:goTt;
	}
	private void UpdCost(int num){
		// Digits fill right to left: 523 puts 3 on index 0, 2 on index 1, 5 on index 2 and 0 on
		// index 3. num must be non-negative with at most betCnt digits; callers cap it at 9999.
		char[] _c = num.ToString().ToCharArray();
		int _len = _c.Length;
		for(int i=0;i<betCnt;i++){
			if(i<_len){
				string _scr = _c[_len-1-i]+"";
				int _val = int.Parse(_scr);
				betNums[i].texture = ResRef.i.nums(_val);
			}else{
				betNums[i].texture = ResRef.i.nums(0);
			}
		}
		cost = num;
		ChkBet();
	}
	//根据当前货币类型,更新用户货币显示,返回所设货币额度;
	private int UpdMoney(){
		// Shows the balance of the chosen currency and returns it, so callers can use it as the
		// bet cap.
		int _num = isBetCoin?DataFactory.MyUserData.gameMoney:DataFactory.MyUserData.rmbMoney;
		moneyTx.text = _num+"";
		return _num;
	}
	#endregion
	
	#region UIControl(EXT)
	public void Undraw(){
		Tool.ActComp(false,mask);
	}
	public void FrdAct(){
		// Shifts the mask vertically while the friend list is open, by an amount that depends on
		// the screen ratio; FrdUnact moves it back to 0.
		switch(Global.scrnRatio){
		case ScrnRatio.H5V3:
			Tool.GuiEV(mask,133);
			break;
		case ScrnRatio.H3V2:
			Tool.GuiEV(mask,118);
			break;
		}
	}
	public void FrdUnact(){
		Tool.GuiEV(mask,0);
	}
	#endregion
	
	#endregion
}
