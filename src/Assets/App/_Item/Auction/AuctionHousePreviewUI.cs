/*
 * Shows one auction-house listing in a preview panel and turns its buttons into take-down, bid,
 * buy, detail and visit requests. The static SetData stores the listing in a shared static field,
 * makes sure the singleton panel is active and calls InitData. InitData fills labels, icon, time
 * left, currency sprite and progress bar, then shows or hides three objects depending on whether
 * the viewer is the owner, the top bidder or another buyer. Button handlers read that same stored
 * listing and call AuctionHouseLogic, and the callbacks refresh the scene before closing the
 * panel, which clears the stored listing.
 */
using UnityEngine;
using System;
public class AuctionHousePreviewUI : MonoBehaviour {


    /// <summary>
    /// Shown only when the viewer is the current top bidder and not the owner; hidden for the owner
    /// and for other buyers.
    /// </summary>
    public GameObject m_objBuyerCantSee;

    /// <summary>
    /// Hidden for the owner and shown for everyone else.
    /// </summary>
    public GameObject m_objSellerCantSee;

    /// <summary>
    /// Shown for the owner and for other buyers; hidden only for the current top bidder.
    /// </summary>
    public GameObject m_objTopPriceBuyerCantSee;


    /// <summary>
    /// When checked, the right button bids the typed price; when unchecked, it buys at the fixed
    /// price.
    /// </summary>
    public UICheckbox m_CheckAuction;             // 选择拍卖价格按钮


    public UITexture m_Icon;

    public TextMesh m_lblEndTime;                 // 剩余时间
    public TextMesh m_lblCurrentPriceName;
    public TextMesh m_lblCurrentPrice;            // 当前价格
    public TextMesh m_lblFixedPriceName;
    public TextMesh m_lblFixedPrice;              // 一口价

    public TextMesh m_lblTopPriceName;
    public TextMesh m_lblTopPriceUserName;        // 最高价人

    public TextMesh m_lblDes;                     // 描述

    public TextMesh m_lblName;                    // 物品名字



    public TextMesh m_lblLeftBtnName;
    public TextMesh m_lblRightBtnName;



    public TextMesh m_lblVisitBtnName;

    public TextMesh m_lblURTopPricePerson;


    public TextMesh m_lblCheckBoxAuctionName;
    public TextMesh m_lblCheckBoxFixedPriceName;

    public YxInput m_inputAuctionPrice;


    public UISprite slideBarSprite;
    public GameObject m_btnSee;
    public UISprite m_spMoneyType;

    /// <summary>
    /// Full width of the progress bar; an item listing with a fraction of 0.4 gets 175 * 0.4 = 70.
    /// </summary>
    private int m_nLength = 175;

    /// <summary>
    /// Static, so SetData can store a listing without an instance; OnClickCloseBtn sets it back to
    /// null.
    /// </summary>
    private static AuctionHouseItemData m_data;

    /// <summary>
    /// Set in Awake, so the most recently awakened panel is the one SetData fills.
    /// </summary>
    static AuctionHousePreviewUI _ins;
    public static AuctionHousePreviewUI i { get { return _ins; } }

    /// <summary>
    /// Registers the singleton and hides the panel until SetData shows it.
    /// </summary>
    void Awake()
    {
        _ins = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// On first activation this fills the panel from a listing SetData already stored; with no
    /// listing InitData returns at once.
    /// </summary>
    void Start()
    {
        InitData();
    }
    /// <summary>  把这个预览ui设置到集市摊位上 --------- m_data.isInitRefreshData = false </summary>
    public static void SetData(AuctionHouseItemData data)
    {
        // A null listing keeps the previous one and leaves the panel as it is.
        if (null==data)
        {
            return;
        }
        m_data = data;

        if (null==_ins)
        {
            AuctionHouseUI.i.m_tranPreviewUI.gameObject.SetActive(true);
        }
        // Awake hides the object, so a panel that has just registered is still inactive and must
        // be shown before it is filled.
        if (false==_ins.gameObject.activeSelf)
        {
            _ins.gameObject.SetActive(true);
        }
        _ins.InitData();
    }

    void InitData()
    {
        Debug.LogError("  InitData =====================  " + m_data);
        if (m_data == null)
        {
            return;
        }

        // Type 1 is an item and type 2 a pet; any other type leaves every label as it was.
        if (m_data.itemType == 1)         // 物品
        {
            InitStaticText();

            StdItem itemBase = null;


            if (!CommonUtils.IsEmpty(m_data.strItemId))
            {
                // With an empty id, itemBase stays null, so InitBtn returns early and the name and
                // icon keep the previous listing's values.
                itemBase = ItemMgr.i[m_data.strItemId.ToString()];
            }
            InitBtn(itemBase);


            m_lblCurrentPrice.text = m_data.nCurrentPrice.ToString();
            m_lblFixedPrice.text = m_data.nFixedPrice.ToString();
            m_lblTopPriceUserName.text = m_data.strTopPriceUserName;

            m_lblDes.text = Tool.BreakLine(m_data.strItemDes,20);

            m_lblLeftBtnName.text = LocalLang.UITxtConst.BTNPREVIEW;

            m_lblRightBtnName.text = LocalLang.UITxtConst.BTNOK;


            m_lblURTopPricePerson.text = LocalLang.U_R_TOP_PRICE;


            m_lblCheckBoxAuctionName.text = LocalLang.AUCTION_PRICE;
            m_lblCheckBoxFixedPriceName.text = LocalLang.FIXED_PRICE;

            // Whole hours, then leftover minutes without padding: 26 hours 5 minutes gives 1565 %
            // 60 = 5 and shows "26:5". Past the end time both parts turn negative.
            TimeSpan timeEnd = m_data.endTime.Subtract(BaseData.nowServerDateTime);

            m_lblEndTime.text = (int)(timeEnd.TotalHours) + ":" + (int)(timeEnd.TotalMinutes % 60);

            // For items only type 2 uses "money"; every other value, type 1 included, shows
            // "bones".
            m_spMoneyType.spriteName = m_data.moneyType==2? "money":"bones";

            // 初始化滑块长度；
            float per = m_data.bagItem.per;
            // A zero fraction gets width 1 rather than 0.
            if (0 == per)
            {
                slideBarSprite.transform.localScale = new Vector3(1, 12, 1); 
            }
            else
            {
                slideBarSprite.transform.localScale = new Vector3(m_nLength * per, 12, 1);
            }

            if (itemBase != null)
            {

                m_lblName.text = itemBase.name;
                //设置物品icon
                m_Icon.mainTexture = (Texture)Store.i.GetIconTt(itemBase.iconId);
            }


            









            // The owner is matched by string user id and the top bidder by numeric id. The owner
            // check comes first, so an owner who is also top bidder is treated as owner, and the
            // right button becomes the cancel action.
            if (m_data.strOwnerUserId == DataFactory.MyUserId)
            {
                m_objTopPriceBuyerCantSee.SetActive(true);
                m_objSellerCantSee.SetActive(false);
                m_objBuyerCantSee.SetActive(false);

                m_lblRightBtnName.text = LocalLang.CANCEL_AUCTION;
            }
            else
            {
                if (m_data.nTopPriceUserId == DataFactory.MyUserNId)
                {
                    m_objTopPriceBuyerCantSee.SetActive(false);
                    m_objBuyerCantSee.SetActive(true);
                    m_objSellerCantSee.SetActive(true);
                }
                else
                {
                    m_objBuyerCantSee.SetActive(false);
                    m_objTopPriceBuyerCantSee.SetActive(true);
                    m_objSellerCantSee.SetActive(true);
                }

            }


        }
        else if (m_data.itemType == 2)          // 宠物
        {
            // Pet listings always show a full-width bar.
            slideBarSprite.transform.localScale = new Vector3(m_nLength, 12, 1);

            InitStaticText();

            m_lblCurrentPrice.text = m_data.nCurrentPrice.ToString();
            m_lblFixedPrice.text = m_data.nFixedPrice.ToString();
            m_lblTopPriceUserName.text = m_data.strTopPriceUserName;
            m_lblDes.text = Tool.BreakLine(m_data.strItemDes,20);
            m_lblLeftBtnName.text = LocalLang.UITxtConst.BTNPREVIEW;
            m_lblRightBtnName.text = LocalLang.UITxtConst.BTNOK;
            m_lblURTopPricePerson.text = LocalLang.U_R_TOP_PRICE;


            m_lblCheckBoxAuctionName.text = LocalLang.AUCTION_PRICE;
            m_lblCheckBoxFixedPriceName.text = LocalLang.FIXED_PRICE;

            TimeSpan timeEnd = m_data.endTime.Subtract(BaseData.nowServerDateTime);

            m_lblEndTime.text = (int)(timeEnd.TotalHours) + ":" + (int)(timeEnd.TotalMinutes % 60);

            // Pets show "auctionMoney" for type 1 and "bones" otherwise, unlike the item branch.
            m_spMoneyType.spriteName = m_data.moneyType == 1 ? "auctionMoney" : "bones";

            if (m_data.m_petData != null)
            {
                m_lblName.text = AuctionEmailMgr.GetPetTypeNameByData(m_data);

                m_Icon.mainTexture = ResRef.i.dogPics(m_data.m_petData.type);
            }
            else
            {
                // Without pet data the icon is cleared, but the name label keeps its previous
                // text.
                m_Icon.mainTexture = null;
            }

            if (m_data.strOwnerUserId == DataFactory.MyUserId)
            {
                m_objTopPriceBuyerCantSee.SetActive(true);
                m_objSellerCantSee.SetActive(false);
                m_objBuyerCantSee.SetActive(false);

                m_lblRightBtnName.text = LocalLang.CANCEL_AUCTION;
            }
            else
            {
                if (m_data.nTopPriceUserId == DataFactory.MyUserNId)
                {
                    m_objTopPriceBuyerCantSee.SetActive(false);
                    m_objBuyerCantSee.SetActive(true);
                    m_objSellerCantSee.SetActive(true);
                }
                else
                {
                    m_objBuyerCantSee.SetActive(false);
                    m_objTopPriceBuyerCantSee.SetActive(true);
                    m_objSellerCantSee.SetActive(true);
                }

            }
        }
    }

    /// <summary>
    /// An item id takes precedence over pet data; with neither, nothing opens.
    /// </summary>
    public void OnClickLeftBtn()
    {
        if (m_data == null)
        {
            return;
        }

        if (!CommonUtils.IsEmpty(m_data.strItemId))
        {
            AuctionMarketDetailUI.OpenUI(m_data.strItemId);
        }
        else
        {
            if (m_data.m_petData != null)
            {
                AuctionMarketDetailUI.OpenUI(m_data.m_petData);
            }
        }
    }

    /// <summary>
    /// The owner takes the listing down, the top bidder just closes the panel, and anyone else bids
    /// or buys depending on the checkbox.
    /// </summary>
    public void OnClickRightBtn()
    {
        if (m_data.strOwnerUserId == DataFactory.MyUserId)      // 拿回去
        {
            if (m_data.itemType == 1)
            {
                if (CommonUtils.IsEmpty(m_data.strItemId))
                    return;

                // Taking down an item needs the id to resolve in ItemMgr, since its name is passed
                // to SendOff; otherwise nothing is sent.
                StdItem itemBase = ItemMgr.i[m_data.strItemId.ToString()];

                if (itemBase != null)
                {
                    AuctionHouseLogic.SendOff(m_data.id, itemBase.name,OffCallBack);
                }
            }

            if (m_data.itemType == 2)
            {
                if (m_data.m_petData == null)
                    return;

                AuctionHouseLogic.SendOff(m_data.id, AuctionEmailMgr.GetPetTypeNameByData(m_data.m_petData),OffCallBack);
            }
           
        }
        else                                            //出价
        {
            if (m_data.nTopPriceUserId == DataFactory.MyUserNId)
            {
                OnClickCloseBtn();
            }
            else if (m_CheckAuction.isChecked)
            {
                string txt = m_inputAuctionPrice.text;
                if (CommonUtils.IsEmpty(txt))
                {
                    NoticeUi.iNote(LocalLang.Market.TIP3);
                    return;
                }
                // Only a price below the current one is rejected, so with a current price of 100,
                // a typed 100 passes.
                int price = CommonUtils.ParseInt(txt);
                if (price < m_data.nCurrentPrice)
                {
                    NoticeUi.iNote(LocalLang.MONEY_CANT_LESS_THAN_CURRENT_AUCTION_PRICE);
                    return;
                }

                // Type 1 is checked against rmbMoney and type 2 against gameMoney. The local
                // balance is lowered before the request is sent; any other type skips both the
                // check and the deduction.
                if (m_data.moneyType == 1)
                {
                    if (price > DataFactory.MyUserData.rmbMoney)
                    {
                        NoticeUi.iNote(LocalLang.ConfirmUi.rmbTip);
                        return ;
                    }
                    else
                    {
                        DataFactory.MyUserData.rmbMoney -= price;
                    }
                }
                else if (m_data.moneyType == 2)
                {
                    if (price > DataFactory.MyUserData.gameMoney)
                    {
                        NoticeUi.iNote(LocalLang.ConfirmUi.payTip);
                        return;
                    }
                    else
                    {
                        DataFactory.MyUserData.gameMoney -= price;
                    }

                }

                AuctionHouseLogic.SendBid(m_data.id, price, BidCallBack);
            }
            else
            {
                // Buying at the fixed price uses the same currency check and local deduction as a
                // bid.
                if (m_data.moneyType == 1)
                {
                    if (m_data.nFixedPrice > DataFactory.MyUserData.rmbMoney)
                    {
                        NoticeUi.iNote(LocalLang.ConfirmUi.rmbTip);
                        return;
                    }
                    else
                    {
                        DataFactory.MyUserData.rmbMoney -= m_data.nFixedPrice;
                    }
                }
                else if (m_data.moneyType == 2)
                {
                    if (m_data.nFixedPrice > DataFactory.MyUserData.gameMoney)
                    {
                        NoticeUi.iNote(LocalLang.ConfirmUi.payTip);
                        return;
                    }
                    else
                    {
                        DataFactory.MyUserData.gameMoney -= m_data.nFixedPrice;
                    }
                }
                AuctionHouseLogic.SendBuy(m_data.id, BuyCallBack);
            }
        }
    }

    public void OnClickVisitBtn()
    {
        // A zero id means no one has bid, so there is no one to visit.
        if (m_data.nTopPriceUserId != 0)
        {
            ParkMgr.i.VisitUser(m_data.nTopPriceUserId.ToString());
        }
    }

    /// <summary>
    /// Clears the shared listing as well as hiding the panel, so reopening needs another SetData.
    /// </summary>
    public void OnClickCloseBtn()
    {
        m_data = null;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// These labels are the same for items and pets.
    /// </summary>
    void InitStaticText()
    {
        m_lblCurrentPriceName.text = LocalLang.CURRENT_FIXED_PRICE + ":";
        m_lblFixedPriceName.text = LocalLang.FIXED_PRICE + ":";
        m_lblTopPriceName.text = LocalLang.TOP_PRICE + ":";
        m_lblVisitBtnName.text = LocalLang.UITxtConst.BTNVISIT;
        

    }

    /// <summary>
    /// After a take-down the whole scene is refreshed, not just one slot.
    /// </summary>
    void OffCallBack(object param)
    {
        AuctionHouseScene.i.Fresh();
        OnClickCloseBtn();
        TipDlg.i.AlertMsg(string.Empty, LocalLang.Market.SUCC_REMOVE, LocalLang.OK);
    }

    /// <summary>
    /// The response may carry the updated listing under "auction_data"; without it the alert and
    /// close still happen.
    /// </summary>
    void BidCallBack(object param)
    {
        if(param!=null)
        {
            JSONObject info=param as JSONObject;
            System.Collections.Hashtable auciton_data = info.GetRecd<System.Collections.Hashtable>("auction_data");
            if(auciton_data!=null)
            {
                AuctionHouseItemData data=AuctionHouseMgr.Parse(auciton_data);
                // This has to run before OnClickCloseBtn, which sets m_data to null.
                m_data.Copy(data);
                AuctionHouseScene.i.FreshItem(data);
            }
        }

        TipDlg.i.AlertMsg(string.Empty, LocalLang.AUCTION_COMPLETE, LocalLang.OK);
        OnClickCloseBtn();
    }

    void BuyCallBack(object param)
    {
        Debug.LogError("BuyCallBack succ =============== ");

        // The bought slot is replaced with empty data at the same index, read from m_data before
        // the close clears it.
        AuctionHouseScene.i.FreshItem(AuctionHouseItemData.GenEmptyData(m_data.index));
        TipDlg.i.AlertMsg(string.Empty, LocalLang.BUY_COMPLETE, LocalLang.OK);
        OnClickCloseBtn();
    }
    /// <summary>
    /// Hides the preview button, then shows it again only for some categories, found by comparing
    /// the masked id with ItemType. Furniture always shows it; clothing shows it unless the id
    /// matches the listed patterns; food and rooms show it only for the listed values. A null item
    /// leaves the button as it was.
    /// </summary>
    void InitBtn(StdItem item)
    {
        if (item == null) { return; }

        Tool.NGUIActive(false,m_btnSee);
        switch (item.nId & 0x70000000)
        {
            case (int)ItemType.Cloth://服饰
                // Ids matching this pattern keep the button hidden.
                if ((item.nId & 807337984) == 806551552)
                {
                    Debug.Log("春春丸不显示");
                }
                else
                {
                    switch (item.nId & 0x7FF00000)
                    {
                        case 809500672:
                        case 810549248:
                        case 811597824:
                        case 812646400:
                            break;
                        default:
                            Tool.NGUIActive(true, m_btnSee);
                            break;
                    }
                }
                break;
            case (int)ItemType.Food://食物
                int type = (item.nId & 0x7FF00000);
                switch (type)
                {
                    case 541065216:
                        Tool.NGUIActive(true, m_btnSee);
                        break;
                }
                break;
            case (int)ItemType.Home://家具
                Tool.NGUIActive(true, m_btnSee);
                break;
            case (int)ItemType.House://房间
                switch (item.nId & 0x7FF00000)
                {
                    case 1074790400:
                    case 1075838976:
                    case 1078984704:
                        Tool.NGUIActive(true, m_btnSee);
                        break;
                }
                break;

            default:
                Debug.Log("___default");
                break;
        }
    }
}
