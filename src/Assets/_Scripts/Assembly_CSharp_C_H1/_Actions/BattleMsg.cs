/// <summary>
/// 对战模块（m = "battlemsg"）的命令，同 ProtocolConstants.BattleMsg.CMD_*
/// </summary>
public class BattleMsg
{
    public const string BMSG_HASH_CONS = "1";       // 取对战数据
    public const string BMSG_FIGHT = "2";           // 挑战
    public const string BMSG_CONQUER = "3";         // 征服
    public const string BMSG_REVOLT = "4";          // 反抗
    public const string BMSG_TOWER = "5";           // 魔塔
    public const string BMSG_RECD = "6";            // 战斗记录
    public const string BMSG_EXCHANGE = "7";        // 兑换
    public const string BMSG_UPGRADE_EQUIP = "8";   // 强化装备
    public const string BMSG_EQSKL = "12";          // 装备技能
    public const string BMSG_ERROR = "13";
    public const string BMSG_UNEQSKL = "14";        // 开启技能格
    public const string BMSG_SETDEFENCE = "15";     // 设置守护宠物
    public const string RCVSKLBK = "16";            // 学习技能
    public const string GETKAORUS = "17";           // 查看小弟列表
    public const string OPERATERRAL = "18";         // 遣散小弟
    public const string CHUISIZHZH = "19";          // 使用技能书（垂死挣扎）
}
