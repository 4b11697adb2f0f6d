using System.Collections.Generic;
using System.Linq;
using GameHost;
using Xunit;

[Collection("game")]
public class GameRaceJobRaceTests
{
	readonly GameRun run;
	public GameRaceJobRaceTests(GameRun run) { this.run = run; }

	/// <summary>From the house to the park, then the park menu's sport button; the race track's menu once it is up, or the
	/// mode named picked there and its rivals' cards filled.</summary>
	Player ToTrack(string mode = null)
	{
		var p = run.InHouse();
		// the track opens to dogs of level 15 and up; two other players with dogs to race against
		DataFactory.MyGameData.Level = run.Me.Dogs[0].Level = Constants.SPORT_OPEN_LVL;
		// gold for a stake, whatever the tests before left
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 1000;
		for (int k = 0; k < 2; k++)
		{
			// The frame count in the name keeps each call's rivals new, since the server state
			// lasts across the tests of the collection.
			var o = run.Server.State.Add("racer-" + p.FrameCount + k);
			o.Dogs.Add(new Server.Dog { Owner = o.Id, Id = o.NextDogId++, Type = 1, Name = "Dash" + k });
		}
		p.Click("FixUi.park");
		// Also waits for the dark screen to be gone.
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Park && Park.i != null && !DarkUi.i.isAct, 600), p.State());
		p.Frames(30);
		p.Click("FixUi.guiMenuPark");
		p.Frames(30);
		p.Click("FixUi.guiSport");
		Assert.True(p.RunUntil(() => SportOutUi.i != null && SportOutUi.i.isAct, 900), p.State());
		p.Frames(90);
		// With no mode, the track's menu is left as it is.
		if (mode == null) return p;
		p.Click("SportOutUi." + mode);
		// Every rival card must be filled before the test reads it.
		Assert.True(p.RunUntil(() => SportOutUi.i.currUs != null && SportOutUi.i.currUs.All(u => u != null), 300), p.State());
		return p;
	}

	[Fact]
	public void TheTrackOpensForALevel15DogAndARankedMatchAsksTheServerForRivals()
	{
		var p = ToTrack();
		Assert.Equal(run.Me.Id, SportOutUi.i.me.sId);
		// Opening the track has already asked the server with cmd 1.
		Assert.True(run.Server.Received.Exists(r => r.GetValueOrDefault("m") == "sp" && r.GetValueOrDefault("cmd") == "1"));
		p.Click("SportOutUi.match");
		Assert.Equal(SportMode.Match, Sport.i.mode);
		Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r.GetValueOrDefault("m") == "sp" && r.GetValueOrDefault("cmd") == "2"), 100), p.State());
		// the track is left for the house by the next test's start
		Assert.Equal(Locale.Sport, Global.i.loc);
	}

	[Fact]
	public void ARankedMatchStartsAtTheReadyTapAndTheTrackTapItsClockRunsAndItsRewardIsWhatTheServerPays()
	{
		var p = ToTrack("match");
		p.Click("SportOutUi.ok");
		Assert.True(p.RunUntil(() => p.Alert != null, 30), p.State());
		p.Command("ok");
		// the dogs walk up to the start line and wait there for the ready button
		Assert.True(p.RunUntil(() => Sport.i.dogs.All(d => d != null && d.state == SportState.Ready), 600), p.State());
		// Coins before the race, to compare with the reward that is paid.
		long gm = run.Held(() => run.Me.Gm);
		p.Click("SportInUi.ready");
		// the count down, the gun: the others run, mine at a tap on the track
		Assert.True(p.RunUntil(() => Sport.i.iDog.state == SportState.Gun, 600), p.State());
		TouchWalkTests.Finger(p, new UnityEngine.Vector2(100, 500));
		Assert.True(p.RunUntil(() => Sport.i.isOver, 6000), p.State());
		// each dog's time on the clock, mine in the result, and the reward shown paid on the server and the client
		Assert.DoesNotContain(Sport.i.dRanks, d => d.time == "00:00:00");
		p.Frames(120);
		Assert.Contains(Sport.i.iDog.time, p.Find("SportOutUi.gainTx").guiText.text);
		Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r.GetValueOrDefault("m") == "sp" && r.GetValueOrDefault("cmd") == "6"), 300), p.State());
		p.Frames(10);
		// The coin sum shown is what the server added since before the race.
		Assert.Equal((run.Held(() => run.Me.Gm) - gm).ToString(), p.Find("SportOutUi.coinTx").guiText.text);
		Assert.Equal(run.Held(() => run.Me.Gm), DataFactory.MyUserData.gameMoney);
	}

	[Fact]
	public void ABetOnARivalsDogRunsTheRaceAndTheServersRankingMovesTheStake()
	{
		var p = ToTrack("bet");
		// the second card picked, a stake, the bet made and confirmed
		p.Click("SportOutUi.cards[1]");
		// the tens' arrow up twice, then the min button: a stake of ten, the least
		p.Click("SportOutUi.betUps[1]");
		p.Click("SportOutUi.betUps[1]");
		Assert.Equal(20, SportOutUi.i.cost);
		p.Click("SportOutUi.betMin");
		Assert.Equal(10, SportOutUi.i.cost);
		(long gm, long rmb) = run.Held(() => (run.Me.Gm, run.Me.Rmb));
		// The stake's currency decides which balance is compared after the race.
		bool coins = SportOutUi.i.isBetCoin;
		p.Click("SportOutUi.go");
		Assert.True(p.RunUntil(() => p.Alert != null, 30), p.State());
		p.Command("ok");
		Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r.GetValueOrDefault("m") == "sp" && r.GetValueOrDefault("cmd") == "7"), 600), p.State());
		var bet = run.Server.Received.FindLast(r => r.GetValueOrDefault("m") == "sp" && r.GetValueOrDefault("cmd") == "7");
		// the dog bet on first, then the others
		Assert.Equal((SportOutUi.i.currUs[1].sId, "10"), (bet["bu"].Split('_')[0], bet["bc"]));
		// Sorted on both sides: the same racers, whatever the order after the first.
		Assert.Equal(SportOutUi.i.currUs.Select(u => u.sId).OrderBy(x => x), bet["bu"].Split('_').OrderBy(x => x));
		// the stake won or lost on the server as on the client, and the race run to its end
		Assert.True(p.RunUntil(() => Sport.i.isOver, 6000), p.State());
		long won = run.Held(() => coins ? run.Me.Gm - gm : run.Me.Rmb - rmb);
		// The stake of 10 is either won or lost, with nothing in between.
		Assert.True(won == 10 || won == -10, won.ToString());
		Assert.Equal(run.Held(() => (run.Me.Gm, run.Me.Rmb)), ((long)DataFactory.MyUserData.gameMoney, (long)DataFactory.MyUserData.rmbMoney));
	}

	[Fact]
	public void TheServerRanksABetRaceAndMovesTheBetInCoinsOrBonesAndPaysAMatchOnlyToItsWinner()
	{
		run.InHouse();
		var me = run.Me;
		string session = me.Session, rival = run.Server.State.Add("rival-" + me.Id).Id;
		// a player with no house on the park street is no rival: each card is one the client reads (its plate, its id)
		run.Held(() => run.Server.State.Add("no-plate-" + me.Id).Plate = 0);
		for (int k = 0; k < 10; k++)
			foreach (var card in System.Text.Json.JsonDocument.Parse(run.Server.Answer(new Dictionary<string, string> { ["m"] = "sp", ["cmd"] = "2", ["pm"] = "3" }, session)).RootElement.GetProperty("sd").EnumerateArray())
				Assert.True(card.GetProperty("p_n").ToString() != "0" && card.GetProperty("i").GetString().Length > 0, card.ToString());
		var bet = new Dictionary<string, string> { ["m"] = "sp", ["cmd"] = "7", ["bu"] = me.Id + "_" + rival, ["bc"] = "3" };
		for (int k = 0; k < 20; k++)
		{
			// Even rounds bet coins, odd ones bet bones.
			bool coins = k % 2 == 0;
			bet["bcn"] = coins ? "true" : "false";
			(long gm, long rmb) = (me.Gm = 10, me.Rmb = 10);
			string ranked = System.Text.Json.JsonDocument.Parse(run.Server.Answer(bet, session)).RootElement.GetProperty("bu").GetString();
			// The ranking comes back with the winner's id first.
			int won = ranked.StartsWith(me.Id) ? 3 : -3;
			Assert.Equal(coins ? (gm + won, rmb) : (gm, rmb + won), (me.Gm, me.Rmb));
		}
		int wins = me.MatchWins;
		long before = me.Gm;
		// Ranked second, the player gets neither coins nor a win.
		run.Server.Answer(new Dictionary<string, string> { ["m"] = "sp", ["cmd"] = "6", ["pr"] = rival + "_" + me.Id }, session);
		Assert.Equal((before, wins), (me.Gm, me.MatchWins));
		// Ranked first, the player gets 50 coins and one match win.
		run.Server.Answer(new Dictionary<string, string> { ["m"] = "sp", ["cmd"] = "6", ["pr"] = me.Id + "_" + rival }, session);
		Assert.Equal((before + 50, wins + 1), (me.Gm, me.MatchWins));
	}
}
