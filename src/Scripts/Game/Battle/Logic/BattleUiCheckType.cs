// 战斗背包当前显示的分页
public enum BattleUiCheckType
{
    CUR_CHECK_TYPE_EQUIPMENT,   // 装备
    CUR_CHECK_TYPE_SKILL,       // 技能
    CUR_CHECK_TYPE_RELATION,    // 主仆关系
    CUR_CHECK_TYPE_ITEM,        // 其他物品
    CUR_CHECK_TYPE_SHOP,        // 商店
}
