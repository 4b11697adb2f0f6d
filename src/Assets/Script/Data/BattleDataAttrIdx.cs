// 战斗属性。xml 和装备数据里的属性串以 '_' 分开，按 Strength 起的顺序排列（下标 = 值 - 1）
public enum BattleDataAttrIdx
{
	Begin = 0,
	Strength,		// 力量
	Agile,			// 敏捷
	Stamina,		// 耐力
	Damage,			// 伤害
	Defence,		// 防御
	HP,				// 生命
	Speed,			// 先攻
	Parry,			// 格挡
	Dodge,			// 闪避
	CriticalStrike,	// 暴击
	StrikeBack,		// 反击
	DoubleHit,		// 连击
	Interrupt,		// 中断
	Last,
	Length = Last,
	Total = Last,
}

// buff 按血量比例计算的加成（xml/lang/Buff 的 hpPer，下标 = 值 - 1）
public enum HpHurtType
{
	AmountHp = 1,	// 按总血量
	HurtHP,			// 按已损失血量（数值，不是百分比）
	HpLast,
	Total = HpLast,
}

// 技能按血量比例计算的伤害（xml/lang/skill 的 hpPer，下标 = 值 - 1）
public enum HpSkillHurtType
{
	EnemyAmountHp = 1,	// 按对方总血量
	Total,
}
