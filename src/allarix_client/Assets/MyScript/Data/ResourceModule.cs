/// <summary>
/// 资源所属模块（resCfg 中 type 的数值）
/// </summary>
public enum ResourceModule
{
    RM_BATTLE = 1,  // 对战资源
    RM_ICON = 2,    // 图标
}
