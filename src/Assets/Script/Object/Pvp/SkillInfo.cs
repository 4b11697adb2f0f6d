// 等待显示的技能名
public class SkillInfo
{
    public SkillTable id;
    public IDTransform owner;

    /// <summary>
    /// Keeps the owner reference itself, not a copy of the IDTransform.
    /// </summary>
    public SkillInfo(SkillTable id, IDTransform owner)
    {
        this.id = id;
        this.owner = owner;
    }
}
