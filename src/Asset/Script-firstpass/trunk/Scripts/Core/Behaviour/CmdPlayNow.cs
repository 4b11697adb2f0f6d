/*
 * Plays near-the-owner interactions. When the command begins at one of its entry behaviours, Start
 * builds a call path. DoSomething then uses prePlayTime so that looping phases advance after 2
 * seconds. The commands below inherit all of this unchanged.
 */
using UnityEngine;

//--玩耍到主人附近，并执行特定交互动作
public class CmdPlayNow : CmdBehavBase
{
    //记录播放p_hello_loop等动作时当前时间, 用于时间的判断
    float prePlayTime;

    public override bool Start()
    {
        base.Start();
        // Other starting behaviours get no path. Start returns true either way and ignores
        // base.Start's result.
        switch (NowBehav)
        {
            case "p_hello":
            case "p_sit_lick":
            case "p_sit_shakehand":
            case "p_howl":
            case "p_circle_happy_stand":
            case "p_circle_standup":
            case "p_circle_fgt":
            case "p_getdown":
                {
                CreateCallPath();
            }
            break;
        }
        return true;
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        switch (NowBehav)
        {
            case "p_hello_start":
                {
                }
                break;
            case "p_hello_loop":
                {
                    // Stamped on every tick of p_hello_loop, so p_hello_lick_loop's 2-second wait
                    // counts from this phase's last tick.
                    prePlayTime = Time.time;
                }
                break;
            case "p_hello_lick_loop":
                {
                    if (Time.time - prePlayTime > 2f)
                    {
                        PlayNext();
                    }
                }
                break;
            case "p_hello_end":
                {
                }
                break;
            case "p_sit_lick_start":
                {
                    prePlayTime = Time.time;
                }
                break;
            case "p_sit_lick_loop":
                {
                    if (Time.time - prePlayTime > 2f)
                    {
                        PlayNext();
                    }
                }
                break;
            case "p_sit_lick_end":
                break;
            case "p_circle_happy_stand":
                {
                    prePlayTime = Time.time;
                }
                break;
            case "p_circle_happy_stand_start":
                {
                    // Two seconds after the stamp from p_circle_happy_stand, it plays the current
                    // command's AutoNext instead of calling PlayNext.
                    if ((Time.time - prePlayTime) > 2f)
                    {
                        CmdData iCmdData = DataFactory.GetData<CmdData>(DogName);
                        AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, iCmdData.NowCmdBaseData.AutoNext);
                    }
                }
                break;
            case "p_getdown_touch_legair_start":
                {
                    prePlayTime = Time.time;
                }
                break;
            case "rollLoopL":
                {
                    // Timed from p_getdown_touch_legair_start; after 2 seconds it jumps straight
                    // to p_getdown_touch_end.
                    if ((Time.time - prePlayTime) > 2f)
                    {
                        PlayNext("p_getdown_touch_end");
                    }
                }
                break;
        }
        return ret;
    }
}
