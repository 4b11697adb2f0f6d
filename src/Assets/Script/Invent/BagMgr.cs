/*
 * Holds every loaded user's bag, keyed by user id and then by item key. ParseData rebuilds a
 * user's bag from waitData, and GetBagItem turns each server table into a BagItem. For the player,
 * AddItem also files items by page, adds house items to the house list and puts battle items in
 * the battle bag. Placement, wear and sale changes are only recorded in places and sales; the
 * server learns of them when CommitPlace and CommitSale send each set in one message. DoSuccess
 * handles replies, adding received items and money, and LogoutGC drops the singleton so the next
 * access starts empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 包裹（m = "b"）：各用户的道具，按道具键（道具ID_idx）保存；自己的道具另按商店大类 sTypeIdx（庭院摆件的大类 3 归家装页）、子类 subIdx 分组，
/// 房屋道具（类 0x70000000）按子类分组。
/// 道具表 {"i", "idx", "n" 数量, "p" 位置, "v" 当前值, "et" 到期时间, "cm" 剩余金币, "ttlm" 总价值, "st"/"sl" 店员状态与剩余秒数, "ver" 相框版本, "item_p" 相框图片}。
/// 位置 "p"：衣服、装备为穿戴的狗（用户ID_狗ID）；家装为 "h_v_楼层[_版本]"（楼层 0 为庭院），房屋为 "h_v"；空为未使用。
/// 摆放、穿戴的变化先记下，CommitPlace 时一起发（cmd 3，ip = {道具键: 位置}）；出售同样在 CommitSale 时发（cmd 2，ii = [道具键]）。
/// </summary>
public class BagMgr : AbstractBaseAction
{
  /// <summary>
  /// DoSuccess switches on the sent cmd to pick the handling for use, shake and harvest replies.
  /// </summary>
  private const string CMD_USE = "1";
  private const string CMD_DEL = "2";
  private const string CMD_POSI = "3";
  private const string CMD_SHAKE = "9";
  private const string CMD_HAVEST = "10";
  private const string CMD_RENEW = "12";    // 续费到期的道具

  private static BagMgr _i;

  public static BagMgr i
  {
    get
    {
      if (_i == null)
      {
        _i = new BagMgr();
      }
      return _i;
    }
  }

  public static void LogoutGC()
  {
    _i = null;
  }

  /// <summary>
  /// Consumed and cleared by ParseData.
  /// </summary>
  public ArrayList waitData;                  // 收到而未解析的包裹数据（用户数据或拜访回复的 "bd"）
  public int lastPlayBallNum;                 // 最近用掉的球的加值
  /// <summary>
  /// Keyed by Page(item), so sTypeIdx 3 items sit in the PAINT list. GetData creates a list for a
  /// page on first access.
  /// </summary>
  public Dictionary<int, List<BagItem>> itemTypeList = new Dictionary<int, List<BagItem>>(); // 自己的道具，按大类
  public List<BagItem> mAllBagHouseItemList = new List<BagItem>();                          // 自己的房屋道具

  /// <summary>
  /// Outer key is the user id, with null mapped to the empty string; inner key is the item key
  /// "itemId_idx".
  /// </summary>
  private Dictionary<string, Dictionary<string, BagItem>> userItems = new Dictionary<string, Dictionary<string, BagItem>>();
  /// <summary>
  /// A later call for the same key overwrites the earlier one, so only each item's last position is
  /// sent.
  /// </summary>
  private Dictionary<string, string> places = new Dictionary<string, string>();  // 待提交的位置
  private List<string> sales = new List<string>();                              // 待提交的出售

  private Dictionary<string, BagItem> myItems
  {
    get { return GetUserItems(DataFactory.MyUserId); }
  }

  private Dictionary<string, BagItem> GetUserItems(string userId)
  {
    Dictionary<string, BagItem> items;
    // A null userId is stored under the empty string. A user not seen before gets a new empty bag,
    // which is kept.
    if (!userItems.TryGetValue(userId ?? string.Empty, out items))
    {
      items = new Dictionary<string, BagItem>();
      userItems[userId ?? string.Empty] = items;
    }
    return items;
  }

  #region 取道具
  public BagItem this[string key]
  {
    get
    {
      BagItem item;
      // A null key is looked up as the empty string; a missing key returns null.
      myItems.TryGetValue(key ?? string.Empty, out item);
      return item;
    }
  }

  /// <summary>
  /// 某大类下的某子类
  /// </summary>
  public List<BagItem> this[int type, int sub]
  {
    // Builds a new filtered list on each call, empty when nothing matches.
    get { return GetData(type).FindAll(it => it.subIdx == sub); }
  }

  /// <summary>
  /// 某大类下的某个道具
  /// </summary>
  public BagItem this[int type, string key]
  {
    get { return GetData(type, key); }
  }

  /// <summary>
  /// 道具所在的包裹页：庭院摆件（旧商店庭院页的大类 3）与家装同页，院子里从家装页摆出
  /// </summary>
  static int Page(BagItem item)
  {
    // Only sTypeIdx 3 is remapped; every other class is its own page.
    return item.sTypeIdx == 3 ? BagItem.PAINT : item.sTypeIdx;
  }

  public List<BagItem> GetData(int type)
  {
    List<BagItem> list;
    // Asking for a page that has no list creates and keeps an empty one.
    if (!itemTypeList.TryGetValue(type, out list))
    {
      list = new List<BagItem>();
      itemTypeList[type] = list;
    }
    return list;
  }

  public BagItem GetData(int type, string key)
  {
    return GetData(type).Find(it => it.key == key);
  }

  public bool HasDataById(string itemId)
  {
    return GetDataByItemId(itemId) != null;
  }

  public BagItem GetDataByItemId(string itemId)
  {
    // Scans in dictionary order, so when several entries share an item id, the first enumerated is
    // returned.
    foreach (BagItem item in myItems.Values)
    {
      if (item.sId == itemId)
      {
        return item;
      }
    }
    return null;
  }

  /// <summary>
  /// 某子类中第一个未被 filter 排除的道具
  /// </summary>
  public BagItem GetDataBySub(int sub, Predicate<BaseItem> filter)
  {
    foreach (BagItem item in myItems.Values)
    {
      // filter returning true excludes an item, and a null filter accepts all; only entries with
      // num above 0 qualify.
      if (item.sub == sub && item.num > 0 && (filter == null || !filter(item)))
      {
        return item;
      }
    }
    return null;
  }

  /// <summary>
  /// 这个道具ID下一个可用的 idx
  /// </summary>
  public int GetNextMaxIdx(string itemId)
  {
    // Example: entries with idx "1" and "4" give 5, and no entries give 1.
    int max = 0;
    foreach (BagItem item in myItems.Values)
    {
      if (item.sId == itemId)
      {
        max = Mathf.Max(max, CommonUtils.ParseInt(item.idx));
      }
    }
    return max + 1;
  }

  /// <summary>
  /// 狗狗身上衣服的魅力值之和
  /// </summary>
  public int GetMVal(GameData gameData)
  {
    int val = 0;
    foreach (BagItem item in GetUserItems(gameData.UserId).Values)
    {
      // Counts only dress items whose dKey is this dog's key and that have std data.
      if (item.type == ItemType.DRESS && item.dKey == gameData.key && item.std != null)
      {
        val += item.std.mlval;
      }
    }
    return val;
  }
  #endregion

  #region 解析、增删
  /// <summary>
  /// 解析 waitData 为该用户的包裹
  /// </summary>
  public void ParseData(string userId)
  {
    Dictionary<string, BagItem> items = GetUserItems(userId);
    bool isMy = userId == DataFactory.MyUserId;
    // The bag is cleared before parsing, so each call replaces it rather than merging. For the
    // player the page lists and the battle bag are cleared too.
    items.Clear();
    if (isMy)
    {
      itemTypeList.Clear();
      DataFactory.MyUserData.userBattleData.bagList.Clear();
      // Keeps house items with an empty uId or this user's id and removes those of other users.
      mAllBagHouseItemList.RemoveAll(it => !CommonUtils.IsEmpty(it.uId) && it.uId != userId);
    }
    if (waitData != null)
    {
      foreach (Hashtable table in waitData)
      {
        BagItem item = GetBagItem(table);
        // Unknown item ids are skipped.
        if (item == null)
        {
          continue;
        }
        item.uId = userId;
        item.isMy = isMy;
        // AddItem files the player's items by page and battle bag; another user's items go only
        // into that user's bag.
        if (isMy)
        {
          AddItem(item);
        }
        else
        {
          items[item.key] = item;
        }
      }
    }
    // Cleared even when already null, so the same data is never parsed twice.
    waitData = null;
  }

  /// <summary>
  /// 解析自己房屋的道具（"bd_park"）
  /// </summary>
  public void PraseHouseData(ArrayList list)
  {
    // Cleared first, so a null list leaves no house items.
    mAllBagHouseItemList.Clear();
    if (list == null)
    {
      return;
    }
    foreach (Hashtable table in list)
    {
      BagItem item = GetBagItem(table);
      if (item != null)
      {
        AddHouseBagItem(item);
      }
    }
  }

  /// <summary>
  /// 由服务器的道具表生成道具，道具ID不存在时为 null
  /// </summary>
  public BagItem GetBagItem(Hashtable table)
  {
    if (table == null)
    {
      return null;
    }
    BagItem item = new BagItem();
    item.sId = CommonUtils.GetVal<string>(table, "i");
    // Returns null before reading anything else when ItemMgr has no data for the id.
    if (ItemMgr.i.HasntData(item.sId))
    {
      return null;
    }
    // A missing idx defaults to "0", giving a key such as "itemId_0".
    item.idx = CommonUtils.GetVal<string>(table, "idx") ?? "0";
    item.key = item.sId + "_" + item.idx;
    // A missing count means one item.
    item.num = table.ContainsKey("n") ? CommonUtils.GetVal<int>(table, "n") : 1;
    Global.ImproveItem(item);
    // A missing value takes std.maxVal. For paint and house items SetPosi below overwrites v from
    // the position text.
    item.v = table.ContainsKey("v") ? CommonUtils.GetVal<int>(table, "v") : (int)item.std.maxVal;
    item.money = CommonUtils.GetVal<int>(table, "cm");
    item.ttlMoney = CommonUtils.GetVal<int>(table, "ttlm");
    item.ver = CommonUtils.GetVal<int>(table, "ver");
    item.path = CommonUtils.GetVal<string>(table, "item_p");
    item.settleType = CommonUtils.GetVal<int>(table, "st");
    item.settleLeft = CommonUtils.GetVal<float>(table, "sl");
    item.settleNow = DateTime.Now;
    item.day = item.std.maxDay;
    if (table.ContainsKey("et"))
    {
      // Example: an expiry 2.3 days ahead gives day 3; one already past gives 0 or a negative
      // count, which UpdData treats as expired.
      item.day = Mathf.Ceil((float)CommonUtils.GetVal<DateTime>(table, "et").Subtract(DateTime.Now).TotalDays);
    }
    SetPosi(item, CommonUtils.GetVal<string>(table, "p"));
    // Runs last, so per and isExpire use the final day and v.
    UpdData(item);
    return item;
  }

  // 位置文本写入道具
  private void SetPosi(BagItem item, string posi)
  {
    // An empty position means not in use; dKey is reset in every case.
    item.isUse = !CommonUtils.IsEmpty(posi);
    item.isInScene = item.isUse;
    item.dKey = null;
    if (!item.isUse)
    {
      return;
    }
    switch (item.type)
    {
      case ItemType.DRESS:
        item.dKey = posi;
        break;
      case ItemType.PAINT:
      case ItemType.HOUSE:
        // Example: "5_2_0" gives h 5, v 2 and floor 0, which is the yard, while "5_2" gives floor
        // 1, a room. House items use only h and v.
        string[] parts = posi.Split('_');
        item.h = CommonUtils.ParseInt(parts[0]);
        item.v = parts.Length > 1 ? CommonUtils.ParseInt(parts[1]) : 0;
        if (item.type == ItemType.PAINT)
        {
          item.m_nFloor = parts.Length > 2 ? CommonUtils.ParseInt(parts[2]) : 1;
          item.inSpace = item.m_nFloor == 0 ? StdItem.SPACE_YARD : StdItem.SPACE_ROOM;
        }
        break;
    }
  }

  // 道具的位置文本
  private string GetPosi(BagItem item)
  {
    // Builds the text that SetPosi parses; unused items and other types give an empty string.
    if (!item.isUse)
    {
      return string.Empty;
    }
    switch (item.type)
    {
      case ItemType.DRESS:
        return item.dKey ?? string.Empty;
      case ItemType.PAINT:
        // 庭院里的家装记作 0 层（PaintMgr 移动时按当前楼层记下 m_nFloor）
        return item.h + "_" + item.v + "_" + (item.inSpace == StdItem.SPACE_YARD ? 0 : item.m_nFloor);
      case ItemType.HOUSE:
        return item.h + "_" + item.v;
    }
    return string.Empty;
  }

  /// <summary>
  /// 得到一个道具（已有同键的则加数量）
  /// </summary>
  public BagItem AddItem(string itemId, string idx)
  {
    // If this key already exists, only num goes up by one and the item is cached.
    BagItem item = this[itemId + "_" + idx];
    if (item != null)
    {
      item.num++;
      CacheMng.i.SaveBagData(item);
      return item;
    }
    Hashtable table = new Hashtable();
    table["i"] = itemId;
    table["idx"] = idx;
    // A table with only id and idx makes GetBagItem apply its defaults: one item, full value, full
    // days and no position.
    item = GetBagItem(table);
    if (item == null)
    {
      Debug.LogWarning("[BagMgr.AddItem] no item : " + itemId);
      return null;
    }
    AddItem(item);
    CacheMng.i.SaveBagData(item);
    return item;
  }

  public void AddItem(BagItem item)
  {
    // Items passed here always become the player's, whatever uId they had.
    item.uId = DataFactory.MyUserId;
    item.isMy = true;
    if (item.type == ItemType.HOUSE)
    {
      AddHouseBagItem(item);
    }
    myItems[item.key] = item;
    // House items end up both in mAllBagHouseItemList and in their page list.
    GetData(Page(item)).Add(item);
    // 装备、战斗道具也进战斗背包
    if (Equipment.IsEquipment(item.sId) || Equipment.IsOtherThing(item.sId) || Equipment.IsAddToBattleBag(item.sId))
    {
      // Battle-bag items get an empty dKey rather than null, and an Equipment only when they are
      // equipment.
      item.dKey = item.dKey ?? string.Empty;
      item.equipment = Equipment.IsEquipment(item.sId) ? new Equipment(item) : null;
      DataFactory.MyUserData.userBattleData.bagList.Add(item);
    }
  }

  /// <summary>
  /// 把道具从包裹里去掉
  /// </summary>
  public void DelAddItem(BagItem item)
  {
    if (item == null)
    {
      return;
    }
    // Removes the item from the bag, its page, the battle bag and the house list, and drops its
    // pending position so it is not sent.
    myItems.Remove(item.key);
    GetData(Page(item)).Remove(item);
    DataFactory.MyUserData.userBattleData.bagList.Remove(item);
    mAllBagHouseItemList.Remove(item);
    places.Remove(item.key);
    if (item.isInScene && item.type == ItemType.PAINT)
    {
      PaintMgr.i.DelItem(item);
    }
    // num is set to 0 before the item is saved to the cache.
    item.num = 0;
    CacheMng.i.SaveBagData(item);
    CatShopUI.DelItem(item);
  }

  /// <summary>
  /// 用掉一份：有值的道具扣一次的加值，否则扣一个；返回用掉的量
  /// </summary>
  public int UseItem(BagItem item)
  {
    if (item == null || item.num <= 0)
    {
      return 0;
    }
    int used;
    int max = (int)item.std.maxVal;
    if (max > 0)
    {
      // Example: maxVal 100, addVal 30 and v 20 give used 20 and v 0. num then drops by one and v
      // refills to 100 if any remain. An addVal of 0 uses 1.
      used = Mathf.Min(Mathf.Max(item.std.addVal, 1), item.v);
      item.v -= used;
      if (item.v <= 0)
      {
        item.num--;
        item.v = item.num > 0 ? max : 0;
      }
    }
    else
    {
      used = 1;
      item.num--;
    }
    // Set to addVal whatever amount was actually used.
    lastPlayBallNum = item.std.addVal;
    UpdData(item);
    // Using the last unit removes the item everywhere; otherwise it is saved.
    if (item.num <= 0)
    {
      DelAddItem(item);
    }
    else
    {
      CacheMng.i.SaveBagData(item);
    }
    CatShopUI.UpdItemProgress(item);
    return used;
  }

  /// <summary>
  /// 按到期天数、当前值计算百分比和是否到期
  /// </summary>
  public void UpdData(BagItem item)
  {
    // Day-limited items take precedence. Example: 3 of 10 days gives per 0.3, and 0 days or fewer
    // marks the item expired.
    if (item.std.maxDay > 0)
    {
      item.isExpire = item.day <= 0;
      item.per = Mathf.Clamp01(item.day / item.std.maxDay);
    }
    else if (item.std.maxVal > 0)
    {
      // Value items never change isExpire here. Example: v 25 of maxVal 100 gives per 0.25.
      item.per = Mathf.Clamp01(item.v / item.std.maxVal);
    }
  }

  public void UpdItem(BagItem item)
  {
    UpdData(item);
    PaintMgr.i.UpdItem(item);
    CatShopUI.UpdItemProgress(item);
  }

  /// <summary>
  /// 过了一天：按天计的道具少一天
  /// </summary>
  public void ChgDay()
  {
    foreach (BagItem item in myItems.Values)
    {
      // Expired and non-day items are skipped; each call removes one day.
      if (item.std.maxDay > 0 && !item.isExpire)
      {
        item.day--;
        UpdItem(item);
      }
    }
  }
  #endregion

  #region 房屋道具
  /// <summary>
  /// 房屋道具的分组键（子类）；墙漆归在房子读墙面贴图的键下，同 User 的默认房屋
  /// </summary>
  public int ReCalcKeyHouse(int key)
  {
    // Keeps only bits 20 to 30, so items of one sub-type share a key. The HOUSE_TYPE_MATERIAL
    // group is filed under HOUSE_TYPE_ARBORVITAE.
    key &= 0x7FF00000;
    return key == Constants.HOUSE_TYPE_MATERIAL ? Constants.HOUSE_TYPE_ARBORVITAE : key;
  }

  // house 为真：按房子装饰的键；否则按子类（包裹的分页）
  private Dictionary<int, List<BagItem>> GroupHouse(bool house)
  {
    // Builds a new dictionary on each call; items keep their order from mAllBagHouseItemList.
    Dictionary<int, List<BagItem>> dic = new Dictionary<int, List<BagItem>>();
    foreach (BagItem item in mAllBagHouseItemList)
    {
      int key = house ? ReCalcKeyHouse(item.sub) : item.sub;
      if (!dic.ContainsKey(key))
      {
        dic[key] = new List<BagItem>();
      }
      dic[key].Add(item);
    }
    return dic;
  }

  /// <summary>
  /// 自己房屋的装饰（含使用标记）
  /// </summary>
  public Dictionary<int, List<BagItem>> GetMyHouseDic()
  {
    return GroupHouse(true);
  }

  /// <summary>
  /// 包裹中的房屋道具
  /// </summary>
  public Dictionary<int, List<BagItem>> GetMyBagHouseDic()
  {
    return GroupHouse(false);
  }

  /// <summary>
  /// exact 为真：这个道具ID的房屋道具；否则：同一子类中正在使用的
  /// </summary>
  public BagItem GetHouseItemFromUse(string itemId, bool exact)
  {
    int key = ReCalcKeyHouse(CommonUtils.ParseInt16(itemId));
    foreach (BagItem item in mAllBagHouseItemList)
    {
      // With exact, returns the first item with this id, used or not. Otherwise returns the first
      // used item whose group key matches the id's group.
      if (exact ? item.sId == itemId : item.isUse && ReCalcKeyHouse(item.sub) == key)
      {
        return item;
      }
    }
    return null;
  }

  public BagItem GetHouseItemFromBag(string itemId)
  {
    return mAllBagHouseItemList.Find(it => it.sId == itemId);
  }

  public void AddHouseBagItem(BagItem item)
  {
    // An item already in the list is not added twice.
    if (!mAllBagHouseItemList.Contains(item))
    {
      mAllBagHouseItemList.Add(item);
    }
  }

  public void DeleteItemFromHouseBag(BagItem item)
  {
    // Removes by key from the house list, then from the player's bag and its page.
    mAllBagHouseItemList.RemoveAll(it => it.key == item.key);
    BagItem mine = this[item.key];
    if (mine != null)
    {
      myItems.Remove(mine.key);
      GetData(Page(mine)).Remove(mine);
    }
  }
  #endregion

  #region 摆放、穿戴
  /// <summary>
  /// 当前场景（房间或庭院）能否摆放
  /// </summary>
  public bool CanUse(BagItem item)
  {
    if (item == null || item.std == null || item.isExpire)
    {
      return false;
    }
    // Any location other than Yard counts as a room. The item's std.inSpace must include the
    // current space bit within SPACE_MASK.
    int space = Global.i.loc == Locale.Yard ? StdItem.SPACE_YARD : StdItem.SPACE_ROOM;
    return (item.std.inSpace & StdItem.SPACE_MASK & space) != 0;
  }

  /// <summary>
  /// 道具被摆出或穿上
  /// </summary>
  public void HLightItem(BagItem item)
  {
    item.isUse = true;
    item.isInScene = true;
    if (item.type == ItemType.PAINT)
    {
      bool inYard = Global.i.loc == Locale.Yard;
      item.inSpace = inYard ? StdItem.SPACE_YARD : StdItem.SPACE_ROOM;
      // The yard is floor 0; a room uses the current floor, or 1 when there is no House.
      item.m_nFloor = inYard ? 0 : House.i != null ? House.i.m_nCurFloor : 1;
    }
    // Computed after inSpace and the floor are set, so the position text carries them.
    RecPlaceItem(item, GetPosi(item));
    if (CatShopUI.i != null)
    {
      CatShopUI.i.AddItemHl(item);
    }
  }

  /// <summary>
  /// 道具被收起或脱下
  /// </summary>
  public void UnHLightItem(BagItem item)
  {
    if (item == null)
    {
      return;
    }
    item.isUse = false;
    item.isInScene = false;
    // Records an empty position, which CommitPlace sends as not in use.
    RecPlaceItem(item, string.Empty);
    if (CatShopUI.i != null)
    {
      CatShopUI.i.DelItemHl(item);
    }
  }

  /// <summary>
  /// 位置变了
  /// </summary>
  public void PlaceItem(BagItem item)
  {
    item.isUse = true;
    item.isInScene = true;
    RecPlaceItem(item, GetPosi(item));
  }

  /// <summary>
  /// 记下待提交的位置（商店里预览摆出的道具 isShop 不算）
  /// </summary>
  public void RecPlaceItem(BagItem item, string posi)
  {
    // Only the player's non-shop items are recorded; others are ignored.
    if (item == null || !item.isMy || item.isShop)
    {
      return;
    }
    places[item.key] = posi ?? string.Empty;
  }

  public void CommitPlace()
  {
    if (places.Count == 0)
    {
      return;
    }
    Hashtable ip = new Hashtable();
    foreach (KeyValuePair<string, string> kv in places)
    {
      ip[kv.Key] = kv.Value;
    }
    // ip holds its own copy of the pending positions, so places can be cleared before sending.
    places.Clear();
    // Sends all pending positions in one message under KEY_POSI, as a JSON object.
    GameUtils.SendMsg(ProtocolConstants.BagData.MSG_VAL, CMD_POSI, ProtocolConstants.BagData.KEY_POSI, JSONObject.ToString(ip));
  }

  /// <summary>
  /// 从包裹拖到场景：食物玩具放到地上，衣服给在换装的狗穿上，家装摆出，房屋道具装饰房子
  /// </summary>
  public void SwitchItem(BagItem item, Vector3 posi)
  {
    // An expired item raises the expiry alert and is not used; a null item does nothing.
    if (item == null || item.isExpire)
    {
      if (item != null)
      {
        GameUtils.AlertExpire(item);
      }
      return;
    }
    switch (item.type)
    {
      case ItemType.DRESS:
        Character.i.UpdDress(false, false, DogMgr.i.dressDog, item);
        break;
      case ItemType.PAINT:
        PaintMgr.i.LayoutItem(item);
        break;
      case ItemType.HOUSE:
        if (Park.i != null)
        {
          Park.i.DealCacheDecorateHouse(item);
          Park.i.DecorateMyHouse(item);
        }
        break;
      default:
        ItemManager.BldItemOnDrag(item, posi);
        break;
    }
  }

  /// <summary>
  /// 点已使用的道具：家装收回，衣服脱下
  /// </summary>
  public void SwitchHlItem(BagItem item, Vector3 posi)
  {
    if (item == null)
    {
      return;
    }
    switch (item.type)
    {
      case ItemType.PAINT:
        PaintMgr.i.DelItem(item);
        UnHLightItem(item);
        break;
      case ItemType.DRESS:
        Character.i.UpdDress(false, false, DogMgr.i.dressDog, item);
        break;
    }
  }

  /// <summary>
  /// 自己的狗穿上它的衣服
  /// </summary>
  public void DressIDog(Transform dog)
  {
    DressDog(dog, DataFactory.MyUserId);
  }

  /// <summary>
  /// 别人的狗穿上它的衣服（拜访时收到的包裹）
  /// </summary>
  public void DressODog(Transform dog, string userId)
  {
    DressDog(dog, userId);
  }

  private void DressDog(Transform dog, string userId)
  {
    if (dog == null)
    {
      return;
    }
    foreach (BagItem item in GetUserItems(userId).Values)
    {
      if (item.type == ItemType.DRESS && item.dKey == dog.name)
      {
        Character.i.InitDress(dog, item);
      }
    }
  }

  /// <summary>
  /// 进入房间：摆出本房间这一层的家装
  /// </summary>
  public void OnHouse()
  {
    PaintMgr.i.PrepHouse();
    LayoutPaint(StdItem.SPACE_ROOM, House.i.m_nCurFloor);
  }

  /// <summary>
  /// 进入庭院：摆出庭院的家装
  /// </summary>
  public void OnYard()
  {
    LayoutPaint(StdItem.SPACE_YARD, -1);
  }

  private void LayoutPaint(int space, int floor)
  {
    string userId = Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId;
    // Iterates over a copy, so the builders may change the bag meanwhile.
    foreach (BagItem item in new List<BagItem>(GetUserItems(userId).Values))
    {
      // && binds tighter than ||, so the floor test applies only when floor is above 0; OnYard
      // passes -1 and skips it.
      if (item.type != ItemType.PAINT || !item.isUse || item.inSpace != space || floor > 0 && item.m_nFloor != floor)
      {
        continue;
      }
      // Items whose std.h is negative are built by BldOther instead of BldItem.
      if (item.std.h < 0)
      {
        PaintMgr.i.BldOther(item);
      }
      else
      {
        PaintMgr.i.BldItem(item);
      }
    }
  }

  /// <summary>
  /// 在自己房间时，把包裹里的一个宝箱放到场景中
  /// </summary>
  public void CheckChest()
  {
    // Returns when this is not the player's room, when the location is neither room nor yard, or
    // when a treasure box is already in the scene.
    if (!Global.i.IsMyRoom || Global.i.loc != Locale.Room && Global.i.loc != Locale.Yard
      || ItemManager.GetItemFromSceneBySub(ItemType.TREASURE_BOX1) != null)
    {
      return;
    }
    foreach (BagItem item in myItems.Values)
    {
      // Places at most one chest per call, at the centre of the screen.
      if (item.sub == ItemType.TREASURE_BOX1 && item.num > 0)
      {
        ItemManager.BuildItem(item, new Vector2(Screen.width / 2, Screen.height / 2));
        return;
      }
    }
  }
  #endregion

  #region 相框
  /// <summary>
  /// 相框照片的保存路径
  /// </summary>
  public string ConcatPath(BagItem item)
  {
    // Example: uId "u" and key "k_0" give "pic/u_k_0.jpg".
    return "pic/" + item.uId + "_" + item.key + ".jpg";
  }

  /// <summary>
  /// 相框的位置文本带上照片版本
  /// </summary>
  public string ConcatPaintPosi(BagItem item, int ver)
  {
    // Example: position "5_2_1" with ver 3 gives "5_2_1_3".
    return GetPosi(item) + "_" + ver;
  }
  #endregion

  #region 出售、续费
  /// <summary>
  /// 回收包裹中的道具（按商店的回收价）
  /// </summary>
  public void SaleItem(string key)
  {
    BagItem item = this[key];
    if (item == null)
    {
      return;
    }
    // The price comes from the shop entry and the item's remaining per.
    SaleItem(item, GameUtils.GetSalePrice(ShopMgr.i.GetAnyData(item.sId), item.per));
  }

  /// <summary>
  /// 到期提示中选择回收：参数为 {道具, 价格}
  /// </summary>
  public void SaleItem(object param)
  {
    // An object[] is read as {item, price}, a BagItem is sold by its key, and anything else is
    // cast to a key string; a null string looks up the empty key.
    object[] args = param as object[];
    if (args != null)
    {
      SaleItem(args[0] as BagItem, (int)args[1]);
    }
    else if (param is BagItem)
    {
      SaleItem(((BagItem)param).key);
    }
    else
    {
      SaleItem(param as string);
    }
  }

  private void SaleItem(BagItem item, int price)
  {
    if (item == null)
    {
      return;
    }
    ShopItem sItem = ShopMgr.i.GetAnyData(item.sId);
    // Cash items refund RMB money; all others, including items with no shop entry, refund game
    // money.
    if (sItem != null && sItem.isCash)
    {
      DataFactory.MyUserData.AddRMBMoney(price);
    }
    else
    {
      DataFactory.MyUserData.AddGameMoney(price);
    }
    // A worn dress is taken off the character before removal.
    if (item.isInScene && item.type == ItemType.DRESS && !CommonUtils.IsEmpty(item.dKey))
    {
      Character.i.DelItem(item);
    }
    DelAddItem(item);
    // The sale reaches the server only on CommitSale.
    sales.Add(item.key);
  }

  public void CommitSale()
  {
    if (sales.Count == 0)
    {
      return;
    }
    // The keys are copied so sales can be cleared before sending.
    ArrayList keys = new ArrayList(sales);
    sales.Clear();
    GameUtils.SendMsg(ProtocolConstants.BagData.MSG_VAL, CMD_DEL, ProtocolConstants.BagData.KEY_, JSONObject.ToString(keys));
  }

  /// <summary>
  /// 到期提示中选择续费：参数为 {道具, 是否骨头, 价格}
  /// </summary>
  public void RenewItem(object param)
  {
    // The casts expect exactly {BagItem, bool, int}.
    object[] args = (object[])param;
    BagItem item = (BagItem)args[0];
    bool isCash = (bool)args[1];
    int price = (int)args[2];
    if (isCash)
    {
      DataFactory.MyUserData.SubRMBMoney(price);
    }
    else
    {
      DataFactory.MyUserData.SubGameMoney(price);
    }
    // Money is deducted and the full maxDay restored locally before the request is sent.
    item.day = item.std.maxDay;
    UpdItem(item);
    GameUtils.SendMsg(ProtocolConstants.BagData.MSG_VAL, CMD_RENEW, "i", item.sId, "idx", item.idx);
  }
  #endregion

  #region 服务器回复
  public override void DoSuccess(JSONObject json)
  {
    base.DoSuccess(json);
    // A use reply for an item with num above 0 and no value scale is applied locally here. Shake
    // and harvest replies return before items and money are parsed.
    switch (json.GetSend<string>("cmd"))
    {
      case CMD_USE:
        BagItem used = json.GetSend<BagItem>("BagItem");
        if (used != null && used.num > 0 && used.std.maxVal <= 0)
        {
          UseItem(used);
        }
        break;
      case CMD_SHAKE:
        ChildrenActivityMgr.i.ParseShakeMsg(json);
        return;
      case CMD_HAVEST:
        ChildrenActivityMgr.i.ParseHarvestMsg(json);
        return;
    }

    // 得到的道具和钱
    ArrayList bd = json.GetRecd<ArrayList>(ProtocolConstants.BagData.DATA);
    if (bd != null)
    {
      foreach (Hashtable table in bd)
      {
        // Each received item goes through AddItem(itemId, idx), so a key the player already has
        // gains one.
        AddItem(CommonUtils.GetVal<string>(table, "i"), CommonUtils.GetVal<string>(table, "idx"));
      }
      // Checked after all items are added, so a newly received chest can be placed.
      CheckChest();
    }
    Hashtable md = json.GetRecd<Hashtable>("md");
    if (md != null)
    {
      // When md is present, the local money is replaced with the server's values.
      DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(md, "gm");
      DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
    }
  }
  #endregion
}
