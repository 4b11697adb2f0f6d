/*
 * Runs the approach start, then replaces its path with a point 20 units behind the partner.
 */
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

	public override bool End()
	{
		// 表演完了, 在别人家里就向对方的狗狗求婚; 对方已经同意了 (6, 7) 就开始恋爱 (交配小游戏)
		if (!Global.i.IsMyRoom && iGameData != null && tGameData != null)
		{
			InterData inter = InterMng.Instance.GetInterDataByKey(iGameData.key, tGameData.key);
			// Only baby values 6 and 7 open the mating game; any other value, or no record at all,
			// opens a request instead.
			if (inter != null && (inter.baby == 6 || inter.baby == 7))
				BabyUI.OpenUI(BabyUI.TYPE_XXOO, inter);
			else
				BabyUI.OpenUI(BabyUI.TYPE_REQ, iGameData.key, tGameData.key);
		}
		return base.End();
	}
}
