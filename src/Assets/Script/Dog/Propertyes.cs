/// <summary>
/// 狗狗属性序号，对应 Constants.MAX_PROPS
/// </summary>
public enum Propertyes
{
	JOYFUL = GameData.ATTR_TYPE_JOYFUL,
}
