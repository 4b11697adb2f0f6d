/// <summary>
/// 动作编号
/// </summary>
public enum enum_ActionID
{
    AUCTION_STREET = 1,     // 拍卖街
}
