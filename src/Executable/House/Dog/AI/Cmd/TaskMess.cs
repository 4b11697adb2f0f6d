// 狗与主人互动后通知任务系统的消息
public class TaskMess
{
	public enum MsgType
	{
		/// <summary>
		/// Shares its value with TaskManager's touch target type.
		/// </summary>
		User = TaskManager.TARGET_TYPE_TOUCH,	// 与主人亲热（拥抱、舔、亲昵）
	}
}
