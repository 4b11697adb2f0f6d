/*
 * Keeps the client's record of interaction values between the player's dogs and other users' dogs,
 * using a lazily created singleton plus static lookup tables. Server replies reach MsgExecute,
 * whose row lists go through ParseInterData and ParseInterDataTable into interDict and msgList;
 * GetMsgList hands msgList to the UI and polls the server. SendUpdMsg applies one local
 * interaction: it charges power, changes the value, checks level gates through InterLvlUp and
 * sends the change. SendUpdMsg only runs when addInterVal was set beforehand. The xml setter fills
 * the static action tables that SendUpdMsg reads by type and id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

public class InterMng {

    public static Vector3 INTER_TOUCH_POS = new Vector3(-20, 30, 0);
    /// <summary>
    /// Outer key is the owning side's userId_dogId and inner key is the other side's userId_dogId.
    /// Init replaces it with an empty table whenever a new instance is built, including the first
    /// Instance access after LogoutGC.
    /// </summary>
    private static Dictionary<string, Dictionary<string, InterData>> interDict;
    /// <summary>
    /// Action definitions from the xml setter, keyed by type and then id. Being static and built at
    /// declaration, they outlive LogoutGC, and later xml loads add to or overwrite entries rather
    /// than clearing them.
    /// </summary>
    private static Dictionary<int, Dictionary<int, InterXMLData>> interXMLDict = new Dictionary<int, Dictionary<int, InterXMLData>>();
    /// <summary>
    /// The same definitions keyed by their cmd attribute; a later node with an equal cmd replaces
    /// the earlier one.
    /// </summary>
    private static Dictionary<string, InterXMLData> cmdInterXMLDict = new Dictionary<string, InterXMLData>();

    private static InterMng instance;

    private bool bInterFlag;

    public bool interFlag {
        get {
            return bInterFlag;
        }
        set {
            bInterFlag = value;
        }
    }

    // 进入互动界面
    public static bool firstVisit;
    /// <summary>
    /// EnterRoomDo sets both flags to true. firstVisit returns to false at the end of that method,
    /// while firstStart is not reset anywhere in this class.
    /// </summary>
    public static bool firstStart;

    // 访问者对哪只狗接受过互动
    public Dictionary<string, bool> acceptQH;
    /// <summary>
    /// SetAccept and SetAcceptName key these as GenKey(my user, my dog) + "_" + GenKey(target user,
    /// target dog), while ParseInterData writes them under InterData.key.
    /// </summary>
    public Dictionary<string, string> acceptName;

    /// <summary>
    /// True until the first GetMsgList call, which requests command 5; later calls poll with
    /// command 3 instead.
    /// </summary>
    private bool first = true;
    private List<MsgData> msgList;
    private DateTime preGetTime;
    /// <summary>
    /// One-shot permit for SendUpdMsg, which clears it before doing any work. It must be set to
    /// true again before each call, otherwise the call does nothing.
    /// </summary>
    public bool addInterVal = false;
    /// <summary>
    /// Holds only the most recent interaction, as user_dog_targetUser_targetDog_type_id_count,
    /// written by SendUpdMsg and split on underscores by GetOptCnt.
    /// </summary>
    private string optCnt;
    /// <summary>
    /// SendUpdMsg sets alertChg and tmpLvl when a level is reached. InterLvlChg consumes them once,
    /// clearing alertChg and using tmpLvl as the index into the message id tables.
    /// </summary>
    private bool alertChg = false;
    private int tmpLvl;
    /// <summary>
    /// Built lazily by ShowNotice from six localized notes; its order must match the buckets of
    /// INTER_ADD_VAL_ARR.
    /// </summary>
    public string[] STR_INTER_NOTICES;

    /// <summary>
    /// Init resets the static interDict, so the first access after LogoutGC also drops every cached
    /// interaction record.
    /// </summary>
    public static InterMng Instance {
        get {
            if (instance == null) {
                instance = new InterMng();
                instance.Init();
            }
            return instance;
        }
    }

    private void Init() {
        interDict = new Dictionary<string, Dictionary<string, InterData>>();
        interFlag = false;
        msgList = new List<MsgData>();
        acceptQH = new Dictionary<string, bool>();
        acceptName = new Dictionary<string, string>();
    }


    /// <summary>
    /// Forwards each tick to the interaction UI, and does nothing while InterUI.i is null.
    /// </summary>
    public void Update() {
        if (InterUI.i == null) {
            return;
        }
        InterUI.i.UpdVisible();
    }

    /// <summary>
    /// Called when entering another user's room. If both selected dog keys are set and my selected
    /// dog already has a server-backed record with the target's selected dog, it opens InterUI with
    /// argument 1 and plays the greeting through EnterRoomDo.
    /// </summary>
    public static void OnEnterORoom() {
        Debug.Log("[InterMng.OnEnterORoom] " + DogMgr.mySltName + ", " + DogMgr.tarSltName);
        if (!CommonUtils.IsEmpty(DogMgr.mySltName)
                && !CommonUtils.IsEmpty(DogMgr.tarSltName)) {
            if (InterMng.Instance.GetInterDataByKey(DogMgr.mySltName, DogMgr.tarSltName).dbData) {//狗狗有互动数据（亲近之后出现）
                InterUI.OpenUI(new object[] { 1 });
                InterMng.Instance.EnterRoomDo();
            }
        }
    }

    public static void OutYard() {
        OutRoom();
    }
    /// <summary>
    /// Acts only while the interaction UI is active. It deactivates the UI, clears its click time,
    /// its in-progress flag and interFlag, and plays the end animation on the interacting dog if
    /// there is one. OutYard takes the same path.
    /// </summary>
    public static void OutRoom() {
        if (InterUI.i != null && InterUI.i.IsAct) {
            InterUI.i.IsAct = false;
            InterUI.i.preClickTime = 0;
            InterUI.i.intering = false;
            InterMng.Instance.interFlag = false;
            if (DogMgr.i.iDog != null) {
                AnimationManager.PlayTargetAnimation(DogMgr.i.iDog, "cmd_ia_end");
            }
        }
    }

    // 进入领地执行的动作
    private void EnterRoomDo() {
        // Returns without acting when no dog is selected, when my dog's isCared is set, or when
        // the pair has no server-backed record.
        if (CommonUtils.IsEmpty(DogMgr.mySltName)) {
            return;
        }
        GameData gData = DataFactory.GetData<GameData>(DogMgr.mySltName);
        if (gData.isCared) {
            // 被赞自己花园的狗之后不处理
            return;
        }
        InterData interData = GetInterDataByKey(DogMgr.mySltName, DogMgr.tarSltName);
        if (interData == null) {
            return;
        }
        if (!interData.dbData) {
            return;
        }

        // firstVisit stays true only while the animation below is chosen and played, and is
        // cleared at the end.
        firstVisit = true;
        firstStart = true;
        Transform iDog = DogMgr.i.GetMySltDog();
        // The level is the highest index of INTERACTIVE_VAL_ARR whose threshold Val reaches.
        // Levels 0, 1 and 6 play nothing, and 2 to 5 play the four greetings in order.
        switch (InterMng.GetInterLvl(interData.Val)) {
            case 0:
                break;
            case 1:
                // 无动作
                break;
            case 2:
                // 狗问候动作
                AnimationManager.PlayTargetAnimation(iDog, "cmd_ia_hello");
                break;
            case 3:
                // 狗拥抱动作
                AnimationManager.PlayTargetAnimation(iDog, "cmd_ia_hug");
                break;
            case 4:
                // 狗舔脸动作
                AnimationManager.PlayTargetAnimation(iDog, "cmd_ia_lick");
                break;
            case 5:
                // 狗亲吻动作
                AnimationManager.PlayTargetAnimation(iDog, "cmd_ia_intimate");
                break;
            case 6:
                // 无动作
                break;
        }

        firstVisit = false;
    }

    /// <summary>
    /// Get-or-create lookup. A missing pair gets a new InterData with only the four ids filled in;
    /// within this class only ParseInterDataTable and SendUpdMsg set dbData to true. The method
    /// returns null only for an empty user id. Example: user "a", dog 3, target "b", dog 7 is
    /// stored at interDict["a_3"]["b_7"].
    /// </summary>
    public InterData GetInterData(string userId, int dogId, string targetUserId, int tDogId) {
        if (CommonUtils.IsEmpty(userId) || CommonUtils.IsEmpty(targetUserId)) {
            return null;
        }
        string userKey = userId + "_" + dogId;
        string tUserKey = targetUserId + "_" + tDogId;
        if (!interDict.ContainsKey(userKey)) {
            interDict[userKey] = new Dictionary<string, InterData>();
        }
        if (!interDict[userKey].ContainsKey(tUserKey)) {
            InterData interData = new InterData();
            interData.userId = userId;
            interData.dogId = dogId;
            interData.targetUserId = targetUserId;
            interData.tDogId = tDogId;
            interDict[userKey][tUserKey] = interData;
            return interData;
        }
        return interDict[userKey][tUserKey];
    }

    /// <summary>
    /// Resolves both dog keys to their GameData and looks up the pair. The first key is the owning
    /// side, so swapping the arguments addresses a different record.
    /// </summary>
    public InterData GetInterDataByKey(string dogKey, string tDogKey) {
        GameData gData = DataFactory.GetData<GameData>(dogKey);
        GameData tgData = DataFactory.GetData<GameData>(tDogKey);
        InterData interData = GetInterData(
            gData.UserId, gData.dogId, tgData.UserId, tgData.dogId);
        return interData;
    }

    // 查找访问这我有没有可以生宝宝的狗
    public bool CanCreateBaby(string tUserKey) {
        bool canCreate = false;
        foreach (GameData gData in DataFactory.MyUserData.dogDict.Values) {
            InterData interData = GetInterDataByKey(gData.key, tUserKey);
            if (interData.baby == 9
                || interData.baby == 8) {
                canCreate = true;
                break;
            }
        }
        return canCreate;
    }

    // 查找访问这我有没有可以生宝宝的狗
    public InterData GetBabyParentData(string tUserKey) {
        InterData interData = null;
        foreach (GameData gData in DataFactory.MyUserData.dogDict.Values) {
            interData = GetInterDataByKey(gData.key, tUserKey);
            if (interData.baby == 9
                || interData.baby == 8) {
                break;
            }
        }
        return interData;
    }

    // 查找窝与狗的最小的互动值，用于窝主进行亲近情况查看
    public InterData GetMinInterData(string userId, string targetUserId) {
        if (CommonUtils.IsEmpty(userId) || CommonUtils.IsEmpty(targetUserId)) {
            return null;
        }
        UserData uData = DataFactory.MyUserData;
        UserData tUData = DataFactory.OUserData;
        if (tUData == null) {
            return null;
        }
        InterData minInterData = null;
        foreach (GameData gData in uData.dogDict.Values) {
            foreach(GameData tGData in tUData.dogDict.Values) {
                InterData curInterData = GetInterData(
                    userId, gData.dogId, targetUserId, tGData.dogId);
                if (minInterData == null) {
                    minInterData = curInterData;
                }
                if (curInterData == null || !curInterData.dbData) {
                    continue;
                }
                if (minInterData.Val > curInterData.Val) {
                    minInterData = curInterData;
                }
            }
        }
        return minInterData;
    }

    // 查找窝与狗的最大的互动值，交友界面
    public InterData GetMaxInterData(string userId, string targetUserId) {
        if (CommonUtils.IsEmpty(userId) || CommonUtils.IsEmpty(targetUserId)) {
            return null;
        }
        UserData uData = DataFactory.MyUserData;
        UserData tUData = DataFactory.OUserData;
        if (tUData == null) {
            return null;
        }
        InterData maxInterData = null;
        foreach (GameData gData in uData.dogDict.Values) {
            foreach (GameData tGData in tUData.dogDict.Values) {
                InterData curInterData = GetInterData(
                    userId, gData.dogId, targetUserId, tGData.dogId);
                if (maxInterData == null) {
                    maxInterData = curInterData;
                }
                if (curInterData == null || !curInterData.dbData) {
                    continue;
                }
                if (maxInterData.Val < curInterData.Val) {
                    maxInterData = curInterData;
                }
            }
        }
        return maxInterData;
    }

    // 查找窝与狗的最大的一个有数据的互动值
    public InterData GetInterData(string userId, string targetUserId) {
        if (CommonUtils.IsEmpty(userId) || CommonUtils.IsEmpty(targetUserId)) {
            return null;
        }
        UserData uData = DataFactory.MyUserData;
        UserData tUData = DataFactory.OUserData;
        InterData maxInterData = null;
        foreach (GameData gData in uData.dogDict.Values) {
            foreach (GameData tGData in tUData.dogDict.Values) {
                maxInterData = GetInterData(
                    userId, gData.dogId, targetUserId, tGData.dogId);
                if (maxInterData != null && maxInterData.dbData) {
                    break;
                }
            }
            if (maxInterData != null && maxInterData.dbData) {
                break;
            }
        }
        return maxInterData;
    }

    // 解析互动值
    private InterData ParseInterDataTable(Hashtable table) {
        string userId = (string)table["u"];
        string tUserId = (string)table["tu"];
        int dogId = CommonUtils.ParseInt((string)table["di"]);
        int tDogId = CommonUtils.ParseInt((string)table["tdi"]);
        // Rows whose dog id on my side is not one of my dogs are dropped by returning null, and
        // ParseInterData skips them.
        if (!DataFactory.MyUserData.dogDict.ContainsKey(
                userId == DataFactory.MyUserId ? dogId : tDogId)) {
            return null;
        }
        InterData interData = null;
        if (userId == DataFactory.MyUserId) {
            interData = GetInterData(
                userId, dogId, tUserId, tDogId);
            interData.isMy = true;
        } else {
            interData = GetInterData(
                tUserId, tDogId, userId, dogId);
            interData.isMy = false;
        }
        interData.Val = CommonUtils.ParseInt((string)table["v"]);
        interData.baby = CommonUtils.ParseInt((string)table["bb"]);
        interData.rate = CommonUtils.ParseInt((string)table["rate"]);
        // A parsed rate below 5 is raised to 5.
        if (interData.rate < 5) {
            interData.rate = 5;
        }
        interData.xoCnt = CommonUtils.ParseInt((string)table["xc"]);
        string opt = (string)table["oc"];
        // An empty or "0" opt is stored as "1", so InterLvlUp never receives either of those from
        // a parsed row.
        if (CommonUtils.IsEmpty(opt) || opt == "0") {
            opt = "1";
        }
        interData.opt = opt;
        // Both names arrive Base64-encoded.
        interData.tUserName = CommonUtils.Base64Decode((string)table["n"]);
        interData.tDogName = CommonUtils.Base64Decode((string)table["name"]);
        interData.tDogSex = (string)table["s"];
        interData.tLvl = CommonUtils.ParseInt((string)table["lv"]);
        // Marks the record as server-backed, which the greeting, the level gates and the min/max
        // lookups all require.
        interData.dbData = true;
        return interData;
    }

    #region 消息

    /// <summary>
    /// Commands 9, 5 and 3 all parse the iad list into interDict and msgList. Command 9 also opens
    /// the interaction UI when the request was about the visited user and the UI is closed. For
    /// every command the friend list and news are then refreshed. When visiting someone else's room
    /// with the UI open, the values are redrawn and EnterRoomDo plays the greeting again.
    /// </summary>
    public void MsgExecute(JSONObject json) {
        string cmd = json.GetSend<string>("cmd");
        switch (cmd) {
            case "9":
                // 返回亲近请求，现在是接受数据，并播放对话框之类的表现；握手请求等各种状态
                ArrayList recdInterList = json.GetRecd<ArrayList>("iad");
                ParseInterData(recdInterList);
                string dUId = json.GetSend<string>("tu");
                if (dUId == DataFactory.VisitUserId && !InterUI.IsOpen)
                {
                    InterUI.OpenUI(new object[] { 1 });
                }
                break;
            case "5":
                // 当前正在进行的亲近互动数据
                ArrayList recdInterList2 = json.GetRecd<ArrayList>("iad");
                ParseInterData(recdInterList2);
                break;
            case "3":
                // 获取互动数据
                ArrayList recdInterList3 = json.GetRecd<ArrayList>("iad");
                ParseInterData(recdInterList3);
                break;
        }
        CatInfo.FreshFriendList();
        NewsUI.FreshNewUI(5);

        // 访问状态
        if (!Global.i.IsMyRoom && InterUI.IsOpen) {
            InterUI.i.FreshVal();
            EnterRoomDo();
        }

        // 看是否接受
        if (CatInfo.i != null) {
            CatInfo.i.InitFriendList();
        }
    }

    /// <summary>
    /// A later call for the same pair overwrites the earlier flag.
    /// </summary>
    public void SetAccept(int dogId, string tUserId, int tDogId, bool accept) {
        string key = DataFactory.GenKey(DataFactory.MyUserId, dogId) + "_"
            + DataFactory.GenKey(tUserId, tDogId);
        acceptQH[key] = accept;
    }

    public void SetAcceptName(int dogId, string tUserId, int tDogId, string name) {
        string key = DataFactory.GenKey(DataFactory.MyUserId, dogId) + "_"
            + DataFactory.GenKey(tUserId, tDogId);
        acceptName[key] = name;
    }

    /// <summary>
    /// A pair that was never recorded reads as not accepted.
    /// </summary>
    public bool IsAccept(int dogId, string tUserId, int tDogId) {
        string key = DataFactory.GenKey(DataFactory.MyUserId, dogId) + "_"
            + DataFactory.GenKey(tUserId, tDogId);
        return acceptQH.ContainsKey(key) && acceptQH[key];
    }

    /// <summary>
    /// A pair that was never recorded gives an empty string.
    /// </summary>
    public string GetAcceptName(int dogId, string tUserId, int tDogId) {
        string key = DataFactory.GenKey(DataFactory.MyUserId, dogId) + "_"
            + DataFactory.GenKey(tUserId, tDogId);
        if (acceptName.ContainsKey(key)) {
            return acceptName[key];
        }
        return string.Empty;
    }


    #region 消息本身
    /// <summary>
    /// Each row must be a Hashtable, or the foreach cast throws. Every parsed row is stored and
    /// queued as a message first. If the pair was not yet accepted and its opt is "7", it is marked
    /// accepted, the target user's name is stored, tasks 34 and 33 are advanced and the opt "4"
    /// check is skipped. Otherwise, opt "4" advances task 33.
    /// </summary>
    public void ParseInterData(ArrayList list) {
        foreach (Hashtable table in list) {
            InterData interData = ParseInterDataTable(table);
            if (interData == null) {
                continue;
            }

            AddInterData(interData);
            if (!acceptQH.ContainsKey(interData.key) || !acceptQH[interData.key]) {
                if (interData.opt == "7") {
                    acceptQH[interData.key] = true;
                    acceptName[interData.key] = interData.tUserName;
                    TaskManager.TaskExecute(34, 1);
                    TaskManager.TaskExecute(33, 1);
                    // 保证访问时的亲近状态
                    continue;
                }
            }
            if (interData.opt == "4") {
                TaskManager.TaskExecute(33, 1);
            }
        }
    }

    /// <summary>
    /// The first call requests command 5 with gt set to 1. After that, a command 3 poll is sent at
    /// most once per five minutes of clock time. In both cases the current list is returned at
    /// once, so replies appear on a later call, once MsgExecute has parsed them.
    /// </summary>
    public List<MsgData> GetMsgList() {
        if (first) {
            first = false;
            SendMsg("5", new object[]{
                "gt", "1" });
            preGetTime = DateTime.Now;
        } else if (DateTime.Now.Subtract(preGetTime).TotalMinutes
                > 5) {
            preGetTime = DateTime.Now;
            SendMsg("3");
        }
        return msgList;
    }

    /// <summary>
    /// Every request from this class goes to the "i" module.
    /// </summary>
    public void SendMsg(string cmd, params object[] paramVals) {
        GameUtils.SendMsg("i", cmd, paramVals);
    }
    #endregion

    #endregion

    /// <summary>
    /// Keeps one entry per key. A message whose key is already present replaces the old one at the
    /// same position, new keys are appended, and null slots are skipped.
    /// </summary>
    private void AddToMsgList(MsgData data) {
        if (data == null || msgList == null) {
            return;
        }
        for (int i = 0; i < msgList.Count; i++) {
            MsgData md = msgList[i];
            if (md == null) {
                continue;
            }
            if (md.key == data.key) {
                msgList[i] = data;
                return;
            }
        }
        msgList.Add(data);
    }

    /// <summary>
    /// Stores the record under its own userKey and tUserKey, replacing any earlier object for that
    /// pair. It then wraps the record in a message that carries any gift GiftManager holds under
    /// the same key.
    /// </summary>
    private void AddInterData(InterData interData) {
        bool contains = interDict.ContainsKey(interData.userKey);
        if (!contains) {
            interDict[interData.userKey] = new Dictionary<string, InterData>();
        }
        contains = contains && interDict[interData.userKey].ContainsKey(interData.tUserKey);
        interDict[interData.userKey][interData.tUserKey] = interData;
        MsgData mData = new MsgData();
        mData.MsgId = "10098";
        mData.fromId = interData.targetUserId;
        mData.UserId = interData.userId;
        string key = interData.key;
        mData.key = key;
        if (GiftManager.i.interGiftDict.ContainsKey(key)) {
            GiftData gData = GiftManager.i.interGiftDict[key];
            mData.gift = gData;
        }
        mData.interData = interData;
        AddToMsgList(mData);
    }

    // 添加礼物时候
    public void AddGift(string userKey, string tUserKey, GiftData gift) {
        // Attaches the gift to the queued message that holds this exact record object. Nothing
        // happens if the pair is unknown or no message holds it.
        if (!interDict.ContainsKey(userKey) || !interDict[userKey].ContainsKey(tUserKey)) {
            return;
        }
        InterData interData = interDict[userKey][tUserKey];
        foreach (MsgData md in msgList) {
            if (md.interData != null && md.interData == interData) {
                md.gift = gift;
                break;
            }
        }
    }

    // 取得单个互动操作的操作次数
    private int GetOptCnt(string userId, int dogId, string tUserId, int tDogId,
            int interType, int id) {
        // Returns the stored count only when all six fields of optCnt match this interaction; any
        // other interaction counts as 0. Example: optCnt "u1_2_u9_4_1_3_2" checked against user
        // u1, dog 2, target u9, dog 4, type 1 and id 3 gives 2.
        if (CommonUtils.IsEmpty(optCnt)) {
            return 0;
        } else {
            string[] vals = optCnt.Split('_');
            if (userId != vals[0] || dogId != CommonUtils.ParseInt(vals[1])
                    || tUserId != vals[2] || tDogId != CommonUtils.ParseInt(vals[3])
                    || interType != CommonUtils.ParseInt(vals[4])
                    || id != CommonUtils.ParseInt(vals[5])) {
                return 0;
            } else {
                return CommonUtils.ParseInt(vals[6]);
            }
        }
    }

    /// <summary>
    /// Applies one interaction of type interType and action id from my dog iGameData to tGameData
    /// with value val. It updates local state, shows icons and notices, and sends command 2 to the
    /// server.
    /// </summary>
    public void SendUpdMsg(GameData iGameData, GameData tGameData,
            int interType, int id, int val) {
        string userId = iGameData.UserId;
        int dogId = iGameData.dogId;
        string tUserId = tGameData.UserId;
        int tDogId = tGameData.dogId;

        // The ids are read before this gate, and passing the gate uses up the permit.
        if (!addInterVal) {
            return;
        }
        addInterVal = false;
        InterData interData = GetInterData(userId, dogId, tUserId, tDogId);
        if (interData == null) {
            return;
        }

        // Repeating the same interaction back to back counts up to 2. From the third repeat on,
        // val becomes 0 and the count stays at 2; any different interaction restarts the count.
        // Example: three identical taps of 5 send 5, 5 and then 0.
        int optVal = GetOptCnt(userId, dogId, tUserId, tDogId, interType, id);
        if (optVal >= 2) {
            val = 0;
        } else {
            optVal++;
        }
        optCnt = userId + "_" + dogId + "_" + tUserId + "_" + tDogId + "_"
                + interType + "_" + id + "_" + optVal;
        // The action's power cost from the XML table is charged even when val was set to 0.
        DataFactory.MyUserData.power -= InterMng.GetInterXMLData(
            interType, id).power;

        // Only these exact values choose an icon. Any other val, including 0, shows no icon and no
        // notice.
        string faceFile = null;
        if (val == 5
                || val == 10
                || val == 15) {
            faceFile = "other/fbx/Textures/rs_add_one";
        } else if (val == 20
                || val == 25) {
            faceFile = "other/fbx/Textures/rs_add_two";
        } else if (val == -5
                || val == -10) {
            faceFile = "other/fbx/Textures/rs_sub_one";
        } else if (val == -15) {
            faceFile = "other/fbx/Textures/rs_sub_two";
        }

        //更改狗狗心情之前先更换成正在操作的狗，这样如果是对别人进行互动
        // 上级会将正确的狗的键值显示出来
        BaseDogScript ds = DogMgr.i.GetDogScript(interData.userKey);
        ds.SetNowSlt();
        DogMgr.i.GetDogScript(interData.tUserKey).SetNowSlt();

        // 红心绿心提示
        if (!CommonUtils.IsEmpty(faceFile)) {
            ShowNotice(val, iGameData, tGameData);
            ds.interAdd = true;
            ds.InitAddTf(faceFile);
            ds.PopAddTf();
            ds.popCnt = 3;
            ds.interAdd = true;
            ds.InitAddTf(faceFile);
            ds.PopAddTf();
            ds.popCnt = 3;
        }

        // 发送
        int ru = 1;
        int oldLvl = 0;
        bool msg = false;

        // Before a pair opens, val collects in interVal. Once the absolute total reaches
        // INTER_OPEN_VAL, the whole total becomes Val, dbData turns on and the total is sent.
        // Example: if INTER_OPEN_VAL were 20, four gains of 5 would send 5, 5, 5 and then 20.
        if (!interData.dbData) {
            interData.interVal += val;
            if (Mathf.Abs(interData.interVal) >= Constants.INTER_OPEN_VAL) {
                val = interData.interVal;
                interData.Val = val;
                interData.dbData = true;
                oldLvl = InterMng.GetInterLvl(interData.Val);
                alertChg = true;
                tmpLvl = oldLvl;
                msg = true;
            } else {
                ru = 2;
                TaskManager.TaskExecute(50, 1);
            }
        } else {
            // For an open pair, the new level is passed to InterLvlUp with alerts enabled. A
            // nonzero code sets Val to INTERACTIVE_VAL_ARR[newLvl] and sends no level message,
            // while the original val is still sent. If the code is 0, a level change arms alertChg
            // for InterLvlChg.
            oldLvl = InterMng.GetInterLvl(interData.Val);
            TaskManager.TaskExecute(23, 1);
            interData.Val += val;

            int newLvl = InterMng.GetInterLvl(interData.Val);
            if (InterLvlUp(interData, newLvl, true) != 0) {
                interData.Val = Constants.INTERACTIVE_VAL_ARR[newLvl];
            } else if (oldLvl != newLvl) {
                alertChg = true;
                tmpLvl = newLvl;
                msg = true;
            }
            TaskManager.TaskExecute(50, 1);
        }
        if (InterUI.i != null) {
            InterUI.i.FreshVal();
        }

        JSONObject json = new JSONObject();
        json.Add("m", "i");
        json.Add("cmd", "2");
        json.Add("u", userId);
        json.Add("di", interData.dogId);
        json.Add("tu", tUserId);
        json.Add("tdi", interData.tDogId);
        json.Add("it", interType);
        json.Add("ii", id);
        json.Add("v", val);
        json.Add("ru", ru);
        if (msg) {
            // The id is taken from MSG_ID_SAME_SEX at oldLvl. That is the level just reached when
            // the pair opens, and the previous level when an open pair changes level.
            json.Add("mi", InterData.MSG_ID_SAME_SEX[oldLvl]);
            json.Add("mp", CommonUtils.Base64Encode(
                DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName
                + "," + DataFactory.OGameData.Name));
        }
        GameUtils.SendMsg(json);

        // Each interaction lowers the selected dog's hunger, water and cleanliness by the three
        // INTER_NEED_PROP_VAL entries, after the message has been sent.
        GameData gData = DataFactory.GetData<GameData>(DogMgr.mySltName);
        gData.Hunger -= Constants.INTER_NEED_PROP_VAL[0];
        gData.Water -= Constants.INTER_NEED_PROP_VAL[1];
        gData.Clean -= Constants.INTER_NEED_PROP_VAL[2];
    }

    /// <summary>
    /// True when both dogs are boys or neither is.
    /// </summary>
    public bool IsSameSex(GameData iGameData, GameData tGameData) {
        return iGameData.IsBoy && tGameData.IsBoy
            || !iGameData.IsBoy && !tGameData.IsBoy;
    }

    // 检查错误码，设置alert信息
    public bool AlertInterMsg(int errCode) {
        // Codes 1 and 2 match the two level-gate results of InterLvlUp. Both show the level
        // requirement alert and return false; any other code returns true.
        switch (errCode) {
            case 1:
            case 2:
                MsgConfirmUI.i.Alert("10084", new string[] {
                    Constants.INTER_LAST_OPEN_LVL.ToString() });
                return false;
        }
        return true;
    }

    // 互动升级相关错误返回值
    public int InterLvlUp(InterData interData, int lvl, bool msg = false) {
        // Returns 0 when the level may be reached and a nonzero code otherwise. Baby values 2 to 5
        // always block with 10, while 6, 7 and any other value continue to the checks below.
        switch (interData.baby) {
            case 2:
            case 3:
            case 4:
            case 5:
                return 10;
            case 6:
            case 7:
                break;
        }

        // A pair with dbData and opt "7" is never blocked.
        if (interData.dbData && interData.opt == "7") {
            return 0;
        }

        // Opposite-sex pairs are gated at level INTER_LVL_CNT - 2. Opt "1" asks for confirmation
        // and gives 3, opts "2" and "3" give 4 or 5 depending on isMy, and any other opt gives 0.
        // Same-sex pairs at this level pass with 0.
        if (interData.dbData && !interData.SameSex 
                && lvl == Constants.INTER_LVL_CNT - 2) {
            switch (interData.opt) {
                case "1":
                    if (msg) {
                        MsgConfirmUI.i.Alert(true, OKClick, interData, null, null, 
                            "10083", new string[] { 
                                DataFactory.GetMyGameData(interData.dogId).Name,
                                interData.tDogName });
                    }
                    return 3;
                case "2":
                    if (interData.isMy) {
                        return 4;
                    }
                    return 5;
                case "3":
                    if (interData.isMy) {
                        return 5;
                    }
                    return 4;
            }
        } else if (interData.dbData && lvl == Constants.INTER_LVL_CNT - 1) {
            // At the last level, both dogs must reach INTER_LAST_OPEN_LVL first: my selected dog
            // gives code 1 and the target gives code 2. After that, opts "1" and "4" ask for
            // confirmation (6), "2" and "3" give 4 or 5, and "5" and "6" give 7 or 8, each pair of
            // codes swapped by isMy.
            if (DataFactory.GetData<GameData>(DogMgr.mySltName).Level
                    < Constants.INTER_LAST_OPEN_LVL) {
                if (msg) {
                    MsgConfirmUI.i.Alert("10084", new string[] {
                            Constants.INTER_LAST_OPEN_LVL.ToString() });
                }
                return 1;
            } else if (interData.tLvl < Constants.INTER_LAST_OPEN_LVL) {
                if (msg) {
                    MsgConfirmUI.i.Alert("10084", new string[] {
                            Constants.INTER_LAST_OPEN_LVL.ToString() });
                }
                return 2;
            }
            switch (interData.opt) {
                case "1":
                case "4":
                    if (msg) {
                        MsgConfirmUI.i.Alert(true, OKClick, interData,
                            null, null, "10096", 
                            new string[] {
                                DataFactory.GetMyGameData(interData.dogId).Name,
                                interData.tDogName });
                    }
                    return 6;
                case "2":
                    if (interData.isMy) {
                        return 4;
                    } else {
                        return 5;
                    }
                case "3":
                    if (interData.isMy) {
                        return 5;
                    } else {
                        return 4;
                    }
                case "5":
                    if (interData.isMy) {
                        return 7;
                    } else {
                        return 8;
                    }
                case "6":
                    if (interData.isMy) {
                        return 8;
                    } else {
                        return 7;
                    }
            }
        }
        return 0;
    }

    // 有升级的时候，alert升级信息
    public bool InterLvlChg(GameData iGameData, GameData tGameData) {
        // Consumes the level change armed by SendUpdMsg and returns false if there is none.
        // Otherwise it clears the flag, advances task 23, picks the id for tmpLvl from the
        // same-sex or different-sex table, and shows a shareable alert. The id also goes to
        // ShareFunction as its parameter.
        if (!alertChg) {
            return false;
        }
        TaskManager.TaskExecute(23, 1);

        alertChg = false;
        string msgId = null;
        if (IsSameSex(iGameData, tGameData)) {
            msgId = InterData.MSG_ID_SAME_SEX[tmpLvl];
        } else {
            msgId = InterData.MSG_ID_DIFF_SEX[tmpLvl];
        }
        MsgConfirmUI.i.AlertShare(true, ShareFunction, msgId, null, null, msgId,
            new string[] { iGameData.Name, DataFactory.GetData<UserData>(
                tGameData.UserId).NickName, tGameData.Name });
        return true;
    }

    /// <summary>
    /// Confirm callback for the InterLvlUp alerts. Its parameter is the InterData given to Alert,
    /// which is passed to the gift UI with argument 5.
    /// </summary>
    private void OKClick(System.Object param) {
        InterData interData = (InterData)param;
        GiftUI.OpenUI(new object[] { 5, interData });
    }

    /// <summary>
    /// The parameter must be the message id string. The feed is filled with my nickname and dog
    /// name, followed by the visited user's nickname and dog name.
    /// </summary>
    public void ShareFunction(System.Object param) {
        string msgId = (string)param;
        IPlatform.IPlat.PublishFeed(msgId, new string[] {
            DataFactory.MyUserData.NickName, DataFactory.MyGameData.Name,
            DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName,
            DataFactory.OGameData.Name });
    }

    /// <summary>
    /// Picks the first INTER_ADD_VAL_ARR bound that val does not exceed and shows the matching note
    /// with the target's name and then my dog's name. A val above every bound, or an index past the
    /// six notes, shows nothing. Example: with bounds {-15, -10, -5, 5}, a val of -10 gives index
    /// 1.
    /// </summary>
    private void ShowNotice(int val, GameData iGameData, GameData tGameData) {
        if (STR_INTER_NOTICES == null) {
            STR_INTER_NOTICES = new string[] {
                LocalLang.CommConst.INTER_NOTE_1,
                LocalLang.CommConst.INTER_NOTE_2,
                LocalLang.CommConst.INTER_NOTE_3,
                LocalLang.CommConst.INTER_NOTE_4,
                LocalLang.CommConst.INTER_NOTE_5,
                LocalLang.CommConst.INTER_NOTE_6 };
        }
        int maxLen = Constants.INTER_ADD_VAL_ARR.Length;
        int index = maxLen;
        for (int i = 0; i < maxLen; i++) {
            if (val <= Constants.INTER_ADD_VAL_ARR[i]) {
                index = i;
                break;
            }
        }
        if (index >= STR_INTER_NOTICES.Length) {
            return;
        }
        NoticeUi.iNoteFormat(STR_INTER_NOTICES[index],
            new string[] { tGameData.Name, iGameData.Name });
    }

    // 得到某种communication，集合X
    public static InterXMLData GetInterXMLData(int type, int id) {
        if (!interXMLDict.ContainsKey(type)
                || !interXMLDict[type].ContainsKey(id)) {
            return null;
        }
        return interXMLDict[type][id];
    }

    /// <summary>
    /// Lookup by command string, returning null for an unknown cmd.
    /// </summary>
    public static InterXMLData GetInterXMLData(string cmd) {
        if (!cmdInterXMLDict.ContainsKey(cmd)) {
            return null;
        }
        return cmdInterXMLDict[cmd];
    }

    /// <summary>
    /// Write-only property: it parses the XML text and caches one InterXMLData for each child of
    /// the root node. Attributes are matched by name and unknown ones are ignored. The val
    /// attribute is a comma list, so "5,10,-5" becomes {5, 10, -5}.
    /// </summary>
    public static string xml {
        set {
            XmlNode node = (XmlNode)XMLFactory.ParseXML(value);
            string vStr;
            foreach (XmlNode iNode in node.ChildNodes) {
                // 解析
                InterXMLData interXMLData = new InterXMLData();
                foreach (XmlAttribute attr in iNode.Attributes) {
                    switch (attr.Name) {
                        case "id":
                            interXMLData.id = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "type":
                            interXMLData.type = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "cmd":
                            interXMLData.cmd = attr.Value;
                            break;
                        case "val":
                            vStr = attr.Value;
                            String[] vs = vStr.Split(',');
                            interXMLData.vals = new int[vs.Length];
                            for (int i = 0; i < vs.Length; i++) {
                                interXMLData.vals[i] = CommonUtils.ParseInt(vs[i]);
                            }
                            break;
                        case "lvl":
                            interXMLData.lvl = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "power":
                            interXMLData.power = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "disable":
                            interXMLData.disable = attr.Value == "1";
                            break;
                    }
                }

                // 缓存起来
                if (!interXMLDict.ContainsKey(interXMLData.type)) {
                    interXMLDict[interXMLData.type]
                        = new Dictionary<int, InterXMLData>();
                }
                interXMLDict[interXMLData.type][interXMLData.id] = interXMLData;
                cmdInterXMLDict[interXMLData.cmd] = interXMLData;
            }
        }
    }
    #region log out clean
    /// <summary>
    /// Drops the singleton, so the next Instance access builds a new one and resets interDict. The
    /// static XML tables and the firstVisit and firstStart flags are left unchanged.
    /// </summary>
    public static void LogoutGC() {
        instance = null;
    }
    #endregion

    /// <summary>
    /// Scans the thresholds from the top and returns the highest index whose threshold val reaches,
    /// so the array must be ascending. Below every threshold it returns 0. Example: with thresholds
    /// {0, 10, 30}, 25 gives 1, 35 gives 2 and -5 gives 0.
    /// </summary>
    public static int GetInterLvl(int val) {
        for (int i = Constants.INTERACTIVE_VAL_ARR.Length - 1; i >= 0; i--) {
            if (val >= Constants.INTERACTIVE_VAL_ARR[i]) {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Maps a rate to a step: up to 5 gives 5, 6 to 10 give 4, 11 to 14 give 3, and anything above
    /// 14 gives 2. Example: 12 gives 3.
    /// </summary>
    public static int GetAddRateVal(int nowRate) {
        if (nowRate <= 5) {
            return 5;
        } else if (nowRate <= 10) {
            return 4;
        } else if (nowRate <= 14) {
            return 3;
        } else if (nowRate <= 17) {
            return 2;
        } else if (nowRate <= 19) {
            return 2;
        } else if (nowRate <= 20) {
            return 2;
        } else {
            return 2;
        }
    }
}
