using UnityEngine;

/// <summary>
/// 被咬: 面向对方等着, 被咬后瘸着走开
/// </summary>
public class CmdIABiteTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_bite_to"):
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
			case ("cmd_ia_bite_to_lame"):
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
