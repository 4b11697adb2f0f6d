/// <summary>
/// 家装道具的模块（道具ID &amp; 0x7FF00000）
/// </summary>
public enum Module
{
	Tower = 0x41100000,		// 金字塔（庭院摆件）
}

/// <summary>
/// 家装道具点击时的子类（BaseItem.sub）
/// </summary>
public enum Sub
{
	Pic = 0x40D00000,		// 墙画（相框）
	ClickInfo = 0x41200000,	// 点击后打开功能
}
