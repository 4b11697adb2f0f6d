/// <summary>
/// 加经验（可能升级）
/// </summary>
public class ExpAction : AbstractBaseAction
{
    public ExpAction ()
    {
    }

    /// <summary>
    /// Only "rm" "0" is handled. The sent "di" picks the target, where 0 means the user, and the
    /// level and experience come from "lv" and "v". Other codes are ignored.
    /// </summary>
    public override void DoProcess (JSONObject respData)
    {
        var rm = respData.GetRecd<string> ("rm");
        switch (rm) {
        case "0":
                int dogId = respData.GetSend<int>("di");
                int lvl = CommonUtils.ParseInt (respData.GetRecd<string> ("lv"));
                int exp = CommonUtils.ParseInt (respData.GetRecd<string> ("v"));

                // Achievement data is parsed only for user experience, not for a dog's.
                if (dogId == 0) {
                    AchieveManager.ParseSomeTypeAchieve(respData);
                }
				ExpDo (dogId, lvl, exp);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Stores experience and calls LevelUp only when the level changed. For example, a dog at level
	/// 4 receiving level 5 goes through LevelUp before DogExp is set. For the user, exp is stored
	/// before the level check; for a dog it is stored after LevelUp.
	/// </summary>
	public static void ExpDo(int dogId,int level,int exp) 
    {
        if (dogId == 0)
        {
            var user = DataFactory.MyUserData;
            user.exp = exp;
            if (user.level != level)
            {
                LevelUp(level, dogId);
            }
        }
        else {
			var tg = DataFactory.MyUserData.GetGameData(dogId);
			if(level != tg.Level)
            {
				LevelUp (level , dogId);
			}
			tg.DogExp = exp;
		}
	}

    /// <summary>
    /// Passed as the OkFunction of the level-up window. If the dog's current level has an
    /// lvlBehavDict entry with a non-empty PNow, that animation is played on the dog's transform
    /// when DogMgr finds it.
    /// </summary>
    public static void PlayNewAnim(object param)
    {
        var gamedata = (GameData)param;
        int CurrLevel = gamedata.Level;
        if (BehavBase.lvlBehavDict.ContainsKey(CurrLevel))
        {
            var psdata = BehavBase.lvlBehavDict[CurrLevel];
            if (!CommonUtils.IsEmpty(psdata.PNow))
            {
                var dogTrans = DogMgr.i.GetDog(gamedata.key);
                if (dogTrans != null)
                {
                    AnimationManager.GetInstance(dogTrans.name).PlayTargetAnimation(
						dogTrans.animation , psdata.PNow);
                }
            }            
        }
    }

	public static void LevelUp(int level , int dogId) {
		// Any level of 20 or more reports task 58 with 1, and exactly 15 shows the battle cartoon.
		// Both checks run for user and dog levels alike.
		if(level >= 20) {
			TaskManager.TaskExecute(58 , 1);
		}
		if(level == 15) {
			ClientBattleManager.i.DisplayCartoon();
		}
        if (dogId == 0)
        {
            DataFactory.MyUserData.level = level;
            if (level >= 9)
            {
                MsgConfirmUI.i.Alert("10019", level.ToString());
            }
            Native.i.JSCall("LevelUp", new object[] { level });
            if (!TaskManager.IsOnGuide)
            {
                TaskManager.ChkCondition();
            }
        }
        else
        {
            var gamedata = DataFactory.MyUserData.GetGameData(dogId);
            gamedata.Level = level;
            UserDataAction.InitGameVal(gamedata);
            SoundManager.Instance.PlaySound("up_level", false);
            if (level >= 9)
            {
                // At levels 10, 15, 20 and 25, the dog's properties except health are restored on
                // the scaled dog, then the window opens with its last argument true. Levels in
                // lvlBehavDict also pass true, and any other level passes SwithPlat.IsOPPO().
                if (level == 10 || level == 15 || level == 20 || level == 25)
                {
                    if (dogId != 0)
                    {
                        var transdog = DogMgr.i.ScaleIDog(dogId);
                        DataFactory.RevertPropertyToMaxNoHealth(gamedata ,transdog);
                    }
                    TaskComUI.OpenUI(new OkFunction(PlayNewAnim), gamedata, level,
                                                          (int)(TaskComType.OP_SHOW_ICON | TaskComType.OP_SIMPLE_MSG),true);
                }
                else if(BehavBase.lvlBehavDict.ContainsKey(level))
                {
                    TaskComUI.OpenUI(new OkFunction(PlayNewAnim), gamedata, level,
                                                          (int)(TaskComType.OP_SHOW_ICON | TaskComType.OP_SIMPLE_MSG),true);
                }
                else
                {
                    TaskComUI.OpenUI(new OkFunction(PlayNewAnim), gamedata, level,
                                                          (int)(TaskComType.OP_SHOW_ICON | TaskComType.OP_SIMPLE_MSG),SwithPlat.IsOPPO());
                }
                if (!TaskManager.IsOnGuide)
                {
                    TaskManager.ChkCondition();
                }
            }
        }
    }
}
