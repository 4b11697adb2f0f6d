using System;
using System.Collections.Generic;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

/// <summary>
/// the classes of the "game" collection share one GameRun, so each test puts back what it changes
/// for the tests after it
/// </summary>
[Collection("game")]
public class DogJobHudTests
{
	readonly GameRun run;

	public DogJobHudTests(GameRun run)
	{
		this.run = run;
	}

	static string Txt(Player p, string name) => p.Find(name).GetComponent<GUIText>().text;

	[Fact]
	public void TheHudShowsMoneyLevelAndPowerAndItsHouseButtonGoesToTheYardAndBack()
	{
		var p = run.InHouse();

		// the HUD reads the server's own values; power shows as "power/max"
		Assert.Equal(run.Me.Gm.ToString(), Txt(p, "UserUi.txtMoney"));
		Assert.Equal(run.Me.Level.ToString(), Txt(p, "UserUi.txtLvl"));
		Assert.Equal(run.Me.Power + "/" + run.Me.MaxPower, Txt(p, "UserUi.txtPower"));
		p.Click("FixUi.roomYard");
		// the number is a frame budget; p.State() is the message shown when it runs out
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard, 300), p.State());
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room, 300), p.State());
	}

	[Fact]
	public void TheStairsStayClosedBelowTheSecondFloorLevel()
	{
		var p = run.InHouse();

		p.Click("FixUi.guiStairs");
		Assert.Contains(LangMgr.GetMsgContent("10274"), p.Alert);
		Assert.Equal(1, House.i.m_nCurFloor);
		p.Command("ok");
	}
}

[Collection("game")]
public class DogJobAiTests
{
	readonly GameRun run;

	public DogJobAiTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>The player logs in again and enters the house; the state of the main dog once it acts on its own.</summary>
	string Relogin()
	{
		var p = run.Relogin();
		var c = DataFactory.GetData<CmdData>(DogMgr.i.iDog.name);
		// if the dog still stands after 100 frames, "stand" is returned and the callers' asserts
		// fail on it
		p.RunUntil(() => c.NowState != "stand", 100);
		return c.NowState;
	}

	[Fact]
	public void PastTheTutorialTheDogGreetsOnItsOwnOrSleepsAtNight()
	{
		run.InHouse();
		var me = run.Me;
		// the whole tutorial done
		var tutorial = Enumerable.Range(10001, 17).Select(k => k.ToString()).Where(t => !me.TasksDone.Contains(t)).ToList();
		me.TasksDone.UnionWith(tutorial);
		// (a glad dog: a sad one greets walking)
		run.Held(() => me.Dogs[0].Joy = me.Dogs[0].Max.Joy);
		try
		{
			// night is the hour range [start, end); with start equal to end no hour falls in it
			bool night = System.DateTime.Now.Hour >= Constants.sleepStartHour && System.DateTime.Now.Hour < Constants.sleepEndHour;
			Assert.Equal(night ? "sleep" : "helloRun", Relogin());
			Assert.False(TaskManager.IsOnGuide);
		}
		finally
		{
			me.TasksDone.ExceptWith(tutorial);
		}
	}

	/// <summary>Past the tutorial, with the day's hours set aside (the dog does not sleep whatever the time);
	/// afterwards the tutorial, the hours and the dog's hunger, water and cleanliness as they were.</summary>
	void AwakePastTheTutorial(Action<Server.Player> body)
	{
		run.InHouse();
		var me = run.Me;
		// as in the test above: only the tasks not yet done are added, and only they are removed
		// again
		var tutorial = Enumerable.Range(10001, 17).Select(k => k.ToString()).Where(t => !me.TasksDone.Contains(t)).ToList();
		me.TasksDone.UnionWith(tutorial);
		var night = (Constants.sleepStartHour, Constants.sleepEndHour);
		(Constants.sleepStartHour, Constants.sleepEndHour) = (0, 0);
		// kept because the body lets time pass, and these needs fall with it
		var (hunger, water, clean) = (me.Dogs[0].Hunger, me.Dogs[0].Water, me.Dogs[0].Clean);
		try
		{
			body(me);
		}
		finally
		{
			(Constants.sleepStartHour, Constants.sleepEndHour) = night;
			(me.Dogs[0].Hunger, me.Dogs[0].Water, me.Dogs[0].Clean) = (hunger, water, clean);
			me.TasksDone.ExceptWith(tutorial);
			// the client reloads the restored state, so the next test starts from it
			run.Relogin();
		}
	}

	[Fact]
	public void ADogLeftAloneIdlesWalksAndDoesItsTricksByItself() => AwakePastTheTutorial(me =>
	{
		Relogin();
		var p = run.P;
		var dog = DogMgr.i.iDog;
		var c = DataFactory.GetData<CmdData>(dog.name);
		// its greeting over, it stands
		Assert.True(p.RunUntil(() => c.NowState == "stand", 600), p.State() + " " + c.NowState);
		// left alone, it goes from standing to what its data gives it (idling, walking, sitting, tricks) and back to standing
		var free = CmdBase.GetCmdBaseDataByCmdName(dog.name, "stand").Nexts;
		var seen = new List<string> { "stand" };
		bool Trick(string s) => CmdBase.GetCmdBaseDataByCmdName(dog.name, s).Type == "2";
		Assert.True(p.RunUntil(() =>
		{
			// only changes are recorded, so a state held for many frames counts once
			if (seen[seen.Count - 1] != c.NowState) seen.Add(c.NowState);
			// done when at least four distinct states of stand's list were seen, a trick (type
			// "2") among them, and a stand after the first trick, that is the dog came back from
			// it
			return seen.Distinct().Count(free.Contains) >= 4 && seen.Exists(Trick) && seen.LastIndexOf("stand") > seen.FindIndex(Trick);
		}, 12000), string.Join(",", seen));
		// any state seen is stand, one of stand's next states, or of type "1"
		Assert.All(seen, s => Assert.True(s == "stand" || free.Contains(s) || CmdBase.GetCmdBaseDataByCmdName(dog.name, s).Type == "1", s));
	});

	[Fact]
	public void ASickDogGoesToBedLiesThereAndGetsUpWell() => AwakePastTheTutorial(me =>
	{
		var sd = me.Dogs[0];
		var (clean, joy) = (sd.Clean, sd.Joy);
		// ill, but fed, watered, clean and glad
		(sd.Health, sd.Hunger, sd.Water, sd.Clean, sd.Joy) = (50, 300, 200, 500, 150);
		try
		{
			// at its bed place it lies down at once, else it walks there first
			Assert.Contains(Relogin(), new[] { "gotobed", "sickSleep" });
			var p = run.P;
			var dog = DogMgr.i.iDog.GetComponent<BaseDogScript>();
			var c = DataFactory.GetData<CmdData>(dog.name);
			var gd = DataFactory.GetData<GameData>(dog.name);
			Assert.True(gd.IsSick);
			// the side task of a sick dog is taken
			Assert.True(p.RunUntil(() => TaskManager.GetTaskList().ContainsKey("20001"), 60), p.State());
			// it walks to its bed place and lies down to sleep its sickness off
			Assert.True(p.RunUntil(() => c.NowState == "sickSleep", 600), p.State() + " " + c.NowState);
			// 1600 is the squared distance, so the dog lies within 40 units of its bed place
			Assert.True((dog.transform.position - dog.bedPos).sqrMagnitude <= 1600f, dog.transform.position + " " + dog.bedPos);
			Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r["m"] == "d" && r["cmd"] == "9"), 300), p.State());
			// a hundred frames on, the sleep has not ended by itself
			p.Frames(100);
			Assert.Equal("sickSleep", c.NowState);
			// an hour asleep: well again, it gets up and stands; the server keeps its health
			dog.sickSleepTime = DateTime.Now.AddHours(-1);
			Assert.True(p.RunUntil(() => c.NowState == "stand", 600), p.State() + " " + c.NowState);
			Assert.False(gd.IsSick);
			Assert.True(run.Held(() => sd.Health == 100), sd.Health.ToString());
		}
		finally
		{
			(sd.Health, sd.Clean, sd.Joy) = (100, clean, joy);
		}
	});

	[Fact]
	public void ADogLeftAloneGetsHungryAndThirstyAndPoopsAndPeesInTheYard() => AwakePastTheTutorial(me =>
	{
		Relogin();
		var p = run.P;
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard, 300), p.State());
		var dog = DogMgr.i.iDog.GetComponent<BaseDogScript>();
		var gd = DataFactory.GetData<GameData>(dog.name);
		// sets a private field by name; an unknown name makes GetField return null and SetValue
		// throw
		void Set(string field, object v) => typeof(BaseDogScript).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(dog, v);
		// an hour passes on both sides: the needs fall a point every few minutes (by the dog's size), and the hourly check
		// brings back the server's, fallen alike
		var (h, w, cl) = (gd.Hunger, gd.Water, gd.Clean);
		var sd = me.Dogs[0];
		// the server starts from the client's values, with its clocks an hour back, so both sides
		// fall by the same hour; the 0 only gives the lambda a result
		run.Held(() => { (sd.Hunger, sd.Water, sd.Clean) = (h, w, cl); sd.HungerAt = sd.WaterAt = sd.CleanAt = DateTime.Now.AddHours(-1); return 0; });
		// counted first, so Skip(sent) looks only at requests sent after the clocks move
		int sent = run.Held(() => run.Server.Received.Count);
		Set("checkSickTime", DateTime.Now.AddHours(-1));
		Set("lastUpdateTime", DateTime.Now.AddHours(-1));
		Assert.True(p.RunUntil(() => run.Held(() => run.Server.Received.Skip(sent).Any(r => r["m"] == "d" && r.GetValueOrDefault("cmd") == "12")), 300), p.State());
		// the points lost in the hour; the cast drops a fraction: a per-minute value of 7 gives 60
		// / 7 = 8
		int fall = (int)(60 / Constants.DOG_SUB_VAL_PER_MIN[gd.scaleLvl]);
		// needs never fall below 0
		var fallen = (Math.Max(0, h - fall), Math.Max(0, w - fall), Math.Max(0, cl - fall));
		Assert.Equal(fallen, run.Held(() => (sd.Hunger, sd.Water, sd.Clean)));
		// for the next 100 frames the client keeps the fallen values, so the hour is not counted
		// twice
		Assert.False(p.RunUntil(() => (gd.Hunger, gd.Water, gd.Clean) != fallen, 100), gd.Hunger + "/" + gd.Water + "/" + gd.Clean + " " + fallen);
		(h, w) = (gd.Hunger, gd.Water);
		// ten minutes pass, the last poop a day ago
		Set("preShitDateTime", DateTime.Now.AddDays(-1));
		// preLs is in Time.time seconds, so 61 puts it just past a minute ago
		Set("preLs", Time.time - 61);
		Set("lastUpdateTime", DateTime.Now.AddMinutes(-10));
		Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r["m"] == "sh" && r.GetValueOrDefault("cmd") == "1"), 600), p.State());
		Assert.True(gd.Hunger < h && gd.Water < w, gd.Hunger + "/" + h + " " + gd.Water + "/" + w);
		Assert.True(p.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(Shit)) != null, 300), p.State());
		// the server keeps the poop under the name the client gave it (as the scoop sends it)
		foreach (Shit s in UnityEngine.Object.FindObjectsOfType(typeof(Shit)))
		{
			string id = s.GetDustData<ShitData>().UUID;
			// each server poop without an id takes the UUID of one client poop, and an id already
			// given is never given twice
			run.Held(() => { var x = me.Poops.Find(q => q.Id == null); if (x != null && !me.Poops.Exists(q => q.Id == id)) x.Id = id; return 0; });
		}
		// ten game minutes after its last pee, the dog pees (four times in ten as a minute comes round)
		var c = DataFactory.GetData<CmdData>(dog.name);
		// each try moves the pee clock 601 seconds back and lets a frame run; at four in ten per
		// try, all 40 fail with odds of about 0.6^40, or 1.3 in a billion
		for (int k = 0; k < 40 && c.NowState != "peeL" && c.NowState != "peeR"; k++)
		{
			Set("preSn", Time.time - 601);
			Set("lastUpdateTime", DateTime.Now.AddMinutes(-3));
			p.Frames(1);
		}
		Assert.Contains(c.NowState, new[] { "peeL", "peeR" });
		// back in the room, where the tests after this one start
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room, 300), p.State());
	});

	[Fact]
	public void AHungryDogEatsFromItsBowlAndThenGoesToItsWaterByItself() => AwakePastTheTutorial(me =>
	{
		var sd = me.Dogs[0];
		// hours without food or water
		(sd.Hunger, sd.Water) = (10, 10);
		Relogin();
		var p = run.P;
		var c = DataFactory.GetData<CmdData>(DogMgr.i.iDog.name);
		// money set on the server and in the client's data alike, enough for the two purchases
		me.Gm = DataFactory.MyUserData.gameMoney = 40;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "30110001");
			HouseMenu.Buy(p, "30210001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "30110001") && HouseMenu.InBag(0, "30210001"), 200), p.State());
			// the food bowl put down: the dog walks to it and eats; the water put down meanwhile waits for it
			HouseMenu.DragOut(p, HouseMenu.BagCell(p, "30110001"));
			Assert.True(p.RunUntil(() => c.NowState == "eat", 600), p.State());
			HouseMenu.DragOut(p, HouseMenu.BagCell(p, "30210001"));
			// five frames after the water is put down the dog still eats
			p.Frames(5);
			Assert.Equal("eat", c.NowState);
			// both put down where the finger let them go
			Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(FoodPot)), b => Assert.InRange(Global.i.actCamera.camera.WorldToScreenPoint(((Component)b).transform.position).x, HouseMenu.LetGo.x - 40, HouseMenu.LetGo.x + 40));
		}
		finally
		{
			// closed even when a step fails, so no menu stays open for later tests
			HouseMenu.Close(p);
		}
		// the bowl eaten up, the dog goes to its water and drinks; the server keeps both
		Assert.True(p.RunUntil(() => c.NowState == "forDrink" || c.NowState == "drink", 600), p.State());
		Assert.Equal(50, DataFactory.MyGameData.Hunger);
		Assert.True(p.RunUntil(() => run.Held(() => sd.Hunger == 50 && sd.Water == 50), 600), p.State() + " " + sd.Hunger + "/" + sd.Water);
	});
}

[Collection("game")]
public class DogJobPlayTests
{
	readonly GameRun run;

	public DogJobPlayTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>A finger's double tap on the floor at a point of the screen.</summary>
	static void DoubleTap(Player p, Vector2 at)
	{
		// two taps, each touch phase shown for one frame
		for (int k = 0; k < 2; k++)
		{
			Host.SetTouches(Host.Touch(0, at, TouchPhase.Began));
			p.Frames(1);
			Host.SetTouches(Host.Touch(0, at, TouchPhase.Ended));
			p.Frames(1);
		}
		// no touch is left held after the taps
		Host.SetTouches();
	}

	[Fact]
	public void ABalloonDraggedOutOfTheBagIsReleasedIntoTheRoom()
	{
		var p = run.InHouse();
		p.Frames(30);
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 30;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "20710001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "20710001"), 200), p.State());
			HouseMenu.DragOut(p, HouseMenu.BagCell(p, "20710001"));
			p.Frames(5);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		var balloon = (Balloon)UnityEngine.Object.FindObjectOfType(typeof(Balloon));
		Assert.NotNull(balloon);
		// put in the room: the bag's placement names it
		Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r["m"] == "b" && r.GetValueOrDefault("cmd") == "3" && r["ip"].Contains("20710001_")), 200), p.State());
		// risen, it is taken by a finger where it shows, led aside and let go
		p.Frames(60);
		Vector3 was = balloon.transform.position;
		Vector2 at = TouchWalkTests.Seen(balloon.collider);
		TouchWalkTests.Finger(p, at, 10, at + new Vector2(150, 0));
		// (the room's right is the view's left)
		Assert.True(balloon.transform.position.x < was.x - 50, balloon.transform.position + " " + was);
	}

	[Fact]
	public void ADoubleTapOnTheFloorCallsTheDogOver()
	{
		var p = run.InHouse();
		var c = DataFactory.GetData<CmdData>(DogMgr.i.iDog.name);
		// a dog that greeted the player is still running to him (dogs do not walk here): it stands, as when its AI times out
		DogMgr.i.DogStand(DogMgr.i.iDog);
		// read before the call, which may complete this step
		bool step = TaskManager.IsCurrentTask(TaskManager.TASK_ID_CALL);
		// the view dragged aside, away from where the dog stands
		TouchWalkTests.ViewTo(p, DogMgr.i.iDog.position + Vector3.right * 150);

		DoubleTap(p, TouchWalkTests.Floor());

		// checked right after the taps, with no frames run in between
		Assert.Contains(c.NowState, new[] { "callRun", "callWalkQuick" });
		// on the tutorial's calling step the call completes it: its award shows, and is closed
		if (step)
		{
			Assert.True(p.RunUntil(() => p.Find("TaskComUI.btnClose")?.activeInHierarchy == true, 300), p.State());
			p.Click("TaskComUI.btnClose");
		}
	}
}

[Collection("game")]
public class DogJobStorageTests
{
	readonly GameRun run;

	public DogJobStorageTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>Another player whose second dog has a send code.</summary>
	Server.Dog GiverDog(string code)
	{
		// each code makes a player of its own, so givers of different tests do not clash
		var giver = run.Server.State.Add("giver-" + code);
		// Ann is added first, so Bob is the second dog and takes the next id
		giver.Dogs.Add(new Server.Dog { Owner = giver.Id, Id = giver.NextDogId++, Type = 1, Name = "Ann" });
		var d = new Server.Dog { Owner = giver.Id, Id = giver.NextDogId++, Type = 2, Name = "Bob", SendCode = code };
		giver.Dogs.Add(d);
		return d;
	}

	static void OpenClaimTab(Player p)
	{
		p.Click("UserUi.guiGetBaby");
		Assert.True(p.RunUntil(() => StorageUI.i != null && StorageUI.i.isAct, 300), p.State());
		p.Frames(2);
	}

	static void Close(Player p)
	{
		p.Click("StorageUI.close");
		Assert.True(p.RunUntil(() => StorageUI.i == null, 30), p.State());
	}

	static void Claim(Player p, string code)
	{
		p.Click("StorageUI.lyInput");
		p.Command("type " + code);
		p.Click("storage/OnClickLYOK");
	}

	[Fact]
	public void APuppyClaimedWithItsCodeStandsAtHome()
	{
		var p = run.InHouse();
		// a player below level 30, whose storage is shut to him
		Assert.True(DataFactory.MyUserData.level < 30);
		// the frame count makes the code differ from one claim to the next in a run
		var bob = GiverDog("PUP-" + p.FrameCount);
		int dogs = run.Me.Dogs.Count;

		OpenClaimTab(p);
		// a wrong code first: the server refuses it, and its refusal shows
		Claim(p, "NO" + bob.SendCode);
		Assert.True(p.RunUntil(() => p.Alert?.Contains(LangMgr.GetMsgContent("10145")) == true, 100), p.State());
		p.Command("ok");
		Assert.Equal(dogs, run.Me.Dogs.Count);
		Claim(p, bob.SendCode);
		try
		{
			Assert.True(p.RunUntil(() => run.Me.Dogs.Count == dogs + 1, 300), p.State());
			Assert.Equal(run.Me.Id, bob.Owner);
			// a store of 0 means the dog is not in storage
			Assert.Equal(0, bob.Store);
			// key 1 of the layer list is the first floor
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.dogLayerDic[1].Any(d => d.dogId == bob.Id), 100), p.State());
			// the open kennel's first-floor list holds it at once
			Assert.Contains(StorageUI.i.rightListParent.GetComponentsInChildren<StorageItem>(true), c => c.gameObject.activeSelf && c.gameData.dogId == bob.Id);
			Close(p);
			// it stands in the room beside the first dog
			Assert.True(p.RunUntil(() => DogMgr.i.GetDog(run.Me.Id + "_" + bob.Id) != null, 100), p.State());
		}
		finally
		{
			// the player keeps one dog for the other tests, on the client too
			run.Held(() => run.Me.Dogs.Remove(bob));
			run.Relogin();
		}
	}

	[Fact]
	public void TheStorageTabListsTheFirstFloorsDogsAndADogPutInIsKeptInStorage()
	{
		run.InHouse();
		var me = run.Me;
		Server.Dog ann = null;
		int exp = me.Exp, lv = me.Level;
		run.Held(() =>
		{
			// a level-30 player with room for one dog in storage
			me.Exp = 10000000;
			me.StoreLevel = 1;
			ann = new Server.Dog { Owner = me.Id, Id = me.NextDogId++, Type = 2, Sex = 2, Name = "Ann", Born = System.DateTime.Now };
			me.Dogs.Add(ann);
			return 0;
		});
		var p = run.Relogin();
		try
		{
			OpenClaimTab(p);
			// the storage tab lists the first floor's dogs; ok, confirmed, sends the kennel's layout
			int sent = run.Server.Received.Count;
			p.Click("StorageUI.tfBtnStore");
			var cells = StorageUI.i.rightListParent.GetComponentsInChildren<StorageItem>();
			// the player's first dog has id 1
			Assert.Equal(new[] { 1, ann.Id }, cells.Select(c => c.gameData.dogId).OrderBy(x => x));
			// Ann's cell picked, and put into storage with its button
			var cell = cells.First(c => c.gameData.dogId == ann.Id);
			AuctionJobTests.AuctionJobStreetTests.Tap(p, cell.gameObject);
			AuctionJobTests.AuctionJobStreetTests.Tap(p, cell.storeDog.gameObject);
			Assert.Equal(100, cell.gameData.store);
			Assert.Contains(StorageUI.i.leftListParent.GetComponentsInChildren<StorageItem>(), c => c.gameData.dogId == ann.Id);
			p.Click("StorageUI.ok");
			p.Click("TipDlg.m_okBtn");
			// the layout sent holds the storage slot "100" mapped to Ann's id
			Assert.True(p.RunUntil(() => run.Server.Received.Skip(sent).Any(r => r["m"] == "d" && r.GetValueOrDefault("cmd") == "19" && r["store"].Contains("\"100\":\"" + ann.Id + "\"")), 200), p.State() + " " + run.Server.Received.Last().GetValueOrDefault("store"));
			Assert.True(p.RunUntil(() => ann.Store == 100, 100), p.State());
		}
		finally
		{
			// back to one dog on the first floor, for the tests after this one
			run.Held(() => { me.Dogs.Remove(ann); me.Exp = exp; me.Level = lv; return 0; });
			run.Relogin();
		}
	}

	[Fact]
	public void AnEmptyCodeAsksForOneAndAnUnknownCodeMovesNoDog()
	{
		var p = run.InHouse();
		int dogs = run.Me.Dogs.Count;

		OpenClaimTab(p);
		Claim(p, "");
		Assert.Contains(LangMgr.GetMsgContent("10144"), p.Alert);
		p.Command("ok");
		Claim(p, "NO-SUCH-CODE");
		Assert.True(p.RunUntil(() => run.Server.Received.Exists(r => r.GetValueOrDefault("m") == "bb" && r.GetValueOrDefault("cmd") == "4"), 300), p.State());
		// thirty frames for an answer that could add a dog
		p.Frames(30);
		Assert.Equal(dogs, run.Me.Dogs.Count);
		Close(p);
	}
}
