/*
 * Checks boot: a start the platform refuses shows its alert and quits after "ok", and a new guest
 * ends in the house with one dog, Rex.
 */
using Xunit;

/// <summary>
/// The collection shares one GameRun across its test classes and runs them one at a time.
/// </summary>
[Collection("game")]
public class BootTests
{
	readonly GameRun run;

	public BootTests(GameRun run)
	{
		this.run = run;
	}

	[Fact]
	public void StartEndsInTheRefusalAlertAndQuitsWhenThePlatformRefuses()
	{
		var p = run.Start();

		Assert.Contains(LangMgr.GetMsgContent("10154"), p.Alert);
		p.Command("ok");
		Assert.True(p.Quit);
		Assert.False(p.InGame);
	}

	[Fact]
	public void NewGuestLogsInAdoptsADogAndEntersTheHouse()
	{
		var p = run.InHouse();

		Assert.Equal(Locale.Room, Global.i.loc);
		var dog = Assert.Single(run.Me.Dogs);
		Assert.Equal("Rex", dog.Name);
		Assert.Equal(dog.Name, DataFactory.MyGameData.Name);
		Assert.NotNull(DogMgr.i.iDog);
	}
}
