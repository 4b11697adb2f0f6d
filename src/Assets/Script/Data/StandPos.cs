// 战斗站位，即 xml/Battle 的 PVP_STAND_POS_n；左方 LeftMiddle..LeftRightside，右方 RightMiddle..RightRightside
public enum StandPos
{
	OutOfScreen = 0,
	LeftMiddle,
	LeftInside,
	LeftOutside,
	LeftFrontInside,
	LeftFrontOutside,
	RightMiddle,
	RightInside,
	RightOutside,
	RightFrontInside,
	RightFrontOutside,
	LeftRightside = LeftFrontOutside,
	RightRightside = RightFrontOutside,
}

// 站位朝向（xml/Battle 的 LeftRotation、RightRotation）
public enum StandRotation
{
	Left,
	Right,
}
