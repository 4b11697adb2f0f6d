// Stand-in of the game's server: dog battles (fight, conquer a servant, revolt, the tower) fought out here turn by turn
// from the dogs' levels and battle props, their records, skills, gear, the guard dog and servants.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Server
{
	public sealed partial class GameServer
	{
		void AddBattle()
		{
			On("battlemsg", Battle);
			On("battlemsg_recode", r => r["battle_recode_data"] = r.U.Battles.AsEnumerable().Reverse().Take(20).ToList());
		}

		sealed class Fighter
		{
			public string Id, Name;
			public Dog Dog;
			public int Hp, Atk;
		}

		static Fighter Side(Player p, Dog d) => new Fighter
		{
			Id = p.Id + "_" + d.Id, Name = p.Nick, Dog = d, Hp = 100 + 20 * d.Level + 5 * d.Stamina, Atk = 8 + 3 * d.Level + 2 * d.Strength
		};

		/// <summary>Fights side a against side b, taking turns, the quicker (level, then agile) first; the record as the client replays it.</summary>
		static Dictionary<string, object> Fight(int type, List<Fighter> a, List<Fighter> b, out bool won)
		{
			Func<IEnumerable<Fighter>, List<object>> hps = s => s.Select(f => (object)new Dictionary<string, object> { ["recdcatid"] = f.Id, ["recdhp"] = f.Hp }).ToList();
			var rec = new Dictionary<string, object>
			{
				["recdver"] = 1, ["g_c"] = DateTime.Now, ["btcbtype"] = type, ["recdfriendgp"] = hps(a), ["recdenmgp"] = hps(b),
				["recdgamedata"] = a.Concat(b).Where(f => !f.Id.StartsWith("BOSS_")).Select(f => { var d = f.Dog.Data(); d["ui"] = f.Id.Substring(0, f.Id.LastIndexOf('_')); return (object)d; }).ToList(),
				["recdfrdnm"] = B64(a[0].Name), ["recdenmnm"] = B64(b[0].Name)
			};
			var turns = new List<object>();
			bool aTurn = a[0].Dog.Level * 100 + a[0].Dog.Agile >= b[0].Dog.Level * 100 + b[0].Dog.Agile;
			for (int n = 1; n <= 30 && a.Any(f => f.Hp > 0) && b.Any(f => f.Hp > 0); n++, aTurn = !aTurn)
			{
				var att = (aTurn ? a : b).First(f => f.Hp > 0);
				var def = (aTurn ? b : a).First(f => f.Hp > 0);
				bool dodge = rnd.Next(100) < 5 + def.Dog.Agile;
				int crit = rnd.Next(100) < 10 ? 1 : 0, dmg = dodge ? 0 : att.Atk * (crit + 1) + rnd.Next(0, 5);
				def.Hp = Math.Max(0, def.Hp - dmg);
				turns.Add(new Dictionary<string, object>
				{
					["turncount"] = n, ["turnattacker"] = att.Id, ["recdhp"] = att.Hp, ["turnbuffs"] = "", ["turnbuffdamages"] = "", ["turnuseskills"] = "1", ["turninobserver"] = new List<object>(),
					["turninjures"] = new List<object> { new Dictionary<string, object>
					{
						["recdcatid"] = def.Id, ["recdhp"] = def.Hp, ["turnbuffs"] = "",
						["turndamages"] = new List<object> { new Dictionary<string, object>
						{
							["turnijtakedamages"] = dmg, ["turndmgstate"] = new Dictionary<string, object> { ["turndmgstate"] = dodge ? 2 : 0, ["turnDamageCriticalStrike"] = crit }
						} }
					} }
				});
			}
			won = a.Sum(f => f.Hp) > 0 && (b.All(f => f.Hp <= 0) || a.Sum(f => f.Hp) >= b.Sum(f => f.Hp));
			rec["recddata"] = turns;
			rec["recdvictorygp"] = won ? 1 : 0;
			return rec;
		}

		static readonly Regex CatIds = new Regex(@"\d+_\d+");

		void Battle(Req r)
		{
			var u = r.U;
			var dog = u.Dog(r.I("dog_id"));
			var t = r.St.Get(r.S("t_user_id"));
			var tdog = t?.Dog(r.I("t_dog_id"));
			switch (r.Cmd)
			{
				case "1":
					r["btdata"] = u.Dogs.ToDictionary(d => u.Id + "_" + d.Id, d => (object)d.Data());
					return;
				case "2":
				case "3":
				case "4":
				case "5":
				{
					if (dog == null || r.Cmd != "5" && tdog == null) { r.Fail(); r["ret_type"] = "1"; return; }
					if (u.Power < 1) { r.Fail(); r["ret_type"] = "2"; return; }
					if (r.Cmd == "4" && dog.Master != t.Id + "_" + tdog.Id) { r.Fail(); r["ret_type"] = "3"; return; }
					// a challenge or conquest past the day's free ones (Battle.xml) is bought with bones, dearer by the increment each
					// time up to the most, till the day's cap
					if (r.Cmd == "2" || r.Cmd == "3")
					{
						var cfg = r.Data.Rows("xml/Battle").First(e => e.Key == "cfg").Value;
						string kind = r.Cmd == "2" ? "battle" : "conquer";
						int n = r.Cmd == "2" ? u.TodayBattles : u.TodayConquers, free = int.Parse(cfg["max_" + kind + "_times"]);
						if (n >= int.Parse(cfg["max_buy_" + kind + "_times"])) { r.Fail(); r["ret_type"] = "4"; return; }
						if (n >= free && !r.Pay(0, Math.Min(int.Parse(cfg["battle_bone_increment"]) * (n - free + 1), int.Parse(cfg["battle_max_bone"])))) return;
					}
					var mine = new List<Fighter> { Side(u, dog) };
					// friends who fight along (recdfriendgp: their dogs' ids)
					foreach (Match m in CatIds.Matches(r.S("recdfriendgp")))
					{
						var p = r.St.Get(m.Value.Split('_')[0]);
						var d = p?.Dog(int.Parse(m.Value.Split('_')[1]));
						if (d != null && d != dog && mine.Count < 3) mine.Add(Side(p, d));
					}
					int layer = r.I("bttctidx") / 100;
					// the tower's boss (bttctidx: floor * 100 + which boss), known to the client from its boss table
					var foes = r.Cmd == "5" ? new List<Fighter> { new Fighter { Id = "BOSS_" + Math.Max(101, r.I("bttctidx")), Name = "",
						Dog = new Dog { Owner = "0", Id = Math.Max(1, layer), Type = 1 + layer % 14, Level = 2 * Math.Max(1, layer) + r.I("bttbd") }, Hp = 0, Atk = 0 } }
						: new List<Fighter> { Side(t, tdog) };
					if (r.Cmd == "5") { var f = Side(new Player { Id = "0" }, foes[0].Dog); foes[0].Hp = f.Hp; foes[0].Atk = f.Atk; }
					bool won;
					var rec = Fight(r.Cmd == "5" ? 6 : r.Cmd == "3" ? 2 : r.Cmd == "4" ? 4 : 1, mine, foes, out won);
					if (r.Has("bttstnm")) rec["bttstnm"] = r.S("bttstnm");
					u.Power--;
					int exp = won ? 10 + 2 * foes[0].Dog.Level : 2;
					// the record, as the news shows it, names the exp the winner got
					if (won) rec["exp"] = exp;
					u.Exp += exp;
					u.Level = r.Data.Level(u.Exp);
					dog.Exp += exp;
					dog.Level = r.Data.Level(dog.Exp);
					if (won) u.Gm += 10 * foes[0].Dog.Level;
					if (r.Cmd == "2") { r["today_battle_cnt"] = ++u.TodayBattles; dog.Fought.Add(t.Id + "_" + tdog.Id); }
					if (r.Cmd == "3")
					{
						r["today_conquer_cnt"] = ++u.TodayConquers;
						// the dog taken (bttstid): the one fought, or the servant of the one fought (its master), won from him
						string taken = r.Has("bttstid") ? r.S("bttstid") : t.Id + "_" + tdog.Id;
						var sdog = r.St.DogOf(taken);
						if (won && sdog != null)
						{
							if (sdog.Master != null) r.St.DogOf(sdog.Master)?.Servants.Remove(taken);
							sdog.Master = u.Id + "_" + dog.Id;
							sdog.MasterEnd = DateTime.Now.AddDays(1);
							dog.Servants.Add(taken);
						}
					}
					if (r.Cmd == "4" && won)
					{
						t.Dog(tdog.Id)?.Servants.Remove(u.Id + "_" + dog.Id);
						dog.Master = null;
					}
					if (r.Cmd == "5")
					{
						r["today_tower_cnt"] = ++u.TodayTowers;
						if (won) u.Rmb += 1;
						r["dd"] = dog.Data();
					}
					r["btdata"] = rec;
					u.Battles.Add(rec);
					if (t != null) t.Battles.Add(rec);
					r["md"] = u.Money();
					r["upda"] = u.Props();
					return;
				}
				case "8":
				{
					// strengthen gear btupgrdid_btitembgidx with btusstnm strengthening stones (50500008), 100 gold each
					var gear = u.Find(r.S("btupgrdid") + "_" + r.S("btitembgidx"));
					int stones = r.I("btusstnm");
					var stone = u.Bag.Find(i => i.Id == "50500008");
					if (gear == null || stones <= 0) { r.Fail(); r["ret_type"] = stone == null ? "1" : "3"; return; }
					if (stone == null || stone.Num < stones) { r.Fail(); r["ret_type"] = stone == null ? "1" : "2"; return; }
					if (!r.Pay(100 * stones, 0)) return;
					if ((stone.Num -= stones) <= 0) u.Bag.Remove(stone);
					r["md"] = u.Money();
					return;
				}
				case "19":
				{
					// a skill book read by dog_id: the book (btupgrdid_btitembgidx) is used up, the dog learns Struggle (ChuiSiZhengZha)
					var it = u.Find(r.S("btupgrdid") + "_" + r.S("btitembgidx"));
					if (it == null || dog == null) { r.Fail(); return; }
					if (--it.Num <= 0) u.Bag.Remove(it);
					dog.Skills[19] = 0;
					return;
				}
				case "12":
				{
					if (dog == null) { r.Fail(); return; }
					int skill = r.I("bteqsklid"), field = r.I("eqsklfld");
					if (field > 0 && !dog.Fields.Contains(field)) { r.Fail(); r["ret_type"] = "1"; return; }
					foreach (var k in dog.Skills.Where(kv => kv.Value == field && field > 0).Select(kv => kv.Key).ToList()) dog.Skills[k] = 0;
					dog.Skills[skill] = field;
					return;
				}
				case "14":
				{
					// a skill field opened for five bones
					if (dog == null || dog.Fields.Contains(r.I("eqsklfld"))) { r.Fail(); return; }
					if (!r.Pay(0, 5)) return;
					dog.Fields.Add(r.I("eqsklfld"));
					r["md"] = u.Money();
					// the reply's handler reads no money: the news tells it
					MoneyNews(u, -5);
					return;
				}
				case "15":
					if (dog == null) { r.Fail(); return; }
					u.Guard = dog.Id;
					return;
				case "16":
				{
					if (dog == null) { r.Fail(); return; }
					int skill = 1 + rnd.Next(1, 33);
					dog.Skills[skill] = 0;
					r["bteqsklid"] = skill;
					return;
				}
				case "17":
					if (dog == null) { r.Fail(); return; }
					// the servants' data, and the master's (servant_mater) when the dog serves one
					r["btdata"] = dog.Servants.Concat(CatIds.Matches(r.S("servant_mater")).Select(m => m.Value)).Select(id => (id, d: r.St.DogOf(id))).Where(x => x.d != null)
						.ToDictionary(x => x.id, x => (object)x.d.Data());
					return;
				case "18":
					if (dog == null || tdog == null || !dog.Servants.Remove(t.Id + "_" + tdog.Id)) { r.Fail(); return; }
					tdog.Master = null;
					return;
				case "7":
					return;
				default:
					r.Fail();
					return;
			}
		}
	}
}
