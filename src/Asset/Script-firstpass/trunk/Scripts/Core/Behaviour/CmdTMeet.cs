/// <summary>
/// Declares no members; all behaviour is inherited from CmdBehavBase.
/// </summary>
public class CmdTMeet : CmdBehavBase
{

}
