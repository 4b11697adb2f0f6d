/*
 * Clears pending follow points, when a follow script exists, before the base start runs.
 */
using UnityEngine;

/// <summary>
/// 自主表演: 就地趴下
/// </summary>
public class CmdAIPaxia : CmdBehavBase
{
	public override bool Start()
	{
		if (FollowScript != null)
		{
			FollowScript.ClearPoints ();
		}
		return base.Start();
	}
}
