/// <summary>
/// 场景排行榜内容
/// </summary>
public class PhbItem
{
    public string userId;//用户ＩＤ
    public string id;//排行榜ｉｄ（key）
    public string fname;//距离时间文本类
    public int type;//类型(0科慕<p>1本地</p><p>2SNS</p><p>3家族)</p>
    public string platNum;//账户ｉｄ(平台账户)
    public int nUserOrderIndex;//排名
    public string userNickname;//用户昵称
    public int nUserCurValue;//值（秒或者米）
}
