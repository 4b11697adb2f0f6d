using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace FamilyTaskJobs;

[Collection("game")]
public class RewardJobTests
{
	readonly GameRun run;

	public RewardJobTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void DailyRewardBoxGivesTheDrawnRewardOnce()
	{
		run.InHouse();
		// past the tutorial, a start with a draw left shows the daily reward by itself
		var tutorial = Enumerable.Range(10001, 17).Select(k => k.ToString()).Where(t => !run.Me.TasksDone.Contains(t)).ToList();
		run.Me.TasksDone.UnionWith(tutorial);
		// One draw left: the box click uses it up, so the server and the client both read 0
		// afterwards.
		run.Me.RwdTimes = 1;
		// The saved prefs' folder is reused, so this start logs back in as the same player whose
		// tasks and draws were just set.
		var p = run.P = GameHost.Player.Setup(run.Server.Url, workFolder: System.IO.Path.GetDirectoryName(UnityEngine.Host.PrefsFile));
		Assert.True(p.RunUntil(() => p.Alert != null, 900), p.State());
		// Answers the permission check, as InHouse does, before its alert is closed.
		Global.i.DoChkBusi("1");
		p.Command("close");
		Assert.True(p.RunUntil(() => p.InGame && RwdUI.IsOpen, 3000), p.State());
		Assert.False(TaskManager.IsOnGuide);
		long gm = run.Me.Gm;
		int items = run.Held(() => run.Me.Bag.Sum(i => i.Num));
		p.Click("RwdUI.guiItemBoxArr[4]");
		// the reply opens the box
		Assert.True(p.RunUntil(() => !p.Find("RwdUI.guiItemBoxArr[4]").activeInHierarchy, 90), p.State());
		// The draw gives either coins or an item, so a rise in either one passes.
		Assert.True(run.Me.Gm > gm || run.Held(() => run.Me.Bag.Sum(i => i.Num)) > items);
		Assert.Equal(0, run.Me.RwdTimes);
		// a money reward: the client shows the server's sum
		if (run.Me.Gm > gm) Assert.Equal(run.Me.Gm, DataFactory.MyUserData.gameMoney);
		Assert.Equal(0, DataFactory.MyUserData.rwdTimes);
		// a second later the other boxes open to show what they held: none is left to click
		p.Frames(40);
		Assert.False(p.Find("RwdUI.guiItemBoxArr[5]").activeInHierarchy);
		p.Click("RwdUI.guiClose");
		Assert.False(RwdUI.IsOpen);
		// Only the ids this test added are removed: those from 10001 to 10017 that were not done
		// before it.
		run.Me.TasksDone.ExceptWith(tutorial);
		// the next test on a new start
		run.Start();
	}

	[Fact]
	public void LuckyWheelSpinCostsSixtyBonesAndGivesTheItemItStopsOn()
	{
		var p = run.InHouse();
		// 100 bones less the spin's 60 leaves 40, which is under the cost of a second spin.
		run.Me.Rmb = DataFactory.MyUserData.rmbMoney = 100;
		// With no bound bones, the whole cost comes off the plain count.
		run.Me.BindRmb = DataFactory.MyUserData.bindRMB = 0;
		// what the wheel's button of the park menu calls
		NActivity.OpenUI();
		Assert.True(p.RunUntil(() => NActivity.i != null && NActivity.i.itemArray.All(c => c.GetItemId() != ""), 90), p.State());
		int bag = run.Held(() => run.Me.Bag.Sum(i => i.Num));
		p.Click("NActivity.m_btn_start");
		Assert.Contains("60", TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		// the notice of the item it stops on (over the tutorial's)
		Assert.True(p.RunUntil(() => p.Notice != null && ItemMgr.i[NActivityMgr.i.GetFinalItemId()] != null && p.Notice.Contains(ItemMgr.i[NActivityMgr.i.GetFinalItemId()].name), 600), p.State());
		string won = NActivityMgr.i.GetFinalItemId();
		Assert.Equal(40, run.Me.Rmb);
		Assert.Equal(40, DataFactory.MyUserData.rmbMoney);
		Assert.Equal(bag + 1, run.Held(() => run.Me.Bag.Sum(i => i.Num)));
		Assert.True(run.Me.Bag.Exists(i => i.Id == won));
		// forty bones left: the alert, and no spin sent
		int sent = run.Server.Received.Count(c => c.GetValueOrDefault("m") == "loty");
		p.Click("NActivity.m_btn_start");
		Assert.Contains(LocalLang.TreeConst.BONE_NOT_ENOUGH, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		Assert.Equal(sent, run.Server.Received.Count(c => c.GetValueOrDefault("m") == "loty"));
		p.Click("NActivity.m_btn_close");
	}
}

[Collection("game")]
public class FamilyJobTests
{
	readonly GameRun run;

	public FamilyJobTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void CreatingAFamilyPaysAndMakesThePlayerItsHead()
	{
		var p = run.PastTutorial();
		// The player starts with no family, on the server or on the client.
		run.Server.State.ClanOf(run.Me)?.Members.Remove(run.Me.Id);
		DataFactory.MyUserData.family_id = DataFactory.MyUserData.family_post = 0;
		FamilyUI.LogouGC();
		// what the friends window's family button opens
		FamilyHomePageUI.OpenUI();
		Assert.True(p.RunUntil(() => HomePageUI.i != null && CreateFamilyUI.i != null, 60), p.State());
		p.Frames(2);
		p.Click("HomePageUI.t_create");
		p.Click("CreateFamilyUI.yx_inputName");
		p.Command("type Barkers");
		// below level 35: the alert, and nothing sent
		DataFactory.MyUserData.level = 1;
		p.Click("CreateFamilyUI.t_createButton");
		Assert.Contains(string.Format(LocalLang.FAMILY_APPLY_LVL, 35), TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		Assert.DoesNotContain(run.Server.Received, c => c.GetValueOrDefault("m") == "familylist" && c.GetValueOrDefault("cmd") == "2");

		DataFactory.MyUserData.level = run.Me.Level = 35;
		// 6000 coins and 100 bones, none bound: the 5000 coins and 100 bones it costs leave 1000
		// and 0.
		DataFactory.MyUserData.gameMoney = (int)(run.Me.Gm = 6000);
		DataFactory.MyUserData.rmbMoney = (int)(run.Me.Rmb = 100);
		DataFactory.MyUserData.bindRMB = (int)(run.Me.BindRmb = 0);
		p.Click("CreateFamilyUI.t_createButton");
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.family_id != 0, 90), p.State());
		// 5000 coins and 100 bones, on the server and, from the next news poll's money, on the client
		Assert.Equal(0, run.Me.Rmb);
		// The client's money comes with the news poll, which a passing minute brings on.
		HouseMenu.MinutePasses(p);
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.gameMoney == 1000 && DataFactory.MyUserData.allRMB == 0, 300), p.State());
		// 100 is the head's post, as FamilyHead gives it.
		var clan = run.Held(() => Assert.Single(run.Server.State.Clans, c => c.Members.GetValueOrDefault(run.Me.Id) == 100));
		// The server keeps the name Base64 encoded.
		Assert.Equal("Barkers", CommonUtils.Base64Decode(clan.Name));
		Assert.Equal(1000, run.Me.Gm);
		Assert.Equal(clan.Id, DataFactory.MyUserData.family_id);
		Assert.Equal(clan.Id, FamilyMgr.i.self_familyInfo.f_id);
		Assert.Null(FamilyHomePageUI.i);
		p.RunUntil(() => FamilyUI.i != null, 30);
		// The family window is waited for without an assert, so it may be missing here.
		FamilyUI.i?.GC();
		p.Frames(2);
	}
}

[Collection("game")]
public class FamilyHomeJobTests
{
	readonly GameRun run;

	public FamilyHomeJobTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void DonatingBonesRaisesTheFamilyMoneyAndTheGiversShare()
	{
		var p = run.InHouse();
		var clan = run.FamilyHead();
		// 30 bones: giving 20 leaves 10, and the 50 asked for next is more than that.
		DataFactory.MyUserData.rmbMoney = (int)(run.Me.Rmb = 30);
		DataFactory.MyUserData.bindRMB = (int)(run.Me.BindRmb = 0);
		int money = clan.Money;
		// the family home page's enter button
		FamilyPage.Open(run, p);
		Assert.Equal(CommonUtils.Base64Decode(clan.Name), FMainPageUI.i.txt_fname.text);
		p.Click("FMainPageUI.btn_fjuanxian");
		p.Click("FJuanXianUI.yx_input");
		p.Command("type 20");
		p.Click("FJuanXianUI.btn_ok");
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => clan.Money == money + 20, 60), p.State());
		// The server's sum first, then the client's copy of the family brought up to it.
		Assert.True(p.RunUntil(() => FamilyMgr.i.self_familyInfo.f_money == clan.Money, 60), p.State());
		Assert.Equal(10, run.Me.Rmb);
		Assert.Equal(10, DataFactory.MyUserData.rmbMoney);
		// The giver's share on the client equals the server's tally for this player.
		Assert.Equal(clan.Given[run.Me.Id], FamilyMgr.i.selfInfo.t_juanxian);
		p.Click("TipDlg.m_btn");
		// more than one has: the alert, and nothing sent
		p.Click("FJuanXianUI.yx_input");
		p.Command("type 50");
		p.Click("FJuanXianUI.btn_ok");
		Assert.Contains(LocalLang.TreeConst.BONE_NOT_ENOUGH, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		// The refused gift left the family money where the first gift put it.
		Assert.Equal(money + 20, clan.Money);
		// back on the home page: the new family money
		p.Click("FJuanXianUI.btn_close");
		Assert.Equal(clan.Money.ToString(), FMainPageUI.i.txt_fmoney.text);
		FamilyUI.i.GC();
		p.Frames(2);
	}
}
