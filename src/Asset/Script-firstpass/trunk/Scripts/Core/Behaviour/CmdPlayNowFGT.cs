/// <summary>
/// Inherits all of CmdPlayNow unchanged and declares no members of its own.
/// </summary>
public class CmdPlayNowFGT : CmdPlayNow
{
}
