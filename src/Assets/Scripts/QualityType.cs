/// <summary>
/// 道具子类（BaseItem.sub）中需要特殊处理的品类
/// </summary>
public class QualityType
{
    public const int Furniture = 0x40A00000;    // 桌椅（狗狗可坐上去）
}
