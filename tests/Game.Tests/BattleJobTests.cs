using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

[Collection("game")]
public class BattleJobGearTests
{
	readonly GameRun run;

	public BattleJobGearTests(GameRun run)
	{
		this.run = run;
	}

	static string Fail(GameHost.Player p) => p.State() + " " + string.Join("\n", UnityEngine.Host.Exceptions.Take(3));

	/// <summary>The battle bag opened by the tower's bag, on the skill tab.</summary>
	static BattleBagUI OpenSkills(GameHost.Player p)
	{
		BattleJobTowerTests.OpenBag(p);
		p.Frames(5);
		p.Click("BattleBagUI.tf_Skill");
		return BattleBagUI.i;
	}

	/// <summary>A tap on an NGUI widget, as UICamera sends it (for the rows the bag lays out at run time).</summary>
	internal static void Tap(GameHost.Player p, UnityEngine.GameObject g)
	{
		Assert.True(g != null && g.activeInHierarchy, Fail(p));
		UICamera.Notify(g, "OnPress", true);
		UICamera.Notify(g, "OnPress", false);
		UICamera.Notify(g, "OnClick", null);
		p.Frames(2);
	}

	/// <summary>How many of the item the battle bag holds.</summary>
	static int Had(string id) => DataFactory.MyUserData.userBattleData.bagList.Where(i => i.sId == id).Sum(i => i.num);

	/// <summary>The row of the bag's list that shows the item or shop good id.</summary>
	static UnityEngine.GameObject Row(string id)
	{
		foreach (UnityEngine.Transform t in BattleBagUI.i.downPanel)
		{
			var it = t.GetComponent<BattleBeforeBaseItem>();
			if (it != null && (it.Data as BaseItem)?.sId == id) return t.gameObject;
		}
		return null;
	}

	static void Close(GameHost.Player p)
	{
		p.Click("BattleBag/OnClickClose");
		p.Frames(5);
	}

	/// <summary>The battle shop's check window closed by its button.</summary>
	static void CloseCheck(GameHost.Player p) => Tap(p, CheckUI._i.transform.FindChild("OnClickClose").gameObject);

	[Fact]
	public void ALockedSkillSlotIsBoughtForFiveBones()
	{
		var p = BattleJobTowerTests.AtTheTower(run);
		var dog = run.Me.Dogs[0];
		DataFactory.MyUserData.rmbMoney = (int)(run.Me.Rmb = 12);
		DataFactory.MyUserData.bindRMB = (int)(run.Me.BindRmb = 0);
		var bag = OpenSkills(p);
		Assert.False(bag.curCatData.battleData.selectSkills[SkillField.RightTop].isUnLock);

		p.Click("BattleBag/slot3");
		p.Frames(2);
		Assert.Contains("5", p.Alert);
		p.Command("ok");
		Assert.True(p.RunUntil(() => bag.curCatData.battleData.selectSkills[SkillField.RightTop].isUnLock, 200), Fail(p));
		Assert.Contains((int)SkillField.RightTop, run.Held(() => dog.Fields.ToList()));
		Assert.Equal(7, run.Me.Rmb);
		// the client learns its bones at the next news poll
		HouseMenu.MinutePasses(p);
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.rmbMoney == 7, 100), p.State());
		Close(p);
	}

	[Fact]
	public void WithTooFewBonesTheSlotStaysLockedAndNothingIsAsked()
	{
		var p = BattleJobTowerTests.AtTheTower(run);
		DataFactory.MyUserData.rmbMoney = (int)(run.Me.Rmb = 4);
		DataFactory.MyUserData.bindRMB = (int)(run.Me.BindRmb = 0);
		int sent = run.Server.Received.Count;
		var bag = OpenSkills(p);

		p.Click("BattleBag/slot5");
		Assert.True(p.RunUntil(() => p.Notice == string.Format(LocalLang.Battle.poor_bone_or_level, 1, 5), 100), p.State());
		Assert.Null(p.Alert);
		Assert.False(bag.curCatData.battleData.selectSkills[SkillField.RightBtm].isUnLock);
		Assert.DoesNotContain(run.Server.Received.Skip(sent), r => r.GetValueOrDefault("m") == "battlemsg");
		Assert.Equal(4, run.Me.Rmb);
		Close(p);
	}

	[Fact]
	public void GearBoughtInTheBattleShopIsPutOnAndTakenOff()
	{
		var p = BattleJobTowerTests.AtTheTower(run);
		var dog = run.Me.Dogs[0];
		long gm = run.Held(() => run.Me.Gm);
		DataFactory.MyUserData.gameMoney = (int)(run.Me.Gm = gm + 500);
		var bag = OpenSkills(p);
		p.Click("BattleBagUI.tf_Equip");
		p.Click("BattleBagUI.tf_Shop");
		Tap(p, Row("12000001"));
		Tap(p, BattleShopItem.i.txt_buy.gameObject);
		Assert.True(p.RunUntil(() => CheckUI._i != null && CheckUI._i.tfBuy.gameObject.activeInHierarchy, 100), Fail(p));
		int had = Had("12000001");
		p.Click("CheckUI.tfBuy");
		p.Command("ok");
		Assert.True(p.RunUntil(() => Had("12000001") > had, 300), Fail(p));
		Assert.Contains(run.Held(() => run.Me.Bag.ToList()), i => i.Id == "12000001");
		Assert.Equal(gm, run.Held(() => run.Me.Gm));
		CloseCheck(p);

		// the gear shows in the bag, and its detail's button puts it on my dog, then takes it off
		p.Click("BattleBagUI.tf_Bag");
		Assert.True(p.RunUntil(() => Row("12000001") != null, 100), Fail(p));
		string key = ((BagItem)Row("12000001").GetComponent<BattleBeforeBaseItem>().Data).key;
		// its detail's check button shows the gear's description above what it adds
		Tap(p, Row("12000001"));
		Tap(p, BattleEquip.i.bg_Check);
		Assert.True(p.RunUntil(() => CheckUI._i.txt_Des.text.StartsWith(ItemMgr.i["12000001"].des + "\n" + LocalLang.Battle.Battle_Strength + ": +5"), 100), Fail(p));
		CloseCheck(p);
		Tap(p, Row("12000001"));
		Tap(p, BattleEquip.i.bg_Equip);
		string worn = run.Me.Id + "_" + dog.Id;
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Find(key).Pos) == worn, 300), Fail(p));
		Assert.NotNull(bag.curCatData.battleData.eqmpts[EquimentIdx.Weapon]);
		Tap(p, Row("12000001"));
		Tap(p, BattleEquip.i.bg_Equip);
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Find(key).Pos) == "", 300), Fail(p));
		Assert.Null(bag.curCatData.battleData.eqmpts[EquimentIdx.Weapon]);
		Close(p);
		p.RunUntil(() => p.Notice == null, 300);
	}

	[Fact]
	public void ASkillBookBoughtInTheBattleShopIsReadAndItsSkillPutOn()
	{
		var p = BattleJobTowerTests.AtTheTower(run);
		var dog = run.Me.Dogs[0];
		DataFactory.MyUserData.gameMoney = (int)(run.Me.Gm += 300);
		var bag = OpenSkills(p);
		p.Click("BattleBagUI.tf_Other");
		p.Click("BattleBagUI.tf_Shop");
		Tap(p, Row("50500007"));
		Tap(p, BattleShopItem.i.txt_buy.gameObject);
		Assert.True(p.RunUntil(() => CheckUI._i != null && CheckUI._i.tfBuy.gameObject.activeInHierarchy, 100), Fail(p));
		int had = Had("50500007");
		p.Click("CheckUI.tfBuy");
		p.Command("ok");
		Assert.True(p.RunUntil(() => Had("50500007") > had, 300), Fail(p));
		CloseCheck(p);

		// read from the bag: the book is used up and my dog knows Struggle
		p.Click("BattleBagUI.tf_Bag");
		Assert.True(p.RunUntil(() => Row("50500007") != null, 100), Fail(p));
		Tap(p, Row("50500007"));
		Tap(p, BattleOtherItem.i.bg_use);
		Assert.True(p.RunUntil(() => bag.curCatData.battleData.skills.Any(k => k.id == SkillTable.ChuiSiZhengZha), 300), Fail(p));
		Assert.DoesNotContain(run.Held(() => run.Me.Bag.ToList()), i => i.Id == "50500007");
		Assert.Equal(0, run.Held(() => dog.Skills[(int)SkillTable.ChuiSiZhengZha]));

		// the skill tab shows it; its detail's button puts it in the first open field
		p.Click("BattleBagUI.tf_Skill");
		var row = BattleBagUI.i.downPanel.Cast<UnityEngine.Transform>().First(t => (t.GetComponent<BattleBeforeBaseItem>()?.Data as Skill)?.id == SkillTable.ChuiSiZhengZha);
		Tap(p, row.gameObject);
		Tap(p, BattleSkill.i.bg_Equip);
		Assert.True(p.RunUntil(() => run.Held(() => dog.Skills[(int)SkillTable.ChuiSiZhengZha]) == (int)SkillField.LeftTop, 300), Fail(p));
		Close(p);
		p.RunUntil(() => p.Notice == null, 300);
	}

	[Fact]
	public void GearIsStrengthenedWithAStoneAndGold()
	{
		var p = BattleJobTowerTests.AtTheTower(run);
		long gm = run.Held(() => run.Me.Gm);
		DataFactory.MyUserData.gameMoney = (int)(run.Me.Gm = gm + 700);
		var bag = OpenSkills(p);
		int stones = DataFactory.MyUserData.userBattleData.intensifyStone;
		// a sword from the gear shop, a strengthening stone from the items' shop
		foreach (var (tab, id) in new[] { ("BattleBagUI.tf_Equip", "12000001"), ("BattleBagUI.tf_Other", "50500008") })
		{
			p.Click(tab);
			p.Click("BattleBagUI.tf_Shop");
			Tap(p, Row(id));
			Tap(p, BattleShopItem.i.txt_buy.gameObject);
			Assert.True(p.RunUntil(() => CheckUI._i != null && CheckUI._i.tfBuy.gameObject.activeInHierarchy, 100), Fail(p));
			int had = Had(id);
			p.Click("CheckUI.tfBuy");
			p.Command("ok");
			Assert.True(p.RunUntil(() => Had(id) > had, 300), Fail(p));
			CloseCheck(p);
		}
		Assert.Equal(stones + 1, DataFactory.MyUserData.userBattleData.intensifyStone);

		// the sword's detail opens the strengthening window: one stone added, then strengthen
		p.Click("BattleBagUI.tf_Equip");
		p.Click("BattleBagUI.tf_Bag");
		Assert.True(p.RunUntil(() => Row("12000001") != null, 100), Fail(p));
		Tap(p, Row("12000001"));
		int exp = BattleEquip.i.data.equipment.exp;
		Tap(p, BattleEquip.i.bg_Stregth);
		Assert.True(p.RunUntil(() => StrengthUI.i != null, 30), Fail(p));
		p.Frames(2);
		Tap(p, StrengthUI.i.transform.FindChild("AddStone").gameObject);
		Tap(p, StrengthUI.i.upgradeButton.gameObject);
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.Where(i => i.Id == "50500008").Sum(i => i.Num)) == stones, 300), Fail(p));
		Assert.Equal(gm, run.Held(() => run.Me.Gm));  // 700 more, less the sword (500), the stone (100) and the strengthening (100)
		Assert.Equal(exp + BattleDataCons.EACH_STONE_EXP, StrengthUI.i.curEquip.exp);
		Assert.Equal(stones, DataFactory.MyUserData.userBattleData.intensifyStone);
		Tap(p, StrengthUI.i.transform.FindChild("OnClickClose").gameObject);
		Close(p);
		p.RunUntil(() => p.Notice == null, 300);
	}

	[Fact]
	public void MyServantRevoltsFromTheBagAndTheFightPlaysOutAndFreesIt()
	{
		run.InHouse();
		var dog = run.Me.Dogs[0];
		var master = run.Held(() =>
		{
			var o = run.Server.State.Add("device-Bruno");
			o.Nick = "Bruno";
			o.Dogs[0].Type = 2;
			o.Dogs[0].Servants.Add(run.Me.Id + "_" + dog.Id);
			dog.Master = o.Id + "_" + o.Dogs[0].Id;
			dog.MasterEnd = DateTime.Now.AddDays(1);
			dog.Level = 25;
			return o;
		});
		run.Relogin();
		var p = BattleJobTowerTests.AtTheTower(run);
		int fights = run.Held(() => run.Me.Battles.Count);
		OpenSkills(p);
		p.Click("BattleBagUI.tf_Ralation");
		Func<UnityEngine.GameObject> row = () => BattleBagUI.i.downPanel.childCount > 0 ? BattleBagUI.i.downPanel.GetChild(0).gameObject : null;
		Assert.True(p.RunUntil(() => row() != null, 200), Fail(p));
		Tap(p, row());
		Tap(p, BattleRelationItem.i.bg_Stregth);
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.PVP, 600), Fail(p));
		// the fight plays out turn by turn, then its awards show; OK goes back to the tower
		Assert.True(p.RunUntil(() => PvpUI.i != null && PvpUI.i.awards.gameObject.activeInHierarchy, 6000), Fail(p));
		Tap(p, PvpUI.i.awards.FindChild("ok").gameObject);
		Assert.True(p.RunUntil(() => !ClientBattleManager.i.IsInPvpMode && Global.i.loc == Locale.TowerOutSide && BattleBeforeUI.i != null, 600), Fail(p));
		Assert.Null(run.Held(() => dog.Master));
		Assert.False(DataFactory.GetGameData(run.Me.Id, dog.Id).battleData.servantData.IsServant);
		Assert.DoesNotContain(run.Me.Id + "_" + dog.Id, run.Held(() => master.Dogs[0].Servants.ToList()));
		Assert.Equal(fights + 1, run.Held(() => run.Me.Battles.Count));
	}
}

[Collection("game")]
public class BattleJobTowerTests
{
	readonly GameRun run;

	public BattleJobTowerTests(GameRun run)
	{
		this.run = run;
	}

	static string Fail(GameHost.Player p) => p.State() + " " + string.Join("\n", UnityEngine.Host.Exceptions.Take(3));

	/// <summary>A finger on a GUI element that the game builds at run time (the news rows).</summary>
	static void Touch(GameHost.Player p, UnityEngine.GUIElement e)
	{
		// where it shows: the first point of its rectangle that no other element covers (icons the HUD adds can lie on it)
		UnityEngine.Rect r = e.GetScreenRect();
		UnityEngine.Vector2 c = r.center;
		for (float y = r.yMin + 2; y < r.yMax && Global.i.actGuiLayer.HitTest(c) != e; y += 4)
			for (float x = r.xMin + 2; x < r.xMax && Global.i.actGuiLayer.HitTest(c) != e; x += 4) c = new UnityEngine.Vector2(x, y);
		UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, c, UnityEngine.TouchPhase.Began));
		p.Frames(1);
		UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, c, UnityEngine.TouchPhase.Ended));
		p.Frames(1);
	}

	/// <summary>The game at the tower, reached as a player does: a replay watched in the park (Bruno's fight against my dog,
	/// from my news) ends there. A game already there stays.</summary>
	internal static GameHost.Player AtTheTower(GameRun run)
	{
		var p = run.P;
		if (p != null && p.InGame && !p.Quit && Global.i.loc == Locale.TowerOutSide && BattleBeforeUI.i != null && !BattleBagUI.IsOpen && p.Alert == null) return p;
		p = run.InHouse();
		var dog = run.Me.Dogs[0];
		run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST);
		// a player of level 20 (the tower takes dogs from 20 on), by experience, as each fight's pay counts the level again
		DataFactory.MyUserData.level = run.Held(() => { run.Me.Exp = Math.Max(run.Me.Exp, Constants.EXP_VALS[19]); return run.Me.Level = 20; });
		// Bruno challenges my dog with his, far above it, and wins: the record waits in my news
		var bruno = run.Held(() => run.Server.State.Add("device-Bruno2"));
		bruno.Nick = "Bruno";
		bruno.Session = "session-Bruno" + bruno.Id;
		bruno.Dogs[0].Type = 2;
		bruno.Dogs[0].Level = run.Held(() => 2 * dog.Level + 20);
		run.Server.Answer(new Dictionary<string, string> { ["m"] = "battlemsg", ["cmd"] = "2", ["dog_id"] = bruno.Dogs[0].Id.ToString(), ["t_user_id"] = run.Me.Id, ["t_dog_id"] = dog.Id.ToString() }, bruno.Session);
		// the day's reward, when it is shown in the room, closed first
		if (p.RunUntil(() => RwdUI.IsOpen, 30)) p.Click("RwdUI.guiClose");

		Awake(run, false, q =>
		{
			p = q;
			// (a tap while the house is still busy does nothing: the player taps again)
			for (int tap = 0; tap < 5 && Global.i.loc != Locale.Park; tap++)
			{
				Touch(p, p.Find("FixUi.park").GetComponent<UnityEngine.GUITexture>());
				p.RunUntil(() => Global.i.loc == Locale.Park && !DarkUi.i.isAct, 300);
			}
		});
		Assert.True(Global.i.loc == Locale.Park && !DarkUi.i.isAct, Fail(p));
		p.Frames(20);
		if (RwdUI.IsOpen) p.Click("RwdUI.guiClose");
		p.Click("UserUi.guiMsgs");
		Assert.True(p.RunUntil(() => NewsUI.IsOpen, 100), Fail(p));
		p.Click("NewsUI.guiMenuBattleRecd");
		Assert.True(p.RunUntil(() => NewsUI.i.itemList.Count > 0 && NewsUI.i.itemList[0].fromUserId == bruno.Id, 300), Fail(p));
		// a tap on Bruno's record, then on its replay button
		var rec = NewsUI.i.itemList.First(it => it.fromUserId == bruno.Id);
		// the row reads the fight's outcome, as its end told it: Bruno's win over my dog, with the exp he got for it
		var fight = run.Held(() => (Dictionary<string, object>)run.Me.Battles.Last());
		Assert.Equal(1, fight["recdvictorygp"]);
		Assert.Contains("打败了" + DataFactory.MyGameData.Name + "，获得" + fight["exp"] + "经验", rec.msgText.text.Replace("\n", ""));
		Touch(p, rec.headTt);
		Assert.True(rec.guiDisplay.gameObject.activeInHierarchy, Fail(p));
		Touch(p, rec.guiDisplay);
		Assert.True(p.RunUntil(() => PvpUI.i != null && PvpUI.i.awards.gameObject.activeInHierarchy, 6000), Fail(p));
		Assert.True(ClientBattleManager.i.IsInReviewMode);
		UICamera.Notify(PvpUI.i.awards.FindChild("ok").gameObject, "OnClick", null);
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.TowerOutSide && BattleBeforeUI.i != null, 600), Fail(p));
		return p;
	}

	/// <summary>Past the tutorial the dog sleeps in the room at night (Constants.sleepStartHour to sleepEndHour, the game's setting)
	/// and may not go out: for the outing the night is over, and the game started again (when asked, or the dog asleep) finds the dog awake.</summary>
	internal static void Awake(GameRun run, bool newStart, Action<GameHost.Player> outing)
	{
		var night = (Constants.sleepStartHour, Constants.sleepEndHour);
		(Constants.sleepStartHour, Constants.sleepEndHour) = (0, 0);
		try
		{
			outing(newStart || DataFactory.GetData<CmdData>(DogMgr.myNowActName)?.NowState == "sleep" ? run.Relogin() : run.P);
		}
		finally
		{
			(Constants.sleepStartHour, Constants.sleepEndHour) = night;
		}
	}

	/// <summary>The tower's bag tapped until the battle bag opens (it opens at most once in five seconds).</summary>
	internal static void OpenBag(GameHost.Player p)
	{
		for (int k = 0; k < 30 && !BattleBagUI.IsOpen; k++)
		{
			p.Click("BattleBeforeUI.BagEquipment");
			p.Frames(3);
			if (!BattleBagUI.IsOpen) System.Threading.Thread.Sleep(200);
		}
		Assert.True(BattleBagUI.IsOpen, Fail(p));
	}

	[Fact]
	public void AReplayWatchedInTheParkEndsAtTheTowerWhoseBagOpensAndWhoseFloorsAreFoughtOneByOne()
	{
		var p = AtTheTower(run);
		int fights = run.Held(() => run.Me.Battles.Count), towers = run.Held(() => run.Me.TodayTowers);
		// the tower's bag opens the battle bag, which hides the HUD and gives it back
		OpenBag(p);
		p.Click("BattleBag/OnClickClose");
		Assert.False(BattleBagUI.IsOpen);

		// the boss's dialogue: the second floor is shut until the first is passed
		p.Click("BattleBeforeUI.boss");
		BattleJobGearTests.Tap(p, BattleChoice.i.transform.FindChild("2_0").gameObject);
		Assert.True(p.RunUntil(() => p.Notice == LocalLang.Battle.need_pre_pass, 300), Fail(p));
		Assert.False(TeamUI.i != null && TeamUI.i.gameObject.activeInHierarchy);
		// floor by floor: my dog (of level 25 by experience, strong enough to win) in the team, and the fight
		run.Held(() => { var d = run.Me.Dogs[0]; d.Exp = Math.Max(d.Exp, Constants.EXP_VALS[24]); return d.Level = 25; });
		for (int floor = 1; floor <= 2; floor++)
		{
			p.Click("BattleBeforeUI.boss");
			BattleJobGearTests.Tap(p, BattleChoice.i.transform.FindChild(floor + "_0").gameObject);
			Assert.True(p.RunUntil(() => TeamUI.i != null && TeamUI.i.LookPanel.childCount > 0, 100), Fail(p));
			UICamera.Notify(TeamUI.i.LookPanel.GetChild(0).FindChild("join").gameObject, "OnClick", null);
			p.Frames(2);
			Assert.Single(TeamUI.i.gdBattleCatList);
			// my dog at its best, so that OK goes straight in (otherwise message 10311 asks first)
			var gd = DataFactory.GetData<GameData>(DogMgr.mySltName);
			(gd.Hunger, gd.Water, gd.Clean, gd.Joyful, gd.Health) = (gd.MaxHunger, gd.MaxWater, gd.MaxClean, gd.MaxJoyful, gd.MaxHealth);
			BattleJobGearTests.Tap(p, TeamUI.i.transform.FindChild("OnClickOk").gameObject);
			Assert.True(p.RunUntil(() => PvpUI.i != null && PvpUI.i.awards.gameObject.activeInHierarchy, 6000), Fail(p));
			Assert.Equal(towers + floor, run.Held(() => run.Me.TodayTowers));
			Assert.Equal(fights + floor, run.Held(() => run.Me.Battles.Count));
			Assert.True(DataFactory.MyUserData.userBattleData.IsLayerPass(floor), Fail(p));
			UICamera.Notify(PvpUI.i.awards.FindChild("ok").gameObject, "OnClick", null);
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.TowerOutSide && BattleBeforeUI.i != null, 600), Fail(p));
		}
	}
}

[Collection("game")]
public class BattleJobServantTests
{
	readonly GameRun run;

	public BattleJobServantTests(GameRun run)
	{
		this.run = run;
	}

	static string Fail(GameHost.Player p) => p.State() + " " + string.Join("\n", UnityEngine.Host.Exceptions.Take(3));

	[Fact]
	public void MyDogsProfileSetsItAsGuardFreesItsServantAndRevoltsAgainstItsMaster()
	{
		run.InHouse();
		var dog = run.Me.Dogs[0];
		string mine = run.Me.Id + "_" + dog.Id;
		// Ann's dog serves mine, and mine serves Carl's
		var (ann, carl) = run.Held(() =>
		{
			var a = run.Server.State.Add("device-Ann");
			var c = run.Server.State.Add("device-Carl");
			(a.Nick, c.Nick, a.Dogs[0].Type, c.Dogs[0].Type) = ("Ann", "Carl", 2, 3);
			(a.Dogs[0].Master, a.Dogs[0].MasterEnd, dog.MasterEnd) = (mine, DateTime.Now.AddDays(1), DateTime.Now.AddDays(1));
			dog.Servants.Add(a.Id + "_" + a.Dogs[0].Id);
			dog.Master = c.Id + "_" + c.Dogs[0].Id;
			c.Dogs[0].Servants.Add(mine);
			(dog.Level, run.Me.Guard) = (25, 0);
			return (a, c);
		});
		var p = run.Relogin();
		HouseJobDogProfileTests.OpenDogProfile(p);

		// the guard button (it takes a tap at most once in five seconds, counted from the window's opening): asked, then set on
		// the server and the client
		System.Threading.Thread.Sleep(5000);
		p.Click("CatInfo.setGuardCatBtn");
		Assert.Contains(dog.Name, p.Alert);
		p.Command("ok");
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.userBattleData.defenceCat.index == dog.Id && p.Alert != null, 200), Fail(p));
		Assert.Equal(dog.Id, run.Held(() => run.Me.Guard));
		p.Command("ok");

		// the servants' tab lists the servant and the master (relations an earlier player's game read are not kept by a new start)
		BattleUI.jsonDict.Clear();
		p.Click("CatInfo.tfBtnXiaodi");
		Func<string, UnityEngine.GameObject> row = id => CatInfo.i.tfXiaodiParent.Cast<UnityEngine.Transform>().FirstOrDefault(t => t.GetComponent<CatInfoItemXiaodi>().fromUserId == id)?.gameObject;
		Assert.True(p.RunUntil(() => row(ann.Id) != null && row(carl.Id) != null, 200), Fail(p));
		// Ann's dog is freed, after a confirm
		BattleJobGearTests.Tap(p, row(ann.Id));
		BattleJobGearTests.Tap(p, row(ann.Id).transform.FindChild("shifang").gameObject);
		Assert.Contains(ann.Dogs[0].Name, p.Alert);
		p.Command("ok");
		Assert.True(p.RunUntil(() => row(ann.Id) == null, 200), Fail(p));
		Assert.Null(run.Held(() => ann.Dogs[0].Master));
		Assert.Empty(run.Held(() => dog.Servants.ToList()));
		// against Carl's dog, my dog revolts: the fight plays out, pays the win (ten gold a level of the foe) and frees it, back in the room
		long gm = run.Held(() => run.Me.Gm);
		BattleJobGearTests.Tap(p, row(carl.Id));
		BattleJobGearTests.Tap(p, row(carl.Id).transform.FindChild("fangkang").gameObject);
		Assert.True(p.RunUntil(() => PvpUI.i != null && PvpUI.i.awards.gameObject.activeInHierarchy, 6000), Fail(p));
		BattleJobGearTests.Tap(p, PvpUI.i.awards.FindChild("ok").gameObject);
		Assert.True(p.RunUntil(() => !ClientBattleManager.i.IsInPvpMode && Global.i.loc == Locale.Room, 600), Fail(p));
		Assert.Null(run.Held(() => dog.Master));
		Assert.Empty(run.Held(() => carl.Dogs[0].Servants.ToList()));
		Assert.Equal(gm + 10, run.Held(() => run.Me.Gm));
		Assert.Equal(gm + 10, DataFactory.MyUserData.gameMoney);
	}
}

[Collection("game")]
public class BattleJobVisitTests
{
	readonly GameRun run;

	public BattleJobVisitTests(GameRun run)
	{
		this.run = run;
	}

	static string Fail(GameHost.Player p) => p.State() + " " + string.Join("\n", UnityEngine.Host.Exceptions.Take(3));

	/// <summary>In the neighbour's house, the game started again (what the server holds read anew, the day's reward closed), then home.</summary>
	GameHost.Player AtTheNeighbours(Server.Player nb, Action<GameHost.Player> visit)
	{
		GameHost.Player p = null;
		BattleJobTowerTests.Awake(run, true, q =>
		{
			p = q;
			try
			{
				ParkJobStreet.Visit(p, nb);
				visit(p);
			}
			finally
			{
				ParkJobStreet.Home(run, p);
			}
		});
		return p;
	}

	/// <summary>The HUD's button tapped in the neighbour's room, the fight played to its awards and OK: back in his room.</summary>
	static void Fight(GameHost.Player p, string button, Server.Player nb)
	{
		p.Click(button);
		Assert.True(p.RunUntil(() => PvpUI.i != null && PvpUI.i.awards.gameObject.activeInHierarchy, 6000), Fail(p));
		BattleJobGearTests.Tap(p, PvpUI.i.awards.FindChild("ok").gameObject);
		Assert.True(p.RunUntil(() => !ClientBattleManager.i.IsInPvpMode && Global.i.loc == Locale.Room && !Global.i.IsMyRoom && DataFactory.VisitUserId == nb.Id && !DarkUi.i.isAct, 600), Fail(p));
	}

	/// <summary>The button tapped: its refusal shows, and nothing is sent.</summary>
	void Refused(GameHost.Player p, string button, string message)
	{
		int sent = run.Server.Received.Count;
		p.RunUntil(() => p.Notice == null, 300);
		p.Click(button);
		Assert.True(p.RunUntil(() => p.Notice == message, 100), Fail(p));
		Assert.DoesNotContain(run.Server.Received.Skip(sent), r => r.GetValueOrDefault("m") == "battlemsg");
	}

	/// <summary>My dog of level 25 (by experience), with power to fight, and the neighbour's of level 1, serving nobody and not fought
	/// today; their ids.</summary>
	(Server.Player nb, Server.Dog dog, string his, string mine) Matched()
	{
		run.InHouse();
		var dog = run.Me.Dogs[0];
		var nb = ParkJobStreet.Neighbour(run);
		string his = nb.Id + "_" + nb.Dogs[0].Id;
		run.Held(() =>
		{
			dog.Exp = Math.Max(dog.Exp, Constants.EXP_VALS[24]);
			(dog.Level, nb.Dogs[0].Level, nb.Dogs[0].Exp, nb.Dogs[0].Master) = (25, 1, 0, null);
			dog.Servants.Remove(his);
			dog.Fought.Remove(his);
			return run.Me.Power = Math.Max(run.Me.Power, 10);
		});
		return (nb, dog, his, run.Me.Id + "_" + dog.Id);
	}

	[Fact]
	public void VisitingANeighbourMyDogChallengesHisDogThenConquersItAsAServantThatIsFreed()
	{
		var (nb, dog, his, mine) = Matched();
		int exceptions = UnityEngine.Host.Exceptions.Count, fights = run.Held(() => run.Me.Battles.Count);
		long gm = run.Held(() => run.Me.Gm);
		var p = AtTheNeighbours(nb, q =>
		{
			// the challenge: fought on the server, won and paid (ten gold a level of the foe); his dog once fought today, a
			// second challenge is refused
			Fight(q, "UserUi.btnPk", nb);
			Assert.Equal(fights + 1, run.Held(() => run.Me.Battles.Count));
			Assert.Equal(gm + 10, run.Held(() => run.Me.Gm));
			Assert.Equal(gm + 10, DataFactory.MyUserData.gameMoney);
			Refused(q, "UserUi.btnPk", LocalLang.Battle.already_battle);

			// the conquest: won, his dog serves mine, and is not conquered again
			Fight(q, "UserUi.btnConq", nb);
			Assert.Equal(mine, run.Held(() => nb.Dogs[0].Master));
			Assert.Contains(his, run.Held(() => dog.Servants.ToList()));
			Assert.True(DataFactory.MyGameData.battleData.servantData.IsMyServant(new CatID(nb.Id, nb.Dogs[0].Id)));
			Refused(q, "UserUi.btnConq", LocalLang.Battle.already_servant);
		});

		// at home the buttons are gone; my dog's servants tab lists it, freed after a confirm
		Assert.False(p.Find("UserUi.btnPk").activeInHierarchy || p.Find("UserUi.btnConq").activeInHierarchy);
		HouseJobDogProfileTests.OpenDogProfile(p);
		p.Click("CatInfo.tfBtnXiaodi");
		Func<UnityEngine.GameObject> row = () => CatInfo.i.tfXiaodiParent.Cast<UnityEngine.Transform>().FirstOrDefault(t => t.GetComponent<CatInfoItemXiaodi>().fromUserId == nb.Id)?.gameObject;
		Assert.True(p.RunUntil(() => row() != null, 200), Fail(p));
		BattleJobGearTests.Tap(p, row());
		BattleJobGearTests.Tap(p, row().transform.FindChild("shifang").gameObject);
		p.Command("ok");
		Assert.True(p.RunUntil(() => row() == null, 200), Fail(p));
		Assert.Null(run.Held(() => nb.Dogs[0].Master));
		Assert.DoesNotContain(his, run.Held(() => dog.Servants.ToList()));
		Assert.Equal(exceptions, UnityEngine.Host.Exceptions.Count);
	}

	[Fact]
	public void AChallengePastTheDaysFreeOnesIsPaidInBonesAndFoughtThenRefusedAtTheCap()
	{
		var (nb, dog, his, _) = Matched();
		// the day's ten free challenges and four bought ones done: the fifth bought costs five times the increment of two
		run.Held(() => (run.Me.TodayBattles, run.Me.Rmb, run.Me.BindRmb) = (14, 12, 0));
		try
		{
			int fights = run.Held(() => run.Me.Battles.Count);
			AtTheNeighbours(nb, p =>
			{
				Fight(p, "UserUi.btnPk", nb);
				Assert.Equal((fights + 1, 15, 2L), run.Held(() => (run.Me.Battles.Count, run.Me.TodayBattles, run.Me.Rmb)));
				Assert.Equal(2, DataFactory.MyUserData.rmbMoney);
			});
			// his dog not fought yet on a new start: the day's cap of fifteen refuses the challenge
			run.Held(() => dog.Fought.Remove(his));
			AtTheNeighbours(nb, p => Refused(p, "UserUi.btnPk", LocalLang.Battle.cant_buy_count));
		}
		finally
		{
			run.Held(() => { run.Me.TodayBattles = 0; return dog.Fought.Remove(his); });
		}
	}

	[Fact]
	public void AConquestPastTheDaysFreeOnesIsPricedByTheConquestsDoneNotTheChallenges()
	{
		var (nb, dog, his, _) = Matched();
		// the day's five free conquests done (and fourteen challenges): the first bought conquest costs the increment of two
		run.Held(() => (run.Me.TodayConquers, run.Me.TodayBattles, run.Me.Rmb, run.Me.BindRmb) = (5, 14, 3, 0));
		try
		{
			AtTheNeighbours(nb, p => Fight(p, "UserUi.btnConq", nb));
			Assert.Equal((6, 1L), run.Held(() => (run.Me.TodayConquers, run.Me.Rmb)));
		}
		finally
		{
			run.Held(() => { (run.Me.TodayConquers, run.Me.TodayBattles, nb.Dogs[0].Master) = (0, 0, null); return dog.Servants.Remove(his); });
		}
	}

	[Fact]
	public void ADogThatServesAnotherIsConqueredByBeatingItsMasterAndLeavesHim()
	{
		var (nb, dog, his, mine) = Matched();
		// his dog serves Carl's (of level 1)
		var carl = run.Held(() =>
		{
			var c = run.Server.State.Add("device-Carl-" + nb.Id);
			(c.Nick, c.Dogs[0].Type, c.Dogs[0].Level) = ("Carl", 3, 1);
			c.Dogs[0].Servants.Add(his);
			(nb.Dogs[0].Master, nb.Dogs[0].MasterEnd) = (c.Id + "_" + c.Dogs[0].Id, DateTime.Now.AddDays(1));
			return c;
		});
		int fights = run.Held(() => carl.Battles.Count);
		AtTheNeighbours(nb, p => Fight(p, "UserUi.btnConq", nb));
		Assert.Equal(fights + 1, run.Held(() => carl.Battles.Count));
		Assert.Equal(mine, run.Held(() => nb.Dogs[0].Master));
		Assert.Empty(run.Held(() => carl.Dogs[0].Servants.ToList()));
		Assert.True(DataFactory.MyGameData.battleData.servantData.IsMyServant(new CatID(nb.Id, nb.Dogs[0].Id)));
		// (his dog freed again for the tests that follow)
		run.Held(() => { nb.Dogs[0].Master = null; return dog.Servants.Remove(his); });
	}

	[Fact]
	public void WithoutPowerNeitherAChallengeNorAConquestIsSentAndADogFoughtTodayIsKeptByANewStart()
	{
		var (nb, dog, his, _) = Matched();
		int power = run.Held(() =>
		{
			dog.Fought.Add(his);
			(int had, run.Me.Power) = (run.Me.Power, 0);
			return had;
		});
		try
		{
			AtTheNeighbours(nb, p =>
			{
				Assert.Contains(new CatID(nb.Id, nb.Dogs[0].Id), DataFactory.MyGameData.battleData.battleNotes);
				Refused(p, "UserUi.btnPk", LocalLang.Battle.poor_power);
				Refused(p, "UserUi.btnConq", LocalLang.Battle.poor_power);
			});
		}
		finally
		{
			run.Held(() => { run.Me.Power = power; return dog.Fought.Remove(his); });
		}
	}
}
