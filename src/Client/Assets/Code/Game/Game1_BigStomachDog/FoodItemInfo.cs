/*
 * Holds food entries parsed from XML in one static list shared by the minigame. Assigning the xml
 * property parses the text and appends one FoodProp per child node, read from its idx, id and rate
 * attributes. Assigning again appends without clearing, so users must clear the list between
 * loads.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class FoodItemInfo : MonoBehaviour
{
    private static FoodItemInfo instance = null;
    /// <summary>
    /// Kept in XML order. BigStomachDog fills food slots in this order, and its lookups by rate or
    /// idx take the first match.
    /// </summary>
    public static List<FoodProp> foodPropDict = new List<FoodProp>();

    public static FoodItemInfo i
    {
        get
        {
            if (instance == null)
            {
                instance = new FoodItemInfo();
            }

            return instance;
        }
    }

    public static string xml
    {
        // Attributes other than idx, id and rate are ignored. A missing attribute leaves 0 or
        // null, and a non-numeric idx or rate makes int.Parse throw partway through.
        set
        {
            XmlNode xn = XMLFactory.ParseXML(value);
            foreach (XmlNode n in xn.ChildNodes)
            {
                FoodProp prop = new FoodProp();
                foreach (XmlAttribute att in n.Attributes)
                {
                    switch (att.Name)
                    {
                        case "idx":
                            prop.m_nIndex = int.Parse(att.Value);
                            break;
                        case "id":
                            prop.m_strID = att.Value;
                            break;
                        case "rate":
                            prop.m_nRate = int.Parse(att.Value);
                            break;
                    }
                }
                foodPropDict.Add(prop);
            }
        }
    }
}

/// <summary>
/// One food entry. idx is the code exchanged with the server, id selects the prefab and texture,
/// and rate is the base multiplier.
/// </summary>
public class FoodProp
{
    public int m_nIndex;
    public string m_strID;
    public int m_nRate;
}
