using System;
using System.Linq;
using GameHost;
using Xunit;

// the game's state is static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game run by the host against the server stand-in, in this process: one game for the tests of the collection.
public sealed class GameRun : IDisposable
{
	public readonly Server.GameServer Server = new Server.GameServer(0);
	public Player P;

	public GameRun()
	{
		Server.Start();
	}

	/// <summary>A new start, run until its first alert (the permission check's answer).</summary>
	public Player Start()
	{
		P = Player.Setup(Server.Url);
		Assert.True(P.RunUntil(() => P.Alert != null, 900), P.State());
		return P;
	}

	/// <summary>The game in the house, behind the permission check: a new guest adopts a dog first; unless asked otherwise, with
	/// the day's daily tasks already done on the server, so their awards come up in no other job's steps.</summary>
	public Player InHouse(bool dailiesDone = true)
	{
		// The running game is reused only while it stands in the player's own room, with no alert
		// and not quit; otherwise a new start is made.
		if (P != null && P.InGame && !P.Quit && Global.i.loc == Locale.Room && Global.i.IsMyRoom && P.Alert == null)
		{
			// a tutorial step done meanwhile (the dog called over): its award closed
			if (P.Find("TaskComUI.btnClose")?.activeInHierarchy == true) P.Click("TaskComUI.btnClose");
			return P;
		}
		Start();
		// Answers the permission check; the close then dismisses its alert.
		Global.i.DoChkBusi("1");
		P.Command("close");
		P.RunUntil(() =>
		{
			// (a new player is on the server, made as the start registers it, before the client asks for its tasks)
			if (dailiesDone) Held(() => { Server.State.Players.ForEach(u => u.DailyDone.TryAdd("90001", DateTime.Now)); return 0; });
			return P.InGame || Adopt.i != null;
		}, 3000);
		// The adoption screen shows for a guest with no dog yet.
		bool adopted = Adopt.i != null;
		if (adopted)
		{
			P.Frames(5);
			P.Command("click AdoptHouse.ok");
			P.RunUntil(() => ConfirmUi.i != null, 100);
			P.Frames(3);
			P.Command("click ConfirmUi.gameO_input");
			P.Command("type Rex");
			P.Command("click ConfirmUi/OnBuy");
		}
		Assert.True(P.RunUntil(() => P.InGame, 3000), P.State());
		// a new player's tutorial begins with a welcome: closed with its OK
		if (adopted && P.RunUntil(() => P.Find("TaskComUI.btnOK")?.activeInHierarchy == true, 900))
		{
			P.Click("TaskComUI.btnOK");
			// its reward paid on the server and on the client, and its stars flown (they cover what is under them)
			Assert.True(P.RunUntil(() => Held(() => Me.TasksDone.Contains(TaskManager.TASK_ID_WELCOM) && Me.Gm == DataFactory.MyUserData.gameMoney)
				&& StarsFlown(), 300), P.State());
		}
		return P;
	}

	/// <summary>Whether an award's stars have flown off (they cover what is under them).</summary>
	public static bool StarsFlown() => !Global.i.itemTier.GetComponentsInChildren<UnityEngine.GUITexture>().Any(t => t.name.StartsWith("star"));

	/// <summary>The player logs in again (the same saved account or guest) and enters the house, run until the main dog is there.</summary>
	public Player Relogin()
	{
		var p = P = Player.Setup(Server.Url, workFolder: System.IO.Path.GetDirectoryName(UnityEngine.Host.PrefsFile));
		Assert.True(p.RunUntil(() => p.Alert != null, 900), p.State());
		Global.i.DoChkBusi("1");
		p.Command("close");
		Assert.True(p.RunUntil(() => p.InGame && DogMgr.i.iDog != null, 3000), p.State());
		// a returning player is first shown the daily reward: closed
		if (p.RunUntil(() => RwdUI.IsOpen, 30)) p.Click("RwdUI.guiClose");
		return p;
	}

	/// <summary>The game in the house of a player past the tutorial (its last task done): the news poll runs.</summary>
	public Player PastTutorial()
	{
		var p = InHouse();
		// Already past the guide: no new login is needed.
		if (!TaskManager.IsOnGuide) return p;
		// Marked on the server; the client learns of it at a new login.
		Held(() => Me.TasksDone.Add(TaskManager.TASK_ID_LAST));
		return Relogin();
	}

	/// <summary>Reads what the server holds while it answers no command.</summary>
	public T Held<T>(Func<T> read)
	{
		// The server state object is the lock, so a read never overlaps a command being answered.
		lock (Server.State)
		{
			return read();
		}
	}

	/// <summary>The player as head of a family, on the server and the client: one made for the test when the player has none.</summary>
	public Server.Clan FamilyHead()
	{
		var clan = Held(() =>
		{
			var c = Server.State.ClanOf(Me);
			if (c == null)
			{
				// A new family, with its name Base64 encoded as the server keeps names.
				c = new Server.Clan { Id = Server.State.NextLot++, Name = CommonUtils.Base64Encode("Pack"), Expire = DateTime.Now.AddDays(3) };
				Server.State.Clans.Add(c);
			}
			// 100 is the head's post, matching the family_post set on the client below.
			c.Members[Me.Id] = 100;
			return c;
		});
		DataFactory.MyUserData.family_id = clan.Id;
		DataFactory.MyUserData.family_post = 100;
		FamilyUI.LogouGC();
		return clan;
	}

	/// <summary>The server's record of the player who is logged in.</summary>
	public Server.Player Me => Server.State.Get(DataFactory.MyUserId);

	public void Dispose()
	{
		Server.Dispose();
	}
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameRun>
{
}
