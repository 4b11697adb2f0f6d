/// <summary>
/// 邻居房屋的状态（服务器 s 字段）
/// </summary>
public enum UserState
{
    Close = 0,      // 空房
    Live = 1,       // 有人居住
    Salable = 2,    // 出售中
}
