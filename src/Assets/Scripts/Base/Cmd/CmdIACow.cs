/*
 * Adds motion on top of the approach logic: during cow_start the dog turns toward the partner, and
 * during cow_loop it also pushes forward at 15 units per second.
 */
using UnityEngine;

/// <summary>
/// 顶牛: 走到对方面前, 顶着对方往前推
/// </summary>
public class CmdIACow : CmdIAApproach
{
	public CmdIACow()
	{
		toCmd = "cmd_ia_cow_to";
		range = 2500f;
		keepTime = 3f;
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		switch (NowBehav)
		{
			case ("cmd_ia_cow_start"):
				DogScript.RotateTowards(anotherPos);
				break;
			case ("cmd_ia_cow_loop"):
				DogScript.RotateTowards(anotherPos);
				DogTf.Translate (Vector3.forward * Time.deltaTime * 15f);
				break;
		}
		return ret;
	}
}
