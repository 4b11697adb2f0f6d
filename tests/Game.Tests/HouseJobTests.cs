using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class HouseJobDogProfileTests
{
	readonly GameRun run;

	public HouseJobDogProfileTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>My profile's card of my dog opens the dog's profile.</summary>
	internal static void OpenDogProfile(GameHost.Player p)
	{
		// twenty frames first, then the user button; the profile window is waited for up to 30
		// frames
		p.Frames(20);
		p.Click("UserUi.user");
		Assert.True(p.RunUntil(() => SelfInfo.i != null, 30), p.State());
		p.Frames(2);
		// the first dog card under the profile is taken as my dog's; with no card the index throws
		p.Click(SelfInfo.i.parentTransform.GetComponentsInChildren<CatItem>()[0].gameObject.name);
		// the window's instance outlives its closing (see the test's close), so it must be active
		// as well as present
		Assert.True(p.RunUntil(() => CatInfo.i != null && CatInfo.i.gameObject.activeInHierarchy, 100), p.State());
		p.Frames(2);
	}

	/// <summary>
	/// the same button starts editing and saves; the name field is clicked first so the typed text
	/// goes into it
	/// </summary>
	static void Rename(GameHost.Player p, string name)
	{
		p.Click("CatInfo.btnModifyOrSave");
		p.Click("CatInfo/InputName");
		p.Command("type " + name);
		p.Click("CatInfo.btnModifyOrSave");
	}

	[Fact]
	public void RenamedDogKeepsItsNewNameAndAChangedSexOnTheServer()
	{
		// past the first steps' guide, during which no news is fetched
		var p = run.PastTutorial();
		try
		{
			var dog = run.Me.Dogs[0];
			OpenDogProfile(p);
			string name = dog.Name;
			int sex = dog.Sex;
			Assert.Equal(name, CatInfo.i.txtNick.text);
			// modify, type the new name, save
			Rename(p, "Max");
			// the new name checked on the server's dog first, then in the client's data
			Assert.True(p.RunUntil(() => dog.Name == "Max", 100), p.State());
			Assert.Equal("Max", DataFactory.MyGameData.Name);
			// modify, the other sex, save, and the change confirmed: fifty bones, on the server, and on the client at the next
			// news poll
			run.Held(() => (run.Me.Rmb, run.Me.BindRmb) = (100, 0));
			(DataFactory.MyUserData.rmbMoney, DataFactory.MyUserData.bindRMB) = (100, 0);
			p.Click("CatInfo.btnModifyOrSave");
			// the button of the sex the dog does not have; sex 1 counts as a boy
			p.Click(sex == 1 ? "CatInfo.btnFemale" : "CatInfo.btnMale");
			p.Click("CatInfo.btnModifyOrSave");
			Assert.Contains("需要50根骨头", p.Alert);
			p.Command("ok");
			// the change holds only when server and client agree: IsBoy true exactly when the
			// server's sex is 1
			Assert.True(p.RunUntil(() => dog.Sex != sex && DataFactory.MyGameData.IsBoy == (dog.Sex == 1), 100), p.State());
			Assert.Equal(50, run.Held(() => run.Me.Rmb));
			// the client's count only follows the server's at the poll, so the minute is made to
			// pass before it is checked
			HouseMenu.MinutePasses(p);
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.rmbMoney == 50, 100), p.State());
			// and back, for the tests after this one
			p.Click("CatInfo.btnModifyOrSave");
			p.Click(sex == 1 ? "CatInfo.btnMale" : "CatInfo.btnFemale");
			p.Click("CatInfo.btnModifyOrSave");
			p.Command("ok");
			Rename(p, name);
			Assert.True(p.RunUntil(() => dog.Name == name && dog.Sex == sex, 100), p.State());
			// the change back costs fifty more: 50 → 0
			Assert.Equal(0, run.Held(() => run.Me.Rmb));
			p.Click("CatInfo/OnClickClose");
		}
		finally
		{
			// back in the guide for the next tests: a new start logs in again
			run.Held(() => run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST));
			run.P = null;
		}
	}

	[Fact]
	public void TheFriendsTabListsTheDogsFriendsTheSelfTabComesBackAndTheProfileOpensAgain()
	{
		run.InHouse();
		// another player's dog close to mine, known from the start (a new start reads the dogs' friendships anew)
		var fifi = GamesNewsJob.NewsJobTests.Other(run, "Fifi");
		run.Held(() =>
		{
			// her old bonds removed first, so the friends tab holds exactly the one row checked
			// below
			run.Server.State.Bonds.RemoveAll(b => b.Has(fifi.Id));
			fifi.Dog(fifi.MainDog).Name = "Momo";
			// a closeness of 30, which the row's text reads as the third of textDiffSex
			run.Server.State.Bonds.Add(new Server.Bond { From = fifi.Id, Dog = fifi.MainDog, To = run.Me.Id, ToDog = run.Me.MainDog, Val = 30 });
			return 0;
		});
		var p = run.Relogin();
		// counted after the new start, so only exceptions from the profile's steps fail the test
		int ex = Host.Exceptions.Count;
		OpenDogProfile(p);
		Assert.True(CatInfo.i.setGuardCatBtn.gameObject.activeInHierarchy);

		// the friends tab: Fifi's row, and no guard button
		p.Click("CatInfo.btnFriend");
		Assert.True(p.RunUntil(() => CatInfo.i.itemList.Count > 0, 100), p.State());
		Assert.True(CatInfo.IsOpen(TAB_TYPE.TAB_TYPE_FRIEND));
		var row = Assert.Single(CatInfo.i.itemList);
		Assert.Equal(fifi.Id, row.fromUserId);
		// it reads whose dog is how close to mine
		Assert.Equal(fifi.Nick + "的Momo和" + DataFactory.MyGameData.Name + "的关系：" + Constants.textDiffSex[2] + "。", row.txt_desc.text.Replace("\n", ""));
		Assert.False(CatInfo.i.setGuardCatBtn.gameObject.activeInHierarchy);
		// the self tab again: the dog's name and its guard button
		p.Click("CatInfo.btnSelf");
		Assert.True(CatInfo.IsOpen(TAB_TYPE.TAB_TYPE_SELF));
		Assert.True(CatInfo.i.txtNick.gameObject.activeInHierarchy);
		Assert.True(CatInfo.i.setGuardCatBtn.gameObject.activeInHierarchy);
		p.Click("CatInfo/OnClickClose");
		Assert.False(CatInfo.i.gameObject.activeInHierarchy);

		// my profile's dog card a second time opens the dog's profile again
		OpenDogProfile(p);
		Assert.Equal(DataFactory.MyGameData.Name, CatInfo.i.txtNick.text);
		p.Click("CatInfo/OnClickClose");
		TouchWalkTests.NoExceptionSince(ex, "CatInfo", "CatInfoItem", "SelfInfo");
	}
}

[Collection("game")]
public class HouseJobCoinTests
{
	readonly GameRun run;

	public HouseJobCoinTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>A finger's tap on the coin icon of the placed money furniture.</summary>
	internal static void Icon(GameHost.Player p, string key) =>
		TouchWalkTests.Finger(p, Global.i.actCamera.camera.WorldToScreenPoint(MoneyManager.Instance.GetMoneyOpt(key).collider.bounds.center));

	[Fact]
	public void ASettleOnTheChairPaysItsCoinsOnceItsTimeIsOver()
	{
		var p = run.InHouse();
		// a chair counts as placed when its position has three parts; only then is none bought
		// (200 coins)
		if (!run.Held(() => run.Me.Bag.Exists(i => i.Id == "40200001" && i.Pos.Split('_').Length == 3)))
		{
			run.Me.Gm = DataFactory.MyUserData.gameMoney = 200;
			HouseMenu.PlaceChair(p);
		}
		// on failure the last eight requests (all of them when fewer) and every bag position are
		// shown
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.Exists(i => i.Id == "40200001" && i.Pos.Split('_').Length == 3)), 200), p.State() + string.Join("\n", run.Server.Received.Skip(run.Server.Received.Count - 8).Select(r => string.Join("&", r))) + string.Join(",", run.Me.Bag.Select(i => i.Key + ":" + i.Pos)));
		string key = run.Held(() => run.Me.Bag.Find(i => i.Id == "40200001" && i.Pos.Split('_').Length == 3).Key);
		// the icon is tapped only once the chair is ready to start a settle
		Assert.True(p.RunUntil(() => MoneyManager.Instance.GetMoneyNowType(key) == MoneyOpt.MONEY_TYPE_START, 100), p.State());
		run.Me.Power = DataFactory.MyUserData.power = 50;
		// the coin icon on the chair opens the settle window: its first settle started
		Icon(p, key);
		Assert.True(p.RunUntil(() => SettleUi.i != null && SettleUi.i.IsAct, 100), p.State());
		p.Frames(2);
		p.Click("SettleUi.items[0]");
		var chair = run.Held(() => run.Me.Find(key));
		Assert.True(p.RunUntil(() => chair.SettleType == 1 && MoneyManager.Instance.GetMoneyNowType(key) == MoneyOpt.MONEY_TYPE_PROCESS, 100), p.State());
		// its hour passes; the icon's coins are collected and dropped, and the coins tapped
		run.Held(() => chair.SettleEnd = DateTime.Now);
		MoneyManager.Instance.GetMoneyOpt(key).itemData.settleNow = DateTime.Now.AddHours(-1);
		Assert.True(p.RunUntil(() => MoneyManager.Instance.GetMoneyNowType(key) == MoneyOpt.MONEY_TYPE_COLLECT, 100), p.State());
		// taken before the tap; the settle brings fifty coins: gm → gm + 50
		long gm = run.Me.Gm;
		Icon(p, key);
		Assert.True(p.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(Coin)) != null, 100), p.State());
		Assert.Equal(0, chair.SettleType);
		var coins = UnityEngine.Object.FindObjectsOfType(typeof(Coin)).Cast<Coin>().ToList();
		// coins tapped while still falling would be missed, so each waits to stop
		Assert.True(p.RunUntil(() => coins.All(c => c.rigidbody.velocity == UnityEngine.Vector3.zero), 300), p.State());
		TouchWalkTests.TapEach(p, coins);
		// the server hears of the coins only after a delay, hence the long wait
		Assert.True(p.RunUntil(() => run.Me.Gm == gm + 50, 3000), p.State() + " " + run.Me.Gm + " " + gm);
	}

	[Fact]
	public void StrokingTheDogDropsCoinsThatATapCollectsOnTheServer()
	{
		var p = run.InHouse();
		var dog = DogMgr.i.iDog;
		InfoUi.Unact();
		// coins left from before removed, so the list after the stroke holds only its own
		foreach (Coin c in UnityEngine.Object.FindObjectsOfType(typeof(Coin))) c.GC();
		DataFactory.GetData<GameData>(dog.name).Joyful = 10;
		// held and stroked on the head for two seconds, where it shows
		TouchWalkTests.WithinReach(p, dog);
		InfoUi.Unact();
		TouchWalkTests.ViewTo(p, dog.position);
		TouchWalkTests.Finger(p, TouchWalkTests.Seen(dog), 60);
		var coins = UnityEngine.Object.FindObjectsOfType(typeof(Coin)).Cast<Coin>().ToList();
		Assert.NotEmpty(coins);
		long gm = run.Me.Gm, mine = DataFactory.MyUserData.gameMoney;
		// each coin fallen and lying still tapped flies to the money count; the server is told a few seconds later
		Assert.True(p.RunUntil(() => coins.All(c => c.rigidbody.velocity == UnityEngine.Vector3.zero), 300), p.State());
		TouchWalkTests.TapEach(p, coins);
		// what the coins are worth, counted before tapping
		int val = coins.Sum(c => c.ParVal);
		// (with what other coins collected just before brought in the same count)
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney >= mine + val, 300), p.State() + " " + DataFactory.MyUserData.gameMoney + " " + mine + " " + val);
		// the server's count has to end exactly at the client's
		Assert.True(p.RunUntil(() => run.Me.Gm >= gm + val && run.Me.Gm == DataFactory.MyUserData.gameMoney, 3000), p.State() + " " + run.Me.Gm + " " + gm);
		// a glad dog again for the tests after this one
		run.Held(() => run.Me.Dogs[0].Joy = 100);
	}
}

[Collection("game")]
public class HouseJobCareRobotTests
{
	readonly GameRun run;

	public HouseJobCareRobotTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void RobotWithoutEnergyAsksForItAndCaresForNobody()
	{
		var p = run.InHouse();
		p.Click("UserUi.m_btnCareMach");
		Assert.True(p.RunUntil(() => CareRobotMgr.i != null && p.Find("CareRobotUI.btns[1]").activeInHierarchy, 100), p.State());
		// the robot has no energy to begin with
		Assert.Equal(0, DataFactory.MyUserData.CareMachineEnergy);
		// only requests sent after this point are searched below
		int sent = run.Server.Received.Count;

		// a tap while the tutorial's guide shades the screen does nothing: the player taps again
		for (int tap = 0; tap < 3 && p.Alert == null; tap++)
		{
			p.Click("CareRobotUI.btns[1]");
			p.RunUntil(() => p.Alert != null, 30);
		}
		Assert.NotNull(p.Alert);
		// the alert's text after its first ": " is compared with the message
		Assert.Equal(MsgManager.GetMsgContent("10263"), p.Alert.Substring(p.Alert.IndexOf(": ") + 2).Replace("\n", ""));
		p.Command("ok");
		p.Frames(10);
		// no "acdm" request was sent
		Assert.DoesNotContain(run.Server.Received.Skip(sent), d => d["m"] == "acdm");
		p.Click("CareRobotUI.btns[4]");
	}
}

[Collection("game")]
public class HouseJobAccountTests
{
	readonly GameRun run;

	public HouseJobAccountTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void GuestBindsAnAccountThenLogsInWithIt()
	{
		var p = run.InHouse();
		var me = run.Me;
		p.Click("FixUi.bangding");
		Assert.True(p.RunUntil(() => p.Alert != null, 50), p.State());
		p.Command("ok");
		// the new start passes the permission check again
		Assert.True(p.RunUntil(() => p.Alert != null, 900), p.State());
		Global.i.DoChkBusi("1");
		p.Command("close");
		Assert.True(p.RunUntil(() => LoginUi.i != null && p.Find("LoginUi.goOn") != null && p.Find("LoginUi.goOn").activeInHierarchy, 600), p.State());
		// the same password twice, as both fields must match
		p.Text("emailStr", "rex@dog.cn");
		p.Text("pw1Str", "secret1");
		p.Text("pw2Str", "secret1");
		p.Click("LoginUi.goOn");
		Assert.True(p.RunUntil(() => me.Account == "rex@dog.cn", 300), p.State());
		Assert.Equal("secret1", me.Password);
		Assert.True(p.RunUntil(() => p.Alert != null, 50), p.State());
		Assert.Contains(MsgManager.GetMsgContent("10153"), p.Alert.Replace("\n", ""));
		// the binding leaves the binding flag unset
		Assert.False(LoginUi.isBind);
		p.Command("ok");

		// then logs in with the account
		p.Click("LoginUi.choose");
		p.Text("idStr", "rex@dog.cn");
		p.Text("pwStr", "secret1");
		p.Click("LoginUi.ok");
		Assert.True(p.RunUntil(() => p.InGame && Global.i.loc == Locale.Room, 3000), p.State());
		Assert.Equal(me.Id, DataFactory.MyUserId);
		Assert.Equal(me.Dogs[0].Name, DataFactory.MyGameData.Name);
		// out to the yard: the next test starts anew, with a new guest
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard, 200), p.State());
	}
}

[Collection("game")]
public class HouseJobWallFenceTests
{
	readonly GameRun run;

	public HouseJobWallFenceTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>What is up in the house's place for the kind (wall, fence) on this floor; none yet, null.</summary>
	static BagItem Put(string sub)
	{
		// nothing up of that kind throws; it is read as null
		try { return PaintMgr.i.GetAnyData(sub); }
		catch (KeyNotFoundException) { return null; }
	}

	[Fact]
	public void AWallpaperAndAFenceBoughtArePutUpAndKeptByTheServer()
	{
		var p = run.InHouse();
		long gm = run.Me.Gm;
		// exactly the price, so 0 after the buy shows the full charge; the same for the fence
		// below
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 150;
		try
		{
			// the wallpaper bought on the furnishing page and tapped in its bag: the room's wall shows it
			HouseMenu.TakeOut(p, 2, "40800002");
			Assert.Equal("40800002", Put("1082130432").sId);
			Assert.EndsWith(House.i.m_firstWall.renderer.sharedMaterial.mainTexture.name, ItemMgr.i["40800002"].fbxId);
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.Exists(i => i.Id == "40800002" && i.Pos == "-1_0_1")), 200), p.State());
			Assert.Equal(0, run.Me.Gm);
		}
		finally
		{
			// the coins set back even when the buy fails; the cast assumes they fit an int
			run.Me.Gm = DataFactory.MyUserData.gameMoney = (int)gm;
		}
		// back in the game past the first steps' guide, the wall still shows the wallpaper
		bool guided = run.Held(() => run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST));
		try
		{
			// the wallpaper is read again from the server's bag at the new start
			p = run.Relogin();
			Assert.True(p.RunUntil(() => Put("1082130432")?.sId == "40800002", 200), p.State());
			// in the yard, the tree's exchange opens the shop's yard page: the fence bought on its fence tab
			p.Click("FixUi.roomYard");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard && !DarkUi.i.isAct, 300), p.State());
			p.Frames(30);
			TreeGameBabyJobTests.RainbowTreeJobTests.Touch(p, TreeMgr.i.transform);
			p.Click("TreeInfoUI/OnClickDuihuanBtn");
			Assert.True(p.RunUntil(() => p.Find("30110003")?.activeInHierarchy == true, 300), p.State());
			run.Me.Gm = DataFactory.MyUserData.gameMoney = 150;
			p.Click("ShopUi.yardSubs[0]");
			Assert.True(p.RunUntil(() => p.Find("41000001")?.activeInHierarchy == true, 100), p.State());
			p.Click("41000001");
			Assert.True(p.RunUntil(() => ConfirmUi.i != null && ConfirmUi.i.txt_title.text == ItemMgr.i["41000001"].name, 100), p.State());
			p.Click("ConfirmUi/OnBuy");
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.Exists(i => i.Id == "41000001")) && DataFactory.MyUserData.gameMoney == 0, 100), p.State());
			Assert.Equal(0, run.Me.Gm);
			p.Click("ShopUi.close");
			// the menu's furnishing bag: the fence put up in the yard and kept by the server, and at the next start it stands there
			HouseMenu.TakeOut(p, 2, "41000001", buy: false);
			Assert.Equal("41000001", Put("1090519040")?.sId);
			// (by night its night picture)
			Assert.EndsWith(House.i.fence.renderer.sharedMaterial.mainTexture.name, ItemMgr.i["41000001"].fbxId + (Global.i.isDay ? "" : "_1"));
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.Exists(i => i.Id == "41000001" && i.Pos == "-1_0_0")), 200), p.State());
			p = run.Relogin();
			p.Click("FixUi.roomYard");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard, 300), p.State());
			Assert.True(p.RunUntil(() => Put("1090519040")?.sId == "41000001", 200), p.State());
			// the same button brings the player from the yard back into the room
			p.Click("FixUi.roomYard");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room, 300), p.State());
		}
		finally
		{
			run.Me.Gm = DataFactory.MyUserData.gameMoney = (int)gm;
			if (guided) run.Held(() => run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST));
			// the next test on a new start, back in the guide
			run.Start();
		}
	}
}
