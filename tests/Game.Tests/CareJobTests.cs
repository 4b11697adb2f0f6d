using System;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class CareJobPoopTests
{
	readonly GameRun run;

	public CareJobPoopTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void PoopAVisitorSawIsDraggedIntoTheBinAndItsFiveCoinsReachTheHud()
	{
		var p = run.PastTutorial();
		run.Me.LastPoop = DateTime.MinValue;
		// a neighbour came by: the news poll's visit asks for the new poops
		run.Held(() => { var ann = run.Server.State.Add("ann-" + p.FrameCount); ann.Nick = "Ann"; run.Me.News.Add(new Server.News { From = ann.Id, Type = 5, MsgId = "10003", Param = "Ann", Time = DateTime.Now.AddSeconds(1) }); return 0; });
		HouseMenu.MinutePasses(p);
		Assert.True(p.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(Shit)) != null, 300), p.State());
		Shit s = (Shit)UnityEngine.Object.FindObjectOfType(typeof(Shit));
		string id = s.GetDustData<ShitData>().UUID;
		Assert.True(run.Me.Poops.Exists(x => x.Id == id));
		long gm = run.Me.Gm;
		// dragged from where it lies onto the bin
		Rect bin = p.Find("RMenuUi.dustCCC").GetComponent<GUITexture>().GetScreenRect();
		var from = new FingerTouch { position = Global.i.actCamera.camera.WorldToScreenPoint(s.transform.position) };
		var to = new FingerTouch { position = bin.center };
		s.gameObject.SendMessage("FingerBegin", from);
		p.Frames(1);
		s.gameObject.SendMessage("FingerMove", to);
		p.Frames(1);
		s.gameObject.SendMessage("FingerEnd", to);
		Assert.True(p.RunUntil(() => !run.Me.Poops.Exists(x => x.Id == id), 300), p.State());
		Assert.Equal(gm + 5, run.Me.Gm);
		Assert.True(p.RunUntil(() => s == null, 10), p.State());
		// the server's money message comes with the next news poll
		HouseMenu.MinutePasses(p);
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney == gm + 5, 300), p.State());
		Assert.Equal((gm + 5).ToString(), p.Find("UserUi.txtMoney").GetComponent<GUIText>().text);
	}
}

[Collection("game")]
public class CareJobDressTests
{
	readonly GameRun run;

	public CareJobDressTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void HatBoughtAndPutOnIsWornOnTheServer()
	{
		var p = run.InHouse();
		run.Me.Rmb = DataFactory.MyUserData.rmbMoney = 5;
		HouseMenu.Open(p);
		try
		{
			// the dress page of the menu, the hat tried on and bought with bones
			p.Click("RMenuUi.menus[1]");
			p.Frames(5);
			HouseMenu.Buy(p, "10100001");
			Assert.True(p.RunUntil(() => run.Me.Bag.Exists(i => i.Id == "10100001"), 200), p.State());
			Assert.Equal(0, run.Me.Rmb);
			Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.TryGetValue(1, out var l) && l.Exists(b => b.sId == "10100001"), 200), p.State());
			// then put on from the bag
			GameObject cell = HouseMenu.BagCell(p, "10100001");
			p.Click(cell.name);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		var hat = run.Me.Bag.Find(i => i.Id == "10100001");
		Assert.True(p.RunUntil(() => hat.Pos == run.Me.Id + "_" + DataFactory.MyGameData.dogId, 200), p.State() + " " + hat.Pos);
	}
}

[Collection("game")]
public class CareJobFurnishTests
{
	readonly GameRun run;

	public CareJobFurnishTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void ChairBoughtAndPlacedStandsInTheRoomOnTheServer()
	{
		var p = run.InHouse();
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 200;
		HouseMenu.Open(p);
		try
		{
			// the furnishing page of the menu, the chair shown in place and bought
			p.Click("RMenuUi.menus[2]");
			p.Frames(5);
			HouseMenu.Buy(p, "40200001");
			Assert.True(p.RunUntil(() => run.Me.Bag.Exists(i => i.Id == "40200001"), 200), p.State());
			Assert.Equal(0, run.Me.Gm);
			Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.TryGetValue(2, out var l) && l.Exists(b => b.sId == "40200001"), 200), p.State());
			// then placed from the bag
			GameObject cell = HouseMenu.BagCell(p, "40200001");
			p.Click(cell.name);
			p.Frames(5);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		var chair = run.Me.Bag.Find(i => i.Id == "40200001");
		// placed at a spot of the room's floor ("h_v_floor"), and shown there
		Assert.True(p.RunUntil(() => chair.Pos.EndsWith("_" + House.i.m_nCurFloor) && chair.Pos.Split('_').Length == 3, 200), p.State() + " " + chair.Pos);
		Assert.True(PaintMgr.i.HasTf(chair.Key));
	}
}

[Collection("game")]
public class CareJobFeedTests
{
	readonly GameRun run;

	public CareJobFeedTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void FoodPutDownIsEatenAndTheDogIsLessHungry()
	{
		var p = run.InHouse();
		GameData dog = DataFactory.MyGameData;
		// hours without food
		run.Me.Dogs[0].Hunger = dog.Hunger = 10;
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 20;
		string bowl = null;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "30110001");
			Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.TryGetValue(0, out var l) && l.Exists(b => b.sId == "30110001"), 200), p.State());
			GameObject cell = HouseMenu.BagCell(p, "30110001");
			bowl = ((BagItem)cell.GetComponent<GoodsItemAttr>().data).key;
			// a finger drags the bowl up out of the bag onto the floor
			HouseMenu.DragOut(cell);
			p.Frames(5);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		// the dog walks to the bowl and eats it up: a full bowl (40) more, and the empty bowl is gone from the bag
		Assert.True(p.RunUntil(() => !run.Held(() => run.Me.Bag.Exists(i => i.Key == bowl)), 1500), p.State() + " " + dog.Hunger);
		Assert.Equal(50, dog.Hunger);
		Assert.Equal(50, run.Me.Dogs[0].Hunger);
		run.Me.Dogs[0].Hunger = 100;
	}

	[Fact]
	public void MedicineGivenToASickDogHealsIt()
	{
		var p = run.PastTutorial();
		GameData dog = DataFactory.MyGameData;
		run.Me.Dogs[0].Health = dog.Health = 40;
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 30;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "30410001");
			Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.TryGetValue(0, out var l) && l.Exists(b => b.sId == "30410001"), 200), p.State());
			HouseMenu.DragOut(HouseMenu.BagCell(p, "30410001"));
			p.Frames(5);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		Assert.True(p.RunUntil(() => run.Me.Dogs[0].Health == 100, 300), p.State());
		Assert.False(run.Held(() => run.Me.Bag.Exists(i => i.Id == "30410001")));
		// the owner learns of it with the news poll
		HouseMenu.MinutePasses(p);
		Assert.True(p.RunUntil(() => dog.Health == 100, 300), p.State() + " " + dog.Health);
	}
}
