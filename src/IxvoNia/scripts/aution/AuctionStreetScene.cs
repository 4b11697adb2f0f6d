/*
 * Runs the auction street scene. It registers itself as the static instance, dresses both zone
 * items, places the player's dog, then starts the street manager and loads its UI level. A drag on
 * the drag layer turns the pointer's horizontal position into a signed velocity and a target
 * fraction, which set the dog's speed and facing. Each frame it updates the passing dogs and, on a
 * timer, takes one user id from the park manager's queue to build a new passer. LoadStreet and
 * CommGc share static flags that decide whether a request loads the level or goes through House,
 * and GC tears everything down and resets those flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AuctionStreetScene : MouseGo
{
	#region street
	public const float F_SCR_LEFT = 0.4f;
	public const float F_SCR_RIGHT = 0.7f;
	
	public ZoneUnit m_ZoneUnit;//追加摊位层
	
	static bool isLoadLv = false;
	public static Locale loc = Locale.None;
	#endregion
	
	#region park
	public Transform cam;
	
	public ZoneItem unitItem1;
	public ZoneItem unitItem2;
	
	public float halfH;
	public float unitH;
	
	public NbType dogDir;
	public float dogStdPer;
	public float dogEdgePer;
	public float dogPer;
	
	public bool isPrevEnd;
	public bool isNextEnd;
	public bool bIsPrevEnd;
	public bool bIsNextEnd;
	public bool isStopMouse;
	
	public float dogSpeed;
	public float dogMaxSpeed;
	public float dogMinSpeed;
	public float dogSpeedLen;			// 跑步速度区间
	public float dogBoxSpeed;			// 进宝箱
	
	public float mousePer;
	
	public Transform tarBox;
	public bool isOpenBox;
	
	public LinkedList<ParkDog> passers;	// 路过的狗
	public float prevPsrTime;
	
	public bool isUpdDog;
	#endregion
	
	public Texture2D m_dftHouseTt;
	
	static AuctionStreetScene _ins = null;
	public static AuctionStreetScene i { get { return _ins; } }
	
	public float FVelocity
	{
		get { return fVelocity; }
		set 
		{ 
			fVelocity = value; 
			// A positive velocity means the pointer is left of screen centre; IsHeadingRight is
			// true for zero or negative values, so a released drag (0) counts as heading right.
			IsHeadingRight = fVelocity <= 0;
		}
	}
	
	[HideInInspector]
	public bool IsHeadingRight = true;
	[HideInInspector]
	public bool CanHeadRight = true;
	[HideInInspector]
	public bool CanHeadLeft = true;
	
	public bool IsMoving
	{
		get { return m_bIsMoving; }
		set { m_bIsMoving = value; }
	}
	
	private float fVelocity;
	private bool m_bIsMoving;
	
	void Awake()
	{
		transform.parent = Global.i.transform;
		_ins = this;
	}

	void Start()
	{
		halfH = 275f;
		unitH = 110f;
		
		dogEdgePer = 0.3f;
		dogMaxSpeed = 180f;
		// With a max of 180, the minimum becomes 54, the box speed 90 and the span 126, which is
		// the range DogGoFreq maps onto 0..1.
		dogMinSpeed = dogMaxSpeed * 0.3f;
		dogBoxSpeed = dogMaxSpeed * 0.5f;
		dogSpeedLen = dogMaxSpeed - dogMinSpeed;
		
		// 二代活动范围参数
		House.i.actScope = House.i.roomScope;
		
		passers = new LinkedList<ParkDog>();
		prevPsrTime = Time.time;
		
		Dress();
		Global.i.actCamera = cam;
		SoundManager.Instance.PlayMusic();
		Global.i.UnactUi();
		
		IconViewMng.i.OnPark();
		
		UserUi.i.OnAuction();
		
		// Builds the player's dog only when it is absent, then moves it to this object's height
		// while keeping its x and z.
		if( null == DogMgr.i.iDog )
		{
			Transform iDog = DogMgr.i.BldIDog(DataFactory.GetData< GameData >( DogMgr.myNowActName ) );
			Vector3 posi = iDog.position;
			posi.y = transform.position.y;
			iDog.position = posi;
		}
		
		if( null != m_ZoneUnit )
		{
			m_ZoneUnit.SetStart( AuctionStreetMgr.i.m_nCurrIndx );
		}
		
		// 0：公园缺省面向dir：右，即prev？面向左，即next？
		InitDog( DogMgr.i.iDog, -1 );
		DogMgr.i.ScaleIDog();
		
		if( null != DogMgr.i.iDogScript )
		{
			DogMgr.i.iDogScript.ParkStand();
		}

		Global.i.IsMyRoom = true;
		
		FixUi.i.OnStreetAuction();

		AuctionStreetMgr.i.EnterAuctionStreet();
		Native.i.LoadLv( "AuctionStreetUI" );
	}

	public void SetStart( int nStartPlate )
	{
		// While there is no zone unit, this retries once per second through WaitAndSetStart, with
		// no limit on attempts.
		if( null == m_ZoneUnit )
		{
			StartCoroutine( WaitAndSetStart( 1, nStartPlate ) );
			return;
		}
		else
		{
			m_ZoneUnit.SetStart( nStartPlate );
		}
	}
	
	private IEnumerator WaitAndSetStart( float fWaitTime, int nStartPlate )
	{
		yield return new WaitForSeconds( fWaitTime );
		SetStart( nStartPlate );
	}

	public void WaitDarkDisAfterSeconds( float fWaiteTime )
	{
		StartCoroutine( WaitForSecondsDisDark( fWaiteTime ) );
	}
	
	IEnumerator WaitForSecondsDisDark( float fWaitTime )
	{
		yield return new WaitForSeconds( fWaitTime );
		NewDarkUI.i.isAct = false;
	}
	
	//------------------
	
	public void InitDog( Transform dog, int dir )
	{
		dog.position	= transform.position;
		dog.eulerAngles	= 90 * dir * Vector3.up;
	}
	
	public void EnterAutionStreet()
	{
	}
	
	public void ExitAuctionStreet()
	{
		Destroy( this );
	}
	
	public static void LoadStreet( object param )
	{
		// param is unboxed as an int and then cast, so it must hold a boxed int.
		Locale lc = ( Locale )( int )param;
		// Once the level is loaded, a request for the current locale is ignored; any other locale
		// is deferred to House, which calls LoadStreet back with it after 2 seconds.
		if( isLoadLv )
		{
			if( lc == loc )
			{
				return;
			}
			
			//---------------
			//进入广场相关

			NewDarkUI.i.isAct = false;
			//---------------
			House.i.BridgeCall = LoadStreet;
			House.i.bridgeParam = lc;
			House.i.Invoke( "Enter", 2f );
		}
		else
		{
			// The first load is refused while House reports isCaming or Global forbids going out;
			// otherwise the flags are set before the level load starts.
			if( House.i.isCaming || Global.i.IsForbidOut() )
			{
				return;
			}
			
			isLoadLv = true;
			DataFactory.VisitUserId = string.Empty;
			loc = lc;
			
			//---------------
			//离开游乐场相关

			NewDarkUI.i.isAct = false;
			//---------------
			Native.i.LoadLv( "AuctionStreet" );
		}
	}
	
	void Update()
	{
		UpdPasser();
		// Passers are refreshed every frame, but a new one is tried at most once per
		// Constants.passerRdmTime seconds.
		if( ( Time.time - prevPsrTime ) > Constants.passerRdmTime )
		{
			prevPsrTime = Time.time;
			RdmPasser();
		}
	}

	void UpdDogGo()
	{
		isUpdDog = false;
		
		if( dogDir == NbType.Prev )
		{
			UpdDogDelta();
		}
	}
		
	void DogStop()
	{
		if( null != DogMgr.i.iDogScript )
		{
			DogMgr.i.iDogScript.ParkStand();
		}
		isStopMouse = false;
		dogDir = NbType.None;
		dogSpeed = 0;
		mousePer = 0;
	}
	
	void UpdDogDelta()
	{
		dogPer = Tool.CompDeltaX( DogMgr.i.iDog, Time.deltaTime * dogSpeed ) / unitH;
		UpdDogSpeed();
		isUpdDog = true;
	}
	
	void UpdDogSpeed()
	{
		// Twice the gap times the max speed: mousePer 0.3 with dogPer 0 gives 108, and 0.1 gives
		// 36, which is clamped up to 54. A zero gap takes the else branch and is clamped to -54,
		// so the dog never reaches speed zero here.
		dogSpeed = ( mousePer - dogPer ) * dogMaxSpeed * 2;		
		
		if( dogSpeed > 0 )
		{
			dogDir = NbType.Prev;
			if( dogPer < dogStdPer )
			{
				// The halving comes before the clamp, so the 54 floor still applies afterwards.
				dogSpeed *= 0.5f;
			}
			
			dogSpeed = Mathf.Clamp( dogSpeed, dogMinSpeed, dogMaxSpeed );
			DogMgr.i.iDog.eulerAngles = 90f * Vector3.up;
		}
		else
		{
			dogDir = NbType.Next;
			if( dogPer > dogStdPer )
			{
				dogSpeed *= 0.5f;
			}
			
			dogSpeed = Mathf.Clamp( dogSpeed, -dogMaxSpeed, -dogMinSpeed );
			DogMgr.i.iDog.eulerAngles	= -90f * Vector3.up;
		}
		DogGoFreq( DogMgr.i.iDogScript, dogSpeed );
	}
	
	public void DogGoFreq( BaseDogScript model, float speed )
	{
		if( model != null )
		{
			// Maps |speed| from 54..180 onto 0..1 for the walk animation; for example, 108 gives
			// 54/126 ≈ 0.43.
			speed = Mathf.Abs( speed ) - dogMinSpeed;
			model.ParkGo( speed / dogSpeedLen );
		}
	}
	
	void Dress()
	{
		//公共区域各组件着装（类似于初始化房屋，用以加载公共区域内需要的物件）
		//扩展性原因使用独立的ZoneItem着装，用以后续增加独立的物件或制定区域摆设
		
		unitItem1.DressShared();
		unitItem2.DressShared();
	}
	
	void DogGo( Vector3 posi )
	{
		if( isStopMouse )
		{
			return;
		}
		
		// Skipped while isStopMouse is set; otherwise the new target goes straight into
		// UpdDogSpeed.
		mousePer = 0.5f - Tool.PerScrnH( posi.x );
		UpdDogSpeed();
	}
	
	public override void MouseDown( Transform tf, Vector3 posi )
	{
		if( null != NbInfo.i.dog )
		{
			NbInfo.i.Unact();
		}
		
		if( tf.gameObject.layer == Constants.LAYER_DRAG )
		{
			// The offset from centre divided by the screen width, in -0.5..0.5: on a 1000-pixel
			// screen x 200 gives 0.3 (IsHeadingRight false), and x 800 gives -0.3.
			FVelocity = ( Screen.width / 2 - posi.x ) / Screen.width;
			IsMoving = true;
			DogGo( posi );
		}
	}
	
	public override void MouseMove( Transform tf, Vector3 posi )
	{
		if( tf.gameObject.layer == Constants.LAYER_DRAG )
		{
			FVelocity = ( Screen.width / 2 - posi.x ) / Screen.width;
			IsMoving = true;
			
			// Velocity and IsMoving still update while mouse steering is stopped; only the dog's
			// target is frozen.
			if( isStopMouse )
			{
				return;
			}
			
			DogGo( posi );
		}
	}
	
	public override void MouseUp( Transform tf, Vector3 posi )
	{
		if( tf.gameObject.layer == Constants.LAYER_DRAG )
		{
			FVelocity = 0;
			IsMoving = false;
			DogStop();
		}
	}
	
	void UpdPasser()
	{
		LinkedListNode< ParkDog > node = passers.First;
		while( null != node )
		{
			ParkDog psr = node.Value;
			// Next is read before Update, so the walk continues even if that update removes the
			// current node.
			node = node.Next;
			psr.Update();
		}
	}
	
	void RdmPasser()
	{
		if( ParkMgr.i.passers.Count == 0 )
		{
			return;
		}
		
		if( Tool.IsRdm( 0.5f ) )
		{
			return;
		}
		
		// The id is dequeued before the self and NActivity checks, so a skipped id is dropped and
		// not retried.
		string uId = ParkMgr.i.passers.Dequeue();
		if( uId == DataFactory.MyUserId )
		{
			return; // 过滤自己
		}
		
		// 暂避Visit状态
		if( NActivity.i == null )
		{
			ParkMgr.i.VisitData( uId, BldPasser );
		}
	}
	
	public void BldPasser( string uId, object param )
	{
		// may be GC
		if( null == this )
		{
			return;
		}
		
		GameData data = DataFactory.GetData< UserData >( uId ).mainDogData;
		// 缺陷：有很小概率，还没Visit时，就收到别人Visit消息
		if( DogMgr.i.HasDog( data.key ) )
		{
			return;
		}
		
		ParkDog psr = new ParkDog( data );
		passers.AddLast( psr );
	}
	
	public void UpdateZone()
	{
		if( null == m_ZoneUnit )
		{
			StartCoroutine( WaitAndUpdateZone( 1 ) );
		}
		else
		{
			m_ZoneUnit.SetInfoHouse1();
			m_ZoneUnit.SetInfoHouse2();
		}
	}
	
	private IEnumerator WaitAndUpdateZone( float fWaitTime )
	{
		yield return new WaitForSeconds( fWaitTime );
		UpdateZone();
	}

	public void Leave()
	{
		GC();
	}
	
	public void GC()
	{
		foreach( ParkDog psr in passers )
		{
			psr.Gc();
		}
		
		NbInfo.i.dog = null;
		
		AuctionStreetMgr.i.GC();
		
		// The statics are reset last through CommGc, so the next LoadStreet does a fresh level
		// load.
		Tool.Destroy( gameObject );
		Tool.MemoryUpDeep();
		
		CommGc();
	}
	
	static void CommGc()
	{
		loc = Locale.None;
		isLoadLv = false;
	}
	
	public void CreatSnow()
	{
		GameObject snowGo = Store.i.GetGo( "other/Snow_NoSplash_Street" );
		
		if( null != snowGo )
		{
			Vector3 snowPosi		= snowGo.transform.localPosition;
			Vector3 snowScale		= snowGo.transform.localScale;
			Vector3 snowAngle		= snowGo.transform.localEulerAngles;
			// Setting parent keeps the world pose, so the prefab's local position, scale and
			// rotation are saved and reapplied to place the snow relative to the zone item.
			snowGo.transform.parent = unitItem1.transform;
			
			snowGo.transform.localPosition		= snowPosi;
			snowGo.transform.localScale			= snowScale;
			snowGo.transform.localEulerAngles	= snowAngle;
		}
		
		GameObject snowGo1 = Store.i.GetGo( "other/Snow_NoSplash_Street" );
		
		if( null != snowGo1 )
		{
			Vector3 snowPosi		= snowGo1.transform.localPosition;
			Vector3 snowScale		= snowGo1.transform.localScale;
			Vector3 snowAngle		= snowGo1.transform.localEulerAngles;
			snowGo1.transform.parent= unitItem2.transform;
			
			snowGo1.transform.localPosition = snowPosi;
			snowGo1.transform.localScale	= snowScale;
			snowGo1.transform.localEulerAngles	= snowAngle;
		}
	}
}
