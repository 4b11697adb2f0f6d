/// <summary>
/// 用户数据变化触发的任务事件（TaskManager.TARGET_TYPE_*）
/// </summary>
public enum EventTask
{
    JOIN_FAMILY_1_TIME = TaskManager.TARGET_TYPE_JOIN_FAMILY,  // 第一次加入家族
}
