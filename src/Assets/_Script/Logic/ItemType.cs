/// <summary>
/// 道具ID中的类别。ID 为16进制整数：类 = ID &amp; 0x70000000，子类 = ID &amp; 0x7FF00000
/// </summary>
public class ItemType
{
    // 类（ID & 0x70000000）
    public const int DRESS = 0x10000000;        // 服饰
    public const int TOY = 0x20000000;          // 玩具
    public const int SNACK = 0x30000000;        // 消耗品（食物）
    public const int PAINT = 0x40000000;        // 家装
    public const int BONE = 0x60000000;         // 骨头（充值）
    public const int HOUSE = 0x70000000;        // 房屋

    // 拍卖行预览的分类
    public const int Food = 0x20000000;
    public const int Cloth = 0x30000000;
    public const int House = 0x40000000;
    public const int Home = 0x70000000;

    // 子类（ID & 0x7FF00000）
    public const int BALL_TIMED = 0x20100000;   // 皮球
    public const int FRISBEE = 0x20200000;      // 飞盘
    public const int FIREWORK = 0x20500000;     // 烟花
    public const int BALLOON = 0x20700000;      // 气球
    public const int TREASURE_BOX1 = 0x20900000;    // 宝箱
    public const int FOOTPOT = 0x30100000;      // 食品盒
    public const int WATERPOT = 0x30200000;     // 水盒
    public const int BATH = 0x30300000;         // 洗澡用品
    public const int RIG_ITEM = 0x12000000;     // 装备

    /// <summary>
    /// 按 ID &amp; 2146435072(0x7FF00000) 比较的子类
    /// </summary>
    public class Pb
    {
        public const int EQUIPMENT = 0x12000000;        // 装备
        public const int SPRING_PLAY = 0x20C00000;      // 春节玩具
        public const int SPRING_INTIMACY = 0x30800000;  // 春节亲密道具
    }
}
