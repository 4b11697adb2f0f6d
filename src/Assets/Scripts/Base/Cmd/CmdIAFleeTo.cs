/*
 * Subclasses fill faceBehavs and fleeBehav. Each step turns toward the partner during any listed
 * behaviour, starting fleeBehav sets a path to a random house position, and ending resets the
 * partner.
 */
using UnityEngine;

/// <summary>
/// 被动的一方: 面向对方, 到了走开的那一步就跑到别处, 结束时对方也结束
/// </summary>
public class CmdIAFleeTo : CmdIABase
{
	protected string[] faceBehavs;	// 面向对方的步骤
	protected string fleeBehav;		// 走开的步骤

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		if (System.Array.IndexOf(faceBehavs, NowBehav) >= 0)
		{
			DogScript.RotateTowards(anotherPos);
		}
		return ret;
	}

	public override bool BehavStart ()
	{
		var flag = base.BehavStart ();
		if (NowBehav == fleeBehav)
		{
			BuildPath (House.i.RdmPosi());
		}
		return flag;
	}

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");
		return base.End();
	}
}
