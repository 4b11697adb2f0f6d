/*
 * Holds shared, lazily created state for the family main page's message lists, keyed by message
 * type 1 or 2. The i accessor builds the instance on first use and seeds an entry for each type.
 * GC drops the instance, so the next access starts over with empty lists and default values.
 */
using System;
using System.Collections.Generic;
public class FMainPageMgr {
    private static FMainPageMgr _i;
    public int type;
    //消息类型的数据 1 表态消息 2 留言消息
    public Dictionary<int, List<FMsgInfo>> dataDic;
    //消息类型下的是否为最后一页数据
    public Dictionary<int, bool> endDic;
    //显示条数的数据
    public Dictionary<int, int> countDic;
    //消息类型下的请求时间
    public Dictionary<int, string> gmtCreateDic;
    /// <summary>
    /// Unlike the per-type dictionaries above, this one starts empty, so lookups must check that
    /// the key exists.
    /// </summary>
    public Dictionary<int, DateTime> lastTimeDic;
    public Dictionary<int, string> oldGmtCreateDic;
    //存储每一个留言的头像
    public Dictionary<string, UnityEngine.Material> photoMatDic;

    public static FMainPageMgr i {
        get {
            if (_i == null) {
                _i = new FMainPageMgr();
                // Init runs once per instance, right after construction.
                _i.Init();
            }
            return FMainPageMgr._i;
        }
    }
    void Init() {
        dataDic = new Dictionary<int, List<FMsgInfo>>();
        dataDic.Add(1, new List<FMsgInfo>());
        dataDic.Add(2, new List<FMsgInfo>());
        endDic = new Dictionary<int, bool>();
        endDic.Add(1, false);
        endDic.Add(2, false);
        countDic = new Dictionary<int, int>();
        countDic.Add(1, 0);
        countDic.Add(2, 0);
        gmtCreateDic = new Dictionary<int, string>();
        gmtCreateDic.Add(1, string.Empty);
        gmtCreateDic.Add(2, string.Empty);
        oldGmtCreateDic = new Dictionary<int, string>();
        oldGmtCreateDic.Add(1, string.Empty);
        oldGmtCreateDic.Add(2, string.Empty);
        lastTimeDic = new Dictionary<int, DateTime>();
        photoMatDic = new Dictionary<string, UnityEngine.Material>();
    }
    public static void GC() {
        // Only the reference is cleared; the next call to i builds a new instance.
        _i = null;
    }
}
