using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TaskEventJobs;

[Collection("game")]
public class TaskEventJobLimitedOfferTests
{
	readonly GameRun run;

	public TaskEventJobLimitedOfferTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void ClaimingAReachedRechargeOfferGivesItsItemAndBonesOnce()
	{
		// an offer running this week: the game learns its days when it starts
		run.Server.State.ActStart = System.DateTime.Today.AddDays(-1);
		run.Server.State.ActEnd = System.DateTime.Today.AddDays(6);
		run.Start();
		var p = run.InHouse();
		run.Me.Charged = 100;
		// Claims whose key starts with 't' belong to this offer; removing them lets it be claimed
		// again.
		run.Me.Claimed.RemoveWhere(c => c[0] == 't');
		long rmb = run.Me.Rmb;
		int bag = run.Held(() => run.Me.Bag.Where(i => i.Id == "30110001").Sum(i => i.Num));
		// the activity icon the HUD shows while the offer runs: its window lists the offers of xml/timelimit_activity, then
		// what the server says was charged
		p.Frames(20);
		p.Click("UserUi.m_btnActivity");
		Assert.True(p.RunUntil(() => TimelimitActivityUI.i != null && TimelimitActivityUI.i.rechargeBones.text.Contains("100"), 60), p.State());
		// Sorted by name, so rows[0] is item0 (the 60 offer) and rows[1] is the 300 offer.
		var rows = TimelimitActivityUI.i.itemList.GetComponentsInChildren<TimelimitActivityItem>().OrderBy(r => r.name).ToArray();
		Assert.Equal(2, rows.Length);
		// 100 charged: the 60 offer can be claimed, the 300 one not
		Assert.Equal("5", rows[0].sprBtnGet.spriteName);
		Assert.Equal("6", rows[1].sprBtnGet.spriteName);
		p.Click("item1/btnGet");
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => TipDlg.i.m_content.text.Contains(ItemMgr.i["30110001"].name), 60), p.State());
		Assert.Contains("t1", run.Me.Claimed);
		Assert.Equal(bag + 1, run.Held(() => run.Me.Bag.Where(i => i.Id == "30110001").Sum(i => i.Num)));
		// The offer pays 10 bones besides its item.
		Assert.Equal(rmb + 10, run.Me.Rmb);
		Assert.Equal(run.Me.Rmb, DataFactory.MyUserData.rmbMoney);
		p.Click("TipDlg.m_btn");
		// opened again: the claimed offer stays shut
		TimelimitActivityUI.i.CloseUI();
		TimelimitActivityUI.OpenUI();
		// The award list now holds offer "1", so its row must show as shut.
		Assert.True(p.RunUntil(() => TimelimitActivityUI.i != null && TimelimitActivityMgr.i.GetAwardIdList().Contains("1"), 60), p.State());
		Assert.Equal("6", TimelimitActivityUI.i.itemList.GetComponentsInChildren<TimelimitActivityItem>().First(r => r.name == "item1").sprBtnGet.spriteName);
		p.Click("TimelimitActivityUI.btnClose");
		Assert.Null(TimelimitActivityUI.i);
		// the offer over: a new start that knows it
		run.Server.State.ActStart = run.Server.State.ActEnd = default;
		run.Start();
	}
}

[Collection("game")]
public class TaskEventJobAchieveTests
{
	readonly GameRun run;

	public TaskEventJobAchieveTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void OwningADogEarnsTheFirstPetAchievementWithItsAward()
	{
		var p = run.InHouse();
		int dogs = run.Me.Dogs.Count;
		// Reset on both sides, so the achievement can be reached again.
		run.Me.Achieves.Remove(13);
		DataFactory.GetData<AchieveData>(DataFactory.MyUserId).SetTargetVal("13", 0);
		// Bag keys taken beforehand, so the award is found as the one new key with its id, not a
		// food already there.
		var had = run.Held(() => run.Me.Bag.Select(i => i.Key).ToList());
		// the profile counts the dogs: one or two reach the first stage of "own pets"
		p.Frames(20);
		p.Click("UserUi.user");
		Assert.True(p.RunUntil(() => run.Me.Achieves.GetValueOrDefault(13) == dogs && run.Held(() => run.Me.Bag.Exists(i => i.Id == "30110001" && !had.Contains(i.Key))), 60), p.State());
		// its award in the client's bag too
		string award = run.Held(() => run.Me.Bag.First(i => i.Id == "30110001" && !had.Contains(i.Key)).Key);
		Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.Values.Any(l => l.Exists(b => b.key == award)), 60), p.State());
		Assert.True(p.RunUntil(() => p.Notice == "初级 " + LocalLang.AchieveConst.PROCESS_COMPLETE, 300), p.State() + p.Notice);
		Assert.Equal(dogs, DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("13"));
		// the achievements tab: the first stage done, the next one at the dogs of 3
		p.Frames(2);
		p.Click("SelfInfo.uiSpriteAchieve");
		// The achievement's text up to its first placeholder brace picks out its rows, one per
		// stage: three.
		var rows = SelfInfo.i.trans_grid.GetComponentsInChildren<AchieveArrItem>().Where(r => r.txt_desc.text.Contains(AchieveManager.GetAchieveProp("13").content.Split('{')[0])).ToArray();
		Assert.Equal(3, rows.Length);
		Assert.Equal(LocalLang.AchieveConst.PROCESS_COMPLETE, rows[0].txt_progress.text);
		Assert.Equal(LocalLang.AchieveConst.PROCESS_PREFIX + dogs + "/3", rows[1].txt_progress.text);
		// the info tab back, then the profile closed; opened again: nothing new to send
		p.Click("SelfInfo.uiSpriteInfo");
		Assert.True(SelfInfo.i.tfInfoParent.gameObject.activeInHierarchy && !SelfInfo.i.tfAchieveParent.gameObject.activeInHierarchy);
		// Counted before closing. Reopening with nothing changed must send no further "a" command.
		int sent = run.Server.Received.Count(c => c.GetValueOrDefault("m") == "a");
		p.Click("SelfInfo/OnClickClose");
		Assert.True(p.RunUntil(() => SelfInfo.i == null, 10), p.State());
		p.Click("UserUi.user");
		Assert.True(p.RunUntil(() => SelfInfo.i != null, 30), p.State());
		p.Frames(5);
		Assert.Equal(sent, run.Server.Received.Count(c => c.GetValueOrDefault("m") == "a"));
		p.Click("SelfInfo/OnClickClose");
	}
}

[Collection("game")]
public class TaskEventJobFamilyMgrTests
{
	readonly GameRun run;

	public TaskEventJobFamilyMgrTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void TheHeadPublishesANewFamilyDeclaration()
	{
		var p = run.InHouse();
		var clan = run.FamilyHead();
		FamilyTaskJobs.FamilyPage.Open(run, p);
		// the home page's management button, the menu's declaration entry, the edit button of the info page
		p.Click("FMainPageUI.btn_fmgr");
		Assert.True(p.RunUntil(() => FamilyMgrUI.i != null && FamilyMgrUI.i.isAct, 30), p.State());
		p.Click("FamilyMgrUI.btn_xuanyan");
		Assert.True(p.RunUntil(() => FInfoMgrUI.i != null, 30), p.State());
		p.Frames(2);
		p.Click("OnModifyXY");
		Assert.True(p.RunUntil(() => FDelcareUI.i != null && FDelcareUI.i.isAct, 30), p.State());
		p.Frames(2);
		p.Click("FDelcareUI.yx_input");
		p.Command("type Woof");
		p.Click("FDelcareUI.btn_ok");
		// The server keeps the declaration Base64-encoded.
		Assert.True(p.RunUntil(() => clan.Declaration != null && CommonUtils.Base64Decode(clan.Declaration) == "Woof", 60), p.State());
		Assert.True(p.RunUntil(() => FamilyMgr.i.self_familyInfo.f_declare == "Woof", 60), p.State());
		Assert.Equal("Woof", FInfoMgrUI.i.txtMsgXY.text);
		Assert.False(FDelcareUI.i.isAct);
		Assert.Equal(LocalLang.FAMILY_DEL_MODIFY_SUC, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		FamilyUI.i.GC();
		p.Frames(2);
	}
}

[Collection("game")]
public class TaskEventJobSignInTests
{
	readonly GameRun run;

	public TaskEventJobSignInTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void WhileTheSpringActivityRunsAStartOpensItsSignInAndADaySignedOrBonesBoughtPayTheirFirstAwards()
	{
		run.InHouse();
		var me = run.Me;
		// Ids 10001 to 10017 (17 of them) are the tutorial's tasks. Only those not yet done are
		// added, and the finally takes out exactly those.
		var tutorial = Enumerable.Range(10001, 17).Select(k => k.ToString()).Where(t => !me.TasksDone.Contains(t)).ToList();
		me.TasksDone.UnionWith(tutorial);
		me.SignDays = 0;
		me.LastSign = default;
		// "1_" claims are sign-in awards and "2_" claims are recharge awards, matching "1_1" and
		// "2_1" below.
		me.Claimed.RemoveWhere(c => c.StartsWith("1_") || c.StartsWith("2_"));
		run.Server.State.EventStart = System.DateTime.Today.AddDays(-1);
		run.Server.State.EventEnd = System.DateTime.Today.AddDays(6);
		try
		{
			// past the tutorial, a start during the activity opens its sign-in page
			var p = run.P = GameHost.Player.Setup(run.Server.Url, workFolder: System.IO.Path.GetDirectoryName(UnityEngine.Host.PrefsFile));
			Assert.True(p.RunUntil(() => p.Alert != null, 900), p.State());
			Global.i.DoChkBusi("1");
			p.Command("close");
			Assert.True(p.RunUntil(() => p.InGame && ActivityUI.i != null && ActivityUI.i.m_item_parent[0].childCount == 3, 3000), p.State());
			Assert.True(p.RunUntil(() => ActivityUI.i.m_lbl_register.text == LocalLang.ACTIVITY.BTN_REGISTER, 60), p.State());
			// signed today: one day, and the first award (one day) can be received
			p.Click("ActivityUI.m_btn_register");
			Assert.True(p.RunUntil(() => me.SignDays == 1 && ActivityUI.i.m_lbl_register.text == LocalLang.ACTIVITY.BTN_HAVE_REGISTER, 60), p.State());
			var rows = ActivityUI.i.m_item_parent[0].GetComponentsInChildren<ActivityItemUI>().OrderBy(r => r.AwardID).ToArray();
			// A receive button can be used while its collider is enabled.
			Assert.True(rows[0].m_btn_receive.GetComponent<UnityEngine.BoxCollider>().enabled);
			Assert.False(rows[1].m_btn_receive.GetComponent<UnityEngine.BoxCollider>().enabled);
			var had = run.Held(() => me.Bag.Select(i => i.Key).ToList());
			p.Click("item_0/Btn_receive");
			Assert.True(p.RunUntil(() => me.Claimed.Contains("1_1"), 60), p.State());
			var got = run.Held(() => me.Bag.Where(i => !had.Contains(i.Key)).ToList());
			// The one-day award is two foods, each its own bag entry.
			Assert.Equal(new[] { "30110001", "30110001" }, got.Select(i => i.Id));
			Assert.True(p.RunUntil(() => got.All(i => BagMgr.i.itemTypeList.Values.Any(l => l.Exists(b => b.key == i.Key))), 60), p.State());
			// Once received, the button can no longer be used.
			Assert.False(rows[0].m_btn_receive.GetComponent<UnityEngine.BoxCollider>().enabled);
			// the recharge tab: 60 bones bought this week reach its first award
			me.Charged = 60;
			p.Click("ActivityUI.m_btn_rch");
			Assert.True(p.RunUntil(() => ActivityUI.i.m_item_parent[1].childCount == 2 && ActivityUI.i.txtRechargeBones.text.Contains("【60】"), 60), p.State());
			var offers = ActivityUI.i.m_item_parent[1].GetComponentsInChildren<ActivityRechargeItemUI>().OrderBy(r => r.AwardID).ToArray();
			Assert.True(offers[0].m_btn_receive.GetComponent<UnityEngine.BoxCollider>().enabled);
			Assert.False(offers[1].m_btn_receive.GetComponent<UnityEngine.BoxCollider>().enabled);
			had = run.Held(() => me.Bag.Select(i => i.Key).ToList());
			p.Click("item_0/Btn_receive");
			Assert.True(p.RunUntil(() => me.Claimed.Contains("2_1"), 60), p.State());
			got = run.Held(() => me.Bag.Where(i => !had.Contains(i.Key)).ToList());
			Assert.Equal(new[] { "30110001" }, got.Select(i => i.Id));
			Assert.True(p.RunUntil(() => got.All(i => BagMgr.i.itemTypeList.Values.Any(l => l.Exists(b => b.key == i.Key))), 60), p.State());
			p.Click("ActivityUI.m_btn_close");
			Assert.True(ActivityUI.i == null);
		}
		finally
		{
			// Restarted after the restore, so the next tests begin with no event running.
			me.TasksDone.ExceptWith(tutorial);
			run.Server.State.EventStart = run.Server.State.EventEnd = default;
			run.Start();
		}
	}
}

[Collection("game")]
public class TaskEventJobChristmasTreeTests
{
	readonly GameRun run;

	public TaskEventJobChristmasTreeTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void AChristmasTreePlacedInTheRoomAndShakenDropsCandies()
	{
		run.InHouse();
		// a tree (the candy exchange's reward) standing in the room: built at the next start
		var tree = run.Held(() => run.Me.Give("40430002"));
		// A three-part position means the item stands in a room; the chair check in the tutorial
		// test relies on the same rule.
		tree.Pos = "0_0_1";
		var p = run.P = GameHost.Player.Setup(run.Server.Url, workFolder: System.IO.Path.GetDirectoryName(UnityEngine.Host.PrefsFile));
		Assert.True(p.RunUntil(() => p.Alert != null, 900), p.State());
		Global.i.DoChkBusi("1");
		p.Command("close");
		Assert.True(p.RunUntil(() => p.InGame && PaintMgr.i.HasTf(tree.Key), 3000), p.State());
		// The reward window may or may not open at start. It is waited for briefly and closed if
		// it does.
		if (p.RunUntil(() => RwdUI.IsOpen, 30)) p.Click("RwdUI.guiClose");
		// a tap on the tree shows its shake button; a shake costs three power and gives candies
		DataFactory.MyUserData.power = 10;
		int candies = run.Me.Candies;
		UnityEngine.Transform tf = PaintMgr.i.GetTf(tree.Key);
		var shake = tf.FindChild("ChristmasUI").GetComponent<ChristmasTree>().btnShake;
		// The shake button stays hidden until the tree is tapped.
		Assert.False(shake.activeInHierarchy);
		// (the view dragged along to the tree first)
		var box = tf.GetComponentInChildren<UnityEngine.Collider>();
		TouchWalkTests.ViewTo(p, box.bounds.center);
		TouchWalkTests.Finger(p, TouchWalkTests.Seen(box));
		Assert.True(shake.activeInHierarchy);
		TouchWalkTests.Finger(p, TouchWalkTests.Seen(shake.collider));
		Assert.True(p.RunUntil(() => run.Me.Candies > candies, 60), p.State());
		Assert.Equal(7, DataFactory.MyUserData.power);
		// the client learns the new count with the reply, and the candies drop in the room
		Assert.True(p.RunUntil(() => ChildrenActivityMgr.i.candyNum == run.Me.Candies, 60), p.State() + ChildrenActivityMgr.i.candyNum);
		Assert.True(p.RunUntil(() => UnityEngine.Object.FindObjectOfType(typeof(Sweet)) != null, 60), p.State());
	}
}

[Collection("game")]
public class TaskEventJobTaskListTests
{
	readonly GameRun run;

	public TaskEventJobTaskListTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void ANewPlayersWelcomePaysAndTheTaskButtonListsTheNextStepWithItsReward()
	{
		run.Start();
		var p = run.InHouse();
		// the welcome done, its reward on the server and the client
		Assert.Contains(TaskManager.TASK_ID_WELCOM, run.Me.TasksDone);
		Assert.Equal(run.Me.Gm, DataFactory.MyUserData.gameMoney);
		// the task button: the list holds the tutorial's next step, calling the dog
		p.Click("FixUi.m_taskGUI");
		Assert.True(p.RunUntil(() => TaskUI.i != null && TaskUI.i.m_itemParent.childCount == 1, 60), p.State());
		var call = TaskManager.GetTask(TaskManager.TASK_ID_CALL);
		var row = TaskUI.i.m_itemParent.GetComponentInChildren<TaskItem>();
		Assert.Equal(call.name, row.m_txtTitle.text);
		// the row opens the task's page: its text and its reward
		p.Click(TaskUI.i.m_itemParent.GetChild(0).gameObject.name);
		Assert.Equal(call.name, TaskInfo.i.m_txtTitle.text);
		Assert.Equal(call.money.ToString(), TaskInfo.i.m_txtCoin.text);
		Assert.Equal(call.exp.ToString(), TaskInfo.i.m_txtExp.text);
		p.Click("TaskInfo/OnClickExit");
		Assert.True(p.RunUntil(() => TaskUI.i == null, 10), p.State());
		// the guide frames where to call the dog (xml/lang/task's shade_pos), its arrow pointing down there
		Assert.True(TaskGuidUi.i.gameObject.activeInHierarchy);
		// The frame at (0, -100, 1) is the calling step's shade position.
		Assert.Equal(new UnityEngine.Vector3(0, -100, 1), TaskGuidUi.i.transform.localPosition);
		Assert.True(TaskGuidUi.i.Arrows[TaskManager.ARROW_DOWN].gameObject.activeSelf);
	}
}

[Collection("game")]
public class TaskEventJobChildrenDayTests
{
	readonly GameRun run;

	public TaskEventJobChildrenDayTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void OnChildrensDayAStartOpensTheEventAndSigningInGivesTenCandies()
	{
		run.InHouse();
		var me = run.Me;
		var tutorial = Enumerable.Range(10001, 17).Select(k => k.ToString()).Where(t => !me.TasksDone.Contains(t)).ToList();
		me.TasksDone.UnionWith(tutorial);
		me.CandySign = default;
		me.Candies = 0;
		// With 25 points, the 20-point good can be claimed and the 30-point one cannot.
		me.CandyPoints = 25;
		run.Server.State.EventStart = System.DateTime.Today.AddDays(-1);
		run.Server.State.EventEnd = System.DateTime.Today.AddDays(6);
		run.Server.State.ChildrenDay = true;
		try
		{
			// past the tutorial, a start during the event opens its window
			var p = run.P = GameHost.Player.Setup(run.Server.Url, workFolder: System.IO.Path.GetDirectoryName(UnityEngine.Host.PrefsFile));
			Assert.True(p.RunUntil(() => p.Alert != null, 900), p.State());
			Global.i.DoChkBusi("1");
			p.Command("close");
			Assert.True(p.RunUntil(() => p.InGame && ChildrenActivityUI.i != null, 3000), p.State());
			// The spring activity's window does not open while the children's day event runs.
			Assert.True(ActivityUI.i == null);
			p.Frames(2);
			// the sign-in tab, then its sign button: ten candies, the day flagged
			int candies = me.Candies;
			p.Click("ChildrenActivityUI.tabQianDao");
			Assert.True(p.RunUntil(() => ChildrenActivityUI.i.btnQianDao.GetComponent<UnityEngine.BoxCollider>().enabled, 60), p.State());
			p.Click("ChildrenActivityUI.btnQianDao");
			Assert.True(p.RunUntil(() => me.CandyDays > 0 && ChildrenActivityMgr.i.candyNum == me.Candies, 60), p.State());
			Assert.Equal(candies + 10, me.Candies);
			Assert.Equal(me.CandyDays, ChildrenActivityMgr.i.registerDays);
			Assert.True(ChildrenActivityUI.i.panelQianDao.FindChild("items/item01/flag").gameObject.activeSelf);
			// the exchange tab shows the candies the client counts and the goods' prices; the first good, confirmed, takes ten
			p.Click("ChildrenActivityUI.tabDuiHuan");
			Assert.Equal(me.Candies.ToString(), ChildrenActivityUI.i.num_tangguo.text);
			// The first good costs 10, all the candies the sign-in just gave, so afterwards the
			// count is 0.
			Assert.Equal("10", ChildrenActivityUI.i.duihuanMeshes[0].text);
			// its help: the candy help's text in place of the goods' prices, and its close shows them again
			p.Click("ChildrenActivityUI.btnDuiHuanHelp");
			Assert.True(ChildrenActivityUI.i.panelHelp.gameObject.activeSelf);
			Assert.StartsWith(LangMgr.GetMsgContent("CHILDREN_CANDY_HELP").Split('{')[0], ChildrenActivityUI.i.text_helpContent.text);
			Assert.False(ChildrenActivityUI.i.duihuanMeshes[0].gameObject.activeSelf);
			p.Click("panelHelp/OnCloseHelp");
			Assert.False(ChildrenActivityUI.i.panelHelp.gameObject.activeSelf);
			Assert.True(ChildrenActivityUI.i.duihuanMeshes[0].gameObject.activeSelf && ChildrenActivityUI.i.num_tangguo.gameObject.activeSelf);
			p.Click("ChildrenActivityUI.duihuan1");
			p.Click("ChildrenActivityUI.tipsOk");
			Assert.True(p.RunUntil(() => ChildrenActivityUI.i.panelJoy.gameObject.activeSelf, 60), p.State());
			var tree = me.Bag.Last();
			Assert.Equal(("40430002", 0, "0"), (tree.Id, me.Candies, ChildrenActivityUI.i.num_tangguo.text));
			Assert.NotNull(BagMgr.i[tree.Key]);
			Assert.Equal(LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_DUIHUAN, ChildrenActivityUI.i.text_joyContent.text);
			p.Click("ChildrenActivityUI.btnJoyOk");
			// short of candies, the good's confirm only says so
			Assert.True(ChildrenActivityUI.i.duihuan1.GetComponent<UnityEngine.BoxCollider>().enabled);
			p.Click("ChildrenActivityUI.duihuan1");
			Assert.Equal(LocalLang.CHILDREN_ACTIVITY.TIPS_CANNOT_DUIHUAN, ChildrenActivityUI.i.text_content.text);
			p.Click("ChildrenActivityUI.tipsOk");
			Assert.False(ChildrenActivityUI.i.panelRecharge.gameObject.activeSelf);
			// the points tab: thirty points are out of reach of 25, twenty claim two bags of food
			p.Click("ChildrenActivityUI.tabJiFen");
			Assert.True(p.RunUntil(() => ChildrenActivityUI.i.num_jifen.text == "25", 60), p.State());
			p.Click("ChildrenActivityUI.jifen3");
			Assert.False(ChildrenActivityUI.i.btnJiFen.GetComponent<UnityEngine.BoxCollider>().enabled);
			p.Click("ChildrenActivityUI.btnJiFenCancel");
			p.Click("ChildrenActivityUI.jifen2");
			Assert.Equal("2", ChildrenActivityUI.i.jifenItems[0].FindChild("num").GetComponent<UnityEngine.TextMesh>().text);
			Assert.True(ChildrenActivityUI.i.btnJiFen.GetComponent<UnityEngine.BoxCollider>().enabled);
			p.Click("ChildrenActivityUI.btnJiFen");
			// 25 points less 20 leaves 5.
			Assert.True(p.RunUntil(() => ChildrenActivityUI.i.num_jifen.text == "5", 60), p.State());
			var food = me.Bag.Last();
			Assert.Equal(("30110001", 2, 5), (food.Id, food.Num, me.CandyPoints));
			Assert.Equal(2, BagMgr.i[food.Key].num);
			p.Click("ChildrenActivityUI.btnJoyOk");
			p.Click("ChildrenActivityUI.tabClose");
			Assert.True(ChildrenActivityUI.i == null);
		}
		finally
		{
			me.TasksDone.ExceptWith(tutorial);
			run.Server.State.EventStart = run.Server.State.EventEnd = default;
			run.Server.State.ChildrenDay = false;
			run.Start();
		}
	}
}

[Collection("game")]
public class TaskEventJobTutorialTests
{
	readonly GameRun run;

	public TaskEventJobTutorialTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>The step done on the server, paid on the client, and its award closed.</summary>
	void Done(GameHost.Player p, string id)
	{
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.TasksDone.Contains(id)), 1500), id + " " + TaskManager.currentTaskId + " " + p.State());
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Gm) == DataFactory.MyUserData.gameMoney, 300), id + " " + run.Me.Gm + " " + DataFactory.MyUserData.gameMoney);
		Assert.True(p.RunUntil(() => p.Find("TaskComUI.btnClose")?.activeInHierarchy == true, 300), id + " " + p.State());
		p.Click("TaskComUI.btnClose");
		// its stars flown (they cover what is under them)
		Assert.True(p.RunUntil(GameRun.StarsFlown, 300), p.State());
	}

	/// <summary>A finger on the ball where it shows.</summary>
	static void TapBall(GameHost.Player p, Ball ball) => TouchWalkTests.Finger(p, Global.i.actCamera.camera.WorldToScreenPoint(ball.transform.position));

	/// <summary>Food or water bought and put down from the menu's bag.</summary>
	static void PutDown(GameHost.Player p, string item, System.Action opened = null)
	{
		// (the award's window gone)
		p.Frames(30);
		HouseMenu.Open(p);
		opened?.Invoke();
		// Kind 0 may hold no list yet; in that case none of the item is held.
		int had = BagMgr.i.itemTypeList.TryGetValue(0, out var held) ? held.Count(b => b.sId == item) : 0;
		HouseMenu.Buy(p, item);
		// the one bought in the bag, the newest of its kind there
		Assert.True(p.RunUntil(() => BagMgr.i.itemTypeList.TryGetValue(0, out var now) && now.Count(b => b.sId == item) > had, 200), p.State());
		HouseMenu.DragOut(p, HouseMenu.BagCell(p, item));
		p.Frames(5);
		// An alert may follow putting the item down. It is closed if it shows.
		if (p.Alert != null) p.Command("ok");
		HouseMenu.Close(p);
	}

	[Fact]
	public void ANewPlayerCallsTouchesFeedsAndWatersTheDogPutsAwayTheBowlAndHeadsABallAsTheTutorialGuides()
	{
		// a new guest, out of the dog's sleeping hours: the welcome closed with its OK
		var night = (Constants.sleepStartHour, Constants.sleepEndHour);
		(Constants.sleepStartHour, Constants.sleepEndHour) = (0, 0);
		// (the device's guest, a player again at each start: the day's 每日喂食 not yet done, its dog hungry as a new one is)
		run.Held(() =>
		{
			// Null when the device has no guest yet; then nothing is changed.
			var guest = run.Server.State.Guest(UnityEngine.SystemInfo.deviceUniqueIdentifier);
			guest?.DailyDone.Remove("90001");
			if (guest != null) guest.Dogs[0].Hunger = 70;
			return guest;
		});
		run.Start();
		var p = run.InHouse(dailiesDone: false);
		var me = run.Me;
		Assert.Contains(TaskManager.TASK_ID_WELCOM, me.TasksDone);
		var had = me.TasksDone.ToList();
		try
		{
			// logged in again mid-tutorial: the guide stays, and the calling step shows its shade
			int ex = UnityEngine.Host.Exceptions.Count;
			p = run.Relogin();
			Assert.True(p.RunUntil(() => GuideUI.i != null && TaskManager.IsOnGuide, 600), p.State());
			Assert.True(p.RunUntil(() => TaskGuidUi.i.gameObject.activeSelf, 600), p.State());
			var dog = DogMgr.i.iDog;
			// calling: a double tap on the floor, the dog comes
			p.Frames(20);
			var floor = TouchWalkTests.Floor();
			TouchWalkTests.Finger(p, floor);
			TouchWalkTests.Finger(p, floor);
			Done(p, TaskManager.TASK_ID_CALL);
			TouchWalkTests.NoExceptionSince(ex, "TaskManager", "GuideUI");
			// touching: a finger held on its head where it shows, the guide framing the dog (xml/lang/task's shade_pos)
			p.Frames(20);
			InfoUi.Unact();
			Assert.True(p.RunUntil(() => TaskGuidUi.i.transform.localPosition == new UnityEngine.Vector3(0, -60, 1), 600), p.State());
			TouchWalkTests.Finger(p, TouchWalkTests.Seen(dog), 30);
			Done(p, TaskManager.TASK_ID_TOUCH);
			// feeding and watering: bought and put down, eaten and drunk; the guide frames the menu's button, then, the menu
			// open, the floor where the food goes
			me.Dogs[0].Hunger = DataFactory.MyGameData.Hunger = 70;
			me.Dogs[0].Water = DataFactory.MyGameData.Water = 70;
			me.Gm = DataFactory.MyUserData.gameMoney = 30;
			// the day's 每日喂食 offered, as the server's dc names it, and not yet done
			Assert.True(TaskManager.HasTask("90001") && !me.DailyDone.ContainsKey("90001"));
			Assert.Equal("今天把狗狗喂饱一次。", TaskManager.GetTaskContent("90001"));
			// (read once the exp collected from the strokes, sent some seconds after, is on the server as on the client)
			Assert.True(p.RunUntil(() => MoneyManager.cltExpDict.Values.All(v => v == 0) && run.Held(() => me.Exp) == DataFactory.MyUserData.allExp, 3000), run.Me.Exp + " " + DataFactory.MyUserData.allExp);
			int exp = run.Held(() => me.Exp);
			// The guide first frames the menu's button with the arrow up; with the menu open it
			// moves to (0, -100, 1) with the arrow down.
			Assert.True(p.RunUntil(() => TaskGuidUi.i.transform.localPosition == new UnityEngine.Vector3(416, -288, 1), 600), p.State());
			Assert.True(TaskGuidUi.i.Arrows[TaskManager.ARROW_UP].gameObject.activeSelf);
			PutDown(p, "30110001", () =>
			{
				Assert.Equal(new UnityEngine.Vector3(0, -100, 1), TaskGuidUi.i.transform.localPosition);
				Assert.True(TaskGuidUi.i.Arrows[TaskManager.ARROW_DOWN].gameObject.activeSelf);
			});
			// the feeding does the day's 每日喂食 too, handed in with the step: as the first award closes, the notice of the day's
			// daily tasks all done, whose extra gold the server pays as the client adds it, and the extra exp it tells of, with
			// the 每日喂食's own 5; then the other award
			Assert.True(p.RunUntil(() => run.Held(() => me.DailyDone.ContainsKey("90001")), 1500), p.State());
			// Example: exp 200 with a TASK_EXT_EXP of 10 must end at 215.
			Assert.Equal(exp + 5 + Constants.TASK_EXT_EXP, run.Held(() => me.Exp));
			Assert.True(p.RunUntil(() => p.Find("TaskComUI.btnClose")?.activeInHierarchy == true, 300), p.State());
			p.Click("TaskComUI.btnClose");
			Assert.True(p.RunUntil(() => p.Alert != null, 300), p.State());
			Assert.Contains("每日任务都完成了！获得" + Constants.TASK_EXT_EXP + "经验和" + Constants.TASK_EXT_MONEY + "金币", p.Alert.Replace("\n", ""));
			p.Command("ok");
			Done(p, TaskManager.TASK_ID_FOOD);
			PutDown(p, "30210001");
			Done(p, TaskManager.TASK_ID_WATER);
			// the empty water bowl dragged onto the menu's box
			var pot = (WaterPot)UnityEngine.Object.FindObjectOfType(typeof(WaterPot));
			TouchWalkTests.Finger(p, TouchWalkTests.Seen(pot.collider), 10, p.Find("RMenuUi.boxC").GetComponent<UnityEngine.GUITexture>().GetScreenRect().center);
			Done(p, TaskManager.TASK_ID_BACK_WATER);
			// a game of headers: a ball put down, a double tap on it drops it on the dog's head, which heads it away; it stops
			// in the air for a tap that sends it back, is headed again and falls
			me.Gm = DataFactory.MyUserData.gameMoney = 100;
			PutDown(p, "20100001");
			var ball = (Ball)UnityEngine.Object.FindObjectOfType(typeof(Ball));
			// the guide's step on (its hint for the double tap), as the player waits for it
			Assert.True(p.RunUntil(() => TaskManager.IsCurrentTask(TaskManager.TASK_ID_BALL), 300), p.State());
			TapBall(p, ball);
			TapBall(p, ball);
			Assert.True(Ball.playBall, p.State());
			// Gravity switched off marks the ball held still in the air.
			Assert.True(p.RunUntil(() => !ball.rigidbody.useGravity, 300), ball.transform.position + " " + p.State());
			TapBall(p, ball);
			Done(p, TaskManager.TASK_ID_BALL);
			// three headers in a game with a new ball (the first is used up; the bag still lists it, as the client tells the
			// server of no use in a game of one header): a double tap on it, then a tap each time the dog has headed it away
			Assert.Contains("皮球用完了", p.Alert);
			p.Command("ok");
			me.Gm = DataFactory.MyUserData.gameMoney = 100;
			PutDown(p, "20100001");
			ball = (Ball)UnityEngine.Object.FindObjectOfType(typeof(Ball));
			// The second ball's key, checked after the game to be gone from the server's bag.
			string worn = ball.targetData.key;
			// Joy set to 100 on both sides, so 925 can see it rise past 100.
			DataFactory.MyGameData.Joyful = 100;
			run.Held(() => me.Dogs[0].Joy = 100);
			TapBall(p, ball);
			TapBall(p, ball);
			Assert.True(Ball.playBall, p.State());
			for (int k = 0; k < 3; k++)
			{
				// A negative x velocity is taken as the ball headed away. It is tapped back 10
				// frames later.
				Assert.True(p.RunUntil(() => ball.rigidbody.velocity.x < 0, 300), k + " " + ball.transform.position + " " + p.State());
				p.Frames(10);
				TapBall(p, ball);
			}
			Done(p, TaskManager.TASK_ID_BALL_N);
			// the ball worn out by the game is gone from the server's bag too
			Assert.True(p.RunUntil(() => run.Held(() => !me.Bag.Exists(i => i.Key == worn)), 600), worn + " " + p.State());
			// the dog is gladder, past a hundred (its joy's top is the client's table's), on the client and on the server
			Assert.True(DataFactory.MyGameData.Joyful > 100, DataFactory.MyGameData.Joyful.ToString());
			Assert.Equal(DataFactory.MyGameData.Joyful, run.Held(() => me.Dogs[0].Joy));
			// after a new start the client shows the exp the server paid
			run.Relogin();
			Assert.Equal(run.Held(() => me.Exp), DataFactory.MyUserData.allExp);
		}
		finally
		{
			// the next tests find the player at the calling step again
			(Constants.sleepStartHour, Constants.sleepEndHour) = night;
			// Only the tasks this test added are removed.
			me.TasksDone.RemoveWhere(t => !had.Contains(t));
			run.Start();
		}
	}

	[Fact]
	public void PastTheBallGameThePlayerBuysBathesDressesSettlesTrainsStrollsAndVisitsToTheTutorialsEnd()
	{
		run.Start();
		run.InHouse();
		var me = run.Me;
		var had = me.TasksDone.ToList();
		var bag = run.Held(() => me.Bag.Select(i => i.Key).ToList());
		var (exp, level, dogExp, dogLevel) = (me.Exp, me.Level, me.Dogs[0].Exp, me.Dogs[0].Level);
		// the steps through the ball game done: a new start, out of the dog's sleeping hours
		me.TasksDone.UnionWith(Enumerable.Range(10001, 8).Select(k => k.ToString()));
		var night = (Constants.sleepStartHour, Constants.sleepEndHour);
		(Constants.sleepStartHour, Constants.sleepEndHour) = (0, 0);
		try
		{
			var p = run.Relogin();
			Assert.True(p.RunUntil(() => TaskManager.IsCurrentTask(TaskManager.TASK_ID_BUY_YUYE), 300), p.State());
			me.Gm = DataFactory.MyUserData.gameMoney = 100;
			// buying in the shop
			p.Frames(30);
			HouseMenu.Open(p);
			HouseMenu.Buy(p, "30310001");
			HouseMenu.Close(p);
			Done(p, TaskManager.TASK_ID_BUY_YUYE);
			// bathing: the shower gel taken out of the bag and rubbed on the dog till it is clean
			var dog = DogMgr.i.iDog;
			DogMgr.i.DogStand(dog);
			// Cleanliness 60 below full, so there is dirt for the gel to wash off.
			DataFactory.MyGameData.Clean = DataFactory.MyGameData.MaxClean - 60;
			p.Frames(30);
			HouseMenu.Open(p);
			var cell = HouseMenu.BagCell(p, "30310001");
			UnityEngine.Vector2 on = Global.i.actCamera.camera.WorldToScreenPoint(dog.Find(PartConstants.PATH_FUBU).collider.bounds.center);
			var mouse = UnityEngine.Input.mousePosition;
			UnityEngine.Host.SetMouse(on, true);
			UICamera.Notify(cell, "OnPress", true);
			// At most 600 drags of 40 pixels, one per frame, stopping once the server records the
			// wash.
			for (int k = 0; k < 600 && !run.Held(() => me.TasksDone.Contains(TaskManager.TASK_ID_WASH)); k++)
			{
				UICamera.Notify(cell, "OnDrag", new UnityEngine.Vector2(0, 40));
				p.Frames(1);
			}
			// The press is released and the mouse put back where it was.
			UICamera.Notify(cell, "OnPress", false);
			UnityEngine.Host.SetMouse(mouse, false);
			HouseMenu.Close(p);
			Done(p, TaskManager.TASK_ID_WASH);
			// dressing: a hat bought on the menu's dress page and put on from the bag; the guide ends there
			p.Frames(30);
			HouseMenu.TakeOut(p, 1, "10200001");
			Done(p, TaskManager.TASK_ID_DRESS);
			Assert.False(TaskManager.IsOnGuide);
			// settling: the chair's coin icon opens the settle window, whose first settle starts
			p.Frames(30);
			me.Gm = DataFactory.MyUserData.gameMoney = 200;
			// A placed chair (three-part position) is needed; one is placed only if none stands
			// yet.
			if (!run.Held(() => me.Bag.Exists(i => i.Id == "40200001" && i.Pos.Split('_').Length == 3))) HouseMenu.PlaceChair(p);
			string chair = null;
			// The chair is ready once its money type is at start.
			Assert.True(p.RunUntil(() => (chair = run.Held(() => me.Bag.Find(i => i.Id == "40200001" && i.Pos.Split('_').Length == 3)?.Key)) != null
				&& MoneyManager.Instance.GetMoneyNowType(chair) == MoneyOpt.MONEY_TYPE_START, 300), p.State());
			me.Power = DataFactory.MyUserData.power = 50;
			HouseJobCoinTests.Icon(p, chair);
			Assert.True(p.RunUntil(() => SettleUi.i != null && SettleUi.i.IsAct, 100), p.State());
			p.Frames(2);
			p.Click("SettleUi.items[0]");
			Done(p, TaskManager.TASK_ID_SETTLE_START);
			// buying again
			me.Gm = DataFactory.MyUserData.gameMoney = 100;
			p.Frames(30);
			HouseMenu.Open(p);
			HouseMenu.Buy(p, "30110001");
			HouseMenu.Close(p);
			Done(p, TaskManager.TASK_ID_BUY);
			// training: the view dragged back to the dog (it went along to the chair), a tap on its head, the dog shakes it
			p.Frames(20);
			InfoUi.Unact();
			// (the view following the dog till its head shows, as it may walk on meanwhile)
			UnityEngine.Vector2 head = default;
			// The view is moved on each of up to 10 tries until the head's collider shows; head
			// then holds its screen point.
			Assert.True(p.RunUntil(() => { TouchWalkTests.ViewTo(p, dog.position); return TouchWalkTests.Shows(dog.Find(PartConstants.PATH_HEAD).collider, out head); }, 10), DataFactory.GetData<CmdData>(dog.name).NowState + " " + p.State());
			TouchWalkTests.Finger(p, head);
			Done(p, TaskManager.TASK_ID_TRAIN);
			// strolling: to the park; visiting: a neighbour's card there, his house; the guide's end follows and pays
			var nb = ParkJobStreet.Neighbour(run);
			InfoUi.Unact();
			p.Frames(30);
			// (a tap while the house is busy does nothing: the player taps again)
			bool park = false;
			// Up to three taps to reach the park.
			for (int tap = 0; tap < 3 && !park; tap++)
			{
				// (the menu's shop still open takes the HUD's taps: the menu folded first)
				if (CatShopUI.IsOpen) HouseMenu.Close(p);
				p.Click("FixUi.park");
				park = p.RunUntil(() => Global.i.loc == Locale.Park && Park.i != null && NbInfo.i != null, 300);
			}
			Assert.True(park, p.State());
			Done(p, TaskManager.TASK_ID_STROLL);
			p.Click(nb.Plate.ToString());
			p.Click("NbInfo.visit");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Room && !Global.i.IsMyRoom && !DarkUi.i.isAct, 600), p.State());
			Done(p, TaskManager.TASK_ID_VISIT);
			Done(p, TaskManager.TASK_ID_GUIDE_END);
			ParkJobStreet.Home(run, p);
			// No task id starting with "100" is left, so the tutorial is over.
			Assert.Equal(0, TaskManager.GetTaskList().Keys.Count(k => k.StartsWith("100")));
		}
		finally
		{
			(Constants.sleepStartHour, Constants.sleepEndHour) = night;
			// the dog off the chair (its settle over) and undressed, what was bought gone, for the next tests
			run.Held(() => me.Bag.RemoveAll(i => i.Id == "40200001" && i.SettleType > 0 || !bag.Contains(i.Key)));
			// and the levels the steps' awards raised as they were
			(me.Exp, me.Level, me.Dogs[0].Exp, me.Dogs[0].Level) = (exp, level, dogExp, dogLevel);
			me.TasksDone.RemoveWhere(t => !had.Contains(t));
			run.Start();
		}
	}
}
