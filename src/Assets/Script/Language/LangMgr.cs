/*
 * Loads localized message text from an XML string into a shared static dictionary keyed by message
 * id, and looks entries up by id. Assigning the xml property parses the root's element children,
 * reading each one's id and content attributes into a LangProp. Each assignment adds to the same
 * dictionary.
 */
using System;
using System.Collections.Generic;
using static LocalLang;
using System.Xml;

/// <summary>
/// 多语言管理
/// </summary>
public class LangMgr
{
    /// <summary>
    /// Created lazily on the first read of i.
    /// </summary>
    private static LangMgr instance = null;
    public static LangMgr i
    {
        get
        {
            if (instance == null)
            {
                instance = new LangMgr();
            }
            return instance;
        }
    }

    public static Dictionary<string, LangProp> msgPropDict = new Dictionary<string, LangProp>();

    public static string xml
    {
        set
        {
            Debug.Log("读取多语言配置文件xml");
            XmlNode root = XMLFactory.ParseXML(value);
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element) continue;
                LangProp langProp = new LangProp();
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "id":
                            langProp.msgID = attr.Value;
                            break;
                        case "content":
                            // The two-character sequence backslash-n in the attribute becomes a
                            // real newline, so "A\nB" displays on two lines.
                            langProp.msgContent = attr.Value.Replace("\\n", "\n");
                            break;
                    }
                }
                // The first entry for an id is kept; a later duplicate is not stored, and only its
                // id is logged.
                if (!msgPropDict.ContainsKey(langProp.msgID))
                {
                    msgPropDict[langProp.msgID] = langProp;
                }
                else
                {
                    Debug.Log(langProp.msgID);
                }
            }
        }
    }

    public static LangProp GetMsgProp(string id)
    {
        // Checking ContainsKey first avoids the KeyNotFoundException the indexer would throw for
        // an unknown id.
        if (!CommonUtils.IsEmpty(id) && msgPropDict.ContainsKey(id))
        {
            return msgPropDict[id];
        }
        return null;
    }

    public static string GetMsgContent(string id)
    {
        if (!CommonUtils.IsEmpty(id) && msgPropDict.ContainsKey(id))
        {
            return msgPropDict[id].msgContent;
        }
        // Returns an empty string for a blank or unknown id, where GetMsgProp returns null.
        return string.Empty;
    }
}

/// <summary>
/// Holds one message's id and its display text.
/// </summary>
public class LangProp
{
    private string m_strMsgID;
    public string msgID
    {
        set { m_strMsgID = value; }
        get { return m_strMsgID; }
    }
    private string m_strContent;
    public string msgContent
    {
        set { m_strContent = value; }
        get { return m_strContent; }
    }
}
