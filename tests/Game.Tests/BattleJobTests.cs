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

	/// <summary>The battle bag opened as its button does (again a moment later: it opens at most once in five seconds), on the skill tab.</summary>
	static BattleBagUI OpenSkills(GameHost.Player p)
	{
		for (int k = 0; k < 30 && !BattleBagUI.IsOpen; k++)
		{
			ClientBattleManager.i.OpenBattleBag(null);
			p.Frames(3);
			if (!BattleBagUI.IsOpen) System.Threading.Thread.Sleep(200);
		}
		Assert.True(BattleBagUI.IsOpen, Fail(p));
		p.Frames(5);
		BattleBagUI.i.OnClickMenuSkill();
		p.Frames(2);
		return BattleBagUI.i;
	}

	/// <summary>A tap on an NGUI widget, as UICamera sends it (for the rows the bag lays out at run time).</summary>
	static void Tap(GameHost.Player p, UnityEngine.GameObject g)
	{
		Assert.True(g != null && g.activeInHierarchy, Fail(p));
		UICamera.Notify(g, "OnPress", true);
		UICamera.Notify(g, "OnPress", false);
		UICamera.Notify(g, "OnClick", null);
		p.Frames(2);
	}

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
		BattleBagUI.i.OnClickClose();
		p.Frames(5);
	}

	[Fact]
	public void ALockedSkillSlotIsBoughtForFiveBones()
	{
		var p = run.InHouse();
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
		Close(p);
	}

	[Fact]
	public void WithTooFewBonesTheSlotStaysLockedAndNothingIsAsked()
	{
		var p = run.InHouse();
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
		var p = run.InHouse();
		var dog = run.Me.Dogs[0];
		DataFactory.MyUserData.gameMoney = (int)(run.Me.Gm = 600);
		var bag = OpenSkills(p);
		p.Click("BattleBagUI.tf_Equip");
		p.Click("BattleBagUI.tf_Shop");
		Tap(p, Row("12000001"));
		Tap(p, BattleShopItem.i.txt_buy.gameObject);
		Assert.True(p.RunUntil(() => CheckUI._i != null && CheckUI._i.tfBuy.gameObject.activeInHierarchy, 100), Fail(p));
		p.Click("CheckUI.tfBuy");
		p.Command("ok");
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.userBattleData.bagList.Any(i => i.sId == "12000001"), 300), Fail(p));
		Assert.Contains(run.Held(() => run.Me.Bag.ToList()), i => i.Id == "12000001");
		Assert.Equal(100, run.Me.Gm);
		CheckUI.i.OnClickClose();

		// the gear shows in the bag, and its detail's button puts it on my dog, then takes it off
		p.Click("BattleBagUI.tf_Bag");
		Assert.True(p.RunUntil(() => Row("12000001") != null, 100), Fail(p));
		Tap(p, Row("12000001"));
		Tap(p, BattleEquip.i.bg_Equip);
		string worn = run.Me.Id + "_" + dog.Id;
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.First(i => i.Id == "12000001").Pos) == worn, 300), Fail(p));
		Assert.NotNull(bag.curCatData.battleData.eqmpts[EquimentIdx.Weapon]);
		Tap(p, Row("12000001"));
		Tap(p, BattleEquip.i.bg_Equip);
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Bag.First(i => i.Id == "12000001").Pos) == "", 300), Fail(p));
		Assert.Null(bag.curCatData.battleData.eqmpts[EquimentIdx.Weapon]);
		Close(p);
	}
}
