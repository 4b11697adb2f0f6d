/*
 * Sets setAITime on every step and resets the partner with cmd_ia_end when it ends.
 */
using UnityEngine;

/// <summary>
/// 被交配: 背对着对方站定等着
/// </summary>
public class CmdIAXXOOTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		return ret;
	}

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");
		return base.End();
	}
}
