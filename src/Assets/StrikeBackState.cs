// 一次攻击（或反击）的结果状态
public class StrikeBackState
{
    public bool isInterupt;
    public bool isDodge;
    public bool isNoHit;
    public bool isParry;
    /// <summary>
    /// Nothing here stops several of these flags from being set together.
    /// </summary>
    public CriticalStrikeType criticalStrike;
}
