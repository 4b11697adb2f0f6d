/// <summary>
/// 正在进行的小游戏
/// </summary>
public enum GameType
{
    ENUM_NONE,
    ENUM_Fresbee,       // 飞盘
    ENUM_CatchFresbee,  // 接飞盘
    ENUM_BigStomach,    // 大胃王
}
