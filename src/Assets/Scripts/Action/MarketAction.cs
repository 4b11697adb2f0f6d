/*
 * Handles the server's replies to market requests. DoSuccess and DoFail route each reply by the
 * "cmd" value that was sent, covering fetching listings, buying, listing, relisting and delisting.
 * Each success parser turns the reply's Hashtables into a TradeData plus either a BagItem or a
 * GameData, using GetTradeData, GetBagItem and GetGameData. The results update MarketMgr's
 * numbered lists, the player's bag or pets, and the money totals. Success parsing only runs while
 * MarketUI.i is set. Screen refreshes are coroutines on Global.i that wait half a second before
 * calling MarketMgr.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class MarketAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        ParseSuccMsg(json);
    }
    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        ParseFailMsg(json);
    }

    /// <summary>
    /// Values "5" and "6" are accepted but do nothing. Any other value falls through the switch
    /// without a log or notice.
    /// </summary>
    private void ParseSuccMsg(JSONObject json)
    {
        string cmd = json.GetSend<string>("cmd");
        Debug.Log("发送数据: " + json.SendDataJosn);
        Debug.Log("收到数据: " + json.RecdDataJosn);
        // While MarketUI.i is null, everything below is skipped, not only list changes: the money,
        // bag and pet updates made by the buy, add and remove parsers are skipped too.
        if (MarketUI.i == null)
        {
            Debug.Log("MarketUI场景还没打开/已关闭");
            return;
        }

        switch (cmd)
        {
            case "1":
                ParseGet(json);
                break;
            case "2":
                ParseBuy(json);
                break;
            case "3":
                ParseNormalAdd(json);
                break;
            case "4":
                ParseRemove(json);
                break;
            case "5":
                break;
            case "6":
                break;
            case "7":
                ParseContinueAdd(json);
                break;
        }
    }

    /// <summary>
    /// The list number comes from the sent market_type, not from the reply. Parsed rows are sorted
    /// and appended to that MarketMgr list, and then the page for that list is refreshed.
    /// </summary>
    private void ParseGet(JSONObject json)
    {
        Debug.Log("=================收到获取数据消息===================");

        int type = json.GetSend<int>("market_type");
        Debug.Log("市场类型 " + type);

        // When market_data is missing or empty, only the notice is shown. The page refresh after
        // this if/else still runs.
        Hashtable _table = json.GetRecd<Hashtable>("market_data");
        if (_table == null || _table.Count == 0)
        {
            Debug.Log("没有收到新的交易市场数据");
            NoticeUi.iNote(LocalLang.Market.NOMORE);
        }
        else
        {
            Debug.Log("收到 " + _table.Count + " 条交易市场数据");
            List<MarketListItemData> list = new List<MarketListItemData>();
            Hashtable t = null;
            // Hashtable key order is unspecified, so the sort after this loop is what fixes the
            // order in which rows reach MarketMgr.
            foreach (string key in _table.Keys)
            {
                t = CommonUtils.GetVal<Hashtable>(_table, key);
                int marketType = CommonUtils.GetVal<int>(t, "market_type");   // 1 道具, 2 宠物
                Hashtable dataJson = CommonUtils.GetVal<Hashtable>(t, "data_json");  // item data
                TradeData tradedata = GetTradeData(t); // 交易数据
                // Entries whose market_type is neither 1 nor 2 are dropped without a log.
                if (marketType == 1)       // 道具
                {
                    Hashtable bagTable = CommonUtils.GetVal<Hashtable>(dataJson, "bd");
                    BagItem bi = GetBagItem(bagTable); // 物品数据
                    // GetBagItem returns null for an item id that ItemMgr does not know, so such
                    // entries are skipped here instead of being added as rows.
                    if (bi == null || ItemMgr.i.HasntData(bi.sId))
                    {
                        continue;
                    }
                    MarketListItemData itemData = new MarketListItemData(bi, tradedata);
                    list.Add(itemData);
                }
                else if (marketType == 2)      // 宠物
                {
                    Hashtable gameTable = CommonUtils.GetVal<Hashtable>(dataJson, "dd");
                    GameData gi = GetGameData(gameTable);
                    if (gi.type > 14) continue;
                    MarketListItemData itemData = new MarketListItemData(gi, tradedata);
                    list.Add(itemData);
                }
            }

            // Only the rows from this reply are sorted. They are then appended in that order,
            // after whatever the list already holds.
            list.Sort(new Comparison<MarketListItemData>(MarketMgr.SortByUUID));
            foreach (MarketListItemData itd in list)
            {
                MarketMgr.i.AddItemData(itd, type);
            }
        }
        Global.i.StartCoroutine(FreshCurrPage(type));

        if (type == 3)  // 刷我的拍卖时，也刷一下我的细节
        {
            Global.i.StartCoroutine(FreshCurrPage(4));
        }
    }

    /// <summary>
    /// The success notice is shown before any data is checked. Money from "md" replaces the local
    /// totals. The bought item or pet is then given to the player, and its listing is removed from
    /// list 1 or 2 by uuid.
    /// </summary>
    private void ParseBuy(JSONObject json)
    {
        Debug.Log("=================收到购买成功消息===================");
        NoticeUi.iNote(LocalLang.Market.SUCC_BUY);
        Hashtable mdTable = json.GetRecd<Hashtable>("md");
        if (mdTable == null)
        {
            Debug.LogWarning("没有收到更新金钱数据");
        }
        else
        {
            UpdMoney(mdTable);
        }
        // A missing market_data returns early, so the page refresh at the end of this method does
        // not run in that case.
        Hashtable marketTable = json.GetRecd<Hashtable>("market_data");
        if (marketTable == null)
        {
            Debug.LogWarning("没有收到交易数据");
            return;
        }
        TradeData td = GetTradeData(marketTable);
        Hashtable dataJson = CommonUtils.GetVal<Hashtable>(marketTable, "data_json");
        // When data_json is missing, the trade data has still been parsed and the refresh still
        // runs, but nothing is added or removed.
        if (dataJson == null)
        {
            Debug.LogWarning("没有收到交易物品数据");
        }
        else if (td.m_nType == 1)       // 道具
        {
            Debug.Log("道具购买成功");
            Hashtable bagTable = CommonUtils.GetVal<Hashtable>(dataJson, "bd");
            BagItem bi = GetBagItem(bagTable); // 物品数据
            BagMgr.i.AddItem(bi.sId, bi.idx);
            MarketMgr.i.RemoveData(td.m_nUUID, 1);
        }
        else if (td.m_nType == 2)      // 宠物
        {
            Debug.Log("宠物购买成功");
            Hashtable gameTable = CommonUtils.GetVal<Hashtable>(dataJson, "dd");
            GameData gi = GetGameData(gameTable);
            // store is set to 1 before Init. Apart from that, this pet set-up matches the one in
            // ParseRemove.
            gi.store = 1;
            gi.Init(DataFactory.MyUserData.ID);
            UserDataAction.InitGameVal(gi);
            DataFactory.MyUserData.AddGameData(gi);
            DataFactory.SetData<GameData>(gi.key, gi);
            // The pet model is built only in the Room locale, and only if MyUserData can now find
            // the pet by its dogId.
            if (Global.i.loc == Locale.Room)
            {
                GameData curGd = DataFactory.MyUserData.GetGameData(gi.dogId);
                if (curGd != null)
                {
                    DogMgr.i.BldDog(curGd);
                }
            }
            MarketMgr.i.RemoveData(td.m_nUUID, 2);
        }
        Global.i.StartCoroutine(FreshCurrPage(MarketMgr.i.m_nCurrType));
    }

    /// <summary>
    /// Passing true makes ParseAdd take the listed item or pet out of the player's bag or pet data.
    /// </summary>
    private void ParseNormalAdd(JSONObject json)
    {
        Debug.Log("=================收到普通上架成功消息===================");
        NoticeUi.iNote(LocalLang.Market.SUCC_ADD);
        ParseAdd(json, true);
    }

    /// <summary>
    /// Relisting an expired listing: the sent uuid is first removed from list 4. ParseAdd then runs
    /// with false, because the object is no longer held by the player.
    /// </summary>
    private void ParseContinueAdd(JSONObject json)
    {
        Debug.Log("=================收到继续上架成功消息===================");
        NoticeUi.iNote(LocalLang.Market.SUCC_CONTINUE_ADD);

        int uuid = json.GetSend<int>("uuid");
        bool bRemove = MarketMgr.i.RemoveData(uuid, 4);
        if (bRemove)
        {
            Debug.Log("//////从我的过期列表里删掉 " + uuid);
        }
        else
        {
            Debug.Log("//////没能从我的过期列表里删掉 " + uuid);
        }
        ParseAdd(json, false);
    }

    // 金钱以服务器回复的为准
    private void UpdMoney(Hashtable mdTable)
    {
        DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(mdTable, "gm");
        DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(mdTable, "rmb");
    }

    /// <summary>
    /// "md" and "last_market_add_time" are both optional. The new listing is appended, without
    /// sorting, to list 3 and to list 1 or 2 by its kind. The same MarketListItemData instance is
    /// shared by both lists.
    /// </summary>
    private void ParseAdd(JSONObject json, bool bInBag)
    {
        if (json.RecdHasKey("md"))
        {
            UpdMoney(json.GetRecd<Hashtable>("md"));
        }
        if (json.RecdHasKey("last_market_add_time"))
        {
            string time = json.GetRecd<string>("last_market_add_time");
            DataFactory.MyUserData.m_lastAddTime = CommonUtils.DateParse(time);
            Debug.Log("[lastAddTime] " + time);
        }

        Hashtable marketTable = json.GetRecd<Hashtable>("market_data");
        if (marketTable == null)
        {
            Debug.LogWarning("没有收到交易数据");
        }
        else
        {
            TradeData td = GetTradeData(marketTable);
            Hashtable dataJson = CommonUtils.GetVal<Hashtable>(marketTable, "data_json");
            if (dataJson == null)
            {
                Debug.LogWarning("没有收到交易物品数据");
            }
            else if (td.m_nType == 1)       // 道具
            {
                Debug.Log("是道具");
                Hashtable bagTable = CommonUtils.GetVal<Hashtable>(dataJson, "bd");
                BagItem bi = GetBagItem(bagTable); // 物品数据
                if (bInBag)
                {
                    // Items whose type equals 0x70000000 go through DeleteItemFromHouseBag. All
                    // others are found in BagMgr by the "sId_idx" key that GetBagItem builds, and
                    // are then removed with DelAddItem.
                    if (bi.type == 0x70000000)
                    {
                        BagMgr.i.DeleteItemFromHouseBag(bi);
                    }
                    else
                    {
                        // 取包裹里对应此道具的对象
                        BagItem item = BagMgr.i[bi.key];
                        BagMgr.i.DelAddItem(item);
                    }
                }
                MarketListItemData marketData = new MarketListItemData(bi, td);
                // Unlike ParseGet, these calls pass false as a third argument.
                MarketMgr.i.AddItemData(marketData, 3, false);
                MarketMgr.i.AddItemData(marketData, 1, false);
            }
            else if (td.m_nType == 2)      // 宠物
            {
                Debug.Log("是宠物");
                Hashtable gameTable = CommonUtils.GetVal<Hashtable>(dataJson, "dd");
                GameData gi = GetGameData(gameTable);
                if (bInBag)
                {
                    // GcDog finds the model key through MyUserData.GetGameData. It therefore has
                    // to run before DelGameData removes the pet, or that lookup would no longer
                    // find it.
                    GameData curGd = DataFactory.GetMyGameData(gi.dogId);
                    DogMgr.i.GcDog(DataFactory.MyUserData.GetGameData(gi.dogId).key);
                    DataFactory.MyUserData.DelGameData(curGd);
                }
                MarketListItemData marketData = new MarketListItemData(gi, td);
                MarketMgr.i.AddItemData(marketData, 3, false);
                MarketMgr.i.AddItemData(marketData, 2, false);
            }
        }
        // This and the MyAdd refresh run even when market_data was missing.
        MarketAuctionUI.GC();
        Global.i.StartCoroutine(FreshList(MarketType.MyAdd));
    }

    /// <summary>
    /// The uuid comes from the sent request. It is removed from all four lists, and then the
    /// returned item ("bd") or pet ("dd") is given back to the player. When both keys are present,
    /// only "bd" is handled.
    /// </summary>
    private void ParseRemove(JSONObject json)
    {
        Debug.Log("=================收到下架成功消息===================");
        NoticeUi.iNote(LocalLang.Market.SUCC_REMOVE);
        int uuid = json.GetSend<int>("uuid");
        // |= does not short-circuit, so every RemoveData call runs. For example, a listing held in
        // both list 3 and list 1 is removed from both, and bRemove is true if any call succeeded.
        bool bRemove = false;
        bRemove |= MarketMgr.i.RemoveData(uuid, 2);  // 拍卖
        bRemove |= MarketMgr.i.RemoveData(uuid, 1);  // 道具
        bRemove |= MarketMgr.i.RemoveData(uuid, 3);  // 自己的
        bRemove |= MarketMgr.i.RemoveData(uuid, 4);  // 到期的
        if (bRemove)
        {
            Debug.Log("//////从列表里删掉 " + uuid);
        }
        else
        {
            Debug.Log("//////没能删掉 " + uuid);
        }
        // 道具
        Hashtable bagTable = json.GetRecd<Hashtable>("bd");
        // The page is refreshed only when "bd" or "dd" is present. When both are absent, nothing
        // after the log is done.
        if (bagTable != null)
        {
            Debug.Log("物品下架成功");
            BagItem bi = GetBagItem(bagTable);
            BagMgr.i.AddItem(bi.sId, bi.idx);
            Global.i.StartCoroutine(FreshCurrPage(MarketMgr.i.m_nCurrType));
            return;
        }
        // 宠物
        Hashtable gameTable = json.GetRecd<Hashtable>("dd");
        if (gameTable != null)
        {
            Debug.Log("宠物下架成功");
            GameData gi = GetGameData(gameTable);
            // This is the same pet set-up as in ParseBuy, except that store is left untouched.
            gi.Init(DataFactory.MyUserData.ID);
            UserDataAction.InitGameVal(gi);
            DataFactory.MyUserData.AddGameData(gi);
            DataFactory.SetData<GameData>(gi.key, gi);
            if (Global.i.loc == Locale.Room)
            {
                GameData curGd = DataFactory.MyUserData.GetGameData(gi.dogId);
                if (curGd != null)
                {
                    DogMgr.i.BldDog(curGd);
                }
            }
            Global.i.StartCoroutine(FreshCurrPage(MarketMgr.i.m_nCurrType));
        }
    }

    /// <summary>
    /// Static coroutine, started on Global.i. WaitForSeconds is scaled by Time.timeScale.
    /// MarketMgr.i is read only after the wait.
    /// </summary>
    public static IEnumerator FreshList(MarketType type)
    {
        yield return new WaitForSeconds(0.5f);
        MarketMgr.i.OpenTab(type);
    }

    /// <summary>
    /// Same half-second delay as FreshList, but it refreshes the page of the given list number
    /// instead of opening a tab.
    /// </summary>
    public static IEnumerator FreshCurrPage(int type)
    {
        yield return new WaitForSeconds(0.5f);
        MarketMgr.i.FreshCurrPage(type);
    }

    /// <summary>
    /// Builds a TradeData from one market entry. The seller name and description are
    /// Base64-decoded. The description is read from inside data_json, so it stays unset when
    /// data_json is absent.
    /// </summary>
    private TradeData GetTradeData(Hashtable table)
    {
        TradeData td = new TradeData();
        td.m_strSellerID = CommonUtils.GetVal<string>(table, "seller_id");
        string temp = CommonUtils.GetVal<string>(table, "seller_name");
        td.m_strSellerName = CommonUtils.Base64Decode(temp);
        Hashtable dataTable = CommonUtils.GetVal<Hashtable>(table, "data_json");
        if (dataTable != null)
        {
            string des = CommonUtils.GetVal<string>(dataTable, "seller_des");
            td.m_strSellerDes = CommonUtils.Base64Decode(des);
        }
        td.m_nPrice = CommonUtils.GetVal<int>(table, "price");
        // Only the value 1 marks a gold price. For example, 0, 2 or a missing key all give false.
        td.m_bGold = CommonUtils.GetVal<int>(table, "price_is_gold") == 1 ? true : false;
        // time_limit holds a fee-table id, not a duration. An id that MarketMgr does not know
        // gives a limit of 0. A known id gives that entry's m_nTime.
        int timeLimitId = CommonUtils.GetVal<int>(table, "time_limit");
        MarketFeeData mfd = MarketMgr.i.GetDataById(timeLimitId);
        if (mfd == null)
        {
            td.m_nLimitTime = 0;
        }
        else
        {
            td.m_nLimitTime = mfd.m_nTime;
        }

        string startTime = CommonUtils.GetVal<string>(table, "time_start");
        td.m_addTime = CommonUtils.DateParse(startTime);
        string endTime = CommonUtils.GetVal<string>(table, "time_end");
        td.m_endTime = CommonUtils.DateParse(endTime);
        int type = CommonUtils.GetVal<int>(table, "market_type");
        td.m_nType = type;
        td.m_nUUID = CommonUtils.GetVal<int>(table, "uuid");
        return td;
    }

    /// <summary>
    /// Returns null as soon as the item id is unknown to ItemMgr, before any other field is read.
    /// </summary>
    private BagItem GetBagItem(Hashtable table)
    {
        BagItem bi = new BagItem();
        bi.sId = CommonUtils.GetVal<string>(table, "i");
        if (ItemMgr.i.HasntData(bi.sId))
        {
            Debug.Log("物品ID有误 " + bi.sId);
            return null;
        }
        bi.idx = CommonUtils.GetVal<string>(table, "idx");
        bi.num = CommonUtils.GetVal<int>(table, "n");
        bi.money = CommonUtils.GetVal<int>(table, "cm");
        bi.ttlMoney = CommonUtils.GetVal<int>(table, "ttlm");
        // The remaining days are counted from the login time and rounded up. For example, "et" 2.3
        // days after LoginTime gives day 3, and 0.1 days gives 1.
        if (table.Contains("et")) // 暂时只能处理建材
        {
            DateTime et = CommonUtils.GetVal<DateTime>(table, "et");
            DateTime startTime = DataFactory.MyUserData.LoginTime;
            float d = (float)et.Subtract(startTime).TotalDays;
            bi.day = Mathf.Ceil(d);
            Debug.Log("dddddddddddddddddddddddddddddddddddddddddd : " + bi.day);
        }
        // For example, sId "A" with idx "5" gives the key "A_5". ParseAdd uses this format to find
        // the player's own copy in BagMgr.
        bi.key = bi.sId + "_" + bi.idx;
        Global.ImproveItem(bi);
        // Even while ParseGet builds market rows, items whose std.isBar is set are passed to
        // BagMgr.UpdData. This parser can therefore change bag data.
        if (bi.std.isBar)
        {
            BagMgr.i.UpdData(bi);
        }
        bi.Log();
        return bi;
    }

    /// <summary>
    /// TypeStr is fixed to "BorderCollie" whatever the data says. The name and the carer's name are
    /// Base64-decoded.
    /// </summary>
    private GameData GetGameData(Hashtable table)
    {
        GameData dog = new GameData();
        dog.UserId = CommonUtils.GetVal<string>(table, "ui");
        dog.TypeStr = "BorderCollie";
        dog.dogId = CommonUtils.GetVal<int>(table, "di");
        string TempNameStr = CommonUtils.GetVal<string>(table, "name");
        dog.Name = CommonUtils.Base64Decode(TempNameStr);
        dog.type = CommonUtils.GetVal<int>(table, "t");
        dog.Level = CommonUtils.GetVal<int>(table, "lv");
        dog.IsBoy = CommonUtils.GetVal<bool>(table, "s");
        dog.dx = CommonUtils.GetVal<int>(table, "dx");   // 服饰类
        if (table.ContainsKey("dog_data_json"))//宠物成熟状态
        {
            Hashtable temph = CommonUtils.GetVal<Hashtable>(table, "dog_data_json");
            int nums = CommonUtils.GetVal<int>(temph, "grow");
            // IsGrow is false only when "grow" is 2. Any other value, including 0 for a missing
            // key, gives true.
            dog.IsGrow = !(nums == 2);
            int LvLGrowNone = CommonUtils.GetVal<int>(temph, "lv");
            dog.LvLGrowNone = LvLGrowNone;
        }
        Hashtable skinTable = CommonUtils.GetVal<Hashtable>(table, "skin");
        dog.skin = JSONObject.ToString(skinTable);
        // Type 0 is kept only for the player's own pets. Any type above 14 is set to 1, so, for
        // example, 15 becomes 1 and 14 stays 14.
        if (dog.type == 0 && dog.UserId != DataFactory.MyUserId)
        {
            dog.type = 1;
        }
        if (dog.type > 14) dog.type = 1;
        Hashtable xtTable = CommonUtils.GetVal<Hashtable>(table, "xt");
        // The "xt" table is turned back into a JSON string and parsed again into ParseXT. When
        // that string is empty, xt is set to 100 instead.
        string s = JSONObject.ToString(xtTable);
        if (!CommonUtils.IsEmpty(s))
        {
            dog.ParseXT = JSONObject.Parse(s).RecdData;
        }
        else
        {
            dog.xt = 100;
        }
        dog.hunxue = CommonUtils.GetVal<int>(table, "hx");
        dog.DogExp = CommonUtils.GetVal<int>(table, "e");
        dog.Hunger = CommonUtils.GetVal<int>(table, "hu");
        dog.Clean = CommonUtils.GetVal<int>(table, "c");
        dog.Joyful = CommonUtils.GetVal<int>(table, "j");
        dog.Water = CommonUtils.GetVal<int>(table, "w");
        dog.Health = CommonUtils.GetVal<int>(table, "h");
        dog.careId = CommonUtils.GetVal<int>(table, "c_i");
        dog.careNm = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(table, "c_n"));
        dog.careTime = CommonUtils.GetVal<string>(table, "care_time");
        return dog;
    }

    /// <summary>
    /// ret_type "0_1" to "0_5" selects a localized reason. Any other code leaves the reason empty,
    /// so the notice ends in a trailing space.
    /// </summary>
    private void ParseFailMsg(JSONObject json)
    {
        string retType = json.GetRecd<string>("ret_type");
        Debug.Log("收到错误码: " + retType);
        string failReason = string.Empty;
        switch (retType)
        {
            case "0_1":
                failReason = LocalLang.Market.ERROR_1;
                break;
            case "0_2":
                failReason = LocalLang.Market.ERROR_2;
                break;
            case "0_3":
                failReason = LocalLang.Market.ERROR_3;
                break;
            case "0_4":
                failReason = LocalLang.Market.ERROR_4;
                break;
            case "0_5":
                failReason = LocalLang.Market.ERROR_5;
                break;
        }

        string cmd = json.GetSend<string>("cmd");
        // Only commands "1" to "4" show a failure notice. A failed relist ("7") or command "5" or
        // "6" shows nothing.
        switch (cmd)
        {
            case "1":   // get
                NoticeUi.iNote(LocalLang.Market.FAIL_GET + " " + failReason);
                break;
            case "2":   // buy
                NoticeUi.iNote(LocalLang.Market.FAIL_BUY + " " + failReason);
                break;
            case "3":   // add
                NoticeUi.iNote(LocalLang.Market.FAIL_ADD + " " + failReason);
                break;
            case "4":   // remove
                NoticeUi.iNote(LocalLang.Market.FAIL_REMOVE + " " + failReason);
                break;
        }
    }
}
