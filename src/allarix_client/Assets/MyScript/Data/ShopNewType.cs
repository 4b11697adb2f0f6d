/// <summary>
/// 商品的新品标记（shop.xml 中的数值）
/// </summary>
public enum ShopNewType
{
    NEW = 1,
}
