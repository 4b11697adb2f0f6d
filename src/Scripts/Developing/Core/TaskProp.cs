/*
 * Holds one task's config fields, the guide arrays for each step, and its targets keyed by type.
 * AddTarget overwrites a target of the same type, and GetTarget returns null for an unknown type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务配置（xml/lang/task 的一条）
/// </summary>
public class TaskProp
{
    public string Id;
    public string name;
    public int type;          // TaskManager.TASK_TYPE_*
    public string content;
    public int Val;
    public string pre;        // 前置任务
    public int lvl;
    public string item;       // 奖励道具，逗号分隔
    public string PreItem;    // 指引前发放的道具
    public int RMB;
    public int money;
    public int exp;
    public string img;
    public string rewardTxt;

    // 指引：每一步的操作（TaskManager.OPT_*）、箭头方向、箭头位置、高亮区域
    public int[] Arrow;
    public int[] direct;
    public Vector2[] Pos;
    public float[][] Shadepos;

    /// <summary>
    /// TaskData.IsComplete treats these values as the counts to reach.
    /// </summary>
    public Dictionary<int, Target> TargetDict = new Dictionary<int, Target>();

    public void AddTarget(Target target)
    {
        TargetDict[target.type] = target;
    }

    public Target GetTarget(int type)
    {
        Target target;
        TargetDict.TryGetValue(type, out target);
        return target;
    }
}
