/*
 * Keeps the world broadcast queue. ParseData reads the reply list, decodes each entry's content,
 * and keeps only entries whose id is above maxId. It raises maxId to each kept id and appends the
 * entry to worldDataList. When the list is non-empty and BrodcastUI exists but is inactive, it
 * starts BrodcastUI playback.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 世界广播消息（m = "world_msg"）：按 id 增量获取，排队交给 BrodcastUI 播放
/// 回复 "world_msg_data": [{"id": n, "content": Base64 文字}]
/// </summary>
public class WorldMsgMng
{
    private static WorldMsgMng _i;

    /// <summary>
    /// Created on first access and then reused for every later call.
    /// </summary>
    public static WorldMsgMng i
    {
        get
        {
            if (_i == null)
            {
                _i = new WorldMsgMng();
            }
            return _i;
        }
    }

    public int maxId;                                               // 已收到的最大 id，下次从它之后取
    public List<WorldMsgData> worldDataList = new List<WorldMsgData>();     // 待播放

    public void ParseData(JSONObject json)
    {
        ArrayList list = json.GetRecd<ArrayList>(ProtocolConstants.WorldMsgConst.DATA);
        if (list == null)
        {
            return;
        }
        foreach (Hashtable table in list)
        {
            WorldMsgData data = new WorldMsgData();
            data.id = CommonUtils.GetVal<int>(table, ProtocolConstants.WorldMsgConst.ID);
            data.formatMsg = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, ProtocolConstants.WorldMsgConst.CONTENT));
            // With maxId 4 and incoming ids 3, 5, 6, id 3 is skipped and 5 and 6 are queued,
            // leaving maxId 6. An id lower than one earlier in the same list is also skipped, so
            // the list's order matters.
            if (data.id <= maxId)
            {
                continue;
            }
            maxId = data.id;
            worldDataList.Add(data);
        }

        // 没有正在播放的就开始播放
        if (worldDataList.Count > 0 && BrodcastUI.i != null && !NGUITools.GetActive(BrodcastUI.i.gameObject))
        {
            BrodcastUI.i.PlayNotice();
        }
    }
}
