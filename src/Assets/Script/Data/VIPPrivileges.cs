/// <summary>
/// VIP 等级的特权（位标记）：1 狗狗经验 1.5 倍，2 狗狗经验 2 倍
/// </summary>
public class VIPPrivileges
{
    // 按 VIP 等级（0 起，同 Constants.VIP_VAL_ARR）
    private static readonly int[] VIPP_BY_LVL = { 0, 1, 1, 1, 3, 3, 3 };

    public static int GetVIPP(int vipLvl)
    {
        if (vipLvl <= 0)
        {
            return 0;
        }
        return VIPP_BY_LVL[vipLvl < VIPP_BY_LVL.Length ? vipLvl : VIPP_BY_LVL.Length - 1];
    }
}
