/*
 * Leaves the base step unchanged apart from flagging setAITime each tick.
 */
using UnityEngine;

public class CmdRaceStand : CmdBehavBase
{

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        return ret;
    }
}
