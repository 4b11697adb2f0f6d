/*
 * Shows a scrollable panel of up to six settle options for one bag item and sends the chosen
 * option to the server. OpenUI either reuses the live singleton or loads the scene and parks the
 * item in BaseUI.pVals, which Start reads after building the panel. Start clones template widgets
 * into six rows, each parented to an itemParents entry, then SetItems fills the rows from
 * SettleMgr prototypes and hides unused ones. Pointer events on row elements feed dragVal and
 * currDragVal, which Update plays out through StartDrag. A short tap on a row checks level, money
 * and power before SltItem sends the request.
 */
using UnityEngine;
using System;
using static LocalLang;

public class SettleUi : BaseUI
{

    /// <summary>
    /// Left x of the panel; every background, row and label x is offset from it, and Start sets it
    /// again before laying anything out.
    /// </summary>
    private float initX = 100.0f;

    public Texture2D picTop;

    public Texture2D picBtm;

    public Texture2D picMid;

    public Texture2D ImgbgCover;

    public Texture2D picItemBg;

    public Texture2D picLock;

    public Texture2D picZCCoin;

    public Texture2D picHFCoin;

    private GUIText guiLblZC;
    private GUIText guiLblHF;
    private GUIText guiLblHS;

    /// <summary>
    /// Per-row clones, indexed 0 to 5 in step with items and itemParents; SetItems and StartDrag
    /// assume all of them share that length.
    /// </summary>
    private GUIText[] guiLblZCArr;
    private GUIText[] guiLblHFArr;
    private GUIText[] guiLblHSArr;

    private GUIText bgTimeHr;
    private GUIText bgTimeMin;

    private GUITexture btnClose;

    private GUIText[] bgTimeHrArr;
	private GUIText[] bgTimeMinArr;

    private GUITexture guiZCCoin;

    private GUITexture guiHFCoin;

    private GUITexture bgTop;

    private GUITexture bgBtm;

    private GUITexture bgMid;

    private GUITexture GuibgCover;

    private GUITexture bgItem;

    private GUITexture bgLock;

    private GUITexture bgDark;

    private GUIText txtTitle;

    private GUIText txtDes;

    public Transform[] itemParents;

    public Texture2D ImgCloseBg;

    private GUITexture GuiCloseBg;

    public Texture2D closeTt;
    public Texture2D closeOnTt;
    
    private GUITexture[] items;

    private GUITexture[] lockArr;

    private GUITexture[] darkArr;

    private GUIText[] txtLvlArr;

    private GUIText[] txtCostArr;

    private GUIText[] txtMoneyArr;

    private GUIText[] txtTimeArr;

    private GUITexture[] guiZCCoinArr;

    private GUITexture[] guiHFCoinArr;

    /// <summary>
    /// Number of rows SetItems counts as in use, taken from the settle type array length with empty
    /// entries included; rows from this index on are hidden.
    /// </summary>
    private int itemCnt;

    private string txtBgBoxPath = "Scene/SettleUI/Res/txt-bg-box";

    /// <summary>
    /// Base y of row 0's labels, which is the middle panel's top edge minus one row height; row i
    /// sits one row height lower per step.
    /// </summary>
    private float initTopY;

    /// <summary>
    /// Item being settled; SltItem clears it, so taps after a send stop at the null guard in
    /// MouseUp.
    /// </summary>
    private BagItem itemData;

    private bool isMoved;

    private bool isAct;

    /// <summary>
    /// The setter stores the flag, toggles the component through Tool.ActComp, then runs Show or
    /// Close, so setting false also stops any running scroll.
    /// </summary>
    public bool IsAct
    {
        get
        {
            return this.isAct;
        }
        set
        {
			this.isAct = value;

            Tool.ActComp(value, this);

            if (this.isAct)
            {
				this.Show();
            }
			else
			{
				this.Close();
			}
        }
    }

    /// <summary>
    /// Last pointer position per pressed row element, added in MouseDown and removed in MouseUp;
    /// MouseMove reads it to get the per-event y change.
    /// </summary>
    private KvList<GUIElement, Vector3> dragPosis;
    /// <summary>
    /// Marks, per pressed element, whether any MouseMove happened, so MouseUp only snaps back after
    /// a real drag.
    /// </summary>
    private KvList<GUIElement, bool> isMoveds;

    /// <summary>
    /// Scroll distance not yet applied to the widgets; StartDrag eats part of it each frame and
    /// stops once under 1.
    /// </summary>
    private float dragVal;

    /// <summary>
    /// Target total scroll offset, kept within 0 to maxDragVal, or with a 168 margin while the
    /// finger is down.
    /// </summary>
    private float currDragVal;

    /// <summary>
    /// SmoothDamp time: 0.1 while following the finger, 0.2 for the bounce back into range.
    /// </summary>
    private float dragTime;

    private bool isDrag;

    /// <summary>
    /// Largest allowed scroll offset, set in SetItems from the row count.
    /// </summary>
    private float maxDragVal;

    /// <summary>
    /// Velocity carried between SmoothDamp calls; StopDrag zeroes it so the next scroll starts from
    /// rest.
    /// </summary>
    private float dragSpeed;

    /// <summary>
    /// Parents the panel under Global and registers the singleton that OpenUI and Unact check.
    /// </summary>
    public void Awake()
    {
        this.transform.parent = Global.i.transform;
		SettleUi._i = this;
    }

    private static SettleUi _i;

    public static SettleUi i
    {
        get
        {
            return SettleUi._i;
        }
    }

	/// <summary>
	/// With a live instance the panel is re-shown and refilled at once; otherwise the scene loads
	/// and paramVals is stored under the scene key for Start to read, so paramVals[0] must be a
	/// BagItem either way.
	/// </summary>
	public static void OpenUI(string sence, params object[] paramVals)
    {
		if (SettleUi.i != null)
        {
            SettleUi.i.IsAct = true;
			SettleUi.i.SetItems((BagItem)paramVals[0]);
        }
		else
        {
			BaseUI.LoadLevel(sence);
			BaseUI.pVals[sence] = paramVals;
        }
    }
    
    /// <summary>
    /// Does nothing when the panel was never created.
    /// </summary>
    public static void Unact()
    {
		if (SettleUi.i == null)
		{
			return;
		}

		SettleUi.i.IsAct = false;
    }

	private void Show ()
	{
	}

	/// <summary>
	/// Calls StopDrag so a scroll in progress ends and its unapplied part is taken back out of
	/// currDragVal.
	/// </summary>
	private void Close ()
	{
		this.gameObject.active = true;

		this.StopDrag();
	}

	/// <summary>
	/// Fills each row i from settle type i. itemCnt is the array length, so empty entries are
	/// skipped but still counted, and more than six entries would run past the row arrays.
	/// </summary>
	public void SetItems (BagItem itemData)
	{
		var settleTypes = itemData.std.settleTypes;
		this.itemCnt = 0;
		this.txtTitle.text = itemData.std.name;

        if (settleTypes != null)
        {
			this.itemData = itemData;
			this.itemCnt = settleTypes.Length;
			for (int i = 0; i < settleTypes.Length; i++)
			{
				string settleType = settleTypes[i];
				if (CommonUtils.IsEmpty(settleType))
				{
					continue;
				}
				SettlePrototype proto = SettleMgr.GetSettlePrototype(settleType);
				// Unit choice: 90 minutes gives 90 / 60 = 1 with the hour label, 45 stays 45 with
				// the minute label; both labels sit at the same spot and one of them is hidden.
				Tool.ActComp(true, items[i]);
				txtMoneyArr[i].text = proto.val.ToString();
                int time = 0;
                if (proto.time >= 60)
                {
                    bgTimeMinArr[i].gameObject.active = false;
                    time = proto.time / 60;
                }
                else
                {
                    bgTimeHrArr[i].gameObject.active = false;
                    time = proto.time;
                }
                txtTimeArr[i].text = time.ToString();
				txtCostArr[i].text = proto.cost.ToString();
			    // Rows above the player's level get the dark cover and lock icon; MouseUp repeats
			    // this level check before sending.
			    if (DataFactory.MyUserData.level < proto.level)
				{
					darkArr[i].gameObject.active = true;
					lockArr[i].gameObject.active = true;
				}
				else
				{
					darkArr[i].gameObject.active = false;
					lockArr[i].gameObject.active = false;
				}
				txtLvlArr[i].text = proto.lvlText;
			}

		}

        // Hides leftover rows and all their parts, so a shorter list after a longer one shows no
        // stale rows.
        for (int i = itemCnt; i < this.items.Length; i++)
        {	
            Tool.ActComp(false, items[i]);
            Tool.ActComp(false, lockArr[i], bgTimeHrArr[i], bgTimeMinArr[i], darkArr[i], txtCostArr[i], txtLvlArr[i], txtMoneyArr[i], txtTimeArr[i], guiLblZCArr[i], guiLblHFArr[i], guiLblHSArr[i], guiZCCoinArr[i], guiHFCoinArr[i]);
		}
		
		
        // Scroll range equals total row height minus the visible middle panel plus the cover. For
        // example, 4 rows of 100 with a 300 mid and 20 cover give 4*100-300+20 = 120.
        maxDragVal = itemCnt * bgItemInfo.v - bgMidInfo.v + bgCoverInfo.v;
		// Refilling can shrink the range, so an offset beyond the new bound springs back.
		this.ValidCurrVal();
	}
	
	/// <summary>
	/// Loads sizes, builds the frame and templates, clones six rows, destroys the templates, then
	/// shows the item parked by OpenUI.
	/// </summary>
	public void Start ()
	{
		initX = 100.0f;
		string resPath7 = "Lang/box-bottom";
		bgBtmInfo = ResInfoMgr.i.GetPic(resPath7);
		string resPath8 = "Lang/box-mid";
		bgMidInfo = ResInfoMgr.i.GetPic(resPath8);
		string resPath9 = "Lang/box-top";
		bgTopInfo = ResInfoMgr.i.GetPic(resPath9);
		bgItemInfo = ResInfoMgr.i.GetPic(txtBgBoxPath);


		string resPath13 = "Scene/PhbUI/res/bg-cover";
		bgCoverInfo = ResInfoMgr.i.GetPic(resPath13);

		this.dragPosis = new KvList<GUIElement, Vector3>();
		this.isMoveds = new KvList<GUIElement, bool>();

		bgDark = Tool.BldGuiTt (542f, 120f, this);
		bgDark.texture = (Texture2D)DarkUi.i.darkTt;
		// Top strip is flush with the 640 top edge; the close box and row 0 hang from this y.
		float yPos = 640f - bgTopInfo.v;

		bgTop = Tool.BldGuiTt(picTop, initX, yPos, this, resPath9);
		bgMid = Tool.BldGuiTt(picMid, initX, bgBtmInfo.v, this, resPath8);
		bgBtm = Tool.BldGuiTt(picBtm, initX, 0, this, resPath7);
		GuibgCover = Tool.BldGuiTt(ImgbgCover, initX, bgBtmInfo.v, this, resPath13);
		
		bgItem = Tool.BldGuiTt(picItemBg, initX + (bgBtmInfo.h - bgItemInfo.h) / 2, bgBtmInfo.v + bgMidInfo.v, this, this.txtBgBoxPath);
		
		string resPath12 = "Scene/SettleUI/NewsRes/close-bg";
		ResInfo closeBoxInfo = ResInfoMgr.i.GetPic(resPath12);
		// Centres the close box on the panel's right edge, 5 units in.
		float closeX = initX + bgBtmInfo.h - closeBoxInfo.h /2 - 5;
		float closeY = yPos;
		GuiCloseBg = Tool.BldGuiTt(ImgCloseBg, closeX, closeY, this, resPath12);
		
		string resPath10 = "Scene/ShopRes/Shop/Close";
		ResInfo closeInfo = ResInfoMgr.i.GetPic(resPath10);
		btnClose = Tool.BldGuiTt(closeTt, closeX + (closeBoxInfo.h - closeInfo.h) / 2, closeY + (closeBoxInfo.v - closeInfo.v) / 2, this, resPath10);

        this.guiLblZC = GameUtils.GetGUITextOrgMat(transform, "guiLblZC", TextAnchor.MiddleCenter, 0, 0, UITxtConst.BTNFIND);
        this.guiLblHF = GameUtils.GetGUITextOrgMat(transform, "guiLblHF", TextAnchor.MiddleCenter, 0, 0, UITxtConst.BTNCOST);
        this.guiLblHS = GameUtils.GetGUITextOrgMat(transform, "guiLblHS", TextAnchor.MiddleCenter, 0, 0, UITxtConst.BTNHAOSHI);

        this.bgTimeHr = GameUtils.GetGUITextOrgMat(transform, "bgTimeHr", TextAnchor.MiddleCenter, 0, 0, UITxtConst.HOUR);
        this.bgTimeMin = GameUtils.GetGUITextOrgMat(transform, "bgTimeMin", TextAnchor.MiddleCenter, 0, 0, UITxtConst.MINUTE);

        this.guiZCCoin = Tool.BldGuiTt(picZCCoin, this);
        this.guiHFCoin = Tool.BldGuiTt(picHFCoin, this);

		this.bgLock = Tool.BldGuiTt(this.picLock, this, "Scene/SettleUI/Res/lock");

		this.txtTitle = FontTool.GetGUITextCC(this, initX + bgTopInfo.h / 2, 605);

		this.txtDes = GameUtils.GetGUITextOrgMat(transform, "txtDes", TextAnchor.MiddleCenter);
		Tool.GuiEHV(txtDes, initX + bgTopInfo.h / 2, 90);
		txtDes.text = Tool.BreakLine(CommConst.STR_SETTLE_DES, 40); 
		// Title and description depend on this call having already built txtTitle, since SetItems
		// writes its text.
		Tool.DepthComp(18000, bgMid, bgItem, bgBtm, bgTop, GuibgCover, GuiCloseBg,btnClose, txtTitle, txtDes);


        // Top of the middle panel minus one row, so row 0's labels line up with the first row
        // background built below.
        initTopY = bgBtmInfo.v + bgMidInfo.v - bgItemInfo.v;
        items = new GUITexture[6];
        lockArr = new GUITexture[6];
        darkArr = new GUITexture[6];
        txtMoneyArr = new GUIText[6];
        txtTimeArr = new GUIText[6];
        txtLvlArr = new GUIText[6];
        txtCostArr = new GUIText[6];
        bgTimeHrArr = new GUIText[6];
        bgTimeMinArr = new GUIText[6];
        guiLblZCArr = new GUIText[6];
        guiLblHFArr = new GUIText[6];
        guiLblHSArr = new GUIText[6];
        guiZCCoinArr = new GUITexture[6];
        guiHFCoinArr = new GUITexture[6];
        // Vertical offset of the upper text line in each row; the cost and level lines use 65
        // instead.
        float tempCnt = 30;
        for (int i = 0; i < items.Length; i++)
        {
			// Each row background is cloned from bgItem and placed one row height lower per index,
			// starting just under the top strip.
			items[i] = (GUITexture)Instantiate(bgItem);
            Tool.InitGuiTt(items[i], initX + (bgBtmInfo.h - bgItemInfo.h) / 2, yPos - bgItemInfo.v - bgItemInfo.v * i, this, txtBgBoxPath);
            Vector3 dragPos = items[i].transform.position;
            // Every row part gets a z just above bgMid and is parented to itemParents[i].
            // MouseDown and MouseMove find row elements by that parent, and the z order keeps text
            // over backgrounds.
            dragPos.z = bgMid.transform.position.z + 0.01f;
            items[i].transform.position = dragPos;
			items[i].transform.parent = itemParents[i];

            bgTimeHrArr[i] = (GUIText)Instantiate(bgTimeHr);
            Tool.GuiEHV(bgTimeHrArr[i], initX + 580, initTopY - bgItemInfo.v * i + tempCnt);
            dragPos = bgTimeHrArr[i].transform.position;
            dragPos.z = bgMid.transform.position.z + 0.02f;
            bgTimeHrArr[i].transform.position = dragPos;
            bgTimeHrArr[i].transform.parent = itemParents[i];

            bgTimeMinArr[i] = (GUIText)Instantiate(bgTimeMin);
            Tool.GuiEHV(bgTimeMinArr[i], initX + 580, initTopY - bgItemInfo.v * i + tempCnt);
            dragPos = bgTimeMinArr[i].transform.position;
            dragPos.z = bgMid.transform.position.z + 0.02f;
            bgTimeMinArr[i].transform.position = dragPos;
            bgTimeMinArr[i].transform.parent = itemParents[i];

            guiLblZCArr[i] = (GUIText)Instantiate(guiLblZC);
            Tool.GuiEHV(guiLblZCArr[i], initX + 120, initTopY - bgItemInfo.v * i + tempCnt);
            dragPos = guiLblZCArr[i].transform.position;
            dragPos.z = bgMid.transform.position.z + 0.02f;
            guiLblZCArr[i].transform.position = dragPos;
            guiLblZCArr[i].transform.parent = itemParents[i];

            guiLblHFArr[i] = (GUIText)Instantiate(guiLblHF);
            Tool.GuiEHV(guiLblHFArr[i], initX + 420, initTopY - bgItemInfo.v * i + 65);
            dragPos = guiLblHFArr[i].transform.position;
            dragPos.z = bgMid.transform.position.z + 0.02f;
            guiLblHFArr[i].transform.position = dragPos;
            guiLblHFArr[i].transform.parent = itemParents[i];

            guiLblHSArr[i] = (GUIText)Instantiate(guiLblHS);
            Tool.GuiEHV(guiLblHSArr[i], initX + 120, initTopY - bgItemInfo.v * i + tempCnt);
            dragPos = guiLblHSArr[i].transform.position;
            dragPos.z = bgMid.transform.position.z + 0.02f;
            guiLblHSArr[i].transform.position = dragPos;
            guiLblHSArr[i].transform.parent = itemParents[i];

			guiZCCoinArr[i] = (GUITexture)Instantiate(guiZCCoin);
            Tool.InitGuiTt(guiZCCoinArr[i], initX + 270, initTopY - bgItemInfo.v * i + 10, "Scene/SettleUI/Res/coins2");
            dragPos = guiZCCoinArr[i].transform.position;
            dragPos.z = bgMid.transform.position.z + 0.02f;
            guiZCCoinArr[i].transform.position = dragPos;
            guiZCCoinArr[i].transform.parent = itemParents[i];
            
			guiHFCoinArr[i] = (GUITexture)Instantiate(guiHFCoin);
            Tool.InitGuiTt(guiHFCoinArr[i], initX + 560, initTopY - bgItemInfo.v * i + 55, "Scene/SettleUI/Res/coins");
            dragPos = guiHFCoinArr[i].transform.position;
            dragPos.z = bgMid.transform.position.z + 0.02f;
            guiHFCoinArr[i].transform.position = dragPos;
            guiHFCoinArr[i].transform.parent = itemParents[i];

            txtLvlArr[i] = FontTool.GetGUITextCL(itemParents[i], initX + 90, initTopY - bgItemInfo.v * i + 65);
            dragPos = txtLvlArr[i].transform.position;
            dragPos.z = bgTimeHrArr[i].transform.position.z + 0.01f;
            txtLvlArr[i].transform.position = dragPos;

            txtCostArr[i] = FontTool.GetGUITextCC(itemParents[i], initX + 530, initTopY - bgItemInfo.v * i + 65);
            dragPos = txtCostArr[i].transform.position;
            dragPos.z = guiLblHFArr[i].transform.position.z + 0.01f;
            txtCostArr[i].transform.position = dragPos;

            txtMoneyArr[i] = FontTool.GetGUITextCC(itemParents[i], initX + 230, initTopY - bgItemInfo.v * i + tempCnt);
			dragPos = txtMoneyArr[i].transform.position;
			dragPos.z = guiLblHFArr[i].transform.position.z + 0.01f;
			txtMoneyArr[i].transform.position = dragPos;

            txtTimeArr[i] = FontTool.GetGUITextCC(itemParents[i], initX + 530, initTopY - bgItemInfo.v * i + tempCnt);
            dragPos = txtTimeArr[i].transform.position;
            dragPos.z = guiLblHFArr[i].transform.position.z + 0.01f;
            txtTimeArr[i].transform.position = dragPos;
            
			darkArr[i] = (GUITexture)Instantiate(bgDark);
			Tool.GuiEHV(darkArr[i], initX + 35, initTopY - bgItemInfo.v * i);
            darkArr[i].transform.parent = itemParents[i];
            dragPos = darkArr[i].transform.position;
            // The dark cover sits 0.1 above the row text and the lock 0.01 above the cover, so
            // both hide a locked row's content.
            dragPos.z = txtTimeArr[i].transform.position.z + 0.1f;
            darkArr[i].transform.position = dragPos;

			lockArr[i] = (GUITexture)Instantiate(bgLock);
            Tool.InitGuiTt(lockArr[i], initX + bgItemInfo.h / 2, initTopY - bgItemInfo.v * i + bgItemInfo.v / 4, "Scene/SettleUI/Res/lock");
            lockArr[i].transform.parent = itemParents[i];
            dragPos = lockArr[i].transform.position;
            dragPos.z = darkArr[i].transform.position.z + 0.01f;
            lockArr[i].transform.position = dragPos;
        }

        // The templates only serve as sources for Instantiate, so they are removed once all six
        // rows exist.
        Tool.Destroy(bgItem);
        Tool.Destroy(bgTimeMin);
        Tool.Destroy(bgTimeHr);
        Tool.Destroy(bgLock);
        Tool.Destroy(bgDark);
        Tool.Destroy(guiLblZC);
        Tool.Destroy(guiLblHF);
        Tool.Destroy(guiLblHS);
        Tool.Destroy(guiZCCoin);
        Tool.Destroy(guiHFCoin);

		// Requires pVals to hold the entry for SETTLE_UI, as OpenUI's load path stores it;
		// RemoveData then drops it.
		this.IsAct = true;
		this.SetItems((BagItem)BaseUI.pVals[SETTLE_UI][0]);
        RemoveData(SETTLE_UI);
	}
	
	/// <summary>
	/// Scroll animation runs only while isDrag is set by MouseMove or ValidCurrVal.
	/// </summary>
	public void Update ()
	{	
		if (this.isDrag)
		{
			this.StartDrag();
		}
	}

	/// <summary>
	/// Moves every row part by the same smoothed step each frame. SmoothDamp from 0 toward dragVal
	/// gives a fraction of what is left, and subtracting it means the motion slows as it nears the
	/// target.
	/// </summary>
	private void StartDrag ()
	{
		// Under 1 unit left, the remainder is dropped rather than animated.
		if (Mathf.Abs(this.dragVal) < 1f)
		{
			this.StopDrag();
			return;
		}

		float delta = Mathf.SmoothDamp(0, this.dragVal, ref dragSpeed, this.dragTime);
		
		// Every per-row array must be listed here; a part left out would not follow the scroll.
		foreach (var each in this.items)
		{
			Tool.GuiEDeltaV(each, delta);
		}
        foreach (var each in this.bgTimeHrArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
        foreach (var each in this.bgTimeMinArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
        foreach (var each in this.guiLblZCArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
        foreach (var each in this.guiLblHFArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
        foreach (var each in this.guiLblHSArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
        foreach (var each in this.guiHFCoinArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
        foreach (var each in this.guiZCCoinArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
		foreach (var each in this.lockArr)
		{
			Tool.GuiEDeltaV(each, delta);
		}
		foreach (var each in this.darkArr)
		{
			Tool.GuiEDeltaV(each, delta);
		}
		foreach (var each in this.txtLvlArr)
		{
			Tool.GuiEDeltaV(each, delta);
		}
		foreach (var each in this.txtCostArr)
		{
			Tool.GuiEDeltaV(each, delta);
		}
		foreach (var each in this.txtMoneyArr)
		{
			Tool.GuiEDeltaV(each, delta);
		}
        foreach (var each in this.txtTimeArr)
        {
            Tool.GuiEDeltaV(each, delta);
        }
        this.dragVal = this.dragVal - delta;
	}

    public void GC ()
    {
    }
	
	/// <summary>
	/// Subtracting the unapplied dragVal makes currDragVal match the offset the widgets actually
	/// moved.
	/// </summary>
	private void StopDrag ()
	{
		this.isDrag = false;
		this.dragSpeed = 0;
		this.currDragVal -= this.dragVal;
		this.dragVal = 0;
	}
	
	/// <summary>
	/// Pressing the close button only swaps its texture; closing happens on release.
	/// </summary>
	public override void MouseDown (GUIElement guiE, Vector3 posi)
	{
		if (guiE == this.btnClose)
        {
			this.btnClose.texture = this.closeOnTt;
            return;
        }

        // Press position for the tap-versus-drag distance test in MouseUp.
        this.startPos = posi;
		foreach (var each in this.itemParents)
        {
			if (guiE.transform.parent == each)
            {
				this.dragPosis.Add(guiE, posi);
				this.isMoveds.Add(guiE, false);
				return;
            }
        }
	}
    private Vector3 startPos;
	/// <summary>
	/// Each move adds the y change since the last event to both pending and total scroll. It allows
	/// up to 168 of overscroll past either end before clamping.
	/// </summary>
	public override void MouseMove (GUIElement guiE, Vector3 posi)
	{
		foreach (var each in this.itemParents)
		{
			if (guiE.transform.parent == each)
			{
				// Uses the previous position stored for this element, so MouseDown must have
				// recorded it first.
				float delta = Tool.UnPxV(posi.y - this.dragPosis[guiE].y);
				this.dragVal += delta;
				this.currDragVal += delta;
				this.ValidDragVal(168);
				this.dragTime = 0.1f;
				this.isDrag = true;
				this.dragPosis[guiE] = posi;
				this.isMoveds[guiE] = true;
				return;
			}
		}
	}
	
	/// <summary>
	/// Releasing on the close button hides the panel; releasing on a row ends a drag and, if the
	/// pointer stayed close, selects that row.
	/// </summary>
	public override void MouseUp (GUIElement guiE, Vector3 posi)
	{
        if (guiE == this.btnClose)
		{
			this.btnClose.texture = this.closeTt;
			this.IsAct = false;
			return;
		}

        foreach (var each in this.itemParents)
        {
			if (guiE.transform.parent == each)
            {
                // A final move is applied only when the pointer moved since the last event, so the
                // stored position compares equal otherwise.
                if (posi != this.dragPosis[guiE])
                {
					this.MouseMove(guiE, posi);
                }
				this.dragPosis.Del(guiE);
			    // When isMoveds.Del returns true, the overscroll allowed during the drag is pulled
			    // back into 0 to maxDragVal.
			    if (this.isMoveds.Del(guiE))
			    {
					this.ValidCurrVal();
			    }
                // Squared distance above 900, a move of more than 30 units from the press, counts
                // as a drag and selects nothing.
                float delta = (posi - startPos).sqrMagnitude;
                if (delta > 900)
                {
                    return;
                }
                string eachName = each.name;
                // Row index comes from the part of the parent name after the first underscore, so
                // "row_2" gives 2; parent names must follow this pattern.
                int settleIdx = CommonUtils.ParseInt(eachName.Split('_')[1]);
                if (itemData == null || itemData.std == null || itemData.std.settleTypes == null)
                {
                    return;
                }
                string settleType = itemData.std.settleTypes[settleIdx];
                SettlePrototype proto = SettleMgr.GetSettlePrototype(settleType);

                // Checks run in order: level, then game money against cost, then power, which must
                // be above USE_POWER_ONCE; the first failure alerts and stops.
                if (proto.level > DataFactory.MyUserData.level)
                {
                    MsgConfirmUI.i.Alert("10087");
                    return;
                }
                else if (DataFactory.MyUserData.gameMoney < proto.cost)
                {
                    GameUtils.AlertMoney();
                    return;
                }
                if (DataFactory.MyUserData.power <= Constants.USE_POWER_ONCE)
                {
                    GameUtils.AlertPower("10013", new string[] { DataFactory.MyGameData.Name });
                    return;
                }
                this.SltItem(settleIdx);
                this.IsAct = false;
                TaskManager.TaskExecute(9, 1);
                return;
			}
		}
	}
	
	/// <summary>
	/// Opens the power page through CatShopUI and hides this panel.
	/// </summary>
	private void ActPowerPage (object param)
	{
		CatShopUI.ActPowerPage(param);
		this.IsAct = false;
	}
	
	/// <summary>
	/// Clamps currDragVal to -margin through maxDragVal + margin and shifts dragVal by the same
	/// amount, so the animation ends at the bound. With margin 168 and currDragVal -200, dragVal
	/// gains 32 and currDragVal becomes -168. Returns true only when it clamped.
	/// </summary>
	private bool ValidDragVal (int delta)
	{
		float temp1 = 0 - delta;
		float temp2 = this.maxDragVal + delta;
		if (this.currDragVal < temp1)
		{
			this.dragVal += temp1 - this.currDragVal;
			this.currDragVal = temp1;
			return true;
		}
		
		if (temp2 < this.currDragVal)
		{
			this.dragVal -= this.currDragVal - temp2;
			this.currDragVal = temp2;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// With zero margin any overscroll is out of range, so a clamp starts a slower 0.2 bounce back.
	/// </summary>
	private void ValidCurrVal ()
	{
		if (this.ValidDragVal(0))
        {
            this.dragTime = 0.2f;
			this.isDrag = true;
        }
	}

	/// <summary>
	/// Size data for each frame piece, read with h as width and v as height in the layout math.
	/// </summary>
	private ResInfo bgBtmInfo;

    private ResInfo bgMidInfo;

	private ResInfo bgTopInfo;
	
	private ResInfo bgCoverInfo;
	
	private ResInfo bgItemInfo;

    /// <summary>
    /// Sends the sell request for the chosen row. The item key must hold at least two
    /// underscore-separated parts, and the settle type string must parse as an integer.
    /// </summary>
    private void SltItem(int sltIdx)
    {
        if (itemData.std.settleTypes == null)
        {
            return;
        }
        int settleType = CommonUtils.ParseInt(itemData.std.settleTypes[sltIdx]);
        string[] keys = itemData.key.Split('_');

        JSONObject jo = new JSONObject();
        jo.Add("m", "st");
        jo.Add("cmd", "1");
        //装备id
        jo.Add("i", keys[0]);
        //装备位置
        jo.Add("idx", keys[1]);
        //售卖类型
        jo.Add("st", settleType);

        // MoneyManager adds its own money data to the message before it is sent.
        MoneyManager.AddMoneyInMsg(jo);
        GameUtils.SendMsg(jo);
        // Clearing the item blocks a second send until SetItems supplies a new one.
        this.itemData = null;
    }
}
