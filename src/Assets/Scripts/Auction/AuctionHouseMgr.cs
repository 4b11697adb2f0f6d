/*
 * Holds the listings shown for the current auction street, keyed by slot index, and parses server
 * auction records into AuctionHouseItemData. ParseGet replaces the whole dictionary from an
 * auction_data reply and drops expired or non-sale entries through OverDue. ParseAdd parses the
 * same format but passes each live entry to AuctionHouseScene instead of storing it. Parse is
 * static and is also used by AuctionEmailMgr for mail attachments, and EnterAuctionHouse and Exit
 * both empty the dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 拍卖行管理类
/// </summary>
public class AuctionHouseMgr
{
    private AuctionStoreData m_crtStoreData;

    /// <summary>
    /// 当前拍卖行的数据
    /// </summary>
    public AuctionStoreData m_CurrentStoredata
    {
        get
        {
            // Loaded from AuctionStreetMgr at its current index the first time it is read while
            // null, so assigning null makes the next read load it again.
            if (m_crtStoreData == null)
            {
                m_crtStoreData = AuctionStreetMgr.i.GetDataByIndex(AuctionStreetMgr.i.m_nCurrIndx, true);
            }
            return m_crtStoreData;
        }
        set
        {
            m_crtStoreData = value;
        }
    }
    /// <summary>
    /// 拍卖物品的数据列表
    /// </summary>
    public Dictionary<int, AuctionHouseItemData> m_auctionHouseItemData = new Dictionary<int, AuctionHouseItemData>();

    /// <summary>
    /// 是否可以刷新，如果小于某个时间那么就不刷新
    /// </summary>
    public DateTime m_lastFreshTime = DateTime.Now;

    /// <summary>
    /// 刷新间隔
    /// </summary>
    public bool IsCanFresh
    {
        get
        {
            // Compares whole seconds since m_lastFreshTime: 10.9 s truncates to 10 and gives
            // false, while 11 s gives true. m_lastFreshTime starts at construction time, so the
            // property is false for the first ten seconds after the instance is made.
            if ((int)DateTime.Now.Subtract(m_lastFreshTime).TotalSeconds <= 10)
            {
                return false;
            }
            return true;
        }
    }
    private static AuctionHouseMgr _ins;
    public static AuctionHouseMgr i
    {
        get
        {
            if (_ins == null)
            {
                _ins = new AuctionHouseMgr();
            }
            return _ins;
        }
    }

    public AuctionHouseMgr()
    {
    }
    /// <summary>
    /// 得到拍卖行的物品列表通过格子索引
    /// </summary>
    public void ParseGet(JSONObject jo)
    {
        // Cleared before the input checks, so a null reply or one without auction_data leaves no
        // listings.
        m_auctionHouseItemData.Clear();
        if (jo == null)
        {
            Debug.LogError("=====================================jo为空");
            return;
        }
        Hashtable itemDataTab = jo.GetRecd<Hashtable>("auction_data");
        if (itemDataTab == null)
        {
            Debug.LogError("=====================================data为空");
            return;
        }

        // OverDue is true for an empty slot, for any state other than 1, for a slot with neither
        // item id nor pet, and for an endTime at or before server time. Only live sale listings
        // therefore reach AddData, and a later entry with the same index replaces an earlier one.
        foreach (Hashtable itemtab in itemDataTab.Values)
        {
            AuctionHouseItemData data = Parse(itemtab);
            if (data == null)
                continue;

            // 已经过期了
            if (data.OverDue)
            {
                Debug.LogError("=====================================已经过期了为空" + data.ToString() + ", endTime:" + data.endTime.ToString() + ", nowServerDateTime:" + BaseData.nowServerDateTime.ToString());
                continue;
            }
            Debug.Log("=====================添加数据：" + data.ToString());
            AddData(data);
        }
    }

    public void ParseDataTable(Hashtable table)
    {
        if (table == null)
            return;
    }
    /// <summary>
    /// 得到强类型数据
    /// </summary>
    public static AuctionHouseItemData Parse(Hashtable itemTab)
    {
        // Returns null only for a null table. Otherwise a record is always returned, holding just
        // the top-level fields when auction_data_json is absent.
        if (itemTab == null)
        {
            Debug.LogError("===========================================没有itemTab");
            return null;
        }

        AuctionHouseItemData data = new AuctionHouseItemData();
        data.id = CommonUtils.GetVal<int>(itemTab, "id");
        data.index = CommonUtils.GetVal<int>(itemTab, "auction_idx");
        data.strOwnerUserId = CommonUtils.GetVal<string>(itemTab, "user_id");
        data.nTopPriceUserId = CommonUtils.GetVal<int>(itemTab, "t_user_id");
        data.nCurrentPrice = CommonUtils.GetVal<int>(itemTab, "bid_price");
        data.nFixedPrice = CommonUtils.GetVal<int>(itemTab, "fixed_price");
        data.state = CommonUtils.GetVal<int>(itemTab, "state");
        data.key = CommonUtils.GetVal<string>(itemTab, "auction_key");
        data.moneyType = CommonUtils.GetVal<int>(itemTab, "money_type");
        data.itemType = CommonUtils.GetVal<int>(itemTab, "type");

        // expire is read as a string and converted by CommonUtils.DateParse into endTime, which
        // OverDue compares with server time.
        string strTime = CommonUtils.GetVal<string>(itemTab, "expire");
        data.endTime = CommonUtils.DateParse(strTime);

        Hashtable jsonData = CommonUtils.GetVal<Hashtable>(itemTab, "auction_data_json");
        if (jsonData == null)
            return data;

        // The owner name, top bidder name and description arrive Base64-encoded and are decoded in
        // place.
        data.strOwberUserName = CommonUtils.GetVal<string>(jsonData, "name");
        data.strOwberUserName = CommonUtils.Base64Decode(data.strOwberUserName);

        // The Sex setter sets IsBoy true only for the string "1".
        data.Sex = CommonUtils.GetVal<string>(jsonData, "us");


        //头像信息
        string headUrl = CommonUtils.URLDecode(CommonUtils.GetVal<string>(jsonData, "img"));
        // Updates the shared head-image record for the owner as a side effect; the image version
        // is set only when the decoded URL is non-empty.
        ImgData imgData = HeadImgManager.GetImgData(data.strOwnerUserId);
        imgData.HeadUrl = headUrl;
        if (!CommonUtils.IsEmpty(imgData.HeadUrl))
        {
            imgData.ImgVer = CommonUtils.ParseInt(CommonUtils.GetVal<string>(jsonData, "iv"));
        }

        data.strTopPriceUserName = CommonUtils.GetVal<string>(jsonData, "t_name");
        data.strTopPriceUserName = CommonUtils.Base64Decode(data.strTopPriceUserName);


        data.strItemDes = CommonUtils.GetVal<string>(jsonData, "des");
        data.strItemDes = CommonUtils.Base64Decode(data.strItemDes);

        //物品信息
        Hashtable bagTab = CommonUtils.GetVal<Hashtable>(jsonData, "bd");
        // bd marks an item listing: its i becomes strItemId and the whole table is turned into a
        // BagItem.
        if (bagTab != null)
        {
            string strItemId = CommonUtils.GetVal<string>(bagTab, "i");
            data.strItemId = strItemId;
            data.bagItem = BagMgr.i.GetBagItem(bagTab);
        }

        //宠物信息
        Hashtable gameTab = CommonUtils.GetVal<Hashtable>(jsonData, "dd");
        // Without dd the record has no pet. With it, a GameData is initialised for the owner,
        // filled from the table and given its skin as JSON text.
        if (gameTab == null)
            return data;
        GameData gameData = new GameData();
        gameData.Init(data.strOwnerUserId);
        UserDataAction.ParseDogData(gameData, gameTab);
        Hashtable _skin = CommonUtils.GetVal<Hashtable>(gameTab, "skin");
        gameData.skin = JSONObject.ToString(_skin);
        data.m_petData = gameData;

        return data;
    }

    public void ParseAdd(JSONObject json)
    {
        Hashtable dataresult = json.GetRecd<Hashtable>("auction_data");

        // Each live record goes to AuctionHouseScene.FreshItem when the scene exists; nothing is
        // written to m_auctionHouseItemData here.
        foreach (Hashtable infotab in dataresult.Values)
        {
            AuctionHouseItemData data = Parse(infotab);
            if (data == null)
                continue;

            // 已经过期了
            if (data.OverDue)
            {
                continue;
            }

            if (null != AuctionHouseScene.i)
                AuctionHouseScene.i.FreshItem(data, true);
        }
    }

    /// <summary>
    /// 玩家进入拍卖行调用
    /// </summary>
    public void EnterAuctionHouse()
    {
        // Starts each visit with no listings until ParseGet or AddData fills them.
        ResetData();
    }

    private void ResetData()
    {
        m_auctionHouseItemData.Clear();
    }


    public void Exit()
    {
        ResetData();
    }

    public void AddData(AuctionHouseItemData data)
    {
        if (data == null)
            return;

        // Keyed by slot index, so a record for an occupied index replaces the old one; a null
        // record is ignored.
        m_auctionHouseItemData[data.index] = data;
    }
}
