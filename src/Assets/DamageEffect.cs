using System;

// 战报中 turndmgstate 的各个标志位
[Flags]
public enum DamageEffect
{
    Interrupt = 1,  // 中断
    Dodge = 2,      // 闪避
    Parry = 4,      // 招架
    StrikeBack = 8, // 反击
    NotHit = 16,    // 未命中
}

// 战报中 turnDamageCriticalStrike 的取值，0 为普通攻击
public enum CriticalStrikeType
{
    CriticalStrike = 1, // 暴击
    Extreme = 2,        // 极限暴击
}
