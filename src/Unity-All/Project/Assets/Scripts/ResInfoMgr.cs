/*
 * Holds a lazily created, shared table of picture metadata keyed by slash-joined paths. Assigning
 * xml parses the text and recursively stores one ResInfo per leaf under the "pics" element. GetPic
 * and SetPic use the same table, and LogoutGC drops the instance so the next access starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

public class ResInfoMgr {
    Dictionary<string, ResInfo> picInfos;

    Dictionary<string, ResInfo> currInfos;

    static ResInfoMgr _i = null;
    static Dictionary<string, int> px = null;

    ResInfoMgr() {}

    /// <summary>
    /// The singleton instance.
    /// </summary>
	public static ResInfoMgr i {
		get
		{
			if (_i == null) {
				_i = new ResInfoMgr();
				_i.Init();
			}
			return _i;
		}
	}

	/// <summary>
	/// Drops the singleton instance.
	/// </summary>
	public static void LogoutGC() {
		_i = null;
	}

	private void Init() {
		picInfos = new Dictionary<string, ResInfo>();
	}

	/// <summary>
	/// Sets the xml.
	/// </summary>
	/// <value>
	/// The xml.
	/// </value>
	public string xml {
		set {
			// IterateEle writes through currInfos, so it points at picInfos only during parsing.
			currInfos = picInfos;
			XmlElement root = XMLFactory.ParseXML(value);
			XmlElement needFindEle = (XmlElement)((XmlNode)root)["pics"];

			foreach (XmlElement ele in (XmlNode)needFindEle) {
				IterateEle(ele, string.Empty);
			}
			currInfos = null;
		}
	}

	private void IterateEle(XmlElement ele, string path) {
		if (ele.HasChildNodes) {
			// Branch names build the key prefix; e.g. <ui><btn name="ok"/></ui> is stored as
			// "ui/ok".
			path = path + ele.Name + "/";
			foreach (XmlElement child in (XmlNode)ele) {
				IterateEle(child, path);
			}
			return;
		}

		ResInfo info = new ResInfo();
		foreach (XmlAttribute att in ele.Attributes) {
			string val = att.Value;
			switch (att.Name) {
				case "name": 
					info.name = val;
					path += val;
					break;
				case "type":
					info.type = val.ToLower();
					break;
				case "width":
					// Width goes to h and height to v, parsed culture-independently.
					info.h = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case "height":
					info.v = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
					break;
				case "is_pow_2":
					info.isPow2 = val == "1";
					break;
			}
		}
		// A duplicate path is warned about, then the later element overwrites it.
		if (currInfos.ContainsKey(path)) {
			Debug.LogWarning("[ResInfoMgr.IterateEle] Path is existed. " + path);
		}
		currInfos[path] = info;
	}
	
	public ResInfo GetPic(string path) {
		// An unknown path throws KeyNotFoundException.
		return picInfos[path];
	}
	
	public void SetPic(string path, ResInfo info) {
		picInfos[path] = info;
	}
}
