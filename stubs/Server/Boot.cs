// Stand-in of the game's server: handshake, login, registration, user data and the poll.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Server
{
	public sealed partial class GameServer
	{
		/// <summary>Game money a new player starts with, and the bonus a registration adds.</summary>
		public const int StartMoney = 2000, RegBonus = 100;

		void AddBoot()
		{
			On("h", r =>
			{
				r["ver"] = r.Data.InnerVer;
				r["cur_root_ver"] = r.Data.InnerVer;
				r["cdn_server_url"] = Uri.EscapeDataString(Url);
				r["show_world_msg"] = 1;
				r["now_server_time"] = DateTime.Now;
				// the limited-time recharge offers' days, empty when none runs
				r["act_limit_start"] = r.St.ActStart == default ? "" : r.St.ActStart.ToString("yyyy-MM-dd");
				r["act_limit_end"] = r.St.ActEnd == default ? "" : r.St.ActEnd.ToString("yyyy-MM-dd");
				// the holiday events: open while today is within their days
				bool ev = r.St.EventStart <= DateTime.Now && DateTime.Now <= r.St.EventEnd;
				r["act_view"] = ev && r.St.ChildrenDay ? 1 : 0;
				r["act_spring_view"] = ev && !r.St.ChildrenDay ? 1 : 0;
				r["act_start_time"] = r.St.EventStart == default ? "" : r.St.EventStart.ToString("yyyy-MM-dd HH:mm:ss");
				r["act_end_time"] = r.St.EventEnd == default ? "" : r.St.EventEnd.ToString("yyyy-MM-dd HH:mm:ss");
			});
			On("l", r =>
			{
				if (r.Cmd == "2") Register(r);
				else Login(r);
			});
			On("ud", r => UserData(r, r.U));
			On("pr", r => r.U.LastSeen = DateTime.Now);
		}

		void Login(Req r)
		{
			Player p;
			if (r.S("lt") == "1") p = r.St.Guest(r.S("uqr")) ?? NewPlayer(r.St, r.S("uqr"));
			else
			{
				p = r.St.ByAccount(r.S("u"));
				if (p == null || p.Password != r.S("p")) { r.Fail("lf"); return; }
			}
			if (p.LastLogin.Date != DateTime.Today)
			{
				// a new day: a day more, a reward draw, fresh counters
				p.LoginDays++;
				p.RwdTimes++;
				p.BeautyCnt = 3;
				p.Lotteries = p.TodayBattles = p.TodayConquers = p.TodayTowers = 0;
				p.Dogs.ForEach(d => d.Fought.Clear());
			}
			p.LastLogin = p.LastSeen = DateTime.Now;
			p.Session = Guid.NewGuid().ToString("N");
			r["ui"] = p.Id;
			r["t_r"] = p.RwdTimes;
			r["l_d"] = p.LoginDays;
			r["cookie"] = "sid=" + p.Session;
			r["login_rand"] = p.Session.Substring(0, 8);
		}

		/// <summary>The parts a new player's house in the park is built with: roof, wall, door, plate and the wall's paint, those
		/// the client shows for a house with none (User.InitDefaultHouseData).</summary>
		static readonly string[] HouseParts = { "70100602", "70200100", "70400102", "70500101", "7080000c" };

		static Player NewPlayer(ServerState st, string device)
		{
			var p = st.Add(device);
			p.Gm = StartMoney;
			// in use at their own places (h -1), as the client writes a part put on that was not moved
			foreach (var id in HouseParts) p.Give(id).Pos = "-1_0";
			return p;
		}

		// regt 0: an account; 1: a player for this device without one; 2: bind an account to this device's player
		void Register(Req r)
		{
			string u = r.S("u"), regt = r.S("regt");
			if (regt != "1" && (u.Length == 0 || r.St.ByAccount(u) != null)) { r.Fail("rf"); return; }
			if (regt == "2")
			{
				var g = r.St.Guest(r.S("uqr"));
				if (g == null) { r.Fail("rf"); return; }
				g.Account = u;
				g.Password = r.S("p");
				r.Fail("bs");
				return;
			}
			var p = NewPlayer(r.St, regt == "1" ? r.S("uqr") : null);
			if (regt != "1")
			{
				p.Account = u;
				p.Password = r.S("p");
			}
			p.Nick = r.T("n");
			p.Sex = r.S("us") == "2" ? "2" : "1";
			p.Gm += RegBonus;
			// the welcome gifts: the two cheapest game-money goods of the shop
			var gifts = r.Data.Shop.Values.Where(s => s.GetValueOrDefault("is_cash") != "1" && r.Data.Items.ContainsKey(s["item_id"]))
				.OrderBy(s => int.TryParse(s.GetValueOrDefault("price"), out int v) ? v : 0).Take(2).Select(s => s["item_id"]).ToList();
			foreach (var id in gifts) p.Give(id);
			r["i"] = p.Id;
			r["g"] = string.Join("_", gifts);
			r["r"] = RegBonus;
		}

		/// <summary>The user data reply (m ud): the player, props, dogs, babies, money, bag and house.</summary>
		static void UserData(Req r, Player p)
		{
			r["d"] = p.Base();
			r["upda"] = r.St.Props(p);
			r["bbd"] = new List<object>();
			r["dcd"] = p.DogCardData();
			r["dd"] = p.Dogs.Select(d => d.Data()).ToList();
			r["dcared"] = r.St.Players.SelectMany(x => x.Dogs).Where(d => d.CaredBy == p.Id && d.CareEnd > DateTime.Now).Select(d => d.Data()).ToList();
			r["md"] = p.Money();
			r["lt"] = p.LastLogin;
			r["bd"] = p.Bag.Where(i => !IsHouse(i.Id)).Select(i => i.Data()).ToList();
			r["bd_park"] = p.Bag.Where(i => IsHouse(i.Id)).Select(i => i.Data()).ToList();
			var c = r.St.ClanOf(p);
			if (c != null) r["familyListData"] = new Dictionary<string, object> { ["name"] = c.Name };
		}

		/// <summary>The item's type bits (id & 0x70000000; ids are hex).</summary>
		public static int TypeOf(string itemId) => long.TryParse(itemId, NumberStyles.HexNumber, null, out long n) ? (int)(n & 0x70000000) : 0;
		static bool IsHouse(string itemId) => TypeOf(itemId) == 0x70000000;
	}
}
