/*
 * Keeps the client's auction mail and turns each mail's state code and attached auction record
 * into a title, a body and a refund amount. ParseGet clears all three collections and reads the
 * "opened" and "new_email" tables. Opened mail is filed under key 2 of auctionEmailStateDict and
 * new mail under key 1, and every mail is also filed by id in auctionEmailIdDict. auctionEmailLt
 * is then rebuilt as new mail followed by opened mail. OpenEmailCallBack and ClearEmailCallBack
 * handle server replies, applying attached money, items and dogs and redrawing the mail UI when it
 * is open. The static text helpers share the state codes 1 to 9 and read only the
 * AuctionHouseItemData passed to them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AuctionEmailMgr
{
    /// <summary>
    /// 邮件分类，按照状态分类
    /// </summary>
    public Dictionary<int, List<AuctionEmailData>> auctionEmailStateDict = new Dictionary<int, List<AuctionEmailData>>();

    /// <summary>
    /// 邮件分类，按照Id分类
    /// </summary>
    public Dictionary<int, AuctionEmailData> auctionEmailIdDict = new Dictionary<int, AuctionEmailData>();

    /// <summary>
    /// 邮件列表数据
    /// </summary>
    public List<AuctionEmailData> auctionEmailLt = new List<AuctionEmailData>();

    /// <summary>
    /// Created lazily by i; nothing in this class resets it, so every caller shares one instance
    /// and its three collections.
    /// </summary>
    private static AuctionEmailMgr _ins;

    public AuctionEmailMgr()
    {
    }

    /// <summary>
    /// Creates the shared instance on first access; later reads return the same object.
    /// </summary>
    public static AuctionEmailMgr i
    {
        get
        {
            if (_ins == null)
            {
                _ins = new AuctionEmailMgr();
            }
            return _ins;
        }
    }

    /// <summary>
    /// Looks the mail up in auctionEmailIdDict, which ParseOpenTable and ParseNewTable fill; an id
    /// not seen since the last ParseGet returns null.
    /// </summary>
    public AuctionEmailData GetEmailDataById(int nId)
    {
        if (auctionEmailIdDict.ContainsKey(nId))
            return auctionEmailIdDict[nId];
        return null;
    }

    /// <summary>
    /// 获得几种标题
    /// </summary>
    public static string GetTextByState(int nState)
    {
        // Several codes share one title: 1, 5 and 8 give the auction-failed text, 2 and 6 the
        // auction-success text, and 3 and 7 the sale-success text. Any code outside 1 to 9 gives
        // an empty title.
        switch (nState)
        {
            //当前竞拍最高价格被超过
            case 1:
            //不可购买
            case 5:
            //拍卖流拍
            case 8:
                return LocalLang.AUCTION_FAIL;
            //最高竞拍成功，获得物品
            case 2:
            //指定价格购买成功
            case 6:
                return LocalLang.AUCTION_SUCC;
            //物品出售失败
            case 9:
                return LocalLang.SELL_FAIL;
            //物品出售成功
            case 3:
            //指定价格卖出成功
            case 7:
                return LocalLang.SELL_SUCC;
            //下架成功 不需要显示正文
            case 4:
                return LocalLang.Market.SUCC_REMOVE;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// 根据状态以及数据，获得邮件正文
    /// </summary>
    public static string GetContentByStataAndData(int nState, AuctionHouseItemData data)
    {
        //如果数据为空，那么不获得数据
        if (data == null || (data.m_petData == null && CommonUtils.IsEmpty(data.strItemId)))
            return string.Empty;

        //物品类型为物品
        if (data.itemType == 1)
        {
            // Reached only when data is non-null and holds a pet or an item id. Each body names
            // the item through GetItemNameByItemId. States 1, 8, 5 and 3 also insert the currency
            // name and nCurrentPrice, while state 7 inserts nFixedPrice instead. For example,
            // state 7 with moneyType 2 and nFixedPrice 300 formats STR_MONEY and 300 into the sold
            // text.
            switch (nState)
            {
                //    - 当前竞拍最高价格被超过 返回最高价格
                case 1:
                //    - 流拍
                case 8:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.AUCTION_FAIL_GET_MONEY, GetItemNameByItemId(data.strItemId), GetMoneyNameByMoneyType(data.moneyType), data.nCurrentPrice);
                    }
                //    - 不可购买
                case 5:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.AUCTION_FAIL_OTHER_OFF_GOODS, GetItemNameByItemId(data.strItemId), GetMoneyNameByMoneyType(data.moneyType), data.nCurrentPrice);
                    }
                //    - 成功购买物品 无返回值
                //    - 指定价格购买成功
                case 2:
                case 6:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.CONGRANTULATE_U_AUCTION_SUCC_GET_GOODS, GetItemNameByItemId(data.strItemId));
                    }
                //    - 主动下架成功 无返回值
                case 4:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.OFF_AUCTION_SUCC, GetItemNameByItemId(data.strItemId));
                    }
                //    - 物品出售成功
                case 3:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.CONGRANTULATE_UR_GOODS_SELLED_SUCC, GetItemNameByItemId(data.strItemId), GetMoneyNameByMoneyType(data.moneyType), data.nCurrentPrice);
                    }
                //    - 指定价格卖出成功
                case 7:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.CONGRANTULATE_UR_GOODS_SELLED_SUCC, GetItemNameByItemId(data.strItemId), GetMoneyNameByMoneyType(data.moneyType), data.nFixedPrice);
                    }
                //    - 物品出售失败
                case 9:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.SELL_FAIL_GET_GOODS, GetItemNameByItemId(data.strItemId));
                    }
                // An unknown state code leaves the switch and reaches the final empty return.
                default:
                    break;
            }
        }
        //物品类型为宠物
        else if (data.itemType == 2
            || data.m_petData != null)
        {
            // Chosen when itemType is 2, or when itemType is anything other than 1 and a pet is
            // attached. The bodies follow the item branch case for case but name the pet through
            // GetPetTypeNameByData, which gives an empty name for an out-of-range type.
            switch (nState)
            {
                //    - 当前竞拍最高价格被超过 返回最高价格
                case 1:
                //    - 流拍
                case 8:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.AUCTION_FAIL_GET_MONEY, GetPetTypeNameByData(data), GetMoneyNameByMoneyType(data.moneyType), data.nCurrentPrice);
                    }
                //    - 不可购买
                case 5:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.AUCTION_FAIL_OTHER_OFF_GOODS, GetPetTypeNameByData(data), GetMoneyNameByMoneyType(data.moneyType), data.nCurrentPrice);
                    }
                //    - 成功购买物品 无返回值
                //    - 指定价格购买成功
                case 2:
                case 6:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.CONGRANTULATE_U_AUCTION_SUCC_GET_GOODS, GetPetTypeNameByData(data));
                    }
                //    - 主动下架成功 无返回值
                case 4:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.OFF_AUCTION_SUCC, GetPetTypeNameByData(data));
                    }
                //    - 物品出售成功
                case 3:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.CONGRANTULATE_UR_GOODS_SELLED_SUCC, GetPetTypeNameByData(data), GetMoneyNameByMoneyType(data.moneyType), data.nCurrentPrice);
                    }
                //    - 指定价格卖出成功
                case 7:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.CONGRANTULATE_UR_GOODS_SELLED_SUCC, GetPetTypeNameByData(data), GetMoneyNameByMoneyType(data.moneyType), data.nFixedPrice);
                    }
                //    - 物品出售失败
                case 9:
                    {
                        if (data == null)
                            return string.Empty;
                        return string.Format(LocalLang.SELL_FAIL_GET_GOODS, GetPetTypeNameByData(data));
                    }
                default:
                    break;
            }
        }
        else
        {
            // The record is neither item type 1, nor type 2, nor carries a pet, so there is no
            // body.
            return string.Empty;
        }
        // Reached for state codes that neither branch's switch handles.
        return string.Empty;
    }

    /// <summary>
    /// 获得相应的金钱
    /// </summary>
    public int GetMoneyByStateAndData(int nState, AuctionHouseItemData data)
    {
        //如果数据为空，那么不获得数据
        if (data == null || (data.m_petData == null && CommonUtils.IsEmpty(data.strItemId)))
            return 0;

        // Returns the amount paid back with the mail: nCurrentPrice for states 1, 8, 5 and 3,
        // nFixedPrice for state 7, and 0 for 2, 4, 6, 9 and unknown codes. The states that return
        // a price are the ones for which IsGiveBackMoney is true. For example, state 8 with
        // nCurrentPrice 120 returns 120.
        switch (nState)
        {
            //    - 当前竞拍最高价格被超过 返回最高价格
            case 1:
            //    - 流拍
            case 8:
                {
                    if (data == null)
                        return 0;
                    return data.nCurrentPrice;
                }
            //    - 不可购买
            case 5:
                {
                    if (data == null)
                        return 0;
                    return data.nCurrentPrice;
                }
            //    - 成功购买物品 无返回值
            //    - 指定价格购买成功
            case 2:
            case 6:
                {
                    if (data == null)
                        return 0;
                    return 0;
                }
            //    - 主动下架成功 无返回值
            case 4:
                {
                    if (data == null)
                        return 0;
                    return 0;
                }
            //    - 物品出售成功 出售的样式 以及
            case 3:
                {
                    if (data == null)
                        return 0;
                    return data.nCurrentPrice;
                }
            //物品拍卖成功
            case 7:
                {
                    if (data == null)
                        return 0;
                    return data.nFixedPrice;
                }
            //    - 物品出售失败
            case 9:
                {
                    if (data == null)
                        return 0;
                    return 0;
                }
            default:
                break;
        }
        return 0;
    }

    /// <summary>
    /// 是否需要返回金钱，判断数据类型
    /// </summary>
    public static bool IsGiveBackMoney(int nType)
    {
        // Returns true for states 1, 3, 5, 7 and 8, the same states for which
        // GetMoneyByStateAndData returns a price; every other code, unknown ones included, gives
        // false.
        switch (nType)
        {
            //    1.当前竞拍最高价格被超过 返回最高价格 （已测试）
            case 1:
            //    3.物品出售成功 出售的样式 以及返回价格 （已测试）
            case 3:
            //    5.不可购买 已测试
            case 5:
            //    7.指定价格物品卖出成功（已测试）
            case 7:
            //    8.流拍 （已测试）
            case 8:
                return true;
            //    - 成功购买物品 无返回值 （已测试）
            case 2:
            //    - 主动下架成功 无返回值 （已测试）
            case 4:
            //    - 指定价格购买成功（已测试）
            case 6:
            //    - 物品出售失败 （已测试）
            case 9:
                return false;
            default:
                return false;
        }
    }

    /// <summary>
    /// 获得金钱的名称
    /// </summary>
    private static string GetMoneyNameByMoneyType(int nType)
    {
        //货币类型：1骨头 2货币
        if (nType == 1)
            return LocalLang.CommConst.STR_BONE;
        else if (nType == 2)
            return LocalLang.CommConst.STR_MONEY;

        // Any money type other than 1 or 2 gives an empty name, which then appears blank in the
        // formatted body.
        return string.Empty;
    }

    /// <summary>
    /// Valid pet types run from 1 to DOG_NAMES.Length and index DOG_NAMES at type - 1. A null
    /// record, a missing pet or a type outside that range yields an empty string. An xt above 50
    /// appends xt as a percentage, so type 2 with xt 80 gives DOG_NAMES[1] + "(80%)"; an xt of 50
    /// or less returns STR_FCZ instead.
    /// </summary>
    public static string GetPetTypeNameByData(AuctionHouseItemData data)
    {
        if (data == null)
            return string.Empty;

        if (data.m_petData == null)
        {
            return string.Empty;
        }

        //狗种类错误
        if (Constants.DOG_NAMES.Length < data.m_petData.type || 0 >= data.m_petData.type)
        {
            return string.Empty;
        }
        return data.m_petData.xt > 50 ? (Constants.DOG_NAMES[data.m_petData.type - 1] + "(" + data.m_petData.xt + "%)") : LocalLang.DogInfoConst.STR_FCZ;
    }

    /// <summary>
    /// Applies the same range and xt rules as the AuctionHouseItemData overload directly to a
    /// GameData.
    /// </summary>
    public static string GetPetTypeNameByData(GameData data)
    {
        if (data == null)
            return string.Empty;


        //狗种类错误
        if (Constants.DOG_NAMES.Length < data.type || 0 >= data.type)
        {
            return string.Empty;
        }
        return data.xt > 50 ? (Constants.DOG_NAMES[data.type - 1] + "(" + data.xt + "%)") : LocalLang.DogInfoConst.STR_FCZ;
    }

    /// <summary>
    /// Resolves the name through ItemMgr by id; an empty id, or an id ItemMgr returns null for,
    /// gives an empty string.
    /// </summary>
    private static string GetItemNameByItemId(string strItemId)
    {
        if (CommonUtils.IsEmpty(strItemId))
            return string.Empty;

        StdItem itemData = ItemMgr.i[strItemId];
        if (itemData == null)
            return string.Empty;

        return itemData.name;
    }

    /// <summary>
    /// A null json returns before anything is cleared. Otherwise all mail is dropped first, so a
    /// reply without auction_email_data leaves the collections empty rather than stale.
    /// </summary>
    public void ParseGet(JSONObject json)
    {
        if (json == null)
            return;

        ResetEmailData();

        Hashtable HashData = json.GetRecd<Hashtable>("auction_email_data");
        if(null == HashData)
            return;

        Hashtable emailDataJson = CommonUtils.GetVal<Hashtable>(HashData, "auction_email_data_json");
        ParseDataJson(emailDataJson);

        // ParseOpenTable and ParseNewTable already appended to this list in table order. Clearing
        // it and appending the sorted key-1 list and then the sorted key-2 list puts new mail
        // first and opened mail after, each by descending id. For example, new ids 7 and 9 with
        // opened ids 3 and 8 give 9, 7, 8, 3.
        auctionEmailLt.Clear();
        if (auctionEmailStateDict.ContainsKey(1))
        {
            auctionEmailLt.AddRange(auctionEmailStateDict[1]);
        }
        if (auctionEmailStateDict.ContainsKey(2))
        {
            auctionEmailLt.AddRange(auctionEmailStateDict[2]);
        }
    }
    /// <summary>
    /// Parses opened mail before new mail. The street UI's mail icon is then set to the got-mail
    /// sprite when at least one new mail exists, and to the plain sprite otherwise.
    /// </summary>
    private void ParseDataJson(Hashtable dataJson)
    {
        if (null == dataJson)
            return;

        Hashtable openTab = CommonUtils.GetVal<Hashtable>(dataJson, "opened");
        ParseOpenTable(openTab);

        Hashtable newTab = CommonUtils.GetVal<Hashtable>(dataJson, "new_email");
        ParseNewTable(newTab);

        if (null != AuctionStreetUI.i)
        {
            if (i.auctionEmailStateDict.ContainsKey(1) && i.auctionEmailStateDict[1].Count > 0)
                AuctionStreetUI.i.m_emailSprite.spriteName = "gotAuctionEmail";
            else
                AuctionStreetUI.i.m_emailSprite.spriteName = "auctionEmail";
        }
    }
    /// <summary>
    /// Each entry becomes an opened mail with nReadState 2 and is filed under key 2; entries read
    /// as null are skipped. A repeated id overwrites the earlier mail in auctionEmailIdDict while
    /// both copies stay in the lists.
    /// </summary>
    private void ParseOpenTable(Hashtable table)
    {
        if (null == table)
            return;

        foreach (string timeKey in table.Keys)
        {
            Hashtable emailTab = CommonUtils.GetVal<Hashtable>(table, timeKey);
            if (null == emailTab)
                continue;

            AuctionEmailData data = new AuctionEmailData();
            data.nEmailId = CommonUtils.GetVal<int>(emailTab, "id");
            data.nReadState = 2;
            data.nAuctionState = CommonUtils.GetVal<int>(emailTab, "type");
            data.time = CommonUtils.GetVal<DateTime>(emailTab, "g_c");
            Hashtable actionTab = CommonUtils.GetVal<Hashtable>(emailTab, "auction_data");
            // Uses the same AuctionHouseMgr.Parse as auction house listings; a missing
            // auction_data gives a null record.
            data.data = AuctionHouseMgr.Parse(actionTab);

            auctionEmailLt.Add(data);

            if (auctionEmailStateDict.ContainsKey(2))
            {
                auctionEmailStateDict[2].Add(data);
            }
            else
            {
                auctionEmailStateDict[2] = new List<AuctionEmailData>();
                auctionEmailStateDict[2].Add(data);
            }
            auctionEmailIdDict[data.nEmailId] = data;
            
        }
        // Sorted once after all entries are added, using SortById for descending id.
        if (auctionEmailStateDict.ContainsKey(2))
            auctionEmailStateDict[2].Sort(SortById);
    }
    /// <summary>
    /// Mirrors ParseOpenTable for new mail, with nReadState 1 and filing under key 1, which
    /// ParseDataJson checks to choose the mail icon.
    /// </summary>
    private void ParseNewTable(Hashtable table)
    {
        if (null == table)
            return;

        foreach (string timeKey in table.Keys)
        {
            Hashtable emailTab = CommonUtils.GetVal<Hashtable>(table, timeKey);
            if (null == emailTab)
                continue;

            AuctionEmailData data = new AuctionEmailData();
            data.nEmailId = CommonUtils.GetVal<int>(emailTab, "id");
            data.nReadState = 1;
            data.nAuctionState = CommonUtils.GetVal<int>(emailTab, "type");
            data.time = CommonUtils.GetVal<DateTime>(emailTab, "g_c");
            Hashtable actionTab = CommonUtils.GetVal<Hashtable>(emailTab, "auction_data");
            data.data = AuctionHouseMgr.Parse(actionTab);

            auctionEmailLt.Add(data);

            if (auctionEmailStateDict.ContainsKey(1))
            {
                auctionEmailStateDict[1].Add(data);
            }
            else
            {
                 auctionEmailStateDict[1] = new List<AuctionEmailData>();
                 auctionEmailStateDict[1].Add(data);
            }
            auctionEmailIdDict[data.nEmailId] = data;
            
        }
        if (auctionEmailStateDict.ContainsKey(1))
            auctionEmailStateDict[1].Sort(SortById);
    }
    /// <summary>
    /// The mail id comes through GetSend, while money, item and dog come through GetRecd. The
    /// mail's nReadState becomes 2, but it stays in its auctionEmailStateDict list until the next
    /// ParseGet.
    /// </summary>
    public void OpenEmailCallBack(JSONObject json)
    {
        if (json == null)
            return;

        int nId = json.GetSend<int>("id");

        if (auctionEmailIdDict.ContainsKey(nId))
        {
            auctionEmailIdDict[nId].nReadState = 2;
        }

        if (json.RecdHasKey("md"))
        {
            Hashtable moneyResult = json.GetRecd<Hashtable>("md");

            // Both totals are overwritten with the values in md rather than added to.
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(moneyResult, "rmb");
            DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(moneyResult, "gm");
        }

        //物品消息
        Hashtable itemResult = json.GetRecd<Hashtable>("bd");
        // Only a non-null BagItem built from bd is added to the bag.
        BagItem bagItem = BagMgr.i.GetBagItem(itemResult);
        if (bagItem != null)
        {
            BagMgr.i.AddItem(bagItem);
        }

        //狗狗消息
        Hashtable gameResult = json.GetRecd<Hashtable> ("dd");
        if(gameResult != null)
            UserDataAction.AddDogData(DataFactory.MyUserData, gameResult);

        NoticeUi.iNote(LocalLang.GET_ATTACHMENT_SUCC);

        if (null != AuctionEmailUI.i)
            AuctionEmailUI.i.FreshUI();
    }

    /// <summary>
    /// Shows the cleared notice, then reparses the reply with ParseGet, so the reply replaces all
    /// stored mail before the mail UI's left panel is rebuilt.
    /// </summary>
    public void ClearEmailCallBack(JSONObject json)
    {
        NoticeUi.iNote(LocalLang.CLEAR_EMAIL_SUCC);
        ParseGet(json);

        if (null != AuctionEmailUI.i)
            AuctionEmailUI.i.InitLeftData();
    }

    /// <summary>
    /// Empties all three collections; ParseGet calls it before reading new data.
    /// </summary>
    public void ResetEmailData()
    {
        auctionEmailLt.Clear();
        auctionEmailIdDict.Clear();
        auctionEmailStateDict.Clear();
    }

    /// <summary>
    /// Builds a GameData from a dog table with short keys, Base64-decoding the name and carer name
    /// and storing skin as JSON text.
    /// </summary>
    private GameData GetGameData(Hashtable table)
    {
        if (table == null)
            return null;

        GameData gameData = new GameData();
        gameData.UserId = CommonUtils.GetVal<string>(table, "ui");

        gameData.TypeStr = "BorderCollie";

        gameData.dogId = CommonUtils.GetVal<int>(table, "di");
        string strName = CommonUtils.GetVal<string>(table, "name");
        gameData.Name = CommonUtils.Base64Decode(strName);
        gameData.type = CommonUtils.GetVal<int>(table, "t");
        gameData.Level = CommonUtils.GetVal<int>(table, "lv");
        gameData.IsBoy = CommonUtils.GetVal<bool>(table, "s");
        gameData.dx = CommonUtils.GetVal<int>(table, "dx");
        Hashtable skinTab = CommonUtils.GetVal<Hashtable>(table, "skin");
        gameData.skin = JSONObject.ToString(skinTab);

        // 兼容老数据  [狗没有即战狗类型]
        if (gameData.type == 0 && gameData.UserId != DataFactory.MyUserId) {
            gameData.type = 1;
        }

        // 测试数据
        if (gameData.type > 8) {
            gameData.type = 1;
        }

        Hashtable xtTab = CommonUtils.GetVal<Hashtable>(table, "xt");
        string strXT = JSONObject.ToString(xtTab);
        gameData.hunxue = CommonUtils.GetVal<int>(table, "hx");

        // When an xt table is present, its JSON text is parsed again and its data handed to
        // ParseXT; when it is absent, xt is set to 100.
        if (!CommonUtils.IsEmpty(strXT))
        {
            Debug.Log("11111111111111111111111111111111111111111111  " + strXT);
            Debug.Log("11111111111111111111111111111111111111111111  " + gameData.hunxue);
            JSONObject json = JSONObject.Parse(strXT);
            gameData.ParseXT = json.RecdData;
        }
        else
        {
            gameData.xt = 100;
            Debug.Log("11111111111111111111111111111111111111111111 2222222222222 ");
            Debug.Log("11111111111111111111111111111111111111111111 2222222222222 " + gameData.hunxue);
        }

        gameData.DogExp = CommonUtils.GetVal<int>(table, "e");
        gameData.Hunger = CommonUtils.GetVal<int>(table, "hu");
        gameData.Clean = CommonUtils.GetVal<int>(table, "c");
        gameData.Joyful = CommonUtils.GetVal<int>(table, "j");
        gameData.Water = CommonUtils.GetVal<int>(table, "w");
        gameData.Health = CommonUtils.GetVal<int>(table, "h");

        gameData.careId = CommonUtils.GetVal<int>(table, "c_i");
        gameData.careNm = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, "c_n"));


        gameData.careTime = CommonUtils.GetVal<string>(table, "care_time");

        return gameData;
    }

    /// <summary>
    /// A comparison for List.Sort that orders by descending nEmailId: a larger id sorts first, so
    /// ids 4 and 9 order as 9, 4. A null on either side compares equal.
    /// </summary>
    public int SortById(AuctionEmailData data1, AuctionEmailData data2)
    {
        if (data1 == null || data2 == null)
            return 0;

        //降序排列
        if (data1.nEmailId > data2.nEmailId)
            return -1;

        if (data1.nEmailId < data2.nEmailId)
            return 1;

        if (data1.nEmailId == data2.nEmailId)
            return 0;

        return 0;
    }
}
