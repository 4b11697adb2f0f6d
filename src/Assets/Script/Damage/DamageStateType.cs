// 头顶显示的攻击状态，贴图为 battle/Textures/damageState/<名称>
public enum DamageStateType {
	/// <summary>
	/// Display enums: the state label shown over a head, the damage-number style, and BossType
	/// values taken from BattleDataCons constants.
	/// </summary>
	Dodge,
	DoubleHit,
	NoHit,
	Parry,
	StrikeBack,
}

// 伤害数值的样式
public enum DamageNumberType {
	Normal,
	CriticalStrike,
	Extreme,
	Resume,
}

// 头顶显示需要抬高的大个 BOSS 种类（CatID.BossType）
public enum BossType {
	Boss = BattleDataCons.BOSS_TYPE_BEAR,
	Crystal = BattleDataCons.BOSS_TYPE_JUNWANG,
}
