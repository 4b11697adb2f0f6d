/// <summary>
/// 被咬: 面向对方等着, 被咬后瘸着走开
/// </summary>
public class CmdIABiteTo : CmdIAFleeTo
{
	public CmdIABiteTo()
	{
		faceBehavs = new[] { "cmd_ia_bite_to" };
		fleeBehav = "cmd_ia_bite_to_lame";
	}
}
