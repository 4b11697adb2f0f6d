// 等待显示的伤害数值
public class DamageNumberInfo
{
    public int val;
    public DamageNumberType type;
    public IDTransform idTransform;

    /// <summary>
    /// Stores the given IDTransform reference itself, so later changes to that object show through
    /// here.
    /// </summary>
    public DamageNumberInfo(int val, DamageNumberType type, IDTransform idTransform)
    {
        this.val = val;
        this.type = type;
        this.idTransform = idTransform;
    }
}
