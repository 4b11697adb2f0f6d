/// <summary>
/// TaskComUI 的显示方式，组合值 4 为升级提示
/// </summary>
[System.Flags]
public enum TaskComType
{
    OP_SIMPLE_MSG = 0,  // 只有文字
    OP_SHOW_ICON = 4,   // 显示图标（升级）
}
