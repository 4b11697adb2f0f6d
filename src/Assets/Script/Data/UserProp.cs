using System;

public class UserProp : BaseData
{
    public const int DFT_NONE_DOG = 0;
    public const int DFT_MAIN_DOG = 1;

    public int level = 1;       // 主人等级
    public int plate;           // 勋章值            ;
    public int exp;             // 经验值
    public int power;           // 体力
    public int maxPower;        // 体力最大值
    public String prePowerMidified;  // 体力最后修改时间
    public int maxMoney;        // 背包上限

    public int gameMoney;       // 游戏币
    public int rmbMoney;        // 人民币
    public int bindRMB;         // 绑定币

    public int star;            // 人气值
    public int love;            // 爱心值

    public int vipVal;          // VIP积分
    public int vipTestLvl;      // VIP体验等级
    public String vipTestExpire; // VIP体验过期时间

    public int mainDog = DFT_MAIN_DOG;      // 主狗index

    public String cardFrdExpire; // 与人交往卡时长有效期
    public int cardFrdLft;      // 卡片有效时间

    public String cardExpExpire;   // 狗粮卡时长有效期
    public int cardExpType;       // 狗粮卡种类 99年（“”） woof（1） 乾太（2）
    public int cardExpLft;      // 狗粮卡到期提示时间（到1分钟时提示）
    public float cardExpRate = 1.0f;     // 狗粮卡倍率

    public int beautyCnt;       // 漂亮的狗计数
    public int uglyCnt;         // 丑丑的狗计数

    public string pkId;         // 擂台赛selectId

    public int lotteryCnt;      // 高级卡池抽取免费次数

    public int m_nLeaf;
    public float m_fLeftTime; // 为猫科贵族计算剩余时间用的
    public string m_strOutUseTime; // 为猫科贵族记录外出时间，这样重连就不会影响他继续促销了
    public TreeData m_treeData = new TreeData();

    // 铲屎机相关
    public string m_strCareType = string.Empty; // 铲屎机类型 2：按钮式铲屎机 3：按照狗的数量 4：用于狗的时间(剩余的就是时间)
    public int m_nCareMachineEnergy;   // 铲屎机剩余的能量
    public int m_nTotalMachineEnergy; // 铲屎机理论上的能量
    public bool m_bAutoCare;    // 自动铲屎开关
    public int m_nCareDogTime;  // 铲屎机，按照狗数总时间
    public String m_strStartCareTime;  // 铲屎机开启铲屎的时间

    public int family_id;       // 家族id
    public int family_post;     // 家族职位
    public string familyName = string.Empty;
    public int storage_maxdogs; // 仓库基础狗狗数量

    public int LevelExp
    {
        get
        {
            if (level >= Constants.EXP_VALS.Length)
            {
                level = Constants.EXP_VALS.Length;
                return Constants.EXP_VALS[level - 1] - Constants.EXP_VALS[level - 2];
            }
            else
                return Constants.EXP_VALS[level] - Constants.EXP_VALS[level - 1];
        }
    }
}
