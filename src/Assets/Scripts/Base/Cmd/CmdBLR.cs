/*
 * On the first DoSomething after Start, picks left or right with even odds and plays that
 * look-back by name. The played flag stops later frames from picking again, and a missing command
 * is skipped.
 */
using UnityEngine;

/// <summary>
/// 回头看: 随机向左或向右回头(CmdLookBackL / CmdLookBackR 的指令)
/// </summary>
public class CmdBLR : CmdBehavBase
{
	private bool played;

	public override bool Start()
	{
		played = false;
		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		if (!played)
		{
			played = true;
			string clsName = Random.Range(0, 2) == 0 ? "CmdLookBackL" : "CmdLookBackR";
			CmdBaseData lookBack = CmdBase.GetCmdBaseDataByClsName(DogName, clsName);
			if (lookBack != null)
			{
				AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, lookBack.Name);
			}
		}
		return ret;
	}
}
