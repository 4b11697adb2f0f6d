// 连击（第二次攻击）的状态与伤害，以及被攻击者对它的反击
public class DoubleHitState : StrikeBackState
{
    /// <summary>
    /// Extends the strike-back state with the second attack's flag and damage, plus the defender's
    /// strike-back to it.
    /// </summary>
    public bool isDoubleHit;
    public int doubleHitDamage;
    public bool isStrikeBack;
    public StrikeBackState backState;
    public int backDamageNum;
}
