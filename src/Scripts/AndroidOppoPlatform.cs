/// <summary>
/// OPPO 渠道：等级提交到 OPPO 的排行榜
/// </summary>
public class AndroidOppoPlatform : IPlat
{
    public void SetTopRank(int level)
    {
        MobileNative.i.SetLevelScore(level.ToString());
    }
}
