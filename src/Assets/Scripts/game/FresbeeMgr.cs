/*
 * Runs a frisbee-catching mini-game in which rate-labelled dogs loop past the camera, one is
 * picked, and it chases a thrown frisbee. Start builds the dogs and labels from
 * CatchFresbeeDog.msgPropDict, and InitGameData shuffles and lines them up for each round.
 * OnClickBone sets m_bGameStart, and Update then cycles the dogs until OnStartGame sets
 * m_bStartRun. After that, Update drives throw, catch, landing and slow-down through the m_bThrow,
 * m_bCatched and m_bLanded flags. SendGameResultRQ reports the round, DealGameMsg handles the
 * replies, and ShowGameResult and OnClickOK reset state for another round.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FresbeeMgr : MouseGo {
	/// <summary>
	/// A value type, so copies such as m_selDog are separate structs; writes must go through the
	/// array index. Only the reference members are shared between copies.
	/// </summary>
	public struct GameDogInfo {
		public GameObject 	m_gameData;
		public GameData 	m_dogData;
		public TextMesh 	m_textRate;
		public int			m_nRate;
	}
	
	public const int 		MAX_BONE_CONT 				= 10;
	public const int		CATCH_FRESBEE_DOG_COUNT 	= 10;
	public const int		SELECT_DOG_SECOND			= 5;		// 选择狗狗5秒
	public const int		SLOW_DOWN_TIME				= 5;		// 狗狗减速5秒
	/// <summary>
	/// Used both as a local x origin for the dog line and, in run, as the screen-pixel x at which a
	/// runner wraps.
	/// </summary>
	public const int 		START_POSITION_X			= 0;		// 狗狗起跑的位置
	/// <summary>
	/// Ground pieces leapfrog by this many units; see MovePlat.
	/// </summary>
	public const int		PLAT_WIDTH					= 1120;
	
	public const float		MOVE_SPEED					= 100f;		// 每秒移动的速度
	
	// 外面传进来的变量
	public TextMesh			m_textMesh;
	public Camera 			m_camera;
	public GameObject		m_fresbee;
	public Transform		m_targetPos;
	public ParticleEmitter	m_smokeEmiter;
	public AudioClip		m_clip;
	public SmallGameReady	m_gameDiscUI;
	public SmallGameIng		m_gameCtrlUI;
	public Transform		m_plat1;
	public Transform		m_plat2;
	
	/// <summary>
	/// Fixed start points; flight directions and speeds are derived from these, not from the
	/// objects' current positions.
	/// </summary>
	private Vector3 		FRESBEE_POS 		= new Vector3( 30f, 2f, -30f);
	private Vector3 		DOG_POS 			= new Vector3( 00f, 2f, -150f);
	
	private bool			m_bGameStart;			// 游戏开始
	private bool			m_bStartRun;			// 游戏准备完成，狗狗开始跑动参加游戏
	private bool			m_bThrow;				// 飞盘已经投出去
	private bool			m_bCatched;				// 飞盘被狗狗接住
	private bool			m_bLanded;				// 狗狗着陆
	private bool			m_bwin;					// 游戏结束，是否胜利
	private bool			m_bSendRQ;				// 发送请求
	
	/// <summary>
	/// Start fills up to CATCH_FRESBEE_DOG_COUNT slots; InitGameData and Update walk all ten.
	/// </summary>
	private GameDogInfo[]	m_dogGameInfo 	= new GameDogInfo[10];		// 游戏中的狗狗信息
	private GameDogInfo		m_selDog;											// 当前选中的狗狗
	private GameDogInfo		m_realSelDog;										// 最终选定的狗狗
	private DateTime		m_startSelTime;										// 开始选择狗狗的时间
	private float			m_curSpeed = MOVE_SPEED;							// 当前速度
	private DateTime		m_startSlowTime;									// 开始慢慢减速
	
	LinkedList<Transform> dogList;
	LinkedList<Transform> rateList;

	/// <summary>
	/// Used as units per second, so the frisbee and the dog each cover their straight-line distance
	/// to m_targetPos in about one second.
	/// </summary>
	private float			m_fresbeeDistance;						// 飞盘的速度
	private float			m_dogDistance;							// 狗狗的速度
	
	private static BagItem	bagItem;

	/// <summary>
	/// Bones staked this round, 1..MAX_BONE_CONT; the rate labels show rate times this value.
	/// </summary>
	private int				m_nCurBone;								// 本轮已经用了骨头数
	
	private static FresbeeMgr instance;	
	/// <summary>
	/// Returns the component stored by Awake; it stays null until Awake has run.
	/// </summary>
	public 	static FresbeeMgr i{
		get{
			if (null == instance)
			{
			}
			return instance; 
		}
	}
	
	/// <summary>
	/// Set by OpenUI from the bag item; SendGetMoneyRQ refuses the request while it is 10 or less.
	/// </summary>
	private static int m_nMoney = 0;
	
	void Awake(){
		Global.i.m_gameType = GameType.ENUM_CatchFresbee;
		this.transform.parent = Global.i.transform;
		instance = this;
		Global.i.actCamera = m_camera.transform;
	}
	
	/// <summary>
	/// Loads the level asset asynchronously; the scene switch and UI changes happen only in the
	/// load callback.
	/// </summary>
	public static void OpenUI(BagItem item){
		m_nMoney = item.ttlMoney;
		bagItem = item;
		Store.i.GetLevelObject("level/CatchFresbee",delegate(string path, object obj, object param){
			Native.i.LoadLv("CatchFresbee");			
			Global.i.loc = Locale.Game;
			Global.i.m_gameType = GameType.ENUM_CatchFresbee;
			FixUi.i.OnEnterGame();
			DarkUi.i.isAct = true;
			RMenuUi.i.Unact();
			CatShopUI.Unact();
		}, null);
	}	
	
	/// <summary>
	/// The dogs are parented to this object, so GC's Destroy removes them with it.
	/// </summary>
	void Start(){
		Store.i.UnLoadLevelObject("CatchFresbee");
		
		// 只播放音乐，不重新开始音乐
		SoundManager.Instance.ChgMusic(m_clip, true);
		// 取消遮罩
		DarkUi.i.isAct = false;
		
		UserUi.i.OnLittleGame();
		IconViewMng.i.IsAct = false;
		
		int	nIndex = 0;
		CatchFresbeeDog.xml = Store.i.GetRes<string>("xml/catchFresbeeDog");
		
		// 初始化狗狗
		GameData	data = new GameData();
		
		// 初始化链表
		dogList = new LinkedList<Transform>();
		rateList = new LinkedList<Transform>();
		
		// Takes prop entries in dictionary order and stops after CATCH_FRESBEE_DOG_COUNT of them.
		foreach ( CatchFresbeeDogProp temp in CatchFresbeeDog.msgPropDict )
		{
			if( nIndex < CATCH_FRESBEE_DOG_COUNT )
			{
				data.skin 		= temp.m_strSkin;
				data.dogId		= int.Parse(temp.m_strID);
				data.type		= temp.m_nType;
				data.clothes	= temp.m_strCloth;
				data.Scale		= temp.m_nRate;			// 这边值是倍率
				m_dogGameInfo[nIndex].m_dogData = data;
				m_dogGameInfo[nIndex].m_gameData = DogMgr.i.BldGameDog(data, this.transform).gameObject;
				m_dogGameInfo[nIndex].m_gameData.name = "Dog" + nIndex;
				
				// 创建3DText
				m_dogGameInfo[nIndex].m_textRate = (TextMesh)GameObject.Instantiate(m_textMesh);
				m_dogGameInfo[nIndex].m_textRate.transform.parent = this.transform;
				m_dogGameInfo[nIndex].m_textRate.name = "Rate" + nIndex;
				m_dogGameInfo[nIndex].m_textRate.text = temp.m_nRate.ToString();
				m_dogGameInfo[nIndex].m_nRate = temp.m_nRate;

				nIndex++;
			}
			else
			{
				break;
			}
		}
		
		InitGameData();
		m_gameDiscUI.ShowPanel(true);
	}
	
	/// <summary>
	/// Called from Start and again from OnClickOK, so it must restore every per-round flag except
	/// m_bSendRQ and m_bwin, which ShowGameResult and DealGameResultMsg handle.
	/// </summary>
	private void InitGameData(){
		// 初始化链表
		dogList.Clear();
		rateList.Clear();
		
		// 初始化飞盘
		m_fresbee.transform.parent = this.transform;		
		m_fresbee.transform.localPosition = FRESBEE_POS;
		m_fresbee.transform.localEulerAngles = Vector3.zero;
		m_fresbee.transform.localScale = Vector3.one;
		
		// 随机狗狗的位置
		List<GameDogInfo> newGameInfo = new List<GameDogInfo>();
		
		// 存储狗狗信息
		int nArrayLen = m_dogGameInfo.Length;
		
		foreach( GameDogInfo info in m_dogGameInfo ){
			newGameInfo.Add(info);
		}
		
		// 狗狗随机排序
		for( int i=0; i<nArrayLen; ++i){
			int nCount = UnityEngine.Random.Range(0, newGameInfo.Count);
			m_dogGameInfo[i] = newGameInfo[nCount];
			newGameInfo.Remove(newGameInfo[nCount]);
		}
		
		// 初始化宠物数据
		int nIndex = 0;
		foreach( GameDogInfo info in m_dogGameInfo){
			// 测试代码
			Debug.Log(info.m_nRate);
			
			// Dogs are spaced 50 units apart leftwards; slot 3 sits at x = -150.
			m_dogGameInfo[nIndex].m_gameData.transform.localPosition = new Vector3( START_POSITION_X-nIndex*50, 2f, -150f);
			m_dogGameInfo[nIndex].m_gameData.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
			m_dogGameInfo[nIndex].m_gameData.transform.localScale = Vector3.one;
			m_dogGameInfo[nIndex].m_gameData.animation.Stop();
			m_dogGameInfo[nIndex].m_gameData.animation.CrossFade("stand");
			
			// The lists keep the line order, so Last is always the leftmost runner; run relies on
			// this.
			dogList.AddLast( m_dogGameInfo[nIndex].m_gameData.transform );
			
			// 设置文本
			m_dogGameInfo[nIndex].m_textRate.transform.localPosition = new Vector3( START_POSITION_X-nIndex*50, 40f, -150f);
			m_dogGameInfo[nIndex].m_textRate.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			m_dogGameInfo[nIndex].m_textRate.text = m_dogGameInfo[nIndex].m_nRate.ToString();
			
			rateList.AddLast(m_dogGameInfo[nIndex].m_textRate.transform);
			
			nIndex++;
		}
		
		// 初始化变量
		m_fresbeeDistance = Vector3.Distance(FRESBEE_POS, m_targetPos.localPosition);
		m_dogDistance = Vector3.Distance(DOG_POS, m_targetPos.localPosition);
		m_bThrow = false;
		m_bCatched = false;
		m_bLanded = false;
		m_bStartRun = false;
		m_bGameStart = false;
		// 选择的狗狗初始为空
		m_realSelDog.m_dogData = null;
		m_realSelDog.m_gameData = null;
		m_realSelDog.m_textRate = null;
		m_nCurBone = 0;
		m_curSpeed = MOVE_SPEED;
		
		m_smokeEmiter.transform.localPosition = new Vector3( -5f, 0f, -150f );
		m_smokeEmiter.emit = false;
	}
	
	/// <summary>
	/// Moves one runner each frame. When its screen x passes the left edge, it is moved 50 world
	/// units to the left of the current last runner and re-appended, which forms an endless loop.
	/// </summary>
	private void run(Transform tf, LinkedList<Transform> list){
		// Translate uses the transform's own axes, and left times a negative speed gives +x at
		// MOVE_SPEED per second.
		tf.Translate(Vector3.left * Time.deltaTime * -MOVE_SPEED);
		Vector3 pos = Camera.main.WorldToScreenPoint(tf.position);
		if( pos.x <= START_POSITION_X ){
			list.Remove(tf);
			
			Vector3 newPos = list.Last.Value.position;
			newPos.x -= 50;
			tf.position = newPos;
			
			list.AddLast(tf);
			
		}
	}
	
	/// <summary>
	/// The throw is delayed 2 seconds by Invoke. The other dogs and labels are parked at y = 1000
	/// out of view, which works because m_gameData references are compared.
	/// </summary>
	public void OnStartGame(){
		// 以防万一游戏不能启动
		m_bStartRun = true;
		
		// 投掷飞盘
		Invoke("OnClickThrowFresbee", 2f);
		
		// 设置选中的狗
		// 设置存储的数据为实际数据
		m_realSelDog = m_selDog;
		
		// 把其他的狗放到地下并去掉50倍Text
		foreach( GameDogInfo info in m_dogGameInfo ){
			if( info.m_gameData != m_realSelDog.m_gameData){
				// 放在地下
				info.m_gameData.transform.localPosition = new Vector3(0,1000f,0);
				info.m_textRate.transform.localPosition = new Vector3(0,1000f,0);
			}
		}
		
		// 选中的狗转向90度
		m_realSelDog.m_gameData.transform.localEulerAngles = new Vector3( 0f, 90f, 0f);
		m_realSelDog.m_textRate.transform.localEulerAngles = new Vector3( 0f, 180f, 0f);
		m_realSelDog.m_gameData.transform.localPosition = new Vector3( 0f, 2f, -150f);
		m_realSelDog.m_textRate.transform.localPosition = new Vector3( 0f, 40f, -150f );
		
		// 修改速度，跑步
		m_curSpeed = MOVE_SPEED+50f;
		
		m_realSelDog.m_gameData.animation.CrossFade("run");
	}
	
	/// <summary>
	/// Until OnClickBone sets m_bGameStart, nothing moves.
	/// </summary>
	void Update () {
		if( m_bGameStart ){
			
			// Selection phase: every dog and label loops and the selection follows the camera.
			if( !m_bStartRun ){
			// 快乐的奔跑狗狗，你出发吧
				for( int i=0; i<m_dogGameInfo.Length; ++i ){
					m_dogGameInfo[i].m_gameData.animation.CrossFade("run");
					run(m_dogGameInfo[i].m_gameData.transform, dogList);
					run(m_dogGameInfo[i].m_textRate.transform, rateList);
				}
				
				ChangeSelDog();
				
			}
			else
			{
			// 比赛正式开始
				MovePlat();
				FlyFresbee();
				DogCatchFresbee();
				DogFlyDown();
				DogSlowDown();
			}
		}
	}
	
	// 根据摄像机的位置选择狗狗
	private void ChangeSelDog(){
		// Picks the first dog in array order within 25 units of the camera's x, not the nearest.
		// If none qualifies, the previous pick stays.
		for( int i=0; i<m_dogGameInfo.Length; ++i){
			if( Math.Abs(m_dogGameInfo[i].m_gameData.transform.localPosition.x - m_camera.transform.localPosition.x) <= 25f ){
				m_selDog = m_dogGameInfo[i];
				break;
			}
		}
	}
	
	// 移动平台
	private void MovePlat(){
		if( m_bStartRun ){
				m_plat1.transform.Translate(Vector3.left * m_curSpeed * Time.deltaTime );
				m_plat2.transform.Translate(Vector3.left * m_curSpeed * Time.deltaTime );
				
				// Example: plat1 reaches -1121 while plat2 is at -1, so plat1 jumps to 1119, just
				// ahead of plat2.
				if( m_plat1.localPosition.x <= -PLAT_WIDTH ){
					Vector3 v3Pos = m_plat2.localPosition;
					v3Pos.x += PLAT_WIDTH;
					m_plat1.transform.localPosition = v3Pos;
				}
				if( m_plat2.localPosition.x <= -PLAT_WIDTH ){
					Vector3 v3Pos = m_plat1.localPosition;
					v3Pos.x += PLAT_WIDTH;
					m_plat2.transform.localPosition = v3Pos;
				}
			}
	}
	
	// 飞盘飞出去
	private void FlyFresbee(){
		if( !m_bCatched && m_bThrow ){
				Vector3 target = m_targetPos.localPosition;
				target.y += 30f;
				// The direction is aimed 30 units above the target; the dog's path aims 30 below,
				// so the two paths meet near the target.
				Vector3 dir = target-FRESBEE_POS;
				Vector3 v3Dir = Vector3.Normalize(dir);
				float len = m_fresbeeDistance;
				m_fresbee.transform.Translate(v3Dir * Time.deltaTime *  len);
			}
	}
	
	// 小狗追飞盘
	private void DogCatchFresbee(){
			if( !m_bCatched && m_bThrow ){
				Vector3 target = m_targetPos.localPosition;
				target.x -= 30f;
				target.y -= 30f;
				Vector3 dir = target-DOG_POS;
				Vector3 v3Dir = Vector3.Normalize(dir);
				float len = m_dogDistance;
				m_realSelDog.m_gameData.transform.Translate(v3Dir * Time.deltaTime *  len);
				m_realSelDog.m_gameData.animation.CrossFade("jump_start");
				
				Vector3	dogPos = m_realSelDog.m_gameData.transform.position;
				Vector3 fresbeePos = m_fresbee.transform.position;
				
				// 判断是否和飞盘重叠
				if( (Math.Abs(dogPos.y-fresbeePos.y) <= 25 && Math.Abs(dogPos.z-fresbeePos.z) <= 5 
					|| dogPos.y >= m_targetPos.localPosition.y ) ){
					m_bCatched = true;
					m_realSelDog.m_gameData.animation.CrossFade("jump_end");
					
					// 把飞盘隐藏在狗的嘴里
					m_fresbee.transform.parent = m_realSelDog.m_gameData.transform.FindChild("rig").FindChild("root").FindChild("spine").FindChild("chest").FindChild("head").FindChild("FrisbeeCube");
					// 为什么不加-1， 飞盘相对于嘴是向上偏移1，不知道那个值导致本身是应该放在下面
					// y	放在狗狗嘴里：-1
					m_fresbee.transform.localPosition = new Vector3( 0f, -1f, 0f);
					m_fresbee.transform.localScale = Vector3.one;
					m_fresbee.transform.localEulerAngles = Vector3.zero;
				}
			}
	}
	
	// 狗狗着陆
	private void DogFlyDown(){
		// Retraces the jump direction in reverse. Once local y is at or below DOG_POS.y it snaps
		// to DOG_POS, which starts the slow-down timer and the smoke.
		if( m_bCatched && !m_bLanded ){
				Vector3 dir = DOG_POS - m_targetPos.localPosition;
				Vector3 v3Dir = Vector3.Normalize(dir);
				float len = m_dogDistance;
				m_realSelDog.m_gameData.transform.Translate(v3Dir * Time.deltaTime *  len);
				if( m_realSelDog.m_gameData.transform.localPosition.y <= DOG_POS.y ){
					m_realSelDog.m_gameData.transform.localPosition = DOG_POS;
					m_bLanded = true;
					
					m_startSlowTime = DateTime.Now;
					m_gameCtrlUI.OnCatchedFresbee();
					
					// 放出烟尘
					m_smokeEmiter.emit = true;
				}
			}
	}
	
	// 狗狗慢慢停下
	private void DogSlowDown(){
			if( m_bCatched && m_bLanded ){
				m_realSelDog.m_gameData.animation.CrossFade("stop2");
				
				// 参考  狗拉雪撬2 变步长
				m_curSpeed -= 0.2f;
				if( m_curSpeed <= 0f ){
					m_curSpeed = 10f;
				}
				
				TimeSpan timeSpan = DateTime.Now.Subtract( m_startSlowTime );
				// Fires once, 5 seconds after landing; m_bSendRQ blocks repeats until
				// ShowGameResult clears it.
				if( timeSpan.TotalSeconds >= SLOW_DOWN_TIME && !m_bSendRQ){
					m_bSendRQ = true;
					SendGameResultRQ();
				}
			}
	}

	/// <summary>
	/// 赢了骨头游戏发送的请求
	/// </summary>
	public void SendGetMoneyRQ()
	{
		// The bag item's stored money must exceed 10 before the exchange message with msg_type 1
		// is sent.
		if( m_nMoney <= 10)
		{
			NormalDlg.i.SetTitle( LocalLang.CommConst.STR_PROMPT );
			NormalDlg.i.SetText( string.Format(LocalLang.Game_1_Const.CAN_NOT_GET_BONE, 2) );
			NormalDlg.i.SetBtnLabel( LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL );
			NormalDlg.i.m_OKBtn.functionName = "HidePanel";
			NormalDlg.i.m_CancelBtn.functionName = "HidePanel";
			NormalDlg.i.ShowPanel( true );
		}
		else
		{
			GameUtils.SendMsg("game", "cmd", "msg_type", "1", "game_type", "3", 
				"i", bagItem.sId, "idx",  bagItem.idx);
		}
	}
	
	/// <summary>
	/// 发送游戏结果请求
	/// </summary>
	private void SendGameResultRQ(){
		// 收网可点击次数
		int clk = m_gameCtrlUI.clicks;
		// 主人ID
		string ownerId = string.Empty;
		if( Global.i.IsMyRoom){
			ownerId = DataFactory.MyUserId;
		}else{
			ownerId = DataFactory.VisitUserId;
		}
		// 游戏结果（也就是 狗狗倍率）
		int index = 1;
		// Recovers the base rate from the label: rate 3 with 4 bones shows 12, and 12 / 4 = 3. The
		// loop then swaps that rate for the matching prop's ID. If no prop matches, the rate
		// itself is sent.
		int contMatch = int.Parse(m_realSelDog.m_textRate.text)/m_nCurBone;
		foreach( CatchFresbeeDogProp temp in CatchFresbeeDog.msgPropDict ){
			if( contMatch.ToString() == temp.m_nRate.ToString() ){
				contMatch = int.Parse(temp.m_strID);
				break;
			}
			index++;
		}
		// 使用骨头数
		GameUtils.SendMsg("game", "cmd", "msg_type", "2", "game_type", "3", 
			"ID_9",  ownerId, "i", bagItem.sId, "idx", bagItem.idx, "5", clk.ToString(),
			"6", contMatch.ToString(), "bc_10", m_nCurBone);
		
		// 测试代码
		Debug.Log( "点击次数： " + clk );
		Debug.Log( "狗狗倍率" + contMatch );
		Debug.Log( "主人id：" + ownerId );
		Debug.Log( "骨头数：" + m_nCurBone );
	}
	
	/// <summary>
	/// The type is read from the sent part of the message, and its value picks the handler.
	/// </summary>
	public void DealGameMsg(JSONObject json){
		string type = json.GetSend<string>("msg_type");
		// 游戏骨头数等变化信息的回复
		if( type == "1" ){
			DealGameMoneyMsg(json);
		}
		// 游戏结果信息的回复
		else if( type == "2"){
			DealGameResultMsg(json);
		}
		else{
			Debug.LogError("消息类型不对");
		}
	}
	
	/// <summary>
	/// 处理游戏骨头数信息
	/// </summary>
	/// <param name="json">Json.</param>
	private void DealGameMoneyMsg(JSONObject json){		
		// 骨头变化数
		int nChange = DataFactory.MyUserData.rmbMoney;
		if( json.RecdHasKey("md") ){
           	Debug.Log( "得到骨头");
			Hashtable table	= json.GetRecd<Hashtable>("md");
			if( null != table ){
				int rmb = CommonUtils.GetVal<int>(table, "rmb");
				DataFactory.MyUserData.rmbMoney = rmb;
				
				// 设置骨头数
				m_gameCtrlUI.SetCurBones(rmb);
			}
        }
		
		nChange = DataFactory.MyUserData.rmbMoney - nChange;
		
		// 弹出对话框提示骨头赚取信息
		NormalDlg.i.SetTitle( LocalLang.CommConst.STR_PROMPT );
		NormalDlg.i.SetText( string.Format(LocalLang.Game_1_Const.GET_BONE_FROM_GAME, nChange) );
		NormalDlg.i.SetBtnLabel( LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL );
		NormalDlg.i.m_OKBtn.functionName = "HidePanel";
		NormalDlg.i.m_CancelBtn.functionName = "HidePanel";
		NormalDlg.i.ShowPanel( true );
	}
	
	/// <summary>
	/// 处理游戏结果信息
	/// </summary>
	/// <param name="json">Json.</param>
	private void DealGameResultMsg(JSONObject json){
		// 游戏结束
		m_bGameStart = false;
		m_nCurBone = 0;
		
		// 狗狗追到飞盘了，狗狗胜利。
		string result = json.GetRecd<string>("result");
		// Any result other than "7" or "8" leaves m_bwin at its previous value.
		switch( result )
		{
		case "7":	// 胜利
			m_bwin = true;
			break;
		case "8":	// 失败
			m_bwin = false;
			break;
		default:
			Debug.LogError("游戏结果不对" + result );
			break;
		}
		
		// 胜利播放胜利动画，失败播放失败动画
		if ( m_bwin ){
			m_realSelDog.m_gameData.animation.CrossFade( "stop3" );
			SoundManager.Instance.PlaySound("LGwin", false);
		}else{
			m_realSelDog.m_gameData.animation.CrossFade( "race_down" );
			SoundManager.Instance.PlaySound("lose", false);
		}
		
		m_gameCtrlUI.GameOver();
		
		// 显示游戏结束画面
		m_gameDiscUI.SetTitle( LocalLang.Game_1_Const.GAME_RESULT );
		// Maps the sent prop ID ("6") back to its rate, then multiplies by the bones staked: rate
		// 3 with 4 bones reports 12.
		int contMatch = int.Parse( json.GetSend<string>("6") );
		int boneNum = json.GetSend<int>("bc_10");
		
		foreach( CatchFresbeeDogProp temp in CatchFresbeeDog.msgPropDict ){
			if( contMatch == int.Parse(temp.m_strID) ){
				contMatch = temp.m_nRate;
				break;
			}
		}
		
		// 本次骨头获得数
		boneNum *= contMatch;
		
		string strText = string.Format( LocalLang.Game_1_Const.GAME_WIN, boneNum);
		if( m_bwin ){
			m_gameDiscUI.SetContent( strText );
		}
		else{
			m_gameDiscUI.SetContent( LocalLang.Game_1_Const.GAME_OVER );
		}
		
		// 几秒后显示游戏结果
		Invoke( "ShowGameResult", 3);
		
		m_smokeEmiter.emit = false;
		
		if( json.RecdHasKey("md") ){
           	Debug.Log( "得到骨头");
			Hashtable table	= json.GetRecd<Hashtable>("md");
			if( null != table ){
				int rmb = CommonUtils.GetVal<int>(table, "rmb");
				DataFactory.MyUserData.rmbMoney = rmb;
				
				// 设置骨头数
				m_gameCtrlUI.SetCurBones(rmb);
			}
        }
	}
	
	// 显示游戏结果
	private void ShowGameResult(){
		// Clears every round flag, including m_bSendRQ, and stops the speed so the next round
		// starts still.
		m_bThrow = false;
		m_bCatched = false;
		m_bLanded = false;
		m_bStartRun = false;
		m_bGameStart = false;
		m_bSendRQ = false;
		m_curSpeed = 0f;
		m_realSelDog.m_gameData.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		
		if( m_bwin ){
			m_realSelDog.m_gameData.animation.CrossFade( "fgt" );
		}
		else{
			m_realSelDog.m_gameData.animation.CrossFade( "sickLoop" );
		}
		
		// 游戏结果界面
		m_gameDiscUI.ShowGameResult();
	}
	
	/// <summary>
	/// Each click stakes one more bone, up to MAX_BONE_CONT, and relabels every dog: rate 2 with 3
	/// bones shows 6. The displayed bone count is lowered here; the server value later overwrites
	/// it through SetCurBones.
	/// </summary>
	public void OnClickBone(){
		// 游戏开始
		m_bGameStart = true;
		
		if( m_nCurBone < MAX_BONE_CONT ){
			m_nCurBone ++;
			// 记录使用的骨头数量
			m_gameCtrlUI.boneNums = m_nCurBone;
			
			int curBone = m_gameCtrlUI.GetCurBones();
			--curBone;
			m_gameCtrlUI.SetCurBones(curBone);

			// Assigning text through the foreach copy works because m_textRate is a shared
			// reference.
			foreach( GameDogInfo info in m_dogGameInfo ){
				int contMatch = info.m_nRate * m_nCurBone;
				info.m_textRate.text = contMatch.ToString();
			}
		}
	}
	
	public int GetCurAddBone(){
		return m_nCurBone;
	}
	
	private void OnClickThrowFresbee(){
		m_bThrow = true;
	}
	
	public void OnClickExit(){
		// Leaving is ignored while a round is active.
		if( !m_bGameStart ){
			GC( );
		}
	}

	/// <summary>
	/// Hides the result panel and reshuffles the dogs for the next round.
	/// </summary>
	public void OnClickOK()
	{
		m_gameDiscUI.ShowPanel( false );
		m_gameCtrlUI.OnGameStart( );
		InitGameData();
	}
	
	public bool IsGameStart(){
		return m_bGameStart;
	}
	
	/// <summary>
	/// Clears the shared prop dictionary, so Start must reload it before dogs can be built again.
	/// </summary>
	public void GC( ){
		Global.i.m_gameType = GameType.ENUM_NONE;
		CatchFresbeeDog.msgPropDict.Clear( );
		Destroy( this.gameObject );
	}
}
