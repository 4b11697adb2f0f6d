/*
 * Two-tab window listing store slots: one tab shows templates the family can open, and the other
 * shows the family's running stores. Awake collects the IWantOpenStoreItem components of the
 * grid's existing children once, so the prefab fixes the number of slots. InitUI reuses those
 * slots for whichever tab the static m_eType selects, hides any slot past the data count, and
 * shows the family's level, money, members and name. ChangeState sets the mode even when no window
 * exists, so the next Start opens on that tab. Renew and close ask for confirmation, call
 * AuctionStreetLogic, and refresh the current tab on reply.
 */
using System.Collections.Generic;
using UnityEngine;

public class IWantOpenStoreUI : MonoBehaviour
{
    public UIGrid m_grid;

    public UISprite tab_MyShop;
    public UISprite tab_OpenShop;

    public TextMesh m_lblMyShop;
    public TextMesh m_lblOpenShop;

    public TextMesh m_lblLv;
    public TextMesh m_lblMoney;
    public TextMesh m_lblPeople;
    public TextMesh m_lblFamilyName;

    public UIDraggableCamera m_DragCamera;
    public AuctionStoreItemDetailUI storeItemDetailUI;

    static IWantOpenStoreUI _ins;
    public static IWantOpenStoreUI i
    {
        get { return _ins; }
    }

    public List<IWantOpenStoreItem> m_ltIWantOpenStoreItem = new List<IWantOpenStoreItem>();

    /// <summary>
    /// Static, so the chosen tab outlives the window being closed or destroyed; IWantOpenStoreItem
    /// clicks also read it.
    /// </summary>
    public static IWantOpenUIType m_eType = IWantOpenUIType.E_OPEN_STORE;

    void Awake()
    {
        _ins = this;

        for (int i = 0; i < m_grid.transform.childCount; i++)
        {
            // A child without the component adds a null entry, which InitUI skips.
            m_ltIWantOpenStoreItem.Add(m_grid.transform.GetChild(i).GetComponent<IWantOpenStoreItem>());
        }
    }

    // Use this for initialization
    void Start()
    {
        InitUI();
    }

    public static void ChangeState(IWantOpenUIType m_eState)
    {
        m_eType = m_eState;
        if (null != _ins)
        {
            _ins.InitUI();
        }
    }

    void InitUI()
    {
        m_lblMyShop.text = LocalLang.IWANT_OPEN_STORE;
        m_lblOpenShop.text = LocalLang.MY_SHOP;

        // Any open detail form is hidden whenever the list is rebuilt.
        storeItemDetailUI.gameObject.SetActive(false);

        if (m_eType == IWantOpenUIType.E_MY_STORE)
        {
            tab_MyShop.spriteName = "tab_sel";
            tab_OpenShop.spriteName = "tab_normal";

            int count = AuctionStreetMgr.i.m_myAuctionDataDict.Count;

            for (int i = 0; i < m_ltIWantOpenStoreItem.Count; i++)
            {
                if (null == m_ltIWantOpenStoreItem[i])
                    continue;
                // Each slot is activated, then hidden again if it is past the data count; e.g. 5
                // slots and 2 stores leave slots 2 to 4 hidden.
                m_ltIWantOpenStoreItem[i].gameObject.SetActive(true);

                if (i >= count)
                {
                    m_ltIWantOpenStoreItem[i].gameObject.SetActive(false);
                    continue;
                }
                // m_myAuctionDataLt must hold at least as many entries as m_myAuctionDataDict,
                // because the count comes from the dictionary.
                AuctionStoreData data = AuctionStreetMgr.i.m_myAuctionDataLt[i];
               
                m_ltIWantOpenStoreItem[i].SetRunData(data);
            }
            m_grid.Reposition();
        }
        else if (m_eType == IWantOpenUIType.E_OPEN_STORE)
        {
            tab_MyShop.spriteName = "tab_normal";
            tab_OpenShop.spriteName = "tab_sel";

            int count = AuctionStreetMgr.i.auctionStoreStdDict.Count;

            for (int i = 0; i < m_ltIWantOpenStoreItem.Count; i++)
            {
                if (null == m_ltIWantOpenStoreItem[i])
                    continue;
                m_ltIWantOpenStoreItem[i].gameObject.SetActive(true);

                if (i >= count)
                {
                    m_ltIWantOpenStoreItem[i].gameObject.SetActive(false);
                    continue;
                }
                // Templates are keyed from 1, so slot i shows key i + 1; e.g. slot 0 shows
                // template 1. Every key from 1 to Count must exist.
                AuctionStoreStd stdData = AuctionStreetMgr.i.auctionStoreStdDict[i + 1];
                m_ltIWantOpenStoreItem[i].SetStaticData(stdData);
            }
            m_grid.Reposition();
        }


        // Family stats are refreshed only when family info exists; otherwise the previous text
        // stays.
        if (FamilyMgr.i.self_familyInfo != null)
        {
            m_lblLv.text = FamilyMgr.i.self_familyInfo.f_level.ToString();
            m_lblMoney.text = FamilyMgr.i.self_familyInfo.f_money.ToString();
            m_lblPeople.text = FamilyMgr.i.self_familyInfo.f_num.ToString();
            m_lblFamilyName.text = FamilyMgr.i.self_familyInfo.f_name;
        }
    }

    public void OnClickOpenShopBtn()
    {
        ChangeState(IWantOpenUIType.E_OPEN_STORE);
    }

    public void OnClickMyShopBtn()
    {
        ChangeState(IWantOpenUIType.E_MY_STORE);
    }

    public void OnClickClose()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Re-runs the current tab through ChangeState, which rebuilds every slot.
    /// </summary>
    public void FreshUI()
    {
        if (m_eType == IWantOpenUIType.E_MY_STORE)
        {
            OnClickMyShopBtn();
        }
        else if (m_eType == IWantOpenUIType.E_OPEN_STORE)
        {
            OnClickOpenShopBtn();
        }
    }

    public void OnClickReNewBtn(int nId, int nMoney)
    {
        TipDlg.i.AlertMsg(string.Empty, string.Format(LocalLang.CONFIRM_RENEW_STORE,nMoney),
            LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, (a) =>
            {
                AuctionStreetLogic.ReNewStore(nId,ReNewCallBack);
                // Local money is reduced as soon as the request is sent, before ReNewCallBack
                // runs.
                FamilyMgr.i.self_familyInfo.f_money -= nMoney;
            });
    }

    public void OnClickCloseStoreBtn(int nId)
    {
        TipDlg.i.AlertMsg(string.Empty, LocalLang.CONFIRM_CLOSE_STORE,
             LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, (param) =>
             {
                 AuctionStreetLogic.CloseStore(nId, CloseStoreCallBack);
             });
    }


    void ReNewCallBack(object param)
    {
        TipDlg.i.AlertMsg(string.Empty, LocalLang.RENEW_SUCC, LocalLang.OK);
        // Reloads the current tab so the renewed time is shown.
        IWantOpenStoreUI.i.FreshUI();
    }

    void CloseStoreCallBack(object param)
    {
        TipDlg.i.AlertMsg(string.Empty, LocalLang.CLOSE_STORE_SUCC, LocalLang.OK);
        IWantOpenStoreUI.i.FreshUI();
    }

    void OnDestroy()
    {
        // Clearing _ins lets ChangeState skip the refresh while no window exists.
        m_ltIWantOpenStoreItem  =  null;
        _ins = null;
    }
}
