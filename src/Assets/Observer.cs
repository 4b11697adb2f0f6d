using System.Collections.Generic;

// 一个回合的旁观者（未被攻击的其他参与者）
public class Observer
{
    public CatID id;
    public int HP;                              // 回合结束时的血量
    public List<Buff> buffs = new List<Buff>();
    public List<int> changeHp = new List<int>();  // 本回合的血量变化，由 BattleRecd.AddBoutData 算出

    // ids: 以 '_' 分开的 CatID 字符串
    public Observer(string[] ids)
    {
        id = new CatID(string.Join("_", ids));
    }
}
