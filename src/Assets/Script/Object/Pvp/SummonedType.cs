// 召唤兽的种类，数值即宠物表（xml/lang/pet）的 Id
public enum SummonedType
{
    Self = 1,       // 幻象（自己的分身）
    CatPhantom = 2, // 猫灵
    ShiPaiKe = 3,   // 帮忙的狗
}
