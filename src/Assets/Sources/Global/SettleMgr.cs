/*
 * Loads settlement countdown prototypes from an XML string into a static dictionary keyed by id,
 * and answers lookups by integer or string id. The xml setter must run before any lookup finds
 * anything. Until then, the int getters return 0 and the prototype lookups return null.
 * ReqSettleTime builds a small JSON message and hands it to GameUtils.SendMsg.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

//结算倒计时管理类
public class SettleMgr {

    /// <summary>
    /// Shared by all callers. Setting xml again overwrites entries that have the same id and keeps
    /// every other entry.
    /// </summary>
    private static Dictionary<string, SettlePrototype> settleDict = new Dictionary<string, SettlePrototype>();
    public static string xml
    {
        set
        {
            // Each child node becomes one prototype. Unrecognised attributes are skipped, and
            // int.Parse throws on a numeric attribute that is not an integer.
            XmlNode xmlNode = XMLFactory.ParseXML(value);
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                SettlePrototype sp = new SettlePrototype();
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    switch (attribute.Name)
                    {
                        case "id":
                            sp.id = attribute.Value;
                            break;
                        case "name":
                            sp.name = attribute.Value;
                            break;
                        case "time":
                            sp.time = int.Parse(attribute.Value);
                            break;
                        case "val":
                            sp.val = int.Parse(attribute.Value);
                            break;
                        case "cost":
                            sp.cost = int.Parse(attribute.Value);
                            break;
                        case "level":
                            sp.level = int.Parse(attribute.Value);
                            break;
                        case "timeout":
                            sp.timeout = int.Parse(attribute.Value);
                            break;
                        case "lvl_text":
                            sp.lvlText = attribute.Value;
                            break;
                        default:
                            break;
                    }
                }
                // If ids repeat, the later node replaces the earlier one. A node without an id
                // attribute leaves sp.id null, and a null dictionary key throws.
                settleDict[sp.id] = sp;
            }
        }
    }

    public static SettlePrototype GetSettlePrototype(int key)
    {
        // Key 5 is looked up as the string "5".
        String id = key.ToString();
        return GetSettlePrototype(id);
    }

    public static int GetVal(int key)
    {
        int val = 0;
        SettlePrototype sp = GetSettlePrototype(key);
        if (sp != null) 
        {
            val = sp.val;
        }
        return val;
    }

    public static int GetTime(int key)
    {
        int time = 0;
        SettlePrototype sp = GetSettlePrototype(key);
        if (sp != null)
        {
            time = sp.time;
        }
        // The stored time is multiplied by 60, so time 3 returns 180 and an unknown key returns 0.
        return time*60;
    }
    
    public static SettlePrototype GetSettlePrototype(String key)
    {
        if (settleDict.ContainsKey(key))
        {
            return settleDict[key];
        }
        return null;
    }
    
    
    
    public static void ReqSettleTime(string uId)
        
    {
        JSONObject jsonObj = new JSONObject();
        // The message carries three fields: m set to "st", cmd set to "4", and u set to the given
        // user id.
        jsonObj.Add("m", "st");
        jsonObj.Add("cmd", "4");
        jsonObj.Add("u", uId);
        GameUtils.SendMsg(jsonObj);
    }
}

public class SettlePrototype
{
    public string id;
    public string name;
    public int time;
    public int val;
    public int cost;
    public int level;
    public int timeout;
    public string lvlText;

    public SettlePrototype() {
        
    }
}
