// Stand-in of the game's server: the shop, bone purchases (receipts of the device's store), money and VIP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Server
{
	public sealed partial class GameServer
	{
		static readonly float[] SaleOffs = { 1, 0.95f, 0.9f, 0.85f, 0.8f, 0.7f, 0.6f };

		void AddShop()
		{
			On("s", Buy);
			On("p", Pay);
			On("am", r =>
			{
				r["rmb"] = r.U.Rmb;
				r["gm"] = r.U.Gm;
				r["upda"] = Vip(r.U);
			});
		}

		static Dictionary<string, object> Vip(Player u) => new Dictionary<string, object> { ["vipv"] = u.VipVal, ["viptl"] = 0, ["vipte"] = "", ["mp"] = u.MaxPower };

		// buys shop good i (cmd 4: a dog) at the shop's price, less the VIP discount, in game money, bones or leaves
		void Buy(Req r)
		{
			var u = r.U;
			string id = r.S("i");
			Dictionary<string, string> row;
			if (!r.Data.Shop.TryGetValue(id, out row) || row.GetValueOrDefault("is_sale", "1") != "1" || !r.Data.Items.ContainsKey(id)) { r.Fail(); return; }
			int price = r.Data.Price(id);
			long nid = Convert.ToInt64(id, 16);
			bool leaf = row.GetValueOrDefault("buy_type") == "1", bone = TypeOf(id) == 0x60000000;
			if (!leaf && (!bone || (nid & 0x7FF00000) == 0x60200000)) price = (int)(price * SaleOffs[Math.Min(SaleOffs.Length - 1, r.Data.VipLevel(u.VipVal))]);
			if (bone && (nid & 0x7FFFF000) != 0x601FF000 && (nid & 0x7FF00000) != 0x60200000 && (nid & 0x7FF00000) != 0x60300000) { r.Fail(); return; }
			if (leaf)
			{
				if (u.Leaf < price) { r.Fail("2"); return; }
				u.Leaf -= price;
			}
			else if (!(r.Data.IsCash(id) ? r.Pay(0, price) : r.Pay(price, 0))) return;
			if (r.Cmd == "4")
			{
				int t = r.Data.ItemVal(id, "val1");
				var d = NewDog(u, t >= 1 && t <= 14 ? t : 1, rnd.Next(1, 3), "");
				r["dd"] = d.Data();
			}
			else if ((nid & 0x7FFFF000) == 0x601FF000)
				u.Gm += r.Data.ItemVal(id, "val3") > 0 ? r.Data.ItemVal(id, "val3") : price * 10; // bones into game money
			else if (TypeOf(id) == 0x70000000)
			{
				u.RoomType = r.Data.ItemVal(id, "val1");
				r["idx"] = u.Give(id).Idx;
			}
			else if (!Card(u, id)) r["idx"] = u.Give(id).Idx;
			if (id == "30600101") r["dcd"] = u.DogCardData();
			if (id.StartsWith("306")) r["upda"] = u.Props();
			int type = TypeOf(id);
			if (type == 0x10000000) Achieve(r, 8, 1);
			if (type == 0x40000000) Achieve(r, 9, 1);
			r["md"] = u.Money();
			r["rmb"] = u.Rmb;
			r["gm"] = u.Gm;
		}

		// a limited card (sub 0x30600000) takes effect when bought or used from the bag: a dog more, storage, friend, exp card, the care robot's energy and time
		static bool Card(Player u, string id)
		{
			if (id == "30600101") u.DogCards.Add(DateTime.Now.AddDays(30));
			else if (id == "30600201") u.StoreLevel++;
			else if (id == "30600301") u.FriendCard = DateTime.Now.AddDays(30);
			else if (id == "30600401" || id == "30600402" || id == "30600403") { u.ExpCard = DateTime.Now.AddDays(7); u.ExpCardType = id[7] - '0'; }
			else if (id == "30600302") { u.Energy += 100; u.Robot = DateTime.Now.AddDays(30); }
			else return false;
			return true;
		}

		// a store receipt ({item_id, order_id}) of bone item i: its bones (item val3) once per order, and VIP value
		void Pay(Req r)
		{
			var u = r.U;
			if (r.Cmd == "qq" || r.Cmd == "4" || r.Cmd == "5") { r.Fail(); r["rs"] = "5"; return; }
			string item = null, order = null;
			try
			{
				var rc = JsonSerializer.Deserialize<Dictionary<string, string>>(r.S("json_str"));
				item = rc.GetValueOrDefault("item_id");
				order = rc.GetValueOrDefault("order_id");
			}
			catch (Exception) { }
			if (item == null || order == null || !r.Data.Items.ContainsKey(item) || TypeOf(item) != 0x60000000) { r.Fail(); r["rs"] = "6"; return; }
			r["i"] = item;
			if (!r.St.Orders.Add(order)) r["rs"] = "7";
			else
			{
				int bones = r.Data.ItemVal(item, "val3");
				u.Rmb += bones;
				u.VipVal += bones;
				u.Charged += bones;
				r["rs"] = "2";
			}
			r["md"] = u.Money();
			r["gm"] = u.Gm;
			r["upda"] = Vip(u);
		}
	}
}
