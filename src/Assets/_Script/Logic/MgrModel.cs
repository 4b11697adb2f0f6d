using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

public class ItemMgr
{
    /// <summary>
    /// Maps each item id string to its parsed item; entries are added or replaced only by coreXml
    /// through SetData.
    /// </summary>
    private Dictionary<string, StdItem> items = null;
    private static ItemMgr _i = null;
    private ItemMgr() { }

    /// <summary>
    /// Lazily creates the single instance and calls Init so the dictionary exists before any
    /// lookup; after LogoutGC the next access starts again with an empty table.
    /// </summary>
    public static ItemMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new ItemMgr();
                _i.Init();
            }
            return _i;
        }
    }

    /// <summary>
    /// Drops the instance, so coreXml and desXml must be fed again before items can be found.
    /// </summary>
    public static void LogoutGC()
    {
        _i = null;
    }

    //根据id获得了
    public StdItem this[string id]
    {
        // Returns null rather than throwing when the id is empty or not loaded, and HasntData logs
        // a warning in that case.
        get 
        {
            if (HasntData(id))
            {
                return null;//不返回临时数据
            }

            return items[id];
        }
    }

    //道具的描述信息
    public string desXml
    {
        set
        {
            // Only updates items that coreXml already stored, so this setter has effect only after
            // coreXml; ids not in the table are skipped.
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                // Attributes are read in order, so item_id must come before name and des in a
                // node; until it is seen, item stays null and those attributes are ignored.
                StdItem item = null;
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    string val = attribute.Value;
                    switch (attribute.Name)
                    {
                        case "item_id":
                            if (HasntData(val)) break;
                            item = this[val];
                            break;
                        case "name":
                            if (item == null) break;
                            item.name = val;
                            break;
                        case "des":
                            if (item == null) break;
                            switch (item.type)
                            {
                                case ItemType.DRESS:
                                    // For dress items the formatted mlval, filled from val2 by
                                    // ParseDress, is appended after the description text.
                                    val += string.Format(LocalLang.CommConst.ITEM_DES_ML_PREFIX, item.mlval);
                                    break;
                                default:
                                    break;
                            }
                            item.des = val;
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
    //道具的核心信息
    public string coreXml
    {
        set
        {
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                // Each child node builds a new item; val1 to val5 are buffered because their
                // meaning depends on item.type, which is read only after the filters and
                // ImproveItem run.
                StdItem item = new StdItem();
                string temp_val1 = string.Empty;
                string temp_val2 = string.Empty;
                string temp_val3 = string.Empty;
                string temp_val4 = string.Empty;
                string temp_val5 = string.Empty;
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    string val = attribute.Value;
                    switch (attribute.Name)
                    {   
                        case "item_id":
                            item.sId = val;
                            break;
                        case "name":
                            item.name = val;
                            break;
                        case "max_num":
                            //预留最大数量
                            break;
                        case "max_val":
                            // int.Parse throws on an empty or non-numeric value, which stops the
                            // rest of the parse; vip goes through CommonUtils.ParseInt instead.
                            item.maxVal = int.Parse(val);
                            break;
                        case "lvl":
                            item.lvl = int.Parse(val);
                            break;
                        case "vip":
                            item.vip = CommonUtils.ParseInt(val);
                            break;
                        case "val1":
                            temp_val1 = val;
                            break;
                        case "val2":
                            temp_val2 = val;
                            break;
                        case "val3":
                            temp_val3 = val;
                            break;
                        case "val4":
                            temp_val4 = val;
                            break;
                        case "val5":
                            temp_val5 = val;
                            break;
                        case "des":
                            item.des = Tool.BreakLine(val, Native.i.desLen);
                            break;
                        case "val6":
                            item.isMarket = CommonUtils.ParseInt(val);
                            break;
                        case "val7":
                            item.valid = CommonUtils.ParseInt(val);
                            break;
                        default:
                            break;
                    }
                }

                // Items rejected by either Native check, or marked invalid, are never stored, so
                // later lookups and desXml updates for them find nothing.
                if (Native.i.IgnoreItem(item.sId))
                    continue;
                else
                    if (Native.i.IgnoreOnlineItem(item.sId))
                        continue;

                if (item.isValid == false) continue;
                

                // Masks the parsed id to compare it with category constants; spring-play and
                // spring-intimacy items are skipped when the server time is before the start or
                // after the end of the spring event.
                int nIdKey = Tool.Parse16(item.sId) & 2146435072;
                if ((nIdKey == ItemType.Pb.SPRING_PLAY || nIdKey == ItemType.Pb.SPRING_INTIMACY) 
                    && (BaseData.nowServerDateTime < CommonUtils.DateParse(BaseData.actSpringStartTime) || BaseData.nowServerDateTime > CommonUtils.DateParse(BaseData.actSpringEndTime)))
                    continue;
                
                // The item serves as its own std reference.
                item.std = item;
                Global.ImproveItem(item);

                // Must run before the type switch, because ParsePaint prefixes paths onto the ids
                // set here and ParseDress may replace pngId.
                ParseId(item, temp_val5);

                switch (item.type)
                {
                    case ItemType.SNACK:
                        ParseFeed(item, temp_val1, temp_val2, temp_val3);
                        break;
                    case ItemType.TOY:
                        ParsePlay(item, temp_val1, temp_val2, temp_val3);
                        break;
                    case ItemType.DRESS:
                        ParseDress(item, temp_val1, temp_val2, temp_val3, temp_val4, temp_val5);
                        break;
                    case ItemType.PAINT:
                        ParsePaint(item, temp_val1, temp_val2, temp_val3, temp_val4);
                        break;
                	case ItemType.HOUSE:
                        ParseHouse(item, temp_val1);
                	    break;
                    case ItemType.BONE:
                        ParseBone(item, temp_val1, temp_val2,temp_val3);
                        break;
                    default:
                        break;
                }

                // Computed after the type switch since maxDay is set only by ParseDress or
                // ParsePaint; for example, maxVal 0 and maxDay 7 gives true.
                item.isBar = item.maxVal > 0 || item.maxDay > 0;

                // A later node with the same item_id replaces the earlier entry.
                SetData(item);

                //如果是装备道具 要存储为装备对象
                if ((item.nId & 2146435072) == ItemType.Pb.EQUIPMENT)
                {
                    // Equipment items are also stored in the battle equipment table, replacing any
                    // entry with the same id, and their id is queued for refresh each time one is
                    // parsed.
                    Equipment equipment = new Equipment(item);
                    BattleDataCons.equipmentTable[equipment.id] = equipment;
                    ClientBattleManager.i.needFreshEquipmentQueue.Enqueue(equipment.id);
                }
            }
        }
    }

    /// <summary>
    /// All three ids default to sId; a val5 of "a_b_c" gives fbxId "a", iconId "b" and pngId "c"
    /// with scales unchanged, while five parts also multiply fbxScale and iconScale by parts 3 and
    /// 4.
    /// </summary>
    private void ParseId(StdItem item, string v5)
    {        
        item.fbxId = item.sId;
        item.iconId = item.sId;
        item.pngId = item.sId;

        if (v5 == string.Empty) return;
        switch (v5.Split('_').Length)
        {
            case 5:
                item.iconScale *= float.Parse(v5.Split('_')[4], System.Globalization.CultureInfo.InvariantCulture);
                goto case 4;
            case 4:
                item.fbxScale *= float.Parse(v5.Split('_')[3], System.Globalization.CultureInfo.InvariantCulture);
                goto case 3;
            case 3:
                item.pngId = v5.Split('_')[2];
                goto case 2;
            case 2:
                item.iconId = v5.Split('_')[1];
                break;
            default:
                break;
        }

        // Runs for any part count, so a val5 with one part or more than five only changes fbxId.
        item.fbxId = v5.Split('_')[0];
    }

    //填充食品类道具详细数据
    private void ParseFeed(StdItem item, string v1, string v2, string v3)
    {
        if (v1 != string.Empty)
            item.addVal = int.Parse(v1);
        if (v2 != string.Empty)
            item.subVal = int.Parse(v2);
        if (v3 != string.Empty)
            item.addType = Tool.Parse16(v3);
    }

    //填充玩具类道具详细数据
    private void ParsePlay(StdItem item, string v1, string v2, string v3)
    {
        // Toys share the snack layout: val1 addVal, val2 subVal, val3 addType parsed as hex
        // through Tool.Parse16.
        ParseFeed(item, v1, v2, v3);
    }

    //填充服饰类道具详细数据
    private void ParseDress(StdItem item, string v1, string v2, string v3, string v4, string v5)
    {
        //服饰类装备道具 数据格式不一样 特殊处理
        if ((item.nId & 2146435072) == ItemType.Pb.EQUIPMENT)
        { 
            // Equipment dress items keep only the underscore-separated attribute list from val2;
            // their other values are ignored.
            if(v2 != string.Empty)
            {           
                item.equipmentAttrs = v2.Split('_');
                item.eqType = Equipment.GetEquimentType(item.nId);
            }
        }
        else //非装备道具 服饰类普通道具
        {
            if (v1 != string.Empty)
                item.suitIds = v1.Split(',');
            if (v2 != string.Empty)
                item.mlval = int.Parse(v2);
            if (v3 != string.Empty)
                item.maxDay = int.Parse(v3);
            // Resets the pngId that ParseId may have taken from val5, since for ordinary dress
            // items val5 holds revIds instead; val4, when present, sets pngId to the whole comma
            // string and pngIds to its parts.
            item.pngId = item.sId;
            if (!CommonUtils.IsEmpty(v4))
            {
                item.pngId = v4;
                item.pngIds = v4.Split(',');
            }
            if (!CommonUtils.IsEmpty(v5))
            {
                item.revIds = v5.Split(',');
            }
        }
    }

    //填充墙纸类道具详细数据
    private void ParsePaint(StdItem item, string v1, string v2, string v3, string v4)
    {
        item.fbxId = "ItemRes/paint/" + item.fbxId;
        item.pngId = "ItemRes/paint/Textures/" + item.pngId;

        if (v1 != string.Empty)
        {
            // For example "2_10_20" gives inSpace 2, h 10, v 20, and five values also set hw and
            // vw; any other count sets only inSpace.
            int[] vals = Tool.Split<int>(v1, '_');
            switch (vals.Length)
            {
                case 5:
                    item.hw = vals[3];//高度偏移
                    item.vw = vals[4];//前后偏移
                    goto case 3;
                case 3:
                    item.h = vals[1];//左右偏移
                    item.v = vals[2];//高度偏移
                    break;
                default:
                    break;
            }
            item.inSpace = vals[0];// 空间编号
        }

        if (v2 != string.Empty)
            item.settleTypes = v2.Split(',');

        if (v3 != string.Empty)
        {
            // Three values set the placement size; two, such as "7,500", set maxDay 7 and maxMoney
            // 500; one sets only maxDay.
            int[] ints = Tool.Split<int>(v3,',');
            switch (ints.Length)
            {
                case 3:
                    item.bcSize = new Vector3(ints[0],ints[1],ints[2]);//可摆放区域 长_宽_高
                    break;
                case 2:
                    item.maxMoney = ints[1];
                    item.maxDay = ints[0];
                    break;
                default:
                    item.maxDay = ints[0];
                    break;
            }
        }
        if (v4 != string.Empty)
        {
            // The first value is always the shake type, and sitH is set only when exactly two
            // values are given.
            int[] ints = Tool.Split<int>(v4,',');
            switch(ints.Length)
            {
                case 2:
                    item.sitH = ints[1];//可坐位置
                    break;
                default:
                    break;
            }
            item.shakeType = ints[0];//地震类型	地震类型就是哪些地方要震，应该是有几大类固定几种，由美术在设计时做，策划根据设计来填就可以	
        }
    }

    //填充房间道具详细数据
    private void ParseHouse(StdItem item, string v1)
    {
        if (v1 != string.Empty)
            item.houseId = int.Parse(v1);
    }

    private void ParseBone(StdItem item, string v1, string v2,string v3)
    {
        // Values are copied as raw strings with no empty check, so missing attributes leave empty
        // strings.
        item.prodId = v1;
        item.prodPrice = v2;
        item.amount = v3;
    }

    private void Init()
    {
        items = new Dictionary<string, StdItem>();
    }

    //是否不含数据
    public bool HasntData(string id)
    {
        // Treats both an empty id and an unknown id as missing, and logs each miss as a warning.
        bool l = CommonUtils.IsEmpty(id) || !items.ContainsKey(id);

        if (l)
        {
            Debug.LogWarning("[ItemMgr.HasntData] id: " + id);
        }
        return l;
    }

    private void SetData(StdItem item)
    {
        items[item.sId] = item;
    }

}
