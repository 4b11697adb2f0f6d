using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The house menu: its fold-out opens the shop on the food page; folding it closes the shop.</summary>
static class HouseMenu
{
	public static void Open(GameHost.Player p)
	{
		Assert.True(p.RunUntil(() => p.Find("RMenuUi.boxC") != null && p.Find("RMenuUi.boxC").activeInHierarchy, 300), p.State());
		p.Frames(5);
		// a tutorial step's award that came meanwhile (the dog called over) closed first
		if (p.Find("TaskComUI.btnClose")?.activeInHierarchy == true) p.Click("TaskComUI.btnClose");
		p.Click("RMenuUi.boxC");
		Assert.True(p.RunUntil(() => CatShopUI.IsOpen, 30), p.State());
		p.Frames(10);
	}

	public static void Close(GameHost.Player p)
	{
		// folded only while it is open
		if (RMenuUi.i.isAct) p.Click("RMenuUi.boxOB");
		p.Frames(15);
	}

	/// <summary>The item bought on the shop tab of its kind, confirmed.</summary>
	public static void Buy(GameHost.Player p, string itemId)
	{
		// the shop's tab button shows while the shop page is hidden; a click then opens it
		if (p.Find("CatShopUI.tfShop").activeInHierarchy) p.Click("CatShopUI.tfShop");
		p.Click(Kind(itemId));
		p.Click(itemId);
		p.Click("ItemDetailUI.btnBuy");
		p.Command("ok");
	}

	/// <summary>Whether the client's bag holds the item on the tab of the given type.</summary>
	public static bool InBag(int type, string itemId) => BagMgr.i.itemTypeList.TryGetValue(type, out var l) && l.Exists(b => b.sId == itemId);

	/// <summary>The item's newest cell on the bag tab of its kind.</summary>
	public static GameObject BagCell(GameHost.Player p, string itemId)
	{
		// the bag tab, unless the bag is shown already
		if (p.Find("CatShopUI.tfBag").activeInHierarchy) p.Click("CatShopUI.tfBag");
		p.Click(Kind(itemId));
		Transform list = CatShopUI.i.t_goodsLVParent;
		// the "_" keeps a longer id with the same start from matching; Last throws when no cell is
		// shown
		return Enumerable.Range(0, list.childCount).Select(k => list.GetChild(k).gameObject).Last(g => g.activeSelf && g.name.StartsWith(itemId + "_"));
	}

	/// <summary>Where DragOut lets go: the middle of the floor before the view.</summary>
	public static readonly Vector2 LetGo = new Vector2(480, 200);

	/// <summary>A finger drags the cell up out of the bag into the room, to the point (LetGo unless given), held there for the
	/// frames given (moving a little to and fro), and lets go there.</summary>
	public static void DragOut(GameHost.Player p, GameObject cell, Vector2? to = null, int held = 0)
	{
		// the cell's screen point, and a point 60 pixels above it where the drag turns
		Vector2 at = CatShopUI.i.cursorCamera.camera.WorldToScreenPoint(cell.transform.position), up = at + new Vector2(0, 60), end = to ?? LetGo;
		Host.SetTouches(Host.Touch(0, at, TouchPhase.Began));
		p.Frames(1);
		for (int k = 1; k <= 10 + held; k++)
		{
			// steps 1–5 go up from the cell, 6–10 go on to the end point, after that the finger
			// stays at the end, 6 pixels to the right on odd steps
			Host.SetTouches(Host.Touch(0, k <= 5 ? Vector2.Lerp(at, up, k / 5f) : k <= 10 ? Vector2.Lerp(up, end, (k - 5) / 5f) : end + new Vector2(k % 2 * 6, 0), TouchPhase.Moved));
			p.Frames(1);
		}
		Host.SetTouches(Host.Touch(0, end, TouchPhase.Ended));
		p.Frames(1);
	}

	/// <summary>A chair bought (200 coins) and placed in the room from the furnishing page's bag.</summary>
	public static void PlaceChair(GameHost.Player p) => TakeOut(p, 2, "40200001");

	/// <summary>An item bought on a page of the menu (1 dress, 2 furnishing), or one in the bag already, taken from that page's bag: put on or placed.</summary>
	public static void TakeOut(GameHost.Player p, int page, string itemId, bool buy = true)
	{
		Open(p);
		try
		{
			p.Click("RMenuUi.menus[" + page + "]");
			p.Frames(5);
			if (buy) Buy(p, itemId);
			// waited for even without a buy, as the bag may still be filling
			Assert.True(p.RunUntil(() => InBag(page, itemId), 200), p.State());
			p.Click(BagCell(p, itemId).name);
			p.Frames(5);
		}
		finally
		{
			// the menu folded even when a step fails, so the shop is not left open
			Close(p);
		}
	}

	/// <summary>A minute of play: the poller's minute (the news poll) comes round.</summary>
	public static void MinutePasses(GameHost.Player p)
	{
		// the poller's private minute set a minute back, so it turns on the next frames; renaming
		// that field breaks this
		typeof(Poller).GetField("prevMinTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Poller.i, System.DateTime.Now.AddMinutes(-1));
		p.Frames(2);
	}

	/// <summary>
	/// the tab of the item's kind: subIdx 0 gives "type1"
	/// </summary>
	static string Kind(string itemId) => "type" + (ShopMgr.i.GetAnyData(itemId).subIdx + 1);
}
