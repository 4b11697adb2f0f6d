/*
 * Holds reward rows parsed from XML in a static dictionary keyed by id, filled by assigning the
 * xml property and read through GetData or RandID. Each child node's id, type, val and rate
 * attributes become one RwdXMLData; any other attribute is ignored.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

public class RwdMng
{
    private static Dictionary<int, RwdXMLData> rwdXMLDict =
                                     new Dictionary<int, RwdXMLData>();
    public static RwdXMLData GetData(int id)
    {
        // An id that is not stored returns null, so callers must check.
        if (rwdXMLDict.ContainsKey(id))
        {
            return rwdXMLDict[id];
        }
        return null;
    }

    public static int RandID
    {
        get
        {
            // Adds one to a random draw over 0 to the entry count, so the ids it yields start at
            // 1.
            return CommonUtils.GetRandomInt(0, rwdXMLDict.Count) + 1;
        }
    }

    public static string xml
    {
        set
        {
            XmlNode xml = (XmlNode)XMLFactory.ParseXML(value);
            foreach (XmlNode node in xml.ChildNodes)
            {
                RwdXMLData data = new RwdXMLData();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            data.id = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "type":
                            data.type = CommonUtils.ParseInt(attr.Value);
                            break;
                        case "val":
                            data.val = attr.Value;
                            break;
                        case "rate":
                            data.rate = CommonUtils.ParseInt(attr.Value);
                            break;
                    }
                }
                // A later node with the same id replaces the earlier one, and a node without an id
                // attribute is stored under 0. The setter never clears the dictionary, so repeated
                // assignments merge.
                rwdXMLDict[data.id] = data;
            }
        }
    }
}

public class RwdXMLData
{
    public int id;
    public int type;
    public string val;
    public int rate;
}
