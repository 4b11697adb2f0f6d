/*
 * Keeps the base step and sets both setAITime and doFlag on each tick's result.
 */
using UnityEngine;

public class CmdPark : CmdBehavBase
{
    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        ret.doFlag = true;
        return ret;
    }
}
