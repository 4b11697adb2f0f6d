/// <summary>
/// Declares nothing of its own; all behaviour is inherited from CmdPlayNow.
/// </summary>
public class CmdPlayNowStandup : CmdPlayNow
{
}
