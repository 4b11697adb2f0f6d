/*
 * Config entries for the dogs used when catching frisbees are read from XML. Setting the static
 * xml property parses the text and turns each child node into one CatchFresbeeDogProp in the
 * shared static list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class CatchFresbeeDogProp{
    public string m_strID;
    public int m_nType;
    public string m_strSkin;
    public string m_strCloth;
    public int m_nRate;
}
public class CatchFresbeeDog : MonoBehaviour {
    private static CatchFresbeeDog instance = null;

    public static CatchFresbeeDog i
    {
        get
        {
            if (instance == null)
            {
                instance = new CatchFresbeeDog();
            }
            return instance;
        }
    }

    //用来存放捡飞盘的狗配置
    public static List<CatchFresbeeDogProp> msgPropDict = new List<CatchFresbeeDogProp>();
    
    public static string xml
    {
        set
        {
            // Each child becomes one entry, appended after any earlier entries. Unknown attributes
            // are ignored, and missing ones keep their defaults (null or 0).
            foreach (XmlNode item in XMLFactory.ParseXML(value).ChildNodes)
            {
                CatchFresbeeDogProp catchFresbeeDogProp = new CatchFresbeeDogProp();
                foreach (XmlAttribute node in item.Attributes)
                {
                    switch (node.Name)
                    {
                        case "id":
                            catchFresbeeDogProp.m_strID = node.Value;
                            break;
                        case "type":
                            // int.Parse throws on a non-numeric type or rate, so the entries from
                            // the remaining nodes are not added.
                            catchFresbeeDogProp.m_nType = int.Parse(node.Value);
                            break;
                        case "skin":
                            catchFresbeeDogProp.m_strSkin = node.Value;
                            break;
                        case "clothes":
                            catchFresbeeDogProp.m_strCloth = node.Value;
                            break;
                        case "rate":
                            catchFresbeeDogProp.m_nRate = int.Parse(node.Value);
                            break;
                    }
                }
                msgPropDict.Add(catchFresbeeDogProp);
            }
        }
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
