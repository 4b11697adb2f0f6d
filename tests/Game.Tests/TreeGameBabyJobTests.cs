using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace TreeGameBabyJobTests;

[Collection("game")]
public class RainbowTreeJobTests : System.IDisposable
{
	readonly GameRun run;
	public RainbowTreeJobTests(GameRun run) { this.run = run; }

	// back in the guide, at the level before, for the next tests
	public void Dispose() => run.Held(() => { run.Me.Exp = exp; return run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST); });

	/// <summary>A finger on a scene object, at its place on the screen.</summary>
	internal static void Touch(GameHost.Player p, Transform t)
	{
		Vector2 at = Global.i.actCamera.camera.WorldToScreenPoint(t.position);
		UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, at, TouchPhase.Began));
		p.Frames(1);
		UnityEngine.Host.SetTouches(UnityEngine.Host.Touch(0, at, TouchPhase.Ended));
		p.Frames(1);
	}

	int exp;

	/// <summary>A finger on one of the tree's buttons, where it shows.</summary>
	internal static void Press(GameHost.Player p, string button)
	{
		var b = p.Find(button);
		Assert.True(b != null && b.activeInHierarchy, button);
		// (not so soon after the last tap that it makes a double tap, which calls the dog; a task's award that came with a
		// reply closed first)
		float from = Time.time;
		p.RunUntil(() => Time.time - from > 0.4f, 100);
		if (p.RunUntil(() => p.Find("TaskComUI.btnClose")?.activeInHierarchy == true, 10)) p.Click("TaskComUI.btnClose");
		Vector2 at = default;
		Assert.True(p.RunUntil(() => TouchWalkTests.Shows(b.collider, out at), 100), button);
		TouchWalkTests.Finger(p, at);
	}

	/// <summary>Neither the start-picking question nor the tip shows empty.</summary>
	static void NoBoxNorTip()
	{
		Assert.False(TreeMgr.i.m_startPickTip.gameObject.activeInHierarchy && TreeMgr.i.m_startPickTip.m_label.text.Length == 0);
		Assert.False(TreeMgr.i.m_tipUI.gameObject.activeInHierarchy && TreeMgr.i.m_tipUI.m_text.text.Length == 0);
	}

	/// <summary>From the yard back into the house, where the next tests begin.</summary>
	internal static void Indoors(GameHost.Player p)
	{
		p.Frames(10);
		p.Click("FixUi.roomYard");
		p.RunUntil(() => Global.i.loc == Locale.Room && !DarkUi.i.isAct, 300);
	}

	/// <summary>A player of level 21, past the first steps' guide, logged in again.</summary>
	GameHost.Player Past21()
	{
		run.InHouse();
		exp = run.Held(() => run.Me.Exp);
		run.Held(() => { (run.Me.Exp, run.Me.Rmb, run.Me.Leaf) = (10000, 50, 20); return run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST); });
		run.Start();
		var p = run.InHouse();
		if (p.RunUntil(() => RwdUI.IsOpen, 30)) p.Click("RwdUI.guiClose");
		return p;
	}

	/// <summary>The player of level 21 in the yard, the tree's panels opened by a tap on it.</summary>
	GameHost.Player AtTree()
	{
		var p = Past21();
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard && !DarkUi.i.isAct, 300), p.State());
		p.Frames(30);
		Touch(p, TreeMgr.i.transform);
		Assert.True(TreeCtrlUI.i.gameObject.activeInHierarchy, p.State());
		return p;
	}

	[Fact]
	public void WateringTheTreeInTheYardGrowsItAndTheFifthWateringBringsAFruitThatPickingPays()
	{
		var p = AtTree();
		run.Held(() => run.Me.Tree.Total = 4);
		int mine = TreeMgr.i.m_myTreeData.m_waterData.m_nMyWaterTime;
		Press(p, "TreeCtrlUI.m_btnWater");
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.Total) == 5, 100), p.State());
		Assert.Equal(mine + 1, run.Held(() => run.Me.Tree.Waterers[run.Me.Id]));
		Assert.True(p.RunUntil(() => TreeMgr.i.m_fruitCtrl.m_fruit.gameObject.activeInHierarchy, 100), p.State());
		Assert.Equal(mine + 1, TreeMgr.i.m_myTreeData.m_waterData.m_nMyWaterTime);
		NoBoxNorTip();

		Press(p, "FruitCtrl.m_fruit");
		Assert.NotEmpty(DlgUI.i.m_label.text);
		long gm = run.Me.Gm;
		int leaf = run.Me.Leaf;
		Press(p, "DlgUI/OnClickOK");
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.Pickers.Contains(run.Me.Id)), 100), p.State());
		Assert.Equal((gm + 100, leaf + 1), (run.Me.Gm, run.Me.Leaf));
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.m_nLeaf == leaf + 1, 100), p.State());
		Assert.True(TreeMgr.i.m_myTreeData.m_fruitData.m_myFruitInfo.m_bStartPick);
		NoBoxNorTip();

		// the twentieth watering brings the golden fruit, picked as well
		run.Held(() => run.Me.Tree.Total = 19);
		// (the tree holds its panels for shown after the reply hid them: a second tap shows them)
		for (int k = 0; k < 2 && !TreeCtrlUI.i.gameObject.activeInHierarchy; k++) Touch(p, TreeMgr.i.transform);
		Press(p, "TreeCtrlUI.m_btnWater");
		Assert.True(p.RunUntil(() => TreeMgr.i.m_fruitCtrl.m_goldFruit.gameObject.activeInHierarchy, 100), p.State());
		NoBoxNorTip();
		Press(p, "FruitCtrl.m_goldFruit");
		Assert.NotEmpty(DlgUI.i.m_label.text);
		Press(p, "DlgUI/OnClickOK");
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.GoldPickers.Contains(run.Me.Id)), 100), p.State());
		p.Frames(10);
		NoBoxNorTip();

		// watered up to my own four of the day (each reply hides the panels, a tap on the tree shows them again), a tap more
		// tells how many times friends can still water it
		while (TreeMgr.i.m_myTreeData.m_waterData.m_nMyWaterTime < 4)
		{
			int n = run.Held(() => run.Me.Tree.Waterers[run.Me.Id]);
			for (int k = 0; k < 2 && !TreeCtrlUI.i.gameObject.activeInHierarchy; k++) Touch(p, TreeMgr.i.transform);
			Press(p, "TreeCtrlUI.m_btnWater");
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.Waterers[run.Me.Id]) == n + 1 && !TreeCtrlUI.i.gameObject.activeInHierarchy, 100), p.State());
		}
		int friends = 2 - run.Held(() => run.Me.Tree.Waterers.Where(w => w.Key != run.Me.Id).Sum(w => w.Value));
		for (int k = 0; k < 2 && !TreeCtrlUI.i.gameObject.activeInHierarchy; k++) Touch(p, TreeMgr.i.transform);
		Press(p, "TreeCtrlUI.m_btnWater");
		Assert.True(p.RunUntil(() => p.Notice?.Replace("\n", "") == "今天给自己浇水的次数用完了，好友还可以帮你浇水" + friends + "次。", 30), p.Notice);
		Assert.Equal(4, run.Held(() => run.Me.Tree.Waterers[run.Me.Id]));
		Indoors(p);
	}

	[Fact]
	public void ShakingTheTreeWithBonesAsksThroughTheQuestionBoxWhoseOKPaysTheBonesForLeaves()
	{
		var p = AtTree();
		int shakes = TreeMgr.i.m_myTreeData.m_shakeTreeData.m_nShakeByBoneTimes, leaf = run.Me.Leaf;
		p.Click("TreeInfoUI/OnClickShakeByBones");
		Assert.True(NormalDlg.i.gameObject.activeInHierarchy, p.State());
		// the day's first shake of the small tree with bones costs five
		Assert.Equal((0, string.Format(LocalLang.TreeConst.SHAKE_COST_BONE_TIP, 5)), (shakes, NormalDlg.i.m_label.text.Replace("\n", "")));
		p.Click("NormalDlg.m_OKBtn");
		Assert.False(NormalDlg.i.gameObject.activeInHierarchy);
		// the small tree's shake with bones: its leaves and what it drops, the bones paid, on the server and the client
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.BoneShakes) == shakes + 1 && DataFactory.MyUserData.m_nLeaf == leaf + 2, 100), p.State());
		Assert.Equal((leaf + 2, run.Me.Rmb), (run.Me.Leaf, (long)DataFactory.MyUserData.rmbMoney));
		// what it drops may be a bone
		Assert.InRange(run.Me.Rmb, 45, 46);
		Assert.Equal(shakes + 1, TreeMgr.i.m_myTreeData.m_shakeTreeData.m_nShakeByBoneTimes);
		Indoors(p);
	}

	[Fact]
	public void TheMiddleTreesFifthShakeWithCoinsCostsAThousand()
	{
		// a middle-sized tree watered six times today and shaken four, my dogs cared for to the full
		run.InHouse();
		var tree = run.Held(() => run.Me.Tree.Today());
		var was = run.Held(() => (tree.Total, tree.Shakes, tree.Waterers.GetValueOrDefault(run.Me.Id), run.Me.Gm));
		long gm = run.Held(() =>
		{
			(tree.Total, tree.Shakes) = (150, 4);
			(tree.Waterers[run.Me.Id], tree.Waterers["0"]) = (4, 2);
			foreach (var d in run.Me.Dogs) (d.Hunger, d.Water, d.Clean, d.Joy) = d.Max;
			return run.Me.Gm = 5000;
		});
		var p = AtTree();
		try
		{
			Press(p, "TreeCtrlUI.m_btnShakeTree");
			Press(p, "TreeCtrlUI.m_btnMiddleShake");
			Assert.Equal(string.Format(LocalLang.TreeConst.SHAKE_COST_COIN_TIP, 1000), NormalDlg.i.m_label.text.Replace("\n", ""));
			p.Click("NormalDlg.m_OKBtn");
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.Shakes) == 5, 100), p.State());
			// (what it drops may be coins too, a few hundred at most)
			Assert.InRange(run.Me.Gm, gm - 1000, gm - 600);
		}
		finally
		{
			Indoors(p);
			// the small tree of the day before this test, for the next ones
			run.Held(() => { (tree.Total, tree.Shakes, tree.Waterers[run.Me.Id], run.Me.Gm) = was; return tree.Waterers.Remove("0"); });
			run.P = null;
		}
	}

	[Fact]
	public void OnAVisitTheNeighboursFruitIsStolenFromHisTreeInHisYard()
	{
		// (by day: past the tutorial a dog asleep at night may not go out)
		var night = (Constants.sleepStartHour, Constants.sleepEndHour);
		(Constants.sleepStartHour, Constants.sleepEndHour) = (0, 0);
		var p = Past21();
		var nb = ParkJobStreet.Neighbour(run);
		run.Held(() => { (nb.Exp, nb.Level) = (10000, 30); nb.Tree.Today().Fruit = 1; nb.Tree.Pickers.Clear(); nb.Tree.Total = 200; return nb; });
		ParkJobStreet.Enter(p);
		try
		{
			p.Click(nb.Plate.ToString());
			p.Click("NbInfo.visit");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room && !Global.i.IsMyRoom && !DarkUi.i.isAct, 600), p.State());
			p.Click("FixUi.roomYard");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard && !DarkUi.i.isAct, 300), p.State());
			// his tree, grown middle-sized, with his fruit on it
			Assert.Same(TreeMgr.i.m_middleTree, TreeMgr.i.renderer.material.mainTexture);
			Assert.True(p.RunUntil(() => TreeMgr.i.m_fruitCtrl.m_fruit.gameObject.activeInHierarchy, 100), p.State());
			long gm = run.Me.Gm;
			p.Click("FruitCtrl.m_fruit");
			p.Click("DlgUI/OnClickOK");
			Assert.True(p.RunUntil(() => run.Held(() => nb.Tree.Pickers.Contains(run.Me.Id)), 100), p.State());
			Assert.Equal(gm + 100, run.Me.Gm);
			Assert.True(TreeMgr.i.m_friendTreeData.m_fruitData.m_myFruitInfo.m_bStartPick);
			Assert.Same(DataFactory.GetData<UserData>(nb.Id).prop.m_treeData, TreeMgr.i.m_friendTreeData);
		}
		finally
		{
			ParkJobStreet.Home(run, p);
			(Constants.sleepStartHour, Constants.sleepEndHour) = night;
		}
		// home by the park's home button: my own tree again (a small one), no more his grown one
		Assert.Same(TreeMgr.i.m_smallTree, TreeMgr.i.renderer.material.mainTexture);
		Assert.Equal(TreeMgr.i.m_myTreeData.m_nLevel.ToString(), TreeMgr.i.m_treeInfoUI.m_treeLevel.text);
	}

	[Fact]
	public void TheTreesExchangeButtonOpensTheShopOnTheGoodsPricedInLeavesThatLeavesBuy()
	{
		var p = AtTree();
		Press(p, "TreeInfoUI/OnClickDuihuanBtn");
		Assert.True(p.RunUntil(() => p.Find("30110003")?.activeInHierarchy == true, 300), p.State());
		Assert.Same(ShopUi.i.m_picColorLeaf, p.Find("30110003price").GetComponent<GUITexture>().texture);
		int leaf = run.Me.Leaf, had = run.Me.Bag.Count(i => i.Id == "30110003");
		p.Click("30110003");
		// the buying question, laid out with the goods once its window is up
		Assert.True(p.RunUntil(() => ConfirmUi.i != null && ConfirmUi.i.txt_title.text == ItemMgr.i["30110003"].name, 100), p.State());
		p.Click("ConfirmUi/OnBuy");
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.m_nLeaf == leaf - 10, 100), p.State());
		Assert.Equal((leaf - 10, had + 1), run.Held(() => (run.Me.Leaf, run.Me.Bag.Count(i => i.Id == "30110003"))));
		p.Click("ShopUi.close");
	}
}

[Collection("game")]
public class BreedingRuleTests
{
	readonly GameRun run;
	public BreedingRuleTests(GameRun run) { this.run = run; }

	/// <summary>Mia's dog and mine, of the two sexes (mine the sex given), the bond between them as the server holds it.</summary>
	(Server.Player, Server.Dog, Server.Dog) Pair(int mySex)
	{
		var mia = InterGiftJobTests.InterGiftJobRankTests.Mia(run);
		mia.Session ??= "session-mia";
		var (mine, lulu) = (run.Me.Dog(run.Me.MainDog), mia.Dog(mia.MainDog));
		run.Held(() => (mine.Sex, lulu.Sex) = (mySex, 3 - mySex));
		run.Held(() => run.Server.State.Bonds.RemoveAll(b => b.Has(run.Me.Id) && b.Has(mia.Id)));
		return (mia, mine, lulu);
	}

	/// <summary>The pair parted again (their bond, partners and news gone), and the player back in the first steps' guide: a new start logs in again.</summary>
	void BackInTheGuide(Server.Player mia)
	{
		run.Held(() => { foreach (var d in run.Me.Dogs.Concat(mia.Dogs)) d.Partner = null; return 0; });
		run.Held(() => run.Server.State.Bonds.RemoveAll(b => b.Has(run.Me.Id) && b.Has(mia.Id)) + run.Me.News.RemoveAll(n => n.From == mia.Id) + mia.News.RemoveAll(n => n.From == run.Me.Id)
			+ (run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST) ? 1 : 0));
		run.P = null;
	}

	/// <summary>Mia proposes her dog to mine; the news of the next minute is her question, asked of me with accept and refuse.</summary>
	Server.Bond Proposed(GameHost.Player p, Server.Player mia, Server.Dog mine, Server.Dog lulu)
	{
		run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "i", ["cmd"] = "100", ["tu"] = run.Me.Id, ["di"] = lulu.Id.ToString(), ["tdi"] = mine.Id.ToString() }, mia.Session);
		var bond = run.Held(() => run.Server.State.Bonds.Find(b => b.Has(run.Me.Id) && b.Has(mia.Id)));
		HouseMenu.MinutePasses(p);
		Assert.True(p.RunUntil(() => p.Alert?.Replace("\n", "").Contains(MsgManager.GetMsgContent("10121", new[] { "Mia" })) == true, 300), p.State());
		return bond;
	}

	[Fact]
	public void AProposalFromAnotherDogsOwnerComesWithTheNewsAndItsOKAcceptsIt()
	{
		var p = run.PastTutorial();
		var (mia, mine, lulu) = Pair(1);
		try
		{
			var bond = Proposed(p, mia, mine, lulu);
			// asked by the bond's first side
			Assert.Equal(2, InterMng.Instance.GetInterData(run.Me.Id, mine.Id, mia.Id, lulu.Id).baby);
			p.Command("ok");
			Assert.True(p.RunUntil(() => run.Held(() => bond.Baby) == 6, 100), p.State());
			// the two dogs are partners, as their records say
			Assert.Equal((mia.Id, lulu.Id, (object)CommonUtils.Base64Encode(lulu.Name)), run.Held(() => ((string)mine.Data()["blu"], (int)mine.Data()["bldi"], mine.Data()["blnm"])));
			Assert.Same(mine, lulu.Partner);
			// and Mia is told of the answer, once: her question read is no answer, it stays in my news as a feed
			Assert.Single(run.Held(() => mia.News.Where(n => n.MsgId == "10122" && n.From == run.Me.Id).ToList()));
			Assert.True(run.Held(() => run.Me.News.Exists(n => n.MsgId == "10121" && n.From == mia.Id && n.Type == MsgManager.TYPE_NOTICE_FEEDS)));
		}
		finally
		{
			BackInTheGuide(mia);
		}
	}

	[Fact]
	public void AProposalRefusedByTheAlertsRefuseButtonPartsThePairAgainAndMiaIsToldSo()
	{
		var p = run.PastTutorial();
		var (mia, mine, lulu) = Pair(1);
		try
		{
			var bond = Proposed(p, mia, mine, lulu);
			p.Command("cancel");
			Assert.True(p.RunUntil(() => run.Held(() => bond.Baby) == 1, 100), p.State());
			// Mia's news of the answer: my dog, hers and the pair's state back at the start, which her client keeps for the bond
			Assert.True(run.Held(() => mia.News.Exists(n => n.MsgId == "10122" && n.From == run.Me.Id && n.Param == string.Join("|", run.Me.Nick, mine.Id, lulu.Id, 1))));
		}
		finally
		{
			BackInTheGuide(mia);
		}
	}

	/// <summary>The pair at the last intimacy level, lovers (their flower asked and given, 7), at a stage of breeding, every
	/// mating taking; the last level's interactions are for dogs of level 25 and up.</summary>
	Server.Bond Lovers(Server.Player mia, Server.Dog mine, Server.Dog lulu, int baby)
	{
		var bond = new Server.Bond { From = mia.Id, Dog = lulu.Id, To = run.Me.Id, ToDog = mine.Id, Val = 1000, Opt = "7", Baby = baby, Rate = 100 };
		run.Held(() => { run.Server.State.Bonds.Add(bond); return bond; });
		(DataFactory.MyGameData.Level, lulu.Level) = (25, 25);
		return bond;
	}

	/// <summary>On a visit to Mia, mating picked from the interactions menu.</summary>
	void PickMating(GameHost.Player p, Server.Player mia)
	{
		InterGiftJobTests.InterGiftJobInterTests.OpenMenu(run, p, mia);
		p.Click("menuParent/close");
		p.Frames(30);
		p.Click("menuParent/cmd_ia_xxoo");
	}

	[Fact]
	public void AMatingGameWhoseHeartRunsDownFailsAndNoPuppyComes()
	{
		var p = run.PastTutorial();
		var (mia, mine, lulu) = Pair(1);
		// lovers whose mating Mia has said yes to
		var bond = Lovers(mia, mine, lulu, 6);
		try
		{
			PickMating(p, mia);
			Assert.True(p.RunUntil(() => p.Find("BabyUI.guiBtnXXOO")?.activeInHierarchy == true, 900), p.State());
			int sent = run.Server.Received.Count;
			// one tap starts the heart's bar, then none: it runs down, and four chances are left
			p.Click("BabyUI.guiBtnXXOO");
			Assert.True(p.RunUntil(() => p.Alert?.Replace("\n", "").Contains(MsgManager.GetMsgContent("10126", new[] { "4" })) == true, 600), p.State());
			Assert.True(p.RunUntil(() => run.Held(() => bond.Xo) == 1, 100), p.State());
			Assert.Equal(new[] { "105" }, run.Server.Received.Skip(sent).Where(f => f["m"] == "i").Select(f => f["cmd"]));
			Assert.False(BabyUI.IsOpen);
			Assert.Equal((6, default(System.DateTime)), run.Held(() => (bond.Baby, lulu.BabyDue)));
			Assert.Equal(4321, DataFactory.GetData<UserData>(mia.Id).GetGameData(lulu.Id).babyTime);
			p.Command("ok");
		}
		finally
		{
			BackInTheGuide(mia);
		}
	}

	[Fact]
	public void OnAVisitMatingProposesThenOnceMiaSaysYesIsAGameOfTapsThatMakesTheMotherPregnant()
	{
		var p = run.PastTutorial();
		var (mia, mine, lulu) = Pair(1);
		var bond = Lovers(mia, mine, lulu, 1);
		try
		{
			PickMating(p, mia);
			// the first mating ends in the proposal to Mia, sent by its button
			Assert.True(p.RunUntil(() => p.Find("BabyUI.guiBtnSend")?.activeInHierarchy == true, 900), p.State());
			p.Click("BabyUI.guiBtnSend");
			Assert.True(p.RunUntil(() => run.Held(() => mia.News.Exists(n => n.MsgId == "10121" && n.From == run.Me.Id)), 100), p.State());
			Assert.Equal(3, run.Held(() => bond.Baby));
			if (p.RunUntil(() => p.Alert != null, 30)) p.Command("ok");
			// Mia says yes: her answer comes with the next minute's news
			run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "i", ["cmd"] = "101", ["tu"] = run.Me.Id, ["di"] = lulu.Id.ToString(), ["tdi"] = mine.Id.ToString() }, mia.Session);
			HouseMenu.MinutePasses(p);
			Assert.True(p.RunUntil(() => BabyUI.IsOpen && p.Find("BabyUI.guiBtnOK")?.activeInHierarchy == true, 300), p.State());
			Assert.Equal(6, InterMng.Instance.GetInterData(run.Me.Id, mine.Id, mia.Id, lulu.Id).baby);
			p.Click("BabyUI.guiBtnOK");
			// the next mating
			Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 600), p.State());
			p.Frames(5);
			if (p.Find("menuParent/close")?.activeInHierarchy != true) p.Click("menuParent/menuTop");
			p.Frames(30);
			p.Click("menuParent/close");
			p.Frames(30);
			p.Click("menuParent/cmd_ia_xxoo");
			// the dogs' mating, then its game: the heart's bar kept up by taps till it is full
			Assert.True(p.RunUntil(() => p.Find("BabyUI.guiBtnXXOO")?.activeInHierarchy == true, 900), p.State());
			Assert.Equal(string.Format(LocalLang.BabyConst.TXT_RATE, 100), p.Find("BabyUI.txtRate").GetComponent<GUIText>().text);
			for (int k = 0; k < 300 && !run.Server.Received.Exists(f => f["m"] == "i" && f.ContainsKey("cmd") && f["cmd"] == "103"); k++)
			{
				p.Click("BabyUI.guiBtnXXOO");
				p.Frames(2);
			}
			Assert.True(p.RunUntil(() => p.Alert?.Replace("\n", "").Contains(MsgManager.GetMsgContent("10127", new[] { "" })) == true, 200), p.State());
			Assert.Equal(8, run.Held(() => bond.Baby));
			Assert.InRange((lulu.BabyDue - System.DateTime.Now).TotalDays, 2.9, 3);
			p.Command("ok");
		}
		finally
		{
			run.Held(() => lulu.BabyDue = default);
			BackInTheGuide(mia);
		}
	}

	[Fact]
	public void TheIconOverAMotherWhoseTimeHasComeShowsHerPuppyThatTheOwnerNames()
	{
		run.InHouse();
		var (mia, mine, lulu) = Pair(2);
		// my dog carried Mia's dog's puppy, and her time has come
		var bond = new Server.Bond { From = mia.Id, Dog = lulu.Id, To = run.Me.Id, ToDog = mine.Id, Val = 1000, Opt = "7", Baby = 8, Rate = 100, BabyDue = System.DateTime.Now.AddMinutes(-1) };
		run.Held(() => { mine.BabyDue = bond.BabyDue; run.Server.State.Bonds.Add(bond); return bond; });
		var p = run.Relogin();
		Server.Dog pup = null;
		try
		{
			Assert.True(p.RunUntil(() => TepmUI.i.guiTtDict.Values.Any(t => t != null && t.gameObject.activeInHierarchy), 300), p.State());
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, TepmUI.i.guiTtDict.Values.First(t => t != null));
			Assert.True(p.RunUntil(() => p.Alert?.Replace("\n", "").Contains(MsgManager.GetMsgContent("10128", new string[0])) == true, 60), p.State());
			p.Command("ok");
			// the waiting bar, then the puppy the server keeps for the pair; its OK leads to naming it
			Assert.True(p.RunUntil(() => BabyUI.IsOpen && p.Find("BabyUI.guiBtnOK")?.activeInHierarchy == true, 900), p.State());
			p.Click("BabyUI.guiBtnOK");
			p.Frames(5);
			// the name typed into its field, the keyboard left open, then OK
			UnityEngine.Host.QueueGuiClick(LocalLang.BabyConst.INPUT_NAME);
			p.Frames(3);
			UnityEngine.Host.Type("Pup", false);
			p.Frames(2);
			p.Click("BabyUI.guiBtnOK");
			Assert.True(p.RunUntil(() => p.Alert?.Replace("\n", "").Contains(MsgManager.GetMsgContent("10129", new string[0])) == true, 60), p.State());
			p.Command("ok");
			Assert.True(p.RunUntil(() => (pup = run.Held(() => run.Me.Dogs.Find(d => d.Name == "Pup"))) != null, 300), p.State());
			Assert.Equal(4321, mine.Data()["bt"]);
			// the puppy's profile, from my profile's card of it: its parents, a visit button each; the father's visits Mia
			p.Frames(20);
			p.Click("UserUi.user");
			Assert.True(p.RunUntil(() => SelfInfo.i != null, 30), p.State());
			// (its card by its place in the list, as other lists name their rows alike)
			CatItem card = null;
			Assert.True(p.RunUntil(() => (card = SelfInfo.i.parentTransform.GetComponentsInChildren<CatItem>().FirstOrDefault(c => c.transform.Find("txtName").GetComponent<TextMesh>().text == "Pup")) != null, 30), p.State());
			p.Click(SelfInfo.i.parentTransform.name + "/" + card.name);
			Assert.True(p.RunUntil(() => CatInfo.i != null && CatInfo.i.gameObject.activeInHierarchy, 100), p.State());
			p.Frames(2);
			Assert.Equal((lulu.Name, mine.Name, "2"), (CatInfo.i.txtFather.text, CatInfo.i.txtMother.text, CatInfo.i.txtShiDai.text));
			Assert.True(CatInfo.i.btnVisitFather.gameObject.activeInHierarchy && CatInfo.i.btnVisitMother.gameObject.activeInHierarchy);
			p.Click("CatInfo.btnVisitFather");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room && !Global.i.IsMyRoom && DataFactory.VisitUserId == mia.Id && !DarkUi.i.isAct, 600), p.State());
		}
		finally
		{
			run.Held(() => { mine.BabyDue = default; mine.Sex = 1; run.Me.Dogs.Remove(pup); return run.Server.State.Bonds.Remove(bond); });
			run.P = null;
		}
	}

	[Fact]
	public void AMatingThatTakesMakesTheMotherPregnantUntilHerPuppyIsNamed()
	{
		run.InHouse();
		var me = run.Me;
		var her = GamesNewsJob.NewsJobTests.Other(run, "Bella" + me.Id);
		var (dad, mum) = (me.Dogs[0], her.Dogs[0]);
		int sex = dad.Sex;
		(dad.Sex, mum.Sex, mum.Type) = (1, 2, 3);
		var bond = new Server.Bond { From = me.Id, To = her.Id, Dog = dad.Id, ToDog = mum.Id, Rate = 100 };
		run.Held(() => { run.Server.State.Bonds.Add(bond); return bond; });
		run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "i", ["cmd"] = "103", ["tu"] = her.Id, ["di"] = dad.Id.ToString(), ["tdi"] = mum.Id.ToString() }, me.Session);
		Assert.InRange(int.Parse(mum.Data()["bt"].ToString()), 4300, 4320);
		Assert.Equal(4321, dad.Data()["bt"]);
		string uuid = me.Id + "_" + dad.Id + "_" + her.Id + "_" + mum.Id;
		run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "bb", ["cmd"] = "1", ["uuid"] = uuid, ["name"] = CommonUtils.Base64Encode("Pup") }, me.Session);
		var pup = me.Dogs.Find(d => d.Name == "Pup" && d.Type == 3);
		// the puppy and the pair go again, for the next tests
		run.Held(() => (dad.Sex = sex) > 0 && me.Dogs.Remove(pup) && run.Server.State.Bonds.Remove(bond));
		Assert.NotNull(pup);
		Assert.Equal(4321, mum.Data()["bt"]);
	}
}

[Collection("game")]
public class MiniGameJobTests : System.IDisposable
{
	readonly GameRun run;
	public MiniGameJobTests(GameRun run) { this.run = run; }

	// back in the guide for the next tests
	public void Dispose() => run.Held(() => run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST));

	/// <summary>The game machines bought on the shop's yard page (the tree's exchange opens it), each put down in the yard from
	/// the menu's furnishing bag; the server's records of them.</summary>
	Server.Item[] Place(params string[] itemIds)
	{
		run.InHouse();
		// past the first steps' guide (the shop opens only then), with money for the machines and a bone to bet (and no machine
		// in the yard)
		run.Held(() => { run.Me.Bag.RemoveAll(i => i.Id.StartsWith("4121000")); (run.Me.Rmb, run.Me.Gm) = (5, 500); return run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST); });
		run.Start();
		var p = run.InHouse();
		if (p.RunUntil(() => RwdUI.IsOpen, 30)) p.Click("RwdUI.guiClose");
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard && !DarkUi.i.isAct, 300), p.State());
		p.Frames(30);
		RainbowTreeJobTests.Touch(p, TreeMgr.i.transform);
		p.Click("TreeInfoUI/OnClickDuihuanBtn");
		// the game machines' tab of the yard page, each machine, buy
		Assert.True(p.RunUntil(() => ShopUi.IsAct, 300), p.State());
		p.Frames(5);
		for (int k = 0; k < itemIds.Length; k++)
		{
			string itemId = itemIds[k];
			if (k == 0) p.Click("ShopUi.yardSubs[1]");
			Assert.True(p.RunUntil(() => p.Find(itemId)?.activeInHierarchy == true, 100), p.State());
			p.Click(itemId);
			Assert.True(p.RunUntil(() => ConfirmUi.i != null && ConfirmUi.i.txt_title.text == ItemMgr.i[itemId].name, 100), p.State());
			p.Click("ConfirmUi/OnBuy");
			Assert.True(p.RunUntil(() => BagMgr.i.GetDataByItemId(itemId) != null, 100), p.State());
			Assert.Equal(400 - 100 * k, run.Held(() => run.Me.Gm));
		}
		p.Click("ShopUi.close");
		// the menu's furnishing bag: each machine put down in the yard, its place on the server
		var placed = new Server.Item[itemIds.Length];
		for (int k = 0; k < itemIds.Length; k++)
		{
			string itemId = itemIds[k];
			HouseMenu.TakeOut(p, 2, itemId, buy: false);
			var it = placed[k] = run.Held(() => run.Me.Bag.Find(i => i.Id == itemId));
			Assert.True(p.RunUntil(() => run.Held(() => !string.IsNullOrEmpty(it.Pos)), 100), p.State());
			Assert.Equal("0", it.Pos.Split('_')[2]);
			Assert.True(PaintMgr.i.HasTf(it.Key), p.State());
		}
		return placed;
	}

	/// <summary>The machine tapped by a finger where it shows: its game's ready panel, with the game's own rules.</summary>
	GameHost.Player Tap(Server.Item machine, string rules)
	{
		var p = run.P;
		p.Frames(30);
		TouchWalkTests.Finger(p, TouchWalkTests.Seen(PaintMgr.i.GetTf(machine.Key).collider));
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Game && SmallGameReady.i != null && SmallGameReady.i.gameObject.activeInHierarchy, 300), p.State());
		p.Frames(5);
		Assert.Contains(rules, SmallGameReady.i.m_instruction.text.Replace("\n", ""));
		return p;
	}

	/// <summary>Start, one bone on the stake, then the screen pressed to pick and to cheer; the server's settlement.</summary>
	void BetOneBone(GameHost.Player p)
	{
		p.Click("SmallGameReady/OnClickStart");
		p.Click("SmallGameIng.btnInputBone");
		Assert.True(p.RunUntil(() => SmallGameIng.i.pointer.gameObject.activeInHierarchy, 100), p.State());
		p.Frames(20);
		p.Click("SmallGameIng/screen");
		int sent = run.Server.Received.Count;
		// the game settles some seconds after the pick, the screen pressed meanwhile
		for (int k = 0; k < 2000 && !run.Server.Received.Skip(sent).Any(f => f["m"] == "game"); k++) { p.Click("SmallGameIng/screen"); p.RunUntil(() => false, 5); }
		var bet = run.Server.Received.Skip(sent).First(f => f["m"] == "game");
		Assert.Equal(("2", "1"), (bet["msg_type"], bet["bc_10"]));
		// the bone staked is lost, or won back the rate times over; the result over the rules, then back to the yard
		long rmb = run.Held(() => run.Me.Rmb);
		Assert.True(p.RunUntil(() => SmallGameReady.i.gameObject.activeInHierarchy, 300), p.State());
		Assert.Equal(rmb, DataFactory.MyUserData.rmbMoney);
		Assert.Equal(rmb == 4, SmallGameReady.i.m_instruction.text == LocalLang.Game_1_Const.GAME_OVER);
		Assert.True(rmb == 4 || rmb > 5, rmb.ToString());
		p.Click("SmallGameReady/OnClickCancle");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard && !DarkUi.i.isAct, 300), p.State());
		RainbowTreeJobTests.Indoors(p);
	}

	[Fact]
	public void TheFrisbeeGameItemPlacedAndTappedTakesABetOfBonesThatTheServerSettles()
	{
		var p = Tap(Place("41210001")[0], "飞盘");
		Assert.NotNull(FresbeeMgr.i);
		BetOneBone(p);
	}

	[Fact]
	public void AMachineMovedInTheYardStandsThereAfterARestart()
	{
		var machine = Place("41210001")[0];
		var p = run.P;
		string at = machine.Pos;
		// picked on the furnishing page and moved right with the arrow: still on the yard's floor (0) on the server
		HouseMenu.Open(p);
		try
		{
			p.Click("RMenuUi.menus[2]");
			p.Frames(5);
			p.Click(PaintMgr.i.GetTf(machine.Key).gameObject.name);
			Assert.True(p.RunUntil(() => NPaintUI.i != null && NPaintUI.i.right.activeInHierarchy, 100), p.State());
			p.Click("NPaintUI.right");
		}
		finally
		{
			HouseMenu.Close(p);
		}
		Assert.True(p.RunUntil(() => run.Held(() => machine.Pos) != at, 200), p.State());
		Assert.Equal("0", machine.Pos.Split('_')[2]);
		// after a restart it is not in the house but in the yard
		p = run.Relogin();
		Assert.False(PaintMgr.i.HasTf(machine.Key));
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard && !DarkUi.i.isAct && PaintMgr.i.HasTf(machine.Key), 300), p.State());
		RainbowTreeJobTests.Indoors(p);
	}

	[Fact]
	public void TheBigStomachGameItemPlacedAndTappedTakesABetOfBonesThatTheServerSettles()
	{
		// bought after the frisbee's, it lands apart from it
		var placed = Place("41210001", "41210002");
		// (a cabinet 40 wide and 30 deep)
		UnityEngine.Vector3 first = PaintMgr.i.GetTf(placed[0].Key).position, second = PaintMgr.i.GetTf(placed[1].Key).position;
		Assert.True(System.Math.Abs(first.x - second.x) >= 40 || System.Math.Abs(first.z - second.z) >= 30, first + " " + second);
		var p = Tap(placed[1], "吃得越多");
		Assert.Equal(GameType.ENUM_BigStomach, Global.i.m_gameType);
		BetOneBone(p);
	}
}
