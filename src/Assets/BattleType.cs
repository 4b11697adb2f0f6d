// 战斗类型，数值即请求和战报中的 btcbtype
public enum BattleType
{
    /// <summary>
    /// Numeric codes for battles: the BattleType values, the BattleCmd commands (battle requests
    /// reuse those values, other commands start at 100) and the BattleReturnType results.
    /// </summary>
    BT_FIGHT = 1,
    BT_CONQUER = 2,
    BT_CONQUER_MASTER = 3,
    BT_REVOLT = 4,
    BT_STEAL = 5,
    BT_TOWER = 6,
}

// ClientBattleManager.ServerNotify 发送的请求；战斗请求由 BattleType 直接转换而来
public enum BattleCmd
{
    GetBattleData = 0,
    ReqFight = (int)BattleType.BT_FIGHT,
    ReqComquer = (int)BattleType.BT_CONQUER,
    ReqRevolt = (int)BattleType.BT_REVOLT,
    ReqTower = (int)BattleType.BT_TOWER,
    ReqStealGoldBattle = (int)BattleType.BT_STEAL,
    ReqEchange = 100,
    /// <summary>
    /// Continues from 100 one by one, so ReqUpgrade is 101 and ReqUseSkillBook is 109.
    /// </summary>
    ReqUpgrade,
    ReqPutOnEquipment,
    ReqTakeOffEquipment,
    ReqPutOnSkill,
    ReqTakeOffSkill,
    ReqBuySkillField,
    ReqSetGuardCat,
    ReqFreeServant,
    ReqUseSkillBook,
}

// 发起战斗前的条件判断结果
public enum BattleReturnType
{
    TRUE,
    FALSE,
    CAN_BUY,
    GOTO_MASTER,
    CAN_BUY_AND_GOTO_MASTER,
}

// 爬塔难度，数值即请求中的 bttbd（每层 BattleDataCons.MAX_TOWER_LAYER_CHOICES 种）
public enum TowerDifficulty
{
}
