// 商店界面的任务指引操作（TaskManager.OPT_*）
public enum EiFunc {
  ShopUi = TaskManager.OPT_OPEN_MENU_SHOP,          // 打开商店
  ShopUiClose = TaskManager.OPT_CLOSE_SHOP_OVER,    // 商店已关闭
  /// <summary>
  /// Unlike the other two, this value is not a TaskManager constant: the close-button step is the
  /// fixed value 46.
  /// </summary>
  ShopUiCloseTask = 46,                             // 点击关闭按钮
}
