/*
 * Runs the house scene: a two-floor room and an outdoor yard. It points shared slots (room,
 * camera, wall, door, gift, curtain, floor) at one floor's objects, animates the door when moving
 * between room and yard, and swaps day, night or festival textures. Mouse handlers route presses:
 * a leftward drag on the door starts Room2Yard, and a drag on scene layers pans the active base
 * camera. Start must run EnterDownStairs before any random-position call, because InitPosi builds
 * the scope arrays and EnterRoom or EnterYard then picks actScope. isCaming makes sure only one
 * door transition runs at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

////////////////////////////////////////////////////////////
// the (first) floor is
// --------y=o---------------
// |         0             |
// |                       |
// | ______________________|
//  | ||
// --|-||-|
//   | door
//
// the (second) floor is
// --------y=180---------------
// |         0             |
// |                       |
// | ______________________|
//  | ||
// --|-||-|
//   | door
//  8|--|
//   |--|
// --------y=0---------------
// |         0             |
// |                       |
// | ______________________|
//  | ||
// --|-||-|
//   | door

public class House:MouseGo
{
	/// <summary>
	/// Z values written to the view's local position. EnterUpStairs uses VIEW_DISTANCE_UP; the
	/// down-stairs and yard paths use VIEW_DISTANCE_DOWN.
	/// </summary>
	public const int VIEW_DISTANCE_UP = 800;
	public const int VIEW_DISTANCE_DOWN = 0;
	
	/// <summary>
	/// Base local Y of the message box. On the second floor FLOOR_Y_2 is added, giving 90 + 180 =
	/// 270.
	/// </summary>
	public const int MSG_BOX_Y = 90;

	public const int FLOOR_1 = 1;
	public const int FLOOR_2 = 2;

	/// <summary>
	/// Heights returned by GetDogYPos; 180 matches the second floor in the diagram above.
	/// </summary>
	public const int FLOOR_Y_1 = 0;
	public const int FLOOR_Y_2 = 180;
	
	/// <summary>
	/// Static, so every instance shares it. Stair switches and the door drag set it; Enter,
	/// Battle2Room, LeaveRoom and LeaveYard read it to decide which dogs to release.
	/// </summary>
	public static int optType = OPT_NONE;
	public const int OPT_NONE = 0;
	public const int OPT_UP_STAIR = 1;
	public const int OPT_DOWN_STAIR = 2;
	public const int OPT_ENTER_YARD = 3;
	public const int OPT_ENTER_PARK = 4;
	public const int OPT_ENTER_BTY = 5;
	public const int OPT_ENTER_PVP = 6;
	
	/// <summary>
	/// Holds FLOOR_1 or FLOOR_2. Room2Yard, Game2Yard and EnterYard reset it to FLOOR_1.
	/// </summary>
	public int m_nCurFloor;

	public Transform m_downStairs;
	public Transform m_upStairs;
	
	public Transform room;
	public Transform m_firstCamera;
	public Transform m_secondCamera;
	public Transform roomCam;

	public Transform m_firstWall;
	public Transform m_secondWall;
	public Transform wall;

	public Transform m_firstDoor;
	public Transform m_secondDoor;
	public Transform door;

	public Transform m_firstDoorGift;
	public Transform m_secondDoorGift;
	public Transform doorGift;
	/// <summary>
	/// Reads or sets the active state of whichever gift object is current; both stair-entry paths
	/// set it to false.
	/// </summary>
	public bool doorGiftAct
	{
		get
		{
			return doorGift.CompAct();	
		}
		set
		{
			value.ActComp(doorGift);
		}
	}
	/// <summary>
	/// Uses sharedMaterial, so the texture swaps in the mouse handlers reach every renderer that
	/// shares this material.
	/// </summary>
	public Material doorGiftMat
	{
		get
		{
			return doorGift.renderer.sharedMaterial;
		}
	}
	
	public Transform m_firstMenlian;
	public Transform m_secondMenlian;
	public Transform menlian;

	public Transform msgBox;
	
	public Transform m_firstCurtain;
	public Transform m_secondCurtain;
	public Transform curtain;
	
	public Transform m_firstFloor;
	public Transform m_secondFloor;
	public Transform floor;
	
	public Material paintMat;
	public Material expireMat;
	public Transform paintTier;
	
	public Transform yard;
	public Transform yardCam;
	public Transform ground;
	public Transform fence;
	public Transform plant;
	public Transform view;
	public Transform house1;
	public Transform house2;
	public Transform tree_a01;
	public Transform tree_a02;
	public Transform tree_a03;
	public Transform tree_b01;
	public Transform tree_c01;
	public Transform tree_c04;
	public Transform tree_d01;
	public Transform cloud_a01;
	public Transform cloud_a02;
	public Transform cloud_b01;
	public Transform cloud_c01;
	public Transform cloud_d01;
	/// <summary>
	/// Clouds moved by UpdCloud; Start sizes cloudSpeeds to match this array.
	/// </summary>
	public Transform[] cloudss;
	public Transform sky;

	/// <summary>
	/// Each yard object has a day texture and an N-suffixed texture; FreshPaint chooses between
	/// them by Global.i.isDay.
	/// </summary>
	public Texture2D groundTt;
	public Texture2D groundTtN;
	public Texture2D fenceTt;
	public Texture2D fenceTtN;
	public Texture2D plantTt;
	public Texture2D plantTtN;
	public Texture2D house1Tt;
	public Texture2D house1TtN;
	public Texture2D house2Tt;
	public Texture2D house2TtN;
	public Texture2D tree_a01Tt;
	public Texture2D tree_a01TtN;
	public Texture2D tree_a02Tt;
	public Texture2D tree_a02TtN;
	public Texture2D tree_a03Tt;
	public Texture2D tree_a03TtN;
	public Texture2D tree_b01Tt;
	public Texture2D tree_b01TtN;
	public Texture2D tree_c01Tt;
	public Texture2D tree_c01TtN;
	public Texture2D tree_c04Tt;
	public Texture2D tree_c04TtN;
	public Texture2D tree_d01Tt;
	public Texture2D tree_d01TtN;
	public Texture2D cloud_a01Tt;
	public Texture2D cloud_a01TtN;
	public Texture2D cloud_a02Tt;
	public Texture2D cloud_a02TtN;
	public Texture2D cloud_b01Tt;
	public Texture2D cloud_b01TtN;
	public Texture2D cloud_c01Tt;
	public Texture2D cloud_c01TtN;
	public Texture2D cloud_d01Tt;
	public Texture2D cloud_d01TtN;
	public Texture2D skyTt;
	public Texture2D skyTtN;
	public Texture2D giftTt;
	public Texture2D giftOnTt;
	public Texture2D msgTt;
	public Texture2D msgOnTt;
	public Texture2D msgTt_new;
	
	/// <summary>
	/// Indexed by floor minus one (m_nCurFloor-1), so it needs an entry for each floor.
	/// </summary>
	public Texture2D[] picDors;
	/// <summary>
	/// Each scope is [minX, maxX, minZ, maxZ]. actScope points at roomScope or yardScope and is
	/// null after LeaveRoom or LeaveYard.
	/// </summary>
	public int[] roomScope;
	public int[] yardScope;
	public int[] actScope;
	
	public static House i=null;
	public void Awake()
	{
		// Reparents under Global's transform and publishes the instance; several methods reach
		// members through i instead of this.
		transform.parent = Global.i.transform;
		i = this;
	}

	/// <summary>
	/// SmoothDampAngle velocity shared by OpenDoor and CloseDoor. Each resets it to zero when it
	/// finishes, so the next animation starts from rest.
	/// </summary>
	public float doorSpeed;
	/// <summary>
	/// Set while a door transition runs; Room2Yard and Yard2Room return early while it is true.
	/// </summary>
	public bool isCaming;
	
	public Vector3 dogDressRoomPos;
	public Vector3 dogDressYardPos;
	public Vector3 dogRoomPosi;
	public Vector3 dogYardPosi;

	public int[] cloudSpeeds;
	
	/// <summary>
	/// Last pointer position per pressed transform, so MouseMove can compute deltas. MouseDown adds
	/// the entry, MouseMove updates it and MouseUp removes it.
	/// </summary>
	public KvList<Transform,Vector3> scrnDragPosis;
	public KvList<Transform,Vector3> doorDragPosis;
	
	public void Start()
	{
		// Raises the render queue of the wall's second shared material by one, so it draws after
		// objects still in the original queue.
		Material mat = wall.renderer.sharedMaterials[1];
		mat.renderQueue += 1;

		// Speeds start at zero; RdmCloudSpeed fills them each time the yard is entered.
		cloudSpeeds = new int[cloudss.Length];
		
		scrnDragPosis = new KvList<Transform, Vector3>();
		doorDragPosis = new KvList<Transform, Vector3>();
		Checker.i.HouseOk();
		// Sets up floor one, which also builds the scopes and picks the active camera.
		EnterDownStairs();
		
		//如果自己有照顾机器人 需要状态展示弹窗 这时生成弹窗  会卡顿
		if (DataFactory.MyUserData.prop.m_nCareMachineEnergy > 0 && DataFactory.MyUserData.prop.m_fLeftTime > 0 &&	DataFactory.MyUserData.prop.m_strCareType != string.Empty && CareRobotMgr.i == null)
		{
			// Loaded additively only when energy and remaining time are positive, a care type is
			// set and no CareRobotMgr instance exists, so the scene is not loaded twice.
			Application.LoadLevelAdditive("RobotUI");
		}
		
		if (BaseData.isSnowing)
		{
			CreatYardSnow();
		}
	}
	
	/// <summary>
	/// Run once at the end of EnterRoom with bridgeParam, then cleared. While it is set, EnterRoom
	/// leaves DarkUi.i.isAct unchanged.
	/// </summary>
	public OkFunction BridgeCall;
	public object bridgeParam;
	/// <summary>
	/// Derives walkable bounds from renderer extents minus margins. For example, floor extents
	/// x=300, z=200 give roomScope [-272, 272, -182, 0]. The yard's max Z is the yard's Z plus 70.
	/// Dog spots are offsets from the current door and yard, so floor and door must already point
	/// at the right floor.
	/// </summary>
	void InitPosi()
	{
		Vector3 fVec = floor.renderer.bounds.extents;
		int iRealX = (int)fVec.x - 28;
		int iRealZ = (int)fVec.z - 18;
		roomScope = new int[4];
		roomScope[0] = -iRealX;
		roomScope[1] = iRealX;
		roomScope[2] = -iRealZ;
		roomScope[3] = 0;
		fVec = ground.renderer.bounds.extents;
		iRealX = (int)fVec.x - 68;
		iRealZ = (int)fVec.z - 28;
		yardScope = new int[4];
		yardScope[0] = -iRealX;
		yardScope[1] = iRealX;
		yardScope[2] = (int)ground.CompZ() - iRealZ;
		yardScope[3] = (int)yard.CompZ() + 70;
		dogRoomPosi = door.position + new Vector3(-40,0,60);
		dogYardPosi = yard.position + new Vector3(0,0,50);
		
		dogDressRoomPos = door.position + new Vector3(0,0,60);
		dogDressYardPos = yard.position + new Vector3(100,0,-100);
	}
	
	public void Update ()
	{
		// Clouds move only while the player is in the yard.
		if(Global.i.loc == Locale.Yard) UpdCloud();
	}
	
	void RdmCloudSpeed()
	{
		for(int i=0;i<cloudSpeeds.Length;i++)
		{
			cloudSpeeds[i] = Tool.Rdm(2,20);
		}
	}
	
	void UpdCloud()
	{
		for(int i=0;i<cloudss.Length;i++)
		{
			Transform tf = cloudss[i];
			// Shifts each cloud left by speed × frame time. When the returned value drops below
			// -1800, the cloud is put back at X 1800, so clouds loop over a 3600-unit band.
			float delta = tf.CompDeltaX(-cloudSpeeds[i] * Time.deltaTime);
			if (delta < -1800) { 	
				tf.CompX(1800);
			}
		}
	}
	
	/// <summary>
	/// Callback for door transitions. Passing roomCam re-enters the first floor; any other
	/// transform becomes the active camera.
	/// </summary>
	public void ActCam(object param)
	{
		Transform target = param as Transform;
		if(i.roomCam == param){
			EnterDownStairs();
		}else{
			Global.i.actCamera = param as Transform;
		}
	}
	
	/// <summary>
	/// On floor one the door animates open before Callback runs. On floor two the door is skipped
	/// and Callback runs at once. Both paths end on FLOOR_1.
	/// </summary>
	public void Room2Yard(OkFunction Callback,object param)
	{
		if(Global.i.loc == Locale.Yard || isCaming) return;
		isCaming = true;
		if(m_nCurFloor != FLOOR_2){
			m_nCurFloor = FLOOR_1;
			StartCoroutine(OpenDoor(Callback,param));
		}else{
			m_nCurFloor = FLOOR_1;
			
			Callback(param);
			isCaming = false;
			
		}
	}
	
	public void Game2Yard()
	{
		// Sets yard state directly, without the door animation or EnterYard.
		Global.i.actCamera = yardCam;
		Global.i.loc = Locale.Yard;
		m_nCurFloor = FLOOR_1;
	}
	
	/// <summary>
	/// Each frame the door's Y angle eases toward 60 degrees (0.16 s smooth time) until it is
	/// within 1 degree. Then the callback runs and isCaming is cleared.
	/// </summary>
	IEnumerator OpenDoor(OkFunction Callback,object param)
	{	
		SoundManager.Instance.PlaySound("open_door", false);
		while (true)
		{
			yield return 0;
			float euler = door.CompEY();
			if (60f - euler < 1f)
			{
				doorSpeed = 0;
				break;
			}
			float lerp = Mathf.SmoothDampAngle(euler, 60f, ref doorSpeed, 0.16f);
			door.CompEY(lerp);
		}
		if(Callback != null){
			Callback(param);
		}
		isCaming = false;
	}
	
	public void Yard2Room(OkFunction Callback,object param)
	{	
		// Delegate equality compares target and method, so this is true only for ActCam on this
		// instance. That callback runs before the door closes; any other callback runs after it
		// closes.
		bool isReal = Callback == new OkFunction(ActCam);
		// && binds tighter than ||, so isCaming alone also blocks the call.
		if (isReal && Global.i.loc == Locale.Room || isCaming) { return;}
		
		isCaming = true;
		
		if(isReal && Callback != null){
			Callback(param);
		}
		StartCoroutine(CloseDoor(isReal,Callback,param));		
	}
	
	IEnumerator CloseDoor(bool isReal,OkFunction Callback,object param)
	{		
		// For a real transition the door snaps to 60 degrees first, so it is seen closing. After
		// half a second it eases to 0 (0.18 s) until under 1 degree.
		if(isReal){
			door.CompEY(60f);
		}
		yield return new WaitForSeconds(0.5f);
		while (true)
		{
			yield return 0;
			float euler = door.CompEY();
			if (euler < 1f)
			{
				doorSpeed = 0;
				break;
			}
			float lerp = Mathf.SmoothDampAngle(euler, 0, ref doorSpeed, 0.18f);
			door.CompEY(lerp);
		}
		if(!isReal && Callback != null){
			Callback(param);
		}
		isCaming = false;
	}
	
	//移动+- 200 米内随机一个坐标
	public Vector3 RdmPosi()
	{
		// Offsets the active camera's X by Tool.Rdm(-200, 200) and clamps it into the scope. For
		// example, camera X 250 plus 100 clamps to 272 in the room above. Z spans the whole scope.
		// This needs actScope set by EnterRoom or EnterYard.
		int x = (int)Global.i.actCamera.CompX();
		x += Tool.Rdm(-200,200);
		x = Mathf.Clamp(x,actScope[0],actScope[1]);
		
		int z = Tool.Rdm(actScope[2],actScope[3]);
		return new Vector3(x,0,z);
	}
	
	//完全随机坐标
	public Vector3 RdmPosiNoScope()
	{
		int x = Tool.Rdm(actScope[0],actScope[1]);
		int z = Tool.Rdm(actScope[2],actScope[3]);
		return new Vector3(x,0,z);
	}
	
	/// <summary>
	/// Widens the X scope by delta on each side: with [-272, 272] and delta 50, the range is [-322,
	/// 322].
	/// </summary>
	public float ValidScopeX(float tar,int delta)
	{
		return Mathf.Clamp(tar,actScope[0] - delta,actScope[1] + delta);
	}
	
	public override void MouseDown (Transform tf,Vector3 posi)
	{
		// The door press is ignored during the guide and on floor two, so no entry is recorded
		// there.
		if(tf == door){
			if(TaskManager.IsOnGuide)
				return;
			if(m_nCurFloor == FLOOR_2) return;
			doorDragPosis.Add(tf,posi);
			SoundManager.ClickBtn();
		}else if(tf.gameObject.layer == Constants.LAYER_DRAG || tf.gameObject.layer == Constants.LAYER_FLOOR
			|| tf.gameObject.layer == Constants.LAYER_GROUND || tf.gameObject.layer == Constants.LAYER_BLOCK){
			// 点任务气泡的时候不允许拖动场景灬ˇ ˇ灬
			if(TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10012"))
				return;			
			scrnDragPosis.Add(tf,posi);
		}else if(tf == doorGift){
			doorGiftMat.mainTexture = giftOnTt;
			SoundManager.ClickBtn();
		}else if(tf == msgBox){
			msgBox.renderer.sharedMaterial.mainTexture = msgOnTt;
			ItemManager.ShakeItem(msgBox);
			SoundManager.ClickBtn();
		}
	}
	
	public override void MouseMove (Transform tf,Vector3 posi)
	{
		if(tf == door){
			if(TaskManager.IsOnGuide)
				return;
			if(m_nCurFloor == FLOOR_2) return;
			
			// The entry is updated every move, so this measures leftward travel since the last
			// event. More than 18 scaled pixels starts Room2Yard toward the yard camera; repeat
			// triggers are stopped by isCaming and the location check.
			float deltaX = doorDragPosis[tf].x - posi.x;
			if (deltaX > Tool.PxH(18f))
			{
				optType = OPT_ENTER_YARD;
				if(Global.i.IsMyRoom)
				{
					DogMgr.outOptType = OPT_ENTER_YARD;
				}
				Room2Yard(new OkFunction(ActCam),yardCam);
			}
			doorDragPosis[tf] = posi;
		}else if(tf.gameObject.layer == Constants.LAYER_DRAG || tf.gameObject.layer == Constants.LAYER_FLOOR
			|| tf.gameObject.layer == Constants.LAYER_GROUND || tf.gameObject.layer == Constants.LAYER_BLOCK){
			// 点任务气泡的时候不允许拖动场景灬ˇ ˇ灬
			if(TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10012"))
				return;			
			// Converts the screen delta to unscaled units, divides by 3 and inverts Y. A 30-unit
			// rightward move pans the camera 10 in X.
			Vector3 deltaPos = posi - scrnDragPosis[tf];
			float deltaX = Tool.UnPxH(deltaPos.x) / 3;
			float deltaY = Tool.UnPxV(deltaPos.y) / -3;
			
			Global.i.actBaseCam.MoveX(deltaX);
			Global.i.actBaseCam.MoveY(deltaY);
			scrnDragPosis[tf] = posi;
		}

	}
	
	public override void MouseUp (Transform tf,Vector3 posi)
	{
		if(tf == door){
			if(TaskManager.IsOnGuide)
				return;
			// On floor two, releasing the door switches floors instead of leaving.
			if(m_nCurFloor == FLOOR_2){SwitchStairs();return;}
			// Applies any movement since the last move event before the entry is removed.
			if(posi != doorDragPosis[tf])
			{
				MouseMove(tf,posi);
			}
			doorDragPosis.Del(tf);
		}else if(tf.gameObject.layer == Constants.LAYER_DRAG || tf.gameObject.layer == Constants.LAYER_FLOOR
			|| tf.gameObject.layer == Constants.LAYER_GROUND || tf.gameObject.layer == Constants.LAYER_BLOCK){
			// 点任务气泡的时候不允许拖动场景灬ˇ ˇ灬
			if(TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10012"))
				return;			
			if(posi != scrnDragPosis[tf])
			{
				MouseMove(tf,posi);
			}
			scrnDragPosis.Del(tf);
			// After a pan ends, the base camera reverts its X and Y offsets.
			Global.i.actBaseCam.RevertX();
			Global.i.actBaseCam.RevertY();
		}else if(tf == doorGift){
			doorGiftMat.mainTexture = giftTt;
			GiftManager.i.OpenDoor();
		}else if(tf == msgBox){
			msgBox.renderer.sharedMaterial.mainTexture = msgTt;
			//打开消息箱
			EmailMng.i.HasNewEmailData = false;
			// Opens NewsUI with argument 12 after clearing the new-mail flag.
			NewsUI.OpenUI(new object[] { 12 });
		}
	}
	
	/// <summary>
	/// In festival mode, textures are loaded by path from Store; otherwise FreshPaint chooses day
	/// or night. Both branches overwrite the message box texture, so ShowNewEmail must come after
	/// Dress.
	/// </summary>
	public void Dress()
	{
		if(Constants.isFest)
		{
			ground.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/ground");
			fence.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/fence");
			plant.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/plant");
			house1.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/house1");
			house2.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/house2");
			tree_a01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_a01");
			tree_a02.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_a02");
			tree_a03.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_a03");
			tree_b01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_b01");
			tree_c01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_c01");
			tree_c04.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_c04");
			tree_d01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/tree_d01");
			cloud_a01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_a01");
			cloud_a02.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_a02");
			cloud_b01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_b01");
			cloud_c01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_c01");
			cloud_d01.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/cloud_d01");
			sky.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/sky");
			msgBox.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("house/msg");
		}
		else
		{
			FreshPaint();
		}
	}

	public void FreshPaint()
	{
		// The message box gets msgTt in both branches.
		if(Global.i.isDay){
			ground.renderer.sharedMaterial.mainTexture = groundTt;
			fence.renderer.sharedMaterial.mainTexture = fenceTt;
			plant.renderer.sharedMaterial.mainTexture = plantTt;
			house1.renderer.sharedMaterial.mainTexture = house1Tt;
			house2.renderer.sharedMaterial.mainTexture = house2Tt;
			tree_a01.renderer.sharedMaterial.mainTexture = tree_a01Tt;
			tree_a02.renderer.sharedMaterial.mainTexture = tree_a02Tt;
			tree_a03.renderer.sharedMaterial.mainTexture = tree_a03Tt;
			tree_b01.renderer.sharedMaterial.mainTexture = tree_b01Tt;
			tree_c01.renderer.sharedMaterial.mainTexture = tree_c01Tt;
			tree_c04.renderer.sharedMaterial.mainTexture = tree_c04Tt;
			tree_d01.renderer.sharedMaterial.mainTexture = tree_d01Tt;
			cloud_a01.renderer.sharedMaterial.mainTexture = cloud_a01Tt;
			cloud_a02.renderer.sharedMaterial.mainTexture = cloud_a02Tt;
			cloud_b01.renderer.sharedMaterial.mainTexture = cloud_b01Tt;
			cloud_c01.renderer.sharedMaterial.mainTexture = cloud_c01Tt;
			cloud_d01.renderer.sharedMaterial.mainTexture = cloud_d01Tt;
			sky.renderer.sharedMaterial.mainTexture = skyTt;
			msgBox.renderer.sharedMaterial.mainTexture = msgTt;
		}else{
			ground.renderer.sharedMaterial.mainTexture = groundTtN;
			fence.renderer.sharedMaterial.mainTexture = fenceTtN;
			plant.renderer.sharedMaterial.mainTexture = plantTtN;
			house1.renderer.sharedMaterial.mainTexture = house1TtN;
			house2.renderer.sharedMaterial.mainTexture = house2TtN;
			tree_a01.renderer.sharedMaterial.mainTexture = tree_a01TtN;
			tree_a02.renderer.sharedMaterial.mainTexture = tree_a02TtN;
			tree_a03.renderer.sharedMaterial.mainTexture = tree_a03TtN;
			tree_b01.renderer.sharedMaterial.mainTexture = tree_b01TtN;
			tree_c01.renderer.sharedMaterial.mainTexture = tree_c01TtN;
			tree_c04.renderer.sharedMaterial.mainTexture = tree_c04TtN;
			tree_d01.renderer.sharedMaterial.mainTexture = tree_d01TtN;
			cloud_a01.renderer.sharedMaterial.mainTexture = cloud_a01TtN;
			cloud_a02.renderer.sharedMaterial.mainTexture = cloud_a02TtN;
			cloud_b01.renderer.sharedMaterial.mainTexture = cloud_b01TtN;
			cloud_c01.renderer.sharedMaterial.mainTexture = cloud_c01TtN;
			cloud_d01.renderer.sharedMaterial.mainTexture = cloud_d01TtN;
			sky.renderer.sharedMaterial.mainTexture = skyTtN;
			msgBox.renderer.sharedMaterial.mainTexture = msgTt;
		}
	}
	
	public void Enter()
	{
		// Returns to the player's own house. Own dogs are released unless optType is
		// OPT_ENTER_BTY, and floor one is rebuilt without changing optType.
		DataFactory.VisitUserId = string.Empty;
		Global.i.IsMyRoom = true;
		if (TreeMgr.i != null) TreeMgr.i.SetOwnerTreeData();
		if(optType != OPT_ENTER_BTY){
			DogMgr.i.GcAllMyDog();
		}
		EnterDownStairsNoSetOptType();
		
		Park.FixNbPosi(DataFactory.MyUserData.plate,true);
		
		Friend.Unact();
		if (DarkUi.i.isAct)
		{
			DarkUi.i.Unact();
		}
	}
	
	public void Battle2Room()
	{
		// Same as Enter but skips the tree data, plate position and DarkUi steps.
		DataFactory.VisitUserId = string.Empty;
		Global.i.IsMyRoom = true;
		if(optType != OPT_ENTER_BTY)
		{
			DogMgr.i.GcAllMyDog();
		}
		EnterDownStairsNoSetOptType();
		Friend.Unact();
	}
	
	public void EnterRoom()
	{
		// Activates the room objects, selects the room scope and closes the door before dogs and
		// UI are placed. In the player's own room, tasks and mail are refreshed; otherwise
		// TaskExecute(14, 1) and InterMng.OnEnterORoom run. BridgeCall runs last, once the room is
		// set up.
		Tool.ActComp(true,room,yard,view);
		actScope = roomScope;
		door.CompEY(0);
		DogMgr.i.OnHouse(dogRoomPosi);
		BagMgr.i.OnHouse();
		
		GiftManager.i.OnRoom();
		
		Global.i.FoldUi();
		Global.i.RevertUi();
		FixUi.i.OnRoom();
		UserUi.i.OnRoom();
		IconViewMng.i.OnRoom();

		if (Global.i.isEnterGame)
		{
			SoundManager.Instance.PlayMusic();
			if (BridgeCall == null)
			{
				DarkUi.i.isAct = false;
			}
		}

		if (Global.i.IsMyRoom)
		{
			TaskManager.OnRoom();
			EmailMng.i.OnRoom();
		}
		else
		{
			TaskManager.TaskExecute(14, 1);
			InterMng.OnEnterORoom();
		}
		
		if(BridgeCall != null)
		{
			BridgeCall(bridgeParam);
			BridgeCall = null;
		}
		Friend.Unact();
		
	}
	
	public void EnterYard()
	{
		// Always lands on floor one, with the view at the down distance, the yard scope and new
		// cloud speeds.
		i.m_nCurFloor = FLOOR_1;
		Tool.ActComp(true,yard,view);
		Vector3 fVec = view.transform.localPosition;
		fVec.z = VIEW_DISTANCE_DOWN;
		view.transform.localPosition = fVec;
		actScope = yardScope;
		RdmCloudSpeed();
		DogMgr.i.OnHouse(dogYardPosi);
		ShitManager.OnYard();
		BagMgr.i.OnYard();
		
		Global.i.FoldUi();
		Global.i.RevertUi();
		FixUi.i.OnYard();
		UserUi.i.OnYard();
		IconViewMng.i.OnYard();
		GiftManager.i.LeaveRoom();
		if (Global.i.isEnterGame)
		{
			DarkUi.i.isAct = false;
			SoundManager.Instance.PlayMusic();
		}
	}
	
	public void SwitchStairs()
	{
		// Works only in the room. It releases own or visited dogs before switching floors; any
		// other floor value does nothing.
		if(Global.i.loc != Locale.Room) return;
		if(Global.i.IsMyRoom)
		{
			DogMgr.i.GcAllMyDog();
		}
		else
		{
			DogMgr.i.GcOAllDog();
		}
		if(m_nCurFloor == FLOOR_1)
		{
			EnterUpStairs();
		}
		else if(m_nCurFloor == FLOOR_2)
		{
			EnterDownStairs();
		}
	}
	
	public void LeaveRoom()
	{
		InterMng.OutRoom();
		MoneyManager.Instance.OutRoom();
		PaintMgr.i.Gc();
		ItemManager.GC();
		// Stair moves release own dogs at home and call Gc elsewhere. PVP releases the visited
		// owner's dogs when away and always releases own dogs. Every other value calls Gc.
		switch(optType){
		case OPT_UP_STAIR:
		case OPT_DOWN_STAIR:
			if(Global.i.IsMyRoom){
				DogMgr.i.GcAllMyDog();
			}else{
				DogMgr.i.Gc();
			}
			break;
		case OPT_ENTER_PVP:
			if(!Global.i.IsMyRoom){
				DogMgr.i.GcOAllDog();
			}
			DogMgr.i.GcAllMyDog();
			break;
		default:
			DogMgr.i.Gc();
			break;
		}
		GiftManager.i.LeaveRoom();
		Tool.ActComp(false,room,yard,view);
		// After this, RdmPosi, RdmPosiNoScope and ValidScopeX cannot be used until the room or
		// yard is entered again.
		actScope = null;

		// 清空狗狗的床铺表
		DogMgr.bedDict.Clear();
	}
	
	public void LeaveYard()
	{
		InterMng.OutYard();
		PaintMgr.i.Gc();
		ItemManager.GC();
		// Same dog rules as LeaveRoom, without the PVP case.
		switch(optType){
		case OPT_UP_STAIR:
		case OPT_DOWN_STAIR:
			if(Global.i.IsMyRoom){
				DogMgr.i.GcAllMyDog();
			}else{
				DogMgr.i.Gc();
			}
			break;
		default:
			DogMgr.i.Gc();
			break;
		}
		Tool.ActComp(false,yard,view);
		actScope = null;
	}
	
	public void EnterDownStairsNoSetOptType()
	{
		// Slots are reassigned before InitPosi, which reads floor and door. Dress runs before the
		// new-mail check, so the mail texture is not overwritten.
		m_nCurFloor = FLOOR_1;
		
		NGUITools.SetActive(m_downStairs.gameObject, true);
		room = m_downStairs;
		roomCam = m_firstCamera;
		
		wall = m_firstWall;
		
		door = m_firstDoor;
		// renderer.material gives this renderer its own material instance, so the door texture
		// change does not reach other renderers.
		door.renderer.material.mainTexture = picDors[m_nCurFloor-1];
		
		doorGift = m_firstDoorGift;
		
		Vector3 fVec = msgBox.localPosition;
		fVec.y = MSG_BOX_Y;
		msgBox.localPosition = fVec;

		curtain = m_firstCurtain;
		
		floor = m_firstFloor;

		InitPosi();
		fVec = view.transform.localPosition;
		fVec.z = VIEW_DISTANCE_DOWN;
		view.transform.localPosition = fVec;
		Dress();
		if(Global.i.IsMyRoom && EmailMng.i.HasNewEmailData)
			ShowNewEmail();
		
		// Turns off the yard camera and the second-floor camera, then hides the upper floor.
		Tool.ActComp(false,yardCam,m_secondCamera);
		NGUITools.SetActive(m_upStairs.gameObject, false);
		
		DogMgr.i.DogStand(DogMgr.i.iDog);
		Global.i.actCamera = roomCam;
		
		doorGiftAct = false;
	}
	
	public void EnterDownStairs()
	{
		optType = OPT_DOWN_STAIR;
		// outOptType mirrors optType only in the player's own room.
		if(Global.i.IsMyRoom)
		{
			DogMgr.outOptType = OPT_DOWN_STAIR;
		}
		EnterDownStairsNoSetOptType();
		FixUi.i.UpdateUpStairsTip(LocalLang.FixUi.tip_upstairs);
	}
	
	public void EnterUpStairs()
	{
		optType = OPT_UP_STAIR;
		if(Global.i.IsMyRoom)
		{
			DogMgr.outOptType = OPT_UP_STAIR;
		}
		// Mirrors the down-stairs setup for floor two. The message box is raised by FLOOR_Y_2, and
		// there is no new-mail check here.
		m_nCurFloor = FLOOR_2;
		
		NGUITools.SetActive(m_upStairs.gameObject, true);
		room = m_upStairs;
		roomCam = m_secondCamera;
		
		wall = m_secondWall;
		door = m_secondDoor;
		door.renderer.material.mainTexture = picDors[m_nCurFloor-1];
		doorGift = m_secondDoorGift;

		Vector3 fVec = msgBox.localPosition;
		fVec.y = MSG_BOX_Y + FLOOR_Y_2;
		msgBox.localPosition = fVec;

		curtain = m_secondCurtain;
		
		floor = m_secondFloor;
		
		InitPosi();
		fVec = view.transform.localPosition;
		fVec.z = VIEW_DISTANCE_UP;
		view.transform.localPosition = fVec;
		Dress();
		
		Tool.ActComp(false,yardCam,m_firstCamera);
		NGUITools.SetActive(m_downStairs.gameObject, false);
		
		DogMgr.i.DogStand(DogMgr.i.iDog);
		Global.i.actCamera = roomCam;
		
		doorGiftAct = false;
		FixUi.i.UpdateUpStairsTip(LocalLang.FixUi.tip_downstairs);
	}
	
	public float GetDogYPos()
	{
		// Any floor value other than the two known ones falls back to the floor-one height.
		if (m_nCurFloor == FLOOR_1)
			return FLOOR_Y_1;
		else if (m_nCurFloor == FLOOR_2)
			return FLOOR_Y_2;
		
		return FLOOR_Y_1;
	}

	public void ShowNewEmail()
	{
		msgBox.renderer.sharedMaterial.mainTexture = msgTt_new;
	}
	
	public void HideNewEmail()
	{
	}
	
	
	public void CreatYardSnow()
	{		
		// Setting parent keeps the world transform, so the snow object's local position, scale and
		// rotation are saved first and restored afterwards, now relative to the yard.
		GameObject Yardgo = Store.i.GetGo("other/Snow_NoSplash_Yard");
		if (Yardgo != null)
		{
			Vector3 Base_Pos		= Yardgo.transform.localPosition;
			Vector3 Base_Scale	= Yardgo.transform.localScale;
			Vector3 Base_Rotation = Yardgo.transform.localEulerAngles;
				
			Yardgo.transform.parent = yard;
			Yardgo.transform.localPosition = Base_Pos;
			Yardgo.transform.localScale = Base_Scale;
			Yardgo.transform.localEulerAngles = Base_Rotation;
		}
	}
}
