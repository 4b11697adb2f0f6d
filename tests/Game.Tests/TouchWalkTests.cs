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
}
