/*
 * Holds process-wide platform state. The IPlat instance is chosen once from the handshake platform
 * code, reused until LogoutGC clears it, and falls back to the base IPlat for unknown codes. The
 * feed table is rebuilt whenever XML is assigned to the xml property. Feeds are read through
 * FeedDict, whose indexer gives null instead of throwing; IPlat.PublishFeed relies on that.
 */
using System.Collections.Generic;
using System.Xml;
using Fp = ProtocolConstants.MsgCmdData;

/// <summary>
/// 平台的入口：当前平台 IPlat（按握手的平台号 fp 选定）和新鲜事配置 feedDict（xml/lang/feed）
/// </summary>
public class IPlatform
{
	public class Feed
	{
		public string Name;
		public string Description;
		public string Caption;
		public string Action_name;
		public string Message;		// 内容，{0}… 处填参数
		public string Image;		// 图片地址，{0}… 处填参数
		public bool IsOpenDialog;	// 用网页的新鲜事对话框发
	}

	// 查不到的 id 得到 null
	public class FeedDict : Dictionary<string, Feed>
	{
		/// <summary>
		/// Hides the base indexer only when the object is used as a FeedDict; through a plain
		/// Dictionary reference a missing key still throws.
		/// </summary>
		public new Feed this[string id]
		{
			get
			{
				Feed feed = null;
				// A null id would make TryGetValue throw, so it returns null here.
				if (id != null)
				{
					TryGetValue(id, out feed);
				}
				return feed;
			}
			set { base[id] = value; }
		}
	}

	public static FeedDict feedDict = new FeedDict();

	private static IPlat iPlat;
	public static IPlat IPlat
	{
		get
		{
			if (iPlat == null)
			{
				switch (SwithPlat.HandShake())
				{
					case Fp.FROM_PLAT_WEB_RR: iPlat = RenrenPlatform.GetInstance(); break;
					case Fp.FROM_PLAT_WEB_SINA: iPlat = SinaPlatform.GetInstance(); break;
					case Fp.FROM_PLAT_WEB_QQ: iPlat = QQPlatform.GetInstance(); break;
					case Fp.FROM_PLAT_ANDR_360: iPlat = Android360Platform.GetInstance(); break;
					case Fp.FROM_PLAT_ANDR_MINU: iPlat = AndroidMinuPlatform.GetInstance(); break;
					case Fp.FROM_PLAT_ANDR_OPPO: iPlat = new AndroidOppoPlatform(); break;
					default: iPlat = new IPlat(); break;
				}
			}
			return iPlat;
		}
	}

	// <feed><f id="get_dog" name="" description="" caption="" action_name="" message="" image="" is_open_dialog="1"/>…</feed>
	public static string xml
	{
		set
		{
			// Cleared first, so ids missing from the new XML disappear; a repeated id keeps the
			// last node.
			feedDict.Clear();
			XmlNode root = XMLFactory.ParseXML(value);
			foreach (XmlNode node in root.ChildNodes)
			{
				// Skips text and comment nodes, which are not feeds.
				if (node.NodeType != XmlNodeType.Element)
				{
					continue;
				}
				Feed feed = new Feed();
				feed.Name = Attr(node, "name");
				feed.Description = Attr(node, "description");
				feed.Caption = Attr(node, "caption");
				feed.Action_name = Attr(node, "action_name");
				feed.Message = Attr(node, "message");
				feed.Image = Attr(node, "image");
				// Only the exact string "1" turns the dialog on.
				feed.IsOpenDialog = Attr(node, "is_open_dialog") == "1";
				// Nodes without an id all share one key, so each such node overwrites the one
				// before it.
				feedDict[Attr(node, "id")] = feed;
			}
		}
	}

	private static string Attr(XmlNode node, string name)
	{
		XmlAttribute attr = node.Attributes[name];
		// Missing attributes become empty strings rather than null.
		return attr == null ? string.Empty : attr.Value;
	}

	// 注销：重新选平台，网页平台重新初始化，平台好友清空
	public static void LogoutGC()
	{
		// The next IPlat access chooses the platform again from the handshake.
		iPlat = null;
		RenrenPlatform.SubLogout();
		SinaPlatform.SubLogout();
		QQPlatform.SubLogout();
		// Replaced with an empty set, so friends from the old login are dropped.
		IPlat.PlatData = new PlatformData();
	}
}
