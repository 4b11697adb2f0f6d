/// <summary>
/// 任务目标：事件类型（TaskManager.TARGET_TYPE_*）、次数、指定道具
/// </summary>
public class Target
{
    /// <summary>
    /// Key in both task dictionaries, so each type has one target.
    /// </summary>
    public int type;
    public int val;
    public string itemId;
}
