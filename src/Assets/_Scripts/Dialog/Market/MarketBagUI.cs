/*
 * Fills the auction picker's scrolling list with either the player's dogs or bag items, one prefab
 * instance per entry. OpenTab picks the data source by tab index. ShowTab switches the tab buttons
 * between a dog mode (tab 0) and an item mode (tabs 1 to 4). The two Fresh methods clear the list,
 * reset the drag camera, create the entries and switch the list's layout component. Every entry
 * shares the list's draggable camera, and clicks on tabs 1 to 4 reopen the list.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 拍卖物品 选择列表
/// </summary>
public class MarketBagUI: MonoBehaviour
{
	public MarketAddUI m_addUI;

	public GameObject m_dogCardPrefab;
    public GameObject m_marketItemPrefab;

    public Transform m_listViewChild;

    public UIDraggableCamera m_draggableCamera;
    /// <summary>
    /// The drag camera returns to this local position whenever the list is rebuilt, so a new list
    /// does not keep the previous scroll offset.
    /// </summary>
    private Vector3 vCamPos0 = new Vector3(185,230,0);

	// 服饰 道具 音乐 家具 宠物
	public TabItemAttr[] m_tabs = new TabItemAttr[5];

	// 打开标签页
    public void OpenTab(int index)
    {
		// Valid indices are 0 to 4. Anything else is logged and ignored without touching the list.
		if(index < 0 || index >= 5)
		{
			Debug.Log("标签页有误 : " + index);
			return;
		}
		Debug.Log("打开标签页 : " + index);
		ShowTab(index);
        // The add panel is hidden on every valid tab change, before the new list is built.
        m_addUI.SetShow(false);
		if(index == 0)
		{
            FreshDogList(DataFactory.MyUserData.dogDict);
		}
        else if (index == 4)
        {
            // Tab 4 flattens every list in the house-bag dictionary into one list, so all of its
            // groups show together.
            Dictionary<int, List<BagItem>> dict = BagMgr.i.GetMyBagHouseDic();
            List<BagItem> bagList = new List<BagItem>();
            foreach (List<BagItem> list in dict.Values)
            {
                foreach (BagItem item in list)
                {
                    bagList.Add(item);
                }
            }
            FreshItemList(bagList);
        }
        else
        {
            // Tabs 1 to 3 map to bag pages 0 to 2. For example, tab 2 shows BagMgr.GetData(1).
            List<BagItem> bag = BagMgr.i.GetData(index - 1);
            FreshItemList(bag);
        }
	}

	/// <summary>
	/// 显示标签页
    /// </summary>
    private void ShowTab(int index)
    {
        // Tab 0 is dog mode, and only its button is visible. Any other index shows buttons 1 to 4
        // with only the chosen one enabled and hides button 0, so the two modes never appear
        // together.
        if (index == 0)
        {
            // 此模块，全黄，有一个白白的
			m_tabs[index].Enable(true);
			for(int i = 1; i < 5; i++)
			{
				Tool.NGUIActive(false, m_tabs[i].gameObject);
			}
			Tool.NGUIActive(true, m_tabs[0].gameObject);
        }
        else
        {
			// 此模块全白，有一个黄黄，twopart
            for(int i = 1; i < 5; i++)
            {
				m_tabs[i].Enable(false);
            }
			m_tabs[index].Enable(true);

			Tool.NGUIActive(false, m_tabs[0].gameObject);
			for (int i = 1; i < 5; i++)
			{
            	Tool.NGUIActive(true, m_tabs[i].gameObject);
			}
        }
    }

	private void FreshItemList(List<BagItem> list)
    {
        Debug.Log("...........FreshItemList");
        Tool.DestroyAllChild(m_listViewChild);
        ResetDragCamera();
        // Null or empty input still clears the list and resets the camera, leaving the list empty.
        // The layout components then stay as they were.
        if (list == null || list.Count == 0)
        {
            return;
        }
        
        foreach (BagItem item in list)
        {
            if (item == null || item.std == null)
            {
                continue;
            }

			// 不出现 拍卖模块的 物品
            if (item.std.isMarket == 1)
            {
                continue;
            }
            InstItem(item);
        }
        // 设置布局
        m_listViewChild.GetComponent<UIGrid>().enabled = false;
        // The grid and the table sit on the same transform, so one is turned off before
        // repositionNow asks NGUI to arrange the new children.
        m_listViewChild.GetComponent<UITable>().enabled = true;
        UITable table = m_listViewChild.GetComponent<UITable>();
        table.repositionNow = true;
    }

    private void FreshDogList(Dictionary<int, GameData> dict)
    {
        Debug.Log("...........FreshDogList");
        Tool.DestroyAllChild(m_listViewChild);
        ResetDragCamera();
        if (dict == null || dict.Count == 0)
        {
            return;
        }

        foreach (GameData data in dict.Values)
        {
            // The current main dog is skipped and never gets a card.
            if (data.dogId == DataFactory.MyUserData.mainDog)
            {
                continue;
            }
            InstDogItem(data);
        }
        // 设置布局
        m_listViewChild.GetComponent<UITable>().enabled = false;
        m_listViewChild.GetComponent<UIGrid>().enabled = true;
        UIGrid grid = m_listViewChild.GetComponent<UIGrid>();
        grid.repositionNow = true;
    }

    private void ResetDragCamera()
    {
        m_draggableCamera.transform.localPosition = vCamPos0;
    }
    private void InstItem(BagItem bagItem)
    {
        // 实例化
        GameObject item = Instantiate(m_marketItemPrefab) as GameObject;
        // 指定父对象
        item.transform.parent = m_listViewChild;
        // 初始化变换信息
        item.transform.localScale = Vector3.one;
        // The local transform is reset so the new child sits at the container origin with unit
        // scale until the layout moves it.
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localPosition = Vector3.zero;

        // 起名字
        StringBuilder sb = new StringBuilder();
        sb.Append("item_");
        sb.Append(bagItem.key);
        // Named from the bag key. For example, the key 1001_0 gives item_1001_0.
        item.transform.name = sb.ToString();

        // 赋值
        MarketItemAttr bagItemAttr = item.GetComponent<MarketItemAttr>();
        bagItemAttr.SetData(bagItem);
        bagItemAttr.draggableCamera = m_draggableCamera;
        Debug.Log("------------------");
        bagItem.Log();
    }

    private void InstDogItem(GameData dogData)
    {
        // 实例化
        GameObject item = Instantiate(m_dogCardPrefab) as GameObject;
        // 指定父对象
        item.transform.parent = m_listViewChild;
        // 初始化变换信息
        item.transform.localScale = Vector3.one;
        item.transform.localEulerAngles = Vector3.zero;
        item.transform.localPosition = Vector3.zero;

        // 起名字
        StringBuilder sb = new StringBuilder();
        sb.Append("dog_");
        sb.Append(dogData.dogId);
        item.transform.name = sb.ToString();

        // 赋值
        DogCardAttr dogCardAttr = item.GetComponent<DogCardAttr>();
        dogCardAttr.SetDogData(dogData);
        dogCardAttr.draggableCamera = m_draggableCamera;
        Debug.Log("------------------");
        dogData.Log();
    }

    private void OnBtnClick(GameObject obj)
    {
		// Only tabs 1 to 4 respond to clicks. Tab 0 is reached only through OpenTab(0), called
		// from MarketAuctionUI.
		for(int i = 1; i < 5; i++)
		{
            if (obj == m_tabs[i].gameObject)
            {
                OpenTab(i);
            }
		}
    }
}
