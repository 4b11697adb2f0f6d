// 技能栏。1-6 为界面上的六个技能格（服务器的 eqsklfld 同值，0 为未装备）
public enum SkillField
{
	None = 0,
	Begin = None,
	LeftTop = 1,
	LeftMid,
	LeftBtm,
	RightTop,
	RightMid,
	RightBtm,
	Last,
	Attack01 = None,				// skills_field 从此下标开始：0 为回合开始的增益技能格，1-6 为六个技能格
	attackerUpBuffSkill = None,		// 回合开始前依次发动的技能：攻击增益
	PreAttackSkill = LeftTop,		// 回合开始前依次发动的技能：前置攻击
}

// 装备栏
public enum EquimentIdx
{
	Begin = 0,
	Weapon,		// 武器
	Clothes,	// 衣服
	Shield,		// 盾牌
	Shoes,		// 鞋
	Necklace,	// 项圈
	Cuff,		// 项链
}
