/// <summary>
/// Inherits CmdPlayNow without changes; no members are added or overridden.
/// </summary>
public class CmdPlayNowHowl : CmdPlayNow
{

}
