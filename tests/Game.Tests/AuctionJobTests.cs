using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace AuctionJobTests;

[Collection("game")]
public class AuctionJobStreetTests
{
	/// <summary>
	/// Every class in the "game" collection gets this same run, and xUnit runs that collection one
	/// test at a time. Each test must therefore leave the game where the next can start, which is
	/// why the finally blocks call Leave.
	/// </summary>
	readonly GameRun run;

	public AuctionJobStreetTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>A tap on a street window's NGUI button (the windows hang under the street scene, whose own taps go elsewhere).</summary>
	internal static void Tap(Player p, string name) => Tap(p, p.Find(name));
	/// <summary>
	/// Besides press and click, this also sends OnSelect, which BattleJobGearTests.Tap leaves out.
	/// The store windows' input fields are tapped this way just before a "type" command.
	/// </summary>
	internal static void Tap(Player p, GameObject g)
	{
		Assert.True(g != null && g.activeInHierarchy);
		UICamera.Notify(g, "OnPress", true);
		UICamera.Notify(g, "OnPress", false);
		UICamera.Notify(g, "OnSelect", true);
		UICamera.Notify(g, "OnClick", null);
		// One frame lets the handlers' effects show before the caller looks.
		p.Frames(1);
	}

	/// <summary>The player heads a family with money; its home page's shop button walks to auction street.</summary>
	internal static Server.Clan ToStreet(GameRun run, int money)
	{
		var p = run.P;
		var clan = run.FamilyHead();
		clan.Money = money;
		FamilyHomePageUI.OpenUI();
		// Each wait is bounded and reports the game's state when it runs out.
		Assert.True(p.RunUntil(() => HomePageUI.i != null, 60), p.State());
		p.Frames(2);
		p.Click("HomePageUI.t_create");
		Assert.True(p.RunUntil(() => FMainPageUI.i != null && FamilyMgr.i.self_familyInfo != null, 90), p.State());
		p.Frames(2);
		p.Click("FMainPageUI.btn_fshop");
		// (the street's window started: its stores window put away)
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.AuctionStreet && AuctionStreetUI.i != null && !AuctionStreetUI.i.iwantOpenStoreUI.gameObject.activeSelf && !NewDarkUI.i.isAct, 300), p.State());
		return clan;
	}

	/// <summary>Leaving the street as the game does on every way out of it (the park is the way home); the next test starts anew.</summary>
	internal static void Leave()
	{
		// This does nothing when the street is already gone, so a test that failed before reaching
		// it still ends cleanly.
		if (AuctionStreetScene.i != null) AuctionStreetScene.i.Leave();
	}

	[Fact]
	public void AFamilyHeadOpensAStoreOnAuctionStreetForTheFamilyMoney()
	{
		var p = run.InHouse();
		// 500 covers the second kind's rent of 200 and leaves the 300 checked below.
		var clan = ToStreet(run, 500);
		try
		{
			Tap(p, "AuctionStreetUI.m_objOpenStoreBtn");
			Tap(p, "IWantOpenStoreUI/OnClickOpenShopBtn");
			Tap(p, "IWantOpenStoreUI.m_ltIWantOpenStoreItem[1]");
			Tap(p, "AuctionStoreItemDetailUI.input_Name");
			p.Command("type Bones");
			Tap(p, "AuctionStoreItemDetailUI.input_RateMoney");
			p.Command("type 5");
			Tap(p, "AuctionStoreItemDetailUI/OnClickBuyBtn");
			// the rent of the second kind of store comes out of the family money, on the server and on the family page
			Assert.True(p.RunUntil(() => FamilyMgr.i.self_familyInfo.f_money == 300, 100), p.State());
			Assert.Equal(LocalLang.CREATE_SUCCESS, TipDlg.i.m_content.text);
			var store = run.Held(() => Assert.Single(run.Server.State.Stores, s => s.Owner == run.Me.Id));
			// The server keeps the store's name Base64-encoded.
			Assert.Equal("Bones", CommonUtils.Base64Decode(store.Name));
			// The list's second row ([1]) is the store kind 2.
			Assert.Equal(2, store.Type);
			Assert.Equal(300, clan.Money);
			Assert.False(IWantOpenStoreUI.i.storeItemDetailUI.gameObject.activeSelf);
		}
		finally
		{
			Leave();
		}
	}

	[Fact]
	public void TheParksDoorOpensAuctionStreetWhichAFingerWalksPastTheNextUnitsHouses()
	{
		var p = run.InHouse();
		ParkJobStreet.Enter(p);
		TouchWalkTests.Finger(p, TouchWalkTests.Seen(Park.i.GetComponentInChildren<TransDoorSrc>().collider));
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.AuctionStreet && AuctionStreetUI.i != null && !NewDarkUI.i.isAct, 300), p.State());
		try
		{
			// a finger held on the street's right walks it along: the unit behind comes round with the next stores, each
			// house at its own place, and the card of the one passing the middle shows
			var zu = AuctionStreetScene.i.m_ZoneUnit;
			var cam = Global.i.actCamera.camera;
			// There are at most 20 holds, so a street that never moves fails the next line instead
			// of hanging. One hold past index 3 fails it as well.
			for (int k = 0; k < 20 && AuctionStreetMgr.i.m_nCurrIndx < 3; k++) TouchWalkTests.Finger(p, new Vector2(860, 60), 20);
			Assert.Equal(3, AuctionStreetMgr.i.m_nCurrIndx);
			float[] xs = zu.house2.Select(h => cam.WorldToScreenPoint(h.transform.position).x).ToArray();
			// The houses lie left to right, and the first one sits between 40% and 70% of the
			// screen's width, that is, near the middle.
			Assert.True(xs[0] < xs[1] && xs[1] < xs[2] && xs[0] > Screen.width * 0.4f && xs[0] < Screen.width * 0.7f, string.Join(" ", xs));
			Assert.Equal(new[] { 3, 4, 5 }, zu.house2.Select(h => h.m_nIdx));
		}
		finally
		{
			Leave();
		}
	}

	[Fact]
	public void OnlyTheHeadOpensAStoreAndOnlyWithEnoughFamilyMoney()
	{
		var p = run.InHouse();
		var clan = ToStreet(run, 100);
		// Taken before the taps, so only what this test sends is checked.
		int sent = run.Server.Received.Count;
		try
		{
			// the rent of the second kind is 200: the alert, and nothing sent
			Tap(p, "AuctionStreetUI.m_objOpenStoreBtn");
			Tap(p, "IWantOpenStoreUI/OnClickOpenShopBtn");
			Tap(p, "IWantOpenStoreUI.m_ltIWantOpenStoreItem[1]");
			Tap(p, "AuctionStoreItemDetailUI.input_Name");
			p.Command("type Bones");
			Tap(p, "AuctionStoreItemDetailUI/OnClickBuyBtn");
			Assert.Equal(LocalLang.FAMILY_MONEY_IS_NOT_ENOUTH, TipDlg.i.m_content.text);
			p.Click("TipDlg.m_btn");
			// a member who is not the head: the stores window stays shut
			Tap(p, "IWantOpenStoreUI/OnClickClose");
			// The head is changed on the client only and the server's clan keeps the player as
			// head. The refusal below is therefore the client's own check.
			FamilyMgr.i.self_familyInfo.f_leaderId = "0";
			Tap(p, "AuctionStreetUI.m_objOpenStoreBtn");
			Assert.Equal(LocalLang.ONLY_LEADER_CAN_OPEN_STORE, TipDlg.i.m_content.text);
			Assert.False(IWantOpenStoreUI.i.gameObject.activeSelf);
			// The taken count skips whatever earlier tests sent.
			Assert.DoesNotContain(run.Held(() => run.Server.Received.Skip(sent).ToList()), c => c["m"] == "auction_street" && c["cmd"] == "3");
			Assert.Equal(100, clan.Money);
		}
		finally
		{
			Leave();
		}
	}

	[Fact]
	public void TheHeadRenewsTheFamilyStoreForTheRentAndClosesIt()
	{
		var p = run.InHouse();
		var clan = run.FamilyHead();
		var store = run.Held(() =>
		{
			// The store is of kind 1 and ends in a day. The renewal adds a week, so 1 + 7 = 8
			// days, which the 7.9 check allows for with a margin for the test's own running time.
			var s = new Server.Stall { Id = run.Server.State.NextLot++, Owner = run.Me.Id, Name = CommonUtils.Base64Encode("Bones"), Type = 1, Family = clan.Id, Rate = 2, Days = 7, Expire = System.DateTime.Now.AddDays(1) };
			run.Server.State.Stores.Add(s);
			return s;
		});
		// The store exists before the street opens, so the "my stores" list holds it as its first
		// row.
		ToStreet(run, 500);
		try
		{
			// my stores: the first one's renew button, confirm: a week more for the rent of its kind
			Tap(p, "AuctionStreetUI.m_objOpenStoreBtn");
			Tap(p, "IWantOpenStoreUI/OnClickMyShopBtn");
			var row = IWantOpenStoreUI.i.m_ltIWantOpenStoreItem[0].gameObject;
			Tap(p, row.transform.Find("OnClickReNewBtn").gameObject);
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => TipDlg.i.m_content.text == LocalLang.RENEW_SUCC, 100), p.State());
			Assert.True(store.Expire > System.DateTime.Now.AddDays(7.9));
			// 500 less the first kind's rent of 100 leaves 400.
			Assert.Equal(400, clan.Money);
			p.Click("TipDlg.m_btn");

			// its close button, confirm: the store leaves the street
			Tap(p, row.transform.Find("OnClickCloseStoreBtn").gameObject);
			p.Click("TipDlg.m_okBtn");
			// The store's removal is read inside Held on each frame the wait runs.
			Assert.True(p.RunUntil(() => !run.Held(() => run.Server.State.Stores.Contains(store)), 100), p.State());
		}
		finally
		{
			Leave();
		}
	}
}

[Collection("game")]
public class AuctionJobMailTests
{
	readonly GameRun run;

	public AuctionJobMailTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void OpeningTheMailOfASoldLotPaysItsPrice()
	{
		var p = run.InHouse();
		// a lot of the player's sold on the street for 150 game money: its mail waits on the server
		var mail = run.Held(() =>
		{
			// The lot is sold to the player himself, at the 150 that the mail pays out below.
			var lot = new Server.Lot { Id = run.Server.State.NextLot++, Seller = run.Me.Id, Bidder = run.Me.Id, Price = 150, Gold = true, Item = new Server.Item { Id = "30110001" } };
			run.Server.State.Mail(run.Me, 3, lot, 150);
			return run.Me.Mails[run.Me.Mails.Count - 1];
		});
		// Read before the street opens, so the 150 is counted from what the server held before the
		// mail was opened.
		long gm = run.Me.Gm;
		// A family money of 0 is enough, because only the street's mail button is needed.
		AuctionJobStreetTests.ToStreet(run, 0);
		try
		{
			Assert.True(p.RunUntil(() => AuctionEmailMgr.i.GetEmailDataById(mail.Id) != null, 100), p.State());
			AuctionJobStreetTests.Tap(p, "AuctionStreetUI/OnClickAuctionEmailBtn");
			Assert.True(p.RunUntil(() => AuctionEmailUI.i != null, 60), p.State());
			p.Frames(2);
			// Single requires this mail to be the only one. Clearing it at the end keeps that true
			// for a later run of this test.
			var row = AuctionEmailUI.i.grid.GetComponentsInChildren<EmailItemUI>().Single();
			Assert.Equal(LocalLang.UNREAD, row.m_lblReadState.text);
			AuctionJobStreetTests.Tap(p, row.gameObject);
			AuctionJobStreetTests.Tap(p, "AuctionEmailUI/SendReadMsg");
			p.Click("TipDlg.m_okBtn");
			// The server marks the mail opened and the client's money follows it, 150 more.
			Assert.True(p.RunUntil(() => mail.Opened && DataFactory.MyUserData.gameMoney == gm + 150, 100), p.State());
			Assert.Equal(gm + 150, run.Me.Gm);
			Assert.Equal(LocalLang.READED, row.m_lblReadState.text);
			Assert.Contains("150", AuctionEmailUI.i.m_lblContent.text);

			// the opened mail cleared away
			AuctionJobStreetTests.Tap(p, "AuctionEmailUI/OnClickClearBtn");
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => run.Held(() => !run.Me.Mails.Contains(mail)), 100), p.State());
		}
		finally
		{
			AuctionJobStreetTests.Leave();
		}
	}
}

[Collection("game")]
public class AuctionJobLotTests
{
	readonly GameRun run;

	public AuctionJobLotTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>The player's family's store alone on the street, its rate 2 bones, with lots of another seller's in the slots given.</summary>
	Server.Stall Store(params int[] othersSlots)
	{
		// The family head is made before the store so that the store can name the clan.
		var clan = run.FamilyHead();
		return run.Held(() =>
		{
			var st = run.Server.State;
			var store = new Server.Stall { Id = st.NextLot++, Owner = run.Me.Id, Name = CommonUtils.Base64Encode("Bones"), Type = 1, Family = clan.Id, Rate = 2, Days = 7, Expire = DateTime.Now.AddDays(7) };
			// The other stores are cleared, so the street's first card (the one Visit taps) is
			// this store's.
			st.Stores.Clear();
			st.Stores.Add(store);
			var seller = st.Add("auction-seller");
			foreach (int slot in othersSlots)
				st.Auctions.Add(new Server.Lot { Id = st.NextLot++, Seller = seller.Id, Store = store.Id, Slot = slot, Price = 20, Fixed = 100, Gold = true, Item = new Server.Item { Id = "20110002", Idx = slot, Num = 1 }, End = DateTime.Now.AddDays(1) });
			return store;
		});
	}

	/// <summary>On the street, the card of the first store shows; its visit button enters the store.</summary>
	static void Visit(GameRun run)
	{
		var p = run.P;
		AuctionJobStreetTests.ToStreet(run, 0);
		Assert.True(p.RunUntil(() => AuctionHomeInfoUI.i.homeInfoPanel.activeSelf, 100), p.State());
		AuctionJobStreetTests.Tap(p, AuctionHomeInfoUI.i.homeInfoPanel.transform.Find("Visit").gameObject);
		Assert.True(p.RunUntil(() => AuctionHouseUI.i != null && Global.i.loc == Locale.AuctionHouse && !NewDarkUI.i.isAct, 300), p.State());
		p.Frames(2);
	}

	static ShowItemInHouse Slot(int k) => AuctionHouseScene.i.grid.transform.GetChild(k).GetComponent<ShowItemInHouse>();

	/// <summary>Leaving as the game does when another place takes the camera; the store, its lots and its mail go, the next test starts anew.</summary>
	void Leave(Server.Stall store)
	{
		if (AuctionHouseScene.i != null) AuctionHouseScene.i.LeaveHouse();
		AuctionJobStreetTests.Leave();
		// Held takes a lambda that returns a value, so the removals are joined into one expression
		// whose last test is always true. With &&, the mails and lots go only when the store was
		// still listed.
		run.Held(() => run.Server.State.Stores.Remove(store) && run.Me.Mails.RemoveAll(m => m.Lot.Store == store.Id) + run.Server.State.Auctions.RemoveAll(l => l.Store == store.Id) >= 0);
	}

	[Fact]
	public void TheHeadPutsUpABagItemInTheFamilyStoreAndWithdrawsIt()
	{
		var p = run.InHouse();
		var store = Store();
		var item = run.Held(() => run.Me.Give("20110002"));
		// The item is given on the server and added to the client's bag by hand, so both hold it
		// before the market opens.
		BagMgr.i.AddItem(item.Id, item.Idx.ToString());
		// Bind bones are left as they are. The checks below add them in.
		run.Held(() => run.Me.Rmb = DataFactory.MyUserData.rmbMoney = 10);
		try
		{
			Visit(run);
			// the empty slot's add button, the bag's first kind, the item, its prices in game money, put up, confirm
			AuctionJobStreetTests.Tap(p, Slot(0).sprTopAdd.gameObject);
			Assert.True(p.RunUntil(() => AuctionMarketUI.i != null, 100), p.State());
			p.Frames(2);
			AuctionJobStreetTests.Tap(p, AuctionMarketUI.i.m_bagUI.m_tabs[1].gameObject);
			AuctionJobStreetTests.Tap(p, AuctionMarketUI.i.m_bagUI.m_listViewChild.Find("item_" + item.Key).gameObject);
			AuctionJobStreetTests.Tap(p, "AuctionMarketAddUI.m_inputBasePrice");
			p.Command("type 10");
			AuctionJobStreetTests.Tap(p, "AuctionMarketAddUI.m_inputFixedPrice");
			p.Command("type 50");
			// put up and cancelled at the confirm: the item stays in the bag and no deposit is taken; then put up again
			AuctionJobStreetTests.Tap(p, "AuctionMarketAddUI.m_btnAdd");
			p.Click("TipDlg.m_cancalBtn");
			Assert.True(BagMgr.i.itemTypeList.Values.Any(l => l.Exists(b => b.key == item.Key)));
			// The cancelled confirm takes nothing: the 10 set above are still there.
			Assert.Equal(10, DataFactory.MyUserData.rmbMoney + DataFactory.MyUserData.bindRMB);
			AuctionJobStreetTests.Tap(p, "AuctionMarketAddUI.m_btnAdd");
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => AuctionMarketUI.i == null && Slot(0).texTopIcon.gameObject.activeSelf, 200), p.State());
			var lot = run.Held(() => Assert.Single(run.Server.State.Auctions, l => l.Seller == run.Me.Id));
			Assert.Equal((store.Id, 0, 10, 50, true, "20110002"), (lot.Store, lot.Slot, lot.Price, lot.Fixed, lot.Gold, lot.Item.Id));
			Assert.DoesNotContain(item, run.Me.Bag);
			// The 10 set above less 2 leave 8, and the 2 taken match the store's Rate.
			Assert.Equal(8, run.Me.Rmb + run.Me.BindRmb);
			Assert.Equal(8, DataFactory.MyUserData.rmbMoney + DataFactory.MyUserData.bindRMB);
			p.Click("TipDlg.m_btn");

			// the lot, the withdraw button, confirm: the lot leaves the shelf and its goods come back by mail
			AuctionJobStreetTests.Tap(p, Slot(0).texTopIcon.gameObject);
			AuctionJobStreetTests.Tap(p, AuctionHousePreviewUI.i.transform.Find("OnClickRightBtn").gameObject);
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => !run.Server.State.Auctions.Contains(lot) && Slot(0).sprTopAdd.gameObject.activeSelf, 200), p.State());
			// The withdrawn lot's goods come back as a mail that points to the same lot object.
			Assert.Contains(run.Held(() => run.Me.Mails.ToList()), m => m.Type == 4 && m.Lot == lot);
		}
		finally
		{
			Leave(store);
		}
	}


	[Fact]
	public void TheHeadChangesTheStoresRateInItsSettingsAndGoesBackToTheStreet()
	{
		var p = run.InHouse();
		var store = Store();
		try
		{
			Visit(run);
			// the settings button, a new rate, modify: the store's rate changes on the server, its name stays
			AuctionJobStreetTests.Tap(p, "AuctionHouseUI.m_objSettingBtn");
			AuctionJobStreetTests.Tap(p, "AuctionHouseSettingUI.input_RateMoney");
			// The old rate was 2, so 3 shows the change.
			p.Command("type 3");
			AuctionJobStreetTests.Tap(p, "AuctionHouseSettingUI/OnClickModifyBtn");
			Assert.True(p.RunUntil(() => TipDlg.i.m_content.text == LocalLang.MODIFY_SUCCESS, 100), p.State());
			Assert.Equal(3, run.Held(() => store.Rate));
			Assert.Equal("Bones", CommonUtils.Base64Decode(store.Name));
			p.Click("TipDlg.m_btn");

			// the exit button: back on the street
			AuctionJobStreetTests.Tap(p, "AuctionHouseUI/OnClickExitHouse");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.AuctionStreet && AuctionStreetUI.i != null && !NewDarkUI.i.isAct, 300), p.State());
		}
		finally
		{
			Leave(store);
		}
	}

	[Fact]
	public void ABidTopsALotAndTheFixedPriceBuysAnother()
	{
		var p = run.InHouse();
		var store = Store(1, 2);
		// The server and the client are given the same 500 so that both can be compared below.
		run.Held(() => run.Me.Gm = DataFactory.MyUserData.gameMoney = 500);
		try
		{
			var (bid, buy) = run.Held(() => (run.Server.State.Auctions.Find(l => l.Store == store.Id && l.Slot == 1), run.Server.State.Auctions.Find(l => l.Store == store.Id && l.Slot == 2)));
			// This lot of the player's own sits in slot 3, beside the other seller's lots in slots
			// 1 and 2.
			var mine = run.Held(() => { var l = new Server.Lot { Id = run.Server.State.NextLot++, Seller = run.Me.Id, Store = store.Id, Slot = 3, Price = 20, Gold = true, Item = new Server.Item { Id = "20110002", Num = 1 }, End = DateTime.Now.AddDays(1) }; run.Server.State.Auctions.Add(l); return l; });
			// another player bids on both lots and on mine
			var rex = GamesNewsJob.NewsJobTests.Other(run, "Rex");
			// His 100 pay his three bids of 25 + 40 + 30 = 95, which leaves the 5 checked next.
			rex.Gm = 100;
			foreach (var (lot, price) in new[] { (bid, 25), (buy, 40), (mine, 30) })
				run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "auction", ["cmd"] = "4", ["id"] = lot.Id.ToString(), ["bid_price"] = price.ToString() }, rex.Session);
			Assert.Equal((rex.Id, rex.Id, rex.Id, 5L), (bid.Bidder, buy.Bidder, mine.Bidder, rex.Gm));
			Visit(run);
			Assert.True(Slot(3).texTopIcon.gameObject.activeSelf);
			// the first lot is on the shelf with his bid: a price below it is refused with the code's notice, nothing sent, no money taken
			int sent = run.Held(() => run.Server.Received.Count);
			AuctionJobStreetTests.Tap(p, Slot(1).texTopIcon.gameObject);
			Assert.Equal(("25", "Rex"), (AuctionHousePreviewUI.i.m_lblCurrentPrice.text, AuctionHousePreviewUI.i.m_lblTopPriceUserName.text));
			AuctionJobStreetTests.Tap(p, "AuctionHousePreviewUI.m_inputAuctionPrice");
			p.Command("type 10");
			AuctionJobStreetTests.Tap(p, AuctionHousePreviewUI.i.transform.Find("OnClickRightBtn").gameObject);
			Assert.Equal(LocalLang.MONEY_CANT_LESS_THAN_CURRENT_AUCTION_PRICE, p.Notice);
			Assert.Equal(500, DataFactory.MyUserData.gameMoney);
			Assert.DoesNotContain(run.Held(() => run.Server.Received.Skip(sent).ToList()), c => c["m"] == "auction");
			// a price above it, bid, confirm
			AuctionJobStreetTests.Tap(p, "AuctionHousePreviewUI.m_inputAuctionPrice");
			p.Command("type 30");
			AuctionJobStreetTests.Tap(p, AuctionHousePreviewUI.i.transform.Find("OnClickRightBtn").gameObject);
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => bid.Bidder == run.Me.Id && TipDlg.i.m_content.text == LocalLang.AUCTION_COMPLETE, 100), p.State());
			// 500 less the bid of 30 leaves 470. His 25 go back to him by mail.
			Assert.Equal((30, 470L, 470), (bid.Price, run.Me.Gm, DataFactory.MyUserData.gameMoney));
			Assert.Contains(run.Held(() => rex.Mails.ToList()), m => m.Type == 1 && m.Lot == bid && m.Money == 25);
			p.Click("TipDlg.m_btn");
			Assert.True(Slot(1).texTopIcon.gameObject.activeSelf);

			// the second lot: the fixed price instead of a bid, buy, confirm; the goods come by mail, the price goes to the seller
			AuctionJobStreetTests.Tap(p, Slot(2).texTopIcon.gameObject);
			AuctionJobStreetTests.Tap(p, "AuctionHousePreviewUI.m_CheckAuction");
			AuctionJobStreetTests.Tap(p, AuctionHousePreviewUI.i.transform.Find("OnClickRightBtn").gameObject);
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => !run.Server.State.Auctions.Contains(buy) && !Slot(2).texTopIcon.gameObject.activeSelf, 100), p.State());
			// 470 less the fixed price of 100 leaves 370. The seller gets the 100, and Rex's bid
			// of 40 on this lot goes back to him.
			Assert.Equal((370L, 370), (run.Me.Gm, DataFactory.MyUserData.gameMoney));
			Assert.Contains(run.Held(() => run.Me.Mails.ToList()), m => m.Type == 6 && m.Lot == buy);
			Assert.Contains(run.Held(() => run.Server.State.Get(buy.Seller).Mails.ToList()), m => m.Type == 7 && m.Money == 100);
			Assert.Contains(run.Held(() => rex.Mails.ToList()), m => m.Type == 1 && m.Lot == buy && m.Money == 40);
		}
		finally
		{
			Leave(store);
			var rex = GamesNewsJob.NewsJobTests.Other(run, "Rex");
			// Rex's refund mails are cleared so that a later run starts without them.
			run.Held(() => rex.Mails.RemoveAll(m => true));
		}
	}
}
