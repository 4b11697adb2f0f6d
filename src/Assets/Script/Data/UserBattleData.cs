/*
 * Holds the player's battle-side data. intensifyStone counts and adjusts strengthening stones
 * across bag entries. The tower helpers find tickets in the bag and read passed layers from
 * towerNotes. AddRecd turns each battle record into a MsgData with localized text and keeps it in
 * recdMsgs for the message list.
 */
using System.Collections.Generic;

// 用户的战斗数据：战斗背包、今日次数、守卫猫、反抗和爬塔记录、战报
public class UserBattleData
{
    public List<BagItem> bagList = new List<BagItem>();     // 战斗背包（装备、技能书、门票、强化石…）
    public int TodayBattleCount;
    public int TodayConquerCount;
    public int TodayTowerCount;
    public int suipianCount;                                // 偷袭碎片
    public CatID defenceCat;                                // 守卫猫
    public Dictionary<CatID, Dictionary<CatID, int>> revoltNotes = new Dictionary<CatID, Dictionary<CatID, int>>(); // 自己的猫 -> 主人 -> 反抗次数
    /// <summary>
    /// A stored true means that layer and difficulty pair was passed; a missing key counts as not
    /// passed.
    /// </summary>
    public Dictionary<int, bool> towerNotes = new Dictionary<int, bool>();  // 通过的 层 * 难度（ClientBattleManager.GetTowerCalcIndex）
    public bool isGetRecdData;

    private List<MsgData> recdMsgs = new List<MsgData>();

    // 背包中强化石的数目
    public int intensifyStone
    {
        get
        {
            // Sums num over every bag entry whose sId parses to STRENGTH_STONE, so stones split
            // across several entries are added together.
            int cnt = 0;
            foreach (BagItem item in bagList)
            {
                if (CommonUtils.ParseInt16(item.sId) == BattleDataCons.STRENGTH_STONE)
                {
                    cnt += item.num;
                }
            }
            return cnt;
        }
        set
        {
            // Applies the difference entry by entry: each stone entry drops as far as it can
            // without going below 0, and the rest carries to the next. Example: entries of 3 and 4
            // set to 2 gives a change of -5, so the first entry goes to 0 and the second to 2. An
            // increase goes wholly to the first stone entry, and with no stone entry nothing
            // changes.
            int change = value - intensifyStone;
            foreach (BagItem item in bagList)
            {
                if (change != 0 && CommonUtils.ParseInt16(item.sId) == BattleDataCons.STRENGTH_STONE)
                {
                    int num = item.num + change < 0 ? 0 : item.num + change;
                    change -= num - item.num;
                    item.num = num;
                }
            }
        }
    }

    public bool HasTowerTicket()
    {
        return GetTowerTicket() != null;
    }

    public BagItem GetTowerTicket()
    {
        foreach (BagItem item in bagList)
        {
            // Entries with num 0 are skipped; the first matching entry is returned.
            if (item.num > 0 && CommonUtils.ParseInt16(item.sId) == BattleDataCons.TOWER_TICKET)
            {
                return item;
            }
        }
        return null;
    }

    // 某一层是否已通过（任一难度）；第 0 层视为已通过
    public bool IsLayerPass(int layer)
    {
        if (layer <= 0)
        {
            return true;
        }
        // Tries difficulties 0 through MAX_TOWER_LAYER_CHOICES - 1; one passed entry is enough.
        for (int dif = 0; dif < BattleDataCons.MAX_TOWER_LAYER_CHOICES; dif++)
        {
            bool pass;
            if (towerNotes.TryGetValue(ClientBattleManager.i.GetTowerCalcIndex(layer, (TowerDifficulty)dif), out pass) && pass)
            {
                return true;
            }
        }
        return false;
    }

    // 战报，显示在消息列表的“战绩”中
    public void AddRecd(BattleRecd recd)
    {
        // If the player led the friend side, the other party is the enemy leader; otherwise it is
        // the friend leader.
        bool isFriend = recd.friendLeader.userId == DataFactory.MyUserId;
        CatID other = isFriend ? recd.enemyLeader : recd.friendLeader;
        MsgData msg = new MsgData();
        // fromId is set only when the other party is a user, not a boss, a summon or an empty id.
        msg.fromId = other.IsUser ? other.userId : string.Empty;
        msg.fromName = isFriend ? recd.enemyLeaderUserName : recd.friendLeaderUserName;
        msg.DateCreate = recd.recdCreateTime;
        msg.recdData = recd;
        msg.MsgId = "10091";
        msg.SetParamValues(RecdText(recd));
        recdMsgs.Add(msg);
    }

    // 战报的文字：同战斗结束时的提示（PvpScene.DisplayBattleResult）
    static string RecdText(BattleRecd recd)
    {
        // Leader names come from the record's game data, falling back to the stored user names
        // when a leader is in neither group.
        GameData friend = recd.GetRecdGameData(recd.friendLeader);
        GameData enemy = recd.GetRecdGameData(recd.enemyLeader);
        string fName = friend == null ? recd.friendLeaderUserName : friend.Name;
        string eName = enemy == null ? recd.enemyLeaderUserName : enemy.Name;
        switch (recd.battleType)
        {
            case BattleType.BT_CONQUER:
                return string.Format(recd.isVictory ? LocalLang.Battle.conquer_sucess : LocalLang.Battle.conquer_fail, fName, eName);
            case BattleType.BT_CONQUER_MASTER:
                return string.Format(recd.isVictory ? LocalLang.Battle.conquer_master_sucess : LocalLang.Battle.conquer_master_fail,
                    fName, eName, recd.comquerTarget == null ? string.Empty : recd.comquerTarget.Name);
            case BattleType.BT_REVOLT:
                return string.Format(recd.isVictory ? LocalLang.Battle.revolt_sucess : LocalLang.Battle.revolt_fail, fName, eName);
            case BattleType.BT_STEAL:
                return recd.isVictory ? string.Format(LocalLang.Battle.steal_sucess, recd.gold) : LocalLang.Battle.steal_fail;
            case BattleType.BT_TOWER:
                if (recd.isVictory)
                {
                    return string.Format(LocalLang.Battle.boss_sucess, eName);
                }
                // A lost tower battle falls through to the fight text below, as do BT_FIGHT and
                // any other type.
                break;
        }
        // A win shows the enemy name and exp; a loss shows only the enemy name.
        return recd.isVictory ? string.Format(LocalLang.Battle.fight_sucess, eName, recd.exp) : string.Format(LocalLang.Battle.fight_fail, eName);
    }

    public int RecdNum
    {
        get { return recdMsgs.Count; }
    }

    public List<MsgData> GetRecdMsgList()
    {
        // Returns the list itself, so callers that change it change recdMsgs.
        return recdMsgs;
    }
}
