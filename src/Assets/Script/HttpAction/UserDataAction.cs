/*
 * Turns the server's login response into the shared player model, `DataFactory.MyUserData`, and
 * into several singleton managers. `DoProcess` handles only a response whose "rm" is "0", and then
 * `ParseUserData` fills the player's profile, head image, dynamic stats, babies, cat cards, own
 * cats and cared-for cats, money, login time and bag. The public static helpers can be called on
 * their own: every cat record, owned or cared for, goes through `ParseDogData(GameData,
 * Hashtable)`, which calls `ParseDogBase` and then `InitGameVal`. `ParseVisitUserData` reuses the
 * profile parsers for another user. Order matters: `MyUserId` and `CacheMng.i` must be set up
 * before the stat and cat parsing runs, because those steps compare owner ids and read cached
 * values that can replace server values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserDataAction : AbstractBaseAction
{
    private static Dictionary<string, int> sn;
    /// <summary>
    /// Reads the "rm" result code and parses the user data only when it is "0". Any other code,
    /// including a null one, falls through to the default branch and leaves all data unchanged.
    /// </summary>
    public override void DoProcess(JSONObject respData)
    {
        string rm = respData.GetRecd<string>("rm");
        switch (rm)
        {
            case "0": ParseUserData(respData); break;
            default: break;
        }
    }
    
    /// <summary>
    /// Requests the current player's head image through `HeadImgManager.LoadHead`, passing the same
    /// mode argument 2 that `ParseVisitUserData` uses for other users.
    /// </summary>
    public static void GetMyHead()
    {
        HeadImgManager.LoadHead(DataFactory.MyUserId, 2);

    }

    /// <summary>
    /// Fills `DataFactory.MyUserData` from the full login payload. The sections run in a fixed
    /// order: later steps (bag, VIP upgrade, `Checker.LoginOk`, `Native.UserInfo`) read fields that
    /// the earlier sections set, such as level, vipVal and `inited`.
    /// </summary>
    private void ParseUserData(JSONObject respData)
    {
        Debug.Log("ParseUserData: " + respData.ToString());
        Hashtable hs = respData.GetRecd<Hashtable>("d");
        // The user id is stored before anything else. `CacheMng.i` is keyed by it, and the cat
        // parsers later compare each cat's owner with `MyUserId` to decide type locking, cookie
        // writes and cache merging.
        DataFactory.MyUserId = CommonUtils.GetVal<string>(hs, "i");
        CacheMng.i.Init(DataFactory.MyUserId);
        UserData data = DataFactory.MyUserData;
        data.ID = DataFactory.MyUserId;
        // `ParseUserBase` sets `isDB`, nickname, sex and src, which the cookie section below
        // writes out. `ParseCenterData` then adds the profile text fields.
        ParseUserBase(data, hs);
        ParseCenterData(data, hs);

        #region 6-7用户自己的头像
        // Repeats the "img"/"iv" parse into `HeadImgManager.MyImgData`. The version is read only
        // when the decoded URL is non-empty; otherwise `ImgVer` keeps its earlier value.
        string headUrl = CommonUtils.URLDecode(CommonUtils.GetVal<string>(hs, "img"));
        ImgData imgData = HeadImgManager.MyImgData;
        imgData.HeadUrl = headUrl;
        if (!CommonUtils.IsEmpty(imgData.HeadUrl))
        {
            imgData.ImgVer = CommonUtils.ParseInt(CommonUtils.GetVal<string>(hs, "iv"));
        }
        #endregion
        
        #region 10-13解析用户动态属性
        // `ParseUserPropData` returns without changes when this table is null. It also fills the
        // VIP value that `ShopMgr.UpdVipLv` reads near the end.
        Hashtable scd = respData.GetRecd<Hashtable>("upda"); //时间最晚的币数，体力，等级，猫id
        ParseUserPropData(data, scd);
        #endregion
        #region cookie写入
        // Writes the cookies only when cookie use is switched on in `ProtocolConstants`.
        if (ProtocolConstants.CookieConst.USE_COOKIE)
        {
            HTTPBase.SetCookieVal("nick_name", data.NickName);
            HTTPBase.SetCookieVal("fp", data.src);
        }
        #endregion
        // When "familyListData" is absent, `familyName` keeps its earlier value.
        if (respData.RecdHasKey("familyListData"))
        {
            Hashtable familyListTable = respData.GetRecd<Hashtable>("familyListData");
            data.familyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(familyListTable, "name"));
        }
        #region 15-16解析宝宝基本数据
        // The "bbd" list is read without a key check, unlike the optional sections below.
        // `ParseBabyData` replaces `babyList` with a new list.
        ArrayList babyInfoList = respData.GetRecd<ArrayList>("bbd");
        data.babyList = ParseBabyData(babyInfoList);
        #endregion
        #region 17-18解析用户猫卡数据
        // Optional section: when "dcd" is absent, `cardList` keeps its previous contents, because
        // only `ParseDogCardData` clears it.
        if (respData.RecdHasKey("dcd"))
        {
            ArrayList dogCardList = respData.GetRecd<ArrayList>("dcd");
            ParseDogCardData(data, dogCardList);
        }
        #endregion
        #region 19-20解析用户猫数据
        // `ParseDogData` first removes all of the user's cats and then rebuilds them from "dd". A
        // null list therefore leaves the user with no cats.
        ArrayList dogbase = respData.GetRecd<ArrayList>("dd");
        ParseDogData(data, dogbase);
        #endregion
        #region 21-22解析照顾猫数据
        // Cared-for cats are added to `careDogDict` on top of any existing entries; this path does
        // not clear the dictionary.
        if (respData.RecdHasKey("dcared"))
        {
            ArrayList caredList = respData.GetRecd<ArrayList>("dcared");
            ParseCareDogData(data, caredList);
        }
        #endregion
        #region 24-25解析用户美丽等级
        if (respData.RecdHasKey("beard"))
        {
            Hashtable Beauty = respData.GetRecd<Hashtable>("beard");
            // "beard" gives the beauty maximum and "btd" gives the current count. Each is set only
            // when its key is present.
            data.butyMax = CommonUtils.GetVal<int>(Beauty, "ni");
        }
        #endregion
        #region 26-27解析用户弱智等级
        if (respData.RecdHasKey("btd"))
        {
            Hashtable Beauty = respData.GetRecd<Hashtable>("btd");
            data.butyNum = CommonUtils.GetVal<int>(Beauty, "num");
        }
        #endregion
        #region 用户其它数据,钱币等
        // The "md" table carries game money, paid money and bound paid money.
        Hashtable md = respData.GetRecd<Hashtable>("md");//用户其它数据,钱币
        data.gameMoney = CommonUtils.GetVal<int>(md, "gm");
        // The money cache is keyed by user id plus the money version from "mv", which defaults to
        // "0" when absent. For example, user "u1" with no "mv" uses the key "u1_m_0".
        String moneyVersion = "0";
        if(md.ContainsKey("mv"))
        {
            moneyVersion = CommonUtils.GetVal<String>(md, "mv");
        }
        CacheMng.m.Init(data.ID + "_m_" +  moneyVersion);
        // The cached amount wins only when it is larger. For example, server gm 500 with a cached
        // 650 gives 650; with a cached 400 the value stays 500.
        if(CacheMng.m.hasGameMoney)
        {
            int gameMoney = CacheMng.m.GetGameMoney();
            if(gameMoney > data.gameMoney)
            {
                data.gameMoney = gameMoney;
            }
        }
        data.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
        data.bindRMB = CommonUtils.GetVal<int>(md, "bind_rmb");
        #endregion
        #region 数据结尾
        // `inited` is set before the bag, VIP and login notifications, so that they run against a
        // complete model.
        data.inited = true;

        // The "lt" string is kept raw as the feed-fetch reference time and is also parsed into
        // `LoginTime`.
        MsgManager.Instance.preGetFeedsTime = respData.GetRecd<string>("lt");
        DataFactory.MyUserData.LoginTime = CommonUtils.DateParse(MsgManager.Instance.preGetFeedsTime);
        #endregion
        #region 背包数据放在此处,为了初始化完成后再计算
        // The main bag list "bd" is stored in `waitData` for later processing, while "bd_park" is
        // parsed straight away.
        BagMgr.i.waitData = respData.GetRecd<ArrayList>("bd");
        BagMgr.i.PraseHouseData(respData.GetRecd<ArrayList>("bd_park"));
        #endregion
        // Runs after `ParseUserPropData` has set `vipVal`, so the upgrade check sees the fresh
        // value.
        ShopMgr.i.UpdVipLv();//vip自动升级
        // Signals a finished login only after every section above has filled the model.
        Checker.i.LoginOk();
        //玩家信息
        Native.i.UserInfo(data.ID 
            ,data.level
            ,data.IsBoy
            ,data.NickName);

        // The payment file helper is initialised last, keyed by the same user id that was set at
        // the start.
        PayFileOpt.i.Init(DataFactory.MyUserId);
    }

    #region 解析猫卡
    /// <summary>
    /// Rebuilds the card list from scratch: it clears the list, then adds one `DogCardData` per
    /// entry with its item id "i" and expiry string "e". Each list element must be a `Hashtable`,
    /// or the foreach cast throws `InvalidCastException`.
    /// </summary>
    public static void ParseDogCardData(UserData userData, ArrayList cardList)
    {
        userData.cardList.Clear();
        foreach (Hashtable hash in cardList)
        {
            DogCardData dogCardData = new DogCardData();
            dogCardData.itemId = CommonUtils.GetVal<string>(hash, "i");
            dogCardData.expire = CommonUtils.GetVal<string>(hash, "e");
            userData.cardList.Add(dogCardData);
        }
    }
    #endregion

    #region 解析宝宝列表
    /// <summary>
    /// Maps each `Hashtable` in the list to a `BabyData` and returns a new `ArrayList` in the same
    /// order. An empty list gives an empty result.
    /// </summary>
    public static ArrayList ParseBabyData(ArrayList list)
    {
        ArrayList babyList = new ArrayList();
        foreach (Hashtable table in list)
        {
            BabyData baby = ParseBabyData(table);
            babyList.Add(baby);
        }
        return babyList;
    }

    /// <summary>
    /// Unlike the `GetVal` helpers, this uses the `Hashtable` indexer with direct string casts. A
    /// missing key yields null, but a value of any other type throws `InvalidCastException`.
    /// Numeric fields go through `ParseInt`, and the mother's name is Base64-decoded.
    /// </summary>
    public static BabyData ParseBabyData(Hashtable table)
    {
        return new BabyData()
        {
            uuid = (string)table["uuid"],
            userId = (string)table["u"],
            dogId = CommonUtils.ParseInt((string)table["di"]),
            tUserId = (string)table["tu"],
            tDogId = CommonUtils.ParseInt((string)table["tdi"]),
            dogType = (string)table["dt"],
            dogSex = (string)table["ds"],
            relation = (string)table["rela"],
            dogCode = (string)table["dc"],
            state = CommonUtils.ParseInt((string)table["s"]),
            matherName = CommonUtils.Base64Decode((string)table["mn"]),
            hunxue = (string)table["hx"]
        };
    }
    #endregion

    /// <summary>
    /// 解析用户动态数据
    /// </summary>
    /// <param name="userData"></param>
    /// <param name="datas"></param>
    public static void ParseUserPropData(UserData userData, Hashtable datas)
    {
        // Nothing is changed when the dynamic-data table is null.
        if (datas == null)
        {
            return;
        }

        // The market time comes from the nested "data_json" table and is written to
        // `DataFactory.MyUserData`, not to the `userData` argument.
        Hashtable dataJson = CommonUtils.GetVal<Hashtable>(datas, "data_json");

        String lastMarketAddTime = CommonUtils.GetVal<string>(dataJson, "last_market_add_time");
        DataFactory.MyUserData.m_lastAddTime = CommonUtils.DateParse(lastMarketAddTime);
        Debug.Log("+++++++lastAddTime "+lastMarketAddTime);

        userData.plate = CommonUtils.GetVal<int>(datas, "p_n");
        userData.level = CommonUtils.GetVal<int>(datas, "lvl");
        userData.exp = CommonUtils.GetVal<int>(datas, "exp");
        userData.mainDog = CommonUtils.GetVal<int>(datas, "md");
        userData.maxPower = CommonUtils.GetVal<int>(datas, "mp");
        userData.power = CommonUtils.GetVal<int>(datas, "p");
        userData.maxMoney = CommonUtils.GetVal<int>(datas, "mm");
        userData.star = CommonUtils.GetVal<int>(datas, "star");
        userData.love = CommonUtils.GetVal<int>(datas, "love");
        //vip
        userData.vipVal = CommonUtils.GetVal<int>(datas, "vipv");
        userData.vipTestLvl = CommonUtils.GetVal<int>(datas, "viptl");
        userData.vipTestExpire = CommonUtils.GetVal<string>(datas, "vipte");
        userData.cardFrdExpire = CommonUtils.GetVal<string>(datas, "cfe");
        // When "cfl" is absent, the remaining card-friend count defaults to 1000 instead of the
        // `GetVal` result.
        if (datas.ContainsKey("cfl"))
        {
            userData.cardFrdLft = CommonUtils.GetVal<int>(datas, "cfl");
        }
        else
        {
            userData.cardFrdLft = 1000;
        }

        userData.cardExpExpire = CommonUtils.GetVal<string>(datas, "cexpe");
        userData.cardExpType = CommonUtils.GetVal<int>(datas, "cexpt");
        userData.cardExpLft = CommonUtils.GetVal<int>(datas, "cexpl");
        // The game start time is reset to the local clock on every call.
        DataFactory.gameStartTime = DateTime.Now;
        // The card-experience display is refreshed only when the user UI exists and is active.
        if (UserUi.i != null && UserUi.i.isAct)
        {
            UserUi.i.FreshCardExpExpire();
        }

        userData.beautyCnt = CommonUtils.GetVal<int>(datas, "beauty_cnt");
        userData.uglyCnt = CommonUtils.GetVal<int>(datas, "ugly_cnt");
        userData.pkId = CommonUtils.GetVal<string>(datas, "pk_id");
        userData.lotteryCnt = CommonUtils.GetVal<int>(datas, "ltcnt");
        //7.1-8
        userData.m_nLeaf = CommonUtils.GetVal<int>(datas, "cl");
        //剩余照顾时间
        userData.prop.m_fLeftTime = CommonUtils.GetVal<int>(datas, "hcm");
        //剩余能量
        userData.CareMachineEnergy = CommonUtils.GetVal<int>(datas, "cme");
        //总共能量
        userData.prop.m_nTotalMachineEnergy = CommonUtils.GetVal<int>(datas, "mte");
        //专家照顾结束时间
        userData.prop.m_strOutUseTime = CommonUtils.GetVal<string>(datas, "out");
        //自动照顾代币券开关
        userData.m_bAutoCare = CommonUtils.GetVal<bool>(datas, "acdf");
        //道具
        userData.m_nCareDogTime = CommonUtils.GetVal<int>(datas, "acdt");
        // Chooses the care type: the auto-care flag gives "at_3"; otherwise a positive
        // `prop.m_nCareDogTime` gives "at_4"; otherwise the type is empty.
        if (userData.m_bAutoCare)
        {
            userData.prop.m_strCareType = "at_3";
        }
        else if (userData.prop.m_nCareDogTime > 0)
        {
            userData.prop.m_strCareType = "at_4";
        }
        else
        {
            userData.prop.m_strCareType = string.Empty;
        }
        //开始照顾时间
        userData.prop.m_strStartCareTime = CommonUtils.GetVal<string>(datas, "acst");
        //摇钱树数据
        ParseTreeData(userData, datas);

        //评论逻辑
        if (SwithPlat.IsComment() && userData.star == 1 && userData.loginDays >= 3)
        {
            // On platforms where `IsComment` is true, a user at star 1 with at least 3 login days
            // is moved to star 2, and an "up"/"5" message is sent. `loginDays` is not set in this
            // method, so its earlier value decides.
            userData.star = 2;
            GameUtils.SendMsg("up", "5");
        }

        //初始hash伪造数据
        if (CacheMng.i.HasUserPropKey("exp"))
        {
            // A cached "exp" entry replaces the server experience outright, whether it is larger
            // or smaller.
            userData.exp = CacheMng.i.GetUserExp();
        }

        if (datas.ContainsKey("c_t"))
        {
            // The integer "c_t" is cast to `CareType`, and `None` is mapped to `Friend`. When the
            // key is absent, `allowCare` keeps its previous value.
            CareType careType = (CareType)CommonUtils.GetVal<int>(datas, "c_t");
            if (careType == CareType.None)
            {
                careType = CareType.Friend;
            }
            userData.allowCare = careType;
        }

        userData.family_id = CommonUtils.GetVal<int>(datas, "family_id");
        userData.family_post = CommonUtils.GetVal<int>(datas, "post");
        userData.storage_maxdogs = CommonUtils.GetVal<int>(datas, "store_lvl");
        // Storage capacity is forced to 0 while `MyUserData`'s level is below 30. During login
        // `userData` is that same object, so the level set just above is the one checked.
        if (DataFactory.MyUserData.level < 30)
            userData.storage_maxdogs = 0;

        #region 战斗相关数据解析
        //解析用户战斗数据相关
        if (userData.userBattleData == null)
        {
            // The battle container is created once and reused. Each counter below is updated only
            // when its key is present and otherwise keeps its old value.
            userData.userBattleData = new UserBattleData();
        }
        //解析偷袭数据
        if (datas.ContainsKey("suipian_cnt"))
        {
            userData.userBattleData.suipianCount = CommonUtils.GetVal<int>(datas, "suipian_cnt");
        }
        //解析当前守卫猫
        if (datas.ContainsKey("guard_dog_id"))
        {
            string catIDStr = CommonUtils.GetVal<string>(datas, "guard_dog_id");
            int defenceDogID = CommonUtils.ParseInt(catIDStr);
            // The guard cat id is built from this user's id and the parsed dog id.
            userData.userBattleData.defenceCat = new CatID(userData.ID, defenceDogID);
        }
        //用户当前对战次数
        if (datas.ContainsKey("today_battle_cnt"))
        {
            userData.userBattleData.TodayBattleCount = CommonUtils.GetVal<int>(datas, "today_battle_cnt");
        }
        //用户当前占领次数
        if (datas.ContainsKey("today_conquer_cnt"))
        {
            userData.userBattleData.TodayConquerCount = CommonUtils.GetVal<int>(datas, "today_conquer_cnt");
        }
        //用户当前死亡塔挑战次数
        if (datas.ContainsKey("today_tower_cnt"))
        {
            userData.userBattleData.TodayTowerCount = CommonUtils.GetVal<int>(datas, "today_tower_cnt");
        }
        //用户反抗仇恨数据
        //格式 自己猫ID：对方猫ID：反抗次数
        if (datas.ContainsKey("today_fankang_cnt"))
        {
            // Expects comma-separated "myCat:otherCat:count" triples. For example, "X:Y:3,Z:W:1"
            // stores `revoltNotes[X][Y]=3` and `revoltNotes[Z][W]=1`. Pieces without exactly three
            // parts are skipped, existing notes are not cleared, and a repeated pair overwrites
            // its count.
            string fankangData = CommonUtils.GetVal<string>(datas, "today_fankang_cnt");
            if (fankangData != string.Empty && fankangData != null)
            {
                string[] arr = fankangData.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    string[] tempCats = arr[i].Split(':');
                    if (tempCats.Length == 3)
                    {
                        CatID myCatID = new CatID(tempCats[0]);
                        CatID otherCatID = new CatID(tempCats[1]);
                        int revolNumber = CommonUtils.ParseInt(tempCats[2]);
                        if (!userData.userBattleData.revoltNotes.ContainsKey(myCatID))
                        {
                            userData.userBattleData.revoltNotes[myCatID] = new Dictionary<CatID, int>();
                        }
                        userData.userBattleData.revoltNotes[myCatID][otherCatID] = revolNumber;
                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Copies the money tree's water, shake and fruit state into `userData.prop.m_treeData`, then
    /// asks `TreeMgr` to refresh the owner's tree view if that manager exists.
    /// </summary>
    public static void ParseTreeData(UserData userData, Hashtable datas)
    {
        //[摇钱树]
        #region 摇钱树总水浇次数
        userData.prop.m_treeData.m_nTotalWaterTime = CommonUtils.GetVal<int>(datas, "tr_ttl_ts");
        #endregion
        #region 摇钱树我浇树次数
        // The player's own watering count is stored apart from the total count that includes
        // friends.
        userData.prop.m_treeData.m_waterData.m_nMyWaterTime = CommonUtils.GetVal<int>(datas, "tr_i_td_ts");
        #endregion
        #region 摇钱树好友和我水浇总次数(所有次数)
        userData.prop.m_treeData.m_waterData.m_nTotalTimes = CommonUtils.GetVal<int>(datas, "tr_td_ts");
        #endregion
        // 我摇次数
        userData.prop.m_treeData.m_shakeTreeData.m_nMyShakeTimes = CommonUtils.GetVal<int>(datas, "s_tr_t");
        // 骨头摇次数
        userData.prop.m_treeData.m_shakeTreeData.m_nShakeByBoneTimes = CommonUtils.GetVal<int>(datas, "s_c_b_t");
        // Each id in the comma-separated "t_u" list is added to `m_shakeFriend` or reset to 0. Ids
        // already in the dictionary are never removed here.
        if (datas.ContainsKey("t_u"))    // 可摇好友列表
        {
            string[] strTemp = CommonUtils.GetVal<string>(datas, "t_u").Split(',');
            foreach (string strUserId in strTemp)
            {
                userData.prop.m_treeData.m_shakeTreeData.m_shakeFriend[strUserId] = 0;
            }
        }
        // 采摘果实信息
        int nFruitType = CommonUtils.GetVal<int>(datas, "ft");
        // "ft" is a bit set: bit 1 marks an ordinary fruit and bit 2 a gold fruit. For example, ft
        // = 3 sets both, ft = 2 only the gold fruit, and ft = 0 clears both.
        if ((nFruitType & 1) != 0)
        {
            userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_bHavaFruit = true;
            if (datas.ContainsKey("fppl"))
            {
                // The pick list is cleared and rebuilt only when "fppl" is present. Otherwise the
                // old list stays and still decides `m_bStartPick` below.
                userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_pickList.Clear();
                string[] strTemp = CommonUtils.GetVal<string>(datas, "fppl").Split(',');
                foreach (string strUserId in strTemp)
                {
                    // Only ids longer than two characters are kept for the ordinary fruit. The
                    // gold fruit list below keeps any non-empty id.
                    if (strUserId.Length > 2)
                    {
                        userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_pickList.Add(strUserId);
                        Debug.Log("摘神果玩家ID:" + strUserId);
                    }
                }
            }

            Debug.Log("摘果子好友数：" + userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_pickList.Count);

            // Picking counts as started exactly when at least one picker is listed, and only then
            // is the start time read from "fpst".
            userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_bStartPick = (userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_pickList.Count > 0) ? true : false;
            if (userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_bStartPick)
            {
                string strPickTime = CommonUtils.GetVal<string>(datas, "fpst");
                userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_fStartPickTime = CommonUtils.DateParse(strPickTime);
            }
        }
        else
        {
            // Without bit 1, every ordinary-fruit field is reset, including the pick list and
            // start flag.
            userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_bHavaFruit = false;
            userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_pickList.Clear();
            userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_bStartPick = false;
            userData.prop.m_treeData.m_fruitData.m_myFruitInfo.m_fStartPickTime = CommonUtils.DateParse(string.Empty);
        }
        // 采摘金果信息
        if ((nFruitType & 2) != 0)
        {
            // Same flow for the gold fruit, using the keys "gfppl" and "gfpt".
            userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_bHavaFruit = true;
            if (datas.ContainsKey("gfppl"))
            {
                userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Clear();
                string[] strTemp = CommonUtils.GetVal<string>(datas, "gfppl").Split(',');
                foreach (string strUserId in strTemp)
                {
                    if (strUserId != string.Empty)
                    {
                        userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Add(strUserId);
                        Debug.Log("摘金果玩家ID:" + strUserId);
                    }
                }

                Debug.Log("摘金果好友数：" + userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count);
            }
            userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick = (userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Count > 0) ? true : false;
            if (userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick)
            {
                string strPickTime = CommonUtils.GetVal<string>(datas, "gfpt");
                userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_fStartPickTime = CommonUtils.DateParse(strPickTime);
                Debug.Log("金果时间：" + strPickTime);
            }
        }
        else
        {
            // Without bit 2, the gold-fruit state is reset in the same way.
            userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_bHavaFruit = false;
            userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_pickList.Clear();
            userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_bStartPick = false;
            userData.prop.m_treeData.m_fruitData.m_myGoldFruitInfo.m_fStartPickTime = CommonUtils.DateParse(string.Empty);
        }
        #region 更新摇钱树月亮投骰子状态
        // The tree manager may not exist yet during login, so it is refreshed only when present.
        if (TreeMgr.i != null)
        {
            TreeMgr.i.SetOwnerTreeData();
        }
        #endregion
    }

    /**
	 * 解析单个宠物的基本信息，比如age，hound,type等数据，不包括猫属性
	 * @param gd
	 * @param info
	 */
   public static void ParseDogBase(GameData gd, Hashtable datas)
    {
        // `TypeStr` is set to the same fixed string for every cat; the numeric "t" field below
        // carries the actual type.
        gd.UserId = CommonUtils.GetVal<string>(datas, "ui");
        gd.TypeStr = "BorderCollie";
        gd.dogId = CommonUtils.GetVal<int>(datas, "di");
        if (datas.ContainsKey("store"))
        {
            gd.store = CommonUtils.GetVal<int>(datas, "store");
        }
        gd.Name = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "name"));
        gd.type = CommonUtils.GetVal<int>(datas, "t");
        gd.Level = CommonUtils.GetVal<int>(datas, "lv");
        gd.IsBoy = CommonUtils.GetVal<bool>(datas, "s");
        gd.dx = CommonUtils.GetVal<int>(datas, "dx");
        gd.skin = CommonUtils.GetVal<string>(datas, "skin");

        // Type 0 is kept only for the player's own cats, and any type above 14 is locked to 1. For
        // example, another user's cat with type 0 becomes 1, and a cat with type 15 becomes 1.
        if (gd.type == 0 && gd.UserId != DataFactory.MyUserId)
        {
            gd.type = 1;
        }
        if (gd.type > 14) //超过14种锁定
        {
            gd.type = 1;
        }
        
        // A non-empty "xt" string is parsed as JSON and handed to `ParseXT`. When it is empty,
        // `xt` is set to 100 instead.
        string xt = CommonUtils.GetVal<string>(datas, "xt");
        if (!CommonUtils.IsEmpty(xt))
        {
            gd.ParseXT = JSONObject.Parse(xt).RecdData;
        }
        else
        {
            gd.xt = 100;
        }
        gd.hunxue = CommonUtils.GetVal<int>(datas, "hx");
        gd.relation = CommonUtils.GetVal<string>(datas, "rela");
        // "rela" is a comma list whose first element is skipped for names. For "A,B,C",
        // `relationArr` holds all three, and `rlName` gets B and C, decoded from "rela_B" and
        // "rela_C".
        if (!CommonUtils.IsEmpty(gd.relation))
        {
            gd.rlName = new Dictionary<string, string>();
            string[] rlArray = gd.relation.Split(',');
            gd.relationArr = rlArray;
            for (int i = 1; i < rlArray.Length; i++)
            {
                String relaNmUserId = rlArray[i];
                gd.rlName[relaNmUserId] = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "rela_" + relaNmUserId));
            }
        }
        gd.blUserId = CommonUtils.GetVal<string>(datas, "blu");
        gd.blDogId = CommonUtils.GetVal<int>(datas, "bldi");
        gd.blName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "blnm"));
        string xoTime = CommonUtils.GetVal<string>(datas, "xxoot");
        // An empty "xxoot" time is treated as four hours before now.
        if (CommonUtils.IsEmpty(xoTime))
        {
            gd.xoTime = DateTime.Now.AddHours(-4);
        }
        else
        {
            gd.xoTime = CommonUtils.DateParse(xoTime);
        }
        //5-20
        gd.sendCode = CommonUtils.GetVal<string>(datas, "sc");
        // The birthday uses a direct string cast on "g_c", so a non-string value throws.
        gd.dateCreate = CommonUtils.DateParse((String)datas["g_c"]); //宠物生日

        //6-26宠物相关数据
        if (datas.ContainsKey("dog_data_json"))
        {
            // A grow value of 2 means the cat is not growing; any other value, including 0 when
            // the key is absent, sets `IsGrow` to true.
            Hashtable dogData = CommonUtils.GetVal<Hashtable>(datas, "dog_data_json");
            int grow = CommonUtils.GetVal<int>(dogData, "grow");
            Debug.Log("ParseDogBase grow:" + grow);
            gd.IsGrow = (grow != 2);
            Debug.Log("IsGrow:" + gd.IsGrow);
            int level = CommonUtils.GetVal<int>(dogData, "lv");
            gd.LvLGrowNone = level;
            Debug.Log("LvLGrowNone:" + gd.LvLGrowNone);

            // `FirstSex` is set only when the nested table has "first_sex"; otherwise it keeps its
            // previous value.
            if (dogData != null && dogData.ContainsKey("first_sex"))
            {
                gd.FirstSex = CommonUtils.GetVal<int>(dogData, "first_sex");
            }
        }
    }
     /// <summary>
    /// 解析猫数据
    /// </summary>
    /// <param name="userData"></param>
    /// <param name="datas"></param>
    public static void ParseDogData(UserData userData, ArrayList datas)
    {
        // All existing cats are removed before the null check, so a null list still empties the
        // user's cats.
        userData.DelAllGameData();
        if (datas == null)
        {
            return;
        }
        foreach (Hashtable table in datas)
        {
            AddDogData(userData, table);
        }
    }

    public static void ParseCareDogData(UserData userData, ArrayList datas)
    {
        // Does nothing when either argument is null. Entries are written by cat key, so a cat
        // already present is replaced.
        if (userData == null || datas == null)
        {
            return;
        }
        foreach (Hashtable table in datas)
        {
            AddCareDogData(userData, table);
        }
    }

    public static void AddCareDogData(UserData userData, Hashtable table)
    {
        // A cared-for cat belongs to another user. It is initialised with the owner id from "ui",
        // not `userData.ID`, and is registered both in `careDogDict` and in `DataFactory` under
        // the same key.
        GameData caredData = new GameData();
        string ui = CommonUtils.GetVal<string>(table, "ui");
        caredData.Init(ui);
        caredData.UserId = ui;
        ParseDogData(caredData, table);
        userData.careDogDict[caredData.key] = caredData;
        DataFactory.SetData<GameData>(caredData.key, caredData);

        #region 去购物串
        if (table.ContainsKey("cared"))
        {
            // Optional nested "cared" table; only its "clothes" value is used.
            Hashtable hash = CommonUtils.GetVal<Hashtable>(table, "cared");
            caredData.clothes = CommonUtils.GetVal<string>(hash, "clothes");
        }
        #endregion
        if (table.ContainsKey("iad"))
        {
            // Optional interaction list, passed on to `InterMng` for parsing.
            ArrayList iadList = CommonUtils.GetVal<ArrayList>(table, "iad");
            InterMng.Instance.ParseInterData(iadList);
        }
    }

    public static void AddDogData(UserData userData, Hashtable table)
    {
        // Own cats are initialised with the user's id, added to the user and registered in
        // `DataFactory` under `gameData.key`.
        GameData gameData = new GameData();
        gameData.Init(userData.ID);
        ParseDogData(gameData, table);
        userData.AddGameData(gameData);
        DataFactory.SetData<GameData>(gameData.key, gameData);

        #region cookie
        // Name and sex cookies are written only for the current player's own cats, keyed by dog
        // id.
        if (ProtocolConstants.CookieConst.USE_COOKIE && gameData.UserId == DataFactory.MyUserId)
        {
            HTTPBase.SetCookieVal("dog_name_" + gameData.dogId, gameData.Name);
            HTTPBase.SetCookieVal("dog_sex_" + gameData.dogId, gameData.sex);
        }
        #endregion
    }

    public static void ParseDogData(GameData gameData, Hashtable datas)
    {
        // `inited` stays false while parsing and becomes true only at the end. `ParseDogBase` must
        // run before `InitGameVal`, because the size bands read `Level`.
        gameData.inited = false;
        ParseDogBase(gameData, datas);
        InitGameVal(gameData);
        gameData.DogExp = CommonUtils.GetVal<int>(datas, "e");
        gameData.Hunger = CommonUtils.GetVal<int>(datas, "hu");
        gameData.Clean = CommonUtils.GetVal<int>(datas, "c");
        gameData.Joyful = CommonUtils.GetVal<int>(datas, "j");
        gameData.Water = CommonUtils.GetVal<int>(datas, "w");
        gameData.Health = CommonUtils.GetVal<int>(datas, "h");

        gameData.careId = CommonUtils.GetVal<int>(datas, "c_i");
        gameData.careNm = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "c_n"));
        gameData.careTime = CommonUtils.GetVal<string>(datas, "care_time");

        // For the player's own cats with a cache entry, each cached need is combined with the
        // server's "sub" amount through `SubMin0`. The result replaces the server value only when
        // it is larger. For example, if the result for hunger is 80 and the server sent 60, Hunger
        // becomes 80; if the result is 40, Hunger stays 60.
        if (DataFactory.IsMy(gameData.UserId))
        {
            Hashtable hs = CacheMng.i.GetVal<Hashtable>("dd", gameData.dogId);
            if (hs != null)
            {
                int hu = CommonUtils.GetVal<int>(hs, "hu");
                int w = CommonUtils.GetVal<int>(hs, "w");
                int c = CommonUtils.GetVal<int>(hs, "c");
                int j = CommonUtils.GetVal<int>(hs, "j");
                int subHu = CommonUtils.GetVal<int>(datas, "subhu");
                int subW = CommonUtils.GetVal<int>(datas, "subw");
                int subC = CommonUtils.GetVal<int>(datas, "subc");
                int subJ = CommonUtils.GetVal<int>(datas, "subj");
                int di1 = CommonUtils.SubMin0(hu, subHu);
                int di2 = CommonUtils.SubMin0(w, subW);
                int di3 = CommonUtils.SubMin0(c, subC);
                int di4 = CommonUtils.SubMin0(j, subJ);
                if (di1 > gameData.Hunger)
                {
                    gameData.Hunger = di1;
                }
                if (di2 > gameData.Water)
                {
                    gameData.Water = di2;
                }
                if (di3 > gameData.Clean)
                {
                    gameData.Clean = di3;
                }
                if (di4 > gameData.Joyful)
                {
                    gameData.Joyful = di4;
                }
                // Cached experience replaces the server value without comparison, and the cat's
                // cache table is then saved back under "dd".
                int exp = CacheMng.i.GetDogData(gameData.dogId, "e");
                gameData.DogExp = exp;
                
                CacheMng.i.SaveVal(gameData.cacheTable, "dd", gameData.dogId);
            }
        }

        gameData.dateSleep = CommonUtils.GetVal<string>(datas, "ds");
        gameData.babyTime = CommonUtils.GetVal<int>(datas, "bt");
        gameData.stopAllTime = CommonUtils.GetVal<int>(datas, "sat");

        //6-23猫战斗属性，技能相关数据解析
        if (gameData.battleData == null)
        {
            // The battle data is created only if missing; the attributes, skills and slots below
            // fill it.
            gameData.battleData = new BattleData();
        }
        //解析猫的基础属性
        if (datas.ContainsKey("battle_prop"))
        {
            // Each base attribute missing from "battle_prop", or the whole block when it is
            // missing, falls back to `BaseAttrMinNum`.
            Hashtable battleProp = CommonUtils.GetVal<Hashtable>(datas, "battle_prop");
            //解析力量
            if (battleProp.ContainsKey("strength"))
            {
                gameData.battleData.baseAttr[BattleDataAttrIdx.Strength] = CommonUtils.GetVal<int>(battleProp, "strength");
            }
            else
            {
                gameData.battleData.baseAttr[BattleDataAttrIdx.Strength] = BattleDataCons.BaseAttrMinNum;
            }
            //解析敏捷
            if (battleProp.ContainsKey("agile"))
            {
                gameData.battleData.baseAttr[BattleDataAttrIdx.Agile] = CommonUtils.GetVal<int>(battleProp, "agile");
            }
            else
            {
                gameData.battleData.baseAttr[BattleDataAttrIdx.Agile] = BattleDataCons.BaseAttrMinNum;
            }
            //解析体力
            if (battleProp.ContainsKey("stamina"))
            {
                gameData.battleData.baseAttr[BattleDataAttrIdx.Stamina] = CommonUtils.GetVal<int>(battleProp, "stamina");
            }
            else
            {
                gameData.battleData.baseAttr[BattleDataAttrIdx.Stamina] = BattleDataCons.BaseAttrMinNum;
            }
        }
        else
        {
            gameData.battleData.baseAttr[BattleDataAttrIdx.Strength] = BattleDataCons.BaseAttrMinNum;
            gameData.battleData.baseAttr[BattleDataAttrIdx.Agile] = BattleDataCons.BaseAttrMinNum;
            gameData.battleData.baseAttr[BattleDataAttrIdx.Stamina] = BattleDataCons.BaseAttrMinNum;
        }

        //解析技能
        if (datas.ContainsKey("skills"))
        {
            // "skills" is a table of skill tables. Entries without "bteqsklid" are ignored. A
            // known id copies its template from `skillTable`, and every kept skill is added to
            // `skills`.
            Hashtable skillInfoList = CommonUtils.GetVal<Hashtable>(datas, "skills");
            //解析技能Hash列表
            foreach (var item in skillInfoList.Values)
            {
                Skill skill = new Skill();
                if (((Hashtable)item).ContainsKey("bteqsklid"))
                {
                    int skillId = CommonUtils.GetVal<int>((Hashtable)item, "bteqsklid");
                    skill.id = (SkillTable)skillId;
                    if (BattleDataCons.skillTable.ContainsKey(skill.id))
                    {
                        skill.DepthCopy(BattleDataCons.skillTable[skill.id]);
                    }
                    int eqsklfld = CommonUtils.GetVal<int>((Hashtable)item, "eqsklfld");
                    skill.equipmentField = (SkillField)eqsklfld;
                    //装备上的技能
                    if (skill.equipmentField != SkillField.None && skill.equipmentField != SkillField.Last)
                    {
                        // A skill in any slot other than `None` or `Last` is equipped into that
                        // slot, replacing any earlier skill there, with the unlock flag false
                        // until "skills_field" is parsed.
                        if (gameData.battleData.selectSkills.ContainsKey(skill.equipmentField))
                        {
                            SkillFieldInfo sfInfo = new SkillFieldInfo(false, skill);
                            gameData.battleData.selectSkills[skill.equipmentField] = sfInfo;
                        }
                        else
                        {
                            SkillFieldInfo sfInfo = new SkillFieldInfo(false, skill);
                            gameData.battleData.selectSkills.Add(skill.equipmentField, sfInfo);
                        }
                        foreach (KeyValuePair<int, BuffTable> kp in skill.buffs)
                        {
                            // Only buffs stored under key 0 are applied, once each, and only if
                            // the buff table knows them.
                            if (kp.Key == 0 && !gameData.battleData.HasBuff(kp.Value) && BattleDataCons.buffTable.ContainsKey(kp.Value))
                            {
                                gameData.battleData.AddBuff(BattleDataCons.buffTable[kp.Value].Clone());
                            }
                        }
                    }
                    //装备的与所有学会的技能全部加入技能列表
                    gameData.battleData.skills.Add(skill);
                }
            }
        }
        //解析已解技能字段
        if (datas.ContainsKey("skills_field"))
        {
            // "skills_field" is a comma list indexed by the slot's enum value. Slots from
            // `Attack01` up to `MAX_SKILLFIELD_COUNT` inclusive are read, so the list needs at
            // least `MAX_SKILLFIELD_COUNT + 1` entries. Existing slots get their unlock flag
            // updated; missing slots are added empty.
            String ssss = CommonUtils.GetVal<string>(datas, "skills_field");
            string[] skillArr = ssss.Split(',');
            for (var skillField = (int)SkillField.Attack01; skillField <= BattleDataCons.MAX_SKILLFIELD_COUNT; skillField++)
            {
                Boolean isUnlock = CommonUtils.ParseBool(skillArr[skillField]);
                if (gameData.battleData.selectSkills.ContainsKey((SkillField)skillField))
                {
                    gameData.battleData.selectSkills[(SkillField)skillField].isUnLock = isUnlock;
                }
                else
                {
                    gameData.battleData.selectSkills.Add((SkillField)skillField, new SkillFieldInfo(isUnlock, null));
                }
            }
        }

        //解析所属弟关系
        if (datas.ContainsKey("brother_user_id") && datas.ContainsKey("brother_expire_time"))
        {
            // The master link is applied only when its expiry is in the future. The master is
            // added only if "brother_dog_id" is present, and the master's decoded name becomes the
            // current battle nickname.
            string endTimeStr = CommonUtils.GetVal<string>(datas, "brother_expire_time");
            DateTime expireTime = CommonUtils.DateParse(endTimeStr);
            if (expireTime > System.DateTime.Now)
            {
                gameData.battleData.servantData.servantEndTM = expireTime;
                if (datas.ContainsKey("brother_dog_id"))
                {
                    CatID master = new CatID(CommonUtils.GetVal<string>(datas, "brother_user_id"), CommonUtils.GetVal<int>(datas, "brother_dog_id"));
                    gameData.battleData.servantData.AddMaster(master);
                }
                if (datas.ContainsKey("brother_dog_name"))
                {
                    string catName = CommonUtils.GetVal<string>(datas, "brother_dog_name");
                    gameData.battleData.servantData.masterName = CommonUtils.Base64Decode(catName);
                    //转为自己系统可显示的数据
                    string nickName = BattleNickNames.CreateNickName(gameData.battleData.servantData.masterName);
                    gameData.battleData.btNickName.AddNickName(nickName);
                    gameData.battleData.btNickName.curSelectNickName = nickName;
                }
                
            }
        }
        //解析小弟数据
        if (datas.ContainsKey("xiaodi_list"))
        {
            // The raw "xiaodi_list" string is kept, then each comma entry "user_dog" or
            // "user_dog_expire" is parsed. Entries with fewer than two parts or a past expiry are
            // skipped, and an entry equal to this cat's master is not added as a servant.
            string xdlt = CommonUtils.GetVal<string>(datas, "xiaodi_list");
            gameData.battleData.xdlt = xdlt;
            if (xdlt != null)
            {
                string[] subCatId = xdlt.Split(',');
                foreach (var idStr in subCatId)
                {
                    string[] ids = idStr.Split('_');
                    if (ids.Length >= 2)
                    {
                        string expireTimeStr = string.Empty;
                        if (ids.Length >= 3)
                        {
                            expireTimeStr = ids[2];
                            DateTime expireTime = CommonUtils.DateParse(expireTimeStr);
                            if (expireTime.Subtract(System.DateTime.Now).TotalMinutes < 0)
                            {
                                continue;
                            }
                        }
                        CatID sub = new CatID(ids[0], CommonUtils.ParseInt(ids[1]));
                        if (!sub.Equals(gameData.battleData.servantData.MasterInfo))
                        {
                            gameData.battleData.servantData.AddServant(sub, expireTimeStr);
                        }
                    }
                }
            }
        }

        //解析言辞簿数据
        if (datas.Contains("pk_notes"))
        {
            // The notes list is cleared and rebuilt with one `CatID` per comma entry.
            string pkNotes = CommonUtils.GetVal<string>(datas, "pk_notes");
            string[] items = pkNotes.Split(',');
            gameData.battleData.battleNotes.Clear();
            foreach (var item in items)
            {
                gameData.battleData.battleNotes.Add(new CatID(item));
            }
        }

        // Marks the cat as fully parsed; it was set to false at the start of this method.
        gameData.inited = true;
    }
    
    public static void ParseUserBase(UserData userData, Hashtable datas)
    {
        // `isDB` is set to true. Nickname is Base64-decoded, while sex and src are stored raw. The
        // head data goes to the image entry for `userData.ID`, and the "iv" version is read only
        // when the URL is non-empty.
        userData.isDB = true;
        userData.NickName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "n"));
        userData.Sex = CommonUtils.GetVal<string>(datas, "us");
        userData.src = CommonUtils.GetVal<string>(datas, "src");
        string headUrl = CommonUtils.URLDecode(CommonUtils.GetVal<string>(datas, "img"));
        ImgData imgData = HeadImgManager.GetImgData(userData.ID);
        imgData.HeadUrl = headUrl;
        if (!CommonUtils.IsEmpty(imgData.HeadUrl))
        {
            imgData.ImgVer = CommonUtils.ParseInt(CommonUtils.GetVal<string>(datas, "iv"));
        }

        // Room type changes only when "r" is present.
        if(datas.ContainsKey("r"))
        {
            userData.roomType = CommonUtils.GetVal<int>(datas, "r");
        }
    }

    public static void ParseCenterData(UserData userData, Hashtable datas)
    {
        // The profile text fields are Base64-decoded, except the birthday, which is stored as
        // sent.
        userData.RealName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "rn"));
        userData.Birthday = CommonUtils.GetVal<string>(datas, "b");
        userData.Address = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "a"));
        userData.Sign = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "s"));
        userData.Constellation = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(datas, "cn"));
    }

    public static void ParseVisitUserData(UserData userData, Hashtable datas)
    {
        // Used for another user's profile: it runs the same profile and base parsers, then adds
        // the optional blacklist value, the "lft" online date, and a head image load.
        ParseCenterData(userData, datas);
        ParseUserBase(userData, datas);
        if (datas.ContainsKey("black"))
        {
            userData.black = CommonUtils.GetVal<string>(datas, "black");
        }
        userData.onlineDate = CommonUtils.GetVal<string>(datas, "lft");
        HeadImgManager.LoadHead(userData.ID, 2);
    }

    public static GameData InitGameVal(GameData gameData)
    {
        // Chooses size and need caps from five level bands: below 10, 10–14, 15–19, 20–24, and 25
        // and above. For example, level 12 gives Scale 0.7, MaxHunger 150, MaxWater 125, MaxClean
        // 350 and scaleLvl 2. The same object is returned.
        int level = gameData.Level;
        if (level < 10)
        {
            gameData.Scale = 0.6f;
            gameData.MaxHunger = 100;
            gameData.MaxWater = 100;
            gameData.MaxClean = 300;
            gameData.scaleLvl = 1;
        }
        else if (level < 15)
        {
            gameData.Scale = 0.7f;
            gameData.MaxHunger = 150;
            gameData.MaxWater = 125;
            gameData.MaxClean = 350;
            gameData.scaleLvl = 2;
        }
        else if (level < 20)
        {
            gameData.Scale = 0.8f;
            gameData.MaxHunger = 200;
            gameData.MaxWater = 150;
            gameData.MaxClean = 400;
            gameData.scaleLvl = 3;
        }
        else if (level < 25)
        {
            gameData.Scale = 0.9f;
            gameData.MaxHunger = 250;
            gameData.MaxWater = 175;
            gameData.MaxClean = 450;
            gameData.scaleLvl = 4;
        }
        else
        {
            gameData.Scale = 1.0f;
            gameData.MaxHunger = 300;
            gameData.MaxWater = 200;
            gameData.MaxClean = 500;
            gameData.scaleLvl = 5;
        }
        return gameData;
    }
}
