/*
 * Root controller of the auction street screen. Awake registers the static instance and parents
 * this object under AuctionStreetScene. Start hides the open-store window and the info cards, then
 * requests auction mail. ShowHomeInfo records the chosen index in AuctionStreetMgr and places
 * either the store card or the empty card at a horizontal screen offset converted into UI units.
 * UpdateHomeInfo later re-reads the store at that recorded index.
 */
using UnityEngine;

public class AuctionStreetUI : MonoBehaviour
{
    public AuctionHomeInfoUI houmeInfoUI;
    public IWantOpenStoreUI iwantOpenStoreUI;
    public GameObject m_objOpenStoreBtn;
    public UISprite m_emailSprite;
    public AuctionStoreData m_auctionStaticData;

    static AuctionStreetUI _ins;
    public static AuctionStreetUI i
    {
        get { return _ins; }
    }

    static BtnClickCall kt;

    void Awake()
    {
        _ins = this;
        // AuctionStreetScene.i must exist when this object wakes.
        this.transform.parent = AuctionStreetScene.i.transform;
    }

    // Use this for initialization
    void Start()
    {
        iwantOpenStoreUI.gameObject.SetActive(false);
        HideHomeInfo();
        m_objOpenStoreBtn.SetActive(true);

        AuctionEmailLogic.SendGet();   // 拉取邮件
    }

    public void ShowHomeInfo(int nIdx, AuctionStoreData data, float offsetX, float offsetY = 215)
    {
        // Recorded even for negative indices, so UpdateHomeInfo looks up whatever index was chosen
        // last.
        AuctionStreetMgr.i.m_nCurrIndx = nIdx;

        if (nIdx < 0)
        {
            ShowEmptyHome(offsetX);
            return;
        }
        if (data == null)
        {
            ShowEmptyHome(offsetX);
            return;
        }

        houmeInfoUI.ShowInfo(data);

        SetScreenPos(houmeInfoUI.homeInfoPanel.transform, offsetX, offsetY);
    }

    public void HideHomeInfo()
    {
        houmeInfoUI.HideHomeInfo();
        houmeInfoUI.ShowEmpty(false);
    }

    void ShowEmptyHome(float offsetX)
    {
        houmeInfoUI.ShowEmpty();
        SetScreenPos(houmeInfoUI.emptyInfoPanel.transform, offsetX, 215);
    }

    public void UpdateHomeInfo()
    {
        bool ShowEmpty = true;
        bool ShowHomeInfo = true;

        AuctionStoreData data = AuctionStreetMgr.i.GetDataByIndex(AuctionStreetMgr.i.m_nCurrIndx);
        // Both flags are always true, so a missing store hides the empty card and a present store
        // refreshes the info card.
        if (data == null)
        {
            if (ShowEmpty)
                houmeInfoUI.ShowEmpty(false);
        }
        else
        {
            if (ShowHomeInfo)
                houmeInfoUI.ShowInfo(data);
        }
    }

    void SetScreenPos(Transform tf, float offsetX, float offsetY = 215)
    {
        Vector3 vecTemp = new Vector3(GetScreenPosX(offsetX), offsetY, 0);
        tf.localPosition = vecTemp;
    }

    /// <summary>
    /// 获取UI中水平偏移值
    /// </summary>
    /// <param name="offsetX">屏幕水平偏移值</param>
    /// <returns>UI中偏移值</returns>
    float GetScreenPosX(float offsetX)
    {
        // Scales by 768 over the screen height; e.g. offsetX 300 on a screen 1536 pixels tall
        // gives 300 / 2 = 150 UI units.
        return offsetX / ((float)Screen.height / 768f);
    }

    public void OnClickAddNewShopBtn()
    {
        // Only the family leader may open stores; having no family at all gets the same refusal.
        if (FamilyMgr.i.self_familyInfo == null || FamilyMgr.i.self_familyInfo.f_leaderId != DataFactory.MyUserId)
        {
            TipDlg.i.AlertMsg(2, string.Empty, LocalLang.ONLY_LEADER_CAN_OPEN_STORE,
                LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL,
                delegate { }, null);
            return;
        }

        iwantOpenStoreUI.gameObject.SetActive(true);
    }

    public void OnClickAuctionIntroduceBtn()
    {
        TipDlg.i.AlertMsg(LocalLang.AUCTION_HELP_TEXT);
    }

    // Click AuctionEmailBtn
    public void OnClickAuctionEmailBtn()
    {
        AuctionEmailUI.OpenUI();
    }
}
