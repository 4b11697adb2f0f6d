/*
 * Stores one battle record: rewards, each side's starting data keyed by CatID, and the bouts in
 * order. AddBoutData should be called once per bout, in bout order, after friendGroup and
 * enemyGroup are filled. On its first call it seeds a running HP table from both groups. Each
 * later bout is compared against that table to work out every observer's HP change.
 */
using System.Collections;
using System.Collections.Generic;

// 一场战斗的战报，用于播放和回放
public class BattleRecd
{
    public int recdVersion;
    public string recdCreateTime;
    public BattleType battleType;
    public bool isVictory;
    public bool needShowAwards;

    // 奖励
    public int exp;
    public int gold;
    public List<string> awards = new List<string>();
    public GameData catMaoYou;          // 获得的猫
    public GameData comquerTarget;      // 征服的目标
    public string targetName;

    // 双方
    public CatID friendLeader;
    public CatID enemyLeader;
    public string friendLeaderUserName;
    public string enemyLeaderUserName;
    public Dictionary<CatID, RecdGameData> friendGroup = new Dictionary<CatID, RecdGameData>();
    public Dictionary<CatID, RecdGameData> enemyGroup = new Dictionary<CatID, RecdGameData>();

    // 爬塔
    public ArrayList friendArrayList;
    public int towerLayer;
    public TowerDifficulty towerDiff;

    // 每个回合
    public List<EachBoutData> dataList = new List<EachBoutData>();

    // 每个参与者到目前为止的血量
    private Dictionary<CatID, int> curHp;

    public void AddAwards(string itemId)
    {
        awards.Add(itemId);
    }

    public void AddBoutData(EachBoutData bout)
    {
        // Seeded only once, on the first bout, so members added to the groups after that start
        // with no known HP.
        if (curHp == null)
        {
            curHp = new Dictionary<CatID, int>();
            foreach (KeyValuePair<CatID, RecdGameData> kv in friendGroup)
            {
                curHp[kv.Key] = kv.Value.HP;
            }
            foreach (KeyValuePair<CatID, RecdGameData> kv in enemyGroup)
            {
                curHp[kv.Key] = kv.Value.HP;
            }
        }

        foreach (Observer ob in bout.observer)
        {
            int hp;
            // Example: an observer last known at 100 HP and now at 80 gets -20 appended. An id
            // with no earlier HP, or with unchanged HP, gets nothing.
            if (curHp.TryGetValue(ob.id, out hp) && hp != ob.HP)
            {
                ob.changeHp.Add(ob.HP - hp);
            }
            curHp[ob.id] = ob.HP;
        }
        // Injurers and the attacker only update the table; later bouts compare against these
        // values. The attacker is written last, so if its id also appears above, its HP wins.
        foreach (Injurer ij in bout.injurer)
        {
            curHp[ij.id] = ij.HP;
        }
        curHp[bout.attacker.id] = bout.attacker.HP;

        dataList.Add(bout);
    }

    public GameData GetRecdGameData(CatID id)
    {
        RecdGameData rgd;
        // The friend group is checked first, so an id in both groups returns the friend's data.
        // Returns null when the id is in neither group.
        if (friendGroup.TryGetValue(id, out rgd) || enemyGroup.TryGetValue(id, out rgd))
        {
            return rgd.gameData;
        }
        return null;
    }
}
