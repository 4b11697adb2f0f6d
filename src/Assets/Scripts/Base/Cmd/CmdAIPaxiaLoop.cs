/*
 * Start picks a hold of 5 to 15 seconds. DoSomething runs the base step, then calls PlayNext once
 * the hold has passed and restarts the timer.
 */
using UnityEngine;

/// <summary>
/// 自主表演: 趴着不动, 趴够一阵(5~15秒)再起来; 任何操作指令都能打断
/// </summary>
public class CmdAIPaxiaLoop : CmdBehavBase
{
	private float startTime;
	private float keepTime;

	public override bool Start()
	{
		startTime = Time.time;
		keepTime = Random.Range(5f, 15f);
		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		if (Time.time - startTime > keepTime)
		{
			startTime = Time.time;
			PlayNext ();
		}
		return ret;
	}
}
