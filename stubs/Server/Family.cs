// Stand-in of the game's server: families ("dog circles"): the list, creating, applying and joining, members and
// posts, donations and upgrades, storage and shop settings, the message board.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Server
{
	public sealed partial class GameServer
	{
		/// <summary>Game money a family costs; family money an upgrade from level lv costs, lv times these (the client's
		/// table, FUpgradeMgr): the family's level, its storage and shop.</summary>
		public const int ClanCost = 5000, ClanBones = 100, ClanUpgrade = 5000, PartUpgrade = 3000;
		const int Head = 100, Vice = 101, Member = 105, Applicant = 106;

		void AddFamily()
		{
			On("familylist", ClanList);
			On("familypeople", ClanPeople);
			On("familypost", r =>
			{
				var c = r.St.Clans.Find(x => x.Id == r.I("id"));
				if (c == null) { r.Fail(); return; }
				if (r.Cmd == "4")
				{
					if (c.Members.GetValueOrDefault(r.U.Id) != Head) { r.Fail(); return; }
					try
					{
						var data = JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, JsonElement>>>>(r.S("familyPostData"));
						foreach (var p in data.GetValueOrDefault("familyPostData") ?? new List<Dictionary<string, JsonElement>>())
							if (p.TryGetValue("post", out var post) && p.TryGetValue("post_limit", out var lim)) c.Limits[int.Parse(post.ToString())] = int.Parse(lim.ToString());
					}
					catch (Exception) { r.Fail(); return; }
				}
				r["familyPostData"] = c.Limits.Select(kv => new Dictionary<string, object> { ["post"] = kv.Key, ["post_name"] = "", ["post_limit"] = kv.Value }).ToList();
			});
			On("familymsg", r =>
			{
				var c = r.St.Clans.Find(x => x.Id == r.I("id"));
				if (c == null || !c.Members.ContainsKey(r.U.Id)) { r.Fail(); return; }
				int type = r.I("type");
				var list = c.Board.Where(m => m.Type == type);
				DateTime at = ParseTime(r.S("g_c"));
				switch (r.Cmd)
				{
					case "2":
						c.Board.Add(new News { From = r.U.Id, Type = type, Param = r.S("content"), Time = DateTime.Now });
						return;
					case "1":
						// older than g_c (all when empty), twenty a page
						var old = list.Where(m => r.S("g_c").Length == 0 || m.Time < at).OrderByDescending(m => m.Time).Take(20).ToList();
						r["familyMsgData"] = old.Select(m => BoardRow(r.St, m)).ToList();
						r["g_c"] = BoardTime(old.Count > 0 ? old.Last().Time : at);
						return;
					case "4":
						r["familyMsgData"] = list.Where(m => m.Time > at).OrderBy(m => m.Time).Select(m => BoardRow(r.St, m)).ToList();
						return;
					default: r.Fail(); return;
				}
			});
		}

		/// <summary>A board message's time to the tick: the client asks for what is newer than the newest it holds (g_c), so a
		/// message left within the second of the last is neither repeated nor missed.</summary>
		static string BoardTime(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture);

		static Dictionary<string, object> BoardRow(ServerState st, News m)
		{
			var p = st.Get(m.From);
			return new Dictionary<string, object> { ["user_id"] = m.From, ["nick_name"] = B64(p?.Nick), ["g_c"] = BoardTime(m.Time), ["content"] = m.Param, ["type"] = m.Type, ["img_ver"] = 0 };
		}

		static Dictionary<string, object> ClanRow(ServerState st, Clan c)
		{
			var head = st.Get(c.Members.FirstOrDefault(kv => kv.Value == Head).Key);
			return new Dictionary<string, object>
			{
				["id"] = c.Id, ["img_ver"] = 0, ["name"] = c.Name, ["level"] = c.Level, ["money"] = c.Money, ["user_id"] = head?.Id ?? "", ["nick_name"] = B64(head?.Nick),
				["declaration"] = c.Declaration, ["bulletin"] = c.Bulletin, ["num"] = c.Members.Count(kv => kv.Value != Applicant), ["pming"] = st.Clans.OrderByDescending(x => x.Points).ToList().IndexOf(c) + 1,
				["shop_lvl"] = c.ShopLevel, ["store_lvl"] = c.StoreLevel, ["store_vals"] = c.StoreVals, ["shop_vals"] = c.ShopVals, ["expire_time"] = c.Expire,
				["people_cnt"] = c.Members.Count(kv => kv.Value != Applicant)
			};
		}

		static Dictionary<string, object> PersonRow(ServerState st, Clan c, string id)
		{
			var p = st.Get(id);
			return new Dictionary<string, object>
			{
				["id"] = c.Id, ["name"] = c.Name, ["contribution"] = c.Given.GetValueOrDefault(id), ["level"] = p?.Level ?? 1,
				["lineState"] = p != null && (DateTime.Now - p.LastSeen).TotalMinutes < 12 ? 1 : 0, ["user_id"] = id, ["post"] = c.Members[id], ["nikename"] = B64(p?.Nick)
			};
		}

		void ClanList(Req r)
		{
			var u = r.U;
			var c = r.St.Clans.Find(x => x.Id == r.I("id"));
			int post = c == null ? 0 : c.Members.GetValueOrDefault(u.Id);
			switch (r.Cmd)
			{
				case "1":
					if (r.Has("id")) r["familyListData"] = c == null ? new List<object>() : new List<object> { ClanRow(r.St, c) };
					else r["familyListData"] = r.St.Clans.Skip(10 * r.I("idx")).Take(10).Select(x => (object)ClanRow(r.St, x)).ToList();
					return;
				case "12":
				{
					string key = r.T("name");
					r["familyListData"] = r.St.Clans.Where(x => Text(x.Name).Contains(key)).Select(x => (object)ClanRow(r.St, x)).ToList();
					return;
				}
				case "2":
				{
					if (r.St.ClanOf(u) != null && r.St.ClanOf(u).Members[u.Id] != Applicant) { r.Fail(); return; }
					if (r.St.Clans.Any(x => Text(x.Name) == r.T("name")) || r.T("name").Length == 0) { r.Fail(); r["ret_type"] = "2"; return; }
					if (!r.Pay(ClanCost, ClanBones)) return;
					MoneyNews(u, -ClanCost);
					r.St.ClanOf(u)?.Members.Remove(u.Id);
					c = new Clan { Id = r.St.NextLot++, Name = r.S("name"), Expire = DateTime.Now.AddDays(30) };
					c.Members[u.Id] = Head;
					r.St.Clans.Add(c);
					r["familyListData"] = ClanRow(r.St, c);
					return;
				}
			}
			if (c == null || post == 0 || post == Applicant) { r.Fail(); return; }
			switch (r.Cmd)
			{
				case "3":
					if (post != Head) { r.Fail(); return; }
					r.St.Clans.Remove(c);
					foreach (var s in r.St.Stores.Where(s => s.Family == c.Id)) s.Family = 0;
					break;
				case "6":
				case "7":
				case "16":
					if (post > Vice) { r.Fail(); return; }
					if (r.Cmd == "6") c.Declaration = r.S("declaration");
					else if (r.Cmd == "7") c.Bulletin = r.S("bulletin");
					else c.Name = r.S("name");
					break;
				case "8":
				{
					// a donation in bones: family money, the giver's contribution, a month more for the family
					int money = r.I("money");
					if (money <= 0 || !r.Pay(0, money)) return;
					c.Money += money;
					c.Points += money;
					c.Given[u.Id] = c.Given.GetValueOrDefault(u.Id) + money;
					c.Expire = (c.Expire > DateTime.Now ? c.Expire : DateTime.Now).AddDays(money);
					r["familyListData"] = new Dictionary<string, object> { ["money"] = c.Money, ["expire_time"] = c.Expire };
					break;
				}
				case "9":
				case "10":
				case "11":
				{
					if (post > Vice) { r.Fail(); return; }
					int lv = r.Cmd == "9" ? c.Level : r.Cmd == "10" ? c.StoreLevel : c.ShopLevel, cost = (r.Cmd == "9" ? ClanUpgrade : PartUpgrade) * lv;
					if (c.Money < cost) { r.Fail(); return; }
					c.Money -= cost;
					if (r.Cmd == "9") c.Level++;
					else if (r.Cmd == "10") c.StoreLevel++;
					else c.ShopLevel++;
					r["familyListData"] = new Dictionary<string, object> { ["money"] = c.Money };
					break;
				}
				case "13":
					c.StoreVals = r.S("store_vals");
					break;
				case "14":
					c.ShopVals = r.S("shop_vals");
					break;
				case "15":
				{
					var to = r.St.Get(r.S("t_user_id"));
					if (post != Head || to == null || !c.Members.ContainsKey(to.Id) || c.Members[to.Id] == Applicant) { r.Fail(); r["ret_type"] = "7"; return; }
					c.Members[to.Id] = Head;
					c.Members[u.Id] = Member;
					r["nick_name"] = B64(to.Nick);
					break;
				}
				default: r.Fail(); break;
			}
		}

		void ClanPeople(Req r)
		{
			var u = r.U;
			var c = r.St.Clans.Find(x => x.Id == r.I("id"));
			var t = r.St.Get(r.S("t_user_id"));
			if (c == null) { r.Fail(); return; }
			int post = c.Members.GetValueOrDefault(u.Id);
			switch (r.Cmd)
			{
				case "1":
					if (!c.Members.ContainsKey(t?.Id ?? "")) { r.Fail(); return; }
					r["familyPeopleData"] = PersonRow(r.St, c, t.Id);
					break;
				case "2":
					// an application: waits for a head or vice head
					if (r.St.ClanOf(u) != null) { r.Fail(); return; }
					c.Members[u.Id] = Applicant;
					break;
				case "3":
					// leave (oneself) or be removed
					if (t == null || !c.Members.ContainsKey(t.Id) || t != u && post > Vice || t == u && post == Head && c.Members.Count > 1) { r.Fail(); return; }
					c.Members.Remove(t.Id);
					if (c.Members.Count == 0) r.St.Clans.Remove(c);
					break;
				case "4":
				case "7":
					r["familyPeopleData"] = c.Members.Where(kv => (kv.Value == Applicant) == (r.Cmd == "7")).Select(kv => (object)PersonRow(r.St, c, kv.Key)).ToList();
					break;
				case "5":
				case "6":
				case "9":
				{
					// agree to an application, fire a member, refuse an application
					if (post > Vice || t == null || !c.Members.ContainsKey(t.Id) || (c.Members[t.Id] == Applicant) != (r.Cmd != "6") || c.Members[t.Id] <= post) { r.Fail(); return; }
					if (r.Cmd == "5") c.Members[t.Id] = Member;
					else c.Members.Remove(t.Id);
					break;
				}
				case "8":
				{
					int to = r.I("post");
					if (post > Vice || t == null || !c.Members.ContainsKey(t.Id) || to <= post || to > Member || c.Members[t.Id] <= post) { r.Fail(); return; }
					c.Members[t.Id] = to;
					break;
				}
				default: r.Fail(); break;
			}
		}

		static string Text(string b64)
		{
			try { return System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(b64 ?? "")); }
			catch (FormatException) { return b64; }
		}
	}
}
