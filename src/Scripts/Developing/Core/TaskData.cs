/*
 * Progress is kept per target type, one Target each, created the first time it is set.
 * AddTargetVal adds to the current value, treating a missing target as 0. IsComplete compares that
 * progress with the TaskProp that TaskManager returns for Id.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 玩家正在进行（或当天完成）的任务及其目标进度
/// </summary>
public class TaskData
{
    public string Id;
    public int ArrowIdx;         // 指引进行到第几步
    public string CompleteDate;  // 日常任务完成日期 yyyy-MM-dd

    private Dictionary<int, Target> targets = new Dictionary<int, Target>();

    public void AddTarget(Target target)
    {
        // A second target of the same type replaces the first.
        targets[target.type] = target;
    }

    public Target GetTarget(int type)
    {
        Target target;
        targets.TryGetValue(type, out target);
        return target;
    }

    public void SetTargetVal(int type, int val)
    {
        Target target = GetTarget(type);
        if (target == null)
        {
            target = new Target();
            target.type = type;
            AddTarget(target);
        }
        target.val = val;
    }

    public void AddTargetVal(int type, int cnt)
    {
        Target target = GetTarget(type);
        SetTargetVal(type, (target == null ? 0 : target.val) + cnt);
    }

    // 配置中的每个目标都达到次数即完成；日常任务只算今天完成的
    public bool IsComplete()
    {
        TaskProp prop = TaskManager.GetTask(Id);
        if (prop == null)
        {
            return false;
        }
        // A daily task dated other than today is not complete; an empty date falls through to the
        // progress check.
        if (prop.type == TaskManager.TASK_TYPE_DAILY && !string.IsNullOrEmpty(CompleteDate)
            && CompleteDate != DateTime.Now.ToString("yyyy-MM-dd"))
        {
            return false;
        }
        foreach (Target need in prop.TargetDict.Values)
        {
            Target done = GetTarget(need.type);
            // Example: the config needs 3 and progress is 2, so the result is false; missing
            // progress counts as 0.
            if ((done == null ? 0 : done.val) < need.val)
            {
                return false;
            }
        }
        return true;
    }
}
