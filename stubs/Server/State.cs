// Stand-in of the game's server: the state it holds in memory (players, dogs, bags, money and the rest),
// and how each piece goes out in replies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
	public sealed class ServerState
	{
		public readonly List<Player> Players = new List<Player>();
		/// <summary>Beauty street entries, best first.</summary>
		public readonly List<BeautyEntry> Beauty = new List<BeautyEntry>();
		/// <summary>Interactions between two players' dogs.</summary>
		public readonly List<Bond> Bonds = new List<Bond>();
		public readonly List<Gift> Gifts = new List<Gift>();
		public readonly List<Clan> Clans = new List<Clan>();
		/// <summary>Market lots; auction street stores and their auction lots.</summary>
		public readonly List<Lot> Lots = new List<Lot>(), Auctions = new List<Lot>();
		public readonly List<Stall> Stores = new List<Stall>();
		public int NextLot = 1;
		/// <summary>The limited-time recharge offers' days, none when default.</summary>
		public DateTime ActStart, ActEnd;
		/// <summary>The holiday events' days (sign-in and recharge awards; Children's Day), none when default.</summary>
		public DateTime EventStart, EventEnd;
		/// <summary>The event running in those days: Children's Day (else the spring activity).</summary>
		public bool ChildrenDay;
		/// <summary>Notices on the city, friend, love and system boards; the world marquee (id, text as sent).</summary>
		public readonly List<News> Notices = new List<News>();
		public readonly List<Tuple<int, string>> World = new List<Tuple<int, string>>();
		/// <summary>Store orders already paid out.</summary>
		public readonly HashSet<string> Orders = new HashSet<string>();
		/// <summary>Uploaded pictures by file name, served as downloads.</summary>
		public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
		int nextId = 100001;

		public Player Get(string id) => Players.Find(p => p.Id == id);
		/// <summary>A dog by its key (user id_dog id).</summary>
		public Dog DogOf(string key) => Get(key.Split('_')[0])?.Dog(int.Parse(key.Split('_')[1]));
		public Player BySession(string sid) => sid == null ? null : Players.Find(p => p.Session == sid);
		public Player ByAccount(string account) => Players.Find(p => p.Account != null && p.Account == account);
		/// <summary>The guest (no account) player of a device, the latest made.</summary>
		public Player Guest(string device) => Players.LastOrDefault(p => p.Account == null && p.Device == device);

		/// <summary>Auction mail of a lot for a player: type 1 outbid, 2 won, 3 sold, 4 withdrawn, 5 bid back; money returned with it.</summary>
		public void Mail(Player to, int type, Lot lot, int money)
		{
			if (to != null) to.Mails.Add(new Mail { Id = NextLot++, Type = type, Lot = lot, Money = money, Gold = lot.Gold, Time = DateTime.Now });
		}

		public Clan ClanOf(Player p) => Clans.Find(c => c.Members.ContainsKey(p.Id));

		/// <summary>The player's props with the family and post.</summary>
		public Dictionary<string, object> Props(Player p)
		{
			var d = p.Props();
			var c = ClanOf(p);
			d["family_id"] = c?.Id ?? 0;
			d["post"] = c == null ? 0 : c.Members[p.Id];
			return d;
		}

		public Player Add(string device)
		{
			var p = new Player { Id = (nextId++).ToString(), Device = device, Created = DateTime.Now, Plate = 10001 + Players.Count };
			Players.Add(p);
			// a new player's dog is there before it is adopted: type 0 until the player picks one; hungry and thirsty, as the
			// tutorial's feeding and watering steps find it (xml/lang/task 10004, 10005)
			var d = GameServer.NewDog(p, 0, 1, "");
			d.Hunger = d.Water = 70;
			return p;
		}
	}

	public sealed class Player
	{
		public string Id, Account, Password, Device, Session, Nick = "", Sex = "1", Src = "", Img = "", Sign = "", Birthday = "", Address = "", RealName = "";
		public int Level = 1, Exp, Power = 100, MaxPower = 100, MainDog = 1, RoomType, Star = 1, Love, VipVal, Leaf, LoginDays, RwdTimes;
		public int Plate, Visits, CareType, BeautyCnt = 3, BeautyCups, StoreLevel, ExpCardType, Guard, TodayBattles, TodayConquers, TodayTowers;
		/// <summary>Battle records this player fought or was fought in.</summary>
		public readonly List<object> Battles = new List<object>();
		/// <summary>When the friend card, the exp card and the care robot's time end.</summary>
		public DateTime FriendCard, ExpCard, Robot;
		/// <summary>When each dog card bought ends: a dog more for each while it lasts.</summary>
		public readonly List<DateTime> DogCards = new List<DateTime>();
		public List<object> DogCardData() => DogCards.Select(e => (object)new Dictionary<string, object> { ["i"] = "30600101", ["e"] = e }).ToList();
		public string ChestId;
		public DateTime ChestTime;
		public readonly HashSet<string> Friends = new HashSet<string>(), Black = new HashSet<string>();
		public readonly List<News> News = new List<News>();
		public readonly List<Mail> Mails = new List<Mail>();
		/// <summary>Board messages left for the player (Param as sent), his own notice, his rainbow tree.</summary>
		public readonly List<News> Board = new List<News>();
		public News Status;
		public readonly TreeState Tree = new TreeState();
		/// <summary>Bones bought, rewards claimed, sign-ins; Children's Day candies; lottery spins; the race track.</summary>
		public int Charged, SignDays, Candies, CandyPoints, CandyDays, CandyMakeUp, Lotteries, Practices, Matches, MatchWins;
		public DateTime LastSign, CandySign, SportDay;
		public readonly HashSet<string> Claimed = new HashSet<string>();
		public DateTime LastMarketAdd;
		public long Gm, Rmb, BindRmb;
		public DateTime Created, LastLogin, LastSeen, LastPoop, PowerTime = DateTime.Now, CareStart;
		public int NextDogId = 1, NextIdx = 1, Energy, TotalEnergy, CareHours;
		public bool AutoCare;
		public readonly List<Dog> Dogs = new List<Dog>();
		public readonly List<Item> Bag = new List<Item>();
		public readonly List<Poop> Poops = new List<Poop>();
		/// <summary>The dog a medicine healed since the player's last news poll.</summary>
		public Dog Drugged;
		/// <summary>Tasks done (ids), daily tasks done today, achievement values by id.</summary>
		public readonly HashSet<string> TasksDone = new HashSet<string>();
		public readonly Dictionary<string, DateTime> DailyDone = new Dictionary<string, DateTime>();
		public readonly Dictionary<int, int> Achieves = new Dictionary<int, int>();

		public Dog Dog(int id) => Dogs.Find(d => d.Id == id);

		public Item Give(string itemId, int num = 1)
		{
			var it = new Item { Id = itemId, Idx = NextIdx++, Num = num };
			Bag.Add(it);
			return it;
		}
		public Item Find(string key) => Bag.Find(i => i.Key == key);

		/// <summary>The care robot's auto feeding, while it has time, as the client's dog counts it: each dog's needs in turn
		/// (Dog.Fill) while there is energy; with the energy gone it stops.</summary>
		public void Care()
		{
			if (!AutoCare || Robot <= DateTime.Now) return;
			foreach (var d in Dogs) d.Fill(this);
			if (Energy <= 0) { Energy = 0; AutoCare = false; }
		}

		public Dictionary<string, object> Base() => new Dictionary<string, object>
		{
			["i"] = Id, ["n"] = GameServer.B64(Nick), ["us"] = Sex, ["src"] = Src, ["img"] = Img, ["r"] = RoomType,
			["rn"] = GameServer.B64(RealName), ["b"] = Birthday, ["a"] = GameServer.B64(Address), ["s"] = GameServer.B64(Sign), ["lft"] = LastSeen
		};

		public Dictionary<string, object> Props() => new Dictionary<string, object>
		{
			["data_json"] = new Dictionary<string, object>(), ["lvl"] = Level, ["exp"] = Exp, ["md"] = MainDog, ["mp"] = MaxPower, ["p"] = Power,
			["star"] = Star, ["love"] = Love, ["vipv"] = VipVal, ["cl"] = Leaf, ["p_n"] = Plate, ["store_lvl"] = StoreLevel, ["cfe"] = FriendCard, ["cexpe"] = ExpCard, ["cexpt"] = ExpCardType, ["cexpl"] = Math.Max(0, (int)(ExpCard - DateTime.Now).TotalMinutes), ["beauty_cnt"] = BeautyCnt, ["c_t"] = CareType, ["guard_dog_id"] = Guard,
			["today_battle_cnt"] = TodayBattles, ["today_conquer_cnt"] = TodayConquers, ["today_tower_cnt"] = TodayTowers, ["cme"] = Energy, ["mte"] = TotalEnergy, ["acdf"] = AutoCare ? 1 : 0,
			["hcm"] = Math.Max(0, (int)(Robot - DateTime.Now).TotalMinutes), ["acdt"] = CareHours, ["acst"] = CareStart, ["ltcnt"] = Lotteries,
			["tr_ttl_ts"] = Tree.Total, ["tr_td_ts"] = Tree.Today().Waterers.Values.Sum(), ["tr_i_td_ts"] = Tree.Waterers.GetValueOrDefault(Id), ["t_u"] = string.Join(",", Tree.Helped),
			["s_tr_t"] = Tree.Shakes, ["s_c_b_t"] = Tree.BoneShakes, ["ft"] = Tree.Fruit, ["fppl"] = string.Join(",", Tree.Pickers), ["gfppl"] = string.Join(",", Tree.GoldPickers),
			["fpst"] = Tree.PickStart, ["gfpt"] = Tree.GoldPickStart
		};

		public Dictionary<string, object> Money() => new Dictionary<string, object> { ["gm"] = Gm, ["rmb"] = Rmb, ["bind_rmb"] = BindRmb };
	}

	public sealed class Dog
	{
		public string Owner, Name = "", Skin = "", SendCode = "", Master, CaredBy, CarerName;
		public int Id, Type, Sex = 1, Level = 1, Exp, Health = 100, Store;
		int hunger = 100, water = 100, clean = 300, joy = 100;
		/// <summary>When hunger, water, cleanliness and joy were set: from then each falls a point every few minutes, as the
		/// client's dog does (Constants.DOG_SUB_VAL_PER_MIN by the dog's size, three minutes under level 10).</summary>
		public DateTime HungerAt = DateTime.Now, WaterAt = DateTime.Now, CleanAt = DateTime.Now, JoyAt = DateTime.Now;
		static readonly float[] SubPerMin = { 3f, 3f, 2f, 1.5f, 1.25f, 1f };
		public int Hunger { get => Fallen(hunger, HungerAt); set { hunger = value; HungerAt = DateTime.Now; } }
		public int Water { get => Fallen(water, WaterAt); set { water = value; WaterAt = DateTime.Now; } }
		public int Clean { get => Fallen(clean, CleanAt); set { clean = value; CleanAt = DateTime.Now; } }
		public int Joy { get => Fallen(joy, JoyAt); set { joy = value; JoyAt = DateTime.Now; } }
		int Points(DateTime at) => (int)((DateTime.Now - at).TotalMinutes / SubPerMin[Level < 10 ? 1 : Level < 15 ? 2 : Level < 20 ? 3 : Level < 25 ? 4 : 5]);
		int Fallen(int v, DateTime at) => Math.Max(0, v - Points(at));
		/// <summary>The most hunger, water and cleanliness for the dog's size, as the client counts them; joy tops where the
		/// client's table has it (Constants.MAX_PROPS), whatever the dog's size.</summary>
		public (int Hunger, int Water, int Clean, int Joy) Max
		{
			get { int cap = Level < 10 ? 0 : Math.Min(4, (Level - 5) / 5); return (100 + 50 * cap, 100 + 25 * cap, 300 + 50 * cap, 150); }
		}
		/// <summary>Hunger, water, cleanliness and joy in turn full again while the owner's robot has energy, each for a point of
		/// it every point of time since it was set, however low it fell (BaseDogScript.CheckHungry and the checks after it).</summary>
		public void Fill(Player u)
		{
			var top = Max;
			bool Take(DateTime at) { int n = Points(at); if (n <= 0 || u.Energy <= 0) return false; u.Energy -= n; return true; }
			if (Take(HungerAt)) Hunger = top.Hunger;
			if (Take(WaterAt)) Water = top.Water;
			if (Take(CleanAt)) Clean = top.Clean;
			if (Take(JoyAt)) Joy = top.Joy;
		}
		public int Strength = 15, Agile = 15, Stamina = 15;
		/// <summary>A mother's puppy due date: it goes out as the minutes left (bt, up to 4320, three days; 4321 for none).</summary>
		public DateTime BabyDue;
		public DateTime Born, MasterEnd, CareEnd;
		/// <summary>Servants ("userId_dogId"), skills learnt (id: field worn in, 0 none), skill fields open (1 to 6).</summary>
		public readonly List<string> Servants = new List<string>();
		/// <summary>The dogs ("userId_dogId") it challenged today.</summary>
		public readonly List<string> Fought = new List<string>();
		public readonly Dictionary<int, int> Skills = new Dictionary<int, int>();
		public readonly HashSet<int> Fields = new HashSet<int> { 1 };
		/// <summary>Relatives: the parents (none for a first dog, generation 1) and the partner of an accepted pairing.</summary>
		public Dog Father, Mother, Partner;
		public int Gen = 1;
		public string Key => Owner + "_" + Id;

		/// <summary>The relatives as the client reads them: rela ",father,mother" (keys) with a name rela_key each; blu, bldi, blnm the partner.</summary>
		public string Rela => Father == null ? "" : "," + Father.Key + "," + Mother.Key;

		public Dictionary<string, object> Data()
		{
			var d = Record();
			foreach (var p in new[] { Father, Mother }) if (p != null) d["rela_" + p.Key] = GameServer.B64(p.Name);
			return d;
		}

		Dictionary<string, object> Record() => new Dictionary<string, object>
		{
			["dx"] = Gen, ["rela"] = Rela, ["blu"] = Partner?.Owner ?? "", ["bldi"] = Partner?.Id ?? 0, ["blnm"] = GameServer.B64(Partner?.Name),
			["ui"] = Owner, ["di"] = Id, ["name"] = GameServer.B64(Name), ["t"] = Type, ["lv"] = Level, ["s"] = Sex, ["skin"] = Skin,
			["e"] = Exp, ["hu"] = Hunger, ["w"] = Water, ["c"] = Clean, ["j"] = Joy, ["h"] = Health, ["store"] = Store == 0 ? 1 : Store, ["g_c"] = Born, ["bt"] = BabyDue == default(DateTime) ? 4321 : Math.Max(0, (int)(BabyDue - DateTime.Now).TotalMinutes),
			["c_i"] = CaredBy ?? "0", ["c_n"] = GameServer.B64(CaredBy == null ? "" : CarerName), ["care_time"] = CaredBy == null ? "" : GameServer.Time(CareEnd),
			["battle_prop"] = new Dictionary<string, object> { ["strength"] = Strength, ["agile"] = Agile, ["stamina"] = Stamina },
			["skills"] = Skills.ToDictionary(k => k.Key.ToString(), k => (object)new Dictionary<string, object> { ["bteqsklid"] = k.Key, ["eqsklfld"] = k.Value }),
			["skills_field"] = string.Join(",", Enumerable.Range(0, 7).Select(f => Fields.Contains(f) ? "1" : "0")),
			["xiaodi_list"] = string.Join(",", Servants), ["pk_notes"] = string.Join(",", Fought),
			["brother_user_id"] = Master == null ? "" : Master.Split('_')[0], ["brother_dog_id"] = Master == null ? "0" : Master.Split('_')[1],
			["brother_expire_time"] = Master == null ? DateTime.MinValue : MasterEnd
		};
	}

	public sealed class Item
	{
		public string Id, Pos = "";
		public int Idx, Num = 1, V = -1, SettleType, SettleCost;
		public DateTime? Expire;
		public DateTime SettleEnd;
		public string Key => Id + "_" + Idx;

		public Dictionary<string, object> Data()
		{
			var d = new Dictionary<string, object> { ["i"] = Id, ["idx"] = Idx, ["n"] = Num, ["p"] = Pos };
			if (V >= 0) d["v"] = V;
			if (Expire.HasValue) d["et"] = Expire.Value;
			if (SettleType > 0)
			{
				d["st"] = SettleType;
				d["sl"] = Math.Max(0, (int)(SettleEnd - DateTime.Now).TotalSeconds);
			}
			return d;
		}
	}

	public sealed class Poop
	{
		public string Id;
		public int X, Z;
		public Dictionary<string, object> Data() => new Dictionary<string, object> { ["uuid"] = Id, ["px"] = X, ["pz"] = Z };
	}
}

namespace Server
{
	/// <summary>A news message: msg_prop id MsgId with comma-joined params, from a player (none: the system).</summary>
	public sealed class News
	{
		public string From, MsgId, Param;
		public int Type;
		public DateTime Time;
		public Dictionary<string, object> Data(ServerState st)
		{
			var f = st.Get(From);
			return new Dictionary<string, object> { ["f"] = From ?? "", ["us"] = f?.Sex ?? "1", ["t"] = Type, ["i"] = MsgId, ["p"] = GameServer.B64(Param), ["g_c"] = Time, ["img"] = f?.Img ?? "" };
		}
	}

	/// <summary>A rainbow tree: its waterings in all (its growth), today's by waterer, the trees of others its owner watered
	/// today, today's shakes, its fruit (1 fruit, 2 gold fruit) and who picked them.</summary>
	public sealed class TreeState
	{
		public int Total, Shakes, BoneShakes, Fruit;
		public DateTime Day, PickStart, GoldPickStart;
		public readonly Dictionary<string, int> Waterers = new Dictionary<string, int>();
		public readonly HashSet<string> Helped = new HashSet<string>();
		public readonly List<string> Pickers = new List<string>(), GoldPickers = new List<string>();

		/// <summary>The tree with a new day's counts.</summary>
		public TreeState Today()
		{
			if (Day == DateTime.Today) return this;
			Day = DateTime.Today;
			Waterers.Clear();
			Helped.Clear();
			Shakes = BoneShakes = 0;
			return this;
		}
	}

	public sealed class BeautyEntry
	{
		public string Owner;
		public int Dog, Tickets;
		public readonly HashSet<string> Voters = new HashSet<string>();
	}

	/// <summary>The bond of two players' dogs: intimacy, the state of a gift or closeness request (opt), a pairing.</summary>
	public sealed class Bond
	{
		public string From, To, Opt = "1";
		public int Dog, ToDog, Val, Baby = 1, Rate = 5, Xo, PuppySex = 1;
		public DateTime BabyDue;
		public bool Has(string id) => From == id || To == id;

		/// <summary>As player me sees it: u / di mine, tu / tdi the other's, with the other's names.</summary>
		public Dictionary<string, object> Data(string me, ServerState st)
		{
			bool mine = From == me;
			string tu = mine ? To : From;
			int di = mine ? Dog : ToDog, tdi = mine ? ToDog : Dog;
			var t = st.Get(tu);
			var td = t?.Dog(tdi);
			return new Dictionary<string, object>
			{
				["u"] = me, ["tu"] = tu, ["di"] = di, ["tdi"] = tdi, ["v"] = Val, ["bb"] = Baby, ["rate"] = Rate, ["xc"] = Xo, ["oc"] = Opt,
				["n"] = GameServer.B64(t?.Nick), ["name"] = GameServer.B64(td?.Name), ["s"] = td?.Sex ?? 1, ["lv"] = td?.Level ?? 1
			};
		}

		/// <summary>A puppy born of the pair: its parents (the mother the bitch), a generation after the elder's.</summary>
		public void Born(ServerState st, Dog pup)
		{
			var a = st.Get(From)?.Dog(Dog);
			var b = st.Get(To)?.Dog(ToDog);
			if (a == null || b == null) return;
			(pup.Father, pup.Mother) = a.Sex == 2 ? (b, a) : (a, b);
			pup.Gen = Math.Max(a.Gen, b.Gen) + 1;
		}

		/// <summary>The puppy on its way: the mother's side, the father's, its type and due state.</summary>
		public Dictionary<string, object> Puppy(ServerState st)
		{
			var a = st.Get(From)?.Dog(Dog);
			var b = st.Get(To)?.Dog(ToDog);
			var mother = a != null && a.Sex == 2 ? a : b;
			// u, di: the mother's side, whose owner names the puppy; tu, tdi: the father's
			bool fromMother = mother == a;
			return new Dictionary<string, object>
			{
				["uuid"] = From + "_" + Dog + "_" + To + "_" + ToDog, ["u"] = fromMother ? From : To, ["di"] = fromMother ? Dog : ToDog, ["tu"] = fromMother ? To : From, ["tdi"] = fromMother ? ToDog : Dog,
				["dt"] = mother?.Type ?? 1, ["ds"] = PuppySex, ["rela"] = "," + (mother == a ? b : a)?.Key + "," + mother?.Key, ["dc"] = "", ["s"] = BabyDue <= DateTime.Now ? 2 : 1,
				["mn"] = GameServer.B64(mother?.Name), ["hx"] = a != null && b != null && a.Type != b.Type ? 1 : 0
			};
		}
	}

	/// <summary>A market or auction lot: an item or a dog of the seller, its price (game money when Gold, else bones).</summary>
	public sealed class Lot
	{
		public int Id, Price, Fixed, TimeLimit, Store, Slot;
		public string Seller, Bidder, Des = "";
		public bool Gold;
		public Item Item;
		public Dog Dog;
		public DateTime Start, End;
		public bool Expired => End <= DateTime.Now;

		Dictionary<string, object> Goods(Dictionary<string, object> d)
		{
			if (Item != null) d["bd"] = Item.Data();
			if (Dog != null) d["dd"] = Dog.Data();
			return d;
		}

		public Dictionary<string, object> Market(ServerState st) => new Dictionary<string, object>
		{
			["uuid"] = Id, ["seller_id"] = Seller, ["seller_name"] = GameServer.B64(st.Get(Seller)?.Nick), ["price"] = Price, ["price_is_gold"] = Gold ? 1 : 0,
			["time_limit"] = TimeLimit, ["time_start"] = Start, ["time_end"] = End, ["market_type"] = Item != null ? 1 : 2,
			["data_json"] = Goods(new Dictionary<string, object> { ["seller_des"] = Des })
		};

		public Dictionary<string, object> Data(ServerState st)
		{
			var s = st.Get(Seller);
			return new Dictionary<string, object>
			{
				["id"] = Id, ["auction_idx"] = Slot, ["user_id"] = Seller, ["t_user_id"] = Bidder ?? "0", ["bid_price"] = Price, ["fixed_price"] = Fixed,
				["state"] = 1, ["auction_key"] = Store + "_" + Slot, ["money_type"] = Gold ? 2 : 1, ["type"] = Item != null ? 1 : 2, ["expire"] = End,
				["auction_data_json"] = Goods(new Dictionary<string, object>
				{
					["name"] = GameServer.B64(s?.Nick), ["us"] = s?.Sex ?? "1", ["img"] = s?.Img ?? "", ["t_name"] = GameServer.B64(st.Get(Bidder)?.Nick), ["des"] = Des
				})
			};
		}
	}

	/// <summary>A store on auction street.</summary>
	public sealed class Stall
	{
		public int Id, Type, Family, Rate, Days;
		public string Owner, Name, Des;
		public DateTime Expire;
		public Dictionary<string, object> Data(ServerState st)
		{
			var c = st.Clans.Find(x => x.Id == Family);
			return new Dictionary<string, object>
			{
				["id"] = Id, ["name"] = Name, ["type"] = Type, ["family_id"] = Family, ["expire"] = Expire,
				["auction_street_data_json"] = new Dictionary<string, object> { ["des"] = Des, ["family_name"] = GameServer.B64(c?.Name), ["rate_money"] = Rate, ["family_lv"] = c?.Level ?? 0 }
			};
		}
	}

	public sealed class Mail
	{
		public int Id, Type, Money;
		public bool Gold, Opened;
		public Lot Lot;
		public DateTime Time;
	}

	/// <summary>A family ("dog circle").</summary>
	public sealed class Clan
	{
		// the storage starts at level 1 (the client sizes it by level, 1 to 5)
		public int Id, Level = 1, Points, Money, StoreLevel = 1, ShopLevel;
		/// <summary>Name, declaration and bulletin as the client sends them (base64); the storage and shop settings.</summary>
		public string Name = "", Declaration = "", Bulletin = "", StoreVals = "", ShopVals = "";
		public DateTime Expire;
		/// <summary>Members (and applicants, post 106) by player id, with their post; what each gave; the rights of each post.</summary>
		public readonly Dictionary<string, int> Members = new Dictionary<string, int>();
		public readonly Dictionary<string, int> Given = new Dictionary<string, int>();
		public readonly Dictionary<int, int> Limits = new Dictionary<int, int> { [100] = 255, [101] = 255, [102] = 58, [103] = 42, [104] = 34, [105] = 32 };
		/// <summary>The message board: Param holds the text as sent.</summary>
		public readonly List<News> Board = new List<News>();
	}

	public sealed class Gift
	{
		public string Id, From, To, Item, Msg;
		// an interaction's gift: the giver's dog and the receiver's
		public int State, Dog, ToDog;
		public DateTime Time;
		public Dictionary<string, object> Data(ServerState st)
		{
			var d = new Dictionary<string, object>
			{
				["uuid"] = Id, ["u"] = To, ["fu"] = From, ["fn"] = GameServer.B64(st.Get(From)?.Nick), ["s"] = State, ["sm"] = GameServer.B64(Msg), ["g_c"] = Time, ["i"] = Item
			};
			if (Dog > 0) d["gp"] = GameServer.B64(Dog + "|" + ToDog);
			return d;
		}
	}
}
