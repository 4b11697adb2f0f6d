/*
 * Holds one tree's state: its growth level and stage, its total watering count, and nested records
 * for watering, shaking and fruit. The integer codes here are shared with the UI scripts. Stage
 * codes describe the tree. Shake-kind and payment codes are passed to shake requests. Reset clears
 * only the watering and shaking counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public class TreeData
{
    /// <summary>
    /// Stage codes start at 1 because TreeInfoUI stores m_nStage as its loop index plus one.
    /// </summary>
    public const int SMALL_TREE_STAGE = 1;
    public const int MIDDLE_TREE_STAGE = 2;
    public const int BIG_TREE_STAGE = 3;
    /// <summary>
    /// Shake-kind codes 4–6 go as the first argument of SendShakeTreeRQ. The payment codes 7 and 8
    /// below go as the second argument.
    /// </summary>
    public const int PRIMARY_SHAKE_TREE = 4;
    public const int MIDDLE_SHAKE_TREE = 5;
    public const int ADVANCED_SHAKE_TREE = 6;
    public const int SHAKE_TREE_BY_COIN = 7;
    public const int SHAKE_TREE_BY_BONE = 8;
    /// <summary>
    /// This is a bone cost, not a shake kind, even though its value equals MIDDLE_SHAKE_TREE.
    /// </summary>
    public const int SHAKE_TREE_COST_BONE = 5;
    //get reason
    public const int GET_BY_SHAKING = 1;
    public const int GET_BY_FRUIT = 2;
    public const int GET_BY_GOLD_FRUIT = 3;
    public const int SHAKE_TREE_TIME_LIMIT = 2;

    public const int SHAKE_PRIMARY_COST_BONE_BASE = 5;
    public const int SHAKE_PRIMARY_COST_BONE_STEP = 2;

    public const int SHAKE_MIDDLE_COST_BONE_BASE = 6;
    public const int SHAKE_MIDDLE_COST_BONE_STEP = 3;

    public const int SHAKE_ADVANCE_COST_BONE_BASE = 7;
    public const int SHAKE_ADVANCE_COST_BONE_STEP = 4;
    
    public const int TREE_APPEAR_LEVEL = 21;

    /// <summary>
    /// Level and stage are not stored independently. TreeInfoUI.UpdateTreeInfo derives them from
    /// m_nTotalWaterTime. Until that runs, m_nStage is 0, which matches no stage code.
    /// </summary>
    public int m_nLevel = 0;
    public int m_nStage;
    public int m_nTotalWaterTime = 0;
    
    public WaterData m_waterData = new WaterData();
    public ShakeTreeData m_shakeTreeData = new ShakeTreeData();
    public FruitData m_fruitData = new FruitData();

    /// <summary>
    /// Level, stage, total water time and fruit data survive a reset. The watering part does the
    /// same as WaterData.InitData.
    /// </summary>
    public void Reset()
    {
        m_waterData.m_nMyWaterTime = 0;
        m_waterData.m_nTotalTimes = 0;

        m_shakeTreeData.m_nMyShakeTimes = 0;
        m_shakeTreeData.m_nShakeByBoneTimes = 0;
        m_shakeTreeData.m_shakeFriend.Clear();
    }

    public class WaterData
    {
        public const int TOTAL_WATER_TIME = 14;
        /// <summary>
        /// This equals the own limit (4) plus the friend limit (2). Once m_nTotalTimes reaches 6,
        /// TreeInfoUI swaps the watering counters for the shake counter.
        /// </summary>
        public const int TOTAL_FULL_WATERING_TIME = 6;
        public const int TOTAL_WATERING_TIME_BY_MYSELF = 4;
        public const int TOTAL_WATERING_TIME_BY_FRIEND = 2;
        public const int TOTAL_WATERING_TIME_TO_FRIEND = 5;

        public int m_nTotalTimes = 0;       //当天总共浇水的次数
        public int m_nMyWaterTime = 0;  //我浇水的次数

        public void InitData()
        {
            m_nTotalTimes = 0;
            m_nMyWaterTime = 0;
        }
    }

    public class ShakeTreeData
    {
        public const int OWNER_SHAKE_TIMES = 6;
        public int m_nMyShakeTimes = 0;
        public int m_nShakeByBoneTimes = 0;  
        public Dictionary<string, int> m_shakeFriend = new Dictionary<string, int>();   //key=好友ID，value=摇的次数
    }

    public class FruitData
    {
        public FruitInfo m_myFruitInfo = new FruitInfo();
        public FruitInfo m_myGoldFruitInfo = new FruitInfo();

        public class FruitInfo
        {
            public const int NORMAL_FRUIT = 1;
            public const int GOLD_FRUIT = 2;
            public const int FRUIT_LIFE_SECONDS = 3600;     //果子的生命周期
            public const int FRUIT_PICK_SECONDS = 300;      //采摘的冷却时间
            public const int FRUIT_PICK_PLAYER_COUNT = 2;   //每个玩家最大的采摘次数
            public const int GOLD_FRUIT_LIFE_SECOND = 43200; //果子的生命周期

            public const int GOLD_FRUIT_PICK_SECOND = 300;
            public const int GOLD_FRUIT_PICK_PLAYER_COUNT = 2;

            public bool m_bHavaFruit = false;
            public DateTime m_fCreatedTime;
            public bool m_bStartPick = false;           //是否开始采摘
            public DateTime m_fStartPickTime;         //开始采摘的时间
            public DateTime m_fLeftTime;              //果子寿命到期时间
            public ArrayList m_pickList = new ArrayList();
        }
    }

}
