/// <summary>
/// 成就的一个阶段：达到 Val 即获得，lvl 为杯的等级（1铜 2银 3金），awardId 为奖励道具
/// </summary>
public class AchieveItem
{
	public string Name;
	public int Val;
	public int lvl;
	public string awardId;

	public bool HasAward()
	{
		return !string.IsNullOrEmpty(awardId);
	}
}
