using System;
using System.Linq;
using Server;
using Xunit;

[Collection("game")]
public class MarketJobTests
{
	readonly GameRun run;

	public MarketJobTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>A lot on the market of another player (or mine): an item at a price in game money.</summary>
	Lot OtherLot(string itemId, int price, Player seller = null)
	{
		var st = run.Server.State;
		if (seller == null)
		{
			seller = st.Add("market-seller");
			seller.Nick = "Ann";
		}
		// The lot runs a day from now, and Gold marks its price as game money, which the Gm checks
		// of buyer and seller expect.
		var lot = new Lot { Id = st.NextLot++, Seller = seller.Id, Item = new Item { Id = itemId, Idx = 1, Num = 1 }, Price = price, Gold = true, Start = DateTime.Now, End = DateTime.Now.AddHours(24) };
		st.Lots.Add(lot);
		return lot;
	}

	/// <summary>
	/// The player's state and the first three exceptions, as the message of a failed wait.
	/// </summary>
	static string Fail(GameHost.Player p) => p.State() + " " + string.Join("\n", UnityEngine.Host.Exceptions.Take(3));

	const string Row0 = "Global/MarketUI/m_listViewChild/_item_0";

	/// <summary>The market opened as its button does, its list of lots shown (the list is laid out again half a second after a reply).</summary>
	static void OpenMarket(GameHost.Player p)
	{
		p.Click("UserUi.guiMarket");
		p.Frames(2);
		Assert.True(p.RunUntil(() => p.Find(Row0) != null, 200), Fail(p));
		// Twenty more frames let the list be laid out again before a row is tapped.
		p.Frames(20);
	}

	/// <summary>The market closed once its lists are laid out again after the last reply.</summary>
	static void CloseMarket(GameHost.Player p)
	{
		p.Frames(20);
		p.Click("MarketUI.m_btnClose");
	}

	[Fact]
	public void BuyALotThenListTheItemAtAPrice()
	{
		var p = run.InHouse();
		// With no other lots, the first row is this one.
		run.Server.State.Lots.Clear();
		var lot = OtherLot("20110002", 50);
		long sellerGm = run.Server.State.Get(lot.Seller).Gm;
		long gm = run.Me.Gm;
		var had = run.Me.Bag.ToList();
		OpenMarket(p);

		// buy: pick the lot, buy, confirm
		p.Click(Row0);
		p.Click(Row0 + "/m_btnBuy");
		Assert.Contains("旧皮球", TipDlg.i.m_content.text);
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => !run.Server.State.Lots.Contains(lot), 200), Fail(p));
		var bought = run.Held(() => run.Me.Bag.Except(had).Single());
		Assert.Equal("20110002", bought.Id);
		Assert.Equal(gm - 50, run.Me.Gm);
		Assert.Equal(sellerGm + 50, run.Server.State.Get(lot.Seller).Gm);
		Assert.True(p.RunUntil(() => BagMgr.i[bought.Key] != null, 100), Fail(p));
		Assert.Equal(gm - 50, DataFactory.MyUserData.gameMoney);

		// a second listing today pays the fee of its time (10 game money for a day)
		run.Held(() => run.Me.LastMarketAdd = DataFactory.MyUserData.m_lastAddTime = DateTime.Now);

		// list it again: add an item, pick it, a price, add, confirm
		p.Click("MarketUI.m_btnAdd");
		p.Click("MarketUI.m_btnAddObj");
		Assert.True(p.RunUntil(() => MarketAuctionUI.i != null, 100), Fail(p));
		p.Frames(2);
		p.Click("Global/MarketAuctionUI/bag/tab" + (BagMgr.i[bought.Key].sTypeIdx + 1));
		Assert.True(p.RunUntil(() => MarketAuctionUI.i != null && MarketAuctionUI.i.m_bagUI.m_listViewChild.childCount > 0, 100), Fail(p));
		p.Click("Global/MarketAuctionUI/bag/m_listViewChild/item_" + bought.Key);
		p.Click("Global/MarketAuctionUI/add/input");
		// a price past what a number holds: the digits-only alert, nothing listed; then its price
		p.Command("type 3000000000");
		p.Click("Global/MarketAuctionUI/add/m_btnAdd");
		Assert.Equal(LocalLang.Market.TIP1, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		p.Click("Global/MarketAuctionUI/add/input");
		p.Command("type 30");
		p.Click("Global/MarketAuctionUI/add/m_btnAdd");
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => run.Server.State.Lots.Exists(l => l.Seller == run.Me.Id), 200), Fail(p));
		var mine = run.Server.State.Lots.Find(l => l.Seller == run.Me.Id);
		Assert.Equal(("20110002", 30, true), (mine.Item.Id, mine.Price, mine.Gold));
		Assert.False(run.Me.Bag.Contains(bought));
		// 50 for the lot bought and 10 for the day's listing fee.
		Assert.Equal(gm - 60, run.Me.Gm);
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney == gm - 60, 100), Fail(p));
		Assert.True(p.RunUntil(() => MarketAuctionUI.i == null, 100), Fail(p));
		Assert.Null(BagMgr.i[bought.Key]);
		// Type 3 counts my own lots, and this listing is its only one.
		Assert.Equal(1, MarketMgr.i.GetTypeDict(3).m_nTotalCount);
		CloseMarket(p);
	}

	[Fact]
	public void ADearerLotIsNotBoughtAndMyOwnLotWithdrawnComesBackToTheBag()
	{
		var p = run.InHouse();
		run.Server.State.Lots.Clear();
		var dear = OtherLot("20110002", (int)run.Me.Gm + 100);
		OpenMarket(p);
		// Only the requests sent after this point are checked for a buy.
		int sent = run.Server.Received.Count;

		p.Click(Row0);
		p.Click(Row0 + "/m_btnBuy");
		Assert.Equal(LocalLang.ConfirmUi.payTip, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		p.Frames(10);
		Assert.DoesNotContain(run.Server.Received.Skip(sent), m => m["m"] == "market" && m["cmd"] == "2");
		Assert.True(run.Server.State.Lots.Contains(dear));

		// my lots: pick mine, withdraw, confirm
		var mine = OtherLot("20110002", 20, run.Me);
		p.Click("MarketUI.m_tabs[2]");
		Assert.True(p.RunUntil(() => MarketMgr.i.GetTypeDict(3).m_nTotalCount == 1, 200), Fail(p));
		p.Frames(20);
		p.Click(Row0);
		p.Click(Row0 + "/m_btnRemove");
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => BagMgr.i[mine.Item.Key] != null, 200), Fail(p));
		Assert.False(run.Server.State.Lots.Contains(mine));
		Assert.True(run.Me.Bag.Contains(mine.Item));
		CloseMarket(p);
	}
}
