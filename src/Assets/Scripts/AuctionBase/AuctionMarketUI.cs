/*
 * Root of the auction bag scene. OpenUI records an index and loads the scene. Awake registers the
 * singleton and, when no Global exists, loads the item and shop XML. Start initialises the add
 * panel and opens a tab chosen from the static m_objType. That field is updated by OpenTab, so it
 * also carries the last view between openings. FreshBagUI reopens the stored tab, and GC resets
 * the statics and destroys the scene root.
 */
using UnityEngine;

/// <summary>
/// 正式服,拍卖行伴生界面;不全是拍卖和面向拍卖行的,也设计给公用的物品使用界面。1.的子类化;2.BagUI的功能大分支融合;> 
/// </summary>
public class AuctionMarketUI : MonoBehaviour
{
	#region Inspector
	public AuctionMarketBgUI m_bagUI;
	//关闭按钮
	public GameObject m_btnClose;
	#endregion

    #region Fields
    public static int nSpaceIdx = 0;
    //面向拍卖行检测道具存在性,
    public static int nTabIdx = 0;
    /// <summary>
    /// Item opens tab 1, while Pet and the enum's zero value open tab 0; GC resets it to None.
    /// </summary>
    public static MarketObjType m_objType = MarketObjType.None;
    #endregion

    #region Public Properties
    private static AuctionMarketUI _ins;
    public static AuctionMarketUI i
    {
        get { return _ins; }
    }

    #endregion

    #region Methods
    //入口函数
    public static void OpenUI(int nIdx)
    {
		nSpaceIdx = nIdx;
        Debug.LogError(" index= ==========================  " + nIdx);
        Native.i.LoadLv("AuctionMarketUI");
    }
		
    /// <summary>
    /// 释放资源
    /// </summary>
    public static void GC()
    {
        if (null != i)
        {
            // Statics are reset only while an instance exists.
            nSpaceIdx = 0;
            nTabIdx = 0;
            AuctionMarketUI.m_objType = MarketObjType.None;
            Destroy(i.gameObject);
        }
    }

    //即时刷新BagUI
    public static void FreshBagUI()
    {
        if ( null != i && null != i.m_bagUI )
        {
            // Reopening the stored tab rebuilds the whole list from current bag or dog data.
            i.m_bagUI.OpenTab(AuctionMarketUI.nTabIdx);
        }
    }
    #endregion

    #region Private Methods
    void Awake()
    {
        _ins = this;
        if (null != Global.i)
        {
            transform.parent = Global.i.transform;
        }
        else
        {
            Global.InitMap();
            ( ItemMgr.i ).coreXml = Store.i.GetRes<string>("xml/item");
            ( ItemMgr.i ).desXml = Store.i.GetRes<string>("xml/lang/item_des");
            ( ShopMgr.i ).xml = Store.i.GetRes<string>("xml/shop");
        }
    }

    void Start()
    {
		// The add panel is initialised before OpenTab, which calls SetShow on it.
		m_bagUI.m_addUI.Init();
		if (AuctionMarketUI.m_objType == MarketObjType.Item)
		{
			m_bagUI.OpenTab(1);
		}
		else if (AuctionMarketUI.m_objType == MarketObjType.Pet)
		{
			m_bagUI.OpenTab(0);
		}
        else if (m_objType == 0)
        {
			m_bagUI.OpenTab(0);
        }
	}

    public void OnBtnClick(GameObject go)
    {
        if (m_btnClose == go)
        {
            GC();
        }
    }
    #endregion
}
