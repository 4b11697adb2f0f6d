/*
 * Extends the approach. Once fight_start has lasted keepTime seconds, a coin flip decides the
 * loser, once per Start, and starting the run behaviour sends this dog along a path to a random
 * house position.
 */
using UnityEngine;

/// <summary>
/// 打架: 走到对方面前打一阵, 输的一方跑开
/// </summary>
public class CmdIAFight : CmdIAApproach
{
	private bool decided;

	public CmdIAFight()
	{
		toCmd = "cmd_ia_fight_to";
		range = 2500f;
	}

	public override bool Start()
	{
		decided = false;
		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		switch (NowBehav)
		{
			case ("cmd_ia_fight_start"):
				DogScript.RotateTowards(anotherPos);
				// BehavStart resets loopTime, so the default keepTime of 5 seconds counts from the
				// start of fight_start; decided stops a second flip on later frames.
				if (!decided && Time.time - loopTime > keepTime && Another != null)
				{
					decided = true;
					if (Random.Range(0, 2) == 0)
					{
						// 自己输了: 败下阵来跑开
						AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, cmdBaseData.Name, "cmd_ia_fight_end");
						PlayAnotherNext (toCmd);
					}
					else
					{
						// 对方输了跑开
						AnimationManager.GetInstance(Another.name).PlayTargetAnimation(Another.animation, toCmd, "cmd_ia_fight_to_run");
						PlayNext ();
					}
				}
				break;
		}
		return ret;
	}

	public override bool BehavStart ()
	{
		var flag = base.BehavStart ();
		switch (NowBehav)
		{
			case ("cmd_ia_fight_run"):
				BuildPath (House.i.RdmPosi());
				break;
		}
		return flag;
	}
}
