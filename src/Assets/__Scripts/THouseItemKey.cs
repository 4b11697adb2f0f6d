/// <summary>
/// 房屋外观道具的子类（CatUnitRoom.GetHouseItemKeyByID 的返回值）
/// </summary>
public enum THouseItemKey
{
    Window = Constants.HOUSE_TYPE_WINDOW,       // 窗户
    Bar = Constants.HOUSE_TYPE_ARBORVITAE,      // 篱笆
}
