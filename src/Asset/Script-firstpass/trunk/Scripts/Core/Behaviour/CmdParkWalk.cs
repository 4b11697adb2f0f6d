/*
 * Leaves the base step as is and raises setAITime and doFlag every tick.
 */
using UnityEngine;

public class CmdParkWalk : CmdBehavBase
{
    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        ret.doFlag = true;
        return ret;
    }
}
