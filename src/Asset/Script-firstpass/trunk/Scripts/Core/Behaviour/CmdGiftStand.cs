/*
 * Keeps the base step and only sets setAITime on each tick's result.
 */
using UnityEngine;

public class CmdGiftStand : CmdBehavBase
{

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        return ret;
    }
}
