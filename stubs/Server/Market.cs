// Stand-in of the game's server: the market (fixed-price lots of items or dogs), auction street stores, their
// auctions, and the auction mail that brings money and goods back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
	public sealed partial class GameServer
	{
		const int MarketPage = 30;

		void AddMarket()
		{
			On("market", Market);
			On("auction_street", Street);
			On("auction", Auction);
			On("auction_email", r =>
			{
				var u = r.U;
				switch (r.Cmd)
				{
					case "1":
						Func<bool, Dictionary<string, object>> box = opened => u.Mails.Where(m => m.Opened == opened)
							.ToDictionary(m => m.Id.ToString(), m => (object)new Dictionary<string, object> { ["id"] = m.Id, ["type"] = m.Type, ["g_c"] = m.Time, ["auction_data"] = m.Lot.Data(r.St) });
						r["auction_email_data"] = new Dictionary<string, object>
						{
							["auction_email_data_json"] = new Dictionary<string, object> { ["opened"] = box(true), ["new_email"] = box(false) }
						};
						break;
					case "2":
					{
						var m = u.Mails.Find(x => x.Id == r.I("id"));
						if (m == null || m.Opened) { r.Fail(); return; }
						m.Opened = true;
						// money back (outbid, sold, withdrawn bid) or the goods (won, withdrawn lot)
						if (m.Money > 0)
						{
							if (m.Gold) u.Gm += m.Money;
							else u.Rmb += m.Money;
						}
						else Hand(r, u, m.Lot);
						r["md"] = u.Money();
						break;
					}
					case "3":
						// the opened are cleared; the list goes back
						u.Mails.RemoveAll(m => m.Opened);
						goto case "1";
				}
			});
		}

		/// <summary>Gives a lot's goods to a player: the item back into the bag ("bd") or the dog home ("dd").</summary>
		static void Hand(Req r, Player to, Lot lot)
		{
			if (lot.Item != null)
			{
				lot.Item.Idx = to.NextIdx++;
				lot.Item.Pos = "";
				to.Bag.Add(lot.Item);
				r["bd"] = lot.Item.Data();
			}
			else if (lot.Dog != null)
			{
				lot.Dog.Owner = to.Id;
				lot.Dog.Id = to.Dogs.Any(d => d.Id == lot.Dog.Id) ? to.NextDogId : lot.Dog.Id;
				to.NextDogId = Math.Max(to.NextDogId, lot.Dog.Id + 1);
				lot.Dog.Store = 0;
				to.Dogs.Add(lot.Dog);
				r["dd"] = lot.Dog.Data();
			}
		}

		/// <summary>Takes an item (i, idx) or a dog (di) from the seller for a lot; null (and the reply fails) when not there.</summary>
		static Lot Take(Req r, Player u, bool dog)
		{
			var lot = new Lot { Seller = u.Id, Start = DateTime.Now };
			if (dog)
			{
				lot.Dog = u.Dog(r.I("di"));
				if (lot.Dog == null || u.Dogs.Count <= 1) { r.Fail(); return null; }
				u.Dogs.Remove(lot.Dog);
				if (u.MainDog == lot.Dog.Id) u.MainDog = u.Dogs[0].Id;
			}
			else
			{
				lot.Item = u.Find(r.S("i") + "_" + r.S("idx"));
				if (lot.Item == null) { r.Fail(); return null; }
				u.Bag.Remove(lot.Item);
			}
			return lot;
		}

		void Market(Req r)
		{
			var u = r.U;
			var lot = r.St.Lots.Find(l => l.Id == r.I("uuid"));
			switch (r.Cmd)
			{
				case "1":
				{
					// market_type 1 items, 2 dogs, 3 mine, 4 mine expired; pages of lots older than uuid
					int type = r.I("market_type"), before = r.Has("uuid") ? r.I("uuid") : int.MaxValue;
					var list = r.St.Lots.Where(l => l.Id < before && (type == 1 ? l.Item != null && !l.Expired : type == 2 ? l.Dog != null && !l.Expired
						: l.Seller == u.Id && (type == 3 || l.Expired)));
					r["market_data"] = list.OrderByDescending(l => l.Id).Take(MarketPage).ToDictionary(l => l.Id.ToString(), l => (object)l.Market(r.St));
					break;
				}
				case "2":
					if (lot == null || lot.Expired) { r.Fail(); r["ret_type"] = "0_4"; return; }
					if (lot.Seller == u.Id) { r.Fail(); r["ret_type"] = "0_5"; return; }
					if (!(lot.Gold ? r.Pay(lot.Price, 0) : r.Pay(0, lot.Price))) { r["ret_type"] = "0_1"; return; }
					var seller = r.St.Get(lot.Seller);
					if (lot.Gold) seller.Gm += lot.Price;
					else seller.Rmb += lot.Price;
					r.St.Lots.Remove(lot);
					Hand(r, u, lot);
					r["market_data"] = lot.Market(r.St);
					r["md"] = u.Money();
					break;
				case "3":
				case "7":
				{
					if (r.Cmd == "7" && (lot == null || lot.Seller != u.Id || !lot.Expired)) { r.Fail(); r["ret_type"] = "0_4"; return; }
					// the fee of the time chosen (xml/marketFee: time hours, type 1 game money / 2 bones, count); the first of a day is free
					var fee = r.Data.Row("xml/marketFee", r.S("time_limit")) ?? new Dictionary<string, int>();
					bool free = r.S("time_limit") == "1" && u.LastMarketAdd.Date != DateTime.Today;
					int count = free ? 0 : fee.GetValueOrDefault("count");
					if (r.Cmd == "3")
					{
						if (r.St.Lots.Count(l => l.Seller == u.Id) >= 20 || r.I("price") <= 0) { r.Fail(); r["ret_type"] = "0_5"; return; }
						if (fee.GetValueOrDefault("type", 1) == 1 ? u.Gm < count : u.Rmb + u.BindRmb < count) { r.Fail(); r["ret_type"] = "0_3"; return; }
						lot = Take(r, u, r.I("obj_type") == 2);
						if (lot == null) return;
						lot.Id = r.St.NextLot++;
						lot.Price = r.I("price");
						lot.Gold = r.S("price_is_gold") == "1" || r.S("price_is_gold") == "True";
						lot.Des = r.S("seller_des");
						r.St.Lots.Add(lot);
					}
					if (!(fee.GetValueOrDefault("type", 1) == 1 ? r.Pay(count, 0) : r.Pay(0, count))) { r["ret_type"] = "0_3"; return; }
					lot.TimeLimit = r.I("time_limit");
					lot.Start = DateTime.Now;
					lot.End = DateTime.Now.AddHours(Math.Max(1, fee.GetValueOrDefault("time", 24)));
					u.LastMarketAdd = DateTime.Now;
					r["market_data"] = lot.Market(r.St);
					r["last_market_add_time"] = u.LastMarketAdd;
					r["md"] = u.Money();
					break;
				}
				case "4":
					if (lot == null || lot.Seller != u.Id) { r.Fail(); r["ret_type"] = "0_4"; return; }
					r.St.Lots.Remove(lot);
					Hand(r, u, lot);
					break;
				default:
					r.Fail();
					break;
			}
		}

		// auction street: stores (name, type, family, rate) on a street of slots idx
		void Street(Req r)
		{
			var u = r.U;
			var store = r.St.Stores.Find(s => s.Id == r.I("id"));
			switch (r.Cmd)
			{
				case "1":
				{
					int from = Math.Max(0, r.I("idx"));
					r.St.Stores.RemoveAll(s => s.Expire < DateTime.Now && CloseStore(r.St, s));
					r["auction_street_data"] = r.St.Stores.Skip(from).Take(10).ToDictionary(s => s.Id.ToString(), s => (object)s.Data(r.St));
					r["idx"] = from;
					r["max_cnt"] = r.St.Stores.Count;
					break;
				}
				case "3":
				{
					// a family head opens up to three; a store costs its type's rent (xml/lang/AuctionStoreCfg: id, rateMoney, day) of the family money
					var cfg = r.Data.Row("xml/lang/AuctionStoreCfg", r.S("type")) ?? new Dictionary<string, int>();
					if (!Rent(r, cfg) || r.St.Stores.Count(s => s.Owner == u.Id) >= 3) { r.Fail(); return; }
					store = new Stall { Id = r.St.NextLot++, Owner = u.Id, Name = r.S("name"), Type = r.I("type"), Family = r.I("family_id"), Des = r.S("des"), Rate = r.I("rate_money"),
						Days = Math.Max(1, cfg.GetValueOrDefault("day", 7)) };
					store.Expire = DateTime.Now.AddDays(store.Days);
					r.St.Stores.Add(store);
					r["auction_street_data"] = store.Data(r.St);
					r["idx"] = r.St.Stores.Count - 1;
					r["max_cnt"] = r.St.Stores.Count;
					r["md"] = u.Money();
					break;
				}
				case "4":
				case "5":
					if (store == null || store.Owner != u.Id) { r.Fail(); return; }
					if (r.Cmd == "4")
					{
						if (!Rent(r, r.Data.Row("xml/lang/AuctionStoreCfg", store.Type.ToString()) ?? new Dictionary<string, int>())) { r.Fail(); return; }
						store.Expire = (store.Expire > DateTime.Now ? store.Expire : DateTime.Now).AddDays(store.Days);
					}
					else
					{
						store.Name = r.S("name");
						store.Des = r.S("des");
						store.Rate = r.I("rate_money");
					}
					r["auction_street_data"] = store.Data(r.St);
					r["md"] = u.Money();
					break;
				case "2":
					if (store == null || store.Owner != u.Id) { r.Fail(); return; }
					CloseStore(r.St, store);
					r.St.Stores.Remove(store);
					break;
			}
		}

		// the head of the family pays the rent out of the family money
		static bool Rent(Req r, Dictionary<string, int> cfg)
		{
			var c = r.St.ClanOf(r.U);
			int cost = cfg.GetValueOrDefault("rateMoney");
			if (c == null || c.Members[r.U.Id] != 100 || c.Money < cost) return false;
			c.Money -= cost;
			return true;
		}

		// a closed store's lots go back to their sellers (and bids to their bidders) by auction mail
		static bool CloseStore(ServerState st, Stall s)
		{
			foreach (var lot in st.Auctions.Where(l => l.Store == s.Id).ToList()) EndLot(st, lot, false);
			return true;
		}

		// an auction ends: sold to the top bidder (mail 2 to him, 3 with the money to the seller) or back to the seller (4)
		static void EndLot(ServerState st, Lot lot, bool sold)
		{
			st.Auctions.Remove(lot);
			var seller = st.Get(lot.Seller);
			var buyer = st.Get(lot.Bidder);
			if (sold && buyer != null)
			{
				st.Mail(buyer, 2, lot, 0);
				st.Mail(seller, 3, lot, lot.Price);
			}
			else
			{
				if (buyer != null) st.Mail(buyer, 5, lot, lot.Price);
				st.Mail(seller, 4, lot, 0);
			}
		}

		void Auction(Req r)
		{
			var u = r.U;
			int storeId = r.I("auction_street_id");
			var lot = r.St.Auctions.Find(l => l.Id == r.I("id"));
			foreach (var old in r.St.Auctions.Where(l => l.Expired).ToList()) EndLot(r.St, old, old.Bidder != null);
			if (lot != null && !r.St.Auctions.Contains(lot)) { r.Fail(); r["ret_type"] = "6"; }
			else switch (r.Cmd)
			{
				case "1":
					break;
				case "2":
				{
					// the store's rate (bones) is paid for each lot put up
					var stall = r.St.Stores.Find(s => s.Id == storeId);
					if (stall == null || r.I("bid_price") <= 0 || r.I("fixed_price") > 0 && r.I("fixed_price") < r.I("bid_price")) { r.Fail(); r["ret_type"] = "1"; break; }
					if (u.Rmb + u.BindRmb < stall.Rate) { r.Fail(); r["ret_type"] = "3"; break; }
					var add = Take(r, u, r.I("type") == 2);
					if (add == null) { r["ret_type"] = "1"; break; }
					r.Pay(0, stall.Rate);
					add.Id = r.St.NextLot++;
					add.Store = storeId;
					add.Slot = r.I("auction_idx");
					add.Price = r.I("bid_price");
					add.Fixed = r.I("fixed_price");
					add.Gold = r.S("money_type") == "2"; // the client's money types: 1 bones, 2 game money
					add.Des = r.S("des");
					add.End = DateTime.Now.AddDays(1);
					r.St.Auctions.Add(add);
					break;
				}
				case "3":
					// withdrawn: the goods come back by mail
					if (lot == null || lot.Seller != u.Id || lot.Bidder != null) { r.Fail(); break; }
					storeId = lot.Store;
					r.St.Auctions.Remove(lot);
					r.St.Mail(u, 4, lot, 0);
					break;
				case "4":
				case "5":
				{
					if (lot == null) { r.Fail(); r["ret_type"] = "6"; break; }
					storeId = lot.Store;
					if (lot.Seller == u.Id) { r.Fail(); r["ret_type"] = "2"; break; }
					int price = r.Cmd == "5" ? lot.Fixed : r.I("bid_price");
					if (r.Cmd == "5" ? lot.Fixed <= 0 : price <= lot.Price && lot.Bidder != null || price < lot.Price) { r.Fail(); r["ret_type"] = "4"; break; }
					if (!(lot.Gold ? r.Pay(price, 0) : r.Pay(0, price))) { r["ret_type"] = "3"; break; }
					// the bid before is given back by mail
					var before = r.St.Get(lot.Bidder);
					if (before != null) r.St.Mail(before, 1, lot, lot.Price);
					lot.Bidder = u.Id;
					lot.Price = price;
					if (r.Cmd == "5")
					{
						// bought at the fixed price: the goods to the buyer (mail 6), the price to the seller (mail 7)
						r.St.Auctions.Remove(lot);
						r.St.Mail(u, 6, lot, 0);
						r.St.Mail(r.St.Get(lot.Seller), 7, lot, price);
					}
					r["md"] = u.Money();
					break;
				}
			}
			// a bid is answered with its lot, the rest with the store's lots
			r["auction_data"] = r.Cmd == "4" && (string)r["rm"] == "0" ? lot.Data(r.St)
				: r.St.Auctions.Where(l => l.Store == storeId).ToDictionary(l => l.Id.ToString(), l => (object)l.Data(r.St));
		}
	}
}
