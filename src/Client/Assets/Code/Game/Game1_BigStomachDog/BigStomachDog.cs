/*
 * Runs a minigame in which a row of foods, each showing a multiplier, scrolls past a dog. The
 * player adds bones to scale the shown multipliers, then locks in whichever food is next to the
 * dog. A fixed time later the choice is sent to the server, whose reply decides win or loss.
 * OpenUI stores the bag item and money in statics and loads the level. Awake registers the
 * instance, and Start builds the foods from XML, spawns a random dog and lays out a shuffled row.
 * Update scrolls only after the first bone click. DealGameMsg routes server replies by msg_type,
 * and ShowGameResult resets the round flags one second after a result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static LocalLang;

public class BigStomachDog : MouseGo
{
    public const int MAX_BONE_CONT = 10;
    /// <summary>
    /// Size of m_foodInfo. InitFood fills one slot per XML entry in order, so the XML must hold no
    /// more entries than this.
    /// </summary>
    public const int FOOD_COUNT = 10;
    /// <summary>
    /// Seconds between OnClickStartEat and the single result request.
    /// </summary>
    public const int START_EAT_SECOND = 5;
    public const int START_POSITION_X = 0;
    /// <summary>
    /// World units per second that the foods and labels move along world +x in run.
    /// </summary>
    public const float MOVE_SPEED = 100.0f;

    public TextMesh m_textMesh;
    public Camera m_camera;
    public ParticleEmitter m_sweatEmite;
    public AudioClip m_clip;
    public SmallGameReady m_gameDiscUI;
    public SmallGameIng m_gameCtrlUI;

    /// <summary>
    /// Set by the first bone click and cleared by the result reply. While false, Update does
    /// nothing.
    /// </summary>
    private bool m_bGameStart;
    /// <summary>
    /// False while the row scrolls and the selection tracks the dog. Set to true once the player
    /// locks in a food.
    /// </summary>
    private bool m_bStartEat;
    private bool m_bwin;
    /// <summary>
    /// Makes sure one result request is sent per round, even though Update keeps running.
    /// ShowGameResult clears it.
    /// </summary>
    private bool m_bSendRQ;

    private Vector3 DOG_INIT_POS = new Vector3(0.0f, 3.0f, -120.0f);
    /// <summary>
    /// FoodInfo is a struct, so slots are changed through their index. m_selFood and m_realSelFood
    /// hold copies, not references into this array.
    /// </summary>
    private FoodInfo[] m_foodInfo = new FoodInfo[FOOD_COUNT];
    private FoodInfo m_selFood;
    private FoodInfo m_realSelFood;
    /// <summary>
    /// Scrolling order of the food and label transforms. The Last element is the anchor that a
    /// recycled transform is placed behind.
    /// </summary>
    private LinkedList<Transform> foodList = new LinkedList<Transform>();
    private LinkedList<Transform> rateList = new LinkedList<Transform>();

    private DateTime m_startSelTime;
    private DateTime m_startEatTime;
    private DateTime m_startTime;

    [HideInInspector] public GameObject m_dog = null;
    private static BagItem bagItem;
    private int m_nCurBone;
    /// <summary>
    /// Money captured in OpenUI. SendGetMoneyRQ checks it, and DealGameMoneyMsg reduces it.
    /// </summary>
    private static float m_nMoney = 0;
    public struct FoodInfo
    {
        public int m_nIndex;
        public TextMesh m_textRate;
        public GameObject m_food;
        public int m_nRate;
    }
    private static BigStomachDog instance = null;
    public static BigStomachDog i
    {
        get
        {
            if (instance == null)
            {
                instance = new BigStomachDog();
            }

            return instance;
        }
    }

    private void Awake()
    {
        Global.i.m_gameType = GameType.ENUM_BigStomach;
        Global.i.loc = Locale.Game;
        transform.parent = Global.i.transform;
        instance = this;
        Global.i.actCamera = m_camera.transform;
    }

    /// <summary>
    /// Stores the item and money in statics because the component only exists after the level
    /// loads. Later requests read bagItem.
    /// </summary>
    public static void OpenUI(BagItem item)
    {
        m_nMoney = item.ttlMoney;
        bagItem = item;
        Native.i.LoadLv("BigStomachDog");
        Global.i.loc = Locale.Game;
        Global.i.m_gameType = GameType.ENUM_BigStomach;
        FixUi.i.OnEnterGame();
        DarkUi.i.isAct = true;
        RMenuUi.i.Unact();
        CatShopUI.Unact();
    }

    void Start()
    {
        SoundManager.Instance.ChgMusic(m_clip, true);
        DarkUi.i.isAct = false;
        UserUi.i.OnLittleGame();
        IconViewMng.i.IsAct = false;
        // InitGameData positions both m_dog and the foods, so it must run after InitFood and
        // InitDog.
        InitFood();
        InitDog();
        InitGameData();
        m_gameCtrlUI.InitUI();
    }

    void InitDog()
    {
        CatchFresbeeDog.xml = Store.i.GetRes<string>("xml/catchFresbeeDog");
        GameData gameData = new GameData();

        // Range(int, int) excludes the upper bound, so this is always a valid index into
        // msgPropDict.
        int nIndex = UnityEngine.Random.Range(0, CatchFresbeeDog.msgPropDict.Count);
        CatchFresbeeDogProp dog = CatchFresbeeDog.msgPropDict[nIndex];
        gameData.skin = dog.m_strSkin;
        gameData.dogId = int.Parse(dog.m_strID);
        gameData.type = dog.m_nType;
        gameData.clothes = dog.m_strCloth;
        gameData.Scale = dog.m_nRate;

        m_dog = DogMgr.i.BldGameDog(gameData, transform).gameObject;
        m_dog.name = "Dog";

        // Parents the sweat emitter to a node under the head so it follows the dog. The local
        // transform is then reset so it sits exactly at that node.
        m_sweatEmite.transform.parent = m_dog.transform.FindChild("rig").FindChild("root").FindChild("spine").FindChild("chest").FindChild("head").FindChild("ReqCube");
        m_sweatEmite.transform.localPosition = Vector3.zero;
        m_sweatEmite.transform.localScale = Vector3.one;
        m_sweatEmite.transform.localEulerAngles = Vector3.zero;
        m_sweatEmite.emit = false;
    }

    void InitFood()
    {
        // Setting xml appends to the static foodPropDict. GC clears that list so re-entering the
        // game does not duplicate entries.
        FoodItemInfo.xml = Store.i.GetRes<string>("xml/bigStomachDog");
        int count = 0;
        foreach (var it in FoodItemInfo.foodPropDict)
        {
            m_foodInfo[count].m_nIndex = it.m_nIndex;
            m_foodInfo[count].m_textRate = (TextMesh)Instantiate(m_textMesh);
            m_foodInfo[count].m_textRate.transform.parent = transform;
            m_foodInfo[count].m_textRate.name = "rate" + count;
            m_foodInfo[count].m_textRate.text = it.m_nRate.ToString();
            m_foodInfo[count].m_nRate = it.m_nRate;
            m_foodInfo[count].m_food = CreateFood(it.m_strID);

            m_foodInfo[count].m_food.transform.parent = transform;
            m_foodInfo[count].m_food.name = "Food" + count;
            ++count;
        }
    }

    /// <summary>
    /// 加载食物
    /// </summary>
    GameObject CreateFood(string strID)
    {
        // Ids 30110001 to 30110004 share one prefab, and 30140001 uses another. Both load a
        // texture named by the id onto the food and pod meshes. Any other id yields null.
        int id = int.Parse(strID);
        GameObject go = null;
        if (id >= 30110001 && id <= 30110004)
        {
            UnityEngine.Object prefab = Resources.Load("ItemRes/use/30110000");
            go = (GameObject)Instantiate(prefab);
            Texture tex = (Texture)Resources.Load("ItemRes/use/" + strID);
            Transform food = go.transform.FindChild("food");
            Transform pod = go.transform.FindChild("pod");
            food.renderer.material.mainTexture = tex;
            pod.renderer.material.mainTexture = tex;
        }
        else if (id == 30140001)
        {
            UnityEngine.Object prefab = Resources.Load("ItemRes/use/30140000");
            go = (GameObject)Instantiate(prefab);
            Texture tex = (Texture)Resources.Load("ItemRes/use/" + strID);
            Transform food = go.transform.FindChild("food");
            Transform pod = go.transform.FindChild("pod");
            food.renderer.material.mainTexture = tex;
            pod.renderer.material.mainTexture = tex;
        }
        return go;
    }

    /// <summary>
    /// Resets the row, the dog and the round state. OnClickOK calls it again to start a new round
    /// on the same objects.
    /// </summary>
    void InitGameData()
    {
        foodList.Clear();
        rateList.Clear();
        m_dog.transform.localPosition = DOG_INIT_POS;
        m_dog.transform.localScale = Vector3.one;
        m_dog.transform.localEulerAngles = Vector3.zero;
        m_dog.transform.animation.CrossFade("stand");
        List<FoodInfo> foodInfos = new List<FoodInfo>();
        int count = m_foodInfo.Length;
        foreach (var it in m_foodInfo)
        {
            foodInfos.Add(it);
        }

        // Draws a random remaining entry for each slot, giving a random permutation of the foods.
        for (int i = 0; i < count; ++i)
        {
            int nRandom = UnityEngine.Random.Range(0, foodInfos.Count);
            m_foodInfo[i] = foodInfos[nRandom];
            foodInfos.Remove(foodInfos[nRandom]);
        }


        int index = 0;

        foreach (var it in m_foodInfo)
        {
            Debug.Log(it.m_nIndex);
            // Spaces the slots 50 units apart toward -x: slot 0 at x 0, slot 3 at x -150. Each
            // label sits at the same x as its food, at y 40.
            m_foodInfo[index].m_food.transform.localPosition = new Vector3(0 - index * 50, 3f, -100f);
            m_foodInfo[index].m_food.transform.localScale = Vector3.one;
            // The lists are built in layout order, so Last is the slot furthest along -x.
            foodList.AddLast(m_foodInfo[index].m_food.transform);
            m_foodInfo[index].m_textRate.transform.localPosition = new Vector3(0 - index * 50, 40f, -100f);
            m_foodInfo[index].m_textRate.transform.localEulerAngles = new Vector3(0, 180, 0);
            m_foodInfo[index].m_textRate.text = m_foodInfo[index].m_nRate.ToString();
            rateList.AddLast(m_foodInfo[index].m_textRate.transform);
            ++index;
        }

        m_bStartEat = false;
        m_bGameStart = false;
        // Clears the locked-in food and the bone count so the next round starts at zero.
        m_realSelFood.m_food = null;
        m_realSelFood.m_nIndex = -1;
        m_realSelFood.m_textRate = null;
        m_nCurBone = 0;
    }

    void Update()
    {
        if (m_bGameStart == false)
        {
            return;
        }

        if (m_bStartEat == false)
        {
            for (int i = 0; i < m_foodInfo.Length; ++i)
            {
                // Foods and labels are recycled in separate lists, but with the same speed and
                // 50-unit spacing, so each label keeps its food's x.
                run(m_foodInfo[i].m_food.transform, foodList);
                run(m_foodInfo[i].m_textRate.transform, rateList);
            }
            ChangeSelFood();
        }
        else
        {
            DogEatFood();
            var timeSpan = DateTime.Now.Subtract(m_startEatTime);
            if (timeSpan.TotalSeconds >= START_EAT_SECOND && m_bSendRQ == false)
            {
                m_bSendRQ = true;
                SendGameResultRQ();
            }
        }
    }

    /// <summary>
    /// Picks the first food in array order whose x is within 25 units of the dog's. Example: with
    /// the dog at x 0, a food at x 20 is picked and one at x 30 is not. If none is close, m_selFood
    /// keeps its previous value.
    /// </summary>
    void ChangeSelFood()
    {
        for (int i = 0; i < m_foodInfo.Length; ++i)
        {
            if (Math.Abs(m_foodInfo[i].m_food.transform.localPosition.x - m_dog.transform.localPosition.x) <= 25.0f)
            {
                m_selFood = m_foodInfo[i];
                break;
            }
        }
    }

    /// <summary>
    /// Once the transform's screen x reaches 0 or less, it moves to 50 units beyond the current
    /// last element and becomes the new last, so the row loops endlessly. Example: with the last
    /// element at x -400, the recycled one goes to x -450.
    /// </summary>
    void run(Transform tf, LinkedList<Transform> list)
    {
        tf.Translate(Vector3.left * Time.deltaTime * -MOVE_SPEED, Space.World);
        Vector3 tfScreenPoint = Camera.main.WorldToScreenPoint(tf.position);
        if (tfScreenPoint.x <= 0)
        {
            list.Remove(tf);
            Vector3 pos = list.Last.Value.position;
            pos.x -= 50f;
            tf.position = pos;
            list.AddLast(tf);
        }
    }

    /// <summary>
    /// Once the eat animation is no longer playing, it stops the sweat and returns the dog to
    /// standing.
    /// </summary>
    void DogEatFood()
    {
        if (m_dog.animation.IsPlaying("eat") == false)
        {
            m_sweatEmite.emit = false;
            m_dog.animation.CrossFade("stand");
        }
    }

    /// <summary>
    /// 小游戏开始
    /// </summary>
    public void OnClickOK()
    {
        // Scrolling does not begin here. It waits for the first bone click to set m_bGameStart.
        m_gameDiscUI.ShowPanel(false);
        m_gameCtrlUI.OnGameStart();
        InitGameData();
    }

    /// <summary>
    /// 小游戏退出
    /// </summary>
    public void OnClickExit()
    {
        if (m_bGameStart == true)
        {
            return;
        }
    }

    /// <summary>
    /// 点击骨头
    /// </summary>
    public void OnClickBone()
    {
        // Starts the round even when the bone cap has been reached.
        m_bGameStart = true;
        if (m_nCurBone < MAX_BONE_CONT)
        {
            ++m_nCurBone;
            // Each accepted click also takes one bone from the control UI's current count.
            m_gameCtrlUI.boneNums = m_nCurBone;
            int nCurBone = m_gameCtrlUI.GetCurBones();
            --nCurBone;
            m_gameCtrlUI.SetCurBones(nCurBone);

            foreach (var it in m_foodInfo)
            {
                // Labels show base rate times bones. Example: a base rate of 3 with 4 bones shows
                // 12. SendGameResultRQ divides this back.
                int nRate = it.m_nRate * m_nCurBone;
                it.m_textRate.text = nRate.ToString();
            }
        }
    }

    /// <summary>
    /// Gets the current add bone.
    /// </summary>
    /// <returns>The current add bone.</returns>
    public int GetCurAddBone()
    {
        return m_nCurBone;
    }

    /// <summary>
    /// 开始吃碗里的怪物 
    /// </summary>
    public void OnClickStartEat()
    {
        // Freezes the current selection. Setting m_bStartEat below stops scrolling in Update and
        // starts the START_EAT_SECOND timer.
        m_realSelFood = m_selFood;
        m_startEatTime = DateTime.Now;
        m_dog.animation.CrossFade("stand");
        foreach (var it in m_foodInfo)
        {
            if (it.m_food != m_realSelFood.m_food)
            {
                // Foods that were not chosen are parked far above the scene at y 1000.
                it.m_food.transform.localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
                it.m_textRate.transform.localPosition = new Vector3(0.0f, 1000.0f, 0.0f);
            }
        }
        m_realSelFood.m_textRate.transform.localEulerAngles = new Vector3(0, 180, 0);
        m_realSelFood.m_textRate.transform.localPosition = new Vector3(0.0f, 40.0f, -100.0f);
        m_realSelFood.m_food.transform.localPosition = new Vector3(0.0f, 3.0f, -100.0f);
        m_gameCtrlUI.OnCatchedFresbee();
        m_bStartEat = true;
    }

    /// <summary>
    /// 雇佣狗
    /// </summary>
    public void SendGetMoneyRQ()
    {
        // With 10 or less money, a prompt dialog is shown instead of sending the type 1 request.
        if (m_nMoney <= 10)
        {
            NormalDlg.i.SetTitle(CommConst.STR_PROMPT);
            NormalDlg.i.SetText(string.Format(Game_1_Const.CAN_NOT_GET_BONE, 2));
            NormalDlg.i.SetBtnLabel(UITxtConst.BTNOK, UITxtConst.BTNCANCEL);
            NormalDlg.i.m_OKBtn.functionName = "HidePanel";
            NormalDlg.i.m_CancelBtn.functionName = "HidePanel";
            NormalDlg.i.ShowPanel(true);
            return;
        }
        GameUtils.SendMsg("game", "cmd",
            "msg_type", "1",
            "game_type", "4",
            "i", bagItem.sId,
            "idx", bagItem.idx);
    }

    void SendGameResultRQ()
    {
        int nClicks = m_gameCtrlUI.clicks;
        string ownId = string.Empty;
        // The owner id is the local user in their own room, and otherwise the visited user.
        if (Global.i.IsMyRoom)
        {
            ownId = DataFactory.MyUserId;
        }
        else
        {
            ownId = DataFactory.VisitUserId;
        }
        int rate = 1;
        // Recovers the base rate from the label. Example: 12 / 4 bones = 3. It is then replaced by
        // the idx of the first XML entry with rate 3. If no entry matches, the base rate itself is
        // sent as field 6.
        int index = int.Parse(m_realSelFood.m_textRate.text) / m_nCurBone;
        foreach (var it in FoodItemInfo.foodPropDict)
        {
            if (index.ToString() == it.m_nRate.ToString())
            {
                index = it.m_nIndex;
                break;
            }
            ++rate;
        }
        GameUtils.SendMsg("game", "cmd",
		    "msg_type", "2",
		    "game_type", "4",
            "ID_9", ownId,
            "i", bagItem.sId,
            "idx", bagItem.idx,
            "5", nClicks.ToString(),
            "6", index.ToString(),
            "bc_10", m_nCurBone);
        Debug.Log("点击次数： " + nClicks);
        Debug.Log("狗狗倍率" + index);
        Debug.Log("主人id：" + ownId);
        Debug.Log("骨头数：" + m_nCurBone);
    }

    /// <summary>
    /// msg_type 1 answers SendGetMoneyRQ, and 2 answers SendGameResultRQ.
    /// </summary>
    public void DealGameMsg(JSONObject json)
    {
        string msgType = json.GetSend<string>("msg_type");
        if (msgType == "1")
        {
            DealGameMoneyMsg(json);
        }
        else if (msgType == "2")
        {
            DealGameResultMsg(json);
        }
        else
        {
            Debug.LogError("消息类型不对");
        }
    }

    void DealGameMoneyMsg(JSONObject json)
    {
        // The gain is measured against the balance before the reply. If there is no md block, it
        // is 0.
        int oldRmb = DataFactory.MyUserData.rmbMoney;
        if (json.RecdHasKey("md"))
        {
            Debug.Log("得到骨头");
            Hashtable uplts = json.GetRecd<Hashtable>("md");
            if (uplts != null)
            {
                int rmb = CommonUtils.GetVal<int>(uplts, "rmb");
                DataFactory.MyUserData.rmbMoney = rmb;
                SmallGameIng.i.SetCurBones(rmb);
            }
        }
        int nRmb = DataFactory.MyUserData.rmbMoney - oldRmb;
        // Each rmb gained costs 0.2 of m_nMoney. Example: going from 50 to 60 rmb gives nRmb 10
        // and lowers m_nMoney by 2.
        float nLastRmb = nRmb * 0.2f;
        m_nMoney -= nLastRmb;
        NormalDlg.i.SetTitle(CommConst.STR_PROMPT);
        NormalDlg.i.SetText(string.Format(Game_1_Const.GET_BONE_FROM_GAME, nRmb));
        NormalDlg.i.SetBtnLabel(UITxtConst.BTNOK, UITxtConst.BTNCANCEL);
        NormalDlg.i.m_OKBtn.functionName = "HidePanel";
        NormalDlg.i.m_CancelBtn.functionName = "HidePanel";
        NormalDlg.i.ShowPanel(true);
    }

    void DealGameResultMsg(JSONObject json)
    {
        m_bGameStart = false;
        m_sweatEmite.emit = false;
        string result = json.GetRecd<string>("result");
        // Result code 7 is a win and 8 a loss. Any other code is logged, and m_bwin keeps its
        // previous value.
        switch (result)
        {
            case "7":
                m_bwin = true;
                break;
            case "8":
                m_bwin = false;
                break;
            default:
                Debug.LogError("游戏结果不对" + result);
                break;
        }
        if (m_bwin)
        {
            m_dog.animation.CrossFade("fgt");
            SoundManager.Instance.PlaySound("LGwin", false);
        }
        else
        {
            m_dog.animation.CrossFade("sickLoop");
            SoundManager.Instance.PlaySound("lose", false);
        }
        m_gameCtrlUI.GameOver();
        m_gameDiscUI.SetTitle(Game_1_Const.GAME_RESULT);
        // Field 6 carries a food idx. It is mapped back to that entry's rate and multiplied by the
        // bone count for the win text. Example: an idx whose rate is 3, with 4 bones, shows 12. If
        // the idx is not found, the raw value is used as the rate.
        int rate = int.Parse(json.GetSend<string>("6"));
        int bc = json.GetSend<int>("bc_10");
        foreach (var it in FoodItemInfo.foodPropDict)
        {
            if (rate == it.m_nIndex)
            {
                rate = it.m_nRate;
                break;
            }
        }
        bc *= rate;
        string msg = string.Format(Game_1_Const.GAME_WIN, bc);
        if (m_bwin)
        {
            m_gameDiscUI.SetContent(msg);
        }
        else
        {
            m_gameDiscUI.SetContent(Game_1_Const.GAME_OVER);
        }
        // Delays the result panel by one second. ShowGameResult also clears the round flags.
        Invoke("ShowGameResult", 1.0f);
        if (json.RecdHasKey("md"))
        {
            Debug.Log("得到骨头");
            Hashtable uplts = json.GetRecd<Hashtable>("md");
            if (uplts!= null)
            {
                int rmb = CommonUtils.GetVal<int>(uplts, "rmb");
                DataFactory.MyUserData.rmbMoney = rmb;
                m_gameCtrlUI.SetCurBones(rmb);
            }
        }
    }

    void ShowGameResult()
    {
        m_bStartEat = false;
        m_bGameStart = false;
        // Clearing m_bSendRQ lets the next round send its own result request.
        m_bSendRQ = false;
        m_dog.transform.localEulerAngles = new Vector3(0, 0, 0);
        if (m_bwin)
        {
            m_dog.animation.CrossFade("fgt");
        }
        else
        {
            m_dog.animation.CrossFade("sickLoop");
        }
        m_gameDiscUI.ShowGameResult();
    }

    public bool IsGameStart()
    {
        return m_bGameStart;
    }

    public void OnExit()
    {
        // Tears down only when no round is running.
        if (!m_bGameStart)
        {
            GC();
        }
    }

    public void GC()
    {
        Global.i.m_gameType = GameType.ENUM_NONE;
        // foodPropDict is static and outlives this object. Clearing it keeps the next InitFood
        // from appending to stale entries.
        FoodItemInfo.foodPropDict.Clear();
        Destroy(gameObject);
    }
}
