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

	/// <summary>A player of level 21, past the first steps' guide, logged in again and in the yard, the tree's panels opened
	/// by a tap on it.</summary>
	GameHost.Player AtTree()
	{
		run.InHouse();
		exp = run.Held(() => run.Me.Exp);
		run.Held(() => { run.Me.Exp = 10000; return run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST); });
		run.Start();
		var p = run.InHouse();
		if (p.RunUntil(() => RwdUI.IsOpen, 30)) p.Click("RwdUI.guiClose");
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
		p.Click("TreeCtrlUI.m_btnWater");
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.Total) == 5, 100), p.State());
		Assert.Equal(mine + 1, run.Held(() => run.Me.Tree.Waterers[run.Me.Id]));
		Assert.True(p.RunUntil(() => TreeMgr.i.m_fruitCtrl.m_fruit.gameObject.activeInHierarchy, 100), p.State());
		Assert.Equal(mine + 1, TreeMgr.i.m_myTreeData.m_waterData.m_nMyWaterTime);

		long gm = run.Me.Gm;
		int leaf = run.Me.Leaf;
		p.Click("FruitCtrl.m_fruit");
		p.Click("DlgUI/OnClickOK");
		Assert.True(p.RunUntil(() => run.Held(() => run.Me.Tree.Pickers.Contains(run.Me.Id)), 100), p.State());
		Assert.Equal((gm + 100, leaf + 1), (run.Me.Gm, run.Me.Leaf));
		Assert.True(p.RunUntil(() => DataFactory.MyUserData.m_nLeaf == leaf + 1, 100), p.State());
		Assert.True(TreeMgr.i.m_myTreeData.m_fruitData.m_myFruitInfo.m_bStartPick);
	}

	[Fact]
	public void TheTreesExchangeButtonOpensTheShopOnTheGoodsPricedInLeaves()
	{
		var p = AtTree();
		p.Click("TreeInfoUI/OnClickDuihuanBtn");
		Assert.True(p.RunUntil(() => p.Find("30110003")?.activeInHierarchy == true, 300), p.State());
		Assert.Same(ShopUi.i.m_picColorLeaf, p.Find("30110003price").GetComponent<GUITexture>().texture);
		p.Click("ShopUi.close");
	}
}
