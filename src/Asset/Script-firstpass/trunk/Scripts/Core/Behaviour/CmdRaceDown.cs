/*
 * Race fall step that sets setAITime each tick and ends the sport fall in two stages, one before
 * and one after the fall.
 */
using UnityEngine;

public class CmdRaceDown : CmdBehavBase
{
    public override bool BehavEnd()
    {
        return base.BehavEnd();
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        return ret;
    }

    public override bool EndCondition()
    {
        // The base result is discarded. race_down_start calls EndSportPreFall and returns true,
        // race_down_end calls EndSportPostFall and returns false, and other phases return true.
        base.EndCondition();
        switch (NowBehav)
        {
            case "race_down_start":
                {
                    DogScript.EndSportPreFall();
                    return true;
                }
            case "race_down_end":
                {
                    DogScript.EndSportPostFall();
                    return false;
                }
        }
        return true;
    }
}
