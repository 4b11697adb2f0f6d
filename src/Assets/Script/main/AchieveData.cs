/*
 * Stores one user's achievement values by id, and a missing id reads as 0 through TryGetValue.
 * AddValAndSendMsg adds to the current user's stored value and passes the sum to AchieveManager to
 * record and send.
 */
using System.Collections.Generic;

/// <summary>
/// 一个用户各种成就的当前数值（按成就 id）
/// </summary>
public class AchieveData : BaseData
{
	private Dictionary<string, int> vals = new Dictionary<string, int>();

	public int GetTargetVal(string type)
	{
		int val;
		vals.TryGetValue(type, out val);
		return val;
	}

	public void SetTargetVal(string type, int val)
	{
		vals[type] = val;
	}

	// 自己的成就数值增加 add，并通知服务器
	public static void AddValAndSendMsg(string type, int add)
	{
		AchieveData data = DataFactory.GetData<AchieveData>(DataFactory.MyUserId);
		AchieveManager.SendUpdMsg(type, data.GetTargetVal(type) + add);
	}
}
