/*
 * Bag item record that holds ownership, quantity, placement, expiry, gift and settle state on top
 * of BaseItem's ids and type indices. cacheTable packs sId, idx and num under the keys "i", "idx"
 * and "n". Log copies identity, type, day and expiry fields plus std.maxDay and std.maxVal into a
 * JSONObject and writes it to the Unity console.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 包裹中的道具
/// </summary>
public class BagItem : BaseItem{
	
    public const int DEFAULT_POS = -1;
    // 二级类型序号(sTypeIdx)：0食物 1服饰 2家装 4房屋 5骨头
    public const int FEEDS = 0, CLOTHES = 1, PAINT = 2, HOUSE = 4, BONE = 5;
    public string idx = "0";     //索引 0，1，2，3
	public string key;
	public string dKey;
	public bool isUse;			//是否已使用
	public bool isInScene;		//是否已摆放
	public bool isMy=true;		//是否是自己的道具
    /// <summary>
    /// This is read from DataFactory.MyUserId when the item is constructed, so later changes to
    /// that value do not update existing items.
    /// </summary>
    public string uId = DataFactory.MyUserId;      //所属玩家ID	
	public int num=1;			//数量
	
    public int v;				//实际值(当前生命值 size值)
    public float per=1;         //百分比(生命百分比 遛狗是几倍速 大小百分比)
    public int exp;             //经验值

    public int h = -1;           //横坐标
    public Equipment equipment;	//装备属性
	public int m_posY;			//纵斜坐标
    public int m_nFloor=1;           //楼层号（1或2）

    public int ver;             //装饰品版本号(新)

    public string path;


    public bool isExpire;     //是否过期
    public float day;         //剩余天数（日租商品）
    public int money;         //剩余商品（遛狗币）
    public bool isGift;       //是否是礼包

    public bool isShop;   //是否店员口中的道具

    public bool giftIsCash;   //是否是礼包现金购买        （是的话从购买的商品出来）
    public int giftPrice;     //礼包的礼钱              （是的话从购买的商品出来，购买的商品不是礼钱的，对应的価格从giftCash出来）

    public int giftCon;       //限制条件
    public int giftConOnly;   //限制此道具可以免除限制条件
    public int giftLvl;       //限制的等級
    public string[] giftTops;       //未开放的上衣列表
    public string[] giftBtms;       //未开放的下衣列表

    public float settleLeft;
    public float settlePass;
    public int settleType;
    public DateTime settleNow;//出去玩状态
		
	public int ttlMoney;		//总价值
    /// <summary>
    /// A new Hashtable is built on every read, so edits to the returned table never change the
    /// item.
    /// </summary>
    public System.Collections.Hashtable cacheTable
    {
        get {
            System.Collections.Hashtable t = new System.Collections.Hashtable();
            t["i"] = sId;
            t["idx"] = idx;
            t["n"] = num;
            return t;
        }
	}
	/// <summary>
	/// 跟StdItem中的inSpace不同，这里的inSpace只表示这个道具摆放在面屋还是摆放在庭院中
	/// 该数值仅在道具是摆放状态（inStore==true）时适用
	/// </summary>
	public int inSpace;
	
	/// <summary>
	/// This reads std.maxDay and std.maxVal, so it throws a NullReferenceException when std has not
	/// been assigned.
	/// </summary>
	public void Log(){
		System.Collections.Hashtable doc = new System.Collections.Hashtable();
		doc["sId"] = sId;
		doc["nId"] = nId;
		doc["idx"] = idx;
		doc["num"] = num;
		doc["type"] = type;	
		doc["sub"] = sub;
		doc["typeIdx"] = typeIdx;
		doc["sTypeIdx"] = sTypeIdx;
		doc["subIdx"] = subIdx;
		doc["std.maxDay"] = std.maxDay;
		doc["std.maxVal"] = std.maxVal;
		doc["day"] = day;
		doc["isExpire"] = isExpire;
		JSONObject js = new JSONObject();
		js.Add("BagItem",doc);
		Debug.Log("BagItem : "+js.ToString());
	}
}
