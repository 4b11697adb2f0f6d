// 游戏语言（LocalLang.myLang，由 xml/lang/cons 的 plat_val 设定）
public enum MyLang
{
	CN,
	TW,
	JP,
	KR,
	DE,
	EN,
	ES,
	US,
}
