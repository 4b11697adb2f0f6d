// 宠物与活动的任务事件（TaskManager.TARGET_TYPE_*）
public class TaskType {
	/// <summary>
	/// Aliases two TaskManager target-type constants as FOUR_CALL and OPEN_LUCK_HOUR.
	/// </summary>
	public const int FOUR_CALL = TaskManager.TARGET_TYPE_CALL;            // 叫小狗，小狗跑到身边
	public const int OPEN_LUCK_HOUR = TaskManager.TARGET_TYPE_CHOUJIANG;  // 幸运转盘抽奖
}
