/*
 * Sends the dog to lick the other dog and chases it again whenever it moves out of reach. After 10
 * seconds of licking the dog spins for 2 seconds, then barks toward the camera while showing a
 * thought icon. targetDog is fixed in Start, and lickTime and circleTime time the lick and spin
 * phases.
 */
using UnityEngine;

/// <summary>
/// 生病舔
/// </summary>
public class CmdTSickLick : CmdBehavBase
{
    /// <summary>
    /// Partner chosen once in Start and used by every later phase.
    /// </summary>
    Transform targetDog = null;
    float lickTime;
    float circleTime;

    public override bool Condition()
    {
        //other
        if(!base.Condition())
        {
            return false;
        }
        if (DogScript.IsBusing())
        {
            return false;
        }
        Transform anotherDog = DogMgr.i.GetAnotherDog(DogName);
        if (null == anotherDog
            || (DogTf.position - anotherDog.position).sqrMagnitude < 1600f)
        {
            return false;
        }
        return true;
    }

    public override bool Start()
    {
        base.Start();
        targetDog = DogMgr.i.GetAnotherDog(DogName);
        if (null == targetDog)
        {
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
            case "sick_lick_run":
                {
                    //达到目标狗狗附近, 停下, 播放下一个动作
                    if ((DogTf.position - targetDog.position).sqrMagnitude > 900 * DataFactory.GetData<GameData>(targetDog.name).Scale)
                    {
                        FollowScript.MoveTowards(targetDog.position);
                        return ret;
                    }
                    //距离 ok 可停止，播舔舐动作
                    PlayNext();
                    lickTime = Time.time;
                }
                break;
            case "sick_lick_do":
                {
                    // Restamped every tick, so the 10-second loop timer counts from the last tick
                    // of sick_lick_do.
                    lickTime = Time.time;
                }
                break;
            case "sick_lick_loop":
                {
                    //另一狗跑开了，继续跑过去舔
                    if ((DogTf.position - targetDog.position).sqrMagnitude > 900 * DataFactory.GetData<GameData>(targetDog.name).Scale)
                    {
                        PlayNext("sick_lick_run");
                        return ret;
                    }
                    //没到10秒
                    if ((Time.time - lickTime) < 10f)
                    {
                        return ret;
                    }
                    PlayNext();
                    // Starts the 2-second spin timer used by sick_circle.
                    circleTime = Time.time;
                }
                break;
                //原地转圈
            case "sick_circle":
                {
                    //原地转圈2秒
                    if ((Time.time - circleTime) < 2f)
                    {
                        return ret;
                    }
                    PlayNext();
                }
                break;
            case "sick_bark":
                {
                    // The thought icon is shown on every tick of this phase, with the dog turned
                    // toward the camera on the floor plane.
                    DogScript.ShowThink("icon/30400001");
                    Vector3 look = Global.i.actCamera.position;
                    look.y = House.i.GetDogYPos();
                    DogScript.RotateTowards(look);
                }
                break;
        }
        return ret;
    }
}
