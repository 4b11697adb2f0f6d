// Stand-in of the game's server: the house and dog care (adopt, feed, health, storage, poop, exp and coins,
// money furniture, the care robot, the client cache, user props, the bag).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace Server
{
	public sealed partial class GameServer
	{
		static readonly Random rnd = new Random();

		void AddHouse()
		{
			On("d", Dog);
			On("sh", r =>
			{
				var owner = r.St.Get(r.S("u")) ?? r.U;
				switch (r.Cmd)
				{
					case "1":
						// the client names its dog's new poop itself: the id stays open until the poop is scooped
						owner.Poops.Add(new Poop { X = r.I("px"), Z = r.I("pz") });
						break;
					case "4":
						// a new poop for each dog every ten minutes since the last, somewhere on the ground the dogs walk, before the room's and the yard's views
						var fresh = new List<Poop>();
						if ((DateTime.Now - owner.LastPoop).TotalMinutes >= 10)
						{
							owner.LastPoop = DateTime.Now;
							foreach (var d in owner.Dogs.Where(d => d.Store == 0)) fresh.Add(new Poop { Id = Guid.NewGuid().ToString("N"), X = rnd.Next(-80, 81), Z = rnd.Next(-90, -39) });
							owner.Poops.AddRange(fresh);
						}
						r["std"] = fresh.Select(p => p.Data()).ToList();
						break;
					case "3":
					case "5":
						var scooped = owner.Poops.Find(p => p.Id == r.S("uuid")) ?? owner.Poops.Find(p => p.Id == null);
						if (scooped == null) { r.Fail(); return; }
						owner.Poops.Remove(scooped);
						r.U.Gm += 5;
						MoneyNews(r.U, 5);
						Achieve(r, 2, 1);
						break;
					default:
						foreach (var p in owner.Poops) p.Id = p.Id ?? Guid.NewGuid().ToString("N");
						r["std"] = owner.Poops.Select(p => p.Data()).ToList();
						break;
				}
			});
			On("e", r =>
			{
				int di = r.I("di");
				var d = r.U.Dog(di);
				if (di != 0 && d == null) { r.Fail(); return; }
				int total = r.Cmd == "3" ? Math.Max(r.I("v"), di == 0 ? r.U.Exp : d.Exp) : (di == 0 ? r.U.Exp : d.Exp) + r.I("v");
				int before = di == 0 ? r.U.Level : d.Level;
				if (di == 0) r.U.Exp = total;
				else d.Exp = total;
				int lv = r.Data.Level(total);
				if (di == 0) r.U.Level = lv;
				else d.Level = lv;
				r["lv"] = lv;
				r["v"] = total;
				if (di == 0 && lv > before) Achieve(r, 14, lv - before);
			});
			On("c", r =>
			{
				r.U.Gm += r.I("v");
				Achieve(r, 5, r.I("v"));
				r["md"] = r.U.Money();
			});
			On("st", Settle);
			On("acdm", CareRobot);
			On("cache", r =>
			{
				Dictionary<string, JsonElement> c;
				try { c = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(Encoding.UTF8.GetString(Convert.FromBase64String(r.S("cached")))); }
				catch (Exception) { r.Fail(); return; }
				var u = r.U;
				u.Care();
				JsonElement e;
				if (c.TryGetValue("md", out e) && e.ValueKind == JsonValueKind.Object) u.Gm = Math.Max(u.Gm, JInt(e, "gm"));
				if (c.TryGetValue("upda", out e) && e.ValueKind == JsonValueKind.Object && JInt(e, "exp") > u.Exp) { u.Exp = JInt(e, "exp"); u.Level = r.Data.Level(u.Exp); }
				if (c.TryGetValue("dd", out e) && e.ValueKind == JsonValueKind.Object)
					foreach (var p in e.EnumerateObject())
					{
						var d = u.Dog(int.TryParse(p.Name, out int di) ? di : -1);
						if (d == null || p.Value.ValueKind != JsonValueKind.Object) continue;
						d.Hunger = JInt(p.Value, "hu", d.Hunger); d.Water = JInt(p.Value, "w", d.Water);
						d.Clean = JInt(p.Value, "c", d.Clean); d.Joy = JInt(p.Value, "j", d.Joy);
						d.Exp = Math.Max(d.Exp, JInt(p.Value, "e"));
						d.Level = r.Data.Level(d.Exp);
					}
				if (c.TryGetValue("bd_del", out e) && e.ValueKind == JsonValueKind.Object)
					foreach (var p in e.EnumerateObject()) u.Bag.RemoveAll(i => i.Key == p.Name);
				if (c.TryGetValue("bd_pos", out e) && e.ValueKind == JsonValueKind.Object)
					foreach (var p in e.EnumerateObject()) { var it = u.Find(p.Name); if (it != null) it.Pos = p.Value.ToString(); }
				if (c.TryGetValue("td", out e) && e.ValueKind == JsonValueKind.Object && e.TryGetProperty("c", out var tc))
					foreach (var id in tc.ToString().Split(',')) if (id.Length > 0) u.TasksDone.Add(id);
				r["dd"] = u.Dogs.Select(d => new Dictionary<string, object> { ["di"] = d.Id, ["lv"] = d.Level, ["v"] = d.Exp }).ToList();
			});
			On("up", UserProp);
			On("b", Bag);
		}

		static int JInt(JsonElement e, string k, int dflt = 0)
		{
			JsonElement v;
			if (!e.TryGetProperty(k, out v)) return dflt;
			int n;
			return v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : int.TryParse(v.ToString(), out n) ? n : dflt;
		}

		void Dog(Req r)
		{
			var u = r.U;
			u.Care();
			var d = u.Dog(r.I("di"));
			switch (r.Cmd)
			{
				case "1":
				case "18":
				{
					int t = r.I("t");
					if (t < 1 || t > 14) { r.Fail(); return; }
					if (!r.Pay(t <= r.Data.DogPrices.Length ? r.Data.DogPrices[t - 1] : 0, 0)) return;
					d = u.Dogs.Find(x => x.Type == 0);
					if (d == null) d = NewDog(u, t, r.I("s") == 2 ? 2 : 1, r.T("name"));
					else { d.Type = t; d.Sex = r.I("s") == 2 ? 2 : 1; d.Name = r.T("name"); }
					r["dd"] = d.Data();
					break;
				}
				case "3":
				{
					var target = r.St.Get(r.S("ui")) ?? u;
					d = target.Dog(r.I("di"));
					if (d == null) { r.Fail(); return; }
					// the values the client shows after the care, kept within the dog's bounds
					var top = d.Max;
					if (r.Has("hu")) d.Hunger = Clamp(r.I("hu"), top.Hunger);
					if (r.Has("w")) d.Water = Clamp(r.I("w"), top.Water);
					if (r.Has("c")) d.Clean = Clamp(r.I("c"), top.Clean);
					if (r.Has("j")) d.Joy = Clamp(r.I("j"), top.Joy);
					var it = u.Find(r.S("i") + "_" + r.S("idx"));
					if (it != null)
					{
						// what is left in all the bowls after the use, the last one full: its value (v) once the others are gone
						int used = r.I("ahu") + r.I("aw") + r.I("ac") + r.I("aj"), max = r.Data.ItemVal(it.Id, "max_val");
						int left = (it.Num - 1) * max + (it.V < 0 ? max : it.V) - used;
						it.Num = r.I("n");
						if (max > 0) it.V = Math.Max(0, left - (it.Num - 1) * max);
						if (it.Num <= 0) u.Bag.Remove(it);
					}
					break;
				}
				case "9":
				case "10":
				case "11":
					d = (r.St.Get(r.S("ui")) ?? u).Dog(r.I("di"));
					if (d == null) { r.Fail(); return; }
					// a sick dog heals a third of the way at each step, fully at the end
					d.Health = r.Cmd == "11" ? 100 : Math.Min(100, d.Health + (100 - d.Health + 2) / 3);
					r["h"] = d.Health;
					break;
				case "12":
					if (d == null) { r.Fail(); return; }
					r["dd"] = new Dictionary<string, object> { ["h"] = d.Health, ["w"] = d.Water, ["hu"] = d.Hunger, ["c"] = d.Clean };
					break;
				case "13":
					if (d == null) { r.Fail(); return; }
					r["dd"] = d.Data();
					break;
				case "15":
					if (d == null) { r.Fail(); return; }
					// fifty bones, as the client asks (its dogs' first_sex, which makes a first change free, is never sent); the
					// client reads no money in the reply: the news tells it
					if (!r.Pay(0, 50)) return;
					d.Sex = r.I("s") == 1 ? 1 : 2;
					MoneyNews(u, -50);
					break;
				case "16":
					if (d == null || r.T("name").Length == 0) { r.Fail(); return; }
					d.Name = r.T("name");
					break;
				case "17":
					if (d == null) { r.Fail(); return; }
					if (d.SendCode.Length == 0) d.SendCode = u.Id + "-" + d.Id + "-" + rnd.Next(1000, 10000);
					r["sc"] = B64(d.SendCode);
					break;
				case "19":
				{
					// store: {floor or store: "dogId|dogId"}
					Dictionary<string, string> map;
					try { map = JsonSerializer.Deserialize<Dictionary<string, string>>(r.S("store")); }
					catch (Exception) { r.Fail(); return; }
					foreach (var kv in map)
						foreach (var id in (kv.Value ?? "").Split('|'))
						{
							var sd = u.Dog(int.TryParse(id, out int di) ? di : -1);
							if (sd != null) sd.Store = kv.Key == "1" ? 0 : int.Parse(kv.Key);
						}
					r["dd"] = u.Dogs.Select(x => x.Data()).ToList();
					break;
				}
				case "20":
					r["dd"] = u.Dogs.Where(x => x.Store == r.I("store")).ToDictionary(x => x.Id.ToString(), x => (object)x.Data());
					break;
			}
		}

		static int Clamp(int v, int max) => Math.Max(0, Math.Min(max, v));

		internal static Dog NewDog(Player u, int type, int sex, string name)
		{
			var d = new Dog { Owner = u.Id, Id = u.NextDogId++, Type = type, Sex = sex, Name = name, Born = DateTime.Now };
			u.Dogs.Add(d);
			if (u.Dog(u.MainDog) == null) u.MainDog = d.Id;
			return d;
		}

		// money furniture: a settle (type st) started on item i_idx runs for the type's time; then its coins can be
		// collected (dropped in the room, picked up through m c), or at once for a bone
		void Settle(Req r)
		{
			var owner = r.St.Get(r.S("u")) ?? r.U;
			if (r.Cmd == "4")
			{
				r["stled"] = owner.Bag.Where(i => i.SettleType > 0).Select(i => i.Data()).ToList();
				return;
			}
			var it = owner.Find(r.S("i") + "_" + r.S("idx"));
			if (it == null) { r.Fail(); return; }
			switch (r.Cmd)
			{
				case "1":
				{
					var p = r.Data.Settle(r.I("st"));
					if (it.SettleType > 0 || p == null || owner != r.U) { r.Fail(); return; }
					if (!r.Pay(p.GetValueOrDefault("cost", 0), 0)) { r["rt"] = "4"; return; }
					it.SettleType = r.I("st");
					// the prototype's time is in minutes
					it.SettleEnd = DateTime.Now.AddMinutes(p.GetValueOrDefault("time", 0));
					r["sl"] = p.GetValueOrDefault("time", 0) * 60;
					break;
				}
				case "3":
					if (it.SettleType == 0) { r.Fail(); r["rt"] = "1"; return; }
					if (it.SettleEnd > DateTime.Now) { r.Fail(); r["rt"] = "2"; return; }
					it.SettleType = 0;
					if (owner != r.U) Achieve(r, 6, 1);
					break;
				case "5":
					it.SettleType = 0;
					break;
				case "6":
					if (it.SettleType == 0 || owner != r.U) { r.Fail(); r["rt"] = "7"; return; }
					if (it.SettleEnd > DateTime.Now && !r.Pay(0, 1)) return;
					it.SettleEnd = DateTime.Now;
					break;
				default: r.Fail(); return;
			}
			r["md"] = r.U.Money();
		}

		void CareRobot(Req r)
		{
			var u = r.U;
			u.Care();
			switch (r.S("at"))
			{
				case "at_1":
					if (r.I("pb") <= 0 || !r.Pay(0, r.I("pb"))) return;
					u.Energy += 10 * r.I("pb");
					u.TotalEnergy += 10 * r.I("pb");
					break;
				case "at_2":
					if (u.Energy < 10) { r.Fail(); r["r_t"] = "c_f"; break; }
					u.Energy -= 10;
					foreach (var d in u.Dogs) (d.Hunger, d.Water, d.Clean, d.Joy) = d.Max;
					break;
				case "at_3": u.AutoCare = true; u.CareStart = DateTime.Now; break;
				case "at_4": u.CareHours = r.I("ct"); u.CareStart = DateTime.Now; break;
				case "at_5": u.AutoCare = false; u.CareHours = 0; break;
				default: r.Fail(); break;
			}
			r["upda"] = u.Props();
			r["dd"] = u.Dogs.Select(d => d.Data()).ToList();
			r["md"] = u.Money();
		}

		void UserProp(Req r)
		{
			var u = r.U;
			switch (r.Cmd)
			{
				case "1":
					// one power point back each ADD_POWER_TIME minutes
					int step = r.Data.Const("add_power_time", 5), back = (int)((DateTime.Now - u.PowerTime).TotalMinutes / step);
					if (back > 0)
					{
						u.Power = Math.Min(u.MaxPower, u.Power + back);
						u.PowerTime = u.PowerTime.AddMinutes(back * step);
					}
					r["p"] = u.Power;
					break;
				case "3": u.Star = 3; r["md"] = u.Money(); break;
				case "5": u.Star = 2; break;
				case "4":
				{
					var t = r.St.Get(r.S("u"));
					if (t == null || t == u) { r.Fail(); return; }
					int love = Math.Max(0, r.I("love"));
					t.Love += love;
					u.Love += love;
					r["love"] = u.Love;
					break;
				}
				case "7":
					if (!r.Pay(0, 1)) return;
					r["md"] = u.Money();
					break;
				case "8":
					r["upda"] = r.St.Props(u);
					break;
				case "9":
				{
					// a New-Year bow brings a gift from the shop's snacks
					var id = r.Data.Cheapest(s => TypeOf(s) == 0x30000000).FirstOrDefault();
					if (id != null) r["bd"] = u.Give(id).Data();
					break;
				}
				default: r.Fail(); break;
			}
		}

		void Bag(Req r)
		{
			var u = r.U;
			switch (r.Cmd)
			{
				case "9":
				case "10":
					// shaking and harvesting a Christmas tree: the Children's Day candies
					Candy(r);
					return;
				case "1":
				{
					var it = u.Find(r.S("i") + "_" + r.S("idx"));
					if (it == null || it.Num <= 0) { r.Fail(); return; }
					// a chest or pack (sub 0x20600000, 0x20A00000) holds a shop good and coins (0x20700000 is a balloon)
					int sub = TypeOf(it.Id) | (int)(Convert.ToInt64(it.Id, 16) & 0x0FF00000);
					// a medicine (sub 0x30400000) heals a sick dog (ut's dog di): its owner hears of it through the news poll (10053)
					var owner = r.St.Get(r.S("ut")) ?? u;
					var sick = owner.Dog(r.I("di"));
					if ((sub & 0x7FF00000) == 0x30400000 && (sick == null || sick.Health >= 100)) { r.Fail(); return; }
					if (r.Data.ItemVal(it.Id, "max_val") <= 0 && --it.Num <= 0) u.Bag.Remove(it);
					if (Card(u, it.Id)) r["upda"] = u.Props();
					if ((sub & 0x7FF00000) == 0x30400000)
					{
						sick.Health = 100;
						owner.Drugged = sick;
						Post(owner, u, 5, "10053", u.Nick + "," + sick.Name);
					}
					if ((sub & 0x7FF00000) == 0x20600000 || (sub & 0x7FF00000) == 0x20A00000)
					{
						var goods = r.Data.Cheapest(s => TypeOf(s) != 0x70000000 && TypeOf(s) != 0x60000000).ToList();
						var bd = new List<object>();
						if (goods.Count > 0) bd.Add(u.Give(goods[rnd.Next(goods.Count)]).Data());
						u.Gm += 50;
						r["bd"] = bd;
						Achieve(r, 16, 1);
					}
					r["md"] = u.Money();
					break;
				}
				case "2":
				{
					// sold: back at the shop's buying price
					List<string> keys;
					try { keys = JsonSerializer.Deserialize<List<string>>(r.S("ii")); }
					catch (Exception) { r.Fail(); return; }
					foreach (var k in keys)
					{
						var it = u.Find(k);
						if (it == null) continue;
						bool cash;
						int price = r.Data.SalePrice(it.Id, out cash);
						if (cash) u.Rmb += price;
						else u.Gm += price;
						u.Bag.Remove(it);
					}
					r["md"] = u.Money();
					break;
				}
				case "3":
				{
					Dictionary<string, string> ip;
					try { ip = JsonSerializer.Deserialize<Dictionary<string, string>>(r.S("ip")); }
					catch (Exception) { r.Fail(); return; }
					foreach (var kv in ip)
					{
						var it = u.Find(kv.Key);
						if (it != null) it.Pos = kv.Value ?? "";
					}
					break;
				}
				case "12":
				{
					var it = u.Find(r.S("i") + "_" + r.S("idx"));
					if (it == null) { r.Fail(); return; }
					int price = r.Data.RenewPrice(it.Id);
					if (!(r.Data.IsCash(it.Id) ? r.Pay(0, price) : r.Pay(price, 0))) return;
					it.Expire = DateTime.Now.AddDays(Math.Max(1, r.Data.ItemVal(it.Id, "max_day")));
					r["md"] = u.Money();
					break;
				}
				default:
					r.Fail();
					break;
			}
		}
	}
}
