/*
 * Fills the auction panel's scrolling list from one of five tabs: the pet tab lists the player's
 * dogs as cards, and the other four list bag items as rows. OpenTab is the single entry point,
 * called by tab clicks and from outside through AuctionMarketUI. It sets the title and tab states
 * and hides the add panel. It then records the tab and object kind in AuctionMarketUI's static
 * fields, so a later refresh can reopen the same view. Each refresh destroys the old rows, resets
 * the drag camera and rebuilds rows from prefabs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 拍卖行界面
/// </summary>
public class AuctionMarketBgUI : MonoBehaviour
{
	//拍卖界面
	public AuctionMarketAddUI m_addUI;
	//宠物卡条
	public GameObject m_dogCardPrefab;
	//用品条
	public GameObject m_marketItemPrefab;
	//存放itemList的Parent  (g_listViewChild)
	public Transform m_listViewChild;
    //UIDraggableCamera
    public UIDraggableCamera m_draggableCamera;
    //标题栏名字
    public UISprite m_spTitle;
    //标题栏
    public TextMesh m_txtTitle;

	#region Constants
    /// <summary>
    /// Local position the drag camera returns to on every list rebuild, so a new list always starts
    /// scrolled to the top-left.
    /// </summary>
    readonly Vector3 vCamPos0 = new Vector3(185, 230, 0);
    /// <summary>
    /// Indexed by tab index, so the order must match m_tabs and the branches in OpenTab.
    /// </summary>
    static string[] titles = new string[] { LocalLang.Market.DOG, LocalLang.UITxtConst.BTNCARE, LocalLang.UITxtConst.BTNTOJ,
        LocalLang.UITxtConst.BTNZHUANGBAN, LocalLang.UITxtConst.BTNZHUANGSHI };
	#endregion
	/// <summary>
	/// The tabs
	/// </summary>
	public TabItemAttr[] m_tabs = new TabItemAttr[5];

	#region Static Methods

    /// <summary>
    /// 打开标签,点击标签,使用该函数刷新界面;
    /// </summary>
    /// <param name="index">0~4</param>
    public void OpenTab(int index)
    {
        // Only 0 to 4 are valid, matching the five entries in m_tabs and titles; anything else
        // logs and changes nothing.
        if (index < 0 || index >= 5)
        {
            Debug.Log("标签页有误 : " + index);
            return;
        }
        //------------显示标题
        m_txtTitle.text = titles[index];
        // Title sprites are named by index, e.g. tab 3 selects "head3".
        m_spTitle.spriteName = "head" + index;

        //当前展示可见的标签
        ShowTab(index);

        // The add panel is hidden on every tab switch so it never shows an item from the previous
        // list.
        m_addUI.SetShow(false);

        // Stored before loading so AuctionMarketUI.FreshBagUI can reopen this same tab later.
        AuctionMarketUI.nTabIdx = index;
        if (index == 0)
        {
            FreshDogList(DataFactory.MyUserData.dogDict);
            AuctionMarketUI.m_objType = MarketObjType.Pet;
            AuctionMarketUI.nTabIdx = index;            
        }
        else if (index == 4)
        {
            //获取房屋背包
            Dictionary<int, List<BagItem>> store2bag = BagMgr.i.GetMyBagHouseDic();
            // The house bag is keyed by sub-page, so every page's items are flattened into one
            // list in the dictionary's enumeration order.
            List<BagItem> exhibitBag = new List<BagItem>();
            //取出每一个子页面的数据
            foreach (List<BagItem> list in store2bag.Values)
            {
                foreach (BagItem item in list)
                {
                    exhibitBag.Add(item);
                }
            }
            FreshItemList(exhibitBag);
            AuctionMarketUI.m_objType = MarketObjType.Item;
        }
        else
        {
            // Tabs 1 to 3 map to bag pages 0 to 2, e.g. tab 2 reads BagMgr.i.GetData(1).
            List<BagItem> bagData = BagMgr.i.GetData(index - 1);
            FreshItemList(bagData);
            AuctionMarketUI.m_objType = MarketObjType.Item;
        }
    }

    /// <summary>
    /// 展示可见标签
    /// </summary>
    /// <param name="index">Index.</param>
    private void ShowTab(int index)
    {
        //状态复位
        for (int i = 0; i < 5; i++)
        {
            // Every tab is reset first, so exactly one tab ends up enabled.
            m_tabs[i].Enable(false);
        }

        //待操作的标签
        m_tabs[index].Enable(true);

        //展示二级标签 ,红色的
        Tool.NGUIActive(false, m_tabs[0].gameObject); //标签0 放的不是标签 ,但是他是
        // Whatever the line above did to tab 0, this loop activates all five tab objects, tab 0
        // included.
        for (int i = 0; i < 5; i++)
        {
            Tool.NGUIActive(true, m_tabs[i].gameObject);
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="list"></param>
    private void FreshItemList(List<BagItem> list)
    {
		
		Debug.Log("...........FreshItemList");
        // Old rows are cleared and the camera reset before the empty check, so a null or empty
        // list leaves an empty view rather than stale rows.
        Tool.DestroyAllChild(m_listViewChild);
        //归位
        ResetDragCamera();

        if (list == null || list.Count == 0)
        {
            return;
        }
        foreach (BagItem bagItem in list)
        {
            // Items whose std.isMarket is 1 get no row.
            if (bagItem.std.isMarket == 1)
            {
                continue;
            }
            InstItem(bagItem);
        }
        
        //目前这两个UI牵扯到一起了,正式服ListView是包含在UIGrid中的
        m_listViewChild.GetComponent<UIGrid>().enabled = false;
        // Item rows are laid out by UITable and pet cards by UIGrid, so the other component is
        // disabled first; repositionNow asks NGUI to lay out the new children.
        m_listViewChild.GetComponent<UITable>().enabled = true;
		UITable table = m_listViewChild.GetComponent<UITable>();
		table.repositionNow = true;
    }

    /// <summary>
    /// 刷新界面，显示宠物列表
    /// </summary>
    /// <param name="dict"></param>
	private void FreshDogList(Dictionary<int, GameData> dict)
    {
        Tool.DestroyAllChild(m_listViewChild);
        //归位
        ResetDragCamera();

        if (dict == null || dict.Count == 0)
        {
            return;
        }
        foreach (GameData dogData in dict.Values)
        {
            //不能出售主宠物
            if (dogData.dogId == DataFactory.MyUserData.mainDog)
            {
                continue;
            }
            InstDogItem(dogData);
        }

		// Pet cards use UIGrid instead of UITable; this is the reverse of FreshItemList.
		m_listViewChild.GetComponent<UITable>().enabled = false;
		m_listViewChild.GetComponent<UIGrid>().enabled = true;

		UIGrid grid = m_listViewChild.GetComponent<UIGrid>();
		grid.repositionNow = true;
    }

    /// <summary>
    /// 实例化Item
    /// </summary>
    /// <param name="bagItem"></param>
    private void InstItem(BagItem bagItem)
    {
		GameObject obj = (GameObject)Instantiate(m_marketItemPrefab);
        // The local transform is zeroed after parenting so the layout component, not the prefab,
        // decides where the row sits.
        obj.transform.parent = m_listViewChild;
        obj.transform.localScale = Vector3.one;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localPosition = Vector3.zero;

        StringBuilder name = new StringBuilder();
        name.Append("item_");
        name.Append(bagItem.key);
        // Rows are named "item_" plus the bag key, e.g. key "abc" gives "item_abc".
        obj.transform.name = name.ToString();
        AuctionMarketItemAttr script = obj.GetComponent<AuctionMarketItemAttr>();
        script.SetData(bagItem);
        // The camera is handed to each row so dragging on a row can scroll the list.
        script.draggableCamera = m_draggableCamera;
    }

    /// <summary>
    /// 实例化宠物卡
    /// </summary>
    /// <param name="dogData"></param>
	private void InstDogItem(GameData dogData)
    {
			GameObject obj = (GameObject)Instantiate(m_dogCardPrefab);
        obj.transform.parent = m_listViewChild;
        obj.transform.localScale = Vector3.one;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localPosition = Vector3.zero;

        StringBuilder name = new StringBuilder();
        name.Append("dog_");
        name.Append(dogData.dogId);
        // Cards are named "dog_" plus the dog id.
        obj.transform.name = name.ToString();
        AuctionDogCardAttr script = obj.GetComponent<AuctionDogCardAttr>();
        script.SetDogData(dogData);
        script.draggableCamera = m_draggableCamera;
        dogData.Log();
    }

    void OnBtnClick(GameObject obj)
    {
        // The clicked object is matched against each tab object; a match reopens that tab through
        // OpenTab.
        for (int i = 0; i < 5; i++)
        {
            if (obj == m_tabs[i].gameObject)
            {
                //index 0~4
                OpenTab(i);
            }
        }
    }

    #endregion

    #region Private Methods

    void Awake()
    {
    }

    void Start()
    {
    }

    //归位相机
    void ResetDragCamera()
    {
        m_draggableCamera.transform.localPosition = vCamPos0;
    }
    
    #endregion
}
