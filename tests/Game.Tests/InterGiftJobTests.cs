using System.Linq;
using UnityEngine;
using Xunit;

namespace InterGiftJobTests;

[Collection("game")]
public class InterGiftJobRankTests
{
	readonly GameRun run;

	public InterGiftJobRankTests(GameRun run)
	{
		this.run = run;
	}

	static string Txt(GameHost.Player p, string name) => p.Find(name).GetComponent<GUIText>().text;

	/// <summary>A finger on a GUI element that has no name of its own (a row of a list), as the host's click makes it.</summary>
	internal static void Tap(GameHost.Player p, GUIElement e)
	{
		Vector2 at = e.GetScreenRect().center;
		UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, at, TouchPhase.Began));
		p.Frames(1);
		UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, at, TouchPhase.Ended));
		p.Frames(1);
	}

	/// <summary>In the park, the park menu's charts: the level ranking.</summary>
	internal static void OpenCharts(GameRun run, GameHost.Player p)
	{
		ParkJobStreet.Enter(p);
		// a tap while the park is still busy does nothing: the player taps again
		for (int tap = 0; tap < 3 && p.Find("FixUi.guiCharts")?.activeInHierarchy != true; tap++)
		{
			p.Click("FixUi.guiMenuPark");
			p.RunUntil(() => p.Find("FixUi.guiCharts")?.activeInHierarchy == true, 60);
		}
		p.Frames(30);
		p.Click("FixUi.guiCharts");
		Assert.True(p.RunUntil(() => CPhbUI.IsOpen && CPhbDataMgr.i[0].Count > 0, 200), p.State());
	}

	/// <summary>In the charts, a finger on the player's row, then on one of its buttons.</summary>
	internal static void TapRow(GameRun run, GameHost.Player p, Server.Player who, System.Func<CPhbItem, GUIElement> button)
	{
		OpenCharts(run, p);
		var row = CPhbUI.i.itemList.First(r => r.fromUserId == who.Id);
		Tap(p, row.bgTexture);
		Tap(p, button(row));
	}

	/// <summary>From her row in the charts, the gift window for her.</summary>
	internal static void OpenGift(GameRun run, GameHost.Player p, Server.Player who)
	{
		TapRow(run, p, who, r => r.guiSend);
		Assert.True(p.RunUntil(() => GiftUp.i != null && GiftUp.i.gameObject.activeInHierarchy, 100), p.State());
		p.Frames(3);
	}

	/// <summary>Another player, first in the level ranking, with a dog.</summary>
	internal static Server.Player Mia(GameRun run)
	{
		var mia = GamesNewsJob.NewsJobTests.Other(run, "Mia");
		mia.Exp = 1000000;
		// no house on the park street: she is nobody's neighbour there
		mia.Plate = 0;
		var dog = mia.Dog(mia.MainDog);
		dog.Type = 2;
		dog.Name = "Lulu";
		return mia;
	}

	/// <summary>Home through the park: from another's house or the beauty street its park button, then the park's home button.</summary>
	internal static void GoHome(GameHost.Player p)
	{
		CPhbUI.Unact();
		if (Global.i.loc == Locale.Room && !Global.i.IsMyRoom || Global.i.loc == Locale.Buty)
		{
			p.Click("FixUi.park");
			p.RunUntil(() => Global.i.loc == Locale.Park && Park.i != null && !DarkUi.i.isAct, 600);
		}
		if (Global.i.loc == Locale.Park) p.Click("FixUi.roomYard");
		p.RunUntil(() => Global.i.loc == Locale.Room && Global.i.IsMyRoom && !DarkUi.i.isAct, 600);
	}

	[Fact]
	public void TheParkMenusChartsShowTheLevelRankingWithThePlayersOwnPlace()
	{
		var p = run.InHouse();
		Mia(run);
		try
		{
			OpenCharts(run, p);

			var order = run.Held(() => run.Server.State.Players.OrderByDescending(x => x.Exp).ThenBy(x => x.Id).ToList());
			int place = order.IndexOf(run.Me) + 1;
			Assert.Equal(LocalLang.PhbConst.MY_PHB + place, Txt(p, "CPhbUI.txtMyPHB"));
			Assert.Equal(run.Me.Level, CPhbDataMgr.i.arrmyPhbItem[0].nUserCurValue);
			// the first row is the server's first
			var top = CPhbUI.i.itemList.OrderBy(r => r.msgIdx).First();
			Assert.Equal("1", top.msgOrderText.text);
			Assert.Equal(order[0].Nick, top.msgNameText.text);
			Assert.Equal(order[0].Level.ToString(), top.msgValue.text);
			// the beauty cup's tab, tapped in its middle, asks for that ranking
			int sent = run.Server.Received.Count;
			p.Click("CPhbUI.GuitbBtnNormalArr[5]");
			Assert.True(p.RunUntil(() => run.Server.Received.Skip(sent).Any(r => r["m"] == "phb" && r.TryGetValue("cmd", out var c) && c == "5"), 100), p.State());
			Assert.True(CPhbUI.IsOpen, p.State());
		}
		finally
		{
			GoHome(p);
		}
	}

	[Fact]
	public void AfterAVisitFromTheChartsTheParksBeautyRankingOpens()
	{
		var p = run.InHouse();
		var mia = Mia(run);
		try
		{
			// her row's visit leaves the charts hidden; in the park's beauty street its ranking's button opens that ranking
			TapRow(run, p, mia, r => r.visitTt);
			Assert.True(p.RunUntil(() => !Global.i.IsMyRoom && Global.i.loc == Locale.Room && !DarkUi.i.isAct, 900), p.State());
			int exceptions = UnityEngine.Host.Exceptions.Count;
			ParkJobStreet.Enter(p);
			p.Click("FixUi.guiMenuPark");
			p.Frames(30);
			p.Click("FixUi.buty");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Buty && Park.i != null && !DarkUi.i.isAct, 600), p.State());
			p.Click("FixUi.butyRank");
			Assert.True(p.RunUntil(() => CPhbUI.IsOpen, 200), p.State());
			Assert.Equal(exceptions, UnityEngine.Host.Exceptions.Count);
		}
		finally
		{
			GoHome(p);
		}
	}
}

[Collection("game")]
public class InterGiftJobGiftTests
{
	readonly GameRun run;

	public InterGiftJobGiftTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void AGiftSentFromTheChartsIsPaidForAndWaitsForItsReceiver()
	{
		var p = run.InHouse();
		// another player, first in the level ranking
		var mia = InterGiftJobRankTests.Mia(run);
		long gm = run.Me.Gm;
		try
		{
			InterGiftJobRankTests.OpenGift(run, p, mia);

			// the first gift the player can pay with coins
			var gift = Object.FindObjectsOfType(typeof(ItemArr)).Cast<ItemArr>().Select(a => a.GetData())
				.First(d => d != null && !d.giftIsCash && d.giftPrice <= gm);
			var cell = Object.FindObjectsOfType(typeof(ItemArr)).Cast<ItemArr>().First(a => a.GetData() == gift);
			UICamera.Notify(cell.gameObject, "OnClick", null);
			p.Frames(1);
			p.Click("panel_selectPreview/OkFunc");
			p.Click("GiftUI/fun_btnSend");
			Assert.Contains(ItemMgr.i[gift.sId].name, TipDlg.i.m_content.text);
			p.Click("TipDlg.m_okBtn");

			Assert.True(p.RunUntil(() => run.Server.State.Gifts.Exists(g => g.From == run.Me.Id && g.To == mia.Id && g.Item == gift.sId && g.State == 1), 200), p.State());
			Assert.Equal(gm - gift.giftPrice, run.Me.Gm);
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney == run.Me.Gm, 100), p.State());
		}
		finally
		{
			if (GiftUI.IsOpen) p.Click("GiftUI/fun_btnFinishClose");
			InterGiftJobRankTests.GoHome(p);
		}
	}
}

[Collection("game")]
public class InterGiftJobMoneyTests
{
	readonly GameRun run;

	public InterGiftJobMoneyTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void AGiftDearerThanTheCoinsLeftAsksToGoToTheShopAndSendsNothing()
	{
		var p = run.InHouse();
		var mia = InterGiftJobRankTests.Mia(run);
		long gm = run.Me.Gm;
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 50;
		int sent = run.Server.Received.Count;
		try
		{
			InterGiftJobRankTests.OpenGift(run, p, mia);
			// the 80-coin gift
			var cell = Object.FindObjectsOfType(typeof(ItemArr)).Cast<ItemArr>().First(a => a.GetData() != null && a.GetData().sId == "30110002");
			UICamera.Notify(cell.gameObject, "OnClick", null);
			p.Frames(1);
			Assert.Contains(MsgManager.GetMsgContent("10011"), TipDlg.i.m_content.text);
			p.Click("TipDlg.m_cancalBtn");
			Assert.DoesNotContain(run.Server.Received.GetRange(sent, run.Server.Received.Count - sent), f => f["m"] == "g" && f["cmd"] == "2");
		}
		finally
		{
			run.Me.Gm = DataFactory.MyUserData.gameMoney = (int)gm;
			if (GiftUI.IsOpen) p.Click("GiftUI/fun_btnFinishClose");
			InterGiftJobRankTests.GoHome(p);
		}
	}
}

[Collection("game")]
public class InterGiftJobInterTests
{
	readonly GameRun run;

	public InterGiftJobInterTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>From the charts, a visit to the other player's house, and a finger on her dog: the menu over it.</summary>
	internal static Server.Dog OpenMenu(GameRun run, GameHost.Player p, Server.Player mia)
	{
		var lulu = mia.Dog(mia.MainDog);
		InterGiftJobRankTests.TapRow(run, p, mia, r => r.visitTt);
		Assert.True(p.RunUntil(() => !Global.i.IsMyRoom && Global.i.loc == Locale.Room && !DarkUi.i.isAct && InterUI.IsOpen, 900), p.State());
		// a finger on the other dog opens the menu over it
		var other = DogMgr.i.GetDog(mia.Id + "_" + lulu.Id);
		TouchWalkTests.Finger(p, TouchWalkTests.Seen(other));
		Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 60), p.State());
		p.Frames(5);
		p.Click("menuParent/menuTop");
		p.Frames(30);
		return lulu;
	}

	[Fact]
	public void VisitingAnotherDogAndGreetingItFromTheMenuCostsPowerAndGathersIntimacy()
	{
		var p = run.InHouse();
		var mia = InterGiftJobRankTests.Mia(run);
		int power = run.Me.Power;
		try
		{
			var lulu = OpenMenu(run, p, mia);
			var other = DogMgr.i.GetDog(mia.Id + "_" + lulu.Id);
			p.Click("menuParent/friendly");
			p.Frames(30);
			p.Click("menuParent/cmd_ia_hello");

			var my = DataFactory.GetData<GameData>(DogMgr.mySltName);
			Assert.True(p.RunUntil(() => run.Me.Power == power - 1, 600), p.State());
			Assert.True(run.Server.State.Bonds.Exists(b => b.From == run.Me.Id && b.Dog == my.dogId && b.To == mia.Id && b.ToDog == lulu.Id));
			// the first points stay with the client until they open the bond
			Assert.Equal(5, InterMng.Instance.GetInterDataByKey(DogMgr.mySltName, other.name).interVal);
			// the dog walks to the other, greets it, and the menu comes back for the next one
			Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 600), p.State());
		}
		finally
		{
			InterGiftJobRankTests.GoHome(p);
		}
	}

	/// <summary>My dog and hers at this intimacy, as a new start reads it; the game started again, the menu over her dog, the
	/// kind of interactions open (after the steps first, if any).</summary>
	GameHost.Player Bonded(Server.Player mia, int val, string kind = "hostile", System.Action<GameHost.Player> first = null)
	{
		run.Held(() =>
		{
			run.Server.State.Bonds.RemoveAll(b => b.Has(mia.Id) && b.Has(run.Me.Id));
			run.Server.State.Bonds.Add(new Server.Bond { From = run.Me.Id, Dog = run.Me.MainDog, To = mia.Id, ToDog = mia.MainDog, Val = val });
			return run.Me.Power = 20;
		});
		var p = run.Relogin();
		first?.Invoke(p);
		OpenMenu(run, p, mia);
		p.Click("menuParent/" + kind);
		p.Frames(30);
		return p;
	}

	/// <summary>The steps, then the server's bonds of my dog and hers as they were, and a new start for the next tests.</summary>
	void KeepingBonds(Server.Player mia, System.Action steps)
	{
		var had = run.Held(() => run.Server.State.Bonds.FindAll(b => b.Has(mia.Id) && b.Has(run.Me.Id)));
		try
		{
			steps();
		}
		finally
		{
			run.Held(() => run.Server.State.Bonds.RemoveAll(b => b.Has(mia.Id) && b.Has(run.Me.Id)));
			run.Held(() => { run.Server.State.Bonds.AddRange(had); return run.P = null; });
		}
	}

	[Fact]
	public void AHostileInteractionOpensAtItsIntimacyLevelAndRunsThePkStartsItsFight()
	{
		run.InHouse();
		var mia = InterGiftJobRankTests.Mia(run);
		KeepingBonds(mia, () =>
		{
			// enemies (level 0), below the hostile moves' level: a bite does nothing
			var p = Bonded(mia, -40);
			try
			{
				int sent = run.Server.Received.Count;
				p.Click("menuParent/cmd_ia_bite");
				p.Frames(60);
				Assert.Equal(20, run.Me.Power);
				Assert.DoesNotContain(run.Server.Received.GetRange(sent, run.Server.Received.Count - sent), f => f["m"] == "i");
				Assert.True(InterUI.IsMenuAct);
			}
			finally
			{
				InterGiftJobRankTests.GoHome(p);
			}
			// friends (level 2): the bite runs, costs power, and the menu comes back
			p = Bonded(mia, 0);
			try
			{
				p.Click("menuParent/cmd_ia_bite");
				Assert.True(p.RunUntil(() => run.Me.Power == 18, 600), p.State());
				Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 600), p.State());
			}
			finally
			{
				InterGiftJobRankTests.GoHome(p);
			}
			// the pk: my dog takes hers on, she fights back, and the menu comes back
			p = Bonded(mia, 0);
			try
			{
				p.Click("menuParent/cmd_ia_pk");
				var mine = DataFactory.GetData<CmdData>(DogMgr.mySltName);
				var hers = DataFactory.GetData<CmdData>(mia.Id + "_" + mia.MainDog);
				Assert.True(InterUI.isPK);
				Assert.Equal(("cmd_ia_pk", "cmd_ia_pk_fgt"), (mine.NowState, hers.NowState));
				Assert.True(p.RunUntil(() => !InterUI.isPK && InterUI.IsMenuAct, 600), mine.NowState + " " + hers.NowState + " " + p.State());
				Assert.True(p.RunUntil(() => hers.NowState != "cmd_ia_pk_fgt", 600), hers.NowState);
			}
			finally
			{
				InterGiftJobRankTests.GoHome(p);
			}
		});
	}

	[Fact]
	public void AGreetingThatMakesTheDogsSweetheartsOffersAGiftListLaidOutOnce()
	{
		run.InHouse();
		var mia = InterGiftJobRankTests.Mia(run);
		var lulu = mia.Dog(mia.MainDog);
		var (sex, exp, level) = (lulu.Sex, run.Me.Exp, run.Me.Level);
		KeepingBonds(mia, () =>
		{
			// her dog a girl, mine a boy, a little short of sweethearts (level 5); the player of level 3, whom three gifts are open to
			lulu.Sex = run.Me.Dog(run.Me.MainDog).Sex == 1 ? 2 : 1;
			run.Held(() => (run.Me.Exp, run.Me.Level) = (System.Math.Max(exp, 50), System.Math.Max(level, 3)));
			try
			{
				// a plain gift to her first, from the charts: its list laid out
				var p = Bonded(mia, 598, "friendly", q =>
				{
					InterGiftJobRankTests.OpenGift(run, q, mia);
					Assert.Equal(2, GiftUp.i.gameO_grid.transform.childCount);
					Assert.Equal((GiftManager.i.GetData().Count + 1) / 2, GiftUp.i.gameO_grid.transform.childCount);
					q.Click("GiftUI/fun_btnFinishClose");
					InterGiftJobRankTests.GoHome(q);
				});
				// at her dog, the greeting makes them sweethearts: its question's OK opens the gift list for her dog, laid out anew
				p.Click("menuParent/cmd_ia_hello");
				Assert.True(p.RunUntil(() => p.Alert?.Contains(MsgManager.GetMsgContent("10083", new[] { DataFactory.MyGameData.Name, lulu.Name })) == true, 900), p.State());
				p.Command("ok");
				Assert.True(p.RunUntil(() => GiftUI.IsOpen && GiftUI.i.type == GiftUI.TYPE_SHOW_SEND_INTER_UI && GiftUp.i.gameObject.activeInHierarchy, 100), p.State());
				p.Frames(3);
				Assert.Equal((GiftManager.i.GetData().Count + 1) / 2, GiftUp.i.gameO_grid.transform.childCount);
				// closed, the greeting ends and the menu comes back
				p.Click("GiftUI/fun_btnFinishClose");
				Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 600), p.State());
			}
			finally
			{
				run.Held(() => (lulu.Sex, run.Me.Exp, run.Me.Level) = (sex, exp, level));
				if (GiftUI.IsOpen) run.P.Click("GiftUI/fun_btnFinishClose");
				InterGiftJobRankTests.GoHome(run.P);
			}
		});
	}

	[Fact]
	public void AHugFromEitherSideEndsAndTheMenuComesBack()
	{
		run.InHouse();
		var mia = InterGiftJobRankTests.Mia(run);
		KeepingBonds(mia, () =>
		{
			// good friends (level 3), where a hug opens
			var p = Bonded(mia, 150, "close");
			try
			{
				Transform my = DogMgr.i.GetDog(DogMgr.mySltName), her = DogMgr.i.GetDog(mia.Id + "_" + mia.MainDog);
				var mine = DataFactory.GetData<CmdData>(my.name);
				for (int side = 0; side < 2; side++)
				{
					if (side == 1)
					{
						// my dog called over to her other side: the view dragged past her, a double tap on the floor; the menu again
						TouchWalkTests.ViewTo(p, her.position + Vector3.right * 100);
						Vector2 floor = TouchWalkTests.Floor();
						TouchWalkTests.Finger(p, floor);
						TouchWalkTests.Finger(p, floor);
						Assert.True(p.RunUntil(() => my.position.x > her.position.x + 20 && mine.NowState == "stand", 600), mine.NowState + " " + my.position + " " + her.position);
						TouchWalkTests.Finger(p, TouchWalkTests.Seen(her));
						Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 60), p.State());
						p.Frames(5);
						p.Click("menuParent/menuTop");
						p.Frames(30);
						p.Click("menuParent/close");
						p.Frames(30);
					}
					// coming from her left (lower x), then from her right, my dog hugs her, lets go, and the menu comes back
					Assert.Equal(side == 1, my.position.x > her.position.x);
					p.Click("menuParent/cmd_ia_hug");
					Assert.True(p.RunUntil(() => mine.NowBehav == "cmd_ia_hug_forward", 600), mine.NowBehav);
					Assert.True(p.RunUntil(() => mine.NowBehav == "cmd_ia_hug_end", 600), mine.NowBehav + " " + my.position + " " + her.position);
					Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 600), mine.NowState + " " + p.State());
				}
			}
			finally
			{
				InterGiftJobRankTests.GoHome(p);
			}
		});
	}
}

[Collection("game")]
public class InterGiftJobReceiveTests
{
	readonly GameRun run;

	public InterGiftJobReceiveTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void AGiftReceivedIsThankedFromTheGiftNews()
	{
		run.InHouse();
		// past the first steps' guide; a gift from another player, opened before
		run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST);
		var mia = InterGiftJobRankTests.Mia(run);
		var gift = new Server.Gift { Id = System.Guid.NewGuid().ToString("N"), From = mia.Id, To = run.Me.Id, Item = "30110002", Msg = "For you", Time = System.DateTime.Now, State = 2 };
		run.Held(() => { run.Server.State.Gifts.Add(gift); return 0; });
		run.Start();
		var p = run.InHouse();
		try
		{
			Assert.True(p.RunUntil(() => GiftManager.i.giftMsgList.Exists(m => m.gift.giftUUID == gift.Id), 100), p.State());
			p.Frames(20);
			if (RwdUI.IsOpen) p.Click("RwdUI.guiClose");
			// the news' gift tab, the gift's row and its detail button: the gift received
			p.Click("UserUi.guiMsgs");
			Assert.True(p.RunUntil(() => NewsUI.IsOpen, 100), p.State());
			p.Click("NewsUI.guiMenuGift");
			Assert.True(p.RunUntil(() => NewsUI.IsOpenType(NewsUI.SHOW_TYPE_GIFT), 30), p.State());
			var row = NewsUI.i.itemList.First(r => r.msgData?.gift?.giftUUID == gift.Id);
			InterGiftJobRankTests.Tap(p, row.msgText);
			InterGiftJobRankTests.Tap(p, row.guiDetail);
			Assert.True(p.RunUntil(() => GiftUI.IsOpen && p.Find("RecDlg.gameO_btnLeft")?.activeInHierarchy == true, 100), p.State());
			Assert.Equal(ItemMgr.i["30110002"].name, p.Find("RecDlg.txt_giftName").GetComponent<TextMesh>().text);
			// thanks: the card, then its send button
			p.Click("RecDlg.gameO_btnLeft");
			Assert.True(p.RunUntil(() => p.Find("Acknowledge.gameO_btnRight")?.activeInHierarchy == true, 30), p.State());
			p.Click("Acknowledge.gameO_btnRight");
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => run.Held(() => run.Server.State.Gifts.Exists(g => g.From == run.Me.Id && g.To == mia.Id && g.State == 4)), 100), p.State());
			Assert.Equal(3, gift.State);
		}
		finally
		{
			run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST);
			if (GiftUI.IsOpen) GiftUI.Unact();
			if (NewsUI.IsOpen) NewsUI.Unact();
			run.P = null;
		}
	}

	[Fact]
	public void GiftsAnotherPlayerSendsDuringTheGameRingAtTheDoorAndAreThankedRefusedOrAccepted()
	{
		// past the first steps' guide, during which no gift is fetched
		var p = run.PastTutorial();
		var bonds = new System.Collections.Generic.List<(Server.Bond b, string Opt)>();
		try
		{
			var mia = InterGiftJobRankTests.Mia(run);
			mia.Gm = 1000;
			// two gifts with her dog's interaction with mine, then a plain one; the dogs' bonds as they were kept for the next tests
			bonds = run.Held(() => run.Server.State.Bonds.Select(b => (b, b.Opt)).ToList());
			Server.Gift Send(string cmd)
			{
				run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "g", ["cmd"] = cmd, ["u"] = run.Me.Id, ["i"] = "30110002",
					["sm"] = CommonUtils.Base64Encode("For you"), ["di"] = mia.MainDog.ToString(), ["tdi"] = run.Me.MainDog.ToString() }, mia.Session);
				return run.Held(() => run.Server.State.Gifts.Last());
			}
			Server.Gift accepted = Send("10"), refused = Send("10"), thanked = Send("2");
			Assert.Equal(1000 - 3 * 80, mia.Gm);
			int Has(Server.Player o) => run.Held(() => o.Bag.Where(i => i.Id == "30110002").Sum(i => i.Num));
			// a minute later the game asks for new gifts, and the door rings: the messenger dog runs in, greets and hands the newest over
			HouseMenu.MinutePasses(p);
			void Door(string button)
			{
				Assert.True(p.RunUntil(() => House.i.doorGiftAct, 300), p.State());
				p.Click("House.doorGift");
				Assert.True(p.RunUntil(() => GiftUI.IsOpen && p.Find("RecDlg.gameO_btnLeft")?.activeInHierarchy == true, 900), p.State());
				p.Click(button);
			}
			Door("RecDlg.gameO_btnLeft");
			Assert.Contains(run.Server.Received, f => f["m"] == "g" && f["cmd"] == "1" && f["gt"] == "2");
			// the plain gift: thanked with a card
			Assert.True(p.RunUntil(() => p.Find("Acknowledge.gameO_btnRight")?.activeInHierarchy == true, 30), p.State());
			p.Click("Acknowledge.gameO_btnRight");
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => thanked.State == 3 && p.Alert?.Contains(MsgManager.GetMsgContent("10280")) == true, 100), p.State());
			Assert.True(run.Held(() => run.Server.State.Gifts.Last().From == run.Me.Id && run.Server.State.Gifts.Last().To == mia.Id && run.Server.State.Gifts.Last().State == 4));
			p.Command("ok");

			// the interaction's gifts: one refused, its good back to her; the other accepted, its good mine
			int hers = Has(mia), mine = Has(run.Me);
			Door("RecDlg.gameO_btnRight");
			Assert.Contains(MsgManager.GetMsgContent("10093", new[] { LocalLang.CommConst.STR_REFUSE, mia.Nick }), p.Alert.Replace("\n", ""));
			p.Command("ok");
			Assert.True(p.RunUntil(() => refused.State == 3 && Has(mia) == hers + 1, 100), p.State());
			Door("RecDlg.gameO_btnLeft");
			Assert.Contains(MsgManager.GetMsgContent("10093", new[] { LocalLang.CommConst.STR_ACCEPT, mia.Nick }), p.Alert.Replace("\n", ""));
			p.Command("ok");
			Assert.True(p.RunUntil(() => run.Server.Received.Exists(f => f["m"] == "g" && f["cmd"] == "6" && f["uuid"] == accepted.Id) && Has(run.Me) == mine + 1, 100), p.State());
		}
		finally
		{
			run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST);
			if (GiftUI.IsOpen) GiftUI.Unact();
			run.Held(() => run.Server.State.Bonds.RemoveAll(b => !bonds.Exists(x => x.b == b)));
			bonds.ForEach(x => x.b.Opt = x.Opt);
			run.Start();
		}
	}
}