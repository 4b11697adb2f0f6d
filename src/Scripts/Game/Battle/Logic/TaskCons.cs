/// <summary>
/// 战斗界面的任务事件（TaskManager.TARGET_TYPE_*）
/// </summary>
public class TaskCons
{
    public class TaskEvent
    {
        /// <summary>
        /// Shares its value with TaskManager's skill-study target type.
        /// </summary>
        public const int BattleLearnOneSkill = TaskManager.TARGET_TYPE_STUDY_SKILL;  // 学习技能
    }
}
