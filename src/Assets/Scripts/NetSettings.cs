/// <summary>
/// 联网方式
/// </summary>
public enum NetSettings
{
    NONE,   // 无网络
    GPRS,   // GPRS（走代理）
    G3,     // 3G
    WIFI,
}
