/*
 * Runs a panel that lists bag or shop items of one category, split into category tabs and fixed
 * pages of item slots. Static OpenUI stores nowType, nowSltType and nowIdx, then either loads the
 * panel's level or re-shows the live instance through SetAwake, which sets button visibility and
 * calls FreshUI. FreshUI builds the tabs with FreshTypeListView and selects one through
 * ClickSubMenu, which picks the list from BagMgr or ShopMgr and hands it to FreshListView to fill
 * the slots of the current page. Slot clicks come back through ClickGoodsItem to page, use,
 * preview or sell items, and OnClickClose commits placements and sales.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CatShopUI : MonoBehaviour {

    /// <summary>
    /// FEED_POWER and BONE_BONE are tab indexes that ActPowerPage and OpenUIBone pass to OpenUI as
    /// idx, so the panel opens on that tab.
    /// </summary>
    private const int FEED_POWER = 4;
    private const int BONE_BONE = 1;

    /// <summary>
    /// FreshListView shows a list of ITEM_NUM items or fewer as a single page; a longer list gets
    /// its page count from the CONST.Pg values.
    /// </summary>
    public const int ITEM_NUM = 20;

    /// <summary>
    /// These are the two values nowSltType takes. TYPE_SHOP lists ShopMgr items and TYPE_BAG lists
    /// BagMgr items.
    /// </summary>
    public const int TYPE_SHOP = 2;
    public const int TYPE_BAG = 1;

    public const string SPRITE_NAME_BONES = "bones";
    public const string SPRITE_NAME_COIN = "coin";

    /// <summary>
    /// In shop mode uiOff shows ttOffs[vipLvl - 1] when vipLvl is above zero, so ttOffs needs as
    /// many textures as the highest vipLvl.
    /// </summary>
    public UITexture uiOff;
    public Texture2D[] ttOffs;

    /// <summary>
    /// Awake sets this. Static callers check it for null to tell whether the panel's level has been
    /// loaded yet.
    /// </summary>
    private static CatShopUI _i;
    public static CatShopUI i { get { return CatShopUI._i; } set { CatShopUI._i = value; } }

    /// <summary>
    /// These are static so that values OpenUI sets before the level loads are still there when the
    /// new instance runs Start.
    /// </summary>
    public static int nowSltType = TYPE_BAG;

    public static int nowType = 0;
    /// <summary>
    /// FreshUI selects the tab child at nowIdx. ClickSubMenu overwrites it with the chosen tab, so
    /// a reopened panel returns to the same tab.
    /// </summary>
    private static int nowIdx = 0;
    /// <summary>
    /// index is the list position of the next item FreshListView places. isFirstPage and isLastPage
    /// decide whether slot 0 and slot CONST.Pg.ItemMax hold items or page buttons. curPageSize
    /// counts the items placed on the page.
    /// </summary>
    public int index = 0;
    private bool isFirstPage = false;
    private bool isLastPage = false;
    private int curPageSize = 0;

    /// <summary>
    /// These are the highlighted tab and goods slot. BuyItem buys whatever itemSelectedObj holds.
    /// </summary>
    private GameObject typeSelectedObj = null;
    private GameObject itemSelectedObj = null;
    public Transform t_goodsLVParent;
    public Transform t_typesLVParent;
    public ItemDetailUI detail;
    public UITexture uiSltItem;
    public UIGrid goodsGrid;
    public UIGrid typeGrid;
    public UIDraggableCamera moveCamera;
    public UICamera cursorCamera;
    /// <summary>
    /// After each list refresh the drag camera is put back to this local position, so every page
    /// starts at the same scroll position.
    /// </summary>
    Vector3 cameraPos = new Vector3(340f, 0f, 0f);

    public Transform t_clothes;

    public Transform tfBtnBack;
    public Transform tfBtnBackEmpty;
    public Transform tfBag;
    public Transform tfBagSlt;
    public Transform tfShop;
    public Transform tfShopSlt;
    public Transform tfBtnEmpty;
    public Transform tfBtnReset;
    public Transform tfBtnChg;

    public Texture2D[] picFoodsType;
    public Texture2D[] picClothesType;
    public Texture2D[] picPaintType;
    public Texture2D[] picHouseType;
    public Texture2D[] picBoneType;
    public Texture2D picNew;
    /// <summary>
    /// Tab icons, indexed first by nowType and then by tab. Awake builds the array.
    /// </summary>
    private Texture2D[][] typeArr;

    public Transform tfBtnGoto;
    public UISprite uiSBtnChg;
    public Transform tfBgStreet;

    /// <summary>
    /// FreshListView pages through these lists, and they are kept so the page buttons can redraw
    /// them. nowSltType decides which one is used.
    /// </summary>
    private List<ShopItem> shopList;
    private List<BagItem> bagList;
    /// <summary>
    /// Zero-based page of the current list. It returns to 0 whenever the tab, the mode or the
    /// panel's visibility changes.
    /// </summary>
    private int curPage;


    /// <summary>
    /// Opens category type in bag mode on tab 0, after clearing ItemManager.Item_Base. In someone
    /// else's room outside the park it shows the player's own user data; OnClickClose undoes this
    /// with UserUi.i.OnRoom under the same condition.
    /// </summary>
    public static void OpenUI(int type)
    {
        ItemManager.Item_Base = null;
        OpenUI(type, TYPE_BAG);
        if(!Global.i.IsMyRoom && Global.i.loc != Locale.Park)
        {
            UserUi.i.ShowMyUserData();
        }
        
    }

    /// <summary>
    /// Opens category 5, whose tab icons are picBoneType, in shop mode on tab BONE_BONE. param is
    /// not read.
    /// </summary>
    public static void OpenUIBone(object param)
    {
        OpenUI(5, TYPE_SHOP, BONE_BONE);
    }
    /// <summary>
    /// Opens category 0, whose tab icons are picFoodsType, in shop mode on tab FEED_POWER. param is
    /// not read.
    /// </summary>
    public static void ActPowerPage(object param)
    {
        OpenUI(0, TYPE_SHOP, FEED_POWER);
    }
    /// <summary>
    /// The statics are written first because a freshly loaded instance reads them in Start and a
    /// live one reads them in SetAwake. SetAwake then sets nowSltType again from nowType, so the
    /// mode shown follows nowType. Outside the park, any category other than clothes dresses all
    /// dogs and then calls OutDress.
    /// </summary>
    public static void OpenUI(int type, int sltType, int idx) {
        nowIdx = idx;
        nowType = type;
        nowSltType = sltType;

        if (CatShopUI.i == null)
        {
            // With no instance yet, loading the level creates one, and its Awake and Start show
            // it.
            Native.i.LoadLv(CONST.Lv.CatShopUI);
        }
        else
        {
            CatShopUI.i.SetAwake(true);
            TaskManager.OptFunc(TaskManager._OPT_COIN_DETAIL);
        }

        if(Global.i.loc != Locale.Park)
        {
            if(nowType != BagItem.CLOTHES)
            {
                DogMgr.i.OnDressAll();
                DogMgr.i.OutDress();
            }
        }
        
    }

    public static void OpenUI(int type, int sltType)
    {
        OpenUI(type, sltType, 0);
    }

    /// <summary>
    /// For the house category the goto button and street background show with the "gotoBone"
    /// sprite. For bone they use "gotoPaint" and show only in the park. Every other category hides
    /// them.
    /// </summary>
    void FreshStreetUI()
    {
        if (nowType == BagItem.HOUSE)
        {
            uiSBtnChg.spriteName = "gotoBone";
            Tool.NGUIActive(true, tfBtnGoto, tfBgStreet);
        }else if(nowType == BagItem.BONE)
        {
            uiSBtnChg.spriteName = "gotoPaint";
            Tool.NGUIActive(Global.i.loc == Locale.Park, tfBtnGoto, tfBgStreet);
        }
        else
        {
            Tool.NGUIActive(false, tfBtnGoto, tfBgStreet);
        }
    }

    /// <summary>
    /// True only when an instance exists and its GameObject is active.
    /// </summary>
    public static bool IsOpen {
        get {
            return CatShopUI.i != null && CatShopUI.i.IsAct;
        }
    }

    /// <summary>
    /// Closes the panel through OnClickClose and does nothing before the level is loaded. Passing
    /// null works because OnClickClose does not read its argument.
    /// </summary>
    public static void Unact()
    {
        if (CatShopUI.i == null)
            return;

        i.OnClickClose(null);
    }

    public bool IsAct
    {
        get
        {
            return this.gameObject.active;
        }
    }

    /// <summary>
    /// typeArr has six rows, so nowType must be 0 to 5; rows 3 and 4 both use picHouseType.
    /// Parenting under Global.i.transform is skipped when Global.i is null.
    /// </summary>
    void Awake() {
        CatShopUI._i = this;
        if (Global.i != null)
        {
            transform.parent = Global.i.transform;
        }
        typeArr = new Texture2D[6][]{
            picFoodsType,picClothesType,picPaintType,picHouseType, picHouseType, picBoneType
        };
	}

    /// <summary>
    /// Switches to bag mode and does nothing if already in it. In the park the house is redecorated
    /// from BagMgr.i.GetMyHouseDic(), which drops any shop preview, and the paint panel is closed.
    /// The tabs are rebuilt for the new mode and the same tab is reselected, so the tab index
    /// carries over between shop and bag.
    /// </summary>
    public void ClickBag(GameObject obj)
    {
        if(nowSltType == CatShopUI.TYPE_BAG) return;
        if (Global.i.loc == Locale.Park)
        {
            Park.i.DecorateMyHouse(BagMgr.i.GetMyHouseDic());
        }
        if (NPaintUI.i != null)
        {
            NPaintUI.Unact();
        }
        
        nowSltType = CatShopUI.TYPE_BAG;
        backing = false;

        curPage = 0;

        Tool.NGUIActive(true, tfBagSlt, tfShop, tfBtnBack, tfBtnEmpty);
        Tool.NGUIActive(false, tfBag, tfShopSlt, tfBtnBackEmpty, tfBtnReset, uiOff.transform);
        Tool.NGUIActive(false, detail.gameObject);

        // cnt is the number of tab icons for this category. FreshTypeListView hides any tab child
        // beyond it.
        int cnt = typeArr[nowType].Length;
        FreshTypeListView(cnt);

        ClickSubMenu(typeSelectedObj);
    }

    /// <summary>
    /// Switches to shop mode. Unlike ClickBag, it runs even when already in shop mode, rebuilding
    /// the tabs and going back to page 0. Clothes, paint and house change the scene when previewed,
    /// so they get the reset button; other categories get the empty button.
    /// </summary>
    public void ClickShop(GameObject obj)
    {
        TaskManager.OptFunc(TaskManager._SHOP);
        nowSltType = CatShopUI.TYPE_SHOP;
        backing = false;
        curPage = 0;

        Tool.NGUIActive(false, tfBagSlt, tfShop, tfBtnBack, tfBtnEmpty);
        Tool.NGUIActive(true, tfBag, tfShopSlt, tfBtnBackEmpty, uiOff.transform);
        Tool.NGUIActive(nowType == BagItem.CLOTHES || nowType == BagItem.PAINT || nowType == BagItem.HOUSE, tfBtnReset);
        Tool.NGUIActive(!(nowType == BagItem.CLOTHES || nowType == BagItem.PAINT || nowType == BagItem.HOUSE), tfBtnEmpty);

        int cnt = typeArr[nowType].Length;
        FreshTypeListView(cnt);

        ClickSubMenu(typeSelectedObj);

        // With vipLvl 2, for example, uiOff shows ttOffs[1]; with vipLvl 0 it stays hidden.
        Tool.NGUIActive(DataFactory.MyUserData.vipLvl > 0, uiOff.transform);
        if (DataFactory.MyUserData.vipLvl > 0)
        {
            uiOff.material.mainTexture = this.ttOffs[DataFactory.MyUserData.vipLvl - 1];
        }
    }

    /// <summary>
    /// First showing after the level loads. It runs SetAwake with the statics OpenUI has already
    /// set.
    /// </summary>
    void Start() {
        this.SetAwake(true);
        TaskManager.OptFunc(TaskManager._OPT_COIN_DETAIL);
	}

    /// <summary>
    /// Runs only when nowType equals TYPE_BAG (1). It dresses currDog by key, or stops if there is
    /// none, then shows the change-dress button under the same rule FreshUI uses.
    /// </summary>
    void SwitchDressType()
    {
        switch (nowType)
        {
            case CatShopUI.TYPE_BAG:
                GameData data = DataFactory.MyUserData.currDog;
                if (data == null)
                    return;
                DogMgr.i.OnDress(data.key);
                // The dog count is the active dogs in the player's own room and the lead dogs
                // elsewhere; the change button needs more than one.
                int cutDogCut = Global.i.IsMyRoom ? DogMgr.i.curActiveDogCount : DogMgr.i.curLeadDogCount;
                Tool.NGUIActive(nowSltType == TYPE_BAG && nowType == BagItem.CLOTHES && cutDogCut > 1, tfBtnChg);
                break;
        }
    }

    /// <summary>
    /// Clears sale mode and paging, then shows or hides the panel. The bone category is shop-only,
    /// so its bag and shop tabs and back button are hidden. Every other category opens in bag mode.
    /// The list is rebuilt only when showing.
    /// </summary>
    public void SetAwake(bool isShow)
    {
        backing = false;
        curPage = 0;
        NGUITools.SetActive(gameObject, isShow);

        if (nowType == BagItem.BONE)
        {
            nowSltType = TYPE_SHOP;
            Tool.NGUIActive(false, tfBag, tfBagSlt, tfShop, tfShopSlt, tfBtnReset, tfBtnBack, uiOff.transform);
            Tool.NGUIActive(true, tfBtnBackEmpty, tfBtnEmpty);
        }
        else
        {
            nowSltType = TYPE_BAG;
            Tool.NGUIActive(false, tfBag, tfShopSlt, tfBtnReset, tfBtnBackEmpty, uiOff.transform);
            Tool.NGUIActive(true, tfBagSlt, tfShop, tfBtnEmpty, tfBtnBack);
        }


        Tool.NGUIActive(detail.gameObject, false);
        Tool.NGUIActive(false, uiSltItem.transform);

        if (isShow)
        {
            FreshUI();
            SwitchDressType();
            FreshStreetUI();
        }
    }

    /// <summary>
    /// Rebuilds the tabs and selects tab nowIdx, which must be below the child count of
    /// t_typesLVParent. Selecting a tab reloads its list at page 0, so callers such as _DelItem
    /// land back on the first page.
    /// </summary>
    public void FreshUI()
    {
        int cnt = typeArr[nowType].Length;
        FreshTypeListView(cnt);
        ClickSubMenu(t_typesLVParent.GetChild(nowIdx).gameObject);

        int cutDogCut = Global.i.IsMyRoom ? DogMgr.i.curActiveDogCount : DogMgr.i.curLeadDogCount;
        Debug.Log("__________________________________________________________________");
        Debug.Log("__________________________________________________________________");
        Debug.Log("__________________________curDogCut___________________________" + cutDogCut);
        Debug.Log("__________________________________________________________________");
        Debug.Log("__________________________________________________________________");
        Tool.NGUIActive(nowSltType == TYPE_BAG && nowType == BagItem.CLOTHES && cutDogCut > 1, tfBtnChg);
    }

    /// <summary>
    /// Shows the first cnt tab children and hides the rest; a cnt of zero or less leaves the tabs
    /// unchanged. Each tab's type is its child index, which ClickSubMenu later uses to pick a list.
    /// </summary>
    public void FreshTypeListView(int cnt)
    {
        if (cnt <= 0)
        {
            Debug.LogWarning("[ CatShopUI ] : list is null or list count is null");
            return;
        }

        for (int i = 0; i < t_typesLVParent.childCount; i++)
        {
            Transform child = t_typesLVParent.GetChild(i);
            if (i > (cnt - 1))
            {
                NGUITools.SetActive(child.gameObject, false);
                continue;
            }
            NGUITools.SetActive(child.gameObject, true);
            TypeItemAttr attr = child.GetComponent<TypeItemAttr>();
            attr.type = i;

            // Tab 0 shows the category icon in bag mode and picNew in shop mode. The other tabs
            // always show their category icon.
            if (i == 0)
            {
                switch (nowSltType)
                {
                    case TYPE_BAG:
                        attr.type_tag.material.mainTexture = this.typeArr[nowType][i];
                        break;
                    case TYPE_SHOP:
                        attr.type_tag.material.mainTexture = this.picNew;
                        break;
                }
            }
            else
            {
                    attr.type_tag.material.mainTexture = this.typeArr[nowType][i];
            }
            attr.InitUI();

        }

        // Asks the grid to lay itself out again, since hidden children would leave gaps.
        typeGrid.repositionNow = true;
    }

    /// <summary>
    /// Buys the item in the last selected slot by its sId. Nothing happens without a selection, and
    /// FreshListView clears the selection on every page change.
    /// </summary>
    public void BuyItem(GameObject param)
    {
        if (this.itemSelectedObj == null)
        {
            return;
        }
        GoodsItemAttr attr = itemSelectedObj.GetComponent<GoodsItemAttr>();

        BaseItem item = attr.data;

        ShopMgr.i.BuyItem(item.sId);
    }

    /// <summary>
    /// Clicking the already selected tab keeps the current page. TaskManager.OptFunc(23) is called
    /// either way.
    /// </summary>
    void ClickGoodsType(GameObject itemObj)
    {
        if(itemObj != typeSelectedObj)
        {
            backing = false;
            curPage = 0;
            ClickSubMenu(itemObj);
        }
        TaskManager.OptFunc(23);
    }

    /// <summary>
    /// Moves the highlight to itemObj, which must carry a TypeItemAttr, resets paging so the list
    /// opens on page 0, and loads the tab's list. Tab 0 is the whole category and tab n uses
    /// sub-list n - 1. A missing list becomes null, and FreshListView then hides the item area.
    /// </summary>
    void ClickSubMenu(GameObject itemObj)
    {
        TypeItemAttr attr = null;
        if (typeSelectedObj != null)
        {
            attr = typeSelectedObj.GetComponent<TypeItemAttr>();
            attr.Selected(false);
        }
        typeSelectedObj = itemObj;
        attr = typeSelectedObj.GetComponent<TypeItemAttr>();
        attr.Selected(true);
        int cutDogCut = Global.i.IsMyRoom ? DogMgr.i.curActiveDogCount : DogMgr.i.curLeadDogCount;
        Tool.NGUIActive(nowSltType == TYPE_BAG && nowType == BagItem.CLOTHES && cutDogCut > 1, tfBtnChg);

        index = 0;
        isFirstPage = true;
        isLastPage = false;
        curPageSize = 0;

        curPage = 0;
        nowIdx = attr.type;
        int type = attr.type;
        switch (nowSltType)
        {
            case TYPE_BAG:
                // In the park the bag shows house items. Tab 0 is BagMgr.i.mAllBagHouseItemList,
                // and tab n is the dictionary entry under GetHouseDicKeyByType(n - 1).
                if(Global.i.loc == Locale.Park)
                {
                    if (type == 0) {
                        bagList = BagMgr.i.mAllBagHouseItemList;
                    } else {
                        Dictionary<int, List<BagItem>> dict = BagMgr.i.GetMyBagHouseDic();
                        int hKey = GetHouseDicKeyByType(type - 1);
                        if (dict.ContainsKey(hKey)) {
                            bagList = dict[hKey];
                        } else {
                            bagList = null;
                        }
                    }
                    FreshListView(CONST.Default_Page, bagList);
                }
                else
                {
                    // Elsewhere, tab 0 is the category's entry in itemTypeList, or null when it
                    // has none. The other tabs come from BagMgr.i[nowType, type - 1].
                    if (type == 0) {
                        if (BagMgr.i.itemTypeList.ContainsKey(nowType)) {
                            bagList = BagMgr.i.itemTypeList[nowType];
                        } else {
                            bagList = null;
                        }
                    } else {
                        bagList = BagMgr.i[nowType, type - 1];
                    }
                    FreshListView(CONST.Default_Page, bagList);
                }
                
                break;
            case TYPE_SHOP:
                if (type == 0)
                {
                    shopList = ShopMgr.i.allItemList[nowType];
                }
                else
                {
                    shopList = ShopMgr.i[nowType, type - 1];
                }
                FreshListView(CONST.Default_Page, shopList);
                break;
        }
    }

    /// <summary>
    /// Maps a sub-list index from 0 to 7 to a fixed key of the house dictionary. Any other index
    /// gives 0, which ClickSubMenu looks up like any other key.
    /// </summary>
    private int GetHouseDicKeyByType(int type) {
        int key = 0;
        switch (type) {
            case 0:
                key = 0x70100000;
                break;
            case 1:
                key = 0x70200000;
                break;
            case 2:
                key = 0x70300000;
                break;
            case 3:
                key = 0x70400000;
                break;
            case 4:
                key = 0x70500000;
                break;
            case 5:
                key = 0x70600000;
                break;
            case 6:
                key = 0x70700000;
                break;
            case 7:
                key = 0x70800000;
                break;
        }
        return key;
    }

    /// <summary>
    /// Fills the slot children with one page of mList. type picks the move: -1 goes back a page, 1
    /// goes forward and CONST.Default_Page redraws curPage; as switch labels, Default_Page can't be
    /// -1 or 1. Slot 0 holds an item on the first page and a back button otherwise. Slot
    /// CONST.Pg.ItemMax holds an item on the last page and a forward button otherwise. A null or
    /// empty list hides the item area and leaves the paging state as it was.
    /// </summary>
    public void FreshListView(int type, List<ShopItem> mList)
    {
        if (mList == null || mList.Count <= 0)
        {
            Tool.NGUIActive(t_goodsLVParent, false);
            return;
        }
        this.itemSelectedObj = null;
        Tool.NGUIActive(t_goodsLVParent, true);
        int cnt = mList.Count;
        int start = CONST.Pg.FirstCnt - 1;
        int oft = CONST.Pg.OftCnt - 1;
        // Page p above 0 starts at (p - 1) * oft + start. If start were 19 and oft 18, 40 items
        // would give maxPage (40 - 19) / 18 + 2 = 3, and page 2 would start at index 37.
        int maxPage = cnt <= ITEM_NUM ? 1 : (int)((cnt - start) / oft + 2);
        switch (type)
        {
            // Going back never drops below page 0 and clears isLastPage. isFirstPage is set only
            // on reaching page 0 or when the list fits one page; otherwise it keeps its value.
            case -1:
                curPage = curPage <= 0 ? 0 : --curPage;
                isLastPage = false;
                index = curPage == 0 ? 0 : (curPage - 1) * oft + start;
                if (maxPage == CONST.Pg.Yes)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                else if (curPage <= 0)
                {
                    isFirstPage = true;
                }
                break;
            // Going forward stops at maxPage - 1 and sets isLastPage on reaching it. isFirstPage
            // is cleared.
            case 1:
                curPage = curPage >= maxPage - 1 ? maxPage - 1 : ++curPage;
                index = curPage == 0 ? 0 : (curPage - 1) * oft + start;
                isFirstPage = false;
                if (curPage >= maxPage - 1)
                {
                    isLastPage = true;
                }
                break;
            // A redraw keeps the flags the caller left, which ClickSubMenu sets to first page and
            // not last page. The exception is a list with at most CONST.Pg.Yes pages, which is
            // drawn as both first and last.
            case CONST.Default_Page:
                index = curPage == 0 ? 0 : (curPage - 1) * oft + start;
                if (maxPage <= CONST.Pg.Yes)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                break;
        }
        // Each branch that places an item advances index and curPageSize. On the last page, slots
        // with no item left are hidden. Items are drawn with the current backing flag, so sale
        // mode survives paging.
        curPageSize = 0;
        for (int i = 0; i < t_goodsLVParent.childCount; ++i)
        {
            Transform child = t_goodsLVParent.GetChild(i);
            NGUITools.SetActive(child.gameObject, true);
            GoodsItemAttr attr = child.GetComponent<GoodsItemAttr>();
            if (i == 0)
            {
                if (isFirstPage)
                {
                    attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                    attr.ShowBtnBack(backing);
                    curPageSize++;
                    index++;
                }
                else
                {
                    attr.InitUI(null, -1);
                }
            }
            else if (i == CONST.Pg.ItemMax)
            {
                if (isLastPage)
                {
                    if (index >= cnt)
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                    else
                    {
                        attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                        attr.ShowBtnBack(backing);
                        curPageSize++;
                        index++;
                    }
                }
                else
                {
                    attr.InitUI(null, 1);
                }
            }else{
                if (isLastPage)
                {
                    if (index < cnt)
                    {
                        attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                        attr.ShowBtnBack(backing);
                        curPageSize++;
                        index++;
                    }
                    else
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                }
                else
                {
                    attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                    attr.ShowBtnBack(backing);
                    curPageSize++;
                    index++;
                }
            }
        }
        // The drag camera's SpringPosition is stopped before the camera moves back to cameraPos,
        // so a running spring can't pull it away from the reset spot.
        goodsGrid.repositionNow = true;
        SpringPosition sp = moveCamera.GetComponent<SpringPosition>();
        if (sp != null) {
            sp.enabled = false;
        }
        moveCamera.transform.localPosition = cameraPos;
    }

    /// <summary>
    /// Pages bag items the same way the ShopItem overload pages shop items. The two bodies match
    /// line for line, so a change in one has to be made in both to keep shop and bag paging alike.
    /// </summary>
    public void FreshListView(int type, List<BagItem> mList)
    {
        if (mList == null || mList.Count <= 0)
        {
            Tool.NGUIActive(t_goodsLVParent, false);
            return;
        }
        this.itemSelectedObj = null;
        Tool.NGUIActive(t_goodsLVParent, true);
        int cnt = mList.Count;
        int start = CONST.Pg.FirstCnt - 1;
        int oft = CONST.Pg.OftCnt - 1;
        int maxPage = cnt <= ITEM_NUM ? 1 : (int)((cnt - start) / oft + 2);
        switch (type)
        {
            case -1:
                curPage = curPage <= 0 ? 0 : --curPage;
                isLastPage = false;
                index = curPage == 0 ? 0 : (curPage - 1) * oft + start;
                if (maxPage == CONST.Pg.Yes)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                else if (curPage <= 0)
                {
                    isFirstPage = true;
                }
                break;
            case 1:
                curPage = curPage >= maxPage - 1 ? maxPage - 1 : ++curPage;
                index = curPage == 0 ? 0 : (curPage - 1) * oft + start;
                isFirstPage = false;
                if (curPage >= maxPage - 1)
                {
                    isLastPage = true;
                }
                break;
            case CONST.Default_Page:
                index = curPage == 0 ? 0 : (curPage - 1) * oft + start;
                if (maxPage <= CONST.Pg.Yes)
                {
                    isFirstPage = true;
                    isLastPage = true;
                }
                break;
        }
        curPageSize = 0;
        for (int i = 0; i < t_goodsLVParent.childCount; ++i)
        {
            Transform child = t_goodsLVParent.GetChild(i);
            NGUITools.SetActive(child.gameObject, true);
            GoodsItemAttr attr = child.GetComponent<GoodsItemAttr>();
            if (i == 0)
            {
                if (isFirstPage)
                {
                    attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                    attr.ShowBtnBack(backing);
                    curPageSize++;
                    index++;
                }
                else
                {
                    attr.InitUI(null, -1);
                }
            }
            else if (i == CONST.Pg.ItemMax)
            {
                if (isLastPage)
                {
                    if (index >= cnt)
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                    else
                    {
                        attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                        attr.ShowBtnBack(backing);
                        curPageSize++;
                        index++;
                    }
                }
                else
                {
                    attr.InitUI(null, 1);
                }
            }else{
                if (isLastPage)
                {
                    if (index < cnt)
                    {
                        attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                        attr.ShowBtnBack(backing);
                        curPageSize++;
                        index++;
                    }
                    else
                    {
                        NGUITools.SetActive(t_goodsLVParent.GetChild(i).gameObject, false);
                    }
                }
                else
                {
                    attr.InitUI(mList[index] as BaseItem, CONST.Default_Page);
                    attr.ShowBtnBack(backing);
                    curPageSize++;
                    index++;
                }
            }
        }
        goodsGrid.repositionNow = true;
        SpringPosition sp = moveCamera.GetComponent<SpringPosition>();
        if (sp != null) {
            sp.enabled = false;
        }
        moveCamera.transform.localPosition = cameraPos;
    }

    // ---------------- action start---------------------
    void ClickGoodsItem(GameObject itemObj)
    {
        // The highlight moves to the clicked slot first. In sale mode an item slot sells its
        // BagItem by key and stops there. Otherwise slot type -1 or 1 pages the list of the
        // current mode, and 0 uses a bag item or shows a shop item's details.
        GoodsItemAttr itemAttr = null;
        if (itemSelectedObj != null)
        {
            itemAttr = itemSelectedObj.GetComponent<GoodsItemAttr>();
            itemAttr.Selected(false);
        }
        itemSelectedObj = itemObj;
		itemAttr = itemObj.GetComponent<GoodsItemAttr>();
        itemAttr.Selected(true);
        if (backing && itemAttr.type == CONST.Default_Page)
        {
            BagItem item = itemAttr.data as BagItem;
            BagMgr.i.SaleItem(item.key);
            return;
        }

        switch (itemAttr.type)
        {
            case -1:
                switch (nowSltType)
                {
                    case TYPE_BAG:
                        FreshListView(-1, bagList);
                        break;
                    case TYPE_SHOP:
                        FreshListView(-1, shopList);
                        break;
                }
                break;
            case 0:
                switch (nowSltType)
                {
                    case TYPE_BAG:
                        SltBagItem(itemAttr.data);
                        TaskManager.OptFunc(23);
                        break;
                    case TYPE_SHOP:
                        ShowItemDetail(itemAttr.data);
                        TaskManager.OptFunc(TaskManager._SHOW_ITEM_DETAIL);
                        break;
                }
                break;
            case 1:
                switch (nowSltType)
                {
                    case TYPE_BAG:
                        FreshListView(1, bagList);
                        break;
                    case TYPE_SHOP:
                        FreshListView(1, shopList);
                        break;
                }
                break;
        }
    }
    // 道具各个类型的使用
    private void SltBagItem(BaseItem item)
    {
        // For feeds, clothes, paint and house, the item is dropped at the screen centre at z
        // -1000, shifted sideways by a random multiple of 50. Random.Range with ints excludes its
        // upper bound, so the shift runs from -250 to 200. Other categories do nothing.
        Vector3 p = new Vector3();
        switch (nowType)
        {
            case BagItem.FEEDS:
            case BagItem.CLOTHES:
            case BagItem.PAINT:
            case BagItem.HOUSE:
                p = new Vector3(Screen.width / 2, Screen.height / 2, -1000);
                p.x += UnityEngine.Random.Range(-5, 5) * 50;
                BagMgr.i.SwitchItem(item as BagItem, p);
                break;
        }
    }

    /// <summary>
    /// True when the panel is active and posi.y is below CONST.Block.Bottom. Pack relies on it.
    /// </summary>
    public bool IsInside(Vector3 posi) {
        return this.IsAct && posi.y < CONST.Block.Bottom;
    }

    public static bool IsTypeAct(int type) {
        return CatShopUI.i != null && CatShopUI.i.IsAct && CatShopUI.nowType == type;
    }

    /// <summary>
    /// Holds the preview item ShowItemDetail builds for paint and house. It is public and replaced
    /// on each preview.
    /// </summary>
    public BagItem buyBagItem = null;
    /// <summary>
    /// Shows the detail panel, then previews by item.sTypeIdx. For clothes, a different item is put
    /// on DogMgr.i.iDog and kept in preDressItem, and clicking the same sId again takes it off. For
    /// paint, a temporary BagItem is built and laid out. For house, a preview happens only in the
    /// park.
    /// </summary>
    private void ShowItemDetail(BaseItem item)
    {
        detail.ShowItemDetail(item);
        switch(item.sTypeIdx)
        {
            case BagItem.CLOTHES:
                if (preDressItem == null || preDressItem.sId != item.sId)
                {
                    Character.i.PutOnItem(DogMgr.i.iDog, item.sId);
                    preDressItem = item;
                }
                else
                {
                    Character.i.TakeOffItem(DogMgr.i.iDog, item.sId);
                    preDressItem = null;
                }
                break;
            case BagItem.PAINT:
                // The key joins sId, CONST.ITEM_KEY_CUT and a random idx below CONST.ITEM_KEY_MAX.
                // std is looked up from ItemMgr.i by sId.
                buyBagItem = new BagItem();
                buyBagItem.sId = item.sId;
                buyBagItem.nId = CommonUtils.ParseInt16(item.sId);
                buyBagItem.idx = CommonUtils.GetRandomInt(CONST.ITEM_KEY_MAX).ToString();
                buyBagItem.std = ItemMgr.i[item.sId];
                buyBagItem.key = buyBagItem.sId + CONST.ITEM_KEY_CUT + buyBagItem.idx;
                buyBagItem.isShop = true;
                Global.ImproveItem(buyBagItem);
                PaintMgr.i.LayoutItem(buyBagItem);
                break;
            case BagItem.HOUSE:
                if (Global.i.loc == Locale.Park)
                {
                    // A movable item gets a full preview item marked isUse, becomes ParkMgr's
                    // selected item and opens the paint panel. Any other item is placed by sId
                    // alone, clears the selection and closes that panel.
                    if(CatUnitRoom.CanMove(item.sId)){
                        buyBagItem = new BagItem();
                        buyBagItem.sId = item.sId;

                        buyBagItem.nId = CommonUtils.ParseInt16(item.sId);
                        buyBagItem.idx = CommonUtils.GetRandomInt(CONST.ITEM_KEY_MAX).ToString();
                        buyBagItem.std = ItemMgr.i[item.sId];
                        buyBagItem.key = buyBagItem.sId + CONST.ITEM_KEY_CUT + buyBagItem.idx;
                        buyBagItem.isUse = true;

                        Park.i.DecorateMyHouse(buyBagItem);
                        ParkMgr.i.m_selectItem = buyBagItem;
                        NPaintUI.Act();
                    }
                    else
                    {
                        buyBagItem = new BagItem();
                        buyBagItem.sId = item.sId;

                        Park.i.DecorateMyHouse(item.sId);
                        ParkMgr.i.m_selectItem = null;
                        NPaintUI.Unact();
                    }
                }
                break;
        }
    }
    /// <summary>
    /// The last clothes item ShowItemDetail put on, or null after it was taken off again.
    /// </summary>
    private BaseItem preDressItem = null;
    // ---------------- action end---------------------
    // ---------------- click start---------------------
    public void OnClickClose(GameObject go)
    {
        // Hides the panel and commits pending placements and sales. Outside the park it undoes
        // previews through OnClickReset and takes the outfit off. In the park, a close from shop
        // mode redraws the house from the bag to drop the preview. The paint panel is closed in
        // every case, and go is not read.
        Tool.NGUIActive(false, this.gameObject);
        BagMgr.i.CommitPlace();
        BagMgr.i.CommitSale();
        Tool.NGUIActive(false, tfBtnChg);
        if (Global.i.loc != Locale.Park)
        {
            this.OnClickReset(null);
            if(nowType == CatShopUI.TYPE_SHOP)
                NPaintUI.Unact();
            DogMgr.i.OutDress();
            RMenuUi.i.isAct = false;
        }
        else
        {
            if(nowSltType == CatShopUI.TYPE_SHOP)
                Park.i.DecorateMyHouse(BagMgr.i.GetMyHouseDic());
            Friend.Act();
        }
        if (!Global.i.IsMyRoom && Global.i.loc != Locale.Park)
        {
            UserUi.i.OnRoom();
        }
        NPaintUI.Unact();
    }

    /// <summary>
    /// While true, clicking an item slot sells it. FreshListView and OnClickBack read this flag to
    /// show each slot's back button, and tab, mode and visibility changes clear it.
    /// </summary>
    private bool backing = false;
    /// <summary>
    /// Toggles sale mode and updates the visible slots: item slots follow the flag and page-button
    /// slots always hide the button. Leaving sale mode commits the sales. go must not be null
    /// because its name is logged.
    /// </summary>
    public void OnClickBack(GameObject go)
    {
        Debug.Log("[ CatShopUI.OnClickBack ] : gameObject.name : " + go.name);
        backing = !backing;

        for (int i = 0; i < t_goodsLVParent.childCount; i++)
        {
            Transform trs = t_goodsLVParent.GetChild(i);
            if (trs.gameObject.active)
            {
                GoodsItemAttr attr = trs.GetComponent<GoodsItemAttr>();
                if (attr.type == CONST.Default_Page)
                {
                    attr.ShowBtnBack(backing);
                }
                else
                {
                    attr.ShowBtnBack(false);
                }
            }
        }
        if (!backing)
        {
            BagMgr.i.CommitSale();
        }
    }

    /// <summary>
    /// Without a dressed dog there is nothing to undo. Otherwise the character's dress is reset by
    /// the dog's name, then DogMgr's dress state is reset.
    /// </summary>
    public static void DressReset()
    {
        if (DogMgr.i.dressDog == null)
        {
            return;
        }
        Character.i.Reset(DogMgr.i.dressDog.name);
        DogMgr.i.ResetDress();
    }

    /// <summary>
    /// Clears painted items, then reloads them from the bag in a room or yard. In other locations
    /// they are only cleared.
    /// </summary>
    public static void PaintReset()
    {
        PaintMgr.i.Gc();
        switch (Global.i.loc)
        {
            case Locale.Room:
                BagMgr.i.OnHouse();
                break;
            case Locale.Yard:
                BagMgr.i.OnYard();
                break;
        }
    }

    /// <summary>
    /// Redraws the park house from the bag dictionary. It is skipped when Park.i is null.
    /// </summary>
    public static void PaintHouseReset()
    {
        if (Park.i != null)
        {
            Park.i.DecorateMyHouse(BagMgr.i.GetMyHouseDic());
        }
    }

    /// <summary>
    /// Undoes the preview for the current category; other categories do nothing. go is not read.
    /// </summary>
    public void OnClickReset(GameObject go)
    {
        switch (nowType)
        {
            case BagItem.CLOTHES:

                DressReset();
                break;
            case BagItem.PAINT:
                PaintReset();
                break;
            case BagItem.HOUSE:
                PaintHouseReset();
                break;
        }
    }

    /// <summary>
    /// Swaps the outfit between dogs. The button calling this shows only when more than one dog
    /// counts.
    /// </summary>
    public void OnClickChg(GameObject go)
    {
        DogMgr.i.SwitchDress();
    }
    // ---------------- click end---------------------
    public void DragSltItem(Texture2D pic, Vector3 pos)
    {
        // Shows pic at screen position pos, converted through cursorCamera. z is set to 0 so the
        // icon sits on the UI plane rather than at the depth pos.z gives.
        uiSltItem.material.mainTexture = pic;
        Tool.NGUIActive(true, uiSltItem.transform);
        Vector3 p = cursorCamera.camera.ScreenToWorldPoint(pos);
        p.z = 0;
        uiSltItem.transform.position = p;
    }

    /// <summary>
    /// Marks the slot named by data.key as used when it is on the current page. In the park the
    /// matching house item in the bag is flagged in use, or data is added to the house bag when
    /// none is found.
    /// </summary>
    public void AddItemHl(BagItem data)
    {
        GoodsItemAttr attr = FindItem(data.key);
        if (attr != null) {
            attr.used = true;
        }
        if(Global.i.loc == Locale.Park)
        {
            BagItem item = BagMgr.i.GetHouseItemFromUse(data.sId, true);
            if (item != null)
            {
                item.isUse = true;
            }
            else
            {
                BagMgr.i.AddHouseBagItem(data);
            }
        }

    }

    /// <summary>
    /// Clears the used mark. Unlike AddItemHl, it clears the house item's isUse flag in any
    /// location.
    /// </summary>
    public void DelItemHl(BagItem data)
    {
        GoodsItemAttr attr = FindItem(data.key);
        if (attr != null) {
            attr.used = false;
        }
        BagItem item = BagMgr.i.GetHouseItemFromUse(data.sId, true);
        if(item != null)
        {
            item.isUse = false;
        }
    }
    /// <summary>
    /// Refreshes one slot's display. It does nothing when the panel is closed or the item isn't on
    /// the current page.
    /// </summary>
    public static void UpdItemProgress(BagItem data) {
        if (CatShopUI.i == null || !CatShopUI.i.IsAct)
            return;

        GoodsItemAttr item = i.FindItem(data.key);
        if (item == null)
            return;

        item.UpdItem(data);
    }

    /// <summary>
    /// Deletion redraws the whole panel through FreshUI, which returns to page 0 of tab nowIdx.
    /// data is not read.
    /// </summary>
    public static void DelItem(BagItem data) {
        if (CatShopUI.i == null || !CatShopUI.i.IsAct)
            return;
        i._DelItem(data);
    }
    private void _DelItem(BagItem data) {
        FreshUI();
    }

    /// <summary>
    /// Looks for a direct child of t_goodsLVParent with this name. Callers pass item keys, so only
    /// a slot whose name equals the key is found; otherwise null is returned.
    /// </summary>
    private GoodsItemAttr FindItem(string name) {
        Transform t = t_goodsLVParent.Find(name);
        if (t != null)
        {
            GoodsItemAttr attr = t.gameObject.GetComponent<GoodsItemAttr>();
            return attr;
        }
        return null;
    }

    /// <summary>
    /// The Vector2 becomes a Vector3 with z 0 for IsInside. Returns false before the level is
    /// loaded.
    /// </summary>
    public static bool Pack(Vector2 pos) {
        if (CatShopUI.i == null) {
            return false;
        }
        if (i.IsInside(pos)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Works only in the park and swaps between the house and bone categories. OpenUI(type) reopens
    /// in bag mode on tab 0, and SetAwake then switches bone to shop mode.
    /// </summary>
    public void OnClickGoto()
    {
        if(Global.i.loc != Locale.Park)
        {
            return;
        }
        switch(nowType)
        {
            case BagItem.HOUSE:
                uiSBtnChg.spriteName = "gotoBone";
                CatShopUI.OpenUI(BagItem.BONE);
                break;
            case BagItem.BONE:
                uiSBtnChg.spriteName = "gotoPaint";
                CatShopUI.OpenUI(BagItem.HOUSE);
                break;
        }
    }
}
