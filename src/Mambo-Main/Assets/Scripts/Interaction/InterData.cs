/*
 * Holds one interaction record between the player's dog and a target user's dog: IDs for both
 * sides, the target's display details and an interaction value. Val keeps that value within the
 * bounds of Constants.INTERACTIVE_VAL_ARR. InterMng.GetInterLvl turns the value into a level,
 * which GetLvl returns and GetMoneyAddRate uses as an index into Constants.MONEY_ADD_RATE.
 */
using UnityEngine;

public class InterData {
    public static string[] MSG_ID_SAME_SEX = new string[]{
        "10064","10065","10066","10067","10068","10069","10071" };
    public static string[] MSG_ID_DIFF_SEX = new string[]{
        "10064","10065","10066","10067","10068","10070","10072" };
    public int dogId = 1;
    public string userId;
    public int tDogId = 1;
    public string targetUserId;
    public int baby = 1;
    public int rate = 5;	// 增长率
    public string tUserName, tDogName, tDogSex;
    public int tLvl;
    /// <summary>
    /// Joins both side keys with an underscore, so userId, dogId, targetUserId and tDogId must all
    /// be set before it is read.
    /// </summary>
    public string key {
        get {
            return userKey + "_" + tUserKey;
        }
    }

    public string userKey {
        get {
            return DataFactory.GenKey(userId, dogId);
        }
    }

    public string tUserKey {
        get {
            return DataFactory.GenKey(targetUserId, tDogId);
        }
    }

    public bool IsBoy {
        get {
            // Only the exact string "1" counts as a boy; null or any other value reads as not a
            // boy.
            return tDogSex == "1";
        }
    }

    public bool SameSex {
        get {
            return (DataFactory.MyUserData.GetGameData(dogId).IsBoy && IsBoy)
                || (!DataFactory.MyUserData.GetGameData(dogId).IsBoy
                    && !IsBoy);
        }
    }

    // 是属于谁的这个数据
    public bool isMy = true;

    // 可见选项，默认为选项1
    public string opt = "1";
    public int xoCnt;
    public bool isFirstVisit = true;

    public bool dbData;
    // 互动次数未激活时候的值，客户端记录
    public int interVal;

    private int val;
    public int Val {
        get {
            return val;
        }
        set {
            val = value;
            // Clamps to the first and last array entries, so a value past the last entry is stored
            // as that last entry.
            if (val < Constants.INTERACTIVE_VAL_ARR[0]) {
                val = Constants.INTERACTIVE_VAL_ARR[0];
            } else if (val > Constants.INTERACTIVE_VAL_ARR[
                    Constants.INTERACTIVE_VAL_ARR.Length - 1]) {
                val = Constants.INTERACTIVE_VAL_ARR[
                    Constants.INTERACTIVE_VAL_ARR.Length - 1];
            }
        }
    }

    // 取得增长系数
    public int GetMoneyAddRate() {
        // Records not marked as dbData get a rate of zero, whatever their value.
        if (!dbData) {
            return 0;
        }
        int lvl = InterMng.GetInterLvl(val);
        return Constants.MONEY_ADD_RATE[lvl];
    }

    public int GetLvl() {
        return InterMng.GetInterLvl(Val);
    }
}
