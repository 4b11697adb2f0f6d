/// <summary>
/// Empty subclass relying fully on CmdPlayNow's inherited Start and DoSomething.
/// </summary>
public class CmdPlayNowSitShakeHand : CmdPlayNow
{

}
