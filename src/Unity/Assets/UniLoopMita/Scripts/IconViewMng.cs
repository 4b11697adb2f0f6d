/*
 * Shows a scrollable detail panel for a tapped icon and routes icon taps into it.
 * IconViewMng.MouseUp looks up the IconData behind the touched element and passes it to
 * IconDataViewUI.OpenUI. OpenUI either re-shows the existing panel singleton, or loads the scene
 * and stores the parameters in pVals, where Start reads them. For task icons, ResetTaskPos builds
 * the title, wrapped text, reward rows and item icons under dragParent, and computes the scroll
 * range maxDragVal. Mouse events on dragParent children add up a drag distance, ValidDragVal
 * clamps it, and Update eases it out frame by frame; closing calls GC, which rebuilds dragParent,
 * before hiding.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using UnityEngine;

public class IconDataViewUI : BaseUI
{
    public GUITexture bgBtm;
    public GUITexture bgMid;
    public GUITexture bgMid2;
    public GUITexture bgTopTask;
    public GUIText txtMsg;
    public GUIText txtTitle;
    public Transform dragParent;
    public GUITexture btnClose;
    private GUIText m_btnCloseText;
    public Texture2D btnCloseTt;
    public Texture2D btnCloseOnTt;
    public GUITexture guiBtnClose2;
    public Texture2D btnClose2;
    public Texture2D btnCloseDown2;
    /// <summary>
    /// 在dragParent下面
    /// </summary>
    public GUIText awradText;
    /// <summary>
    /// 在dragParent下面
    /// </summary>
    public GUIText rmbText;
    /// <summary>
    /// 在dragParent下面
    /// </summary>
    public GUIText moneyText;
    /// <summary>
    /// 在dragParent下面
    /// </summary>
    public GUIText expText;
    /// <summary>
    /// Pixel height of bgMid's inset as read in Start; ResetTaskPos scales it by the line count to
    /// size bgMid's texture.
    /// </summary>
    private float midV;
    /// <summary>
    /// Left x offset (set to 200 in Start) that every panel element's x position is built from.
    /// </summary>
    private float initX;

    /// <summary>
    /// 可见
    /// </summary>
    private bool isAct;

    /// <summary>
    /// 记录位置等数据，方便计算
    /// </summary>
    private KvList<GUIElement, Vector3> dragPosis;
    /// <summary>
    /// 将上一次移动的距离清零之后，移动的距离
    /// </summary>
    private float dragVal;
    /// <summary>
    /// 到目前为止，移动的距离，以判断界限
    /// </summary>
    private float currDragVal;
    /// <summary>
    /// 当前锁定的时间（用来进行移动动画的准备）
    /// </summary>
    private float dragTime;
    /// <summary>
    /// 是否正在拖拽
    /// </summary>
    private bool isDrag;
    /// <summary>
    /// 最大滑动值
    /// </summary>
    private float maxDragVal;
    /// <summary>
    /// 拖拽速度
    /// </summary>
    private float dragSpeed;

    // 自身单例
    private static IconDataViewUI _i;

    /// <summary>
    /// Resource sizes for the frame images; h is combined with x positions and v with y positions
    /// throughout the layout.
    /// </summary>
    ResInfo bgBtmInfo;
    ResInfo bgMidInfo;
    ResInfo bgTopInfo;
    ResInfo btnCloseInfo;
    ResInfo btnCloseInfo2;
    /// <summary>
    /// Elements that StartDrag shifts along with bgMid and txtMsg; the item lists are rebuilt by
    /// every ResetTaskPos, and GC clears all three.
    /// </summary>
    List<GUITexture> itemTextureList;
    List<GUIText> itemTextList;
    List<GUIText> awardTextList;

    /// <summary>
    /// The "sence" key must be ICON_DATA_VIEW_UI, because Start reads its parameters from that key;
    /// paramVals[0] is cast to IconData on either path.
    /// </summary>
    public static void OpenUI(string sence, params object[] paramVals)
    {
        if (i != null)
        {
            i.IsAct = true;
            i.ShowUI((IconData)paramVals[0]);
        }
        else
        {
            LoadLevel(sence);
            pVals[sence] = paramVals;
        }
    }

    public static void Unact()
    {
        if (i == null) return;
        i.IsAct = false;
    }

    /// <summary>
    /// The setter always cancels any running ease, and on show it zeroes the drag counters so a new
    /// scroll starts from rest.
    /// </summary>
    public bool IsAct
    {
        get { return isAct; }
        set
        {
            isAct = value;
            SetVisible(isAct);
            isDrag = false;
            if (isAct)
            {
                dragSpeed = 0;
                currDragVal = 0;
                dragVal = 0;
            }
            else
            {

            }
        }
    }

    public static IconDataViewUI i
    {
        get { return _i; }
    }

    /// <summary>
    /// Re-parents under the Global root and registers the singleton, so a later OpenUI reuses this
    /// instance instead of loading the scene again.
    /// </summary>
    public void Awake()
    {
        // 把自己挂在root上
        transform.parent = Global.i.transform;

        _i = this;
    }

    public void Start()
    {
        string bgBtm = "Scene/SettleUI/Res/find-out_03";
        bgBtmInfo = ResInfoMgr.i.GetPic(bgBtm);
        string bgMid = "Scene/SettleUI/Res/projects_p04";
        bgMidInfo = ResInfoMgr.i.GetPic(bgMid);
        string bgTopTask = "Scene/SettleUI/Res/projects_p01";
        bgTopInfo = ResInfoMgr.i.GetPic(bgTopTask);
        string btnClose = "Lang/Close";
        btnCloseInfo = ResInfoMgr.i.GetPic(btnClose);
        string guiBtnClose2 = "Scene/ShopRes/Shop/Close";
        btnCloseInfo2 = ResInfoMgr.i.GetPic(guiBtnClose2);
        initX = 200;

        Tool.InitGuiTt(this.bgBtm, initX, 0, bgBtm);
        // Centres bgMid horizontally under the top bar, with x = initX + top width/2 - mid
        // width/2, and sits it on top of the bottom bar.
        Tool.InitGuiTt(this.bgMid, initX + bgTopInfo.h / 2 - bgMidInfo.h / 2, bgBtmInfo.v, bgMid);
        Tool.InitGuiTt(this.bgMid2, initX, bgBtmInfo.v - 3, "Scene/SettleUI/Res/projects_p03");
        Tool.InitGuiTt(this.bgTopTask, initX, 640f - bgTopInfo.v, bgTopTask);
        // Fills the gap between the bars: the height is 640 - top.v - btm.v plus 6, which together
        // with the -3 y offset above overlaps each bar by 3 units.
        Tool.GuiTtV(this.bgMid2, 640f - bgTopInfo.v - bgBtmInfo.v + 6);
        Tool.InitGuiTt(this.btnClose, initX + 205, 50, btnClose);

        m_btnCloseText = GameUtils.GetGUITextBtnMat(this.transform, "m_btnCloseText", TextAnchor.MiddleCenter, initX + 205 + btnCloseInfo.h / 2, 50 + btnCloseInfo.v / 2,
                LocalLang.UITxtConst.BTNCLOSE);
        this.guiBtnClose2 = Tool.BldGuiTt(this.btnClose2, initX + bgTopInfo.h - btnCloseInfo2.h - 20, 640f - btnCloseInfo2.v - 13, this, guiBtnClose2);
        midV = this.bgMid.pixelInset.height;
        txtTitle = FontTool.GetGUITextTC(this, initX + bgTopInfo.h / 2, 605);
        txtMsg = FontTool.GetGUITextTC(dragParent, initX + bgTopInfo.h / 2, bgBtmInfo.v + 10);
        // Scrolling content gets base 7000 and the fixed frame, title and buttons get 7100; reward
        // and item elements added later use 7010.
        Tool.DepthComp(7000, this.bgMid2, this.bgMid, txtMsg);
        Tool.DepthComp(7100, this.bgBtm, this.bgTopTask, this.btnClose, m_btnCloseText, txtTitle, this.guiBtnClose2);
        // The lists and dragPosis must exist before ShowUI runs below, and the stored parameters
        // are read before RemoveData discards them.
        itemTextureList = new List<GUITexture>();
        itemTextList = new List<GUIText>();
        awardTextList = new List<GUIText>();
        dragPosis = new KvList<GUIElement, Vector3>();
        this.IsAct = true;
        this.ShowUI((IconData)BaseUI.pVals[ICON_DATA_VIEW_UI][0]);
        RemoveData(ICON_DATA_VIEW_UI);
    }

    public void Update()
    {
        // Each frame while isDrag is set advances the eased scroll by one step.
        if (isDrag)
        {
            StartDrag();
        }
    }

    /// <summary>
    /// 停止拖动
    /// </summary>
    void StopDrag()
    {
        // Subtracting the leftover dragVal (under 1 unit) keeps currDragVal equal to the distance
        // actually applied to the elements.
        isDrag = false;
        dragSpeed = 0;
        currDragVal -= dragVal;
        dragVal = 0;
    }

    /// <summary>
    /// 开始拖动
    /// </summary>
    void StartDrag()
    {
        // A remainder below 1 unit ends the ease, so SmoothDamp does not keep producing
        // ever-smaller steps.
        if (Mathf.Abs(dragVal) < 1.0f)
        {
            StopDrag();
            return;
        }
        // Eases from 0 toward the remaining distance over dragTime (0.1 s while the finger moves,
        // 0.2 s for the release bounce); dragSpeed carries the velocity between frames.
        float deltaV = Mathf.SmoothDamp(0.0f, dragVal, ref dragSpeed, dragTime);

        Tool.GuiEDeltaV(bgMid, deltaV);
        Tool.GuiEDeltaV(txtMsg, deltaV);

        foreach (GUITexture guiT in itemTextureList)
        {
            Tool.GuiEDeltaV(guiT, deltaV);
        }

        foreach (GUIText guiT in itemTextList)
        {
            Tool.GuiEDeltaV(guiT, deltaV);
        }

        foreach (GUIText guiT in awardTextList)
        {
            Tool.GuiEDeltaV(guiT, deltaV);
        }

        // Only the applied step is removed, so dragVal always holds the distance still left to
        // move.
        dragVal -= deltaV;
    }

    public void ShowUI(IconData iconData)
    {
        // Only task icons get a layout; achievement and any other types leave the panel unchanged.
        switch (iconData.Type)
        {
            case IconData.ICON_TP_TASK:
                this.ResetTaskPos(iconData);
                break;
            case IconData.ICON_TP_ACH:
                break;
            default:
                break;
        }
    }


    void ShowAchieve(IconData iconData)
    {

    }

    /// <summary>
    /// 重置位置等
    /// </summary>
    void ResetTaskPos(IconData iconData)
    {
        // The cast assumes a task icon; if the task is unknown the method returns early and the
        // previous contents stay.
        TaskIcon info = (TaskIcon)iconData;
        TaskProp taskProp = TaskManager.GetTask(info.TaskId);
        if (taskProp == null) return;
        string content = null;
        if (taskProp.Id == "10008") //相关度主界面：连续聊天6天 --> 连续聊天%1天
        {
            // The day count is the achievement value for target "11" plus TargetDict[6].val,
            // capped at 6; for example 4 + 3 = 7 is shown as 6. Other tasks get the player's name
            // as their parameter.
            int days = DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11") + taskProp.TargetDict[6].val;
            if (days > 6)
                days = 6;
            content = TaskManager.GetTaskContent(info.TaskId, new string[] { days.ToString() });
        }
        else
            content = TaskManager.GetTaskContent(info.TaskId, new string[] { DataFactory.MyGameData.Name });
        // Wrapping at 32 sets the line count, which drives every height below: 3 lines with gap 28
        // give len2 = 84, so bgMid's edge sits at taskTopV - 84.
        string[] ss = Tool.BreakLines(content, 32);
        string t = Tool.Concat(ss);
        txtMsg.text = t;
        txtTitle.text = taskProp.name;
        // 重置大小
        int len = ss.Length;
        float gap = 28.0f;
        float len2 = gap * len;
        float taskTopV = 640f - bgTopInfo.v;
        Tool.GuiEV(bgMid, taskTopV - len2);
        Tool.GuiTtPxV(bgMid, gap * midV * len);
        // 位置对齐
        Tool.GuiEV(txtMsg, taskTopV);
        // 显示
        SetVisible(true);
        // 增加奖励信息
        float rowY = taskTopV - len2;
        float awardLen = 0;
        int awardNo = 0;
        // The header text is created once and reused; GC nulls it, so it is recreated after the
        // panel closes.
        if (awradText == null)
        {
            awradText = FontTool.GetGUITextTC(dragParent);
            awardTextList.Add(awradText);
        }
        Tool.GuiEHV(awradText, initX + bgTopInfo.h / 2, rowY);
        awradText.text = LocalLang.CommConst.STR_TASK_REWARD;
        Tool.DepthComp(7010, awradText);

        // Rewards fill two columns in order: an even awardNo goes at width/4 and an odd one at
        // 3·width/4, on row floor(awardNo/2)+1 below rowY. With all three rewards, RMB is left of
        // row 1, money right of row 1 and exp left of row 2.
        if (taskProp.RMB > 0)
        {
            if (rmbText == null)
            {
                rmbText = FontTool.GetGUITextTC(dragParent, initX + bgTopInfo.h / 4 * ((awardNo % 2) == 1 ? 3 : 1), rowY - gap * (Mathf.Floor(awardNo / 2) + 1.0f));
                awardTextList.Add(rmbText);
            }
            Tool.DepthComp(7010, rmbText);
            Tool.GuiEHV(rmbText, initX + bgTopInfo.h / 4 * ((awardNo % 2) == 1 ? 3 : 1), rowY - gap * (Mathf.Floor(awardNo / 2) + 1.0f));
            rmbText.text = LocalLang.CommConst.STR_BONE + "：" + taskProp.RMB;
            awardNo++;
        }
        else if (rmbText != null) Tool.ActComp(false, rmbText);

        if (taskProp.money > 0)
        {
            if (moneyText == null)
            {
                moneyText = FontTool.GetGUITextTC(dragParent, initX + bgTopInfo.h / 4 * ((awardNo % 2) == 1 ? 3 : 1), rowY - gap * (Mathf.Floor(awardNo / 2) + 1.0f));
                awardTextList.Add(moneyText);
            }
            Tool.DepthComp(7010, moneyText);
            Tool.GuiEHV(moneyText, initX + bgTopInfo.h / 4 * ((awardNo % 2) == 1 ? 3 : 1), rowY - gap * (Mathf.Floor(awardNo / 2) + 1.0f));
            moneyText.text = LocalLang.CommConst.STR_MONEY + "：" + taskProp.money;
            awardNo++;
        }
        else if (moneyText != null) Tool.ActComp(false, moneyText);

        if (taskProp.exp > 0)
        {
            if (expText == null)
            {
                expText = FontTool.GetGUITextTC(dragParent, initX + bgTopInfo.h / 4 * ((awardNo % 2) == 1 ? 3 : 1), rowY - gap * (Mathf.Floor(awardNo / 2) + 1.0f));
                awardTextList.Add(expText);
            }
            Tool.DepthComp(7010, expText);
            Tool.GuiEHV(expText, initX + bgTopInfo.h / 4 * ((awardNo % 2) == 1 ? 3 : 1), rowY - gap * (Mathf.Floor(awardNo / 2) + 1.0f));
            expText.text = LocalLang.CommConst.STR_EXP + "：" + taskProp.exp;
            awardNo++;
        }
        else if (expText != null) Tool.ActComp(false, expText);

        // Height of the reward block including its header row; three rewards give 28 × (ceil(1.5)
        // + 1) = 84.
        awardLen = gap * (Mathf.Ceil(awardNo / 2f) + 1.0f);

        // 增加图片
        int itemLen = 0;
        // Stays 148 when there are no items, and is 128 once any item exists; maxDragVal uses this
        // value.
        float itemTextLen = 148;
        string[] items = null;
        if (!CommonUtils.IsEmpty(taskProp.item))
        {
            items = taskProp.item.Split(',');
            itemLen = items.Count();
        }
        float itemTextV = taskTopV - len2 - awardLen;
        // Old item icons and labels are destroyed before the new ones are built, so reopening does
        // not stack elements.
        Tool.Destroy(itemTextList, itemTextureList);
        if (itemLen > 0)
        {
            int itemNo = 0;
            foreach (string itemTxt in items)
            {
                itemTextLen = 128;
                // Icons step 128 across and labels step 148, centred half a step in: item 0 has
                // its icon at initX+70 and its label at initX+124, item 1 at initX+198 and
                // initX+272.
                GUITexture itemIcon = Store.i.GetIcon(itemTxt, initX + 70 + itemTextLen * itemNo, itemTextV - itemTextLen, dragParent);
                itemTextureList.Add(itemIcon);
                GUIText itemInfo = FontTool.GetGUITextTC(dragParent, initX + 50 + (itemTextLen + 20) * (itemNo + 0.5f), itemTextV - itemTextLen, ItemMgr.i[itemTxt].name);
                itemTextList.Add(itemInfo);
                itemNo++;
                Tool.DepthComp(7010, itemIcon, itemInfo);
            }
        }
        // The scroll range is the content height from taskTopV down to the bottom of the items,
        // minus the visible gap between the bars, plus one gap; content that fits gives 0.
        maxDragVal = taskTopV - (itemTextV - itemTextLen) - (640f - bgTopInfo.v - bgBtmInfo.v) + gap;
        if (maxDragVal < 0)
            maxDragVal = 0;
    }

    /// <summary>
    /// 重置按钮位置，以便文本出现后不遮挡
    /// </summary>
    void ResetPos(int len)
    {
        float gap = 40;
        float initY = Cons.hGameV;
        float deltaV = gap * bgMidInfo.v * len / 2;
        Tool.GuiEV(bgMid, initY - deltaV / 2);
        float taskTopV = initY - bgBtmInfo.v - deltaV / 2;
        Tool.GuiEV(bgBtm, taskTopV);
        Tool.GuiEV(bgTopTask, initY + deltaV / 2);
        Tool.GuiEV(txtMsg, initY + deltaV / 2);
        Tool.GuiEV(btnClose, initY + deltaV / 2 + bgTopInfo.v - btnCloseInfo.v);
        Tool.GuiEV(m_btnCloseText, initY + deltaV / 2 + bgTopInfo.v - btnCloseInfo.v + btnCloseTt.height / 2);
        Tool.GuiTtPxV(bgMid, gap * midV * len / 2);
        SetVisible(true);
    }

    void SetVisible(bool visible)
    {
        // Only the components are hidden; reactivating the GameObject keeps it active while
        // hidden.
        Tool.ActComp(visible, this);
        if (visible)
        {

        }
        else
        {
            // 不刷新
            this.gameObject.active = true;
        }
    }

    /// <summary>
    /// 每个OnLongPress事件，会在内部至少对MouseDown/MouseUp/MouseMove中一个
    /// </summary>
    /// <param name="guiE"></param>
    /// <param name="posi"></param>
    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        // Close buttons swap to their pressed textures; a press on a dragParent child records its
        // start position, which MouseMove and MouseUp look up by element.
        if (guiE == btnClose || guiE == m_btnCloseText)
        {
            btnClose.texture = btnCloseOnTt;
        }
        else if (guiE == guiBtnClose2)
        {
            guiBtnClose2.texture = btnCloseDown2;
        }
        else if (guiE.transform.parent == dragParent)
        {
            dragPosis.Add(guiE, posi);
        }
    }

    public override void MouseMove(GUIElement guiE, Vector3 posi)
    {
        if (guiE.transform.parent == dragParent)
        {
            // Tool.UnPxV turns the pixel delta into layout units. Allowing 168 units of overshoot
            // past either end lets the content be pulled beyond its range while the finger is
            // down.
            float deltaV = Tool.UnPxV(posi.y - dragPosis[guiE].y);
            dragVal += deltaV;
            currDragVal += deltaV;
            ValidDragVal(168);
            dragTime = 0.1f;
            isDrag = true;
            dragPosis[guiE] = posi;
        }
    }

    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (guiE == btnClose || guiE == guiBtnClose2 || guiE == m_btnCloseText)
        {
            // GC runs before hiding, so the next ShowUI starts with a fresh dragParent and empty
            // element lists.
            if (guiE == btnClose || guiE == m_btnCloseText) btnClose.texture = btnCloseTt;
            else guiBtnClose2.texture = btnClose2;
            GC();
            IsAct = false;
        }
        else if (guiE.transform.parent == dragParent)
        {
            // A final movement is applied first, then the entry is removed. ValidDragVal(0) snaps
            // back any overshoot, and if it does, a 0.2 s ease plays the bounce.
            if (posi != dragPosis[guiE])
            {
                MouseMove(guiE, posi);
            }
            dragPosis.Del(guiE);
            if (ValidDragVal(0))
            {
                dragTime = 0.2f;
                isDrag = true;
            }
        }
    }

    /// <summary>
    /// 校验是否在最大进度和0之间，若已经超出，则将多于百分比返回给 dragVal
    /// </summary>
    /// <returns></returns>
    bool ValidDragVal(int delta)
    {
        // With maxDragVal 100 and currDragVal 150, delta 0 gives dragVal -= 50 and currDragVal =
        // 100; with currDragVal -20, dragVal += 20. The true result tells the caller that a
        // correction was queued.
        float min = 0 - delta;
        float max = maxDragVal + delta;
        if (currDragVal < min)
        {
            dragVal += min - currDragVal;
            currDragVal = min;
            return true;
        }

        if (currDragVal > max)
        {
            dragVal -= currDragVal - max;
            currDragVal = max;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 能够杀死的
    /// </summary>
    public void GC()
    {
        // txtMsg, bgMid and bgMid2 are moved off dragParent so they survive its destruction, then
        // moved onto the new one. Everything else under it is destroyed, so the lists are cleared
        // and the reward texts nulled.
        txtMsg.transform.parent = transform;
        bgMid.transform.parent = transform;
        bgMid2.transform.parent = transform;
        Tool.Destroy(dragParent);
        dragParent = new GameObject().transform;
        dragParent.name = "dragParent";
        dragParent.parent = transform;
        txtMsg.transform.parent = dragParent;
        bgMid.transform.parent = dragParent;
        bgMid2.transform.parent = dragParent;
        itemTextureList.Clear();
        itemTextList.Clear();
        awardTextList.Clear();
        if (awradText != null) awradText = null;
        if (rmbText != null) rmbText = null;
        if (moneyText != null) moneyText = null;
        if (expText != null) expText = null;
    }
}


/// <summary>
/// Singleton layer whose taps open IconDataViewUI for the touched icon.
/// </summary>
public class IconViewMng : BaseUI
{

    private static IconViewMng _i;

    /// <summary>
    /// 是否激活
    /// </summary>
    private bool isAct;

    public static IconViewMng i
    {
        get { return _i; }
    }

    public static void OpenUI(string sence, params object[] paramVals)
    {
        // Only an active instance blocks the call; an inactive one still has the scene loaded
        // again.
        if (i != null && i.IsAct)
        {
            return;
        }
        LoadLevel(sence);
        pVals[sence] = paramVals;
    }

    /// <summary>
    /// Each of these handlers only deactivates the layer.
    /// </summary>
    public void OnSport()
    {
        IsAct = false;
    }

    public void OnPark()
    {
        IsAct = false;
    }

    public void OnRoom()
    {
        IsAct = false;
    }
    public void OnYard()
    {
        IsAct = false;
    }

    public bool IsAct
    {
        get { return isAct; }
        set
        {
            // Activating calls IconManager.Fresh(300f); deactivating hides the components but
            // leaves the GameObject active.
            isAct = value;
            if (isAct)
            {
                IconManager.Fresh(300f);
            }
            else
            {
                Tool.ActComp(false, this);
                this.gameObject.active = true;            // 不刷新
            }
        }
    }

    /// <summary>
    /// The layer starts inactive, and the stored ICON_VIEW_TIER parameters are discarded without
    /// being read.
    /// </summary>
    public void Awake()
    {
        transform.parent = Global.i.transform;
        _i = this;
        IconManager.FreshParent();
        IsAct = false;

        RemoveData(ICON_VIEW_TIER);
    }

    /// <summary>
    /// 每个DoubleClick事件，会在内部至少对MouseDown/MouseUp/MouseMove中一个
    /// </summary>
    /// <param name="guiE"></param>
    /// <param name="posi"></param>
    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        // Elements without icon data are ignored; otherwise the data goes first in paramVals,
        // where IconDataViewUI casts it to IconData.
        IconData iconData = IconManager.GetIconData(guiE);
        if (iconData == null) return;
        IconDataViewUI.OpenUI(BaseUI.ICON_DATA_VIEW_UI, iconData);
    }
}
