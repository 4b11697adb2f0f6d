/*
 * Keeps the base step and only sets setAITime on each result.
 */
using UnityEngine;

public class CmdRaceRun : CmdBehavBase
{

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        return ret;
    }
}
