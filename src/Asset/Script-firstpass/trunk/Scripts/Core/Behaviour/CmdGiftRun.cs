/*
 * Runs the gift-delivery sequence. On each tick it notifies GiftManager, then acts on the current
 * phase: it moves the dog to a fixed start point, then to a spot in front of the camera, and turns
 * it to face the camera during the hello phases. On ending it tells GiftManager whether the
 * sequence reached gift_hello_end or stopped earlier.
 */
using UnityEngine;

public class CmdGiftRun : CmdBehavBase
{
    /// <summary>
    /// Destination recomputed on every tick and read only within that same tick.
    /// </summary>
    Vector3 targetPos;

    public override CmdRetState DoSomething()
    {
        // GiftManager.i.GiftRun is called on every tick after the base step, whatever phase is
        // playing.
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        GiftManager.i.GiftRun();
        switch (NowBehav)
        {
            case "gift_run_start":
                {
                    targetPos = new Vector3(40f, 0f, -200f);
                    FollowScript.MoveTowards(targetPos);
                }
                break;
            case "gift_run":
                {
                    // A point 120 units ahead of the camera along its local z, flattened onto the
                    // floor plane y = 0.
                    targetPos = Global.i.actCamera.TransformPoint(new Vector3(0f, 0f, 120f));
                    targetPos.y = 0f;
                    //防止与自己的狗重叠
                    if (null != DogMgr.i.iDog)
                    {
                        // 900 is 30 squared, so the shift applies when the own dog is within 30
                        // units. The target then moves 20 units along x, away from the dog; for
                        // example, a dog at x 5 and a target at x 10 give a target at x 30.
                        if ((DogMgr.i.iDog.position - targetPos).sqrMagnitude < 900f)
                        {
                            if (DogMgr.i.iDog.position.x < targetPos.x)
                            {
                                targetPos.x += 20f;
                            }
                            else
                            {
                                targetPos.x -= 20f;
                            }
                        }
                    }
                    FollowScript.MoveTowards(targetPos);
                }
                break;
            case "gift_hello_start":
            case "gift_hello_loop":
            case "gift_hello_bark":
            case "gift_hello_end":
                {
                    // Camera position projected onto the floor, so the turn stays horizontal.
                    targetPos = new Vector3(Global.i.actCamera.position.x, 0f, Global.i.actCamera.position.z);
                    //转向机位
                    DogScript.RotateTowards(targetPos);
                }
                break;
        }
        return ret;
    }

    public override bool End()
    {
        // Only an end reached from gift_hello_end counts as received; ending in any other phase
        // reports an interruption before the base end runs.
        switch (NowBehav)
        {
            case "gift_hello_end":
                GiftManager.i.ReceiveGift();
                break;
            default:
                GiftManager.i.ReceiveGiftInterrupt();
                break;
        }
        return base.End();
    }
}
