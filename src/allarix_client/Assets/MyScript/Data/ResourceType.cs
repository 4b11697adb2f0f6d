/// <summary>
/// 资源种类，ResourceData.GetResourceKey 据此拼出资源路径
/// </summary>
public enum ResourceType
{
    /// <summary>
    /// No member has an explicit value: they count from 0, so reordering them changes each one's
    /// number.
    /// </summary>
    Prefab,
    Textures,
    icon,
    level,
    paint,
    paintTexture,
    particle,
    skillIcon,
    skillName,
    damageState,
    damageNumber,
    buffIcon,
}
