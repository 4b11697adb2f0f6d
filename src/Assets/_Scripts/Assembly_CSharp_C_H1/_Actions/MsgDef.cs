/// <summary>
/// 狗狗模块（m = "d"）的命令，同 ProtocolConstants.DogData.CMD_*
/// </summary>
public class MsgDef
{
    public const string MODBAG = "3";               // 使用道具改变属性（扣包裹）
    public const string REQ_ACT_FEED = "9";         // 病中开始（回复健康值）
    public const string REQ_ACT_WASH = "10";        // 病中更新
    public const string REQ_ACT_CLEAN = "11";       // 病中结束
    public const string RES_GET_DOG_INFO = "12";    // 检查属性
    public const string GETDOG = "13";              // 读取另一只狗
    public const string SETSEX = "15";              // 性别转换
    public const string UP_SENDCODE = "17";         // 收养码
    public const string MODSTORAGE = "19";          // 储物柜
    public const string GETSTORE = "20";            // 提取储物柜物品
}
