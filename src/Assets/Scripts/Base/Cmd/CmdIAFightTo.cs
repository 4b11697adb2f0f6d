/// <summary>
/// 被打: 面向对方还手, 输了就跑开
/// </summary>
public class CmdIAFightTo : CmdIAFleeTo
{
	public CmdIAFightTo()
	{
		faceBehavs = new[] { "cmd_ia_fight_to", "cmd_ia_fight_to_start" };
		fleeBehav = "cmd_ia_fight_to_run";
	}
}
