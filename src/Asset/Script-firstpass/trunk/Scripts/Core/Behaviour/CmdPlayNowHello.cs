/// <summary>
/// Declares no members and reuses CmdPlayNow's timing and path logic as is.
/// </summary>
public class CmdPlayNowHello : CmdPlayNow
{

}
