// Stand-in of the game's server: what it reads from the game's data folder (versions, prices, items, shop),
// and the files it serves from there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Server
{
	public sealed class DataFiles
	{
		public readonly string Folder;
		/// <summary>The client's inner version (xml/constants inner_version), answered to the handshake.</summary>
		public string InnerVer = "1.0.6";
		/// <summary>Adoption prices by dog type - 1 (xml/lang/adopt dog_prices).</summary>
		public int[] DogPrices = { 1500, 1700, 1650, 1800, 1600, 1600, 1600, 1600, 1600, 1600 };
		/// <summary>Attributes of each item of xml/item, by item id.</summary>
		public readonly Dictionary<string, Dictionary<string, string>> Items = new Dictionary<string, Dictionary<string, string>>();
		/// <summary>Attributes of each shop row of xml/shop, by item id.</summary>
		public readonly Dictionary<string, Dictionary<string, string>> Shop = new Dictionary<string, Dictionary<string, string>>();
		public readonly Dictionary<string, string> Constants = new Dictionary<string, string>();
		/// <summary>Total exp at which each level starts (xml/constants exp_vals, else the client's table).</summary>
		public int[] ExpVals = { 0, 20, 50, 100, 250, 500, 750, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 6000, 7000, 8000, 9000,
			10000, 11000, 12000, 14000, 18000, 24000, 32000, 42000, 54000, 68000, 84000, 102000, 122000, 144000, 166000, 188000, 210000,
			232000, 254000, 276000, 298000, 310000, 332000, 354000, 376000, 398000, 422000, 446000, 470000, 494000, 518000, 542000, 566000,
			592000, 618000, 644000, 670000, 696000, 722000, 748000, 774000, 800000, 826000, 854000, 882000, 910000, 938000, 966000, 994000,
			1022000, 1050000, 1078000, 1106000, 1136000, 1166000, 1196000, 1226000, 1256000, 1286000, 1316000 };

		public DataFiles(string folder)
		{
			Folder = folder;
			foreach (var e in Rows("xml/constants")) Constants[e.Key] = e.Value.GetValueOrDefault("val");
			if (Constants.ContainsKey("inner_version")) InnerVer = Constants["inner_version"];
			foreach (var e in Rows("xml/lang/adopt"))
				if (e.Key == "dog_prices") DogPrices = Array.ConvertAll(e.Value["val"].Split('_'), int.Parse);
			if (Constants.ContainsKey("exp_vals")) ExpVals = Array.ConvertAll(Constants["exp_vals"].Split(','), int.Parse);
			foreach (var e in Rows("xml/item")) Items[e.Value.GetValueOrDefault("item_id", "")] = e.Value;
			foreach (var e in Rows("xml/shop")) Shop[e.Value.GetValueOrDefault("item_id", "")] = e.Value;
		}

		/// <summary>src/Assets/Resources above the program or the current folder.</summary>
		public static string FindFolder()
		{
			foreach (var start in new[] { AppContext.BaseDirectory, Environment.CurrentDirectory })
				for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string f = Path.Combine(d.FullName, "src", "Assets", "Resources");
					if (Directory.Exists(f)) return f;
				}
			return null;
		}

		/// <summary>The children of a data file's root: element name and attributes.</summary>
		public List<KeyValuePair<string, Dictionary<string, string>>> Rows(string res) => Elements(res)
			.Select(n => new KeyValuePair<string, Dictionary<string, string>>(n.Name, n.Attributes.Cast<XmlAttribute>().ToDictionary(x => x.Name, x => x.Value))).ToList();

		public int Const(string name, int dflt)
		{
			int v;
			return Constants.TryGetValue(name, out string s) && int.TryParse(s, out v) ? v : dflt;
		}
		public int[] Consts(string name, int[] dflt) => Constants.TryGetValue(name, out string s) ? Array.ConvertAll(s.Split(','), int.Parse) : dflt;

		/// <summary>The VIP level of a VIP value (vip_vals).</summary>
		public int VipLevel(int val)
		{
			var vals = Consts("vip_vals", new[] { 0, 600, 1200, 3800, 8000, 20000, 45000 });
			for (int i = vals.Length - 1; i >= 0; i--)
				if (val >= vals[i]) return i;
			return 0;
		}

		public int Level(int exp)
		{
			for (int i = ExpVals.Length - 1; i >= 0; i--)
				if (exp >= ExpVals[i]) return i + 1;
			return 1;
		}

		/// <summary>A row of a data file by its id attribute, numbers only (e.g. a settle prototype's time, val, cost).</summary>
		public Dictionary<string, int> Row(string res, string id)
		{
			foreach (var e in Rows(res))
				if (e.Value.GetValueOrDefault("id") == id)
				{
					var d = new Dictionary<string, int>();
					foreach (var a in e.Value) if (int.TryParse(a.Value, out int v)) d[a.Key] = v;
					return d;
				}
			return null;
		}
		public Dictionary<string, int> Settle(int type) => Row("xml/lang/settle_prototype", type.ToString());

		/// <summary>Goods of the shop on sale that are in xml/item and whose id passes the filter, cheapest first.</summary>
		public IEnumerable<string> Cheapest(Func<string, bool> filter) => Shop.Values
			.Where(s => s.GetValueOrDefault("is_sale", "1") == "1" && Items.ContainsKey(s.GetValueOrDefault("item_id", "")) && filter(s["item_id"]))
			.OrderBy(s => int.TryParse(s.GetValueOrDefault("price"), out int v) ? v : 0).Select(s => s["item_id"]);

		public int Price(string id) => Shop.TryGetValue(id, out var s) && int.TryParse(s.GetValueOrDefault("price"), out int v) ? v : 0;
		public bool IsCash(string id) => Shop.TryGetValue(id, out var s) && s.GetValueOrDefault("is_cash") == "1";

		/// <summary>What the shop pays back for an item (sale_game_price / sale_rmb_price: consumables, others), in bones when cash.</summary>
		public int SalePrice(string id, out bool cash)
		{
			cash = IsCash(id);
			int t = GameServer.TypeOf(id);
			return (cash ? Consts("sale_rmb_price", new[] { 10, 10 }) : Consts("sale_game_price", new[] { 10, 10 }))[t == 0x30000000 || t == 0x20000000 ? 0 : 1];
		}

		/// <summary>The renewal price of an expired item: renew_per of its price.</summary>
		public int RenewPrice(string id) => (int)((Constants.TryGetValue("renew_per", out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0.8f) * Price(id));

		/// <summary>The elements under a data file's root.</summary>
		public IEnumerable<XmlElement> Elements(string res)
		{
			string path = Folder == null ? null : Path.Combine(Folder, res + ".xml");
			if (path == null || !File.Exists(path)) yield break;
			var doc = new XmlDocument();
			doc.Load(path);
			foreach (XmlNode n in doc.DocumentElement.ChildNodes)
				if (n is XmlElement) yield return (XmlElement)n;
		}

		/// <summary>The power an interaction (xml/inter: type, id, power) costs.</summary>
		public int InterPower(int type, int id)
		{
			foreach (var e in Elements("xml/inter"))
				if (e.GetAttribute("type") == type.ToString() && e.GetAttribute("id") == id.ToString() && int.TryParse(e.GetAttribute("power"), out int p)) return p;
			return 0;
		}

		public int ItemVal(string id, string attr)
		{
			Dictionary<string, string> a;
			int v;
			return Items.TryGetValue(id, out a) && int.TryParse(a.GetValueOrDefault(attr), out v) ? v : 0;
		}

		/// <summary>
		/// A download: down/root_&lt;ver&gt;.xml is the data folder's xml/root (an empty root when there is none); other paths,
		/// less a down/ or res/android/ prefix, are files of the data folder (also with the root's first element stripped).
		/// </summary>
		public byte[] Download(string path)
		{
			foreach (var pre in new[] { "down/", "res/android/" })
				if (path.StartsWith(pre)) path = path.Substring(pre.Length);
			bool root = path.StartsWith("root_") && path.EndsWith(".xml");
			if (root) path = "xml/root.xml";
			int slash = path.IndexOf('/');
			foreach (var p in new[] { path, slash > 0 ? path.Substring(slash + 1) : path })
			{
				string f = Folder == null ? null : Path.GetFullPath(Path.Combine(Folder, p));
				if (f != null && f.StartsWith(Path.GetFullPath(Folder)) && File.Exists(f)) return File.ReadAllBytes(f);
			}
			return root ? Encoding.UTF8.GetBytes("<root/>") : null;
		}
	}
}
