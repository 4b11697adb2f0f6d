/*
 * Queues alert and confirm dialogs and shows them one at a time on a single panel. Every Alert and
 * AlertShare overload ends in CacheData, which packs its arguments into a MsgData and hands it to
 * PushMsg. PushMsg appends the MsgData to msgList and calls Next only while no dialog is showing.
 * Next takes the head of the queue, picks button captions from alertType, gets title and text from
 * MsgManager or a fixed fallback table, and lays the panel out through AlertMsg, which sets IsAct
 * true. Each click handler runs the stored callback, clears IsAct and calls Next, so queued
 * messages show in arrival order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MsgConfirmUI : BaseUI
{
    /// <summary>
    /// Same value as the literal 28 that AlertMsg passes as the line width and uses as the per-line
    /// height.
    /// </summary>
    public const int COUNT_PER_LINE = 28;
    /// <summary>
    /// These values are stored in MsgData.alertType, and Next switches on the same numbers to
    /// choose button captions; Alert(bool, ...) uses 1 or 2 and AlertShare uses 3 or 4.
    /// </summary>
    public const int TYPE_ALERT = 1;
    public const int TYPE_CONFIRM = 2;
    public const int TYPE_SHARE_ALERT = 3;
    public const int TYPE_SHARE_CONFIRM = 4;
    public const int TYPE_EXPIRE_CONFIRM = 5;
    public const int TYPE_EXPIRE_ALERT = 6;
    public const int TYPE_BABY_CONFIRM = 7;
    public const int TYPE_VIP_CONFIRM = 8;
    public const int TYPE_VIP_NEXT = 9;
    public const int TYPE_VIP_NEXT_END = 10;
    public const int TYPE_VIP_PRE_END = 11;
    public const int TYPE_HOME_BACK = 12;
    public const int TYPE_BATTLE_CONFIRM = 13;
    /// <summary>
    /// PushMsg reads this flag to decide between showing a message now and only queueing it.
    /// </summary>
    private bool isAct;
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one reached through i.
    /// </summary>
    private static MsgConfirmUI _i;
    /// <summary>
    /// Pending messages, shown in first-in first-out order; created in Start, so pushes must come
    /// after Start has run.
    /// </summary>
    private List<MsgData> msgList;
    /// <summary>
    /// Holds the message whose callbacks the click handlers invoke; set at the end of Next, or
    /// directly by the public AlertMsg.
    /// </summary>
    private MsgData nowMsgData;
    public TextMesh txt_title;
    public TextMesh txt_content;
    public TextMesh txt_btnLeft;
    public TextMesh txt_btnMid;
    public TextMesh txt_btnRight;
    public GameObject gameO_btnLeft;
    public GameObject gameO_btnRight;
    public GameObject gameO_btnMid;
    public GameObject gameO_global;
    public Transform trans_top;
    public Transform trans_mid;
    public Transform trans_bom;
    public static MsgConfirmUI i
    {
      get
      {
        return MsgConfirmUI._i;
      }
    }

    /// <summary>
    /// Does nothing while an instance is already showing; otherwise loads the scene and stores
    /// paramVals in BaseUI.pVals under the scene name.
    /// </summary>
    public static void OpenUI(string sence, params object[] paramVals)
    {
      if ((UnityEngine.Object) MsgConfirmUI.i != (UnityEngine.Object) null && MsgConfirmUI.i.IsAct)
        return;
      BaseUI.LoadLevel(sence);
      BaseUI.pVals[sence] = paramVals;
    }

    public void Awake()
    {
      MsgConfirmUI._i = this;
    }

    public bool IsAct
    {
      get
      {
        return this.isAct;
      }
      // The equality check means SetVisible runs only when the value actually changes.
      set
      {
        if (this.isAct == value)
          return;
        this.isAct = value;
        this.SetVisible(this.isAct);
      }
    }

    private void SetVisible(bool visible)
    {
      if (visible)
        Tool.ActComp(true, (Component) this);
      else
        this._Unact();
    }

    /// <summary>
    /// The queue is created before the panel is hidden; isAct stays false, so the first PushMsg
    /// calls Next at once.
    /// </summary>
    public void Start()
    {
      this.msgList = new List<MsgData>();
      this.InitFont();
      this._Unact();
    }

    private void InitFont()
    {
      Tool.InitBtnTextMesh(this.txt_title, null);
      Tool.InitContentTextMesh(this.txt_content, null);
      Tool.InitBtnTextMesh(this.txt_btnLeft, null);
      Tool.InitBtnTextMesh(this.txt_btnMid, null);
      Tool.InitBtnTextMesh(this.txt_btnRight, null);
    }

    public void Alert(string msgId, params string[] paramValues)
    {
      this.Alert(false, (OkFunction) null, (CancelFunction) null, msgId, paramValues);
    }

    public void Alert(bool confirm, OkFunction okFunc, CancelFunction cancelFunc, string msgId, params string[] paramValues)
    {
      this.Alert(confirm, okFunc, (object) null, cancelFunc, (object) null, msgId, paramValues);
    }

    /// <summary>
    /// confirm selects both the alertType (2 or 1) and the two-button or one-button layout.
    /// </summary>
    public void Alert(bool confirm, OkFunction okFunc, object okParam, CancelFunction cancelFunc, object cancelParam, string msgId, params string[] paramValues)
    {
      this.CacheData(confirm ? 2 : 1, confirm, okFunc, okParam, cancelFunc, cancelParam, msgId, paramValues);
    }

    public void AlertShare(bool confirm, OkFunction okFunc, CancelFunction cancelFunc, string msgId, params string[] paramValues)
    {
      this.AlertShare(confirm, okFunc, (object) null, cancelFunc, (object) null, msgId, paramValues);
    }

    /// <summary>
    /// When SwithPlat.IsShare() returns false, this falls back to the plain Alert, so alertType
    /// becomes 1 or 2 and no share caption is set.
    /// </summary>
    public void AlertShare(bool confirm, OkFunction okFunc, object okParam, CancelFunction cancelFunc, object cancelParam, string msgId, params string[] paramValues)
    {
      if (!SwithPlat.IsShare())
      {
        this.Alert(confirm, okFunc, okParam, cancelFunc, cancelParam, msgId, paramValues);
      }
      else
      {
        this.CacheData(confirm ? 4 : 3, confirm, okFunc, okParam, cancelFunc, cancelParam, msgId, paramValues);
      }
    }

    /// <summary>
    /// The int-type overloads always pass confirm as true, so Next lays these out as two-button
    /// dialogs whatever the type.
    /// </summary>
    public void Alert(int type, OkFunction okFunc, object okParam, CancelFunction cancelFunc, object cancelParam, CloseFunction closeFunc, object closeParam, string msgId, params string[] paramVals)
    {
      this.CacheData(type, true, okFunc, okParam, cancelFunc, cancelParam, closeFunc, closeParam, msgId, paramVals);
    }

    public void Alert(int type, OkFunction okFunc, object okParam, CancelFunction cancelFunc, object cancelParam, string msgId, params string[] paramVals)
    {
      // Passing Tool.Void as the close callback makes onClose call it instead of falling back to
      // CancelFunc.
      this.Alert(type, okFunc, okParam, cancelFunc, cancelParam, new CloseFunction(Tool.Void), (object) null, msgId, paramVals);
    }

    public void Alert(int type, OkFunction okFunc, CancelFunction cancelFunc, string msgId, params string[] paramVals)
    {
      this.Alert(type, okFunc, (object) null, cancelFunc, (object) null, new CloseFunction(Tool.Void), (object) null, msgId, paramVals);
    }

    public void Alert(int type, OkFunction okFunc, CancelFunction cancelFunc, MsgData data)
    {
      this.Alert(type, okFunc, (object) null, cancelFunc, (object) null, new CloseFunction(Tool.Void), (object) null, data.MsgId, data.ParamValues);
    }

    public void Alert(int type, OkFunction okFunc, object okParam, CancelFunction cancelFunc, object cancelParam, MsgData data)
    {
      this.Alert(type, okFunc, okParam, cancelFunc, cancelParam, new CloseFunction(Tool.Void), (object) null, data.MsgId, data.ParamValues);
    }

    private void CacheData(int type, bool confirm, OkFunction okFunc, object okParam, CancelFunction cancelFunc, object cancelParam, string msgId, params string[] paramValues)
    {
      // A null closeFunc here makes onClose fall back to CancelFunc for messages queued through
      // this path.
      this.CacheData(type, confirm, okFunc, okParam, cancelFunc, cancelParam, (CloseFunction) null, (object) null, msgId, paramValues);
    }

    private void CacheData(int type, bool confirm, OkFunction okFunc, object okParam, CancelFunction cancelFunc, object cancelParam, CloseFunction closeFunc, object closeParam, string msgId, params string[] paramValues)
    {
      MsgData msgData = new MsgData();
      // Next treats only type 2 as a confirm, so every other value, 8 included, gives the single
      // middle-button layout.
      msgData.type = confirm ? 2 : 8;
      msgData.alertType = type;
      msgData.MsgId = msgId;
      msgData.SetParamValues(paramValues);
      msgData.OkFunc = okFunc;
      msgData.OkParam = okParam;
      msgData.CancelFunc = cancelFunc;
      msgData.cancelParam = cancelParam;
      msgData.closeFunc = closeFunc;
      msgData.closeParam = closeParam;
      this.PushMsg(msgData);
    }

    /// <summary>
    /// While a dialog is showing, the message only waits; a later click handler reaches it through
    /// Next.
    /// </summary>
    public void PushMsg(MsgData msgData)
    {
      this.msgList.Add(msgData);
      if (this.IsAct)
        return;
      this.Next();
    }

    public void AlertMsg(string title, string text)
    {
      this.AlertMsg(title, text, (MsgData) null);
    }

    /// <summary>
    /// Shows a one-button dialog immediately without queueing, replacing whatever the panel shows;
    /// a null msgData means clicks run no callback.
    /// </summary>
    public void AlertMsg(string title, string text, MsgData msgData)
    {
      this.nowMsgData = msgData;
      this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNOK;
      this.txt_btnRight.text = LocalLang.UITxtConst.BTNCANCEL;
      this.AlertMsg(title, text, false);
    }

    /// <summary>
    /// Escaped "\n" sequences become real line breaks before wrapping. Example: text that wraps to
    /// 3 lines gives a middle scale y of 28 * 3 = 84, the top at 84 / 2 - 3 = 39 and the bottom at
    /// -39.
    /// </summary>
    private void AlertMsg(string title, string text, bool confirm)
    {
      text = text.Replace("\\n", "\n");
      string[] array = Tool.BreakLines(text, 28);
      this.txt_content.text = Tool.Concat(array);
      Vector3 localScale = this.trans_mid.localScale;
      localScale.y = (float) (28 * array.Length);
      this.trans_mid.localScale = localScale;
      this.trans_mid.localPosition = Vector3.zero;
      this.txt_content.transform.localPosition = new Vector3(0.0f, 0.0f, -1f);
      this.trans_top.localPosition = new Vector3(0.0f, (float) ((double) localScale.y / 2.0 - (double) array.Length), 0.0f);
      this.trans_bom.localPosition = new Vector3(0.0f, (float) (-(double) localScale.y / 2.0 + (double) array.Length), 0.0f);
      this.txt_title.text = title;
      this.IsAct = true;
      // A confirm hides the middle button and keeps left (OK) and right (Cancel); otherwise left
      // and right are hidden and only the middle button remains.
      if (confirm)
      {
        NGUITools.SetActive(this.gameO_btnMid, false);
      }
      else
      {
        NGUITools.SetActive(this.gameO_btnLeft, false);
        NGUITools.SetActive(this.gameO_btnRight, false);
      }
    }

    /// <summary>
    /// prepareFunction is not set by CacheData, so it runs only when a caller filled it into a
    /// MsgData passed to PushMsg or AlertMsg.
    /// </summary>
    private void onClickMid()
    {
      if (this.nowMsgData != null && this.nowMsgData.prepareFunction != null)
        this.nowMsgData.prepareFunction(this.nowMsgData.prepareParam);
      // The callback runs while IsAct is still true, so a message it pushes is only queued, and
      // the Next call below then shows it.
      this.IsAct = false;
      this.RemoveEvent();
      this.Next();
    }

    private void onClickLeft()
    {
      // For this one task id during the guide, the guide is advanced and the shop and guide
      // overlay are closed before the OK callback runs.
      if (TaskManager.currentTaskId == "10009" && TaskManager.IsOnGuide)
      {
        TaskManager.OptFunc(34);
        CatShopUI.Unact();
        if ((UnityEngine.Object) TaskGuidUi.i != (UnityEngine.Object) null)
          TaskGuidUi.i.transform.gameObject.SetActiveRecursively(false);
      }
      if (this.nowMsgData != null && this.nowMsgData.OkFunc != null)
        this.nowMsgData.OkFunc(this.nowMsgData.OkParam);
      this.IsAct = false;
      this.RemoveEvent();
      this.Next();
    }

    private void onClickRight()
    {
      if (this.nowMsgData != null && this.nowMsgData.CancelFunc != null)
        this.nowMsgData.CancelFunc(this.nowMsgData.cancelParam);
      this.IsAct = false;
      this.RemoveEvent();
      this.Next();
    }

    /// <summary>
    /// closeFunc is preferred over CancelFunc. Unlike the click handlers, IsAct is cleared before
    /// the callback runs.
    /// </summary>
    private void onClose()
    {
      this.IsAct = false;
      if (this.nowMsgData != null)
      {
        if (this.nowMsgData.closeFunc != null)
          this.nowMsgData.closeFunc(this.nowMsgData.closeParam);
        else if (this.nowMsgData.CancelFunc != null)
          this.nowMsgData.CancelFunc(this.nowMsgData.cancelParam);
      }
      this.RemoveEvent();
      this.Next();
    }

    public void RemoveEvent()
    {
    }

    /// <summary>
    /// Returns false on an empty queue and leaves the panel hidden. Captions are reset to OK/Cancel
    /// first, so captions from the previous message don't carry over.
    /// </summary>
    private bool Next()
    {
      if (this.msgList.Count <= 0)
        return false;
      MsgData msgData = this.msgList[0];
      this.msgList.RemoveAt(0);
      bool confirm = false;
      switch (msgData.type)
      {
        case 2:
          confirm = true;
          break;
      }
      this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNOK;
      this.txt_btnRight.text = LocalLang.UITxtConst.BTNCANCEL;
      MsgProp msgProp = MsgManager.GetMsgProp(msgData.MsgId);
      // With no MsgManager entry, a fixed id table supplies title and text; an id outside the
      // table shows nothing, and IsAct stays false, so the next PushMsg calls Next again.
      if (msgProp == null)
      {
        switch (msgData.MsgId)
        {
          case "10500":
            this.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NetConst.CONNECT_TIMEOUT, confirm);
            break;
          case "11500":
            this.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NetConst.LOGIN_AGAIN, confirm);
            break;
          case "10033":
            this.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NetConst.LOGIN_OTHER, confirm);
            break;
          case "10038":
            this.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NetConst.LOGIN_LONG_TIME, confirm);
            break;
          case "11001":
            // This id and the next two read ParamValues[0], so they need at least one parameter.
            this.AlertMsg(LocalLang.CommConst.STR_VER_TITLE, msgData.ParamValues[0] + LocalLang.CommConst.STR_VER_UPDATE_MUST, confirm);
            break;
          case "11002":
            this.AlertMsg(LocalLang.CommConst.STR_VER_TITLE, msgData.ParamValues[0] + LocalLang.CommConst.STR_VER_UPDATE, confirm);
            break;
          case "10052":
            this.AlertMsg(LocalLang.CommConst.STR_EXIT_TITLE, LocalLang.CommConst.STR_EXIT_MSG, confirm);
            break;
          case "11003":
            string stopMsg = msgData.ParamValues[0];
            this.AlertMsg(LocalLang.CommConst.STR_STOP_SERVER_TITLE, stopMsg, confirm);
            break;
          case "10154":
            this.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NetConst.JUZI_TY, confirm);
            break;
        }
      }
      else
      {
        // alertType only overrides captions; types 1 and 2 keep OK/Cancel, and type 12 changes
        // just the right caption.
        switch (msgData.alertType)
        {
          case 3:
          case 4:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNSHARE;
            break;
          case 5:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNHUISHOU;
            this.txt_btnRight.text = LocalLang.UITxtConst.BTNPREPAIR;
            break;
          case 6:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNHUISHOU;
            break;
          case 7:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNACCEPT;
            this.txt_btnRight.text = LocalLang.UITxtConst.BTNREFUSE;
            break;
          case 8:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNBECOMEVIP;
            break;
          case 9:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNNEXTLEVEL;
            this.txt_btnRight.text = LocalLang.UITxtConst.BTNPRELEVEL;
            break;
          case 10:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNCANCEL;
            this.txt_btnRight.text = LocalLang.UITxtConst.BTNPRELEVEL;
            break;
          case 11:
            this.txt_btnLeft.text = this.txt_btnMid.text = LocalLang.UITxtConst.BTNNEXTLEVEL;
            break;
          case 12:
            this.txt_btnRight.text = LocalLang.UITxtConst.BTNGOHOME;
            break;
          case 13:
            this.txt_btnRight.text = LocalLang.UITxtConst.BATTLE_PREPARE;
            NGUITools.SetActive(this.gameO_btnLeft, true);
            NGUITools.SetActive(this.gameO_btnRight, true);
            break;
        }
        // Type 13 forces the two-button layout whatever msgData.type says, and re-enables the left
        // and right buttons before the layout step.
        if (msgData.alertType == 13)
        {
          this.txt_btnRight.text = LocalLang.UITxtConst.BATTLE_PREPARE;
          NGUITools.SetActive(this.gameO_btnLeft, true);
          NGUITools.SetActive(this.gameO_btnRight, true);
          this.AlertMsg(msgProp.Title, msgProp.GetMsgContent(msgData.ParamValues), true);
        }
        else
          this.AlertMsg(msgProp.Title, msgProp.GetMsgContent(msgData.ParamValues), confirm);
      }
      this.nowMsgData = msgData;
      return true;
    }

    /// <summary>
    /// Reuses an existing UIButtonMessage or adds one, then routes the item's click to gameO_global
    /// under the given function name.
    /// </summary>
    private void addButtonMessage(GameObject item, string funName)
    {
      UIButtonMessage uiButtonMessage = item.GetComponent<UIButtonMessage>();
      if ((UnityEngine.Object) uiButtonMessage == (UnityEngine.Object) null)
        uiButtonMessage = item.AddComponent<UIButtonMessage>();
      uiButtonMessage.target = this.gameO_global;
      uiButtonMessage.functionName = funName;
    }

    /// <summary>
    /// Called from Start and whenever IsAct turns false. After Tool.NGUIActive is asked to turn the
    /// panel off, the root's own active flag is set back to true.
    /// </summary>
    private void _Unact()
    {
      Tool.NGUIActive(false, new GameObject[] { this.gameObject });
      this.gameObject.active = true;
    }
  }
