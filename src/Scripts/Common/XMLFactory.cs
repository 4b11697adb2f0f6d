/*
 * Wraps System.Xml for reading XML text. ParseXML turns a string into its root element,
 * GetNodeList queries that element by XPath, and GetAttributeValue reads attributes from the nodes
 * it returns.
 */
using UnityEngine;
using System.Xml;
using System.IO;

/*
 * 功能描述：主要用于解析XML文件
 */
public class XMLFactory
{
    public XMLFactory()
    {
    }

    /// <summary>
    /// 解析XML字符串
    /// </summary>
    /// <param name="xml">xml字符串</param>
    /// <returns></returns>
    public static System.Xml.XmlElement ParseXML(string xml)
    {
        var xmlDoc = new System.Xml.XmlDocument();
        // With no resolver, external resources such as DTDs are not fetched while loading.
        xmlDoc.XmlResolver = null;
        var sr = new StringReader(xml);
        int Int1 = sr.Read();

        // If the first character is a byte-order mark, only the rest of the string is loaded;
        // otherwise the original string is used. Malformed XML makes LoadXml throw.
        if (Int1 == 0xfeff)
        {
            xml = sr.ReadToEnd();
        }

        sr.Close();

        xmlDoc.LoadXml(xml);

        return xmlDoc.DocumentElement;
    }

    /// <summary>
    /// 获取节点列表
    /// </summary>
    /// <param name="root">解析好的XML字符串</param>
    /// <param name="nodePath">节点路径</param>
    /// <returns>节点列表</returns>
    public static System.Xml.XmlNodeList GetNodeList(System.Xml.XmlElement root, string nodePath)
    {
        // A null root logs a message and returns null instead of throwing.
        if (root == null)
        {
            Debug.Log("Please ParseXML first.");
            return null;
        }

        return root.SelectNodes(nodePath);
    }

    /// <summary>
    /// 获取节点属性
    /// </summary>
    /// <param name="node">指定的节点</param>
    /// <param name="attrName">属性名称</param>
    /// <returns>属性值</returns>
    public static string GetAttributeValue(System.Xml.XmlNode node, string attrName)
    {
        if (node == null)
            return null;

        var attr = node.Attributes.GetNamedItem(attrName);

        // A null node and a missing attribute both give null, so callers cannot tell the two
        // apart.
        return attr == null ? null : attr.Value;
    }
}
