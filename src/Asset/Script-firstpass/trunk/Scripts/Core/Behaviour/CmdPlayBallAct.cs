/*
 * Keeps the base step, only setting setAITime on each tick's result.
 */
using UnityEngine;

public class CmdPlayBallAct : CmdBehavBase
{

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        return ret;
    }
}
