/// <summary>
/// 比赛模式: 练习, 排位赛, 押注
/// </summary>
public enum SportMode
{
    None = 0,
    Pract = 1,
    Match = 2,
    Bet = 3,
}
