using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace GamesNewsJob;

[Collection("game")]
public class OptionsJobTests
{
	readonly GameRun run;
	public OptionsJobTests(GameRun run) { this.run = run; }

	static GameHost.Player Open(GameHost.Player p)
	{
		p.Click("FixUi.opt");
		Assert.True(p.RunUntil(() => p.Find("OptUI.btnMusic")?.activeInHierarchy == true, 30), p.State());
		// a moment for the effects that fly over the screen
		p.Frames(20);
		return p;
	}

	[Fact]
	public void OptionsTurnMusicAndSoundOffAndOnAndKeepThem()
	{
		var p = Open(run.InHouse());
		p.Click("OptUI.btnMusic");
		p.Click("OptUI.btnEffect");
		Assert.False(Constants.isMusicOn || Constants.isEffectOn);
		// Each setting is kept as "0" or "1", music first.
		Assert.Equal("00", PlayerPrefs.GetString("music") + PlayerPrefs.GetString("soundEffect"));
		p.Click("OptUI.btnMusic");
		p.Click("OptUI.btnEffect");
		Assert.True(Constants.isMusicOn && Constants.isEffectOn);
		Assert.Equal("11", PlayerPrefs.GetString("music") + PlayerPrefs.GetString("soundEffect"));
		p.Click("OptUI.btnClose");
		Assert.False(p.Find("OptUI.btnMusic").activeInHierarchy);
	}

	[Fact]
	public void LoggingOutAsAGuestFirstOffersToBindAnAccountAndClosingThatKeepsTheGame()
	{
		var p = Open(run.InHouse());
		p.Click("OptUI.btnLogout");
		Assert.True(p.RunUntil(() => p.Alert != null, 10), p.State());
		// The alert text is wrapped, so its line breaks are removed before comparing.
		Assert.Contains(MsgManager.GetMsgContent("10152"), p.Alert.Replace("\n", ""));
		p.Command("close");
		p.Frames(5);
		Assert.Null(p.Alert);
		// Still in the game, and the account still not bound.
		Assert.True(p.InGame && !LoginUi.isBind);
		p.Click("OptUI.btnClose");
	}
}

[Collection("game")]
public class ProfileJobTests
{
	readonly GameRun run;
	public ProfileJobTests(GameRun run) { this.run = run; }

	static void Type(GameHost.Player p, string box, string text)
	{
		p.Click(box);
		p.Command("type " + text);
	}

	[Fact]
	public void EditingMyProfileSavesNickSignBirthdayAndSexOnTheServer()
	{
		var p = run.InHouse();
		p.Frames(20);
		p.Click("UserUi.user");
		Assert.True(p.RunUntil(() => SelfInfo.i != null, 30), p.State());
		p.Frames(2);
		Assert.Equal("ID:" + run.Me.Id, SelfInfo.i.txtID.text);
		// Rex is the name InHouse gives a new guest's dog.
		Assert.Single(SelfInfo.i.parentTransform.GetComponentsInChildren<CatItem>(), c => c.transform.Find("txtName").GetComponent<TextMesh>().text == "Rex");
		p.Click("SelfInfo.modifyOrSave");
		Type(p, "txtChNickBox", "Max");
		Type(p, "txtChSignBox", "Hello");
		Type(p, "txtYYBox", "2010");
		Type(p, "txtMMBox", "5");
		Type(p, "txtDDBox", "6");
		p.Click("SelfInfo.btnFemale");
		p.Click("SelfInfo.modifyOrSave");
		Assert.True(p.RunUntil(() => run.Me.Nick == "Max", 100), p.State());
		// The birthday is joined with dashes, without padding; female is sent as "2".
		Assert.Equal(("Hello", "2010-5-6", "2"), (run.Me.Sign, run.Me.Birthday, run.Me.Sex));
		Assert.Equal("Max", SelfInfo.i.txtNick.text);
		p.Click("SelfInfo/OnClickClose");
	}

	[Fact]
	public void TheAvatarIsTheNewestPhotoOfTheDeviceAndIsUploadedWithTheProfile()
	{
		var p = run.InHouse();
		try
		{
			// a photo taken with the camera button, saved to the device's album
			p.Frames(20);
			p.Click("UserUi.guiCamera");
			p.Click("ScreenShot/OnCapture");
			Assert.True(p.RunUntil(() => ScreenShotShow.i.txt_time.text.Length > 0, 30), p.State());
			p.Click("ScreenShotShow/OnSave");
			// [0] is the new photo only while it is the album's one file.
			string photo = System.IO.Directory.GetFiles(Native.i.ablumSavePath)[0];

			p.Click("UserUi.user");
			Assert.True(p.RunUntil(() => SelfInfo.i != null, 30), p.State());
			p.Frames(2);
			p.Click("SelfInfo.modifyOrSave");
			p.Click("SelfInfo.portChange");
			p.Click("SelfInfo.modifyOrSave");
			// The uploaded picture is named by the player's id.
			string img = run.Me.Id + "_head.jpg";
			// the profile and the picture go up in two requests
			Assert.True(p.RunUntil(() => run.Server.State.Files.ContainsKey(img) && run.Me.Img == img, 100), p.State());
			// The upload is byte for byte the photo saved to the album.
			Assert.Equal(System.IO.File.ReadAllBytes(photo), run.Server.State.Files[img]);
			p.Click("SelfInfo/OnClickClose");
		}
		finally
		{
			// the album has a photo more: the next test starts a new game
			run.P = null;
		}
	}

	[Fact]
	public void BackLeavesTheEditWithoutSaving()
	{
		var p = run.InHouse();
		p.Frames(20);
		p.Click("UserUi.user");
		Assert.True(p.RunUntil(() => SelfInfo.i != null, 30), p.State());
		p.Frames(2);
		string nick = run.Me.Nick;
		// Only the requests after this count are checked.
		int sent = run.Server.Received.Count;
		p.Click("SelfInfo.modifyOrSave");
		Type(p, "txtChNickBox", "Zed");
		p.Click("SelfInfo.back");
		p.Frames(10);
		Assert.DoesNotContain(run.Server.Received.GetRange(sent, run.Server.Received.Count - sent), f => f["m"] == "u" && f["cmd"] == "4");
		Assert.Equal(nick, run.Me.Nick);
		Assert.Equal(DataFactory.MyUserData.NickName, SelfInfo.i.txtNick.text);
		Assert.False(SelfInfo.i.txtChNick.gameObject.activeInHierarchy);
		p.Click("SelfInfo/OnClickClose");
	}
}

[Collection("game")]
public class NewsJobTests
{
	readonly GameRun run;
	public NewsJobTests(GameRun run) { this.run = run; }

	/// <summary>Another player (found by his nick, or made), who sends the server a command in his own session.</summary>
	internal static Server.Player Other(GameRun run, string nick)
	{
		// Found or added under the server lock; the session set from the nick gives his commands
		// one to answer in.
		var o = run.Held(() => run.Server.State.Players.Find(x => x.Nick == nick) ?? run.Server.State.Add("device-" + nick));
		o.Nick = nick;
		o.Session = "session-" + nick;
		return o;
	}

	[Fact]
	public void AVisitAndAFriendRequestDuringTheGameShowInMyNewsAtTheNextPollAndTheRequestIsAccepted()
	{
		// past the first steps' guide, during which no news is fetched
		var p = run.PastTutorial();
		string me = DataFactory.MyUserId;
		try
		{
			var ann = Other(run, "Ann");
			// A single bar, so both removals run: neither is a friend of the other before the
			// request.
			run.Held(() => run.Me.Friends.Remove(ann.Id) | ann.Friends.Remove(me));
			// Ann visits, then asks to be a friend, each in her own session.
			run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "u", ["cmd"] = "1", ["i"] = me, ["vr"] = "1" }, ann.Session);
			run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "u", ["cmd"] = "5", ["i"] = me }, ann.Session);
			// a minute later the game asks for the news since its last look
			HouseMenu.MinutePasses(p);
			Assert.True(p.RunUntil(() => MsgManager.Instance.GetMsgDataList(me, 5).Exists(m => m.fromId == ann.Id), 100), p.State());
			// the poll after it brings them no second time, though they fell in the second of the first
			System.Func<int> polls = () => run.Server.Received.Count(r => r.GetValueOrDefault("m") == "m" && r.GetValueOrDefault("gt") == "2");
			// Both taken before the second poll; the same count afterwards means nothing came
			// twice.
			int polled = polls(), shown = MsgManager.Instance.GetMsgDataList(me, 5).Count(m => m.fromId == ann.Id);
			HouseMenu.MinutePasses(p);
			Assert.True(p.RunUntil(() => polls() > polled, 100), p.State());
			p.Frames(30);
			Assert.Equal(shown, MsgManager.Instance.GetMsgDataList(me, 5).Count(m => m.fromId == ann.Id));
			p.Click("UserUi.guiMsgs");
			Assert.True(p.RunUntil(() => NewsUI.IsOpen, 100), p.State());
			p.Frames(2);
			Assert.Contains(NewsUI.i.GetComponentsInChildren<GUIText>(), t => t.text.Contains(MsgManager.GetMsgContent("10003", new[] { "Ann" })));
			// the requests tab: her row, its detail button, and the request accepted
			p.Click("NewsUI.guiMenuNotice");
			// 10099 is the friend request's message.
			var row = NewsUI.i.itemList.First(r => r.fromUserId == ann.Id && r.msgData?.MsgId == "10099");
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.msgText);
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.guiDetail);
			Assert.Contains(MsgManager.GetMsgContent("10099", new[] { "Ann" }), p.Alert.Replace("\n", ""));
			p.Command("ok");
			// Accepted: Ann is now among the player's friends on the server.
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Friends.Contains(ann.Id)), 100), p.State());
			p.Click("NewsUI.btnClose");
			Assert.False(NewsUI.IsOpen);
		}
		finally
		{
			// back in the guide for the next tests: a new start logs in again
			run.Me.TasksDone.Remove(TaskManager.TASK_ID_LAST);
			run.P = null;
		}
	}
}

[Collection("game")]
public class BoardJobTests
{
	readonly GameRun run;
	public BoardJobTests(GameRun run) { this.run = run; }

	[Fact]
	public void AMessageOnMyBoardIsAnsweredFromItsCardAndItsWriterBlacklisted()
	{
		var p = run.InHouse();
		long gm = run.Me.Gm;
		// 100 coins to buy the mailbox; the old sum is put back at the end.
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 100;
		var dee = NewsJobTests.Other(run, "Dee");
		try
		{
			// a mailbox bought and put by the door
			HouseMenu.TakeOut(p, 2, "40b00001");
			Assert.True(p.RunUntil(() => House.i.msgBox.gameObject.activeInHierarchy, 100), p.State());

			// another player leaves a message; at my next start the mailbox opens my board with it
			run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "em", ["cmd"] = "2", ["tu"] = run.Me.Id, ["em"] = CommonUtils.Base64Encode("Nice garden") }, dee.Session);
			// With no game kept, InHouse makes a new start.
			run.P = null;
			p = run.InHouse();
			Assert.True(p.RunUntil(() => EmailMng.i.GetMsgList(run.Me.Id)?.Count > 0 && House.i.msgBox.gameObject.activeInHierarchy, 100), p.State());
			p.Frames(20);
			// A start can open the daily reward over the house, so it is closed first.
			if (RwdUI.IsOpen) p.Click("RwdUI.guiClose");
			p.Click("House.msgBox");
			Assert.True(p.RunUntil(() => NewsUI.IsOpenType(NewsUI.SHOW_TYPE_EMAIL), 100), p.State());
			p.Frames(2);
			// her row: the answer button opens the card to her, with its blacklist button
			var row = NewsUI.i.itemList.First(r => r.fromUserId == dee.Id);
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.msgText);
			InterGiftJobTests.InterGiftJobRankTests.Tap(p, row.guiBtnBack);
			Assert.True(p.RunUntil(() => GiftUI.IsOpen && p.Find("Acknowledge.gameO_btnBlackList")?.activeInHierarchy == true, 100), p.State());
			p.Click("Acknowledge.gameO_btnBlackList");
			Assert.Contains(MsgManager.GetMsgContent("10260"), p.Alert);
			p.Command("ok");
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Black.Contains(dee.Id)), 100), p.State());
			p.Click("panel_acknowledage/close");
			Assert.False(GiftUI.IsOpen);

			// the board's own button writes a message on it
			p.Click("NewsUI.guiBtnEmail");
			Assert.True(p.RunUntil(() => GiftUI.IsOpen && p.Find("Acknowledge.gameO_btnMid")?.activeInHierarchy == true, 100), p.State());
			p.Click("Acknowledge.script_input");
			p.Command("type Welcome all");
			p.Click("Acknowledge.gameO_btnMid");
			// The tip's text is wrapped, so its line breaks are removed before comparing.
			Assert.Contains(MsgManager.GetMsgContent("10045", new[] { LocalLang.CommConst.GIFT_EMAIL_TITLE }), TipDlg.i.m_content.text.Replace("\n", ""));
			p.Click("TipDlg.m_okBtn");
			Assert.True(p.RunUntil(() => run.Held(() => run.Me.Board.Exists(m => m.From == run.Me.Id && CommonUtils.Base64Decode(m.Param) == "Welcome all")), 100), p.State());
		}
		finally
		{
			// Windows shut, and the blacklist and coins put back, so the next test finds the house
			// as before.
			if (GiftUI.IsOpen) GiftUI.Unact();
			if (NewsUI.IsOpen) NewsUI.Unact();
			run.Held(() => run.Me.Black.Remove(dee.Id));
			run.Me.Gm = gm;
			run.P = null;
		}
	}
}

[Collection("game")]
public class CityNoticeJobTests
{
	readonly GameRun run;
	public CityNoticeJobTests(GameRun run) { this.run = run; }

	[Fact]
	public void AnotherPlayersPaidCityNoticeCostsHerBonesAndPlaysInTheMarqueeAtMyNextStart()
	{
		run.InHouse();
		var bea = NewsJobTests.Other(run, "Bea");
		// 10 bones; the notice costs NOTICE_CITY_RMB of them, taken in her session, not the
		// player's.
		bea.Rmb = 10;
		run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "n", ["cmd"] = "4", ["s"] = "2", ["nm"] = CommonUtils.Base64Encode("Puppies for free") }, bea.Session);
		Assert.Equal(10 - Constants.NOTICE_CITY_RMB, bea.Rmb);
		// A new start, where the marquee plays the world's messages.
		run.Start();
		var p = run.InHouse();
		Assert.True(p.RunUntil(() => BrodcastUI.i.sysMsg.text == "Puppies for free", 100), p.State());
		Assert.True(BrodcastUI.i.gameObject.activeInHierarchy);
	}
}

[Collection("game")]
public class CityNoticeSendJobTests
{
	readonly GameRun run;
	public CityNoticeSendJobTests(GameRun run) { this.run = run; }

	[Fact]
	public void ACityNoticeWrittenFromTheCityNewsCostsBonesAndPlaysInTheMarquee()
	{
		var p = run.InHouse();
		long rmb = run.Me.Rmb;
		// 20 bones, put back at the end.
		run.Me.Rmb = DataFactory.MyUserData.rmbMoney = 20;
		ParkJobStreet.Enter(p);
		try
		{
			// the park menu's city news, then its button to write one
			p.Click("FixUi.guiMenuPark");
			p.Frames(30);
			p.Click("FixUi.guiCity");
			Assert.True(p.RunUntil(() => NewsUI.IsOpenType(NewsUI.SHOW_TYPE_CITY) && run.Server.Received.Exists(f => f["m"] == "n" && f["cmd"] == "2"), 100), p.State());
			// its button names what a notice costs
			Assert.Contains(Constants.NOTICE_CITY_RMB + "根骨头", p.Find("NewsUI.txtBtnCity").GetComponent<UnityEngine.GUIText>().text);
			p.Click("NewsUI.guiBtnCity");
			NoticeBoardJobTests.Write(p, "Lost ball found");
			p.Click("GGUI.guiBtnFB");
			Assert.Contains(MsgManager.GetMsgContent("10097", new[] { Constants.NOTICE_CITY_RMB.ToString() }), p.Alert.Replace("\n", ""));
			p.Command("ok");
			Assert.True(p.RunUntil(() => run.Server.State.Notices.Exists(n => n.From == run.Me.Id && CommonUtils.Base64Decode(n.Param) == "Lost ball found"), 100), p.State());
			Assert.Equal(20 - Constants.NOTICE_CITY_RMB, run.Me.Rmb);
			Assert.True(p.RunUntil(() => DataFactory.MyUserData.rmbMoney == run.Me.Rmb, 100), p.State());
			p.Command("ok");
			// the marquee plays it when the game next asks for the world's messages
			typeof(Poller).GetField("prevMinTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Poller.i, System.DateTime.Now.AddMinutes(-1));
			Assert.True(p.RunUntil(() => BrodcastUI.i.sysMsg.text == "Lost ball found", 200), p.State());
			// the system notices beside the city's: one another player posted shows when its tab is tapped
			var bea = NewsJobTests.Other(run, "Bea");
			bea.Rmb = 10;
			run.Server.Answer(new System.Collections.Generic.Dictionary<string, string> { ["m"] = "n", ["cmd"] = "10", ["s"] = "2", ["nm"] = CommonUtils.Base64Encode("Vet open late") }, bea.Session);
			p.Click("NewsUI.guiMenuSys");
			Assert.True(p.RunUntil(() => NewsUI.IsOpenType(NewsUI.SHOW_TYPE_SYS) && NewsUI.i.itemList.Exists(r => r.fromUserId == bea.Id), 100), p.State());
			// a second notice of mine, back on the city's tab: each of the two is listed once
			p.Click("NewsUI.guiMenuCity");
			Assert.True(p.RunUntil(() => NewsUI.IsOpenType(NewsUI.SHOW_TYPE_CITY), 100), p.State());
			var first = run.Server.State.Notices.Last(n => n.From == run.Me.Id).Time;
			// Waits for the clock's second to change, so the two notices do not share a time.
			p.RunUntil(() => System.DateTime.Now.Second != first.Second, 1000);
			p.Click("NewsUI.guiBtnCity");
			NoticeBoardJobTests.Write(p, "Vet wanted");
			p.Click("GGUI.guiBtnFB");
			p.Command("ok");
			Assert.True(p.RunUntil(() => p.Alert != null && p.Alert.Contains(MsgManager.GetMsgContent("10102")), 100), p.State());
			p.Command("ok");
			Assert.True(p.RunUntil(() => NoticeUserMng.i.msgList.Exists(m => m.ParamValues[0] == "Vet wanted"), 100), p.State());
			// Each notice appears once in the list, not added again when the list is refreshed.
			Assert.Single(NoticeUserMng.i.msgList, m => m.ParamValues[0] == "Lost ball found");
			Assert.Single(NoticeUserMng.i.msgList, m => m.ParamValues[0] == "Vet wanted");
		}
		finally
		{
			// The bones are put back on the server and on the client.
			run.Me.Rmb = DataFactory.MyUserData.rmbMoney = (int)rmb;
			// the second notice out of the marquee's list again, which a next start plays whole
			run.Held(() => run.Server.State.World.RemoveAll(w => CommonUtils.Base64Decode(w.Item2) == "Vet wanted"));
			if (NewsUI.IsOpen) NewsUI.Unact();
			GGUI.Unact();
			ParkJobStreet.Home(run, p);
		}
	}
}

[Collection("game")]
public class NoticeBoardJobTests
{
	readonly GameRun run;
	public NoticeBoardJobTests(GameRun run) { this.run = run; }

	/// <summary>In the notice window, empty, the game's prompt; a tap in its box clears it, and the text is typed on the keyboard.</summary>
	internal static void Write(GameHost.Player p, string text)
	{
		Assert.True(p.RunUntil(() => GGUI.IsOpen && GGUI.i.inputMsg == LocalLang.CommConst.STR_NOTICE_MSG, 100), p.State());
		// A click in the box clears the prompt.
		UnityEngine.Host.QueueGuiClick(GGUI.i.inputMsg);
		p.Frames(2);
		Assert.Equal("", GGUI.i.inputMsg);
		UnityEngine.Host.Type(text, false);
		p.Frames(1);
		UnityEngine.Host.Type(text, true);
		p.Frames(1);
	}

	[Fact]
	public void MyHousesNoticeBoardShowsTheGamesPromptWhileEmptyThenWhatIPostOnIt()
	{
		var p = run.InHouse();
		// With no notice yet, the box shows the prompt.
		run.Me.Status = null;
		ParkJobStreet.Enter(p);
		try
		{
			// my house's notice box on the street: the game asks for my notice, an empty one shows the game's own prompt;
			// typed and posted, free of charge
			long rmb = run.Me.Rmb;
			// The player's house box is found by the player's plate.
			p.Click(run.Me.Plate + "/msgBox");
			Write(p, "Back at six");
			Assert.Contains(run.Server.Received, f => f["m"] == "n" && f["cmd"] == "1" && f["u"] == run.Me.Id);
			p.Click("GGUI.guiBtnFB");
			Assert.True(p.RunUntil(() => p.Alert != null, 100), p.State());
			Assert.Contains(MsgManager.GetMsgContent("10102"), p.Alert);
			p.Command("ok");
			Assert.Equal("Back at six", CommonUtils.Base64Decode(run.Me.Status.Param));
			// Posting on one's own board costs nothing.
			Assert.Equal(rmb, run.Me.Rmb);
			Assert.False(GGUI.IsOpen);
			// open again: it shows my notice
			p.Click(run.Me.Plate + "/msgBox");
			Assert.True(p.RunUntil(() => GGUI.IsOpen, 100), p.State());
			Assert.Equal("Back at six", GGUI.i.inputMsg);
		}
		finally
		{
			GGUI.Unact();
			ParkJobStreet.Home(run, p);
		}
	}
}

[Collection("game")]
public class PhotoJobTests
{
	readonly GameRun run;
	public PhotoJobTests(GameRun run) { this.run = run; }

	[Fact]
	public void APictureFramePlacedInTheRoomGetsTheNewestPhotoAndNoneWhileThereIsNone()
	{
		// a new game: a device with no photo yet
		run.P = null;
		var p = run.InHouse();
		long gm = run.Me.Gm;
		// 100 coins to buy the frame; the old sum is put back at the end.
		run.Me.Gm = DataFactory.MyUserData.gameMoney = 100;
		try
		{
			p.Frames(20);
			// a frame bought and placed from the bag
			HouseMenu.TakeOut(p, 2, "40d00001");
			var frame = run.Me.Bag.Find(i => i.Id == "40d00001");
			// Waits until the frame stands in the room.
			Assert.True(p.RunUntil(() => PaintMgr.i.HasTf(frame.Key), 200), p.State());
			// a finger on the empty frame while the device has no photo: the album closes, nothing is sent
			int sent = run.Server.Received.Count;
			Collider framed = PaintMgr.i.GetTf(frame.Key).collider;
			TouchWalkTests.ViewTo(p, framed.bounds.center);
			TouchWalkTests.Finger(p, TouchWalkTests.Seen(framed));
			p.Frames(10);
			// No cmd 13 request since the count, so nothing was sent for the empty frame.
			Assert.DoesNotContain(run.Server.Received.GetRange(sent, run.Server.Received.Count - sent), f => f["m"] == "u" && f["cmd"] == "13");

			// a photo taken with the camera button, saved to the device's album; the frame gets it
			p.Click("UserUi.guiCamera");
			p.Click("ScreenShot/OnCapture");
			Assert.True(p.RunUntil(() => ScreenShotShow.i.txt_time.text.Length > 0, 30), p.State());
			p.Click("ScreenShotShow/OnSave");
			string photo = System.IO.Directory.GetFiles(Native.i.ablumSavePath)[0];
			TouchWalkTests.Finger(p, TouchWalkTests.Seen(framed));
			Assert.True(p.RunUntil(() => run.Server.Received.Exists(f => f["m"] == "u" && f["cmd"] == "13" && f["item_id"] == "40d00001"), 100), p.State());
			// item_p names the file that the photo is uploaded as.
			string name = run.Server.Received.FindLast(f => f["m"] == "u" && f["cmd"] == "13")["item_p"];
			Assert.True(p.RunUntil(() => run.Server.State.Files.ContainsKey(name), 100), p.State());
			Assert.Equal(System.IO.File.ReadAllBytes(photo), run.Server.State.Files[name]);
			// the photo in the frame, and a finger on it shows it full size
			Assert.True(p.RunUntil(() => framed.renderer.materials[1].mainTexture != null, 100), p.State());
			TouchWalkTests.Finger(p, TouchWalkTests.Seen(framed));
			Assert.True(p.RunUntil(() => PicViewUi.i.isAct, 30), p.State());
			Assert.Equal(frame.Key, PicViewUi.i.item.key);
		}
		finally
		{
			HouseMenu.Close(p);
			run.Me.Gm = gm;
			// The album now holds a photo, so the next test makes a new game.
			run.P = null;
		}
	}

	[Fact]
	public void ThePhotoTakenWithTheCameraButtonIsShownAndSavedToTheAlbum()
	{
		var p = run.InHouse();
		p.Frames(20);
		p.Click("UserUi.guiCamera");
		Assert.True(ScreenShot.InScreenShot(), p.State());
		p.Click("ScreenShot/OnCapture");
		Assert.True(p.RunUntil(() => ScreenShotShow.i.txt_time.text.Length > 0, 30), p.State());
		Assert.False(ScreenShot.InScreenShot());
		p.Click("ScreenShotShow/OnSave");
		// Exactly one png in the album after the save.
		Assert.Single(System.IO.Directory.GetFiles(Native.i.ablumSavePath, "*.png"));
	}
}
