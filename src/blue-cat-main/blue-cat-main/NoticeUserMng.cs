/*
 * Keeps four paged notice lists (general, system, friend and love) in one lazily created instance,
 * each with a newest and an oldest timestamp, an end flag and a last-fetch time. MsgExec takes a
 * server reply and branches on its sent "cmd". Fetch replies ("9", "2", "5", "6") pass their "nud"
 * rows through ParseNoticeList. Post replies ("10", "3", "7", "8", and "4" when its "s" is 2) go
 * through ParseNewCityList, which charges Constants.NOTICE_CITY_RMB and stores the posted rows. A
 * "1" reply refreshes GGUI with one user's notice. Every per-list helper maps a fetch cmd and its
 * matching post cmd to the same list; for example, "2" and "3" both select msgList.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NoticeUserMng
{
    private static NoticeUserMng _i;

    /// <summary>
    /// DateCreate of the newest entry held in each list. It is set by the first row of a getType
    /// "1" page, or by each row inserted for getType "2", and stays empty until then.
    /// </summary>
    public string startTime;
    public string startSysTime;
    public string startFrdTime;
    public string startLoveTime;

    /// <summary>
    /// DateCreate of the last appended entry, which is the oldest one loaded. Each row handled with
    /// getType "1" or "3" moves it.
    /// </summary>
    public string oldTime;
    public string oldSysTime;
    public string oldFrdTime;
    public string oldLoveTime;


    public List<MsgData> msgList;
    public List<MsgData> msgSysList;
    public List<MsgData> msgFrdList;
    public List<MsgData> msgLoveList;

    /// <summary>
    /// Each flag is set once a fetch reply for that list brings fewer than 10 rows, or none. This
    /// class only clears it by building a new instance after LogoutGC.
    /// </summary>
    public bool msgEnd;
    public bool msgSysEnd;
    public bool msgFrdEnd;
    public bool msgLoveEnd;

    /// <summary>
    /// Time of the last fetch or post that touched each list; it holds the DateTime default until
    /// the first one.
    /// </summary>
    public DateTime preSysGetTime;
    public DateTime preGetTime;
    public DateTime preFrdGetTime;
    public DateTime preLoveGetTime;

    /// <summary>
    /// Stays true until a "1" reply arrives, or until ShowNotice opens GGUI without sending "1".
    /// While it is true, ShowNotice asks the server for the user's own notice.
    /// </summary>
    public bool firstClickGGUI;
    private NoticeUserMng()
    {
        msgList = new List<MsgData>();
        msgSysList = new List<MsgData>();
        msgFrdList = new List<MsgData>();
        msgLoveList = new List<MsgData>();

        msgEnd = false;
        msgSysEnd = false;
        msgFrdEnd = false;
        msgLoveEnd = false;

        oldTime = string.Empty;
        oldSysTime = string.Empty;
        oldFrdTime = string.Empty;
        oldLoveTime = string.Empty;

        firstClickGGUI = true;

        startTime = string.Empty;
        startSysTime = string.Empty;
        startFrdTime = string.Empty;
        startLoveTime = string.Empty;
    }

    /// <summary>
    /// The instance is built on first read, and built again after LogoutGC has cleared it.
    /// </summary>
    public static NoticeUserMng i
    {
        get
        {
            if (_i == null)
            {
                _i = new NoticeUserMng();
            }
            return _i;
        }
    }

    /// <summary>
    /// The command and the request keys ("gt", "u", "s", "st") are read from the sent half of the
    /// JSONObject, and the payload ("nud", "mnud") from the received half.
    /// </summary>
    public void MsgExec(JSONObject json, bool getNew)
    {
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "9":
            case "2":
            case "5":
            case "6":
                // "nud" may be null; ParseNoticeList returns at once in that case, and the end
                // check below then treats the list as finished.
                ArrayList newMsgList = json.GetRecd<ArrayList>("nud");
                string getType = json.GetSend<string>("gt");
                ParseNoticeList(newMsgList, getType, cmd);

                // A short page ends paging for that list. For example, 7 rows for cmd "5" set
                // msgFrdEnd and stamp preFrdGetTime, while exactly 10 rows leave the list open.
                if (newMsgList == null || newMsgList.Count < 10)
                {
                    switch (cmd)
                    {
                        case "9":
                            msgSysEnd = true;
                            preSysGetTime = DateTime.Now;
                            break;
                        case "2":
                            msgEnd = true;
                            preGetTime = DateTime.Now;
                            break;
                        case "5":
                            msgFrdEnd = true;
                            preFrdGetTime = DateTime.Now;
                            break;
                        case "6":
                            msgLoveEnd = true;
                            preLoveGetTime = DateTime.Now;
                            break;
                    }
                }

                // "mnud" is parsed in non-city mode, so it overwrites the MsgData that DataFactory
                // holds for that user rather than adding a list entry.
                if (json.RecdHasKey("mnud"))
                {
                    Hashtable h = json.GetRecd<Hashtable>("mnud");
                    ParseNoticeData(h, false);
                }
                break;
            case "1":
                // "nud" is either an ArrayList, which refreshes GGUI with null, or a Hashtable,
                // which is cast directly and parsed into the user's pooled MsgData.
                object nud = json.GetRecd<object>("nud");
                string userId = json.GetSend<string>("u");
                firstClickGGUI = false;
                if (nud is ArrayList)
                {
                    FreshGGUI(userId, null);
                }
                else
                {
                    Hashtable h = (Hashtable)nud;
                    MsgData msgData = ParseNoticeData(h, false);
                    FreshGGUI(userId, msgData);
                }
                break;
            case "10":
            case "3":
            case "7":
            case "8":
                ParseNewCityList(json);
                AlertSuccess();
                break;
            // "4" charges and stores rows only when "s" is 2. It always shows the alert and stamps
            // preGetTime.
            case "4":
                int s = json.GetSend<int>("s");
                if (s == 2)
                {
                    ParseNewCityList(json);
                }
                AlertSuccess();
                preGetTime = DateTime.Now;
                break;
        }
    }

    /// <summary>
    /// Does nothing unless GGUI is open. The player's own id triggers FreshMyMsg and ignores
    /// msgData; any other id passes msgData on, which may be null.
    /// </summary>
    private void FreshGGUI(string userId, MsgData msgData)
    {
        if (GGUI.IsOpen)
        {
            if (userId == DataFactory.MyUserId)
            {
                GGUI.i.FreshMyMsg();
            }
            else
            {
                GGUI.i.FreshMsg(msgData);
            }
        }
    }

    /// <summary>
    /// Subtracts NOTICE_CITY_RMB once per reply, whatever the row count. An empty "st" then appends
    /// the rows (getType "1"); a non-empty "st" inserts them at the front (getType "2").
    /// </summary>
    private void ParseNewCityList(JSONObject json)
    {
        DataFactory.MyUserData.SubRMBMoney(Constants.NOTICE_CITY_RMB);
        ArrayList newMsgList = json.GetRecd<ArrayList>("nud");
        string cmd = json.GetSend<string>("cmd");
        string st = json.GetSend<string>("st");
        if (CommonUtils.IsEmpty(st))
        {
            ParseNoticeList(newMsgList, "1", cmd);
        }
        else
        {
            ParseNoticeList(newMsgList, "2", cmd);
        }
    }

    /// <summary>
    /// Shows message "10102" through MsgConfirmUI, then calls GGUI.Unact if GGUI is open.
    /// </summary>
    private void AlertSuccess()
    {
        MsgConfirmUI.i.Alert("10102");
        if (GGUI.IsOpen)
        {
            GGUI.Unact();
        }
    }

    /// <summary>
    /// With getType "1", rows are appended; the first row sets the start time and every row moves
    /// the old time. With "3", rows are appended and only the old time moves. With "2", each row is
    /// inserted at index 0. For rows [A, B, C] the list therefore begins C, B, A, and the start
    /// time ends at C's date.
    /// </summary>
    private void ParseNoticeList(ArrayList noticeList, string getType, string cmd)
    {
        // A null list leaves before the fetch time is stamped and before NewsUI is refreshed.
        if (noticeList == null)
        {
            return;
        }
        bool isFirst = false;
        int newMsgCount = 0;
        foreach (Hashtable h in noticeList)
        {
            MsgData data = ParseNoticeData(h, true);
            switch (getType)
            {
                case "1":
                    AddMsgData(cmd, data);
                    if (!isFirst)
                    {
                        FreshStartTime(cmd, data);
                        isFirst = true;
                    }
                    FreshOldTime(cmd, data);
                    break;
                case "2":
                    InsertMsgData(cmd, data);
                    FreshStartTime(cmd, data);
                    // Set to the full page size on each row, so it stays 0 for getType "1" or "3",
                    // or for an empty page.
                    newMsgCount = noticeList.Count;
                    break;
                case "3":
                    AddMsgData(cmd, data);
                    FreshOldTime(cmd, data);
                    break;
            }
        }

        
        // Maps each list to the NewsUI subtype: 9 for system, 6 for general, 7 for friend and 8
        // for love. An unlisted cmd keeps 9 and stamps no time.
        int subType = 9;
        switch (cmd)
        {
            case "9":
            case "10":
                subType = 9;
                preSysGetTime = DateTime.Now;
                break;
            case "2":
            case "3":
                subType = 6;
                preGetTime = DateTime.Now;
                break;
            case "5":
            case "7":
                subType = 7;
                preFrdGetTime = DateTime.Now;
                break;
            case "6":
            case "8":
                subType = 8;
                preLoveGetTime = DateTime.Now;
                break;
        }
        if (NewsUI.IsOpenType(subType))
        {
            NewsUI.i.FreshNews(newMsgCount);
        }
    }

    private void AddMsgData(string cmd, MsgData msgData)
    {
        switch (cmd)
        {
            case "9":
            case "10":
                msgSysList.Add(msgData);
                break;
            case "2":
            case "3":
                msgList.Add(msgData);
                break;
            case "5":
            case "7":
                msgFrdList.Add(msgData);
                break;
            case "6":
            case "8":
                msgLoveList.Add(msgData);
                break;
        }
    }

    private void InsertMsgData(string cmd, MsgData msgData)
    {
        switch (cmd)
        {
            case "9":
            case "10":
                msgSysList.Insert(0, msgData);
                break;
            case "2":
            case "3":
                msgList.Insert(0, msgData);
                break;
            case "5":
            case "7":
                msgFrdList.Insert(0, msgData);
                break;
            case "6":
            case "8":
                msgLoveList.Insert(0, msgData);
                break;
        }
    }

    private void FreshStartTime(string cmd, MsgData msgData)
    {
        switch (cmd)
        {
            case "9":
            case "10":
                startSysTime = msgData.DateCreate;
                break;
            case "2":
            case "3":
                startTime = msgData.DateCreate;
                break;
            case "5":
            case "7":
                startFrdTime = msgData.DateCreate;
                break;
            case "6":
            case "8":
                startLoveTime = msgData.DateCreate;
                break;
        }
    }

    private void FreshOldTime(string cmd, MsgData msgData)
    {
        switch (cmd)
        {
            case "9":
            case "10":
                oldSysTime = msgData.DateCreate;
                break;
            case "2":
            case "3":
                oldTime = msgData.DateCreate;
                break;
            case "5":
            case "7":
                oldFrdTime = msgData.DateCreate;
                break;
            case "6":
            case "8":
                oldLoveTime = msgData.DateCreate;
                break;
        }
    } 

    /// <summary>
    /// With isCity true, a fresh MsgData is built, and the head image cache ("img" URL-decoded,
    /// "iv") and UserData.Sex ("us") are updated when those keys exist. With isCity false, the
    /// MsgData that DataFactory holds for the user is reused and overwritten. Both paths
    /// Base64-decode "nm" and "un" and take "g_c" as the date.
    /// </summary>
    private MsgData ParseNoticeData(Hashtable table, bool isCity)
    {
        string userId = (string)table["u"];
        MsgData msgData = null;
        if (isCity)
        {
            msgData = new MsgData();
            if (table.ContainsKey("img"))
            {
                ImgData imgData = HeadImgManager.GetImgData(userId);
                imgData.HeadUrl = CommonUtils.URLDecode((string)table["img"]);
                imgData.ImgVer = CommonUtils.ParseInt((string)table["iv"]);
            }
            if (table.ContainsKey("us"))
            {
                UserData userData = DataFactory.GetData<UserData>(userId);
                userData.Sex = (string)table["us"];
            }
        }
        else
        {
            msgData = DataFactory.GetData<MsgData>(userId);
        }
        string msg4 = CommonUtils.Base64Decode(table["nm"]);
        ParseMsgData(userId, CommonUtils.Base64Decode(table["un"]), msg4, (string)table["g_c"], msgData);
        return msgData;
	}
	
	//转换对应的数据
	public void ParseMsgData(string userId, string fromName, string msg, string date, MsgData msgData){
        // Every parsed entry gets type 9 and message id "10091", whatever its list. The decoded
        // text becomes its parameter values, and the sender and owner are both set to userId.
        msgData.type = 9;
        msgData.MsgId = "10091";
        msgData.SetParamValues(msg);
        msgData.UserId = userId;
		msgData.fromId = userId;
        msgData.fromName = fromName;
        msgData.DateCreate = date;
	}

    /// <summary>
    /// paramVals follow the key-then-value order used in ShowNotice ("u", id), and are sent under
    /// "n" with the given cmd.
    /// </summary>
    public void SendMsg(string cmd, params object[] paramVals)
    {
        GameUtils.SendMsg("n", cmd, paramVals);
    }

    /// <summary>
    /// Ids that parse to zero or below are ignored. Otherwise GGUI.OpenUI(1, userId) always runs,
    /// after the optional "1" request.
    /// </summary>
    public void ShowNotice(string userId)
    {
        if (CommonUtils.ParseInt(userId) <= 0)
        {
            return;
        }

        User my = ParkMgr.i.me;
        // Only the first open, and only while the player's User has isNotice set, sends "1" with
        // the player's own id. Any other path clears the flag, so later opens skip the request.
        if (my != null && my.isNotice && firstClickGGUI)
        {
            NoticeUserMng.i.SendMsg("1", "u", DataFactory.MyUserId);
        }
        else
        {
            firstClickGGUI = false;
        }
        GGUI.OpenUI(1, userId);
    }

    /// <summary>
    /// Dropping the instance means the next access to i starts with empty lists, cleared flags and
    /// firstClickGGUI set to true.
    /// </summary>
    public static void LogoutGC()
    {
        _i = null;
    }
}
