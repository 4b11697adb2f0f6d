using UnityEngine;

/// <summary>
/// 交配: 走到对方身后, 一起表演一阵
/// </summary>
public class CmdIAXXOO : CmdIAApproach
{
	public CmdIAXXOO()
	{
		toCmd = "cmd_ia_xxoo_to";
		range = 2500f;
	}

	public override bool Start()
	{
		if (Another == null)
			return false;

		if (!base.Start ())
			return false;

		// 绕到对方身后
		BuildPath (anotherPos - Another.forward * 20f);
		return true;
	}
}
