/*
 * Shows an info panel for one dog, built from GUITexture and GUIText elements. The header holds
 * the head icon, sex, mood, name, level and experience bar; when expanded, a middle panel shows
 * one of three pages: four stat bars, a detail list with name and sex edit buttons, or a second
 * list with visit buttons. OpenUI stores the GameData through UpdateBar and then sets isAct, whose
 * setter repositions the elements through SetPopH, starts the auto-hide timer and hides
 * overlapping panels. Update closes the panel through Time2Hide once prevTime, refreshed by input,
 * OnGUI and every hideTime assignment, is older than hideTime. MouseDown only swaps pressed
 * textures, while MouseUp dispatches clicks to paging, editing, sending, visiting and the care
 * actions, which cycle the owner's care setting or send care requests through confirmation
 * dialogs.
 */
using System;
using UnityEngine;

public class InfoUi : BaseUI {
    /// <summary>
    /// Page indices used by ShowUI; they also index guiBtns, picBtns and picBtnsDwon, so page
    /// button i opens page i.
    /// </summary>
    private const int TYPE_PROP = 0;
    private const int TYPE_DETAIL = 1;
    private const int TYPE_DX = 2;
    //======需美术提供
    public Texture2D picBG;
    public Texture2D picEXP;
    private GUITexture bg;
    private GUITexture exp;

    public Texture2D picMid;
    public Texture2D picBtm;
    private GUITexture guiMid;
    private GUITexture guiBtm;

    /// <summary>
    /// Y of the first stat row; the stat bars, page buttons and lazily built list rows are all
    /// placed relative to it.
    /// </summary>
    private float barTopY = 500f;

    public Texture2D[] picProps;
    public Texture2D picFullBar;
    public Texture2D picMidBar;
    public Texture2D picLowBar;
    public Texture2D picBarBg;
    /// <summary>
    /// Horizontal shift recomputed by SetPopH (50 in the player's own room, 90 elsewhere); bgLeftX
    /// is always 320 plus this value.
    /// </summary>
    private float addX = 50f;
    private float addY = -3f;
    private float bgLeftX = 550f;

    /// <summary>
    /// Parallel arrays with one entry per stat row, in the order UpdateBar fills barPers: 0 hunger,
    /// 1 water, 2 clean, 3 joy. ActBar keeps only one of the full, mid and low bars active per row.
    /// </summary>
    private GUITexture[] guiProps;
    private GUITexture[] fullBars;
    private GUITexture[] midBars;
    private GUITexture[] lowBars;
    private GUITexture[] guiBarBgs;

    public Texture2D[] picBtns;
    public Texture2D[] picBtnsDwon;
    private GUITexture[] guiBtns;

    public Texture2D picBgMdf;
    private GUITexture guiBgMdf;

    public Texture2D picBtnModify;
    private GUITexture guiBtnNameMdf;
    private GUITexture guiBtnSexMdf;

    public Texture2D picBtnVisit;
    /// <summary>
    /// Created lazily by GenGUITxtBgArr, so these stay null until the detail or second list page is
    /// first shown.
    /// </summary>
    private GUITexture[] guiBtnVisitArr;
	private GUITexture guiBtnVisit;
    private GUIText[] m_btnVisitTxtArr;
	private GUIText m_btnVisitTxt;
	
    public Texture2D picSendDog;
    public Texture2D picSendDogDown;
    private GUITexture guiSendDog;

    public Texture2D bgHappy;
    public Texture2D bgSad;
    public Texture2D bgCom;
    private GUITexture bgMind;

    public Texture2D bgHeadFront;
    private GUITexture dogHeadFront;
    public Texture2D picHeadBG;
    private GUITexture guiHeadBG;

    private GUITexture dogHead;
    private GUITexture bgSex;

    private GUIText txtName;
    private GUIText txtLevel;

    public Texture2D[] careArr;
    private GUITexture guiCareDog;

    /// <summary>
    /// Singleton set in Awake; the static members go through it.
    /// </summary>
    public static InfoUi i;
    /// <summary>
    /// Fill fraction per stat row, compared by ActBar against 0.3 and 0.8 and multiplied by barLen
    /// for the bar width.
    /// </summary>
    private float[] barPers;
    private float expLen;
    private float barLen;

    /// <summary>
    /// isTime enables the auto-hide check in Update; prevTime is the last moment of activity that
    /// the hide delay counts from.
    /// </summary>
    private bool isTime;
    private float prevTime;

    /// <summary>
    /// True while a page is shown in the middle panel; UpdBar and UpdateBar redraw only while it is
    /// set.
    /// </summary>
    private bool isExt;
    public Texture2D m_dogLvlSign;
    private GUITexture m_dogLvlGUI;

    public Texture2D m_expBackGround;
    private GUITexture m_expBgGUI;

    public Texture2D m_popListDown;
    public Texture2D m_popListDownPressed;
    public Texture2D m_popListUp;
    public Texture2D m_popListUpPressed;
    private GUITexture m_popListGUI;

    /// <summary>
    /// Whether the panel is expanded; it picks between the up and down arrow textures of the pop
    /// list button.
    /// </summary>
    private bool m_bIsPop;

    public Texture2D picBtnDetail;
    public Texture2D picBtnDetailDown;
    private GUITexture guiBtnDetail;
    
    public Texture2D flagYoung;
    private GUITexture guiFlagYoung;
    
    /// <summary>
    /// Makes the guide notice in the isAct setter appear only once per instance.
    /// </summary>
    bool showTouchMsg;

    #region 面板开关
    private bool _isAct;
    /// <summary>
    /// Expects the dog's GameData as the first parameter and the singleton to exist. UpdateBar runs
    /// before isAct so the data is in place when the setter shows the panel, and refPopList then
    /// resets the arrow to the collapsed state.
    /// </summary>
    public static void OpenUI(params object[] paramVals) {
        Debug.Log("[InfoUI.OpenUI]");
        i.gameData = paramVals[0] as GameData;
        i.UpdateBar(i.gameData);
        i.isAct = true;

        i.refPopList();
    }

    /// <summary>
    /// Only resets the expand flag and arrow texture; the middle panel's pages are not hidden here.
    /// </summary>
    public void refPopList()
    {
        m_bIsPop = false;
        if (m_popListGUI != null)
        {
            m_popListGUI.texture = m_popListDown;
        }
    }

    /// <summary>
    /// Returns quietly when no instance exists yet.
    /// </summary>
    public static void Unact() {
        if(i == null) {
            return;
        }
        i.isAct = false;
    }

    public static bool IsAct {
        get {
            return i != null && i.isAct;
        }
    }

    /// <summary>
    /// The setter always runs SetPopH and resets prevTime, even when the value does not change, so
    /// the layout follows the current room on every assignment.
    /// </summary>
    public bool isAct {
        get {
            return _isAct;
        }
        set {
            SetPopH();
            // While guide task 10003 is active, the setter does not return early on an unchanged
            // value, so each open re-runs the show branch.
            bool onGuide = TaskManager.IsOnGuide && TaskManager.IsCurrentTask("10003");
            prevTime = Time.time;
            if (_isAct == value && !onGuide) {
                return;
            }
            _isAct = value;
            if(value) {
                // hideTime uses infoHideTimes[0] for the collapsed panel; MouseUp switches to [1]
                // after collapsing and ShowUI and ActBar use [2] while a page is open.
                hideTime = Constants.infoHideTimes[0];
                isTime = true;
                if (onGuide)
                {
                    // During the guide, opens the stat page when the bottom panel is not active
                    // yet.
                    if (!Tool.CompAct(guiBtm)) ShowDetail();
                    if (!showTouchMsg)
                    {
                        showTouchMsg = true;
                        NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_TOUCH_MSG);
                    }
                }
                // Outside the own room, the InterUI bar is hidden unless an interaction is
                // running; the close branch below shows it again at InterUI.initBarPos.
                if (!Global.i.IsMyRoom && InterUI.i != null && !InterUI.i.intering)
                    InterUI.i.SetBarVisible(false, Vector2.zero);
                // Looks the tree info panel up by name on each open and deactivates it so the two
                // panels do not overlap.
                GameObject treeInfo = GameObject.Find("TreeInfoUI");
                if (treeInfo != null && treeInfo.active)
                    NGUITools.SetActive(treeInfo, false);
            } else {
                // Closing hides every element, stops the timer, and clears gameData, whose setter
                // then resets userData and sets dogCare to None; clearing nowDogScript stops the
                // checks in Update.
                _Unact();
                isTime = false;
                isExt = false;
                gameData = null;
                nowDogScript = null;
                if (!Global.i.IsMyRoom && InterUI.i != null && !InterUI.i.intering)
                    InterUI.i.SetBarVisible(true, InterUI.initBarPos);
            }
        }
    }
    #endregion

    private float _expPer;
    /// <summary>
    /// Sets the experience bar width to expPer * expLen, clamped at 1 but not below 0. For example,
    /// with expLen 200 and DogExp/MaxExp 0.25 the bar becomes 50 px. Equal values are skipped,
    /// which is why Start seeds _expPer with -1.
    /// </summary>
    public float expPer {
        get {
            return _expPer;
        }
        set {
            if(_expPer == value) {
                return;
            }
            _expPer = value;
            if (_expPer > 1f) {
                _expPer = 1f;
            }
            Tool.GuiTtPxH(exp, _expPer * expLen);
        }
    }

    private float _hideTime;
    /// <summary>
    /// Assigning also resets prevTime, so the new delay counts from now rather than from the last
    /// activity.
    /// </summary>
    public float hideTime {
        get {
            return _hideTime;
        }
        set {
            prevTime = Time.time;
            _hideTime = value;
        }
    }

    /// <summary>
    /// Parents the panel under Global's transform, publishes the singleton and builds the localized
    /// label arrays. DETAIL_ARR and DX_ARR need exactly five entries each to fill the five rows
    /// built in GenGUITxtBgArr.
    /// </summary>
    public void Awake() {
        transform.parent = Global.i.transform;
        i = this;
		
		m_bIsPop = false;
        if(m_popListGUI != null)
        {
            m_popListGUI.texture = m_popListDown;
        }

        SEX_DES_ARR = new string[] { LocalLang.DogInfoConst.ARR_11, LocalLang.DogInfoConst.ARR_12 };
        DETAIL_ARR = new string[] { LocalLang.DogInfoConst.ARR_6, LocalLang.DogInfoConst.ARR_7, LocalLang.DogInfoConst.ARR_8, LocalLang.DogInfoConst.ARR_9, LocalLang.DogInfoConst.ARR_10 };
        DX_ARR = new string[] { LocalLang.DogInfoConst.ARR_1, LocalLang.DogInfoConst.ARR_2, LocalLang.DogInfoConst.ARR_3, LocalLang.DogInfoConst.ARR_4, LocalLang.DogInfoConst.ARR_5 };
    }

    /// <summary>
    /// Builds every header and panel element at the default offset (addX 50, so bgLeftX 370);
    /// SetPopH later moves them horizontally when the room changes.
    /// </summary>
    public void Start() {
        bgLeftX = 320f + addX;

        //pop list
        m_bIsPop = false;
        m_popListGUI = Tool.BldGuiTt(m_popListDown, bgLeftX + 190f, 540f + addY, this, "Scene/UiRes/Info/pop_list");

        bg = Tool.BldGuiTt(picBG, bgLeftX, 540f + addY, this, "Scene/UiRes/Info/dpi_01_1");

        //Lv Sign
        m_dogLvlGUI = Tool.BldGuiTt(m_dogLvlSign, bgLeftX + 100f, 573f + addY, this, "Scene/UiRes/Info/doglvl");
        //exp bg
        m_expBgGUI = Tool.BldGuiTt(m_expBackGround, bgLeftX + 160f, 581f + addY, this, "Scene/UiRes/Info/dogexpbg");

        dogHeadFront = Tool.BldGuiTt(bgHeadFront, bgLeftX + 140f, 540f + addY, this, "Scene/UiRes/Info/dpi_01_2");

        // The head icon starts with the player's own dog type; UpdateBar replaces it with the
        // shown dog's picture.
        dogHead = Tool.BldGuiTt(ResRef.i.dogPics(DataFactory.MyGameData.type), bgLeftX + 12f, 556f + addY, this, "Scene/LoadRes/Adopt/Icon/d_01");
        guiHeadBG = Tool.BldGuiTt(picHeadBG, bgLeftX + 12f, 556f + addY, this, "Scene/LoadRes/Adopt/Icon/d_01");
        exp = Tool.BldGuiTt(picEXP, bgLeftX + 162f, 581f + addY, this, "Scene/UiRes/Info/dog_line");

        bgSex = Tool.BldGuiTt(DataFactory.MyGameData.IsBoy ? ResRef.i.boySex : ResRef.i.girlSex, bgLeftX + 60f, 555f + addY, this, "Scene/ParkRes/Friend/Textures/sex_b");
        bgMind = Tool.BldGuiTt(bgHappy, bgLeftX + 150f, 548f + addY, this, "Scene/UiRes/Info/happy");

        guiFlagYoung = Tool.BldGuiTt(flagYoung, bgLeftX, 548f + addY, this, "Scene/UiRes/Info/happy");
        
        guiBtm = Tool.BldGuiTt(picBtm, bgLeftX, 300f, this,"Scene/UiRes/Info/props_bg2");
        guiMid = Tool.BldGuiTt(picMid, (bgLeftX + 30f), 360f, this, "Scene/UiRes/Info/props_bg2");

        const string BACH_PATH = "Scene/UiRes/User/broadcast";

        // Four stat rows 35 px apart going down from barTopY: row 0 at 500 and row 3 at 395, with
        // each bar 12 px above its icon row. The loop reads picProps[0..3], so that array needs at
        // least four textures.
        guiProps = new GUITexture[4];
        fullBars = new GUITexture[4];
        midBars = new GUITexture[4];
        lowBars = new GUITexture[4];
        guiBarBgs = new GUITexture[4];
        float barX = 420f + this.addX;
        int barAddY = 12;
        for(int i = 0; i < fullBars.Length; i++) {
            float tmpY = barTopY - 35 * i;
            guiProps[i] = Tool.BldGuiTt(picProps[i], barX - 45, tmpY, this, picAddCleanPath);
            fullBars[i] = Tool.BldGuiTt(picFullBar, barX, tmpY + barAddY, this, "Scene/UiRes/Info/line4_01");
            midBars[i] = Tool.BldGuiTt(picMidBar, barX, tmpY + barAddY, this, "Scene/UiRes/Info/line4_01");
            lowBars[i] = Tool.BldGuiTt(picLowBar, barX, tmpY + barAddY, this, "Scene/UiRes/Info/line4_01");
            guiBarBgs[i] = Tool.BldGuiTt(picBarBg, barX, tmpY + barAddY, this, "Scene/UiRes/Info/line4_01");
        }
        // Page buttons are 75 px apart, starting at barX - 55 and sitting at barTopY - 215. ShowUI
        // also indexes picBtnsDwon with the same index, so both texture arrays need the same
        // length.
        guiBtns = new GUITexture[picBtns.Length];
        const string SPRITE_PATH = "Scene/UiRes/Info/d_p_info01";
        for(int i = 0; i < picBtns.Length; i++) {
			guiBtns[i] = Tool.BldGuiTt(picBtns[i], barX - 55 + 75 * i, barTopY - 215, this, SPRITE_PATH);
        }

        txtName = GameUtils.GetGUITextOrgMat(transform, "txtName", TextAnchor.MiddleCenter, bgLeftX + 145f, 618f + addY);

        guiSendDog = Tool.BldGuiTt(picSendDog, bgLeftX + 420f, 580f + addY, this, BACH_PATH);
        guiCareDog = Tool.BldGuiTt(careArr[0], bgLeftX + 482f, 580f + addY, this);

        guiBtnDetail = Tool.BldGuiTt(picBtnDetail, bgLeftX + 120f, 370f, this, "Scene/UiRes/Info/happy");

        txtLevel = GameUtils.GetGUITextOrgMat(transform, "txtLevel", TextAnchor.MiddleCenter, bgLeftX + 149f, 586 + addY);

        // Assigns two depth tiers, 2000 for the middle panel and stat page and 2050 for the header
        // and page buttons; GenGUITxtBgArr uses 2100 for the list rows.
        Tool.DepthComp(2000, guiMid, guiBtm, guiBarBgs, lowBars, midBars, fullBars, guiProps, guiBtnDetail);
        Tool.DepthComp(2050, guiBtns, guiHeadBG, dogHead,
            bg, m_popListGUI, m_expBgGUI, m_dogLvlGUI, exp, bgSex, dogHeadFront, txtName, bgMind, guiFlagYoung, guiSendDog, guiCareDog,txtLevel);
        // Starts hidden. expLen and barLen record the built full widths as the 100% reference, so
        // they must be read before expPer or ActBar resize those textures.
        _Unact();
        _expPer = -1f;
        expLen = exp.pixelInset.width;
        barLen = fullBars[0].pixelInset.width;
        barPers = new float[4];
        DataFactory.MyGameData.Hunger = DataFactory.MyGameData.Hunger;
        DataFactory.MyGameData.Water = DataFactory.MyGameData.Water;
        DataFactory.MyGameData.Clean = DataFactory.MyGameData.Clean;
        DataFactory.MyGameData.Joyful = DataFactory.MyGameData.Joyful;
    }
	private string picAddCleanPath = "Scene/UiRes/Info/add_clean";
    /// <summary>
    /// Recomputes only x coordinates with GuiEH, using the same offsets from bgLeftX and barX as
    /// Start, so a layout change must be made in both. Elements built by GenGUITxtBgArr and
    /// guiBtnDetail keep the x they had when built.
    /// </summary>
    private void SetPopH() {
        if (!Global.i.IsMyRoom) {
            addX = 90f;
        }
        else
        {
            addX = 50f;
        }

        bgLeftX = 320f + addX;

        Tool.GuiEH(m_popListGUI, bgLeftX + 114f);
        Tool.GuiEH(bg, bgLeftX);

        Tool.GuiEH(m_dogLvlGUI, bgLeftX + 100f);
        Tool.GuiEH(m_expBgGUI, bgLeftX + 160f);

        Tool.GuiEH(dogHeadFront, bgLeftX + 140f);
        Tool.GuiEH(guiHeadBG, bgLeftX + 12f);
        Tool.GuiEH(dogHead, bgLeftX + 12f);

        Tool.GuiEH(exp, bgLeftX + 162f);

        Tool.GuiEH(bgSex, bgLeftX + 60f);
        Tool.GuiEH(bgMind, bgLeftX + 150f);

        Tool.GuiEH(guiFlagYoung, bgLeftX);

        Tool.GuiEH(guiBtm, bgLeftX);
        Tool.GuiEH(guiMid, bgLeftX + 30f);

        float barX = 420f + this.addX;

        for (int i = 0; i < fullBars.Length; i++)
        {
            Tool.GuiEH(guiProps[i], barX - 45);
            Tool.GuiEH(fullBars[i], barX);
            Tool.GuiEH(midBars[i], barX);
            Tool.GuiEH(lowBars[i], barX);
            Tool.GuiEH(guiBarBgs[i], barX);
        }

        for (int i = 0; i < picBtns.Length; i++)
        {
            Tool.GuiEH(guiBtns[i], barX - 55 + 75 * i);
        }
        Tool.GuiEH(txtName, bgLeftX + 145f);
        Tool.GuiEH(guiSendDog, bgLeftX + 420f);
        Tool.GuiEH(guiCareDog, bgLeftX + 482f);
        Tool.GuiEH(txtLevel, bgLeftX + 149f);
    }

    /// <summary>
    /// Deactivates the panel's components but keeps the GameObject active so Update keeps running;
    /// it also ends name editing by stopping OnGUI's field.
    /// </summary>
    void _Unact() {
        Tool.ActComp(false, this);
        gameObject.active = true;
        isOnGUI = false;
    }

    /// <summary>
    /// The hide timer only advances its check while the dog is not busy. Once the dog's
    /// characterName becomes empty, the panel closes itself.
    /// </summary>
    public void Update() {
        if(isTime && nowDogScript != null && !nowDogScript.IsBusing()) {
            Time2Hide();
        }
        if(nowDogScript != null && CommonUtils.IsEmpty(nowDogScript.characterName)) {
            isAct = false;
        }
    }

    /// <summary>
    /// Confirm callback for a paid sex change with object[] { dogId, sex }; it needs allRMB of at
    /// least 50, otherwise it shows alert 10042 and changes nothing. It updates local data first
    /// and then sends message d/15.
    /// </summary>
    private void ChgSex(object param) {
        if (DataFactory.MyUserData.allRMB < 50)
        {
            MsgConfirmUI.i.Alert("10042");
            return;
        }
        object[] paramArr = (object[])param;
        int dogId = (int)paramArr[0];
        string sex = (string)paramArr[1];

        DataFactory.GetMyGameData(dogId).sex = sex;
        GameUtils.SendMsg("d", "15", new object[] { "di", dogId, "s", sex });
    }

    /// <summary>
    /// Free variant with no balance check; setting FirstSex to 2 makes the next change in MouseUp
    /// take the paid ChgSex path.
    /// </summary>
    private void FreeChgSex(object param)
    {
        object[] paramArr = (object[])param;
        int dogId = (int)paramArr[0];
        string sex = (string)paramArr[1];
    
        DataFactory.GetMyGameData(dogId).sex = sex;
        DataFactory.GetMyGameData(dogId).FirstSex = 2;
        GameUtils.SendMsg("d", "15", new object[] { "di", dogId, "s", sex });
    }

    private bool isOnGUI;
    private Rect msgRect;

    /// <summary>
    /// Runs only while the name field is open. It resets prevTime every frame so the panel cannot
    /// auto-hide during editing, and caps input at wordLen (14) characters.
    /// </summary>
    public void OnGUI() {
        if(!isOnGUI) {
            return;
        }
        prevTime = Time.time;
        Native.i.GuiTxSetting();
        inputMsg = Native.i.NameField("InfoUI.name", msgRect, inputMsg, false, wordLen);
    }
    private string  inputMsg;
    public string[] SEX_DES_ARR;
    private int wordLen = 14;
    /// <summary>
    /// Only swaps pressed textures and plays the click sound; every action happens in MouseUp.
    /// </summary>
    public override void MouseDown(GUIElement guiE, Vector3 posi) {
        if(guiE == guiSendDog) {
            guiSendDog.texture = picSendDogDown;
            SoundManager.ClickBtn();
        } else if(guiE == guiCareDog) {
            guiCareDog.texture = careArr[0];
            SoundManager.ClickBtn();
        }
        else if(guiE == m_popListGUI) 
        {
            // The pressed arrow matches the current state: up-pressed when expanded, down-pressed
            // when collapsed.
            if (m_bIsPop)
            {
                m_popListGUI.texture = m_popListUpPressed;
            }
            else
            {
                m_popListGUI.texture = m_popListDownPressed;
            }
            SoundManager.ClickBtn();
        }else if(guiE == guiBtnDetail) {
            guiBtnDetail.texture = picBtnDetailDown;
        }
    }
    private int nowType;
    public string[] DETAIL_ARR;
    public string[] DX_ARR;
    /// <summary>
    /// The care button is handled first, then the name edit toggle. While the name field is open,
    /// every other click is ignored until the name button is pressed again. Clicks not returned
    /// from fall through to the second chain starting at guiBtnDetail.
    /// </summary>
    public override void MouseUp(GUIElement guiE, Vector3 posi) {
        
        
        if(guiE == guiCareDog) {
            ClickCareBtn();
            return;
        }else if(guiE == guiBtnNameMdf)
        {
            // A second press commits the edit: it closes the field, trims the text, does nothing
            // more if the name is unchanged, and otherwise updates local data and the label and
            // sends message d/16 with the Base64-encoded input.
            if(isOnGUI) {
                isOnGUI = false;
                Tool.ActComp(false, guiBgMdf);
                Tool.ActComp(true, txtValArr[0]);
                string trimName = inputMsg.Trim();
                if(gameData.Name == trimName) {
                    return;
                }
                gameData.Name = trimName;
                txtValArr[0].text = trimName;
                GameUtils.SendMsg("d", "16", new object[]{"di", gameData.dogId, "name", CommonUtils.Base64Encode(inputMsg)});
            }
            else {
                // A first press opens the field prefilled with the current name and hides the
                // value label underneath it.
                isOnGUI = true;
                Tool.ActComp(true, guiBgMdf);
                Tool.ActComp(false, txtValArr[0]);
                inputMsg = gameData.Name;
            }
        }
        else
        {
            if (isOnGUI)
                return;

            // The arrow, name, mood, level and experience bar all toggle expansion. Expanding
            // opens the stat page through ShowDetail; collapsing hides the panel, every page and
            // the page buttons, and switches to the collapsed hide delay.
            if (guiE == m_popListGUI
                || guiE == txtName
                || guiE == bgMind
                || guiE == txtLevel
                || guiE == exp)
            {
                m_bIsPop = !m_bIsPop;
                if(m_bIsPop)
                {
                    m_popListGUI.texture = m_popListUp;
                    ShowDetail();                    
                }
                else
                {
                    m_popListGUI.texture = m_popListDown;
                    Tool.ActComp(false, guiBtm, guiMid, guiBtns);
                    ShowProps(false);
                    ShowDetails(false);
                    ShowDX(false);
                    isExt = false;
                    hideTime = Constants.infoHideTimes[1];
                }
            }
            else if (guiE == guiBtnSexMdf)
            {
                // The target sex code is the opposite of the current one ("2" if the dog is a boy,
                // else "1"). When FirstSex is 1 the dialog shows cost "0" and confirms into
                // FreeChgSex; otherwise it shows "50" and confirms into ChgSex. The dialog
                // arguments are the name, the current sex text, the new sex text and the cost.
                string sex = gameData.IsBoy ? "2" : "1";
                if(gameData.FirstSex == 1)
                {
                    MsgConfirmUI.i.Alert(true, FreeChgSex, new object[] { gameData.dogId, sex }, null, null, "10155", new string[] {
                    gameData.Name,
                    gameData.IsBoy ? SEX_DES_ARR[0] : SEX_DES_ARR[1],
                    gameData.IsBoy ? SEX_DES_ARR[1] : SEX_DES_ARR[0],
                    "0"
                });
                }
                else
                {
                    MsgConfirmUI.i.Alert(true, ChgSex, new object[] { gameData.dogId, sex }, null, null, "10155", new string[] {
                    gameData.Name,
                    gameData.IsBoy ? SEX_DES_ARR[0] : SEX_DES_ARR[1],
                    gameData.IsBoy ? SEX_DES_ARR[1] : SEX_DES_ARR[0],
                    "50"
                });
                }
				
            }
            else if (guiE == guiSendDog)
            {
                // Sending works only for the player's own dog, looked up by the shown dog's key.
                // Dog id 1 is refused with alert 10135 and babyTime below 4321 with alert 10247;
                // otherwise a confirm dialog leads to SendDog.
                guiSendDog.texture = picSendDog;                
                GameData data = DataFactory.GetData<GameData>(NowGameKey);
                if (data.UserId != DataFactory.MyUserId)
                {
                    return;
                }
                if (data.dogId == 1)
                {
                    MsgConfirmUI.i.Alert("10135");
                    return;
                }
                if(data.babyTime<4321)
                {
                    MsgConfirmUI.i.Alert("10247");
                    return;
                }
                MsgConfirmUI.i.Alert(true, SendDog, data, null, null, "10136", new string[] {
                    data.Name
                });
				return;

            }
        }

        // Second dispatch chain, reached by clicks the first chain did not return on. The detail
        // button, panel art and every stat row element open CatInfo for the shown dog.
        if (guiE == guiBtnDetail)
        {
            guiBtnDetail.texture = picBtnDetail;
            CatInfo.OpenCatInfo(gameData);
        }
        else if (guiE == bg
            || guiE == bgSex
            || guiE == dogHeadFront
            || guiE == guiMid)
        {
            CatInfo.OpenCatInfo(gameData);
        }
        else if (guiE == guiBtnVisit || guiE == m_btnVisitTxt)
        {
            if (!CommonUtils.IsEmpty(gameData.blUserId))
            {
                ParkMgr.i.VisitUser(gameData.blUserId);
            }
        }
        else if (guiE == fullBars[0]
            || guiE == fullBars[1]
            || guiE == fullBars[2]
            || guiE == fullBars[3])
        {
            CatInfo.OpenCatInfo(gameData);
        }
        else if (guiE == midBars[0]
           || guiE == midBars[1]
           || guiE == midBars[2]
           || guiE == midBars[3])
        {
            CatInfo.OpenCatInfo(gameData);
        }
        else if (guiE == guiBarBgs[0]
            || guiE == guiBarBgs[1]
            || guiE == guiBarBgs[2]
            || guiE == guiBarBgs[3])
        {
            CatInfo.OpenCatInfo(gameData);
        }
        else if (guiE == guiProps[0]
            || guiE == guiProps[1]
            || guiE == guiProps[2]
            || guiE == guiProps[3])
        {
            CatInfo.OpenCatInfo(gameData);
        }
        else if (guiE == lowBars[0]
            || guiE == lowBars[1]
            || guiE == lowBars[2]
            || guiE == lowBars[3])
        {
            CatInfo.OpenCatInfo(gameData);
        }
        else
        {
            // Relation visit button idx maps to relationArr[1 + idx], whose text before the first
            // '_' is the user id. For example, idx 0 reads relationArr[1], and "u5_x" gives "u5".
            // Visiting is skipped when that user is the player or the user already being visited.
            if (guiBtnVisitArr != null || m_btnVisitTxtArr != null)
            {
                for(int idx = 0; idx < guiBtnVisitArr.Length; idx++)
                {
                    if(guiE == guiBtnVisitArr[idx] ||  guiE  == m_btnVisitTxtArr[idx]) //click
                    {
                        if (gameData == null || gameData.relationArr == null || gameData.relationArr.Length == 0) return;
                        string relaStr = gameData.relationArr[1 + idx];
                        string userId = relaStr.Split(new char[]{'_'})[0];

                        if(Global.i.IsMyRoom) {
                            if(userId != DataFactory.MyUserId &&  userId != DataFactory.VisitUserId) {
                                ParkMgr.i.VisitUser(userId);
                            }
                        } else {
                            if(userId != DataFactory.MyUserId) {
                                if(userId != DataFactory.VisitUserId) {
                                    ParkMgr.i.VisitUser(userId);
                                }
                            } 
                        }
                        
                        return;
                    }
                }
            }
            // On a page button hit, ShowUI runs and the loop stops; buttons checked before the hit
            // that are not the current page get their normal texture back.
            for(int i = 0; i < guiBtns.Length; i++) {
                if(guiE == guiBtns[i]) {
                    ShowUI(i);
                    break;
                } else {
                    if(i != nowType)                    
                        guiBtns[i].texture = picBtns[i];
                }
            }
        }
    }

    /// <summary>
    /// Restores the previous button's texture, marks the new one pressed, and shows exactly one
    /// page; a type outside 0–2 leaves the pages as they are. It then shows guiMid, hides the
    /// bottom panel and page buttons, and switches to the expanded hide delay.
    /// </summary>
    private void ShowUI(int type) {
        guiBtns[nowType].texture = picBtns[nowType];
        guiBtns[type].texture = picBtnsDwon[type];
        nowType = type;

        switch(nowType) {
            case TYPE_PROP:                
                ShowDetails(false);
                ShowDX(false);
                ShowProps(true);
                break;
            case TYPE_DETAIL:
                ShowProps(false);
                ShowDX(false);
                ShowDetails(true);
                break;
            case TYPE_DX:
                ShowProps(false);
                ShowDetails(false);
                ShowDX(true);
                break;
        }
        Tool.ActComp(true, guiMid);
        Tool.ActComp(false, guiBtm, guiBtns);
        hideTime = Constants.infoHideTimes[2];
        isExt = true;
    }

    /// <summary>
    /// All four rows of every bar kind are activated first; ActBar then keeps one bar per row and
    /// sizes it.
    /// </summary>
    void ShowProps(bool visible) {
        Tool.ActComp(visible, guiBarBgs, guiProps, fullBars, midBars, lowBars, guiBtnDetail);
        if (visible)
        {
            ActBar();
        }
    }
    /// <summary>
    /// Builds the list on first use and hides the edit background. Rows are name, sex, creation
    /// date, age in days and the value from BagMgr. The name and sex edit buttons appear only for
    /// the player's own dog.
    /// </summary>
    void ShowDetails(bool visible) {
        GenGUITxtBgArr();
        Tool.ActComp(false, guiBgMdf);
        if(visible) {
            for(int idx = 0; idx < txtDesArr.Length; idx++) {
                txtDesArr[idx].text = DETAIL_ARR[idx];
            }
            txtValArr[0].text = gameData.Name;
            txtValArr[1].text = gameData.IsBoy ? SEX_DES_ARR[0] : SEX_DES_ARR[1];
            txtValArr[2].text = CommonUtils.GetFormatDate(gameData.dateCreate, "yyyy-MM-dd");

            // Age counts the creation day as day 1. For example, 2.5 days since creation floors to
            // 2 and shows 3; a creation date in the future clamps to 0 and shows 1.
            int tmpDays = Mathf.FloorToInt((float)DateTime.Now.Subtract(gameData.dateCreate).TotalDays);
            if(tmpDays < 0)
                tmpDays = 0;
            tmpDays++;
            txtValArr[3].text = tmpDays + " " + LocalLang.DogInfoConst.STR_DAY;
		
			txtValArr[4].text = BagMgr.i.GetMVal(gameData).ToString();
            Tool.ActComp(visible && gameData.UserId == DataFactory.MyUserId, guiBtnNameMdf, guiBtnSexMdf);
        }
        else {
            Tool.ActComp(false, guiBtnNameMdf, guiBtnSexMdf);
        }
        Tool.ActComp(visible, guiTxtBgArr, txtDesArr, txtValArr);
    }
    
    /// <summary>
    /// Rows are dx, breed, two relation names and blName. Relation visit buttons appear only when
    /// dx is above 1, and the single visit button only when blUserId is set.
    /// </summary>
    void ShowDX(bool visible) {
        if(visible) {
            GenGUITxtBgArr();
            for(int idx = 0; idx < txtDesArr.Length; idx++) {
                txtDesArr[idx].text = DX_ARR[idx];
            }
            txtValArr[0].text = gameData.dx.ToString();            
            // An xt of 50 or less shows STR_FCZ; otherwise the breed name comes from
            // DOG_NAMES[type - 1] with the percent. For example, type 3 and xt 75 give
            // DOG_NAMES[2] + "(75%)".
            txtValArr[1].text = gameData.xt <= 50 ? LocalLang.DogInfoConst.STR_FCZ : Constants.DOG_NAMES[gameData.type - 1] + "(" + gameData.xt + "%)";
            txtValArr[2].text = gameData.GetRelaName(1);
            txtValArr[3].text = gameData.GetRelaName(2);
            Tool.ActComp(false, guiBgMdf);
            txtValArr[4].text = gameData.blName;
        }
        Tool.ActComp(visible, guiTxtBgArr, txtDesArr, txtValArr);

        Tool.ActComp(visible && gameData.dx > 1, guiBtnVisitArr, m_btnVisitTxtArr);
        Tool.ActComp(visible && !CommonUtils.IsEmpty(gameData.blUserId), guiBtnVisit, m_btnVisitTxt);
    }

    private GUITexture[] guiTxtBgArr;
    private GUIText[] txtDesArr;
    private GUIText[] txtValArr;

    /// <summary>
    /// Builds the list elements once, guarded by guiTxtBgArr, at the bgLeftX current at that
    /// moment.
    /// </summary>
    void GenGUITxtBgArr() {
        if(guiTxtBgArr != null)
            return;
        guiTxtBgArr = new GUITexture[3];
        // Three 240x35 stripes placed 70 px apart, so with rows 35 px apart they shade rows 0, 2
        // and 4.
        for(int idx = 0; idx < guiTxtBgArr.Length; idx++) {
            guiTxtBgArr[idx] = Tool.BldGuiTt(Tool.Bld1PxTt(255f, 237f, 163f), bgLeftX + 8f, barTopY - 10 - 70 * idx, this);
            Tool.GuiTtHV(guiTxtBgArr[idx], 240f, 35f);
        }
        
        msgRect = Tool.PxRect(bgLeftX + 70f, barTopY - 425f, 150f, 30f);
        guiBgMdf = Tool.BldGuiTt(picBgMdf, bgLeftX + 60f, barTopY - 13f, this, "Scene/UiRes/Info/input_bg");
        guiBtnNameMdf = Tool.BldGuiTt(picBtnModify, bgLeftX + 214f, barTopY - 10f, this, picAddCleanPath);
        guiBtnSexMdf = Tool.BldGuiTt(picBtnModify, bgLeftX + 214f, barTopY - 10 - 35f, this, picAddCleanPath);
        guiBtnVisitArr = new GUITexture[2];
        m_btnVisitTxtArr = new GUIText[2];
        for(int idx = 0; idx < guiBtnVisitArr.Length; idx++) {
            // The relation visit buttons sit beside rows 2 and 3 (barTopY - 80 and -115), which
            // ShowDX fills with the two relation names; the single visit button sits beside row 4,
            // which shows blName.
            guiBtnVisitArr[idx] = Tool.BldGuiTt(picBtnVisit, bgLeftX + 190f, barTopY - 10 - 70f - 35 * idx, this, "Scene/UiRes/Info/visit");
        }
        guiBtnVisit = Tool.BldGuiTt(picBtnVisit,  bgLeftX + 190f, barTopY - 10 - 70 - 70f, this, "Scene/UiRes/Info/visit");
        for (int idx = 0; idx < m_btnVisitTxtArr.Length; idx++)
        {
            m_btnVisitTxtArr[idx] = 
            GameUtils.GetGUITextOrgMat(transform, "m_btnVisitTxtArr", TextAnchor.MiddleCenter, bgLeftX + 220f, barTopY - 10 - 55f - 35 * idx, LocalLang.UITxtConst.BTNVISIT);
        }
        m_btnVisitTxt =
            GameUtils.GetGUITextOrgMat(transform, "m_btnVisitTxt", TextAnchor.MiddleCenter, bgLeftX + 220f, barTopY - 10 - 70f - 55f, LocalLang.UITxtConst.BTNVISIT);
        // Descriptor labels are right-anchored and values left-anchored at the same x (bgLeftX +
        // 90), so each pair meets at that line, 35 px per row.
        txtDesArr = new GUIText[5];
        txtValArr = new GUIText[5];
        for(int idx = 0; idx < txtDesArr.Length; idx++) {
            txtDesArr[idx] = GameUtils.GetGUITextOrgMat(transform, "txtDes", TextAnchor.MiddleRight, bgLeftX + 90f, (barTopY + 8) - 35 * idx);
        }
        for(int idx = 0; idx < txtValArr.Length; idx++) {
            txtValArr[idx] = GameUtils.GetGUITextOrgMat(transform, "txtVal", TextAnchor.MiddleLeft, bgLeftX + 90f, (barTopY + 8) - 35 * idx);
        }
        
        Tool.DepthComp(2100, guiTxtBgArr, guiBgMdf, txtValArr, txtDesArr, guiBtnNameMdf, guiBtnSexMdf, guiBtnVisitArr, m_btnVisitTxtArr, guiBtnVisit, m_btnVisitTxt);
    }
    /// <summary>
    /// Confirm callback for sending; it passes the GameData given to the dialog on to BabyUI with
    /// mode 9.
    /// </summary>
    private void SendDog(object param) {
        BabyUI.OpenUI(9, param);
    }

    private void ShowDetail() {
        ShowUI(TYPE_PROP);
    }

    /// <summary>
    /// Ignored unless the stat page is the current page, so values that arrive while another page
    /// is shown are not stored. The fraction is saved and redrawn only while the panel is expanded.
    /// </summary>
    public void UpdBar(int idx, float per) {
        if (nowType != TYPE_PROP)
            return;
        if(barPers[idx] == per) {
            return;
        }
        barPers[idx] = per;
        if(isExt) {
            ActBar();
        }
    }

    /// <summary>
    /// Chooses the bar per row: up to 0.3 uses the low bar, above 0.3 up to 0.8 the mid bar, and
    /// anything higher the full bar. Width is per * barLen; for example, 0.5 with barLen 120 gives
    /// a 60 px mid bar. It also extends the hide delay.
    /// </summary>
    void ActBar() {
        hideTime = Constants.infoHideTimes[2];
        for(int idx = 0; idx < barPers.Length; idx++) {
            float per = barPers[idx];
            GUITexture targetGui;
            if(per <= 0.3) {
                targetGui = lowBars[idx];
                Tool.ActComp(true, targetGui);
                Tool.ActComp(false, fullBars[idx], midBars[idx]);
            } else if(0.3 < per && per <= 0.8){
                targetGui = midBars[idx];
                Tool.ActComp(true, targetGui);
                Tool.ActComp(false, fullBars[idx], lowBars[idx]);
            } else {
                targetGui = fullBars[idx];
                Tool.ActComp(true, targetGui);
                Tool.ActComp(false, midBars[idx], lowBars[idx]);
            }
            Tool.GuiTtPxH(targetGui, per * barLen);
        }
    }
    /// <summary>
    /// Closes the panel once more than hideTime seconds have passed since the last activity.
    /// </summary>
    void Time2Hide() {
        if(Time.time - prevTime > hideTime) {
            isAct = false;
        }
    }

    private GameData _gameData;
    private BaseDogScript nowDogScript;
    private UserData userData;
    private CareType dogCare;
    /// <summary>
    /// Besides storing the dog, the setter derives userData (the owner) and dogCare. In the own
    /// room, dogCare is iDogIn for the player's dog and oDogIn for others. Elsewhere, the player's
    /// dog is iDogOut if cared for and iDogIn if not, and another user's dog is oDogIn if cared for
    /// and oDogOut if not.
    /// </summary>
    private GameData gameData {
        get {
            return _gameData;
        }
        set {
            _gameData = value;
            if(value == null) {
                userData = null;
                dogCare = CareType.None;
            } else {
                userData = DataFactory.GetData<UserData>(value.UserId);
                bool isMyUser = userData == DataFactory.MyUserData;
                if(Global.i.IsMyRoom) {
                    dogCare = isMyUser ? CareType.iDogIn : CareType.oDogIn;
                } else {
                    dogCare = isMyUser ? gameData.isCared ? CareType.iDogOut : CareType.iDogIn
                        : gameData.isCared ? CareType.oDogIn : CareType.oDogOut;
                }
                // The care button texture is careArr[(int)allowCare] or careArr[4], so careArr
                // needs at least five entries. In another room, dogs owned by neither the visited
                // user nor the player keep the previous texture.
                if(Global.i.IsMyRoom)
                {
                    if (isMyUser)
                        guiCareDog.texture = careArr[(int)userData.allowCare];
                    else
                        guiCareDog.texture = careArr[4];
                }
                else
                {
                    if (gameData.UserId == DataFactory.VisitUserId) //他人狗
                    {
                        if (isMyUser)
                        {
                            guiCareDog.texture = careArr[(int)userData.allowCare];
                        }
                        else
                        {
                            if (gameData.isCared)
                            {
                                guiCareDog.texture = careArr[4];
                            }
                            else
                            {
                                guiCareDog.texture = careArr[(int)userData.allowCare];
                            }
                        }
                    }
                    else if (gameData.UserId == DataFactory.MyUserId)
                    {
                        if (gameData.isCared)
                        {
                            guiCareDog.texture = careArr[4];
                        }
                        else
                        {
                            guiCareDog.texture = careArr[(int)userData.allowCare];
                        }

                    }
                }

                // Shows the header, hides the head frame and the send and care buttons, and shows
                // the young flag only while the dog is not grown.
                Tool.ActComp(true, bg, exp, guiHeadBG, dogHead, bgSex, txtName, bgMind, txtLevel, m_dogLvlGUI, m_expBgGUI, m_popListGUI);
                Tool.ActComp(false, dogHeadFront, guiSendDog, guiCareDog);
                Tool.ActComp((_gameData.IsGrow)?false:true, guiFlagYoung);                
            }
        }
    }
    /// <summary>
    /// Empty when no dog is shown.
    /// </summary>
    public string NowGameKey {
        get {
            if(gameData == null)
                return string.Empty;
            return gameData.key;
        }
    }

    /// <summary>
    /// While a dog is shown, data for a different key is ignored, so OpenUI for another dog while
    /// open keeps the current one. If the dog's transform is not found, it returns after gameData
    /// is already set.
    /// </summary>
    public void UpdateBar(GameData gameData) {

        if(this.gameData != null && gameData.key != this.gameData.key) {
            return;
        }
        this.gameData = gameData;
        Transform trans = DogMgr.i.GetDog(gameData.key);
        if(trans == null) {
            Debug.Log(gameData.key);
            return;
        }
        nowDogScript = DogMgr.i.GetDog(gameData.key).
            GetComponent<BaseDogScript>();

        txtName.text = gameData.Name;
        // The float casts keep integer stats from truncating. For example, Hunger 30 with
        // MaxHunger 100 gives 0.3, which ActBar draws as a low bar.
        UpdBar(0, (float)gameData.Hunger / (float)gameData.MaxHunger);
        UpdBar(1, (float)gameData.Water / (float)gameData.MaxWater);
        UpdBar(2, (float)gameData.Clean / (float)gameData.MaxClean);
        float per = (float)gameData.Joyful / (float)gameData.MaxJoyful;
        UpdBar(3, per);
        per = (float)gameData.DogExp / (float)gameData.MaxExp;
        expPer = per;
        dogHead.texture = ResRef.i.dogPics(gameData.type);
        bgSex.texture = gameData.IsBoy ? ResRef.i.boySex : ResRef.i.girlSex;
        UpdateMind(gameData);
        txtLevel.text = gameData.Level.ToString();
        if(isExt) {
            ShowUI(TYPE_PROP);
        }
    }

    /// <summary>
    /// Joy states 1, 2 and 3 select the happy, neutral and sad textures; any other value keeps the
    /// previous one.
    /// </summary>
    void UpdateMind(GameData gameData) {
        switch(gameData.GetJoyState()) {
            case 1:
                bgMind.texture = bgHappy;
                break;
            case 2:
                bgMind.texture = bgCom;
                break;
            case 3:
                bgMind.texture = bgSad;
                break;
        }
    }
    
    /// <summary>
    /// Dispatches on the dogCare computed in the gameData setter. iDogIn cycles the player's own
    /// care setting, oDogIn takes a dog back, iDogOut confirms a c_o_o request, and oDogOut asks to
    /// care for another user's dog.
    /// </summary>
    void ClickCareBtn() {
        switch(dogCare) {
            case CareType.iDogIn:
                SwitchCare();
                break;
            case CareType.oDogIn:
                TakeDogBack();
                break;
            case CareType.oDogOut:
                //终止拜访他人狗托管
                if (gameData.isCared && gameData.careUID == DataFactory.MyUserId)
                {
                    TakeDogBack();
                }

                else if (gameData.isCared)
                {

                    MsgConfirmUI.i.Alert("10202", new string[] { gameData.Name });
                }
                else if (userData.level < Constants.careLvl)
                {
                    MsgConfirmUI.i.Alert("10227", new string[] { Constants.careLvl.ToString() });
                }
                else if(userData.isOnline) {
                    MsgConfirmUI.i.Alert("10190", new string[] { gameData.Name });
                }
                else if(userData.allowCare == CareType.None) {
                    MsgConfirmUI.i.Alert("10191", new string[] { userData.NickName, gameData.Name });
                } else {
                    // Lover care needs the strongest interaction's opt to be "7"; friend care
                    // needs dbData and level 2 or more. The request also needs the player's
                    // nowDogCntNoStore below liveDogCnt, and its confirm shows careNeedRMB.
                    InterData interData = InterMng.Instance.GetMaxInterData(DataFactory.MyUserId, gameData.UserId);
                    bool isLoverCare = (userData.allowCare == CareType.Lover && interData.opt == "7");
                    bool isFriendCare = (userData.allowCare == CareType.Friend && interData.dbData && interData.GetLvl() >= 2);
                    if(isLoverCare || isFriendCare) {
                        UserData mUserData = DataFactory.MyUserData;
                        if (mUserData.nowDogCntNoStore < mUserData.liveDogCnt) //非代管狗
                        {
                            object[] cmd = { "c_on", gameData.key, gameData };
                            MsgConfirmUI.i.Alert(true, ParkMgr.i.ReqCareDog, cmd, null, null, "10188", new string[] { Constants.careNeedRMB.ToString() });
                        }
                        else
                        {
                            MsgConfirmUI.i.Alert("10195");
                        }
                        
                       
                    } else if(userData.allowCare == CareType.Lover) {
                        MsgConfirmUI.i.Alert("10193", new string[] { userData.NickName });
                    } else if(userData.allowCare==CareType.Friend)
                    {
                        MsgConfirmUI.i.Alert("10192", new string[] { userData.NickName });
                    }
                }
                break;
            case CareType.iDogOut:
                object[] param1 = { "c_o_o", gameData.key, gameData };
                MsgConfirmUI.i.Alert(true, ParkMgr.i.ReqCareDog, param1, null, null, "10230", new string[] { gameData.Name });
                break;
        }
    }

    /// <summary>
    /// Sets the care button texture to careArr[1], [2] or [3] for None, Friend or Lover; other
    /// values leave it unchanged.
    /// </summary>
    void ClickUp()
    {
        switch (userData.allowCare)
        {
            case CareType.None:
                guiCareDog.texture = careArr[1];
                break;
            case CareType.Friend:
                guiCareDog.texture = careArr[2];
                break;
            case CareType.Lover:
                guiCareDog.texture = careArr[3];
                break;
        }
    }
    /// <summary>
    /// Cycles None → Friend → Lover → None, sends the new value, shows its message and refreshes
    /// the button. Any other value is sent unchanged, with msgKey left empty.
    /// </summary>
    void SwitchCare() {
        switch(userData.allowCare) {
            case CareType.None:
                userData.allowCare = CareType.Friend;
                break;
            case CareType.Friend:
                userData.allowCare = CareType.Lover;
                break;
            case CareType.Lover:
                userData.allowCare = CareType.None;
                break;
            default:
            break;
        }
        ParkMgr.i.ReqCareSwitch(userData.allowCare);
        string msgKey = string.Empty;
        switch(userData.allowCare) {
            case CareType.None:
                msgKey = "10187";
                break;
            case CareType.Friend:
                msgKey = "10186";
                break;
            case CareType.Lover:
                msgKey = "10194";
                break;
        }
        MsgConfirmUI.i.Alert(msgKey);
        ClickUp();
    }
    /// <summary>
    /// Opens a c_off confirm dialog and switches the care button to careArr[4] immediately, before
    /// the dialog is answered.
    /// </summary>
    void TakeDogBack() {
        object[] param = { "c_off", gameData.key, gameData };
        MsgConfirmUI.i.Alert(true, ParkMgr.i.ReqCareDog, param, null, null, "10189", new string[0]);
        guiCareDog.texture = careArr[4];
    }
}
