/// <summary>
/// 赛狗的状态, 按比赛进行的先后
/// </summary>
public enum SportState
{
    Prep,   // 走向起跑线
    Ready,  // 在起跑线上等
    Gun,    // 发令后等玩家点击起跑
    Go,     // 奔跑
    Jump,   // 跳栏
    Fall,   // 摔倒
    End,    // 过终点
    Over,   // 停下
}
