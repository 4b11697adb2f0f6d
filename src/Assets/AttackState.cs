// 被攻击者受到的一次攻击的状态，含连击
public class AttackState : StrikeBackState
{
    /// <summary>
    /// Holds one attack's strike-back flag and the state of its second, double-hit attack.
    /// </summary>
    public bool isStrikeBack;
    public DoubleHitState doubleHitState;
}
