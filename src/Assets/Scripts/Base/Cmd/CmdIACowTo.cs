/*
 * Faces the partner while waiting and walks backward at 15 units per second while being pushed,
 * the same speed the pusher moves forward; ending resets the partner with cmd_ia_end.
 */
using UnityEngine;

/// <summary>
/// 被顶牛: 面向对方, 被顶着往后退
/// </summary>
public class CmdIACowTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_cow_to"):
				DogScript.RotateTowards(anotherPos);
				break;
			case ("cmd_ia_cow_to_walk_back"):
				DogScript.RotateTowards(anotherPos);
				DogTf.Translate (Vector3.forward * Time.deltaTime * -15f);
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
