// 任务指引的操作（TaskManager.OPT_*）
public class TaskOptType {
	/// <summary>
	/// Names TaskManager.OPT_GO_OUT_BEGIN as TO_YARD for task-guide steps.
	/// </summary>
	public const int TO_YARD = TaskManager.OPT_GO_OUT_BEGIN;  // 镜头转向院子，出门开始
}
