// Stand-in of the game's server: tasks, achievements, rewards, activities, the lucky wheel, the rainbow tree,
// mini-games, news, messages, mail and the world marquee.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Globalization;

namespace Server
{
	public sealed partial class GameServer
	{
		void AddTasks()
		{
			On("at", r =>
			{
				var u = r.U;
				// the task table (read once a request) and its daily tasks, type 9
				var tasks = r.Data.Rows("xml/lang/task").Select(e => e.Value).ToList();
				var dailies = tasks.Where(t => t.GetValueOrDefault("type") == "9");
				if (r.Cmd == "1")
				{
					r["td"] = new Dictionary<string, object>
					{
						["c"] = string.Join(",", u.TasksDone),
						// every daily task with the day it was last done (never: the first day) and its target: the client offers those
						// not done today, and tells of all done when their day is today
						["dc"] = string.Concat(dailies.Select(t =>
							"," + t["id"] + ":" + (u.DailyDone.TryGetValue(t["id"], out var day) ? day : DateTime.MinValue).ToString("yyyy-MM-dd") + ":" + t["tar_type"] + ":" + t["tar_value"]))
					};
					return;
				}
				if (r.Cmd != "3") return;
				string id = r.S("i");
				var t = tasks.FirstOrDefault(a => a.GetValueOrDefault("id") == id);
				bool daily = t != null && t.GetValueOrDefault("type") == "9";
				string pre = t?.GetValueOrDefault("pre") ?? "";
				if (t == null || pre.Length > 0 && !u.TasksDone.Contains(pre) || (daily ? u.DailyDone.TryGetValue(id, out var day) && day.Date == DateTime.Today : u.TasksDone.Contains(id))) { r.Fail(); return; }
				if (daily) u.DailyDone[id] = DateTime.Now;
				else u.TasksDone.Add(id);
				// the day's last daily task: the extra gold the client adds as it tells of all done, and the extra exp it tells of (task_daily_ext_price)
				if (daily && dailies.All(e => u.DailyDone.TryGetValue(e["id"], out var on) && on.Date == DateTime.Today))
				{
					var ext = r.Data.Consts("task_daily_ext_price", new[] { 150, 100 });
					u.Gm += ext[0];
					u.Exp += ext[1];
				}
				u.Gm += Int(t, "money");
				u.Rmb += Int(t, "rmb");
				int exp = Int(t, "exp");
				var d = u.Dog(r.I("di")) ?? u.Dog(u.MainDog);
				if (d != null) { d.Exp += exp; d.Level = r.Data.Level(d.Exp); }
				u.Exp += exp;
				u.Level = r.Data.Level(u.Exp);
				r["i"] = id;
				r["e"] = d == null ? 0 : d.Exp;
				r["exp"] = u.Exp;
				r["bd"] = t.GetValueOrDefault("item", "").Split(',').Where(r.Data.Items.ContainsKey).Select(x => u.Give(x).Data()).ToList();
			});
			On("a", r =>
			{
				var p = r.St.Get(r.S("u")) ?? r.U;
				if (r.Cmd == "2") Achieve(r, r.I("t"), r.I("val"), true);
				else r["ad"] = p.Achieves.Select(kv => new Dictionary<string, object> { ["t"] = kv.Key, ["val"] = kv.Value }).ToList();
			});
			On("rwd", r =>
			{
				// a draw of the daily reward (xml/rwd: type 1 game money, 2 bones, 3 exp, 4 item; val; rate)
				var u = r.U;
				if (u.RwdTimes <= 0) { r.Fail(); return; }
				var rows = r.Data.Rows("xml/rwd").Select(e => e.Value).ToList();
				var w = Pick(rows);
				if (w == null) { r.Fail(); return; }
				u.RwdTimes--;
				int type = Int(w, "type"), val = Int(w, "val");
				r["r_i"] = w["id"];
				if (type == 1) u.Gm += val;
				if (type == 2) u.Rmb += val;
				if (type == 3) { u.Exp += val; u.Level = r.Data.Level(u.Exp); }
				if (type == 4 && r.Data.Items.ContainsKey(w.GetValueOrDefault("val", "")))
				{
					var it = u.Give(w["val"]);
					r["i"] = it.Id; r["idx"] = it.Idx;
				}
				// RwdAction reads these as strings
				r["md"] = u.Money().ToDictionary(kv => kv.Key, kv => (object)kv.Value.ToString()); r["exp"] = u.Exp.ToString(); r["lvl"] = u.Level.ToString();
			});
			On("register", r => Sign(r, "register_data", 1));
			On("rechargeaward", r => Sign(r, "recharge_award_data", 2));
			On("timelimit_activity", r =>
			{
				var u = r.U;
				if (r.Cmd == "2")
				{
					var row = r.Data.Rows("xml/timelimit_activity").Select(e => e.Value).FirstOrDefault(a => a.GetValueOrDefault("id") == r.S("reward_id"));
					if (row == null || u.Charged < Int(row, "val") || u.Claimed.Contains("t" + row["id"])) { r.Fail(); return; }
					u.Claimed.Add("t" + row["id"]);
					var goods = row.GetValueOrDefault("item", "").Split('_');
					var bd = new Dictionary<string, object>();
					if (r.Data.Items.ContainsKey(goods[0]))
						for (int n = goods.Length > 1 && int.TryParse(goods[1], out int c) ? c : 1; n > 0; n--) { var it = u.Give(goods[0]); bd[it.Key] = it.Data(); }
					u.Rmb += Int(row, "bone");
					r["bd"] = bd;
					r["md"] = u.Money();
				}
				r["timelimit_activity_data"] = new Dictionary<string, object>
				{
					["timelimit_data_json"] = new Dictionary<string, object> { ["recharge_bones"] = u.Charged, ["reward_id"] = string.Join("_", u.Claimed.Where(x => x[0] == 't').Select(x => x.Substring(1))) }
				};
			});
			On("loty", Lottery);
			On("childrenregister", r => Candy(r));
			On("tree", Tree);
			On("game", MiniGame);
			On("sp", Sport);
			On("qq", r =>
			{
				// 1 a share (the share achievement); 2 paying through QQ's wallet is not here
				if (r.Cmd == "1") Achieve(r, 7, 1);
				else r.Fail();
			});
			On("n", Notice);
			On("em", r =>
			{
				// the message board of player tu
				var owner = r.St.Get(r.S("tu")) ?? r.U;
				switch (r.Cmd)
				{
					case "2":
						if (owner.Black.Contains(r.U.Id)) { r.Fail(); r["rt"] = "1"; return; }
						owner.Board.Add(new News { From = r.U.Id, Param = r.S("em"), Time = DateTime.Now, MsgId = Guid.NewGuid().ToString("N") });
						break;
					case "3":
						r.U.Board.RemoveAll(m => m.MsgId == r.S("uuid"));
						return;
					case "4":
						r.U.Board.Clear();
						return;
				}
				DateTime st = ParseTime(r.S("st"));
				var list = owner.Board.AsEnumerable();
				if (r.S("gt") == "2" || r.Cmd == "2") list = list.Where(m => m.Time > st);
				if (r.S("gt") == "3" && r.S("st").Length > 0) list = list.Where(m => m.Time < st);
				r["ed"] = list.OrderByDescending(m => m.Time).Take(RankPage).Select(m => new Dictionary<string, object>
				{
					["uuid"] = m.MsgId, ["u"] = m.From, ["un"] = B64(r.St.Get(m.From)?.Nick), ["em"] = m.Param, ["g_c"] = m.Time
				}).ToList();
				r["ac"] = owner.Board.Count;
				r["hne"] = owner == r.U && owner.Board.Any(m => m.Time > r.U.LastLogin) ? 1 : 0;
			});
			On("world_msg", r =>
			{
				r["world_msg_data"] = r.St.World.Where(w => w.Item1 > r.I("id")).Select(w => new Dictionary<string, object> { ["id"] = w.Item1, ["content"] = w.Item2 }).ToList();
			});
			On("bb", Baby);
		}

		/// <summary>A row picked by its "rate" weight.</summary>
		static Dictionary<string, string> Pick(List<Dictionary<string, string>> rows)
		{
			int all = rows.Sum(x => Math.Max(0, Int(x, "rate")));
			if (all <= 0) return rows.Count > 0 ? rows[rnd.Next(rows.Count)] : null;
			int n = rnd.Next(all);
			foreach (var x in rows)
				if ((n -= Math.Max(0, Int(x, "rate"))) < 0) return x;
			return null;
		}

		// activities of xml/lang/activity: 1 daily sign-in (register: 1 state, 3 sign, 2 claim award apply_award_id after val days),
		// 2 recharge awards (rechargeaward: 1 state, 2 claim after val bones bought); an award's reward is "itemId_count,..."
		static void Sign(Req r, string key, int act)
		{
			var u = r.U;
			if (r.Cmd == "3")
			{
				if (u.LastSign.Date == DateTime.Today) { r.Fail(); return; }
				u.LastSign = DateTime.Now;
				u.SignDays++;
			}
			if (r.Cmd == "2")
			{
				var award = r.Data.Elements("xml/lang/activity").Where(e => e.GetAttribute("id") == act.ToString()).SelectMany(e => e.ChildNodes.OfType<XmlElement>())
					.FirstOrDefault(e => e.GetAttribute("id") == r.S("apply_award_id"));
				string claim = act + "_" + r.S("apply_award_id");
				if (award == null || u.Claimed.Contains(claim) || (act == 1 ? u.SignDays : u.Charged) < (int.TryParse(award.GetAttribute("val"), out int need) ? need : 0)) { r.Fail(); return; }
				u.Claimed.Add(claim);
				var bd = new List<object>();
				foreach (var g in award.GetAttribute("reward").Split(','))
				{
					var kv = g.Split('_');
					if (r.Data.Items.ContainsKey(kv[0]))
						for (int n = kv.Length > 1 && int.TryParse(kv[1], out int c) ? c : 1; n > 0; n--) bd.Add(u.Give(kv[0]).Data());
				}
				r["bd"] = bd;
			}
			var json = new Dictionary<string, object>
			{
				["received_award_id"] = string.Join("_", u.Claimed.Where(c => c.StartsWith(act + "_")).Select(c => c.Substring(2)))
			};
			if (act == 1)
			{
				json["total_register_num"] = u.SignDays;
				if (u.SignDays > 0) json["last_reg_time"] = u.LastSign;
			}
			else json["charged_bone_num"] = u.Charged;
			r[key] = new Dictionary<string, object> { ["data_json"] = json };
		}

		// the lucky wheel: items of the first set of xml/lottery; 2 its items, 3 a spin for 60 bones; 1 the old wheel
		// (lt 1: 500 game money, at most three a day; lt 2: five bones)
		void Lottery(Req r)
		{
			var u = r.U;
			var set = r.Data.Elements("xml/lottery").SelectMany(e => e.ChildNodes.OfType<XmlElement>()).FirstOrDefault();
			var items = set == null ? new string[0] : set.GetAttribute("item").Split('_');
			if (r.Cmd == "2")
			{
				r["lottery_data"] = string.Join("_", items);
				return;
			}
			if (items.Length == 0) { r.Fail(); return; }
			if (r.Cmd == "3" ? !r.Pay(0, 60) : r.S("lt") == "2" ? !r.Pay(0, 5) : u.Lotteries >= 3 || !r.Pay(500, 0)) return;
			if (r.Cmd == "1" && r.S("lt") != "2") u.Lotteries++;
			int k = rnd.Next(items.Length);
			r["lndex"] = r.Cmd == "1" ? k + 1 : k;
			if (r.Data.Items.ContainsKey(items[k])) r["bd"] = u.Give(items[k]).Data();
			r["md"] = u.Money();
			r["upda"] = r.St.Props(u);
		}

		// Children's Day: signing in gives candies, shaking the Christmas tree (b 9) and harvesting it (b 10) too;
		// candies and points buy rewards
		void Candy(Req r)
		{
			var u = r.U;
			switch (r.Cmd)
			{
				case "2":
				case "3":
					if (r.Cmd == "2" && u.CandySign.Date == DateTime.Today || r.Cmd == "3" && !r.Pay(0, 5)) { r.Fail(); return; }
					if (r.Cmd == "2") u.CandySign = DateTime.Now;
					else u.CandyMakeUp++;
					u.CandyDays++;
					u.Candies += 10;
					break;
				case "4":
				case "5":
				{
					// the row of xml/children_activity (kind 2 goods for candies, kind 3 for points): its price, its reward "item_count"
					// (for goods the one the client shows and sends), and for points the candies it adds
					string kind = r.Cmd == "4" ? "2" : "3", id = r.S(r.Cmd == "4" ? "reward_id" : "jifen_reward_id");
					var row = r.Data.Elements("xml/children_activity").SelectMany(a => a.ChildNodes.OfType<XmlElement>())
						.Where(k => k.GetAttribute("id") == kind).SelectMany(k => k.ChildNodes.OfType<XmlElement>()).FirstOrDefault(i => i.GetAttribute("id") == id);
					string[] reward = row?.GetAttribute("reward").Split('_');
					if (row == null || r.Cmd == "4" && r.S("reward_item_id") != reward[0]) { r.Fail(); return; }
					int cost = int.Parse(row.GetAttribute(r.Cmd == "4" ? "candy" : "points"));
					if ((r.Cmd == "4" ? u.Candies : u.CandyPoints) < cost) { r.Fail(); return; }
					if (r.Cmd == "4") u.Candies -= cost;
					else u.CandyPoints -= cost;
					if (r.Cmd == "5") u.Candies += int.TryParse(row.GetAttribute("candy"), out int c) ? c : 0;
					if (r.Data.Items.ContainsKey(reward[0])) r["bd"] = new List<object> { u.Give(reward[0], reward.Length > 1 ? int.Parse(reward[1]) : 1).Data() };
					break;
				}
				case "6":
					u.Candies++;
					break;
				case "9":
				case "10":
				{
					var it = u.Find(r.S("i") + "_" + r.S("idx"));
					var owner = r.St.Get(r.S("t_user_id")) ?? u;
					if (it == null && owner == u) { r.Fail(); return; }
					int n = r.Cmd == "9" ? rnd.Next(1, 4) : rnd.Next(0, 3);
					u.Candies += n;
					u.CandyPoints += n;
					r["candy_num"] = n;
					if (r.Cmd == "10") r["bd"] = new Dictionary<string, object> { ["shake"] = 10 * n };
					break;
				}
			}
			r["children_register_data"] = new Dictionary<string, object>
			{
				["registered_days"] = u.CandyDays, ["added_register_num"] = u.CandyMakeUp, ["last_reg_time"] = u.CandySign, ["candy_num"] = u.Candies,
				["today_num"] = u.CandySign.Date == DateTime.Today ? 0 : 10, ["last_fresh_time"] = DateTime.Now, ["jifen"] = u.CandyPoints
			};
		}

		// the rainbow tree of a player: watering (1) grows it, four times a day by its owner and once by each friend, fourteen
		// times in all (rt 3, 4, 5 when past); every fifth watering brings a fruit, every twentieth a gold one. Its owner shakes
		// it (2, sts the shake 4 to 6, stt 7 for coins or 8 for bones) once it was watered six times that day, six times a day
		// (srt 9, 11), paying what the client shows (srt 10 when short): a row of xml/shakeTree by its rate, rarely a rare one,
		// and leaves. Fruit (3, ft 1 or 2) gives each of its two pickers coins, exp and leaves, the gold one an item too.
		void Tree(Req r)
		{
			var u = r.U;
			var owner = r.St.Get(r.S(r.Cmd == "1" ? "t_u" : r.Cmd == "2" ? "stoi" : "foid")) ?? u;
			var tr = owner.Tree.Today();
			u.Tree.Today();
			var rows = r.Data.Rows("xml/shakeTree").Select(x => x.Value).ToList();
			var md = u.Money();
			int gm = 0, rmb = 0, exp = 0, leaf = 0;
			var bd = new List<object>();
			Action<string, int> give = (item, n) => { if (r.Data.Items.ContainsKey(item)) for (int k = 0; k < n; k++) bd.Add(u.Give(item).Data()); };
			switch (r.Cmd)
			{
				case "1":
				{
					int mine = tr.Waterers.GetValueOrDefault(u.Id);
					string rt = owner == u ? (mine >= 4 ? "3" : null) : mine > 0 ? "4" : tr.Waterers.Values.Sum() >= 14 ? "5" : null;
					if (rt != null) { r.Fail(); r["rt"] = rt; return; }
					tr.Waterers[u.Id] = mine + 1;
					tr.Total++;
					if (tr.Total % 5 == 0) tr.Fruit |= 1;
					if (tr.Total % 20 == 0) tr.Fruit |= 2;
					if (owner != u) { u.Tree.Helped.Add(owner.Id); Post(owner, u, 5, "10254", u.Nick); }
					r["upda"] = r.St.Props(owner);
					return;
				}
				case "2":
				{
					int stage = Math.Min(3, Math.Max(1, r.I("sts") - 3));
					bool bone = r.S("stt") == "8";
					if (!bone && tr.Waterers.Values.Sum() < 6) { r.Fail(); r["srt"] = "9"; return; }
					if (!bone && tr.Shakes >= 6) { r.Fail(); r["srt"] = "11"; return; }
					int[][] coins = { new[] { 0, 0, 200, 300, 500, 600 }, new[] { 0, 0, 400, 600, 1000, 1200 }, new[] { 0, 0, 600, 900, 1500, 1800 } };
					int first = 4 + stage, step = 1 + stage, cost = 0;
					for (int k = 0; k < tr.BoneShakes + 1; k += 2) cost += first + step * (k / 2);
					if (bone ? !r.Pay(0, cost) : !r.Pay(coins[stage - 1][tr.Shakes], 0)) { r["srt"] = "10"; return; }
					if (bone) tr.BoneShakes++;
					else tr.Shakes++;
					var row = Pick(rows.Where(x => Int(x, "id") <= 6).ToList());
					switch (row == null ? 0 : Int(row, "type"))
					{
						case 1: gm = 100 * stage + rnd.Next(100 * stage); break;
						case 2: rmb = stage; break;
						case 3: exp = 100 * stage; break;
						case 4: give(row["val"], stage); break;
						case 5: tr.Total += stage; r["waexp"] = stage; break;
					}
					foreach (var rare in rows.Where(x => Int(x, "id") >= 7 && Int(x, "id") <= 10))
						if (rnd.Next(1000) < Int(rare, "rate") * stage) give(rare["val"], 1);
					leaf = stage + (bone ? 1 : 0);
					break;
				}
				case "3":
				{
					int ft = r.I("ft") == 2 ? 2 : 1;
					var pickers = ft == 2 ? tr.GoldPickers : tr.Pickers;
					if ((tr.Fruit & ft) == 0) { r.Fail(); r["frt"] = "frot"; return; }
					if (pickers.Contains(u.Id)) { r.Fail(); r["frt"] = "frp"; return; }
					pickers.Add(u.Id);
					if (pickers.Count == 1 && ft == 1) tr.PickStart = DateTime.Now;
					if (pickers.Count == 1 && ft == 2) tr.GoldPickStart = DateTime.Now;
					gm = 100 * ft; exp = 50 * ft; leaf = 2 * ft - 1;
					if (ft == 2) give(Pick(rows.Where(x => Int(x, "id") >= 7 && Int(x, "id") <= 10).ToList())?["val"] ?? "", 1);
					// two pickers take the fruit
					if (pickers.Count >= 2) { tr.Fruit &= ~ft; pickers.Clear(); }
					break;
				}
			}
			u.Gm += gm; u.Rmb += rmb; u.Exp += exp; u.Leaf += leaf;
			u.Level = r.Data.Level(u.Exp);
			md = u.Money();
			md["agm"] = gm; md["arm"] = rmb;
			r["md"] = md;
			var up = r.St.Props(owner);
			up["add_exp"] = exp; up["acl"] = leaf; up["exp"] = u.Exp; up["cl"] = u.Leaf;
			r["upda"] = up;
			if (bd.Count > 0) r["bd"] = bd;
		}

		// mini-games (game_type 3 frisbee, 4 big stomach): msg_type 1 opens the game item for its bones, 2 settles a bet of
		// bc_10 bones on the dog (row id "6" of xml/catchFresbeeDog) or the food (row idx "6" of xml/bigStomachDog) picked:
		// won with one chance in its rate, better for the quick clicks ("5") at the end, paying the rate times the bet in
		// bones (the client shows the bones won and takes the bones from the reply)
		void MiniGame(Req r)
		{
			var u = r.U;
			var it = u.Find(r.S("i") + "_" + r.S("idx"));
			if (r.S("msg_type") == "1")
			{
				if (it == null) { r.Fail(); return; }
				if (--it.Num <= 0) u.Bag.Remove(it);
				u.Rmb += Math.Max(1, r.Data.ItemVal(it.Id, "val1"));
			}
			else
			{
				bool food = r.S("game_type") == "4";
				var row = r.Data.Rows(food ? "xml/bigStomachDog" : "xml/catchFresbeeDog").Select(x => x.Value).FirstOrDefault(x => x.GetValueOrDefault(food ? "idx" : "id") == r.S("6"));
				int bet = r.I("bc_10"), rate = row == null ? 0 : Int(row, "rate");
				if (bet <= 0 || rate <= 0) { r.Fail(); return; }
				if (!r.Pay(0, bet)) return;
				bool won = rnd.Next(rate) < 1 + r.I("5") / 10;
				if (won) u.Rmb += bet * rate;
				r["result"] = won ? "7" : "8";
			}
			r["md"] = u.Money();
		}

		// the race track: 1 today's counts and the matches won, 2 the other racers, 4 / 6 the end of a practice or match (pr:
		// racers in the order they finished): a practice pays each place its coins and exp, a match its winner the coins and
		// exp of the match level that the matches won reach (xml/sport params), and a win that reaches the next level that
		// level's coins and bones; 7 a bet race (bu: the racers, the player's pick first): the server ranks them, and the
		// bet bc is won or lost in coins when bcn, else in bones
		void Sport(Req r)
		{
			var u = r.U;
			Func<string, int, int> param = (name, place) =>
			{
				var e = r.Data.Elements("xml/sport").Where(x => x.Name == "params").SelectMany(x => x.ChildNodes.OfType<XmlElement>()).FirstOrDefault(x => x.Name == name);
				var vals = e == null ? new string[0] : e.GetAttribute("val").Split('_');
				return place < vals.Length && int.TryParse(vals[place], out int v) ? v : 0;
			};
			Func<int, int> level = wins => Enumerable.Range(0, 10).LastOrDefault(k => k == 0 || param("match_lv_num", k) > 0 && wins >= param("match_lv_num", k));
			switch (r.Cmd)
			{
				case "1":
					if (u.SportDay != DateTime.Today) { u.SportDay = DateTime.Today; u.Practices = u.Matches = 0; }
					r["pc"] = u.Practices; r["mc"] = u.Matches; r["mn"] = u.MatchWins;
					break;
				case "2":
					// rivals are players with a house on the park street: the client reads a card without a plate as an empty one
					r["sd"] = new[] { u }.Concat(r.St.Players.Where(p => p != u && p.Plate > 0 && p.Dogs.Count > 0).OrderBy(p => rnd.Next()).Take(5)).Select(p => Card(p, r.St)).ToList();
					break;
				case "3":
					u.Practices++;
					break;
				case "5":
					u.Matches++;
					u.Power = Math.Max(0, u.Power - param("match_cost_power", level(u.MatchWins)));
					break;
				case "4":
				case "6":
				{
					int place = Array.IndexOf(r.S("pr").Split('_'), u.Id);
					if (place < 0) { r.Fail(); return; }
					bool pract = r.Cmd == "4";
					int lv = level(u.MatchWins), coin = 0, exp = 0;
					if (pract) { coin = param("pract_gain_coins", place); exp = param("pract_gain_exps", place); }
					else if (place == 0)
					{
						coin = param("match_gain_coin", lv); exp = param("match_gain_exp", lv);
						if (level(++u.MatchWins) > lv) { coin += param("match_lv_coin", lv + 1); u.Rmb += param("match_lv_bone", lv + 1); }
					}
					u.Gm += coin;
					var d = u.Dog(r.I("di"));
					if (d != null) { d.Exp += exp; d.Level = r.Data.Level(d.Exp); }
					r["md"] = u.Money();
					break;
				}
				case "7":
				{
					var racers = r.S("bu").Split('_').Where(x => x.Length > 0).ToList();
					int bet = r.I("bc");
					bool coins = r.S("bcn").ToLowerInvariant() == "true" || r.S("bcn") == "1";
					if (racers.Count == 0 || bet <= 0 || (coins ? u.Gm : u.Rmb + u.BindRmb) < bet) { r.Fail(); return; }
					var ranked = racers.OrderBy(x => rnd.Next()).ToList();
					if (ranked[0] == racers[0]) { if (coins) u.Gm += bet; else u.Rmb += bet; }
					else if (coins) r.Pay(bet, 0);
					else r.Pay(0, bet);
					r["bu"] = string.Join("_", ranked);
					r["md"] = u.Money();
					break;
				}
			}
		}

		// notices: the city (2 read, 3 send), friends (5, 7), love (6, 8), system (9, 10) and a player's own (1 read, 4 send:
		// s 1 one's own, 2 to the city); sending to a board costs five bones; gt 1 all, 2 newer than st, 3 older
		void Notice(Req r)
		{
			var u = r.U;
			string cmd = r.Cmd;
			int board = cmd == "3" || cmd == "2" || cmd == "4" && r.S("s") == "2" ? 2 : cmd == "7" || cmd == "5" ? 5 : cmd == "8" || cmd == "6" ? 6 : cmd == "10" || cmd == "9" ? 9 : 0;
			if (cmd == "3" || cmd == "7" || cmd == "8" || cmd == "10" || cmd == "4")
			{
				if (board != 0 && !r.Pay(0, r.Data.Const("notice_city_rmb", 5))) return;
				var n = new News { From = u.Id, Type = board, Param = r.S("nm"), Time = DateTime.Now };
				if (board == 0) u.Status = n;
				else r.St.Notices.Add(n);
				if (board == 2) r.St.World.Add(Tuple.Create(r.St.World.Count + 1, r.S("nm")));
			}
			Func<News, Dictionary<string, object>> row = n =>
			{
				var p = r.St.Get(n.From);
				return new Dictionary<string, object> { ["u"] = n.From, ["img"] = p?.Img ?? "", ["iv"] = "0", ["us"] = p?.Sex ?? "1", ["nm"] = n.Param, ["un"] = B64(p?.Nick), ["g_c"] = n.Time };
			};
			if (cmd == "1")
			{
				var p = r.St.Get(r.S("u")) ?? u;
				r["nud"] = p.Status == null ? (object)new List<object>() : row(p.Status);
				return;
			}
			DateTime st = ParseTime(r.S("st"));
			var list = r.St.Notices.Where(n => n.Type == board && (board != 5 || n.From == u.Id || u.Friends.Contains(n.From)));
			// the client sends back a row's g_c, in whole seconds: the times are compared to the second
			Func<News, DateTime> sec = n => n.Time.AddTicks(-(n.Time.Ticks % TimeSpan.TicksPerSecond));
			if (r.S("gt") == "2" || cmd == "3" || cmd == "7" || cmd == "8" || cmd == "10" || cmd == "4") list = list.Where(n => r.S("st").Length == 0 || sec(n) > st);
			if (r.S("gt") == "3" && r.S("st").Length > 0) list = list.Where(n => sec(n) < st);
			r["nud"] = list.OrderByDescending(n => n.Time).Take(RankPage).Select(row).ToList();
			r["md"] = u.Money();
			if (u.Status != null) r["mnud"] = row(u.Status);
		}

		// puppies: named when born (1 the father's side, 2 the mother's: uuid), claimed by their send code (4), given
		// away or refused (5, 6), taken back (7)
		void Baby(Req r)
		{
			var u = r.U;
			switch (r.Cmd)
			{
				case "1":
				case "2":
				case "3":
				{
					var b = r.St.Bonds.Find(x => x.From + "_" + x.Dog + "_" + x.To + "_" + x.ToDog == r.S("uuid") && x.Has(u.Id) && x.BabyDue != default(DateTime));
					if (b == null) { r.Fail(); return; }
					var puppy = b.Puppy(r.St);
					int type = r.I("dt") >= 1 && r.I("dt") <= 14 ? r.I("dt") : int.Parse((string)puppy["dt"].ToString());
					var d = NewDog(u, type, b.PuppySex, r.T("name"));
					b.Born(r.St, d);
					b.BabyDue = default(DateTime);
					foreach (var parent in new[] { r.St.Get(b.From)?.Dog(b.Dog), r.St.Get(b.To)?.Dog(b.ToDog) }) if (parent != null) parent.BabyDue = default(DateTime);
					b.Baby = 1;
					r["dd"] = d.Data();
					break;
				}
				case "4":
				{
					string code = r.T("sc");
					var from = r.St.Players.Find(p => p.Dogs.Any(x => x.SendCode == code && code.Length > 0));
					var d = from?.Dogs.Find(x => x.SendCode == code);
					if (d == null || from == u || from.Dogs.Count <= 1) { r.Fail(); return; }
					from.Dogs.Remove(d);
					if (from.MainDog == d.Id) from.MainDog = from.Dogs[0].Id;
					d.SendCode = "";
					d.Owner = u.Id;
					d.Id = u.NextDogId++;
					// a place at home: the client claims only while the home has room (10182)
					d.Store = 0;
					u.Dogs.Add(d);
					r["dd"] = d.Data();
					break;
				}
				case "7":
				{
					var d = u.Dog(r.I("di"));
					if (d == null || u.Dogs.Count <= 1) { r.Fail(); return; }
					u.Dogs.Remove(d);
					if (u.MainDog == d.Id) u.MainDog = u.Dogs[0].Id;
					break;
				}
			}
			r["bbd"] = r.St.Bonds.Where(x => x.BabyDue != default(DateTime) && x.Has(u.Id)).Select(x => x.Puppy(r.St)).ToList();
			r["md"] = u.Money();
		}

		static int Int(Dictionary<string, string> a, string k) => int.TryParse(a.GetValueOrDefault(k), out int v) ? v : 0;

		/// <summary>
		/// Raises (or, absolute, sets) an achievement of the player and puts the new value in the reply ("ad"); the stages
		/// passed (xml/lang/achieve_prop) give their award items ("aad").
		/// </summary>
		static void Achieve(Req r, int id, int val, bool absolute = false)
		{
			var u = r.U;
			int old = u.Achieves.GetValueOrDefault(id);
			int now = absolute ? val : old + val;
			if (now <= old) return;
			u.Achieves[id] = now;
			if (!(r["ad"] is List<object> ad)) r["ad"] = ad = new List<object>();
			ad.Add(new Dictionary<string, object> { ["t"] = id, ["val"] = now });
			var prop = r.Data.Elements("xml/lang/achieve_prop").FirstOrDefault(e => e.GetAttribute("id") == id.ToString());
			if (prop == null) return;
			foreach (XmlElement stage in prop.ChildNodes.OfType<XmlElement>())
			{
				string award = stage.GetAttribute("award_id");
				if (!int.TryParse(stage.GetAttribute("val"), out int v) || v <= old || v > now || !r.Data.Items.ContainsKey(award)) continue;
				if (!(r["aad"] is List<object> aad)) r["aad"] = aad = new List<object>();
				aad.Add(u.Give(award).Data());
			}
		}
	}
}
