// 宠物的生活状态（饥饿、口渴、清洁、健康、快乐的总比例）
public enum CatLifeProperties
{
	/// <summary>
	/// Four ordered grades, from Bad (0) to Perfect (3).
	/// </summary>
	Bad,
	Normal,
	Good,
	Perfect,
}
