/*
 * Runs the scrolling cat park scene in two layouts: Locale.Park, with three rooms per CatParkUnit,
 * and Locale.Buty, with nine. Dragging across the screen walks the player's dog until it passes
 * dogStdPer; after that, two unit strips scroll past each other instead. Act loads the level,
 * Start builds the neighbor strip as a copy of currUnit and places the dog, and the static
 * wrappers such as iEnterPark then reach the live instance through the static i. Each frame,
 * UpdDogGo moves the dog or the strips, swaps the strips when the neighbor crosses zero, and
 * records the centered room in static fields. FixNbPosi, FixPyPosi and those records give
 * EnterPark and EnterButy their starting room and offset; the statics outlive the instance until
 * LogoutGC or Gc resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Park : MouseGo
{
    /// <summary>
    /// Live instance, set in Awake and cleared in Gc; the static i-prefixed wrappers check it for
    /// null before forwarding.
    /// </summary>
    public static Park i;
    /// <summary>
    /// First room id of the three-room unit to show on entry; it is -1 until FixNbPosi or
    /// PosiParkVal sets it.
    /// </summary>
    public static int initRoomId;
    public static Locale loc;

    /// <summary>
    /// First room id of the nine-room unit to show on entry; it is -1 until FixPyPosi or
    /// PosiButyVal sets it.
    /// </summary>
    public static int bInitRoomId;
    #region consts

    /// <summary>
    /// Set by Act when it starts loading the level. While it is true, Act for another locale goes
    /// through House instead of loading again. CommGc clears it.
    /// </summary>
    private static bool isLoadLv;
    /// <summary>
    /// Index 0..2 of the target room inside the three-room unit.
    /// </summary>
    private static int initRoomIdx;
    /// <summary>
    /// Offset given to currUnit by EnterPark so that the target room lands in view.
    /// </summary>
    private static float initUnitH;
    /// <summary>
    /// Side on which EnterPark places nbUnit.
    /// </summary>
    private static NbType initNbType;
    /// <summary>
    /// Thresholds on currUnit's offset in the three-room layout. Indexes 0..2 are the negative ones
    /// used when scrolling prev, and 3..5 are the positive ones used when scrolling next.
    /// </summary>
    private static float[] roomHs;

    /// <summary>
    /// Index 0..8 of the target room inside the nine-room unit; the remaining b-prefixed fields
    /// mirror the three-room ones for EnterButy.
    /// </summary>
    private static int bInitRoomIdx;
    private static float bInitUnitH;
    private static NbType bInitNbType;
    /// <summary>
    /// Thresholds for the nine-room layout. Indexes 0..8 are negative and ascending, and 9..17 are
    /// positive and descending.
    /// </summary>
    private static float[] bRoomHs;

    /// <summary>
    /// Item type keys compared with CatUnitRoom.GetHouseItemKeyByID in DealCacheDecorateHouse.
    /// </summary>
    private const int HOUSE_FURNITURE = 0x70300000;
    private const int HOUSE_FLOORS = 0x70700000;
    private const int HOUSE_WALL = 0x70800000;

    /// <summary>
    /// Runs once before the first use of Park and fills both threshold tables.
    /// </summary>
    static Park()
    {
        InitRoomVal();
        roomHs = new float[6];

        bRoomHs = new float[18];


        // Only these two screen ratios fill roomHs; under any other Global.scrnRatio the six
        // entries keep their default 0.
        switch (Global.scrnRatio)
        {
            case ScrnRatio.H3V2:
            case ScrnRatio.H5V3:
                roomHs[0] = -380;
                roomHs[1] = -250;
                roomHs[2] = -100;
                roomHs[3] = 380;
                roomHs[4] = 250;
                roomHs[5] = 100;
                break;
        }

        // Index 0..8 gives -999 up to -111 in steps of 111 (i = 0: (0 - 9) * 111 = -999). Index
        // 9..17 gives 999 down to 111 (i = 9: (18 - 9) * 111 = 999), so index 17 is the smallest
        // positive threshold.
        for (int i = 0; i < bRoomHs.Length; ++i)
        {
            if (i < 9)
            {
                bRoomHs[i] = (i - 9) * 111f;
            }
            else
            {
                bRoomHs[i] = (bRoomHs.Length - i) * 111f;
            }
        }
    }

    /// <summary>
    /// Distance between the centers of currUnit and nbUnit. It reads Global.i.loc, not the static
    /// loc.
    /// </summary>
    private float deltaH
    {
        get
        {
            if (Global.i.loc == Locale.Park)
                return 580;
            else if (Global.i.loc == Locale.Buty)
                return 980;
            return 550;
        }
    }
    #endregion

   
    /// <summary>
    /// Indexes 1 and 4 are the middle rooms of the three- and nine-room units. That is where
    /// FixNbPosi and FixPyPosi place the player's own id.
    /// </summary>
    private static void InitRoomVal()
    {
        initRoomId = -1;
        initRoomIdx = 1;

        bInitRoomId = -1;
        bInitRoomIdx = 4;
    }



    /// <summary>
    /// Full reset of the static entry state, including offsets and neighbor sides, on top of what
    /// CommGc clears.
    /// </summary>
    public static void LogoutGC()
    {
        CommGc();

        InitRoomVal();
        initUnitH = 0f;
        initNbType = NbType.None;

        bInitUnitH = 0f;
        bInitNbType = NbType.None;
    }

    /// <summary>
    /// Clears the locale and the loaded flag, so the next Act loads the level again.
    /// </summary>
    static void CommGc()
    {
        loc = Locale.None;
        isLoadLv = false;
    }

    #region parkAct
    /// <summary>
    /// Switches the scene to the locale in param, either by loading the level or, if it is already
    /// loaded, by routing through House.
    /// </summary>
    public static void Act(object param)
    {
        // Unboxes param as an int, so the caller passes the locale's integer value. The local loc
        // shadows the static Park.loc.
        Locale loc = (Locale)(int)param;

        if (isLoadLv)
        {
            // Asking again for the locale already shown does nothing.
            if (loc == Park.loc) return;

            DarkUi.i.isAct = true;
            House.i.BridgeCall = Act;
            House.i.bridgeParam = loc;
            // House.Enter runs after two seconds; Act and the new locale are stored as its bridge
            // callback and parameter.
            House.i.Invoke("Enter", 2f);
        }
        else
        {
            // Ignored while House.isCaming is set or Global forbids going out; isLoadLv is only
            // set past this check.
            if (House.i.isCaming || Global.i.IsForbidOut()) return;
            isLoadLv = true;
            // Clears the visited user and marks the player's own room before the level loads.
            DataFactory.VisitUserId = string.Empty;
            Global.i.IsMyRoom = true;

            Park.loc = loc;
            DarkUi.i.isAct = true;
            Native.i.LoadLv("CatPark");
        }
    }

    /// <summary>
    /// Forwarders that do nothing when no Park instance exists.
    /// </summary>
    public static void iDress() { if (i == null) return; i.Dress(); }
    public static void iOpenBox() { if (i == null) return; i.OpenBox(); }
    public static void iDelBox() { if (i == null) return; i.DelBox(); }
    public static void iEnterPark() { if (i == null) return; i.EnterPark(); }
    public static void iEnterButy() { if (i == null) return; i.EnterButy(); }
    public static void iUpdUnit() { if (i == null) return; i.UpdUnit(); }
    #endregion

    #region init park nb posi
    public static void FixNbPosi(int id, bool isRdm)
    {
        // C# % keeps the sign of the dividend, so negative differences need the +3 below. With
        // MyUserNId = 10, id 10 gives 1 % 3 = 1; id 14 gives 5 % 3 = 2 and initRoomId 12; id 8
        // gives -1 + 3 = 2 and initRoomId 6.
        initRoomIdx = (id - DataFactory.MyUserNId + 1) % 3;
        if (initRoomIdx < 0)
        {
            initRoomIdx += 3;
        }
        initRoomId = id - initRoomIdx;

        // Picks the unit offset for the target index and the neighbor's side. Index 0 uses
        // roomHs[2] with the neighbor on the prev side. Index 1 needs no offset. Index 2 uses
        // roomHs[5] with the neighbor on the next side.
        switch (initRoomIdx)
        {
            case 0:
                initUnitH = roomHs[2];
                initNbType = NbType.Prev;
                break;
            case 1:
                initUnitH = 0f;
                initNbType = NbType.Next;
                break;
            case 2:
                initUnitH = roomHs[5];
                initNbType = NbType.Next;
                break;
        }

        if (isRdm)
        {
            // Optional jitter from Tool.Rdm(-28, 28) on top of the threshold offset.
            initUnitH += Tool.Rdm(-28, 28);
        }
    }
    #endregion

    #region init butyNb posi
    public static void FixPyPosi(int id, bool isRdm)
    {
        // Same wrap as FixNbPosi with nine rooms. With MyUserNId = 10 and id 17, (17 - 10 + 1) % 9
        // = 8, so bInitRoomId is 9 and the offset is bRoomHs[14] = 444.
        bInitRoomIdx = (id - DataFactory.MyUserNId + 1) % 9;
        if (bInitRoomIdx < 0)
        {
            bInitRoomIdx += 9;
        }
        bInitRoomId = id - bInitRoomIdx;

        // Indexes 0..3 take bRoomHs[5..8] (-444 to -111) with the neighbor on the prev side.
        // Indexes 5..8 take bRoomHs[17..14] (111 to 444) with it on the next side, so each room
        // away from the middle adds 111.
        switch (bInitRoomIdx)
        {
            #region prevs
            case 0:
                bInitUnitH = bRoomHs[5];
                bInitNbType = NbType.Prev;
                break;
            case 1:
                bInitUnitH = bRoomHs[6];
                bInitNbType = NbType.Prev;
                break;
            case 2:
                bInitUnitH = bRoomHs[7];
                bInitNbType = NbType.Prev;
                break;
            case 3:
                bInitUnitH = bRoomHs[8];
                bInitNbType = NbType.Prev;
                break;
            #endregion

            #region current
            case 4:
                bInitUnitH = 0f;
                bInitNbType = NbType.Next;
                break;
            #endregion

            #region nexts
            case 5:
                bInitUnitH = bRoomHs[17];
                bInitNbType = NbType.Next;
                break;
            case 6:
                bInitUnitH = bRoomHs[16];
                bInitNbType = NbType.Next;
                break;
            case 7:
                bInitUnitH = bRoomHs[15];
                bInitNbType = NbType.Next;
                break;
            case 8:
                bInitUnitH = bRoomHs[14];
                bInitNbType = NbType.Next;
                break;
            #endregion
        }

        if (isRdm)
        {
            // Smaller jitter, from Tool.Rdm(-10, 10), than in the three-room layout.
            bInitUnitH += Tool.Rdm(-10, 10);
        }
    }
    #endregion

    /// <summary>
    /// Scene objects and textures used by Start and Dress for the day/night, festival and Buty
    /// looks.
    /// </summary>
    public Transform m_sky;
    public Texture m_picDay;
    public Texture m_picNight;
    public Transform m_sun;
    public Texture m_picSun;
    public Texture m_picMoon;
    public Transform cam;
    public CatParkUnit currUnit;
    public Transform stdHead;
    public Transform road, ground;
    public Texture2D roadTt, roadTtN, groundTt, groundTtN;
    public Texture2D msgTt, msgOnTt;
    public Texture2D bRoadTt;
    // nb
    public float halfH, unitH;
    /// <summary>
    /// Copy of currUnit made in Start. SwapUnit exchanges the two references, so either object can
    /// be the current one.
    /// </summary>
    public CatParkUnit nbUnit;

    /// <summary>
    /// Prev when dogSpeed is positive, Next when it is negative or zero, and None after DogStop;
    /// Update only moves things while it is Prev or Next.
    /// </summary>
    public NbType dogDir;
    /// <summary>
    /// dogPer is the dog's position divided by unitH. dogStdPer bounds where the dog walks before
    /// the strips scroll, and dogEdgePer (0.3) is how far it may go before an end flag stops it.
    /// </summary>
    public float dogStdPer, dogEdgePer, dogPer;
    public bool isPrevEnd, isNextEnd, bIsPrevEnd, bIsNextEnd;       // dog reach nb edge flags, simulate unit dirs
    /// <summary>
    /// Set after an end stop, so DogGo ignores drags until the next DogStop.
    /// </summary>
    public bool isStopMouse;
    public float dogSpeed, dogMaxSpeed, dogMinSpeed, dogSpeedLen, dogBoxSpeed, mousePer;
    /// <summary>
    /// Box being walked to or opened; isOpenBox stays true from SeekBox until DelBox and blocks dog
    /// drags meanwhile.
    /// </summary>
    public Transform tarBox;
    public bool isOpenBox;
    /// <summary>
    /// Passing dogs updated every frame; RdmPasser adds to them through BldPasser.
    /// </summary>
    public LinkedList<ParkDog> passers;
    public float prevPsrTime;
    /// <summary>
    /// True after a frame in which the dog itself moved rather than the strips.
    /// </summary>
    public bool isUpdDog;

    public void Awake()
    {
        // Parents the park under Global's transform and publishes the instance for the static
        // wrappers.
        transform.parent = Global.i.transform;
        i = this;
    }

    public void Start()
    {
        // deltaH reads Global.i.loc at this moment, so halfH stays fixed for this instance.
        halfH = deltaH / 2;

        unitH = 110;
        dogEdgePer = 0.3f;
        dogMaxSpeed = 180;
        // With dogMaxSpeed 180, these give 54, 90 and 126; dogSpeedLen is the range DogGoFreq
        // divides by.
        dogMinSpeed = 0.3f * dogMaxSpeed;
        dogBoxSpeed = 0.5f * dogMaxSpeed;
        dogSpeedLen = dogMaxSpeed - dogMinSpeed;
        passers = new LinkedList<ParkDog>();
        prevPsrTime = Time.time;

        // The neighbor strip starts as a copy of currUnit placed deltaH away, on the prev side.
        nbUnit = Tool.Inst<CatParkUnit>(currUnit);
        Tool.CompX(nbUnit, deltaH);

        // Dress needs nbUnit to exist, because in Park it dresses both strips.
        Dress();



        Global.i.actCamera = cam;
        Global.i.UnactUi();
        UserUi.i.OnPark();
        IconViewMng.i.OnPark();
        // Requests the family list when the player has a family id but no family info is loaded
        // yet.
        if(FamilyMgr.i.self_familyInfo == null && DataFactory.MyUserData.family_id != 0)
        {
            GameUtils.SendMsg("familylist", "1", "id", DataFactory.MyUserData.family_id); 
        }

        #region init dog
        if (DogMgr.i.iDog == null)
        {
            // Builds the dog from the active dog data when none exists, keeping the park's height,
            // depth 40 and scale 0.8.
            Transform tf = DogMgr.i.BldIDog(DataFactory.GetData<GameData>(DogMgr.myNowActName));
            Vector3 posi = tf.position;
            posi.y = transform.position.y;
            posi.z = 40f;
            tf.position = posi;
            tf.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        // InitDog then moves the dog to the park's own position facing -90 degrees, and dogPer is
        // read after that placement.
        InitDog(DogMgr.i.iDog, -1);

        dogPer = Tool.CompX(DogMgr.i.iDog) / unitH;

        DogMgr.i.ScaleIDog();

        // init app
        if (DogMgr.i.iDogScript != null)
        {
            DogMgr.i.iDogScript.ParkStand();
        }
        #endregion

        #region other locale
        // Locale-specific UI and neighbor setup; ParkMgr.InitNb or InitPy loads the rooms that
        // EnterPark or EnterButy later lays out.
        switch (loc)
        {
            case Locale.Park:
                FixUi.i.OnPark();

                ParkMgr.i.InitNb();

                Friend.Act();
                break;

            case Locale.Buty:
                FixUi.i.OnButy();

                UserUi.i.OnButy();

                ParkMgr.i.InitPy();
                break;
        }
        #endregion

        #region day night switch
        if (Global.i.isDay)
        {
            // Setting sharedMaterial textures changes the material asset itself, so every renderer
            // using it shows the swap.
            m_sky.renderer.sharedMaterial.mainTexture = m_picDay;
            m_sun.renderer.sharedMaterial.mainTexture = m_picSun;
        }
        else
        {
            m_sky.renderer.sharedMaterial.mainTexture = m_picNight;
            m_sun.renderer.sharedMaterial.mainTexture = m_picMoon;
        }
        #endregion

        #region snow
        if (BaseData.isSnowing)
        {
            // Snow hangs under both strips, so it scrolls with them.
            snowParents.Clear();
            snowParents.Add(currUnit.transform);
            snowParents.Add(nbUnit.transform);
            CreatSnow();
        }
        #endregion
    }

    private void EnterPark()
    {
        // Clears DogRef's three texture lists before the strips are filled.
        DogRef.i.dkinTts.Clear();
        DogRef.i.dkinATts.Clear();
        DogRef.i.dEyeTts.Clear();


        // Places and fills currUnit from the statics left by FixNbPosi or PosiParkVal, then calls
        // NbInfo.Toggle with false for the target room.
        Tool.CompX(currUnit, initUnitH);
        currUnit.Init(initRoomId);
        NbInfo.i.Toggle(currUnit.rooms[initRoomIdx].transform, false);

        // The neighbor's type is cleared before UpdNbUnit asks TryUpd whether to reload its rooms.
        nbUnit.UpdType(NbType.None);

        UpdNbUnit(initNbType);




        DarkUi.i.isAct = false;
        // When ParkMgr set isFind, the flag is consumed and the music and task steps are skipped.
        if (ParkMgr.i.isFind)
        {
            ParkMgr.i.isFind = false;
        }
        else
        {
            SoundManager.Instance.PlayMusic();

            TaskManager.OptFunc(0);
            TaskManager.TaskExecute(13, 1);
        }
    }

    private void EnterButy()
    {
        // Nine-room counterpart of EnterPark, driven by the b-prefixed statics from FixPyPosi or
        // PosiButyVal.
        Tool.CompX(currUnit, bInitUnitH);
        currUnit.Init(bInitRoomId);
        NbInfo.i.Toggle(currUnit.rooms[bInitRoomIdx].transform, false);

        nbUnit.UpdType(NbType.None);
        UpdNbUnit(bInitNbType);

        DarkUi.i.isAct = false;
        // When ParkMgr set bIsFind, the flag is consumed and the music is skipped.
        if (ParkMgr.i.bIsFind)
        {
            
            ParkMgr.i.bIsFind = false;
        }
        else
        {
           
            SoundManager.Instance.PlayMusic();
        }
    }
    #region update

    public void Update()
    {
        UpdPasser();

        // Tries for a new passer once every Constants.passerRdmTime seconds.
        if (Time.time - prevPsrTime > Constants.passerRdmTime)
        {
            prevPsrTime = Time.time;
            RdmPasser();
        }

        if (dogDir == NbType.Prev || dogDir == NbType.Next)
        {
            UpdDogGo();
        }
    }
    #endregion
    #region touch

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        // Any touch clears the visit and park UI flags and closes an open neighbor dog info.
        Friend.iVisitAct = false;
        ParkUi.i.isAct = false;
        if (NbInfo.i.dog != null)
        {
            NbInfo.i.Unact();
        }

        // Dog layer: starts walking, unless a box is being opened or the shop is open; an open
        // park menu is closed first.
        if (tf.gameObject.layer == Constants.LAYER_DRAG)    // dog
        {
            if (isOpenBox) return;  // 开箱子中
            if (CatShopUI.IsOpen) { return; }    // 商店打开
            if (FixUi.i.menuParkVisible)
            {
                FixUi.i.OnClickParkMenu();
            }
            DogGo(posi);
        }
        else if (tf.gameObject.layer == Constants.LAYER_TEMP1)
        {
            // Lamp objects are direct children of their CatParkUnit.
            tf.parent.GetComponent<CatParkUnit>().SwitchLamp(tf);
        }
        else if (tf.gameObject.layer == Constants.LAYER_TEMP3)
        {
            // Door objects carry a TransDoorSrc; touches on anything else on this layer are
            // ignored.
            TransDoorSrc trans = tf.GetComponent<TransDoorSrc>();
            if (null != trans)
            {
                trans.OnClickDoor();
            }
        }
    }

    public override void MouseMove(Transform tf, Vector3 posi)
    {
        // Dragging keeps retargeting the dog under the same blocks as MouseDown.
        if (tf.gameObject.layer == Constants.LAYER_DRAG)    // dog
        {
            if (isOpenBox) return;  // 开箱子中
            if (CatShopUI.IsOpen) { return; }    // 商店打开

            DogGo(posi);
        }
    }

    public override void MouseUp(Transform tf, Vector3 posi)
    {
        if (tf.gameObject.layer == Constants.LAYER_DRAG)    // dog
        {

            // While a box is being sought or opened, releasing does not stop the dog, so the seek
            // carries on.
            if (isOpenBox) return;
            DogStop();
        }
        else if (tf.gameObject.layer == Constants.LAYER_ITEM)    // 家园装饰
        {
            // Releasing on a home decoration calls NbInfo.Toggle with true for it.
            NbInfo.i.Toggle(tf, true);
        }
    }
    #endregion

    #region main app

    // click + drag
    public void DogGo(Vector3 posi)
    {
        // Ignored after an end stop until DogStop clears the flag.
        if (isStopMouse) return;

        // The target is 0.5 minus Tool.PerScrnH's value; for example 0.2 becomes 0.3, which
        // UpdDogSpeed compares with dogPer.
        mousePer = 0.5f - Tool.PerScrnH(posi.x);
        UpdDogSpeed();
    }

    // mouse up
    public void DogStop()
    {
        // Returns the dog to its standing pose and clears direction, speed, target and the input
        // block.
        if (DogMgr.i.iDogScript != null)
        {
            DogMgr.i.iDogScript.ParkStand();
        }

        isStopMouse = false;
        dogDir = NbType.None;
        dogSpeed = 0f;
        mousePer = 0;
    }
    #endregion

    #region update

    #region dog movement
    private void UpdDogGo()
    {
        // Each branch below decides whether the dog walks or the strips scroll; only the strips
        // path reaches the room bookkeeping at the end.
        isUpdDog = false;
        if (dogDir == NbType.Prev)
        {
            // Heading prev lifts both next bans; a prev ban from ParkMgr freezes the dog and the
            // strips alike.
            ParkMgr.i.isNextBan = false;
            ParkMgr.i.bIsNextBan = false;
            if (ParkMgr.i.isPrevBan || ParkMgr.i.bIsPrevBan) // 不能来的不移动狗 和 NB
            {
                return;
            }
            // Faces the dog along its heading: +90 degrees for prev, -90 for next.
            DogMgr.i.iDog.eulerAngles = 90f * Vector3.up;
            // The dog walks instead of the scenery while it is short of dogStdPer, when an end
            // flag is set, or while it is seeking a box.
            if (dogPer < dogStdPer || isPrevEnd || bIsPrevEnd || tarBox != null)
            {
                // is edge nb
                if (dogPer > dogEdgePer)
                {
                    // Past dogEdgePer at a prev end, the dog stops, shows the end notice, and
                    // ignores drags until release.
                    if (isPrevEnd || bIsPrevEnd)
                    {
                        DogStop();
                        isStopMouse = true;
                        NoticeUi.iNote(LocalLang.Park.end);
                        return;
                    }
                }

                UpdDogDelta();
                // Heading prev, the box is reached once it is no longer ahead, that is once
                // BoxPrevDog turns false.
                if (tarBox != null && !BoxPrevDog())
                {
                    SeekOver();
                }
                return;
            }
            else
            {
                // Scrolling prev again means the next-side end flags no longer hold.
                isNextEnd = false;
                bIsNextEnd = false;
            }
        }
        else
        {
            ParkMgr.i.isPrevBan = false;
            ParkMgr.i.bIsPrevBan = false;
            if (ParkMgr.i.isNextBan || ParkMgr.i.bIsNextBan) // 不能来的不移动狗 和 NB
            {
                return;
            }
            DogMgr.i.iDog.eulerAngles = -90f * Vector3.up;
            // Mirror of the prev case, with the signs of dogStdPer and dogEdgePer reversed.
            if (dogPer > dogStdPer || isNextEnd || bIsNextEnd || tarBox != null)
            {
                // is edge nb
                if (dogPer < -dogEdgePer)
                {
                    if (isNextEnd || bIsNextEnd)
                    {
                        DogStop();
                        isStopMouse = true;
                        NoticeUi.iNote(LocalLang.Park.end);
                        return;
                    }
                }
                UpdDogDelta();
                // Heading next, the box is reached once it is ahead in the prev direction, that is
                // once BoxPrevDog turns true.
                if (tarBox != null && BoxPrevDog())
                {
                    SeekOver();
                }
                return;
            }
            else
            {
                isPrevEnd = false;
                bIsPrevEnd = false;
            }
        }

        // The strips move opposite to the dog's speed, and val is currUnit's new offset.
        float val = Tool.CompDeltaX(currUnit, Time.deltaTime * -dogSpeed);

        // A negative offset brings the prev neighbor, placed at currUnit + deltaH, into play.
        if (val < 0f)   // scroll to front
        {
            #region
            UpdNbUnit(NbType.Prev);

            float posi = Tool.CompX(nbUnit);
            // With deltaH 580 in Park, halfH is 290. currUnit at -300 puts nbUnit at 280, which
            // requests the prev rooms; at -600, nbUnit sits at -20 and the strips swap, the old
            // current becoming the next neighbor.
            if (posi < halfH)
            {
                ParkMgr.i.UpdPrevNbPy(nbUnit.minId);

                if (posi < 0f)
                {
                    SwapUnit(NbType.Next);
                }
            }
            #endregion
        }
        else    // scroll to next
        {
            #region
            UpdNbUnit(NbType.Next);

            float posi = Tool.CompX(nbUnit);
            // Mirror case: nbUnit sits at currUnit - deltaH and takes over once it passes 0.
            if (posi > -halfH)
            {
                ParkMgr.i.UpdNextNbPy(nbUnit.maxId);

                if (posi > 0f)
                {
                    SwapUnit(NbType.Prev);
                }
            }
            #endregion
        }

        // start Update val
        switch (loc)
        {
            // Records which room is centered, so the next EnterPark or EnterButy resumes there,
            // and raises end flags at ParkMgr's bounds.
            case Locale.Park:
                PosiParkVal();
                break;

            case Locale.Buty:
                PosiButyVal();
                break;
        }
        // end Update val
    }
    #endregion

    #region specific park val posi

    /// <summary>
    /// Maps currUnit's offset to the centered room using the roomHs thresholds. It writes the init
    /// statics in the same form FixNbPosi produces and toggles that room's info off.
    /// </summary>
    private void PosiParkVal()
    {
        float unitPosi = Tool.CompX(currUnit);
        float nbPosi = Tool.CompX(nbUnit);

        if (unitPosi < 0)    //scroll to prev
        {
            int id;
            // For example, -300 lies between -380 and -250, so room 2 of the prev neighbor is
            // centered. Its id is minId - 1, and initRoomId is minId - 3, the neighbor's first
            // room.
            if (unitPosi < roomHs[0])
            {
                NbInfo.i.Toggle(nbUnit.rooms[1].transform, false);
                id = currUnit.minId - 2;
                initRoomId = currUnit.minId - 3;
                initRoomIdx = 1;
                initUnitH = nbPosi;
                initNbType = NbType.Next;
            }
            else if (unitPosi < roomHs[1])
            {
                NbInfo.i.Toggle(nbUnit.rooms[2].transform, false);
                id = currUnit.minId - 1;
                initRoomId = currUnit.minId - 3;
                initRoomIdx = 2;
                initUnitH = nbPosi;
                initNbType = NbType.Next;
            }
            else if (unitPosi < roomHs[2])
            {
                NbInfo.i.Toggle(currUnit.rooms[0].transform, false);
                id = currUnit.minId;
                initRoomId = currUnit.minId;
                initRoomIdx = 0;
                initUnitH = unitPosi;
                initNbType = NbType.Prev;
            }
            else
            {
                NbInfo.i.Toggle(currUnit.rooms[1].transform, false);
                id = currUnit.minId + 1;
                initRoomId = currUnit.minId;
                initRoomIdx = 1;
                initUnitH = unitPosi;
                initNbType = NbType.Prev;
            }

            // When ParkMgr knows the lowest id and the centered room is at or below it, the prev
            // end flag stops further walking that way.
            if (ParkMgr.i.isMin && id <= ParkMgr.i.minId)
            {
                isPrevEnd = true;
                return;
            }
        }
        else    // scroll to next
        {
            int id;
            // Beyond 380 or 250, the centered room belongs to the next neighbor, whose first id is
            // maxId + 1.
            if (unitPosi > roomHs[3])
            {
                NbInfo.i.Toggle(nbUnit.rooms[1].transform, false);
                id = currUnit.maxId + 2;
                initRoomId = currUnit.maxId + 1;
                initRoomIdx = 1;
                initUnitH = nbPosi;
                initNbType = NbType.Prev;
            }
            else if (unitPosi > roomHs[4])
            {
                NbInfo.i.Toggle(nbUnit.rooms[0].transform, false);
                id = currUnit.maxId + 1;
                initRoomId = currUnit.maxId + 1;
                initRoomIdx = 0;
                initUnitH = nbPosi;
                initNbType = NbType.Prev;
            }
            else if (unitPosi > roomHs[5])
            {
                NbInfo.i.Toggle(currUnit.rooms[2].transform, false);
                id = currUnit.maxId;
                initRoomId = currUnit.minId;
                initRoomIdx = 2;
                initUnitH = unitPosi;
                initNbType = NbType.Next;
            }
            else
            {
                NbInfo.i.Toggle(currUnit.rooms[1].transform, false);
                id = currUnit.maxId - 1;
                initRoomId = currUnit.minId;
                initRoomIdx = 1;
                initUnitH = unitPosi;
                initNbType = NbType.Next;
            }

            // Next-side counterpart, using ParkMgr's highest known id.
            if (ParkMgr.i.isMax && id >= ParkMgr.i.maxId)
            {
                isNextEnd = true;
                return;
            }
        }
    }

    /// <summary>
    /// Nine-room version of PosiParkVal using bRoomHs, with steps of 111 per room.
    /// </summary>
    private void PosiButyVal()
    {
        float unitPosi = Tool.CompX(currUnit);
        float nbPosi = Tool.CompX(nbUnit);

        if (unitPosi < 0)    //scroll to prev
        {
            int id;
            // For example, -500 is not below -999 through -555 but is below -444 (bRoomHs[5]), so
            // currUnit's room 0 is centered with id minId.
            if (unitPosi < bRoomHs[0])
            {
                NbInfo.i.Toggle(nbUnit.rooms[4].transform, false);
                id = currUnit.minId - 5;
                bInitRoomId = currUnit.minId - 9;
                bInitRoomIdx = 4;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi < bRoomHs[1])
            {
                NbInfo.i.Toggle(nbUnit.rooms[5].transform, false);
                id = currUnit.minId - 4;
                bInitRoomId = currUnit.minId - 9;
                bInitRoomIdx = 5;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi < bRoomHs[2])
            {
                NbInfo.i.Toggle(nbUnit.rooms[6].transform, false);
                id = currUnit.minId - 3;
                bInitRoomId = currUnit.minId - 9;
                bInitRoomIdx = 6;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi < bRoomHs[3])
            {
                NbInfo.i.Toggle(nbUnit.rooms[7].transform, false);
                id = currUnit.minId - 2;
                bInitRoomId = currUnit.minId - 9;
                bInitRoomIdx = 7;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi < bRoomHs[4])
            {
                NbInfo.i.Toggle(nbUnit.rooms[8].transform, false);
                id = currUnit.minId - 1;
                bInitRoomId = currUnit.minId - 9;
                bInitRoomIdx = 8;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi < bRoomHs[5])
            {
                NbInfo.i.Toggle(currUnit.rooms[0].transform, false);
                id = currUnit.minId;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 0;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi < bRoomHs[6])
            {
                NbInfo.i.Toggle(currUnit.rooms[1].transform, false);
                id = currUnit.minId + 1;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 1;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi < bRoomHs[7])
            {
                NbInfo.i.Toggle(currUnit.rooms[2].transform, false);
                id = currUnit.minId + 2;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 2;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi < bRoomHs[8])
            {
                NbInfo.i.Toggle(currUnit.rooms[3].transform, false);
                id = currUnit.minId + 3;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 3;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Prev;
            }
            else
            {
                NbInfo.i.Toggle(currUnit.rooms[4].transform, false);
                id = currUnit.minId + 4;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 4;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Prev;
            }

            // Prev end check against ParkMgr's lowest Buty id.
            if (ParkMgr.i.bIsMin && id <= ParkMgr.i.bMinId)
            {
                bIsPrevEnd = true;
                return;
            }
        }
        else    // scroll to next
        {
            int id;
            // For example, 500 exceeds none of 999 through 555 but exceeds 444 (bRoomHs[14]), so
            // currUnit's room 8, id maxId, is centered.
            if (unitPosi > bRoomHs[9])
            {
                NbInfo.i.Toggle(nbUnit.rooms[4].transform, false);
                id = currUnit.maxId + 5;
                bInitRoomId = currUnit.maxId + 1;
                bInitRoomIdx = 4;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi > bRoomHs[10])
            {
                NbInfo.i.Toggle(nbUnit.rooms[3].transform, false);
                id = currUnit.maxId + 4;
                bInitRoomId = currUnit.maxId + 1;
                bInitRoomIdx = 3;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi > bRoomHs[11])
            {
                NbInfo.i.Toggle(nbUnit.rooms[2].transform, false);
                id = currUnit.maxId + 3;
                bInitRoomId = currUnit.maxId + 1;
                bInitRoomIdx = 2;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi > bRoomHs[12])
            {
                NbInfo.i.Toggle(nbUnit.rooms[1].transform, false);
                id = currUnit.maxId + 2;
                bInitRoomId = currUnit.maxId + 1;
                bInitRoomIdx = 1;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi > bRoomHs[13])
            {
                NbInfo.i.Toggle(nbUnit.rooms[0].transform, false);
                id = currUnit.maxId + 1;
                bInitRoomId = currUnit.maxId + 1;
                bInitRoomIdx = 0;
                bInitUnitH = nbPosi;
                bInitNbType = NbType.Prev;
            }
            else if (unitPosi > bRoomHs[14])
            {
                NbInfo.i.Toggle(currUnit.rooms[8].transform, false);
                id = currUnit.maxId;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 8;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi > bRoomHs[15])
            {
                NbInfo.i.Toggle(currUnit.rooms[7].transform, false);
                id = currUnit.maxId - 1;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 7;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi > bRoomHs[16])
            {
                NbInfo.i.Toggle(currUnit.rooms[6].transform, false);
                id = currUnit.maxId - 2;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 6;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Next;
            }
            else if (unitPosi > bRoomHs[17])
            {
                NbInfo.i.Toggle(currUnit.rooms[5].transform, false);
                id = currUnit.maxId - 3;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 5;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Next;
            }
            else
            {
                NbInfo.i.Toggle(currUnit.rooms[4].transform, false);
                id = currUnit.maxId - 4;
                bInitRoomId = currUnit.minId;
                bInitRoomIdx = 4;
                bInitUnitH = unitPosi;
                bInitNbType = NbType.Next;
            }

            // Next end check against ParkMgr's highest Buty id.
            if (ParkMgr.i.bIsMax && id >= ParkMgr.i.bMaxId)
            {
                bIsNextEnd = true;
                return;
            }
        }
    }
    #endregion

    #region unt op
    private void UpdUnit()
    {
        // Refreshes the rooms of both strips in place.
        currUnit.UpdRoom();
        nbUnit.UpdRoom();
    }

    private void UpdNbUnit(NbType type)
    {
        // None leaves the neighbor where it is.
        switch (type)
        {
            case NbType.Prev:
                UpdPrevUnit();
                break;

            case NbType.Next:
                UpdNextUnit();
                break;
        }
    }

    private void UpdPrevUnit()
    {
        // Keeps the neighbor exactly deltaH on the prev side of currUnit and reloads its rooms
        // from minId - 1 when TryUpd reports a change.
        float posiX = Tool.CompX(currUnit) + deltaH;
        Tool.CompX(nbUnit, posiX);

        if (nbUnit.TryUpd(NbType.Prev))
        {
            nbUnit.UpdRoom(currUnit.minId - 1);
        }
    }

    private void UpdNextUnit()
    {
        // Keeps the neighbor deltaH on the next side and reloads its rooms from maxId + 1 when
        // TryUpd reports a change.
        float posiX = Tool.CompX(currUnit) - deltaH;
        Tool.CompX(nbUnit, posiX);

        if (nbUnit.TryUpd(NbType.Next))
        {
            nbUnit.UpdRoom(currUnit.maxId + 1);
        }
    }

    private void SwapUnit(NbType type)
    {
        // Exchanges the references; the old current becomes the neighbor on the side given by
        // type.
        CatParkUnit tmpUnit = currUnit;
        currUnit = nbUnit;
        nbUnit = tmpUnit;

        currUnit.UpdType(NbType.Curr);
        nbUnit.UpdType(type);
    }
    #endregion

    public void ForbidGo()
    {
        // Shows the notice and clears the neighbor's type, so the next UpdNbUnit asks TryUpd
        // again.
        NoticeUi.iNote(LocalLang.Park.reqNb);
        nbUnit.UpdType(NbType.None);
    }
    #endregion

    #region appValue
    public void UpdDogDelta()
    {
        // Moves the dog by its speed times the frame time, stores the new position over unitH,
        // then retargets the speed toward mousePer.
        dogPer = Tool.CompDeltaX(DogMgr.i.iDog, Time.deltaTime * dogSpeed) / unitH;

        UpdDogSpeed();

        isUpdDog = true;
    }

    private void UpdDogSpeed()
    {
        // The speed is proportional to the gap between target and dog: mousePer 0.3 and dogPer 0.1
        // give 2 * 0.2 * 180 = 72.
        float speed = 2f * (mousePer - dogPer) * dogMaxSpeed;

        // Same sign as the current speed, or either one zero: the new speed is taken as is.
        if (speed * dogSpeed >= 0f)
        {
            dogSpeed = speed;
        }
        else
        {
            // A reversal is taken only when the new speed exceeds 8 in size, which damps flipping
            // near the target.
            dogSpeed = Mathf.Abs(speed) > 8f ? speed : dogSpeed;
        }

        if (dogSpeed > 0f)
        {
            dogDir = NbType.Prev;

            // Short of dogStdPer, the speed is halved before clamping; 72 becomes 36, which the
            // clamp raises to 54.
            if (dogPer < dogStdPer)
            {
                dogSpeed *= 0.5f;
            }

            // Positive speeds stay in 54..180.
            dogSpeed = Mathf.Clamp(dogSpeed, dogMinSpeed, dogMaxSpeed);
        }
        else
        {
            dogDir = NbType.Next;

            if (dogPer > dogStdPer)
            {
                dogSpeed *= 0.5f;
            }

            // Zero or negative speeds stay in -180..-54, so a zero speed becomes -54 with
            // direction Next.
            dogSpeed = Mathf.Clamp(dogSpeed, -dogMaxSpeed, -dogMinSpeed);
        }

        DogGoFreq(DogMgr.i.iDogScript, dogSpeed);
    }
    #endregion

    #region seek box

    private bool BoxPrevDog()
    {
        // True when the box lies in the prev direction from the dog.
        return Tool.CompX(tarBox) > Tool.CompX(DogMgr.i.iDog);
    }

    public void SeekBox(Transform box)
    {
        // Only one box at a time; a second request just shows the notice.
        if (isOpenBox)
        {
            NoticeUi.iNote(LocalLang.Park.openBox);
            return;
        }

        isOpenBox = true;
        tarBox = box;

        #region compute direct and speed
        // Starts at dogBoxSpeed (90) toward the box; UpdDogDelta recomputes the speed from
        // mousePer on later frames.
        if (BoxPrevDog())
        {
            dogDir = NbType.Prev;
            dogSpeed = dogBoxSpeed;
        }
        else
        {
            dogDir = NbType.Next;
            dogSpeed = -dogBoxSpeed;
        }

        DogGoFreq(DogMgr.i.iDogScript, dogSpeed);
        #endregion
    }

    private void SeekOver()
    {
        // Stops the dog before sending the open request; OpenBox runs later through iOpenBox.
        DogStop();
        ReqOpen();

        SoundManager.Instance.PlaySound("openui", false);
    }

    private void ReqOpen()
    {
        JSONObject jo = new JSONObject();

        jo.Add("m", "cs");
        jo.Add("cmd", "2");
        // The box's parent name goes out as the user id, and DelBox reads it the same way.
        jo.Add("u", tarBox.parent.name);
        jo.Add("uuid", tarBox.name);

        GameUtils.SendMsg(jo);
    }

    private void OpenBox()
    {
        // Without a target box there is nothing to animate.
        if (tarBox == null)
        {
            return;
        }

        StartCoroutine(_OpenBox());
    }

    private IEnumerator _OpenBox()
    {
        int i = 0;
        while (i < BoxDad.i.boxTts.Length)
        {
            yield return new WaitForSeconds(0.3f);
            // Shows each BoxDad frame for 0.3 s, then waits 1 s before DelBox. Reading
            // renderer.material makes a per-object copy, which DelBox or Gc destroys.
            tarBox.renderer.material.mainTexture = BoxDad.i.boxTts[i];
            ++i;
        }

        yield return new WaitForSeconds(1f);

        DelBox();
    }

    private void DelBox()
    {
        string uId = tarBox.parent.name;
        // Marks that user's neighbor entry as having no box, lets BoxDad release it, and frees the
        // copied material.
        ParkMgr.i.GetNbByNum(uId).isBox = false;

        BoxDad.i.GcBox(uId);
        Tool.Destroy(tarBox.renderer.material);
        tarBox = null;
        isOpenBox = false;
    }

    #endregion

    #region passer

    private void UpdPasser()
    {
        LinkedListNode<ParkDog> node = passers.First;
        while (node != null)
        {
            ParkDog psr = node.Value;
            // Takes the next node before calling Update, so the walk continues if Update unlinks
            // the current node.
            node = node.Next;
            psr.Update();
        }
    }

    private void RdmPasser()
    {
        // Skips when ParkMgr's queue is empty or when Tool.IsRdm(0.5f) returns true.
        if (ParkMgr.i.passers.Count == 0 || Tool.IsRdm(0.5f)) return;

        string uId = ParkMgr.i.passers.Dequeue();
        // The player's own id is dropped from the queue, and no passer is built while NActivity.i
        // exists.
        if (uId == DataFactory.MyUserId) return;
        if (NActivity.i == null)
            ParkMgr.i.VisitData(uId, BldPasser, null);
    }

    public void BldPasser(string uId, object param)
    {
        // Unity's overloaded equality makes this true once the park object is destroyed, so a late
        // callback after Gc does nothing.
        if (this == null) return;
        GameData dataMain = DataFactory.GetData<UserData>(uId).mainDogData;

        // A dog DogMgr already has is not added again.
        if (DogMgr.i.HasDog(dataMain.key))
        {
            return;
        }
        ParkDog psr = new ParkDog(dataMain);
        passers.AddLast(psr);
    }
    #endregion

    public void InitDog(Transform dog, int dir)
    {
        // Places the dog at the park's own position at depth 40 and faces it 90 * dir degrees (dir
        // -1 gives -90).
        Vector3 pos = new Vector3(transform.position.x, transform.position.y, 40);

        dog.position = pos;
        dog.eulerAngles = 90 * dir * Vector3.up;

        dog.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    public void DogGoFreq(BaseDogScript model, float speed)
    {
        if (model == null) return;

        // Maps the speed to 0..1 for the animation: speed 72 gives (72 - 54) / 126 ≈ 0.14, and the
        // limits 54 and 180 give 0 and 1.
        speed = Mathf.Abs(speed) - dogMinSpeed;     // 去固定值变动值
        model.ParkGo(speed / dogSpeedLen);          // 最大值归一化
    }

    // reset dress and door
    private void Dress()
    {
        // Festival roads come from Store; otherwise the texture follows day or night.
        if (Constants.isFest)
        {
            road.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("park/road");
        }
        else
        {
            if (Global.i.isDay)
            {
                road.renderer.sharedMaterial.mainTexture = roadTt;
            }
            else
            {
                road.renderer.sharedMaterial.mainTexture = roadTtN;
            }

        }


        switch (loc)
        {
            case Locale.Park:
                // Park dresses the shared look once on currUnit and the per-unit look on both
                // strips.
                currUnit.DressShared();
                currUnit.DressSpecial();

                nbUnit.DressSpecial();
                break;
            case Locale.Buty:
                // Buty replaces whatever road texture was set above.
                road.renderer.sharedMaterial.mainTexture = bRoadTt;
                break;
        }
    }

    public void Leave()
    {
        Gc();
    }

    private void Gc()
    {
        // Frees the material copy of a box still being opened.
        if (tarBox != null)
        {
            Tool.Destroy(tarBox.renderer.material);
        }

        NbInfo.i.dog = null;

        foreach (ParkDog psr in passers)
        {
            psr.Gc();
        }
        // Releases passers and both strips before the park object is destroyed immediately.
        currUnit.Gc();
        nbUnit.Gc();

        i = null;
        Tool.DestroyImmediate(gameObject);

        Tool.MemoryUpDeep();

        #region common gc
        // The managed object outlives DestroyImmediate, so the static, field and ParkMgr flag
        // resets that follow still run.
        CommGc();
        // app
        isPrevEnd = false;
        isNextEnd = false;
        ParkMgr.i.isFind = false;
        ParkMgr.i.isPrevBan = false;
        ParkMgr.i.isNextBan = false;
        //buty
        bIsPrevEnd = false;
        bIsNextEnd = false;
        ParkMgr.i.bIsFind = false;
        ParkMgr.i.bIsPrevBan = false;
        ParkMgr.i.bIsNextBan = false;
        #endregion
    }

    // decorate
    /// <summary>
    /// 装饰功能
    /// </summary>
    /// <param name="item"></param>
    public void DealCacheDecorateHouse(BagItem item)
    {
        // Nothing happens unless the player's own room is loaded in one of the strips.
        CatUnitRoom myRoom = GetMyHouse();
        if (myRoom == null) return;

        int propType = CatUnitRoom.GetHouseItemKeyByID(item.sId);

        // When the shop's selection type is 1, a furniture or floor item toggles on each call;
        // toggling it off removes its highlight and ends here.
        if (propType == HOUSE_FURNITURE || propType == HOUSE_FLOORS)//玩家选择的是家具
        {
            if (CatShopUI.nowSltType == 1)
            {
                item.isUse = !item.isUse;
                if (!item.isUse)//玩家取消地板家具的操作
                {
                    BagMgr.i.UnHLightItem(item);
                    return;
                }
            }
        }
        // A wall item removes the highlight from the bag item matching the wall currently shown.
        if (propType == HOUSE_WALL)
        {
            if (myRoom.m_wallImg != null)
            {
                BagItem unusefromitem = BagMgr.i.GetHouseItemFromBag(myRoom.m_wallImg.sId);
                if (unusefromitem != null)
                {
                    BagMgr.i.UnHLightItem(unusefromitem);
                }
            }
        } else
        {
            // Other types, except furniture and floors, remove the highlight from the in-use item
            // BagMgr returns for this sId, so only one of them stays lit.
            BagItem unusefromitem = BagMgr.i.GetHouseItemFromUse(item.sId, false);
            if (unusefromitem != null && propType != HOUSE_FURNITURE && propType != HOUSE_FLOORS)
            {
                BagMgr.i.UnHLightItem(unusefromitem);
            }
        }
        // The chosen item is highlighted in every case that reaches here.
        BagMgr.i.HLightItem(item);
    }

    public GameObject GetHouseItemObjByKey(string strKey)
    {
        // Returns null, with an error log, when the player's room is not loaded.
        CatUnitRoom myHouse = GetMyHouse();
        if (myHouse == null)
        {
            Debug.LogError("my room not find");
            return null;
        }
        return myHouse.GetObjByItem(strKey);
    }

    /// <summary>
    /// 主要用于加载最后一次操作纯本地数据
    /// </summary>
    /// <param name="item"></param>
    public void DecorateMyHouse(BagItem item)
    {
        // Applies one item to the player's room; it only logs when the room is absent.
        CatUnitRoom myRoom = GetMyHouse();
        if (myRoom == null)
        {
            Debug.Log("my room not find");
            return;
        }
        myRoom.DecoratOne(item);
    }

    public void DecorateMyHouse(string strID)
    {
        // Applies decoration by id string to the player's room.
        CatUnitRoom myRoom = GetMyHouse();
        if (myRoom == null)
        {
            Debug.Log("my room not find");
            return;
        }
        myRoom.DecorateHouse(strID);
    }
    public void DecorateMyHouse(Dictionary<int, List<BagItem>> dic)
    {
        // Applies a whole item map, keyed by int, to the player's room under the player's id.
        CatUnitRoom myRoom = GetMyHouse();
        if (myRoom == null)
        {
            return;
        }
        myRoom.DecorateHouse(dic, DataFactory.MyUserId);
    }

    public CatUnitRoom GetMyHouse()
    {
        // Searches currUnit first, then nbUnit; returns null when neither strip holds the player's
        // room.
        for (int i = 0, size = currUnit.rooms.Length; i < size; ++i)
        {
            if (currUnit.rooms[i].userId == DataFactory.MyUserId)
            {
                return currUnit.rooms[i];
            }
        }

        for (int i = 0, size = nbUnit.rooms.Length; i < size; ++i)
        {
            if (nbUnit.rooms[i].userId == DataFactory.MyUserId)
            {
                return nbUnit.rooms[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Parents for snow; Start fills it with the two strips before calling CreatSnow.
    /// </summary>
    private List<Transform> snowParents = new List<Transform>();

    public void CreatSnow()
    {
        // One snow object per parent, skipped when Store returns none.
        for (int i = 0; i < snowParents.Count; i++)
        {
            GameObject obj = Store.i.GetGo("other/Snow_NoSplash_Street");
            if (obj != null)
            {
                // Assigning transform.parent keeps the world pose, so the prefab's local position,
                // scale and rotation are saved and restored relative to the new parent.
                Vector3 _position = obj.transform.localPosition;
                Vector3 _scale = obj.transform.localScale;
                Vector3 _rotate = obj.transform.localEulerAngles;

                obj.transform.parent = snowParents[i];
                obj.transform.localPosition = _position;
                obj.transform.localScale = _scale;
                obj.transform.localEulerAngles = _rotate;
            }
        }

    }
}
