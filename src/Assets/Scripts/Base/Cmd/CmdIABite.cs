using UnityEngine;

/// <summary>
/// 咬: 走到对方身边咬一口, 对方瘸着走开
/// </summary>
public class CmdIABite : CmdIAApproach
{
	public CmdIABite()
	{
		toCmd = "cmd_ia_bite_to";
		range = 2000f;
	}
}
