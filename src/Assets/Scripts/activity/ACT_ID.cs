/// <summary>
/// 活动ID，同时是活动页面节点序号 + 1
/// </summary>
public enum ACT_ID
{
    NONE = 0,
    SPRING_FESTIVAL_REGISTER = 1,   // 春节注册活动
    SPRING_FESTIVAL_RECHARGE = 2,   // 春节充值活动
}
