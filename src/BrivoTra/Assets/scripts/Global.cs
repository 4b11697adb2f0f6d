/*
 * Global is the persistent singleton that starts the app and ties its subsystems together. Awake
 * and Start set up logging, fonts, maps and services, then select the first camera. Each frame,
 * Update polls the network and platform services and runs the timed day/night and memory checks.
 * The actCamera setter leaves the old scene, then infers the new Locale from whichever scene
 * singleton owns the new camera. The mouse handlers look up a MouseUi or MouseGo on an ancestor at
 * press time and store it in a KvList, so move and release events reach the same handler. Logout
 * commits bag data, clears every manager and destroys this object before loading the game again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using UnityEngine;

// This is the game's global object.
// We could build lots of things on its Awake.
public class Global : MonoBehaviour {
    /// <summary>
    /// Set once in Start from the screen's width and height, and shared statically by all users.
    /// </summary>
    public static ScrnRatio scrnRatio;

    #region GO and component/script on the GO.
    public Transform dogTier;
    public Transform itemTier;
    public Transform tempTier;
    public Transform cam;
    public Font bFont;
    public Font sFont;
    [HideInInspector] public Font nFont;
    public Material nFontMat;
    public TextAsset fanLut;
    public Material fontGrayMat;
    public Material fontOrgMat;
    public Color orgColor;
    public Font font;
    public Font btnFont;
    public Material btnMat;
    public Material fontWhiteMat;

    /// <summary>
    /// Written and read outside this file; nothing here sets or uses it.
    /// </summary>
    public Matrix4x4 guiMatrix;
    public bool isSetGuiMatrix;
    /// <summary>
    /// Cached from the camera given to actCamera, along with actGuiLayer; both are replaced
    /// together each time the camera changes.
    /// </summary>
    public BaseCam actBaseCam;
    public GUILayer actGuiLayer;
    public static Dictionary<int, int> itemTypeMap;
    public static Dictionary<int, int> shopItemTypeMap;
    public int[] itemTypes;
    #endregion

    #region Key data.
    /// <summary>
    /// Starts as ENUM_NONE; nothing here assigns another value.
    /// </summary>
    public GameType m_gameType = GameType.ENUM_NONE;
    /// <summary>
    /// Current scene locale, kept by the actCamera setter; its old value decides which scene's
    /// Leave call runs when the camera changes.
    /// </summary>
    public Locale loc;
    public bool IsMyRoom;
    public bool isInitGame, isEnterGame;
    public bool isDay;
    /// <summary>
    /// Set to true to make the next actCamera assignment run its full switch even when the camera
    /// is unchanged; the setter clears it again.
    /// </summary>
    public bool isForceCam;
    #endregion

    #region UI positions.
    /// <summary>
    /// Pairs the GUI element pressed in UiMouseDown with its handler, possibly null, until
    /// UiMouseUp removes the pair.
    /// </summary>
    public KvList<GUIElement, MouseUi> mouseUis;
    public KvList<Transform, MouseGo> mouseGos;
    #endregion

    #region Time and use for calculation.
    /// <summary>
    /// prevDressTime starts at negative infinity in Start, so the first UpdDress check after game
    /// init always passes its interval test.
    /// </summary>
    public float prevDressTime, prevMemoryUpTime;
    /// <summary>
    /// fixTick is the same physics step counted in 100-nanosecond ticks, worked out in Start.
    /// </summary>
    public float fixDTime;
    public int fixTick;
    #endregion

    // Singleton.
    public static Global i = null;

    #region Global shader for every Material.
    public Shader shader;
    #endregion

    #region Env vars.
    public bool ignoreOnline;
    #endregion

    public Dictionary<int, BaseDogScript> dogScripts;

    #region Camera.
    /// <summary>
    /// Scene switch point: assigning a camera leaves the current locale, swaps which camera
    /// GameObject is active, re-inits its BaseCam and recomputes loc.
    /// </summary>
    public Transform actCamera
    {
        get
        {
            return _actCam;
        }

        set
        {
            // Returning here leaves loc and all scene state untouched unless isForceCam requested
            // a forced switch.
            if (!isForceCam && _actCam == value) return;
            isForceCam = false;

            // Uses loc from before the switch, so the scene being left, not the new one, gets its
            // Leave call.
            switch (loc) {
                case Locale.Prep:
                    LeavePrep();
                    break;
                case Locale.Room:
                    House.i.LeaveRoom();
                    break;
                case Locale.Yard:
                    House.i.LeaveYard();
                    break;
                case Locale.Park: case Locale.Buty:
                    Park.i.Leave();
                    break;
                case Locale.Sport:
                    Sport.i.Leave();
                    break;
                case Locale.TowerOutSide:
                    BattleBeforeUI.i.Leave();
                    break;
                case Locale.AuctionStreet:
                    AuctionStreetScene.i.Leave();
                    break;
                case Locale.AuctionHouse:
                    AuctionHouseScene.i.LeaveHouse();
                    break;
                default:
                    break;
            }

            // The old BaseCam is switched off before actBaseCam is overwritten with the new
            // camera's component; reversing these steps would deactivate the new camera's script
            // instead.
            if (_actCam != null) {
                _actCam.gameObject.active = false;
                actBaseCam.srcAct = false;
            }
            _actCam = value;
            // A null value throws here, after the old camera has already been deactivated.
            actGuiLayer = value.GetComponent<GUILayer>();
            actBaseCam = value.GetComponent<BaseCam>();
            value.gameObject.active = true;
            actBaseCam.srcAct = true;
            actBaseCam.Init();

            // The first matching scene camera wins, and each singleton is null-checked because
            // scenes may not be loaded; a camera matching none leaves loc at its previous value.
            if (cam == value) {
                loc = Locale.Prep;
            } else if (House.i != null && House.i.yardCam == value) {
                loc = Locale.Yard;
            } else if (House.i != null && House.i.roomCam == value) {
                loc = Locale.Room;
            } else if (Park.i != null && Park.i.cam == value) {
                loc = Park.loc;
            } else if (AuctionStreetScene.i != null && AuctionStreetScene.i.cam == value) {
                loc = AuctionStreetScene.loc;
            } else if (AuctionHouseScene.i != null && AuctionHouseScene.i.cam == value) {
                loc = Locale.AuctionHouse;
            } else if (Sport.i != null && Sport.i.cam == value) {
                loc = Locale.Sport;
            } else if (FresbeeMgr.i != null && FresbeeMgr.i.m_camera == value) {
                loc = Locale.Game;
            } else if (BattleBeforeUI.i != null && BattleBeforeUI.i.cam == value) {
                loc = Locale.TowerOutSide;
            }

            // Room and Yard get their Enter call only after loc is updated, mirroring the
            // LeaveRoom/LeaveYard calls made before the swap.
            if (loc == Locale.Room) {
                House.i.EnterRoom();
            } else if (loc == Locale.Yard) {
                House.i.EnterYard();
            }
        }
    }
    private Transform _actCam;
    #endregion

    #region Sys initial.
    /// <summary>
    /// Runs before Start, so the singleton i and the static maps exist before other objects' Start
    /// methods use them.
    /// </summary>
    public void Awake() {
        Debug.isDebugBuild = UnityEngine.Debug.isDebugBuild;
        // Keeps this object alive across scene loads; only Logout destroys it.
        GameObject.DontDestroyOnLoad(this);
        i = this;

        Tool.MarkSysInfo();

        Debug.Log("[Global.Awake] Launch application.");
        Debug.Log("[Global.Awake] Streamed bytes: " + Application.streamedBytes / 1024f / 1024f);

        InitMap();

        // InitMap runs first so the static item-type maps exist before XML parsing.
        LoadMgr.i.PreParseXml();

        Native.i.Awake();

        // SysSetting must follow Native.i.Awake because it reads Native.i.isLog, isProfile and
        // rwPath.
        SysSetting();

        // Darkness UI.
        if (DarkUi.i != null) DarkUi.i.Awake();
        if (NewDarkUI.i != null) NewDarkUI.i.Awake();

        ignoreOnline = false;
    }

    public void Start() {
        isInitGame = true;
        IsMyRoom = true;
        isDay = true;
        // Negative infinity makes Time.time - prevDressTime positive infinity, so the interval
        // test cannot hold back the first check.
        prevDressTime = -1 / 0.0f;

        shader = Shader.Find("Unlit/Texture");

        // Get screen ratio.
        if (Screen.width * 3 == Screen.height * 5) {
            // Matches only an exact 5:3 screen, e.g. 800x480 gives 2400 == 2400; every other
            // shape, not only 3:2, falls to H3V2.
            scrnRatio = ScrnRatio.H5V3;
        } else {
            scrnRatio = ScrnRatio.H3V2;
        }

        // Get delta time of one physics simulation.
        fixDTime = Time.fixedDeltaTime;
        // One second is 10,000,000 ticks, so a fixedDeltaTime of 0.02 gives 200,000; the cast
        // truncates any fraction.
        fixTick = (int) (10000000L * fixDTime);

        mouseUis = new KvList<GUIElement, MouseUi>();
        mouseGos = new KvList<Transform, MouseGo>();
        // 这里添加新的道具类型。
        itemTypes = new int[] {
            0x30000000,
            0x20000000,
            0x10000000,
            0x40000000,
            0x70000000,
            0x60000000,
        };

        BeanFactory.Start();

        NoticeUi.i._Start();

        Constants.Start();

        Native.i.Start();

        // Setting the property runs the full switch and sets loc to Prep, because cam is the prep
        // camera the setter checks first.
        actCamera = cam;

        SoundManager.Instance.PlayMusic();

        LoginUi.bindEnd = false;
    }


    public static void InitMap() {
        // itemTypeMap
        itemTypeMap = new Dictionary<int, int>();

        // shopItemTypeMap
        shopItemTypeMap = new Dictionary<int, int>();
        // Keys are type values in the form ItemId2Type returns. ShopItemType2Idx falls back to
        // this map after its special cases, and two types share index 0. Each key may appear once,
        // since Dictionary.Add throws on a duplicate.
        shopItemTypeMap.Add(0x30000000, 0);
        shopItemTypeMap.Add(0x20000000, 0);
        shopItemTypeMap.Add(0x10000000, 1);
        shopItemTypeMap.Add(0x40000000, 2);
        shopItemTypeMap.Add(0x70000000, 4);
        shopItemTypeMap.Add(0x60000000, 5);
        shopItemTypeMap.Add(0x50000000, 6);
    }
    #endregion

    #region Loop.
    /// <summary>
    /// Per-frame order: timeouts, character, polling, utils and HTTP are updated before the timed
    /// dress and memory checks and the pending hint.
    /// </summary>
    public void Update() {
        HTTPBase.CheckTimeOut();
        Character.i.Update();
        Poller.i.Update();
        GameUtils.Update();
        HTTPClientManager.i.Update();
        Native.i.Update();
        UpdDress();
        // Memory cleanup is skipped entirely while a PvP battle is running.
        if(!ClientBattleManager.i.IsInPvpMode)
            UpdMemoryUp();

        CheckAndHint();
    }

    public void OnApplicationQuit() {
        MoneyManager.Instance.Exit();
        Tool.SetPrefs("shit", ItemManager.preShitDate);
        Debuger.Exit();
        CacheMng.LogoutGC();
    }
    #endregion

    #region Settings.
    private void SysSetting()
    {
        if (Debug.isDebugBuild)
        {
            // Clears any earlier log callback, so HandleLog is registered at most once and only
            // when Native reports logging enabled.
            Application.RegisterLogCallback(null);
            if (Native.i.isLog) Application.RegisterLogCallback(HandleLog);
            if (Native.i.isProfile)
            {
                Profiler.logFile = Native.i.rwPath + "Profile.yxlog";
                Profiler.enabled = true;
            }
        }

        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        // Screens wider than 480 pixels use the big font; exactly 480 still gets the small one.
        font = Screen.width > 480 ? bFont : sFont;
        nFont = bFont;
        fontWhiteMat = font.material;
        // The gray and orange materials borrow the chosen font's glyph texture, so they only
        // differ in material settings from the white one.
        fontGrayMat.mainTexture = fontWhiteMat.mainTexture;
        fontOrgMat.mainTexture = fontWhiteMat.mainTexture;
        nFontMat.mainTexture = bFont.material.mainTexture;
        
        SwithPlat.InitFanLut(fanLut.text);

        string info = Tool.SysInfo();
        Debug.Log("[Global.SysSetting]\n\nLaunch application.\n\n" + info);
    }

    private void HandleLog(string log, string trace, LogType type) {
        // Warnings, errors, asserts and exceptions carry their stack trace into the written log;
        // plain Log entries do not.
        if (type != LogType.Log) log += "\n\n" + trace;
        Debuger.WriteLog(type, log);
    }
    #endregion

    #region Data flow.
    public void AdoptDog() {
        // Get bags.
        BagMgr.i.ParseData(DataFactory.MyUserId);
        TaskManager.SendTaskGetMsg();

        // In a debug build with isReAdopt, the type is forced to 0 so an existing user goes
        // through adoption again.
        if (Debug.isDebugBuild && Constants.isReAdopt) {
            DataFactory.MyGameData.type = 0;
        }

        // Check whether a new user is.
        if (DataFactory.MyGameData.type == 0)
        {
            // Type 0 is treated as a user with no adopted dog yet: adoption starts and the loading
            // UI is hurried.
            Adopt.Act();
            LoadUi.i.GoFastest();
        }
        else
        {
            Checker.i.AdoptOk();
        }
    }

    public void LoadScene() {
        Native.i.LoadLv("ResRef");
    }

    /// <summary>
    /// Clears isInitGame; when no LoadUi exists the game is entered at once, otherwise a later
    /// Undraw call does it.
    /// </summary>
    public void EnterScene() {
        isInitGame = false;
        DarkUi.i.isAct = false;
        if(LoadUi.i == null)
            EnterGame();
    }

    public void Undraw() {
        // Does nothing until EnterScene has cleared isInitGame.
        if (isInitGame) return;
        EnterGame();
    }

    /// <summary>
    /// Runs once per entry into play after loading: sets isEnterGame, which enables UpdMemoryUp,
    /// then fetches user, task, park and battle data.
    /// </summary>
    private void EnterGame() {
        SoundManager.Instance.PlayMusic();
        Tool.MemoryUpDeep();
        isEnterGame = true;

        UserDataAction.GetMyHead();
        TaskManager.CheckTask();

        ShitManager.CreateAllShit();
        ParkMgr.i.InitFrd(null);

        AdShow();
        DailyShow();

        ClientBattleManager.i.PreInit();

        // The resource download runs as a coroutine on this object, so it stops if the object is
        // destroyed in Logout.
        StartCoroutine(LoadMgr.i.DownLoadResource());

        if(Native.i.myPlat == MyPlat.WEB_QQ)
            GameUtils.SendMsg("p", "qq", "req_type", "1");

        // Requests world messages, passing WorldMsgMng.i.maxId.
        GameUtils.SendMsg("world_msg", "1", "id", WorldMsgMng.i.maxId);
    }

    private void AdShow() {
        // Ads are not shown while the task guide is active; DailyShow skips for the same reason.
        if (TaskManager.IsOnGuide) return;
        AdUi.OpenUI();
    }

    // Show all the daily messages.
    private void DailyShow() {
        if (TaskManager.IsOnGuide) return;
        UserData d = DataFactory.MyUserData;

        //__ 1. System callback dog count exceed the store volume.
        if (d.nowDogCntNoStore > DataFactory.MyUserData.liveDogCnt) {
            // Either the system-callback baby UI opens, or message 10147 with the live dog count
            // is placed at the front of the alert list.
            if (DataFactory.MyUserData.mustSysBkDog) {
                BabyUI.OpenUI(new object[] { 11 });
            } else {
                MsgData mData = new MsgData();
                mData.MsgId = "10147";
                mData.SetParamValues(DataFactory.MyUserData.liveDogCnt.ToString());
                MsgManager.alertList.Insert(0, mData);
            }
        }

        //__ 2. Daily receive on different status.
        if (d.rwdTimes > 0) {
            // The reward and baby panels are exclusive, and each turns alertFlag off; only when
            // neither shows is the alert list flushed right away.
            RwdUI.OpenUI(new object[] { });
            MsgManager.Instance.alertFlag = false;
        }
        else if (d.hasBaby) {
            // Uses only the first entry of babyList; hasBaby is taken to mean the list is
            // non-empty.
            BabyUI.OpenUI(new object[] { 5, d.babyList[0], false });
            MsgManager.Instance.alertFlag = false;
        }
        else {
            MsgManager.Instance.alertFlag = true;
            MsgManager.AlertMsgData();
        }

        //__ 3. Elder's ability is up.
        if (d.isAddBone) {
            MsgConfirmUI.i.Alert("10161", new string[] { d.addBoneCnt.ToString() });
        }

        //__ The spring activity's sign-in and recharge awards while it is open.
        if (BaseData.actSpringView == 1) {
            ActivityUI.OpenUI();
        }
        //__ The Children's Day activity's sign-in, candy exchange and points while it is open.
        ChildrenActivityMgr.i.Init();
        // ChildrenActivityMgr.i.Init runs first because isVisible is read right after it.
        if (BaseData.actView == 1 && ChildrenActivityMgr.isVisible) {
            ChildrenActivityUI.OpenUI();
        }

        //__ 4. Dog obsolete message.
        DogMgr.i.FreshCareMsg();
        // After the daily panels, care messages are refreshed and cached data is synced with
        // argument true.
        CacheMng.i.SyncData(true);
    }
    #endregion

    #region Res help.
    /// <summary>
    /// The handler is looked up once on press and stored even when null, so move and release for
    /// the same element use it without searching again.
    /// </summary>
    public void UiMouseDown(GUIElement e, Vector3 posi) {
        Debug.Log("[Global.UiMouseDown] " + e.name);
        MouseUi mu = GuiEMouseUi(e);
        // Add appends without replacing, and lookups and Del use the first pair for an element, so
        // each press needs a matching release.
        mouseUis.Add(e, mu);

        if (mu != null) {
            mu.MouseDown(e, posi);
        }
    }

    public void UiMouseMove(GUIElement e, Vector3 posi) {
        // Returns null for an element that was never pressed, and that null is skipped.
        MouseUi mu = mouseUis[e];

        if (mu != null) {
            mu.MouseMove(e, posi);
        }
    }

    public void UiMouseUp(GUIElement e, Vector3 posi) {
        MouseUi mu = mouseUis.Del(e);

        if (mu != null) {
            mu.MouseUp(e, posi);
        }
    }

    /// <summary>
    /// Checks only the parent and the grandparent for MouseUi, never the element itself. Example:
    /// element, parent without, grandparent with MouseUi, which is returned.
    /// </summary>
    private MouseUi GuiEMouseUi(GUIElement guiE) {
        UnityEngine.Component tf = guiE;
        MouseUi mu = null;

        for (int idx = 0; idx < 2; idx++) {
            if (mu != null || tf == null) break;

            tf = tf.transform.parent;
            if (tf == null) break;
            mu = tf.GetComponent<MouseUi>();
        }

        return mu;
    }

    /// <summary>
    /// Returns true only when a MouseGo handler was found; the pair is stored either way for
    /// GoMouseUp to remove.
    /// </summary>
    public bool GoMouseDown(Transform tf, Vector3 posi) {
        MouseGo mg = TfMouseGo(tf);
        mouseGos.Add(tf, mg);

        if (mg != null) {
            mg.MouseDown(tf, posi);
            return true;
        }

        return false;
    }

    public bool GoMouseMove(Transform tf, Vector3 posi) {
        MouseGo mg = mouseGos[tf];

        if (mg != null) {
            mg.MouseMove(tf, posi);
            return true;
        }

        return false;
    }

    public bool GoMouseUp(Transform tf, Vector3 posi) {
        MouseGo mg = mouseGos.Del(tf);

        if (mg != null) {
            mg.MouseUp(tf, posi);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Searches up to four ancestors, starting at the parent, for a MouseGo.
    /// </summary>
    private MouseGo TfMouseGo(Transform tf) {
        UnityEngine.Component tr = tf;
        MouseGo mg = null;

        for (int idx = 0; idx < 4; idx++) {
            if (mg != null || tr == null) break;

            tr = tr.transform.parent;
            if (tr == null) break;
            mg = tr.GetComponent<MouseGo>();

            // A PaintTier found on the parent or grandparent (idx 0 or 1) is returned; one found
            // three or four levels up gives null, so distant paint layers do not take the input.
            if (mg is PaintTier)
                if (idx >= 2) return null;
        }

        return mg;
    }

    public static int BoneId2Plat(string id) {
        return BoneId2Plat(Tool.Parse16(id));
    }

    public static int BoneId2Plat(int id) {
        // Keeps bits 16–30 and clears the sign bit and low 16 bits, e.g. 0x12345678 gives
        // 0x12340000.
        return 0x7FFF0000 & id;
    }

    public static int ItemType2Idx(int type) {
        return 0;
    }

    /// <summary>
    /// Special sub values are checked before the map, so they override the type's default index; a
    /// type missing from shopItemTypeMap makes the Dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public static int ShopItemType2Idx(BaseItem item) {
        if (item.type == 0x40000000) {
            if (item.sub == 0x41100000 || item.sub == 0x41000000 || item.sub == 0x41200000) {
                return 3;
            }
        }

        if (item.type == 0x60000000) {
            if (item.sub == 0x60200000 || item.sub == 0x60300000) {
                return 0;
            }
        }

        if (item.type == 0x20000000 && item.sub == 0x20400000) {
            return 2;
        }

        return shopItemTypeMap[item.type];
    }

    /// <summary>
    /// Indexes the itemTypes array built in Start, so idx must be 0–5 and Start must already have
    /// run.
    /// </summary>
    public int ItemIdx2Type(int idx) {
        return itemTypes[idx];
    }

    public static int ItemSub2Idx(int sub) {
        // The left shift drops the top four bits and the arithmetic right shift keeps bits 20–27,
        // then 1 is subtracted. Example: 0x40100000 gives 1 − 1 = 0; 0x41200000 gives 0x12 − 1 =
        // 17. If bit 27 is set the result is negative, e.g. 0x48000000 gives −129.
        return ((sub << 4) >> 24) - 1;
    }

    public int ItemId2Type(string id) {
        return ItemId2Type(Tool.Parse16(id));
    }

    public static int ItemId2Type(int id) {
        // Keeps bits 28–30, e.g. 0x41234567 gives 0x40000000; the sign bit is always cleared.
        return 0x70000000 & id;
    }

    public int ItemId2Sub(string id) {
        return ItemId2Sub(Tool.Parse16(id));
    }

    public static int ItemId2SubSub(int id) {
        return 0x7FFF0000 & id;
    }

    public static int ItemId2Sub(int id) {
        // Keeps bits 20–30, e.g. 0x41234567 gives 0x41200000.
        return 0x7FF00000 & id;
    }

    public int ItemId2TypeIdx(string id) {
        return ItemId2TypeIdx(Tool.Parse16(id));
    }

    public int ItemId2TypeIdx(int id) {
        int type = ItemId2Type(id);
        return ItemType2Idx(type);
    }

    public int ItemId2SubIdx(string id) {
        return ItemId2SubIdx(Tool.Parse16(id));
    }

    public int ItemId2SubIdx(int id) {
        // Passing the whole id works because ItemSub2Idx only reads bits 20–27, which id and its
        // sub share.
        return ItemSub2Idx(id);
    }

    /// <summary>
    /// Fills an item's derived fields from its hex string id. type and sub are set before
    /// ShopItemType2Idx, which reads them, and ShopMgr.ParseSub runs last on the completed item.
    /// </summary>
    public static void ImproveItem(BaseItem item) {
        if (item.std == null) item.std = ItemMgr.i[item.sId];
        item.nId = Tool.Parse16(item.sId);
        item.type = ItemId2Type(item.nId);
        item.sub = ItemId2Sub(item.nId);
        item.subSub = ItemId2SubSub(item.nId);
        item.typeIdx = ItemType2Idx(item.type);
        item.sTypeIdx = ShopItemType2Idx(item);
        item.subIdx = ItemSub2Idx(item.sub);

        // Exact type comparison, so subclasses of ShopItem do not get the colour-leaf override.
        if (item.GetType() == typeof(ShopItem))
        {
            if (((ShopItem)item).m_nBuyType == ShopMgr.BUY_TYPE.COLOR_LEAF_BUY)
            {
                item.sTypeIdx = 3;
                item.subIdx = 2;
            }
        }

        ShopMgr.ParseSub(item);
    }

    public GUIStyle BldTxStyle() {
        GUIStyle style = new GUIStyle();
        style.font = font;
        // fontSize is only set on Unity 4 and later; earlier versions size the text from the font
        // alone.
        if (!Cons.VERSION_BEFORE_UNITY_4) {
            style.fontSize = Native.i.fontSize_default;
        }
        style.imagePosition = ImagePosition.TextOnly;
        style.alignment = TextAnchor.MiddleCenter;
        style.wordWrap = true;
        style.clipping = TextClipping.Overflow;
        style.normal.textColor = orgColor;

        return style;
    }

    public User BldMe() {
        User me = new User();
        me.sId = DataFactory.MyUserId;
        me.nId = DataFactory.MyUserNId;
        me.uIsBoy = DataFactory.MyUserData.IsBoy;
        me.dType = DataFactory.MyGameData.type;
        me.lv = DataFactory.MyUserData.level;
        me.uNick = DataFactory.MyUserData.NickName;
        me.dNick = DataFactory.MyGameData.Name;

        return me;
    }

    public void ScaleIcon(GUITexture tt, float scale) {
        // The size is 128*scale and the offset is 64 - s/2, i.e. half of what was removed from
        // 128. Example: scale 0.5 gives size 64 and offset 32.
        float s = 128 * scale;
        Tool.GuiTtHV(tt, s);
        Tool.GuiEDeltaHV(tt, 64 - s / 2);
    }

    /// <summary>
    /// Returns true, after showing a notice, when the current dog is sick or its command state is
    /// "sleep"; with no active dog name or no dog in the house it returns false at once.
    /// </summary>
    public bool IsForbidOut() {
        if (CommonUtils.IsEmpty(DogMgr.myNowActName) || DataFactory.MyUserData.IsNoDogInHouse) return false;

        GameData g;
        if (string.Empty == DogMgr.myNowActName) {
            int idx = DogMgr.curCaredDogName.Contains(",") ? DogMgr.curCaredDogName.IndexOf(",") : DogMgr.curCaredDogName.Length;
            g = DataFactory.GetData<GameData>(DogMgr.curCaredDogName.Substring(0, idx));
        }
        else
        {
            g = DataFactory.GetData<GameData>(DogMgr.myNowActName);
        }

        // The sick check comes first, so a sick dog that is also asleep only shows the sick
        // notice.
        if (g.IsSick) {
            NoticeUi.iNoteFormat(LocalLang.DogMsg.SICK, new string[] { g.Name });
            return true;
        }

        CmdData c = DataFactory.GetData<CmdData>(DogMgr.myNowActName);
        if (c.NowState == "sleep") {
            NoticeUi.iNoteFormat(LocalLang.DogMsg.SLEEP, new string[] { g.Name });
            return true;
        }

        return false;
    }

    private void LeavePrep() {
        // The prep camera is destroyed on leaving, so it cannot be chosen by actCamera afterwards.
        Adopt.iLeave();
        Tool.Destroy(cam);
    }

    public void FoldUi() {
        RMenuUi.i.isAct = false;
        UserUi.i.isAct = false;
        ConfirmUi.Unact();
        InfoUi.Unact();
        SettleUi.Unact();
        GiftUI.Unact();
        NewsUI.Unact();
        IconDataViewUI.Unact();
        GGUI.Unact();
        OptUI.Unact();
        CatShopUI.Unact();
    }

    public void UnactUi() {
        // Folding hides the menus and panels; UnactUi also fully deactivates the right-hand menu,
        // which RevertUi restores.
        FoldUi();
        RMenuUi.i.Unact();
    }

    public void RevertUi() {
        RMenuUi.i.Revert();
    }
    // Callbacks from the native side.
    public void CallbackScreenShot(string param) {
        // Expects a comma-separated string; at least two parts open the viewer with the first two,
        // and any extra parts are ignored.
        Debug.LogWarning("[CallbackScreenShot]: " + param);
        string[] _data = param.Split(',');
        if (_data != null && _data.Length >= 2) {
            ScreenShotShow.OpenUi(_data[0], _data[1]);
        }
    }
    public void CallbackClickScreenShotMenu(string param) {
        Debug.LogWarning("[CallbackClickScreenShotMenu]: " + param);

        ScreenShot.OpenUi(ScreenShot.Type.ON_MENU);
    }

    public void CallbackLocalImgPath(string param) {
        //__ Name policy for phone:
        //__    JS      : GetPhoto
        //__    iPhone  : CameIphoneViewController
        //__    Android : CameFamily
        //__    Widows  : GetPhoto
        //__    Others  : GetPhoto
        Native.i.Callback("CameIphoneViewController", param);
        // The same path goes to all three receiver names from the list above, so whichever one is
        // registered on this platform picks it up.
        Native.i.Callback("GetPhoto", param);
        Native.i.Callback("CameFamily", param);
    }
    // IAP用的
    public void BuyReceiveExecute(string param) {
        Native.i.Callback("BuyReceiveMsg", param);
    }

    public void JSCallBack(string param) {
        // A null name is passed with the param to Native.i.Callback.
        Native.i.Callback(null, param);
    }

    public void AndroidJAVACallBack(string param) {
        IPlatform.IPlat.MsgFromPlat(param);
    }

    public void MsgFromPlat(string param) {
        Native.i.MsgFromPlat(param);
    }

    public void ChooseOk(string url) {
        Debug.Log("[Global.ChooseOk] " + url);
        Native.i.ChooseOk(url);
    }

    /// <summary>
    /// Returning IEnumerator makes Unity run this as a coroutine. Pausing stops music, turns
    /// effects off and frees memory at once; resuming waits one second before re-running
    /// Constants.Start and restarting music.
    /// </summary>
    public IEnumerator OnApplicationPause(bool pauseStatus) {
        Debug.Log("Global:OnApplicationPause: " + pauseStatus);
        if (pauseStatus) {
            SoundManager.Instance.StopMusic();
            Constants.isEffectOn = false;
            Tool.MemoryUpDeep();
        } else {
            // Wait 1 second to do business.
            yield return new WaitForSeconds(1);
            Constants.Start();
            SoundManager.Instance.PlayMusic();
        }
    }
    #endregion

    #region Callback.
    public void DoChkBusi(string val) {
        Debug.Log("[Global.DoChkBusi] " + val);
        // Only "0" and "1" do anything: "0" shows alert 10154 whose confirm quits, "1" continues
        // loading; any other value is ignored.
        switch (val) {
            case "0":   // Invalid.
                Debug.Log("[Global.DoChkBusi] Invalid permission, alert exiting game.");
                MsgConfirmUI.i.Alert(false, Tool.Quit, null, "10154");
                break;
            case "1":   // OK.
                LoadMgr.i.Business();
                break;
            default:
                // Other cases.
                break;
        }
    }
    #endregion

    #region Timer.
    /// <summary>
    /// Resets the per-day values: sport and bag state, task fetch, money cap, vote counts, the PK
    /// id, lottery count and tree data.
    /// </summary>
    public void ChgDay() {
        SportMgr.i.ChgDay();
        BagMgr.i.ChgDay();
        TaskManager.SendTaskGetMsg();

        DataFactory.MyUserData.maxMoney = Constants.DOG_MAX_MONEY;
        DataFactory.MyUserData.beautyCnt = Constants.butyVoteCnt;
        DataFactory.MyUserData.uglyCnt = Constants.butyVoteCnt;
        DataFactory.MyUserData.pkId = string.Empty;

        // Reset daily data on change day.
        DataFactory.MyUserData.lotteryCnt = 0;

        DataFactory.MyUserData.prop.m_treeData.Reset();
    }

    private void DressScene() {
        // Applies the current isDay look to the camera's music and to every scene, whether or not
        // that scene is active.
        actBaseCam.SwitchMusic();
        House.i.Dress();
        Park.iDress();
        Sport.iDress();
    }

    private void UpdDress() {
        // Runs at most once every dressCheckTime seconds and never during game init.
        if (isInitGame || Time.time - prevDressTime < Constants.dressCheckTime) return;
        prevDressTime = Time.time;

        int hour = System.DateTime.Now.Hour;
        // Day covers hours 6 through 17; hour 5 and hour 18 count as night. DressScene only runs
        // when isDay actually flips.
        if (5 < hour && hour < 18) {
            if (!isDay) {
                isDay = true;
                DressScene();
            }
        } else {
            if (isDay) {
                isDay = false;
                DressScene();
            }
        }
    }

    private void UpdMemoryUp() {
        // Starts only after EnterGame has set isEnterGame; prevMemoryUpTime begins at 0, so the
        // first run waits until Time.time reaches memoryUpTime.
        if (!isEnterGame || Time.time - prevMemoryUpTime < Constants.memoryUpTime) return;
        prevMemoryUpTime = Time.time;

        Debug.Log("[Global.UpdMemoryUp] Execute memory up completely.");
        Tool.MemoryUpDeep();
    }
    #endregion

    #region Logout.
    public void Logout(object param) {
        // The param must be a boxed bool; any other type throws InvalidCastException before
        // anything is committed.
        bool reLoanch = (bool) param;

        // Bag changes are committed before GcData clears the managers that hold them.
        Commit();
        MoneyManager.Instance.Exit();

        isEnterGame = false;

        // Data GC.
        GcData();

        // Only a relaunch clears the stored user id and logs out natively; otherwise the same user
        // can be loaded again.
        if (reLoanch) {
            LoadMgr.i.uId = string.Empty;
            MobileNative.i.Logout();
        }

        LoginUi.isSwitch = true;

        // Destroying this object also stops its coroutines; Preload.LoadGame then starts a fresh
        // load for the next login.
        GameObject.Destroy(gameObject);

        // Preload logins another user.
        Preload.LoadGame();
    }

    #region Review.
    private void Commit() {
        // 提交放置信息
        BagMgr.i.CommitPlace();

        // 处理背包的出售信息
        BagMgr.i.CommitSale();
    }
    #endregion

    #region GC.
    /// <summary>
    /// Clears the static data of each listed manager and UI class so the next login starts empty.
    /// </summary>
    private void GcData() {
        HTTPBase.LogoutGC();
        ItemManager.LogoutGC();
        CmdBehavClses.LogoutGC();
        IconManager.LogoutGC();
        DataFactory.LogoutGC();
        TaskManager.LogoutGC();
        BeanFactory.LogoutGC();
        AnimationManager.LogoutGC();
        HeadImgManager.LogoutGC();
        BaseUI.LogoutGC();
        Park.LogoutGC();
        Friend.LogoutGC();
        Sport.LogoutGC();
        ShopUi.LogoutGC();
        LoginUi.LogoutGC();
        ConfirmUi.LogoutGC();
        Adopt.LogoutGC();
        NPaintUI.LogoutGC();
        BaseUI.LogoutGC();
        IPlatform.LogoutGC();
        DogMgr.LogoutGC();
        ResInfoMgr.LogoutGC();
        LoadMgr.LogoutGC();
        SoundManager.LogoutGC();
        Checker.LogoutGC();
        PaintMgr.LogoutGC();
        ItemMgr.LogoutGC();
        ShopMgr.LogoutGC();
        BagMgr.LogoutGC();
        ParkMgr.LogoutGC();
        SportMgr.LogoutGC();
        Native.LogoutGC();
        GiftManager.LogoutGC();
        MsgManager.LogoutGC();
        MoneyManager.LogoutGC();
        HTTPClientManager.LogoutGC();
        LoginAction.LogoutGC();
        InterMng.LogoutGC();
        EmailMng.LogoutGC();
        NoticeUserMng.LogoutGC();
        CPhbDataMgr.LogoutGC();
        CacheMng.LogoutGC();
        PayFileOpt.LogoutGC();
        StorageMgr.LogoutGC();
        FamilyUI.LogouGC();
    }
    #endregion
    #endregion

    #region Hint Something.
    public static bool hasTip = false;
    public static string str = null;  

    /// <summary>
    /// Called each Update; shows at most one pending notice and clears it.
    /// </summary>
    private void CheckAndHint() {
        if (hasTip && !Tool.IsEmpty(str)) { 
            NoticeUi.iNote(str);
            hasTip = false;
            str = null;
        }
    }

    /// <summary>
    /// Only the latest string is kept, so two calls before the next Update show only the second.
    /// </summary>
    public static void AddAsynNoticeHint(string str) { 
        hasTip = true;
        Global.str = str;
    }

    static private Dictionary<string, int> pu;

    #endregion
}


// Careful! This is not perfect.
public class KvList<KeyT, ValT> {
    /// <summary>
    /// An ordered list of key/value pairs searched linearly. Duplicate keys are allowed, and every
    /// lookup and delete acts on the first match.
    /// </summary>
    private LinkedList<DualObj<KeyT, ValT>> datas;

    public KvList() {
        Init();
    }

    public KvList(KeyT key, ValT val) {
        Init();
        Add(key, val);
    }

    public ValT this[KeyT key] {
        get {
            return Get(key);
        }

        set {
            Cover(key, value);
        }
    }

    private void Init() {
        datas = new LinkedList<DualObj<KeyT, ValT>>();
    }

    public void Add(KeyT key, ValT val) {
        DualObj<KeyT, ValT> dual = new DualObj<KeyT, ValT>();
        dual.obj1 = key;
        dual.obj2 = val;

        datas.AddLast(dual);
    }

    /// <summary>
    /// Replaces the value of the first pair with this key, or appends a new pair when none matches.
    /// </summary>
    public void Cover(KeyT key, ValT val) {
        foreach (DualObj<KeyT, ValT> dual in datas) {
            // Equals is called on the stored key, so a null key stored in the list makes this
            // search throw.
            if (!dual.obj1.Equals(key)) continue;
            dual.obj2 = val;
            return;
        }

        Add(key, val);
    }

    public bool Has(KeyT key) {
        return HasKey(key);
    }

    public bool HasKey(KeyT key) {
        foreach (DualObj<KeyT, ValT> dual in datas) {
            if (!dual.obj1.Equals(key)) continue;
            return true;
        }

        return false;
    }

    public bool HasVal(ValT val) {
        foreach (DualObj<KeyT, ValT> dual in datas) {
            // Equals is called on the stored value, so a null stored value, like the null handlers
            // Global keeps, makes value searches throw.
            if (!dual.obj2.Equals(val)) continue;
            return true;
        }

        return false;
    }

    public ValT Get(KeyT key) {
        return GetVal(key);
    }

    public ValT GetVal(KeyT key) {
        foreach (DualObj<KeyT, ValT> dual in datas) {
            if (!dual.obj1.Equals(key)) continue;
            return dual.obj2;
        }

        // A missing key returns default(ValT), e.g. null for reference types, which cannot be told
        // apart from a stored null.
        return default(ValT);
    }

    public KeyT GetKey(ValT val) {
        foreach (DualObj<KeyT, ValT> dual in datas) {
            if (!dual.obj2.Equals(val)) continue;
            return dual.obj1;
        }

        return default(KeyT);
    }

    /// <summary>
    /// Removes and returns the first pair's value, or default(ValT) when the key is absent.
    /// </summary>
    public ValT Del(KeyT key) {
        return DelKey(key);
    }

    public ValT DelKey(KeyT key) {
        DualObj<KeyT, ValT> delDual = null;

        foreach (DualObj<KeyT, ValT> dual in datas) {
            if (!dual.obj1.Equals(key)) continue;
            delDual = dual;

            break;
        }

        if (delDual == null) return default(ValT);

        datas.Remove(delDual);

        return delDual.obj2;
    }

    /// <summary>
    /// Removes the first pair whose value matches and returns its key, or default(KeyT) if none
    /// does.
    /// </summary>
    public KeyT DelVal(ValT val) {
        DualObj<KeyT, ValT> delDual = null;

        foreach (DualObj<KeyT, ValT> dual in datas) {
            if (!dual.obj2.Equals(val)) continue;
            delDual = dual;

            break;
        }

        if (delDual == null) return default(KeyT);

        datas.Remove(delDual);

        return delDual.obj1;
    }

    public void DelAll() {
        datas.Clear();
    }
}
