// 技能的使用方式：普通攻击或增益
public enum UseType
{
    /// <summary>
    /// UT_NORMAL is the default value of an unset UseType.
    /// </summary>
    UT_NORMAL,
    UT_BUFF,
}
