using UnityEngine;
using Xunit;

/// <summary>
/// All tests in this collection share one run and go one at a time.
/// </summary>
[Collection("game")]
public class TouchWalkTests
{
	readonly GameRun run;

	public TouchWalkTests(GameRun run)
	{
		this.run = run;
	}

	/// <summary>A finger on the screen at a point: down, held (or dragged to another point) frame by frame, and up.</summary>
	public static void Finger(GameHost.Player p, Vector2 at, int held = 0, Vector2? to = null)
	{
		// This fails with the point itself, rather than with a tap that silently misses.
		Assert.True(at.x >= 0 && at.x < Screen.width && at.y >= 0 && at.y < Screen.height, "off the screen: " + at);
		Host.SetTouches(Host.Touch(0, at, TouchPhase.Began));
		p.Frames(1);
		for (int k = 0; k < held; k++)
		{
			// With no target point, the finger shifts by 0 or 1 pixel on alternate frames, so each
			// frame is a real move. With a target, it reaches the target on the last held frame:
			// with held 10, it is 10% of the way after the first frame and all the way after the
			// tenth.
			Host.SetTouches(Host.Touch(0, to == null ? at + new Vector2(k % 2, 0) : Vector2.Lerp(at, to.Value, (k + 1f) / held), TouchPhase.Moved));
			p.Frames(1);
		}
		Host.SetTouches(Host.Touch(0, to ?? at, TouchPhase.Ended));
		p.Frames(1);
		// No touch is left set into the frames that follow.
		Host.SetTouches();
	}

	/// <summary>A point of the screen where the dog's head shows first, under no text or picture: its middle, else the nearest.</summary>
	internal static Vector2 Seen(Transform dog) => Seen(dog.Find(PartConstants.PATH_HEAD).collider);

	/// <summary>A point of the screen where the collider shows first, under no text or picture: its middle, else the nearest.</summary>
	internal static Vector2 Seen(Collider c)
	{
		Shows(c, out Vector2 at);
		return at;
	}

	/// <summary>Whether the collider shows first anywhere about its middle on the screen, under no text or picture, and the nearest
	/// such point (else its middle).</summary>
	internal static bool Shows(Collider c, out Vector2 at)
	{
		at = Global.i.actCamera.camera.WorldToScreenPoint(c.bounds.center);
		for (int r = 0; r < 150; r += 2)
			for (int a = 0; a < 8; a++)
			{
				// This is the ring of points r pixels about the middle. With r = 0 every point is
				// the middle itself, and r goes 0, 2, ... up to 148.
				var q = at + new Vector2(r * (a % 3 - 1), r * (a / 3 - 1));
				if (ShowsAt(c, q)) { at = q; return true; }
			}
		return false;
	}

	/// <summary>Whether the collider shows first at the point of the screen, under no text or picture.</summary>
	static bool ShowsAt(Collider c, Vector2 q) => FirstAt(q) == c;

	/// <summary>The collider that shows first at the point of the screen, under no text or picture; else null.</summary>
	static Collider FirstAt(Vector2 q) => q.x >= 0 && q.x < Screen.width && q.y >= 0 && q.y < Screen.height && Global.i.actGuiLayer.HitTest(q) == null && Physics.Raycast(GameUtils.GetRay(q), out var hit) ? hit.collider : null;

	/// <summary>A point of the lower screen where the floor (the yard's ground) shows first, under no text or picture.</summary>
	internal static Vector2 Floor()
	{
		// Rows run from y 200 down to 80, and x from 480 down to 120. Each x is also tried
		// mirrored from the right edge. Either layer counts as floor, so the room and the yard
		// both work.
		for (int y = 200; y > 40; y -= 40)
			for (int x = 480; x > 0; x -= 120)
				foreach (var q in new[] { new Vector2(x, y), new Vector2(Screen.width - x, y) })
					if (FirstAt(q) is Collider f && (f.gameObject.layer == Constants.LAYER_FLOOR || f.gameObject.layer == Constants.LAYER_GROUND)) return q;
		throw new Xunit.Sdk.XunitException("no floor on the screen");
	}

	/// <summary>The room's view dragged along by a finger on the floor till the point is in its middle third.</summary>
	internal static void ViewTo(GameHost.Player p, Vector3 point)
	{
		for (int k = 0; k < 20; k++)
		{
			float x = Global.i.actCamera.camera.WorldToScreenPoint(point).x;
			// The point must lie strictly inside the middle third. With a width of 960, x must be
			// between 320 and 640.
			if (x > Screen.width / 3 && x < Screen.width * 2 / 3) return;
			Vector2 at = Floor();
			// The finger drags 200 pixels over 10 frames, to the right when the point lies left of
			// the middle.
			Finger(p, at, 10, at + new Vector2(x < Screen.width / 2 ? 200 : -200, 0));
			p.Frames(20);
		}
		Assert.Fail("the view does not come to " + point);
	}

	/// <summary>A finger's tap on each thing where it shows, the nearest first (one in front of another hides it till it goes); one
	/// that does not show, the view dragged to it first.</summary>
	internal static void TapEach(GameHost.Player p, System.Collections.Generic.IEnumerable<Component> things)
	{
		// a tap that met another (one in front, or one flying off) leaves its own to a next round, once the collected are gone
		for (int round = 0; round < 3; round++)
		{
			// The Where keeps only objects that are not yet destroyed, since Unity's bool
			// conversion is false for them. The nearest is tapped first, because it may hide the
			// ones behind it.
			foreach (Component c in System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(things, c => c), c => (c.transform.position - Global.i.actCamera.position).sqrMagnitude))
			{
				// (one out of the view, or under a picture at its edge, brought to its middle first)
				Vector2 at = default;
				if (c && !Shows(c.collider, out at)) ViewTo(p, c.transform.position);
				// The thing is checked again while waiting, as it may be collected or fly off
				// meanwhile.
				if (p.RunUntil(() => c && Shows(c.collider, out at), 60)) Finger(p, at);
			}
			if (p.RunUntil(() => System.Linq.Enumerable.All(things, c => !c), 200)) return;
		}
	}

	/// <summary>The dog, when it stands farther from the camera than a finger strokes it (200, BaseDogScript.FingerTouchMove), called
	/// over by a double tap on the floor.</summary>
	internal static void WithinReach(GameHost.Player p, Transform dog)
	{
		// Only depth along z is compared. The 190 stays under the stroke reach of 200.
		System.Func<bool> near = () => Mathf.Abs(dog.position.z - Global.i.actCamera.position.z) < 190;
		if (near()) return;
		Vector2 floor = Floor();
		// Two taps in a row make the double tap. Each takes two frames.
		Finger(p, floor);
		Finger(p, floor);
		var c = DataFactory.GetData<CmdData>(dog.name);
		Assert.True(p.RunUntil(() => near() && c.NowState == "stand", 600), c.NowState + " " + dog.position);
		// on the tutorial's calling step the call completes it: its award closed, and its stars flown (they cover what is under them)
		if (!p.RunUntil(() => p.Find("TaskComUI.btnClose")?.activeInHierarchy == true, 30)) return;
		p.Click("TaskComUI.btnClose");
		Assert.True(p.RunUntil(GameRun.StarsFlown, 300), p.State());
	}

	/// <summary>No exception since the ex-th thrown in the code of the named classes.</summary>
	internal static void NoExceptionSince(int ex, params string[] from)
	{
		// Only exceptions thrown from the count ex onward are looked at. The leading space in "
		// DarkUi." keeps a frame of NewDarkUI from matching DarkUi. A null stack trace counts as
		// empty.
		var thrown = Host.Exceptions.GetRange(ex, Host.Exceptions.Count - ex).FindAll(e => System.Array.Exists(from, c => (e.StackTrace ?? "").Contains(" " + c + ".")));
		Assert.True(thrown.Count == 0, string.Join("\n", thrown));
	}

	[Fact]
	public void AFingerOnTheDogOpensItsInfoAndStrokingItRaisesItsJoy()
	{
		var p = run.InHouse();
		var dog = DogMgr.i.iDog;
		var gd = DataFactory.GetData<GameData>(dog.name);
		DogMgr.i.DogStand(dog);
		p.Frames(20);
		// the dog's head where it shows, the dog within reach
		WithinReach(p, dog);
		// The info is closed first, so the check below shows that this tap opened it.
		InfoUi.Unact();
		ViewTo(p, dog.position);
		Vector2 head = Seen(dog);

		Finger(p, head);
		Assert.True(InfoUi.IsAct);
		Assert.Equal(dog.name, InfoUi.i.NowGameKey);
		// the tap on its head: it shakes its head once and stands again
		var c = DataFactory.GetData<CmdData>(dog.name);
		Assert.Equal("shakehead", c.NowState);
		Assert.True(p.RunUntil(() => c.NowState == "stand", 60), c.NowState);
		// a tap on its rear where it shows (the dog turning about in its own life): it shakes its hips, then stands again
		InfoUi.Unact();
		Vector2 rear = default;
		Assert.True(p.RunUntil(() => Shows(dog.Find(PartConstants.PATH_ASS).collider, out rear), 1200), c.NowState);
		Finger(p, rear);
		Assert.Equal("shakehip", c.NowState);
		Assert.True(p.RunUntil(() => c.NowState == "stand", 200), c.NowState);
		DogMgr.i.DogStand(dog);
		p.Frames(20);
		WithinReach(p, dog);
		ViewTo(p, dog.position);

		// held and stroked for two seconds
		gd.Joyful = 10;
		head = Seen(dog);
		// 60 held frames are the two seconds of stroking.
		Finger(p, head, 60);
		Assert.True(gd.Joyful > 10, c.NowState + " " + gd.Joyful);

		// a quick stroke across its head to the right has it lie down on its side
		DogMgr.i.DogStand(dog);
		p.Frames(30);
		Host.SetTouches(Host.Touch(0, head, TouchPhase.Began));
		p.Frames(1);
		Host.SetTouches(Host.Touch(0, head + new Vector2(20, 4), TouchPhase.Moved));
		p.Frames(1);
		Host.SetTouches(Host.Touch(0, head + new Vector2(20, 4), TouchPhase.Ended));
		p.Frames(1);
		Host.SetTouches();
		Assert.Equal("liedownL", c.NowState);

		// a stroke down its head sits it, a second lays it down; stroked there a little and let go, it lies on; held longer, it
		// licks, shows its belly and rolls; let go, it gets up, stands and drops no more coins
		DogMgr.i.DogStand(dog);
		p.Frames(30);
		head = Seen(dog);
		// Screen y grows upward, so subtracting 30 strokes down the head.
		Finger(p, head, 2, head - new Vector2(0, 30));
		Assert.Equal("sit", c.NowState);
		p.Frames(20);
		Finger(p, head, 2, head - new Vector2(0, 30));
		Assert.Equal("getdown", c.NowState);
		Finger(p, head, 45);
		// PreState shows that the longer hold passed through the touch state while the dog still
		// lies.
		Assert.Equal("getdown getdown_touch", c.NowState + " " + c.PreState);
		Host.SetTouches(Host.Touch(0, head, TouchPhase.Began));
		p.Frames(40);
		Host.SetTouches(Host.Touch(0, head + new Vector2(1, 0), TouchPhase.Moved));
		Assert.True(p.RunUntil(() => c.Now.NowBehav == "rollLoopL", 600), c.NowState + " " + c.Now.NowBehav);
		Host.SetTouches(Host.Touch(0, head, TouchPhase.Ended));
		p.Frames(1);
		Host.SetTouches();
		Assert.Equal("getdown_touch_end", c.Now.NowBehav);
		Assert.True(p.RunUntil(() => c.NowState == "stand", 60), c.NowState + " " + c.Now.NowBehav);
		// No coins may drop in the 150 frames after it stands.
		int money = DataFactory.MyUserData.maxMoney;
		p.Frames(150);
		Assert.Equal(money, DataFactory.MyUserData.maxMoney);
	}

	[Fact]
	public void ADoubleTapOnTheFloorCallsTheDogAndItComes()
	{
		var p = run.InHouse();
		var dog = DogMgr.i.iDog;
		var c = DataFactory.GetData<CmdData>(dog.name);
		DogMgr.i.DogStand(dog);
		p.Frames(20);
		// the view dragged aside
		ViewTo(p, dog.position + Vector3.right * 150);

		Vector2 floor = Floor();
		Finger(p, floor);
		Finger(p, floor);
		// (from afar it runs)
		string[] calls = { "callWalkQuick", "callRun" };
		Assert.Contains(c.NowState, calls);
		Assert.NotEqual(-1, dog.GetComponent<BaseDogScript>().callIdx);

		// it walks to the point before the camera and its call ends there
		Assert.True(p.RunUntil(() => System.Array.IndexOf(calls, c.NowState) < 0, 600), c.NowState + " " + dog.position);
		// The call point lies 120 units in front of the camera. The dog must end within 5 units of
		// it on the ground plane.
		Vector3 to = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
		Assert.True(new Vector2(dog.position.x - to.x, dog.position.z - to.z).magnitude < 5, dog.position + " " + to);
		Assert.Equal("stand", c.NowState);
		// the call's end ran: the dog has no call place any more
		Assert.Equal(-1, dog.GetComponent<BaseDogScript>().callIdx);

		// in the yard, with a second dog, a double tap on the ground brings both, side by side at the point
		Server.Dog ann = null;
		// Held runs the change on the server's data. The new dog takes the next free id.
		run.Held(() => { run.Me.Dogs.Add(ann = new Server.Dog { Owner = run.Me.Id, Id = run.Me.NextDogId++, Type = 2, Name = "Ann", Born = System.DateTime.Now.AddDays(-60) }); return 0; });
		try
		{
			// Logging in again makes the client load both dogs.
			p = run.Relogin();
			p.Click("FixUi.roomYard");
			Assert.True(p.RunUntil(() => Global.i.loc == Locale.Yard, 200), p.State());
			var dogs = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(DataFactory.MyUserData.dogDict.Values, d => DogMgr.i.GetDog(d.key)));
			Assert.Equal(2, dogs.Length);
			foreach (var d in dogs) DogMgr.i.DogStand(d);
			p.Frames(20);
			ViewTo(p, dogs[0].position + Vector3.right * 150);
			floor = Floor();
			Finger(p, floor);
			Finger(p, floor);
			var cs = System.Array.ConvertAll(dogs, d => DataFactory.GetData<CmdData>(d.name));
			Assert.All(cs, k => Assert.Contains(k.NowState, calls));
			Assert.True(p.RunUntil(() => System.Array.TrueForAll(cs, k => k.NowState == "stand"), 600), cs[0].NowState + " " + cs[1].NowState + " " + dogs[0].position + " " + dogs[1].position);
			to = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
			foreach (var d in dogs) Assert.True(new Vector2(d.position.x - to.x, d.position.z - to.z).magnitude < 25, d.position + " " + to);
			// Side by side means 15 to 45 units apart in x.
			Assert.InRange(Mathf.Abs(dogs[0].position.x - dogs[1].position.x), 15, 45);
		}
		finally
		{
			// back to one dog, for the tests after this one
			run.Held(() => run.Me.Dogs.Remove(ann));
			// Logging in again gives the tests after this one a client that sees only one dog.
			run.Relogin();
		}
	}

	[Fact]
	public void TheDogRunsAfterAThrownBallAndPlaysWithItTillItStands()
	{
		var p = run.InHouse();
		p.Frames(30);
		// Server and client money are both set to 100, so the purchase goes through.
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 100;
		HouseMenu.Open(p);
		try
		{
			HouseMenu.Buy(p, "20100001");
			Assert.True(p.RunUntil(() => HouseMenu.InBag(0, "20100001"), 200), p.State());
			HouseMenu.DragOut(p, HouseMenu.BagCell(p, "20100001"));
			p.Frames(5);
		}
		finally
		{
			HouseMenu.Close(p);
		}
		var ball = (Ball)Object.FindObjectOfType(typeof(Ball));
		// put down where the finger let it go
		Assert.InRange(Global.i.actCamera.camera.WorldToScreenPoint(ball.transform.position).x, HouseMenu.LetGo.x - 40, HouseMenu.LetGo.x + 40);
		var dog = DogMgr.i.iDog;
		var c = DataFactory.GetData<CmdData>(dog.name);
		// put down, it has the dog run to it
		Assert.True(p.RunUntil(() => c.NowState == "forBall", 30), c.NowState);

		// a finger takes the ball where it shows, farthest from the middles of the dog's parts (running to it, the dog may come
		// before it), and throws it
		Vector2 seen = Seen(ball.collider), at = seen;
		var parts = System.Array.ConvertAll(dog.GetComponentsInChildren<Collider>(), k => (Vector2)Global.i.actCamera.camera.WorldToScreenPoint(k.bounds.center));
		// This is the distance from q to the nearest middle of a dog part. The search below keeps
		// the point where the ball shows that is farthest from all of them.
		float Clear(Vector2 q) => System.Linq.Enumerable.Min(parts, d => (d - q).magnitude);
		// The search covers a 31 by 31 grid of points 4 pixels apart, within 60 pixels of where
		// the ball shows.
		for (int x = -60; x <= 60; x += 4)
			for (int y = -60; y <= 60; y += 4)
			{
				var q = seen + new Vector2(x, y);
				if (Clear(q) > Clear(at) && ShowsAt(ball.collider, q)) at = q;
			}
		Finger(p, at, 10);
		// Taking and throwing the ball does not end the dog's run after it.
		Assert.Equal("forBall", c.NowState);
		try
		{
			// the dog runs to it (its nose at the ball, which it pushes on) and plays with it two minutes, then stands
			Assert.True(p.RunUntil(() => new Vector2(dog.position.x - ball.transform.position.x, dog.position.z - ball.transform.position.z).magnitude < 25, 300), dog.position + " " + ball.transform.position);
			Assert.True(p.RunUntil(() => c.NowState != "forBall", 4000), c.NowState);
			Assert.Equal("stand", c.NowState);
		}
		finally
		{
			// The ball goes even when an assertion fails.
			ball.GC();
		}
	}

	[Fact]
	public void AGuestLoggingOutBindsAnAccountAndLogsInWithItWithNoException()
	{
		var p = run.InHouse();
		var me = run.Me;
		string account = "max" + me.Id + "@dog.cn";
		// Exceptions are counted from here, so earlier ones are ignored.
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
		// The bound account logs in as the same user the guest was.
		Assert.Equal(me.Id, DataFactory.MyUserId);
		NoExceptionSince(ex, "DarkUi", "NewDarkUI", "Global", "LoginUi");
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
		NoExceptionSince(ex, "TaskUI", "TaskInfo", "TaskItem");
	}

	[Fact]
	public void AGreetingFromTheInteractionMenuEndsAndTheMenuComesBack()
	{
		// a player past the first steps' guide, logged in again out of the dog's sleeping hours
		run.InHouse();
		// The last tutorial task is marked done, so the guide stays out of the way.
		run.Held(() => run.Me.TasksDone.Add(TaskManager.TASK_ID_LAST));
		// The sleeping hours are kept here and set to 0 to 0, so the dog is awake. They are
		// restored in the finally block.
		var night = (Constants.sleepStartHour, Constants.sleepEndHour);
		(Constants.sleepStartHour, Constants.sleepEndHour) = (0, 0);
		run.Start();
		var p = run.InHouse();
		// A reward window may come up after the login. It is closed if it does.
		if (p.RunUntil(() => RwdUI.IsOpen, 30)) p.Click("RwdUI.guiClose");
		var mia = InterGiftJobTests.InterGiftJobRankTests.Mia(run);
		var lulu = mia.Dog(mia.MainDog);
		try
		{
			InterGiftJobTests.InterGiftJobRankTests.OpenCharts(run, p);
			var row = System.Linq.Enumerable.First(CPhbUI.i.itemList, r => r.fromUserId == mia.Id);
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.bgTexture);
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.visitTt);
			Assert.True(p.RunUntil(() => !Global.i.IsMyRoom && Global.i.loc == Locale.Room && !DarkUi.i.isAct && InterUI.IsOpen, 900), p.State());
			int ex = Host.Exceptions.Count;

			// a finger on the other dog opens the menu over it
			var other = DogMgr.i.GetDog(mia.Id + "_" + lulu.Id);
			p.Frames(30);
			Finger(p, Global.i.actCamera.camera.WorldToScreenPoint(other.Find(PartConstants.PATH_HEAD).collider.bounds.center));
			Assert.True(p.RunUntil(() => InterUI.IsMenuAct, 60), p.State());
			p.Frames(5);
			p.Click("menuParent/menuTop");
			p.Frames(30);
			p.Click("menuParent/friendly");
			p.Frames(30);
			p.Click("menuParent/cmd_ia_hello");
			var mine = DataFactory.GetData<CmdData>(DogMgr.mySltName);
			Assert.True(p.RunUntil(() => mine.NowState == "cmd_ia_hello", 60), mine.NowState);
			Assert.False(InterUI.IsMenuAct);

			// my dog walks over and barks its greeting, the other barks back; the interaction ends there and its end (CmdIAEnd) brings the menu back
			var theirs = DataFactory.GetData<CmdData>(other.name);
			var seen = new System.Collections.Generic.HashSet<string>();
			// This records both dogs' behaviours on every poll, so behaviours passed between polls
			// still reach the superset check.
			System.Func<bool> menuBack = () => { seen.Add(mine.NowBehav); seen.Add(theirs.NowBehav); return InterUI.IsMenuAct; };
			Assert.True(p.RunUntil(menuBack, 600), mine.NowState + " " + theirs.NowState);
			Assert.Superset(new System.Collections.Generic.HashSet<string> { "cmd_ia_hello_bark", "cmd_ia_hello_to_bark" }, seen);

			// a sniff: it walks over, sniffs a while and the menu is back again
			p.Frames(30);
			// The menu may come back with the friendly items already open. The top item is clicked
			// only when they are not.
			if (p.Find("menuParent/friendly")?.activeInHierarchy != true) p.Click("menuParent/menuTop");
			p.Frames(30);
			p.Click("menuParent/friendly");
			p.Frames(30);
			p.Click("menuParent/cmd_ia_smell");
			seen.Clear();
			Assert.True(p.RunUntil(() => mine.NowState == "cmd_ia_smell", 60), mine.NowState);
			Assert.True(p.RunUntil(menuBack, 900), mine.NowState + "/" + mine.NowBehav + " " + theirs.NowState + "/" + theirs.NowBehav);
			Assert.Superset(new System.Collections.Generic.HashSet<string> { "cmd_ia_smell_start", "cmd_ia_smell_loop", "cmd_ia_smell_to_loop" }, seen);
			NoExceptionSince(ex, "InterUI", "InterItem", "CmdIAHello", "CmdIASmell", "CmdIAEnd");
		}
		finally
		{
			InterGiftJobTests.InterGiftJobRankTests.GoHome(p);
			run.Held(() => run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST));
			(Constants.sleepStartHour, Constants.sleepEndHour) = night;
		}
	}
}
