/*
 * Assigning xml replaces propDict with the parsed stages, and per-user values live in AchieveData
 * and are written only through SetVal. Values arrive in two ways. SendUpdMsg stores the current
 * user's new value before sending it. ParseSomeTypeAchieve stores the values from a reply's ad
 * list for the user the request named. SetVal shows a completion notice only for the current user,
 * and only when the new value reaches a different stage than the stored one; the stored value is
 * replaced after the comparison.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 成就：配置（xml/lang/achieve_prop）和各用户的进度，与服务器同步（m = "a"）
/// 成就 id 从 1 起连续编号，顺序同 ProtocolConstants.AchieveConst：1 拜访 … 11 扔球 … 13 拥有宠物
/// </summary>
public class AchieveManager
{
	public const string CMD_GET = "1";
	public const string CMD_UPD = "2";
	public const string ID_HAS_CAT = "13";

	public static Dictionary<string, AchieveProp> propDict = new Dictionary<string, AchieveProp>();

	// <achieve_prop><achieve id="1" content="拜访好友{0}次"><item name="" val="10" lvl="1" award_id=""/>…</achieve>…</achieve_prop>
	public static string xml
	{
		set
		{
			// Clearing first means an id missing from the new config is dropped instead of keeping
			// its old stages.
			propDict.Clear();
			XmlNode root = XMLFactory.ParseXML(value);
			foreach (XmlNode node in root.ChildNodes)
			{
				if (node.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				AchieveProp prop = new AchieveProp();
				prop.id = Attr(node, "id");
				prop.content = Attr(node, "content");
				foreach (XmlNode sub in node.ChildNodes)
				{
					if (sub.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					AchieveItem item = new AchieveItem();
					item.Name = Attr(sub, "name");
					// A missing or non-numeric val or lvl leaves the field at 0, because TryParse
					// writes 0 when it fails.
					int.TryParse(Attr(sub, "val"), out item.Val);
					int.TryParse(Attr(sub, "lvl"), out item.lvl);
					item.awardId = Attr(sub, "award_id");
					prop.AddAchieveItem(item);
				}
				// If the config repeats an id, only the later element is kept.
				propDict[prop.id] = prop;
			}
		}
	}

	private static string Attr(XmlNode node, string name)
	{
		// Returns null for an absent attribute, so id, content, name and award_id may be null.
		XmlAttribute attr = node.Attributes[name];
		return attr == null ? null : attr.Value;
	}

	public static AchieveProp GetAchieveProp(string id)
	{
		AchieveProp prop;
		propDict.TryGetValue(id, out prop);
		return prop;
	}

	public static AchieveProp GetAchieveProp(int index)
	{
		return GetAchieveProp(index.ToString());
	}

	// 取某用户的全部成就数值
	public static void SendGetMsg(string userId)
	{
		GameUtils.SendMsg("a", CMD_GET, "u", userId);
	}

	// 自己某成就的新数值
	public static void SendUpdMsg(string type, int val)
	{
		// The value is stored before sending, so the notice and the new value appear without
		// waiting for the reply.
		SetVal(DataFactory.MyUserId, type, val);
		GameUtils.SendMsg("a", CMD_UPD, "t", type, "val", val);
	}

	// 拥有宠物数的成就
	public static void CheckCatAdoptAchive()
	{
		int cnt = DataFactory.MyUserData.dogDict.Count;
		// Only growth in dogDict's count is reported; a lower count leaves the stored value as it
		// is.
		if (cnt > DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal(ID_HAS_CAT))
		{
			SendUpdMsg(ID_HAS_CAT, cnt);
		}
	}

	// 回复中的成就数值 "ad": [{"t": id, "val": n}]，成就奖励的道具 "aad": [{"i": itemId, "idx": idx}]
	// m = "a" 的回复属于请求的用户 "u"，其它模块的回复是自己的
	public static void ParseSomeTypeAchieve(JSONObject json)
	{
		string userId = DataFactory.MyUserId;
		// Only replies to requests with m "a" and a u key are credited to that user; every other
		// reply goes to the current user.
		if (json.SendHasKey("u") && json.GetSend<string>("m") == "a")
		{
			userId = json.GetSend<string>("u");
		}
		if (json.RecdHasKey("ad"))
		{
			foreach (Hashtable ad in json.GetRecd<ArrayList>("ad"))
			{
				SetVal(userId, CommonUtils.GetVal<string>(ad, "t"), CommonUtils.GetVal<int>(ad, "val"));
			}
		}
		if (json.RecdHasKey("aad"))
		{
			foreach (Hashtable award in json.GetRecd<ArrayList>("aad"))
			{
				BagMgr.i.AddItem(CommonUtils.GetVal<string>(award, "i"), CommonUtils.GetVal<string>(award, "idx"));
			}
		}
	}

	// 记下数值；自己新达到的阶段提示出来
	private static void SetVal(string userId, string type, int val)
	{
		AchieveData data = DataFactory.GetData<AchieveData>(userId);
		AchieveProp prop = GetAchieveProp(type);
		if (prop != null && userId == DataFactory.MyUserId)
		{
			AchieveItem got = prop.GetAchieveItem(val);
			// Example: with stages at 10, 50 and 100, going from 40 to 55 yields the 50 stage
			// instead of the old 10 stage, so the notice appears; going from 55 to 60 yields the
			// same stage and shows nothing.
			if (got != null && got != prop.GetAchieveItem(data.GetTargetVal(type)))
			{
				NoticeUi.iNote(got.Name + " " + LocalLang.AchieveConst.PROCESS_COMPLETE);
			}
		}
		data.SetTargetVal(type, val);
	}
}
