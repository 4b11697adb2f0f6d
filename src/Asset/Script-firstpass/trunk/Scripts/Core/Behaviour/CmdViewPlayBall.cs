/*
 * Ball-watching step that refuses to start while the dog is sick and sets setAITime on each tick's
 * result.
 */
using UnityEngine;

public class CmdViewPlayBall : CmdBehavBase
{
    public override bool Condition()
    {
        GameData iData = DataFactory.GetData<GameData>(DogName);
        if (iData.IsSick)
        {
            return false;
        }
        return base.Condition();
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        return ret;
    }
}
