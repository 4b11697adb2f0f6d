/*
 * Holds one user's profile as read from a server record and decides which fields to fill from it.
 * Parse(Hashtable) does the work, and the JSONObject constructor and overload unwrap the "d"
 * record into it. A slot whose "p_n" parses to 0 stops after the slot number. A record without
 * "mhd" fills the live profile, house layout, treasure-basin data, VIP level and online flag,
 * while one with "mhd" sets only the state and, for a salable entry, the price. CompareTo sorts
 * users by level descending, then by id ascending.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class User:IComparable<User>
{
    public string sNum;					// 用户序数
    /// <summary>
    /// Parsed from sNum; 0 marks an empty slot and makes Parse return before any other field is
    /// read.
    /// </summary>
    public int nNum;					// 用户序数
    public UserState state;				// 用户状态（生存，死亡...）


    /********************************
     通用属性
     ******************************/

    // id					// 用户ID（u或d前缀）
    public string sId;
    /// <summary>
    /// Integer form of sId from CommonUtils.ParseInt; CompareTo uses it to break ties between users
    /// of the same level.
    /// </summary>
    public int nId;

    //dId
    public int dId;

    // n					// 用户昵称
    public string uNick;
    public string dNick;

    // us					// 是否男人
    public bool uIsBoy;
    public bool dIsBoy;

    // img					// 头像
    public string uPicUrl;

    // iv
    public int uPicVer;

    // t					// 狗类型
    public int dType;

    // lvl
    public int lv;

    // pp
    public int popu;
    
    // love
    public int inter;
    
    // VIP等级
    public int vipLv;

    // lft					// 最后一次登陆时间
    public bool isOnline;

    // 是否正在游戏中(不是然后开启重新游戏按钮)
    public bool isInGame;

    // pi				// 第三方用户ID
    public string platId;

    //that's not all user will provide
    public RoomUnit roomUnit;

    //gift data
    public Dictionary<int,List<BagItem>> houseInfoDic;

    //chat data
    public int room;
    public bool isNotice;
    public bool isBox;
    public string boxId;

    // 价格
    public string price;

    //cash
    public bool isCash;

    // 宝盆的信息
    public int	bNum; //宝盆当前次数
    public int bTkt; //宝盆票券
    public string bKey;
    public GameData	bDog; //宝盆狗

    /// <summary>
    /// Only Parse writes it, and only when "familyListData" is present; otherwise it keeps its
    /// current value, which is string.Empty on a new object.
    /// </summary>
    public string familyName = string.Empty;



    public User()
    {
    }

    public User(JSONObject jo)
    {
        Parse(jo);
    }

    public User(object data)
    {
        Parse(data as Hashtable);
    }

    private void Parse(JSONObject jo)
    {
        // The user fields sit under the "d" record of the message; the Hashtable overload reads
        // them.
        Hashtable data = jo.GetRecd<Hashtable>("d");
        Parse(data);        
    }

    /// <summary>
    /// Rebuilds houseInfoDic from the "bd_park" list: items are grouped by a key derived from their
    /// id, and a group goes into the dictionary only if at least one of its items has a position.
    /// </summary>
    private void PraseHouseData(Hashtable data)
    {
        // Called first so the five default groups exist; parsed groups are laid over them
        // afterwards.
        InitDefaultHouseData();

        Dictionary<int, List<BagItem>> dic = new Dictionary<int, List<BagItem>>();
        ArrayList bd_park = CommonUtils.GetVal<ArrayList>(data, "bd_park");

        if (bd_park != null)
        {
            foreach (Hashtable obj in bd_park)
            {
                string itemId = CommonUtils.GetVal<string>(obj, "i");
                int dicKey = CommonUtils.ParseInt16(itemId); 
                // The mask keeps bits 20 to 30 and clears the sign bit and the low 20 bits, so ids
                // that differ only in those low bits share one group; for example 0x12345678
                // becomes 0x12300000.
                dicKey &= 0x7FF00000;
                dicKey = BagMgr.i.ReCalcKeyHouse(dicKey);
                List<BagItem> item = null;
                if (dic.ContainsKey(dicKey))
                {
                    item = dic[dicKey];
                }
                else
                {
                    item = new List<BagItem>();
                    dic[dicKey] = item;
                }

                BagItem obj1 = new BagItem();
                obj1.sId = CommonUtils.GetVal<string>(obj, "i");
                obj1.idx = CommonUtils.GetVal<string>(obj, "idx");
                // key joins id and index with '_', so two items with the same id but different idx
                // stay distinct.
                obj1.key = obj1.sId + "_" + obj1.idx;
                
                string pos = CommonUtils.GetVal<string>(obj, "p");
                if (!CommonUtils.IsEmpty(pos))
                {
                    obj1.isUse = true;

                    // A position such as "3_5" gives h = 3 and v = 5; with fewer than two parts h
                    // and v keep their defaults, but the item still counts as in use.
                    int[] pArr = Tool.Split<Int32>(pos, '_');
                    if (pArr.Length > 1)
                    {
                        obj1.h = pArr[0];
                        obj1.v = pArr[1];
                    }
                    obj1.m_posY = 0;

                }
                else
                {
                    obj1.isUse = false;
                }
                item.Add(obj1);
            }
        }

        // Groups with no placed item are dropped, so a default group under the same key stays as
        // it was.
        foreach (KeyValuePair<Int32, List<BagItem>> pair in dic)
        {
            bool isValid = false;
            foreach (BagItem obj in pair.Value)
            {
                if (obj.isUse)
                {
                    isValid = true;
                    break;
                }
            }

            if(isValid)
            {
                // Indexer assignment replaces a default group with the same key instead of
                // throwing as Add would.
                houseInfoDic[pair.Key] = pair.Value;                
            }
        }
    }

    /// <summary>
    /// Creates a new dictionary on each call, dropping any earlier layout, and fills it with five
    /// one-item groups whose items are all marked in use.
    /// </summary>
    private void InitDefaultHouseData()
    {
        houseInfoDic = new Dictionary<int, List<BagItem>>();
        BagItem obj = null;
        List<BagItem> item = null;
        
        obj = new BagItem();
        item = new List<BagItem>();
        obj.sId = "70100602";
        obj.isUse = true;
        item.Add(obj);

        BagItem obj1 = new BagItem();
        List<BagItem> item1 = new List<BagItem>();
        obj1.sId = "70200100";
        obj1.isUse = true;
        item1.Add(obj1);
        
        BagItem obj4 = new BagItem();
        obj4.sId = "70400102";
        obj4.isUse = true;
        
        List<BagItem> item4 = new List<BagItem>();
        item4.Add(obj4);
        
        BagItem obj5 = new BagItem();
        List<BagItem> item5 = new List<BagItem>();
        obj5.sId = "70500101";
        obj5.isUse = true;
        item5.Add(obj5);
        
        BagItem obj8 = new BagItem();
        List<BagItem> item8 = new List<BagItem>();
        obj8.sId = "7080000c";
        obj8.isUse = true;
        item8.Add(obj8);
        
        houseInfoDic.Add(1880096768, item);
        houseInfoDic.Add(1881145344, item1);
        houseInfoDic.Add(1883242496, item4);
        houseInfoDic.Add(1884291072, item5);
        houseInfoDic.Add(1886388224, item8);
    }

    // Parse 通信数据
    public void Parse(Hashtable data)
    {

        // Read before the slot check; whether it is present decides between the live-profile
        // branch and the state-only branch.
        Hashtable mhd = CommonUtils.GetVal<Hashtable>(data, "mhd");

        // 是否预约状态
        sNum = CommonUtils.GetVal<string>(data, "p_n");
        nNum = CommonUtils.ParseInt(sNum);

        if (nNum == 0)
        {
            // 空号
            return;
        }

        if (mhd == null)
        {
            // 生存中
            state = UserState.Live;

            // id, n, s, t, name
            sId = CommonUtils.GetVal<string>(data, "i");
            nId = CommonUtils.ParseInt(sId);
            dId = CommonUtils.GetVal<int>(data, "di");
            // n and name arrive Base64-encoded and are read through the indexer rather than
            // GetVal.
            uNick = CommonUtils.Base64Decode(data["n"]);
            dNick = CommonUtils.Base64Decode(data["name"]);
            uIsBoy = CommonUtils.GetVal<bool>(data, "us");
            dIsBoy = CommonUtils.GetVal<bool>(data, "s");
            uPicUrl = CommonUtils.GetVal<string>(data, "img");
            uPicVer = CommonUtils.GetVal<int>(data, "iv");
            dType = CommonUtils.GetVal<int>(data, "t");
            lv = CommonUtils.GetVal<int>(data, "lvl");
            popu = CommonUtils.GetVal<int>(data, "pp");
            inter = CommonUtils.GetVal<int>(data, "love");
            // Set to true only on this branch; the mhd branch leaves it unchanged.
            isInGame = true;
            platId = CommonUtils.GetVal<string>(data, "pi");
            room = CommonUtils.GetVal<int>(data, "r");

            //无论是自己还是好友，都需要解析房间数据
            PraseHouseData(data);

            isNotice = CommonUtils.GetVal<bool>(data, "ntc");
            isBox = CommonUtils.GetVal<bool>(data, "c");
            boxId = CommonUtils.GetVal<string>(data, "uuid");

            // bNum, bTkt, bKey and bDog are written only when "btd" exists, so a re-parse without
            // it keeps the earlier values.
            if (data.ContainsKey("btd")) {
                Hashtable btd = CommonUtils.GetVal<Hashtable>(data, "btd");
                bNum = CommonUtils.GetVal<Int32>(btd, "num");
                bTkt = CommonUtils.GetVal<Int32>(btd, "t");
                string uog = CommonUtils.GetVal<string>(btd, "uid");
                Int32 dog_id = CommonUtils.GetVal<Int32>(btd, "did");
                bKey = DataFactory.GenKey(uog, dog_id);
                
                // The dog record comes from the top-level "dd", not from btd, while its clothes
                // come from btd's "c".
                Hashtable obj = CommonUtils.GetVal<Hashtable>(data, "dd");
                if (obj != null) {
                    bDog = new GameData();
                    // The dog is initialised with this user's sId before ParseDogData fills it.
                    bDog.Init(sId);
                    UserDataAction.ParseDogData(bDog, obj);

                    // store 服装信息
                    bDog.clothes = CommonUtils.GetVal<string>(btd, "c");
                }
            }
			
			int vipVal = CommonUtils.GetVal<int>(data, "vipv");

			// vipv is first turned into a level; GetVIPLvlByExpire then combines that level with
			// viptl and the vipte expiry to produce vipLv.
			vipVal = GameUtils.GetVIPLvlByVal(vipVal);
			
			int vip = CommonUtils.GetVal<int>(data, "viptl");
			
			string vipLifeExpire = CommonUtils.GetVal<string>(data, "vipte");
            
			vipLv = GameUtils.GetVIPLvlByExpire(vipVal,vip, vipLifeExpire);

            string lft = CommonUtils.GetVal<string>(data, "lft");
            isOnline = GameUtils.IsOnline(lft);

            if (data.ContainsKey("familyListData"))
            {
                Hashtable resultHashTable = CommonUtils.GetVal<Hashtable>(data, "familyListData");
                familyName = CommonUtils.Base64Decode(CommonUtils.GetVal<string>(resultHashTable, "name"));
            }
            // Registers the avatar url and version under sId once the profile fields are set.
            HeadImgManager.AddData(sId, uPicUrl, uPicVer);
        }
        else
        {
            // The state is cast directly from the integer in mhd "s"; only Salable reads further
            // fields.
            state = (UserState)CommonUtils.GetVal<int>(mhd, "s");

            if (state == UserState.Salable)
            {
                // 申请销售宝贝的数据
                price = CommonUtils.GetVal<string>(mhd, "p");
                isCash = CommonUtils.GetVal<bool>(mhd, "pt");
            }
        }
    }

    /// <summary>
    /// Swaps sNum and nNum between this user and u; no other field changes.
    /// </summary>
    public void Parse(User u)
    {
        string num = this.sNum;
        // This local shadows the field, which is why the field is written through this.
        int nNum = this.nNum;

        this.sNum = u.sNum;
        this.nNum = u.nNum;

        u.sNum = num;
        u.nNum = nNum;
    }

    /// <summary>
    /// Orders by lv descending, then nId ascending: levels 5 and 3 put 5 first, and two level-4
    /// users with ids 7 and 9 put 7 first.
    /// </summary>
    public int CompareTo(User o)
    {
        int result = o.lv.CompareTo(this.lv);
        if (result == 0)
        {
            result = this.nId.CompareTo(o.nId);
        }
        return result;
    }
}
