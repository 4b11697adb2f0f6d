/*
 * Holds one dog's command state: the previous, current and queued command objects, plus the idle
 * timer and the look-at flag. The string properties read names, behaviors and the animation from
 * the current command, and setting NowBehav moves the old behavior into PreBehav first.
 */
using UnityEngine;

/// <summary>
/// 狗狗当前的指令状态: 上一个/当前/预先动作之后的指令, 自主表演计时, 是否看着用户
/// </summary>
public class CmdData : BaseData
{
    public CmdBehavBase Pre;
    public CmdBehavBase Now;
    public CmdBehavBase Next;
    //最后一次操作(非自主表演)的时间, 0 表示自主表演中
    public float AITime;
    public bool IsDoing;
    //是否看着用户
    public int LookAt;

    //回到站立状态
    public override void Init(string key)
    {
        Now = CmdBehavClses.GetCmdBehavCls(key, "stand");
        Pre = Now;
        Next = null;
        AITime = 0;
        IsDoing = false;
        // LookAt comes from the stand command's data, or is 0 when that command has no data.
        LookAt = NowCmdBaseData == null ? 0 : NowCmdBaseData.lookAt;
    }

    public CmdBaseData NowCmdBaseData
    {
        get { return Now.cmdBaseData; }
    }

    public string NowState
    {
        get { return StateOf(Now); }
    }

    public string PreState
    {
        get { return StateOf(Pre); }
    }

    public string NextState
    {
        get { return StateOf(Next); }
    }

    private static string StateOf(CmdBehavBase cmd)
    {
        // A null command, or one without data, gives an empty name instead of throwing.
        return cmd == null || cmd.cmdBaseData == null ? string.Empty : cmd.cmdBaseData.Name;
    }

    /// <summary>
    /// 当前指令正在播放的行为, 换行为时记住上一个
    /// </summary>
    public string NowBehav
    {
        get { return Now.NowBehav; }
        set
        {
            Now.PreBehav = Now.NowBehav;
            Now.NowBehav = value;
        }
    }

    public string PreBehav
    {
        get { return Now.PreBehav; }
    }

    //当前行为的动画片段名
    public string NowAnim
    {
        get { return AnimBase.GetAnimBase(BehavBase.GetBehavBaseData(NowBehav).Anim); }
    }

    //无操作超过 AI_NO_OPT_TIME 秒, 该进入自主表演
    public bool IsCrossAITime
    {
        // AITime 0 never counts; more than AI_NO_OPT_TIME seconds must have passed since AITime.
        get { return AITime > 0 && Time.time - AITime > Constants.AI_NO_OPT_TIME; }
    }
}
