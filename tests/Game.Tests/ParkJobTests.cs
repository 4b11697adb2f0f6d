using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

/// <summary>The park street: a neighbour next door with a chest at his house; the HUD's park button and back home.</summary>
static class ParkJobStreet
{
	/// <summary>The player at the plate after mine (made when there is none), his chest set out again.</summary>
	public static Server.Player Neighbour(GameRun run)
	{
		var st = run.Server.State;
		// The plate after mine. Each test finds the same neighbour again rather than adding a new
		// one.
		int plate = run.Me.Plate + 1;
		var nb = run.Held(() => st.Players.Find(x => x.Plate == plate)) ?? run.Held(() => st.Add("park-" + plate));
		nb.Plate = plate;
		// An empty nick becomes Nb and the plate, so plate 12 gives Nb12.
		if (nb.Nick.Length == 0) nb.Nick = "Nb" + plate;
		// No chest and no chest time, so entering the park sets a new one out; its id is the name
		// of its object on the street.
		nb.ChestId = null;
		nb.ChestTime = default;
		return nb;
	}

	public static void Enter(Player p)
	{
		p.Click("FixUi.park");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Park && Park.i != null && NbInfo.i != null && !DarkUi.i.isAct, 600), p.State());
	}

	/// <summary>To the park and, by the neighbour's card, into his house.</summary>
	public static void Visit(Player p, Server.Player nb)
	{
		Enter(p);
		p.Click(nb.Plate.ToString());
		p.Click("NbInfo.visit");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room && !Global.i.IsMyRoom && DataFactory.VisitUserId == nb.Id && !DarkUi.i.isAct, 600), p.State());
	}

	/// <summary>Home from the park; the HUD keeps what the park hid (the bind button), so the next test starts a new game.</summary>
	public static void Home(GameRun run, Player p)
	{
		// The home button is tapped from the park, so a test that ends elsewhere enters the park
		// first.
		if (Global.i.loc != Locale.Park) Enter(p);
		// a tap while the park is still busy (its friends strip loading) does nothing: the player taps again
		bool home = false;
		// At most three taps, each given 200 frames.
		for (int tap = 0; tap < 3 && !home; tap++)
		{
			p.Click("FixUi.roomYard");
			home = p.RunUntil(() => Global.i.loc == Locale.Room && Global.i.IsMyRoom && !DarkUi.i.isAct, 200);
		}
		Assert.True(home, p.State());
		// Cleared so the next test's InHouse starts a new game rather than reusing this one.
		run.P = null;
	}
}

[Collection("game")]
public class ParkJobChestTests
{
	readonly GameRun run;

	public ParkJobChestTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void TheDogWalksToANeighboursChestAndOpensItForPower()
	{
		var p = run.InHouse();
		var nb = ParkJobStreet.Neighbour(run);
		int power = run.Me.Power;
		long gm = run.Me.Gm, rmb = run.Me.Rmb;
		// Items are counted by Num, so a stack grown by one counts as one more.
		int items = run.Held(() => run.Me.Bag.Sum(i => i.Num));
		ParkJobStreet.Enter(p);
		try
		{
			string chest = nb.ChestId;
			Assert.NotNull(GameObject.Find(chest));
			p.Click(chest);
			Assert.True(p.RunUntil(() => p.Alert != null, 300), p.State());

			// The open request names his plate and the chest's id.
			Assert.Contains(run.Server.Received, c => c["m"] == "cs" && c["u"] == nb.Plate.ToString() && c["uuid"] == chest);
			Assert.Null(nb.ChestId);
			Assert.Equal(power - Constants.USE_POWER_CHEST, run.Me.Power);
			Assert.Equal(run.Me.Power, DataFactory.MyUserData.power);
			// what was in it: an item, coins, bones or both, as the alert says
			int got = run.Held(() => run.Me.Bag.Sum(i => i.Num)) - items;
			string[] says = { "10021", "10022", "10023", "10024" };
			// Only the text before the first placeholder is compared, since the alert fills in
			// what was found.
			Assert.Contains(says, id => p.Alert.Contains(LangMgr.GetMsgContent(id).Split('{')[0]));
			// Either one item more, or more Gm or Rmb than before.
			Assert.True(got == 1 || run.Me.Gm > gm || run.Me.Rmb > rmb);
			Assert.Equal(run.Me.Gm, DataFactory.MyUserData.gameMoney);
			Assert.Equal(run.Me.Rmb, DataFactory.MyUserData.rmbMoney);
			// ok dismisses the alert; only then does the box close and its object go.
			p.Command("ok");
			Assert.True(p.RunUntil(() => !Park.i.isOpenBox, 200), p.State());
			Assert.Null(GameObject.Find(chest));
		}
		finally
		{
			ParkJobStreet.Home(run, p);
		}
	}

	[Fact]
	public void AChestOpenedByAnotherOrWithoutPowerGivesNothing()
	{
		var p = run.InHouse();
		var nb = ParkJobStreet.Neighbour(run);
		var me = run.Me;
		int power = me.Power;
		ParkJobStreet.Enter(p);
		try
		{
			// someone else opened it while the dog walked there
			string chest = nb.ChestId;
			// A chest id other than the one tapped: the server finds it already opened, the alert
			// says so and no power is spent.
			nb.ChestId = "opened";
			p.Click(chest);
			Assert.True(p.RunUntil(() => p.Alert != null, 300), p.State());
			Assert.Contains(LangMgr.GetMsgContent("10012"), p.Alert);
			p.Command("ok");
			Assert.Null(GameObject.Find(chest));
			Assert.Equal(power, me.Power);

			// a chest with no power left: the tired dog's alert, and the chest stays shut on the server
			ParkJobStreet.Home(run, p);
			nb.ChestId = null;
			nb.ChestTime = default;
			ParkJobStreet.Enter(p);
			// Power is emptied only once the chest is out on the street.
			me.Power = 0;
			chest = nb.ChestId;
			p.Click(chest);
			Assert.True(p.RunUntil(() => p.Alert != null, 300), p.State());
			Assert.Contains(string.Format(LangMgr.GetMsgContent("10013"), DataFactory.MyGameData.Name), p.Alert);
			// cancel leaves the chest shut, so its id stays on the server.
			p.Command("cancel");
			Assert.Equal(chest, nb.ChestId);
			Assert.Equal(0, me.Power);
		}
		finally
		{
			// Power is put back even when an assert fails, for the tests after this one.
			me.Power = power;
			ParkJobStreet.Home(run, p);
		}
	}
}

[Collection("game")]
public class ParkJobVisitTests
{
	readonly GameRun run;

	public ParkJobVisitTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void TheNeighboursCardVisitsHisHouse()
	{
		var p = run.InHouse();
		var nb = ParkJobStreet.Neighbour(run);
		int visits = nb.Visits;
		ParkJobStreet.Enter(p);
		try
		{
			// his house along the street shows its roof, walls, door and plate, and still does once found by his number in the find bar
			for (int find = 0; find < 2; find++)
			{
				foreach (string part in new[] { CatUnitRoom.HOUSE_TOP_PATH, CatUnitRoom.HOUSE_WALL_PATH, CatUnitRoom.HOUSE_DOOR_PATH, CatUnitRoom.HOUSE_DOOR_ID_PATH })
					Assert.True(p.RunUntil(() => GameObject.Find(nb.Plate.ToString()).transform.FindChild(part).childCount > 0, 5), find + " " + part);
				// The second pass checks the parts again after the find, then stops.
				if (find > 0) break;
				p.Click("ParkUi.findExt");
				// Sixty frames for the find bar to open before its field is written.
				p.Frames(60);
				p.Command("text findStr " + nb.Plate);
				p.Click("ParkUi.findOk");
				Assert.True(p.RunUntil(() => !DarkUi.i.isAct && !ParkMgr.i.isFind && GameObject.Find(nb.Plate.ToString()) != null, 600), p.State());
				p.Frames(30);
			}
			// (the house found shows his card already)
			if (p.Find("NbInfo.visit")?.activeInHierarchy != true || NbInfo.i.nick.text != nb.Nick) p.Click(nb.Plate.ToString());
			Assert.Equal(nb.Nick, NbInfo.i.nick.text);
			p.Click("NbInfo.visit");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room && !Global.i.IsMyRoom && !DarkUi.i.isAct, 600), p.State());

			Assert.Equal(nb.Id, DataFactory.VisitUserId);
			// A visit counts once on his side and leaves him news from me with 10003.
			Assert.Equal(visits + 1, nb.Visits);
			Assert.True(run.Held(() => nb.News.Exists(n => n.From == run.Me.Id && n.MsgId == "10003")));
			// The client's data for him carries the nick the server holds.
			Assert.Equal(nb.Nick, DataFactory.GetData<UserData>(nb.Id).NickName);
		}
		finally
		{
			ParkJobStreet.Home(run, p);
		}
	}

	[Fact]
	public void MyOwnHouseShowsTheRoofWallDoorAndPlateOfANeighboursUnchangedOne()
	{
		var p = run.InHouse();
		var nb = ParkJobStreet.Neighbour(run);
		// Each item's Pos as it was, to put back in finally.
		var was = run.Held(() => run.Me.Bag.ToDictionary(i => i, i => i.Pos));
		Server.Item roof = null;
		ParkJobStreet.Enter(p);
		try
		{
			// each part of my house, a new player's, with the picture of the same part of his next door, a house never
			// changed either; the wall with its paint
			string Shows(Server.Player owner, string part)
			{
				var t = GameObject.Find(owner.Plate.ToString())?.transform.FindChild(part);
				// The name of the first child's texture, or null when the part is missing or
				// empty. The roof check below compares it with the item id.
				return t == null || t.childCount == 0 ? null : t.GetChild(0).renderer.material.mainTexture?.name;
			}
			foreach (string part in new[] { CatUnitRoom.HOUSE_TOP_PATH, CatUnitRoom.HOUSE_WALL_PATH, CatUnitRoom.HOUSE_DOOR_PATH, CatUnitRoom.HOUSE_DOOR_ID_PATH })
			{
				// A new player's house and an unchanged neighbour's show the same texture for each
				// part.
				Assert.True(p.RunUntil(() => !string.IsNullOrEmpty(Shows(nb, part)) && Shows(run.Me, part) == Shows(nb, part), 5), part + " " + Shows(run.Me, part) + " " + Shows(nb, part));
			}

			// a small roof held in the bag, not in use: my card's paint button opens the house page, the roof is put on from its bag
			// and the page closed by its close button; my house shows the roof, the server holds it in use, and so after a restart
			roof = run.Held(() => run.Me.Give("70100101"));
			// A relogin so the client's bag holds the roof just given.
			p = run.Relogin();
			ParkJobStreet.Enter(p);
			// (the park opens at my house, its card shown already)
			if (p.Find("NbInfo.tfPaint")?.activeInHierarchy != true) p.Click(run.Me.Plate.ToString());
			p.Click("NbInfo.tfPaint");
			Assert.True(p.RunUntil(() => CatShopUI.IsOpen, 60), p.State());
			p.Click("type1");
			p.Click(roof.Key);
			Assert.True(p.RunUntil(() => Shows(run.Me, CatUnitRoom.HOUSE_TOP_PATH) == roof.Id, 30), p.State());
			p.Click("CatShopUI/OnClickClose");
			Assert.False(CatShopUI.IsOpen);
			// Waits for the server: the roof has a Pos, and no other item whose id starts with 701
			// keeps one.
			Assert.True(p.RunUntil(() => run.Held(() => roof.Pos.Length > 0 && !run.Me.Bag.Exists(i => i != roof && i.Id.StartsWith("701") && i.Pos.Length > 0)), 300), p.State());
			Assert.Equal(roof.Id, Shows(run.Me, CatUnitRoom.HOUSE_TOP_PATH));
			// After a restart the house is drawn from what the server holds.
			p = run.Relogin();
			ParkJobStreet.Enter(p);
			Assert.True(p.RunUntil(() => Shows(run.Me, CatUnitRoom.HOUSE_TOP_PATH) == roof.Id, 30), Shows(run.Me, CatUnitRoom.HOUSE_TOP_PATH));
		}
		finally
		{
			// the house as it was, for the tests after this one
			if (roof == null) ParkJobStreet.Home(run, p);
			else
			{
				// Held takes a function, hence the return 0. The roof goes, each item's Pos is put
				// back, and the relogin shows the house as it was.
				run.Held(() => { run.Me.Bag.Remove(roof); foreach (var kv in was) kv.Key.Pos = kv.Value; return 0; });
				run.Relogin();
			}
		}
	}

	[Fact]
	public void TheFindBarTakesAHouseNumberTypedAndShowsThatHouse()
	{
		var p = run.InHouse();
		var far = run.Held(() => run.Server.State.Add("park-far"));
		far.Nick = "Far";
		ParkJobStreet.Enter(p);
		try
		{
			// Exceptions are counted here so the check below looks only at those thrown since.
			int ex = Host.Exceptions.Count;
			// the bar opened, its field tapped, the number typed and found
			p.Click("ParkUi.findExt");
			// Taps the field's place on screen each frame until the native field has focus.
			Assert.True(p.RunUntil(() => { Host.QueueGuiClick(Tool.PxRect(47, 304, 206, 48).center); return Native.i.IsFieldFocus("Park.find"); }, 100), p.State());
			// (the number typed in and read by the field before the keyboard is put away)
			Host.Type(far.Plate.ToString(), false);
			// One frame for the field to read the text.
			p.Frames(1);
			p.Click("ParkUi.findOk");
			Assert.True(p.RunUntil(() => p.Find(far.Plate.ToString())?.activeInHierarchy == true && !DarkUi.i.isAct, 600), p.State());
			p.Click(far.Plate.ToString());
			Assert.True(p.RunUntil(() => NbInfo.i.nick.text == far.Nick, 300), p.State());
			TouchWalkTests.NoExceptionSince(ex, "ParkUi", "Native", "Tool");
			// (the street round the found house loaded before the player leaves)
			p.Frames(300);
		}
		finally
		{
			ParkJobStreet.Home(run, p);
		}
	}

	[Fact]
	public void OnAVisitMyDogAndTheHostsDogMeetThenGoBackToStanding()
	{
		// Whether the tutorial was still on before it is skipped, so finally can put it back.
		bool guide = run.InHouse() != null && TaskManager.IsOnGuide;
		var p = run.PastTutorial();
		var nb = ParkJobStreet.Neighbour(run);
		ParkJobStreet.Enter(p);
		try
		{
			// DogMgr pairs my dog with the host's as they meet: at most once a minute, half the time, both run to the place between
			// them to lick, or else one walks off and the other follows it; the player visits again until they lick
			CmdData mine, host;
			// Ten visits at most, since the lick comes only by chance on each meeting.
			for (int visit = 0; ; visit++)
			{
				// A long wait before each visit, as the dogs pair at most once a minute.
				p.Frames(1800);
				// back from his house the park shows his card already
				if (p.Find("NbInfo.visit")?.activeInHierarchy != true || NbInfo.i.nick.text != nb.Nick) p.Click(nb.Plate.ToString());
				p.Click("NbInfo.visit");
				Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room && !Global.i.IsMyRoom && !DarkUi.i.isAct, 600), p.State());
				mine = DataFactory.GetData<CmdData>(DogMgr.mySltName);
				host = DataFactory.GetData<CmdData>(DogMgr.i.GetAnotherDog(DogMgr.mySltName).name);
				var pair = new System.Collections.Generic.HashSet<string> { "t_lick", "t_lick_run", "t_follow", "t_follow_to" };
				// Either dog may start the pairing, so both states are watched.
				Assert.True(p.RunUntil(() => pair.Contains(mine.NowState) || pair.Contains(host.NowState), 6000), p.State());
				// Otherwise it was a follow, so back to the park to visit again.
				if (mine.NowState.StartsWith("t_lick")) break;
				Assert.True(visit < 9, "no lick in ten visits");
				ParkJobStreet.Enter(p);
			}
			// both walk to the place between them, one licks and the other is licked there, then both stand
			var steps = new System.Collections.Generic.HashSet<string>();
			Assert.True(p.RunUntil(() =>
			{
				steps.Add(mine.NowBehav);
				// The prefix tells the host's behaviours from mine in the one set.
				steps.Add("host " + host.NowBehav);
				return mine.NowState == "stand" && host.NowState == "stand";
			}, 6000), mine.NowState + " " + host.NowState);
			// One licks while the other walks to be licked, and which is which can go either way.
			Assert.True(steps.IsSupersetOf(new[] { "lick_loop", "host to_lick" }) || steps.IsSupersetOf(new[] { "to_lick", "host lick_loop" }), string.Join(" ", steps));
		}
		finally
		{
			ParkJobStreet.Home(run, p);
			// the tests that follow find the tutorial where it was
			if (guide && run.Held(() => run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST))) run.Relogin();
		}
	}
}

[Collection("game")]
public class ParkJobFriendTests
{
	readonly GameRun run;

	public ParkJobFriendTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void TheNeighboursCardMakesHimAFriendAndTheFriendsStripDeletesHim()
	{
		var p = run.InHouse();
		var nb = ParkJobStreet.Neighbour(run);
		// the friends achievement not yet begun: its first stage's award goes with the friends' list fetched next
		run.Held(() => run.Me.Friends.Remove(nb.Id) | run.Me.Achieves.Remove(15));
		// The client's count for achievement 15 is reset too, to match the server.
		DataFactory.GetData<AchieveData>(DataFactory.MyUserId).SetTargetVal("15", 0);
		var had = run.Held(() => run.Me.Bag.Select(i => i.Key).ToList());
		ParkJobStreet.Enter(p);
		try
		{
			p.Click(nb.Plate.ToString());
			p.Click("NbInfo.beFrd");
			// The notice shows at once, before the server answers.
			Assert.Equal(LocalLang.Park.beFrd, p.Notice);
			Assert.True(p.RunUntil(() => ParkMgr.i.HasFrdByYxId(nb.Id), 300), p.State());

			Assert.Contains(nb.Id, run.Held(() => run.Me.Friends.ToList()));

			// his cell in the friends' strip at once, then its delete button
			Assert.NotNull(p.Find(nb.Id));

			// the game entered again fetches the friends' list, and with it the achievement and its award
			ParkJobStreet.Home(run, p);
			p = run.Relogin();
			// The award is a 30110001 item the bag did not hold before; First throws if none came.
			string award = run.Held(() => run.Me.Bag.First(i => i.Id == "30110001" && !had.Contains(i.Key)).Key);
			Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.Values.Any(l => l.Exists(b => b.key == award)), 60), p.State());
			// The achievement's target equals the number of friends the server holds for me.
			Assert.Equal(run.Held(() => run.Me.Friends.Count), DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("15"));
			// back in the park another time: the friends' strip shows him
			ParkJobStreet.Enter(p);
			Assert.True(p.RunUntil(() => Friend.i != null && p.Find(nb.Id) != null, 100), p.State());
			// Tapping the background of his cell selects him as the strip's friend.
			p.Click(nb.Id + "/bg");
			Assert.Equal(nb.Id, Friend.i.frd.sId);
			p.Click("Friend.del");
			Assert.Contains(string.Format(LangMgr.GetMsgContent("10085"), nb.Nick), p.Alert);
			p.Command("ok");
			Assert.True(p.RunUntil(() => !run.Held(() => run.Me.Friends.Contains(nb.Id)), 300), p.State());
			Assert.False(ParkMgr.i.HasFrdByYxId(nb.Id));
			// and his cell is gone from the strip at once
			Assert.Null(p.Find(nb.Id));
		}
		finally
		{
			ParkJobStreet.Home(run, p);
		}
	}

	[Fact]
	public void AfterHalfAnHourTheParksFriendsStripShowsAFriendMadeMeanwhile()
	{
		var p = run.InHouse();
		// a friend on the server made meanwhile, and more than half an hour of play (the park then fetches the friends anew)
		var bob = GamesNewsJob.NewsJobTests.Other(run, "Bob");
		run.Held(() => run.Me.Friends.Add(bob.Id));
		// One frame then advances frdUpdTime + 1 of game time, since timeScale times FrameTime
		// gives that. It goes back to 1 straight after so the rest runs at normal speed.
		Time.timeScale = (Constants.frdUpdTime + 1) / Player.FrameTime;
		p.Frames(1);
		Time.timeScale = 1;
		ParkJobStreet.Enter(p);
		try
		{
			Assert.True(p.RunUntil(() => Friend.i != null && p.Find(bob.Id) != null, 100), p.State());
		}
		finally
		{
			run.Held(() => run.Me.Friends.Remove(bob.Id));
			ParkJobStreet.Home(run, p);
		}
	}
}

[Collection("game")]
public class ParkJobBeautyTests
{
	readonly GameRun run;

	public ParkJobBeautyTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void BeautyStreetShowsTheEntriesAndAVoteNeedsTheLevelThenCountsOnTheServer()
	{
		var p = run.InHouse();
		// another player with a house far down the street, her dog entered in beauty street
		var bea = GamesNewsJob.NewsJobTests.Other(run, "Bella");
		bea.Plate = 900;
		var entry = run.Held(() =>
		{
			var e = run.Server.State.Beauty.Find(x => x.Owner == bea.Id);
			if (e == null) run.Server.State.Beauty.Add(e = new Server.BeautyEntry { Owner = bea.Id, Dog = bea.MainDog });
			// My earlier vote is taken off so a vote for her counts again.
			e.Voters.Remove(run.Me.Id);
			return e;
		});
		int level = DataFactory.MyUserData.level, tickets = entry.Tickets;
		// Three votes left, on the client and the server alike.
		DataFactory.MyUserData.beautyCnt = run.Held(() => run.Me.BeautyCnt = 3);
		ParkJobStreet.Enter(p);
		try
		{
			p.Click("FixUi.guiMenuPark");
			p.Frames(30);
			p.Click("FixUi.buty");
			// Her place is her 1-based index in the server's list, and also the name of her house
			// object.
			string place = (run.Server.State.Beauty.IndexOf(entry) + 1).ToString();
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Buty && Park.i != null && !DarkUi.i.isAct && GameObject.Find(place) != null, 600), p.State());
			var room = GameObject.Find(place).GetComponent<CatUnitRoom>();
			// The ticket label is bTkt followed by the count.
			Assert.Equal(LocalLang.Park.bTkt + tickets, room.tktNum.text);
			Assert.NotNull(room.bDog);

			// a vote below the level the street asks: the level's alert, nothing sent
			DataFactory.MyUserData.level = Constants.butyVoteLv - 1;
			// her card: open on the street's first place already, else a tap on her place opens it
			if (p.Find("NbInfo.vote")?.activeInHierarchy != true || NbInfo.i.nick.text != bea.Nick) p.Click(place);
			Assert.Equal(bea.Nick, NbInfo.i.nick.text);
			p.Click("NbInfo.vote");
			Assert.Contains(string.Format(LangMgr.GetMsgContent("10216"), Constants.butyVoteLv), p.Alert);
			p.Command("ok");
			Assert.Equal(tickets, entry.Tickets);

			DataFactory.MyUserData.level = Constants.butyVoteLv;
			p.Click("NbInfo.vote");
			Assert.True(p.RunUntil(() => entry.Tickets == tickets + 1, 200), p.State());
			Assert.Contains(run.Me.Id, entry.Voters);
			// the vote's alert with the day's votes left; a second vote for her is refused, and the votes left stay as they
			// are, on the client and on the server
			Assert.True(p.RunUntil(() => p.Alert != null, 100), p.State());
			p.Command("ok");
			p.Click("NbInfo.vote");
			Assert.True(p.RunUntil(() => p.Alert?.Contains(LangMgr.GetMsgContent("10251")) == true, 100), p.State());
			p.Command("ok");
			// One vote counted, so 3 left becomes 2; the refused one costs nothing.
			Assert.Equal((tickets + 1, 2), (entry.Tickets, DataFactory.MyUserData.beautyCnt));
			Assert.Equal(2, run.Held(() => run.Me.BeautyCnt));
		}
		finally
		{
			// The level changed above is put back.
			DataFactory.MyUserData.level = level;
			ParkJobStreet.Home(run, p);
		}
	}
}

[Collection("game")]
public class ParkJobBlacklistTests
{
	readonly GameRun run;

	public ParkJobBlacklistTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void AVisitorIsBlacklistedFromHisNewsAndTheParksBlacklistRemovesHim()
	{
		run.InHouse();
		// past the first steps' guide, during which no news is fetched; another player visits
		run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST);
		var cal = GamesNewsJob.NewsJobTests.Other(run, "Cal");
		// Sent in Cal's session with my id, as his visit. The restart below then fetches my news
		// with him in it.
		run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "u", ["cmd"] = "1", ["i"] = run.Me.Id, ["vr"] = "1" }, cal.Session);
		// A restart so the news is fetched, now past the guide.
		run.Start();
		var p = run.InHouse();
		try
		{
			Assert.True(p.RunUntil(() => MsgManager.Instance.GetMsgDataList(run.Me.Id, 5).Exists(m => m.fromId == cal.Id), 100), p.State());
			p.Frames(20);
			// A reward window that opens on start is closed first.
			if (RwdUI.IsOpen) p.Click("RwdUI.guiClose");
			p.Click("UserUi.guiMsgs");
			Assert.True(p.RunUntil(() => NewsUI.IsOpen, 100), p.State());
			p.Frames(2);
			// his row (a finger on its text), then its blacklist button
			var row = NewsUI.i.itemList.First(r => r.fromUserId == cal.Id);
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.msgText);
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.guiAddBlackList);
			Assert.Contains(MsgManager.GetMsgContent("10260"), p.Alert);
			p.Command("ok");
			// Both the server's list and the client's hold him.
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Black.Contains(cal.Id)) && ParkMgr.i.IsInBlackList(cal.Id), 100), p.State());
			p.Click("NewsUI.btnClose");

			// the park's friends strip, its blacklist: his cell, then its button (the delete picture there)
			ParkJobStreet.Enter(p);
			Assert.True(p.RunUntil(() => Friend.i != null, 100), p.State());
			p.Click("Friend.m_blacklistBtn");
			Assert.True(p.RunUntil(() => p.Find(cal.Id) != null, 100), p.State());
			p.Click(cal.Id + "/bg");
			p.Click("Friend.visit");
			Assert.Contains(MsgManager.GetMsgContent("10258", new[] { cal.Nick }), p.Alert);
			p.Command("ok");
			Assert.True(p.RunUntil(() => !run.Held(() => run.Me.Black.Contains(cal.Id)), 100), p.State());
			Assert.False(ParkMgr.i.IsInBlackList(cal.Id));
			Assert.Null(p.Find(cal.Id));
		}
		finally
		{
			// The guide's last task is taken off again for the tests that follow.
			run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST);
			if (NewsUI.IsOpen) NewsUI.Unact();
			ParkJobStreet.Home(run, p);
		}
	}
}
