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
		p.Frames(2);
		Assert.Null(p.Alert);
		Assert.Equal(string.Format(LocalLang.Battle.poor_bone_or_level, 1, 5), p.Notice);
		Assert.False(bag.curCatData.battleData.selectSkills[SkillField.RightBtm].isUnLock);
		Assert.DoesNotContain(run.Server.Received.Skip(sent), r => r.GetValueOrDefault("m") == "battlemsg");
		Assert.Equal(4, run.Me.Rmb);
		Close(p);
	}
}
