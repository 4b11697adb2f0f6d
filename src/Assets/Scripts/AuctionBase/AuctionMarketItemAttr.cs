/*
 * Fills one item row in the auction list from a BagItem and, when clicked, passes that item to the
 * add panel of the open AuctionMarketUI.
 */
using UnityEngine;

public class AuctionMarketItemAttr : BaseDragItem 
{
	//icon
	public UITexture m_textIcon;
	//使用度
	public UISprite m_spUse;
	//物品背框
	public UISprite m_spBg;
	//数量
	public TextMesh m_txtCount;

    private BagItem m_bagItem;

    public void SetData(BagItem item)
    {
		m_bagItem = item;


        Debug.LogError("11111111111111111111111111111111  "+ItemMgr.i[m_bagItem.sId].iconId);
		// The icon texture is looked up from the item definition by sId, so the item must exist in
		// ItemMgr.
		m_textIcon.mainTexture = Store.i.GetIconTt(ItemMgr.i[m_bagItem.sId].iconId);
        //---< 拍卖行中,物质略透明,只有已使用过的物品有使用度;
        float ttlMoney = m_bagItem.per;
        // The bar is scaled from m_bagItem.per: 0 gives width 1, otherwise 134 times the value,
        // e.g. 0.5 gives 67.
        if (ttlMoney == 0)
        {
            m_spUse.transform.localScale = new Vector3(1, 12, 1);
        }
        else
        {
            m_spUse.transform.localScale = new Vector3(134 * ttlMoney, 12, 1);
        }

        // Used items get an opaque background; others get alpha 60/255, about 0.24.
        if (item.isUse)
        {
            m_spBg.color = new Color(1, 1, 1, 1);
        }
        else
        {
            //透明度
            m_spBg.color = new Color(1, 1, 1, 60f / 255f); 
        }
    }

    /// <summary>
    /// 实例为物品 添加到相应的拍卖页面
    /// </summary>
    void OnBtnClick()
    {        
        // Reaches the add panel through the AuctionMarketUI singleton, so it needs that UI to be
        // loaded.
        AuctionMarketUI.i.m_bagUI.m_addUI.ShowItemInfo(m_bagItem);
    }
}
