// buff 的限制（xml/lang/Buff 的 limitType："限制攻击_限制治疗"）
public struct LimitType
{
	public bool LimitAttack;
	public bool LimitCure;
}
