using System.Linq;
using UnityEngine;
using Xunit;

namespace ParkShopJobTests;

/// <summary>
/// All classes here share one GameRun through the "game" collection, and xUnit runs a collection's
/// tests one at a time. Each test therefore puts back what it changed, in its finally, for the next
/// test.
/// </summary>
[Collection("game")]
public class ShopJobTests
{
	readonly GameRun run;

	public ShopJobTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void BuyingFoodInTheShopTakesItsPriceAndPutsItInTheBag()
	{
		var p = run.InHouse();
		long gm = run.Me.Gm;
		int had = run.Held(() => run.Me.Bag.Count(i => i.Id == "30110001"));
		string name = ItemMgr.i["30110001"].name;
		HouseMenu.Open(p);
		try
		{
			// the shop tab, the first kind of food, the food, its buy button
			p.Click("CatShopUI.tfShop");
			p.Click("type1");
			p.Click("30110001");
			Assert.Equal(name, CatShopUI.i.detail.detailNameTxt.text);
			p.Click("ItemDetailUI.btnBuy");
			Assert.Contains(name, p.Alert);
			p.Command("ok");

			Assert.True(p.RunUntil(() => p.Notice == string.Format(LocalLang.BagUi.buySuccess, name), 200), p.State());
			// The food costs 20 coins, so 1000 before leaves 980 after.
			Assert.Equal(gm - 20, run.Me.Gm);
			Assert.Equal(had + 1, run.Held(() => run.Me.Bag.Count(i => i.Id == "30110001")));
			// The server's and the client's coin counts must also agree, not just both drop.
			Assert.Equal(run.Me.Gm, DataFactory.MyUserData.gameMoney);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		// Checked after the finally, so Close must really have shut the shop.
		Assert.False(CatShopUI.IsOpen);
	}

	[Fact]
	public void TheCardsPageOffersEachCardAndAStorageExpansionBoughtMakesRoomForADogMore()
	{
		run.InHouse();
		var me = run.Me;
		int exp = me.Exp, lv = me.Level, store = me.StoreLevel;
		// a level-30 player with one place in storage and bones for the cards
		run.Held(() => { me.Exp = 10000000; me.StoreLevel = 1; me.Rmb = 100; return 0; });
		// The client sees the changed values only after a new login. storage_maxdogs then mirrors
		// StoreLevel 1.
		var p = run.Relogin();
		Assert.Equal(1, DataFactory.MyUserData.storage_maxdogs);
		HouseMenu.Open(p);
		try
		{
			p.Click("CatShopUI.tfShop");
			p.Click("type6");
			foreach (string id in new[] { "30600101", "30600201", "30600301", "30600302", "30600401", "30600402", "30600403" })
				Assert.True(p.Find(id) != null && p.Find(id).activeInHierarchy, id);
			HouseMenu.Buy(p, "30600201");
			// The alert text may wrap, so its newlines are dropped before matching. 2 is the
			// storage level after the expansion.
			Assert.True(p.RunUntil(() => p.Alert != null && p.Alert.Replace("\n", "").Contains(string.Format(LangMgr.GetMsgContent("10273"), 2)), 200), p.State());
			p.Command("ok");
			Assert.Equal(2, me.StoreLevel);
			Assert.Equal(2, DataFactory.MyUserData.storage_maxdogs);
			// The expansion takes 20 of the 100 bones.
			Assert.Equal(80, me.Rmb);
			Assert.Equal(me.Rmb, DataFactory.MyUserData.rmbMoney);
			// an exp card and a dog card: a dog more to keep, and the HUD's exp-rate mark, both also after a new start
			HouseMenu.Buy(p, "30600401");
			Assert.True(p.RunUntil(() => run.Held(() => me.ExpCard > System.DateTime.Now), 200), p.State());
			// An alert may or may not follow the exp card. It is closed if it shows, so the next
			// buy starts clear.
			p.Frames(5);
			if (p.Alert != null) p.Command("ok");
			int cards = run.Held(() => me.Bag.Count(i => i.Id == "30600101"));
			HouseMenu.Buy(p, "30600101");
			Assert.True(p.RunUntil(() => p.Alert != null && p.Alert.Replace("\n", "").Contains(string.Format(LangMgr.GetMsgContent("10181"), 3)), 200), p.State());
			p.Command("ok");
			HouseMenu.Close(p);
			Assert.True(p.Find("UserUi.guiExpRate").activeInHierarchy);
			p = run.Relogin();
			Assert.Equal(3, DataFactory.MyUserData.liveDogCnt);
			// The dog card is not kept in the bag: the count taken before buying it still holds
			// after the new login.
			Assert.Equal(cards, run.Held(() => me.Bag.Count(i => i.Id == "30600101")));
			p.Click("UserUi.guiExpRate");
			// 1.5 is the exp rate the card shows, together with its end time.
			Assert.Contains(MsgManager.GetMsgContent("10257", "1.5", DataFactory.MyUserData.cardExpExpire), p.Alert.Replace("\n", ""));
			p.Command("ok");
		}
		finally
		{
			HouseMenu.Close(p);
			// Levels are put back and the exp card and dog cards cleared. The login after it lets
			// the client load these values.
			run.Held(() => { me.Exp = exp; me.Level = lv; me.StoreLevel = store; me.ExpCard = default; me.DogCards.Clear(); return 0; });
			run.Relogin();
		}
	}

	[Fact]
	public void AFriendCardBoughtCollectsTheCoinsThatFallByThemselves()
	{
		var p = run.InHouse();
		run.Me.Rmb = DataFactory.MyUserData.rmbMoney = 10;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "30600301");
			Assert.True(p.RunUntil(() => p.Alert != null && p.Alert.Replace("\n", "").Contains(LangMgr.GetMsgContent("10185")), 200), p.State());
			p.Command("ok");
		}
		finally
		{
			HouseMenu.Close(p);
		}
		try
		{
			Assert.True(run.Me.FriendCard > System.DateTime.Now);
			Assert.False(DataFactory.MyUserData.isCardFrdExpire);
			// the dog held and stroked on the head for a while drops a coin every few seconds (each one taken from the day's dog money):
			// every one of them bounces on the floor, lands again and flies to the money count untapped, on both sides (a guide's step
			// done on the way may pay more); then the same in the yard, where none falls through the ground at its front
			foreach (bool yard in new[] { false, true })
			{
				if (yard) p.Click("FixUi.roomYard");
				Assert.True(p.RunUntil(() => Global.i.loc == (yard ? Locale.Yard : Locale.Room) && !DarkUi.i.isAct, 300), p.State());
				var dog = DogMgr.i.iDog;
				InfoUi.Unact();
				// Coins left from earlier are removed, so the wait at 139 counts only this
				// stroke's coins.
				foreach (Coin c in Object.FindObjectsOfType(typeof(Coin))) c.GC();
				DataFactory.GetData<GameData>(dog.name).Joyful = 10;
				TouchWalkTests.WithinReach(p, dog);
				InfoUi.Unact();
				TouchWalkTests.ViewTo(p, dog.position);
				long gm = run.Me.Gm, mine = DataFactory.MyUserData.gameMoney;
				int left = DataFactory.MyUserData.maxMoney;
				TouchWalkTests.Finger(p, TouchWalkTests.Seen(dog), 300);
				// maxMoney drops by what the coins are worth: 500 left before and 470 after gives
				// val 30.
				int val = left - DataFactory.MyUserData.maxMoney;
				Assert.True(val > 0, p.State());
				System.Func<Object[]> coins = () => Object.FindObjectsOfType(typeof(Coin));
				p.RunUntil(() => coins().Length == 0, 600);
				// Checked before the count, so a coin below the floor fails with its own message
				// rather than as a coin left over.
				Assert.True(System.Array.TrueForAll(coins(), c => ((Coin)c).transform.position.y > -10), p.State() + " a coin fell through, " + Global.i.loc);
				Assert.True(coins().Length == 0, p.State() + " " + coins().Length + " coins left");
				// ">=" because a guide step done meanwhile may pay more than the coins.
				Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney >= mine + val, 300), p.State() + " " + DataFactory.MyUserData.gameMoney + " " + mine + " " + val);
				Assert.True(p.RunUntil(() => run.Me.Gm >= gm + val && run.Me.Gm == DataFactory.MyUserData.gameMoney, 3000), p.State() + " " + run.Me.Gm + " " + gm);
			}
		}
		finally
		{
			// the card's time over, for the tests after this one
			run.Held(() => { run.Me.FriendCard = default; run.Me.Dogs[0].Joy = 100; return 0; });
			run.Relogin();
		}
	}
}

[Collection("game")]
public class BoneJobTests
{
	readonly GameRun run;

	public BoneJobTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>The menu's shop button opens the bone page; its first kind lists the store's bones; the buy button asks the store.</summary>
	static void BuyBones(GameHost.Player p)
	{
		HouseMenu.Open(p);
		p.Click("RMenuUi.shop");
		p.Click("type1");
		p.Click("60110001");
		p.Click("ItemDetailUI.btnBuy");
	}

	[Fact]
	public void APaidStorePurchaseAddsItsBonesAndVipValue()
	{
		var p = run.InHouse();
		long rmb = run.Me.Rmb;
		int vip = run.Me.VipVal;
		// Makes the store's purchase succeed. It is put back in the finally, since the next test
		// expects an unpaid purchase.
		NativeToolkitBinding.purchasesPaid = true;
		try
		{
			BuyBones(p);
			// One pack is 10 bones, on the server and on the client.
			Assert.True(p.RunUntil(() => run.Me.Rmb == rmb + 10 && DataFactory.MyUserData.rmbMoney == rmb + 10, 300), p.State());
		}
		finally
		{
			NativeToolkitBinding.purchasesPaid = false;
			HouseMenu.Close(p);
		}
		Assert.Equal(vip + 10, run.Me.VipVal);
		// The last "p" command sent must carry the pack's id.
		Assert.Contains("60110001", run.Server.Received.Last(c => c["m"] == "p")["json_str"]);
	}

	[Fact]
	public void AnUnpaidPurchaseSaysSoAndAddsNothing()
	{
		var p = run.InHouse();
		long rmb = run.Me.Rmb;
		// Counted now, so that 213 searches only the commands sent during this test.
		int sent = run.Server.Received.Count;
		try
		{
			BuyBones(p);
			// shown once the notices before it (earlier purchases') have had their time
			Assert.True(p.RunUntil(() => p.Notice == LocalLang.CommConst.PAY_ERROR, 400), p.State());
		}
		finally
		{
			HouseMenu.Close(p);
		}
		Assert.Equal(rmb, run.Me.Rmb);
		Assert.DoesNotContain(run.Server.Received.Skip(sent), c => c["m"] == "p");
	}
	[Fact]
	public void WithTooFewBonesTheGetBonesButtonOpensTheBonePage()
	{
		var p = run.InHouse();
		var (rmb, bind) = (DataFactory.MyUserData.rmbMoney, DataFactory.MyUserData.bindRMB);
		// Paid and bound bones are both zero, so the card cannot be paid either way.
		DataFactory.MyUserData.rmbMoney = DataFactory.MyUserData.bindRMB = 0;
		HouseMenu.Open(p);
		try
		{
			// the exp card costs bones: its detail offers the bone page instead of buying
			p.Click("CatShopUI.tfShop");
			p.Click("type6");
			p.Click("30600401");
			Assert.False(CatShopUI.i.detail.btnBuy.gameObject.activeSelf);
			p.Click("ItemDetailUI.btnGetBone");
			Assert.True(p.RunUntil(() => p.Find("60110001") != null && p.Find("60110001").activeInHierarchy, 60), p.State());
			Assert.Equal(5, CatShopUI.nowType);
		}
		finally
		{
			HouseMenu.Close(p);
			(DataFactory.MyUserData.rmbMoney, DataFactory.MyUserData.bindRMB) = (rmb, bind);
		}
	}
}

[Collection("game")]
public class BagJobTests
{
	readonly GameRun run;

	public BagJobTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void ARedEnvelopeDraggedOutOfTheBagOpensIntoCoins()
	{
		var p = run.InHouse();
		ShopItem envelope = ShopMgr.i.GetAnyData("20600001");
		HouseMenu.Open(p);
		try
		{
			// bought on the food page the menu opens, then found under the same kind in the bag
			HouseMenu.Buy(p, "20600001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "20600001"), 200), p.State());
			long gm = run.Me.Gm;
			HouseMenu.DragOut(p, HouseMenu.BagCell(p, "20600001"));
			Assert.Contains(envelope.std.name, p.Alert);
			p.Command("ok");

			// the envelope holds coins and a random shop good (which may be another envelope)
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney == gm + 50, 200), p.State());
			Assert.Equal(gm + 50, run.Me.Gm);
			Assert.Contains(run.Server.Received, c => c["m"] == "b" && c["cmd"] == "1" && c["i"] == "20600001");
		}
		finally
		{
			HouseMenu.Close(p);
		}
	}

	[Fact]
	public void APackDraggedAgainAfterACancelOpensAndLeavesTheBagList()
	{
		var p = run.InHouse();
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "20a10001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "20a10001"), 200), p.State());
			var cell = HouseMenu.BagCell(p, "20a10001");
			// The cell's name is the item's bag key, the same key that BagMgr and the server's bag
			// use.
			string key = cell.name;
			// the first drag is cancelled; the finger let go, the same cell drags again
			HouseMenu.DragOut(p, cell);
			p.Command("cancel");
			HouseMenu.DragOut(p, cell);
			Assert.Contains(ItemMgr.i["20a10001"].name, p.Alert);
			p.Command("ok");

			// the pack is used up: gone on the server, and its cell off the open list
			Assert.True(p.RunUntil(() => BagMgr.i[key] == null, 200), p.State());
			Assert.DoesNotContain(run.Held(() => run.Me.Bag.ToList()), i => i.Key == key);
			Transform list = CatShopUI.i.t_goodsLVParent;
			// Only an active child carrying the key counts as still listed.
			Assert.True(p.RunUntil(() => !Enumerable.Range(0, list.childCount).Select(k => list.GetChild(k).gameObject).Any(g => g.activeSelf && g.name == key), 30), p.State());
		}
		finally
		{
			HouseMenu.Close(p);
		}
	}

	[Fact]
	public void AFireworkGoesOffOnlyInTheYardWhereADoubleTapLightsIt()
	{
		var p = run.InHouse();
		HouseMenu.Open(p);
		try
		{
			// indoors the firework stays in the bag
			HouseMenu.Buy(p, "20510002");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "20510002"), 200), p.State());
			HouseMenu.DragOut(p, HouseMenu.BagCell(p, "20510002"));
			Assert.Contains(MsgManager.GetMsgContent("10333"), p.Alert);
			p.Command("ok");
		}
		finally
		{
			HouseMenu.Close(p);
		}
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard && !DarkUi.i.isAct, 300), p.State());
		// in the yard it is set down; two quick taps on it light it
		HouseMenu.Open(p);
		var cell = HouseMenu.BagCell(p, "20510002");
		string key = cell.name;
		HouseMenu.DragOut(p, cell);
		HouseMenu.Close(p);
		// Taken before lighting. Once the firework is destroyed, Unity's == makes this reference
		// compare equal to null, which 343 waits for.
		var firework = (FireWork)ItemManager.GetItem<ItemBase>("20510002", key);
		Vector2 at = Global.i.actCamera.camera.WorldToScreenPoint(firework.transform.position);
		// Each touch begins in one frame and ends in the next; two in a row make the double tap.
		for (int k = 0; k < 2; k++)
		{
			UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, at, TouchPhase.Began));
			p.Frames(1);
			UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, at, TouchPhase.Ended));
			p.Frames(1);
		}
		Assert.True(p.RunUntil(() => BagMgr.i[key] == null && firework == null, 200), p.State());
		Assert.DoesNotContain(run.Held(() => run.Me.Bag.ToList()), i => i.Key == key);
		// Back indoors for the tests after this one.
		TreeGameBabyJobTests.RainbowTreeJobTests.Indoors(p);
	}

	[Fact]
	public void AnExpCardAPillAndARuneEachAskTheirOwnQuestionAndAreUsedUp()
	{
		var p = run.InHouse();
		// a card and a pill won earlier: in the bag on both sides
		var won = new[] { "30600401", "30700001" }.Select(id => run.Held(() => run.Me.Give(id))).ToList();
		// Added to the client's bag by hand too, since no new login follows.
		foreach (var it in won) BagMgr.i.AddItem(it.Id, it.Idx.ToString());
		HouseMenu.Open(p);
		try
		{
			// and a rune bought in the shop
			HouseMenu.Buy(p, "20b10001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "20b10001"), 200), p.State());
			string rune = HouseMenu.BagCell(p, "20b10001").name;
			foreach (var (key, msg) in new[] { (won[0].Key, "10330"), (won[1].Key, "10344"), (rune, "10349") })
			{
				// A bag key starts with the item id, before its first '_'.
				string id = key.Split('_')[0];
				// Opens the page of that item's kind. The cell is then found by its full key,
				// since two cells may share the id.
				HouseMenu.BagCell(p, id);
				HouseMenu.DragOut(p, CatShopUI.i.t_goodsLVParent.Find(key).gameObject);
				Assert.Contains(MsgManager.GetMsgContent(msg, ItemMgr.i[id].name), p.Alert.Replace("\n", ""));
				p.Command("ok");
				Assert.True(p.RunUntil(() => BagMgr.i[key] == null, 200), p.State());
				Assert.DoesNotContain(run.Held(() => run.Me.Bag.ToList()), i => i.Key == key);
			}
			// The card used here pushes the exp card's end past six days from now.
			Assert.True(run.Me.ExpCard > System.DateTime.Now.AddDays(6));
		}
		finally
		{
			HouseMenu.Close(p);
		}
	}
}
