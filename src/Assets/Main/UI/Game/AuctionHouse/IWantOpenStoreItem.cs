/*
 * One slot in the open-store window, shown in one of two modes. SetStaticData fills it from a
 * store template that can be bought: name, space and weekly rate. SetRunData fills it from one of
 * the family's running stores: space, remaining time, and renew and close buttons. ShowRunData
 * switches which labels are visible. Clicks check IWantOpenStoreUI's static mode: in my-store mode
 * they offer to jump to the store through AuctionStreetMgr, and otherwise they open the detail
 * form. Renew and close are handed to IWantOpenStoreUI, which asks for confirmation.
 */
using UnityEngine;
using System;

public class IWantOpenStoreItem : MonoBehaviour
{
    public GameObject m_objTwoBtn;

    public TextMesh m_lblCloseBtn;
    public TextMesh m_lblReNewBtn;
    public TextMesh m_StoreName;
    public TextMesh m_lblSpace;
    public TextMesh m_lblRateMoney;
    public TextMesh m_lblLastTime;
    public UITexture m_ttIcon;

    /// <summary>
    /// Neither field is cleared when the slot switches modes, so the one not in use keeps its last
    /// value.
    /// </summary>
    AuctionStoreStd m_itemStd;
    AuctionStoreData m_itemRunData;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    ///  设置静态数据！群开张已打开商铺数据
    /// </summary>
    /// <param name="itemData"></param>
    public void SetStaticData(AuctionStoreStd itemData)
    {
        if (itemData == null)
            return;
        m_itemStd = itemData;

        ShowRunData(false);
        m_StoreName.text = itemData.strName;
        m_lblSpace.text = LocalLang.STORE_SPACE + ":" + itemData.nSpace;
        m_lblRateMoney.text = LocalLang.WEEK_RATE + ":" + itemData.nRateMoney;
        m_ttIcon.mainTexture = Store.i.GetIconTt("auction_house_" + itemData.nId);
    }

    /// <summary>
    /// 设置正在开张的数据！我正在开的商铺
    /// </summary>
    /// <param name="data"></param>
    public void SetRunData(AuctionStoreData data)
    {
        if (data == null)
            return;
        m_itemRunData = data;
        ShowRunData(true);

        m_lblCloseBtn.text = LocalLang.CLOSE_SHOP;
        m_lblReNewBtn.text = LocalLang.RE_NEW;
        m_StoreName.text = data.strName;
        m_lblSpace.text = LocalLang.STORE_SPACE + ":" + data.auctionStd.nSpace;
        // Remaining time is split into days, hours and minutes; e.g. 2 days 5 h 30 min gives
        // TotalDays 2, 53.5 % 24 = 5 hours and 3210 % 60 = 30 minutes.
        TimeSpan span = data.endDateTime - System.DateTime.Now;
        m_lblLastTime.text = string.Format(LocalLang.SHOP_LAST_TIME, (int)span.TotalDays,
            (int)(span.TotalHours % 24f), (int)(span.TotalMinutes % 60f));
        // The expiry check uses server time and replaces the countdown text once endDateTime has
        // passed.
        if (data.endDateTime.Subtract(BaseData.nowServerDateTime).TotalSeconds <= 0)
        {
            m_lblLastTime.text = LocalLang.OVER_TIME;
        }
        m_ttIcon.mainTexture = Store.i.GetIconTt("auction_house_" + data.auctionStd.nId);
    }

    /// <summary>
    /// Both modes show the name and space. Run mode swaps the rate label for the remaining time and
    /// shows the renew and close buttons.
    /// </summary>
    void ShowRunData(bool bIsShow = true)
    {
        if (bIsShow)
        {
            m_StoreName.gameObject.SetActive(true);
            m_lblSpace.gameObject.SetActive(true);
            m_lblRateMoney.gameObject.SetActive(false);
            m_lblLastTime.gameObject.SetActive(true);
            m_objTwoBtn.SetActive(true);
        }
        else
        {
            m_StoreName.gameObject.SetActive(true);
            m_lblSpace.gameObject.SetActive(true);
            m_lblRateMoney.gameObject.SetActive(true);
            m_lblLastTime.gameObject.SetActive(false);
            m_objTwoBtn.SetActive(false);
        }
    }

    /// <summary>
    /// i want open shop item click!
    /// </summary>
    public void OnClickItem()
    {
        // 如果是我的商铺
        if (IWantOpenStoreUI.m_eType == IWantOpenUIType.E_MY_STORE)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.IF_REDIRECT_TO_STORE,
                LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, (a) =>
                {
                    // Runs only if the dialog's confirm handler fires, and uses the running
                    // store's nIdx rather than its nId.
                    AuctionStreetMgr.i.DoRealFind(m_itemRunData.nIdx);
                });
            return;
        }

        // In open-store mode, the template is passed to the detail form if one is linked.
        if (null == IWantOpenStoreUI.i.storeItemDetailUI)
            return;
        IWantOpenStoreUI.i.storeItemDetailUI.SetData(m_itemStd);
    }

    // 点击店铺内的，重新续费点击事件
    public void OnClickReNewBtn()
    {
        if (m_itemRunData == null || m_itemRunData.auctionStd == null)
            return;

        // The money check is skipped when there is no family info. The deduction is made in
        // IWantOpenStoreUI after confirmation.
        if (FamilyMgr.i.self_familyInfo != null && FamilyMgr.i.self_familyInfo.f_money < m_itemRunData.auctionStd.nRateMoney)
        {
            TipDlg.i.AlertMsg(
                LocalLang.CommConst.STR_PROMPT,
                LocalLang.FAMILY_MONEY_IS_NOT_ENOUTH,
                LocalLang.OK);
            return;
        }
        IWantOpenStoreUI.i.OnClickReNewBtn(m_itemRunData.nId, m_itemRunData.auctionStd.nRateMoney);
    }

    /// <summary>
    /// 关闭商铺点击事件
    /// </summary>
    public void OnClickCloseStoreBtn()
    {
        if (m_itemRunData == null)
            return;

        IWantOpenStoreUI.i.OnClickCloseStoreBtn(m_itemRunData.nId);
    }
}
