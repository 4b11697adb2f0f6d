/*
 * Controls the screen shown before a battle. The static Act checks that battle resources are
 * loaded and then loads the level. Awake unloads the stored level object, parents this object
 * under Global and publishes itself as i. Start then moves the active camera to cam, hides the
 * other UIs, and places the player's dog and a boss NPC on stage. MouseUp sends clicks on the boss
 * or prompt, the equipment button and everything else to their dialogue or bag actions. Leave
 * clears i, destroys the object and clears stored resources.
 */
using UnityEngine;

public class BattleBeforeUI : MouseGo {

    /// <summary>
    /// Set in Awake and cleared in Leave, so it is null whenever the screen is not loaded.
    /// </summary>
    public static BattleBeforeUI i;
    public Transform cam;
    public Transform groud;
    public Transform boss;
    public Transform Prompt;
    public GameObject dialogue;
    public Transform BagLeftList;
    public Transform BagDownList;
    public Transform BagEquipment;
    public Transform BattleTeamUI;
    public Transform TeamBattleList;
    public Transform TeamLooKList;
    public Transform TeamLookOtherlist;
    public Transform BattleStregthUI;
    public Transform checkUitf;
    public Transform NpcRoot;
    public Transform npcDialogue;
    public TextMesh content;
    public Transform uICursorTrans;
    [HideInInspector]
    public YxUICursor uiCursor;

    void Start() {
        uiCursor = uICursorTrans.GetComponent<YxUICursor>();
        // Act sets this flag to true before loading the level, and it is reset here once the
        // screen has started.
        DarkUi.i.isAct = false;
        Global.i.actCamera = cam;
        Global.i.UnactUi();
        FixUi.i.OnBattle();
        if (House.i != null) {
            House.i.doorGiftAct = false;
        }
        if (ParkUi.i != null) {
            ParkUi.i.OnBattle();
        }
        if (Park.i != null) {
            Park.i.Leave();
        }
		InitBattleDog();
		InitNpc();
        // If the bag was already open when the screen started, its equipment view is rebuilt
        // against the current data.
        if (BattleBagUI.IsOpen) {
            BattleBagUI.i.FreshEquipUI();
        }
        ClientBattleManager.i.FreshEquipmentInfos();
        SoundManager.Instance.PlayMusic();
    }

    public enum BattleUIType { 
        BattleBag, //道具背包
        BattleTeam, // 小队培养
        BattleStregth // 强化培养
    }

    /// <summary>
    /// Only the bag and team cases do anything; BattleStregth and any other value leave the UI
    /// unchanged.
    /// </summary>
    public void OpenUI(BattleUIType battleUi) { 
        switch (battleUi) { 
            case BattleUIType.BattleBag:
                ClientBattleManager.i.OpenBattleBag(null);
                break;
            case BattleUIType.BattleTeam:
                NGUITools.SetActive(BattleTeamUI.gameObject, true);
                NGUITools.SetActive(TeamBattleList.gameObject, true);
                NGUITools.SetActive(TeamLooKList.gameObject, true);
                NGUITools.SetActive(TeamLookOtherlist.gameObject, true);
                break;
            case BattleUIType.BattleStregth:
                break;
            default:
                break;
        }
    }

    public void SetDialogContent(bool show,string text) {
        // The boss dialogue is always hidden here, whatever show is, so the NPC dialogue never
        // overlaps it.
        NGUITools.SetActive(dialogue,false);
        npcDialogue.gameObject.SetActiveRecursively(show);
        // The text passes through Tool.BreakLine with 30 before display; an empty string simply
        // clears the label.
        content.text = Tool.BreakLine(text,30);
    }

    public void Awake() {
        Debug.Log("battle before ui awake");
        // Runs before Start, so i is already set when other scripts react to the level load.
        Store.i.UnLoadLevelObject("BattleBeforeUI");
        this.transform.parent = Global.i.transform;
        BattleBeforeUI.i = this;
    }
    public static void Act() {
        Debug.Log(" battle before ui act!!!");
        // When the battle resources are still downloading, the player gets a notice and no level
        // is loaded.
        if (!LoadMgr.i.IsLoadResourceComplete(ResourceModule.RM_BATTLE))
        {
            NoticeUi.iNote(LocalLang.Battle.down_load_resource);
            return;
        }
        DarkUi.i.isAct = true;
        Native.i.LoadLv("BattleBeforeUI");
    }

    public void Leave() {
        Debug.Log("leave battle before ui begin!!");
        // i is cleared before the object is destroyed, so callers that check i for null stop using
        // this screen at once.
        BattleBeforeUI.i = null;
        Tool.Destroy(this.gameObject);
        Store.i.ClearRes();
        Debug.Log("leave battle before ui end!!");
    }

    #region 鼠标事件管理
    /**
     * 鼠标点下时的方法
     */
    override public void MouseDown(Transform tf, Vector3 posi) {
    
    }

    /**
     * 鼠标移动时执行的方法
     */
    override public void MouseMove(Transform tf, Vector3 posi) {
    }

    /**
     * 鼠标抬起时执行的方法
     */
    override public void MouseUp(Transform tf, Vector3 posi) {
        //点NPC boss 的对话框
        if (tf == boss || tf == Prompt) {
            // Clicking either the boss model or the prompt opens the same dialogue object.
            NGUITools.SetActive(dialogue, true);

        }
        else if (tf == BagEquipment) {
            OpenUI(BattleUIType.BattleBag);
        }
        else {
            // A click anywhere else closes both the boss dialogue and the NPC dialogue and clears
            // its text.
            NGUITools.SetActive(dialogue, false);
            SetDialogContent(false,string.Empty);
        }
    }

    #endregion
	

	//加载出场的战斗页面
    public void InitBattleDog() {
		Transform dog = null;
		// An existing iDog is reused; a battle dog is built from the current GameData only when
		// there is none.
		if(DogMgr.i.iDog == null){
			dog = DogMgr.i.BldBattleDog(DataFactory.GetData<GameData>(DogMgr.myNowActName));
		}else{
			dog = DogMgr.i.iDog;
		}
        InitDog(DogMgr.i.iDog,-1);
        DogMgr.i.ScaleIDog();
		if(DogMgr.i.iDogScript != null){
			DogMgr.i.iDogScript.BattleStand();	
		}
		// These writes run after InitDog, so the dog keeps the UI's height, a depth of -200 and
		// unit scale, not InitDog's values.
		Vector3 pos = dog.position;
		pos.y = this.transform.position.y;
		pos.z = -200;
		dog.position = pos;
		dog.localScale = Vector3.one;
		ClientBattleManager.i.battleDogOutTower = dog;
    }

    public void InitNpc() {
        // The boss always comes from the catalog entry ("BOSS", 201).
        CatID catId = new CatID("BOSS", 201);
        GameData npcData = ClientBattleManager.i.GetGameData(catId);
        // UserId and clothes are changed on the clone rather than on npcData.
        GameData gameData = npcData.Clone();
        gameData.UserId = "NPC";
        gameData.clothes = "10400801";
        Transform dog = DogMgr.i.BldBattleDog(gameData);
        dog.transform.parent = NpcRoot;
        dog.localPosition = Vector3.zero;
        dog.localEulerAngles = Vector3.zero;
        dog.localScale = Vector3.one * 2.0f;
        // A BattleAI is added when the built dog lacks one, so the PlayAnim call below always has
        // a target.
        BattleAI ai = dog.GetComponent<BattleAI>();
        if (ai == null) {
            ai = dog.gameObject.AddComponent<BattleAI>();
        }
        // boss is replaced by the spawned model so that MouseUp matches clicks on it.
        boss = dog;
        ai.PlayAnim("stand", WrapMode.Loop);
    }

	/// <summary>
	/// Puts the dog at this UI's x and y with z 40, at 0.8 scale, and turns it 90*dir degrees about
	/// y; for example, dir -1 gives -90.
	/// </summary>
	public void InitDog(Transform dog,int dir){
        Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y,40);

		dog.position = pos;
		dog.eulerAngles = 90 * dir * Vector3.up;
		dog.localScale = new Vector3(0.8f, 0.8f, 0.8f);
	}
}
