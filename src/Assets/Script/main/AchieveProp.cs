/*
 * Keeps one achievement's stages sorted by ascending Val and re-sorts after every add, so
 * GetAchieveItem scans to the last stage at or below a value and GetNextAchieveItem stops at the
 * first stage above it.
 */
using System.Collections.Generic;

/// <summary>
/// 一种成就（xml/lang/achieve_prop 的一条）：content 为目标描述，{0} 处填阶段的数值
/// </summary>
public class AchieveProp
{
	public string id;
	public string content;

	private List<AchieveItem> items = new List<AchieveItem>();

	public void AddAchieveItem(AchieveItem item)
	{
		items.Add(item);
		items.Sort((a, b) => a.Val.CompareTo(b.Val));
	}

	public List<AchieveItem> GetAchieveItemList()
	{
		return items;
	}

	// 当前数值已获得的最高阶段，没有则为 null
	public AchieveItem GetAchieveItem(int val)
	{
		AchieveItem got = null;
		foreach (AchieveItem item in items)
		{
			if (item.Val <= val)
			{
				got = item;
			}
		}
		return got;
	}

	// 下一个要达到的阶段，全部获得则为 null
	public AchieveItem GetNextAchieveItem(int val)
	{
		foreach (AchieveItem item in items)
		{
			if (item.Val > val)
			{
				return item;
			}
		}
		return null;
	}
}
