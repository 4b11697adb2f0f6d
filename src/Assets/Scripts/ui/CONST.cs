/// <summary>
/// 商店（CatShopUI）的分页与道具键
/// </summary>
public class CONST
{
    public const int Default_Page = 0;          // 刷新当前页（-1 上一页，1 下一页）
    public const int ITEM_KEY_MAX = 100000;     // 新道具 idx 的随机上限
    public const string ITEM_KEY_CUT = "_";     // 道具键 = 道具ID + "_" + idx

    /// <summary>
    /// 每页 20 格：首页 19 件道具加“下一页”，中间页“上一页”、18 件、“下一页”
    /// </summary>
    public class Pg
    {
        public const int FirstCnt = 20;     // 首页道具数 + 1
        public const int OftCnt = 19;       // 中间页道具数 + 1
        public const int ItemMax = 19;      // 最后一格的序号
        public const int Yes = 1;           // 只有一页
    }

    public class Lv
    {
        public const string CatShopUI = "CatShopUI";
    }

    public class Block
    {
        public const float Bottom = 220f;   // 商店面板上沿（屏幕像素 y）以下点击不穿透
    }
}
