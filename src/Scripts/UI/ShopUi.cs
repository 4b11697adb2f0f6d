/*
 * Runs the shop window. Static entry points either ask for the "Shop" level to load and record
 * which tab, sub-list or page to open, or drive the live instance directly. Start builds all GUI
 * elements and allocates the per-type static memory once, then PostStart replays the recorded
 * request. The typeIdx and subIdx property setters do the actual switching: opening the window,
 * moving highlights and reloading one page of item data. Items are paged horizontally, eight per
 * page, using two slot sets ("curr" and "nb"); drags and arrow clicks are animated in Update and
 * swap the sets when the neighbour page passes a threshold. Closing hides everything, then
 * destroys it through Gc and clears isLoadLv so the next open loads the level again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopUi : MouseUi {
  public ShopUi() {}

  #region 常量

  /// <summary>
  /// Tab indices; they index types, typeOns, typeSubss, typeSubOnss and the per-type static arrays
  /// subRecs, subMaxVals, subCurrVals and subPagess.
  /// </summary>
  public const int TYPE_FEED  = 0;
  public const int TYPE_PLAY  = 1;
  public const int TYPE_DRESS = 2;
  public const int TYPE_PAINT = 3;
  public const int TYPE_ROOM  = 4;
  public const int TYPE_BONE  = 5;

  /// <summary>
  /// Sub-list indices opened by ActPowerPage (inside the feed tab) and ActBonePage (inside the bone
  /// tab).
  /// </summary>
  const int FEED_POWER = 4;
  const int BONE_BONE  = 0;

  #endregion

  #region 单例

  /// <summary>
  /// Set in Awake. While it is null the static entry points record their request in the flag fields
  /// instead of acting.
  /// </summary>
  public static ShopUi i;

  #endregion

  #region 静态变量

  /// <summary>
  /// The static arrays below outlive each loaded instance. isInit becomes true at the end of the
  /// first Start, so later Starts keep the remembered sub choice, sub-menu scroll and page of every
  /// tab.
  /// </summary>
  static bool isInit;
  /// <summary>
  /// Remembered tab. The typeIdx getter returns this value, so it is still readable while the
  /// window is closed.
  /// </summary>
  static int  typeRec;
  static int[]   subRecs;
  /// <summary>
  /// Per-tab sub-menu scroll: the allowed maximum, and the offset last left by StopDragSub.
  /// </summary>
  static float[] subMaxVals;
  static float[] subCurrVals;
  /// <summary>
  /// subPagess[type][sub] is the page last shown for that sub-list; SwapItem and the three-argument
  /// _ActPage write it.
  /// </summary>
  static int[][] subPagess;
  /// <summary>
  /// Stops a second level load being requested while one is pending. Gc and LogoutGC clear it.
  /// </summary>
  static bool isLoadLv;

  // 直接打开二级页面的一些控制
  static int  startFlag;
  /// <summary>
  /// startFlag records which Act variant ran before an instance existed (1 open, 2 tab, 3 sub, 4
  /// tab and sub, 5 tab, sub and page), and the flag fields hold its arguments. Each call
  /// overwrites startFlag, so PostStart only replays the latest request.
  /// </summary>
  static int  flag2Idx;
  static int  flag3Idx;
  static int  flag4Type;
  static int  flag4Sub;
  static int  flag5Type;
  static int  flag5Sub;
  static int  flag5Page;

  #endregion

  #region 静态行为

  /// <summary>
  /// True only while an instance exists and is shown.
  /// </summary>
  public static bool IsAct { get { return i != null && i.isAct; } }

  public static void LogoutGC() {
    isLoadLv = false;
  }

  /// <summary>
  /// Outside the guide the shop is never blocked. During the guide it stays blocked until
  /// TaskManager reports task "10012" complete; after that, each call reports the ShopUi function
  /// to TaskManager.
  /// </summary>
  public static bool IsForbidAct() {
    if(TaskManager.IsOnGuide == false) return false;

    if(!TaskManager.IsCompleteTask("10012")) return true;
    TaskManager.OptFunc((int)EiFunc.ShopUi);
    return false;
  }

  /// <summary>
  /// Without an instance, ConfirmUi.Act runs only together with the first load request. With an
  /// instance, setting isAct true opens on the remembered tab.
  /// </summary>
  public static void Act() {
    if(IsForbidAct()) return;

    if(i == null) {
      startFlag = 1;
      // A load is already pending, so updating startFlag is enough for PostStart to pick up this
      // request.
      if(isLoadLv) return;
      isLoadLv = true;

      Native.i.LoadLv("Shop");
      ConfirmUi.Act();
    } else {
      i.isAct = true;
    }
  }
  static void ActType(int idx) {
    if(IsForbidAct()) return;

    if(i == null) {
      startFlag = 2;
      flag2Idx = idx;
      if(isLoadLv) return;
      isLoadLv = true;

      Native.i.LoadLv("Shop");
    } else {
      // Going through the typeIdx setter also opens the window if it is closed.
      i.typeIdx = idx;
    }
  }
  static void ActSub(int idx) {
    if(IsForbidAct()) return;

    if(i == null) {
      startFlag = 3;
      flag3Idx = idx;
      if(isLoadLv) return;
      isLoadLv = true;

      Native.i.LoadLv("Shop");
    } else {
      // The subIdx setter applies the sub-list to the tab currently recorded in typeRec.
      i.subIdx = idx;
    }
  }
  public static void ActPage(int type, int sub) {
    if(IsForbidAct()) return;

    if(i == null) {
      startFlag = 4;
      flag4Type = type;
      flag4Sub = sub;
      if(isLoadLv) return;
      isLoadLv = true;

      Native.i.LoadLv("Shop");
    } else {
      i._ActPage(type, sub);
    }
  }
  /// <summary>
  /// This overload writes subPagess before switching, so the subIdx setter lays out that page
  /// instead of the remembered one.
  /// </summary>
  static void ActPage(int type, int sub, int page) {
    if(IsForbidAct()) return;

    if(i == null) {
      startFlag = 5;
      flag5Type = type;
      flag5Sub = sub;
      flag5Page = page;
      if(isLoadLv) return;
      isLoadLv = true;

      Native.i.LoadLv("Shop");
    } else {
      i._ActPage(type, sub, page);
    }
  }
  /// <summary>
  /// The param argument is ignored. Nothing opens while SwithPlat.IsShowBoneView is true, which
  /// matches MouseUp ignoring clicks on the bone tab in that state.
  /// </summary>
  public static void ActBonePage(object param) {
    if(SwithPlat.IsShowBoneView()) return;
    ActPage(TYPE_BONE, BONE_BONE);
  }
  public static void ActPowerPage(object param) {
    ActPage(TYPE_FEED, FEED_POWER);
  }

  /// <summary>
  /// Setting isAct false runs the whole close sequence, including Gc.
  /// </summary>
  public static void Unact() {
    if(i == null) return;
    i.isAct = false;
  }

  /// <summary>
  /// Account displays are refreshed through these only while an instance exists; otherwise Start
  /// reads the current values when it builds the window.
  /// </summary>
  public static void iUpdHead(Texture2D tt) {
    if(i == null) return;
    i.UpdHead(tt);
  }
  public static void iUpdMoney() {
    if(i == null) return;
    i.UpdMoney();
  }
  public static void iUpdVipLv() {
    if(i == null) return;
    i.UpdVipLv();
  }

  #endregion

  #region Wrappers

  /// <summary>
  /// _typeIdx and _subIdx hold what is currently shown, and are -1 after _Unact. typeRec and
  /// subRecs remember the choice across closes. The setters compare against the backing fields, so
  /// after -1 they always do a full relayout.
  /// </summary>
  bool _isAct;
  int  _typeIdx;
  int  _subIdx;

  bool isAct {
    get { return _isAct; }
    set {
      if(_isAct == value) return;
      _isAct = value;

      if(value) {
        Tool.ActComp(true,
          bgM, bgR, bgL, bgT, bgB, close,
          moneyTx, rmbTx, head, guiVIPVal, txtVIPVal,
          guiColorLeaf, txtColorLeaf
        );
        // The sale badge appears only when ShopMgr.i.saleOff is below 1; the free-bone button
        // appears only when the platform allows it.
        Tool.ActComp(ShopMgr.i.saleOff < 1, saleOff);
        Tool.ActComp(SwithPlat.CanGetFreeBone(), getBone);
        // _typeIdx is -1 here, so this assignment runs the full tab switch for the remembered tab.
        // isAct is already true, so the setter does not come back here.
        typeIdx = typeRec;
      } else {
        // StopDragSub runs before Gc so the pending scroll is written into subCurrVals while the
        // tab index is still valid. Gc then destroys the window and clears isLoadLv.
        _Unact();
        StopDragSub();
        StopDragItem();
        Gc();
        ConfirmUi.Unact();
        TaskManager.OptFunc((int)EiFunc.ShopUiClose);
      }

      // The click sound plays both when opening and when closing.
      SoundManager.ClickBtn();
    }
  }

  int typeIdx {
    get { return typeRec; }
    set {
      if(_typeIdx == value) return;

      // While closed, the tab is only recorded and the window opened; the isAct setter then calls
      // this setter again with isAct true. Example: typeIdx = 2 while closed gives typeRec = 2,
      // isAct = true, then a full switch to tab 2.
      if(!isAct) {
        typeRec = value;
        isAct = true;
        return;
      }

      // Restores the previous tab's button and hides its highlight and sub list. subIdx still
      // reads the old tab's record here, because typeRec is only updated below. _subIdx = -1 makes
      // the later subIdx assignment lay out fresh.
      if(_typeIdx > -1) {
        Tool.ActComp(true, types[_typeIdx]);
        Tool.ActComp(false,
          typeOns[_typeIdx], typeSubss[_typeIdx],
          typeSubOnss[_typeIdx][subIdx]
        );
        StopDragSub(); StopDragItem(); _subIdx = -1;
      } else {
        // Coming from the closed state (-1), all tab buttons are switched on first.
        Tool.ActComp(true, types);
      }

      Tool.ActComp(true, typeOns[value]);
      Tool.ActComp(false, types[value]);
      // Restores this tab's sub-menu scroll and range before any sub-menu drag uses them.
      subCurrVal = subCurrVals[value];
      subMaxVal  = subMaxVals[value];

      _typeIdx = value;
      typeRec = value;
      // Because _subIdx is -1, this always relayouts, even when the remembered sub equals the
      // previous one.
      subIdx  = subRecs[value];
    }
  }

  int subIdx {
    get { return subRecs[typeRec]; }
    set {
      if(_subIdx == value) return;

      if(!isAct) {
        // Here typeIdx is typeRec, so the choice is stored for the remembered tab.
        subRecs[typeIdx] = value;
        isAct = true;
        return;
      }

      if(_subIdx > -1) {
        Tool.ActComp(true, typeSubss[typeIdx][_subIdx]);
        Tool.ActComp(false, typeSubOnss[typeIdx][_subIdx]);
        StopDragItem();
      } else {
        Tool.ActComp(true, typeSubss[typeIdx]);
      }

      // Turns on the chosen sub's highlight and hides its plain button. All neighbour-page slots
      // are hidden too; they only appear during a drag.
      Tool.ActComp(true, typeSubOnss[typeIdx][value]);
      Tool.ActComp(false,
        typeSubss[typeIdx][value],
        nbItems, nbBgs, nbPriceBgs, nbPriceNums
      );

      // 刷一些数据相关的东西
      subDatas = ShopMgr.i[typeIdx, value];
      // The page is restored from subPagess, and subDivMax is treated as the last page index
      // (UpdBtn hides next at it). The item offset range is [subDivMax * -itemDelta, 0]. Example:
      // page 2 gives itemCurrVal = -1500.
      subPage  = subPagess[typeIdx][value];
      subDivMax = Tool.DivIdx(subDatas.Count, nPerPage);
      itemCurrVal = subPage  * -itemDelta;
      itemMinVal  = subDivMax * -itemDelta;
      // Curr means no neighbour page has been filled yet, so the first LayoutNb fills its content.
      nbType = NbType.Curr;

      LayoutCurr();
      UpdBtn();

      _subIdx = value;
      // The backing field and record are updated only after the layout, which read the new value
      // through the parameter.
      subRecs[typeIdx] = value;

      SoundManager.ClickBtn();
    }
  }

  #endregion

  #region 常量

  /// <summary>
  /// itemH (200) is the horizontal start of a page, and itemDelta (750) is one page width.
  /// itemHalfD and itemEdge set the distance a neighbour page must reach before a release commits
  /// to it.
  /// </summary>
  float itemH;
  float itemUiH;
  float itemDelta;
  float itemHalfD;
  float itemEdge;

  /// <summary>
  /// Set when a release or arrow commits to changing page; DragItem then swaps slot sets once the
  /// threshold is crossed.
  /// </summary>
  bool isSwap;
  ///<summary>页类型</summary>
  public NbType  nbType;
  int subDivMax;
  /// <summary>
  /// Eight items per page, laid out as four columns of two rows by ItemPosi.
  /// </summary>
  int nPerPage;

  #endregion

  #region 公开成员

  public GUITexture   bgB, bgL, bgM, bgR, bgT;

  public GUITexture   close, closeOn;
  public GUITexture   prev, prevOn, prevOver;
  public GUITexture   next, nextOn, nextOver;
  public GUITexture   itemOn;

  /// <summary>
  /// Tab buttons and their highlights, indexed by the TYPE_ constants. Their names are set to the
  /// index so the mouse handlers can parse it back.
  /// </summary>
  public GUITexture[] types;
  public GUITexture[] typeOns;
  public GUITexture[] feedSubs;
  public GUITexture[] feedSubOns;
  public GUITexture[] playSubs;
  public GUITexture[] playSubOns;
  public GUITexture[] dressSubs;
  public GUITexture[] dressSubOns;
  public GUITexture[] paintSubs;
  public GUITexture[] paintSubOns;
  public GUITexture[] yardSubs;
  public GUITexture[] yardSubOns;
  public GUITexture[] boneSubs;
  public GUITexture[] boneSubOns;
  public GUITexture[] houseSubs;
  public GUITexture[] houseSubOns;

  public Texture2D itemBgTt, payBgTt, lockTt, moneyTt, rmbTt, cashTt;
  public Texture2D m_picColorLeaf;
  public Texture2D getBoneTt, getBoneOnTt;
  public Texture2D[] saleOffTts;
  /// <summary>
  /// Built in Start from the per-tab arrays and indexed [tab][sub].
  /// </summary>
  public GUITexture[][] typeSubss;
  public GUITexture[][] typeSubOnss;

  public bool isDragSub;
  /// <summary>
  /// Keyed by the pressed element: the last pointer position, and whether the press has become a
  /// drag.
  /// </summary>
  public KvList<GUIElement, Vector3> subPosis;
  public KvList<GUIElement, bool>    isSubMoves;
  /// <summary>
  /// subDragVal is the distance still to animate; subCurrVal is the logical offset, already
  /// including that pending distance.
  /// </summary>
  public float subDragVal, subCurrVal, subMaxVal, subTime, subSpeed;

  /// <summary>
  /// Two full slot sets: curr is the visible page and nb the neighbour shown while dragging.
  /// SwapItem exchanges them.
  /// </summary>
  public GUITexture[] currItems, currBgs, currLockBgs;
  GUITexture[] currGuiVIPArr;
  public GUITexture[] currPriceBgs;
  public GUIText[] currPriceNums;
  public GUITexture[] nbItems, nbBgs, nbLockBgs;
  GUITexture[] guiVIPArr;
  public GUITexture[] nbPriceBgs;
  public GUIText[] nbPriceNums;
  public GUITexture currBg1, nbBg1;
  public List<ShopItem> subDatas;
  public int subPage;

  public bool isDragItem;
  KvList<GUIElement, Vector3> itemPosis;
  KvList<GUIElement, bool>    isItemMoves;
  /// <summary>
  /// Same scheme as the sub menu, but horizontal: itemDragVal is the remaining distance, and
  /// itemCurrVal the logical offset limited by itemMinVal and 0.
  /// </summary>
  float itemDragVal, itemCurrVal, itemMinVal;
  float itemTime, itemSpeed;

  #endregion

  #region 生命周期

  /// <summary>
  /// Registers the singleton and parents the window under Global.i's transform.
  /// </summary>
  public void Awake() {
    transform.parent = Global.i.transform;
    i = this;
  }

  #region Start

  public void Start() {
    // Fixed layout numbers in game pixels; only itemUiH is converted, for comparison with CompX.
    itemH = 200;
    itemUiH = Tool.PerGameH(itemH);
    itemDelta = 750;
    itemEdge = 280;
    itemHalfD = itemDelta / 2f;

    nPerPage = 8;

    subPosis = new KvList<GUIElement, Vector3>();
    isSubMoves = new KvList<GUIElement, bool>();
    itemPosis = new KvList<GUIElement, Vector3>();
    isItemMoves = new KvList<GUIElement, bool>();

    // Slots are assigned by the TYPE_ constants, so types.Length has to cover TYPE_BONE.
    typeSubss = new GUITexture[types.Length][];
    typeSubss[TYPE_FEED] = feedSubs;
    typeSubss[TYPE_PLAY] = dressSubs;
    typeSubss[TYPE_DRESS] = paintSubs;
    typeSubss[TYPE_PAINT] = yardSubs;
    typeSubss[TYPE_ROOM] = houseSubs;
    typeSubss[TYPE_BONE] = boneSubs;

    typeSubOnss = new GUITexture[typeOns.Length][];
    typeSubOnss[TYPE_FEED] = feedSubOns;
    typeSubOnss[TYPE_PLAY] = dressSubOns;
    typeSubOnss[TYPE_DRESS] = paintSubOns;
    typeSubOnss[TYPE_PAINT] = yardSubOns;
    typeSubOnss[TYPE_ROOM] = houseSubOns;
    typeSubOnss[TYPE_BONE] = boneSubOns;

    // Runs on the first Start only. subRecs starts at zero, so each tab first opens its first
    // sub-list.
    if(!isInit) {
      subRecs = new int[types.Length];
      subMaxVals = new float[types.Length];
      subCurrVals = new float[types.Length];

      subPagess = new int[typeSubss.Length][];
      for(int i = 0; i < typeSubss.Length; i++) {
        int aLen = typeSubss[i].Length;
        subPagess[i] = new int[aLen];
      }
    }

    // 子类型菜单
    ResInfo resBtm = ResInfoMgr.i.GetPic("Scene/ShopRes/Shop/BgB");
    // The background is tiled from texture sizes: bottom at the origin, left above the bottom,
    // middle to the right of left, right after middle, and top above left.
    ResInfo resLft = ResInfoMgr.i.GetPic("Scene/ShopRes/Shop/BgL");
    ResInfo resMid = ResInfoMgr.i.GetPic("Scene/ShopRes/Shop/BgM");
    Tool.InitGuiTt(
      bgB, 0, 0, "Scene/ShopRes/Shop/BgB"
    );
    Tool.InitGuiTt(
      bgL, 0, resBtm.v, "Scene/ShopRes/Shop/BgL"
    );
    Tool.InitGuiTt(
      bgM, resLft.h, resBtm.v, "Scene/ShopRes/Shop/BgM"
    );
    Tool.InitGuiTt(
      bgR, resLft.h+resMid.h, resBtm.v, "Scene/ShopRes/Shop/BgR"
    );
    Tool.InitGuiTt(
      bgT, 0, resBtm.v + resLft.v, "Scene/ShopRes/Shop/BgT"
    );
    Tool.InitGuiTt(
      close, 881, 571, "Scene/ShopRes/Shop/Close"
    );
    Tool.InitGuiTt(
      closeOn, 881, 571, "Scene/ShopRes/Shop/CloseOn"
    );
    Tool.InitGuiTt(
      itemOn, "Scene/ShopRes/Item/hLight"
    );
    Tool.InitGuiTt(
      prev, 160, 326, "Scene/ShopRes/Shop/Prev"
    );
    Tool.InitGuiTt(
      prevOn, 160, 326, "Scene/ShopRes/Shop/Prev"
    );
    Tool.InitGuiTt(
      next, 865, 326, "Scene/ShopRes/Shop/Next"
    );
    Tool.InitGuiTt(
      nextOn, 865, 326, "Scene/ShopRes/Shop/Next"
    );
    // Invisible 100 by 200 hit areas around the arrows; MouseDown and MouseUp treat them the same
    // as the arrows.
    prevOver = Tool.BldGuiTt(130, 276, 100, 200, this);
    nextOver = Tool.BldGuiTt(835, 276, 100, 200, this);
    prev.gameObject.AddComponent<MsgRecvr>();
    next.gameObject.AddComponent<MsgRecvr>();

    for(int i = 0; i < types.Length; i++) {
      var aG = types[i];     var anOn = typeOns[i];
      var aNeedResInfo = ResInfoMgr.i.GetPic("Scene/ShopRes/Shop/Paint");
      var aNeedResInfo_on = ResInfoMgr.i.GetPic("Scene/ShopRes/Shop/PaintOn");
      // Tabs are spaced by the Paint texture width. The wider highlight is shifted left by half
      // the width difference so it stays centred.
      float anX = 46 + aNeedResInfo.h * i;

      aG.name    = i.ToString();       anOn.name = aG.name;
      Tool.InitGuiTt(
        aG, anX, 564.7f,
        Constants.LAYER_TEMP1, "Scene/ShopRes/Shop/Paint"
      );
      Tool.InitGuiTt(
        anOn, anX - (aNeedResInfo_on.h - aNeedResInfo.h) / 2, 554.8f,
        "Scene/ShopRes/Shop/PaintOn"
      );

      var aSubs = typeSubss[i];
      var aSubOns = typeSubOnss[i];
      // Sub buttons stack downward from 460 plus the saved scroll, spaced by the Paint1 height.
      // The plain and highlight layers (TEMP2, TEMP3) tell the mouse handlers which one was hit.
      var aY0 = subCurrVals[i];
      ResInfo needResInfo = ResInfoMgr.i.GetPic("Scene/ShopRes/Shop/Paint1");
      var aD = needResInfo.v;
      for(int j = 0; j < aSubs.Length; j++) {
        var aG2 = aSubs[j];    var anOn2 = aSubOns[j];
        var aY = 460 + aY0 - j * aD;
        aG2.name = j.ToString();
        Tool.InitGuiTt(
          aG2, 34, aY,
          Constants.LAYER_TEMP2, "Scene/ShopRes/Shop/Paint1"
        );
        Tool.InitGuiTt(
          anOn2, 34, aY,
          Constants.LAYER_TEMP3, "Scene/ShopRes/Shop/Paint1On"
        );
      }
      if(!isInit) {
        // Scroll range is (count - 5) * height - 12, clamped to 0, so lists of five or fewer
        // cannot scroll. Example: 7 subs of height 60 give 108.
        subMaxVal = (aSubs.Length - 5) * aD - 12;
        if(subMaxVal < 0) subMaxVal = 0;
        subMaxVals[i] = subMaxVal;
      }
    }

    // 货品
    currItems = new GUITexture[nPerPage];
    // Two sets of eight slots; in each curr array the first entry is the template itself and the
    // other entries are Tool.Inst copies.
    currBgs   = new GUITexture[nPerPage];
    currPriceBgs = new GUITexture[nPerPage];
    currPriceNums = new GUIText[nPerPage];
    currLockBgs = new GUITexture[nPerPage];
    currGuiVIPArr = new GUITexture[nPerPage];
    nbItems = new GUITexture[nPerPage];
    nbBgs   = new GUITexture[nPerPage];
    nbPriceBgs = new GUITexture[nPerPage];
    nbPriceNums = new GUIText[nPerPage];
    nbLockBgs = new GUITexture[nPerPage];
    guiVIPArr = new GUITexture[nPerPage];
    var aTmpl = Store.i.GetIcon(this, Constants.LAYER_ITEM);
    var tmpl0 = Tool.BldGuiTt(itemBgTt, this, Constants.LAYER_BG, "Scene/ShopRes/Item/bg");
    var tmpl1 = Tool.BldGuiTt(rmbTt, this, Constants.LAYER_BG, "Scene/ShopRes/Item/rmbS");
    var tmpl2 = FontTool.GetGUITextWhiteMatCR(this, Constants.LAYER_BG);
    var tmpl7 = Tool.BldGuiTt(lockTt, this, Constants.LAYER_BG, "Scene/SettleUI/Res/lock");
    var tmpl8 = Tool.BldGuiTt(ResRef.i.vipLvs(0), this, Constants.LAYER_BG, "Scene/ShopRes/Shop/vip_1");
    aTmpl.gameObject.AddComponent<MsgRecvr>();
    currItems[0] = aTmpl;
    currBgs[0] = tmpl0;
    currPriceBgs[0] = tmpl1;
    currGuiVIPArr[0] = tmpl8;
    currPriceNums[0] = tmpl2;
    currLockBgs[0] = tmpl7;
    nbItems[0] = Tool.Inst(aTmpl);
    nbBgs[0] = Tool.Inst(tmpl0);
    nbPriceBgs[0] = Tool.Inst(tmpl1);
    nbPriceNums[0] = Tool.Inst(tmpl2);
    nbLockBgs[0] = Tool.Inst(tmpl7);
    guiVIPArr[0] = Tool.Inst(tmpl8);
    for(int i = 1; i < nPerPage; i++) {
      currItems[i] = Tool.Inst(aTmpl);
      currBgs[i] = Tool.Inst(tmpl0);
      currPriceBgs[i] = Tool.Inst(tmpl1);
      currPriceNums[i] = Tool.Inst(tmpl2);
      currLockBgs[i] = Tool.Inst(tmpl7);
      currGuiVIPArr[i] = Tool.Inst(tmpl8);
      nbItems[i] = Tool.Inst(aTmpl);
      nbBgs[i] = Tool.Inst(tmpl0);
      nbPriceBgs[i] = Tool.Inst(tmpl1);
      nbPriceNums[i] = Tool.Inst(tmpl2);
      nbLockBgs[i] = Tool.Inst(tmpl7);
      guiVIPArr[i] = Tool.Inst(tmpl8);
    }

    // The sale badge is shown at 90% of its texture size.
    saleOff = Tool.BldGuiTt(saleOffTts[0], 825, 465, this);
    Tool.GuiTtPxHV(saleOff,
      saleOff.pixelInset.width * 0.9f,
      saleOff.pixelInset.height * 0.9f
    );

    getBone = Tool.BldGuiTt(getBoneTt, 816, 16, this);

    head = Tool.BldGuiTt(28, 23, 57, 57, this);

    saleOff.name = "saleOff";
    getBone.name = "getBone";
    head.name = "head";

    // A placeholder portrait chosen by NPC id or gender, replaced once UpdHead receives a texture.
    if(DataFactory.MyUserNId == Constants.NPC_NID)
      head.texture = ResRef.i.npcIcon;
    else if(DataFactory.MyUserData.IsBoy)
      head.texture = ResRef.i.boyIcon;
    else
      head.texture = ResRef.i.girlIcon;

    rmbTx = FontTool.GetGUITextWhiteMatCL(this, 470, 47);    rmbTx.name = "rmbTx";
    moneyTx = FontTool.GetGUITextWhiteMatCL(this, 219, 47);  moneyTx.name = "moneyTx";

    guiVIPVal     = Tool.BldGuiTt(picVIPVal, 570, 30, this, "Scene/ShopRes/Item/vip_user_icon");
    Tool.GuiTtPxHV(guiVIPVal, guiVIPVal.pixelInset.width * 1.3f, guiVIPVal.pixelInset.height * 1.3f);

    txtVIPVal     = GameUtils.GetGUIText(this.transform, "txtVIPVal", CustomColor.COLOR_WHITE, TextAnchor.MiddleLeft, 640, 47);

    guiColorLeaf = Tool.BldGuiTt(picColorLeaf, 780, 30, this, "Scene/ShopRes/Item/vip_user_icon");
    Tool.GuiTtPxHV(guiColorLeaf, guiColorLeaf.pixelInset.width * 1.3f, guiColorLeaf.pixelInset.height * 1.3f);

    txtColorLeaf = GameUtils.GetGUIText(this.transform, "txtVIPVal", CustomColor.COLOR_WHITE, TextAnchor.MiddleLeft, 870, 47);

    // Must run after the slot arrays exist; currBg1 and nbBg1 are the reference points for all
    // page position checks.
    UpdBg1();
    UpdMoney();
    UpdVipLv();
    UpdHead(HeadImgManager.MyImgData.HeadTt);

    // 深度调整
    Tool.DepthComp(19000,
      bgM, currBgs, currItems, currPriceBgs, currPriceNums, currLockBgs, currGuiVIPArr,
      nbBgs, nbItems, nbPriceBgs, nbPriceNums, nbLockBgs, guiVIPArr, itemOn,
      bgR, bgL, feedSubs, feedSubOns, playSubs, playSubOns,
      dressSubs, dressSubOns, paintSubs, paintSubOns,
      houseSubs, houseSubOns, yardSubs, yardSubOns,
      boneSubs, boneSubOns,
      prevOver, nextOver, prev, prevOn, next, nextOn,
      bgT, types, typeOns,
      bgB, saleOff, close, closeOn, getBone,
      rmbTx, moneyTx, head, guiVIPVal, txtVIPVal,
      guiColorLeaf, txtColorLeaf
    );

    // The window starts hidden, with _typeIdx and _subIdx at -1. PostStart then replays any
    // recorded request.
    _Unact();
    isInit = true;
    PostStart();
  }
  void PostStart() {
    // With no recorded request (0), the loaded window stays hidden.
    switch(startFlag) {
    case 1:
      isAct = true;
      break;
    case 2:
      typeIdx = flag2Idx;
      break;
    case 3:
      subIdx = flag3Idx;
      break;
    case 4:
      _ActPage(flag4Type, flag4Sub);
      break;
    case 5:
      _ActPage(flag5Type, flag5Sub, flag5Page);
      break;
    default:
      break;
    }

    // Clears the request so a later load without a new Act call does not replay it.
    startFlag = 0;
    flag2Idx = 0;
    flag3Idx = 0;
    flag4Type = 0;
    flag4Sub = 0;
    flag5Type = 0;
    flag5Sub = 0;
    flag5Page = 0;
  }
  /// <summary>
  /// After ActComp switches everything under the window off, the GameObject itself is switched back
  /// on, and both shown indices are reset to -1.
  /// </summary>
  void _Unact() {
    Tool.ActComp(false, this);
    gameObject.active = true;

    _typeIdx = -1;
    _subIdx  = -1;
  }

  #endregion

  /// <summary>
  /// Drives the drag and snap animations, one SmoothDamp step per frame.
  /// </summary>
  public void Update() {
    if(isDragSub)  DragSub();
    if(isDragItem) DragItem();
  }

  #endregion

  #region GUI处理

  /// <summary>
  /// Presses only record state and show pressed images; every selection happens in MouseUp.
  /// Elements are told apart by identity and layer: TEMP1 for tabs, TEMP2, TEMP3 or bgL for the sub
  /// menu, and ITEM or BG for the item area.
  /// </summary>
  public override void MouseDown(GUIElement guiE, Vector3 posi) {
    if(guiE == close) {
      Tool.ActComp(true, closeOn);
      return;
    }

    if(guiE.gameObject.layer == Constants.LAYER_TEMP1) {
      int anIdx = int.Parse(guiE.name);
      Tool.ActComp(true, typeOns[anIdx]);
      return;
    }

    bool isSubOff = guiE.gameObject.layer == Constants.LAYER_TEMP2;
    if(
        guiE.gameObject.layer == Constants.LAYER_TEMP3
        || isSubOff
        || guiE == bgL
    ) {
      subPosis.Add(guiE, posi);
      isSubMoves.Add(guiE, false);

      if(isSubOff) {
        Tool.ActComp(true, typeSubOnss[typeIdx][int.Parse(guiE.name)]);
      }

      return;
    }

    bool isItem = guiE.gameObject.layer == Constants.LAYER_ITEM;
    if(isItem || guiE.gameObject.layer == Constants.LAYER_BG) {
      itemPosis.Add(guiE, posi);
      isItemMoves.Add(guiE, false);
      // A new press cancels any page swap still waiting from an earlier release.
      isSwap = false;

      if(isItem) {
        // The highlight moves to the background slot with the same name, which is the item's sId.
        var aBg = GetItemBg(guiE.name);
        Tool.CompXY(itemOn, Tool.CompX(aBg), Tool.CompY(aBg));
        Tool.ActComp(true, itemOn);
      }

      return;
    }

    // Arrow press feedback is ignored while items are animating.
    if(guiE == prevOver || guiE == prev) {
      if(!isDragItem) {
        Tool.ActComp(true, prevOn);
        Tool.ActComp(false, prev);
      }
      return;
    }
    if(guiE == nextOver || guiE == next) {
      if(!isDragItem) {
        Tool.ActComp(true, nextOn);
        Tool.ActComp(false, next);
      }
      return;
    }

    if(guiE == getBone) {
      getBone.texture = getBoneOnTt;
      SoundManager.ClickBtn();
      return;
    }
  }
  public override void MouseMove(GUIElement guiE, Vector3 posi) {
    bool isSubOff = guiE.gameObject.layer == Constants.LAYER_TEMP2;
    if(
        guiE.gameObject.layer == Constants.LAYER_TEMP3
        || isSubOff
        || guiE == bgL
    ) {
      // The sub menu scrolls on Y. A press becomes a drag only after moving Cons.moveV; after
      // that, every move counts.
      float anX = posi.y - subPosis[guiE].y;
      if(!isSubMoves[guiE] && Mathf.Abs(anX) < Cons.moveV)
        return;

      // The pixel distance is converted to UI units and added to both the remaining animation and
      // the logical offset. Overscroll of up to 99 beyond the range is allowed while dragging.
      anX = Tool.UnPxV(anX);
      subDragVal += anX;
      subCurrVal += anX;
      ValidSubVal(99f);
      subTime = 0.1f;
      isDragSub = true;
      subPosis[guiE] = posi;
      isSubMoves[guiE] = true;

      if(isSubOff) {
        Tool.ActComp(false, typeSubOnss[typeIdx][int.Parse(guiE.name)]);
      }

      return;
    }

    bool isItem = guiE.gameObject.layer == Constants.LAYER_ITEM;
    if(isItem || guiE.gameObject.layer == Constants.LAYER_BG) {
      // Items can only be dragged when the first slot of the current page is shown, which means
      // the page is not empty.
      if(!Tool.CompAct(currBg1)) return;

      float anX = posi.x - itemPosis[guiE].x;
      if(!isItemMoves[guiE] && Mathf.Abs(anX) < Cons.moveH)
        return;

      anX = Tool.UnPxH(anX);
      itemDragVal += anX;
      itemCurrVal += anX;
      // Overscroll of up to 168 is allowed while dragging; releasing clamps back with a margin of
      // 0.
      ValidItemVal(168f);
      itemTime = 0.1f;
      isDragItem = true;
      itemPosis[guiE] = posi;
      isItemMoves[guiE] = true;

      if(isItem) {
        Tool.ActComp(false, itemOn);
      }

      return;
    }
  }
  public override void MouseUp(GUIElement guiE, Vector3 posi) {
    if(guiE == close) {
      isAct = false;
      TaskManager.OptFunc((int)EiFunc.ShopUiCloseTask);
      return;
    }

    if(guiE.gameObject.layer == Constants.LAYER_TEMP1) {
      int anIdx = int.Parse(guiE.name);
      // The bone tab ignores clicks while SwithPlat.IsShowBoneView is true.
      if(anIdx == TYPE_BONE && SwithPlat.IsShowBoneView()) // 该类型已经被禁止
      {} else {
        typeIdx = anIdx;
      }
      return;
    }

    bool isSubOff = guiE.gameObject.layer == Constants.LAYER_TEMP2;
    if(
        guiE.gameObject.layer == Constants.LAYER_TEMP3
        || isSubOff
        || guiE == bgL
    ) {
      float anX = Mathf.Abs(posi.y - subPosis[guiE].y);
      // Applies the last bit of movement between the final move event and the release.
      if(anX > Cons.moveV || isSubMoves[guiE] && anX > 0f) {
        MouseMove(guiE, posi);
      }
      subPosis.Del(guiE);
      // When Del returns true, the release ends the gesture without selecting; the menu only
      // springs back if it is outside its range.
      if(isSubMoves.Del(guiE)) {
        if(ValidSubVal(0f)) {
          subTime = 0.2f;
          isDragSub = true;
        }
        return;
      }

      if(isSubOff) {
        subIdx = int.Parse(guiE.name);
      }

      return;
    }

    bool isItem = guiE.gameObject.layer == Constants.LAYER_ITEM;
    if(isItem || guiE.gameObject.layer == Constants.LAYER_BG) {
      float anX = Mathf.Abs(posi.x - itemPosis[guiE].x);
      if(anX > Cons.moveH || isItemMoves[guiE] && anX > 0f) {
        MouseMove(guiE, posi);
      }
      itemPosis.Del(guiE);
      if(isItemMoves.Del(guiE)) {
        if(Tool.CompAct(nbBg1)) {
          float nbY = Tool.GuiEH(nbBg1); float aDelta;
          // Commits to the neighbour page when it is close enough. For next: nbY - 375 < 480, i.e.
          // nbY < 855. For prev: nbY + 375 > -80. Example: next at 800 gives aDelta = 200 - 800 =
          // -600, with isSwap set. Otherwise the current page snaps back to itemH.
          if(
              nbType == NbType.Next && nbY - itemHalfD < itemH + itemEdge
              || nbType == NbType.Prev && nbY + itemHalfD > itemH - itemEdge
          ) {
            aDelta = itemH - nbY;
            isSwap = true;
            SoundManager.Instance.PlaySound("chg_page");
          } else {
            aDelta = itemH - Tool.GuiEH(currBg1);
          }
          UpdItemDragVal(aDelta);
          itemTime = 0.16f;
          isDragItem = true;
        } else if(ValidItemVal(0)) {
          itemTime = 0.16f;
          isDragItem = true;
        }
        return;
      }

      if(isItem) {
        // A tap on an item looks up its data by sId (the element name) and opens the buy
        // confirmation with its icon.
        var it = ShopMgr.i[guiE.name];
        var aTt = (guiE as GUITexture).texture;
        Tool.ActComp(false, itemOn);
        ConfirmUi.iLayout(ConfirmType.Buy, it, aTt);
      }

      return;
    }

    if(guiE == prevOver || guiE == prev) {
      // The arrow acts only if its pressed image is on, meaning the press started on it and not
      // during a drag.
      if(Tool.CompAct(prevOn)) {
        Tool.ActComp(true, prev);
        Tool.ActComp(false, prevOn);
        // A positive delta moves items right, bringing the previous page in; a negative delta
        // brings the next page in.
        TurnPage(itemDelta);
      }
      return;
    }
    if(guiE == nextOver || guiE == next) {
      if(Tool.CompAct(nextOn)) {
        Tool.ActComp(true, next);
        Tool.ActComp(false, nextOn);
        TurnPage(- itemDelta);
      }
      return;
    }

    if(guiE == getBone) {
      getBone.texture = getBoneTt;
      Native.i.GetFreeBone(null);
      return;
    }
  }

  #endregion

  #region 类型滑块相关

  void DragSub() {
    float anAbs = Mathf.Abs(subDragVal);
    if(anAbs < 1f) {
      StopDragSub();
      return;
    }

    // SmoothDamp from 0 toward the remaining distance gives this frame's step, which is taken off
    // the remainder. Animation stops once less than one unit remains.
    var aV = Mathf.SmoothDamp(0, subDragVal, ref subSpeed, subTime);
    subDragVal -= aV;
    foreach(var it in typeSubss[typeIdx]) {
      Tool.GuiEDeltaV(it, aV);
    }
    foreach(var it in typeSubOnss[typeIdx]) {
      Tool.GuiEDeltaV(it, aV);
    }
  }
  /// <summary>
  /// Takes the undelivered remainder off the logical offset so it matches where the buttons
  /// actually are, then saves it for the tab.
  /// </summary>
  void StopDragSub() {
    isDragSub = false;
    subSpeed = 0;
    subCurrVal -= subDragVal;
    subDragVal = 0;
    subCurrVals[typeIdx] = subCurrVal;
  }

  /// <summary>
  /// Clamps subCurrVal into [-delta, subMaxVal + delta] and moves the animation target by the same
  /// amount; returns true if it clamped. Example: max 108, delta 0, offset 150 gives subDragVal -42
  /// and offset 108.
  /// </summary>
  bool ValidSubVal(float delta) {
    float aMin = 0f - delta, aMax = subMaxVal + delta;
    if(subCurrVal < aMin) {
      subDragVal += aMin - subCurrVal;
      subCurrVal = aMin;
      return true;
    }
    if(aMax < subCurrVal) {
      subDragVal -= subCurrVal - aMax;
      subCurrVal = aMax;
      return true;
    }
    return false;
  }

  #endregion

  #region 货品相关

  void LayoutCurr() {
    // The page starts at item nPerPage * subPage; slots past the end of the data are hidden.
    int anI0 = nPerPage * subPage;
    for(int i = 0; i < nPerPage; i++) {
      var anItem = currItems[i]; var aBg = currBgs[i];
      var aPBg = currPriceBgs[i]; var aPNum = currPriceNums[i];
      var aLockBg = currLockBgs[i]; var aGuiVIP = currGuiVIPArr[i];
      int anI = anI0 + i;
      ShopItem anIt = anI < subDatas.Count ? subDatas[anI] : null;
      if(anIt == null) {
        Tool.ActComp(false, anItem, aBg, aPBg, aPNum, aLockBg, aGuiVIP);
      } else {
        ItemCont(anItem, aBg, aPBg, aPNum, aLockBg, aGuiVIP, anIt);
        ItemPosi(anItem, aBg, aPBg, aPNum, aLockBg, aGuiVIP, anIt, i, itemH);
      }
    }
  }
  /// <summary>
  /// Places the page after (Next) or before (Prev) the current one, one itemDelta away from
  /// currBg1, and returns if that page does not exist. When nbType already equals type, only
  /// positions are refreshed, up to the first empty slot; otherwise the content is filled as well.
  /// DragItem calls this every frame.
  /// </summary>
  void LayoutNb(NbType type) {
    int aDir = type == NbType.Next ? 1 : -1;
    int anI0 = nPerPage * (subPage + aDir);
    if(anI0 < 0 || anI0 >= subDatas.Count) return;
    float aDelta = Tool.GuiEH(currBg1) + aDir * itemDelta;
    for(int i = 0; i < nPerPage; i++) {
      var anItem = nbItems[i]; var aBg = nbBgs[i];
      var aPBg = nbPriceBgs[i]; var aPNum = nbPriceNums[i];
      var aLockBg = nbLockBgs[i]; var aGuiVIP = guiVIPArr[i];
      int anI = anI0 + i;

      ShopItem anIt = anI < subDatas.Count ? subDatas[anI] : null;
      if(nbType == type) {
        if(anIt == null) break;
      } else {
        if(anIt == null) {
          Tool.ActComp(false, anItem, aBg, aPBg, aPNum, aLockBg, aGuiVIP);
          continue;
        }
        anIt = subDatas[anI];
        ItemCont(anItem, aBg, aPBg, aPNum, aLockBg, aGuiVIP, anIt);
      }
      ItemPosi(anItem, aBg, aPBg, aPNum, aLockBg, aGuiVIP, anIt, i, aDelta);
    }
    nbType = type;
  }

  void ItemCont(
      GUITexture item, GUITexture itemBg
      , GUITexture priceBg, GUIText priceNum
      , GUITexture lockBg, GUITexture guiVIP
      , ShopItem data
  ) {
    // Elements are named by sId so GetItemBg and the ShopMgr lookup in MouseUp can find them. The
    // icon texture is set later by the GetIconTt callback.
    item.name = data.sId;
    Store.i.GetIconTt(data.std.iconId, (aPath, aTtObj, aParam1) => {
      item.texture = aTtObj as Texture;
    }, null);
    itemBg.name = data.sId; itemBg.texture = itemBgTt;
    priceBg.name = data.sId + "price";
    // The price icon is colour leaf, cash or game money. Pay items then override both the
    // background and the price icon.
    if(data.m_nBuyType == ShopMgr.BUY_TYPE.COLOR_LEAF_BUY) {
      priceBg.texture = m_picColorLeaf;
    } else {
      priceBg.texture = data.isCash ? rmbTt : moneyTt;
    }
    priceNum.name = data.sId + data.sPrice; priceNum.text = data.sPrice;

    if(PayAction.IsPayItem(data)) {
      itemBg.texture = payBgTt;
      priceBg.texture = cashTt;
    }

    Tool.ActComp(true, item, itemBg, priceBg, priceNum, guiVIP);
    // The lock shows when the item's level or VIP requirement is above the user's.
    Tool.ActComp(data.std.lvl > DataFactory.MyUserData.level || data.std.vip > DataFactory.MyUserData.vipLvl, lockBg);
   
    Tool.ActComp(data.std.vip > 0, guiVIP);
    guiVIP.texture = ResRef.i.vipLvs(data.std.vip);
  }
  void ItemPosi(
      GUITexture item, GUITexture itemBg
      , GUITexture priceBg, GUIText priceNum
      , GUITexture lockBg, GUITexture guiVIP
      , ShopItem data, int idx, float initH
  ) {
    // Slots pair into columns: an even idx sits at 85 * idx on the top row (360), and the
    // following odd idx moves back to the same x on the bottom row (200). Example: idx 5 gives 425
    // - 85 + 200 = 540, at y 200.
    float anX = 85 * idx;
    float anY;
    if(Tool.IsOdd(idx)) {
      anX -= 85;
      anY = 200;
    } else {
      anY = 360;
    }
    anX += initH;
    Tool.GuiEHV(item, anX + 10, anY + 10);
    Tool.GuiEHV(itemBg, anX, anY);
    Tool.GuiEHV(priceBg, anX, anY - 5);
    Tool.GuiEHV(priceNum, anX + 134, anY + 14);
    Tool.GuiEHV(lockBg, anX + 90, anY + 90);
    Tool.GuiEHV(guiVIP, anX, anY + 120);
    Global.i.ScaleIcon(item, data.std.iconScale);
  }

  /// <summary>
  /// Searches the visible slots, then the neighbour slots; returns null if neither has a match.
  /// </summary>
  GUITexture GetItemBg(string id) {
    var ret = GetItemBg(id, currBgs);
    if(ret == null) ret = GetItemBg(id, nbBgs);
    return ret;
  }
  GUITexture GetItemBg(string id, GUITexture[] bgs) {
    foreach(var it in bgs) if(it.name == id) return it;
    return null;
  }

  void DragItem() {
    float anAbs = Mathf.Abs(itemDragVal);
    if(anAbs < 1) {
      StopDragItem();
      return;
    }

    var aV = Mathf.SmoothDamp(0, itemDragVal, ref itemSpeed, itemTime);
    itemDragVal -= aV;
    for(int i = 0; i < nPerPage; i++) {
      var anItem = currItems[i];
      // Filled slots come first, so the loop stops at the first inactive one.
      if(anItem == null || !Tool.CompAct(anItem)) break;
      Tool.GuiEDeltaH(anItem, aV);
      Tool.GuiEDeltaH(currBgs[i], aV);
      Tool.GuiEDeltaH(currPriceBgs[i], aV);
      Tool.GuiEDeltaH(currPriceNums[i], aV);
      Tool.GuiEDeltaH(currLockBgs[i], aV);
      Tool.GuiEDeltaH(currGuiVIPArr[i], aV);
    }

    // If the current page has moved left of its start, the next page is shown; otherwise the
    // previous one.
    bool isNext = Tool.CompX(currBg1) < itemUiH;
    LayoutNb(isNext ? NbType.Next : NbType.Prev);
    if(isSwap) {
      float nbY = Tool.GuiEH(nbBg1);
      if(
          nbType == NbType.Next && nbY - itemHalfD < itemH + itemEdge
      ) {
        // Past the threshold the page index moves and the slot sets swap. An index beyond
        // subDivMax or below 0 is clamped back, with no swap.
        subPage ++;
        if(subPage <= subDivMax) SwapItem(NbType.Prev);
        else subPage = subDivMax;
      }
      if(
          isSwap && nbType == NbType.Prev && nbY + itemHalfD > itemH - itemEdge
      ) {
        subPage --;
        if(subPage > -1) {
          SwapItem(NbType.Next);
        } else subPage = 0;
      }
    }
  }
  void StopDragItem() {
    isDragItem = false;
    itemSpeed = 0;
    itemCurrVal -= itemDragVal;
    itemDragVal = 0;
  }

  /// <summary>
  /// Swaps every curr and nb array reference, so the neighbour page becomes current without any
  /// relayout. nbType is set to the opposite side, where the old current page already sits filled,
  /// so LayoutNb will not refill it.
  /// </summary>
  void SwapItem(NbType type) {
    var aL = currItems;      currItems    = nbItems;

    nbItems = aL;     aL = currBgs;       currBgs      = nbBgs;
    nbBgs   = aL;     aL = currPriceBgs;  currPriceBgs = nbPriceBgs;
    nbPriceBgs = aL;  var aL2 = currPriceNums;    currPriceNums= nbPriceNums;
    nbPriceNums = aL2;  aL = currLockBgs; currLockBgs  = nbLockBgs;
    nbLockBgs = aL;  aL = currGuiVIPArr ;     currGuiVIPArr= guiVIPArr;
    guiVIPArr = aL;
    UpdBg1();
    UpdBtn();
    subPagess[typeIdx][subIdx] = subPage;
    nbType = type;
    isSwap = false;
  }

  void UpdBg1() {
    currBg1 = currBgs[0];
    nbBg1 = nbBgs[0];
  }
  void UpdBtn() {
    // Hides prev on the first page and next on the last (subDivMax).
    Tool.ActComp(subPage != 0, prev, prevOver);
    Tool.ActComp(subPage != subDivMax, next, nextOver);
  }

  /// <summary>
  /// Same clamp as ValidSubVal, over [itemMinVal - delta, delta]; itemMinVal is zero or negative.
  /// </summary>
  bool ValidItemVal(float delta) {
    float aMin = itemMinVal - delta, aMax = 0f + delta;
    if(itemCurrVal < aMin) {
      itemDragVal += aMin - itemCurrVal;
      itemCurrVal = aMin;
      return true;
    }
    if(aMax < itemCurrVal) {
      itemDragVal -= itemCurrVal - aMax;
      itemCurrVal = aMax;
      return true;
    }
    return false;
  }

  void TurnPage(float delta) {
    // Target is currBg1 moved back to itemH, plus one page. Example: with currBg1 at 200 and delta
    // -750, the distance is -750.
    float aV = itemH - Tool.GuiEH(currBg1) + delta;
    UpdItemDragVal(aV);
    isSwap = true;
    itemTime = 0.16f;
    isDragItem = true;

    SoundManager.Instance.PlaySound("chg_page");
  }

  void UpdItemDragVal(float val) {
    // Removes the old undelivered remainder from the logical offset before adding the new one, so
    // itemCurrVal stays consistent.
    itemCurrVal -= itemDragVal;   itemDragVal = val;
    itemCurrVal += itemDragVal;
  }

  #endregion

  #region 账户数据相关

  void UpdMoney() {
    moneyTx.text = DataFactory.MyUserData.sGameMoney;
    rmbTx.text = DataFactory.MyUserData.sRMBMoney;
    txtColorLeaf.text = DataFactory.MyUserData.m_nLeaf.ToString();
  }
  void UpdVipLv() {
    txtVIPVal.text = DataFactory.MyUserData.vipVal.ToString() + " P";
    // The sale badge texture is indexed directly by the user's VIP level.
    saleOff.texture = saleOffTts[DataFactory.MyUserData.vipLvl];
  }
  void UpdHead(Texture2D tt) {
    // A null portrait is logged, and the current head texture is left unchanged.
    if(tt == null) {
      Debug.LogWarning("[ShopUi.UpdHead] My portrait texture is null.");
      return;
    }
    head.texture = tt;
  }

  #endregion

  #region 私有函数

  void _ActPage(int type, int sub) {
    typeIdx = type;
    subIdx = sub;
  }
  void _ActPage(int type, int sub, int page) {
    // Writes the page first so the subIdx setter lays out that page.
    subPagess[type][sub] = page;
    typeIdx = type;
    subIdx = sub;
  }

  #endregion

  #region GC体系

  /// <summary>
  /// Created in Start rather than assigned in the scene.
  /// </summary>
  GUITexture saleOff, getBone;
  GUIText    rmbTx, moneyTx;
  GUITexture head;

  //VIP部分
  public Texture2D  picVIPVal;
  GUITexture guiVIPVal;
  GUIText    txtVIPVal;

  //彩叶部分
  public Texture2D  picColorLeaf;
  GUITexture guiColorLeaf;
  GUIText txtColorLeaf;

  /// <summary>
  /// Destroys the window through Tool.Destroy and clears isLoadLv so the next Act requests the
  /// level again.
  /// </summary>
  void Gc() {
    Tool.Destroy(this);
    Tool.MemoryUpDeep();
    isLoadLv = false;
  }

  #endregion
}
