// 包包界面的任务指引操作（TaskManager.OPT_*）
public class Opt
{
  /// <summary>
  /// Task-guide operation codes for the bag screen; CloseBag and BagClkTypesBase take TaskManager's
  /// values, so both sides compare the same numbers.
  /// </summary>
  public class TASK
  {
    public const int CloseBag = TaskManager.OPT_CLOSE_BAG;               // 包包已关闭
    public const int ClkCloseBag = 45;                                   // 点击关闭按钮
    public const int BagClkTypesBase = TaskManager.OPT_OPEN_MENU_USE;   // 点击分组：用品、玩具、外形、装饰
  }
}
