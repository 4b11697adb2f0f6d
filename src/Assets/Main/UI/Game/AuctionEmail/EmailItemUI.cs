/*
 * Shows one row of the auction mail list and passes clicks on to the mail window. Awake links the
 * row's drag component to AuctionEmailUI's camera, so rows must be created while that window's
 * instance exists. SetData stores the email and its index. FreshUI re-reads the email by id from
 * AuctionEmailMgr and also updates the mail icon on the auction street screen.
 */
using UnityEngine;

public class EmailItemUI : MonoBehaviour
{
    public TextMesh m_lblAuctionState;
    public TextMesh m_lblReadState;
    public TextMesh m_lblEndTime;
    public UIDragCamera m_dragCam;
    public UISprite bag;

    int m_nIdx;
    AuctionEmailData m_emailData;

    void Awake()
    {
        m_dragCam.draggableCamera = AuctionEmailUI.i.m_camDragble;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void SetData(AuctionEmailData data, int nIdx)
    {
        if (data == null)
            return;
        // Even indices get the yellow background and odd ones blue, e.g. index 3 gives blue.
        if (nIdx % 2 == 0)
        {
            bag.spriteName = "yellow";
        }
        else
        {
            bag.spriteName = "blue";
        }
        m_nIdx = nIdx;
        m_emailData = data;
        //时间显示要判断
        if (Mathf.Abs((int)BaseData.nowServerDateTime.Subtract(m_emailData.time).TotalDays) >= 1)
        {
            m_lblEndTime.text = m_emailData.time.ToShortDateString();
        }
        else
        {
            m_lblEndTime.text = m_emailData.time.ToShortTimeString();
        }
        m_lblAuctionState.text = AuctionEmailMgr.GetTextByState(m_emailData.nAuctionState);
        m_lblReadState.text = (data.nReadState == 1) ? LocalLang.UNREAD : LocalLang.READED;
    }

    public void OnClickItem()
    {
        AuctionEmailUI.i.SetRightData(m_emailData, this);
    }
    public void FreshUI()
    {
        if (m_emailData == null)
            return;
        AuctionEmailData oneEmailData = AuctionEmailMgr.i.GetEmailDataById(m_emailData.nEmailId);
        // If the email is no longer found, SetData returns early on null and the row keeps its old
        // text.
        SetData(oneEmailData, m_nIdx);
        //刷新左上角按钮的图片
        if (AuctionEmailMgr.i.auctionEmailStateDict.ContainsKey(1) && AuctionEmailMgr.i.auctionEmailStateDict[1].Count > 0)
        {
            // Reached when the state dictionary holds a non-empty list under key 1; otherwise the
            // plain mail sprite is set.
            AuctionStreetUI.i.m_emailSprite.spriteName = "gotAuctionEmail";
        }
        else
            AuctionStreetUI.i.m_emailSprite.spriteName = "auctionEmail";
    }
}
