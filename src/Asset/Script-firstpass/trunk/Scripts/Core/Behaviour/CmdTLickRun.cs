/*
 * Runs the dog to TargetPos and plays to_lick for 10 seconds, refusing while the dog is sick or
 * busy. Unlike CmdTLick, it does not check the other dog's state. A failed path stands the dog and
 * aborts Start.
 */
using UnityEngine;

//--跑到另一只狗附近舔它
public class CmdTLickRun : CmdBehavBase
{
    //记录播放lick_run时, 播lick_start之前的时间
    float toLickTime;

    public override bool Condition()
    {
        //生病不执行
        if (DataFactory.GetData<GameData>(DogName).IsSick)
        {
            return false;
        }
        if( DogScript.IsBusing() )
        {
            return false;
        }
        return base.Condition();
    }

    public override bool Start()
    {
        base.Start();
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
            case "to_lick_run":
                {
                    //达到狗狗附近, 停下, 播放下一个动作
                    if ((DogTf.position - TargetPos).sqrMagnitude < 400 * DataFactory.GetData<GameData>(DogName).Scale)
                    {
                        FollowScript.ClearPoints();
                        PlayNext();
                        // Arrival time that starts to_lick's 10-second timer.
                        toLickTime = Time.time;
                    }
                }
                break;
            case "to_lick":
                {
                    //播to_lick 10秒后, 自动下一个
                    if ((Time.time - toLickTime) < 10f)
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
        // After the base end, requests stand through PlayAnotherAnim.
        base.End();
        //先播动作(有些自动到Stand, 但有些没有)stand
        PlayAnotherAnim("stand");
        return true;
    }


}
