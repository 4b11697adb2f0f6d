/*
 * A ball item that can be dragged and thrown, or double-tapped into a keep-up game where each tap
 * launches it toward a dog that bounces it back. The static playBall flag switches Update, the
 * touch handlers and OnCollisionEnter between drag mode and play mode. DoubleClick stages the dog
 * and ball, and each accepted tap calls AddForce. A dog hit rebounds the ball, and a floor,
 * ground, block or drag hit calls EndPlayBall, which charges the bag item, rewards the dog and
 * opens a dialog whose OK restarts play through OkFunction. Outside play, UpdFunction keeps the
 * ball inside the house range, and a separate shadow object follows it every frame.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Rigidbody))]
[RequireComponent (typeof(SphereCollider))]
public class Ball:ItemPack{
	/// <summary>
	/// Static, so it is shared by every Ball. It is true while the keep-up game runs, and Update,
	/// the touch handlers, OnCollisionEnter and GC all branch on it.
	/// </summary>
	public static bool playBall = false;
	/// <summary>
	/// Set once when a placed ball first sinks below the floor, so the dog is told about it only
	/// once. AddItemToScene clears it.
	/// </summary>
	private bool inited = false;
	/// <summary>
	/// True from drag start to drag end. It blocks the settle step in Update and the 500 height cap
	/// in UpdFunction.
	/// </summary>
	private bool touched = false;
	/// <summary>
	/// Time of the last single tap. A second tap within 0.3 s counts as a double click, and it is
	/// zeroed afterwards so a third tap starts a new pair.
	/// </summary>
	private float preClickTime;

	/// <summary>
	/// Horizontal launch speed. It is reset to 80 at start and at each new game, and AddForce grows
	/// it tap by tap within a game.
	/// </summary>
	private float forceX = 0.0f;
	public float ForceX{
		get{return forceX;}
		set{forceX = value;}
	}
	private float forceY = 0.0f;
	private Transform shadowTrans;

	/// <summary>
	/// Set when the guide has shown the tap tip, so the next accepted tap hides it.
	/// </summary>
	private bool ballClick=false;
	/// <summary>
	/// Set on the first double click during the guide so the double-click tip stops being shown.
	/// </summary>
	private bool ballDoubleClick=false;
	/// <summary>
	/// True from an accepted tap until the next collision. A tap while it is set is refused and
	/// resets the count.
	/// </summary>
	private bool isClick = false;
	public override void StartFunc ()
	{
		base.StartFunc ();
		ForceX = 80;
		forceY = 50;
		if(shadowTrans==null)
		{
			// The shadow is parented to itemTier rather than to the ball, so the ball's spin never
			// turns it. Update moves it under the ball each frame.
			shadowTrans = Store.i.GetGo("other/fbx/shadow",this).transform;
			shadowTrans.position = new Vector3(transform.position.x,0.1f,transform.position.z);
			shadowTrans.parent = Global.i.itemTier;
			if(targetData.sId==Constants.BALL_ID_CANT_PLAY){
				shadowTrans.localScale = Vector3.one * 0.5f;
			}
		}
		if(TaskManager.IsCurrentTask("10007"))
			NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_BALL_MSG);
		// Keeps the settle-and-notify step in Update from running until AddItemToScene clears
		// moved.
		moved = true;
	}
	public override void ResetTexture (string itemId)
	{
		Texture texture = Store.i.GetRes<Texture>(GameUtils.GetResPathById(itemId));
		renderer.material.mainTexture = texture;
	}

	private float lowerY;
	public void Update(){
		if(playBall){
			// Play is kept in the x-y plane by zeroing z velocity every frame.
			if(rigidbody.velocity.z !=0){
				Vector3 vel = rigidbody.velocity;
				vel.z = 0;
				rigidbody.velocity = vel;
			}
			Constants.playBallPos=transform.position;
			if(TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10007")){
				if(DogTf==null)
					return;
				if(collisionFlag && playCnt==0){
					// sqrMagnitude 6400 means more than 80 units away. During the guide's first
					// rally, once the ball has hit the dog and drifts past that distance, it is
					// frozen in the air and the tap tip is shown beside it.
					if( (Constants.playBallPos-DogTf.position).sqrMagnitude> 6400){
						rigidbody.useGravity = false;
						rigidbody.velocity = Vector3.zero;
						transform.eulerAngles = Vector3.zero;
						ItemManager.HandTf.transform.position = transform.position + new Vector3(-10,-15,15);
						Vector3 pos = GameUtils.WorldToScreenPoint(ItemManager.HandTf.transform.position);
						GuideUI.i.ShowDes(LocalLang.TaskConst.TASK_BALL_CLICK,pos);
						ballClick = true;
					}
				}
			}

		}else{
			if(TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10007")){
				NoticeUi.i.transform.gameObject.SetActiveRecursively(true);
				if(!ballDoubleClick && playCnt==0){
					transform.eulerAngles = Vector3.zero;
					ItemManager.HandTf.transform.position = transform.position + new Vector3(-10,-15,15);
					Vector3 pos = GameUtils.WorldToScreenPoint(ItemManager.HandTf.transform.position);
					GuideUI.i.ShowDes(LocalLang.TaskConst.TASK_BALL_CLICK_DOUBLE,pos);
				}
			}
		}


		// UpdFunction returns true only when it lifted the ball back onto the floor, so this step
		// runs when a dropped ball lands.
		if(UpdFunction()){
			if(!inited && !touched && !moved){
				inited = true;
				DogTf = handItemDogTf;
				if(DogTf==null){
					DogTf = GetDogTf(targetData);
				}
				if(DogTf!=null){
					// The dog is the hand dog or else the one found from the item data. It only
					// takes the ball as its target if the "forBall" animation actually starts.
					bool ret = AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.animation,"forBall");//默认不用摸头的姿势
					if(ret){
						DogTf.GetComponent<BaseDogScript>().TargetItem = transform;
						DogTf.GetComponent<BaseDogScript>().targetData = targetData;
						
					}
				}
			}
			EndPlayBall();
		}
		// The shadow is kept flat, 0.1 above the current floor height, directly under the ball.
		Vector3 yvec = transform.position;
		yvec.y = 0.1f;
		yvec.y += House.i.GetDogYPos();
		shadowTrans.eulerAngles = Vector3.zero;
		shadowTrans.position = yvec;
		CheckPosition();
	}


	/// <summary>
	/// 检查玩球状态、限制范围、接触安全高度
	/// </summary>
	/// <returns><c>true</c>, if function was upded, <c>false</c> otherwise.</returns>
	public override bool UpdFunction ()
	{
		// No clamping while playing, so the ball can fly past the house range.
		if(playBall){
			return false;
		}
		// actScope is read as [minX, maxX, minZ, maxZ]. A ball outside it is pushed back to the
		// edge, and its motion is cleared if it is not kinematic.
		int[] tmpActScope = House.i.actScope;
		if(tmpActScope==null || tmpActScope.Length<=0)return false;
		if(transform.position.x < (float)tmpActScope[0]){
			transform.position = new Vector3((float)tmpActScope[0],transform.position.y,transform.position.z);
			if(!rigidbody.isKinematic){
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}else if(transform.position.x > (float)tmpActScope[1]){
			transform.position = new Vector3((float)tmpActScope[1],transform.position.y,transform.position.z);
			if(!rigidbody.isKinematic){
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}
		if(transform.position.z < (float)tmpActScope[2]){
			transform.position = new Vector3(transform.position.x,transform.position.y,(float)tmpActScope[2]);
			if(!rigidbody.isKinematic){
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}else if(transform.position.z > (float)tmpActScope[3]){
			transform.position = new Vector3(transform.position.x,transform.position.y,(float)tmpActScope[3]);
			if(!rigidbody.isKinematic){
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}
		// A ball lower than radius − 1 has sunk through the floor and is set to floor height plus
		// radius. For example, with radius 10, y 8.5 is below 9, so y becomes 10 + GetDogYPos().
		if(transform.position.y < ((SphereCollider)collider).radius - 1){
			float radius = ((SphereCollider)collider).radius;
			radius += House.i.GetDogYPos();
			transform.position = new Vector3(transform.position.x,radius,transform.position.z);
			return true;
		}
		// After settling and while not dragged, the ball is capped at a height of 500.
		if(inited && !touched && transform.position.y>500){
			transform.position = new Vector3(transform.position.x,500,transform.position.z);
			if(!rigidbody.isKinematic){
				rigidbody.velocity = Vector3.zero;
				rigidbody.angularVelocity = Vector3.zero;
			}
		}
		return false;
	}

	//----------------------------------双击开始打球 ---------------------
	bool collisionFlag=false;
	/// <summary>
	/// Returns false without starting when there is no dog or the dog is sick, and stops a game
	/// already running. Otherwise it resets the score, places the dog and ball, and lines up the
	/// other dogs as watchers. OkFunction stores the result in playBall.
	/// </summary>
	private bool DoubleClick(FingerTouch evt){
		// Cleared so the guide freeze in Update waits for this game's first dog hit.
		collisionFlag = false;
		if(DogTf == null)
			return false;
		if(DataFactory.GetData<GameData>(DogTf.name).IsSick)
		{
			return false;
		}
		InfoUi.Unact();
		if(TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10007")){
			NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_BALL_TEACH);
			if(!ballDoubleClick && GuideUI.i!=null){
				ballDoubleClick=true;
				GuideUI.i.HideDes();
			}
		}
		if(playBall){
			playBall = false;
			return false;
		}
		playCnt = 0;
		ItemManager.ShowPlayScore(true,DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11"),playCnt);
		ForceX = 80;
		playBall = true;
		rigidbody.isKinematic= false;
		rigidbody.useGravity = true;
		rigidbody.velocity = Vector3.zero;
		//设置位置及角度 
		Vector3 v1 = GameUtils.GetWorldPosition(new Vector3(50,100,Global.i.actCamera.camera.nearClipPlane + 200));
		if(House.i.m_nCurFloor == 1){
			v1.y = 0;
		}
		if(House.i.m_nCurFloor == 2){
			v1.y = 180;
		}
		
		// x is clamped to [-200, 200], and the camera shifts by the excess. For example, v1.x =
		// 230 gives moveX = 30, the dog stands at 200 and the camera x drops by 30.
		float moveX=0;
		if(v1.x < -200){
			moveX = v1.x + 200;
			v1.x = -200;
		}else if(v1.x > 200){
			moveX = v1.x - 200;
			v1.x = 200;
		}
		if(moveX != 0){
			Vector3 temp = Global.i.actCamera.position;
			temp.x-=moveX;
			Global.i.actBaseCam.MoveX2(temp.x);
		}
		
		DogTf.transform.position=v1;
		DogTf.transform.localRotation = Quaternion.AngleAxis(270,Vector3.up);
		
		// The ball starts 80 above and 20 left of the dog.
		Vector3 v = DogTf.position;
		v.y += 80;
		v.x -= 20;
		transform.position = v;
		if(DogTf!=null){
			AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.animation,"playBall");//默认不用摸头的姿势
			Transform otherTrans=null;
			int otherShift = 0;
			int sign = -1;
			// Each healthy other dog goes to screen x Cons.hScrnH with the same camera offset.
			// They are spread by alternating shifts of 0, -20, +40, -60…, and sick dogs take no
			// slot.
			foreach(Transform dog in DogMgr.i.AllDogs.Values){
				if(DogTf == dog)continue;
				otherTrans = dog;
				if(DataFactory.GetData<GameData>(otherTrans.name).IsSick)continue;
				Vector3 otherPos = GameUtils.GetWorldPosition(new Vector3(Cons.hScrnH,0,Global.i.actCamera.camera.nearClipPlane + 250));
				otherPos.x-=moveX+otherShift*20*sign;
				otherShift++;
				sign*=-1;
				otherPos.y = House.i.GetDogYPos();
				otherTrans.position = otherPos;
				otherTrans.localRotation = Quaternion.AngleAxis(0,Vector3.up);
				AnimationManager.GetInstance(otherTrans.name).PlayTargetAnimation(otherTrans.animation,"viewPlayBall");//默认不用摸头的姿势
			}
		}
		ItemManager.ShowPlayScore(true,DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11"),playCnt);
		return true;
	}

	//----------------------------------打球：按下的位置和球最近的位置确定球的方向--力的大小根据按下柯基的最高位置为准--------
	public void AddForce(FingerTouch evt){
		if(DogTf == null)return;
		float yDis = evt.hitStartPos.y - transform.position.y;
		float rat = 0;
		rat = yDis / ((SphereCollider)collider).radius;
		ForceX += rat * ForceX * 0.4f;
		//给ForceY赋值,柯基在哪个位置使球在该位置上下弹起
		float xDis = Mathf.Abs(DogTf.position.x - transform.position.x) - 8;// 8 为球心离柯基头部距离
		// t = (gap − 8)/ForceX, and forceY is chosen so that after t seconds the ball is yDis2
		// lower, level with the dog. For example, gap 108, ForceX 100, g 9.81 and yDis2 80 give t
		// = 1 and forceY = (4.905 − 80)/1 ≈ −75.1.
		float flyBallTime = xDis / ForceX;
		Vector3 gravity = Physics.gravity;
		float yDis2 = Mathf.Abs(DogTf.position.y - transform.position.y);
		forceY = (0.5f * -gravity.y * flyBallTime * flyBallTime - yDis2) / flyBallTime;
		
		Vector3 force = new Vector3(ForceX,forceY,0);
		rigidbody.useGravity = true;
		rigidbody.AddForce(force,ForceMode.VelocityChange);
		Vector3 v = transform.position;
		// The ball is snapped to the dog's z so it stays in the dog's play plane.
		v.z = DogTf.position.z;
		transform.position = v;
		AnimationManager.GetInstance(DogTf.GetComponent<BaseDogScript>().characterName).PlayTargetAnimation(DogTf.GetComponent<BaseDogScript>().anim,"playBall");//玩球
		StartCoroutine(PlayBallAct(flyBallTime));
	}
	/// <summary>
	/// Waits for the flight time minus three quarters of the play_ball clip, then switches the dog
	/// to playBallAct.
	/// </summary>
	IEnumerator PlayBallAct(float flyBallTime){
		string animState = AnimBase.GetAnimBase("play_ball");
		float wait =0;
		if(DogTf!=null){
			wait = flyBallTime - DogTf.GetComponent<BaseDogScript>().anim[animState].clip.length * 3.0f/4.0f;//在球还有1/4到落地的距离时狗播放玩球动画后的动画
		}
		yield return new WaitForSeconds(wait);
		if(DogTf!=null){
			DogTf.GetComponent<BaseDogScript>().anim.Stop(animState);
		AnimationManager.GetInstance(DogTf.GetComponent<BaseDogScript>().characterName).PlayTargetAnimation(DogTf.GetComponent<BaseDogScript>().anim,"playBallAct");//玩球
		}
	}

	//拖拽球的时候强制只能移动Y轴，X轴统一不动
	public override void FingerTouchBegin (FingerTouch evt)
	{
		// Any touch stops a ball that is moving under physics.
		if(!rigidbody.isKinematic)
			rigidbody.velocity = Vector3.zero;
		//在玩球状态时开始打球

		if(playBall){
			// A tap while the last shot is still in flight resets the count to 0 and is otherwise
			// ignored.
			if(isClick){
				playCnt=0;
				return;
			}
			AddForce(evt);
			if(!isClick){
				isClick = true;
				// Each accepted tap adds one. The scoreboard shows the stored best, achievement
				// "11", beside the current count.
				playCnt++;
				ItemManager.ShowPlayScore(true,DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11"),playCnt);
				if(ballClick && GuideUI.i!=null)
					GuideUI.i.HideDes();
			}
			return;
		}
		base.FingerTouchBegin (evt);
		//双击触发是
		if((targetData.nId & 538902528) != 2147479552 && Time.time - preClickTime < 0.3f){
			touched = false;
			DoubleClick(evt);
			preClickTime = 0;
			return;
		}
		preClickTime = Time.time;
		
		
		// The ball jumps to the touch point at depth nearClip+150 and turns kinematic so it
		// follows the drag without physics.
		Vector3 v = GameUtils.GetWorldPosition(new Vector3(evt.position.x,evt.position.y,Global.i.actCamera.camera.nearClipPlane + 150));
		transform.position = v;
		
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;


		// lowerY starts at the drag start and tracks the lowest screen y reached, which
		// FingerTouchEnd uses for throw strength.
		lowerY = beginEvt.position.y;
		if(DogTf!=null && !DataFactory.GetData<GameData>(DogTf.name).IsSick){
			DogMgr.i.DogStand(DogTf);
		}
		touched = true;
	}

	//---移动球时不让球矮于规定的高度 -------------
	public override void FingerTouchMove (FingerTouch evt)
	{
		if(!touched)
			return;
		base.FingerTouchMove (evt);

		if(moveEvt.position.y < lowerY){
			lowerY = moveEvt.position.y;
		}
		
		// Minimum height is the radius, plus 180 on floor 2.
		float height = ((SphereCollider)collider).radius;
		if(House.i.m_nCurFloor == 2){
			height += 180f;
		}
		if(transform.position.y < height){
			transform.position = new Vector3(transform.position.x,height,transform.position.z);
		}
	}
	public override void FingerTouchEnd (FingerTouch evt)
	{
		base.FingerTouchEnd (evt);
		rigidbody.useGravity = true;
		rigidbody.isKinematic = false;
		if(targetData==null){
			if(DogTf == null)
				DogTf = DogMgr.i.iDog;
			DogMgr.i.DogStand(DogTf);//玩球完毕应立刻站立
			return;
		}
		// If there was no move or the last motion went down, the ball gets a small lob of 10 up
		// and 20 along −z. Otherwise the rise from the lowest point sets the throw; for example,
		// end y 300 and lowerY 150 give 150, which is 30 up and 50 along −z.
		float yDis = 0;
		if(moveEvt!=null){
			yDis = endEvt.position.y - moveEvt.position.y; 
		}
		if(yDis <= 0){
			rigidbody.AddForce(Vector3.up*10,ForceMode.VelocityChange);
			rigidbody.AddForce(-Vector3.forward*20,ForceMode.VelocityChange);
		}else{
			yDis = endEvt.position.y - lowerY; 
			rigidbody.AddForce(Vector3.up*yDis/5,ForceMode.VelocityChange);
			rigidbody.AddForce(-Vector3.forward*yDis/3,ForceMode.VelocityChange);
		}

		// The selected dog is used, else the item's dog. In another's room, a sick dog named
		// MyUserId is swapped for oDog.
		DogTf = DogMgr.i.GetNowSltDog();
		if(DogTf==null){
			DogTf = GetDogTf(targetData);
		}
		if(DogTf!=null){
			if(!Global.i.IsMyRoom && DataFactory.GetData<GameData>(DogTf.name).IsSick && DogTf.name == DataFactory.MyUserId)
				DogTf = DogMgr.i.oDog;
			DogTf.GetComponent<BaseDogScript>().TouchBallEnd(this);
		}
		touched = false;
	}
	public override void FingerTouchCancel (FingerTouch evt)
	{
		base.FingerTouchCancel (evt);
		// A cancel is handled as an end so the ball is released and thrown.
		FingerTouchEnd (evt);
	}
	public override void AddItemToScene (BagItem itemData,Vector3 pos)
	{
		Debug.Log("Ball.cs AddItemToScene begin!");
		base.AddItemToScene (itemData, pos);
		Debug.Log("Ball.cs AddItemToScene end!");
		// Cleared so the next landing notifies the dog again.
		inited =false;
		moved = false;
	}
	/// <summary>
	/// Number of taps accepted in the current game.
	/// </summary>
	private int playCnt=0;
	public override void OnCollisionEnter (Collision collision)
	{
		// Any collision clears isClick so the next tap is accepted.
		isClick = false;
		if(playBall){
			if(collision.gameObject.layer == Constants.LAYER_DOG){

				rigidbody.velocity = Vector3.zero;
				// The rebound speed is −ForceX − kangxid·10, where kangxid rises 1 per hit up to
				// 10, then 0.5, then 0.1 past 20. For example, playCnt 14 gives 12 (−ForceX −
				// 120), and playCnt 25 gives 15.5.
				float kangxid = playCnt;
				if(kangxid > 20){
					kangxid = (playCnt - 20) * 0.1f + 15;
				}else if(kangxid > 10){
					kangxid = (playCnt - 10) * 0.5f + 10;
				}
				rigidbody.AddForce(new Vector3(-ForceX - kangxid*10,50,0),ForceMode.VelocityChange);
				if(playCnt==0){
					AnimationManager.GetInstance(collision.gameObject.GetComponent<BaseDogScript>().characterName).PlayTargetAnimation(collision.gameObject.GetComponent<BaseDogScript>().anim,"playBallAct");//玩球
				}
				collisionFlag = true;
			}else if(collision.gameObject.layer == Constants.LAYER_FLOOR || collision.gameObject.layer == Constants.LAYER_GROUND || collision.gameObject.layer == Constants.LAYER_BLOCK || collision.gameObject.layer == Constants.LAYER_DRAG){
				//碰撞到其它碰撞器，则停止玩球
				EndPlayBall();
			}
			return;
		}
		
	}
	/// <summary>
	/// Runs once per game. Joy is playCnt × addVal, with double that as exp when AddJoyFul returns
	/// true. The stack loses an extra (playCnt−1) × val, and a stack at 0 or below is used up and
	/// the ball removed.
	/// </summary>
	private void EndPlayBall(){
		if(!playBall)return;
		playBall = false;
		if(targetData==null)
			return;
		
		int val = BagMgr.i.UseItem(targetData);//如果没有超过距离要求则恢复数量--
		int val1 = 0;
		if(targetData==null)		val1 = BagMgr.i.lastPlayBallNum;
		else		val1 = targetData.std.addVal;
		
		//让柯基播放玩球完毕动作；
		if(DogTf!=null){
			if(DataFactory.GetData<GameData>(DogTf.name).AddJoyFul(playCnt * val1)){
				GameData gData = DataFactory.GetData<GameData>(DogTf.name);
				ItemFactory.CreateExp(DogTf.position,playCnt * val1*2,gData);
			}
			DogTf.GetComponent<BaseDogScript>().targetData = targetData;
			DogTf.GetComponent<BaseDogScript>().subVal = (playCnt-1)*val;
			DogTf.GetComponent<BaseDogScript>().SendDogAddAttrVal(3);//玩球完毕
		}
		
		bool usedAll = false;
		if(targetData!=null){
			targetData.num -= (playCnt-1)*val;
			if(targetData.num <= 0){
				BagMgr.i.UseItem(targetData);//如果没有超过距离要求则恢复数量--
				GC();
				usedAll = true;
			}
		}
		// Stands the dogs and hides the score before any result dialog.
		CancelFunction(null);
		// If task 6 completes, the final score shows, and achievement "11" is sent only when none
		// was stored. A new record instead offers a replay dialog "10008" (plus share where
		// supported), and otherwise "10005" is offered. No dialog appears if the ball was used up,
		// or during guide 6 if TaskSetVal returns true.
		if(TaskManager.TaskExecute(6,playCnt)){
			ItemManager.ShowPlayScore(false,playCnt,playCnt);
			if(playCnt > DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11") && DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11") == 0)
				AchieveManager.SendUpdMsg("11",playCnt);
		}else if(playCnt > DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11")){
			ItemManager.ShowPlayScore(true,playCnt,playCnt);
			if(TaskManager.IsCurrentGuide(6)){
				if(!TaskManager.TaskSetVal(6,playCnt) && !usedAll){
					//功能弹出窗口确定后开始玩球
					if(SwithPlat.IsShare()){
						MsgConfirmUI.i.AlertShare(false,ShareFunction,CancelFunction,"10046");//分享糗事
						MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");
					}
					else{MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");}
				}
			}else{
				if(!usedAll){
					//功能弹出窗口确定后开始玩球
					if(SwithPlat.IsShare()){
						MsgConfirmUI.i.AlertShare(false,ShareFunction,CancelFunction,"10046");//分享糗事
						MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");
					}
					else{MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");}
				}
			}
			AchieveManager.SendUpdMsg("11",playCnt);
		}else{
			if(TaskManager.IsCurrentGuide(6)){
				if(!TaskManager.TaskSetVal(6,playCnt) && !usedAll){
					MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10005");//功能弹出窗口确定后开始玩球
				}
			}else{
				if(!usedAll){
					MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10005");//功能弹出窗口确定后开始玩球
				}
			}
		}
	}

	/// <summary>
	/// Posts a "break_record" feed with the player's name and this game's count.
	/// </summary>
	public void ShareFunction(object param)
	{
		IPlatform.IPlat.PublishFeed("break_record",new string[]{DataFactory.MyGameData.Name,playCnt.ToString()});

	}
	/// <summary>
	/// Replays with the current dog, and DoubleClick's result becomes playBall.
	/// </summary>
	public void OkFunction(object param){
		DogTf = DogMgr.i.GetNowSltDog();
		if(DogTf==null){
			DogTf = GetDogTf(targetData);
		}
		playBall = DoubleClick(null);
	}
	/// <summary>
	/// Stops play, stands every healthy dog and hides the score.
	/// </summary>
	public void CancelFunction(object param){
		playBall = false;
		foreach(Transform dog in DogMgr.i.AllDogs.Values){
			if(dog==null)continue;
			if(DataFactory.GetData<GameData>(dog.name).IsSick)
				continue;
			DogMgr.i.DogStand(dog);
		}
		ItemManager.ShowPlayScore(false,0,playCnt);
	}
	/// <summary>
	/// Refuses removal mid-game. The shadow is destroyed separately because it is not the ball's
	/// child.
	/// </summary>
	public override void GC ()
	{
		if(playBall)return;
		base.GC ();
		Tool.Destroy(shadowTrans);
	}
}
