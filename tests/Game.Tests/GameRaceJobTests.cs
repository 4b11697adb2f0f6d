using System.Collections.Generic;
using GameHost;
using Xunit;

[Collection("game")]
public class GameRaceJobRaceTests
{
	readonly GameRun run;
	public GameRaceJobRaceTests(GameRun run) { this.run = run; }

	/// <summary>From the house to the park, then the park menu's sport button; the race track's menu once it is up.</summary>
	Player ToTrack()
	{
		var p = run.InHouse();
		// the track opens to dogs of level 15 and up; two other players with dogs to race against
		DataFactory.MyGameData.Level = run.Me.Dogs[0].Level = Constants.SPORT_OPEN_LVL;
		for (int k = 0; k < 2; k++)
		{
			var o = run.Server.State.Add("racer-" + p.FrameCount + k);
			o.Dogs.Add(new Server.Dog { Owner = o.Id, Id = o.NextDogId++, Type = 1, Name = "Dash" + k });
		}
		p.Click("FixUi.park");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Park && Park.i != null && !DarkUi.i.isAct, 600), p.State());
		p.Frames(30);
		p.Click("FixUi.guiMenuPark");
		p.Frames(30);
		p.Click("FixUi.guiSport");
		Assert.True(p.RunUntil(() => SportOutUi.i != null && SportOutUi.i.isAct, 900), p.State());
		p.Frames(90);
		return p;
	}

	[Fact]
	public void TheTrackOpensForALevel15DogAndARankedMatchAsksTheServerForRivals()
	{
		var p = ToTrack();
		Assert.Equal(run.Me.Id, SportOutUi.i.me.sId);
		Assert.True(run.Server.Received.Exists(r => r.GetValueOrDefault("m") == "sp" && r.GetValueOrDefault("cmd") == "1"));
		p.Click("SportOutUi.match");
		Assert.Equal(SportMode.Match, Sport.i.mode);
		Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r.GetValueOrDefault("m") == "sp" && r.GetValueOrDefault("cmd") == "2"), 100), p.State());
		// the track is left for the house by the next test's start
		Assert.Equal(Locale.Sport, Global.i.loc);
	}

	[Fact]
	public void TheServerRanksABetRaceAndMovesTheBetInCoinsOrBonesAndPaysAMatchOnlyToItsWinner()
	{
		run.InHouse();
		var me = run.Me;
		string session = me.Session, rival = run.Server.State.Add("rival-" + me.Id).Id;
		var bet = new Dictionary<string, string> { ["m"] = "sp", ["cmd"] = "7", ["bu"] = me.Id + "_" + rival, ["bc"] = "3" };
		for (int k = 0; k < 20; k++)
		{
			bool coins = k % 2 == 0;
			bet["bcn"] = coins ? "true" : "false";
			(long gm, long rmb) = (me.Gm = 10, me.Rmb = 10);
			string ranked = System.Text.Json.JsonDocument.Parse(run.Server.Answer(bet, session)).RootElement.GetProperty("bu").GetString();
			int won = ranked.StartsWith(me.Id) ? 3 : -3;
			Assert.Equal(coins ? (gm + won, rmb) : (gm, rmb + won), (me.Gm, me.Rmb));
		}
		int wins = me.MatchWins;
		long before = me.Gm;
		run.Server.Answer(new Dictionary<string, string> { ["m"] = "sp", ["cmd"] = "6", ["pr"] = rival + "_" + me.Id }, session);
		Assert.Equal((before, wins), (me.Gm, me.MatchWins));
		run.Server.Answer(new Dictionary<string, string> { ["m"] = "sp", ["cmd"] = "6", ["pr"] = me.Id + "_" + rival }, session);
		Assert.Equal((before + 50, wins + 1), (me.Gm, me.MatchWins));
	}
}
