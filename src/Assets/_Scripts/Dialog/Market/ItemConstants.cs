/// <summary>
/// 道具ID的大类
/// </summary>
public class ItemConstants
{
    public const int TYPE_MASK = 0x70000000;
    public const int TYPE_CLOTHES = 0x10000000;     // 衣服
    public const int TYPE_TOY = 0x20000000;         // 玩具
    public const int TYPE_USE = 0x30000000;         // 消耗品
    public const int TYPE_PAINT = 0x40000000;       // 画笔（家装）
}
