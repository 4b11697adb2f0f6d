/// <summary>
/// Adds nothing to CmdPlayNow; every phase is handled by the inherited code.
/// </summary>
public class CmdPlayNowGetdown : CmdPlayNow
{
}
