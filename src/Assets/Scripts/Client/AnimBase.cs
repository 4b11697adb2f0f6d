/*
 * Loads animation entries from XML into a static table keyed by name, then answers lookups for an
 * entry or its base value; the xml setter must run before any lookup.
 */
using System.Xml;

public class AnimBase{
		
	private static System.Collections.Generic.Dictionary<string,AnimBaseData> animBaseDict = new System.Collections.Generic.Dictionary<string, AnimBaseData>();
		
	
	//配置数据
	public static string xml{
		set {
			XmlElement node = XMLFactory.ParseXML(value);
			XmlNodeList list = XMLFactory.GetNodeList(node, "/anim_base/anim");
			foreach(XmlNode item in list) 
			{
				AnimBaseData anim = new AnimBaseData();
				anim.Name = XMLFactory.GetAttributeValue(item, "name");
				anim.BehavBase = XMLFactory.GetAttributeValue(item, "base");
				string str_speed = XMLFactory.GetAttributeValue(item, "speed");
				// A missing or empty speed attribute gives speed 1.
				if(CommonUtils.IsEmpty(str_speed))
				{
					anim.Speed = 1;
				}
				else
				{
					anim.Speed = float.Parse(str_speed, System.Globalization.CultureInfo.InvariantCulture);
				}
				// A later entry with the same name replaces the earlier one, including across
				// repeated xml sets.
				animBaseDict[anim.Name] = anim;
			}
		}
	}

	public static AnimBaseData GetAnimBaseData(string name)
	{
		// An unloaded name throws KeyNotFoundException.
		return animBaseDict[name];
	}

	public static string GetAnimBase(string name)
	{
		return GetAnimBaseData(name).BehavBase;

	}
}
