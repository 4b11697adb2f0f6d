// 回合开始时攻击者身上某个 buff 造成的伤害
public class BuffDamage
{
    /// <summary>
    /// Pairs a buff id with the damage that buff dealt, both filled by the constructor.
    /// </summary>
    public BuffTable id;
    public int damage;

    public BuffDamage(BuffTable id, int damage)
    {
        this.id = id;
        this.damage = damage;
    }
}
