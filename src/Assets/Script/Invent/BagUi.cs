/*
 * Drives the bag window: a tabbed, two-column scrolling grid of inventory items whose widgets are
 * built from BagMgr data and kept in per-tab dictionaries keyed by item key. Setting isAct opens
 * or closes the window, and setting typeIdx hides the old tab's widgets, resets its mode, then
 * shows or builds the new tab's widgets. MouseDown, MouseMove and MouseUp share per-element press
 * state (dragPosis, isMoves, tarDatas, ban flags). That state decides whether a gesture is a tap,
 * a vertical scroll, or a horizontal drag that carries an item out of the bag. Scrolling is
 * animated in Update through StartDrag. Deletions arriving during an item drag are deferred until
 * the drag ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class BagUi : MouseUi
{
  /// <summary>
  /// Tab indices. The per-tab arrays built in Start hold five slots, so only FEED through GIFT
  /// index them.
  /// </summary>
  public const int FEED  = 0;
  public const int PLAY  = 1;
  public const int DRESS = 2;
  public const int PAINT = 3;
  public const int GIFT = 4;
  public const int BONE = 5;
  public const int PROP = 6;

  /// <summary>
  /// First tab index that gets no right flag, close button or sale button. The typeIdx setter shows
  /// those only for smaller indices.
  /// </summary>
  public const int HOUSE = 4;


	public Texture2D[] picBgTs;
	public Texture2D   picBgM, picBgB;
	public Texture2D   picFlagL, picFlagR;
	public Texture2D   picClose, picCloseOn;


	GUIText[]    txtBgTtls;
	GUITexture[] bgTs;
	GUITexture   bgM, bgB;
	GUITexture   flagL, flagR;
	GUITexture   close, closeOn;
  GUITexture   sale, next;

  public Texture2D itemBgTt;
  public Texture2D delTt, delOnTt;
  public Texture2D numBarTt, numBgTt, hLightTt;
  public Texture2D moneyTt, rmbTt;
  public Texture2D saleTt, saleOnTt;
  public Texture2D nextTt, nextOnTt;

	/// <summary>
	/// Singleton, assigned in Awake.
	/// </summary>
	public static BagUi i;


  /// <summary>
  /// Last selected tab. The typeIdx getter returns it, and opening the bag reselects it.
  /// </summary>
  int typeRec = 0;

	/// <summary>
	/// Per-tab widget maps, indexed [0][tab][item key]. The outer dimension always has length one.
	/// </summary>
	public Dictionary<string, GUITexture>[][]
	itemsss, itemBgsss, itemDelsss,
	numBarsss, numBarBgsss,
  priceBgsss,
  hLightsss;

	public Dictionary<string, GUIText>[][]
	numTxsss, priceNumsss;

  /// <summary>
  /// Draw depths, filled in Start as a chain 0.01 apart above the main background.
  /// </summary>
  float itemD, itemBgD, itemDelD;
  float numBarD, numBarBgD, numTxD;
  float priceBgD, priceNumD, hLightD;

  /// <summary>
  /// Pixel width of a full count bar, taken from the last bar background built.
  /// </summary>
  float numBarLen;

	/// <summary>
	/// Copy of an icon that follows the mouse while a DRESS or PAINT item is dragged out.
	/// </summary>
	GUITexture dragItem;

  /// <summary>
  /// Per-pressed-element state. It is added on MouseDown and removed on MouseUp.
  /// </summary>
  public KvList<GUIElement,  Vector3>    dragPosis;
  public KvList<GUIElement,  bool>       isMoves;
  public KvList<GUIElement,  BagItem>    tarDatas;
  public KvList<GUIElement,  bool>       isRoomBans, isYardBans;

  /// <summary>
  /// Per-tab list offset, shifted by every animated scroll step and used by AddItem and LayoutType
  /// as the grid origin.
  /// </summary>
  float[] currListVs;
  /// <summary>
  /// Scroll position per tab and the current tab's copy. The current copy is stored back in
  /// StopDrag.
  /// </summary>
  float[] currDragVals;
  float   currDragVal;
  /// <summary>
  /// Furthest scroll allowed per tab, grown by AddItem and LayoutType.
  /// </summary>
  float[] maxDragVals;
  float   maxDragVal;
  /// <summary>
  /// Scroll distance still to animate. StartDrag eats into it each frame.
  /// </summary>
  float   dragVal;
  bool    isDrag;
  float   dragTime;
  float   dragSpeed = 0f;

  /// <summary>
  /// One deletion held back while an item is dragged. A later DelItem during the same drag replaces
  /// it.
  /// </summary>
  public BagItem cacheDelData;


  /// <summary>
  /// Delete mode, toggled by pressing the sale button. Newly built delete buttons stay hidden
  /// unless it is set.
  /// </summary>
  bool isDel = false;

	bool _isAct;
  public bool isAct
  {
    get { return _isAct; }
    set
    {
      // Repeated assignments do nothing, so the close sequence and the sound run once per change.
      if (_isAct == value)
      {
        return;
      }

      _isAct = value;

      if (value)
      {
        RMenuUi.i.isAct = true;
        Tool.ActComp(true,  bgM, bgB);

        // _isAct is already true here, so the typeIdx setter takes its active branch instead of
        // assigning isAct again and recursing. After _Unact, _typeIdx is -1, so the remembered tab
        // is rebuilt even if it is the same one.
        typeIdx = typeRec;
      }
      else
      {
        // _Unact clears _typeIdx first. Reset then reads typeIdx, which still returns typeRec, to
        // tear down the mode of the last tab. Placement and sale changes are committed only after
        // the UI is reset.
        _Unact();
        Reset();
        BagMgr.i.CommitPlace();
        BagMgr.i.CommitSale();
        TaskManager.OptFunc(Opt.TASK.CloseBag);
      }

			SoundManager.ClickBtn();
    }
  }

  public string[] TXT_BTN_BAG_ARR;

  int _typeIdx;
  public int typeIdx
  {
    // Returns typeRec, not _typeIdx. Inside the setter typeRec keeps the old tab until the end, so
    // Reset there acts on the tab being left.
    get { return typeRec; }
    set
    {
      if (_typeIdx == value)
      {
        return;
      }

      // While the bag is closed, the tab is only remembered. Opening it re-enters this setter with
      // isAct true.
      if (!isAct)
      {
        typeRec = value;
        isAct = true;
        return;
      }


      var items    = itemsss   [0][value];
      var itemBgs  = itemBgsss [0][value];
      var itemDels = itemDelsss[0][value];

      var numBars = numBarsss  [0][value];
      var numBarBgs = numBarBgsss[0][value];
      var numTxs = numTxsss      [0][value];

      var priceBgs = priceBgsss  [0][value];
      var priceNums = priceNumsss[0][value];

      var hLights = hLightsss[0][value];

      var datas = BagMgr.i.GetData(value);


      // -1 means no tab is shown, right after opening, so there is nothing to hide or reset.
      if (_typeIdx > -1)
      {
        Tool.ActComp(false,
          flagL, flagR, sale, next, close,
          bgTs  [_typeIdx],
          txtBgTtls[_typeIdx],
          itemsss   [0][_typeIdx], itemBgsss [0][_typeIdx], itemDelsss[0][_typeIdx],
          numBarsss [0][_typeIdx], numBarBgsss [0][_typeIdx], numTxsss [0][_typeIdx],
          priceBgsss[0][_typeIdx], priceNumsss[0][_typeIdx],
          hLightsss [0][_typeIdx]);

        // Runs before typeRec changes, so StopDrag saves the scroll of the old tab and
        // SwitchPrevType undoes the old tab's mode, such as dropping the GIFT widgets.
        Reset();
      }


      Tool.ActComp(true, bgTs[value], txtBgTtls[value]);

      if (value == DRESS)
      {
        Tool.ActComp(true, flagL, next);
      }

      if (value < HOUSE)
      {
        Tool.ActComp(true, flagR, close);

        if (Global.i.IsMyRoom)
        {
          Tool.ActComp(true, sale);
        }

        // Moves the right flag up by 111 per tab. For example, tab 2 gives 563 - 222 = 341.
        Tool.GuiEV(flagR, 563 - 111 * value);
      }


      // With equal counts, every item is taken to have widgets already, and whole tab maps are
      // shown. Delete buttons are shown only in delete mode.
      if (items.Count == datas.Count)
      {
        Tool.ActComp(true,
          items, itemBgs,
          numBars, numBarBgs, numTxs,
          priceBgs, priceNums,
          hLights);

        if (isDel)
        {
          Tool.ActComp(true, itemDels);
        }
      }
      else
      {
        if (items.Count > datas.Count)
        {
          Debug.LogWarning("[BagUi.typeIdx] items.Count > datas.Count");
        }

        // Otherwise each data entry either reuses its existing widgets by key, showing the same
        // subset AddItem would build, or is built at grid index i.
        for (int i = 0; i < datas.Count; i++)
        {
          var data = datas[i];

          if (items.ContainsKey(data.key))
          {
            Tool.ActComp(true,
              items[data.key],
              itemBgs[data.key]);

            if (isDel)
            {
              Tool.ActComp(true, itemDels[data.key]);
            }


            if (data.isGift)
            {
              Tool.ActComp(true, priceBgs[data.key],  priceNums[data.key]);
            }
            else
            {
              if (data.isUse)
              {
                Tool.ActComp(true, hLights[data.key]);
              }

              if (data.std.isBar)
              {
                Tool.ActComp(true, numBars[data.key], numBarBgs[data.key]);
              }
              else
              {
                Tool.ActComp(true, numTxs[data.key]);
              }
            }
          }
          else
          {
            AddItem(data, value, i);
          }
        }
      }


      // Each tab keeps its own scroll position and limit.
      currDragVal = currDragVals[value];
      maxDragVal  =  maxDragVals[value];

      _typeIdx = value;
      typeRec  = value;


      SwitchCurrType();

      RMenuUi.i.SetMenu();

			SoundManager.ClickBtn();


      // Task ids for tab clicks are consecutive from BagClkTypesBase, one per tab index.
      TaskManager.OptFunc(Opt.TASK.BagClkTypesBase + value);
    }
  }


	#region MonoSgt
	public void Awake()
	{
    // Attached under Global's transform. The titles are built here because Start sizes txtBgTtls
    // from this array.
    transform.parent = Global.i.transform;
		i = this;


    TXT_BTN_BAG_ARR = new string[]
    {
      LocalLang.UITxtConst.BTNCARE,
      LocalLang.UITxtConst.BTNTOJ,
      LocalLang.UITxtConst.BTNZHUANGBAN,
      LocalLang.UITxtConst.BTNZHUANGSHI,
      LocalLang.UITxtConst.BTNCHOOSEGIFT,
    };
	}

	// Use this for initialization
	void Start ()
	{
    // Five slots cover tabs FEED through GIFT.
    int typeLen = 5;

    currDragVals = new float[typeLen];
    maxDragVals = new float[typeLen];

    currListVs = new float[typeLen];


    dragPosis = new KvList<GUIElement, Vector3>();
    isMoves = new KvList<GUIElement, bool>();
    tarDatas = new KvList<GUIElement, BagItem>();
    isRoomBans = new KvList<GUIElement, bool>();
    isYardBans = new KvList<GUIElement, bool>();

		itemsss   = new Dictionary<string, GUITexture>[1][];
		itemBgsss = new Dictionary<string, GUITexture>[1][];
    itemDelsss= new Dictionary<string, GUITexture>[1][];

    numBarsss = new Dictionary<string, GUITexture>[1][];
    numBarBgsss = new Dictionary<string, GUITexture>[1][];
    numTxsss  = new Dictionary<string, GUIText>[1][];

    priceBgsss = new Dictionary<string, GUITexture>[1][];
    priceNumsss= new Dictionary<string, GUIText>[1][];

    hLightsss = new Dictionary<string, GUITexture>[1][];

    itemsss[0]    = new Dictionary<string, GUITexture>[typeLen];
    itemBgsss[0]  = new Dictionary<string, GUITexture>[typeLen];
    itemDelsss[0] = new Dictionary<string, GUITexture>[typeLen];

    numBarsss[0]   = new Dictionary<string, GUITexture>[typeLen];
    numBarBgsss[0] = new Dictionary<string, GUITexture>[typeLen];
    numTxsss [0]   = new Dictionary<string, GUIText>[typeLen];

    priceBgsss [0]  = new Dictionary<string, GUITexture>[typeLen];
    priceNumsss[0]  = new Dictionary<string, GUIText>[typeLen];

    hLightsss[0] = new Dictionary<string, GUITexture>[typeLen];

    Tool.InitArrss(itemsss);
    Tool.InitArrss(itemBgsss);
    Tool.InitArrss(itemDelsss);
    Tool.InitArrss(numBarsss);
    Tool.InitArrss(numBarBgsss);
    Tool.InitArrss(numTxsss);
    Tool.InitArrss(priceBgsss);
    Tool.InitArrss(priceNumsss);
    Tool.InitArrss(hLightsss);


    bgTs = new GUITexture[picBgTs.Length];
    txtBgTtls = new GUIText[TXT_BTN_BAG_ARR.Length];

    // The title array is indexed by the background index, so picBgTs must not hold more entries
    // than TXT_BTN_BAG_ARR.
    for (int i = 0; i < picBgTs.Length; i++)
    {
      bgTs[i] = Tool.BldGuiTt(picBgTs[i], 316f, 540f, this, "Lang/BgTPaint");
      txtBgTtls[i] = GameUtils.GetGUITextBtnMat(transform, "txtBgTtls", TextAnchor.MiddleLeft, 450f, 560f, TXT_BTN_BAG_ARR[i]);
    }

    bgM  = Tool.BldGuiTt(picBgM, 400f,  56f, this, "Scene/ShopRes/Bag/BgM");
		bgB  = Tool.BldGuiTt(picBgB, 400f, 000f, this, "Scene/ShopRes/Bag/BgB");

		flagL  = Tool.BldGuiTt(picFlagL, 372.20f, 341f, this, "Scene/ShopRes/Bag/FlagL");
		flagR  = Tool.BldGuiTt(picFlagR, this, "Scene/ShopRes/Bag/FlagR");

    close  = Tool.BldGuiTt(picClose,   723f, 539f, this, "Scene/ShopRes/Shop/Close");
		closeOn= Tool.BldGuiTt(picCloseOn, 723f, 539f, this, "Scene/ShopRes/Shop/CloseOn");

    sale   = Tool.BldGuiTt(saleTt,     643f, 542.5f, this, "Lang/Rubish");
    sale.gameObject.AddComponent<MsgRecvr>();

    next   = Tool.BldGuiTt(nextTt,     190f, 320f, this);


    Tool.GuiEH(flagR, 811f);


		close.gameObject.AddComponent<MsgRecvr>();


    // Window chrome is placed at depth 13000. Item layers are then stacked from bgM's depth in
    // 0.01 steps: background, icon, bar background, bar, count, price background, price,
    // highlight, delete button.
    Tool.DepthComp(13000f, bgM, bgTs, txtBgTtls, 
      bgB, flagL, flagR, sale, next, close, closeOn);



    itemBgD    = Tool.CompDepth(bgM)  + 0.01f;
    itemD      = itemBgD     + 0.01f;

    numBarBgD  = itemD       + 0.01f;
    numBarD    = numBarBgD   + 0.01f;
    numTxD     = numBarD     + 0.01f;

    priceBgD   = numTxD      + 0.01f;
    priceNumD  = priceBgD    + 0.01f;

    hLightD    = priceNumD   + 0.01f;
    itemDelD   = hLightD     + 0.01f;

    // Starts hidden. The first isAct = true shows the window.
    _Unact();
	}

  void _Unact()
  {
    // Hides the bag widgets but keeps the game object active. Setting _typeIdx to -1 marks that no
    // tab is currently shown.
    Tool.ActComp(false, this);
    gameObject.active = true;
    _typeIdx = -1;
  }
	#endregion

  void Update()
  {
    // The scroll animation continues after the mouse is released, until StartDrag stops it.
    if (isDrag)
    {
      StartDrag();
    }
  }


	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
    // The close, sale and next buttons only swap to their pressed look here. Their actions run on
    // MouseUp.
    if (guiE == close)
    {
      Tool.ActComp(true, closeOn);
      Tool.ActComp(false, close);
      return;
    }
    else if (guiE == sale)
    {
      SoundManager.ClickBtn();

      // Delete mode is flipped on press. MouseUp on the same button then toggles the current tab's
      // delete buttons.
      if (this.isDel)
      {
        this.isDel = false;
        sale.texture = saleTt;
      }
      else
      {
        this.isDel = true;
        sale.texture = saleOnTt;
      }
      return;
		}
    else if (guiE == next)
    {
      next.texture = nextOnTt;
      SoundManager.ClickBtn();
      return;
    }


    // Only icons (item layer), delete buttons (temp layer) and item backgrounds or highlights
    // (background layer) start a gesture.
    bool isItem = guiE.gameObject.layer == Constants.LAYER_ITEM;
    bool isDel = guiE.gameObject.layer == Constants.LAYER_TEMP1;

    if (isItem || isDel || guiE.gameObject.layer == Constants.LAYER_BG)
    {
      SoundManager.ClickBtn();


      dragPosis.Add(guiE,  posi);
      isMoves.Add(guiE,    false);

      if (isItem)
      {
        var data = BagMgr.i.GetData(typeIdx, guiE.name);

        // Ban flags are computed before the target data is added, so only the first press of an
        // element records them.
        ChkBan(guiE, data);

        tarDatas.Add(guiE, data);
      }
      else if (isDel)
      {
        ((guiE as GUITexture)).texture = delOnTt;
      }
    }
	}


	public override void MouseMove(GUIElement guiE, Vector3 posi)
	{
    bool isItem = guiE.gameObject.layer == Constants.LAYER_ITEM;
    bool isDel = guiE.gameObject.layer == Constants.LAYER_TEMP1;

    if (isItem || isDel || guiE.gameObject.layer == Constants.LAYER_BG)
    {
		  // Once an item is being carried out, either as a GUI copy or as a world item from
		  // ItemManager, moves only drag it and no longer scroll.
		  if (dragItem != null)
		  {
			  Tool.MouseGuiTt(dragItem, posi);
			  return;
		  }
      else if (ItemManager.HasItem)
      {
        ItemManager.MoveItem(ItemManager.Item_Base, posi);
        return;
      }
      else if (!isDrag)
      {
        // Both deltas are measured from the last recorded position of this element.
        float moveDeltaH = Mathf.Abs(posi.x - dragPosis[guiE].x);
        float moveDeltaV = Mathf.Abs(posi.y - dragPosis[guiE].y);

        // A mostly horizontal move of an unbanned icon past Cons.moveH starts carrying the item
        // out instead of scrolling.
        if (isItem && moveDeltaH > Cons.moveH && moveDeltaH > moveDeltaV
          && !isRoomBans[guiE] && !isYardBans[guiE])
        {
          BldItem(guiE, posi);
          isMoves[guiE] = true;
          return;
        }
        else if (!isMoves[guiE])
        {
          // Until the element has moved, scrolling begins only when vertical travel reaches
          // Cons.moveV and is larger than horizontal travel. During a running scroll animation
          // these checks are skipped.
          if (moveDeltaV < Cons.moveV || moveDeltaV < moveDeltaH)
          {
            return;
          }
        }
      }


      // Converts the pixel delta to GUI units and adds it both to the pending animation and to the
      // scroll position.
      float delta = Tool.UnPxV(posi.y - dragPosis[guiE].y);

      dragVal += delta;
      currDragVal += delta;

      // Allows up to 168 units of overscroll while the finger is down. MouseUp then snaps back
      // within zero allowance.
      ValidDragVal(168f);


      dragTime = 0.1f;
      isDrag = true;
      dragPosis[guiE] = posi;
      isMoves[guiE] = true;



      // A delete button that was dragged is treated as scrolled, not pressed, so its normal look
      // returns.
      if (isDel)
      {
        ((guiE as GUITexture)).texture = delTt;
      }
    }
  }

	public override void MouseUp(GUIElement guiE, Vector3 posi)
	{
    if (guiE == close)
    {
      isAct = false;

      TaskManager.OptFunc(Opt.TASK.ClkCloseBag);
      return;
    }
    else if (guiE == sale)
    {
      Tool.ToggleComp(itemDelsss[0][typeIdx]);
      return;
    }
    else if (guiE == next)
    {
      next.texture = nextTt;
      DogMgr.i.SwitchDress();
      return;
    }


    bool isItem = guiE.gameObject.layer == Constants.LAYER_ITEM;
    bool isDel = guiE.gameObject.layer == Constants.LAYER_TEMP1;

    if (isItem || isDel || guiE.gameObject.layer == Constants.LAYER_BG)
    {
      float moveDeltaH = Mathf.Abs(posi.x - dragPosis[guiE].x);
      float moveDeltaV = Mathf.Abs(posi.y - dragPosis[guiE].y);

      // Replays the final movement so the last delta is applied before the gesture ends.
      if (moveDeltaH > Cons.moveH || moveDeltaV > Cons.moveV ||
        (isMoves[guiE] && (moveDeltaH > 0f || moveDeltaV > 0f)))
      {
        MouseMove(guiE, posi);
      }


      BagItem data = null;

      bool isRoomBan = false, isYardBan = false;

      if (isItem)
      {
        data = tarDatas.Del(guiE);



        // Ban flags are removed only when no target entry remains for this element, mirroring
        // ChkBan adding them only once.
        if (!tarDatas.Has(guiE))
        {
          isRoomBan = isRoomBans.Del(guiE);
          isYardBan = isYardBans.Del(guiE);
        }
      }


      dragPosis.Del(guiE);


      // Del returns the stored moved flag. A moved gesture ends a scroll or a carry, and an
      // unmoved one is a tap.
      if (isMoves.Del(guiE))
      {
        // Clamping with no allowance reports an overscroll. The scroll then springs back over a
        // slower 0.16 smoothing time.
        if (ValidDragVal())
        {
          dragTime = 0.16f;
          isDrag = true;
        }


        if (dragItem != null)
        {
          Tool.Destroy(dragItem);
          dragItem = null;

          // A copied icon dropped outside the bag background is placed. A drop inside only cancels
          // the carry.
          if (IsOutside(posi))
          {
            BagMgr.i.SwitchItem(data, posi);
          }

          // Any deletion that arrived during the carry is applied now that no dragged copy refers
          // to it.
          ChkDel();
        }
        else if (ItemManager.HasItem)
        {
          BagMgr.i.SwitchItem(data, posi);
          ChkDel();
        }
      }
      else
      {
        if (isItem)
        {
          // Banned items ignore taps as well as drags.
          if (isRoomBan || isYardBan)
          {
            return;
          }
          BagMgr.i.SwitchItem(data, posi);
        }
        else if (isDel)
        {
          (guiE as GUITexture).texture = delTt;
          // Delete buttons are named by item key, so the name identifies the item to sell.
          BagMgr.i.SaleItem(guiE.name);
        }
        else if (hLightsss[0][typeIdx].ContainsKey(guiE.name))
        {
          // Highlights are named by item key, while item backgrounds get a "Bg" suffix. Only a
          // tapped highlight matches here.
          BagMgr.i.SwitchHlItem(BagMgr.i[typeIdx, guiE.name], posi);
        }
      }
    }
	}


  void ChkBan(GUIElement guiE, BagItem data)
  {
    // The same element pressed again keeps the flags recorded on its first press.
    if (tarDatas.Has(guiE))
    {
      return;
    }


    bool isYardBan = false;
    // Gifts are never banned. Otherwise a PAINT item is banned in the yard without bit 2 (value 2)
    // of inSpace, or in the room without bit 1 (value 1). An item with one particular sub value is
    // banned anywhere except the room.
    bool isRoomBan =    !data.isGift && (
        (Global.i.loc == Locale.Yard         && data.typeIdx == BagUi.PAINT && (data.std.inSpace & 2) != 2) ||
        (Global.i.loc == Locale.Room         && data.typeIdx == BagUi.PAINT && (data.std.inSpace & 1) != 1) ||
        (Global.i.loc != Locale.Room         && data.sub     == 541065216));

    bool isSfQshang = data.sub == 541065216;

    // Covers the same PAINT cases. It also bans the isSfQshang sub outside the player's own room
    // and two other sub values outside the yard.
    if (!data.isGift && 
        (
          (Global.i.loc == Locale.Room && data.typeIdx == BagUi.PAINT && (data.std.inSpace & 1) != 1) ||
          (Global.i.loc == Locale.Yard         && data.typeIdx == BagUi.PAINT && (data.std.inSpace & 2) != 2) ||
          (isSfQshang && !Global.i.IsMyRoom) ||
          (Global.i.loc != Locale.Yard         && data.sub     == 538968064) ||
          (Global.i.loc != Locale.Yard         && data.sub     == 542113792)
          )
        )
    {
      isYardBan = true;
    }



    // The notice text depends on the current location. A ban in any other location shows no
    // notice.
    if (isRoomBan)
    {
      switch (Global.i.loc)
      {
        case Locale.Room: NoticeUi.iNote(new string[]
          { 
            LocalLang.BagUi.roomBan1,
            LocalLang.BagUi.roomBan2,
            LocalLang.BagUi.roomBan3,
          });
          break;
        
        case Locale.Yard: NoticeUi.iNote(LocalLang.BagUi.yardBan);
          break;
      }
    }
    else if (isYardBan)
    {
      if (isSfQshang)
      {
        NoticeUi.iNote(LocalLang.BagUi.oRoomBall);
      }
      else
      {
        NoticeUi.iNote(new string[]
        {
          LocalLang.BagUi.roomBan1,
          LocalLang.BagUi.roomBan2,
          LocalLang.BagUi.roomBan3,
        });
      }
    }


    // MouseMove and MouseUp only ever test these two lists together, so either flag blocks both
    // dragging out and tapping.
    isRoomBans.Add(guiE, isYardBan);
    isYardBans.Add(guiE, isRoomBan);
  }


  void BldItem(GUIElement guiE, Vector3 posi)
  {
    // FEED and PLAY hand the item to ItemManager as a world object. DRESS and PAINT drag a GUI
    // copy of the icon at depth 17000. Other tabs build nothing and play no sound.
    switch (typeIdx)
    {
      case FEED: 
      case PLAY: 
        ItemManager.BldItemOnDrag(tarDatas[guiE], posi);
        break;

      case DRESS:
      case PAINT:
        dragItem = Tool.Inst<GUITexture>((guiE as GUITexture), Global.i.tempTier);
        Tool.DepthComp(17000f, dragItem);

        break;

      default: 
        return;
    }

    SoundManager.ClickBtn();
  }



  bool ValidDragVal(float delta = 0f)
  {
    // Clamps currDragVal to the range from -delta to maxDragVal + delta and moves dragVal by the
    // same amount, so the animation stops at the bound. For example, with a limit of 200 and delta
    // 168, a value of 400 becomes 368 and dragVal drops by 32. Returns whether clamping happened.
    float minDragVal = 0f  - delta;
    float maxDragVal = this.maxDragVal + delta;

    if (currDragVal < minDragVal)
    {
      dragVal += minDragVal - currDragVal;
      currDragVal = minDragVal;

      return true;
    }
    else if (maxDragVal < currDragVal)
    {
      dragVal -= currDragVal - maxDragVal;
      currDragVal = maxDragVal;

      return true;
    }

    return false;
  }

  void StartDrag()
  {
    // Pending distance below one unit ends the animation.
    if  (Mathf.Abs(dragVal) < 1f)
    {
      StopDrag();
      return;
    }

    // SmoothDamp from 0 towards dragVal gives this frame's step. Subtracting the step from dragVal
    // and currListVs keeps the rest pending and records the new grid origin.
    float d = Mathf.SmoothDamp(0f, dragVal, ref dragSpeed, dragTime);

    dragVal  -= d;
    currListVs[typeIdx] -= d;


    // Every widget map of the current tab is shifted by the same step, so a widget missing from
    // one of these maps would drift out of place.
    foreach (var item in itemsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(item, d);
    }

    foreach (var itemBg in itemBgsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(itemBg, d);
    }

    foreach (var itemDel in itemDelsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(itemDel, d);
    }


    foreach (var numBar in numBarsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(numBar, d);
    }

    foreach (var numBarBg in numBarBgsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(numBarBg, d);
    }

    foreach (var numTx in numTxsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(numTx, d);
    }


    foreach (var priceBg in priceBgsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(priceBg, d);
    }

    foreach (var priceNum in priceNumsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(priceNum, d);
    }

    foreach (var hLight in hLightsss[0][typeIdx].Values)
    {
      Tool.GuiEDeltaV(hLight, d);
    }
  }

  public void StopDrag()
  {
    isDrag = false;
    dragSpeed = 0f;
    // Removes the unanimated remainder, so the stored position matches what was actually applied.
    currDragVal -= dragVal;
    currDragVals[typeIdx] = currDragVal;
    dragVal = 0f;
  }



  public List<GUIElement> AddItem(BagItem data, int type, int idx)
  {
    var guiEs = new List<GUIElement>();

    // Two-column grid: even indices sit at x 453, and odd ones at x 624 one row of 85 back. For
    // example, index 0 and index 1 share baseV = currV, and index 2 gets currV + 170, which is
    // posiY = 204 - currV.
    float currV = currListVs[type];
    float baseV = currV + 85*idx;

    float baseH;
    if (Tool.IsOdd(idx))
    {
      baseH = 624f;
      baseV -= 85f;
    }
    else
    {
      baseH = 453f;
    }

    float posiY = 374f - baseV;


    var icon = Store.i.GetIcon(data.std.iconId, baseH + 10f, posiY + 10f, this, Constants.LAYER_ITEM);
    var itemBg = Tool.BldGuiTt(itemBgTt, baseH, posiY, this, Constants.LAYER_BG, "Scene/ShopRes/Item/bg");

    // Delete button is 50 by 50 at the background's top-right offset.
    var itemDel = Tool.BldGuiTt(delTt, baseH + 116f, posiY + 116f, 50f, 50f, this, Constants.LAYER_TEMP1);



    // Icon and delete button both carry the bare key, so BagMgr lookups by element name work for
    // either. The background gets a suffix so it does not match.
    icon.name = data.key;
    itemBg.name = data.key + "Bg";
    itemDel.name = data.key;

    Tool.DepthComp(itemD,    icon);
    Tool.DepthComp(itemBgD,  itemBg);
    Tool.DepthComp(itemDelD, itemDel);

    icon.gameObject.AddComponent<MsgRecvr>();
    itemDel.gameObject.AddComponent<MsgRecvr>();

    Global.i.ScaleIcon(icon, data.std.iconScale);


    if (!isDel)
    {
      Tool.ActComp(false, itemDel);
    }

    itemsss[0][type][data.key] = icon;
    itemBgsss[0][type][data.key] = itemBg;
    itemDelsss[0][type][data.key] = itemDel;

    guiEs.Add(icon);
    guiEs.Add(itemBg);
    guiEs.Add(itemDel);


    if (data.isGift)
    {
      GUITexture priceBg =
        Tool.BldGuiTt(data.giftIsCash ? rmbTt : moneyTt,
          baseH,       posiY - 5f, this, Constants.LAYER_BG, "Scene/ShopRes/Item/rmbS");

      GUIText priceNum =
        FontTool.GetGUITextWhiteMatCR(this,
          baseH + 134f, posiY + 14f, data.giftPrice.ToString(), Constants.LAYER_BG);


      priceBg.name = data.key + "PriceBg";
			priceNum.name= data.key + "PriceNum";

      
      Tool.DepthComp(priceBgD, priceBg);
      Tool.DepthComp(priceNumD, priceNum);


			priceBgsss[0][type][data.key]  = priceBg;
			priceNumsss[0][type][data.key] = priceNum;

      guiEs.Add(priceBg);
      guiEs.Add(priceNum);
    }
    else
    {
      if (data.isUse)
      {
        float bgX1 = Tool.CompX(itemBg);
        float bgY1 = Tool.CompY(itemBg);

        var hLight = AddItemHl(data, type, bgX1, bgY1);
        guiEs.Add(hLight);
      }

      if (data.std.isBar)
      {
        // Bars are offset 6 right and 1 up from the background corner.
        baseH += 6f;
        posiY += 1f;


        var numBar = Tool.BldGuiTt(numBarTt, baseH, posiY, this, Constants.LAYER_BG, "Scene/ShopRes/Item/num");
        var numBg = Tool.BldGuiTt(numBgTt, baseH, posiY, this, Constants.LAYER_BG,   "Scene/ShopRes/Item/numBg");

        numBar.name = data.key + "Bar";
        numBg.name = data.key + "BagBg";

        Tool.DepthComp(numBarD, numBar);
        Tool.DepthComp(numBarBgD, numBg);

        numBarLen = numBg.pixelInset.width;
        // Bar width is the fill fraction times the full width. For example, 0.5 with a width of
        // 100 gives 50.
        UpdItemBar(numBar, data.per);

				numBarsss[0][type][data.key] = numBar;
        numBarBgsss[0][type][data.key] = numBg;

        guiEs.Add(numBar);
        guiEs.Add(numBg);
      }
      else
      {
        var numTx = FontTool.GetGUITextWhiteMatCR(this,
          baseH + 134f, posiY + 20f, data.num.ToString(), Constants.LAYER_BG);
        
        Tool.DepthComp(numTxD, numTx);
        numTx.name = data.key + "Num";

        numTxsss[0][type][data.key] = numTx;
        guiEs.Add(numTx);
      }

    }



    // The scroll limit is the item's row offset minus 296, the part of the list that does not fit.
    // For example, index 6 gives 510 - 296 = 214. The limit never goes below 0 and is only raised
    // here.
    maxDragVals[type] = Mathf.Max(maxDragVals[type], baseV - currV - 296f);
    maxDragVal = maxDragVals[typeIdx];

    return guiEs;
  }

  /// <summary>
  /// Puts a highlight on an existing item, at its background's position.
  /// </summary>
  public void AddItemHl(BagItem data)
  {
    var itemBg = itemBgsss[0][data.typeIdx][data.key];
    float bgX1 = Tool.CompX(itemBg);
    float bgY1 = Tool.CompY(itemBg);

    AddItemHl(data, data.typeIdx, bgX1, bgY1);
  }

  GUITexture AddItemHl(BagItem data, int type, float x, float y)
  {
    var hLight = Tool.BldGuiTt(hLightTt, this, Constants.LAYER_BG, "Scene/ShopRes/Item/hLight");

    // Uses hLightD as the depth, so the highlight draws above price and count but below the delete
    // button.
    var posi = new Vector3(x, y, hLightD);
    hLight.name = data.key;
    hLight.transform.position = posi;


    hLightsss[0][type][data.key] = hLight;

    return hLight;
  }

  public void DelItemHl(BagItem data)
  {
    var hLights = hLightsss[0][data.typeIdx];

    if (!hLights.ContainsKey(data.key))
    {
      return;
    }

    Tool.Destroy(hLights[data.key]);
    hLights.Remove(data.key);
  }


	/// <summary>
	/// Refreshes an existing item's bar or count. Items without widgets are skipped.
	/// </summary>
	public void UpdItem(BagItem data)
	{
    if (data.std.isBar)
    {
      UpdItemBar(data);
    }
    else
    {
      UpdItemNum(data);
    }
	}

  void UpdItemNum(BagItem data)
  {
    var numTxs = numTxsss[0][data.typeIdx];

    if (!numTxs.ContainsKey(data.key))
    {
      return;
    }

    numTxs[data.key].text = data.num.ToString();
  }

  void UpdItemBar(BagItem data)
  {
    var numBars = numBarsss[0][data.typeIdx];

    if (!numBars.ContainsKey(data.key))
    {
      return;
    }

    UpdItemBar(numBars[data.key], data.per);
  }

  void UpdItemBar(GUITexture bar, float per)
  {
    Tool.GuiTtPxH(bar, per*numBarLen);
	}


  public void DelItem(BagItem data)
  {
    // Destroying widgets during a carry is postponed. ChkDel applies it when the carry ends in
    // MouseUp.
    if (ItemManager.HasItem || dragItem != null)
    {
      cacheDelData = data;
    }
    else
    {
      _DelItem(data);
    }
  }

  void ChkDel()
  {
    if (cacheDelData == null)
    {
      return;
    }

    _DelItem(cacheDelData);
    cacheDelData = null;
  }

  void _DelItem(BagItem data)
  {
    var items = itemsss[0][data.typeIdx];

    // Unknown keys are ignored, so deleting twice is harmless.
    if (!items.ContainsKey(data.key))
    {
      return;
    }

    var itemBgs = itemBgsss[0][data.typeIdx];
    var itemDels = itemDelsss[0][data.typeIdx];

    var numBars = numBarsss[0][data.typeIdx];
    var numBarBgs = numBarBgsss[0][data.typeIdx];
    var numTxs  = numTxsss [0][data.typeIdx];

    var priceBgs = priceBgsss[0][data.typeIdx];
    var priceNums = priceNumsss[0][data.typeIdx];


    Tool.Destroy(items[data.key], itemBgs[data.key], itemDels[data.key]);

    items.Remove(data.key);
    itemBgs.Remove(data.key);
    itemDels.Remove(data.key);


    if (data.isGift)
    {
      Tool.Destroy(priceBgs[data.key], priceNums[data.key]);

      priceBgs.Remove(data.key);
      priceNums.Remove(data.key);
    }
    else
    {
      if (data.isUse)
      {
        DelItemHl(data);
      }

      if (data.std.isBar)
      {
        Tool.Destroy(numBars[data.key], numBarBgs[data.key]);

        numBars.Remove(data.key);
        numBarBgs.Remove(data.key);
      }
      else
      {
        Tool.Destroy(numTxs[data.key]);

        numTxs.Remove(data.key);
      }
    }



    // Re-places the remaining items from the current data order, so later items close the gap.
    LayoutType(data.typeIdx);
  }

  /// <summary>
  /// Destroys and forgets every widget of one tab. The next visit finds zero widgets and rebuilds
  /// all of them through AddItem.
  /// </summary>
  void DelType(int type)
  {
    Tool.Destroy(
      itemsss       [0][type],
      itemBgsss     [0][type],
      itemDelsss    [0][type],
      numBarsss     [0][type],
      numBarBgsss   [0][type],
      numTxsss      [0][type],
      priceBgsss    [0][type],
      priceNumsss   [0][type],
      hLightsss     [0][type]);

    itemsss       [0][type].Clear();
    itemBgsss     [0][type].Clear();
    itemDelsss    [0][type].Clear();
    numBarsss     [0][type].Clear();
    numBarBgsss   [0][type].Clear();
    numTxsss      [0][type].Clear();
    priceBgsss    [0][type].Clear();
    priceNumsss   [0][type].Clear();
    hLightsss     [0][type].Clear();
  }

	void LayoutType(int type)
  {
    var datas     = BagMgr.i.GetData(type);
    var items     = itemsss[0][type];
    var itemBgs   = itemBgsss[0][type];
    var itemDels  = itemDelsss[0][type];

    var numBars = numBarsss[0][type];
    var numBarBgs = numBarBgsss[0][type];
    var numTxs  = numTxsss [0][type];

    var priceBgs = priceBgsss[0][type];
    var priceNums = priceNumsss[0][type];

    var hLights = hLightsss[0][type];


    for (int i = 0; i < datas.Count; i++)
    {
      var data = datas[i];

      // Uses the same grid rule as AddItem, so after a deletion each remaining item moves to its
      // index's slot.
      float currV = currListVs[data.typeIdx];
      float baseV = currV + 85*i;


      float baseH;
      if (Tool.IsOdd(i))
      {
        baseH = 624f;
        baseV -= 85f;
      }
      else
      {
        baseH = 453f;
      }

      float posiY = 374f - baseV;

      var icon = items[data.key];
      Tool.GuiEHV(icon,       baseH + 10f,  posiY + 10f);
      Tool.GuiEHV(itemBgs[data.key],  baseH,  posiY);

      Tool.GuiEHV(itemDels[data.key], baseH + 116f, posiY + 116f);



      Global.i.ScaleIcon(icon, data.std.iconScale);


			if (data.isGift)
			{
				Tool.GuiEHV(priceBgs[data.key],   baseH, posiY - 5f);
				Tool.GuiEHV(priceNums[data.key], baseH + 134f, posiY + 14f);
			}
			else
			{
        if (data.isUse)
        {
          Tool.GuiEHV(hLights[data.key],  baseH,  posiY);
        }

        if (data.std.isBar)
        {
          baseH += 6f;
          Tool.GuiEHV(numBars[data.key],    baseH,      posiY);
          Tool.GuiEHV(numBarBgs[data.key],  baseH,      posiY);
        }
        else
        {
          Tool.GuiEHV(numTxs[data.key],  baseH + 140f,  posiY + 26f);
        }
			}


      // Max keeps the largest limit ever reached, so deleting items does not shrink the scroll
      // range here.
      maxDragVals[data.typeIdx] = Mathf.Max(maxDragVals[data.typeIdx], baseV - currV - 296f);
      maxDragVal  = maxDragVals[typeIdx];
    }
  }



  void SwitchCurrType()
  {
    // Entering DRESS dresses the current dog, if there is one.
    switch (typeIdx)
    {
      case DRESS:
        GameData currDog = DataFactory.MyUserData.currDog;

        if (currDog == null)
        {
          return;
        }
        
        DogMgr.i.OnDress(currDog.key);
        
        break;
    }
  }



  void SwitchPrevType()
  {
    // Leaving a tab undoes its mode. GIFT widgets are discarded so that they are rebuilt on the
    // next visit.
    switch (typeIdx)
    {
      case DRESS:
        DogMgr.i.OutDress();
        break;

      case PAINT:
        DogMgr.i.OutPaint();
        NPaintUI.Unact();
        break;

      case GIFT:
        DelType(GIFT);
        break;
    }

  }

  /// <summary>
  /// Stops the scroll and saves its position, undoes the tab mode, leaves delete mode, and closes
  /// the right menu and any confirm dialog.
  /// </summary>
  public void Reset()
  {
    StopDrag();
    SwitchPrevType();


    isDel = false;
    sale.texture = saleTt;

    RMenuUi.i.UnsetMenu();

    ConfirmUi.Unact();
  }


  bool IsOutside(Vector3 posi)
  {
    return !IsInside(posi);
  }

  public  bool IsInside(Vector3 posi)
  {
    // A closed bag contains no point. Otherwise the test uses the main background.
    return isAct && bgM.HitTest(posi);
  }


  public bool IsTypeAct(int idx)
  {
    return isAct && idx == typeIdx;
  }
}
