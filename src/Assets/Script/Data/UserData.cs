/*
 * Holds one player's client-side state: money, experience, VIP level, cards, family, care machine
 * and the dogs they own. Dogs are indexed three ways that AddGameData and DelGameData keep in
 * step: by dogId in dogDict, in insertion order in dogList, and by floor number in dogLayerDic.
 * The currDog, nextDog and validNextDog properties share the dogNode cursor and step it along
 * dogList, skipping dogs that do not belong on the current screen. Most currency and stat setters
 * write through to the UserProp object created in Init and then refresh the money, exp or power
 * UI. Init must run before any member that touches the collections or prop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserData : BaseData
{
    /// <summary>
    /// Static, so a single value is shared by every UserData instance.
    /// </summary>
    public static string loginRand = string.Empty;   // 登录机器人随机字符串
    public DateTime m_lastAddTime;           // 捞狗时使用
    private string id;
    public string black = "2";      //屏蔽1：0 屏蔽2：1
    public bool isDB;
    public DateTime LoginTime;  // 登录时间：接收自服务端
    public int rwdTimes;
    public int loginDays;
    public string addBone;      // 骨骼加成 1存在
    public int addBoneCnt;      // 骨骼加成次数
    public int roomType;        // 房间类型
    public string onlineDate;   // 最近在线时间 RoomType == 4 && onlineDate == maxdate 为不在线
    public CareType allowCare;  // 可以铲屎的程度

    public Dictionary<int, GameData> dogDict;      // 所有正在使用的狗     // 狗狗捞起放回时，已经打开的fixui里有复筛的问题，此时窝中数量必然会多1，应该从别的ui取数据
    public Dictionary<String, GameData> careDogDict; // 铲屎时抓的狗放在这里

    public Dictionary<int, List<GameData>> dogLayerDic = new Dictionary<int, List<GameData>>();  // 楼层-狗List两个对应起来

    public LinkedList<GameData> dogList;  // 用于右移左移狗
    /// <summary>
    /// Cursor into dogList shared by currDog and nextDog; null means the next read starts again
    /// from dogList.First.
    /// </summary>
    private LinkedListNode<GameData> dogNode;

    public List<DogCardData> cardList;

    public UserBattleData userBattleData; // 用户battledata，暂时不可以用来存储个人battledata
    /// <summary>
    /// Last dog returned by currDog, or null; validNextDog returns null until currDog has set it.
    /// </summary>
    private GameData _currDog = null;
    public ArrayList babyList;
    public string src; // QQ Logo
    public bool IsBoy;
    public string NickName;
    public string RealName;
    public string Birthday;
    public string Address;
    public string Sign;
    public string Constellation;
    public UserProp prop;
    public bool inited;
    public int butyNum;
    public int butyMax;

    public bool OnlyOneFloor
    {
        get
        {
            return false;
        }
    }

    public bool isOnline
    {
        get
        {
            return GameUtils.IsOnline(this.onlineDate);
        }
    }

    public bool isAddBone
    {
        get
        {
            // Only the exact string "1" counts; null, empty or any other value gives false.
            return !CommonUtils.IsEmpty(this.addBone) && this.addBone == "1";
        }
    }

    public void AddGameData(GameData gameData)
    {
        // Removing first keeps a dog from being listed twice in dogList or its floor list when it
        // is added again.
        DelGameData(gameData); // 为了保险添加前先delete 一次

        dogDict[gameData.dogId] = gameData;
        dogList.AddLast(gameData);

        // Floor lists are created on demand, so a store value other than the keys seeded in Init
        // still gets its own list.
        if (!dogLayerDic.ContainsKey(gameData.store))
            dogLayerDic[gameData.store] = new List<GameData>();
        dogLayerDic[gameData.store].Add(gameData);
    }

    /// <summary>
    /// Appends each dog in dogList to its floor list without clearing those lists first, so it
    /// expects them to be empty, as they are after Init or DelAllGameData.
    /// </summary>
    public void SetDogLayer()
    {

        foreach (var _gameData in dogList)
        {
            if (!dogLayerDic.ContainsKey(_gameData.store))
                dogLayerDic[_gameData.store] = new List<GameData>();
            dogLayerDic[_gameData.store].Add(_gameData);
        }
    }
    public void DelGameData(GameData gameData)
    {
        // dogList is only updated when the id is in dogDict, while the floor list is cleaned
        // whatever the dictionary holds.
        if (dogDict.ContainsKey(gameData.dogId))
        {
            dogDict.Remove(gameData.dogId);
            dogList.Remove(gameData);
        }

        if (dogLayerDic.ContainsKey(gameData.store))
            dogLayerDic[gameData.store].Remove(gameData);
    }

    /**
     * 删除铲屎的狗
     */
    public void DelCareGameData(string dogKey)
    {
        careDogDict.Remove(dogKey);
    }

    /**
     * 删除所有游戏数据
     */
    public void DelAllGameData()
    {
        dogDict.Clear();
        careDogDict.Clear();
        dogList.Clear();
        // The floor lists are emptied but their keys stay, so code that indexes dogLayerDic[100]
        // or [200] keeps working after a full clear.
        foreach (var layerList in dogLayerDic.Values)
            layerList.Clear();
        // Resetting the cursor makes the next currDog read start from the head of the new list.
        dogNode = null;
        _currDog = null;
    }

    public GameData currDog
    {
        // Walks dogList from the cursor and returns the first dog that belongs on the current
        // screen: not being cared for, owned by the local player, and in a room view also on
        // House.i.m_nCurFloor. Each skip calls nextDog, which moves the cursor and reads this
        // property again, so the search continues from the next node. When the cursor passes the
        // last node it becomes null and the following read restarts at dogList.First. The result
        // is stored in _currDog, which validNextDog needs.
        get
        {
            if (DogMgr.i.HasCurFloorDog == false)
        				return null;
            
            if ( dogNode == null )
                dogNode = dogList.First;

            GameData curDog = dogNode.Value;
            // Cleared before the search so that a failed search leaves null in _currDog rather
            // than an earlier dog.
            _currDog = null; // 为了防止有狗被抓走导致下一条链不成立
            // 当前只显示出自己的狗，所以狗可能会不是自己的
            if (Global.i.IsMyRoom)
            {
                if (Global.i.loc == Locale.Room)
                {
                    // Keeps stepping while the dog is null or cared for and is not the list's last
                    // dog, or while it is on another floor or owned by someone else.
                    while (((curDog == null || curDog.isCared) && curDog != dogList.Last.Value) ||
						(curDog.store != House.i.m_nCurFloor || curDog.UserId != DataFactory.MyUserId))
                    {
                        curDog = this.nextDog;
                    }
                    // The loop can stop on the last dog while it is still cared for, so the checks
                    // are repeated here and null is returned in that case.
                    _currDog = ( curDog.isCared || curDog.store != House.i.m_nCurFloor ) ? null : curDog;
                }
                else if (Global.i.loc == Locale.Yard)
                {
                    while (((curDog == null || curDog.isCared) && curDog != dogList.Last.Value) ||
						curDog.UserId != DataFactory.MyUserId)
                    {
                        curDog = this.nextDog;
                    }
                    _currDog = curDog.isCared ? null : curDog;
                }
            }
            else
            {
                while (((curDog == null || curDog.isCared) && curDog != dogList.Last.Value) ||
					curDog.UserId != DataFactory.MyUserId)
                {
                    curDog = this.nextDog;
                }
                _currDog = curDog.isCared ? null : curDog;
            }
            return _currDog;
        }
    }
    /**
     * 游戏中吃东西判断使用
     * 要先判断CurDog是不是自己的，是的话参考这个取下一只要进界面的狗，因为只显示自己的狗，这里一定是自己的
     */
    public GameData validNextDog
    {
        // Moves the cursor one step past the current dog and returns the next dog that passes the
        // same location filters as currDog. Reading it changes the shared cursor, so a later
        // currDog read starts from the dog it returned.
        get
        {
            if (_currDog == null)
                return null;
            var curDog = this.nextDog;
            if (curDog == null)
                return null;
            if (Global.i.IsMyRoom)
            {
                if (Global.i.loc == Locale.Room)
                {
                    while ((curDog.isCared || (curDog.store != House.i.m_nCurFloor || curDog.UserId != DataFactory.MyUserId)))
                    {
                        curDog = this.nextDog;
                    }
                }
                else if (Global.i.loc == Locale.Yard)
                {
                    while ((curDog.isCared || curDog.UserId != DataFactory.MyUserId))
                    {
                        curDog = this.nextDog;
                    }
                }
            }
            else
            {
                while ((curDog.isCared || curDog.UserId != DataFactory.MyUserId))
                {
                    curDog = this.nextDog;
                }
            }
            return curDog;
        }
    }

    private GameData nextDog
    {
        // Advances the cursor, or starts at the head when it is null, and then uses currDog to
        // filter. A null Next at the end of the list leaves dogNode null, which is how the walk
        // wraps around to the start.
        get
        {
            if (this.dogNode == null)
                this.dogNode = dogList.First;
            else if (this.dogNode != null)
                this.dogNode = this.dogNode.Next;
            return this.currDog;
        }
    }

    public bool hasBaby
    {
        get
        {
            return this.babyList != null && this.babyList.Count > 0;
        }
    }

    public override void Init(string key)
    {
        base.Init(key);
        ID = key;
        // Every collection is created here, so members that use them fail on an instance that has
        // not been through Init.
        dogDict = new Dictionary<int, GameData>();     // 新加的狗，必须有地方能找到它
        careDogDict = new Dictionary<String, GameData>();
        babyList = new ArrayList();
        dogList = new LinkedList<GameData>();
        prop = new UserProp();
        cardList = new List<DogCardData>();
        dogLayerDic = new Dictionary<int, List<GameData>>();
        // Floor keys 1, 2, 100 and 200 are seeded so IsNoDogInHouse's floors and the direct [100]
        // and [200] lookups in nowDogCntNoStore always find a list.
        dogLayerDic.Add(1, new List<GameData>());
        dogLayerDic.Add(2, new List<GameData>());
        dogLayerDic.Add(100, new List<GameData>());
        dogLayerDic.Add(200, new List<GameData>());
    }

    public String ID { get { return id; } set { id = value; } }
    public String Sex
    {
        set
        {
            // Only "1" marks a boy; any other value sets IsBoy to false.
            IsBoy = value == "1";
        }
    }

    public string sGameMoney = string.Empty;
    public string sRMBMoney = string.Empty;
    public int gameMoney
    {
        get { return prop.gameMoney; }
        // The string copy is kept in step with the number. UserUi is refreshed only while viewing
        // the player's own room; the shop, sport and market money displays are refreshed on every
        // set.
        set
        {
            prop.gameMoney = value;
            sGameMoney = value.ToString();
            if (Global.i.IsMyRoom && UserUi.i != null)
                UserUi.i.UpdateGameMoney(this);
            ShopUi.iUpdMoney();
            SportOutUi.iUpdMoney();
            MarketUI.iUpdMoney();
        }
    }

    public int totalRMBMoney
    {
        get { return prop.bindRMB + prop.rmbMoney; }
    }

    /// <summary>
    /// Spends bound currency first and takes any shortfall from rmbMoney, flooring it at 0.
    /// Example: bindRMB 30, rmbMoney 50 and money 50 give moreMoney 20, so bindRMB becomes 0 and
    /// rmbMoney 30. With rmbMoney 10, rmbMoney drops to 0 and the remaining 10 is not charged
    /// anywhere.
    /// </summary>
    public void SubBindRMBMoney(int money)
    {
        if (bindRMB >= money)
        {
            bindRMB -= money;
        }
        else
        {
            int moreMoney = money - bindRMB;
            bindRMB = 0;
            if (rmbMoney >= moreMoney)
            {
                rmbMoney -= moreMoney;
            }
            else
            {
                rmbMoney = 0;
            }
        }
    }
    public void AddBindRMBMoney(int money)
    {
        bindRMB += money;
    }

    public void AddGameMoney(int money)
    {
        // Goes through the gameMoney setter so the UI refreshes, then stores the new total in
        // CacheMng.
        gameMoney += money;
        CacheMng.i.SetGameMoney(gameMoney);
    }
    public void SubGameMoney(int money)
    {
        SubGameMoney( money, true );
    }
    public void SubGameMoney(int money, bool music)
    {
        gameMoney -= money;
        CacheMng.i.SetGameMoney(gameMoney);
        if( music )
            SoundManager.Instance.PlaySound("pay_money", false);
    }

    public int rmbMoney
    {
        get { return prop.rmbMoney; }
        set
        {
            prop.rmbMoney = value;
            sRMBMoney = value.ToString();
            ShopUi.iUpdMoney();
            SportOutUi.iUpdMoney();
            if ( UserUi.i != null )
                UserUi.i.UpdateGameMoney( this );
            MarketUI.iUpdMoney();
        }
    }
    public int allRMB
    {
        get { return prop.rmbMoney + prop.bindRMB; }
    }

    public int bindRMB
    {
        get { return prop.bindRMB; }
        set
        {
            prop.bindRMB = value;
            ShopUi.iUpdMoney();
            SportOutUi.iUpdMoney();
            MarketUI.iUpdMoney();
            if ( UserUi.i != null )
                UserUi.i.UpdateGameMoney( this );
        }
    }

    public void AddRMBMoney(int money)
    {
        rmbMoney += money;
    }

    public void SubColorLeaf(int leaf)
    {
        m_nLeaf -= leaf;
        SoundManager.Instance.PlaySound("pay_money", false);
    }

    public void SubRMBMoney(int money)
    {
        rmbMoney -= money;
        SoundManager.Instance.PlaySound("pay_money", false);
    }

    public int power
    {
        get { return prop.power; }
        // Only an upper clamp to maxPower is applied; values below zero are stored as given.
        set
        {
            int oldPower = prop.power;
            prop.power = value;
            if (prop.power > prop.maxPower)
                prop.power = prop.maxPower;

            if (UserUi.i != null)
                UserUi.i.FreshPowerLine();
            // The floating loss indicator is shown only after inited is set and only for drops of
            // 1 to 9. Example: 50 to 45 shows 5, while 50 to 30 shows nothing.
            if (inited && UserUi.i != null && oldPower - prop.power > 0 && oldPower - prop.power < 10)
                UserUi.i.AddPowerSub(oldPower - prop.power);
        }
    }

    public int maxPower
    {
        get { return prop.maxPower; }
        set { prop.maxPower = value; }
    }

    public int maxMoney
    {
        get { return prop.maxMoney; }
        set { prop.maxMoney = value; }
    }

    public int levelExp
    {
        get { return prop.LevelExp; }
    }

    public bool lvlUp
    {
        get { return exp >= levelExp; }
    }

    public void AddExp(int exp)
    {
        // Unlike the exp setter, this neither caches the value nor checks whose data it is.
        prop.exp += exp;
        if (UserUi.i != null)
            UserUi.i.UpdateExpBar(this);
    }

    public int allExp
    {
        get
        {
            return prop.exp;
        }
    }
    public int exp
    {
        get
        {
            // EXP_VALS is indexed as cumulative totals, so this is the experience earned inside
            // the current level. Example: if EXP_VALS began 0, 100, 250, a level-2 player with
            // prop.exp 180 would have exp 80 and levelExp 150, so lvlUp is false.
            return prop.exp - Constants.EXP_VALS[level - 1];
        }
        set
        {
            // The setter takes the cumulative total, not the level-relative value the getter
            // returns, and caches it only for the local player.
            prop.exp = value;
            if (this.ID == DataFactory.MyUserId)
                CacheMng.i.SetUserExp(prop.exp);
            if (UserUi.i != null)
                UserUi.i.UpdateExpBar(this);
        }
    }

    public int mainDog
    {
        get
        {
            if (prop == null) return UserProp.DFT_MAIN_DOG;
            return prop.mainDog;
        }
        set { prop.mainDog = value; }
    }

    public GameData mainDogData
    {
        get
        {
            // When no entry exists, a new GameData is initialised for this user and registered
            // through AddGameData under whatever dogId it carries, so reading this property can
            // add a dog.
            if (dogDict.ContainsKey(mainDog))
                return dogDict[mainDog];

            GameData gameData = new GameData();
            gameData.Init(this.ID);
            gameData.UserId = this.ID;
            AddGameData(gameData);
            return gameData;
        }
    }

    public int SickDogId
    {
        get
        {
            int dogId = 0;
            // Returns the first sick dog in dictionary enumeration order, or 0 when none is sick.
            foreach (var gameData in dogDict.Values)
            {
                if (gameData.IsSick)
                {
                    dogId = gameData.dogId;
                    break;
                }
            }

            return dogId;
        }
    }

    public GameData GetGameData(int dogId)
    {
        return GetGameData(dogId, true);
    }

    public GameData GetGameData(int dogId, bool newInstance)
    {
        // A dog created here goes into dogDict only, not into dogList or a floor list, so the
        // currDog walk and floor counts do not see it.
        if (!dogDict.ContainsKey(dogId))
        {
            if (newInstance)
            {
                GameData gameData = new GameData();
                gameData.UserId = this.ID;
                gameData.dogId = dogId;
                dogDict[dogId] = gameData;

                return gameData;
            }
            else
                return null;
        }
        return dogDict[dogId];
    }

    public String GetDogKey(int dogId)
    {
        // Uses the creating overload, so an unknown id adds an empty entry to dogDict before its
        // key is read.
        return this.GetGameData(dogId).key;
    }

    public int level
    {
        get { return prop.level; }
        set
        {
            // Clamped to the range 1 to EXP_VALS.Length so the exp lookups stay in bounds. For
            // example, 0 becomes 1.
            int migoLvl = value < 1 ? 1 : value;
            if (migoLvl > Constants.EXP_VALS.Length)
                migoLvl = Constants.EXP_VALS.Length;
            prop.level = migoLvl;
            // The same level is copied onto any matching friend or neighbour entry in ParkMgr so
            // those lists show it.
            User frdUser = ParkMgr.i.GetFrdByYxId(this.ID);
            if (frdUser != null)
                frdUser.lv = migoLvl;

            frdUser = ParkMgr.i.GetNbById(this.ID);
            if (frdUser != null)
                frdUser.lv = migoLvl;

            if (UserUi.i != null)
                UserUi.i.UpdateExpBar(this);
        }
    }

    public int plate
    {
        get { return prop.plate; }
        set { prop.plate = value; }
    }

    public int star
    {
        get { return prop.star; }
        set { prop.star = value; }
    }

    public int love
    {
        get { return prop.love; }
        set { prop.love = value; FixUi.FreshTxtLove(); }
    }

    public int vipVal
    {
        get { return prop.vipVal; }
        set { prop.vipVal = value; }
    }

    public int vipTestLvl
    {
        get { return GameUtils.GetVIPLvlByExpire(prop.vipTestLvl, vipTestExpire); }
        set { prop.vipTestLvl = value; }
    }

    public string vipTestExpire
    {
        get { return prop.vipTestExpire; }
        set { prop.vipTestExpire = value; }
    }

    private bool _cardFrdExp = false;
    public float preChkExp = 0;
    public bool isCardFrdExpire
    {
        // Expired at once when no minutes are left. Otherwise the date check runs at most once
        // every 10 seconds of Time.time, and in between the cached _cardFrdExp is returned.
        get
        {
            if (this.cardFrdLft <= 0)
                return true;
            if (preChkExp > 0 && Time.time - preChkExp < 10)
                return _cardFrdExp;
            preChkExp = Time.time;
            // An empty expiry string counts as expired.
            _cardFrdExp = CommonUtils.IsEmpty(cardFrdExpire) || CommonUtils.DateParse(cardFrdExpire).Subtract(DateTime.Now).TotalSeconds < 0;
            return _cardFrdExp;
        }
    }

    public String cardFrdExpire
    {
        get { return prop.cardFrdExpire; }
        set
        {
            prop.cardFrdExpire = value;
            // A negative balance is replaced by the minutes remaining, and zero or more has them
            // added. Example: from 0, an expiry 90 minutes away gives 90; setting another expiry
            // 30 minutes away then gives 120.
            if ( this.cardFrdLft < 0 ) this.cardFrdLft = ( int )CommonUtils.DateParse( prop.cardFrdExpire ).Subtract( DateTime.Now ).TotalMinutes;
            else this.cardFrdLft += ( int )CommonUtils.DateParse( prop.cardFrdExpire ).Subtract( DateTime.Now ).TotalMinutes;
            // The cached flag is refreshed here but preChkExp is not, so isCardFrdExpire may
            // recompute it within 10 seconds.
            _cardFrdExp = CommonUtils.IsEmpty( prop.cardFrdExpire ) || CommonUtils.DateParse( prop.cardFrdExpire ).Subtract( DateTime.Now ).TotalSeconds < 0;
            if ( UserUi.i != null )
                UserUi.i.FreshRobotVisible();
        }
    }

    public int cardFrdLft
    {
        get { return prop.cardFrdLft; }
        set { prop.cardFrdLft = value; }
    }

    public String cardExpExpire
    {
        get { return prop.cardExpExpire; }
        set { prop.cardExpExpire = value; }
    }

    public int cardExpType
    {
        get { return prop.cardExpType; }
        // The rate is derived here, so cardExpRate can only change by setting cardExpType.
        set { prop.cardExpType = value; prop.cardExpRate = GetCardExpRate(prop.cardExpType); }
    }
    private float GetCardExpRate(int cardExpType)
    {
        float rate = 1f;
        // Type 1 gives 1.5, type 2 gives 2 and type 3 gives 2.5; any other type, including 0,
        // keeps 1.
        switch (cardExpType)
        {
            case 1: rate = 1.5f; break;
            case 2: rate = 2f; break;
            case 3: rate = 2.5f; break;
            default: break;
        }
        return rate;
    }

    public int cardExpLft
    {
        get { return prop.cardExpLft; }
        set { prop.cardExpLft = value; }
    }

    public float cardExpRate
    {
        get { return prop.cardExpRate; }
    }

    public bool isCardExpExpire
    {
        get { return prop.cardExpLft <= 0 && DateTime.Now.Subtract(DataFactory.gameStartTime).TotalMinutes > prop.cardExpLft; }
    }

    public bool IsNoDogInHouse
    {
        get
        {
            foreach (var gameData in dogDict.Values)
            {
                // Only floors 1 and 2 count as the house; dogs on other floors or being cared for
                // are ignored.
                if (!gameData.isCared && (gameData.store == 2 || gameData.store == 1))
                    return false;
            }

            return true;
        }
    }

    public void FreshCareDog()
    {
        string needDelkey = null;
        // At most one dog is handled per call. The key is removed after the loop because removing
        // an entry from a Dictionary while enumerating it throws.
        foreach (var game in careDogDict.Values)
        {
            if (!game.isCared)
            {
                needDelkey = game.key;
                MsgConfirmUI.i.Alert("10234", new string[] { game.Name });
                DogMgr.i.GcDog(game.key);
                break;
            }
        }

        if (!CommonUtils.IsEmpty(needDelkey) && careDogDict.ContainsKey(needDelkey))
            careDogDict.Remove(needDelkey);
    }

    public bool mustSysBkDog // 自动系统背狗
    {
        get
        {
            // True when more dogs are over three days old than the live-card limit allows, and
            // also more than the cards not expiring within three days allow. Example: 6 old dogs,
            // liveDogCnt 4 and liveExpire3DayDogCnt 5 give true.
            int liveDogCnt = this.liveDogCnt;
            int exoore3DayCnt = this.expire3DayCnt;
            bool bkFlag = (exoore3DayCnt > liveDogCnt);
            if (bkFlag)
            { // 就是你明明只能有15只，但是你现在偏偏有N狗，所以你就只能背，不然后面永远领不了
                int liveExpire3DayDogCnt = this.liveExpire3DayDogCnt;
                bkFlag = (exoore3DayCnt > liveExpire3DayDogCnt);
            }
            return bkFlag;
        }
    }

    public int expire3DayCnt
    {
        get
        {
            int dogCntInHouse = this.dogDict.Count;
            int liveDogCnt = this.liveDogCnt;
            int expore3DayCnt = 0;
            // Returns 0 unless the player holds more dogs than liveDogCnt. Ages are measured from
            // the local player's LoginTime, whichever user this instance holds.
            if (dogCntInHouse > liveDogCnt)
            {
                foreach (var gameData in dogDict.Values)
                {
                    if (gameData.inHouse)
                    {
                        if (DataFactory.MyUserData.LoginTime.Subtract(gameData.dateCreate).TotalDays > 3)
                        {
                            expore3DayCnt++;
                        }
                    }
                }
            }
            return expore3DayCnt;
        }
    }

    public int allDogCnt
    {
        get
        {
            int allDogCnt = 0;
            foreach (var game in dogDict.Values)
            {
                if (!game.isCared)
                    allDogCnt++;
            }

            // Dogs taken for caring are counted from careDogDict instead of from dogDict.
            return allDogCnt + careDogDict.Count;
        }
    }

    // 加上仓库基础数量后的狗狗总数
    public int liveDogCntIncStore
    {
        get
        {
            return this.liveDogCnt + storage_maxdogs;
        }
    }

    // 当前狗狗数 - 当前猪猪数 - 当前仓储数量
    public int nowDogCntNoStore
    {
        get {
            // Subtracts the dogs on floors 100 and 200 and relies on Init having seeded both keys.
            return dogDict.Count - dogLayerDic[100].Count - dogLayerDic[200].Count;
        }
    }
    public int liveDogCnt
    {
        get
        {
            int dogCnt = 0;
            // Counts unexpired cards with this one item id and adds a base of 2. Example: three
            // such cards with one expired give 4.
            foreach ( var card in cardList )
            {
                if ( card.itemId == "30600101" && !card.isExpire )
                    dogCnt ++;
            }
            return dogCnt + 2;
        }
    }

    public int liveExpire3DayDogCnt
    {
        get
        {
            int dogCnt = 0;
            foreach ( var card in cardList )
            {
                if ( card.itemId == "30600101" && !card.isExpire3Days )
                    dogCnt ++;
            }
            return dogCnt + 2;
        }
    }

    public int foreverCardCnt
    {
        get
        {
            int dogCnt = 0;
            foreach ( var card in cardList )
            {
                if ( card.itemId == "30600101" && card.isForever )
                    dogCnt ++;
            }
            return dogCnt;
        }
    }

    public int vipLvl
    {
        get { return GameUtils.GetVIPLvlByVal(vipVal); }
    }

    public int vipEffectLvl
    {
        get
        {
            int vipLvl = this.vipLvl;
            // The effective level is the higher of the paid level and a still-valid trial level.
            if (vipTestLvl > vipLvl)
                vipLvl = vipTestLvl;

            return vipLvl;
        }
    }

    public int vipPrivileges
    {
        get { return VIPPrivileges.GetVIPP(this.vipEffectLvl); }
    }

    public bool HasVIPPrivileges(int privileges)
    {
        // The argument is a bit mask; any bit shared with the level's privileges gives true.
        return (vipPrivileges & privileges) == 0 ? false : true;
    }

    public int beautyCnt
    {
        get { return prop.beautyCnt; }
        set { prop.beautyCnt = value; }
    }

    public int uglyCnt
    {
        get { return prop.uglyCnt; }
        set { prop.uglyCnt = value; }
    }

    public string pkId
    {
        get { return prop.pkId; }
        set { prop.pkId = value; }
    }

    public int lotteryCnt
    {
        get { return prop.lotteryCnt; }
        set { prop.lotteryCnt = value; }
    }

    public int m_nLeaf
    {
        get { return prop.m_nLeaf; }
        set { prop.m_nLeaf = value; }
    }

    public GameData findXiaodi(string brtUserId)
    {
        foreach (var gameData in dogList)
        {
            // Returns the first dog in list order that is a servant whose master has the given
            // user id. With no match it falls back to mainDogData, which can create a dog.
            if (!gameData.battleData.servantData.IsServant) continue;

            CatID dt = gameData.battleData.servantData.MasterInfo;
            if (dt.userId == brtUserId)
            {
                return gameData;
            }
        }
        return mainDogData;
    }

    public int CareMachineEnergy
    {
        get { return prop.m_nCareMachineEnergy; }
        set
        {
            prop.m_nCareMachineEnergy = value;
            // Only a type at_3 or at_4 machine in the player's own room is shut down. Its energy
            // is set back to 0 and its type, auto flag and timer are cleared.
            if (value <= 0 && Global.i.IsMyRoom)
            {
                if (prop.m_strCareType == "at_3" || prop.m_strCareType == "at_4")
                {
                    // 铲屎机 stop!!!!!
                    prop.m_nCareMachineEnergy = 0;
                    prop.m_strCareType = string.Empty;
                    prop.m_bAutoCare = false;
                    prop.m_nCareDogTime = 0;
                    // tip
                    if ((DataFactory.MyUserData.prop.m_strCareType == "at_3" && DataFactory.MyUserData.prop.m_bAutoCare)
                        || (DataFactory.MyUserData.prop.m_strCareType == "ct" && DataFactory.MyUserData.prop.m_nCareDogTime > 0))
                        MsgConfirmUI.i.Alert("10262", new string[0]);
                }
            }
        }
    }
    public bool m_bAutoCare
    {
        get { return prop.m_bAutoCare; }
        set { prop.m_bAutoCare = value; }
    }
    public int m_nCareDogTime
    {
        get { return prop.m_nCareDogTime; }
        set { prop.m_nCareDogTime = value; }
    }
    public int family_id
    {
        get { return prop.family_id; }
        set
        {
            prop.family_id = value;
            // The join task is reported only for the local player, and isInFamily is checked after
            // the new id has been stored.
            if (isInFamily && id == DataFactory.MyUserId)
            {
                TaskManager.TaskExecute((int)EventTask.JOIN_FAMILY_1_TIME, 1);
            }
        }
    }
    public string familyName
    {
        get { return prop.familyName; }
        set { prop.familyName = value; }
    }

    // 为106是非有效的 家族中，0时没有加入家族
    public bool isInFamily
    {
        get
        {
            // Reads the local player's data whatever instance it is called on. An id of 0, or a
            // post of 0 or 106, means not in a family.
            return DataFactory.MyUserData.family_id == 0 ||
                DataFactory.MyUserData.family_post == 0 ||
                    DataFactory.MyUserData.family_post == 106 ? false : true;
        }
    }
    public int family_post
    {
        get { return prop.family_post; }
        set
        {
            prop.family_post = value;
            // Same task trigger as family_id, so either value changing while in a family reports
            // it.
            if (isInFamily && id == DataFactory.MyUserId)
            {
                TaskManager.TaskExecute((int)EventTask.JOIN_FAMILY_1_TIME, 1);
            }
        }
    }
    public int storage_maxdogs // 仓库基础狗狗数量
    {
        get { return prop.storage_maxdogs; }
        set { prop.storage_maxdogs = value; }
    }
}
