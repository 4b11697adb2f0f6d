// 战斗中的阵营
public enum BattleGroup
{
    /// <summary>
    /// None is the default value of any unset BattleGroup.
    /// </summary>
    None,
    Friend,
    Enemy,
}
