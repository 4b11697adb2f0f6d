/*
 * Manages a floating info card for a spot on the auction street, with two panels that are never
 * shown together: one with family and store details for an occupied spot, and one for an empty
 * spot. ShowInfo also publishes the chosen store to AuctionHouseMgr.m_CurrentStoredata before
 * Visit loads the auction house scene. AuctionStreetUI places the panels and calls these methods
 * through the static instance registered in Awake.
 */
using UnityEngine;

public class AuctionHomeInfoUI : MonoBehaviour
{
    public TextMesh label_EmptyHome;
    public UITexture familyIcon;
    public TextMesh familyName;
    public TextMesh familyLv;
    public TextMesh shopName;
    public TextMesh ownerMsg;
    public GameObject homeInfoPanel;
    public GameObject emptyInfoPanel;

    AuctionStoreData m_data;

    static AuctionHomeInfoUI _ins;
    public static AuctionHomeInfoUI i
    {
        get { return _ins; }
    }

    /// <summary>
    /// True when either panel is active.
    /// </summary>
    public bool bIsShowing
    {
        get
        {
            if (homeInfoPanel.activeSelf || emptyInfoPanel.activeSelf)
            {
                return true;
            }
            else if (!homeInfoPanel.activeSelf && !emptyInfoPanel.activeSelf)
            {
                return false;
            }
            return false;
        }
    }

    void Awake()
    {
        _ins = this;
    }

    // Use this for initialization
    void Start()
    {
        // Both panels start hidden. ShowInfo with null also sets the shared current store to null.
        ShowEmpty(false);
        ShowInfo(null, false);
    }

    public void FreshUIInfo(AuctionStoreData data)
    {
    }

    public void ShowEmpty(bool bIsShow = true)
    {
        if (bIsShow)
        {
            emptyInfoPanel.SetActive(true);
            // Showing one panel hides the other.
            if (homeInfoPanel.activeSelf)
                homeInfoPanel.SetActive(false);

            InitEmptyInfo();
        }
        else
        {
            emptyInfoPanel.SetActive(false);
        }
    }

    public void HideAllInfo()
    {
        homeInfoPanel.SetActive(false);
        emptyInfoPanel.SetActive(false);
    }

    public void HideHomeInfo()
    {
        homeInfoPanel.SetActive(false);
    }

    public void ShowInfo(AuctionStoreData data, bool bIsShow = true)
    {
        // The global is assigned from data before the visibility branch, so a hide call with
        // non-null data still publishes that store while m_data itself is reset.
        m_data = data;

        // 设置全局变量
        AuctionHouseMgr.i.m_CurrentStoredata = m_data;
        if (bIsShow)
        {
            homeInfoPanel.SetActive(true);
            if (emptyInfoPanel.activeSelf)
                emptyInfoPanel.SetActive(false);
            InitHomeInfo();
        }
        else
        {
            homeInfoPanel.SetActive(false);
            m_data = null;
        }
    }

    void InitHomeInfo()
    {
        if (m_data == null)
            return;
        familyName.text = LocalLang.FAMILY_NAME_INFO + ":" + m_data.strFamilyName;
        familyLv.text = "Lv" + m_data.strFamilyLv;
        // Tool.BreakLine is given 20 as its wrap argument for the declaration text.
        ownerMsg.text = Tool.BreakLine(LocalLang.STORE_DECLARE + ":" + m_data.strAuctionDeclare, 20);
        shopName.text = LocalLang.STORE_NAME + ":" + m_data.strName;
    }

    void InitEmptyInfo()
    {
        label_EmptyHome.text = LocalLang.THIS_SHOP_NOT_RATED_YET;
    }

    public void Visit()
    {
        // A store that the street manager no longer has, or that is flagged overdue, shows an
        // alert instead of a visit. m_data must already have been set by ShowInfo.
        if (AuctionStreetMgr.i.GetDataById(m_data.nId) == null || m_data.bIsOverDue)
        {
            TipDlg.i.AlertMsg(string.Empty, LocalLang.STORE_IS_OVER_DUE,
                LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL);
            return;
        }
        NewDarkUI.i.isAct = true;

        // 拜访新坊
       AuctionHouseScene.LoadAuctionHouse(Locale.AuctionHouse);
    }
}
