/*
 * Runs one pet dog in a Unity scene. EachUpdate runs every frame: it executes the current CmdData
 * command and lowers hunger, water, cleanliness and joy according to elapsed wall-clock minutes.
 * It also triggers toilet, sleep, sickness and baby-timer behaviour. Touch, collision and trigger
 * callbacks turn gestures and item contacts into AnimationManager requests. Care actions follow
 * three steps: a walk-to step, an apply step limited to once per second that adds to subVal, and
 * an end step where SendDogAddAttrVal reports the total to the server. StartFunc must finish
 * before EachUpdate does any work; full setup happens only on the instance whose GameObject name
 * equals characterName, and Think and ParentBds read through the BaseDogScript on the anim object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BaseDogScript : BaseBehaviour
{
    /// <summary>
    /// Item the dog is currently heading for or using, such as a food pot, water pot, ball, frisbee
    /// or wash item. Assigning this field directly, as PlayWash does, skips the hand-off done by
    /// the TargetItem setter.
    /// </summary>
    public Transform targetItem;
    public Transform TargetItem
    {
        get { return targetItem; }
        // When a different value replaces a non-null target (null counts as different), the old
        // item is told to change state, but only if its DogTf still points at this dog.
        set
        {
            if (targetItem != null && targetItem != value)
            {
                this.preItem = this.targetItem.GetComponent<ItemBase>();
                if (this.preItem.DogTf == this.transform) this.preItem.ChangeState();
            }
            targetItem = value;
        }
    }

    private BagItem tmpData;
    /// <summary>
    /// Bag entry behind the current target. Its std values (addVal, subVal, addType, maxVal) drive
    /// every care step, and its num is the remaining stock.
    /// </summary>
    public BagItem targetData
    {
        get { return tmpData; }
        set { tmpData = value; }
    }
    BaseDogScript parentBds;
    public BaseDogScript ParentBds
    {
        // Looked up once from the BaseDogScript on the anim object and cached. Trigger handling
        // writes triggerName and bedTf through it, so those values land on that script.
        get
        {
            if (parentBds == null)
            {
                parentBds = anim.transform.GetComponent<BaseDogScript>();
            }
            return parentBds;
        }   
    }

    public new GameObject GetThink()
    {
        return think;
    }
    /// <summary>
    /// Reads always go to the BaseDogScript on the anim object, while writes set this instance's
    /// field. When both are the same component the bubble is simply shared.
    /// </summary>
    public new GameObject Think
    {
        get
        {
            return anim.GetComponent<BaseDogScript>().GetThink();
        }
        set
        {
            think = value;
        }
    }

    /// <summary>
    /// Running total of item units used, or touches counted, during the current care action.
    /// SendDogAddAttrVal reports it to the server and resets it to 0.
    /// </summary>
    public int subVal = 0;
    /// <summary>
    /// Set once CheckInitState has got past its guide and PvP early returns.
    /// </summary>
    public bool isInitState = false;
	
	public Transform bedTf;
	public Vector3 bedPos;
	public DogSkin skin=null;

	public new int callIdx=-1;
    public float preClickTime = Time.time;

    /// <summary>
    /// Wall-clock time of the last attribute decay tick. Resetting it to now on each tick throws
    /// away any minutes left over below one decay unit.
    /// </summary>
    DateTime lastUpdateTime;
    float lastAddTime;
    float shakeHeadTime, normalTime;
    float preSetNormalTime;
    bool shited;
    bool howlFlg;
    float howlTime;

    Transform tfBackFly;

    GameObject think;
    DateTime preChkBaby;

    Transform reqTrans, shadowTrans;

    /// <summary>
    /// started blocks a second full StartFunc. first makes EachUpdate do its one-time setup on the
    /// first frame after the game has been entered.
    /// </summary>
    bool first = false, started = false;

    /// <summary>
    /// Static, so the first dog to start builds the heart cursor and every dog shares it.
    /// </summary>
    private static GUITexture touchHeart;

    /// <summary>
    /// Baseline for the toilet roll: LashiSaniao turns the minutes since this time into a growing
    /// chance.
    /// </summary>
    DateTime preShitDateTime;
    double preShitTimes;
    float shitProb;
    GameData gameData;
    CmdData cmdData;

    public bool giftDog = false;
    Transform mouthCubeTf;
    public Transform MouthCubeTf
    {
        get
        {
            return mouthCubeTf;
        }
        set
        {
            mouthCubeTf = value;
        }
    }

    public Transform DogSickBar;
    public Transform DogAddValTf;

    /// <summary>
    /// Real-time gap before the next back_fly roll. prePlayFlyTime starts far in the past, so the
    /// first PlayFly check passes at once.
    /// </summary>
    private float randPlayFlyTime = 0;
    private float prePlayFlyTime = -9999;
    private bool thinkResetPos = false;
    public GUITexture guiBaby;

    public ParkDog pDog;
    bool isParkGo;
    public SportDog sDog;
    float genCoinTime;
    float preLs, preSn;
    private float ballTime;
    public DateTime sickSleepTime;
    GameObject zzzGO;
    private float bubbleTime;
    private float preSitBarkTime;
    private float preSitItch;

    /// <summary>
    /// Static bubble lists shared by all dogs. paopaoList holds the bubbles made by CleanDO and
    /// paopaoList2 the rising bubbles made by PlayWash; ClearPaopao empties both.
    /// </summary>
    static List<GameObject> paopaoList;
    static List<GameObject> paopaoList2;
    bool isAlert;
    float washStateTime;
    float createPaopao2;
    DateTime checkSickTime;

    float preChkTime;

    public string triggerName;
	
    public ItemBase preItem;
    public ItemBase frisbeeItem;

    /// <summary>
    /// Maps an animation layer to the face clip kept on that layer, so ChangeFace can zero the old
    /// clip and FreshFace can re-enable the kept ones.
    /// </summary>
    private Dictionary<int, string> nowFace = new Dictionary<int, string>();

    float runTime;
    bool fllowFlag;

    private bool checkInitState = false;

    protected bool touchFlag;
    private float preTouchTime;
    /// <summary>
    /// Static list of the floating care effects spawned during a long touch. It is capped at three
    /// and emptied by GCTouchCareList.
    /// </summary>
    private static List<GameObject> touchCareList;

    public override void StartFunc()
    {
        base.StartFunc();
        // Data is looked up on every call, before the name and started checks, so every copy of
        // the script ends up with GameData and CmdData references.
        if (gameData == null)
        {
            gameData = DataFactory.GetData<GameData>(characterName);
        }
        if (cmdData == null)
        {
            cmdData = DataFactory.GetData<CmdData>(characterName);
        }
        // Only the instance whose GameObject name equals characterName goes on to build helpers
        // and timers.
        if (!name.Equals(characterName))
        {
            return;
        }
        if (started)
        {
            return;
        }
        // Ensures the thought bubble exists before anything can call ShowThink or HideThink.
        InitThinkGo();
        if (shadowTrans == null)
        {
            // The shadow is a separate object on the dog's layer; EachUpdate moves it under the
            // dog every frame.
            shadowTrans = Store.i.GetGo("other/fbx/shadow", this).transform;
            shadowTrans.position = transform.position;
            shadowTrans.gameObject.layer = transform.gameObject.layer;
        }
        if (touchHeart == null)
        {
            // Built once and hidden; FingerTouchBegin shows it and FingerEndAndCancelCommon hides
            // it again.
            touchHeart = Tool.BldGuiTt(Store.i.GetRes<Texture>("ui/touch_heart"), Global.i.tempTier, "Resources/ui/touch_heart");
            Tool.DepthComp(0f, touchHeart);
            Tool.ActComp(false, touchHeart);
        }
        if (MouthCubeTf == null)
        {
            MouthCubeTf = GameUtils.FindTransform(transform, "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/FrisbeeCube");
        }
        // An empty stored date is replaced with the current date, so a first run starts the toilet
        // timer at zero minutes.
        if (CommonUtils.IsEmpty(ItemManager.preShitDate))
        {
            ItemManager.preShitDate = GameUtils.GetDftFormatDate();
        }
        preShitDateTime = CommonUtils.DateParse(ItemManager.preShitDate);
        preShitTimes = DateTime.Now.Subtract(preShitDateTime).TotalMinutes;
        // Sickness, decay and baby timers all start from now, so no catch-up decay happens on
        // start.
        checkSickTime = DateTime.Now;
        lastUpdateTime = DateTime.Now;
        preChkBaby = DateTime.Now;
        InitFaceLayer();
        first = true;
        started = true;
        if (tfBackFly == null)
        {
            tfBackFly = transform.FindChild("dress/back_fly");
        }
        // Only the first StartFunc of this component chooses the starting state; UpdActive can run
        // CheckInitState again later.
        if (!checkInitState)
        {
            CheckInitState();
            checkInitState = true;
        }
    }

    /// <summary>
    /// Plays the back_fly accessory animation at random real-time intervals of 10 to 30 seconds. A
    /// roll below 25 enables it at weight 0; every other roll enables it at weight 1. If the
    /// back_fly child is missing or inactive, the next roll waits 120 seconds.
    /// </summary>
    private void PlayFly()
    {
        if (Time.realtimeSinceStartup - prePlayFlyTime < randPlayFlyTime)
        {
            return;
        }
        prePlayFlyTime = Time.realtimeSinceStartup;
        if (tfBackFly == null || !tfBackFly.gameObject.activeSelf)
        {
            randPlayFlyTime = 120;
            return;
        }
        randPlayFlyTime = CommonUtils.GetRandom(10, 30);
        int r = CommonUtils.GetRandomInt(0, 100);
        if (r < 25)
        {
            AnimationState animationState = animation["back_fly"];
            if (animationState != null)
            {
                animationState.weight = 0;
                animationState.enabled = true;
            }
        }
        else if (r < 50)
        {
            AnimationState animationState = animation["back_fly"];
            if (animationState != null)
            {
                animationState.weight = 1;
                animationState.enabled = true;
            }
        }
        else if (r < 75)
        {
            AnimationState animationState = animation["back_fly"];
            if (animationState != null)
            {
                animationState.weight = 1;
                animationState.enabled = true;
            }
        }
        else
        {
            AnimationState animationState = animation["back_fly"];
            if (animationState != null)
            {
                animationState.weight = 1;
                animationState.enabled = true;
            }
        }
    }

	/// <summary>
	/// Shows the shadow again and re-chooses the dog's starting animation.
	/// </summary>
	public void UpdActive(bool flag){
		Tool.ActComp(true, shadowTrans);
		CheckInitState();
	}

    /// <summary>
    /// Creates the thought bubble under the head's ReqCube only while Think reads null, centres it
    /// on that bone and hides it. reqTrans is assigned only here, and PopZZZ does nothing while
    /// reqTrans is null.
    /// </summary>
    private void InitThinkGo()
    {
        if (Think == null)
        {
            reqTrans = this.transform.Find("Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/ReqCube");
            Think = Store.i.GetGo("other/think", reqTrans);
            Think.transform.localPosition = Vector3.zero;
            Tool.ActGo(false, Think);
        }
    }

    private void InitFaceLayer()
    {
        // The pet type is lower-cased to match the keys of CmdBase.startInitDict.
        string petType = gameData.TypeStr.ToLower();
        foreach (CmdBaseData cmdBaseData in CmdBase.startInitDict[petType])
        {
            SetAnimLayer(cmdBaseData);
        }
    }

    /// <summary>
    /// Follows the chain command, then behaviour, then animation name, and enables that clip
    /// looping in Blend mode on the command's layer at weight 0. The clip therefore plays unseen
    /// until ChangeFace or FreshFace raises its weight. A missing clip is skipped. When AddMixTf
    /// names a child bone, the clip is limited to that bone, and to its children too when OptChild
    /// is true.
    /// </summary>
    private void SetAnimLayer(CmdBaseData cmdBaseData)
    {
        BehavBaseData behavBaseData = BehavBase.GetBehavBaseData(cmdBaseData.behav);
        AnimBaseData animBase = AnimBase.GetAnimBaseData(behavBaseData.Anim);
        AnimationState animEye = animation[animBase.BehavBase];
        if (animEye == null) return;
        animEye.blendMode = AnimationBlendMode.Blend;
        animEye.layer = cmdBaseData.layer;
        animEye.wrapMode = WrapMode.Loop;
        animEye.weight = 0;
        animEye.enabled = true;
        Transform tmpTrans = transform.Find(cmdBaseData.AddMixTf);
        if (tmpTrans != null)
        {
            animEye.AddMixingTransform(tmpTrans, cmdBaseData.OptChild);
        }
    }

    /// <summary>
    /// Called with the state being left. Leaving any touch state reports the joy gathered so far
    /// through ClearTarget(3); leaving walk or helloRun clears the dog's queued AIFollow points.
    /// </summary>
    public void ChangeState(string nowState, string nextState)
    {
        switch (nowState)
        {
            case "touch":
            case "sit_touch":
            case "getdown_touch":
                ClearTarget(3);
                break;
            case "walk":
            case "helloRun":
                DogMgr.i.GetDog(base.name).GetComponent<AIFollow>().ClearPoints();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns the dog only if the current command or the current behaviour is flagged to rotate.
    /// Heading to food or water, it faces the target item; in every other state it faces the
    /// camera's x and z at height 0.
    /// </summary>
    private void CheckRotate()
    {
        CmdBaseData cmdBaseData = cmdData.Now.cmdBaseData;
        BehavBaseData behavBase = BehavBase.GetBehavBaseData(cmdData.NowBehav);
        if ((cmdBaseData != null && cmdBaseData.rotate)
            || ( behavBase != null && BehavBase.GetBehavBaseData(cmdData.NowBehav).Rotate))
        {
            Vector3 v3Target = Vector3.zero;
            switch (cmdData.NowState)
            {
                case "forEat":
                case "forDrink":
                    if (targetItem != null)
                    {
                        v3Target = targetItem.position;
                    }
                    break;
                default:
                    v3Target = new Vector3(Global.i.actCamera.position.x, 0, Global.i.actCamera.position.z);
                    break;
            }
            RotateTowards(v3Target);
        }
    }

    public void HideThinkNow()
    {
        Tool.ActGo(false, Think);
    }

    /// <summary>
    /// Runs each frame in ordinary states and keeps a visible bubble upright and attached to the
    /// head.
    /// </summary>
    private void HideThink()
    {
        if (Think.active)
        {
            Think.transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
            Think.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
            Vector3 _v3NowPos = Think.transform.position;
            // Once the bubble has sunk to 15 units above the dog floor height, thinkResetPos
            // latches and the bubble stays 10 units above its parent every frame until it is
            // hidden. Otherwise it sits exactly on its parent.
            float diff = House.i.GetDogYPos() + 15f;
            if (thinkResetPos || _v3NowPos.y <= diff)
            {
                thinkResetPos = true;
                _v3NowPos.y = diff;
                Think.transform.position = Think.transform.parent.position + new Vector3(0, 10f, 0);
            }
            else
            {
                Think.transform.localPosition = Vector3.zero;
            }
            // A bubble is hidden 20 seconds after bubbleTime was last stamped by ShowThink,
            // AIBubble or PopReqPao.
            if (Time.time - bubbleTime > 20f)
            {
                Tool.ActGo(false, Think);
            }
        }
        else
        {
            // Clearing the latch while the bubble is hidden lets the next bubble start on its
            // parent again.
            thinkResetPos = false;
        }
    }

    /// <summary>
    /// Puts the dog at the stored bedPos and turns it to 90 degrees about the y axis.
    /// </summary>
    private void SetBedPos()
    {
        GameUtils.GetGotoBedPoint(characterName);
        this.transform.position = bedPos;
        this.transform.eulerAngles = Vector3.up * 90;
    }

    /// <summary>
    /// Chooses the dog's opening animation in priority order. A stored sick-sleep date puts it in
    /// bed in sickSleep. Sleep hours in the player's own room put it to sleep. Sickness sends it to
    /// bed. Otherwise it greets with RandomHelloRunOrWalk once the game has been entered. A choice
    /// is made only for the player's own dog, or for any dog outside the player's room.
    /// </summary>
    private void CheckInitState()
    {
        if (TaskManager.IsOnGuide) return;

        // pvp
        if (ClientBattleManager.i.IsInPvpMode)
        {
            return;
        }

		if (gameData.UserId == DataFactory.MyUserId || !Global.i.IsMyRoom) 
		{
			if (!CommonUtils.IsEmpty(gameData.dateSleep))
			{
				SetBedPos();
				AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sickSleep");
			}
			else if (Global.i.IsMyRoom && Global.i.loc == Locale.Room
				&& DateTime.Now.Hour >= Constants.sleepStartHour && DateTime.Now.Hour < Constants.sleepEndHour)
			{
				// Skipped when the dog is already asleep, so the sleep animation is not restarted.
				if (cmdData.NowState != "sleep")
				{
					SetBedPos();
					AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sleep");
				}
			}
			else if (gameData.IsSick)
			{
				AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "gotobed");
			}
			else if (!Global.i.isEnterGame)
			{
				Debug.Log("is not enter game yet and refuse to play hello_run animation");
			}
			else
			{
				RandomHelloRunOrWalk();
			}
		}
		// Marked done even when no branch played anything, but not after the guide or PvP early
		// returns.
		isInitState = true;
    }

    /// <summary>
    /// The selected dog's shadow uses shadow2; all other dogs use the plain shadow texture.
    /// </summary>
    public void FreshShadow(bool main)
    {
        if (main)
        {
            shadowTrans.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/shadow2");
        }
        else
        {
            shadowTrans.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/shadow");
        }
    }

    /// <summary>
    /// Per-frame driver. It clamps the position, does one-time setup, and updates the baby timer,
    /// face, shadow, facing and effects. It then runs the current command and, unless the command
    /// consumed the frame, applies attribute decay and sleep checks on whole decay units of elapsed
    /// minutes.
    /// </summary>
    public void EachUpdate()
    {
        // Keeps the dog on a valid position before anything else in this frame reads it.
        Vector3 pos = GameUtils.GetValidPos(transform.position);
        transform.position = pos;
        if (this.transform == null)
        {
            GameObject.Destroy(this);
            return;
        }
        // Only the started instance named after the character continues, and nothing more happens
        // until the game has been entered.
        if (!started || !name.Equals(characterName))
        {
            return;
        }
        if (!Global.i.isEnterGame) return;
        // One-time setup on the first entered frame. In PvP mode first stays true, so this block
        // retries every frame and the rest of EachUpdate is skipped.
        if (first)
        {
            if (ClientBattleManager.i.IsInPvpMode)
            {
                return;
            }
            GetComponent<CursorHit>().isGo = true;
            first = false;
            GameData dogGd = DataFactory.GetData<GameData>(characterName);
            // The starting state is re-chosen only for the player's own dog in the player's room,
            // and not during guide steps 1 and 2.
            if (Global.i.IsMyRoom && dogGd != null && dogGd.UserId == DataFactory.MyUserId &&
                !TaskManager.IsCurrentGuide(1) &&
                !TaskManager.IsCurrentGuide(2))
            {
                CheckInitState();
            }
            
            ChangeFace(gameData);
            MobileNative.i.ClearPushMsgAll();
            PushMsgs();
            CheckBaby(true);
            // The player's selected dog gets shadow2 and the selected dog of another user gets
            // shadow3, the same textures SetNowSlt applies.
            if (dogGd.UserId == DataFactory.MyUserId)
            {
                if (DogMgr.mySltName == characterName)
                {
                    shadowTrans.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/shadow2");
                }
            }
            else
            {
                if (DogMgr.tarSltName == characterName)
                {
                    shadowTrans.renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/shadow3");
                }
            }
        }

        // During guide task 10003 the pointer hand hovers at a fixed offset from the dog, and the
        // guide text is placed at the hand's screen point.
        if (TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10003"))
        {
            ItemManager.HandTf.transform.position = this.transform.position + new Vector3(-10, 10, 15);
            Vector3 pos1 = GameUtils.WorldToScreenPoint(ItemManager.HandTf.transform.position);
            if (GuideUI.i != null)
            {
                GuideUI.i.ShowDes(LocalLang.TaskConst.TASK_TOUCH_DES, pos1);
            }
        }

        // Called every frame; CheckBaby itself limits real changes to once per minute.
        CheckBaby(false);

        FreshFace();

        // The shadow sits 0.2 units above the dog and stays flat whatever way the dog faces.
        shadowTrans.position = transform.position + new Vector3(0, 0.2f, 0);
        shadowTrans.transform.eulerAngles = Vector3.zero;
        CheckRotate();

        InterPopAddTf();
        PlayFly();
        // Records the state before DoAction runs. The returned status then decides which of the
        // later steps run.
        nowCmdB = cmdData.NowState;
        CmdRetState status = cmdData.Now.DoAction();
        // In dress, park and ball states and in the Sport scene, bubbles, touch effects and the
        // thought bubble are cleared, and AITime is refreshed every frame. As a result, no idle
        // timeout, decay, bubble or sleep check happens there.
        if ("dress".Equals(cmdData.NowState) || "park".Equals(cmdData.NowState) || "parkWalk".Equals(cmdData.NowState) 
            || "playBall".Equals(cmdData.NowState) || "playBallAct".Equals(cmdData.NowState) || Global.i.loc == Locale.Sport)
        {
            ClearPaopao();
            GCTouchCareList();
            if (Think.active)
            {
                Think.SetActiveRecursively(false);
            }
            cmdData.AITime = Time.time;//超时时间也不进行累计
            return;
        }

        HideThink();
        // For commands whose base type is not "1", an expired AI timer sets AITime to 0 and
        // returns the dog to standing.
        if ("1".Equals(cmdData.NowCmdBaseData.Type) == false)
        {
            if (cmdData.IsCrossAITime)
            {                
                cmdData.AITime = 0;
                DogMgr.i.DogStand(anim.transform);
            }
        }

        // Keeps the dog from sinking below the house floor height.
        if (transform.position.y < House.i.GetDogYPos())
        {
            transform.position = new Vector3(transform.position.x, House.i.GetDogYPos(), transform.position.z);
        }
        // lastAddTime feeds CanAddValue, which spaces care increments at least one second apart.
        if (status.addFlag)
        {   
            lastAddTime = Time.time;
        }
        if (status.setAITime)
        {
            cmdData.AITime = Time.time;
        }

        // A command that reports doFlag owns this frame, so decay, bubbles and sleep checks wait.
        if (status.doFlag) return;

        
        // pullTime is the number of minutes per one-point drop, read from the per-size table by
        // scaleLvl. Sleeping states use entry 0 instead.
        float pullTime = Constants.DOG_SUB_VAL_PER_MIN[gameData.scaleLvl];
        switch (cmdData.NowState)
        {
            case "sickSleep":
            case "sleep":
                pullTime = Constants.DOG_SUB_VAL_PER_MIN[0];
                break;
            default:
                break;
        }
        DateTime now = DateTime.Now;
		// AIBubble runs on every frame that gets this far and limits itself to once every 60
		// seconds.
		AIBubble();
        double timeSecond = now.Subtract(lastUpdateTime).TotalMinutes;

		float mins = (float)timeSecond;
		float unitSubVal = pullTime;

		// Example: with a unit of 2 minutes and 5.3 minutes elapsed, each Check method subtracts
		// floor(5.3 / 2) = 2 points, and lastUpdateTime moves to now, dropping the remaining 1.3
		// minutes. Below one unit the method returns here, so SleepWake and SleepChk also run only
		// on decay ticks.
		if(mins < unitSubVal)
			return;
		else
		{
			HowlFunc();
			LashiSaniao();
			CheckHungry(mins, unitSubVal);
			CheckWater(mins, unitSubVal);
			CheckClean(mins, unitSubVal);
			CheckJoyful(mins, unitSubVal);
            CheckIllness();
			// Only the player's own dog has its new values written to the local cache.
			if(DataFactory.IsMy(gameData.UserId))
			{
				CacheMng.i.SaveVal(gameData.cacheTable,"dd",gameData.dogId);
			}
			lastUpdateTime = now;
		}
        SleepWake();
        SleepChk();
    }

    /// <summary>
    /// In the player's room at the Room location, only the player's own dog can open the baby
    /// dialog. Elsewhere the player's own dog is refused with alert 10146, and another dog needs
    /// InterMng to allow a baby for its key, or alert 10134 is shown. Passing these checks asks for
    /// confirmation and runs OkFunc on OK.
    /// </summary>
    public void ClickAlertBaby() {
		if(Global.i.IsMyRoom && Global.i.loc==Locale.Room)
		{
			if(gameData.UserId!=DataFactory.MyUserId){
				return;
			}
		}else{
			if(gameData.UserId==DataFactory.MyUserId){
				MsgConfirmUI.i.Alert("10146");
				return;
			}
			if(!InterMng.Instance.CanCreateBaby(gameData.key)){
				MsgConfirmUI.i.Alert("10134");
				return;
			}
		}
		MsgConfirmUI.i.Alert(true, OkFunc, null, "10128");
	}
	/// <summary>
	/// Opens the baby UI and asks the server for parent data: by the dog's own dogId in the
	/// player's room, or by the stored parent pair when visiting. The baby icon is then hidden.
	/// </summary>
	private void OkFunc(object param){
		if (Global.i.IsMyRoom) {
			BabyUI.OpenUI(4);//直接点击自己宠物，使用自己宠物的信息
			InterMng.Instance.SendMsg("104", "di", gameData.dogId);//查询双亲信息
		} else {
			InterData p=InterMng.Instance.GetBabyParentData(gameData.key);
			BabyUI.OpenUI(4, p);
			InterMng.Instance.SendMsg("104", "tu",p.targetUserId, "di",p.dogId, "tdi",p.tDogId);//查询双亲信息
		}
		Tool.ActComp(false, guiBaby);
	}
    /// <summary>
    /// babyTime counts the minutes still to go. Above 4320 nothing happens. At 0 or below, a born
    /// icon is kept over the dog. In between, a bar fills as the count falls. Only the player's own
    /// dog, or any dog in the Room or Yard, is handled.
    /// </summary>
    public void CheckBaby(bool first)
    {
		if (gameData.UserId != DataFactory.MyUserId && Global.i.loc != Locale.Room && Global.i.loc != Locale.Yard) {
			return;
		}
        if (gameData.babyTime > 4320)//大于3天停止一切操作
        {
            return;
        }
        if (gameData.babyTime <= 0)
        {
            if (DogSickBar != null && DogSickBar.gameObject.active)
            {
                ShowBabyBar(false);
            }
            // The born icon is created once and registered with TepmUI under the character name.
            if (guiBaby == null)
            {
                guiBaby = Tool.BldGuiTt(Store.i.GetRes<Texture>("ui/r_b_born"), Global.i.tempTier, "Resources/ui/r_b_born");
                TepmUI.i.AddGUITt(characterName, guiBaby);
            }
            // The icon follows the dog's screen point, 20 pixels left and 50 pixels above,
            // converted through Tool.PerScrnH and Tool.PerScrnV.
            Vector3 sp = GameUtils.WorldToScreenPoint(transform.position);
            Vector3 pos = guiBaby.transform.position;
            pos.x = Tool.PerScrnH(sp.x - 20f);
            pos.y = Tool.PerScrnV(sp.y + 50f);
            guiBaby.transform.position = pos;
            return;
        }

        if (DogSickBar != null && DogSickBar.gameObject.active)
        {
            DogSickBar.position = transform.position + Vector3.up * 40;
        }
        // After the first call the count changes at most once per minute of wall-clock time. While
        // hunger, water and cleanliness are all above 0, the whole minutes come off babyTime;
        // otherwise they add up in stopAllTime.
        if (!first)
        {
            double m = DateTime.Now.Subtract(preChkBaby).TotalMinutes;
            if (m < 1) return;
            preChkBaby = DateTime.Now;
            if (gameData.Hunger > 0 && gameData.Water > 0 && gameData.Clean > 0)
            {
                gameData.babyTime -= Mathf.FloorToInt((float)m);
            }
            else
            {
                gameData.stopAllTime += Mathf.FloorToInt((float)m);
                // After 1500 neglected minutes the player is alerted and stopAllTime resets.
                // babyTime becomes 4321, past the 4320 cut-off, so later calls return at once. The
                // server is then sent d with cmd 3.
                if (gameData.stopAllTime >= 1500)
                {
                    MsgConfirmUI.i.Alert("10142", gameData.Name);
                    gameData.stopAllTime = 0;
                    gameData.babyTime = 4321;

                    GameUtils.SendMsg("d", "3");
                    return;
                }
            }
        }

		if(!Global.i.isEnterGame)return;
        ShowBabyBar(true);
        // The bar fill is the share of 4320 minutes already used: babyTime 1080 gives (4320 −
        // 1080) / 4320 = 0.75. Nothing is shown until the game has been entered.
        DogSickBar.Find("health_line").localScale = new Vector3(1.0f * (4320 - gameData.babyTime) / 4320f, 1, 1);
    }

    /// <summary>
    /// Shows or hides the shared bar and, when showing, switches its icon to the born icon.
    /// </summary>
    public void ShowBabyBar(bool visible)
    {
        BarAct(visible);
        if (visible)
        {
            DogSickBar.Find("health_heart").renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/born_icon");
        }
    }

    /// <summary>
    /// Reuses the same bar for health, switches its icon and places it 20 units above the dog.
    /// </summary>
    public void ShowSleepBar(bool visible)
    {
        BarAct(visible);
        if (visible)
        {
            DogSickBar.Find("health_heart").renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/health_icon");
            DogSickBar.position = transform.position + Vector3.up * 20;
        }
    }

    /// <summary>
    /// Hiding a bar that was never made does nothing. Showing it creates the bar on first use under
    /// the dog tier, 20 units above the dog. Each call straightens the bar and resets its line
    /// texture.
    /// </summary>
    void BarAct(bool visible) {
        if (!visible && DogSickBar == null)
        {
            return;
        }
        if (DogSickBar == null)
        {
            DogSickBar = Store.i.GetGo("other/health_bar", this).transform;
            DogSickBar.parent = Global.i.dogTier;
            DogSickBar.position = transform.position + Vector3.up * 20;
		}
		DogSickBar.eulerAngles = Vector3.zero;
		DogSickBar.Find("health_line").renderer.material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/health_bar_line");
		Tool.ActComp(visible, DogSickBar);
	}

    /// <summary>
    /// True only outside the guide, for the dog keyed by the room owner's user id (the player in
    /// the own room, the visited user elsewhere), at the Room location, not already asleep, and
    /// within the sleep hours.
    /// </summary>
    public bool SleepCondition()
    {
        DateTime now = DateTime.Now;
        if (!TaskManager.IsOnGuide)
        {
            if ((Global.i.IsMyRoom && characterName == DataFactory.MyUserId) || (!Global.i.IsMyRoom && characterName == DataFactory.VisitUserId))
            {
                if (Global.i.loc == Locale.Room && cmdData.NowState != "sleep" && now.Hour >= Constants.sleepStartHour && now.Hour < Constants.sleepEndHour)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// During sleep hours, a sick or sofa-sitting dog falls asleep in place, while any other state
    /// first goes to bed. Outside those hours a sleeping dog is stood up.
    /// </summary>
    void SleepChk() {
        
        DateTime now = DateTime.Now;
        if (SleepCondition())
        {
            switch (cmdData.NowState)
            {
                case "sick":
                case "safa_sit":
                    AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sleep");
                    break;
                default:
                    AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "gotobed");
                    break;
            }
        }
        else if (cmdData.NowState == "sleep")
        {
            if ((now.Hour < Constants.sleepStartHour || now.Hour >= Constants.sleepEndHour))
            {
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "stand");
            }
        }
    }

    /// <summary>
    /// In the player's room the dog just stands. When visiting, it walks to a point offset by (20,
    /// 0, −30) from the other dog, or does nothing if there is no other dog.
    /// </summary>
    public void FollowTarget()
    {
        if (Global.i.IsMyRoom)
        {
            DogMgr.i.DogStand(anim.transform);
        }
        else
        {
            Transform anotherDog = DogMgr.i.GetAnotherDog(characterName);
            if (anotherDog == null) return;
            GetComponent<AIFollow>().MoveTowards(anotherDog.position + new Vector3(20, 0, -30));
		}
    }
    public void ChgCurrAnimSpeed(float speed) {
        AnimationManager.GetInstance(characterName).ChgSpeed(anim, speed);
    }

    /// <summary>
    /// Resets isParkGo so that the next ParkGo starts parkWalk again.
    /// </summary>
    public void ParkStand()
    {
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "park");
        isParkGo = false;
    }

    public void BattleStand()
    {
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "park");
    }

    /// <summary>
    /// parkWalk starts only on the first call after ParkStand; every call sets the animation speed
    /// to freq.
    /// </summary>
    public void ParkGo(float freq)
    {
        if (!isParkGo)
        {
            isParkGo = true;
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "parkWalk");
        }
        ChgCurrAnimSpeed(freq);
    }

    public void SportStand()
    {
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "race_stand");
    }

    /// <summary>
    /// Entering the run switches the state to Go unless the race end is reached, and restarts
    /// race_run. Every call then updates the speed.
    /// </summary>
    public void SportGo(float speed)
    {
        if (sDog.state != SportState.Go)
        {
            if (!sDog.IsEndOver())
            {
                sDog.state = SportState.Go;
            }
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "race_run");
        }
        SportGoFreq(speed);
    }

    /// <summary>
    /// Animation speed scales with run speed: a speed of 100 plays at 1.5 times normal speed.
    /// </summary>
    public void SportGoFreq(float speed)
    {
        ChgCurrAnimSpeed(0.015f * speed);
    }

    /// <summary>
    /// Stretches race_jump to last the given time: a 1.2-second clip with a time of 0.6 plays at
    /// speed 2.
    /// </summary>
    public void SportJump(float time)
    {
        float clipLen = this.anim["race_jump"].length;
        float speed = clipLen / time;
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "race_jump", speed);
        sDog.state = SportState.Jump;
    }

    /// <summary>
    /// The speed comes from the race_down_start clip length. The dog stands first, then plays
    /// race_down and is marked as falling.
    /// </summary>
    public void SportFall(float time)
    {
        float clipLen = this.anim["race_down_start"].length;
        float speed = clipLen / time;
        this.SportStand();
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "race_down", speed);
        sDog.state = SportState.Fall;
    }

    /// <summary>
    /// After a jump or a fall, the sport dog reverts and the run resumes at its current speed.
    /// </summary>
    public void EndSportJump()
    {
        sDog.Revert();
        this.SportGo(sDog.currS);
    }

    public void EndSportPreFall()
    {
    }

    public void EndSportPostFall()
    {
        sDog.Revert();
        this.SportGo(sDog.currS);
    }

    /// <summary>
    /// Drops a coin at most once every 3 seconds from a daily budget kept in player prefs. The
    /// budget starts at 4000 when nothing is stored or on a new day of the year. Each drop lowers
    /// both user.maxMoney and the budget by the coin's ParVal; the budget is clamped at 0 and saved
    /// with today's date.
    /// </summary>
    void GenCoin()
    {
        if (Time.time - genCoinTime < 3f) return;
        UserData user = DataFactory.MyUserData;
        genCoinTime = Time.time;
        string coinDate = string.Empty;
        int coinVal = 4000;
        if (Tool.HasPrefs("dogMoneyDate"))
        {
            coinDate = Tool.GetStrPrefs("dogMoneyDate");
            coinVal = Tool.GetIntPrefs("dogMoneyVal");
        }

        DateTime preD = DateTime.Now;
        if (!CommonUtils.IsEmpty(coinDate))
        {
            preD = CommonUtils.DateParse(coinDate);
            if (DateTime.Now.DayOfYear != preD.DayOfYear)
            {
                coinVal = 4000;
                Tool.SetPrefs("dogMoneyVal", coinVal);
                Tool.SetPrefs("dogMoneyDate", CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd"));
            }
        }

        if (coinVal > 0)
        {
            Coin coin = ItemFactory.DropCoin(transform.position, true);
            if (coin != null)
            {
                coin.itemName = "dog";
                user.maxMoney -= coin.ParVal;
                SoundManager.Instance.PlaySound("drop_money_one", false);
                coinVal -= coin.ParVal;
                if (coinVal < 0) coinVal = 0;
                Tool.SetPrefs("dogMoneyVal", coinVal);
                Tool.SetPrefs("dogMoneyDate", CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd"));

            }
        }
    }

    /// <summary>
    /// Random toilet behaviour, called on decay ticks. In the Yard any dog takes part while iDog
    /// exists. Elsewhere only a dog outside the player's own room whose name matches MyGameData.key
    /// takes part.
    /// </summary>
    private void LashiSaniao()
    {
        if ((Global.i.IsMyRoom && Global.i.loc != Locale.Yard) || DogMgr.i.iDog == null ||
            (!characterName.Equals(DataFactory.MyGameData.key) && Global.i.loc != Locale.Yard)) return;
        bool playShit = false;
        if (Time.time - preLs > 60f)
        {
            preShitTimes = DateTime.Now.Subtract(preShitDateTime).TotalMinutes;
            float per = 10f;
            if (!Global.i.IsMyRoom)
            {
                per = 20f;
            }
            // Once 20 minutes have passed since the last dropping, each 60-second check succeeds
            // with a chance of preShitTimes × per out of 10000. Example: 50 minutes with per 10
            // gives 500 in 10000, or 5%; away from the player's room per is 20, doubling the
            // chance.
            if (preShitTimes > 20 && CommonUtils.GetRandomInt(10000)
                < preShitTimes * per)
            {
                // Only an accepted shit animation spawns a dropping and resets the baseline, and
                // only iDog updates the stored date.
                if (AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shit"))
                {
                    StartCoroutine(NewBB());
                    if (characterName.Equals(DogMgr.i.iDog.name))
                    {
                        ItemManager.preShitDate = GameUtils.GetDftFormatDate();
                    }
                    preShitDateTime = DateTime.Now;
                }
                // Set even if the animation was refused, so no pee roll happens on the same check.
                playShit = true;
            }
            preLs = Time.time;
        }
        // At most every 600 seconds, and not on a check that rolled a dropping: a 20% chance of
        // peeL, 20% of peeR, otherwise nothing.
        if (!playShit && Time.time - preSn > 600f)
        {
            int r = CommonUtils.GetRandomInt(10000);
            if (r < 2000)
            {
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "peeL");
            }
            else if (r < 4000)
            {
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "peeR");
            }
            preSn = Time.time;
        }
    }

    /// <summary>
    /// Turns the dog one degree about the y axis per call.
    /// </summary>
    public void UpRotate()
    {
        transform.Rotate(new Vector3(0,1,0));
    }

    /// <summary>
    /// The position is captured before the wait, so the dropping lands where the animation began
    /// even if the dog moves. Only iDog sends the network message. The dropping appears after 60%
    /// of the shit clip, owned by the room owner's user id, and is linked back to this dog.
    /// </summary>
    private IEnumerator NewBB()
    {
        Vector3 pos = anim.transform.position;
        if (characterName.Equals(DogMgr.i.iDog.name))
        {
            JSONObject json = new JSONObject();
            json.Add("m", "sh");
            json.Add("cmd", "1");
            if (!Global.i.IsMyRoom)
            {
                json.Add("u", DataFactory.VisitUserId);
            }
            else
            {
                json.Add("u", DataFactory.MyUserId);
            }
            json.Add("px", ((int)pos.x));
            json.Add("pz", ((int)pos.z));
            GameUtils.SendMsg(json);
        }
        yield return new WaitForSeconds(anim["shit"].clip.length * 0.6f);
        string userId = DataFactory.MyUserId;
        if (!Global.i.IsMyRoom)
        {
            userId = DataFactory.VisitUserId;
        }
        Shit shit = ShitManager.CreateShit(userId, CommonUtils.GenUUID(), (int)pos.x, (int)pos.z);
        if (shit != null)
        {
            shit.DogTf = transform;
        }
    }

    /// <summary>
    /// Destroys every stored care effect from the front of the list until the list is empty.
    /// </summary>
    private void GCTouchCareList()
    {
        if (touchCareList != null && touchCareList.Count > 0)
        {
            while (touchCareList.Count > 0)
            {
                Tool.Destroy(touchCareList[0]);
                touchCareList.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Between 19:00 and 23:59, a set howlFlg is cleared once 1800 seconds have passed since
    /// howlTime.
    /// </summary>
    private void HowlFunc()
    {
        int hour = DateTime.Now.Hour;
        if (18 < hour && hour < 24 && howlFlg)
        {
            if (Time.time - howlTime > 1800)
            {
                howlFlg = false;
            }
        }
    }

    /// <summary>
    /// Goes through the TargetItem property so that the previous item is handed off, then starts
    /// the ball chase with a fresh timer.
    /// </summary>
    public void TouchBallEnd(Ball ball)
    {
        ballTime = Time.time;
        this.TargetItem = ball.transform;
        this.targetData = ball.targetData;
        AnimationManager.PlayTargetAnimation(anim.transform, "forBall");
    }

    /// <summary>
    /// Chases the ball's floor position. It gives up and stands when the target or its data is
    /// missing, when the masked nId does not equal 0x20000000, or after 120 seconds.
    /// </summary>
    public void ForBall()
    {
        if (TargetItem == null || targetData == null || (targetData.nId & 0x70000000) != 0x20000000)
        {
            DogMgr.i.DogStand(DogMgr.i.iDog);
            return;
        }
        Vector3 targetPos = targetItem.position;
        targetPos.y = House.i.GetDogYPos();
        anim.transform.GetComponent<AIFollow>().MoveTowards(targetPos);
        if (Time.time - ballTime > 120f)
        {
            DogMgr.i.DogStand(DogMgr.i.iDog);
        }
    }

    /// <summary>
    /// Creates the zzz marker once at the head cube. Each call then moves it up 0.05 units and
    /// snaps it back when it is more than 10 units away (squared distance 100).
    /// </summary>
    public void PopZZZ()
    {
        if (reqTrans == null)
        {
            return;
        }
        if (zzzGO == null)
        {
            zzzGO = Store.i.GetGo("other/fbx/zzz", this);
            zzzGO.transform.position = reqTrans.position;
        }
        zzzGO.transform.eulerAngles = Vector3.zero;
        zzzGO.transform.parent = Global.i.dogTier;
        zzzGO.active = true;
        zzzGO.transform.position = zzzGO.transform.position + new Vector3(0, 0.05f, 0);
        if ((zzzGO.transform.position - reqTrans.position).sqrMagnitude > 100f)
        {
            zzzGO.transform.position = reqTrans.position;
        }
    }
    public void HideZZZ()
    {
        if (zzzGO != null)
        {
            zzzGO.active = false;
        }
    }
    /// <summary>
    /// Destroys the floating helpers this dog created: zzz marker, health bar, add sign and baby
    /// icon.
    /// </summary>
    public void DestroyRes() {
        if (zzzGO != null)
        {
            Tool.Destroy(zzzGO);
        }
        if (DogSickBar != null)
        {
            Tool.Destroy(DogSickBar);
        }
        if (DogAddValTf != null)
        {
            Tool.Destroy(DogAddValTf);
        }
        if (guiBaby != null)
        {
            Tool.Destroy(guiBaby);
        }

    }
    /// <summary>
    /// Called while the dog sleeps off sickness. Health rises at most once per minute by
    /// floor(minutes × SICK_HEALTH_ADD): for example, 1.5 minutes at a rate of 2 adds 3. Resetting
    /// sickSleepTime to now drops the fraction of a minute.
    /// </summary>
    public void SickSleep()
    {
        PopZZZ();
        double time = DateTime.Now.Subtract(sickSleepTime).TotalMinutes;
        if (time < 1)
        {
            return;
        }
        // A dog keyed by the player's own user id uses a different sound argument from a visited
        // dog.
        if (characterName == DataFactory.MyUserId)
        {
            SoundManager.Instance.PlaySound("sleep", false, 2);
        }
        else
        {
            SoundManager.Instance.PlaySound("sleep", false, 3);
        }
        sickSleepTime = DateTime.Now;
        gameData.Health += Mathf.FloorToInt((float)time * Constants.SICK_HEALTH_ADD);
        StartCoroutine(AnimationManager.GetInstance(characterName).PlaySound(this.anim, this.cmdData));
        SendHealth("10", characterName);
        DogSickBar.Find("health_line").localScale = new Vector3(1.0f * gameData.Health / gameData.MaxHealth, 1, 1);
        // At full health the attributes are refreshed, the marker and bar are hidden, and
        // sickSleepEnd plays.
        if (gameData.Health >= gameData.MaxHealth)
        {
            Poller.i.UpdDogAttr();
            HideZZZ();
            BarAct(false);
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sickSleepEnd");
        }
    }

    /// <summary>
    /// Sends a d message with the given cmd plus the dog owner's user id and the dog id.
    /// </summary>
    public void SendHealth(string cmd, string dogKey)
    {
        GameData gd = DataFactory.GetData<GameData>(dogKey);
        GameUtils.SendMsg("d", cmd, "ui", gd.UserId, "di", gd.dogId);
    }

    bool CanAddValue()
    {
        // Care increments are allowed only when more than one second has passed since lastAddTime.
        return Time.time - lastAddTime > 1f ? true : false;
    }

    public void RotateTowards(Vector3 pos)
    {
        var dir = pos - this.transform.position;
        dir.y = 0.0f;
        // Eases toward the flat direction with factor 8 × deltaTime per frame (about 0.13 at 60
        // frames per second), then removes any tilt so only yaw remains.
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, Quaternion.LookRotation(dir), 8 * Time.deltaTime);
        this.transform.eulerAngles = new Vector3(0, this.transform.eulerAngles.y, 0);
    }

    //随机冒泡
    private int GetBubbleType(GameData gd)
    {
        // Starts at a random type, then steps through hunger, water, cleanliness and joy in turn,
        // stopping at the first whose state is not 1. Example: start 2, cleanliness state 1, joy
        // state 2 returns 3. If all four states are 1, the index wraps back to the start and the
        // random type is returned.
        int[] types = { 0, 1, 2, 3 };
        int idx = CommonUtils.GetRandomInt(types.Length);
        int result = 1;
        for (int i = 0; i < types.Length; i++)
        {
            switch (types[idx])
            {
                case 0:
                    result = gd.GetHungerState();
                    break;
                case 1:
                    result = gd.GetWaterState();
                    break;
                case 2:
                    result = gd.GetCleanState();
                    break;
                case 3:
                    result = gd.GetJoyState();
                    break;
                default:
                    break;
            }
            if (result != 1)
            {
                break;
            }
            idx = (idx + 1) % types.Length;
        }
        return types[idx];
    }

    /// <summary>
    /// Greets only in the Room or Yard: unhappy (joy state 3) or sick dogs walk quickly, all others
    /// run.
    /// </summary>
    public void RandomHelloRunOrWalk()
    {
        if (Global.i.loc != Locale.Room && Global.i.loc != Locale.Yard) { return; }
        if (gameData.GetJoyState() == 3 || gameData.IsSick)
        {
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "helloWalkQuick");
        }
        else
        {
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "helloRun");
        }
    }

    /// <summary>
    /// Stamps bubbleTime and shows the bubble at its parent at once. The icon texture is applied in
    /// the load callback, so the bubble can show before its icon arrives.
    /// </summary>
    public void ShowThink(string icon)
    {
        InitThinkGo();
        bubbleTime = Time.time;
        thinkResetPos = false;
        Think.transform.localPosition = Vector3.zero;
        Tool.ActGo(true, Think);
        Transform iconTf = Think.transform.Find("icon");
        Store.i.GetRes<Texture>(icon, (string path, object obj, object param) =>
        {
            if (iconTf != null)
            {
                iconTf.renderer.material.mainTexture = obj as Texture;
            }
        }, null);
    }

    /// <summary>
    /// Idle bubble, at most once every 60 seconds. It is skipped while busy, playing ball, or in
    /// leg-air or roll states. bubbleTime is stamped before the sick check, so a tick with no
    /// bubble still waits a full minute.
    /// </summary>
    public void AIBubble()
    {
		if ((bubbleTime != 0 && Time.time - bubbleTime < 60f) ||
			IsBusing() || 
			cmdData.NowState.Equals("playBall") || cmdData.NowState.Equals("playBallAct") ||
			cmdData.NowState.Equals("legairLoopL") || cmdData.NowState.Equals("legairLoopR") ||
			cmdData.NowState.Equals("legairL") ||cmdData.NowState.Equals("legairR") ||
			cmdData.NowState.Equals("rollLoopL") ||cmdData.NowState.Equals("rollLoopR"))
		{
			return;
		}
		bubbleTime = Time.time;
        if (SickTipMsg()) { return; }
        // When the AI timer has expired outside guide steps 1 and 2, the dog greets again.
        if (cmdData.IsCrossAITime && !TaskManager.IsCurrentGuide(1) && !TaskManager.IsCurrentGuide(2))
        {
            RandomHelloRunOrWalk();
        }
        // Only a need whose state is not 1 shows its icon, so a tick where every need is fine
        // shows nothing.
        int t = GetBubbleType(gameData);
        switch (t)
        {
            case 0:
                if (gameData.GetHungerState() != 1)
                {
                    ShowThink("icon/30110001");
                }
                break;
            case 1:
                if (gameData.GetWaterState() != 1)
                {
                    ShowThink("icon/30210001");
                }
                break;
            case 2:
                if (gameData.GetCleanState() != 1)
                {
                    ShowThink("icon/30300001");
                }
                break;
            case 3:
                if (gameData.GetJoyState() != 1)
                {
                    ShowThink("icon/20100001");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only for the player's own dog in the player's room. A sick dog gets the ill icon and a
    /// notice, and true is returned so AIBubble stops. A healthy sleeping dog gets a notice, but
    /// false is returned.
    /// </summary>
    public bool SickTipMsg()
    {
        if (!Global.i.IsMyRoom || gameData.UserId != DataFactory.MyUserId) { return false; }
        string msgHead = string.Empty;
        if (gameData.IsSick)
        {
            ShowThink("other/fbx/Textures/ill");
            switch (cmdData.NowState)
            {
                case "sickSleep":
                    // Remaining sick-sleep minutes are ceil((MaxHealth − Health) /
                    // SICK_HEALTH_ADD): a gap of 30 at a rate of 2 gives 15.
                    msgHead = MsgManager.GetMsgContent("10039", gameData.Name, Mathf.CeilToInt((gameData.MaxHealth - gameData.Health) / Constants.SICK_HEALTH_ADD).ToString());
                    NoticeUi.iNote(msgHead);
                    break;
                case "sleep":
                    msgHead = MsgManager.GetMsgContent("10015", gameData.Name);
                    NoticeUi.iNote(msgHead);
                    break;
                default:
                    msgHead = MsgManager.GetMsgContent("10015", gameData.Name);
                    NoticeUi.iNote(msgHead);
                    break;
            }
            return true;
        }
        switch (cmdData.NowState)
        {
            case "sleep":
                msgHead = MsgManager.GetMsgContent("10059", gameData.Name);
                NoticeUi.iNote(msgHead);
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Shows the most urgent unmet need, in the fixed order hunger, water, cleanliness, joy.
    /// </summary>
    public void ReCheckProp()
    {
        if (gameData.GetHungerState() != 1)
        {
            ShowThink("icon/30110001");
        }
        else if (gameData.GetWaterState() != 1)
        {
            ShowThink("icon/30210001");
        }
        else if (gameData.GetCleanState() != 1)
        {
            ShowThink("icon/30300001");
        }
        else if (gameData.GetJoyState() != 1)
        {
            ShowThink("icon/20100001");
        }
    }

    /// <summary>
    /// Picks a guide-specific icon from the current guide step or task, and stamps bubbleTime even
    /// when no step matches.
    /// </summary>
    public void PopReqPao()
    {
        if (Think == null)
        {
            return;
        }
        bubbleTime = Time.time;
        int guideStep = 0;

        if (TaskManager.IsCurrentGuide(4))
        {
            guideStep = 1;
        }
        else if (TaskManager.IsCurrentGuide(5))
        {
            guideStep = 2;
        }
        else if (TaskManager.IsCurrentGuide(7))
        {
            guideStep = 3;
        }
        else if (TaskManager.IsCurrentGuide(6) || TaskManager.IsCurrentGuide(11))
        {
            guideStep = 4;
        }
        else if (TaskManager.IsCurrentTask("10003"))
        {
            guideStep = 5;
        }
        switch (guideStep)
        {
            case 1:
                ShowThink("icon/30110001");
                break;
            case 2:
                ShowThink("icon/30210001");
                break;
            case 3:
                ShowThink("icon/30300001");
                break;
            case 4:
                ShowThink("icon/20100001");
                break;
            case 5:
                ShowThink("other/fbx/Textures/touch_care");
                break;
            case 6:
                ShowThink("icon/20210001");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts sitBark with a 60% chance. A call within 3 seconds of the previous one fails and also
    /// restarts the 3-second wait.
    /// </summary>
    public bool SitBark()
    {
        if (Time.time - preSitBarkTime < 3f)
        {
            preSitBarkTime = Time.time;
            return false;
        }
        preSitBarkTime = Time.time;
        int r = CommonUtils.GetRandomInt(1000);
        if (r < 600)
        {
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sitBark");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Limited to once every 3 seconds. The itch chance grows with the cleanliness gap, and only a
    /// dog whose clean state is not 1 itches.
    /// </summary>
    public bool SitItch()
    {
        if (Time.time - preSitItch < 3f)
        {
            preSitBarkTime = Time.time;
            return false;
        }
        preSitItch = Time.time;
        int r = CommonUtils.GetRandomInt(10000);
        // With Clean 30 and MaxClean 100 the threshold is 5000 × 70 / 100 = 3500, a 35% chance.
        if (r < 5000 * (gameData.MaxClean - gameData.Clean) / gameData.MaxClean)
        {
            if (gameData.GetCleanState() != 1)
            {
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sitItch");
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Auto care needs all four conditions: time left on the prop, machine energy above 0, care
    /// type at_3, and the auto-care switch on.
    /// </summary>
    public bool IsAutoCare()
    {
        if (DataFactory.MyUserData.prop.m_fLeftTime > 0
            && DataFactory.MyUserData.CareMachineEnergy > 0
            && DataFactory.MyUserData.prop.m_strCareType == "at_3"
            && DataFactory.MyUserData.prop.m_bAutoCare)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Removes one point per whole decay unit: 7.5 minutes at 2 minutes per unit removes 3. Under
    /// auto care for the player's own dog, the care machine loses those points instead and hunger
    /// is refilled to its maximum.
    /// </summary>
    public void CheckHungry(float preUpdateTime, float unitSubVal)
    {
        int r = Mathf.FloorToInt(preUpdateTime / unitSubVal);
        if (IsAutoCare() && gameData.UserId == DataFactory.MyUserId)
        {
            DataFactory.MyUserData.CareMachineEnergy -= r;
            gameData.Hunger = gameData.MaxHunger;
        }
        else
        {
            gameData.Hunger -= r;
        }
    }
    /// <summary>
    /// Same rule as CheckHungry, applied to water.
    /// </summary>
    public void CheckWater(float preUpdateTime, float unitSubVal)
    {
        if (IsAutoCare() && gameData.UserId == DataFactory.MyUserId)
        {
            DataFactory.MyUserData.CareMachineEnergy -= Mathf.FloorToInt(preUpdateTime / unitSubVal);
            gameData.Water = gameData.MaxWater;
        }
        else
        {
            gameData.Water -= Mathf.FloorToInt(preUpdateTime / unitSubVal);
        }
    }
    /// <summary>
    /// Same rule as CheckHungry, applied to cleanliness.
    /// </summary>
    public void CheckClean(float preUpdateTime, float unitSubVal)
    {
        if (IsAutoCare() && gameData.UserId == DataFactory.MyUserId)
        {
            DataFactory.MyUserData.CareMachineEnergy -= Mathf.FloorToInt(preUpdateTime / unitSubVal);
            gameData.Clean = gameData.MaxClean;
        }
        else
        {
            gameData.Clean -= Mathf.FloorToInt(preUpdateTime / unitSubVal);
        }
    }
    /// <summary>
    /// Same rule as CheckHungry, applied to joy.
    /// </summary>
    public void CheckJoyful(float preUpdateTime, float unitSubVal)
    {
        if (IsAutoCare() && gameData.UserId == DataFactory.MyUserId)
        {
            DataFactory.MyUserData.CareMachineEnergy -= Mathf.FloorToInt(preUpdateTime / unitSubVal);
            gameData.Joyful = gameData.MaxJoyful;
        }
        else
        {
            gameData.Joyful -= Mathf.FloorToInt(preUpdateTime / unitSubVal);
        }
    }

    public bool CanStop()
    {
        return CanStop(TargetItem);
    }

    /// <summary>
    /// True when the dog is within reach of tf, scaled by the dog's size: squared distance below
    /// 650 × scale², about 25.5 units at scale 1 and 51 at scale 2. A null tf is never in reach.
    /// </summary>
    public bool CanStop(Transform tf)
    {
        if (tf == null)
        {
            return false;
        }
        float scale = gameData.Scale;
        return (this.transform.position - tf.position).sqrMagnitude < 650f * scale * scale ? true : false;
    }

    /// <summary>
    /// Walks toward the target until CanStop holds, then stops and plays eat. It returns true on
    /// both paths.
    /// </summary>
    public bool ForEatDO()
    {
        if (!CanStop())
        {
            anim.gameObject.GetComponent<AIFollow>().MoveTowards(TargetItem.position);
            return true;
        }
        anim.gameObject.GetComponent<AIFollow>().MoveStop(true);
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "eat");
        return true;
    }

    /// <summary>
    /// Adds addVal to each attribute selected in addType (bit 1 hunger, 2 water, 4 cleanliness, 8
    /// joy). The result is true only if every selected attribute has reached its maximum. A true
    /// result from AddJoyFul counts like an attribute still below its maximum.
    /// </summary>
    bool AddData(GameData gd, int addVal, BagItem bagItem)
    {
        bool flag = true;
        gd.addCnt = 0;
        if ((bagItem.std.addType & 1) != 0)
        {
            gd.Hunger += addVal;
            flag = flag && !(gd.Hunger < gd.MaxHunger);
            // Once one selected attribute stays below its maximum, flag stays false. addCnt
            // therefore counts that attribute and every later selected one.
            if (!flag)
            {
                gd.addCnt++;
            }
        }
        if ((bagItem.std.addType & 2) != 0)
        {
            gd.Water += addVal;
            flag = flag && !(gd.Water < gd.MaxWater);
            if (!flag)
            {
                gd.addCnt++;
            }
        }
        if ((bagItem.std.addType & 4) != 0)
        {
            gd.Clean += addVal;
            flag = flag && !(gd.Clean < gd.MaxClean);
            if (!flag)
            {
                gd.addCnt++;
            }
        }
        if ((bagItem.std.addType & 8) != 0)
        {            
            bool addFlag = !gd.AddJoyFul(addVal);
            flag = flag && addFlag;
            if (!flag)
            {
                gd.addCnt++;
            }
        }
        // Example: addType 3 with hunger below its maximum gives addCnt 2 and returns false. If
        // both reach their maximum, addCnt is 0 and it returns true.
        return flag && !(gd.addCnt > 0);
    }

    /// <summary>
    /// One eating step, spaced at least a second apart. It uses the item, adds the clamped value,
    /// updates the bowl visual and ends the meal when needed.
    /// </summary>
    public bool EatDO()
    {
        if (!CanAddValue())
        {
            return false;
        }
        // UseItem returns the units actually taken; the value added is limited to that amount.
        int n = BagMgr.i.UseItem(targetData);
        int addVal = targetData.std.addVal;
        if (addVal > n) addVal = n;
        subVal += n;

        bool forceFinish = AddData(gameData, addVal, targetData);
        if (targetItem != null && targetItem.GetComponent<FoodPot>() != null)
        {
            Transform foodTf = targetItem.GetComponent<FoodPot>().food;
            // The bowl's food changes in three steps once more than 10, 20 and 30 units have been
            // used. Items whose masked nId equals 0x30140000 shrink; all others sink.
            if (subVal > 30)
            {
                if ((targetData.nId & 0x301F0000) != 0x30140000) { foodTf.localPosition = new Vector3(0, -3, 0); }
                else { foodTf.localScale = new Vector3(0.3f, 0.3f, 0.3f); };
            }
            else if (subVal > 20)
            {
                if ((targetData.nId & 0x301F0000) != 0x30140000) { foodTf.localPosition = new Vector3(0, -2, 0); }
                else { foodTf.localScale = new Vector3(0.7f, 0.7f, 0.7f); };
            }
            else if (subVal > 10)
            {
                if ((targetData.nId & 0x301F0000) != 0x30140000) { foodTf.localPosition = new Vector3(0, -1, 0); }
                else { foodTf.localScale = new Vector3(1, 1, 1); };
            }

        }
        // Experience equals addVal × addCnt, so an item that filled every selected attribute
        // (addCnt 0) gives none.
        ItemFactory.CreateExp(this.transform.position, addVal * gameData.addCnt, gameData);
        // The meal ends when nothing was taken, stock runs out, less than a full std.subVal was
        // taken, or every selected attribute is full.
        if (n <= 0 || targetData.num <= 0 || n < targetData.std.subVal || forceFinish)
        {
            EndEat();
        }

        return true;
    }
    /// <summary>
    /// Reports the hunger total through ClearTarget(0), removes the pot once its stock is gone,
    /// plays eatEnd and shows the next unmet need.
    /// </summary>
    private bool EndEat()
    {
        ClearTarget(0);
        // destroy bag item
        if (targetItem != null && targetData.num <= 0)
        {
            FoodPot fp = targetItem.GetComponent<FoodPot>();
            if (fp != null)
            {
                fp.GC();
            }
        }
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "eatEnd");
        ReCheckProp();
        return true;
    }

    /// <summary>
    /// Walks toward the water until CanStop holds, then stops and plays drink. It returns true on
    /// both paths.
    /// </summary>
    public bool ForWaterDO()
    {
        if (!CanStop())
        {
            GetComponent<AIFollow>().MoveTowards(TargetItem.position);
            return true;
        }
        anim.gameObject.GetComponent<AIFollow>().MoveStop(true);

        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "drink");
        return true;
    }

    /// <summary>
    /// The drinking version of EatDO. The water level sinks in the same three steps, and the drink
    /// ends on a short take, empty stock or full attributes.
    /// </summary>
    public bool WaterDO()
    {
        if (!CanAddValue())
        {
            return false;
        }
        int n = BagMgr.i.UseItem(targetData);
        int addVal = targetData.std.addVal;
        if (addVal > n) addVal = n;
        subVal += n;

        bool forceFinish = AddData(gameData, addVal, targetData);
        ItemFactory.CreateExp(this.transform.position, addVal * gameData.addCnt, gameData);
        if (targetItem != null && targetItem.GetComponent<WaterPot>() != null)
        {
            Transform waterTf = targetItem.GetComponent<WaterPot>().water;
            if (subVal > 30) { waterTf.localPosition = new Vector3(0, -3, 0); }
            else if (subVal > 20) { waterTf.localPosition = new Vector3(0, -2, 0); }
            else if (subVal > 10) { waterTf.localPosition = new Vector3(0, -1, 0); }

        }
        if (n < targetData.std.subVal || targetData.num <= 0 || forceFinish)
        {
            EndDrink();
        }
        return true;
    }

    /// <summary>
    /// Reports the water total through ClearTarget(1), removes the pot once its stock is gone,
    /// plays drinkEnd and shows the next unmet need.
    /// </summary>
    private bool EndDrink()
    {
        ClearTarget(1);
        // destroy bag item
        if (targetItem != null && targetData.num <= 0)
        {
            WaterPot wp = targetItem.GetComponent<WaterPot>();
            if (wp != null)
            {
                wp.GC();
            }
        }
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "drinkEnd");
        ReCheckProp();

        return true;
    }

    /// <summary>
    /// Joy step, spaced at least a second apart. With a toy item it uses stock while joy is below
    /// its maximum; without an item, each touch adds TOUCH_ADD_JOYFUL.
    /// </summary>
    public bool JoyfulDO(bool hasItem)
    {
        if (!CanAddValue())
        {
            return false;
        }
        if (hasItem)
        {
            // A toy whose masked nId is not 0x20000000, or a missing item, stops play.
            if (targetData == null || (targetData.nId & 0x70000000) != 0x20000000)
            {
                DogMgr.i.DogStand(anim.transform);
                return false;
            }
            // n starts at TOUCH_ADD_JOYFUL so that, when joy is already full, the end checks below
            // do not see a zero take.
            int n = Constants.TOUCH_ADD_JOYFUL;
            if (gameData.Joyful < gameData.MaxJoyful)
            {
                n = BagMgr.i.UseItem(targetData);
                int addVal = targetData.std.addVal;
                if (addVal > n) addVal = n;
                subVal += n;
                if (gameData.AddJoyFul(addVal))
                {
                    ItemFactory.CreateExp(this.transform.position, addVal, gameData);
                }
                // The gathered joy is reported whenever the joy value lands on a multiple of 10.
                if (gameData.Joyful % 10 == 0)
                {
                    SendDogAddAttrVal(3);
                }
            }

            // Play ends on an empty take, empty stock or a short take. A used-up item is removed,
            // joy is reported, and a sick dog goes back to bed instead of standing.
            if (n <= 0 || targetData.num <= 0 || n < targetData.std.subVal)
            {
                // destroy bag item
                if (targetItem != null && targetData.num <= 0)
                {
                    ItemBase ib = targetItem.GetComponent<ItemBase>();
                    if (ib != null)
                    {
                        ib.GC();
                    }
                }
                ClearTarget(3);
                if (gameData.IsSick)
                {
                    ContinueSickGetDown();
                    return false;
                }
                DogMgr.i.DogStand(anim.transform);
                ReCheckProp();
                return false;
            }
            return true;
        }
        // A touch that AddJoyFul accepts may also drop a coin from the daily budget. Every tenth
        // counted touch is reported.
        int litJoyful = Constants.TOUCH_ADD_JOYFUL;
        bool r = gameData.AddJoyFul(litJoyful);
        if (r)
        {
            GenCoin();
        }
        subVal++;
        if (subVal % 10 == 0)
        {
            SendDogAddAttrVal(3);
        }
        return true;
    }

    /// <summary>
    /// One wash step. washStateTime is refreshed by PlayWash, so more than 2 seconds without
    /// PlayWash ends the wash: a sick dog goes back to bed, any other dog stands and the rising
    /// bubbles are cleared.
    /// </summary>
    public bool CleanDO()
    {
        if (Time.time - washStateTime > 2f)
        {
            if (gameData.IsSick)
            {
                ContinueSickGetDown();
                return true;
            }
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "washStand");
            ReCheckProp();
            while (paopaoList2.Count > 0)
            {
                GameObject paopao = paopaoList2[0];
                Tool.Destroy(paopao);
                paopaoList2.RemoveAt(0);
            }
            return false;
        }

        // Adds one bubble at most once per second up to 20. When no bubble can be added, the
        // oldest is removed while more than 15 remain, so the count stays between about 15 and 20.
        if (paopaoList == null) paopaoList = new List<GameObject>();
        if (paopaoList.Count < 20 && CanAddValue())
        {
            GameObject paopao = Store.i.GetGo("other/paopao1");
            paopao.transform.parent = Global.i.itemTier;
            float diffX = CommonUtils.GetRandom(-10f, 20f);
            float diffY = CommonUtils.GetRandom(0f, 20f);
            float diffZ = CommonUtils.GetRandom(15f, 1f);
            paopao.transform.position = transform.position + new Vector3(diffX, diffY, diffZ);
            paopao.transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
            paopaoList.Add(paopao);
        }
        else if (paopaoList.Count > 15)
        {
            GameObject paopao = paopaoList[0];
            Tool.Destroy(paopao);
            paopaoList.RemoveAt(0);
        }

        // The add sign keeps floating only while cleanliness is below its maximum.
        if (gameData.Clean < gameData.MaxClean)
        {
            Tool.ActComp(true, DogAddValTf);
            PopAddTf();
        }
        else
        {
            Tool.ActComp(false, DogAddValTf);
        }

        if (!CanAddValue())
        {
            return false;
        }

        int n = BagMgr.i.UseItem(targetData);
        int addVal = targetData.std.addVal;
        // Unlike eating, subVal grows by the clamped value rather than the raw take.
        if (n < addVal) addVal = n;
        subVal += addVal;

        bool forceFinish = AddData(gameData, addVal, targetData);
        if (!forceFinish)
        {
            ItemFactory.CreateExp(this.transform.position, addVal * gameData.addCnt, gameData);
        }

        // The cleanliness-full notice is shown once per fill outside the guide; dropping below the
        // maximum re-arms it.
        if (gameData.Clean < gameData.MaxClean)
        {
            isAlert = false;
        }
        else if (!TaskManager.IsOnGuide && !isAlert)
        {
            isAlert = true;
            NoticeUi.iNote(string.Format(LocalLang.DogMsg.CLEAN_TOP, gameData.Name));
        }
        // Empty stock reports the cleanliness total through ClearTarget(2) and destroys the wash
        // item. The dog then stands, or goes back to bed if sick.
        if (targetData.num <= 0)
        {
            ClearTarget(2);

            if (TargetItem != null)
            {
                TargetItem.GetComponent<ItemBase>().GC();
                Tool.Destroy(TargetItem);
            }

            if (gameData.IsSick)
            {
                ContinueSickGetDown();
                return true;
            }
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "washStand");
            ReCheckProp();
        }
        return true;
    }

    /// <summary>
    /// Plays washEnd once more than a second has passed since the last PlayWash.
    /// </summary>
    public void WashStand()
    {
        if (Time.time - washStateTime > 1)
        {
            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "washEnd");
        }
    }
    /// <summary>
    /// Zeroes washStateTime and destroys every bubble in both static lists, which affects all dogs.
    /// </summary>
    public void ClearPaopao()
    {
        washStateTime = 0;
        if (paopaoList != null)
            while (paopaoList.Count > 0)
            {
                GameObject paopao = paopaoList[0];
                paopao.transform.parent = null;
                Tool.Destroy(paopao);
                paopaoList.RemoveAt(0);
            }
        if (paopaoList2 != null)
            while (paopaoList2.Count > 0)
            {
                GameObject paopao = paopaoList2[0];
                Tool.Destroy(paopao);
                paopaoList2.RemoveAt(0);
            }
    }

    /// <summary>
    /// Sets the wash target through the field and stamps washStateTime, which keeps CleanDO going.
    /// It then adds at most one rising bubble every 0.1 seconds, keeping only the newest 20.
    /// </summary>
    public void PlayWash(WashItem washItem)
    {
        targetItem = washItem.transform;
        targetData = washItem.targetData;
        washStateTime = Time.time;

        if (TargetItem != null)
        {
            if (paopaoList2 == null)
                paopaoList2 = new List<GameObject>();
            if (Time.time - createPaopao2 < 0.1f) return;
            createPaopao2 = Time.time;
            GameObject paopao = Store.i.GetGo("other/paopao2", Global.i.tempTier);
            float scale = CommonUtils.GetRandom(0.5f, 1f);
            paopao.transform.localScale = new Vector3(scale, scale, scale);
            paopao.transform.position = transform.position + new Vector3(CommonUtils.GetRandom(-10f, 20f),
                CommonUtils.GetRandom(0f, 10f), 20f);

            RaisePosition rp = paopao.AddComponent<RaisePosition>();
            rp.updateDelate = 0.01f;
            rp.raiseSection = new Vector2(0f, 
                1f);            
            paopaoList2.Add(paopao);
            if (paopaoList2.Count > 20)
            {
                GameObject pp = paopaoList2[0];
                Tool.Destroy(pp);
                paopaoList2.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool IllnessDO()
    {
        return false;
    }

    /// <summary>
    /// Walks to a spot 20 units beside the bed point. The spot is to the right for the player's dog
    /// when visiting and to the left otherwise. On arrival the dog plays sick if any need state is
    /// not 1; otherwise it starts sickSleep and the health timer.
    /// </summary>
    public void GotoBed()
    {
        Vector3 bedPos = GameUtils.GetGotoBedPoint(characterName);
        bedPos.y = 0;
        if (characterName == DataFactory.MyUserId && !Global.i.IsMyRoom)
        {
            bedPos.x += 20f;
        }
        else
        {
            bedPos.x -= 20f;
        }


        // The bed spot is passed through GetValidPos with a 20-unit margin before walking.
        bedPos = GameUtils.GetValidPos(bedPos, 20f);
        if ((transform.position - bedPos).sqrMagnitude > 10f)
        {

            GetComponent<AIFollow>().MoveTowards(bedPos);
        }
        else
        {
            GetComponent<AIFollow>().MoveStop(true);
            if (gameData.GetHungerState() != 1 || gameData.GetWaterState() != 1 ||
                gameData.GetCleanState() != 1 || gameData.GetJoyState() != 1)
            {
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sick");
            }
            else
            {
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sickSleep");
                sickSleepTime = DateTime.Now;
            }
        }
    }

    /// <summary>
    /// A sick-sleeping dog wakes into sick as soon as any attribute reaches 0.
    /// </summary>
    private void SleepWake()
    {
        if (cmdData.NowState.Equals("sickSleep"))
        {
            if (gameData.Hunger <= 0 || gameData.Water <= 0 || gameData.Clean <= 0 || gameData.Joyful <= 0)
            {
                AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sick");
            }
        }
    }

    /// <summary>
    /// At most once per hour. A sick dog returns true. For a healthy dog of the player's own, the
    /// server is asked with cmd 12, and false is returned meanwhile.
    /// </summary>
    public bool CheckIllness()
    {
        double m = DateTime.Now.Subtract(checkSickTime).TotalSeconds;
        if (m < 3600) return false;
        checkSickTime = DateTime.Now;
        if (gameData.IsSick)
        { return true; }
        bool b = false;
        if (gameData.UserId != DataFactory.MyUserId)
        { return b; }
        JSONObject jn = new JSONObject();
        jn.Add("m", "d");
        jn.Add("cmd", "12");
		jn.Add("ui", gameData.UserId);
        jn.Add("di", gameData.dogId);
        jn.JustAdd("dk", characterName);
        GameUtils.SendMsg(jn);
        return b;
    }

    /// <summary>
    /// Sends a sick dog back to bed and returns whether the animation was accepted. A healthy dog
    /// returns false.
    /// </summary>
    public bool ContinueSickGetDown()
    {
        if (gameData.IsSick)
        {
            return AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "gotobed");
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Walks to the return point until within about 1.4 units (squared 2), then snaps there, stops
    /// and plays fangxia. The frisbee is released only if that animation is accepted.
    /// </summary>
    public void Goback()
    {
        Vector3 goPos = GameUtils.GetGoBackPoint();
        if ((goPos - anim.transform.position).sqrMagnitude > 2)
        {

            GetComponent<AIFollow>().MoveTowards(goPos);
        }
        else
        {
            anim.transform.position = goPos;
            GetComponent<AIFollow>().MoveStop(true);
            if (AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "fangxia"))
            {
                this.StartCoroutine(FangxiaItem());
            }
        }
    }


    /// <summary>
    /// Waits half the current behaviour's clip, then releases the frisbee found by the target's
    /// name and checks the related task.
    /// </summary>
    private IEnumerator FangxiaItem()
    {
        AnimBaseData animData = AnimBase.GetAnimBaseData(BehavBase.GetBehavBaseData(cmdData.NowBehav).Anim);
        yield return new WaitForSeconds(anim[animData.BehavBase].clip.length / 2);
        if (targetItem != null)
        {
            ItemManager.GetItem<Frisbee>(targetItem.name).ReleaseAndCheckTask();
        }
    }

    /// <summary>
    /// Waits one second after runTime is first stamped, then chases the frisbee. On path 1 the dog
    /// aims at the frisbee's modify point shifted by −150 on z.
    /// </summary>
    public void FrisbeeFun()
    {
        if (runTime == 0) { runTime = Time.time; }
        if (Time.time - runTime < 1f) { return; }
        if (!fllowFlag) { fllowFlag = true; }
        if (TargetItem == null)
        {
            DogMgr.i.DogStand(transform);
            return;
        }

        Vector3 modify = targetItem.position;

        if (targetItem.GetComponent<Frisbee>().pathIdx == 1)
        {
            modify = new Vector3(0, 0, -150) + targetItem.GetComponent<Frisbee>().modify;
        }


        GetComponent<AIFollow>().MoveTowards(modify);
        // Within 3 units (squared 9) the frisbee is caught directly.
        if ((this.transform.position - targetItem.position).sqrMagnitude < 9f)
        {
            fllowFlag = false;
            CatchFrisbee();
        }

        float disX = Mathf.Abs(targetItem.position.x - this.transform.position.x);
        float disZ = Mathf.Abs(targetItem.position.z - this.transform.position.z);
        // On path 1, with the frisbee between heights 50 and 70 and within 30 units on x, a
        // jumping catch starts. Otherwise a low frisbee close on both x and z is caught on the
        // ground.
        if (targetItem.GetComponent<Frisbee>().pathIdx == 1
            && targetItem.position.y > 50f
            && targetItem.position.y < 70f && disX < 30f)
        {
            StartCoroutine(JieFrisbee());
        }
        else if (targetItem.position.y < 20f && disX < 10f && disZ < 20f)
        {
            CatchFrisbee();
        }
    }

    /// <summary>
    /// Plays jie, then calls CatchFrisbee halfway through the animation current after the switch.
    /// </summary>
    private IEnumerator JieFrisbee()
    {
        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "jie");
        string animName = cmdData.NowAnim;
        yield return new WaitForSeconds(anim[animName].clip.length * 0.5f);
        CatchFrisbee();
    }

    /// <summary>
    /// A frisbee is taken only if it is inited and nothing is already held in the mouth; it becomes
    /// the target and its fixCode is set to its name. A ball is kicked forward, and kicked sideways
    /// too when the current target is higher than its radius plus 5. Coins and experience are
    /// collected with a sound.
    /// </summary>
    public void OnCollisionEnter(Collision collision)
    {
        if (this.collider == null || collision.gameObject == null)
        {
            return;
        }
        ItemBase ib = collision.gameObject.GetComponent<ItemBase>();
        if (ib == null)
        {
            return;
        }
        if (ib is Frisbee)
        {
            int len = 0;
            if (MouthCubeTf != null)
            {
                len = MouthCubeTf.childCount;
            }

            if (!(ib as Frisbee).inited || len > 0)
            {
                return;
            }
            TargetItem = ib.transform;
            targetData = ib.targetData;
            (ib as Frisbee).fixCode = ib.name;
            CatchFrisbee();
        }
        else if (ib is Ball)
        {
            ib.rigidbody.AddForce((anim.transform.forward) * 40, ForceMode.Impulse);
            if (this.targetItem != null)
            {
                if (this.targetItem.position.y > (this.targetItem.collider as SphereCollider).radius + 5)
                {
                    ib.rigidbody.AddForce(anim.transform.right * 50, ForceMode.Impulse);
                }
            }
        }
        else if (ib is Coin)
        {
            ib.OverItem();
            SoundManager.Instance.PlaySound("dog_touch_money", false);
        }else if(ib is Exp)
        {
            ib.OverItem();
            SoundManager.Instance.PlaySound("dog_touch_money", false);
        }
    }

    private void ForballAtar(CmdData cmdData)
    {
    }

    /// <summary>
    /// Sofa and bed contact, handled only in the Room on the block layer. In the player's own room
    /// only the player's dogs react, and never while leaving a bed.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (Global.i.loc != Locale.Room)
        {
            return;
        }
		if(other.gameObject.layer!=(int)Constants.LAYER_BLOCK){
			return;
		}
        if (Global.i.IsMyRoom && gameData.UserId != DataFactory.MyUserId)
        {
            return;
        }
		if (cmdData.NowState == "cmd_bed_leave")
		{
			return;
		}
			// The touched object's name is stored on the parent script and used to look up its
			// furniture data; only furniture with a positive sitH can be sat on.
			ParentBds.triggerName = other.gameObject.name;
			BagItem biB = PaintMgr.i.GetData(ParentBds.triggerName);
			if (biB == null) return;
			if (biB.std.sitH <= 0) return;
			// A dog just released after being lifted (upEnd or h_upEnd) is placed on the furniture
			// at sitH height and half its depth on z. bedTf is recorded only if safa_sit_up is
			// accepted.
			if (cmdData.NowState == "upEnd" || cmdData.NowState == "h_upEnd") {
				bool d = false;
				switch (biB.sub) {
				case QualityType.Furniture:
					ParentBds.transform.position = other.gameObject.transform.position + new Vector3 (0, biB.std.sitH, other.gameObject.collider.bounds.size.z / 2);
					d = AnimationManager.GetInstance (characterName).PlayTargetAnimation (anim, "safa_sit_up");
					break;
				default:
					ParentBds.transform.position = other.gameObject.transform.position + new Vector3 (0, biB.std.sitH, other.gameObject.collider.bounds.size.z / 2);
					d = AnimationManager.GetInstance (characterName).PlayTargetAnimation (anim, "safa_sit_up");
					break;
				}
				if (d) {
					ParentBds.bedTf = other.gameObject.transform;
				}
				return;
			}
			// Otherwise at most one roll every 60 seconds, with the timer stamped before the roll.
			// 800 of 1000 rolls do nothing, giving a 20% chance to sit.
			float tempTime = Time.time - preChkTime;
			if (tempTime < 60f) {
				return;
			}
			preChkTime = Time.time;
			if (CommonUtils.GetRandomInt (1000) < 800) {
				return;
			}
			switch (biB.sub) {
			case QualityType.Furniture:
            if (AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "safa_sit")) {
					ParentBds.bedTf = other.gameObject.transform;
				}
				break;
			default:
            if (AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "safa_sit")) {
					ParentBds.bedTf = other.gameObject.transform;
				}
				break;
			}
	}
    /// <summary>
    /// Controller contact with a ball kicks it with a small impulse, and contact with a frisbee
    /// catches it.
    /// </summary>
    public void OnControllerColliderHit(ControllerColliderHit hit)
    {
		ItemBase ib = hit.gameObject.GetComponent<ItemBase>();
		if (ib is Ball)
		{
			ib.rigidbody.AddForce((anim.transform.forward) * 10, ForceMode.Impulse);
		}
		else if (ib is Frisbee)
		{
			CatchFrisbee();
		}
	}

    /// <summary>
    /// Touch is off in park, sport, beauty, tower and auction locations and while a ball is in
    /// play. A gift dog can never be touched. In the player's own room, another user's dog can be
    /// touched only if the player is its carer.
    /// </summary>
    private bool CanTouch() {
        if (Global.i.loc == Locale.Park || Global.i.loc == Locale.Sport || Global.i.loc == Locale.Buty
            || Global.i.loc == Locale.TowerOutSide || Global.i.loc == Locale.AuctionStreet 
            || Global.i.loc == Locale.AuctionHouse)
        {
            return false;
        }
        if (Global.i.IsMyRoom && gameData.UserId != DataFactory.MyUserId && gameData.careId != DataFactory.MyUserNId || giftDog)
        {
            return false;
        }
        if (Ball.playBall)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Drag handling. Outside the guide, a quick upward swipe (under 0.5 seconds, more than 40
    /// pixels up, under 70 pixels sideways) on anything but the hands lifts the dog, with h_up when
    /// joy state is 1. Touching a hand tries a stand-up greeting.
    /// </summary>
    public override void FingerTouchMove(FingerTouch evt) {
        
        if (!CanTouch()) {
            return;
        }
        base.FingerTouchMove(evt);
        Tool.MouseGuiTt(touchHeart, evt.position);
        bool break_flag = false;
        if (!TaskManager.IsOnGuide)
        {
            // lick my hand 
            if (moveTime - beginTime < 0.5 && moveEvt.position.y > beginEvt.position.y + 40 &&
                Mathf.Abs(moveEvt.position.x - beginEvt.position.x) < 70 &&
                targetName != "LHandCube" &&
                targetName != "RHandCube")
            {
                if (cmdData.NowState != "up" && cmdData.NowState != "h_up")
                {
                    if (gameData.GetJoyState() == 1)
                    {
                        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "h_up");
                    }
                    else
                    {
                        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "up");
                    }

                }
                return;
            }

            switch (targetName)
            {
                case "RHandCube":
                case "LHandCube":
                    break_flag = TouchHello();
                    break;
            }
        }

        if (break_flag)
        {
            return;
        }

        // A lifted dog follows the finger in x and z, using the camera-to-dog z distance as the
        // screen depth.
        switch (cmdData.NowState)
        {
            case "up":
            case "h_up":
                float screenX = evt.position.x;
                float screenY = evt.position.y;

                Vector3 t = Global.i.actCamera.position;
                float screenZ = t.z - anim.transform.position.z;
                Vector3 pos = GameUtils.GetWorldPosNearCamera(new Vector3(screenX, screenY, screenZ));

                Vector3 tarPos = anim.transform.position;
                tarPos.x = pos.x;
                tarPos.z = pos.z;

                tarPos = GameUtils.GetValidPos(tarPos);
                anim.transform.position = tarPos;
                break;
            default:
                // Otherwise, holding longer than one second (0.5 seconds in guide task 10003)
                // starts a petting reaction that depends on the current state.
                float touchTime = 1f;
                if (TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10003"))
                {
                    touchTime = 0.5f;
                }
                if (moveTime - beginTime > touchTime)
                {
                    switch (cmdData.NowState)
                    {
                        case "sick":
                            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "touch");
                            break;
                        case "sickSleep":
                            break;
                        case "touch":
                        case "sit_touch":
                        case "getdown_touch":
                            // While already being petted, a care effect rises at most every 0.3
                            // seconds, and only the newest three are kept.
                            if (touchCareList == null)
                            {
                                touchCareList = new List<GameObject>();
                            }
                            if (Time.time - preTouchTime < 0.3f) { return; }
                            preTouchTime = Time.time;
                            GameObject touchCareGo = Store.i.GetGo("other/touch_care");
                            float scale = CommonUtils.GetRandom(0.5f, 0.8f);
                            touchCareGo.transform.localScale = Vector3.one * scale;
                            RaisePosition rp = touchCareGo.AddComponent<RaisePosition>();
                            rp.raiseSection = new Vector2(0.1f, 0.3f);
                            rp.updateDelate = 0.01f;
                            touchCareList.Add(touchCareGo);
                            Vector3 curPos = transform.position;
                            touchCareGo.transform.position = new Vector3(curPos.x + CommonUtils.GetRandom(-5f, 10f), 
                                curPos.y + CommonUtils.GetRandom(1f, 2f),
                                curPos.z + 20f);
                            if (touchCareList.Count > 3)
                            {
                                Tool.Destroy(touchCareList[0]);
                                touchCareList.RemoveAt(0);
                            }
                            break;
                        case "legairLoopL":
                        case "legairL":
                            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "rollL");
                            break;
                        case "legairLoopR":
                        case "legairR":
                            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "rollR");
                            break;
                        case "aiSit":
                        case "sit":
                        case "sitBark":
                            // Sitting and standing dogs more than 200 units from the camera on z
                            // ignore the hold. Accepted reactions count toward task 7.
                            float d = Mathf.Abs(anim.transform.position.z - Global.i.actCamera.position.z);
                            if (d > 200f)
                            {
                                return;
                            }
                            Global.i.StartCoroutine(TaskManager.CompleteTask(7, 3, 1));
                            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sit_touch");
                            break;
                        case "getdown":
                            Global.i.StartCoroutine(TaskManager.CompleteTask(7, 3, 1));
                            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "getdown_touch");
                            break;
                        case "stand":
                        case "helloStand":
                        case "washStand":
                        case "bark":
                        case "t_meet":
                        case "halfdownLoop":
                        case "halfdown":
                            if (Mathf.Abs(anim.transform.position.z - Global.i.actCamera.position.z) > 200f)
                            {
                                return;
                            }
                            Global.i.StartCoroutine(TaskManager.CompleteTask(7, 3, 1));
                            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "touch");
                            break;
                        default:
                            Global.i.StartCoroutine(TaskManager.CompleteTask(7, 3, 1));
                            AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "touch");
                            break;
                    }
                    // Marks the touch as a long press, so that releasing skips the tap gestures.
                    touchFlag = true;
                }
                break;
        }
    }

    Vector2 prePos;
    int rotateVal = 0;

    float preTouchHeadTime;
    float preFreshFaceTime;

    /// <summary>
    /// rotateVal is chosen on the first move of a touch: 1 when the dog faces within 90 degrees of
    /// forward (angle up to 90 or from 270), otherwise −1. Horizontal finger moves beyond one pixel
    /// then turn the dog 3 degrees in a consistent screen direction.
    /// </summary>
    private void RotateFroward(FingerTouch evt)
    {
        Vector3 disVec3 = (Vector3)(evt.position - prePos);
        float angle = anim.transform.eulerAngles.y;
        if (rotateVal == 0)
        {
            if (angle <= 90 || angle >= 270)
            {
                rotateVal = 1;
            }
            else
            {
                rotateVal = -1;
            }
        }
        if (disVec3.x < -1)
        {
            anim.transform.RotateAround(anim.transform.position, Vector3.up, rotateVal * 3);
            prePos = evt.position;
        }
        else if (disVec3.x > 1)
        {
            anim.transform.RotateAround(anim.transform.position, Vector3.up, rotateVal * -3);
            prePos = evt.position;
        }

    }

    /// <summary>
    /// Toggles the park dog even when touch is not allowed. Otherwise it shows the heart at the
    /// finger, restarts the AI timer, opens the info panel, resets rotation and selects this dog.
    /// </summary>
    public override void FingerTouchBegin(FingerTouch evt) {
        if (ParentBds.pDog != null)
        {
            ParentBds.pDog.Toggle();
        }
        if (!CanTouch()) {
            return;
        }
        if (ClientBattleManager.i.IsInPvpMode)
        {
            return;
        }
        base.FingerTouchBegin(evt);
        Tool.ActComp(true, touchHeart);
        Tool.MouseGuiTt(touchHeart, evt.position);
        prePos = evt.position;
        cmdData.AITime = Time.time;
        InfoUi.OpenUI(gameData);//新主界面
        rotateVal = 0;
        SickTipMsg();
        SetNowSlt();
        preClickTime = Time.time;
    }

	/// <summary>
	/// Moves the selection highlight. For the player's dogs, the previously selected dog gets the
	/// plain shadow back and this dog gets shadow2, also becoming the active dog unless it is being
	/// cared for. Another user's dog gets shadow3 in the same way.
	/// </summary>
	public void SetNowSlt()
	{
		if (ClientBattleManager.i.IsInPvpMode)
		{
		    return;
		}
        DogMgr.nowSltName = characterName;
		if (gameData.UserId == DataFactory.MyUserId)
		{
		    if (!CommonUtils.IsEmpty(DogMgr.mySltName))
		    {
		        DogMgr.i.GetDog(DogMgr.mySltName).GetComponent<BaseDogScript>().shadowTrans.renderer.material.mainTexture =
                    Store.i.GetRes<Texture>("other/fbx/Textures/shadow");
		    }
		    DogMgr.mySltName = characterName;
		    if (!gameData.isCared)
		    {
		        DogMgr.myNowActName = DogMgr.mySltName;
		    }
		    ParentBds.shadowTrans.renderer.material.mainTexture =
                Store.i.GetRes<Texture>("other/fbx/Textures/shadow2");
		}
		else
		{
		    if (!CommonUtils.IsEmpty(DogMgr.tarSltName))
		    {
		        Transform dog = DogMgr.i.GetDog(DogMgr.tarSltName);
		        if (dog != null)
		        {
                    dog.GetComponent<BaseDogScript>().shadowTrans.renderer.material.mainTexture =
                        Store.i.GetRes<Texture>("other/fbx/Textures/shadow");
		        }
		    }
            DogMgr.tarSltName = characterName;
			ParentBds.shadowTrans.renderer.material.mainTexture =
                Store.i.GetRes<Texture>("other/fbx/Textures/shadow3");
		}
	}

	public override void FingerTouchEnd(FingerTouch evt)
	{
	    if (!CanTouch()) {
            return;
        }
        if (ClientBattleManager.i.IsInPvpMode)
        {
            return;
        }
        base.FingerTouchEnd(evt);
		FingerEndAndCancelCommon(evt);
	}

	public override void FingerTouchCancel(FingerTouch evt)
	{
	    if (!CanTouch()) {
			return;
		}
		base.FingerTouchCancel(evt);
		FingerEndAndCancelCommon(evt);
	}
	/// <summary>
	/// Related when both dogs share an owner, when either relation string contains the other's key,
	/// or when the comma-separated relation lists share a non-empty entry. Example: "a,b" and "c,b"
	/// match on b.
	/// </summary>
	bool HasRelation(GameData src,GameData dest){
		if(src.UserId==dest.UserId){
			return true;
		}
		if((src.relation!=null&&src.relation.Contains(dest.key))||(dest.relation!=null&&dest.relation.Contains(src.key))){
			return true;
		}
		if(src.relation==null||dest.relation==null){
			return false;
		}
		string[]ss=src.relation.Split(',');
		string[]ds=dest.relation.Split(',');
		foreach(var s in ss){
			foreach(var d in ds){
				if(CommonUtils.IsEmpty(d)){
					continue;
				}
				if(d==s){
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Shared release logic. It hides the heart, may open the interaction menu, ends lift, roll and
	/// petting states, and, for a short touch, sends it to a body-part gesture.
	/// </summary>
	void FingerEndAndCancelCommon(FingerTouch evt){

		if (touchHeart != null)
		{
		    Tool.ActComp(false, touchHeart);
		}
        if (IsBusing())
        {
            return;
        }
        if (ClientBattleManager.i.IsInPvpMode)
        {
            return;
        }
		if (!InterUI.single && !giftDog) {
			InterUI.Unact ();
			// The menu opens only for an untouched grown dog of another user (babyTime above 4320)
			// that is unrelated to the player's selected dog, while no interaction is running.
			if (!touchFlag && gameData.UserId != DataFactory.MyUserId && gameData.babyTime > 4320 &&
				!HasRelation (gameData, DataFactory.GetData<GameData> (DogMgr.mySltName))&&!InterMng.Instance.interFlag) {
				InterUI.OpenUI (2, (Vector2)GameUtils.WorldToScreenPoint (anim.transform.position + InterMng.INTER_TOUCH_POS), DogMgr.mySltName, DogMgr.tarSltName);
			}
		}
		switch (cmdData.NowState)
		{
		    case "up"://抬头
		        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "upEnd");
		        break;
		    case "h_up":
		        AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "h_upEnd");
		        break;
		    case "rollL":
		    case "rollLoopL":
				AnimationManager.GetInstance(characterName).PlayPreAnim(anim);
		        break;
		    case "rollR":
		    case "rollLoopR":
				AnimationManager.GetInstance(characterName).PlayPreAnim(anim);
		        break;
		    case "touch":
		        DogMgr.i.DogStand(anim.transform);
		        break;
		    case "sit_touch":
				AnimationManager.GetInstance(characterName).PlayPreAnim(anim);
		        break;
		    case "getdown_touch":
		        switch (cmdData.NowBehav)
		        {
		            case "getdown_touch_start":
		            case "getdown_touch_lick_loop":
						AnimationManager.GetInstance(characterName).PlayPreAnim(anim);
		                break;
		            case "getdown_touch_legair_start":
		            case "rollLoopL":
						// In these touch behaviours the dog returns through getdown_touch_end
						// instead of the previous animation.
						AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, cmdData.NowState, "getdown_touch_end");
		                break;
		            default:
		                break;
		        }
		        break;
		}
		// A long press stops here after clearing its effects, so it never counts as a tap.
		if (touchFlag)
		{
		    GCTouchCareList();
		    touchFlag = false;
		    return;
		}
		bool break_flag = false;
		// Each body-part cube tries its gestures in order until one animation is accepted.
		if (CommonUtils.EqualsIgnoreCase(targetName, "HeadCube"))
		{
		    break_flag = TouchHead();

		    if (!break_flag)
		    {
		        break_flag = TouchDownHead();
		    }
		    if (!break_flag)
		    {
		        break_flag = TouchLieDown();
		    }
		    if (!break_flag)
		    {
		        break_flag = TouchLegAir();
		    }
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "LHandCube"))
		{
		    break_flag = TouchHandShakeHand();
		    if (!break_flag)
		    {
		        break_flag = TouchLieDown();
		    }
		    if (!break_flag)
		    {
		        break_flag = TouchLegAir();
		    }
		    if (!break_flag)
		    {
		        break_flag = TouchHelloEnd();
		    }
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "RHandCube"))
		{
		    break_flag = TouchHandShakeHand();
		    if (!break_flag)
		    {
		        break_flag = TouchLieDown();
		    }
		    if (!break_flag)
		    {
		        break_flag = TouchLegAir();
		    }
		    if (!break_flag)
		    {
		        break_flag = TouchHelloEnd();
		    }
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "LLegCube"))
		{
		    break_flag = TouchLeg();
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "RLegCube"))
		{
		    break_flag = TouchLeg();
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "FubuCube"))
		{
		    break_flag = TouchFubu();
		    if (!break_flag)
		    {
		        break_flag = TouchLieDown();
		    }
		    if (!break_flag)
		    {
		        break_flag = TouchLegAir();
		    }
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "AssCube"))
		{
		    break_flag = TouchAss();
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "TailCube"))
		{
		    break_flag = TouchTail();
		}
		// Any accepted tap gesture counts toward task 2 and hides the thought bubble.
		if (break_flag)
		{
            Global.i.StartCoroutine(TaskManager.CompleteTask(2, 12, 1));
		    if (Think != null)
		    {
                Think.SetActiveRecursively(false);
		    }
		}
	}

	private bool TouchTail()
	{
		return AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "turnRound");
	}

	private bool TouchFubu()
	{
		return AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "halfdown");
	}

	private bool TouchAss()
	{
        return AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shakehip");
	}

	/// <summary>
	/// A leg tap shakes hands when the dog sits and plays shoutui otherwise, on the matching side.
	/// </summary>
	private bool TouchLeg()
	{
		bool break_flag = false;
		if (CommonUtils.EqualsIgnoreCase(targetName, "LLegCube"))
		{
		    if (cmdData.NowState == "aiSit" || cmdData.NowState == "sit")
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shakehandL");
		    }
		    else
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shoutuiL");
		    }
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "RLegCube"))
		{
		    if (cmdData.NowState == "aiSit" || cmdData.NowState == "sit")
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shakehandR");
		    }
		    else
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shoutuiR");
		    }
		}
		return break_flag;
	}

	/// <summary>
	/// A second head tap within 0.5 seconds plays fgt without moving the timer. Otherwise a tap
	/// shorter than 2 seconds with no vertical movement shakes the head.
	/// </summary>
	private bool TouchHead()
	{
		bool break_flag = false;
		if (Time.time - preTouchHeadTime < 0.5)
		{
            break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "fgt");
		    return break_flag;		    
		}
		preTouchHeadTime = Time.time;
		bool temp = endTime - beginTime < 2;
		if (temp)
		{
			if((endEvt.position - beginEvt.position).y==0)
			{
				break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shakehead");
			}
		}
		return break_flag;
	}

	/// <summary>
	/// A downward swipe shorter than 2 seconds on the head sits the dog, falling back to getdown.
	/// </summary>
	private bool TouchDownHead()
	{
		bool break_flag = false;
		bool x = endTime - beginTime < 2;
		if (x)
		{
            Vector2 disVec = endEvt.position - beginEvt.position;
			bool temp = disVec.y < 0;
			if (temp)
			{
				break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "sit");
				if (!break_flag)
				{
					break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "getdown");
				}
			}
		}
		return break_flag;
	}

	/// <summary>
	/// The hand version of TouchLeg: shake hands when sitting, shoutui otherwise.
	/// </summary>
	private bool TouchHandShakeHand()
	{
		bool break_flag = false;
		if (CommonUtils.EqualsIgnoreCase(targetName, "LHandCube"))
		{
		    if (cmdData.NowState == "aiSit" || cmdData.NowState == "sit")
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shakehandL");
		    }
		    else
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shoutuiL");
		    }
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "RHandCube"))
		{
		    if (cmdData.NowState == "aiSit" || cmdData.NowState == "sit")
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shakehandR");
		    }
		    else
		    {
		        break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "shoutuiR");
		    }
		}
		return break_flag;
	}

	/// <summary>
	/// On the head, a swipe more than one pixel right lies the dog down left, and one to the left
	/// lies it down right. On a hand or the belly an upward swipe is needed; FubuCube is caught by
	/// the first hand branch, so it always gives liedownL.
	/// </summary>
	private bool TouchLieDown()
	{		
		bool break_flag = false;
		string new_behav = null;
        Vector2 disVec = endEvt.position - beginEvt.position;
		if (CommonUtils.EqualsIgnoreCase(targetName, "HeadCube"))
		{
		    if (disVec.x > 1)
		    {
		        new_behav = "liedownL";
		    }
		    else if (disVec.x < -1)
		    {

		        new_behav = "liedownR";
		    }
		    else
		    {
                return break_flag;
		    }
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "LHandCube") || CommonUtils.EqualsIgnoreCase(targetName, "FubuCube"))
		{
		    if (disVec.y < 1)
		    {
		        return false;
		    }
		    new_behav = "liedownL";
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "RHandCube")|| CommonUtils.EqualsIgnoreCase(targetName, "FubuCube"))
		{
		    if (disVec.y < 1)
		    {
		        return false;
		    }
		    new_behav = "liedownR";
		}
		break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, new_behav);
		return break_flag;
	}

	/// <summary>
	/// On the head, a horizontal swipe gives legairL or legairR. On either hand, an upward swipe
	/// tries legairR, then legairL.
	/// </summary>
	private bool TouchLegAir()
	{		
		bool break_flag = false;
		string new_behav = null;
		if (CommonUtils.EqualsIgnoreCase(targetName, "HeadCube"))
		{
		    if ((endEvt.position - beginEvt.position).x > 1)
		    {
                new_behav = "legairL";
		    }
		    else if ((endEvt.position - beginEvt.position).x < -1)
		    {
		        new_behav = "legairR";
		    }
		    else
		    {
                return false;
		    }
		    break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, new_behav);
		}
		else if (CommonUtils.EqualsIgnoreCase(targetName, "LHandCube") || CommonUtils.EqualsIgnoreCase(targetName, "RHandCube"))
		{
		    if ((endEvt.position - beginEvt.position).y < 1)
		    {
                return false;
		    }
		    
			break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "legairR");
			if(!break_flag)
				break_flag = AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "legairL");
		}
		return break_flag;
	}

	/// <summary>
	/// In halfdown or the stand-up states the touch is taken with no new animation; otherwise
	/// handStandup is tried.
	/// </summary>
	private bool TouchHello()
	{
		if ("halfdown" == cmdData.NowState ||
		        "standup".Equals(cmdData.NowState) || "standupEnd".Equals(cmdData.NowState))
		{
			return true;
		}
		if((moveEvt.position.y - beginEvt.position.y)<-1)
		{//向上可见图片，下面为不可见，点击穿透
			return false;
		}
		return AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "handStandup");
	}

	private bool TouchHelloEnd()
	{
	    return AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "standupEnd");
	}

	/// <summary>
	/// Reports the care total for the given attribute type, then zeroes subVal.
	/// </summary>
	public void ClearTarget(int type)
	{
		SendDogAddAttrVal(type);
		subVal = 0;
	}

	/// <summary>
	/// Sends the gathered total with the attribute's new value. Types 0 to 3 are hunger, water,
	/// cleanliness and joy. Nothing is sent while subVal is 0 or less.
	/// </summary>
	public void SendDogAddAttrVal(int type)
	{
		if (subVal <= 0)
		{
			return;
		}
		JSONObject jsObj = new JSONObject();
		jsObj.Add("m", "d");
		jsObj.Add("cmd", "3");
		jsObj.Add("ui", gameData.UserId);
		jsObj.Add("di", gameData.dogId);
		// Item details are added, and the bag entry cached, only for items whose std.maxVal is
		// positive.
		if (targetData != null && targetData.std.maxVal > 0)
		{

            jsObj.JustAdd("use_item", targetData);
            jsObj.Add("i", CommonUtils.ToString(targetData.nId, 16));
			jsObj.Add("idx", targetData.idx);
			jsObj.Add("n", targetData.num);
            CacheMng.i.SaveBagData(targetData);
		}
		// Releases the item's hold on this dog so that other dogs or states can use it.
		if (targetItem != null)
		{
			targetItem.GetComponent<ItemBase>().DogTf = null;
		}
		jsObj.Add("up", type);
		switch (type)
		{
		    case 0:
		        jsObj.Add("hu", gameData.Hunger);
		        jsObj.Add("ahu", subVal);
		        CacheMng.i.SetDogData(gameData.dogId, gameData.Hunger, "hu");
		        break;
		    case 1:
		        jsObj.Add("w", gameData.Water);
		        jsObj.Add("aw", subVal);
		        CacheMng.i.SetDogData(gameData.dogId, gameData.Water, "w");
		        break;
		    case 2:
		        jsObj.Add("c", gameData.Clean);
		        jsObj.Add("ac", subVal);
		        CacheMng.i.SetDogData(gameData.dogId, gameData.Clean, "c");
		        break;
		    case 3:
		        jsObj.Add("j", gameData.Joyful);
		        jsObj.Add("aj", subVal);
		        CacheMng.i.SetDogData(gameData.dogId, gameData.Joyful, "j");
		        break;
		}
		GameUtils.SendMsg(jsObj);
		subVal = 0;
		PushMsgs();
	}

    /// <summary>
    /// Schedules a wake notice when the closest need will fall to 80% of its maximum. Each point
    /// above that level counts as 60 seconds, tripled for a sick dog. Example: Hunger 90 of 100
    /// gives (90 − 80) × 60 = 600 seconds, if that is the smallest of the four.
    /// </summary>
    public void PushMsgsSleepAwake() {
        PushMsgs();
        int mulTimes = 1;
        if (gameData.IsSick) {
            mulTimes = 3;
        }
        int tmp = Mathf.CeilToInt((gameData.Hunger - gameData.MaxHunger * 0.8f) * 60f);
        int tmp1 = Mathf.CeilToInt((gameData.Water - gameData.MaxWater * 0.8f) * 60f);
        if (tmp1 < tmp) {
            tmp = tmp1;
        }
        tmp1 = Mathf.CeilToInt((gameData.Clean - gameData.MaxClean * 0.8f) * 60f);
        if (tmp1 < tmp) {
            tmp = tmp1;
        }
        tmp1 = Mathf.CeilToInt((gameData.Joyful - gameData.MaxJoyful * 0.8f) * 60f);
        if (tmp1 < tmp) {
            tmp = tmp1;
        }
        tmp *= mulTimes;
        DateTime toAlert = DateTime.Now.AddSeconds(tmp);
        toAlert = GetPushDateTime(toAlert);
        MobileNative.i.PushMsg(LocalLang.PushMsg.SICK_SLEEP_AWAKE, (int)(toAlert.Subtract(DateTime.Now).TotalSeconds));
    }

    /// <summary>
    /// Moves a time earlier than 07:00 forward by whole hours, keeping the minutes: 03:30 becomes
    /// 07:30.
    /// </summary>
    public DateTime GetPushDateTime(DateTime paramTime) {
        if (paramTime.Hour < 7) {
            paramTime = paramTime.AddHours(7 - paramTime.Hour);
        }
        return paramTime;
    }

    public void PushMsgs() {
    }

    /// <summary>
    /// Busy while eating, drinking or washing, or while a long touch is being dragged.
    /// </summary>
    public bool IsBusing() {
        if (CommonUtils.IsEmpty(characterName)) { return false; }
        bool flg = false;
        switch (cmdData.NowState)
        {
            case "forEat":
            case "eatRotate":
            case "eat":
                flg = true;
                break;
            case "forDrink":
            case "drinkRotate":
            case "drink":
                flg = true;
                break;
            case "wash":
                flg = true;
                break;
            default:
                break;
        }
        if(moved && touchFlag)
        {
            flg = true;
        }
        return flg;
    }

    /// <summary>
    /// True for eating, drinking, washing and the three touch states.
    /// </summary>
    public bool IsDoing() {
        if (CommonUtils.IsEmpty(characterName)) { return false; }
        bool flg = false;
        switch (cmdData.NowState)
        {
			case "eat":
				flg = true;
				break;
            case "drink":
                flg = true;
                break;
            case "wash":
                flg = true;
                break;
            case "touch":
            case "sit_touch":
            case "getdown_touch":
                flg = true;
                break;
            default:
                break;
        }
        return flg;
    }

    public void ChangeFace(GameData gd) {
    }

    /// <summary>
    /// Works in cycles: under 60 seconds since preFreshFaceTime it does nothing, over 90 seconds it
    /// restarts the timer, and in between it sets every kept face clip to weight 1 each call. A
    /// face stored by ChangeFace may therefore show only once that window comes round.
    /// </summary>
    private void FreshFace()
    {
        if (Time.time - preFreshFaceTime < 60) { return; }
        if (Time.time - preFreshFaceTime > 90) { preFreshFaceTime = Time.time; return; }
        foreach (string curEn in nowFace.Values)
        {
            if (CommonUtils.IsEmpty(curEn)) { continue; }
            AnimationState ace = animation[curEn];
            if (ace != null)
            {
                ace.weight = 1;
                ace.enabled = true;
            }
        }
    }

    /// <summary>
    /// A sick dog is always forced to f_sad. Setting a face that is already kept on its layer does
    /// nothing. Otherwise the layer's old clip is set to weight 0 and dropped, and the new clip is
    /// kept only when flag is true. With an empty face, layer 10 is cleared.
    /// </summary>
    public void ChangeFace(string face, bool flag) {
        if (gameData.IsSick)//生病状态不能改变
        {
            face = "f_sad";
            flag = true;
        }
        int layer = 10;
        CmdBaseData cmdBaseData = null;
        string curEn = null;
        if (!CommonUtils.IsEmpty(face) && !CommonUtils.IsEmpty(characterName))
        {
            cmdBaseData = CmdBase.GetCmdBaseDataByCmdName(characterName, face);
            layer = cmdBaseData.layer;
            BehavBaseData bbd = BehavBase.GetBehavBaseData(cmdBaseData.behav);
            curEn = AnimBase.GetAnimBase(bbd.Anim);
            if (flag && nowFace.ContainsKey(layer) && curEn == nowFace[layer])
            {
                return;
            }
        }
        if (nowFace.ContainsKey(layer) && !CommonUtils.IsEmpty(nowFace[layer]))
        {
            AnimationState ase = animation[nowFace[layer]];
            if (ase != null)
            {
                ase.weight = 0;
            }
            nowFace.Remove(layer);
        }
        if (CommonUtils.IsEmpty(curEn)) { return; }
        if (!flag) { return; }
        nowFace[layer] = curEn;
        FreshFace();
    }

    /// <summary>
    /// Creates the floating add sign once under the dog tier, gives it the texture at path, and
    /// shows it opaque white 25 units above the dog.
    /// </summary>
    public void InitAddTf(string path) {
        if (DogAddValTf == null)
        {
            DogAddValTf = Store.i.GetGo("other/sign_add", Global.i.dogTier).transform;
        }
        DogAddValTf.renderer.material.mainTexture = Store.i.GetRes<Texture>(path);
        Vector3 v3 = transform.position;
        DogAddValTf.position = v3 + Vector3.up * 25f;
        DogAddValTf.renderer.material.color = Color.white;
        Tool.ActComp(true, DogAddValTf);
    }

    /// <summary>
    /// popCnt is how many more rise cycles an interaction sign shows; interAdd makes EachUpdate
    /// keep animating it.
    /// </summary>
    public int popCnt = 0;
    public bool interAdd = false;

    /// <summary>
    /// Arms three more cycles and moves the sign one step without counting down.
    /// </summary>
    public void PopAddTf() {
        popCnt = 3;
        PopAddTf(false);
    }

    public void InterPopAddTf(){
        if(interAdd){
            PopAddTf(true);
        }
    }

    /// <summary>
    /// Each call moves the sign 0.1 units up and 0.01 units left and lowers its alpha by 1/150. For
    /// a dog at height 0 it fades out just as it passes 40 units, and then it jumps back to 25
    /// units above the dog at full alpha.
    /// </summary>
    public void PopAddTf(bool popCntFlag) {
        if (this == null || transform == null || DogAddValTf == null || !DogAddValTf.gameObject.active) { return; }
        Vector3 v3 = transform.position;
        Vector3 addPos = DogAddValTf.position;
        Color c = DogAddValTf.renderer.material.color;
        if (addPos.y > 40f) {
            addPos = v3 + Vector3.up * 25f;
            c.a = 1;
            // In counting mode, each restart uses up one cycle. With popCnt 3 the sign rises three
            // more times and is hidden on the fourth restart, which also clears interAdd.
            if(popCntFlag){
                if (popCnt <= 0)
                {
                    popCnt = 0;
                    interAdd=false;
                    DogAddValTf.gameObject.active = false;
                }
                else
                {
                    popCnt--;
                }
            }
        }
        addPos += new Vector3(-0.01f, 0.1f, 0);
        float distance = 0.006666667f;
        c.a -= distance;
        DogAddValTf.renderer.material.color = c;
        DogAddValTf.position = addPos;
    }
}
