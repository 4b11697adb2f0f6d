/// <summary>
/// 集市的分页（数值即页签序号 + 1）
/// </summary>
public enum MarketType
{
	None = 0,
	Item = 1,		// 道具
	Pet = 2,		// 宠物卡
	MyAdd = 3,		// 我的上架
	MyExpire = 4,	// 我的过期
}

/// <summary>
/// 集市/拍卖行中挂单物品的种类
/// </summary>
public enum MarketObjType
{
	None = 0,
	Item = 1,
	Pet = 2,
}
