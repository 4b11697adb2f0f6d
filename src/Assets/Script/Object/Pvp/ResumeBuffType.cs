// 攻击时回血的 buff
public enum ResumeBuffType
{
    None,
    ShiXueGongJi,   // 嗜血攻击
}
