using System.Collections.Generic;
using System;
using System.Linq;
using GameHost;
using Xunit;

namespace FamilyTaskJobs;

/// <summary>The family's home page, entered from the family list's enter button.</summary>
static class FamilyPage
{
	public static void Open(GameRun run, Player p)
	{
		// the friends strip's family button, in the park
		if (Global.i.loc != Locale.Park) ParkJobStreet.Enter(p);
		Assert.True(p.RunUntil(() => Friend.i != null, 100), p.State());
		p.Click("Friend.tfFamily");
		Assert.True(p.RunUntil(() => HomePageUI.i != null, 60), p.State());
		p.Frames(2);
		p.Click("HomePageUI.t_create");
		// the page is ready only with both the member and the family info loaded
		Assert.True(p.RunUntil(() => FMainPageUI.i != null && FMainPageUI.i.isAct && FamilyMgr.i.selfInfo != null && FamilyMgr.i.self_familyInfo != null, 90), p.State());
		Assert.True(p.RunUntil(() => HomePageUI.i == null, 10), p.State());
		p.Frames(2);
	}

	/// <summary>A second player in the clan with the post given.</summary>
	public static Server.Player Member(GameRun run, Server.Clan clan, int post)
	{
		// one member per clan, kept across tests under the id "fam-" plus the clan id
		var m = run.Held(() => run.Server.State.Players.Find(x => x.Id == "fam-" + clan.Id) ?? run.Server.State.Add("fam-" + clan.Id));
		if (m.Nick.Length == 0) m.Nick = "Mate" + clan.Id;
		// the post is set again on each call, over whatever an earlier test left
		run.Held(() => clan.Members[m.Id] = post);
		return m;
	}
}

[Collection("game")]
public class FamilyPageJobTests
{
	readonly GameRun run;

	public FamilyPageJobTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void AMessageLeftOnTheBoardIsReadBackAndAMemberLeavesAfterTheQuestion()
	{
		var p = run.InHouse();
		var clan = run.FamilyHead();
		var head = FamilyPage.Member(run, clan, 100);
		// the client is told the same post as the server
		run.Held(() => clan.Members[run.Me.Id] = 105);
		DataFactory.MyUserData.family_post = 105;
		string nick = run.Held(() => run.Me.Nick);
		// a fixed nick, so each row reads "【Pip】" plus the text
		run.Held(() => run.Me.Nick = "Pip");
		FamilyPage.Open(run, p);
		// the leave-a-message button opens the message window; two messages left one after the other, the board (the newest
		// first, with its sender) refreshed on each tab change: the bulletin's, then the messages' again
		var board = new List<string>();
		// the count before the steps, so only later exceptions are checked
		int ex = UnityEngine.Host.Exceptions.Count;
		foreach (string text in new[] { "Woof", "Bark" })
		{
			p.Click("FMainPageUI.btn_lvmsg");
			Assert.True(p.RunUntil(() => LeaveMsgUI.i != null && LeaveMsgUI.i.isAct, 60), p.State());
			p.Click("LeaveMsgUI.yx_input");
			p.Command("type " + text);
			p.Click("LvMsg/SendMsg");
			// the server keeps the message text Base64-encoded in Param
			Assert.True(p.RunUntil(() => run.Held(() => clan.Board.Any(m => m.From == run.Me.Id && CommonUtils.Base64Decode(m.Param) == text))
				&& FMainPageMgr.i.dataDic[1].Any(m => m.content == text), 60), p.State());
			Assert.False(LeaveMsgUI.i.isAct);
			// the newest row goes on top
			board.Insert(0, "【Pip】" + text);
			Assert.Equal(board, Rows());
			p.Click("FMainPageUI.btn_fbroadcastpage");
			Assert.Equal(3, FMainPageMgr.i.type);
			p.Click("FMainPageUI.btn_flvmsgpage");
			p.Frames(10);
			Assert.Equal(board, Rows());
		}
		// the head leaves one meanwhile: a minute later the message tab asks for what is new, and it is on the board, first
		run.Server.Answer(new Dictionary<string, string> { ["m"] = "familymsg", ["cmd"] = "2", ["id"] = clan.Id.ToString(), ["type"] = "1", ["content"] = CommonUtils.Base64Encode("Hi") },
			head.Session = "session-" + head.Id);
		// the last fetch a minute back makes the tab ask the server for what is new
		FMainPageMgr.i.lastTimeDic[1] = DateTime.Now.AddMinutes(-1);
		p.Click("FMainPageUI.btn_fneweventpage");
		Assert.Equal(2, FMainPageMgr.i.type);
		p.Click("FMainPageUI.btn_flvmsgpage");
		board.Insert(0, "【" + head.Nick + "】Hi");
		Assert.True(p.RunUntil(() => Rows().SequenceEqual(board), 60), string.Join(" ", Rows()));
		TouchWalkTests.NoExceptionSince(ex, "FMainPageUI");

		// quitting asks first, then leaves
		p.Click("FMainPageUI.btn_fexit");
		Assert.Contains(LocalLang.FAMILY_LEAVE, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => !run.Held(() => clan.Members.ContainsKey(run.Me.Id)) && FamilyUI.i == null, 60), p.State());
		Assert.Equal(0, DataFactory.MyUserData.family_id);
		Assert.Contains(head.Id, run.Held(() => clan.Members.Keys.ToList()));
		run.Held(() => run.Me.Nick = nick);
	}

	/// <summary>The texts of the board's rows, top to bottom.</summary>
	static string[] Rows() => FMainPageUI.i.t_listViewParent.GetComponentsInChildren<FItemEvent>().Select(r => r.txt_content.text).Where(t => t.Length > 0).ToArray();

	[Fact]
	public void ADogPutInTheFamilyStorageIsTakenOutAgain()
	{
		var p = run.InHouse();
		var clan = run.FamilyHead();
		// the storage open to all, with no donation asked (as another test may have set it)
		run.Held(() => clan.StoreVals = "");
		// a second dog, kept in the family storage
		var dog = run.Held(() =>
		{
			var d = run.Me.Dogs.Find(x => x.Name == "Stored");
			// reused if an earlier run left it; a new one takes its id from NextLot
			if (d == null) { d = new Server.Dog { Owner = run.Me.Id, Id = run.Server.State.NextLot++, Name = "Stored", Type = 1 }; run.Me.Dogs.Add(d); }
			// a store of 200 marks a dog in the family storage
			d.Store = 200;
			return d;
		});
		try
		{
			Store(p, dog);
		}
		finally
		{
			// one dog again, as the other tests expect
			run.Held(() => run.Me.Dogs.Remove(dog));
		}
	}

	void Store(Player p, Server.Dog dog)
	{
		FamilyPage.Open(run, p);
		p.Click("FMainPageUI.btn_fstorage");
		Assert.True(p.RunUntil(() => FStorageUI.i != null && FStorageUI.i.isAct, 60), p.State());
		// list 1 holds the stored dogs, list 0 the player's own
		Assert.Single(StorageMgr.i.fDogListDic[1], d => d.dogId == dog.Id);
		// the stored dog's row, then its take-out button, then OK
		InOrOut(p, FStorageUI.i.t_leftListView, dog.Id);
		Assert.Contains(StorageMgr.i.fDogListDic[0], d => d.dogId == dog.Id);
		// (the game sends one request at a time: the change may wait behind others, such as the tutorial's walk in the park)
		p.Click("t_FStorageUI/ClickOk");
		Assert.True(p.RunUntil(() => dog.Store == 0, 600), p.State());
		// and put in again from my dogs' list
		p.Click("FMainPageUI.btn_fstorage");
		// the budget is long because the change may wait behind other requests
		Assert.True(p.RunUntil(() => FStorageUI.i.isAct, 600), p.State());
		InOrOut(p, FStorageUI.i.t_rightListView, dog.Id);
		p.Click("t_FStorageUI/ClickOk");
		Assert.True(p.RunUntil(() => dog.Store == 200, 600), p.State());
		// the background's close button closes the page
		p.Click("BgClose.close");
		Assert.True(p.RunUntil(() => FamilyUI.i == null, 10), p.State());
	}

	/// <summary>A tap on the dog's row in the list, then on the row's put-in / take-out button.</summary>
	static void InOrOut(Player p, UnityEngine.Transform list, int dogId)
	{
		// only active rows count; a list row with the dog's id that is not active is skipped
		var row = Enumerable.Range(0, list.childCount).Select(k => list.GetChild(k).GetComponent<FStorageItemEvent>()).First(r => r.gameObject.activeSelf && r.data.dogId == dogId);
		// the click goes straight to the row, with no touch
		UICamera.Notify(row.gameObject, "OnClick", null);
		UICamera.Notify(row.inOrOut.gameObject, "OnClick", null);
		p.Frames(1);
	}
}

[Collection("game")]
public class FamilyMgrJobTests
{
	readonly GameRun run;

	public FamilyMgrJobTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>A tap on the member's row of the list, as a finger selects it.</summary>
	static void Pick(Player p, UnityEngine.Transform list, string userId)
	{
		// rows with no data are empty and are skipped
		var row = Enumerable.Range(0, list.childCount).Select(k => list.GetChild(k).GetComponent<FMItemEvent>()).First(r => r.data != null && r.data.t_userid == userId);
		UICamera.Notify(row.gameObject, "OnClick", null);
		p.Frames(1);
	}

	[Fact]
	public void TheHeadPromotesApprovesAndExpelsMembers()
	{
		var p = run.InHouse();
		var clan = run.FamilyHead();
		var mate = FamilyPage.Member(run, clan, 105);
		var asker = run.Held(() => run.Server.State.Players.Find(x => x.Id == "ask-" + clan.Id) ?? run.Server.State.Add("ask-" + clan.Id));
		// post 106 marks an applicant
		run.Held(() => clan.Members[asker.Id] = 106);
		FamilyPage.Open(run, p);
		int ex = UnityEngine.Host.Exceptions.Count;
		p.Click("FMainPageUI.btn_fmembermgr");
		Assert.True(p.RunUntil(() => FMembermgrUI.i != null && FamilyPostMgr.i.isGetFromNet && FamilyMembersMgr.i.fmembersDic[105].ContainsKey(mate.Id), 90), p.State());
		p.Frames(2);
		// posts: the mate one step up
		Pick(p, FMembermgrUI.i.t_proitems, mate.Id);
		p.Click("FMembermgrUI.btn_green");
		// the lower number is the higher post: 105 goes one step up to 104, with the head at 100
		Assert.True(p.RunUntil(() => run.Held(() => clan.Members[mate.Id]) == 104, 60), p.State());
		// applications: the asker let in
		p.Click("FMembermgrUI.btn_applyTab");
		Assert.True(p.RunUntil(() => FamilyMembersMgr.i.fmembersDic[106].ContainsKey(asker.Id), 60), p.State());
		p.Frames(2);
		Pick(p, FMembermgrUI.i.t_otheritems, asker.Id);
		p.Click("FMembermgrUI.btn_green");
		// GetValueOrDefault gives 0 while the asker is not yet a member
		Assert.True(p.RunUntil(() => run.Held(() => clan.Members.GetValueOrDefault(asker.Id)) == 105, 60), p.State());
		// expelling: the asker out again; nobody chosen: the alert
		p.Click("FMembermgrUI.btn_dropTab");
		p.Click("FMembermgrUI.btn_yellow");
		Assert.Equal(LocalLang.FAMILY_CHOOSE_ONE_MEM, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		Pick(p, FMembermgrUI.i.t_otheritems, asker.Id);
		p.Click("FMembermgrUI.btn_yellow");
		Assert.True(p.RunUntil(() => !run.Held(() => clan.Members.ContainsKey(asker.Id)), 60), p.State());
		p.Click("t_FMemberMgrUI/Close");
		TouchWalkTests.NoExceptionSince(ex, "FMembermgrUI", "FMItemEvent");
		Assert.True(FMainPageUI.i.isAct);
		// the facilities: storage level 1 asks fifty given
		p.Click("FMainPageUI.btn_fsheshimgr");
		Assert.True(p.RunUntil(() => FDeviceMgrUI.i != null && FDeviceMgrUI.i.isAct, 30), p.State());
		p.Click("FDeviceMgrUI.t_modifyOk");
		var level1 = FDeviceMgrUI.i.t_listView.GetChild(0).GetComponent<FDItemEvent>();
		Assert.True(level1.yx_input.gameObject.activeInHierarchy);
		UICamera.Notify(level1.yx_input.gameObject, "OnSelect", true);
		p.Command("type 50");
		p.Click("FDeviceMgrUI.t_modifyOk");
		// only level 1 asks a donation; the other four levels stay at 0
		Assert.True(p.RunUntil(() => run.Held(() => clan.StoreVals) == "50|0|0|0|0", 60), p.State());
		p.Click("t_FDeviceMgrUI/Close");
		FamilyUI.i.GC();
		p.Frames(2);
	}

	[Fact]
	public void TheHeadUpgradesSetsRightsAndTheBulletinHandsOverAndTheLastOneDissolves()
	{
		var p = run.InHouse();
		var clan = run.FamilyHead();
		var mate = FamilyPage.Member(run, clan, 105);
		// 6000 pays the 5000 for level 2 and leaves 1000, short of level 3
		run.Held(() => clan.Money = 6000);
		// 32 is the right members already have
		run.Held(() => clan.Limits[105] = 32);
		FamilyPage.Open(run, p);
		p.Click("FMainPageUI.btn_fmgr");
		Assert.True(p.RunUntil(() => FamilyMgrUI.i != null && FamilyMgrUI.i.isAct && FamilyPostMgr.i.isGetFromNet, 60), p.State());
		// the upgrade page: level 2 for 5000 of the family's money
		p.Click("FamilyMgrUI.btn_upgrade");
		Assert.True(p.RunUntil(() => FUpgradeUI.i != null && FUpgradeUI.i.isAct, 30), p.State());
		p.Click("FUpgradeUI.t_ok");
		Assert.Contains(LocalLang.OK_UPDATE, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => FamilyMgr.i.self_familyInfo.f_level == 2, 60), p.State());
		Assert.Equal(2, clan.Level);
		// 6000 less the 5000 of the upgrade
		Assert.Equal(1000, clan.Money);
		Assert.Equal(1000, FamilyMgr.i.self_familyInfo.f_money);
		p.Click("TipDlg.m_btn");
		// not enough family money for level 3: the alert
		p.Click("FUpgradeUI.t_ok");
		Assert.Equal(LocalLang.FAMILY_MONEY_LIMIT, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		p.Click("t_UpGradeUI/Close");

		// post rights: members (post 105, the last row) may also post the bulletin
		p.Click("FamilyMgrUI.btn_promgr");
		Assert.True(p.RunUntil(() => FPostMgrUI.i != null && FPostMgrUI.i.isAct, 30), p.State());
		// row 5 is the last row, post 105
		UICamera.Notify(FPostMgrUI.i.t_leftListView.GetChild(5).gameObject, "OnClick", null);
		var right = Enumerable.Range(0, FPostMgrUI.i.t_authoryListView.childCount).Select(k => FPostMgrUI.i.t_authoryListView.GetChild(k).GetComponent<FPRItemEvent>()).First(r => r.data.id == 16);
		UICamera.Notify(right.checkBox.gameObject, "OnClick", null);
		p.Click("t_PostMgrUI/Close");
		// the new right 16 is added to the 32 already set, giving 48
		Assert.True(p.RunUntil(() => run.Held(() => clan.Limits[105]) == (32 | 16), 60), p.State());

		// the bulletin, from the info page
		p.Click("FamilyMgrUI.btn_xuanyan");
		Assert.True(p.RunUntil(() => FInfoMgrUI.i != null, 30), p.State());
		p.Click("tfFInfoMgrUI/OnModifyGG");
		Assert.True(p.RunUntil(() => FDelcareUI.i != null && FDelcareUI.i.isAct, 30), p.State());
		p.Click("FDelcareUI.yx_input");
		p.Command("type Walks");
		p.Click("FDelcareUI.btn_ok");
		Assert.True(p.RunUntil(() => FamilyMgr.i.self_familyInfo.f_bulletin == "Walks", 60), p.State());
		// the server keeps the bulletin Base64-encoded
		Assert.Equal("Walks", CommonUtils.Base64Decode(run.Held(() => clan.Bulletin)));
		p.Click("TipDlg.m_btn");
		p.Click("tfFInfoMgrUI/Close");

		// with a member left the family cannot be dissolved
		Assert.True(FamilyMgrUI.i.isAct);
		p.Click("FamilyMgrUI.btn_dismiss");
		Assert.Equal(LocalLang.FAMILY_NO_DELETE_ALL_MEMBER, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		// handing over to the mate by his id
		p.Click("FamilyMgrUI.btn_zhuanrang");
		Assert.True(p.RunUntil(() => FamilyAssignUI.i != null && FamilyAssignUI.i.isAct, 30), p.State());
		p.Click("FamilyAssignUI.yx_input");
		p.Command("type " + mate.Id);
		p.Click("FamilyAssignUI.btn_ok");
		Assert.Contains(LocalLang.FAMILY_ZR_INS, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => FamilyMgr.i.self_familyInfo.f_leaderId == mate.Id, 60), p.State());
		// the posts are swapped: the mate is head, the player a member
		Assert.Equal(100, run.Held(() => clan.Members[mate.Id]));
		Assert.Equal(105, run.Held(() => clan.Members[run.Me.Id]));
		Assert.Equal(105, DataFactory.MyUserData.family_post);
		Assert.Equal(LocalLang.FAMILY_ZR_SUC, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_btn");
		FamilyUI.i.GC();
		p.Frames(2);

		// the last one left, head again: dissolving asks, then the family is gone
		run.Held(() => clan.Members.Remove(mate.Id));
		run.Held(() => clan.Members[run.Me.Id] = 100);
		// the cached family views are cleared, so the page reloads the new posts
		FamilyUI.LogouGC();
		FamilyPage.Open(run, p);
		p.Click("FMainPageUI.btn_fmgr");
		Assert.True(p.RunUntil(() => FamilyMgrUI.i != null && FamilyMgrUI.i.isAct, 60), p.State());
		p.Click("FamilyMgrUI.btn_dismiss");
		Assert.Contains(LocalLang.FAMILY_DISMISS_INS, TipDlg.i.m_content.text);
		p.Click("TipDlg.m_okBtn");
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.family_id == 0 && p.Notice == LocalLang.FAMILY_DISMISS_SUC, 60), p.State());
		Assert.True(p.RunUntil(() => FamilyUI.i == null, 60), p.State());
		// the clan is taken off the server's list
		Assert.DoesNotContain(clan, run.Held(() => run.Server.State.Clans.ToList()));
	}
}
