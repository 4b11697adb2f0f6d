/*
 * UpdateNowBehaviour sets a deadline from the command's MinSencond and MaxSencond. Each frame,
 * Update compares that deadline with Time.time and, if the dog is still in the same state, plays a
 * random entry from the current command's Nexts. An aiEndTime of 0 means no deadline. When
 * IsCatched is set and the state is goback, Update calls Goback instead.
 */
using UnityEngine;

/// <summary>
/// 狗狗的自主表演: 自主(AI)指令播放够时间后随机换成它的下一个指令; 叼住飞盘后送回来
/// </summary>
public class AiAnim : MonoBehaviour
{
    //嘴里叼着飞盘
    public bool IsCatched;

    private string aiState;
    private float aiEndTime;

    /// <summary>
    /// 开始一个自主表演指令, 按指令的 duration 决定表演多久
    /// </summary>
    public void UpdateNowBehaviour(string state)
    {
        aiState = state;
        aiEndTime = 0;
        CmdBaseData data = CmdBase.GetCmdBaseDataByCmdName(name, state);
        // Commands with no next steps leave aiEndTime at 0, so Update never switches away from
        // them.
        if (data == null || data.Nexts == null || data.Nexts.Length == 0)
        {
            return;
        }
        // Example: MinSencond 3 and MaxSencond 8 give a random stay of 3 to 8 seconds; if both are
        // 0 or less, the fixed AI_NO_OPT_TIME is used.
        float max = Mathf.Max(data.MinSencond, data.MaxSencond);
        aiEndTime = Time.time + (max > 0 ? Random.Range(data.MinSencond, max) : Constants.AI_NO_OPT_TIME);
    }

    /// <summary>
    /// 接住飞盘: 叼在嘴里往回跑(跳起来接的等"jie"播完再跑)
    /// </summary>
    public void CatchFrisbee()
    {
        BaseDogScript dog = GetComponent<BaseDogScript>();
        if (IsCatched || dog == null || dog.TargetItem == null || dog.MouthCubeTf == null)
        {
            return;
        }
        Frisbee frisbee = dog.TargetItem.GetComponent<Frisbee>();
        if (frisbee == null || frisbee.isCatched)
        {
            return;
        }
        frisbee.CatchItem(dog.MouthCubeTf);
        frisbee.DogTf = transform;
        frisbee.inited = false;
        IsCatched = true;
        // During jie, goback is not started here, and Update sends the dog back only once the
        // state becomes goback.
        if (DataFactory.GetData<CmdData>(name).NowState != "jie")
        {
            AnimationManager.GetInstance(name).PlayTargetAnimation(animation, "goback");
        }
    }

    public void Update()
    {
        CmdData cmdData = DataFactory.GetData<CmdData>(name);
        if (IsCatched && cmdData.NowState == "goback")
        {
            GetComponent<BaseDogScript>().Goback();
            return;
        }
        if (aiEndTime == 0 || Time.time < aiEndTime)
        {
            return;
        }
        // If another command changed the state meanwhile, the deadline is dropped so that command
        // is not overridden.
        if (cmdData.NowState != aiState)
        {
            aiEndTime = 0;
            return;
        }
        string[] nexts = cmdData.NowCmdBaseData.Nexts;
        if (!AnimationManager.GetInstance(name).PlayTargetAnimation(animation, nexts[Random.Range(0, nexts.Length)]))
        {
            //没换成(等级不够等), 过一会儿再换
            aiEndTime = Time.time + Constants.AI_NO_OPT_TIME;
        }
    }
}
