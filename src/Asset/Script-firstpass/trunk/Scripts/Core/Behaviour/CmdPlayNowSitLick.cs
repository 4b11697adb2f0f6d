/// <summary>
/// Adds no members; CmdPlayNow supplies its start path and phase timers.
/// </summary>
public class CmdPlayNowSitLick : CmdPlayNow
{

}
