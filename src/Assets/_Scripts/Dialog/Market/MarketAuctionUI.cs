/*
 * Opens and closes the auction picker dialog. OpenUI stores the requested object type in a static
 * field, destroys any existing instance, and then loads the dialog level. The new instance
 * registers itself in Awake and, in Start, reads the stored type to set up the add panel and
 * choose the first bag tab. GC destroys the instance and hides the market screen's add buttons.
 */
using System;
using UnityEngine;

/// <summary>
/// 拍卖物品拍卖
/// </summary>
public class MarketAuctionUI : MonoBehaviour
{
	public MarketBagUI m_bagUI;
	public GameObject m_btnClose;
	
	// 拍卖的 打开物件类型
	private static MarketObjType m_objType = MarketObjType.Item;

	private static MarketAuctionUI _i = null;
    public static MarketAuctionUI i
    {
        get { return _i; }
    }

	public static void OpenUI(MarketObjType objType)
	{
		m_objType = objType;
		Debug.Log("[MarketAuctionUI.OpenUI] m_objType : " + m_objType);
		// 防止多打开
		GC();
		Native.i.LoadLv("MarketAuctionUI");
	}

	public static void GC()
	{
		if (i != null)
		{
			Destroy(i.gameObject);
            MarketUI.i.ShowAddBtns(false);
		}
	}

    void Awake()
    {
        _i = this;
        // With no Global object, the map and the item, item-description and shop XML are loaded
        // here, so the item lookups used by the bag tabs have data.
        if (Global.i != null)
        {
            transform.parent = Global.i.transform;
        }
        else
        {
            Global.InitMap();
            ItemMgr.i.coreXml = Store.i.GetRes<string>("xml/item");
            ItemMgr.i.desXml = Store.i.GetRes<string>("xml/lang/item_des");
            ShopMgr.i.xml = Store.i.GetRes<string>("xml/shop");
        }
    }

	void Start()
	{
		
		m_bagUI.m_addUI.Init(m_objType);

		// 根据打开类型 打开标签
		if(m_objType == MarketObjType.Item)
		{
			// Item opens tab 1, filled from BagMgr.GetData(0). Pet opens tab 0, the dog list. Any
			// other type opens no tab.
			m_bagUI.OpenTab(1);
		}
		else if(m_objType == MarketObjType.Pet)
		{
			m_bagUI.OpenTab(0);
		}
	}

    private void OnBtnClick(GameObject obj)
    {
        if (obj == m_btnClose)
        {
            GC();
        }
    }
}
