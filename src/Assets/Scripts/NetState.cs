/// <summary>
/// 与服务器的连接状态（握手结果）
/// </summary>
public enum NetState
{
    NONE,       // 检查中
    ABLE,       // 可用
    ENABLE,     // 不可用
}
