/*
 * Makes the dog run to the other dog and lick it for 10 seconds, starting only when both dogs are
 * healthy and idle. Start fails and stands the dog when no path to TargetPos can be built, and End
 * requests stand through PlayAnotherAnim.
 */
using UnityEngine;

public class CmdTLick : CmdBehavBase
{
    //记录到达另一只狗附近开始舔舐时的时间
    float lickTime;

    public override bool Condition()
    {
        //生病不执行
        if (DataFactory.GetData<GameData>(DogName).IsSick)
        {
            return false;
        }
        if (DogScript.IsBusing())
        {
            return false;
        }
        //若另一只狗失效或生病, 则不执行
        Transform anotherDog = DogMgr.i.GetAnotherDog(DogName);
        if (null == anotherDog
            || DataFactory.GetData<GameData>(anotherDog.name).IsSick
            || anotherDog.GetComponent<BaseDogScript>().IsBusing())
        {
            return false;
        }
        //other
        return base.Condition();
    }

    public override bool Start()
    {
        base.Start();
        // A failed path stands the dog through DogMgr and aborts the start.
        if (!BuildPath(TargetPos))
        {
            DogMgr.i.DogStand(DogTf);
            return false;
        }
        return true;
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        switch (NowBehav)
        {
            case "lick_run":
                {
                    //达到狗狗附近, 停下, 播放lick_start
                    if ((DogTf.position - TargetPos).sqrMagnitude < 200 * DataFactory.GetData<GameData>(DogName).Scale)
                    {
                        FollowScript.ClearPoints();
                        PlayNext();
                        // Arrival time that starts the 10-second lick_loop timer.
                        lickTime = Time.time;
                    }
                }
                break;
            case "lick_start":
                {
                }
                break;
            case "lick_loop":
                {
                    // Ten seconds after arrival, plays the current command's AutoNext; until then
                    // the loop just continues.
                    if ((Time.time - lickTime) < 10f)
                    {
                        return ret;
                    }
                    CmdData iCmdData = DataFactory.GetData<CmdData>(DogName);
                    AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogTf.animation, iCmdData.NowCmdBaseData.AutoNext);
                }
                break;
        }
        return ret;
    }

    public override bool End()
    {
        base.End();
        //先播动作(有些自动到Stand, 但有些没有)stand
        PlayAnotherAnim("stand");
        return true;
    }
}
