/*
 * Keeps one dog's pet state: level and experience, the care stats (hunger, water, cleanliness,
 * joy, health), caretaker info and the dog's BattleData. Each stat setter clamps its value,
 * updates the InfoUi bar when that dog is the one on show, and fires task progress when the local
 * user's dog reaches its maximum. Hunger, water and cleanliness are ranked good, common or bad by
 * GetNowState, and ChkJoyFul and AddJoyFul use that rank to cap joy. The key string ties an
 * instance to DogMgr, DataFactory dictionaries and the UI.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class GameData : BaseData
{
    public int addCnt = 0;
    #region this Class Constant

    /// <summary>
    /// Ranks returned by GetNowState; a higher number is a worse state.
    /// </summary>
    public const int STATE_GOOD = 1;
    public const int STATE_COMM = 2;
    public const int STATE_BAD = 3;
    public const int STATE_ILL = 4;

    /// <summary>
    /// Fractions of a stat's maximum that set the rank limits and the joy caps.
    /// </summary>
    public const float STATE_COMM_RATE = 0.8f;
    public const float STATE_BAD_RATE = 0.3f;

    /// <summary>
    /// Stat indices, used by ChkJoyFul and as indexes into Constants.MAX_PROPS.
    /// </summary>
    public const int ATTR_TYPE_HUNGER = 0;
    public const int ATTR_TYPE_WATER = 1;
    public const int ATTR_TYPE_CLEAN = 2;
    public const int ATTR_TYPE_JOYFUL = 3;
    public const int ATTR_TYPE_HEALTH = 4;

    /// <summary>
    /// Powers of two, so they can be combined as bit flags.
    /// </summary>
    public const int ADD_TYPE_HUNGER = 1;
    public const int ADD_TYPE_WATER = 2;
    public const int ADD_TYPE_CLEAN = 4;
    public const int ADD_TYPE_JOYFUL = 8;
    public const int ADD_TYPE_HEALTH = 16;
    #endregion

    private string userId;
    
    private string _key;
    /// <summary>
    /// Returns userId and dogId joined by an underscore; user "u1" with dog 3 gives "u1_3".
    /// </summary>
    public string key
    {
        get
        {
            if (CommonUtils.IsEmpty(_key))
            {
                _key = this.UserId + "_" + dogId;
            }
            return userId + "_" + dogId;
        }
    }
    public int dogId = 1;
    private int userNId;

    private int level;
    private int exp;

    public string Name;
    public string TypeStr;
    
    private bool isBoy;
    public string relation;
    public string[] relationArr;
    public Dictionary<string, string> rlName;
    public BattleData battleData = new BattleData();

    public string GetRelaName(int i)
    {
        // Returns an empty string for an index out of range or a relation with no name in rlName.
        if (relationArr == null || relationArr.Length <= 0 || i >= relationArr.Length || CommonUtils.IsEmpty(relationArr[i])
            || rlName == null || !rlName.ContainsKey(relationArr[i]))
        {
            return string.Empty;
        }
        return rlName[relationArr[i]];
    }
    public string blUserId;
    public int blDogId;
    public string blName;

    public int careId;
    public string careTime;
    public bool isCared
    {
        get
        {
            // True only for a caretaker id at or above NPC_NID whose careTime is still in the
            // future.
            return careId >= Constants.NPC_NID && !CommonUtils.IsEmpty(careTime) &&
                CommonUtils.DateParse(careTime).Subtract(DateTime.Now).TotalSeconds > 0;
        }
    }
    public string careNm = string.Empty;

    public DateTime xoTime;

    private int hunger;
    private int maxHunger;

    private int water;
    public int MaxWater;

    private int clean;
    public int MaxClean;

    private int joyful;
    private int maxJoyful;

    private int health;

    public string sendCode;
    public string skin;
    private int catchItem;
    public bool inited;

    public int store = 1;
    public int dx = 1;

    public DateTime dateCreate;


    public int scaleLvl;
    public int stopAllTime;
	public string clothes;
	public string dateSleep;

    private int maxExp;
    public int type;
    private bool showAlert;
    private string _sex;
    public int xt;
    public int babyTime = 4321;
    public int hunxue;

    private int lvlGrowNone = 1;
    public int LvLGrowNone
    {
        get
        {
            return lvlGrowNone;
        }
        set
        {
            lvlGrowNone = value;
        }
    }
    private bool isGrow = true;
    public bool IsGrow
    {
        get
        {
            return isGrow;
        }
        set
        {
            isGrow = value;
        }
    }

    private int firstSex = 2;
    public int FirstSex
    {
        get
        {
            return firstSex;
        }
        set
        {
            firstSex = value;
        }
    }

    private float _scale = 1f;
    public float Scale
    {
        get
        {
            // A growing dog uses the stored scale; otherwise size steps with lvlGrowNone, for
            // example 12 gives 0.7 and 25 or more gives 1.
            if (IsGrow)
            {
                return _scale;
            }
            if (lvlGrowNone < 10)
            {
                return 0.6f;
            }
            if (lvlGrowNone < 15)
            {
                return 0.7f;
            }
            if (lvlGrowNone < 20)
            {
                return 0.8f;
            }
            if (lvlGrowNone < 25)
            {
                return 0.9f;
            }
            return 1f;
        }
        set
        {
            _scale = value;
        }
    }
   
    public string careUID
    {
        get
        {
            // Ids below NPC_NID mean there is no caretaker, so this returns an empty string.
            if (careId < Constants.NPC_NID)
            {
                return string.Empty;
            }
            return careId.ToString();
        }
    }

    public override void Init(string key)
    {
        base.Init(key);
        this.UserId = key;
        this.TypeStr = "BorderCollie";
    }

    public string UserId
    {
        get { return userId; }
        set { userId = value; }
    }


    public int Level
    {
        get { return level; }
        set 
        {
            level = value;
            // Levels below 1 are raised to 1, since MaxExp and DogExp read EXP_VALS[level - 1].
            if (level <= 0)
            {
                level = 1;
            }

            if (InfoUi.IsAct)
            {
				InfoUi.i.UpdateBar(this);
            }
        }
    }

	/// <summary>
	/// Gets the max exp.(level up need exp)
	/// </summary>
	/// <value>
	/// The max exp.
	/// </value>
    public int MaxExp
    {
        get
        {
            // At or past the table end, level is clamped to the table length and the last step is
            // reused. With thresholds {0, 100, 250}, level 1 needs 100.
            if (level >= Constants.EXP_VALS.Length)
            {
                level = Constants.EXP_VALS.Length;
                return Constants.EXP_VALS[level - 1] - Constants.EXP_VALS[level - 2];
            }
            return Constants.EXP_VALS[level] - Constants.EXP_VALS[level - 1];
        }
    }

	/// <summary>
	/// Add exp.
	/// </summary>
	public int AddExp(int val)
    {
        allExp += val;
        FreshExp();
		return allExp;
    }

    private void FreshExp()
    {
        if (exp < 0)
        {
            exp = 0;
        }
		// The progress bar is set only while this dog is the one shown.
		if (InfoUi.IsAct && InfoUi.i.NowGameKey == key) {
			InfoUi.i.expPer = ((float)DogExp)/((float)MaxExp);
		}
    }
    public bool lvlUp
    {
        get
        {
            // True once progress inside the current level reaches that level's requirement.
            return DogExp >= MaxExp;
        }
    }

    public int allExp
    {
        get { return exp; }
        // Cumulative experience; for the local user's dogs each write also goes to CacheMng under
        // field "e".
        set
        {
            exp = value;
            if (this.UserId == DataFactory.MyUserId)
            {
                CacheMng.i.SetDogData(dogId, exp, "e");
            }
        }
    }

    public int DogExp
    {
        get
        {
            // Example: a total of 130 at level 2, with threshold EXP_VALS[1] = 100, gives 30.
            return exp - Constants.EXP_VALS[level - 1];
        }
        set
        {
            // The setter takes a cumulative total, not an amount within the level.
            allExp = value;
            FreshExp();
        }
    }

    public int Hunger
    {
        get { return hunger; }
        set
        {
            // Clamps to 0..maxHunger, and reaching the maximum on the local user's initialized dog
            // completes a task. ChkJoyFul then checks whether the new rank lowers the joy cap.
            hunger = value;
            if (hunger < 0)
            {
                hunger = 0;
            }
            else if (hunger >= maxHunger)
            {
                hunger = maxHunger;
                if (inited && userId == DataFactory.MyUserId)
                {
                    Global.i.StartCoroutine(TaskManager.CompleteTask(2, 4, 1));
                }
            }

			if(InfoUi.i != null && InfoUi.IsAct && InfoUi.i.NowGameKey == key)
            {
				InfoUi.i.UpdBar(0, ((float)hunger) / ((float)MaxHunger));
            }

            ChkJoyFul(ATTR_TYPE_HUNGER);
        }
    }

    public int MaxHunger
    {
        get { return maxHunger; }
        set { maxHunger = value; }
    }

    public int Water
    {
        get { return water; }
        set
        {
            // Same clamp, task and bar pattern as Hunger, using bar 1.
            water = value;
            if (water < 0)
            {
                water = 0;
            }
            else if (water >= MaxWater)
            {
                water = MaxWater;

                if (inited && userId == DataFactory.MyUserId)
                {
                    Global.i.StartCoroutine(TaskManager.CompleteTask(2, 5, 1));
                }
            }

			if(InfoUi.i != null && InfoUi.IsAct && InfoUi.i.NowGameKey == key)
            {
				InfoUi.i.UpdBar(1, ((float)water) / ((float)MaxWater));
            }

            ChkJoyFul(ATTR_TYPE_WATER);
        }
    }

    public int Clean
    {
        get { return clean; }
        set
        {
            // Same pattern again, using bar 2 and a direct TaskExecute in place of a coroutine.
            clean = value;
            if (clean < 0)
            {
                clean = 0;
            }
            else if (clean >= MaxClean)
            {
                clean = MaxClean;
                if (inited && userId == DataFactory.MyUserId)
                {
                    TaskManager.TaskExecute(7, 1);
                }
            }

			if(InfoUi.i != null && InfoUi.IsAct && InfoUi.i.NowGameKey == key)
            {
				InfoUi.i.UpdBar(2, ((float)clean) / ((float)MaxClean));
            }

            ChkJoyFul(ATTR_TYPE_CLEAN);
        }
    }

    #region Think joy

    void ChkJoyFul(int attr)
    {
        // Any other attribute keeps rank 1 (good), which gives a cap of the full maximum.
        int refer = 1;
        switch (attr)
        {
            case ATTR_TYPE_HUNGER:
                refer = GetHungerState(); 
                break;
            case ATTR_TYPE_WATER:
                refer = GetWaterState();
                break;
            case ATTR_TYPE_CLEAN:
                refer =  GetCleanState();
                break;
        }
        // Example: MaxJoyful 100 and hunger falling to common give a cap of 80, so a joy of 95
        // drops to 80.
        int canUpMax = GetMaxVal(refer, MaxJoyful);
        if (Joyful > canUpMax)
        {
            Joyful = canUpMax;
        }
    }

    /// <summary>
    /// Add JoyFul
    /// </summary>
	/// <returns>
	/// true save value to server
	/// </returns>
    public bool AddJoyFul(int addVal)
    {
        // Starts from the hunger rank; water and cleanliness replace it unless it is already bad
        // or they are good, so the worst rank wins. For example, good hunger with common water
        // gives common.
        if (!DataFactory.happyDict.ContainsKey(key))
        {
            DataFactory.happyDict[key] = 0;
        }
        int state = 1;
        int tmp = GetHungerState();
        state = tmp;
        tmp = GetWaterState();
        if (state != STATE_BAD && tmp != STATE_GOOD)
        {
            state = tmp;
        }
        tmp = GetCleanState();
        if (state != STATE_BAD && tmp != STATE_GOOD)
        {
            state = tmp;
        }

		// Once joy falls below 80% of its maximum, the flag is set and later additions build up in
		// happyDict.
		if (Joyful < ((float)MaxJoyful)*STATE_COMM_RATE) {
			DataFactory.happyDictFlg[key] = true;
		}
		if (DataFactory.happyDictFlg.ContainsKey(key) && DataFactory.happyDictFlg[key]==true) {
			DataFactory.happyDict[key]+=addVal;
		}
        // For a dog the local user does not own, climbing back above 80% with more than 30 built
        // up drops experience and resets the counter.
        if (DataFactory.happyDictFlg.ContainsKey(key) && DataFactory.happyDictFlg[key] == true && (Joyful > ((float)MaxJoyful)*STATE_COMM_RATE) && userId != DataFactory.MyUserId
            && DataFactory.happyDict[key] > 30)
		{
			ItemFactory.DropExp(DogMgr.i.GetDog(key).position, 1, 3);
			DataFactory.happyDict[key] = 0;
            DataFactory.happyDictFlg[key] = false;
		}
        int canUpMax = GetMaxVal(state, MaxJoyful);
        // Raises joy only while it is below the cap for the combined rank; returning true means
        // the value should be saved.
        if (Joyful < canUpMax)
        {
            Joyful += addVal;
            showAlert = false;
            return true;
        }
        else
        {
            // The alert is shown once, and showAlert is cleared by the next successful raise.
            if (!showAlert)
            {
                showAlert = true;
                string strNote = null;
                if (Joyful >= MaxJoyful)
                {
                    strNote = MsgManager.GetMsgContent("10048");
                }
                else
                {
                    strNote = MsgManager.GetMsgContent("10018");
                }
                NoticeUi.iNote(strNote);
				DogMgr.i.GetDog(key).GetComponent<BaseDogScript>().ReCheckProp();
            }

            if (Joyful >= MaxJoyful && IsSick)
            {
                AnimationManager.GetInstance(key).PlayTargetAnimation(DogMgr.i.GetDog(key).animation, "sickSleep");

            }

        }

        // Reached only when joy was not raised, since the raise path returns earlier.
        TaskManager.TaskExecute(62, addVal);

        return false;
    }

    //出活动面版的时候来触发增加快乐值
    void CheckJoyWhenActivity(int val)
    {
        // Called from the Joyful setter with the new, unclamped value, so Joyful still holds the
        // old one here.
        if (val == 0) return;
        Debug.Log("------------------------------------AddJoyFul++++++++Joyful:"+Joyful+"---------------val:"+val+"-------------------MaxJoyful:"+MaxJoyful);
        Debug.Log("-------------------------Curr Key:" + key+ "---------------------------------------");
        foreach (var aa in DataFactory.otherDogsStateWhenEnterByDogId.Keys)
        {
            Debug.Log(aa);
        }
        Debug.Log("---------------------------------------------------------------------------------------");
        //如果原先满足条件，就甜度点亮
        if (Joyful < MaxJoyful && val >= MaxJoyful && DataFactory.otherDogsStateWhenEnterByDogId.ContainsKey(key) && ChildrenActivityMgr.i.CanGetSweetByJoy())
        {
            // The recorded earlier state sets the chance: 1 gives none, 2 gives 10% and 3 gives
            // 30%; a hit sends a childrenregister command.
            int ss = DataFactory.otherDogsStateWhenEnterByDogId[key];
            int scope = 0;
            if (ss == 1)
            {
                scope = 0;
            }
            else if (ss == 2)
            {
                scope = 10;
            }
            else if (ss == 3)
            {
                scope = 30;
            }
            Debug.Log("------scope:"+scope+"preState:"+ss+"--------------------------------------------------------------------------------");
            if (scope > 0 && UnityEngine.Random.Range(0, 100) < scope) 
            {
                JSONObject obj = new JSONObject();
                obj.Add("m", "childrenregister");
                obj.Add("cmd", "6");
                obj.JustAdd("di", key);
                GameUtils.SendMsg(obj);
            }
        }
    }
    #endregion

    public int Joyful
    {
        get { 
            return joyful; 
        }
        set
        {
            // Must run before the assignment so it can compare old and new values.
            CheckJoyWhenActivity(value);
            joyful = value;
            
            if (joyful < 0)
            {
                joyful = 0;
            }
            else if (joyful > MaxJoyful)
            {
                joyful = MaxJoyful;
            }

			if(InfoUi.i != null && InfoUi.IsAct && InfoUi.i.NowGameKey == key)
            {
				InfoUi.i.UpdateBar(this);
            }

			// Updates the face of the dog's scene object, if it has one.
			Transform tDog = DogMgr.i.GetDog(key);
            if (tDog != null)
            {
				BaseDogScript tDogSc = tDog.GetComponent<BaseDogScript>();
                if (tDogSc != null)
                {
                    tDogSc.ChangeFace(this);
                }
            }
        }
    }

    public int MaxJoyful
    {
        get
        {
            // Zero or less falls back to the MAX_PROPS default.
            if (maxJoyful <= 0)
            {
                maxJoyful = Constants.MAX_PROPS[GameData.ATTR_TYPE_JOYFUL];
            }
            return maxJoyful;
        }
        set { maxJoyful = value; }
    }

    public int Health
    {
        get { return health; }
        set
        {
            // Publishes a feed only when an initialized dog goes from below maximum to exactly
            // MaxHealth; a larger value does not count.
            if (inited && health < MaxHealth && value == MaxHealth)
            {
                IPlatform.IPlat.PublishFeed("dog_rehabilitation", DataFactory.MyGameData.Name);
                
            }
            health = value;
            if (health < 0)
            {
                health = 0;
            }
            else if (health >= MaxHealth)
            {
                // Task 16 fires each time the local user's dog is at or above the maximum,
                // initialized or not.
                if (userId == DataFactory.MyUserId)
                {
                    TaskManager.TaskExecute(16, 1);
                }
                health = MaxHealth;
            }

            if (IsSick && userId == DataFactory.MyUserId)
            {
                TaskManager.ChkSpecialTaskById("20001");
            }
        }
    }


    public bool IsSick
    {
        get
        {
            return health < MaxHealth;
        }
    }

    public int MaxHealth
    {
        get { return Constants.MAX_PROPS[ATTR_TYPE_HEALTH]; }
    }


    public string sex
    {
        get
        {
            return _sex;
        }
        set
        {
            _sex = value;
            // Only the string "1" marks a boy.
            IsBoy = value == "1";
        }
    }

    public bool IsBoy
    {
        get { return isBoy; }
        set { isBoy = value; }
    }

    #region Get Item Active
    public int GetHungerState()
    {
        return GetNowState(Hunger, MaxHunger);
    }

    public int GetWaterState()
    {
        return GetNowState(Water, MaxWater);
    }

    public int GetCleanState()
    {
        return GetNowState(Clean, MaxClean);
    }

    public int GetJoyState()
    {
        return GetNowState(Joyful, MaxJoyful);
    }

    private int GetNowState(int now, int max)
    {
        // Example with a maximum of 100: below 30 is bad, below 80 is common, otherwise good.
        // Ceiling rounding means a maximum of 10 uses limits of 3 and 8.
        if (now < Mathf.CeilToInt(max * GameData.STATE_BAD_RATE))
        {
            return GameData.STATE_BAD;
        }

        if (now < Mathf.CeilToInt(max * GameData.STATE_COMM_RATE))
        {
            return GameData.STATE_COMM;
        }

        return GameData.STATE_GOOD;
    }

    //在不同的状态下，可以增加到的上限
    private int GetMaxVal(int state, int max)
    {
        // An unknown rank gives a cap of 0, and the cast truncates, so a maximum of 99 with common
        // rank gives 79.
        int ret = 0;
        switch (state)
        {
            case STATE_GOOD:
                ret = max;
                break;
            case STATE_COMM:
                ret = (int)(max * GameData.STATE_COMM_RATE);
                break;
            case STATE_BAD:
                ret = (int)(max * GameData.STATE_BAD_RATE);
                break;
        }
        return ret;
    }

    #endregion

    public void ResetCare()
    {
        careId = 0;
        careNm = string.Empty;
        // Setting careTime to now makes isCared false at once.
        careTime = CommonUtils.GetFormatDate(DateTime.Now, "yyyy-MM-dd HH:mm:ss");
    }

    public bool inHouse
    {
        get
        {
            // Store codes 100 and 200 mean the dog is not in the house.
            return store != 100 && store != 200;
        }
    }
    //external
    public Hashtable ParseXT
    {
        set
        {
            if (value == null)
            {
                return;
            }
            // xt only grows to the largest parsed value; if none is positive it becomes 100.
            foreach (string v in value.Values)
            {
                int t = CommonUtils.ParseInt(v);
                if (t > xt)
                {
                    xt = t;
                }
            }
            if (xt <= 0)
            {
                xt = 100;
            }
        }
    }
    public GameData Clone()
    {
        // Copies only a subset of fields. InitGameVal runs after health, level and exp are set,
        // and clothes are always left empty.
        GameData gd = new GameData();
        gd.TypeStr = this.TypeStr;
        gd.health = this.health;
        gd.level = this.level;
        gd.exp = this.exp;
        UserDataAction.InitGameVal(gd);
        gd.type = this.type;
        gd.TypeStr = this.TypeStr;
        gd.skin = this.skin;
        gd.dogId = this.dogId;
        gd.Name = this.Name;
		gd.clothes = String.Empty;
        gd.userId = this.userId;
        if (this.battleData != null)
        {
            gd.battleData = this.battleData.Clone();
        }
        return gd;
    }

    public Hashtable cacheTable
    {
        get
        {
            // Keys match the short names used by CacheMng, such as "e" for experience.
            Hashtable val = new Hashtable();
            val["di"] = dogId;
            val["e"] = exp;
            val["hu"] = hunger;
            val["w"] = Water;
            val["c"] = clean;
            val["j"] = joyful;
            return val;
        }
    }


    /// <summary>
    /// Two instances are equal when userId and dogId match, the same pair that key is built from.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        else if (obj is GameData)
        {
            GameData d = obj as GameData;
            return (userId == d.userId) && (dogId == d.dogId);
        }

        return false;
    }

    /// <summary>
    /// Writes the main care stats to the debug log as JSON.
    /// </summary>
    public void Log()
    {
        Hashtable table = new Hashtable();
        table["dogId"] = dogId;
        table["exp"] = exp;
        table["hunger"] = hunger;
        table["water"] = Water;
        table["clean"] = clean;
        table["joy"] = joyful;
		table ["cloth"] = clothes;
        table["skin"] = skin;
        JSONObject obj = new JSONObject();
        obj.Add("GameData", table);
        Debug.Log("GameData : " + obj.ToString());
    }
}
