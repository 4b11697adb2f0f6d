/*
 * Drives the auction mail window: a scrolling list on the left, built from AuctionEmailMgr's email
 * list, and a detail panel on the right for one selected email. OpenUI loads the level only when
 * no instance has registered itself in Awake. Start fills the fixed labels and builds the list.
 * Each EmailItemUI row calls SetRightData when clicked, and that call remembers both the email and
 * the row, so FreshUI can later redraw just that row. Closing the right panel clears that pair,
 * and the close button destroys the whole window.
 */
using UnityEngine;

public class AuctionEmailUI : MonoBehaviour
{
    public GameObject m_objRightPanel;
    public GameObject m_objLeftPanel;
    public UIDraggableCamera m_camDragble;
    public GameObject m_objEmailItemRes;
    public UIGrid grid;


    public TextMesh m_lblClearBtn;
    public TextMesh m_lblLeftTitle;
    public TextMesh m_lblRightTitle;
    public TextMesh m_lblContent;
    public TextMesh m_lblConfirmBtnName;

    public TextMesh m_lblGoodsNameTitle;
    public TextMesh m_lblGoodsName;
    public UITexture itemIcon;

    AuctionEmailData m_emailData;
    EmailItemUI m_emailItemUI;

    /// <summary>
    /// Set in Awake. After OnClickCloseBtn destroys the window, Unity's overloaded equality makes
    /// this compare equal to null, so OpenUI loads the level again.
    /// </summary>
    static AuctionEmailUI _ins;
    public static AuctionEmailUI i
    {
        get { return _ins; }
    }

    public static void OpenUI()
    {
        if (null == _ins)
        {
            Native.i.LoadLv("AuctionEmailUI");
        }
    }

    void Awake()
    {
        _ins = this;
        // The detail panel starts hidden and appears only once SetRightData receives a non-null
        // email and row.
        m_objRightPanel.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        InitTxt();
        InitLeftData();
    }

    public void InitLeftData()
    {
        // Old rows are removed first, so calling this again rebuilds the list instead of appending
        // duplicates.
        ClearAllEmail();
        int leftCount = AuctionEmailMgr.i.auctionEmailLt.Count;

        for (int i = 0; i < leftCount; i++)
        {
            // Null entries are skipped but i still advances, so the index given to SetData is the
            // position in the manager's list. The alternating row colours follow that index, not
            // the visible order.
            if (AuctionEmailMgr.i.auctionEmailLt[i] == null)
                continue;
            GameObject goItem = Instantiate(m_objEmailItemRes) as GameObject;
            if (null != goItem)
            {
                // Reparented under the grid, then local scale, rotation and position are reset so
                // the prefab's own transform does not offset the row. The grid places it
                // afterwards.
                goItem.transform.parent = grid.transform;
                goItem.transform.localScale = Vector3.one;
                goItem.transform.localEulerAngles = Vector3.zero;
                goItem.transform.localPosition = Vector3.zero;
            }

            EmailItemUI escitem = goItem.GetComponent<EmailItemUI>();
            if (null != escitem)
            {
                escitem.SetData(AuctionEmailMgr.i.auctionEmailLt[i], i);
            }
        }
        // The grid rearranges its children on its next update rather than immediately.
        grid.repositionNow = true;

        // Scrolls back to the top by zeroing the drag camera's y while keeping its x.
        m_camDragble.transform.localPosition = new Vector3(m_camDragble.transform.localPosition.x, 0, 0);
    }

    public void SetRightData(AuctionEmailData data, EmailItemUI itemUI)
    {
        if (data == null || null == itemUI)
            return;
        if (!m_objRightPanel.activeSelf)
            m_objRightPanel.SetActive(true);

        m_emailData = data;
        m_emailItemUI = itemUI;
        if (m_emailData.data != null)
        {
            // Emails whose state returns money show a currency and an amount instead of an item.
            // moneyType 1 and 2 choose the label and icon; any other value leaves the previous
            // title, name and icon on screen.
            if (AuctionEmailMgr.IsGiveBackMoney(m_emailData.nAuctionState))
            {
                if (m_emailData.data.moneyType == 1)
                {
                    m_lblGoodsNameTitle.text = LocalLang.CommConst.STR_BONE + ":";
                    itemIcon.mainTexture = Store.i.GetIconTt("bones");
                    m_lblGoodsName.text = AuctionEmailMgr.i.GetMoneyByStateAndData(m_emailData.nAuctionState, data.data).ToString();
                }

                if (m_emailData.data.moneyType == 2)
                {
                    m_lblGoodsNameTitle.text = LocalLang.CommConst.STR_MONEY + ":";
                    itemIcon.mainTexture = Store.i.GetIconTt("50110001");
                    m_lblGoodsName.text = AuctionEmailMgr.i.GetMoneyByStateAndData(m_emailData.nAuctionState, data.data).ToString();
                }
            }
            else
            {
                m_lblGoodsNameTitle.text = LocalLang.Market.WUPIN + ":";
                // itemType 1 looks up a standard item by id and itemType 2 uses the pet data.
                // Other types, or an id that is not found, keep the previous name and icon.
                if (data.data.itemType == 1)
                {
                    StdItem stdItem = ItemMgr.i[m_emailData.data.strItemId];
                    if (stdItem != null)
                    {
                        m_lblGoodsName.text = stdItem.name;
                        itemIcon.mainTexture = Store.i.GetIconTt(stdItem.iconId);
                    }
                }
                if (data.data.itemType == 2 && data.data.m_petData != null)
                {
                    m_lblGoodsName.text = AuctionEmailMgr.GetPetTypeNameByData(data.data);
                    itemIcon.mainTexture = ResRef.i.dogPics(data.data.m_petData.type);
                }
            }
        }

        // Content and title are set even when data.data is null, because it is passed to the
        // getters as is. Tool.BreakLine is given 26 as its wrap argument.
        m_lblContent.text = Tool.BreakLine(AuctionEmailMgr.GetContentByStataAndData(data.nAuctionState, data.data), 26);
        m_lblRightTitle.text = AuctionEmailMgr.GetTextByState(m_emailData.nAuctionState);
    }

    public void OnClickCloseBtn()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void OnClickClearBtn()
    {
        if (AuctionEmailMgr.i.auctionEmailLt.Count <= 0)
        {
            NoticeUi.iNote(LocalLang.NO_EMAIL_EXIST);
            return;
        }
        // The clear request is sent with no callback, and the list is not rebuilt here.
        AuctionEmailLogic.ClearEmailList(null);
    }

    public void OnClickRightCloseBtn()
    {
        m_objRightPanel.SetActive(false);
        // With both references cleared, FreshUI does nothing until another row is selected.
        m_emailData = null;
        m_emailItemUI = null;
    }


    public void SendReadMsg()
    {
        // When nReadState is 2, the already-collected notice is shown and no open request is sent.
        // A row must have been selected first, because m_emailData is not null-checked.
        if (m_emailData.nReadState == 2)
        {
            NoticeUi.iNote(LocalLang.HAVE_GOT_AREADY);
            return;
        }
        AuctionEmailLogic.SendOpen(m_emailData.nEmailId);
    }

    public void ClearAllEmail()
    {
        if (null == grid) return;
        for (int i = 0; i < grid.transform.childCount; i++)
        {
            if (null == grid.transform.GetChild(i)) continue;
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // the loop. DetachChildren then empties the grid at once, so new rows are not mixed
            // with rows still waiting to be destroyed.
            Destroy(grid.transform.GetChild(i).gameObject);
        }
        grid.transform.DetachChildren();
    }

    public void FreshUI()
    {
        // Redraws only the row last passed to SetRightData.
        if (null == m_emailItemUI)
            return;
        m_emailItemUI.FreshUI();
    }

    void InitTxt()
    {
        m_lblClearBtn.text = LocalLang.UITxtConst.BTNCLEAR;
        m_lblLeftTitle.text = LocalLang.AUCTION_EMAIL;
        m_lblConfirmBtnName.text = LocalLang.UITxtConst.BTNOK;
    }
}
