using System.Collections.Generic;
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
		// the poops already on the server, so the wait below picks only one the visit made
		var old = run.Held(() => run.Me.Poops.Select(x => x.Id).ToList());
		Shit s = null;
		Assert.True(p.RunUntil(() => (s = UnityEngine.Object.FindObjectsOfType(typeof(Shit)).Cast<Shit>().FirstOrDefault(x => !old.Contains(x.GetDustData<ShitData>().UUID))) != null, 300), p.State());
		string id = s.GetDustData<ShitData>().UUID;
		Assert.True(run.Me.Poops.Exists(x => x.Id == id));
		long gm = run.Me.Gm;
		// the cleaning count before, so the one poop shows as exactly one more
		int cleaned = DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("2");
		// the view dragged to it, and it dragged from where it lies onto the bin
		TouchWalkTests.ViewTo(p, s.transform.position);
		Rect bin = p.Find("RMenuUi.dustCCC").GetComponent<GUITexture>().GetScreenRect();
		TouchWalkTests.Finger(p, Global.i.actCamera.camera.WorldToScreenPoint(s.transform.position), 10, bin.center);
		Assert.True(p.RunUntil(() => !run.Me.Poops.Exists(x => x.Id == id), 300), p.State());
		// the server pays at once; the client's money is checked only after the next poll below
		Assert.Equal(gm + 5, run.Me.Gm);
		// a destroyed Unity object compares equal to null, so this waits for the poop's object to
		// go
		Assert.True(p.RunUntil(() => s == null, 10), p.State());
		// the cleaning achievement one further, on the server and the client
		Assert.True(p.RunUntil(() => DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("2") == cleaned + 1, 60), p.State());
		Assert.Equal(cleaned + 1, run.Me.Achieves[2]);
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
	public void HatAndScarfBoughtAndPutOnAreWornOnTheServer()
	{
		var p = run.InHouse();
		p.Frames(30);
		// 5 bones and 100 coins on both sides: the hat takes all the bones and the scarf all the
		// coins, so a 0 shows each was paid from its own purse
		run.Me.Rmb = DataFactory.MyUserData.rmbMoney = 5;
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 100;
		HouseMenu.Open(p);
		// the menu is closed even when an assert fails, so the next test of the shared run does
		// not find it open
		try
		{
			// the dress page of the menu, the hat tried on and bought with bones
			p.Click("RMenuUi.menus[1]");
			p.Frames(5);
			HouseMenu.Buy(p, "10100001");
			Assert.True(p.RunUntil(() => run.Me.Bag.Exists(i => i.Id == "10100001"), 200), p.State());
			Assert.Equal(0, run.Me.Rmb);
			Assert.True(p.RunUntil(() => HouseMenu.InBag(1, "10100001"), 200), p.State());
			// and a scarf, for the neck, with coins
			HouseMenu.Buy(p, "10200001");
			Assert.True(p.RunUntil(() => run.Me.Gm == 0 && BagMgr.i.itemTypeList[1].Exists(b => b.sId == "10200001"), 200), p.State());
			// then both put on from the bag
			p.Click(HouseMenu.BagCell(p, "10100001").name);
			p.Click(HouseMenu.BagCell(p, "10200001").name);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		// a worn item's Pos is the owner's id and the dog's id joined by "_"
		string worn = run.Me.Id + "_" + DataFactory.MyGameData.dogId;
		// found once: the wait below reads the Pos of these same items as the server changes them
		var hat = run.Me.Bag.Find(i => i.Id == "10100001");
		var scarf = run.Me.Bag.Find(i => i.Id == "10200001");
		Assert.True(p.RunUntil(() => hat.Pos == worn && scarf.Pos == worn, 200), p.State() + " " + hat.Pos + " " + scarf.Pos);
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
		// the replies still on their way land first
		p.Frames(30);
		// exactly the chair's price, so 0 after the buy shows it was paid
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 200;
		// chairs left in the bag by earlier tests are counted, so the check is for one more
		int chairs = run.Held(() => run.Me.Bag.Count(i => i.Id == "40200001"));
		// the furnishing page of the menu, the chair shown in place and bought, then placed from the bag
		HouseMenu.PlaceChair(p);
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.Count(i => i.Id == "40200001")) == chairs + 1, 200), p.State());
		Assert.Equal(0, run.Me.Gm);
		// placed at a spot of the room's floor ("h_v_floor"), and shown there
		Func<Server.Item> placed = () => run.Held(() => run.Me.Bag.Find(i => i.Id == "40200001" && i.Pos.EndsWith("_" + House.i.m_nCurFloor) && i.Pos.Split('_').Length == 3));
		Assert.True(p.RunUntil(() => placed() != null, 200), p.State());
		Assert.True(PaintMgr.i.HasTf(placed().Key));
		// picked on the furnishing page and moved right with the arrow
		string key = placed().Key, at = placed().Pos;
		HouseMenu.Open(p);
		try
		{
			p.Click("RMenuUi.menus[2]");
			p.Frames(5);
			Transform tf = PaintMgr.i.GetTf(key);
			p.Click(tf.gameObject.name);
			Assert.True(p.RunUntil(() => NPaintUI.i != null && NPaintUI.i.right.activeInHierarchy, 100), p.State());
			p.Click("NPaintUI.right");
		}
		finally
		{
			HouseMenu.Close(p);
		}
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Find(key).Pos) != at, 200), p.State());
		// then a finger drags it down into the shop's panel: packed back into the bag
		HouseMenu.Open(p);
		try
		{
			p.Click("RMenuUi.menus[2]");
			p.Frames(5);
			// (480, 100) lies in the shop's panel; the drag starts where the chair's collider
			// shows on screen
			TouchWalkTests.Finger(p, TouchWalkTests.Seen(PaintMgr.i.GetTf(key).GetComponentInChildren<Collider>()), 10, new Vector2(480, 100));
			p.Frames(2);
			Assert.False(PaintMgr.i.HasTf(key));
		}
		finally
		{
			HouseMenu.Close(p);
		}
		// no longer three parts: not placed on a floor any more
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Find(key).Pos.Split('_').Length) != 3, 200), p.State() + " " + run.Me.Find(key).Pos);
		// the placement names only the bag's items
		Assert.All(run.Server.Received.Where(r => r.GetValueOrDefault("m") == "b" && r.GetValueOrDefault("cmd") == "3"), r => Assert.DoesNotMatch("40200001_[0-9]{4,}", r["ip"]));
	}
}

[Collection("game")]
public class CareJobSaleTests
{
	readonly GameRun run;

	public CareJobSaleTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void AChairTooDearSaysSoAndAChairSoldFromTheBagPaysItsPriceBack()
	{
		var p = run.InHouse();
		// 100 coins against the chair's 200
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 100;
		string sold;
		HouseMenu.Open(p);
		try
		{
			// 200 coins for the chair, 100 left: the detail says so and offers no buy
			p.Click("RMenuUi.menus[2]");
			p.Frames(5);
			p.Click("CatShopUI.tfShop");
			// the tab names count from 1 and subIdx from 0: subIdx 0 opens "type1"
			p.Click("type" + (ShopMgr.i.GetAnyData("40200001").subIdx + 1));
			p.Click("40200001");
			Assert.Equal(LocalLang.ConfirmUi.payTip, CatShopUI.i.detail.detailConTxt.text);
			Assert.False(CatShopUI.i.detail.btnBuy.gameObject.activeInHierarchy);
			// with the money it is bought, then sold back from the bag: the back button, the cell's back, back again
			run.Me.Gm = DataFactory.MyUserData.gameMoney = 200;
			HouseMenu.Buy(p, "40200001");
			Assert.True(p.RunUntil(() => run.Me.Gm == 0 && HouseMenu.InBag(2, "40200001"), 200), p.State());
			GameObject cell = HouseMenu.BagCell(p, "40200001");
			// the cell's name is the item's key on the server, looked for below
			sold = cell.name;
			p.Click("CatShopUI.tfBtnBack");
			UICamera.Notify(cell.GetComponent<GoodsItemAttr>().btnBack.gameObject, "OnClick", null);
			p.Frames(1);
			p.Click("CatShopUI.tfBtnBack");
		}
		finally
		{
			HouseMenu.Close(p);
		}
		// the price paid back on the server, and shown on the player's money line once the reply is in
		Assert.True(p.RunUntil(() => run.Held(() => !run.Me.Bag.Exists(i => i.Key == sold) && run.Me.Gm > 0 && p.Find("UserUi.txtMoney").GetComponent<GUIText>().text == run.Me.Gm.ToString()), 200), p.State());
		Assert.Equal(run.Me.Gm, DataFactory.MyUserData.gameMoney);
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
		// a sick dog eats nothing: one left sick before comes back well
		if (DataFactory.MyGameData.IsSick)
		{
			run.Me.Dogs[0].Health = 100;
			p = run.Relogin();
		}
		GameData dog = DataFactory.MyGameData;
		// hours without food
		run.Me.Dogs[0].Hunger = dog.Hunger = 10;
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 20;
		string bowl = null;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "30110001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "30110001"), 200), p.State());
			GameObject cell = HouseMenu.BagCell(p, "30110001");
			bowl = ((BagItem)cell.GetComponent<GoodsItemAttr>().data).key;
			// a finger drags the bowl up out of the bag onto the floor
			HouseMenu.DragOut(p, cell);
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
		// back to full on the server for the tests after this one; reached only when the asserts
		// above pass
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
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "30410001"), 200), p.State());
			HouseMenu.DragOut(p, HouseMenu.BagCell(p, "30410001"));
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
		// the client learns of the 100 only with the poll
		Assert.True(p.RunUntil(() => dog.Health == 100, 300), p.State() + " " + dog.Health);
	}

	[Fact]
	public void ShampooRubbedOnTheDogUntilUsedUpWashesItAndTheServerKeepsItClean()
	{
		var p = run.InHouse();
		p.Frames(30);
		GameData dog = DataFactory.MyGameData;
		Transform tf = DogMgr.i.iDog;
		DogMgr.i.DogStand(tf);
		run.Me.Dogs[0].Clean = dog.Clean = 50;
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 50;
		// requests sent before this are skipped below
		int sent = run.Server.Received.Count;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "30310001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "30310001"), 200), p.State());
			GameObject cell = HouseMenu.BagCell(p, "30310001");
			// a finger takes the bottle up out of the bag and lets it go beside the dog; taken again, it is rubbed on the dog's
			// back until the bottle is used up
			Vector2 back = Global.i.actCamera.camera.WorldToScreenPoint(tf.collider.bounds.center);
			// let go 250 pixels to the side of the dog's back, on the side towards x 480, so the
			// drop misses the dog and Clean stays 50
			HouseMenu.DragOut(p, cell, back + new Vector2(back.x < 480 ? 250 : -250, 0));
			Assert.Equal(50, dog.Clean);
			HouseMenu.DragOut(p, cell, back, 400);
			Assert.False(HouseMenu.InBag(0, "30310001"), p.State());
		}
		finally
		{
			HouseMenu.Close(p);
		}
		// cleaner on the client, and the bottle's last rub sends it (up=2)
		Assert.True(dog.Clean > 50, dog.Clean + " " + DataFactory.GetData<CmdData>(tf.name).NowState);
		Assert.True(p.RunUntil(() => run.Server.Received.Skip(sent).Any(r => r["m"] == "d" && r.GetValueOrDefault("cmd") == "3" && r.GetValueOrDefault("up") == "2"), 300), p.State());
		// whatever the rubs came to on the client is what the server keeps
		Assert.Equal(dog.Clean, run.Me.Dogs[0].Clean);
		// the experience it dropped, tapped, flies to the dog's count and reaches the server (e)
		int exp = run.Me.Dogs[0].Exp;
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(Exp)));
		TouchWalkTests.TapEach(p, UnityEngine.Object.FindObjectsOfType(typeof(Exp)).Cast<Exp>());
		Assert.True(p.RunUntil(() => run.Me.Dogs[0].Exp > exp, 3000), p.State());
		// as clean after a new start
		int clean = run.Me.Dogs[0].Clean;
		run.Relogin();
		Assert.Equal(clean, DataFactory.MyGameData.Clean);
	}
}

[Collection("game")]
public class CareJobRobotTests
{
	readonly GameRun run;

	public CareJobRobotTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void ARobotBoughtWithAutoFeedingOnKeepsTheDogFedAndItsSupplyFillsJoy()
	{
		run.InHouse();
		var me = run.Me;
		var sd = me.Dogs[0];
		// kept for the finally, which puts them back
		var (past, exp, lv) = run.Held(() => (me.TasksDone.Contains(TaskManager.TASK_ID_LAST), sd.Exp, sd.Level));
		// a player past the tutorial with a hungry dog of level 15 (tops 200/150/400)
		run.Held(() => { me.TasksDone.Add(TaskManager.TASK_ID_LAST); (sd.Exp, sd.Level) = (Constants.EXP_VALS[14], 15); (sd.Hunger, sd.Water, sd.Clean, sd.Joy) = (30, 30, 300, 40); return 0; });
		// (by day: a dog asleep at night has its needs fall at the slowest pace)
		var night = (Constants.sleepStartHour, Constants.sleepEndHour);
		(Constants.sleepStartHour, Constants.sleepEndHour) = (0, 0);
		// the relogin loads the changed server dog and player onto the client
		var p = run.Relogin();
		me.Rmb = DataFactory.MyUserData.rmbMoney = 30;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "30600302");
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.prop.m_fLeftTime > 0 && DataFactory.MyUserData.CareMachineEnergy == 100, 200), p.State());
		}
		finally
		{
			HouseMenu.Close(p);
		}
		(int, int, int, int) Needs() { var g = DataFactory.GetData<GameData>(DogMgr.i.iDog.name); return (g.Hunger, g.Water, g.Clean, g.Joyful); }
		try
		{
			Assert.True(run.Held(() => me.Robot > DateTime.Now));
			// the robot's window: its supply fills the dog to its own tops and joy to 150, on both sides, also after a restart
			p.Click("UserUi.m_btnCareMach");
			Assert.True(p.RunUntil(() => CareRobotMgr.i != null && p.Find("CareRobotUI.btns[1]").activeInHierarchy, 100), p.State());
			p.Click("CareRobotUI.btns[1]");
			// (the reply's dogs are new on the client)
			Assert.True(p.RunUntil(() => Needs() == (200, 150, 400, 150), 200), p.State() + " " + Needs());
			Assert.Equal((200, 150, 400, 150), run.Held(() => (sd.Hunger, sd.Water, sd.Clean, sd.Joy)));
			p = run.Relogin();
			Assert.Equal((200, 150, 400, 150), Needs());
			// the supply took 10 of the 100 energy
			Assert.Equal(90, DataFactory.MyUserData.CareMachineEnergy);
			// energy for two hours, and the robot's window: auto feeding on
			run.Held(() => me.Energy = 500);
			p.Click("UserUi.m_btnCareMach");
			Assert.True(p.RunUntil(() => CareRobotMgr.i != null && p.Find("CareRobotUI.btns[2]").activeInHierarchy, 100), p.State());
			p.Click("CareRobotUI.btns[2]");
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.prop.m_strCareType == "at_3" && DataFactory.MyUserData.CareMachineEnergy == 500, 200), p.State());
			Assert.True(me.AutoCare);
			// two hours of dog time on both sides, the server's dog hungry: each side's robot takes a point of energy for each
			// point of time of each need, however low it fell, and the dog is fed and glad on both sides; two hours more, the
			// energy runs out at the cleanliness, still filled, and joy falls on both sides
			var dog = DogMgr.i.iDog.GetComponent<BaseDogScript>();
			// GetField gives null for a name it does not find, and Set then throws
			System.Reflection.FieldInfo Field(string name) => typeof(BaseDogScript).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			void Set(string field, object v) => Field(field).SetValue(dog, v);
			// (the dog's own data, which its time checks change)
			var gd = (GameData)Field("gameData").GetValue(dog);
			run.Held(() => { (sd.Hunger, sd.Water, sd.Clean, sd.Joy) = (30, 30, 300, 40); return 0; });
			foreach (var (energy, joy) in new[] { (180, 150), (0, 70) })
			{
				// the server's needs last changed two hours ago
				run.Held(() => sd.HungerAt = sd.WaterAt = sd.CleanAt = sd.JoyAt = DateTime.Now.AddHours(-2));
				int sent = run.Server.Received.Count;
				// the client's own checks ran two hours ago, so they are due now
				Set("checkSickTime", DateTime.Now.AddHours(-2));
				Set("lastUpdateTime", DateTime.Now.AddHours(-2));
				// the hourly check brings back the server's needs
				Assert.True(p.RunUntil(() => run.Server.Received.Skip(sent).Any(r => r["m"] == "d" && r.GetValueOrDefault("cmd") == "12"), 300), p.State());
				p.Frames(20);
				Assert.Equal((200, 150, 400, joy), (gd.Hunger, gd.Water, gd.Clean, gd.Joyful));
				Assert.Equal((200, 150, 400, joy), run.Held(() => (sd.Hunger, sd.Water, sd.Clean, sd.Joy)));
				Assert.Equal((energy, energy), (DataFactory.MyUserData.CareMachineEnergy, run.Held(() => me.Energy)));
			}
			// energy at 0 has turned auto feeding off on both sides
			Assert.False(DataFactory.MyUserData.prop.m_bAutoCare || me.AutoCare);
		}
		finally
		{
			// no robot, the dog and the tutorial as they were, for the tests after this one
			run.Held(() => { me.Robot = default; me.Energy = 0; me.AutoCare = false; (sd.Exp, sd.Level, sd.Hunger, sd.Water, sd.Clean, sd.Joy) = (exp, lv, 100, 100, 300, 100); if (!past) me.TasksDone.Remove(TaskManager.TASK_ID_LAST); return 0; });
			(Constants.sleepStartHour, Constants.sleepEndHour) = night;
			// a relogin so the client drops the robot as well
			run.Relogin();
		}
	}
}
