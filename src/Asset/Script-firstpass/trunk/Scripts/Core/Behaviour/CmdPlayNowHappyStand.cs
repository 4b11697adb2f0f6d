/// <summary>
/// Empty subclass; CmdPlayNow's Start and DoSomething drive all of its phases.
/// </summary>
public class CmdPlayNowHappyStand : CmdPlayNow
{

}
