/// <summary>
/// 成就通知（m = "a"）：回复里的成就数值和成就奖励交给 AchieveManager
/// </summary>
public class AchieveAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        AchieveManager.ParseSomeTypeAchieve(json);
    }
}
