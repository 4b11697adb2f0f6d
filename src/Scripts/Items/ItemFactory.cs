/*
 * Spawns pickups that fall into the scene: coins, experience orbs, red bonuses and equipment. Each
 * pickup comes from ItemManager.GetNewItem, is parented to ItemManager.DropTier, is placed 40
 * units above the given point with a random z offset, and gets a random push. The experience
 * methods keep a running total in static fields across calls and drop orbs only once enough has
 * built up. The file also creates item objects from store resources and attaches the component
 * class that matches the item id's category.
 */
using UnityEngine;

public class ItemFactory
{
	/// <summary>
	/// The orb type chosen for the next drop; 0 means none has been chosen. It carries over across
	/// calls until a drop happens.
	/// </summary>
	private static int randType;

	private ItemFactory()
	{

	}

	/// <summary>
	/// Experience carried between CreateExp calls that did not reach a drop threshold.
	/// </summary>
	static int nowExp = 0;

	public static Coin DropCoin(Vector3 initPos, bool touch)
	{
		return DropCoin(initPos, 0, touch);
	}

    public static void DropBonus(Vector3 initPos, string strItemID)
    {
        // Uses the same placement and random push as a coin drop.
        RedBonus item = ItemManager.GetNewItem<RedBonus>(strItemID);
        item.transform.parent = ItemManager.DropTier;
        item.transform.position = initPos + new Vector3(0, 40f, CommonUtils.GetRandom(1, 10));
        item.RandomForce();
    }

    public static void DropItem<T>(Vector3 initPos, string itemId) where T : ItemBase
    {
        ItemBase item = (ItemBase)ItemManager.GetNewItem<T>(itemId);
        item.transform.parent = ItemManager.DropTier;
        item.transform.position = initPos + new Vector3(0, 40f, CommonUtils.GetRandom(1, 10));
        item.RandomForce();
    }

	public static void DropCoin(Vector3 initPos, int val, string name)
	{
		// Splits val into coins, subtracting each coin's ParVal until nothing is left: 20 or more
		// drops type 1, under 3 drops type 3, 3 to 10 drops a type from GetRandomInt(2, 3), and 11
		// to 19 drops a random type. For example, val 25 starts in the type 1 branch. An empty
		// name tags the coins "dog". The loop ends only if ParVal is positive.
		int _v = val;
		while (_v > 0)
		{
			Coin _coin = null;
			if (_v >= 20)
			{
				_coin = DropCoin(initPos, 1, false);
			} else if (_v < 3)
			{
				_coin = DropCoin(initPos, 3, false);
			} else if (_v <= 10)
			{
				int type = CommonUtils.GetRandomInt(2, 3);
				_coin = DropCoin(initPos, type, false);
			} else
			{
				_coin = DropCoin(initPos, false);
			}
			if (_coin == null)
			{
				break;
			}
			if (CommonUtils.IsEmpty(name))
			{
				_coin.itemName = "dog";	
			} else
			{
				_coin.itemName = name;
			}
			_v -= _coin.ParVal;
		}
	}

	// 创建掉落的金币，type取值1，2，3
	public static Coin DropCoin(Vector3 initPos, int type, bool touch)
	{
		// Every coin uses item id 50110000. A type outside 1 to 3 lets the coin pick its own with
		// RandomType.
		Coin retVal = ItemManager.GetNewItem<Coin>("50110000");

		retVal.transform.parent = ItemManager.DropTier;
		retVal.transform.position = initPos + new Vector3(0, 40f, CommonUtils.GetRandom(1, 10));
		if (type < 1 || type > 3)
		{
			retVal.RandomType();
		} else
		{
			retVal.Type = type;
		}
		retVal.RandomForce();

		return retVal;
	}

	// 创建经验，addVal是此次要增加的经验值
	public static Exp CreateExp(Vector3 initPos, int addVal, GameData gameData, bool autoCollect)
	{
		string userId = gameData.UserId;
		int dogId = gameData.dogId;
		bool isMy = userId == DataFactory.MyUserId;
		// For the player's own dog with dx above 1, VIP privilege 2 doubles addVal and privilege 1
		// multiplies it by 1.5 and truncates, so 7 becomes 10.
		if(isMy == true && gameData.dx > 1)
		{
			if(DataFactory.MyUserData.HasVIPPrivileges(2))
				addVal*=2;
			else if(DataFactory.MyUserData.HasVIPPrivileges(1))
				addVal = (int)(addVal*1.5f);
		}
		nowExp += addVal;
		// A randType kept from a call that stayed below the threshold is reused, so the next orb's
		// type stays fixed until it actually drops.
		if (randType == 0)
		{
			randType = CommonUtils.GetRandomInt(1, 5);
		}
		// Each orb pair costs expVal times 2 for the player's own dog and times 4 for another
		// user's dog.
		int needCnt = 2;
		if (!isMy)
		{
			needCnt = 4;
		}
		int expVal = Exp.GetVal(randType);
		// Below that cost the amount stays in nowExp and null is returned.
		if (nowExp < expVal * needCnt)
		{
			return null;
		}
		Exp ret = null;
		nowExp -= expVal * needCnt;
		ret = DropExp(initPos, randType, 1);
		// For another user's dog, the orb is credited to the dog from DogMgr.myNowActName's
		// GameData. If that data is missing or its dogId is 0, the player's main dog is used
		// instead.
		GameData gd = DataFactory.GetData<GameData>(DogMgr.myNowActName);
		int dId = DataFactory.MyUserData.mainDog;
		if(gd != null && gd.dogId != 0)
		{
			dId = gd.dogId;
		}
		ret.dogId = isMy ? dogId : dId;
		ret.isAutoCollect = autoCollect;
		// Each pair is an expType 1 orb, which carries the dog id and may be returned, plus an
		// expType 2 orb, which only gets the auto-collect flag.
		DropExp(initPos, randType, 2).isAutoCollect = autoCollect;
		// Pairs keep dropping while at least 10 remains, using type 4 above 20. nowExp can end
		// below zero, and that deficit carries into the next call.
		while (nowExp >= 10)
		{
			if(nowExp > 20)
				randType = 4;
			else	
				randType = CommonUtils.GetRandomInt(1, 5);
			expVal = Exp.GetVal(randType);
			nowExp -= expVal * needCnt;
			ret = DropExp(initPos, randType, 1);
			ret.dogId = isMy ? dogId : dId;
			ret.isAutoCollect = autoCollect;
			DropExp(initPos, randType, 2).isAutoCollect = autoCollect;
		}
		// Cleared so the next call picks a new orb type; the value returned is the last expType 1
		// orb dropped.
		randType = 0;
		return ret;
	}
	
	// 创建经验
	public static Exp CreateExp(Vector3 initPos, int addVal, GameData gameData)
	{
		// Follows the same flow as the auto-collect overload, but the multiplier is the larger of
		// the VIP rate and MyUserData.cardExpRate, and the card rate applies to any dog. No orb
		// gets an auto-collect flag. For example, VIP rate 1.5 and card rate 2 give 2, so addVal 7
		// becomes 14.
		string userId = gameData.UserId;
		int dogId = gameData.dogId;
		bool isMy = userId == DataFactory.MyUserId;
		float rate = 1f;
		if(isMy == true && gameData.dx > 1)
		{
			if(DataFactory.MyUserData.HasVIPPrivileges(2))
				rate = 2f;
			else if(DataFactory.MyUserData.HasVIPPrivileges(1))
				rate = 1.5f;
		}
		
		if(rate < DataFactory.MyUserData.cardExpRate)
			rate = DataFactory.MyUserData.cardExpRate;
		
		addVal = (int)(addVal*rate);
		nowExp += addVal;
		if (randType == 0)
		{
			randType = CommonUtils.GetRandomInt(1, 5);
		}
		int needCnt = 2;
		if (!isMy)
		{
			needCnt = 4;
		}
		int expVal = Exp.GetVal(randType);
		if (nowExp < expVal * needCnt)
		{
			return null;
		}
		Exp ret = null;
		nowExp -= expVal * needCnt;
		ret = DropExp(initPos, randType, 1);
		GameData gd = DataFactory.GetData<GameData>(DogMgr.myNowActName);
		int dId = DataFactory.MyUserData.mainDog;
		if(gd != null && gd.dogId != 0)
		{
			dId = gd.dogId;
		}
		ret.dogId = isMy ? dogId : dId;
		DropExp(initPos, randType, 2);
		while (nowExp >= 10)
		{
			if(nowExp > 20)
				randType = 4;
			else	
				randType = CommonUtils.GetRandomInt(1, 5);
			expVal = Exp.GetVal(randType);
			nowExp -= expVal * needCnt;
			ret = DropExp(initPos, randType, 1);
			ret.dogId = isMy ? dogId : dId;
			DropExp(initPos, randType, 2);
		}
		randType = 0;
		return ret;
	}
	
	public static Exp DropExp(Vector3 initPos, int type, int expType)
	{
		// A type outside 1 to 4 is replaced by one from GetRandomInt(1, 5).
		if (type < 1 || type > 4)
		{
			type = CommonUtils.GetRandomInt(1, 5);
		}
		string id = Exp.GetItemId(type);
		Exp retVal = ItemManager.GetNewItem<Exp>(id);
		retVal.transform.parent = ItemManager.DropTier;
		retVal.transform.position = initPos + new Vector3(0, 40f, CommonUtils.GetRandom(1, 10));
		retVal.Type = type;
		retVal.expType = expType;
		// expType 2 and 3 load their own textures; any other expType keeps the prefab's texture.
		switch(expType)
			{
				case 2:
					retVal.renderer.material.mainTexture = GameUtils.GetResById<Texture>("50200005");
				break;
				case 3:
					retVal.renderer.material.mainTexture = GameUtils.GetResById<Texture>("50200006");
				break;
			}
		retVal.RandomForce();
		SoundManager.Instance.PlaySound("drop_money_one", false);
		return retVal;
	}

	/**
	 * 创建掉落装备
	 **/
	public static RigItem DropRigItem(Vector3 initPos, string itemId, bool bTouched)
	{
		// All equipment uses the generic item 50500000. Its texture is set to itemId's icon inside
		// the GetIconTt callback rather than here.
		RigItem retVal = ItemManager.GetNewItem<RigItem>("50500000");
		//读取装备图片
		Store.i.GetIconTt(itemId, delegate(string path, object obj, object param1) {
			retVal.renderer.material.mainTexture = obj as Texture;
		}, null);
		
		retVal.transform.parent = ItemManager.DropTier;
		retVal.transform.position = initPos + new Vector3(0, 40f, CommonUtils.GetRandom(1, 10));
		
		retVal.isAutoCollect = bTouched;
		retVal.RandomForce();
		SoundManager.Instance.PlaySound("drop_money_one", false);
		return retVal;
	}

	/// <summary>
    /// 创建一个新的道具
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static ItemBase CreateItemBase<T>(string itemId, string name) where T : ItemBase
    {
        // Loads the item's GameObject from the store by id and passes it to the id-based
        // AddCompnent.
        GameObject oGo = Store.i.GetItemGoRes(itemId);

        return AddCompnent<T>(itemId, oGo, name);
    }

	/// <summary>
    /// 把 脚本添加到 GameObject中
    /// </summary>
    /// <param name="itemId">道具ID</param>
    /// <param name="go"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static ItemBase AddCompnent<T>(string itemId, GameObject go, string name) where T : ItemBase
    {
        ItemBase mItemBase = null;

        // The id parsed by ParseInt16 is masked with 0x7FF00000 and compared with the ItemType
        // values to pick the component. Ids that match no case get T.
        int iItemType = CommonUtils.ParseInt16(itemId) & 0x7FF00000;
        switch (iItemType)
        {
            // # 食品盒
            case (int)ItemType.FOOTPOT:
                mItemBase = AddCompnent<FoodPot>(go, name);
                break;

            // # 水盒
            case (int)ItemType.WATERPOT:
                mItemBase = AddCompnent<WaterPot>(go, name);
                break;

            // # 烟花
            case (int)ItemType.FIREWORK:
                mItemBase = AddCompnent<FireWork>(go, name);
                break;

            // # 洗澡用品
            case (int)ItemType.BATH:
                mItemBase = AddCompnent<WashItem>(go, name);
                break;

            //皮球
            case (int)ItemType.BALL_TIMED:
                mItemBase = AddCompnent<Ball>(go, name);
                break;

            //飞盘
            case (int)ItemType.FRISBEE:
                mItemBase = AddCompnent<Frisbee>(go, name);
                break;

            //气球
            case (int)ItemType.BALLOON:
                // Balloons reuse the Balloon component already on the object instead of adding
                // one, and are still parented and renamed.
                mItemBase = go.GetComponent<Balloon>();

                go.transform.parent = Global.i.itemTier;
                go.name = name;
                break;

            //宝箱箱子
            case (int)ItemType.TREASURE_BOX1:
                // 圣诞树摇下的糖果(20910002)也在宝箱段: 要的是糖果就给糖果
                mItemBase = typeof(T) == typeof(Sweet) ? AddCompnent<T>(go, name) : AddCompnent<Chest>(go, name);
                break;
            
            //装备
            case (int)ItemType.RIG_ITEM:
                mItemBase = AddCompnent<RigItem>(go, name);
                break;


            default:
                mItemBase = AddCompnent<T>(go, name);
                break;
        }
        return mItemBase;
    }

    /// <summary>
    /// 把 脚本添加到 GameObject中
    /// </summary>
    /// <param name="go"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static ItemBase AddCompnent<T>(GameObject go, string name) where T : ItemBase
    {
        ItemBase mItemBase = null;

        // A null object gives null and nothing else happens. Otherwise the object is moved under
        // Global.i.itemTier, renamed, and given a new T.
        if (go != null)
        {
            go.transform.parent = Global.i.itemTier;
            go.name = name;
            mItemBase = go.AddComponent<T>();
        }
        return mItemBase;
    }
}
