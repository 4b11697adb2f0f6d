/*
 * Caches each user's message board as a list of MsgData, keyed by user id and kept newest first.
 * OnRoom requests pages through SendMsg. MsgExec reads each reply and uses the sent parameters to
 * pick the list and the fetch mode. ParseList then adds new entries at the front and older ones at
 * the back, skipping uuids already held. Entries without a uuid are local placeholders that the
 * add reply replaces.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 留言板（表情信，m = "em"）：每个用户的信箱按时间从新到旧排列，分页向服务器取。
/// 请求 1 取（tu 信箱主人，gt 1 首次 / 2 新的 / 3 更早，st 起始时间），2 留言（tu, em, st），3 删除（uuid），4 清空；
/// 回复 "ed": [{"uuid", "u" 留言人, "un" 留言人昵称（Base64）, "em" 内容（Base64）, "g_c" 时间}]，
/// "ac" 信箱中的总数，"hne" 是否有新留言。
/// </summary>
public class EmailMng
{
    private const int SHOW_TYPE_EMAIL = 12;  // NewsUI 的表情信页
    private const int PAGE_CNT = 10;        // 每次最多取的条数

    private static EmailMng _i;

    /// <summary>
    /// The instance is created on first access; LogoutGC drops it, so the next access starts with
    /// empty lists.
    /// </summary>
    public static EmailMng i
    {
        get
        {
            if (_i == null)
            {
                _i = new EmailMng();
            }
            return _i;
        }
    }

    private Dictionary<string, List<MsgData>> msgDict = new Dictionary<string, List<MsgData>>();

    /// <summary>
    /// These are single fields, so msgEnd and allCnt describe whichever board was handled last, not
    /// each user's board.
    /// </summary>
    public bool msgEnd;             // 更早的留言已经取完
    public int allCnt;              // 当前信箱中的留言总数
    public bool HasNewEmailData;    // 自己的信箱有新留言

    /// <summary>
    /// 自己的信箱
    /// </summary>
    public List<MsgData> emailMsgList
    {
        get { return GetMsgList(DataFactory.MyUserId); }
    }

    public List<MsgData> GetMsgList(string userId)
    {
        List<MsgData> list;
        // An empty list is stored on first lookup, so callers always edit the list held in the
        // dictionary; a null id shares the empty-string entry.
        if (!msgDict.TryGetValue(userId ?? string.Empty, out list))
        {
            list = new List<MsgData>();
            msgDict[userId ?? string.Empty] = list;
        }
        return list;
    }

    /// <summary>
    /// 最新一条的时间，取新留言从它开始
    /// </summary>
    public string GetStartTime(string userId)
    {
        // The scan runs from the newest end and skips uuid-less local entries; an empty result
        // means no server entry is held.
        foreach (MsgData msg in GetMsgList(userId))
        {
            if (!CommonUtils.IsEmpty(msg.uuid))
            {
                return msg.DateCreate;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// 最早一条的时间，取更早的留言从它开始
    /// </summary>
    public string GetOldTime(string userId)
    {
        List<MsgData> list = GetMsgList(userId);
        // Scans from the oldest end, skipping uuid-less entries in the same way as GetStartTime.
        for (int n = list.Count - 1; n >= 0; n--)
        {
            if (!CommonUtils.IsEmpty(list[n].uuid))
            {
                return list[n].DateCreate;
            }
        }
        return string.Empty;
    }

    public void SendMsg(string cmd, params object[] paramVals)
    {
        GameUtils.SendMsg(ProtocolConstants.EmailConst.MSG_VAL, cmd, paramVals);
    }

    /// <summary>
    /// 回到自己房间时取新留言
    /// </summary>
    public void OnRoom()
    {
        string myId = DataFactory.MyUserId;
        // With nothing cached, it asks for the first page (gt 1, no start time); otherwise it asks
        // for entries newer than the newest one held (gt 2).
        bool first = GetMsgList(myId).Count == 0;
        SendMsg(ProtocolConstants.EmailConst.CMD_GET, "tu", myId, "gt", first ? "1" : "2", "st", first ? string.Empty : GetStartTime(myId));
    }

    /// <summary>
    /// 自己留的言先放进信箱，服务器回复后以回复为准
    /// </summary>
    public void AddNewMsg(string userId, MsgData msg)
    {
        // The entry has no uuid, so GetStartTime skips it and the CMD_ADD reply removes it.
        GetMsgList(userId).Insert(0, msg);
        allCnt++;
    }

    public void DelMsg(string userId, MsgData msg)
    {
        if (GetMsgList(userId).Remove(msg) && allCnt > 0)
        {
            allCnt--;
        }
    }

    public void MsgExec(JSONObject json)
    {
        string cmd = json.GetSend<string>("cmd");
        // The board a reply belongs to comes from the request's tu, and defaults to the player's
        // own board.
        string userId = json.SendHasKey("tu") ? json.GetSend<string>("tu") : DataFactory.MyUserId;
        if (json.RecdHasKey(ProtocolConstants.EmailConst.ALL_CNT))
        {
            allCnt = json.GetRecd<int>(ProtocolConstants.EmailConst.ALL_CNT);
        }
        if (json.RecdHasKey(ProtocolConstants.EmailConst.HAS_NEW_EMAIL))
        {
            HasNewEmailData = json.GetRecd<bool>(ProtocolConstants.EmailConst.HAS_NEW_EMAIL);
        }

        switch (cmd)
        {
            case ProtocolConstants.EmailConst.CMD_GET:
                {
                    ArrayList list = json.GetRecd<ArrayList>(ProtocolConstants.EmailConst.DATA) ?? new ArrayList();
                    string getType = json.GetSend<string>("gt");
                    if (getType == "1")
                    {
                        GetMsgList(userId).Clear();
                    }
                    // New entries say nothing about older ones, so only gt 1 and gt 3 set msgEnd:
                    // a page of 7 against PAGE_CNT 10 means nothing older remains.
                    if (getType != "2")
                    {
                        msgEnd = list.Count < PAGE_CNT;
                    }
                    ParseList(userId, list, getType == "2");
                    // Clears the flag after the player's own board is fetched, overriding any hne
                    // sent in the same reply.
                    if (userId == DataFactory.MyUserId)
                    {
                        HasNewEmailData = false;
                    }
                    break;
                }
            case ProtocolConstants.EmailConst.CMD_ADD:
                {
                    // 去掉先放进去的，换成服务器保存的
                    List<MsgData> msgs = GetMsgList(userId);
                    // Removes every uuid-less entry in that list, not only the one just sent.
                    msgs.RemoveAll(m => CommonUtils.IsEmpty(m.uuid));
                    ParseList(userId, json.GetRecd<ArrayList>(ProtocolConstants.EmailConst.DATA), true);
                    break;
                }
            case ProtocolConstants.EmailConst.CMD_DEL_ALL:
                GetMsgList(userId).Clear();
                allCnt = 0;
                break;
        }
    }

    // 新的放在前面，更早的接在后面；同一 uuid 只留一条
    private void ParseList(string userId, ArrayList list, bool isNew)
    {
        if (list == null)
        {
            return;
        }
        List<MsgData> msgs = GetMsgList(userId);
        // insertAt keeps a batch in server order at the front: A then B arriving ends as A, B
        // ahead of the older entries.
        int insertAt = 0;
        int newCnt = 0;
        foreach (Hashtable table in list)
        {
            string uuid = CommonUtils.GetVal<string>(table, "uuid");
            // The check runs against the list as it grows, so repeats within one batch are dropped
            // too.
            if (msgs.Exists(m => m.uuid == uuid))
            {
                continue;
            }
            MsgData msg = new MsgData();
            msg.uuid = uuid;
            msg.UserId = userId;
            msg.fromId = CommonUtils.GetVal<string>(table, "u");
            msg.fromName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, "un"));
            msg.MsgId = "10091";
            msg.SetParamValues(MsgManager.GetMsgContent("10104", new string[] { msg.fromName }) + CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, ProtocolConstants.EmailConst.EMAIL_MSG)));
            msg.DateCreate = CommonUtils.GetVal<string>(table, "g_c");
            if (isNew)
            {
                msgs.Insert(insertAt++, msg);
                newCnt++;
            }
            else
            {
                msgs.Add(msg);
            }
        }

        // Only entries added at the front are counted; an older page appended at the back passes
        // 0.
        if (NewsUI.IsOpenType(SHOW_TYPE_EMAIL))
        {
            NewsUI.i.FreshNews(newCnt);
        }
    }

    public static void LogoutGC()
    {
        _i = null;
    }
}
