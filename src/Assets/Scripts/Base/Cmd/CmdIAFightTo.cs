using UnityEngine;

/// <summary>
/// 被打: 面向对方还手, 输了就跑开
/// </summary>
public class CmdIAFightTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_fight_to"):
			case ("cmd_ia_fight_to_start"):
				DogScript.RotateTowards(anotherPos);
				break;
		}
		return ret;
	}

	public override bool BehavStart ()
	{
		var flag = base.BehavStart ();
		switch (NowBehav)
		{
			case ("cmd_ia_fight_to_run"):
				BuildPath (House.i.RdmPosi());
				break;
		}
		return flag;
	}

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");
		return base.End();
	}
}
