/*
 * Turns toward the partner only during cmd_ia_intimate_to, sets setAITime on each step, and resets
 * the partner with cmd_ia_end when it ends.
 */
using UnityEngine;

/// <summary>
/// 被亲近: 转向对方等着, 对方靠过来后一起亲近
/// </summary>
public class CmdIAIntimateTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_intimate_to"):
				DogScript.RotateTowards(anotherPos);
				break;
		}
		return ret;
	}

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");
		return base.End();
	}
}
