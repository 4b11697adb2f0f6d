/*
 * Keeps the client's cached views of two numbered ranges of users, the friend list and the
 * blacklist, and runs the neighbour, visit, care and vote features on top of them. Neighbour users
 * are held in num_nbs and id_nbs, the second range ("Py") in bNum_nbs and bId_nbs. Each feature
 * sends a JSONObject through GameUtils.SendMsg, and the reply returns through DoProcess, which
 * dispatches on the sent "cmd" string. Callbacks and context objects are stored on the outgoing
 * message with JustAdd and read back from the reply with GetSend. Range paging, friend paging and
 * visits each use a busy flag so that only one request is in flight; UnlockOnReNet clears these
 * flags.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using static IPlatform;
using UnityEngine;

/// <summary>
/// Server replies arrive through the DoProcess override; the same single instance issues the
/// requests and handles their replies.
/// </summary>
public class ParkMgr : AbstractBaseAction {
  /// <summary>
  /// Static, so it survives LogoutGC; AddVstNb relies on HashSet.Add returning false to treat only
  /// an id's first visit in the process as new.
  /// </summary>
  private static HashSet<string> vstNbs = new HashSet<string>();
  /// <summary>
  /// Ids with a friend request already sent. BeFrd sends only when Add succeeds, and _AddFrd
  /// removes the id once that user arrives as a friend.
  /// </summary>
  private static HashSet<string> beFrds = new HashSet<string>();

  /// <summary>
  /// Set when a received neighbour or Py user has DataFactory.MyUserNId, and created in DoLive.
  /// UpdMyRoom, UpdIInter and UpdIVipLv do nothing while it is null.
  /// </summary>
  public User me, bMe; // *我自己的用户数据
  /// <summary>
  /// Cleared at the start of every DoNb, so each flag reflects only the latest reply. While set,
  /// UpdPrevNb or UpdNextNb stops requesting further pages in that direction.
  /// </summary>
  public bool isMin, isMax; // 是否足够小, 是否足够大
  public bool bIsMin, bIsMax;
  private int _min; // 编号的最小值
  /// <summary>
  /// Each assignment is logged, including the reset in InitNb and every edge adjustment in DoNb.
  /// </summary>
  public int minId {
    get { return _min; }
    set {
      Debug.LogWarning("set minId to :" + value);
      _min = value;
    }
  }
  /// <summary>
  /// Together with minId, the inclusive range of numbers that HasNb treats as downloaded; bMinId
  /// and bMaxId play the same role for the Py range.
  /// </summary>
  public int maxId, bMinId, bMaxId; // 编号的最大值
  /// <summary>
  /// When set, the matching page reply in DoNb calls NoticeUi.Unact and clears the flag.
  /// </summary>
  public bool isPrevBan, isNextBan;
  public bool bIsPrevBan, bIsNextBan;
  public bool isFind, bIsFind;
  /// <summary>
  /// Filled from the "ps" list of every neighbour reply, in arrival order.
  /// </summary>
  public Queue<string> passers = new Queue<string>();

  /// <summary>
  /// Last reply per rounded start id, stamped with "g_m". ReqNb replays a stamped reply through
  /// DoNb instead of asking the server while it is younger than Constants.nbUpdTime minutes.
  /// </summary>
  private Dictionary<int, JSONObject> nbDict = new Dictionary<int, JSONObject>();
  private Dictionary<int, JSONObject> pyDict = new Dictionary<int, JSONObject>();
  /// <summary>
  /// Every received neighbour is stored by nNum, but id_nbs only receives users who are Live and
  /// have a non-empty sId.
  /// </summary>
  private Dictionary<int, User> num_nbs; // 编号: 邻居
  private Dictionary<string, User> id_nbs; // id: 邻居
  /// <summary>
  /// Time.time of the last "nc" reply. Starting at negative infinity makes the first InitNb always
  /// send a request.
  /// </summary>
  private float prevNbTime; // 上一次获取“邻居”的时间
  private Dictionary<int, User> bNum_nbs; // 编号: 邻居
  private Dictionary<string, User> bId_nbs; // id: 邻居
  private float prevPyTime; // 上一次获取“邻居”的时间

  /// <summary>
  /// nbLen is the page size, nbLenMod the bin width that ids are rounded to, and nbHLen is nbLen/2
  /// by integer division (nbLen 9 gives 4).
  /// </summary>
  private int nbLen, pyLen; // *获取每页数量
  private int nbLenMod, pyLenMod;
  private int nbHLen, pyHLen; // 它的一半
  /// <summary>
  /// Bounds read from "idi" and "idm" in the last "nc" reply; RdmNb draws from them and IsValidNb
  /// checks against them.
  /// </summary>
  private int minFindId, maxFindId;
  private int bMinFindId, bMaxFindId;
  /// <summary>
  /// Last id passed to FindNb; comparing against it tells Park.FixNbPosi whether the target
  /// changed.
  /// </summary>
  private int findId, bFindId;
  /// <summary>
  /// Busy flags for page requests, set before ReqNb and cleared by DoNb for the matching type or by
  /// UnlockOnReNet.
  /// </summary>
  private bool isPrevNb, isNextNb;
  private bool bIsPrevNb, bIsNextNb;

  /// <summary>
  /// allFrds is the sorted master list and filterFrds its in-game subset. currFrds points at one of
  /// the two, chosen by SwitchFilterFrd, and is null until then and after ClearFilterFrd, so
  /// GetFrd, frdCnt and GetFrdIdx need a prior SwitchFilterFrd.
  /// </summary>
  private List<User> allFrds, filterFrds, currFrds; // 用户数据缓存
  private Dictionary<string, User> yxId_frds; // 游戏 id: 用户
  private Dictionary<string, User> platId_frds; // 平台 id: 用户
  private float prevFrdTime; // 上一次获取“朋友”的时间
  /// <summary>
  /// Platform friends captured in DoCheckFrd. DoFrd re-adds them after the last friend page,
  /// because page 1 clears the lists.
  /// </summary>
  private User[] frdsNotInGame;
  /// <summary>
  /// BeFrd compares this cap against allFrds.Count, so the in-game filter does not affect it.
  /// </summary>
  public static int MaxFriendCount = 500;

  /// <summary>
  /// One more than the list size unless SwithPlat.Is91Plat(). Example: 3 friends give 4, so
  /// HasFrd(3) is true while GetFrd(3) returns null for the extra slot.
  /// </summary>
  public int frdCnt {
    get { return SwithPlat.Is91Plat() ? currFrds.Count : currFrds.Count + 1; }
  }
  
  public Locale loc;
  // 平台象限菜单选中
  public BagItem m_selectItem = null;
  private GameObject m_selectObj = null;
  /// <summary>
  /// Kept in sorted order by AddBlackList; entries are matched by sId in the lookup methods.
  /// </summary>
  private List<User> m_blackList = new List<User>();

  /// <summary>
  /// Count plus one, like frdCnt, so HasBlackList accepts one index past the last entry.
  /// </summary>
  public int blacklistLength {
    get { return m_blackList.Count + 1; }
  }

  /// <summary>
  /// Busy flag for a visit, set in VisitUser and cleared in RealVst, in a failed DoVst for RealVst,
  /// or by UnlockOnReNet. While it is set, VisitUser returns false.
  /// </summary>
  private bool isVst; // 正在拜访
  /// <summary>
  /// prevDataTimes stamps every successful visit reply per id, while prevVstTimes stamps only those
  /// answered for RealVst; VisitData picks the map by callback.
  /// </summary>
  private Dictionary<string, float> prevDataTimes; // 上一次获取“拜访”的时间
  private Dictionary<string, float> prevVstTimes; // 上一次浏览“拜访”的时间
  public string btyTop;
  /// <summary>
  /// The constructor is private, so the only instance comes from the i property.
  /// </summary>
  private ParkMgr() {}

  private static ParkMgr _i;
  /// <summary>
  /// Created lazily and initialised on first access. After LogoutGC the next access builds a fresh,
  /// empty instance, while the static vstNbs and beFrds keep their contents.
  /// </summary>
  public static ParkMgr i {
    get {
      if (_i == null) {
        _i = new ParkMgr();
        _i.Init();
      }
      return _i;
    }
  }
  /// <summary>
  /// Drops the instance so that the next access to i starts with empty caches.
  /// </summary>
  public static void LogoutGC() {
    _i = null;
  }

// -------- 初始化数据结构 ---------
  private void Init() {
    // All the previous-fetch times start at negative infinity, so the first time checks in InitNb,
    // InitPy and InitFrd never pass.
    num_nbs = new Dictionary<int, User>();
    id_nbs = new Dictionary<string, User>();
    prevNbTime = Mathf.NegativeInfinity;
    bNum_nbs = new Dictionary<int, User>();
    bId_nbs = new Dictionary<string, User>();
    prevPyTime = Mathf.NegativeInfinity;
    allFrds = new List<User>();
    filterFrds = new List<User>();
    yxId_frds = new Dictionary<string, User>();
    platId_frds = new Dictionary<string, User>();
    prevFrdTime = Mathf.NegativeInfinity;
    prevDataTimes = new Dictionary<string, float>();
    prevVstTimes = new Dictionary<string, float>();
  }

  /// <summary>
  /// len[0] is the page size and len[1] the bin width. This must run before any neighbour request,
  /// because ModNbIdMust divides by nbLenMod.
  /// </summary>
  public void InitNbLen(int[] len) {
    nbLen = len[0];
    nbLenMod = len[1];
    nbHLen = nbLen / 2;
  }
  
  public void InitPyLen(int[] len) {
    pyLen = len[0];
    pyLenMod = len[1];
    pyHLen = pyLen / 2;
  }

  // -------- 检查是否已经下载过 ---------
  public bool HasNb(int id) { return minId <= id && id <= maxId; }
  /// <summary>
  /// Inclusive bounds; after a reset both ends equal the start room until DoNb widens them.
  /// </summary>
  public bool HasPy(int id) { return bMinId <= id && id <= bMaxId; }

  // -------- 检查是否有这个邻居 ---------
  public bool IsValidNb(int id) { return minFindId <= id && id <= maxFindId; }
  /// <summary>
  /// Inclusive check against the bounds taken from the last "nc" reply.
  /// </summary>
  public bool IsValidPy(int id) { return bMinFindId <= id && id <= bMaxFindId; }

  // -------- 根据编号获取那家邻居的用户数据 ---------
  public User GetNbByNum(string num) {
    // A string for which StrContainChar reports true yields null before int.Parse is reached.
    if (num.StrContainChar()) return null;
    return GetNbByNum(int.Parse(num));
  }
  
  public User GetPyByNum(string num) {
    if (num.StrContainChar()) return null;
    return GetPyByNum(int.Parse(num));
  }

  public User GetNbByNum(int num) {
    // Unknown numbers give null instead of the exception the indexer would throw.
    return num_nbs.ContainsKey(num) ? num_nbs[num] : null;
  }
  
  public User GetPyByNum(int num) {
    return bNum_nbs.ContainsKey(num) ? bNum_nbs[num] : null;
  }

  // -------- 根据 id 获取那家邻居的用户数据 ---------
  public User GetNbById(string id) {
    // Only Live neighbours with an sId are found here, since DoNb indexes only those by id.
    return id_nbs.ContainsKey(id) ? id_nbs[id] : null;
  }

  /// <summary>
  /// Returns true only on the first visit to an id in this process, and in that case bumps popu on
  /// the cached neighbour if one exists. VisitData sends the result as "vr".
  /// </summary>
  private bool AddVstNb(string id) {
    var result = vstNbs.Add(id);
    if (result) {
      var u = GetNbById(id);
      if (u != null) {
        u.popu++;
      }
    }
    return result;
  }

  // -------- 检查是否拥有相对这一个现有人数的朋友 ---------
  public bool HasFrd(int idx) { return -1 < idx && idx < frdCnt; }
  /// <summary>
  /// The blacklist counterpart of HasFrd, also accepting index Count.
  /// </summary>
  public bool HasBlackList(int idx) {return -1 < idx && idx < blacklistLength;}
  public bool IsInBlackList(string strID) {
    // Linear scan by sId; an empty list returns false without looping.
    if (m_blackList.Count == 0) {
      return false;
    }
    foreach(User u in m_blackList) {
      if (u.sId == strID) {
        return true;
      }
    }
    return false;
  }

  // -------- 检查是否拥有相对这一个 id 的朋友 ---------
  public bool HasFrdByYxId(string id) {
    // Null or empty ids are rejected before ContainsKey, which would throw on a null key.
    return !String.IsNullOrEmpty(id) && yxId_frds.ContainsKey(id);
  }
  
  public bool IsFrdByYx(string id) {
    // The player's own id also counts as a friend here.
    return id == DataFactory.MyUserId || HasFrdByYxId(id);
  }
  
  public bool HasFrdByPlatId(string id) {
    // Only null is guarded, so an empty platId is still looked up as a key.
    return id != null && platId_frds.ContainsKey(id);
  }
  
  // -------- 根据下标或 id 在朋友中寻找那个朋友 ---------
  public User GetFrd(int idx) {
    // Reads currFrds, so the result depends on whether the in-game filter is on.
    return -1 < idx && idx < currFrds.Count ? currFrds[idx] : null;
  }
  public User GetBlacklist(int idx) {
    return -1 < idx && idx < m_blackList.Count ? m_blackList[idx] : null;
  }

  public User GetFrdByYxId(string id) {
    return HasFrdByYxId(id) ? yxId_frds[id] : null;
  }

  private User GetFrdByPlatId(string id) {
    return HasFrdByPlatId(id) ? platId_frds[id] : null;
  }

  // -------- 根据 id 获得总表下标 ---------
  private int GetFrdIdx(string id) {
    // int.Parse throws on a non-numeric id.
    return GetFrdIdx(int.Parse(id));
  }

  public int GetFrdIdx(int id) {
    // Linear scan of the current view by nId; -1 means the id is not in that view.
    for (int i = 0; i < currFrds.Count; ++i) {
      User u = currFrds[i];
      if (u.nId == id) {
        return i;
      }
    }
    return -1;
  }

  // -------- 添加朋友 ---------
  public void AddFrd(JSONObject jo) {
    // Each element of the "d" list becomes a User. A reply without "d" changes nothing and does
    // not refresh the UI.
    ArrayList tos = jo.GetRecd<ArrayList>("d");
    if (tos == null) return;
    User[] us = new User[tos.Count];
    for (int i = 0; i < tos.Count; ++i) {
      us[i] = new User(tos[i]);
    }
    AddFrd(us);
  }

  private void AddFrd(params User[] us) {
    // An empty batch skips sorting and the UI refresh. Otherwise every user is added and removed
    // from the blacklist, and the list is sorted and the UI refreshed once after the whole batch.
    if (us.Length == 0) return;
    foreach (User u in us) {
      _AddFrd(u);
      _DelFromBlacklist(u);
    }
    allFrds.Sort();
    // --- 更新 UI ---
    UpdFrd();
  }

  private void _AddFrd(User u) {
    // A user with the same platId is already stored: an incoming user whose sId equals its platId
    // is dropped and the stored one kept, otherwise the stored one is removed so that the new one
    // replaces it.
    var oldu = GetFrdByPlatId(u.platId);
    if (oldu != null) {
      if (u.sId == u.platId) {
        return;
      }
      _DelFrd(oldu);
    }
    // A second user with the same game id is logged and skipped, so yxId_frds keeps one entry per
    // id.
    if (HasFrdByYxId(u.sId)) {
      const string str = "[ParkMgr._AddFrd] Existing. id: {0}, nick: {1}";
      Debug.LogWarning(String.Format(str, u.sId, u.uNick));
      return;
    }
    allFrds.Add(u);
    yxId_frds[u.sId] = u;
    // Users without a platId are indexed only by game id. Those with one are also removed from
    // IPlat.PlatData, so they are not listed twice.
    if (!String.IsNullOrEmpty(u.platId)) {
      platId_frds[u.platId] = u;
      IPlat.PlatData.DelFrd(u.platId);
    }
    beFrds.Remove(u.sId);
  }

  // 添加朋友后，将此朋友从黑名单移除
  private void _DelFromBlacklist(User u) {
    // Returns right after Remove; continuing the foreach over a modified List would throw
    // InvalidOperationException.
    foreach(User blackListU in m_blackList) {
      if (blackListU.sId == u.sId) {
        m_blackList.Remove(blackListU);
        UpdateBlackList();
        return;
      }
    }
  }

  // -------- 添加黑名单 ----------
  public void AddBlackList(JSONObject jo) {
    // Same parsing as AddFrd(JSONObject), but feeding the blacklist.
    ArrayList tos = jo.GetRecd<ArrayList>("d");
    if (tos == null) return;
    User[] us = new User[tos.Count];
    for (int i = 0; i < tos.Count; ++i) {
      us[i] = new User(tos[i]);
    }
    AddBlackList(us);
  }

  public User GetUserFromBlacklistByID(string strID) {
    // Linear lookup by sId; null when the id is not listed.
    foreach(User u in m_blackList) {
      if (u.sId == strID) {
        return u;
      }
    }
    return null;
  }

  public void AddBlackList(User[] us) {
    // Adds each user not already present, re-sorts, then refreshes both the blacklist and the
    // friend views.
    if (us.Length == 0) return;
    foreach (User u in us) {
      _AddBlackList(u);
    }
    m_blackList.Sort();
    UpdateBlackList();
    UpdFrd();
  }

  private void _AddBlackList(User u) {
    // 如果黑名单不包含这个朋友才添加
    if (!m_blackList.Contains(u)) {
      m_blackList.Add(u);
    }
  }

  // -------- 删除朋友 ---------
  public void DelFrd(object param) {
    // Sends the delete request first, then removes the user locally and refreshes the UI without
    // waiting for the reply.
    User u = param as User;
    // --- 发送消息 ---
    ReqDelFrd(u.sId);
    _DelFrd(u);
    // --- 更新 UI ---
    UpdFrd();
  }

  // -------- 从黑名单删除朋友 ---------
  public void DelFromBlackListt(object param) {
    // The server request and the local removal happen together; the cmd 25 reply only removes the
    // entry again if equality still matches.
    User u = param as User;
    // --- 发送消息 ---
    SendDelBlackListRQ(u.sId);
    m_blackList.Remove(u);
    UpdateBlackList();
  }

  private void _DelFrd(User u) {
    // Both lists are walked from the end, so removing an entry does not shift the items still to
    // be visited. Every entry with the same sId goes, and currFrds sees the change because it
    // points at one of these lists.
    int cnt = allFrds.Count;
    for (int i = cnt - 1; i >= 0; --i) {
      User item = allFrds[i];
      if (item.sId == u.sId) {
        allFrds.Remove(item);
      }
    }
    cnt = filterFrds.Count;
    for (int i = cnt - 1; i >= 0; --i) {
      User item = filterFrds[i];
      if (item.sId == u.sId) {
        filterFrds.Remove(item);
      }
    }
    if (yxId_frds.ContainsKey(u.sId)) {
      yxId_frds.Remove(u.sId);
    }
    if (!String.IsNullOrEmpty(u.platId)) {
      platId_frds.Remove(u.platId);
    }
  }

  private void UpdFrd() {
    // Both the friend panel and the neighbour info panel are refreshed on every friend change.
    Friend.iUpdFrd();
    NbInfo.iUpdFrd();
  }

  private void UpdateBlackList() {
    Friend.UpdateBlackList();
  }

  // -------- 进入游戏的朋友 ---------
  public void FilterFrdByInGame() {
    // Rebuilds the subset in place, so a currFrds that points at filterFrds changes with it.
    filterFrds.Clear();
    foreach (User u in allFrds) {
      if (!u.isInGame) continue;
      filterFrds.Add(u);
    }
    Debug.Log("[ParkMgr.FilterFrdByInGame] Filter count: " + filterFrds.Count);
  }

  public void ClearFilterFrd() {
    filterFrds.Clear();
    // Leaves currFrds null, so SwitchFilterFrd must run before the next indexed friend access.
    currFrds = null;
  }

  public void SwitchFilterFrd(bool isFilter) {
    currFrds = isFilter ? filterFrds : allFrds;
  }

  // -------- 根据 id 缓存 ---------
  public User GetUser(string id) {
    // Friends are checked first, then Live neighbours.
    return GetFrdByYxId(id) ?? GetNbById(id);
  }

  // -------- 找到下标对应的 bin 编号 ---------
  private int ModNbId(int id) {
    // Ids are rounded to a bin only when Constants.userCache is on.
    return Constants.userCache ? ModNbIdMust(id) : id;
  }

  private int ModNbIdMust(int id) {
    // Integer division rounds down to a multiple of the bin width. Example: width 20 maps 47 to
    // 40, and because C# truncates toward zero, -3 maps to 0.
    return id/nbLenMod*nbLenMod;
  }

  private int ModPyId(int id) {
    return Constants.userCache ? ModPyIdMust(id) : id;
  }

  private int ModPyIdMust(int id) {
    return id/pyLenMod*pyLenMod;
  }

// -------- 外界命令 ---------

  public void RdmNb() {
    // Picks a random id within the find bounds, rounds it to a bin, and jumps there.
    int id = Tool.Rdm(minFindId, maxFindId);
    id = ModNbId(id);
    FindNb(id);
  }
  
  public void RdmPy() {
    int id = Tool.Rdm(bMinFindId, bMaxFindId);
    id = ModPyId(id);
    FindPy(id);
  }

  public void FindNb(int id) {
    // isFind keeps a second jump from starting before the first one ends; only UnlockOnReNet in
    // this class clears it.
    if (isFind) return;
    isFind = true;
    Debug.Log("[ParkMgr.FindNb] id: " + id);
    Park.FixNbPosi(id, findId != id);
    findId = id;
    // InitNb uses id only for its cache check; the request itself is centred on Park.initRoomId.
    InitNb(id);
  }

  public void FindPy(object oId) {
    // Takes object because DoAddButy passes it as a confirm callback with a boxed int, which the
    // cast below requires.
    if (bIsFind) return;
    bIsFind = true;

    Debug.Log("[ParkMgr.FindPy] id: " + oId);
    int id = (int)oId;
    Park.FixPyPosi(id, bFindId != id);
    bFindId = id;
    InitPy(id);
  }

  public void InitNb() {
    // A negative start room means none is set, so the player's own plate minus one is used.
    if (Park.initRoomId < 0) {
      Park.initRoomId = DataFactory.MyUserData.plate - 1;
    }
    InitNb(Park.initRoomId);
  }
  
  public void InitPy() {
    Debug.LogWarning("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
    if (Park.bInitRoomId < 0) {
      // With a Py number, the start is that number minus 4 (butyNum 10 gives 6). Otherwise a
      // random rounded id is sent to Park.FixPyPosi and bInitRoomId is left unchanged here.
      if (DataFactory.MyUserData.butyNum > 0) {
        Park.bInitRoomId = DataFactory.MyUserData.butyNum - 4;
      } else {
        int id = Tool.Rdm(DataFactory.MyUserData.butyMax);
        id = ModPyId(id);
        Park.FixPyPosi(id, false);
      }
    }
    // When GameUtils.IsByRcd is true the start is forced to 0, overriding both branches above.
    if (GameUtils.IsByRcd) {
      Park.bInitRoomId = 0;
    }
    InitPy(Park.bInitRoomId);
  }

  private void InitNb(int id) {
    // The cached window is reused when it covers id±3 and the last "nc" reply is newer than
    // Constants.nbUpdTime in Time.time seconds. Example: window 100..140 and id 120 need 117..123,
    // which fits.
    if (minId <= id-3 && id+3 <= maxId
        && Time.time < prevNbTime+Constants.nbUpdTime) {
      Park.iEnterPark();
      return;
    }
    // Collapses the window to the start room and clears both maps; DoNb then widens the window
    // from that point.
    minId = maxId = Park.initRoomId;
    minFindId = maxFindId = Park.initRoomId;
    isMin = isMax = false;
    num_nbs.Clear();
    id_nbs.Clear();
    DarkUi.i.isAct = true;
    // Asks for a page that ends just past the start room. Example: start 50 and nbLen 10 give
    // 50-5+1 = 46, which ReqNb then rounds to a bin.
    ReqNb(Park.initRoomId-nbHLen+1, "nc");
  }

  private void InitPy(int id) {
    // Same reuse rule as InitNb, with a margin of 9 around the id and the Py timer.
    if (bMinId <= id-9 && id+9 <= bMaxId
        && Time.time < prevPyTime+Constants.pyUpdTime) {
      Park.iEnterButy();
      return;
    }
    bMinId = bMaxId = Park.bInitRoomId;
    bMinFindId = bMaxFindId = Park.bInitRoomId;
    bIsMin = bIsMax = false;
    bNum_nbs.Clear();
    bId_nbs.Clear();
    DarkUi.i.isAct = true;
    ReqPy(Park.bInitRoomId-pyHLen+1, "nc");
  }

  public void UpdPrevNbPy(int id) {
    // Locations other than Park and Buty trigger no paging.
    switch (Park.loc) {
      case Locale.Park:
        UpdPrevNb(id);
        break;
      case Locale.Buty:
        UpdPrevPy(id);
        break;
    }
  }

  private void UpdPrevNb(int id) {
    // Skips while a previous page is in flight, at the low edge, or while id is more than nbLen
    // above minId. Example: nbLen 10 and minId 100 skip id 111, and id 110 requests from 90.
    if (isPrevNb || isMin || id-nbLen > minId) return;
    isPrevNb = true;
    ReqNb(minId-nbLen, "np");
  }
  
  private void UpdPrevPy(int id) {
    // Same rule as UpdPrevNb, with the Py state and pyLen.
    if (bIsPrevNb || bIsMin || id-pyLen > bMinId) return;
    bIsPrevNb = true;
    ReqPy(bMinId-pyLen, "np");
  }

  public void UpdNextNbPy(int id) {
    switch (Park.loc) {
      case Locale.Park:
        UpdNextNb(id);
        break;
      case Locale.Buty:
        UpdNextPy(id);
        break;
    }
  }

  private void UpdNextNb(int id) {
    // Skips while a next page is in flight, at the high edge, or while id+nbLen is still below
    // maxId. Example: maxId 140 and nbLen 10 skip id 129, and id 130 requests from 141.
    if (isNextNb || isMax || id+nbLen < maxId) return;
    ForceUpdNextNb();
  }
  
  private void UpdNextPy(int id) {
    // Same rule as UpdNextNb, with the Py state and pyLen.
    if (bIsNextNb || bIsMax || id+pyLen < bMaxId) return;
    ForceUpdNextPy();
  }

  public void ForceUpdNextNb() {
    // Bypasses the edge and distance checks but still honours the busy flag.
    if (isNextNb) return;
    isNextNb = true;
    ReqNb(maxId+1, "nn");
  }
  
  public void ForceUpdNextPy() {
    // Py counterpart of ForceUpdNextNb, requesting from bMaxId+1.
    if (bIsNextNb) return;
    bIsNextNb = true;
    ReqPy(bMaxId+1, "nn");
  }

  // -------- 更新朋友 ---------
  public void InitFrd(SimpleCall Callback) {
    // Within Constants.frdUpdTime of the last complete load, the callback runs at once without any
    // request.
    if (Time.time < prevFrdTime+Constants.frdUpdTime) {
      if (Callback != null) Callback();
      return;
    }
    // Friends and blacklist both restart at page 1 and carry the same callback, so it can be
    // invoked from both reply paths.
    ReqFrd(1, Callback);
    SendBlackListRQ(1, Callback);
  }

  public void BeFrd(string id) {
    // The cap is checked against all friends, whichever view is active.
    if (allFrds.Count >= MaxFriendCount) {
      TipDlg.i.AlertMsg(string.Format(LocalLang.FRIEND_COUNT_REACH_MAX, MaxFriendCount));
      return;
    }
    // The notice shows on every call, but the request and task step are sent only once per id
    // until that user arrives as a friend.
    NoticeUi.iNote(LocalLang.Park.beFrd);
    if (beFrds.Add(id)) {
      ReqBeFrd(id);
      TaskManager.TaskExecute(22, 1);
    }
  }

  // -------- 拜访 ---------
  private void RealVst(string id, object param) {
    // Runs once the visited user's data is loaded. It positions the park at that user's plate,
    // switches to a foreign room, enters downstairs and releases the visit lock.
    UserData srcData = DataFactory.GetData<UserData>(id);
    Park.FixNbPosi(srcData.plate, true);
    Global.i.IsMyRoom = false;
    DataFactory.VisitUserId = id;
    if (TreeMgr.i != null) TreeMgr.i.SetOwnerTreeData();
    Global.i.isForceCam = true;
    House.i.EnterDownStairs();
    isVst = false;
    AchieveManager.SendGetMsg(id);
    InterData dbIp = InterMng.Instance.GetInterData(DataFactory.MyUserId, id);
    // Sends cmd "9"/"tu" through InterMng when its data for this pair has no dbData.
    if (!dbIp.dbData) {
      InterMng.Instance.SendMsg("9", "tu", id);
    }
  }

  // 拜访，之前加载信息
  public bool VisitUser(string id) {
    // Refuses while a visit is running or Global forbids leaving, and when the id is in the local
    // blacklist or its cached data has black "1"; the last two show the same alert.
    if (isVst || Global.i.IsForbidOut())
      return false;
    if (IsInBlackList(id)) {
      MsgConfirmUI.i.Alert("10261");
      return false;
    }
    UserData nb = DataFactory.GetData<UserData>(id);
    if(nb!=null && nb.black == "1")
    {
        MsgConfirmUI.i.Alert("10261");
        return false;
    }
    isVst = true;
    // --- 用户的数据如果缓存了直接跳转到房间 ---
    if (VisitData(id, RealVst, id)) {
      DarkUi.i.isAct = true;
      if (ScreenShot.InScreenShot()) {
        ScreenShot.Hide();
      }
      AchieveData.AddValAndSendMsg("1", 1);
    } else {
      SettleMgr.ReqSettleTime(id);
    }
    return true;
  }

  // 进拜访，已加载完信息 || （已看浏览过 || 添加信息 && （拜访 || 单独信息））
  public bool VisitData(string id, VisitCall Callback, object param = null) {
    // Identifies the visit flow by comparing the delegate with RealVst. Returns false after
    // running the callback at once from data younger than Constants.vstUpdTime, and true after
    // sending a request.
    bool isVsted = Callback == RealVst;
    Dictionary<string, float> times = isVsted ? prevVstTimes : prevDataTimes;
    if (times.ContainsKey(id)
        && (Time.time - times[id]) < Constants.vstUpdTime) {
      Callback(id, param);
      return false;
    }
    // -- 数据库的每日人数必须在浏览时做 mod 运算 --
    bool isNew = isVsted && AddVstNb(id);
    ReqVst(id, isNew, Callback, param);
    return true;
  }

  // -------- 只读取单个玩家基本信息 ---------
  public UserData GetBaseInfo(string uId, string uName, OkFunction Callback) {
    // NickName is set first so it is kept when the data cannot be built locally; ConvUserData
    // overwrites it from the cached User when it can.
    UserData nb = DataFactory.GetData<UserData>(uId);
    nb.NickName = uName;
    // When the data is already loaded or can be built from a cached friend or neighbour, the
    // callback runs synchronously and the data is returned; otherwise the result is null and
    // DoBaseInfo calls back later.
    if (nb.isDB || ConvUserData(nb)) {
      Callback(nb);
      return nb;
    }
    ReqBaseInfo(uId, Callback);
    return null;
  }

  private bool ConvUserData(UserData ud) {
    // The player's own data is reported as ready without being touched.
    if (ud.ID == DataFactory.MyUserId) {
      return true;
    }
    User u = GetUser(ud.ID);
    // Copies the dog and owner fields from the friend or neighbour User into UserData, fixes
    // TypeStr, and sets isDB so later GetBaseInfo calls return at once.
    if (u == null) return false;
    GameData gd = ud.GetGameData(u.dId);
    gd.UserId = ud.ID;
    gd.dogId = u.dId;
    gd.TypeStr = "BorderCollie";
    gd.Name = u.dNick;
    gd.type = u.dType;
    gd.IsBoy = u.dIsBoy;
    ud.level = u.lv;
    ud.NickName = u.uNick;
    ud.IsBoy = u.uIsBoy;
    ud.isDB = true;
    return true;
  }

  public void UpdMyRoom(int room) {
    if (me == null) return;
    me.room = room;
    // Replaces the room's house layout with a fixed map of eight keys, each holding a one-item
    // list with only sId set; nothing from the previous dictionary is kept.
    Dictionary<int, List<BagItem>> houseInfoDic = new Dictionary<int, List<BagItem>>();

    List<BagItem> lst1 = new List<BagItem>();
    List<BagItem> lst2 = new List<BagItem>();
    List<BagItem> lst3 = new List<BagItem>();
    List<BagItem> lst4 = new List<BagItem>();
    List<BagItem> lst5 = new List<BagItem>();
    List<BagItem> lst6 = new List<BagItem>();
    List<BagItem> lst7 = new List<BagItem>();
    List<BagItem> lst8 = new List<BagItem>();

    BagItem item1 = new BagItem();
    item1.sId = "70100101";
    lst1.Add(item1);

    BagItem item2 = new BagItem();
    item2.sId = "70200100";
    lst2.Add(item2);

    BagItem item3 = new BagItem();
    item3.sId = "70300101";
    lst3.Add(item3);

    BagItem item4 = new BagItem();
    item4.sId = "70400101";
    lst4.Add(item4);

    BagItem item5 = new BagItem();
    item5.sId = "70500101";
    lst5.Add(item5);

    BagItem item6 = new BagItem();
    item6.sId = "70600101";
    lst6.Add(item6);

    BagItem item7 = new BagItem();
    item7.sId = "70700101";
    lst7.Add(item7);

    BagItem item8 = new BagItem();
    item8.sId = "70800101";
    lst8.Add(item8);

    houseInfoDic.Add(1880096768,lst1);//1880096768
    houseInfoDic.Add(1881145344,lst2);//1881145344
    houseInfoDic.Add(1882193920,lst3);//1882193920
    houseInfoDic.Add(1883242496,lst4);//1883242496
    houseInfoDic.Add(1884291072,lst5);//1884291072
    houseInfoDic.Add(1885339648,lst6);//1885339648
    houseInfoDic.Add(1886388224,lst7);//1886388224
    houseInfoDic.Add(1887436800,lst8);//1887436800

    me.houseInfoDic =  houseInfoDic;
  }

  public void UpdIInter(int delta) {
    // The delta is added to the cached own User only; nothing is sent.
    if (me == null) return;
    me.inter += delta;
  }

  public void UpdIVipLv() {
    if (me == null) return;
    // Copies the VIP level from DataFactory.MyUserData into the cached own User.
    me.vipLv = DataFactory.MyUserData.vipLvl;
  }

  // -------- 解析 ---------
  private string ParseVst(JSONObject jo) {
    // Fills the UserData of the id taken from the sent "i", so the id is known even when the reply
    // carries little.
    Hashtable ht = jo.GetRecd<Hashtable>("d");
    Hashtable htProp = jo.GetRecd<Hashtable>("upda");
    ArrayList dogs = jo.GetRecd<ArrayList>("dd");
    ArrayList bItems = jo.GetRecd<ArrayList>("bd");
    ArrayList caredDogs = jo.GetRecd<ArrayList>("dcared");

    string uId = jo.GetSend<string>("i");
    UserData nb = DataFactory.GetData<UserData>(uId);
    UserDataAction.ParseVisitUserData(nb, ht);
    UserDataAction.ParseUserPropData(nb, htProp);
    UserDataAction.ParseDogData(nb, dogs);
    UserDataAction.ParseCareDogData(nb, caredDogs);
    // "black" and the family name are updated only when present, otherwise earlier values stay.
    // The family name is Base64-decoded from familyListData's "name".
    if (jo.RecdHasKey("black")) {
      nb.black = jo.GetRecd<string>("black");
    }
    if (jo.RecdHasKey("familyListData")) {
      Hashtable familyListData = jo.GetRecd<Hashtable>("familyListData");
      nb.familyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(familyListData, "name"));
    } 

    // -- 直接调用 --
    BagMgr.i.waitData = bItems;
    BagMgr.i.ParseData(uId);

    return uId;
  }

  // -------- 重新进入引起的相关变动 ---------
  public void UnlockOnReNet() {
    // Clears every busy flag; a request whose reply never arrives would otherwise leave its
    // feature blocked.
    isVst = false;
    isPrevNb = false;
    isNextNb = false;
    isFind = false;
    bIsPrevNb = false;
    bIsNextNb = false;
    bIsFind = false;
  }

  // -------- 朋友们是否存活 ---------
  public void ChkFrdLive() {
    // Joins all friend ids with '_', for example "a", "b", "c" give "a_b_c"; an empty list sends
    // an empty string.
    StringBuilder sb = new StringBuilder();
    foreach (User u in allFrds) {
      if (sb.Length > 0) sb.Append('_');
      sb.Append(u.sId);
    }
    ReqFrdLive(sb.ToString());
  }

  // -------- 辣妹投票 ---------
  private bool canVote = true;
  public void VoteButy(User u, Transform room) {
    // Players below Constants.butyVoteLv are stopped with an alert.
    if(DataFactory.MyUserData.level < Constants.butyVoteLv) {
      MsgConfirmUI.i.Alert("10216", Constants.butyVoteLv.ToString());
      return;
    }
    int cnt = DataFactory.MyUserData.beautyCnt;
    // With no free votes left, the shown price depends on how far beautyCnt has gone below zero.
    // Example: -15 is not above -10 but is above -30, so 5 is shown; 0 shows 2. Confirming calls
    // BuyVote.
    if (cnt <= 0) {
      int buyTkt = 2;
      if (cnt > -10) {
        buyTkt = 2;
      } else if (cnt > -30) {
        buyTkt = 5;
      } else if (cnt > -80) {
        buyTkt = 8;
      } else {
        buyTkt = 12;
      }
      MsgConfirmUI.i.Alert(true, BuyVote, new object[]{u, room},
          null, null, "10213", Constants.butyVoteCnt.ToString(), buyTkt.ToString());
    } else {
      ReqVoteButy(u, room, false);
    }
  }

  private void BuyVote(object param) {
    // Unpacks the User and Transform in the order VoteButy packed them. The paid vote is sent only
    // when allRMB is at least 2.
    object[] os = param as object[];
    UserData ud = DataFactory.MyUserData;
    if (ud.allRMB < 2) {
      MsgConfirmUI.i.Alert("10042");
      return;
    }
    ReqVoteButy(os[0] as User, os[1] as Transform, true);
  }

// -------- 发送消息 ---------
  // “查找某个用户的信息”
  private void ReqUser(string id, UserCall Callback, object param) {
    // The callback and param are stored on the message under the keys DoUser reads back with
    // GetSend.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "15");
    jo.Add("i", id);
    jo.JustAdd("UserCall", Callback);
    jo.JustAdd("object", param);
    GameUtils.SendMsg(jo);
  }

  // “查找邻居们的用户数据”
  private void ReqNb(int id, string type) {
    // Rounds the start id to a bin, so the nbDict key matches the "i" that DoNb stores under.
    id = ModNbIdMust(id);
    
    JSONObject jo = null;
    if(nbDict.ContainsKey(id))
    {
      jo = nbDict[id];
      // A stored reply younger than Constants.nbUpdTime minutes is replayed with the new "nt", so
      // DoNb applies it as this request type without a server trip.
      if(jo != null && jo.SendHasKey("g_m"))
      {
        DateTime info_m = jo.GetSend<DateTime>("g_m");
        TimeSpan span = DateTime.Now - info_m;
        if(span.TotalMinutes < Constants.nbUpdTime)
        {
          jo.Add("nt", type); // new type
          DoNb(jo);
          return;
        } 
      }
    }
    
    jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "12");
    jo.Add("i", id);
    jo.Add("nt", type); // new type
    GameUtils.SendMsg(jo);
  }
  
  // “查找邻居们的用户数据”
  private void ReqPy(int id, string type) {
    // Same bin rounding and reuse as ReqNb, with pyLenMod, pyDict, Constants.pyUpdTime and cmd 19.
    id = ModPyIdMust(id);
    
    JSONObject jo = null;
    if(pyDict.ContainsKey(id))
    {
      jo = pyDict[id];
      if(jo != null && jo.SendHasKey("g_m"))
      {
        DateTime info_m = jo.GetSend<DateTime>("g_m");
        TimeSpan span = DateTime.Now - info_m;
        if(span.TotalMinutes < Constants.pyUpdTime)
        {
          jo.Add("nt", type); // new type
          DoPy(jo);
          return;
        }
      }
    }
    
    jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "19");
    jo.Add("i", id);
    jo.Add("nt", type); // new type
    GameUtils.SendMsg(jo);
  }

  // “查找朋友们的用户数据”
  private void ReqFrd(int cnt, SimpleCall Callback) {
    // "rc" is the page number; InitFrd starts at 1 and DoFrd asks for the next one while more
    // remain.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "2");
    jo.Add("rc", cnt);
    jo.JustAdd("SimpleCall", Callback);
    GameUtils.SendMsg(jo);
  }

  // -------- 发送黑名单 ---------
  private void SendBlackListRQ(int anCount, SimpleCall Callback) {
    // Same paging scheme as ReqFrd, answered by DealBlackListRS.
    JSONObject json = new JSONObject();
    json.Add("m", "u");
    json.Add("cmd", "23");
    json.Add("rc", anCount);
    json.JustAdd("SimpleCall", Callback);
    GameUtils.SendMsg(json);
  }

  // “成为朋友”
  private void ReqBeFrd(string id) {
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "5");
    jo.Add("i", id);
    GameUtils.SendMsg(jo);
  }

  //加为黑名单
  public void SendAddToBlacklistRQ(object param) {
    // Sends only when the id is not listed yet; the local list changes only when the cmd 24 reply
    // arrives.
    string strID = param as string;
    if (!IsInBlackList(strID)) {
      SendAddBlackListRQ(strID);
    }
  }

  // 发送添加黑名单消息
  private void SendAddBlackListRQ(string strID) {
    // Local state is updated from the reply in DealAddBlackListRS.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "24");
    jo.Add("i", strID);
    GameUtils.SendMsg(jo); 
  }

  // “删除朋友”
  private void ReqDelFrd(string id) {
    // Sent before the local removal done in DelFrd.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "8");
    jo.Add("i", id);
    GameUtils.SendMsg(jo);
  }

  // 发送删除黑名单消息
  private void SendDelBlackListRQ(string strID) {
    // DelFromBlackListt removes the local entry at the same time as this request.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "25");
    jo.Add("i", strID);
    GameUtils.SendMsg(jo);    
  }

  // “拜访某个用户”
  // id
  private void ReqVst(string id, bool is1st, VisitCall Callback, 
      object param) {
    // "vr" carries whether this is the first visit in the process; the callback and param travel
    // on the message for DoVst.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "1");
    jo.Add("i", id); // 用户 id
    jo.Add("vr", is1st); // 是否添加浏览
    jo.Add("client_flag", "200");
    jo.JustAdd("VisitCall", Callback);
    jo.JustAdd("object", param);
    GameUtils.SendMsg(jo);
  }

  // “点击鼠标获取游戏数据”
  private void ReqBaseInfo(string id, OkFunction Callback) {
    // The callback is stored under "bcall" and called once for each entry of the reply.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "9");
    jo.Add("i", id);
    jo.JustAdd("bcall", Callback);
    GameUtils.SendMsg(jo);
  }

  // “邻居开业了，查询他的信息”
  public void ReqNbInfo(string id, SimpleMsgCall Callback) {
    // The reply is passed whole to the stored callback by DoNbInfo.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "11"); // 不含家宠
    jo.Add("i", id);
    jo.JustAdd("SimpleMsgCall", Callback);
    GameUtils.SendMsg(jo);
  }

  // “开业/闭店”
  public void ReqLive(object user) {
    // "lt" is true when the player already has a cached own User, and the target User travels back
    // to DoLive.
    User u = user as User;
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "14");
    jo.Add("i", u.sNum);
    jo.Add("lt", me != null); // live/close
    jo.JustAdd("User", u);
    GameUtils.SendMsg(jo);
  }

  // 朋友是否存活
  private void ReqFrdLive(string frds) {
    // The reply is handled by DoFrdLive.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "16");
    jo.Add("f_live", frds);
    GameUtils.SendMsg(jo);
  }

  // 切换是否愿意被照顾
  public void ReqCareSwitch(CareType care) {
    // The care setting is sent as the enum's integer value.
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "17");
    jo.Add("c_swit", (int)care);
    GameUtils.SendMsg(jo);
  }

  // 照顾
  public void ReqCareDog(object param) {
    // The array order is operation type, user id, GameData; DoCareDog reads the type back from
    // "c_dog".
    object[] os = param as object[];
    JSONObject jo = new JSONObject();
    jo.Add("m", "u");
    jo.Add("cmd", "18");
    jo.Add("c_dog", os[0]);
    jo.Add("i", os[1]);
    jo.JustAdd("GameData", os[2]);
    GameUtils.SendMsg(jo);
  }

  // 投票
  private void ReqVoteButy(User u, Transform room, bool buy) {
    JSONObject jo = new JSONObject();
    // After a reply with rt "2", canVote is false and this alert replaces every further vote;
    // nothing in this class sets it back, only a new instance after LogoutGC.
    if (!canVote) {
      MsgConfirmUI.i.Alert("10251");
      return;
    }
    jo.Add("m", "u");
    // Paid votes use cmd 22 and free ones cmd 20; DoProcess sends both to DoVoteButy.
    if (buy) {
      jo.Add("cmd", "22");
    } else {
      jo.Add("cmd", "20");
    }
    // Every request gets a fresh unique id from Native.i.UniqueId().
    string uqr = Native.i.UniqueId();
    jo.Add("uqr", uqr); // 防止余额不足使用优惠券的情况
    jo.Add("b_k", u.bKey);
    jo.Add("b_n", u.bNum);
    jo.JustAdd("User", u);
    jo.JustAdd("UnitRoom", room);
    GameUtils.SendMsg(jo);
  }

  // 处理返回数据

  public override void DoProcess(JSONObject jo) {
    // Dispatches on the "cmd" of the original request; unlisted commands are ignored.
    string cmd = jo.GetSend<string>("cmd");
    switch (cmd) {
      case "15":
        DoUser(jo);
        break;
      case "12":
        DoNb(jo);
        break;
      case "19":
        DoPy(jo);
        break;
      case "2":
        DoFrd(jo);
        break;
      case "5":
        DoBeFrd(jo);
        break;
      case "7":
        DoCheckFrd(jo);
        break;
      case "23":
        DealBlackListRS(jo);
        break;
      case "24":
        DealAddBlackListRS(jo);
        break;
      case "25":
        DealDelBlackListRS(jo);
        break;
      case "1":
        DoVst(jo);
        break;
      case "9":
        DoBaseInfo(jo);
        break;
      case "11":
        DoNbInfo(jo);
        break;
      case "14":
        DoLive(jo);
        break;
      case "10":
        DoAcceptFrd(jo);
        break;
      case "16":
        DoFrdLive(jo);
        break;
      case "18":
        DoCareDog(jo);
        break;
      case "20":
      case "22":
        DoVoteButy(jo);
        break;
      case "21":
        DoAddButy(jo);
        break;
    }
  }

  private void DoUser(JSONObject jo) {
    // Builds a User from the whole reply and returns it with the param stored by ReqUser.
    UserCall Callback = jo.GetSend<UserCall>("UserCall");
    object param = jo.GetSend<object>("object");
    User u = new User(jo);
    Callback(u, param);
  }

  private void DoNb(JSONObject jo) {
    int minNId = 0, maxNId = 0;
    isMin = isMax = false;

    string type = jo.GetSend<string>("nt");
    string rtn = jo.GetRecd<string>("rm");
    // Any "rm" other than "0" means the page hit an end of the range, in the direction given by
    // "dir" for initial loads.
    bool hasRet = rtn != "0";
    ArrayList users = jo.GetRecd<ArrayList>("d");
    
    int idx = jo.GetSend<int>("i");
    // Stamping and storing the reply under the sent id is what lets ReqNb replay it later.
    jo.Add("g_m", DateTime.Now);
    nbDict[idx] = jo;

    if (users != null) {
      for (int i = 0; i < users.Count; ++i) {
        User u = new User(users[i]);
        if (u.nId == DataFactory.MyUserNId) {
          u.isNotice = true;
          me = u;
        }
        // The first and last users' nId values mark the page's ends used to snap the window below.
        if (i == 0) minNId = u.nId;
        if (i == users.Count-1) maxNId = u.nId;
        num_nbs[u.nNum] = u;
        if (u.state == UserState.Live && !String.IsNullOrEmpty(u.sId)) {
          id_nbs[u.sId] = u;
        }
      }
    }

    // "nc" is an initial load centred on Park.initRoomId; it sets the window, the find bounds and
    // the timer, then enters the park.
    if (type == "nc") {
      if (hasRet) {
        string rt = jo.GetRecd<string>("dir");
        switch (rt) {
          // Left edge: the low end snaps to the first user and the high end grows by nbLen-nbHLen.
          case "l":
            isMin = true;
            if (minNId > 0) minId = minNId;
            maxId += nbLen-nbHLen;
            break;
          // Right edge: the high end snaps to the last user plus nbLen, and the low end moves down
          // by nbHLen-1.
          case "r":
            isMax = true;
            if (maxNId > 0) maxId = maxNId;
            maxId += nbLen;
            minId -= nbHLen-1;
            break;
          // Both edges: each end snaps to its user, and nbLen extra room is kept past the high
          // end.
          case "lr":
            isMin = true;
            isMax = true;
            if (minNId > 0) minId = minNId;
            if (maxNId > 0) maxId = maxNId;
            maxId += nbLen; // 如果是因为用户尚未购买过房间带来了问题，那就必须留出空间给他
            break;
        }
      } else {
        // No edge. Example: start 50 with nbLen 10 gives 46..55, matching the requested page.
        minId -= nbHLen-1;
        maxId += nbLen-nbHLen;
      }
      minFindId = jo.GetRecd<int>("idi");
      maxFindId = jo.GetRecd<int>("idm");
      Debug.Log("[ParkMgr.DoNb] minFindId: " + minFindId
          + ", maxFindId: " + maxFindId);
      prevNbTime = Time.time;
      Park.iEnterPark();
    } else if (type == "np") {
      if (hasRet) {
        if (minNId > 0) {
          minId = minNId;
        } else {
          minId = 10000;
        }
        isMin = true;
      } else {
        minId -= nbLen;
      }
      if (isPrevBan) {
        NoticeUi.Unact();
        isPrevBan = false;
      }
      isPrevNb = false;
    } else {
      if (hasRet) {
        if (maxNId > 0) maxId = maxNId;
        isMax = true;
        maxId += nbLen; // 如果是因为用户尚未购买过房间带来了问题，那就必须留出空间给他
      } else {
        maxId += nbLen;
      }
      if (isNextBan) {
        NoticeUi.Unact();
        isNextBan = false;
      }
      isNextNb = false;
    }
    Debug.Log("[ParkMgr.DoNb] minId: " + minId + ", maxId: " + maxId);
    Debug.Log("[ParkMgr.DoNb] isMin: " + isMin + ", isMax: " + isMax);
    // Every name in "ps" is queued for passers, whichever request type produced this reply.
    ArrayList tos = jo.GetRecd<ArrayList>("ps");
    if (tos != null) {
      foreach (string to in tos) {
        passers.Enqueue(to);
      }
    }
  }

  private void DoPy(JSONObject jo) {
    int minNId = 0, maxNId = 0;
    // Mirrors DoNb for the Py range, with bNum as the page ends and every user indexed by id
    // whatever their state.
    bIsMin = bIsMax = false;

    string type = jo.GetSend<string>("nt");
    string rtn = jo.GetRecd<string>("rm");
    bool hasRet = rtn != "0";
    ArrayList users = jo.GetRecd<ArrayList>("d");
    btyTop = null;
    if (jo.RecdHasKey("bty_t")) {
      btyTop = jo.GetRecd<string>("bty_t");
    }
    int idx = jo.GetSend<int>("i");
    jo.Add("g_m", DateTime.Now);
    pyDict[idx] = jo;

    if (users != null) {
      for (int i = 0; i < users.Count; ++i) {
        User u = new User(users[i]);
        // When "bty_t" is "1", the user with bNum 1 who already has clothes gets a fixed extra
        // clothes id appended.
        if (!btyTop.IsEmpty() && btyTop == "1" && u.bNum == 1 && u.bDog != null && !u.bDog.clothes.IsEmpty())
        {
          u.bDog.clothes = u.bDog.clothes + ",10116003";
        }
        if (u.nId == DataFactory.MyUserNId) {
          bMe = u;
        }
        if (i == 0) minNId = u.bNum;
        if (i == users.Count-1) maxNId = u.bNum;
        bNum_nbs[u.bNum] = u;
        bId_nbs[u.sId] = u;
      }
    }

    if (type == "nc") {
      if (hasRet) {
        string rt = jo.GetRecd<string>("dir");
        switch (rt) {
          case "l":
            bIsMin = true;
            if (minNId > 0) bMinId = minNId;
            bMaxId += pyLen-pyHLen;
            break;
          // Unlike DoNb, the high end snaps to the last user with no extra room added, here and in
          // the "lr" case.
          case "r":
            bIsMax = true;
            if (maxNId > 0) bMaxId = maxNId;
            bMinId -= pyHLen-1;
            break;
          case "lr":
            bIsMin = true;
            bIsMax = true;
            if (minNId > 0) bMinId = minNId;
            if (maxNId > 0) bMaxId = maxNId;
            break;
        }
      } else {
        bMinId -= pyHLen-1;
        bMaxId += pyLen-pyHLen;
      }
      bMinFindId = jo.GetRecd<int>("idi");
      bMaxFindId = jo.GetRecd<int>("idm");
      Debug.Log("[ParkMgr.DoPy] bMinFindId: " + bMinFindId
          + ", bMaxFindId: " + bMaxFindId);
      prevPyTime = Time.time;
      Park.iEnterButy();
    } else if (type == "np") {
      // At the low edge without a first user, bMinId keeps its value instead of being set to a
      // default.
      if (hasRet) {
        if (minNId > 0) {
          bMinId = minNId;
        }
        bIsMin = true;
      } else {
        bMinId -= pyLen;
      }
      if (bIsPrevBan) {
        NoticeUi.Unact();
        bIsPrevBan = false;
      }
      bIsPrevNb = false;
    } else {
      if (hasRet) {
        if (maxNId > 0) bMaxId = maxNId;
        bIsMax = true;
      } else {
        bMaxId += pyLen;
      }
      if (bIsNextBan) {
        NoticeUi.Unact();
        bIsNextBan = false;
      }
      bIsNextNb = false;
    }
    Debug.Log("[ParkMgr.DoPy] bMinId: " + bMinId + ", bMaxId: " + bMaxId);
    Debug.Log("[ParkMgr.DoPy] bIsMin: " + bIsMin + ", bIsMax: " + bIsMax);
  }

  private void DoFrd(JSONObject jo) {
    // Page 1 clears both lists and both indexes before adding, so a reload replaces the friend
    // list instead of merging.
    AchieveManager.ParseSomeTypeAchieve(jo);
    SimpleCall Callback = jo.GetSend<SimpleCall>("SimpleCall");
    int count = jo.GetSend<int>("rc");
    string rtn = jo.GetRecd<string>("rm");

    if (count == 1) {
      allFrds.Clear();
      yxId_frds.Clear();
      platId_frds.Clear();
    }
    AddFrd(jo);
    Debug.Log("[ParkMgr.DoFrd] frdUsers.Count: " + allFrds.Count
        + ", rtn: " + rtn);
    // "rm" "0" means more pages: the next page is requested without a callback, and the caller's
    // callback runs now. Example: with three pages it runs once, after page 1.
    if (rtn == "0") {
      ReqFrd(count+1, null);
      if (Callback != null) Callback();
    } else {
      // The last page stamps the load time, then either asks the platform for its friends or
      // re-adds those captured earlier.
      prevFrdTime = Time.time;
      if (frdsNotInGame == null) {
        IPlat.ChkPlatFrds();
      } else {
        AddFrd(frdsNotInGame);
      }
      if (Callback != null) Callback();
    }
  }

  /// <summary>
  /// when user login, get black list
  /// </summary>
  /// <param name="jo"></param>
  private void DealBlackListRS(JSONObject jo) {
    // Like DoFrd, page 1 clears the list; here the callback runs only in the branch that requests
    // another page.
    SimpleCall Callback = jo.GetSend<SimpleCall>("SimpleCall");
    int count = jo.GetSend<int>("rc");
    string rtn = jo.GetRecd<string>("rm");
    if (count == 1) {
      m_blackList.Clear();
    }
    AddBlackList(jo);
    if (rtn == "0") {
      SendBlackListRQ(count + 1, null);
      if (Callback != null) {
        Callback();
      }
    }
  }

  //add to blacklist, connect with server
  private void DealAddBlackListRS(JSONObject json) {
    // Server-confirmed block: the user built from the reply is added to the blacklist and removed
    // from friends, and both views refresh.
    User user = new User(json);
    _AddBlackList(user);
    _DelFrd(user);
    UpdateBlackList();
    UpdFrd();
  }

  //del from blacklist, connect with server
  private void DealDelBlackListRS(JSONObject json) {
    // Matching relies on User equality, because the reply creates a new User object.
    User user = new User(json);
    if (m_blackList.Contains(user)) {
      m_blackList.Remove(user);
      UpdateBlackList();
    }
  }

  private void DoBeFrd(JSONObject jo) {
    // Only "rm" "0" counts; AddFrd already removes the user from the blacklist before the UI jumps
    // to them.
    string rtn = jo.GetRecd<string>("rm");
    if (rtn != "0") return;
    User u = new User(jo);
    AddFrd(u);
    _DelFromBlacklist(u);
    Friend.iGo2TarById(u.nId);
  }

  private void DoCheckFrd(JSONObject jo) {
    // Adds the in-game friends, then keeps the platform list so that DoFrd can re-add it after a
    // full reload, and finally lets IPlat.PlatData release its data.
    AddFrd(jo);
    frdsNotInGame = IPlat.PlatData.GetFrds();
    AddFrd(frdsNotInGame);
    IPlat.PlatData.Gc();
  }

  private void DoVst(JSONObject jo) {
    // ParseVst runs before "rm" is checked, so the user's data is stored even when the visit
    // fails.
    string rtn = jo.GetRecd<string>("rm");
    VisitCall Callback = jo.GetSend<VisitCall>("VisitCall");
    object param = jo.GetSend<object>("object");
    var uId = ParseVst(jo);
    if (uId.IsEmpty()) return;
    // On failure a real visit clears the overlay and the lock and shows an alert. Other callbacks
    // stop there, except GiftManager.i.VisitCallback, which continues as if the visit had
    // succeeded.
    if (rtn != "0") {
      if (Callback == RealVst) {
        DarkUi.i.isAct = false;
        isVst = false;
        MsgConfirmUI.i.Alert("10259");
        return;
      }
      if (Callback != GiftManager.i.VisitCallback) return;
    }
    if (uId == null) return;
    // Successful replies refresh the data timestamp for every flow and the visit timestamp only
    // for RealVst, then call back.
    if (Callback == RealVst) {
      prevVstTimes[uId] = Time.time;
    }
    prevDataTimes[uId] = Time.time;
    Callback(uId, param);
  }

  private void DoBaseInfo(JSONObject jo) {
    // A reply without "d" calls nothing. Otherwise each entry fills its user's base data and the
    // dog given by "di", and the callback runs once per entry.
    ArrayList tos = jo.GetRecd<ArrayList>("d");
    if (tos == null) return;
    OkFunction Callback = jo.GetSend<OkFunction>("bcall");
    foreach (Hashtable ht in tos) {
      string uId = CommonUtils.GetVal<string>(ht, "i");
      int di = CommonUtils.GetVal<int>(ht, "di");
      // --- 解析基本信息 ---
      UserData nb = DataFactory.GetData<UserData>(uId);
      GameData gd = nb.GetGameData(di);
      gd.Init(uId);
      UserDataAction.ParseUserBase(nb, ht);
      UserDataAction.ParseDogBase(gd, ht);
      Callback(nb);
    }
  }

  private void DoNbInfo(JSONObject jo) {
    // The callback gets the raw reply.
    SimpleMsgCall Callback = jo.GetSend<SimpleMsgCall>("SimpleMsgCall");
    Callback(jo);
  }

  private void DoLive(JSONObject jo) {
    // On success the target room becomes the player's. A first room creates the cached own User
    // from the reply; otherwise the two num_nbs slots are swapped using me.nNum before Parse runs,
    // and the old room is marked Close.
    string rtn = jo.GetRecd<string>("rm");
    User u = jo.GetSend<User>("User");
    // --- 操作成功 ---
    if (rtn == "0") {
      MsgConfirmUI.i.Alert("10165", u.sNum);
      if (me == null) {
        me = new User(jo);
        num_nbs[u.nNum] = me;
        id_nbs[me.sId] = me;
      } else {
        num_nbs[u.nNum] = me;
        num_nbs[me.nNum] = u;
        me.Parse(u);
        u.state = UserState.Close;
      }
      // The player's plate is updated from me.nNum after the swap and Parse.
      DataFactory.MyUserData.plate = me.nNum;
      Park.iUpdUnit();
      NbInfo.iUnact();
    } else {
      // On failure, a "d" entry means the room is taken: the target is refreshed from it and its
      // owner named in the alert.
      Hashtable ht = jo.GetRecd<Hashtable>("d");
      if (ht == null) {
        MsgConfirmUI.i.Alert("10167");
      } else {
        u.Parse(ht);
        id_nbs[u.sId] = u;
        MsgConfirmUI.i.Alert("10166", u.uNick, u.sNum);
        Park.iUpdUnit();
        NbInfo.iUnact();
      }
    }
  }

  private void DoAcceptFrd(JSONObject jo) {
    // The accepted friend goes through the same add path, including blacklist removal and the UI
    // refresh.
    User u = new User(jo);
    AddFrd(u);
  }

  private void DoFrdLive(JSONObject jo) {
    // "d" maps game ids to values passed to GameUtils.IsOnline; ids that are not friends are
    // skipped.
    Hashtable ht = jo.GetRecd<Hashtable>("d");
    if (ht == null) return;
    foreach (DictionaryEntry de in ht) {
      User u = GetFrdByYxId(de.Key as string);
      if (u != null) {
        u.isOnline = GameUtils.IsOnline(de.Value as string);
      }
    }
  }

  private void DoCareDog(JSONObject jo) {
    // The sent "c_dog" picks the branch: on success "c_on" records care with a time 12 hours
    // ahead, "c_off" clears it, "c_all" resets every own dog cared for by the visited user, and
    // "c_o_o" resets one dog and selects it.
    string rtn = jo.GetRecd<string>("rm");
    string optType = jo.GetSend<string>("c_dog");
    GameData gd = jo.GetSend<GameData>("GameData");
    if (rtn == "0") {
      switch (optType) {
        case "c_on":
        {
          MsgConfirmUI.i.Alert("10197", gd.Name);
          DataFactory.MyUserData.careDogDict[gd.key] = gd;
          gd.careId = DataFactory.MyUserNId;
          gd.careNm = DataFactory.OUserData.NickName;
          gd.careTime = CommonUtils.GetFormatDate(DateTime.Now.AddHours(12),
              "yyyy-MM-dd HH:mm:ss");
          ItemFactory.DropExp(DogMgr.i.GetDog(gd.key).position, 2, 3);
          if (jo.RecdHasKey("md")) {
            Hashtable mydata = jo.GetRecd<Hashtable>("md");
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(mydata, "rmb");
          }
          TaskManager.TaskExecute(43, 1);
          break;
        }
        case "c_off":
        {
          MsgConfirmUI.i.Alert("10199", gd.Name);
          DataFactory.MyUserData.DelCareGameData(gd.key);
          GameData data = DataFactory.GetData<GameData>(gd.key);
          ResetCare(data);
          // The dog object is removed when in the player's own room or when the dog does not
          // belong to the visited user.
          if (Global.i.IsMyRoom || gd.UserId != DataFactory.VisitUserId) {
            InfoUi.Unact();
            InterUI.UnactAll();
            DogMgr.i.GcDog(gd.key);
          }
          break;
        }
        case "c_all":
        {
          MsgConfirmUI.i.Alert("10201");
          foreach (var item in DataFactory.MyUserData.dogDict.Values) {
            // When several dogs match, the selection ends on the last one visited.
            if (item.isCared && item.careId == DataFactory.VisitNId) {
              ResetCare(item);
              DogMgr.mySltName = item.key;
              DogMgr.myNowActName = DogMgr.mySltName;
            }
          }
          break;
        }
        case "c_o_o":
        {
          GameData data = DataFactory.GetData<GameData>(gd.key);
          ResetCare(data);
          MsgConfirmUI.i.Alert("10231", data.Name);
          DogMgr.mySltName = data.key;
          DogMgr.myNowActName = data.key;    //切换一下自己所选中的宠物
          DataFactory.MyUserData.dogDict[gd.dogId] = data;
          break;
        }
      }
    } else {
      // Failures alert only for "c_on", "c_off" and "c_all"; "c_o_o" fails silently.
      switch (optType) {
        case "c_on":
          MsgConfirmUI.i.Alert("10196", gd.Name);
          break;
        case "c_off":
          MsgConfirmUI.i.Alert("10198", gd.Name);
          break;
        case "c_all":
          MsgConfirmUI.i.Alert("10200");
          break;
      }
    }
  }

  public void ResetCare(GameData gameData) {
    // Thin wrapper so callers outside can reset care on any GameData.
    gameData.ResetCare();
  }
  
  private void DoVoteButy(JSONObject jo) {
    // Failure with rt "2" disables voting, other rt values are silent, and a failure without rt
    // shows a generic alert.
    string rtn = jo.GetRecd<string>("rm");
    if (rtn != "0") {
      if (jo.RecdHasKey("rt")) {
        string rt = jo.GetRecd<string>("rt");
        switch (rt) {
          case "2":
            MsgConfirmUI.i.Alert("10251");
            canVote = false;
            break;
        }
      } else {
        MsgConfirmUI.i.Alert("10215");
      }
      return;
    }
    User u = jo.GetSend<User>("User");
    Transform unitRoom = jo.GetSend<Transform>("UnitRoom");
    CatUnitRoom unit = unitRoom.gameObject.GetComponent<CatUnitRoom>();
    string tkt = jo.GetRecd<string>("b_t");
    if (jo.RecdHasKey("md")) {
      Hashtable ht = jo.GetRecd<Hashtable>("md");
      DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(ht, "rmb");
    }
    // The ticket label is updated only when the room component's name equals the user's bNum as a
    // string.
    if (unit != null && unit.name == u.bNum.ToString()) {
      unit.tktNum.text = LocalLang.Park.bTkt + tkt;
    }
    u.bTkt = int.Parse(tkt);
    // Paid votes also decrement, pushing beautyCnt below zero, which VoteButy uses to pick the
    // price. Example: 0 becomes -1, no remaining count is shown, and the next vote shows a price
    // of 2.
    DataFactory.MyUserData.beautyCnt--;
    if(DataFactory.MyUserData.beautyCnt >= 0)
    {
        UserUi.i.UpdButyTicket();
        int leftTicket = DataFactory.MyUserData.beautyCnt;
        string strLe = leftTicket.ToString();
        MsgConfirmUI.i.Alert("10214", tkt, strLe);
    }
    // --- 宠物效果 ---
    Transform visitDog = DogMgr.i.iDog;
    if (visitDog != null) {
      // 变为金币
      ItemFactory.DropCoin(visitDog.position, 10, "dog");
    }
  }

  private void DoAddButy(JSONObject jo) {
    // Failure with rt "1" shows "od" in the alert, other rt values are silent, and a failure
    // without rt shows a generic alert.
    string rtn = jo.GetRecd<string>("rm");
    if (rtn != "0") {
      if (jo.RecdHasKey("rt")) {
        string rt = jo.GetRecd<string>("rt");
        switch (rt) {
          case "1":
            string od = jo.GetRecd<string>("od");
            MsgConfirmUI.i.Alert("10236", od);
            break;
        }
      } else {
        MsgConfirmUI.i.Alert("10217");
      }
      return;
    }
    // int.Parse on "num" throws if it is not numeric. The new number replaces butyNum, 20 is
    // deducted and Constants.butyVoteCoin is added to game money.
    string num = jo.GetRecd<string>("num");
    int n = int.Parse(num);
    DataFactory.MyUserData.SubRMBMoney(20);
    DataFactory.MyUserData.butyNum = n;
    DataFactory.MyUserData.AddGameMoney(Constants.butyVoteCoin);
    BabyUI.Unact();
    // Resetting the timer makes the next InitPy reload, and the confirm jumps to the new number
    // through FindPy with a boxed int.
    prevPyTime = Mathf.NegativeInfinity;
    MsgConfirmUI.i.Alert(false, FindPy, n, null, null, "10218", num);
    TaskManager.TaskExecute(41, 1);
  }

  public void MoveLeft() {
    // Direction code -1: windows move in the x/y plane and fences in x/z, and the result is stored
    // as truncated h and v, placed through BagMgr and recorded on the house.
    if (m_selectItem == null) {
      return;
    }

    CatUnitRoom catUnit = Park.i.GetMyHouse();
    if (catUnit == null) {
      Debug.LogWarning("XXXXXXXXXXXXXXXXX");
      return;
    }

    m_selectObj = Park.i.GetHouseItemObjByKey(m_selectItem.key);
    if (m_selectObj != null) {
      Vector3 pos_3d = m_selectObj.transform.localPosition;
      Vector2 pos_2d = Vector2.zero;
      int iKey = CatUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
      if (iKey == (int)THouseItemKey.Window) {
        pos_3d = catUnit.MoveWindow(m_selectItem.sId, pos_3d, -1);
        pos_2d = new Vector2(pos_3d.x, pos_3d.y);
      }else if (iKey == (int)THouseItemKey.Bar) {
        pos_3d = catUnit.MoveFence(m_selectItem.sId, pos_3d, -1);
        pos_2d = new Vector2(pos_3d.x, pos_3d.z);
      }
      m_selectObj.transform.localPosition = pos_3d;
      m_selectItem.h = (int)(pos_2d.x);
      m_selectItem.v = (int)(pos_2d.y);     
      BagMgr.i.PlaceItem(m_selectItem);
      catUnit.SetItemPos(m_selectItem.key, pos_2d);
    }
  }

  public void MoveRight() {
    // Same steps as MoveLeft with direction code 1.
    if (m_selectItem == null) {
      return;
    }
    
    CatUnitRoom catUnit = Park.i.GetMyHouse();
    if (catUnit == null) {
      Debug.LogWarning("XXXXXXXXXXXXXXXXX");
      return;
    }
    
    m_selectObj = Park.i.GetHouseItemObjByKey(m_selectItem.key);
    if (m_selectObj != null) {
      Vector3 pos_3d = m_selectObj.transform.localPosition;
      Vector2 pos_2d = Vector2.zero;
      int iKey = CatUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
      if (iKey == (int)THouseItemKey.Window) {
        pos_3d = catUnit.MoveWindow(m_selectItem.sId, pos_3d, 1);
        pos_2d = new Vector2(pos_3d.x, pos_3d.y);
      }else if (iKey == (int)THouseItemKey.Bar) {
        pos_3d = catUnit.MoveFence(m_selectItem.sId, pos_3d, 1);
        pos_2d = new Vector2(pos_3d.x, pos_3d.z);
      }
      m_selectObj.transform.localPosition = pos_3d;
      m_selectItem.h = (int)(pos_2d.x);
      m_selectItem.v = (int)(pos_2d.y);     
      BagMgr.i.PlaceItem(m_selectItem);
      catUnit.SetItemPos(m_selectItem.key, pos_2d);
    }
  }


  public void MoveUp() {
    // Same steps as MoveLeft with direction code 2.
    if (m_selectItem == null) {
      return;
    }
    
    CatUnitRoom catUnit = Park.i.GetMyHouse();
    if (catUnit == null) {
      Debug.LogWarning("XXXXXXXXXXXXXXXXX");
      return;
    }
    
    m_selectObj = Park.i.GetHouseItemObjByKey(m_selectItem.key);
    if (m_selectObj != null) {
      Vector3 pos_3d = m_selectObj.transform.localPosition;
      Vector2 pos_2d = Vector2.zero;
      int iKey = CatUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
      if (iKey == (int)THouseItemKey.Window) {
        pos_3d = catUnit.MoveWindow(m_selectItem.sId, pos_3d, 2);
        pos_2d = new Vector2(pos_3d.x, pos_3d.y);
      }else if (iKey == (int)THouseItemKey.Bar) {
        pos_3d = catUnit.MoveFence(m_selectItem.sId, pos_3d, 2);
        pos_2d = new Vector2(pos_3d.x, pos_3d.z);
      }
      m_selectObj.transform.localPosition = pos_3d;
      m_selectItem.h = (int)(pos_2d.x);
      m_selectItem.v = (int)(pos_2d.y);
      BagMgr.i.PlaceItem(m_selectItem);
      catUnit.SetItemPos(m_selectItem.key, pos_2d);
    }
  }

  public void MoveDown() {
    // Same steps as MoveLeft with direction code -2.
    if (m_selectItem == null) {
      return;
    }
    
    CatUnitRoom catUnit = Park.i.GetMyHouse();
    if (catUnit == null) {
      Debug.LogWarning("XXXXXXXXXXXXXXXXX");
      return;
    }
    
    m_selectObj = Park.i.GetHouseItemObjByKey(m_selectItem.key);
    if (m_selectObj != null) {
      Vector3 pos_3d = m_selectObj.transform.localPosition;
      Vector2 pos_2d = Vector2.zero;
      int iKey = CatUnitRoom.GetHouseItemKeyByID(m_selectItem.sId);
      if (iKey == (int)THouseItemKey.Window) {
        pos_3d = catUnit.MoveWindow(m_selectItem.sId, pos_3d, -2);
        pos_2d = new Vector2(pos_3d.x, pos_3d.y);
      }else if (iKey == (int)THouseItemKey.Bar) {
        pos_3d = catUnit.MoveFence(m_selectItem.sId, pos_3d, -2);
        pos_2d = new Vector2(pos_3d.x, pos_3d.z);
      }
      m_selectObj.transform.localPosition = pos_3d;
      m_selectItem.h = (int)(pos_2d.x);
      m_selectItem.v = (int)(pos_2d.y);
      BagMgr.i.PlaceItem(m_selectItem);
      catUnit.SetItemPos(m_selectItem.key, pos_2d);
    }
  }

  public int GetAllFriendCount() {
    // Counts all friends, whatever the in-game filter.
    return allFrds.Count;
  }
}
