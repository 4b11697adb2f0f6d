/// <summary>
/// 铲屎（照顾）的允许程度，以及狗狗当前的照顾状态
/// </summary>
public enum CareType
{
	None = 0,		// 不允许别人照顾
	Friend = 1,		// 好友可照顾
	Lover = 2,		// 情侣可照顾
	iDogIn = 3,		// 自己的狗在家
	iDogOut = 4,	// 自己的狗被照顾中
	oDogIn = 5,		// 别人的狗在我家
	oDogOut = 6,	// 别人的狗未被照顾
}
