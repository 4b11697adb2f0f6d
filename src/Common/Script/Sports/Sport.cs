/*
 * Runs the race scene. The static Act loads the level, the instance becomes the singleton i and
 * builds the track, and then it gets one InitDog call per dog. Once all three dogs exist, they
 * make staggered Prep runs to the start line, then go through a Ready/Gun phase, live running and
 * a delayed Over. The counters initCnt, readyCnt and overCnt gather the dogs' callbacks. Each
 * frame while isRun, only the player dog moves the two scrolling track units, while the other
 * models are shifted relative to it and every dog is checked against its props. CalcPath and
 * RankDog pre-simulate the dogs' times for replay in Bet mode.
 */
using UnityEngine;
using System;
using System.Text;

public class Sport : MouseGo
{
    public const string S_LINE = "start_line";
    public const string HURDLE = "hurdle";
    public const string SPEED = "speed";
    public const string BANANA = "banana";
    public const string E_LINE = "end_line";

    /// <summary>
    /// Scene singleton set in Awake; the static helpers and SportDog reach the race through it.
    /// </summary>
    public static Sport i;
    public static bool iIsRun
    {
        get { return i != null && i.isRun; }
    }

    /// <summary>
    /// Set while the level is loading or open, so Act cannot run twice; cleared by Gc and LogoutGC.
    /// </summary>
    private static bool isLoadLv;

    public SportUnit currUnit;
    public Transform cam;
    public Transform bleacher;
    public Transform ground;
    public PropGroup bananaG;
    public PropGroup eLineG;
    public PropGroup hurdleG;
    public PropGroup sLineG;
    public PropGroup speedG;
    public Texture2D bleacherTt;
    public Texture2D bleacherTtN;
    public Texture2D groundTt;
    public Texture2D groundTtN;
    public Texture2D bananaTt;
    public Texture2D bananaTtN;
    public Texture2D eLineTt;
    public Texture2D eLineTtN;
    public Texture2D hurdleTt;
    public Texture2D hurdleTtN;
    public Texture2D sLineTt;
    public Texture2D sLineTtN;
    public Texture2D speedTt;
    public Texture2D speedTtN;
    public System.Collections.Generic.List<Texture2D> viewerTts;
	public Texture2D blueTt;
    public Texture2D blueTtD;
    public Texture2D purpleTt;
    public Texture2D purpleTtD;

    public System.Collections.Generic.Dictionary<string, PropGroup> propGroupMap;
    /// <summary>
    /// Length of one track unit along x; halfH and dualH are derived from it in Start.
    /// </summary>
    public float unitH;
    public float halfH;
    public float dualH;

    /// <summary>
    /// Second track unit kept next to currUnit; UpdUnit leap-frogs the two by swapping them.
    /// </summary>
    public SportUnit nbUnit;

    public SportMode mode;
    public int readyCnt;
    public int overCnt;
    public int initCnt;
    /// <summary>
    /// Lane index of the player's dog in Pract and Match modes, compared in InitDog.
    /// </summary>
    public int iIdx;
    /// <summary>
    /// Position of the player's id in the list passed to RankDog.
    /// </summary>
    public int iRank;

    public SportDog iDog;
    public SportDog[] dogs;
    /// <summary>
    /// Dogs by user id, filled in InitDog and looked up in RankDog.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, SportDog> _dogs;
    /// <summary>
    /// Finish order: each dog adds itself when it reaches the end line.
    /// </summary>
    public System.Collections.Generic.List<SportDog> dRanks;
    /// <summary>
    /// Simulated times filled by CalcPath and emptied by RankDog.
    /// </summary>
    public System.Collections.Generic.List<TimeRank> tRanks;

    public bool isRun;
    public bool isOver;
    /// <summary>
    /// True on frames where UpdIDog scrolled the track; UpdODog reads it to decide how to move the
    /// other models.
    /// </summary>
    public bool isUpdUnit;

    public static void Act()
    {
        // Every refusal returns before isLoadLv is set, so a refused call can be tried again.
        if (isLoadLv) { return; }
        if (SwithPlat.IsSimple()) { GameUtils.AlertLiteVer(); return; }
        if (DataFactory.MyGameData.Level < Constants.SPORT_OPEN_LVL)
        { MsgConfirmUI.i.Alert("10116"); return; }
        if (Global.i.IsForbidOut()) { return; }
        isLoadLv = true;

        DataFactory.VisitUserId = string.Empty;
        Global.i.IsMyRoom = true;
        DarkUi.i.isAct = true;

        // The level is switched only from the asset-load callback; its path, object and param
        // arguments are ignored.
        Store.i.GetLevelObject("level/Sport", delegate(string path, object obj, object param)
        {
            Native.i.LoadLv("Sport");
        },
        null);
    }
    
    public static void iDress()
    {
        if (i == null) { return; }
        i.Dress();
    }

    public static void LogoutGC()
    {
        isLoadLv = false;
    }

    public void Awake()
    {
        Store.i.UnLoadLevelObject("Sport");
        transform.parent = Global.i.transform;
        i = this;
    }

    public void Start()
    {
        blueTt = Tool.Bld1PxTt(79, 98, 154);
        blueTtD = Tool.Bld1PxTt(51, 63, 98);
        purpleTt = Tool.Bld1PxTt(164, 71, 143);
        purpleTtD = Tool.Bld1PxTt(98, 51, 87);

        viewerTts.Add(DarkUi.i.noneTt);
        viewerTts.Add(DarkUi.i.noneTt);
        viewerTts.Add(DarkUi.i.noneTt);

        // Maps each prop type name to its template group; BldPropGroup indexes this map, so a name
        // not listed here throws KeyNotFoundException.
        propGroupMap = new System.Collections.Generic.Dictionary<string, PropGroup>();
        propGroupMap.Add(Sport.BANANA, bananaG);
        propGroupMap.Add(Sport.E_LINE, eLineG);
        propGroupMap.Add(Sport.HURDLE, hurdleG);
        propGroupMap.Add(Sport.S_LINE, sLineG);
        propGroupMap.Add(Sport.SPEED, speedG);

        // halfH is about 255.8 and dualH about 1023.2; a track height h becomes local x = halfH -
        // h, as in BldDog and BldPropGroup.
        unitH = 511.601f;
        halfH = unitH / 2;
        dualH = 2 * unitH;

        // Three lanes: InitDog, ChkPrep and ChkOver wait for dogs.Length callbacks, and BldDog's
        // lane z assumes idx 0 to 2.
        dogs = new SportDog[3];
        _dogs = new System.Collections.Generic.Dictionary<string, SportDog>();
        dRanks = new System.Collections.Generic.List<SportDog>();
        tRanks = new System.Collections.Generic.List<TimeRank>();

        // Dress runs before nbUnit is instantiated from currUnit, and nbUnit is placed one unit
        // length away on x.
        Dress();
        nbUnit = Tool.Inst(currUnit);
        Tool.CompX(nbUnit, unitH);
        Global.i.actCamera = cam;
        DogMgr.i.iDogScript.SportStand();

        Global.i.UnactUi();
        FixUi.i.OnSport();
        UserUi.i.OnSport();
        IconViewMng.i.OnSport();
        SportMgr.i.InitSport();
    }

    public void Enter()
    {
        DarkUi.i.isAct = false;
        SoundManager.Instance.PlayMusic();
        SportOutUi.i.isAct = true;

        TaskManager.TaskExecute(29, 1);
    }

    private void PerPlay()
    {
        Log("PerPlay", string.Empty);
        SportMgr.i.Play();
    }

    public void Play()
    {
        Log("Play", string.Empty);
        // Both units go back to their start positions, so a replay starts from the same place as
        // the first race.
        Tool.CompX(currUnit, 0);
        Tool.CompX(nbUnit, unitH);
        currUnit.Init();
        nbUnit.Upd();
        SportOutUi.i.Undraw();
        isRun = true;
        Prep();
    }


    private void Prep()
    {
        Log("Prep", string.Empty);
        // Dogs start 0.5 s apart: idx 0 at once, idx 1 after 0.5 s, idx 2 after 1 s. Each runs to
        // the start line and reports back through ChkPrep.
        for (int i = 0; i < dogs.Length; i++)
        {
            StartCoroutine(dogs[i].Prep(0.5f * i));
        }
    }

    public void ChkPrep()
    {
        // Counts dogs that reached the start line; resetting to zero lets the next race count
        // again.
        ++readyCnt;
        if (readyCnt == dogs.Length)
        {
            readyCnt = 0;
            SportInUi.i.InitReady();
        }
    }

    public void Ready()
    {
        Log("Ready", string.Empty);
        foreach (SportDog _dog in dogs)
        {
            StartCoroutine(_dog.Gun());
        }
    }

    public void ChkOver()
    {
        // Counts dogs whose Over coroutine finished; the race ends 1.6 s after the last of them.
        ++overCnt;
        if (overCnt == dogs.Length)
        {
            overCnt = 0;
            StartCoroutine(Over());
        }
    }

    private System.Collections.IEnumerator Over()
    {
        yield return new WaitForSeconds(1.6f);
        
        Log("Over", string.Empty);
		// This also stops coroutines that SportDog started on this component, such as its delayed
		// speed revise.
		StopAllCoroutines();
        isRun = false;
        isOver = true;

        SportInUi.i.isAct = false;
        SportOutUi.i.isAct = true;
    }

    /// <summary>
    /// Releases the dogs after a race but keeps the track units.
    /// </summary>
    public void OverGc()
    {
        Log("OverGc", string.Empty);
        for (int _i = 0; _i < dogs.Length; _i++)
        {
            SportDog _dog = dogs[_i];
            // Slots already cleared by an earlier OverGc, which Gc also calls, are skipped.
            if (_dog == null) { continue; }
            _dog.Gc();
            dogs[_i] = null;
        }
        DogMgr.i.iDogScript.sDog = null;

        SportOutUi.Init();
        isOver = false;
        iDog = null;
        _dogs.Clear();
        dRanks.Clear();
    }

    public void Update()
    {
        if (isRun) { UpdRun(); }
    }

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        if (tf.gameObject.layer == Constants.LAYER_DRAG)
        { HandleClick(tf, posi); }
    }

    public void HandleClick(UnityEngine.Object obj, Vector3 posi)
    {
        // No input is taken while the race is not running, or in Bet mode, where every dog gets Go
        // from its own Gun coroutine.
        if (IsForbidClick()) { return; }
		
		// While running, a click uses a speed prop if the last ChkProp set isSpeed; otherwise it
		// jumps.
		if (iDog.state == SportState.Go)
		{
			if (iDog.isSpeed)
			{
				iDog.isSpeed = false;
				iDog.Speed();
			}
			else { iDog.Jump(); }
            return;
        }

        // Outside Bet mode, Gun puts only the player dog in this state, where it waits for this
        // click to start.
        if (iDog.state == SportState.Gun)
        {
            iDog.Go();
            return;   
        }	
    }

    private void UpdRun()
    {
        // Distance the player dog covers this frame; it drives the track scroll and is the
        // reference the other dogs are moved against.
        float delta = Time.deltaTime * iDog.currS;
        foreach (SportDog _sDog in dogs)
        {
            // Speed is not integrated in Ready, Gun or Over states.
            if (_sDog.IsPrepEnd() || _sDog.state == SportState.Go) { _sDog.UpdAcce(); }

            // Other dogs go through UpdODog, which reads isUpdUnit as last set by UpdIDog.
            if (_sDog == iDog) { UpdIDog(delta); }
            else { UpdODog(_sDog, delta); }

            ChkProp(_sDog);
        }
    }

    private void UpdIDog(float delta)
    {
        isUpdUnit = false;
        // A zero delta, meaning speed 0, leaves both the track and the model still.
        if (!iDog.LogciH(delta)) { return; }

        // During Prep and End the track stays fixed and the model moves itself; x falls as height
        // grows, matching bornX = halfH - currH.
        if (iDog.IsPrepEnd())
        {
            iDog.ModelH(-delta);
		}
		else
		{
			UpdUnit(delta);
            isUpdUnit = true;
        }
    }

    private void UpdODog(SportDog oDog, float iDelta)
    {
        float delta = Time.deltaTime * oDog.currS;
        oDog.LogciH(delta);
        // When the track scrolled by iDelta this frame, the model shifts by the difference. For
        // example, iDelta 5 and its own delta 4 move it +1 in x, one unit back relative to the
        // player.
        oDog.ModelH(isUpdUnit ? iDelta - delta : -delta);
    }

    private void UpdUnit(float delta)
    {
        // nbUnit follows one unit length behind currUnit, taking CompDeltaX's result as currUnit's
        // x after the shift. With unitH about 511.6, once currUnit passes x 520, x is about 8.4
        // and the units swap.
        float x = Tool.CompDeltaX(currUnit, delta) - unitH;
        Tool.CompX(nbUnit, x);
        if (x > 0) { SwapUnit(); }
    }

    private void SwapUnit()
    {
        SportUnit oldUnit = currUnit;
        currUnit = nbUnit;
        nbUnit = oldUnit;
        // The unit that scrolled off becomes the neighbour and is refreshed before it comes into
        // view again.
        nbUnit.Upd();
    }

    private void ChkProp(SportDog dog)
    {
        // isFit and isSpeed are recomputed from scratch for this frame's props.
        dog.Reset();
        while (true)
        {
            // GetProp skips props flagged isPass, and a handler that returns true moves on to the
            // next prop, so several props can be handled in one frame.
            BaseProp prop = dog.GetProp();
            if (prop == null) { break; }
            PropData data = prop.data;

            // Each prop has zones: below fitH nothing happens, [fitH, minH) is the fit window
            // calling PerAffect, from minH Affect runs, and at maxH or beyond PostAffect runs.
            // With fitH 85, minH 90 and maxH 110, currH 87 calls PerAffect, 95 calls Affect, and
            // 112 calls Affect, then PostAffect if Affect returned false.
            if (dog.currH < data.fitH) { break; }
            if (dog.currH < data.minH)
            {
                dog.isFit = true;
                if(prop.PerAffect()) { continue; }
                break;
            }
            if (prop.Affect()) { continue; }
            if (dog.currH < data.maxH) { break; }
            if (prop.PostAffect()) { continue; }
            break;
        }
    }

    public bool IsForbidClick()
    {
        return (!isRun) || mode == SportMode.Bet;
    }

    public string CalcPath()
    {
        // The id string starts with the player's id, then appends the others in lane order joined
        // by "_". For example, player "a" in lane 1 with "b" in lane 0 and "c" in lane 2 gives
        // "a_b_c".
        StringBuilder builder = new StringBuilder(iDog.u.sId);
        foreach (SportDog dog in dogs)
        {
            // Each dog's simulated time is stored with its lane index, which RankDog later hands
            // out as bIdx.
            float time = dog.CalcPath();
            TimeRank tRank = new TimeRank();
            tRank.time = time;
            tRank.rank = dog.idx;
            tRanks.Add(tRank);
            if (dog != iDog)
            {
                builder.Append("_");
                builder.Append(dog.u.sId);
            }
        }
        return builder.ToString();
    }

    public void RankDog(string[] ids)
    {
        // After sorting fastest first, the i-th id in ids gets the lane index of the i-th fastest
        // simulated time as bIdx, so Bet mode replays that lane's recorded outcomes. More ids than
        // tRanks entries, or an unknown id, throws.
        tRanks.Sort();
        for (int _i = 0; _i < ids.Length; _i++)
        {
            string _id = ids[_i];
            SportDog _sd = _dogs[_id];
            if (_id == iDog.u.sId) { iRank = _i; }
            _sd.bIdx = tRanks[_i].rank;
            Log("RankDog", _sd.log);
        }
        tRanks.Clear();
    }

    public void InitDog(string id, object param)
    {
        // param must be an object[] holding the User and then the lane index, and idx must be 0 to
        // 2 to fit dogs.
        object[] arr = param as object[];
        User u = arr[0] as User;
        int idx = (int)arr[1];
        Log("InitDog", id);
        bool isId = false;
        // Pract and Match pick the player dog by lane, and Bet by the dog the user selected.
        switch (mode)
        {
            case SportMode.Pract:
            case SportMode.Match: if (idx == iIdx) { isId = true; } break;
            case SportMode.Bet: if (id == SportOutUi.i.slct.name) { isId = true; } break;
        }

        BaseDogScript model;
        // The signed-in user's dog reuses the existing model; the others are built fresh and set
        // standing.
        if (u == SportOutUi.i.me) { model = DogMgr.i.iDogScript; }
        else
        {
            model = DogMgr.i.BldDog(id);
            model.SportStand();
        }
        SportDog sDog = BldDog(isId, model, idx, u);
        dogs[idx] = sDog;
        _dogs[id] = sDog;
        if (isId) { iDog = sDog; }

        // Counts calls, not distinct ids, so a repeated id still moves toward PerPlay.
        ++initCnt;
        if (initCnt == dogs.Length)
        {
            initCnt = 0;
            PerPlay();
        }
    }

    private SportDog BldDog(bool isIDog, BaseDogScript model, int idx, User u)
    {
        Log("BldDog", u.sId);
        SportDog dog = new SportDog(isIDog, model);
        // The model is placed at the x matching its start height; lanes sit at z 85, 7 and -71 for
        // idx 0, 1 and 2.
        float bornX = halfH - dog.currH;
        float bornZ = 85 - 78 * idx;

        DogMgr.i.ScaleDogByPer(model.transform, 1.2f);
        model.transform.position = transform.position + new Vector3(bornX, 0, bornZ);
        model.transform.eulerAngles = -90 * Vector3.up;
        model.sDog = dog;

        dog.u = u;
        dog.idx = idx;
        dog.log = u.uNick + "_" + u.sId;
        return dog;
    }

    public PropGroup BldPropGroup(string type, Component parent, float localH)
    {
        PropGroup group = Tool.Inst(propGroupMap[type], parent);
        // For example, localH 0 puts the group at local x of about 255.8.
        Tool.CompLocalX(group, halfH - localH);
        return group;
    }

    private void Dress()
    {
        // Fest textures take priority over day or night ones. Changing sharedMaterial affects
        // every renderer using that material, and only props[0] of each group is touched.
        if (Constants.isFest)
        {
            bleacher.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("sport/bleacher");
            ground.renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("sport/ground");
            bananaG.props[0].renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("sport/banana");
            eLineG.props[0].renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("sport/eLine");
            hurdleG.props[0].renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("sport/hurdle");
            sLineG.props[0].renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("sport/sLine");
            speedG.props[0].renderer.sharedMaterial.mainTexture = Store.i.GetFestTt("sport/speed");
        }
        else if (Global.i.isDay)
        {
            bleacher.renderer.sharedMaterial.mainTexture = bleacherTt;
            ground.renderer.sharedMaterial.mainTexture = groundTt;
            bananaG.props[0].renderer.sharedMaterial.mainTexture = bananaTt;
            eLineG.props[0].renderer.sharedMaterial.mainTexture = eLineTt;
            hurdleG.props[0].renderer.sharedMaterial.mainTexture = hurdleTt;
            sLineG.props[0].renderer.sharedMaterial.mainTexture = sLineTt;
            speedG.props[0].renderer.sharedMaterial.mainTexture = speedTt;
        }
        else
        {
            bleacher.renderer.sharedMaterial.mainTexture = bleacherTtN;
            ground.renderer.sharedMaterial.mainTexture = groundTtN;
            bananaG.props[0].renderer.sharedMaterial.mainTexture = bananaTtN;
            eLineG.props[0].renderer.sharedMaterial.mainTexture = eLineTtN;
            hurdleG.props[0].renderer.sharedMaterial.mainTexture = hurdleTtN;
            sLineG.props[0].renderer.sharedMaterial.mainTexture = sLineTtN;
            speedG.props[0].renderer.sharedMaterial.mainTexture = speedTtN;
        }
        currUnit.Dress();
    }

    public void Leave()
    {
        Gc();
    }

    private void Gc()
    {
        // Dogs are cleared before the units and before this component is destroyed; resetting
        // isLoadLv lets Act open the level again.
        OverGc();
        currUnit.Gc();
        nbUnit.Gc();
        Tool.Destroy(this);
        Tool.MemoryUpDeep();
        isLoadLv = false;
    }

    private void Log(string func, object log)
    {
        string content = "[Sport." + func + "] " + log;
        Debug.Log(content);
    }

}
