using System.Linq;
using UnityEngine;
using Xunit;

namespace ParkShopJobTests;

/// <summary>The house menu: its fold-out opens the shop on the food page; folding it closes the shop.</summary>
static class Menu
{
	public static void Open(GameHost.Player p)
	{
		p.Click("RMenuUi.boxC");
		Assert.True(p.RunUntil(() => CatShopUI.IsOpen, 30));
		p.Frames(10);
	}

	public static void Close(GameHost.Player p)
	{
		if (!RMenuUi.i.isAct) return;
		p.Click("RMenuUi.boxOB");
		p.Frames(15);
	}
}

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
		Menu.Open(p);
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
			Assert.Equal(gm - 20, run.Me.Gm);
			Assert.Equal(had + 1, run.Held(() => run.Me.Bag.Count(i => i.Id == "30110001")));
			Assert.Equal(run.Me.Gm, DataFactory.MyUserData.gameMoney);
		}
		finally
		{
			Menu.Close(p);
		}
		Assert.False(CatShopUI.IsOpen);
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
		Menu.Open(p);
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
		NativeToolkitBinding.purchasesPaid = true;
		try
		{
			BuyBones(p);
			Assert.True(p.RunUntil(() => run.Me.Rmb == rmb + 10 && DataFactory.MyUserData.rmbMoney == rmb + 10, 300), p.State());
		}
		finally
		{
			NativeToolkitBinding.purchasesPaid = false;
			Menu.Close(p);
		}
		Assert.Equal(vip + 10, run.Me.VipVal);
		Assert.Contains("60110001", run.Server.Received.Last(c => c["m"] == "p")["json_str"]);
	}

	[Fact]
	public void AnUnpaidPurchaseSaysSoAndAddsNothing()
	{
		var p = run.InHouse();
		long rmb = run.Me.Rmb;
		int sent = run.Server.Received.Count;
		try
		{
			BuyBones(p);
			Assert.True(p.RunUntil(() => p.Notice == LocalLang.CommConst.PAY_ERROR, 100), p.State());
		}
		finally
		{
			Menu.Close(p);
		}
		Assert.Equal(rmb, run.Me.Rmb);
		Assert.DoesNotContain(run.Server.Received.Skip(sent), c => c["m"] == "p");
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
		string kind = "type" + (envelope.subIdx + 1);
		Menu.Open(p);
		try
		{
			// bought on the food page the menu opens, then found under the same kind in the bag
			p.Click("CatShopUI.tfShop");
			p.Click(kind);
			p.Click("20600001");
			p.Click("ItemDetailUI.btnBuy");
			p.Command("ok");
			Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.TryGetValue(0, out var l) && l.Exists(b => b.sId == "20600001"), 200), p.State());
			long gm = run.Me.Gm;
			p.Click("CatShopUI.tfBag");
			p.Click(kind);
			Transform list = CatShopUI.i.t_goodsLVParent;
			GameObject cell = Enumerable.Range(0, list.childCount).Select(k => list.GetChild(k).gameObject).First(g => g.activeSelf && g.name.StartsWith("20600001_"));
			// a finger drags it up out of the bag
			UICamera.Notify(cell, "OnPress", true);
			UICamera.Notify(cell, "OnDrag", new Vector2(0, 40));
			UICamera.Notify(cell, "OnPress", false);
			Assert.Contains(envelope.std.name, p.Alert);
			p.Command("ok");

			// the envelope holds coins and a random shop good (which may be another envelope)
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney == gm + 50, 200), p.State());
			Assert.Equal(gm + 50, run.Me.Gm);
			Assert.Contains(run.Server.Received, c => c["m"] == "b" && c["cmd"] == "1" && c["i"] == "20600001");
		}
		finally
		{
			Menu.Close(p);
		}
	}
}
