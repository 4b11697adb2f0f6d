/// <summary>
/// 正在进行的小游戏
/// </summary>
public enum GameType
{
    ENUM_NONE,
    ENUM_Fresbee,       // 飞盘
    ENUM_CatchFresbee = ENUM_Fresbee,  // 接飞盘：飞盘游戏设它，其界面读 ENUM_Fresbee
    ENUM_BigStomach,    // 大胃王
}
