/*
 * List entry for one bag item in the auction picker. SetData shows the item's icon and a usage bar
 * 104 units wide when per is 1: per 0.5 gives 52, and per 0 gives a 1-unit sliver. A click sends
 * the item to the open MarketAuctionUI's add panel.
 */
using UnityEngine;

/// <summary>
/// 拍卖模块 物品信息
/// </summary>
public class MarketItemAttr: BaseDragItem
{
    public UITexture m_textIcon;
    public UISprite m_spUse;
    public UISprite m_spBg;
    public TextMesh m_txtCount;

    private BagItem m_bagItem;
    public void SetData(BagItem item)
    {
        m_bagItem = item;
        m_textIcon.mainTexture = Store.i.GetIconTt(ItemMgr.i[m_bagItem.sId].iconId);
        float per = m_bagItem.per;
        if (per == 0.0f)
        {
            m_spUse.transform.localScale = new Vector3(1, 16, 1);
        }
        else
        {
            m_spUse.transform.localScale = new Vector3(104 * per, 16, 1);
        }
    }

    private void OnBtnClick()
    {
        MarketAuctionUI.i.m_bagUI.m_addUI.ShowItemInfo(m_bagItem);
    }
}
