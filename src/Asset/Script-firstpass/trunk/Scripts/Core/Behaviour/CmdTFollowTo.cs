/// <summary>
/// Refuses while the dog is sick or busy. On each tick of t_follow_to it calls FollowTarget, and
/// during t_follow_to_bark it turns toward anotherPos; every tick also sets setAITime.
/// </summary>
public class CmdTFollowTo : CmdBehavBase
{
    public override bool Condition()
    {
        GameData iData = DataFactory.GetData<GameData>(DogName);
        if (iData.IsSick)
        {
            return false;
        }
        if( DogScript.IsBusing() )
        {
            return false;
        }
        return base.Condition();
    }

    public override CmdRetState DoSomething()
    {
        CmdRetState ret = base.DoSomething();
        ret.setAITime = true;
        switch (NowBehav)
        {
            case "t_follow_to":
                {
                    DogScript.FollowTarget();
                }
                break;
            case "t_follow_to_bark":
                {
                    DogScript.RotateTowards(anotherPos);
                }
                break;
        }
        return ret;
    }
}
