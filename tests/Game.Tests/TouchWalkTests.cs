using UnityEngine;
using Xunit;

[Collection("game")]
public class TouchWalkTests
{
	readonly GameRun run;

	public TouchWalkTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>A finger on the screen at a point: down, held or moved frame by frame, and up.</summary>
	static void Finger(GameHost.Player p, Vector2 at, int held = 0)
	{
		Host.SetTouches(Host.Touch(0, at, TouchPhase.Began));
		p.Frames(1);
		for (int k = 0; k < held; k++)
		{
			Host.SetTouches(Host.Touch(0, at + new Vector2(k % 2, 0), TouchPhase.Moved));
			p.Frames(1);
		}
		Host.SetTouches(Host.Touch(0, at, TouchPhase.Ended));
		p.Frames(1);
		Host.SetTouches();
	}

	static void NoExceptionSince(int ex) => Assert.True(Host.Exceptions.Count == ex, string.Join("\n", Host.Exceptions.GetRange(ex, Host.Exceptions.Count - ex)));

	[Fact]
	public void AFingerOnTheDogOpensItsInfoAndStrokingItRaisesItsJoy()
	{
		var p = run.InHouse();
		var dog = DogMgr.i.iDog;
		var gd = DataFactory.GetData<GameData>(dog.name);
		DogMgr.i.DogStand(dog);
		p.Frames(20);
		InfoUi.Unact();
		// the dog's head on the screen
		Vector2 head = Global.i.actCamera.camera.WorldToScreenPoint(dog.Find(PartConstants.PATH_HEAD).collider.bounds.center);

		Finger(p, head);
		Assert.True(InfoUi.IsAct);
		Assert.Equal(dog.name, InfoUi.i.NowGameKey);

		// held and stroked for two seconds
		gd.Joyful = 10;
		Finger(p, head, 60);
		Assert.True(gd.Joyful > 10, DataFactory.GetData<CmdData>(dog.name).NowState + " " + gd.Joyful);
	}

	[Fact]
	public void ADoubleTapOnTheFloorCallsTheDogAndItComes()
	{
		var p = run.InHouse();
		var dog = DogMgr.i.iDog;
		var c = DataFactory.GetData<CmdData>(dog.name);
		DogMgr.i.DogStand(dog);
		dog.position = new Vector3(-40, 0, -40);
		p.Frames(20);

		Finger(p, new Vector2(480, 200));
		Finger(p, new Vector2(480, 200));
		Assert.Equal("callWalkQuick", c.NowState);

		// it walks to the point before the camera and its call ends there
		Assert.True(p.RunUntil(() => c.NowState != "callWalkQuick", 300), c.NowState + " " + dog.position);
		Vector3 to = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
		Assert.True(new Vector2(dog.position.x - to.x, dog.position.z - to.z).magnitude < 5, dog.position + " " + to);
		Assert.Equal("stand", c.NowState);
	}

	[Fact]
	public void AGuestLoggingOutBindsAnAccountAndLogsInWithItWithNoException()
	{
		var p = run.InHouse();
		var me = run.Me;
		string account = "max" + me.Id + "@dog.cn";
		int ex = Host.Exceptions.Count;
		p.Click("FixUi.opt");
		Assert.True(p.RunUntil(() => p.Find("OptUI.btnLogout")?.activeInHierarchy == true, 30), p.State());
		p.Frames(20);
		p.Click("OptUI.btnLogout");
		Assert.True(p.RunUntil(() => p.Alert != null, 10), p.State());
		p.Command("ok");
		// the new start passes the permission check again, then the account to bind
		Assert.True(p.RunUntil(() => p.Alert != null, 900), p.State());
		Global.i.DoChkBusi("1");
		p.Command("close");
		Assert.True(p.RunUntil(() => LoginUi.i != null && p.Find("LoginUi.goOn") != null && p.Find("LoginUi.goOn").activeInHierarchy, 600), p.State());
		p.Text("emailStr", account);
		p.Text("pw1Str", "secret2");
		p.Text("pw2Str", "secret2");
		p.Click("LoginUi.goOn");
		Assert.True(p.RunUntil(() => p.Alert != null, 300), p.State());
		p.Command("ok");
		p.Click("LoginUi.choose");
		p.Text("idStr", account);
		p.Text("pwStr", "secret2");
		p.Click("LoginUi.ok");
		Assert.True(p.RunUntil(() => p.InGame && Global.i.loc == Locale.Room, 3000), p.State());
		Assert.Equal(me.Id, DataFactory.MyUserId);
		NoExceptionSince(ex);
		// out to the yard: the next test starts anew, with a new guest
		p.Click("FixUi.roomYard");
		Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard, 200), p.State());
	}

	[Fact]
	public void TheTaskButtonOpensTheTaskListAndARowShowsItsTask()
	{
		// a new guest, with the first steps' tasks
		run.Start();
		var p = run.InHouse();
		int ex = Host.Exceptions.Count;
		p.Click("FixUi.m_taskGUI");
		Assert.True(p.RunUntil(() => TaskUI.i != null && TaskUI.i.m_itemParent.childCount > 0, 60), p.State());
		p.Frames(2);
		var tasks = TaskManager.GetTaskList();
		Assert.Equal(tasks.Count, TaskUI.i.m_itemParent.childCount);
		var row = TaskUI.i.m_itemParent.GetChild(0).GetComponent<TaskItem>();
		AuctionJobTests.AuctionJobStreetTests.Tap(p, row.gameObject);
		Assert.Equal(row.GetTaskProp().name, TaskInfo.i.m_txtTitle.text);
		Assert.False(TaskUI.i.m_listView.activeInHierarchy);
		p.Click("OnClickExit");
		Assert.True(p.RunUntil(() => TaskUI.i == null, 10));
		NoExceptionSince(ex);
	}
}
