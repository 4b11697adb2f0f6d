/*
 * Race jump step: sets setAITime each tick, and at its end check calls EndSportJump and always
 * returns false, ignoring the base result.
 */
using UnityEngine;

public class CmdRaceJump : CmdBehavBase
{

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        return ret;
    }

    public override bool EndCondition()
    {
        base.EndCondition();
        DogScript.EndSportJump();
        return false;
    }
}
