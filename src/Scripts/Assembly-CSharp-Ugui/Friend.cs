/*
 * Shows a horizontally scrolling panel that lists either friends or blacklisted users, and handles
 * taps and drags on its cells and buttons. A single live instance is reached through the static i.
 * The static entry points Act and Unact load, re-place or destroy that instance according to the
 * current locale. Scrolling uses two FrdUnit strips: the active one for the shown type, and
 * nbUnit, a clone placed one strip-width beside it. As the drag moves the active strip past half
 * its width, the two strips swap roles, so the list seems to continue. A drag adds to dragVal
 * (scroll still to apply) and to currDragVal (total scroll position); Update then uses StartDrag
 * to apply dragVal smoothly each frame.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// 好友列表
/// </summary>
public class Friend : MouseGo
{
    public const int FRIEND_LIST = 1;
    public const int BLACK_LIST = 2;

    /// <summary>
    /// The live instance, set in Awake only when the stored locale matches the global one; the
    /// static helpers do nothing while it is null.
    /// </summary>
    public static Friend i;
    /// <summary>
    /// The locale the panel was requested for. Act sets it, OnDestroy resets it to None, and Awake
    /// compares against it to decide whether a new instance is kept.
    /// </summary>
    private static Locale loc;
    /// <summary>
    /// Base render queue for the panel's materials, computed once and kept across instances; -1
    /// means not yet computed.
    /// </summary>
    private static int baseQ = -1;
    /// <summary>
    /// Scroll position in scaled units, from 0 to maxDragVal. It is static, so the position
    /// survives the panel being destroyed and loaded again; Go2Curr replays it after Init.
    /// </summary>
    private static float currDragVal;
    /// <summary>
    /// Scale chosen by AddInCam for the screen aspect; it is static so the next AddInCam can
    /// rescale currDragVal by new/old.
    /// </summary>
    private static float scale;
    /// <summary>
    /// Friend count that Update treats as an empty list and answers by requesting the friend data
    /// again; set in Awake from a platform check.
    /// </summary>
    private int emptyFriendsListLen;
    public int m_nCurType;
    /// <summary>
    /// The strip that currently shows the friend list. SwapUnit may replace it with the former
    /// nbUnit.
    /// </summary>
    public FrdUnit currUnit;
    public FrdUnit m_blacklistUnit;
    public Transform bg;
    public Transform prev;              //左箭头
    public Transform prevAll;           //左边向左大箭头
    public Transform prevBg;
    public Transform next;              //右箭头
    public Transform nextAll;           //右边向右大箭头
    public Transform nextBg;
    public Transform invite;            //邀请
    public Transform tfFamily;
    public Transform visit;
    public TextMesh m_textVisit;
    public Texture2D m_picVisit;
    public Texture2D m_picVisitDown;
    public Texture2D m_picInvite;
    public Texture2D m_picInviteDown;
    public Texture2D m_picDelete;
    public Texture2D m_picDeleteDown;
    public Transform m_friendBtn;
    public TextMesh m_friendBtnTxt;
    public Transform m_blacklistBtn;
    public TextMesh m_blacklistBtnTxt;
    public Transform del;
    public Texture2D prevTt;
    public Texture2D prevOnTt;
    public Texture2D prevAllTt;
    public Texture2D prevAllOnTt;
    public Texture2D nextTt;
    public Texture2D nextOnTt;
    public Texture2D nextAllTt;
    public Texture2D nextAllOnTt;
    public Texture2D inviteTt;
    public Texture2D inviteOnTt;
    public Texture2D familyTt;
    public Texture2D familyOnTt;
    public Texture2D delTt;
    public Texture2D delOnTt;
    public Texture2D m_friendTt;
    public Texture2D m_friendDownTt;
    /// <summary>
    /// Neighbour strip, cloned from the active unit's object so it has the same cells. It sits one
    /// unitH left or right of the active strip and takes over when scrolled past halfway.
    /// </summary>
    public FrdUnit nbUnit;
    /// <summary>
    /// Width of one cell in scaled drag units (scale * 15.8); the scroll values are measured in
    /// this unit.
    /// </summary>
    public float eachH;
    /// <summary>
    /// Width of a whole strip in the strip's local units (15.8 per cell, unscaled), used to place
    /// nbUnit beside the active strip.
    /// </summary>
    public float unitH;
    public float halfH;
    public float pageH;
    public KvList<Transform, Vector3> dragPosis;    //拖动的OBJECT
    public KvList<Transform, bool> isMoves;         //用于判断是否是点击还是拖动
    public KvList<Transform, FrdCell> tarCells;
    public bool isDrag;
    public float mouseScale;
    public float dragVal;               //当前拖动的值
    public float extDragVal;            //拖放超过最大值的预留距离，显示好看
    public float minDragVal;            //转动到是小值，过小，则停止滚动
    public float maxDragVal;            //可拖动的最大值
    public float maxValOffset;          //超过极限滚动的偏移量
    public float dragTime;              //转动的时间
    public float dragSpeed;             //当前滚动的速度
    /// <summary>
    /// The user that the visit/delete buttons act on. It is set from a tapped cell and cleared
    /// whenever visitAct is set to false.
    /// </summary>
    public User frd;                    //操作的玩家
    public bool isInit;
    /// <summary>
    /// True when Awake found a locale mismatch; StartFunc then destroys this instance instead of
    /// starting it.
    /// </summary>
    public bool isGc;
    /// <summary>
    /// Set by TurnPage so that StartDrag reloads all portraits only once the page scroll has
    /// settled.
    /// </summary>
    public bool isDelayPic;

    public static bool iVisitAct
    {
        // Forwards to the instance setter; it is ignored when no panel exists.
        set
        {
            if (i == null) return;
            i.visitAct = value;
        }
    }

    /// <summary>
    /// Recomputes the scroll limit from the current list length, then redraws both strips; used
    /// after the friend data changes.
    /// </summary>
    public static void iUpdFrd()
    {
        if (i == null) return;
        i.UpdMaxH();
        i.UpdUnit();
    }

    /// <summary>
    /// Same steps as iUpdFrd; UpdMaxH and UpdUnit already branch on m_nCurType, so this serves
    /// either list.
    /// </summary>
    public static void UpdateBlackList()
    {
        if (i == null) return;
        i.UpdMaxH();
        i.UpdUnit();
    }

    /// <summary>
    /// 切换标题颜色
    /// </summary>
    /// <param name="type">状态1：好友列表 2：黑名单</param>
    public void SetShowType(int type)
    {
        Debug.Log("111111111111111111111111111111111111111111111111111111111  " + type);
        // The type must be stored before StartFunc, because StartEvery and StartOnce size the
        // strips from the unit of the current type.
        m_nCurType = type;
        StartFunc();
        // The neighbour is always recreated from the strip of the chosen type, so that it has that
        // strip's cells.
        if (nbUnit != null) Destroy(nbUnit.gameObject);
        switch (type)
        {
            case FRIEND_LIST:
                // The selected tab gets m_friendTt and the other gets m_friendDownTt; the
                // blacklist case swaps them.
                m_friendBtn.renderer.material.mainTexture = m_friendTt;
                m_blacklistBtn.renderer.material.mainTexture = m_friendDownTt;
                NGUITools.SetActive(currUnit.gameObject, true);
                NGUITools.SetActive(m_blacklistUnit.gameObject, false);
                nbUnit = Tool.Inst<FrdUnit>(currUnit);
                visit.renderer.material.mainTexture = m_picVisit;
                iUpdFrd();
                break;
            case BLACK_LIST:
                m_blacklistBtn.renderer.material.mainTexture = m_friendTt;
                m_friendBtn.renderer.material.mainTexture = m_friendDownTt;
                NGUITools.SetActive(currUnit.gameObject, false);
                NGUITools.SetActive(m_blacklistUnit.gameObject, true);
                nbUnit = Tool.Inst<FrdUnit>(m_blacklistUnit);
                visit.renderer.material.mainTexture = m_picDelete;
                UpdateBlackList();
                break;
        }
    }

    public static void iUpdMyPic(Texture2D tt)
    {
        if (i == null) return;
        i.UpdMyPic(tt);
    }

    public static void iGo2TarById(int id)
    {
        if (i == null) return;
        i.Go2TarById(id);
    }

    /// <summary>
    /// If no instance exists and loc is None, the "Friend" level is loaded. loc is then set to the
    /// global locale, which Awake compares against. When an instance already exists but the locale
    /// changed, the instance is deactivated for the old locale and Start is run again, so AddInCam
    /// re-places it for the new one.
    /// </summary>
    public static void Act()
    {
        if (i == null)
        {
            if (loc == Locale.None) Native.i.LoadLv("Friend");
            loc = Global.i.loc;
        }
        else if (loc != Global.i.loc)
        {
            i.OnUnact();
            loc = Global.i.loc;
            i.Start();
        }
    }

    /// <summary>
    /// Destroys the instance through Gc; OnDestroy then resets loc to None, so the next Act loads
    /// the level again.
    /// </summary>
    public static void Unact()
    {
        if (i == null) return;
        i.Gc();
        i.OnUnact();
    }

    public static void LogoutGC()
    {
        // Clears the static scroll state so that a new login starts at the list's beginning and
        // AddInCam does not rescale by a stale ratio.
        currDragVal = 0f;
        scale = 0f;
    }

    private bool visitAct
    {
        // Setting true requires frd to be assigned. In the friend list, an in-game user gets the
        // visit texture plus the delete button, and any other user gets the invite texture. In the
        // blacklist the only action is delete. Setting false hides both buttons and clears frd.
        set
        {
            if (value)
            {
                if (m_nCurType == FRIEND_LIST)
                {
                    if (frd.isInGame)
                    {
                        visit.renderer.sharedMaterial.mainTexture = m_picVisit;
                        del.gameObject.active = true;
                    }
                    else
                    {
                        visit.renderer.sharedMaterial.mainTexture = m_picInvite;
                    }
                    visit.gameObject.active = true;
                }
                else if (m_nCurType == BLACK_LIST)
                {
                    visit.renderer.sharedMaterial.mainTexture = m_picDelete;
                    visit.gameObject.active = true;
                    del.gameObject.active = false;
                }
            }
            else
            {
                del.gameObject.active = false;
                visit.gameObject.active = false;
                frd = null;
            }
        }
    }

    public void Awake()
    {
        // An instance loaded for a locale other than the requested one is not registered; it is
        // flagged so that StartFunc destroys it.
        if (loc == Global.i.loc)
        {
            i = this;
        }
        else
        {
            isGc = true;
        }
        // The two strips are tagged so that their type can be told apart.
        m_blacklistUnit.tag = "Blacklist";
        currUnit.tag = "Friend";
        m_nCurType = FRIEND_LIST;
        emptyFriendsListLen = SwithPlat.Is91Plat() ? 0 : 1;
    }

    public void Start()
    {
        SetShowType(FRIEND_LIST);
    }

    private void StartFunc()
    {
        // A flagged instance is destroyed before any setup runs.
        if (isGc)
        {
            Gc();
            return;
        }
        StartEvery();
        // On the first start the friend data is requested, and Init runs as its callback. Later
        // starts call Init directly because the data is already there.
        if (isInit)
        {
            Init();
        }
        else
        {
            isInit = true;
            StartOnce();
            ParkMgr.i.InitFrd(new SimpleCall(Init));
        }
        OnAct();
    }

    private void StartEvery()
    {
        // Any scroll still running is stopped first; StopDrag also subtracts the unapplied dragVal
        // from currDragVal.
        StopDrag();
        // AddInCam must run before the sizes below, because they read the scale it sets.
        AddInCam();
        switch (loc)
        {
            case Locale.Park:
                ParkMgr.i.SwitchFilterFrd(false);
                break;
            case Locale.Sport:
                ParkMgr.i.SwitchFilterFrd(true);
                break;
        }
        // Example at scale 1.185 with 5 cells: eachH = 18.72, unitH = 79, halfH = 39.5, extDragVal
        // = 21.33, minDragVal = 0.237, pageH = 5 * 18.72 + 0.237 = 93.85.
        if (m_nCurType == FRIEND_LIST)
        {
            unitH = 15.8f;
            eachH = scale * unitH;
            unitH *= currUnit.cells.Length;
            extDragVal = scale * 18f;
            minDragVal = scale * 0.2f;
            pageH = 5f * eachH + minDragVal;
            halfH = unitH / 2f;
        }
        else if (m_nCurType == BLACK_LIST)
        {
            unitH = 15.8f;
            eachH = scale * unitH;
            unitH *= m_blacklistUnit.cells.Length;
            extDragVal = scale * 18f;
            minDragVal = scale * 0.2f;
            pageH = 5f * eachH + minDragVal;
            halfH = unitH / 2f;
        }
        Tool.InitTextMesh(m_blacklistBtnTxt, Global.i.btnFont, Global.i.btnMat, LocalLang.UITxtConst.BLACKLIST);
        Tool.InitTextMesh(m_friendBtnTxt, Global.i.btnFont, Global.i.btnMat, LocalLang.UITxtConst.BTNHAOYOU);
    }

    private void StartOnce()
    {
        dragPosis = new KvList<Transform, Vector3>();
        isMoves = new KvList<Transform, bool>();
        tarCells = new KvList<Transform, FrdCell>();
        Tool.InitTextMesh(m_textVisit, Global.i.btnFont, Global.i.btnMat, LocalLang.UITxtConst.BTNVISIT);
        // baseQ is taken from prev's material only once, because prev's own queue is raised to
        // baseQ + 4 just below; reading it again on a later load would raise it further.
        if (baseQ < 0) baseQ = prev.renderer.sharedMaterial.renderQueue + 2;
        // Layering: the tab buttons sit at +1 with their text at +2, the arrow backgrounds at +3
        // with the arrows at +4, and invite and family at +5. The delete button and both strips
        // sit at baseQ - 1.
        prev.renderer.sharedMaterial.renderQueue = baseQ + 4;
        prevAll.renderer.sharedMaterial.renderQueue = baseQ + 4;
        prevBg.renderer.sharedMaterial.renderQueue = baseQ + 3;
        next.renderer.sharedMaterial.renderQueue = baseQ + 4;
        nextAll.renderer.sharedMaterial.renderQueue = baseQ + 4;
        nextBg.renderer.sharedMaterial.renderQueue = baseQ + 3;
        invite.renderer.sharedMaterial.renderQueue = baseQ + 5;
        tfFamily.renderer.sharedMaterial.renderQueue = baseQ + 5;
        m_blacklistBtn.renderer.sharedMaterial.renderQueue = baseQ + 1;
        m_blacklistBtnTxt.renderer.sharedMaterial.renderQueue = baseQ + 2;
        visit.renderer.sharedMaterial.renderQueue = baseQ + 1;
        m_friendBtn.renderer.sharedMaterial.renderQueue = baseQ + 1;
        m_friendBtnTxt.renderer.sharedMaterial.renderQueue = baseQ + 2;
        del.renderer.sharedMaterial.renderQueue = baseQ - 1;
        currUnit._Start(baseQ - 1);
        m_blacklistUnit._Start(baseQ - 1);
        if (nbUnit != null) Destroy(nbUnit.gameObject);
        if (m_nCurType == FRIEND_LIST)
        {
            nbUnit = Tool.Inst<FrdUnit>(currUnit);
            Tool.ActComp(true, currUnit.gameObject);
            Tool.ActComp(false, m_blacklistUnit.gameObject);
        }
        else if (m_nCurType == BLACK_LIST)
        {
            nbUnit = Tool.Inst<FrdUnit>(m_blacklistUnit);
            Tool.ActComp(false, currUnit.gameObject);
            Tool.ActComp(true, m_blacklistUnit.gameObject);
        }
        // The neighbour starts one strip-width to the right of the active strip.
        Tool.CompLocalX(nbUnit, unitH);
        nbUnit.gameObject.active = true;
    }

    private void Init()
    {
        // In Sport the list is narrowed to friends that are in game before the strips are filled.
        if (loc == Locale.Sport) ParkMgr.i.FilterFrdByInGame();
        // Resets the layout: both type strips at 0 and the neighbour at unitH. Go2Curr then
        // scrolls back to the stored currDragVal.
        Tool.CompLocalX(currUnit, 0f);
        Tool.CompLocalX(m_blacklistUnit, 0f);
        Tool.CompLocalX(nbUnit, unitH);
        currUnit.Init();
        m_blacklistUnit.Init();
        nbUnit.UpdType(NbType.None);
        UpdMaxH();
        Go2Curr();
    }

    public void Update()
    {
        // Applies the pending scroll once per frame until StartDrag stops it.
        if (isDrag) StartDrag();
        User firstFrd = ParkMgr.i.GetFrd(1);
        // The friend data is requested again every frame in which the list looks empty: no first
        // friend, a count equal to emptyFriendsListLen, or a first friend with neither sId nor
        // sNum.
        if (firstFrd == null || ParkMgr.i.frdCnt == emptyFriendsListLen || firstFrd != null && firstFrd.sId == null && firstFrd.sNum == null)
        {
            ParkMgr.i.InitFrd(null);
        }
    }

    public void OnDestroy()
    {
        if (nbUnit != null) nbUnit.Gc();
        currUnit.Gc();
        m_blacklistUnit.Gc();
        StopDrag();
        // Resetting loc lets the next Act load the level again.
        loc = Locale.None;
        ParkMgr.i.ClearFilterFrd();
    }

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        // In Park, pressing visit or delete only shows the pressed texture; the action happens in
        // MouseUp. Any other press hides those buttons, clears frd and sets ParkUi.i.isAct to
        // false, then goes on to the handling below.
        if (loc == Locale.Park)
        {
            if (tf == visit)
            {
                Material visitMat = visit.renderer.sharedMaterial;
                // The pressed texture depends on the current one, and MouseUp reads it back to
                // choose between visit and invite.
                if (visitMat.mainTexture == m_picVisit)
                {
                    visitMat.mainTexture = m_picVisitDown;
                }
                else if (visitMat.mainTexture == m_picDelete)
                {
                    visitMat.mainTexture = m_picDeleteDown;
                }
                else if (visitMat.mainTexture == m_picInvite)
                {
                    visitMat.mainTexture = m_picInviteDown;
                }
                return;
            }
            if (tf == del)
            {
                del.renderer.sharedMaterial.mainTexture = delOnTt;
                return;
            }
            visitAct = false;
            ParkUi.i.isAct = false;
        }

        bool isItem = tf.gameObject.layer == (int)Constants.LAYER_ITEM;
        // A press on a cell or on the background starts a possible drag. The start position is
        // recorded per transform, and the press counts as a tap until it moves.
        if (isItem || tf == bg)
        {
            dragPosis.Add(tf, posi);
            isMoves.Add(tf, false);
            if (isItem)
            {
                FrdCell cell = tf.parent.GetComponent<FrdCell>();
                // Highlights the pressed cell; MouseMove clears the highlight once the press
                // becomes a drag.
                Tool.ActComp(true, cell.on);
                tarCells.Add(tf, cell);
            }
            return;
        }
        if (tf == prev)
        {
            prev.renderer.sharedMaterial.mainTexture = prevOnTt;
            return;
        }
        if (tf == prevAll)
        {
            prevAll.renderer.sharedMaterial.mainTexture = prevAllOnTt;
            return;
        }
        if (tf == next)
        {
            next.renderer.sharedMaterial.mainTexture = nextOnTt;
            return;
        }
        if (tf == nextAll)
        {
            nextAll.renderer.sharedMaterial.mainTexture = nextAllOnTt;
            return;
        }
        if (tf == invite)
        {
            invite.renderer.sharedMaterial.mainTexture = inviteOnTt;
            return;
        }
        if (tf == tfFamily)
        {
            tfFamily.renderer.sharedMaterial.mainTexture = familyOnTt;
            return;
        }
    }

    public override void MouseMove(Transform tf, Vector3 posi)
    {
        bool isItem = tf.gameObject.layer == (int)Constants.LAYER_ITEM;
        if (isItem || tf == bg)
        {
            // Moving the pointer left gives a positive delta, which scrolls forward through the
            // list.
            float delta = dragPosis[tf].x - posi.x;
            // Until the first move passes Cons.moveH, the stored start position is kept, so small
            // jitters add up against it and do not start a drag.
            if (!isMoves[tf] && Mathf.Abs(delta) < Cons.moveH) return;
            delta = mouseScale * Tool.UnPxH(delta);
            dragVal += delta;
            currDragVal += delta;
            // While dragging, overscroll up to extDragVal past either end is allowed; MouseUp
            // snaps it back.
            ValidDragVal(extDragVal);
            // A short smoothing time makes the strip follow the pointer closely.
            dragTime = 0.1f;
            isDrag = true;
            dragPosis[tf] = posi;
            isMoves[tf] = true;
            if (isItem) tarCells[tf].on.gameObject.active = false;
        }
    }

    public override void MouseUp(Transform tf, Vector3 posi)
    {
        bool isItem = tf.gameObject.layer == (int)Constants.LAYER_ITEM;
        if (isItem || tf == bg)
        {
            float dist = Mathf.Abs(posi.x - dragPosis[tf].x);
            // The last pointer movement is applied first, so the release position is not lost.
            if (dist > Cons.moveH || isMoves[tf] && dist > 0f) MouseMove(tf, posi);
            FrdCell cell = tarCells.Del(tf);
            dragPosis.Del(tf);
            // Del returns whether the press had turned into a drag. A drag ends here; if it was
            // past an end, a slower 0.2 s scroll brings it back within range. Example: maxDragVal
            // 137 and currDragVal 140 give dragVal -= 3.
            if (isMoves.Del(tf))
            {
                if (ValidDragVal(0f))
                {
                    dragTime = 0.2f;
                    isDrag = true;
                }
                return;
            }
            if (isItem)
            {
                // Cell names are expected to be numeric ids. A name that StrContainChar flags is
                // treated as an empty-list placeholder: the data is requested again and the panel
                // is redrawn. This check also comes before the long.Parse below.
                if (CommonUtils.StrContainChar(cell.name))
                {
                    Debug.Log("friend list is enpty , request friendList and fresh ui!");
                    ParkMgr.i.InitFrd(null);
                    SetShowType(FRIEND_LIST);
                    return;
                }
                long id = long.Parse(cell.name);
                Tool.ActComp(false, cell.on);
                // A tap on the player's own cell enters the house in Park, and shows a notice in
                // Sport.
                if (id == DataFactory.MyUserNId)
                {
                    switch (loc)
                    {
                        case Locale.Park:
                            House.optType = 2;
                            DogMgr.outOptType = 2;
                            House.i.Enter();
                            break;
                        case Locale.Sport:
                            NoticeUi.iNote(LocalLang.Sport.myCard);
                            break;
                    }
                    return;
                }
                // Negative ids mark invite cells.
                if (id < 0L)
                {
                    Native.i.InviteFrd("MailDemoViewController", new NativeCallback(InviteCallBack));
                    return;
                }
                User user = null;
                if (m_nCurType == FRIEND_LIST)
                {
                    user = ParkMgr.i.GetFrdByYxId(cell.name);
                }
                else if (m_nCurType == BLACK_LIST)
                {
                    user = ParkMgr.i.GetUserFromBlacklistByID(cell.name);
                }
                if (user == null)
                {
                    Debug.LogWarning("this is no player in the list");
                    return;
                }
                switch (loc)
                {
                    case Locale.Park:
                        // The visit and delete buttons are placed relative to the tapped cell's x.
                        // frd must be set before visitAct, because its setter reads frd.isInGame.
                        float cellX = Tool.CompX(cell);
                        Tool.CompX(visit, cellX - 9.5f);
                        Tool.CompX(del, cellX - 13f);
                        frd = user;
                        visitAct = true;
                        break;
                    case Locale.Sport:
                        SportOutUi.i.SetCard(user, true);
                        break;
                }
            }
            return;
        }
        if (tf == prev)
        {
            prev.renderer.sharedMaterial.mainTexture = prevTt;
            // One page is 5 cells plus minDragVal; ValidDragVal inside TurnPage clamps the result
            // to the list ends.
            TurnPage(-pageH);
            return;
        }
        if (tf == prevAll)
        {
            prevAll.renderer.sharedMaterial.mainTexture = prevAllTt;
            // Scrolling back by the full maximum always reaches the start, since ValidDragVal
            // clamps the position to 0.
            TurnPage(-maxDragVal);
            return;
        }
        if (tf == next)
        {
            next.renderer.sharedMaterial.mainTexture = nextTt;
            TurnPage(pageH);
            return;
        }
        if (tf == nextAll)
        {
            nextAll.renderer.sharedMaterial.mainTexture = nextAllTt;
            TurnPage(maxDragVal);
            return;
        }
        if (tf == invite)
        {
            invite.renderer.sharedMaterial.mainTexture = inviteTt;
            Native.i.InviteFrd("MailDemoViewController", new NativeCallback(InviteCallBack));
            return;
        }
        if (tf == tfFamily)
        {
            tfFamily.renderer.sharedMaterial.mainTexture = familyTt;
            // The family list is requested only when no families are cached. The counter for the
            // current index is sent and then incremented. The UI opens either way.
            if (FamilyMgr.i.familiesDic.Count == 0 || FamilyMgr.i.familiesDic[" "].Count == 0)
            {
                if (FamilyMgr.i.familiesEndDic.ContainsKey(" ")) FamilyMgr.i.familiesEndDic[" "] = false;
                GameUtils.SendMsg("familylist", "1", new object[] { "idx", FamilyMgr.i.familiesCountDic[FamilyMgr.i.s_index]++ });
            }
            FamilyHomePageUI.OpenUI();
            return;
        }
        if (tf == visit)
        {
            if (m_nCurType == FRIEND_LIST)
            {
                if (loc == Locale.Park)
                {
                    // The pressed texture set in MouseDown tells a visit press from an invite
                    // press.
                    if (visit.renderer.sharedMaterial.mainTexture == m_picVisitDown)
                    {
                        visit.renderer.sharedMaterial.mainTexture = m_picVisit;
                        ParkMgr.i.VisitUser(frd.sId);
                    }
                    else
                    {
                        visit.renderer.sharedMaterial.mainTexture = m_picDelete;
                        Native.i.InviteFrd(frd);
                    }
                }
            }
            else if (m_nCurType == BLACK_LIST)
            {
                // frd is passed to the dialog before visitAct = false below sets it to null.
                MsgConfirmUI.i.Alert(false, new OkFunction(ParkMgr.i.DelFromBlackListt), frd, null, null, "10258", new string[] { frd.uNick });
            }
            visitAct = false;
            return;
        }
        if (tf == del)
        {
            if (loc == Locale.Park)
            {
                del.renderer.sharedMaterial.mainTexture = delTt;
                if (m_nCurType == FRIEND_LIST)
                {
                    // This asks for confirmation before deleting the friend; as with visit, frd is
                    // handed over before it is cleared below.
                    MsgConfirmUI.i.Alert(false, new OkFunction(ParkMgr.i.DelFrd), frd, null, null, "10085", new string[] { frd.uNick });
                }
                else if (m_nCurType == BLACK_LIST)
                {
                    MsgConfirmUI.i.Alert(false, new OkFunction(ParkMgr.i.DelFromBlackListt), frd, null, null, "10258", new string[] { frd.uNick });
                }
                visitAct = false;
            }
            return;
        }
        // The tab can be hit on either the button or its text.
        if (tf == m_friendBtn || tf == m_friendBtnTxt.transform)
        {
            SetShowType(FRIEND_LIST);
            return;
        }
        if (tf == m_blacklistBtn || tf == m_blacklistBtnTxt.transform)
        {
            SetShowType(BLACK_LIST);
            return;
        }
    }

    private void InviteCallBack(object param)
    {
    }

    /// <summary>
    /// 滚动固定值
    /// </summary>
    private void StartDrag()
    {
        FrdUnit curUnit = null;
        if (m_nCurType == FRIEND_LIST)
        {
            curUnit = currUnit;
        }
        else if (m_nCurType == BLACK_LIST)
        {
            curUnit = m_blacklistUnit;
        }
        // Scrolling stops once less than minDragVal remains. The portraits deferred by a page turn
        // are then loaded.
        if (Mathf.Abs(dragVal) < minDragVal)
        {
            StopDrag();
            if (isDelayPic)
            {
                isDelayPic = false;
                curUnit.UpdAllPic();
            }
            return;
        }

        // SmoothDamp from 0 toward dragVal gives this frame's step. Only that step is subtracted,
        // so the scroll eases out over roughly dragTime.
        float delta = Mathf.SmoothDamp(0f, dragVal, ref dragSpeed, dragTime);// 根据当前的移动速度和距离计算平滑过度的效果，
        float localX = Tool.CompLocalDX(curUnit, delta);
        dragVal -= delta;
        // The neighbour is kept one unitH on the side the active strip is moving away from.
        // Example with unitH 79 and halfH 39.5: an active strip at -45 puts the neighbour at 34 <
        // 39.5, so the two swap. The loop then checks the new active strip again, in case a large
        // step passed more than one strip.
        while (true)
        {
            if (localX < 0f)
            {
                localX += unitH;
                Tool.CompLocalX(nbUnit, localX);
                if (nbUnit.TryUpd(NbType.Prev)) nbUnit.UpdCell(curUnit.minIdx - 1);
                if (localX < halfH)
                {
                    SwapUnit(NbType.Next);
                    continue;
                }
            }
            else
            {
                localX -= unitH;
                Tool.CompLocalX(nbUnit, localX);
                if (nbUnit.TryUpd(NbType.Next)) nbUnit.UpdCell(curUnit.maxIdx + 1);
                if (localX > -halfH)
                {
                    SwapUnit(NbType.Prev);
                    continue;
                }
            }
            break;
        }
    }

    /// <summary>
    /// Subtracting the unapplied dragVal makes currDragVal match how far the strips actually moved.
    /// </summary>
    private void StopDrag()
    {
        isDrag = false;
        dragSpeed = 0f;
        currDragVal -= dragVal;
        dragVal = 0f;
    }

    /// <summary>
    /// 交换列表
    /// </summary>
    private void SwapUnit(NbType type)
    {
        if (m_nCurType == FRIEND_LIST)
        {
            FrdUnit temp = currUnit;
            currUnit = nbUnit;
            nbUnit = temp;
            currUnit.UpdType(NbType.Curr);
            nbUnit.UpdType(type);
        }
        else if (m_nCurType == BLACK_LIST)
        {
            FrdUnit temp = m_blacklistUnit;
            m_blacklistUnit = nbUnit;
            nbUnit = temp;
            m_blacklistUnit.UpdType(NbType.Curr);
            nbUnit.UpdType(type);
        }
    }

    /// <summary>
    /// 判断滚动值/总值/extDragVal三者之间的大小关系
    /// </summary>
    /// <param name="delta">滚动值</param>
    /// <returns></returns>
    private bool ValidDragVal(float delta)
    {
        // Clamps currDragVal to [-delta, maxDragVal + delta], moves dragVal by the same amount so
        // the visible scroll follows, and returns true only if it clamped.
        float min = 0f - delta;
        float max = maxDragVal + delta;
        if (currDragVal < min)
        {
            dragVal += min - currDragVal;
            currDragVal = min;
            return true;
        }
        if (max < currDragVal)
        {
            dragVal -= currDragVal - max;
            currDragVal = max;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 翻页
    /// </summary>
    /// <param name="delta">滚动值</param>
    private void TurnPage(float delta)
    {
        // A page jump defers the portrait refresh until the scroll settles, plays the page sound,
        // and uses a 0.2 s smoothing time.
        isDelayPic = true;
        dragVal += delta;
        currDragVal += delta;
        ValidDragVal(0f);
        dragTime = 0.2f;
        isDrag = true;
        SoundManager.Instance.PlaySound("chg_page", false);
    }

    /// <summary>
    /// 回当前主人的值
    /// </summary>
    private void Go2Curr()
    {
        // Init put the strips back at 0, so the stored position is replayed as a page scroll from
        // zero.
        if (currDragVal == 0f) return;
        float temp = currDragVal;
        currDragVal = 0f;
        TurnPage(temp);
    }

    private void Go2TarByIdx(int idx)
    {
        // currVal is the 1-based index of the first visible cell. Example: currDragVal 0 and idx 4
        // give a scroll of 3 * eachH.
        float currVal = currDragVal / eachH + 1f;
        float delta = eachH * (idx - currVal);
        TurnPage(delta);
    }

    private void Go2TarById(int id)
    {
        int idx = ParkMgr.i.GetFrdIdx(id);
        // Ids not found in the friend list are ignored.
        if (idx < 0) return;
        Go2TarByIdx(idx);
    }

    private void AddInCam()
    {
        float oldScale = scale;
        transform.parent = Global.i.actCamera;
        switch (loc)
        {
            case Locale.Park:
                bg.localPosition = new Vector3(28f, -0.34f, -1f);
                transform.localEulerAngles = 180f * Vector3.up;
                // Example: on a 1920x1080 screen scale is 3840 / 3240 = 1.185; Sport multiplies
                // the same ratio by 4.38.
                scale = Screen.width * 2f / (Screen.height * 3f);
                transform.localPosition = new Vector3(-41.6f * scale, -32.14f, 120.2f);
                break;
            case Locale.Sport:
                bg.localPosition = new Vector3(28f, -0.1f, -1f);
                transform.localEulerAngles = 180f * Vector3.up;
                float ratio = Screen.width * 2f / (Screen.height * 3f);
                scale = ratio * 4.38f;
                transform.localPosition = new Vector3(-181.85f * ratio, -140.64f, 30f);
                break;
        }
        transform.localScale = scale * Vector3.one;
        maxValOffset = scale * 5f;
        mouseScale = scale / 9.95f;
        // The stored scroll position is rescaled to the new scale, so the same cells stay in view.
        if (oldScale != 0f) currDragVal *= scale / oldScale;
    }

    private void UpdMaxH()
    {
        int dis = 0;
        if (m_nCurType == FRIEND_LIST)
        {
            dis = ParkMgr.i.frdCnt - currUnit.cells.Length;
        }
        else if (m_nCurType == BLACK_LIST)
        {
            dis = ParkMgr.i.blacklistLength - m_blacklistUnit.cells.Length;
        }
        // Example: 12 friends, 5 cells and eachH 18.72 give 7 * 18.72 + 5.93 = 137. With fewer
        // friends than cells the result is negative and clamps to 0.
        maxDragVal = dis * eachH + maxValOffset;
        if (maxDragVal < 0f) maxDragVal = 0f;
    }

    private void UpdUnit()
    {
        // Redrawing cells can change who is shown, so the action buttons are hidden and frd is
        // cleared first.
        visitAct = false;
        if (m_nCurType == FRIEND_LIST)
        {
            currUnit.UpdCell();
        }
        else if (m_nCurType == BLACK_LIST)
        {
            m_blacklistUnit.UpdCell();
        }
        nbUnit.UpdCell();
    }

    private void UpdMyPic(Texture2D tt)
    {
        if (tt == null)
        {
            Debug.LogWarning("[Friend.UpdMyPic] My portrait texture is null.");
            return;
        }
        FrdUnit curUnit = null;
        if (m_nCurType == FRIEND_LIST)
        {
            curUnit = currUnit;
        }
        else if (m_nCurType == BLACK_LIST)
        {
            curUnit = m_blacklistUnit;
        }
        // The neighbour is updated only when the active strip's UpdMyPic returns false.
        if (curUnit.UpdMyPic(tt)) return;
        nbUnit.UpdMyPic(tt);
    }

    private void Gc()
    {
        Tool.Destroy(this);
        Tool.MemoryUpDeep();
    }

    private void OnAct()
    {
        if (loc == Locale.Sport) SportOutUi.i.FrdAct();
    }

    private void OnUnact()
    {
        if (loc == Locale.Sport) SportOutUi.i.FrdUnact();
    }
}
