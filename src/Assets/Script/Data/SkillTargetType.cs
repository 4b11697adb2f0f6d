// 技能的攻击对象，数值取自 xml/lang/skill 的 targetType
public enum SkillTargetType
{
}

// buff 的免疫属性，数值取自 xml/lang/Buff 的 defendFromHarmType
public enum DefendFromHarmType
{
}
