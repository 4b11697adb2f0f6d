/*
 * Puts the dog to sleep in the room and pops ZZZ on each tick of sleep_loop. Once the local hour
 * reaches Constants.sleepEndHour it advances to sleep_end, which turns the dog toward the camera.
 */
using UnityEngine;

//--狗狗睡觉
public class CmdSleep : CmdBehavBase
{
    public override bool Start()
    {
        //新手引导中不睡觉
        if (TaskManager.IsOnGuide)
        {
            return false;
        }
        //非房间则小狗睡眠不开启。
        if (!Global.i.IsMyRoom && DogName == DataFactory.MyUserId || Global.i.loc != Locale.Room)
        {
            return false;
        }
        // A point one unit along +x, so the dog keeps facing +x while asleep.
        TargetPos = DogTf.position + Vector3.right;
        return base.Start();
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        switch (NowBehav)
        {
            case "sleep_start":
                {
                    DogScript.RotateTowards(TargetPos);
                }
                break;
            case "sleep_loop":
                {
                    DogScript.RotateTowards(TargetPos);
                    DogScript.PopZZZ();
                    // DateTime.Now is local time; the loop ends once the hour is at or past
                    // sleepEndHour.
                    if (System.DateTime.Now.Hour >= Constants.sleepEndHour)
                    {
                        DogScript.HideZZZ();
                        PlayNext();
                    }
                }
                break;
            case "sleep_end":
                {
                    DogScript.RotateTowards(Global.i.actCamera.position);
                }
                break;
        }
        return ret;
    }

    public override bool End()
    {
        // ZZZ is hidden here as well, because the command can end from any phase.
        DogScript.HideZZZ();
        return base.End();
    }
}
