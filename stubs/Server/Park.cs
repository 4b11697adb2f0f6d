// Stand-in of the game's server: the park street and beauty street, visits, friends and the blacklist, chests,
// dog interactions, gifts, news messages and the leaderboards.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
	public sealed partial class GameServer
	{
		const int FriendPage = 20, RankPage = 10;

		void AddPark()
		{
			On("u", User);
			On("cs", r =>
			{
				// u: the plate of the house the chest stands at
				var owner = r.St.Players.Find(p => p.Plate.ToString() == r.S("u"));
				int cost = r.Data.Const("use_power_chest", 1);
				if (owner == null || owner.ChestId != r.S("uuid")) { r.Fail(); r["rt"] = "2"; return; }
				if (r.U.Power < cost) { r.Fail(); r["rt"] = "1"; return; }
				r.U.Power -= cost;
				owner.ChestId = null;
				owner.ChestTime = DateTime.Now;
				var goods = r.Data.Cheapest(s => TypeOf(s) == 0x30000000 || TypeOf(s) == 0x20000000).ToList();
				int t = goods.Count > 0 ? rnd.Next(1, 5) : rnd.Next(2, 5), gm = 10 * rnd.Next(1, 11), bone = rnd.Next(1, 3);
				r["t"] = t;
				if (t == 1)
				{
					var it = r.U.Give(goods[rnd.Next(goods.Count)]);
					r["cd"] = new Dictionary<string, object> { [it.Id] = it.Idx };
				}
				if (t == 2 || t == 4) r.U.Gm += gm;
				if (t == 3 || t == 4) r.U.Rmb += bone;
				r["v"] = t == 2 ? gm.ToString() : t == 3 ? bone.ToString() : gm + "," + bone;
				Achieve(r, 16, 1);
			});
			On("i", Inter);
			On("g", Gift);
			On("m", r =>
			{
				var p = r.St.Get(r.S("u")) ?? r.U;
				switch (r.Cmd)
				{
					case "2":
					{
						// t: message type; gt 1 all, 2 newer than st, 3 older than st
						int t = r.I("t");
						// the newest feeds (gt 2) bring the pushed kinds too: a notice (8), an alert (7), a baby's question (10)
						var list = p.News.Where(n => n.Type == t || t == 5 && (n.Type == 12 || r.S("gt") == "2" && (n.Type == 7 || n.Type == 8 || n.Type == 10))).ToList();
						DateTime st = ParseTime(r.S("st"));
						if (r.S("gt") == "2") list = list.Where(n => n.Time > st).ToList();
						if (r.S("gt") == "3" && r.S("st").Length > 0) list = list.Where(n => n.Time < st).ToList();
						r["msd"] = list.OrderByDescending(n => n.Time).Take(RankPage).Select(n => n.Data(r.St)).ToList();
						// the time the client sends back as st: to the tick, so that a message of this second is not sent again
						r["st"] = DateTime.Now.ToString("o");
						if (p != r.U) break;
						// the player's own poll carries his money (read with a money message: 10057, 10009, 90001) and the dog a
						// medicine healed (read with 10053)
						r["md"] = p.Money();
						if (p.Drugged != null && list.Exists(n => n.MsgId == "10053"))
						{
							r["use_drug"] = "2";
							r["dd"] = p.Drugged.Data();
							p.Drugged = null;
						}
						break;
					}
					case "5":
						// a message alerted (the request from f with params p) is read: it stays in the news as a feed
						foreach (var n in r.U.News.Where(n => n.From == r.S("f") && n.Param == r.T("p") && n.Type != 5)) n.Type = 5;
						break;
				}
			});
			On("phb", Ranks);
		}

		static DateTime ParseTime(string s) => DateTime.TryParse(s, out DateTime t) ? t : DateTime.MinValue;

		/// <summary>Leaves a news message (msg_prop id, params joined by commas) for a player.</summary>
		internal static void Post(Player to, Player from, int type, string msgId, string param)
		{
			to.News.Add(new News { From = from?.Id, Type = type, MsgId = msgId, Param = param, Time = DateTime.Now });
		}

		/// <summary>A player as the park shows a house: plate, player, main dog, house items, chest, beauty entry.</summary>
		internal static Dictionary<string, object> Card(Player p, ServerState st)
		{
			var d = p.Base();
			var dog = p.Dog(p.MainDog);
			d["p_n"] = p.Plate;
			d["lvl"] = p.Level;
			d["pp"] = p.Visits;
			d["love"] = p.Love;
			d["vipv"] = p.VipVal;
			d["bd_park"] = p.Bag.Where(i => IsHouse(i.Id)).Select(i => i.Data()).ToList();
			if (dog != null)
			{
				d["di"] = dog.Id; d["name"] = B64(dog.Name); d["s"] = dog.Sex; d["t"] = dog.Type;
			}
			if (p.ChestId == null && (DateTime.Now - p.ChestTime).TotalMinutes >= 30) p.ChestId = Guid.NewGuid().ToString("N");
			d["c"] = p.ChestId != null ? 1 : 0;
			d["uuid"] = p.ChestId ?? "";
			int b = st.Beauty.FindIndex(e => e.Owner == p.Id);
			if (b >= 0)
			{
				var e = st.Beauty[b];
				var bd = p.Dog(e.Dog);
				d["btd"] = new Dictionary<string, object> { ["num"] = b + 1, ["t"] = e.Tickets, ["uid"] = p.Id, ["did"] = e.Dog, ["c"] = "" };
				if (bd != null) d["dd"] = bd.Data();
			}
			return d;
		}

		void User(Req r)
		{
			var u = r.U;
			var t = r.St.Get(r.S("i"));
			switch (r.Cmd)
			{
				case "1":
					if (t == null) { r.Fail(); return; }
					if (r.S("vr") == "1" || r.S("vr") == "True")
					{
						if (t != u)
						{
							t.Visits++;
							Post(t, u, 5, "10003", u.Nick);
						}
					}
					r["d"] = t.Base();
					r["upda"] = r.St.Props(t);
					r["dd"] = t.Dogs.Where(d => d.Store == 0).Select(d => d.Data()).ToList();
					r["bd"] = t.Bag.Select(i => i.Data()).ToList();
					r["dcared"] = r.St.Players.SelectMany(x => x.Dogs).Where(d => d.CaredBy == t.Id && d.CareEnd > DateTime.Now).Select(d => d.Data()).ToList();
					r["black"] = t.Black.Contains(u.Id) ? "1" : "0";
					if (r.St.ClanOf(t) != null) r["familyListData"] = new Dictionary<string, object> { ["name"] = r.St.ClanOf(t).Name };
					break;
				case "2":
				case "23":
				{
					var ids = (r.Cmd == "2" ? u.Friends : u.Black).ToList();
					int page = Math.Max(1, r.I("rc"));
					r["d"] = ids.Skip((page - 1) * FriendPage).Take(FriendPage).Select(r.St.Get).Where(x => x != null).Select(x => Card(x, r.St)).ToList();
					// the friends achievement goes with the friends' list, whose handler reads awards
					if (r.Cmd == "2") Achieve(r, 15, u.Friends.Count, true);
					// rm "0" for a page with friends, after which the client asks the next and lays out its strip; "1" for none
					if (ids.Count <= (page - 1) * FriendPage) r.Fail("1");
					break;
				}
				case "4":
					u.RealName = r.T("rn"); u.Sign = r.T("s"); u.Address = r.T("a"); u.Birthday = r.S("b");
					if (r.T("n").Length > 0) u.Nick = r.T("n");
					if (r.S("us") == "1" || r.S("us") == "2") u.Sex = r.S("us");
					if (r.Has("img")) u.Img = r.S("img");
					break;
				case "5":
				case "10":
					if (t == null || t == u) { r.Fail(); return; }
					u.Friends.Add(t.Id);
					u.Black.Remove(t.Id);
					if (r.Cmd == "10") t.Friends.Add(u.Id);
					else if (!t.Friends.Contains(u.Id)) Post(t, u, 5, "10099", u.Nick);
					r["d"] = Card(t, r.St);
					break;
				case "6":
				case "13":
				case "26":
					// an uploaded picture: the head (6), a photo frame's picture (13: item_p of item_id_item_idx), the family's (26)
					if (r.File == null) { r.Fail(); return; }
					string name = r.Cmd == "6" ? (u.Img.Length > 0 ? u.Img : u.Id + "_head.jpg") : r.Cmd == "26" ? (r.St.ClanOf(u)?.Id ?? 0) + ".jpg" : r.S("item_p");
					r.St.Files[name] = r.File;
					var frame = u.Find(r.S("item_id") + "_" + r.S("item_idx"));
					if (frame != null) frame.Pos = r.S("p");
					break;
				case "7":
					r["d"] = r.S("pis").Split('_', ',').Select(r.St.Get).Where(x => x != null && u.Friends.Contains(x.Id)).Select(x => Card(x, r.St)).ToList();
					break;
				case "8":
					u.Friends.Remove(r.S("i"));
					break;
				case "9":
					if (t == null) { r.Fail(); return; }
					var info = Card(t, r.St);
					r["d"] = new List<object> { info };
					break;
				case "11":
				case "15":
					if (t == null) { r.Fail(); return; }
					r["d"] = Card(t, r.St);
					break;
				case "12":
				case "19":
					Street(r, r.Cmd == "12");
					break;
				case "14":
				{
					// move into the house with plate i when it is free
					int plate = r.I("i");
					var owner = r.St.Players.Find(x => x.Plate == plate && x != u);
					if (plate <= 0 || owner != null)
					{
						r.Fail();
						if (owner != null) r["d"] = Card(owner, r.St);
						return;
					}
					u.Plate = plate;
					r["d"] = Card(u, r.St);
					break;
				}
				case "16":
					r["d"] = r.S("f_live").Split('_').Select(r.St.Get).Where(x => x != null).ToDictionary(x => x.Id, x => (object)x.LastSeen);
					break;
				case "17":
					u.CareType = r.I("c_swit");
					break;
				case "18":
				{
					// care for a friend's dog (i: its key) twelve hours for care_rmb bones; c_off / c_all stop, c_o_o takes one's own back
					string key = r.S("i");
					int cut = key.LastIndexOf('_');
					var owner = cut > 0 ? r.St.Get(key.Substring(0, cut)) : null;
					var dog = owner?.Dog(int.TryParse(key.Substring(cut + 1), out int di) ? di : -1);
					switch (r.S("c_dog"))
					{
						case "c_on":
							if (dog == null || owner == u || dog.CaredBy != null || !owner.Friends.Contains(u.Id) && owner.CareType != 3) { r.Fail(); return; }
							if (!r.Pay(0, r.Data.Const("care_rmb", 5))) return;
							dog.CaredBy = u.Id;
							dog.CarerName = u.Nick;
							dog.CareEnd = DateTime.Now.AddHours(12);
							break;
						case "c_all":
							foreach (var d in r.St.Players.SelectMany(p => p.Dogs).Where(d => d.CaredBy == u.Id)) d.CaredBy = null;
							break;
						default:
							if (dog == null || dog.CaredBy != u.Id && owner != u) { r.Fail(); return; }
							dog.CaredBy = null;
							break;
					}
					r["md"] = u.Money();
					break;
				}
				case "20":
				case "22":
				{
					// a vote for a beauty street entry (b_n); 22 buys the ticket with two bones
					int n = r.I("b_n");
					if (n < 1 || n > r.St.Beauty.Count) { r.Fail(); return; }
					// a second vote for the same entry is refused before it costs a ticket or bones
					var e = r.St.Beauty[n - 1];
					if (e.Voters.Contains(u.Id)) { r.Fail(); r["rt"] = "2"; return; }
					if (r.Cmd == "22" ? !r.Pay(0, 2) : u.BeautyCnt <= 0) { r.Fail(); return; }
					if (r.Cmd == "20") u.BeautyCnt--;
					e.Voters.Add(u.Id);
					e.Tickets++;
					r.St.Beauty.Sort((a, b) => b.Tickets.CompareTo(a.Tickets));
					r["b_t"] = e.Tickets;
					r["md"] = u.Money();
					break;
				}
				case "21":
				{
					// enter a dog in beauty street for twenty bones
					var dog = u.Dog(r.I("di"));
					int at = r.St.Beauty.FindIndex(e => e.Owner == u.Id);
					if (dog == null) { r.Fail(); return; }
					if (at >= 0) { r.Fail(); r["rt"] = "1"; r["od"] = r.St.Beauty[at].Dog; return; }
					if (!r.Pay(0, 20)) return;
					u.Gm += r.Data.Const("buty_vote_coin", 0);
					r.St.Beauty.Add(new BeautyEntry { Owner = u.Id, Dog = dog.Id });
					r["num"] = r.St.Beauty.Count;
					break;
				}
				case "24":
					if (t == null || t == u) { r.Fail(); return; }
					u.Black.Add(t.Id);
					u.Friends.Remove(t.Id);
					r["d"] = Card(t, r.St);
					break;
				case "25":
					if (t == null) { r.Fail(); return; }
					u.Black.Remove(t.Id);
					r["d"] = Card(t, r.St);
					break;
				default: r.Fail(); break;
			}
		}

		// a page of the park street (plates) or of beauty street (entries) from i on: nt nc centre, np before, nn after;
		// rm "0" while there is more that way, else dir l / r / lr says which ends were reached
		void Street(Req r, bool park)
		{
			int len = r.Data.Const(park ? "park_nb_req_len" : "park_py_req_len", 20), from = r.I("i"), to = from + len - 1;
			var all = park ? r.St.Players.Where(p => p.Plate > 0).Select(p => (n: p.Plate, p)).ToList()
				: r.St.Beauty.Select((e, k) => (n: k + 1, p: r.St.Get(e.Owner))).ToList();
			r["d"] = all.Where(x => x.n >= from && x.n <= to).OrderBy(x => x.n).Select(x => Card(x.p, r.St)).ToList();
			bool left = !all.Any(x => x.n < from), right = !all.Any(x => x.n > to);
			string nt = r.S("nt");
			if (nt == "nc" ? left || right : nt == "np" ? left : right)
			{
				r.Fail("1");
				r["dir"] = left && right ? "lr" : left ? "l" : "r";
			}
			r["idi"] = all.Count > 0 ? all.Min(x => x.n) : from;
			r["idm"] = all.Count > 0 ? all.Max(x => x.n) : from;
			if (!park) r["bty_t"] = "1";
		}

		// interactions between my dog di and the dog tdi of player tu
		void Inter(Req r)
		{
			var u = r.U;
			var t = r.St.Get(r.S("tu"));
			Bond b = null;
			if (t != null) b = Bond(r.St, u, r.I("di"), t, r.I("tdi"));
			switch (r.Cmd)
			{
				case "2":
				{
					if (b == null) { r.Fail(); return; }
					// ru 2: the client still gathers the first points itself
					if (r.S("ru") != "2") b.Val += r.I("v");
					r["im"] = b.From == u.Id ? "1" : "2";
					r["v"] = b.Val;
					u.Power = Math.Max(0, u.Power - r.Data.InterPower(r.I("it"), r.I("ii")));
					var d = u.Dog(r.I("di"));
					d.Hunger = Math.Max(0, d.Hunger - 10); d.Water = Math.Max(0, d.Water - 10); d.Clean = Math.Max(0, d.Clean - 20);
					if (r.Has("mi")) Post(t, u, 5, r.S("mi"), r.T("mp"));
					break;
				}
				case "4":
					if (b == null) { r.Fail(); return; }
					b.Opt = "1";
					r["v"] = b.Val;
					r["oc"] = b.Opt;
					break;
				case "9":
					if (t == null) { r.Fail(); return; }
					r["iad"] = r.St.Bonds.Where(x => x.Has(u.Id) && x.Has(t.Id)).Select(x => x.Data(u.Id, r.St)).ToList();
					break;
				case "100":
				case "101":
				case "102":
					// a pairing asked, accepted or refused
					if (b == null) { r.Fail(); return; }
					b.Baby = r.Cmd == "100" ? (b.From == u.Id ? 2 : 3) : r.Cmd == "101" ? 6 : 1;
					// accepted, the two dogs are partners
					var (x, y) = (r.St.Get(b.From)?.Dog(b.Dog), r.St.Get(b.To)?.Dog(b.ToDog));
					if (r.Cmd == "101" && x != null && y != null) (x.Partner, y.Partner) = (y, x);
					// the other side is told (10121 the request, 10122 the answer): the asker's nick, his dog, the dog asked, the state
					Post(t, u, 10, r.Cmd == "100" ? "10121" : "10122", string.Join("|", u.Nick, r.S("di"), r.S("tdi"), b.Baby));
					break;
				case "103":
				case "105":
				{
					if (b == null) { r.Fail(); return; }
					var mine = u.Dog(r.I("di"));
					var theirs = t.Dog(r.I("tdi"));
					if (mine == null || theirs == null) { r.Fail(); return; }
					if (mine.Sex == theirs.Sex) { r.Fail(); r["rt"] = "2"; return; }
					if (b.Xo >= 5) { r.Fail(); r["rt"] = "3"; r["xc"] = b.Xo; return; }
					b.Xo++;
					if (b.BabyDue != default(DateTime)) { r.Fail(); r["rt"] = "6"; return; }
					// the chance is the bond's rate (%), raised by admiring
					if (r.Cmd == "103" && rnd.Next(100) < Math.Max(5, b.Rate))
					{
						b.Baby = 8;
						b.BabyDue = (mine.Sex == 2 ? mine : theirs).BabyDue = DateTime.Now.AddDays(3);
						b.PuppySex = rnd.Next(1, 3);
					}
					r["bb"] = b.Baby;
					break;
				}
				case "104":
				{
					// the puppies (babies) of the player or of this pair
					var list = r.St.Bonds.Where(x => x.BabyDue != default(DateTime) && x.Has(u.Id) && (t == null || x.Has(t.Id)));
					r["bbd"] = list.Select(x => x.Puppy(r.St)).ToList();
					break;
				}
				case "106":
					if (b == null || !r.Pay(0, 1)) return;
					b.Rate = Math.Min(100, Math.Max(5, b.Rate) + 10);
					r["rate"] = b.Rate;
					r["rmb"] = u.Rmb;
					break;
				default:
					// 1, 3, 5, 7: the interactions of the player's dogs
					r["iad"] = r.St.Bonds.Where(x => x.Has(u.Id)).Select(x => x.Data(u.Id, r.St)).ToList();
					break;
			}
		}

		static Bond Bond(ServerState st, Player u, int di, Player t, int tdi)
		{
			if (u.Dog(di) == null || t.Dog(tdi) == null) return null;
			var b = st.Bonds.Find(x => x.From == u.Id && x.Dog == di && x.To == t.Id && x.ToDog == tdi || x.From == t.Id && x.Dog == tdi && x.To == u.Id && x.ToDog == di);
			if (b == null) st.Bonds.Add(b = new Bond { From = u.Id, Dog = di, To = t.Id, ToDog = tdi });
			return b;
		}

		// gifts: 2 (10, 11 with an interaction) sends shop good i to player u, paid for; the receiver opens (3), accepts (6),
		// refuses (7, back to the sender) or thanks (4, 8)
		void Gift(Req r)
		{
			var u = r.U;
			var g = r.St.Gifts.Find(x => x.Id == r.S("uuid"));
			switch (r.Cmd)
			{
				case "1":
				{
					var p = r.St.Get(r.S("u")) ?? u;
					var list = r.St.Gifts.Where(x => x.To == p.Id);
					DateTime since = ParseTime(r.S("g_c"));
					if (r.S("gt") == "2") list = list.Where(x => x.Time > since);
					if (r.S("gt") == "3" && r.S("g_c").Length > 0) list = list.Where(x => x.Time < since);
					var page = list.OrderByDescending(x => x.Time).Take(RankPage).ToList();
					r["gd"] = page.Select(x => x.Data(r.St)).ToList();
					r["d"] = page.Select(x => r.St.Get(x.From)).Where(x => x != null).Distinct().ToDictionary(x => x.Id, x => (object)Card(x, r.St));
					break;
				}
				case "2":
				case "10":
				case "11":
				{
					var to = r.St.Get(r.S("u"));
					string item = r.S("i");
					if (to == null || to == u || !r.Data.Shop.ContainsKey(item)) { r.Fail(); r["rt"] = "1"; return; }
					int price = r.Data.Price(item);
					if (!(r.Data.IsCash(item) ? r.Pay(0, price) : r.Pay(price, 0))) return;
					r.St.Gifts.Add(new Gift { Id = Guid.NewGuid().ToString("N"), From = u.Id, To = to.Id, Item = item, Msg = r.T("sm"), Time = DateTime.Now, State = r.Cmd == "2" ? 1 : r.I("cmd"), Dog = r.Cmd == "2" ? 0 : r.I("di"), ToDog = r.I("tdi") });
					if (r.Cmd != "2")
					{
						var b = Bond(r.St, u, r.I("di"), to, r.I("tdi"));
						if (b != null) b.Opt = r.Cmd == "10" ? "2" : "5";
					}
					Achieve(r, 3, 1);
					r["gm"] = u.Gm;
					r["rmb"] = u.Rmb;
					break;
				}
				case "3":
				case "6":
				{
					// an interaction's gift is opened (3) first, and its good is the receiver's when it is accepted (6)
					if (g == null || g.To != u.Id || g.State != 1 && g.State < 10 && !(r.Cmd == "6" && g.State == 6)) { r.Fail(); return; }
					bool req = g.State != 1;
					g.State = g.State == 1 ? 2 : 6;
					if (!req || r.Cmd == "6")
					{
						var it = u.Give(g.Item);
						r["i"] = it.Id;
						r["idx"] = it.Idx;
					}
					r["md"] = u.Money();
					if (r.Cmd == "6")
					{
						var from = r.St.Get(g.From);
						var b = from == null ? null : r.St.Bonds.Find(x => x.Has(u.Id) && x.Has(from.Id));
						if (b != null) b.Opt = b.Opt == "2" || b.Opt == "3" ? "4" : "7";
						r["oc"] = b?.Opt ?? "1";
					}
					break;
				}
				case "7":
				{
					if (g == null || g.To != u.Id || g.State != 1 && g.State != 6 && g.State < 10) { r.Fail(); return; }
					g.State = 3;
					var from = r.St.Get(g.From);
					from?.Give(g.Item);
					break;
				}
				case "4":
				{
					// a thank-you card back to the giver, with a message
					if (g == null || g.To != u.Id) { r.Fail(); return; }
					g.State = 3;
					r.St.Gifts.Add(new Gift { Id = Guid.NewGuid().ToString("N"), From = u.Id, To = g.From, Item = g.Item, Msg = r.T("sm"), Time = DateTime.Now, State = 4 });
					break;
				}
				case "5":
				case "8":
					// a card or an interaction gift read
					if (g == null || g.To != u.Id) { r.Fail(); return; }
					g.State = r.Cmd == "5" ? 5 : 8;
					break;
				case "9":
				{
					var to = r.St.Get(r.S("u"));
					var b = to == null ? null : Bond(r.St, u, r.I("di"), to, r.I("tdi"));
					if (b == null) { r.Fail(); return; }
					b.Opt = b.Opt == "5" || b.Opt == "6" ? "4" : "1";
					break;
				}
				default: r.Fail(); break;
			}
		}

		// leaderboards: cmd = 0 level, 1 coins, 2 popularity, 3 love, 4 family, 5 beauty cups, 6 beauty street; page p
		void Ranks(Req r)
		{
			int type = r.I("cmd"), page = r.I("p");
			if (type == 8)
			{
				r.U.BeautyCups += r.I("beauty_cup_num");
				return;
			}
			if (type == 6)
			{
				var rows = r.St.Beauty.Select((e, k) => new Dictionary<string, object>
				{
					["uid"] = e.Owner, ["n"] = B64(r.St.Get(e.Owner)?.Nick), ["o"] = k + 1, ["num"] = k + 1, ["t"] = e.Tickets
				}).ToList();
				r["dphb"] = rows.Skip(page * RankPage).Take(RankPage).ToList();
				var mine = rows.Find(x => (string)x["uid"] == r.U.Id);
				if (mine != null) r["mphb"] = mine;
				return;
			}
			Func<Player, long> val = type == 0 ? p => p.Exp : type == 1 ? p => p.Gm : type == 2 ? p => p.Visits : type == 3 ? p => p.Love
				: type == 4 ? p => r.St.ClanOf(p)?.Points ?? 0 : (Func<Player, long>)(p => p.BeautyCups);
			var order = r.St.Players.OrderByDescending(val).ThenBy(p => p.Id).ToList();
			Func<Player, int, Dictionary<string, object>> row = (p, k) => new Dictionary<string, object>
			{
				["u"] = p.Id, ["id"] = p.Id, ["pn"] = p.Plate, ["o"] = k + 1, ["n"] = B64(p.Nick), ["fname"] = B64(r.St.ClanOf(p)?.Name), ["v"] = type == 0 ? p.Level : val(p)
			};
			r["dphb"] = order.Skip(page * RankPage).Take(RankPage).Select(p => row(p, order.IndexOf(p))).ToList();
			r["mphb"] = row(r.U, order.IndexOf(r.U));
		}
	}
}
