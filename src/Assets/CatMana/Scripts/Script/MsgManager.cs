/*
 * Keeps a cache of message records for each user and each message type, asks the server for more
 * of them, and turns each incoming record into effects on the game. SendMsg builds a request whose
 * get type is "1" for history, "2" for latest or "3" for story. DoProcess reads the reply and
 * hands its records to MsgExecute, which stores them, changes money, dog or tree data, and queues
 * records in alertList. AlertMsgData then shows the queued alerts and empties the queue. MsgProp
 * holds text templates that the xml setter loads, and GetMsgContent looks them up by message id
 * and formats them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class MsgManager
{
    #region instance & ctor
    /// <summary>
    /// Cache keyed first by user id, then by message type (TYPE_*). InsertMsgData puts latest
    /// records at the front and AddMsgData puts history records at the back.
    /// </summary>
    private Dictionary<string, Dictionary<int, List<MsgData>>> msgDict = new Dictionary<string, Dictionary<int, List<MsgData>>>();
	private static MsgManager instance = null;     
	private MsgManager()
    {
            preGetFeedsTime = string.Empty;
            hasNewMsg = false;
            hasNewMsgDict = new Dictionary<int, bool>();
            alertFlag = true;
    }
    /// <summary>
    /// Built lazily. storyFeedsTimeDict is created here and not in the constructor, so it only
    /// exists on an instance obtained through this getter.
    /// </summary>
    public static MsgManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MsgManager();
                instance.storyFeedsTimeDict = new Dictionary<string, string>();
            }
            return instance;
        }
    }
	/// <summary>
	/// Drops the singleton so the next Instance access starts with an empty cache and fresh
	/// timestamps. The static alertList, msgEnd, msgBtyVoteEnd and msgPropDict are left as they
	/// are.
	/// </summary>
	public static void LogoutGC() {
		instance = null;
	}
    #endregion
    #region update
    /// <summary>
    /// These values are compared with each record's "t" field and with the type sent in the
    /// request's "t".
    /// </summary>
    public const int TYPE_SYSTEM = 1;
    public const int TYPE_CONFIRM = 2;
    public const int TYPE_NOTICE_POLL = 3;
    public const int TYPE_NOTICE_FIX_TIME = 4;
    public const int TYPE_NOTICE_FEEDS = 5;
    public const int TYPE_NOT_DELETE = 6;
    public const int TYPE_ALERT = 7;
    public const int TYPE_USERS = 8;
    public const int TYPE_CITY = 9;
    public const int TYPE_BABY = 10;
    public const int TYPE_BTY_VOTE = 11;
    public const int TYPE_ADD_FRIEND = 12;
    public const int TYPE_BATTLE_PREPARE = 13;

    public bool hasNewMsg;
    /// <summary>
    /// Keyed by the news type worked out in MsgExecute (TYPE_SYSTEM or TYPE_BABY). An entry is set
    /// true when new latest records arrive while that news panel is open.
    /// </summary>
    public Dictionary<int, bool> hasNewMsgDict;
    /// <summary>
    /// Handles a server reply that echoes the request: GetSend reads what was sent and GetRecd
    /// reads what came back.
    /// </summary>
    public void DoProcess(JSONObject data)
    {
        // A returned "st" replaces preGetFeedsTime even when the reply has no records, so the next
        // per-minute pull starts from it.
        bool recdHasTime = data.RecdHasKey("st");
        bool recdHasMsd = data.RecdHasKey("msd");
        if (recdHasTime)
        {
            preGetFeedsTime = data.GetRecd<string>("st");
        }
        if (!recdHasMsd)
        {
            return;
        }
        string userId = data.GetSend<string>("u");
        string type = data.GetSend<string>("gt");
        int msgType = data.GetSend<int>("t");
        ArrayList msgDatas = data.GetRecd<ArrayList>("msd");
        // The records are processed before the friend list and user properties are updated from
        // the same reply.
        MsgExecute( userId, msgType, msgDatas, type, data);
        if (type == "2")
        {
            ParkMgr.i.AddFrd(data);
        }
        if (data.RecdHasKey("upda"))
        {
            Hashtable hashData = data.GetRecd<Hashtable>("upda");
            UserDataAction.ParseUserPropData(DataFactory.MyUserData,hashData);
        }
    }

    /// <summary>
    /// Returns true only when "use_drug" equals "2", whether param is a JSONObject reply or a raw
    /// Hashtable. Dog stats are refreshed only if "dd" is also present. A true result makes
    /// MsgExecute show the message text as a notice.
    /// </summary>
    private bool UserDrug(string userId,object param)
    {
        if (param is JSONObject)
        {
            JSONObject data = (JSONObject)param;
            if (data.RecdHasKey("use_drug"))
            {
                string drug = data.GetRecd<string>("use_drug");
                if (drug == "2")
                {
                    if (data.RecdHasKey("dd"))
                    {
                        Hashtable dogData = data.GetRecd<Hashtable>("dd");
                        ParseDogData(userId, dogData);
                    }
                    return true;
                }
            }
        }
        else if(param is Hashtable)
        {
            Hashtable data = (Hashtable)param;
            if (data.ContainsKey("use_drug"))
            {
                string drug = (string)data["use_drug"];
                if (drug == "2")
                {
                    if (data.ContainsKey("dd"))
                    {
                        Hashtable dogData = (Hashtable)data["dd"];
                        ParseDogData(userId, dogData);
                    }
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Finds the dog's GameData by the key built from the user id and "di", then overwrites its
    /// five stats with the received values.
    /// </summary>
    private void ParseDogData(string userId, Hashtable dogData)
    {
        int dogIndex = CommonUtils.GetVal<int>(dogData, "di");
        GameData gameData = DataFactory.GetData<GameData>(DataFactory.GenKey(userId,dogIndex));
        gameData.Hunger = CommonUtils.GetVal<int>(dogData, "hu");
        gameData.Clean = CommonUtils.GetVal<int>(dogData, "c");
        gameData.Joyful = CommonUtils.GetVal<int>(dogData, "j");
        gameData.Water = CommonUtils.GetVal<int>(dogData, "w");
        gameData.Health = CommonUtils.GetVal<int>(dogData, "h");
    }

    /// <summary>
    /// Sets both balances from the "md" table. For a Hashtable without "md", the indexer yields
    /// null, table stays null and nothing changes.
    /// </summary>
    private void UpdMoney(string userId, object param)
    {
        Hashtable table = null;
        if(param is JSONObject)
        {
            JSONObject data = (JSONObject)param;
            if (data.RecdHasKey("md"))
            {
                table = data.GetRecd<Hashtable>("md");
            }
        }
        else if(param is Hashtable)
        {
            Hashtable data = (Hashtable)param;
            table = (Hashtable)data["md"];
        }
        if (table != null)
        {
            // The values are cast to string before parsing, so "rmb" and "gm" must arrive as
            // strings.
            DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt((string)table["rmb"]);
            DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt((string)table["gm"]);
        }
    }


    /// <summary>
    /// Builds a MsgData from each entry, then stores it, acts on it or queues it according to its
    /// type and to getType. Afterwards it refreshes the UI for the request type and flushes the
    /// alert queue. A null list returns before any of this, including AlertMsgData.
    /// </summary>
    public void MsgExecute(string userId, int type, ArrayList datas,string getType,object param)
    {
        if (datas == null)
        {
            return;
        }
        MsgData data = null;
        bool moneyChg = false;//余额变化
        for (int i = 0; i < datas.Count; i++)
        {
            // Each entry must be a Hashtable, otherwise the cast throws. Null entries are skipped.
            Hashtable msgData = (Hashtable)datas[i];
            if (msgData == null)
            {
                continue;
            }
            data = new MsgData();
            data.fromId = CommonUtils.GetVal<string>(msgData, "f");
            data.UserId = userId;
            // The sender's shared UserData gets its ID and "us" value from every record, even when
            // the record is not stored later.
            UserData user = DataFactory.GetData<UserData>(data.fromId);
            user.ID = data.fromId;
            user.Sex = CommonUtils.GetVal<string>(msgData, "us");
            data.type = CommonUtils.ParseInt(CommonUtils.GetVal<string>(msgData,"t"));
            data.MsgId = CommonUtils.GetVal<string>(msgData, "i");
            if (msgData.ContainsKey("p"))
            {
                // "p" arrives Base64-encoded and is decoded before SetParamValues fills
                // ParamValues, which the alert handlers index by position.
                data.SetParamValues(CommonUtils.Base64Decode(CommonUtils.GetVal<string>(msgData, "p")));
            }
            data.DateCreate = CommonUtils.GetVal<string>(msgData, "g_c");
            if (msgData.ContainsKey("img"))
            {
                ImgData imgData = HeadImgManager.GetImgData(data.fromId);
                // The URL and version from the record are applied only while HeadTt is null. Once
                // HeadTt is set, the stored head image data is kept.
                if (imgData.HeadTt == null)
                {
                    imgData.HeadUrl = CommonUtils.GetVal<string>(msgData, "img");
                    imgData.ImgVer = CommonUtils.ParseInt(CommonUtils.GetVal<string>(msgData, "iv"));
                }
            }
            switch (data.type)
            {
                case TYPE_NOTICE_FEEDS:
                case TYPE_BTY_VOTE:
                    // Id "10099" is re-typed before it is stored, so it lands in the
                    // TYPE_ADD_FRIEND list rather than the feeds or vote list.
                    if (data.MsgId == "10099")
                    {
                        data.type = TYPE_ADD_FRIEND;
                    }
                    // Each record overwrites the entry, so the last record in the batch gives the
                    // "st" that SendMsg sends with the next story request for this user.
                    storyFeedsTimeDict[userId] = data.DateCreate;
                    switch (getType)
                    {
                        case "1":
                            AddMsgData(userId, data);
                            break;
                        case "2":
                            // Latest records are cached and acted on only for the logged-in user.
                            // For any other user id they are dropped.
                            if (userId == DataFactory.MyUserId)
                            {
                                InsertMsgData(userId, data);
                                switch(data.MsgId)
                                {
                                    case "10053":
                                        if(UserDrug(userId,param))
                                        {
                                            NoticeUi.iNote(GetMsgContent(data));
                                        }
                                        break;
                                    // These ids trigger UpdMoney, which reads "md" from the whole
                                    // reply rather than from the record.
                                    case "10057":case "10009":case "90001":
                                        UpdMoney(userId, param);
                                        break;
                                    case "10003":
                                        moneyChg = true;
                                        break;
                                    case "10254":
                                        // TreeMgr.i can be null when no tree scene is loaded. Both
                                        // the per-water count and the total are raised by one for
                                        // each "10254" record.
                                        if (TreeMgr.i != null)
                                        {
                                            TreeMgr.i.m_myTreeData.m_waterData.m_nTotalTimes += 1;
                                            TreeMgr.i.m_myTreeData.m_nTotalWaterTime += 1;
                                            TreeMgr.i.m_treeInfoUI.UpdateTreeInfo();
                                        }
                                        break;
                                }
                            }
                            break;
                        case "3":
                            AddMsgData(userId, data);
                            break;
                    }
                    break;
                case TYPE_USERS:
                    NoticeUi.iNote(GetMsgContent(data));
					break;
                case TYPE_ALERT:
                    // The record is queued before its type is changed. The queue holds the same
                    // object, so the queued entry also carries TYPE_NOTICE_FEEDS or
                    // TYPE_ADD_FRIEND. For getType "3" the record is queued but not stored.
                    alertList.Add(data);
                    data.type = TYPE_NOTICE_FEEDS;
                    if (data.MsgId == "10099")
                    {
                        data.type = TYPE_ADD_FRIEND;
                    }
                    switch (getType)
                    {
                        case "1":
                            AddMsgData(userId, data);
                            break;
                        case "2":
                            InsertMsgData(userId, data);
                            break;
                    }
                    break;
                case TYPE_BABY:
                    alertList.Add(data);
                    break;
                // System messages are cached under the sender's id, not under the requested user
                // id.
                case TYPE_SYSTEM:
                    AddMsgData(data.fromId, data);
                    break;
            }
        }

        // Example: a request of type 11 (TYPE_BTY_VOTE) refreshes news type 10, and any other
        // request type refreshes news type 1.
        int newType = (type == TYPE_BTY_VOTE) ? TYPE_BABY : TYPE_SYSTEM; // 小窝留言时切换
        switch (getType)
        {
            case "1":
                // When a history or story batch has fewer than TYPE_BABY (10) entries, the end
                // flag for the request type is set. Only types 5 and 11 have a flag in
                // FreshMsgEnd.
                if (datas.Count < TYPE_BABY)
                {
                    FreshMsgEnd(type, true);
                }
                if (GameUtils.ChkNowUserId(userId))
                {
                    CatInfo.FreshFriendList();
                    NewsUI.FreshNewUI(newType);
                }
                break;
            case "2":
                // Only takes effect in the player's own room. The open news panel is refreshed
                // with the batch size; when that panel is closed, the user UI is flagged instead.
                if (datas.Count > 0 && Global.i.IsMyRoom)
                {
                    if (NewsUI.IsOpenType(newType))
                    {
                        NewsUI.i.FreshNews(datas.Count);
                        hasNewMsgDict[newType] = true;
                    }
                    else
                    {
                        UserUi.i.HasNewFeeds = true;
                    }
                    // moneyChg is set only by a "10003" record for the logged-in user, which
                    // triggers ShitManager.UpdBB once per batch.
                    if (userId == DataFactory.MyUserId && moneyChg)
                    {
                        ShitManager.UpdBB();
                    }
                }
                break;
            case "3":
                if (datas.Count < TYPE_BABY)
                {
                    FreshMsgEnd(type, true);
                }
                if (NewsUI.IsOpenType(newType))
                {
                    NewsUI.i.FreshNews(0);
                }
                break;
        }
        // Runs after every non-null batch, so alerts queued by this call and by earlier skipped
        // calls are shown now when the guards allow.
        AlertMsgData();
    }

    /// <summary>
    /// flg is written to the static end flag that matches the type. Other types are ignored.
    /// </summary>
    private void FreshMsgEnd(int type, bool flg)
    {
        switch (type)
        {
            case TYPE_NOTICE_FEEDS:
                msgEnd = flg;
                break;
            case TYPE_BTY_VOTE:
                msgBtyVoteEnd = flg;
                break;
        }
    }
    #endregion

    #region Alert
    /// <summary>
    /// Static queue filled by MsgExecute for TYPE_ALERT and TYPE_BABY records. It outlives
    /// LogoutGC.
    /// </summary>
    public static List<MsgData> alertList = new List<MsgData>();
    public static bool msgEnd = false;
    public static bool msgBtyVoteEnd = false;
    /// <summary>
    /// Each of the three guards returns without clearing alertList, so the queued records wait for
    /// a later call. When all guards pass, every record is dispatched by message id and the queue
    /// is then emptied.
    /// </summary>
    public static void AlertMsgData()
    {
        if (!Global.i.isEnterGame)
        {
            return;
        }
        if (!Instance.alertFlag)
        {
            return;
        }
        if (Global.i.loc == Locale.Sport)
        {
            return;
        }
        foreach (MsgData data in alertList)
        {
            switch (data.MsgId)
            {
                case "10099":
                    ShowAddFrdMsg(data);
                    break;
                case "10101":
                    // Needs at least four ParamValues: index 3 is the accept result and index 2 is
                    // the index passed to SetAccept.
                    int res = CommonUtils.ParseInt(data.ParamValues[3]);
                    int idx = CommonUtils.ParseInt(data.ParamValues[2]);
                    InterMng.Instance.SetAccept(res, data.fromId, idx, false);
                    MsgConfirmUI.i.Alert(data.MsgId, data.ParamValues);
                    break;
                case "10121":
                    FreshInterData(data);
                    AlertBabyMsg(data);
                    // The decoded param text is Base64-encoded again and sent back with the sender
                    // id after the baby request dialog is shown.
                    GameUtils.SendMsg("m", "5", new object[] { "f", data.fromId, "p", CommonUtils.Base64Encode(data.param) });
                    break;
                case "10122":
                    FreshInterData(data);
                    BabyUI.OpenUI(2, data);
                    break;
                case "10130":
                    BabyMng.SendMsg("3", new object[] { "uuid", data.ParamValues[0] });
                    break;
                case "10139":   // 宝宝提示
                    // Both buttons receive the same MsgData. AgreeSend and RefuseSend read
                    // ParamValues at indices 2 and 3.
                    MsgConfirmUI.i.Alert(
                        7, new OkFunction(AgreeSend), data,
                        new CancelFunction(RefuseSend), data, data);
                    break;
                case "10141":   // 收到狗狗
                    // Both the OK and the cancel path call GetDog, so either choice sends the same
                    // request.
                    MsgConfirmUI.i.Alert(
                        false, new OkFunction(GetDog), data, new CancelFunction(GetDog), data, data.MsgId, data.ParamValues);
                    break;
                case "10232": // 狗狗先生或婆婆离开房间
                    MsgConfirmUI.i.Alert(data.MsgId, data.ParamValues);
                    // Runs only when a non-empty index sits at position 1. With an index above 0
                    // and a cared-for dog under the key built from the sender, the dog's care is
                    // reset, the dog is released in DogMgr and its entry is removed from
                    // careDogDict.
                    if (data.ParamValues.Length >= 2 && !CommonUtils.IsEmpty(data.ParamValues[1]))
                    {
                        idx = CommonUtils.ParseInt(data.ParamValues[1]);
                        string key = DataFactory.GenKey(data.fromId, idx);
                        if (idx > 0 && DataFactory.MyUserData.careDogDict.ContainsKey(key))
                        {
                            GameData gameData = DataFactory.MyUserData.careDogDict[key];
                            gameData.ResetCare();
                            DogMgr.i.GcDog(key);
                            DataFactory.MyUserData.careDogDict.Remove(key);
                        }
                    }
                    break;
                case "10233":   // 狗狗被赶走
                    MsgConfirmUI.i.Alert(data.MsgId, data.ParamValues);
                    // In the player's own room, the index at position 2 picks the player's dog
                    // whose care is reset.
                    if (Global.i.IsMyRoom && data.ParamValues.Length >= 3 && !CommonUtils.IsEmpty(data.ParamValues[2]))
                    {
                        idx = CommonUtils.ParseInt(data.ParamValues[2]);
                        if (idx > 0)
                        {
                            GameData gameData = DataFactory.GetMyGameData(idx);
                            gameData.ResetCare();
                            // In the room or the yard, that dog becomes the selected one, and it
                            // is built with its shadow when it has no Transform yet.
                            if (Global.i.loc == Locale.Room || Global.i.loc == Locale.Yard)
                            {
                                DogMgr.mySltName = gameData.key;
                                DogMgr.myNowActName = DogMgr.mySltName;
                                Transform dog = DogMgr.i.GetDog(gameData.key);
                                if (dog == null)
                                {
                                    BaseDogScript script = DogMgr.i.BldDog(gameData);
                                    script.FreshShadow(true);
                                }
                            }
                        }
                    }
                    break;
                case "10339":   // 充值到账
                    MsgConfirmUI.i.Alert(data.MsgId, data.ParamValues);
                    PayAction.PayOK(null);
                    break;
                default:
                    MsgConfirmUI.i.Alert(data.MsgId, data.ParamValues);
                    break;
            }
        }
        // Cleared only after all handlers ran, so an exception in a handler leaves the whole queue
        // in place.
        alertList.Clear();
    }

    /// <summary>
    /// Uses ParamValues[1] as the dog index. No request is sent when the player already owns a dog
    /// at that index.
    /// </summary>
    private static void GetDog(object param)
    {
        MsgData msgData = (MsgData)param;
        int dIdx = CommonUtils.ParseInt(msgData.ParamValues[1]);
        if (DataFactory.MyUserData.dogDict.ContainsKey(dIdx))
        {
            return;
        }
        GameUtils.SendMsg("d", "13", new object[] { "di", dIdx });
    }

    /// <summary>
    /// Sends the agree command with the sender, the Base64 of ParamValues[2] and the dog index from
    /// ParamValues[3], then looks up that dog in DogMgr when its GameData exists.
    /// </summary>
    private static void AgreeSend(object param)
    {
        MsgData msgData = (MsgData)param;
        BabyMng.SendMsg("5", new object[] { "ui", msgData.fromId, "sc", CommonUtils.Base64Encode(msgData.ParamValues[2]), "di", msgData.ParamValues[3] });

        int dogIndex = CommonUtils.ParseInt(msgData.ParamValues[3]);
        GameData gameData = DataFactory.MyUserData.GetGameData(dogIndex);
        if(gameData != null)
        {
            DogMgr.i.GetDog(gameData.key);
        }
    }

    private static void RefuseSend(object param)
    {
        MsgData msgData = (MsgData)param;
        BabyMng.SendMsg("6", new object[] { "ui", msgData.fromId, "sc", CommonUtils.Base64Encode(msgData.ParamValues[2]), "di", msgData.ParamValues[3] });
    }

    /// <summary>
    /// Example: ParamValues {_, "2", "1", "1"} gives toIdx 2, idx 1 and baby 1 on the interaction
    /// between our dog 1 and the sender's dog 2.
    /// </summary>
    private static void FreshInterData(MsgData data)
    {
        int idx = CommonUtils.ParseInt(data.ParamValues[2]);
        int toIdx = CommonUtils.ParseInt(data.ParamValues[1]);
        int baby = CommonUtils.ParseInt(data.ParamValues[3]);

        InterData inter = InterMng.Instance.GetInterData(DataFactory.MyUserId, idx, data.fromId, toIdx);
        inter.baby = baby;
    }

    public static void AlertBabyMsg(MsgData data)
    {
        // The order is sender, ParamValues[1], ParamValues[2]. SendBabyMsg maps position 2 to "di"
        // and position 1 to "tdi", which matches idx and toIdx in FreshInterData.
        object[] sltObj = new object[] { data.fromId, data.ParamValues[1], data.ParamValues[2] };
        MsgConfirmUI.i.Alert(
            7, new OkFunction(AcceptBabyReq), sltObj,
            new CancelFunction(RefuseBabyReq), sltObj, data);
    }
    private static void RefuseBabyReq(object data)
    {
        SendBabyMsg("102", data);
    }
    private static void AcceptBabyReq(object data)
    {
        SendBabyMsg("101", data);
    }
    /// <summary>
    /// cmd is "101" for accept and "102" for refuse. data must be the three-element array built in
    /// AlertBabyMsg.
    /// </summary>
    private static void SendBabyMsg(string cmd, object data)
    {
        object[] sltObj = (object[])data;
        InterMng.Instance.SendMsg(
            cmd,
            new object[] { "tu", sltObj[0], "di", sltObj[2], "tdi", sltObj[1] });
    }

    public static void ShowAddFrdMsg(MsgData data)
    {
        MsgConfirmUI.i.Alert(
            true, new OkFunction(Accept), data.fromId,
            null, null, data.MsgId, data.ParamValues);
    }
    /// <summary>
    /// param is the sender id passed from ShowAddFrdMsg. Once the friend count reaches
    /// ParkMgr.MaxFriendCount, a tip is shown and no request goes out.
    /// </summary>
    private static void Accept(object param)
    {
        if (ParkMgr.i.GetAllFriendCount() >= ParkMgr.MaxFriendCount)
        {
            TipDlg.i.AlertMsg(string.Format(LocalLang.FRIEND_COUNT_REACH_MAX, ParkMgr.MaxFriendCount));
            return;
        }
        GameUtils.SendMsg("u", "10", new object[] { "i", param });
    }
    #endregion

    #region GetMsgData
    /// <summary>
    /// Returns the cached list itself, so records that later replies add through AddMsgData show up
    /// in the list the caller already holds.
    /// </summary>
    public List<MsgData> GetMsgDataList(string userId, int type)
    {
        if (!msgDict.ContainsKey(userId))
        {
            msgDict[userId] = new Dictionary<int, List<MsgData>>();
        }
        if (!msgDict[userId].ContainsKey(type))
        {
            // The history request is sent before the empty list is created. Creating the list
            // first would make SendMsg's "already cached" check skip the request. Vote messages
            // are always requested; other types are requested only for the visited user while
            // outside the player's own room.
            switch (type)
            {
                case TYPE_BTY_VOTE:
                    SendMsg(userId, type, "1");
                    break;
                default:
                    if (!Global.i.IsMyRoom && userId == DataFactory.VisitUserId)
                    {
                        Instance.SendMsg(userId, type, "1");
                    }
                    break;
            }
            msgDict[userId][type] = new List<MsgData>();
        }
        return msgDict[userId][type];
    }
    #endregion
    #region push msg
    /// <summary>
    /// Front insertion keeps latest records ahead of older ones in the type list. A missing user or
    /// type entry is created first.
    /// </summary>
    public void InsertMsgData(string userId,MsgData msgData)
    {
        if (!msgDict.ContainsKey(userId))
        {
            msgDict[userId] = new Dictionary<int, List<MsgData>>();
        }
        if (!msgDict[userId].ContainsKey(msgData.type))
        {
            msgDict[userId][msgData.type] = new List<MsgData>();
        }
        msgDict[userId][msgData.type].Insert(0, msgData);
    }

    /// <summary>
    /// Appends, so history pages stay in the order they arrive after any records inserted earlier.
    /// </summary>
    public void AddMsgData(string userId, MsgData msgData)
    {
        if (!msgDict.ContainsKey(userId))
        {
            msgDict[userId] = new Dictionary<int, List<MsgData>>();
        }
        if (!msgDict[userId].ContainsKey(msgData.type))
        {
            msgDict[userId][msgData.type] = new List<MsgData>();
        }
        msgDict[userId][msgData.type].Add(msgData);
    }
    #endregion

    #region Common Update
    public void Update()
    {
    }

    public void UpdatePerSecond()
    {
        
    }

    /// <summary>
    /// Every minute pulls the logged-in user's latest feeds from preGetFeedsTime, and DoProcess
    /// advances that time from the reply.
    /// </summary>
    public void UpdatePerMin()
    {
        GetFeeds();
    }

    private void GetFeeds()
    {
        SendMsg(DataFactory.MyUserId, TYPE_NOTICE_FEEDS, "2");
    }
    #endregion

    #region SendMsg
    //getType　1-拉历史消息 2-拉最新消息 3-剧情消息
    public void SendMsg(string userId, int msgType, string getType)
    {
        if (TaskManager.IsOnGuide)
        {
            return;
        }
        JSONObject param = new JSONObject();
        param.Add("m", "m");
        param.Add("cmd", "2");
        param.Add("t", msgType);//msg type
        param.Add("gt", getType);//get type
        param.Add("u", userId);//cat userid
        switch (getType)
        {
            case "1":
                // A history request is dropped once the user already has a list for this type,
                // including an empty one made by GetMsgDataList.
                if (msgDict.ContainsKey(userId) && msgDict[userId].ContainsKey(msgType))
                {
                    return;
                }
                break;
            case "2":
                // Latest pulls send the last server time, which is empty before the first reply,
                // together with the "msg_s" flag.
                param.Add("st", preGetFeedsTime);
                param.JustAdd("msg_s",true);
                break;
            case "3":
                // Story pulls use the timestamp saved for the room owner, meaning the player in
                // their own room or the visited user elsewhere, and an empty string if none is
                // saved.
                string visUserId = DataFactory.MyUserId;
                if (!Global.i.IsMyRoom)
                {
                    visUserId = DataFactory.VisitUserId;
                }
                if (storyFeedsTimeDict.ContainsKey(visUserId))
                {
                    param.Add("st", storyFeedsTimeDict[visUserId]);
                }
                else
                {
                    param.Add("st", string.Empty);
                }
                break;
        }
        GameUtils.SendMsg(param);
    }

    /// <summary>
    /// Updated only from a reply's "st" and sent with every latest pull.
    /// </summary>
    public string preGetFeedsTime;
    private Dictionary<string, string> storyFeedsTimeDict;
    #endregion

    #region Console
    /// <summary>
    /// When false, AlertMsgData holds all queued alerts. The constructor sets it true.
    /// </summary>
    public bool alertFlag;
    #endregion

    #region Msg Prop
    private static Dictionary<string, MsgProp> msgPropDict = new Dictionary<string, MsgProp>();
    /// <summary>
    /// Write-only. Parsing XML adds one MsgProp per element child of the root, filled from its id,
    /// title and content attributes. A later element with the same id replaces the earlier one, and
    /// the dictionary is never cleared here.
    /// </summary>
    public static string xml
    {
        set
        {
            XmlNode root = XMLFactory.ParseXML(value);
            foreach (XmlNode xn in root.ChildNodes)
            {
                if (xn.NodeType != XmlNodeType.Element) continue;
                MsgProp itemProp = new MsgProp();
                foreach (XmlAttribute xa in xn.Attributes)
                {
                    switch (xa.Name)
                    {
                        case "id": itemProp.Id = xa.Value; break;
                        case "title": itemProp.Title = xa.Value; break;
                        case "content": itemProp.Content = xa.Value; break;
                    }
                }
                msgPropDict[itemProp.Id] = itemProp;
            }
        }
    }

    /// <summary>
    /// Returns null for an empty id or an id that has not been loaded.
    /// </summary>
    public static MsgProp GetMsgProp(string id)
    {
        if (!CommonUtils.IsEmpty(id) && msgPropDict.ContainsKey(id))
        {
            return msgPropDict[id];
        }
        return null;
    }

    public static string GetMsgContent(MsgData msgData)
    {
        return GetMsgContent(msgData.MsgId, msgData.ParamValues);
    }

    /// <summary>
    /// Unknown ids give an empty string rather than null, so callers such as NoticeUi.iNote always
    /// receive a string.
    /// </summary>
    public static string GetMsgContent(string id, params string[] paramValues)
    {
        MsgProp msgProp = GetMsgProp(id);
        if (msgProp == null)
        {
            return string.Empty;
        }
        return msgProp.GetMsgContent(paramValues);
    }

    #endregion
}

//消息参数
public class MsgProp
{
    public string strOK = LocalLang.OK;
    public string strCancel = LocalLang.UITxtConst.BTNCANCEL;

    private string id;
    private string title ;
    private string content;

    public int type;
    public BtnClickCall okCall;
    public BtnClickCall cancelCall;
    public object okParam;
    public object cancelParam;
    
    public object[] param;
    public bool isId = true;

    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }
        set
        {
            title = value;
        }
    }

    public string Content
    {
        get
        {
            return content;
        }
        set
        {
            content = value;
        }
    }

    /// <summary>
    /// With no parameters the template is returned unchanged. Otherwise the values fill the
    /// placeholders in order: content "Got {0} coins" with {"5"} becomes "Got 5 coins".
    /// </summary>
    public string GetMsgContent(params string[] paramValues)
    {
        if(paramValues == null || paramValues.Length <= 0)
        {
            return content;
        }
        return string.Format(content,paramValues);
    }

    /// <summary>
    /// Returns an empty string for a null or empty template, the raw template when param is null,
    /// and otherwise the template formatted with the param array.
    /// </summary>
    public string GetFormatContent()
    {
        if (string.IsNullOrEmpty( content))
        {
            return string.Empty;
        }
        if(param == null)
        {
            return content;
        }
        return string.Format(content,param);
    }
}
