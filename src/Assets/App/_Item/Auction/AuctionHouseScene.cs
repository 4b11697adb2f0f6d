/*
 * Runs the auction house room. A static loader enters the level, and the scene then builds one
 * grid cell per storage space, requests the house's items and fills each cell from the manager's
 * index-keyed dictionary. On the frame after a refresh, or while the camera is pressed, Update
 * finds the centred cell and shows its info panel. LeaveHouse destroys the room and resets the
 * static load state, so a later LoadAuctionHouse loads the level again. The instance is exposed
 * through i, which is set in Awake.
 */
using UnityEngine;

public class AuctionHouseScene : MonoBehaviour
{
    /// <summary>
    /// Set on the first successful load and cleared only by CommGc from LeaveHouse; while it is
    /// true, LoadAuctionHouse never loads the level again.
    /// </summary>
    static bool isLoadLv = false;
    public static Locale loc = Locale.None;

    public Transform cam;
    public UIDraggableCamera draggableCamera;
    public UISprite sprBg;

    public UIGrid grid;
    public GameObject goItemPrefab;

    public AuctionHouseShowInfo showInfo;

    private bool toShowInfo = false;

    private AuctionStoreData curStoreData = null;

    static AuctionHouseScene _ins;
    public static AuctionHouseScene i { get { return _ins; } }

    #region ---------------------- 方法
    /// <summary>
    /// param must box an int locale value. If the level is already loaded, the same locale is
    /// ignored and a different one only switches the dark overlay off. If it is not loaded, the
    /// manager must have a current store; otherwise the method logs and returns with nothing
    /// changed.
    /// </summary>
    public static void LoadAuctionHouse(object param)
    {
        Locale loc = (Locale)(int)param;
        if (isLoadLv)
        {
            if (loc == AuctionHouseScene.loc) { return; }

            NewDarkUI.i.isAct = false;
        }
        else
        {
            if (AuctionHouseMgr.i.m_CurrentStoredata == null)
            {
                Debug.LogError("=========================================拍卖行房间为空");
                return;
            }
            isLoadLv = true;
            Global.i.IsMyRoom = true;
            AuctionHouseScene.loc = loc;
            NewDarkUI.i.isAct = true;
            Native.i.LoadLv("AuctionHouse");
        }
    }
    void Awake()
    {
        transform.parent = Global.i.transform;
        _ins = this;
        GameUtils.SetActive(false,showInfo.gameObject);

    }
    // Use this for initialization
    void Start()
    {
        Global.i.actCamera = cam;

        SoundManager.Instance.PlayMusic();
        Global.i.UnactUi();
        IconViewMng.i.OnPark();
        UserUi.i.OnAuction();

        // AuctionHouseUI's Awake reads AuctionHouseScene.i, so _ins must already be set before the
        // UI level loads.
        Native.i.LoadLv("AuctionHouseUI");

        NewDarkUI.i.isAct = true;
        House.i.actScope = House.i.roomScope;
        curStoreData = AuctionHouseMgr.i.m_CurrentStoredata;
        Init();
    }

    void Init()
    {
        AuctionHouseMgr.i.EnterAuctionHouse();
        // The background covers every space plus 1024 units, and the camera and grid are shifted
        // by half the width. Example: 5 spaces with a cell width of 200 give a width of 1000, a
        // background 2024 wide, the camera at 12 and the grid at -308.
        float width = curStoreData.auctionStd.nSpace * grid.cellWidth;
        sprBg.transform.localScale = new Vector3(width + 1024, grid.cellHeight, 1);
        sprBg.MakePixelPerfect();


        BoxCollider bc = sprBg.gameObject.AddComponent<BoxCollider>();
        bc.size = new Vector3(sprBg.transform.localScale.x, sprBg.transform.localScale.y, 0);
        bc.center = new Vector3(0, 0, -0.75f);

        draggableCamera.transform.localPosition = new Vector3(512 - width / 2, 0, 0);

        grid.transform.localPosition = new Vector3(192 - width / 2, 0, 0);

        Debug.LogError("======================================= 当前应该有几个格子" + curStoreData.auctionStd.nSpace);
        for (int i = 0; i < curStoreData.auctionStd.nSpace; i++)
        {
            GameObject sameGrid = Instantiate(goItemPrefab) as GameObject;
            // Fresh and FreshItem find cells by child index, so each cell's sibling order must
            // match its space index.
            sameGrid.name = i.ToString();
            sameGrid.layer = grid.gameObject.layer;
            sameGrid.transform.parent = grid.transform;
            sameGrid.transform.localPosition = Vector3.zero;
            sameGrid.transform.localScale = Vector3.one;
            sameGrid.transform.localEulerAngles = Vector3.zero;


            ShowItemInHouse sih = sameGrid.GetComponent<ShowItemInHouse>();
            sih.InitIndex(i);

        }

        grid.repositionNow = true;

        // The reply fills the cells and clears the dark overlay that was set while loading.
        AuctionHouseLogic.SendGetAuctionHouseData(curStoreData, CallBackGet);
    }

    void CallBackGet(object param)
    {
        Fresh();
        NewDarkUI.i.isAct = false;
    }
    /// <summary>
    /// A cell with no entry in the manager's dictionary gets generated empty data for its index, so
    /// every cell is redrawn. Setting toShowInfo makes the next Update select the centred cell
    /// once.
    /// </summary>
    public void Fresh()
    {
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Transform child = grid.transform.GetChild(i);

            ShowItemInHouse sih = child.GetComponent<ShowItemInHouse>();
            if (AuctionHouseMgr.i.m_auctionHouseItemData.ContainsKey(i))
            {
                sih.Fresh(AuctionHouseMgr.i.m_auctionHouseItemData[i]);
            }
            else
            {
                sih.Fresh(AuctionHouseItemData.GenEmptyData(i));
            }
        }

        toShowInfo = true;
    }

    /// <summary>
    /// 通过Id查找到Transform然后更新
    /// </summary>
    /// <param name="data"></param>
    public void FreshItem(AuctionHouseItemData data, bool toShowInfo = true)
    {
        // Null data and indexes outside 0 to childCount-1 are rejected; overdue data is only
        // logged and is still stored and drawn. Passing toShowInfo false redraws the cell without
        // selecting the centred cell again.
        if (data == null)
        {
            Debug.LogError("=============================================== 数据为空FreshItem");
            return;
        }
        if (data.OverDue)
        {
            Debug.LogError("=============================================== 数据过期了");
        }
        if (0 > data.index || data.index >= grid.transform.childCount)
        {
            Debug.LogError("=============================================== 不合法的data.index:" + data.index + ", grid.transform.childCount:" + grid.transform.childCount);
            return;

        }

        // The data is stored in the manager before the single matching cell is redrawn.
        AuctionHouseMgr.i.AddData(data);

        Transform child = grid.transform.GetChild(data.index);
        child.GetComponent<ShowItemInHouse>().Fresh(data);
        this.toShowInfo = toShowInfo;

    }



    void Exit()
    {

    }
    public void LeaveHouse()
    {
        AuctionHouseMgr.i.Exit();
        Destroy(gameObject);
        Tool.MemoryUpDeep();
        CommGc();
    }
    /// <summary>
    /// Resetting loc to None and isLoadLv to false makes the next LoadAuctionHouse take the full
    /// load path.
    /// </summary>
    static void CommGc()
    {
        loc = Locale.None;
        isLoadLv = false;

    }
    void Update()
    {
        #region 每次刷新/拖动 找到位于中间的那个然后展示详情
        // Only the first cell that reports itself centred shows its info, and the scan stops
        // there.
        if (!toShowInfo && !draggableCamera.mPressed) { return; }
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            Transform child = grid.transform.GetChild(i);
            ShowItemInHouse sih = child.GetComponent<ShowItemInHouse>();
            if (sih.isInCenter())
            {
                sih.showInfo();
                break;
            }
        }

        if (toShowInfo)
        {
            toShowInfo = false;
        }
        #endregion
    }
    public void ShowItemInfo(AuctionHouseItemData data, Transform tfParent)
    {
        if (data == null) { return; }

        showInfo.Show(data, tfParent);
    }
    #endregion
}
