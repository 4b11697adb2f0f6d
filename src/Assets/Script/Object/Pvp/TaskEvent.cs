/// <summary>
/// 战斗结果的任务事件（TaskManager.TARGET_TYPE_*）
/// </summary>
public class TaskEvent
{
    /// <summary>
    /// Each constant is fixed at compile time to the TaskManager value it names, so the two names
    /// are interchangeable.
    /// </summary>
    public const int Battle = TaskManager.TARGET_TYPE_FIGHT;                  // 战斗胜利
    public const int ConquestBoss = TaskManager.TARGET_TYPE_CONQUER;          // 领地征服
    public const int ConquestBossInTower = TaskManager.TARGET_TYPE_BEAT_BOSS; // 爬塔挑战Boss
}
