/*
 * Shows award messages one at a time in a single popup, keeping the rest in a first-in, first-out
 * queue. AlertShare sets the middle button's text and adds a message to the queue. A message is
 * shown at once only when the popup is hidden. OnClickMid and OnClose hide the popup, run the
 * shown message's callback and then call Next, which shows the next queued message. The queue is
 * created in Start, so messages can only be added after Start has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AwardTip : MonoBehaviour
{
    /// <summary>
    /// Line-length value passed to Tool.BreakLine when wrapping the message content.
    /// </summary>
    private const int WORD_NUM_PER_LINE = 24;

    /// <summary>
    /// Set in Awake, so it points to the most recently woken instance.
    /// </summary>
    public static AwardTip _i;

    public TextMesh txt_title;//标题
    public TextMesh txt_content;//内容
    public TextMesh txt_btnMid;//创意弹出按钮的文字
    public Material mat;
    public UITexture pic;

    private List<MsgAward> msgList;
    /// <summary>
    /// The message on screen; its callbacks run when the popup is confirmed or closed.
    /// </summary>
    private MsgAward nowMsgData;

    private bool isAct;

    public bool IsAct
    {
        get { return isAct; }
        set
        {
            // Repeated values are ignored, so OnShow runs only when visibility actually changes.
            if (value == isAct)
                return;
            isAct = value;
            OnShow(isAct);
        }
    }

    public static AwardTip i
    {
        get { return _i; }
    }

    private void OnShow(bool isAct)
    {
        NGUITools.SetActive(this.gameObject, isAct);
    }

    private void Awake()
    {
        _i = this;
    }

    public void AlertShare(bool isShare, MsgAward msgAward)
    {
        // The share label is used only when the caller asks for it and the platform allows
        // sharing; otherwise the button shows OK.
        if (isShare && SwithPlat.IsShare())
        {
            txt_btnMid.text = LocalLang.UITxtConst.BTNSHARE;
        }
        else
        {
            txt_btnMid.text = LocalLang.UITxtConst.BTNOK;
        }
        PushMsgData(msgAward);
    }

    private void AlertMsg(MsgAward msgAward)
    {
        if (msgAward == null)
            return;

        string content = msgAward.GetMsgContent();

        txt_content.text = Tool.BreakLine(content, WORD_NUM_PER_LINE);

        // The icon arrives through this callback, which puts the texture on pic's material.
        Store.i.GetIconTt(msgAward.itemId,
            delegate(string path, object obj, object param1)
            {
                pic.material.mainTexture = obj as Texture;
            }, null);

        IsAct = true;
    }

    private void PushMsgData(MsgAward msgData)
    {
        msgList.Add(msgData);
        // While a message is showing, new ones wait in the queue until a button handler calls
        // Next.
        if (!IsAct)
        {
            Next();
        }
    }

    private void Next()
    {
        // With an empty queue nothing happens, and the popup stays hidden after a button press.
        if (msgList.Count > 0)
        {
            // With the queue [A, B], A is removed and shown, and B waits for the next call.
            MsgAward msgData = msgList[0];
            nowMsgData = msgData;
            msgList.RemoveAt(0);
            AlertMsg(msgData);
        }
    }

    private void Start()
    {
        msgList = new List<MsgAward>();
        InitFont();
    }

    #region Function Button

    private void InitFont()
    {
        Tool.InitBtnTextMesh(txt_title, LocalLang.CommConst.STR_PROMPT);
        Tool.InitContentTextMesh(txt_content, null);
        Tool.InitBtnTextMesh(txt_btnMid, null);
    }

    private void OnClickMid()
    {
        if (nowMsgData != null && nowMsgData.OkFunc != null)
        {
            nowMsgData.OkFunc(nowMsgData.OkParam);
        }

        IsAct = false;
        Next();
    }

    private void OnClose()
    {
        IsAct = false;
        if (nowMsgData != null)
        {
            // closeFunc takes priority; CancelFunc runs only when no closeFunc is set, and neither
            // runs when no message is on screen.
            if(nowMsgData.closeFunc != null)
            {
                nowMsgData.closeFunc(nowMsgData.closeParam);
            }
            else if(nowMsgData.CancelFunc != null)
            {
                nowMsgData.CancelFunc(nowMsgData.cancelParam);
            }
        }
        Next();
    }
    
    private void Update()
    {

    }
    #endregion
}

/// <summary>
/// Data for one award popup: the achievement, the item and the message id, with OK, cancel and
/// close callbacks and their parameters.
/// </summary>
public class MsgAward
{
    public AchieveItem achieveItem;
    public string itemId;
    public string itemIndex;
    private string itemName;
    public string msgId;
    public string[] paramValues;

    public OkFunction OkFunc;
    public System.Object OkParam;

    public CancelFunction CancelFunc;
    public System.Object cancelParam;

    public CloseFunction closeFunc;
    public System.Object closeParam;

    public string ItemName
    {
        get
        {
            // The name is looked up in ItemMgr on first read and cached, so it needs itemId to be
            // set before then.
            if (itemName == null)
            {
                itemName = ItemMgr.i[itemId].name;
            }
            return itemName;

        }
    }
    public string GetMsgContent()
    {
        // The achievement name is the only message parameter, and it is null when achieveItem is
        // unset; paramValues is not used here.
        return MsgManager.GetMsgContent(msgId, new string[] { achieveItem == null ? null : achieveItem.Name });
    }

    public bool IsEmpty()
    {
        return itemId == null || itemId.Length == 0;
    }
}
