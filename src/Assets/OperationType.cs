/// <summary>
/// 离开房屋时的操作（House.optType）
/// </summary>
public enum OperationType
{
    PVP = House.OPT_ENTER_PVP,
}
