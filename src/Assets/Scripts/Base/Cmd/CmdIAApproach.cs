/*
 * Start fails without a partner; otherwise it builds a path to the partner and puts the partner
 * into toCmd. Each step first handles the approach behaviour and then any timed _loop behaviour,
 * advancing both dogs together each time.
 */
using UnityEngine;

/// <summary>
/// 走到对方身边再一起表演的互动(交配, 顶牛, 打架, 咬): 对方先播 toCmd 等着,
/// 走近后双方进入下一个行为, 循环行为(_loop)持续 keepTime 秒后双方再往下播
/// </summary>
public class CmdIAApproach : CmdIABase
{
	protected string toCmd;
	protected float range = 3000f;
	protected float keepTime = 5f;
	protected float loopTime;

	public override bool Start()
	{
		if (Another == null)
			return false;

		BuildPath (anotherPos);

		// distance is compared with a squared length, so range acts as a squared radius: range
		// 3000 at scale 1 means about 54.8 units.
		distance = range * scale * anotherScale;

		PlayAnotherAnim (toCmd);

		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		if (NowBehav == cmdBaseData.behav)
		{
			DogScript.RotateTowards(anotherPos);

			if ((DogTf.position - anotherPos).sqrMagnitude < distance)
			{
				FollowScript.ClearPoints ();
				PlayNext ();
				PlayAnotherNext (toCmd);
			}
		}
		else if (NowBehav != null && NowBehav.EndsWith("_loop") && Time.time - loopTime > keepTime)
		{
			PlayNext ();
			PlayAnotherNext (toCmd);
		}
		return ret;
	}

	public override bool BehavStart ()
	{
		// Every behaviour start resets loopTime, so keepTime counts from the moment the _loop
		// behaviour itself began.
		loopTime = Time.time;
		return base.BehavStart ();
	}

	public override bool PreEnd()
	{
		TaskManager.TaskExecute((int)TaskMess.MsgType.User, 1);
		return base.PreEnd();
	}

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");

		return base.End();
	}
}
