/*
 * A double-click uses the firework through GameUtils once. A coroutine then moves it up at 150
 * units per second for two seconds before calling GC.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 烟花: 放在院子里, 双击点燃(向服务器使用道具), 升空后消失
/// </summary>
public class FireWork : ItemBase
{
	private bool fired;

	public void DoubleClick(FingerTouch evt)
	{
		if (fired || targetData == null)
		{
			return;
		}
		fired = true;
		GameUtils.UseFirwork(targetData, targetData.sId, targetData.idx, DataFactory.MyUserId, 0);
		StartCoroutine(Fly());
	}

	private IEnumerator Fly()
	{
		float start = Time.time;
		while (Time.time - start < 2f)
		{
			transform.position += Vector3.up * 150f * Time.deltaTime;
			yield return null;
		}
		GC();
	}
}
