/*
 * A Unity singleton dialog that shows a title, wrapped body text and either one button or an
 * OK/Cancel pair, and runs the matching callback when a button is clicked. Queued messages go into
 * a static list; ShowUI takes the oldest one only while the dialog is hidden. It then shows that
 * message with the one-button or two-button layout, chosen by its type. The click handlers hide
 * the dialog, call the stored callback with its parameter, then call ShowUI again, so queued
 * messages appear one after another. Overloads that take literal strings skip the queue and clear
 * nowProp, so clicks on those dialogs run no callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipDlg : MonoBehaviour
{
    /// <summary>
    /// Characters per wrapped line for both Alert_Msg layouts; Alert_Msg_Scale_Width wraps at 38
    /// instead.
    /// </summary>
    public const int COUNT_PER_LINE = 34; //一行显示字符数

    /// <summary>
    /// Type codes checked by ShowUI's switch; a queued message with any other type is dequeued but
    /// nothing is displayed.
    /// </summary>
    public const int TYPE_ALERT = 1;
    public const int TYPE_CONFIRM = 2;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened instance.
    /// </summary>
    private static TipDlg _i;
    public static TipDlg i { get { return _i; } }

    #region 组件
    public TextMesh m_title;
    public TextMesh m_content;
    public Transform m_top;
    public Transform m_center;
    public Transform m_bottom;

    public GameObject m_okBtn;
    public TextMesh m_txtOKBtn;

    public GameObject m_cancalBtn;
    public TextMesh m_txtCancelBtn;

    public GameObject m_btn;
    public TextMesh m_txtBtn;

    /// <summary>
    /// The heights of these two sprites are subtracted from 640 to cap the body height in
    /// Alert_Msg_Scale_Width.
    /// </summary>
    public UISprite m_btmSprite;
    public UISprite m_topSprite;

    #endregion

    /// <summary>
    /// The message whose callbacks the click handlers fire; ShowUI sets it, and the direct-string
    /// overloads set it to null.
    /// </summary>
    private MsgProp nowProp;

    /// <summary>
    /// Static FIFO queue shared by all instances; entries wait here while a dialog is visible.
    /// </summary>
    private static List<MsgProp> msgList = new List<MsgProp>();

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        // InitFont reads Global.i, so Global must be initialised before this Start runs; the
        // dialog is then hidden until an Alert method activates it.
        this.InitFont();
        NGUITools.SetActive(gameObject, false);
    }

    void InitFont()
    {
        m_title.font = Global.i.btnFont;
        m_title.renderer.material = Global.i.btnMat;

        m_content.font = Global.i.nFont;
        m_content.renderer.material = Global.i.nFontMat;

        m_txtBtn.font = Global.i.btnFont;
        m_txtBtn.renderer.material = Global.i.btnMat;

        m_txtCancelBtn.font = Global.i.btnFont;
        m_txtCancelBtn.renderer.material = Global.i.btnMat;

        m_txtOKBtn.font = Global.i.btnFont;
        m_txtOKBtn.renderer.material = Global.i.btnMat;
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    /// <param name="type"></param>
    /// <param name="title"></param>
    /// <param name="content"></param>
    /// <param name="strOK"></param>
    /// <param name="strCancel"></param>
    /// <param name="okCall"></param>
    /// <param name="okParam">param传递参数，一个参数用这个，多个参数，请用param</param>
    /// <param name="cancelCall"></param>
    /// <param name="cancelParam"></param>
    public void AlertMsg(int type, string title, string content, string strOK, string strCancel, 
        BtnClickCall okCall, object okParam, BtnClickCall cancelCall = null, object cancelParam = null)
    {
        Debug.Log("[TipDlg.AlertMsg]");

        // Builds a queued message from literal texts and stores the button labels, so ShowUI can
        // pass them on to the layout.
        MsgProp prop = new MsgProp();
        prop.type = type;
        prop.isId = false;

        prop.Title = title;
        prop.Content = content;
        prop.okCall = okCall;
        prop.cancelCall = cancelCall;
        prop.okParam = okParam;
        prop.cancelParam = cancelParam;
        prop.strOK = strOK;
        prop.strCancel = strCancel;

        msgList.Add(prop);

        this.ShowUI();
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    public void AlertMsg(int type, string msgId, BtnClickCall okCall, object okParam,
        BtnClickCall cancelCall, object cancelParam, params object[] param)
    {
        Debug.Log("[TipDlg.AlertMsg] msgId : " + msgId);

        // The message template is looked up by id; if it is not found, the method returns without
        // queueing anything.
        MsgProp pro = MsgManager.GetMsgProp(msgId);
        if (pro == null)
        {
            return;
        }

        // strOK and strCancel are not set on this path, so the layout keeps whatever label text
        // the buttons already have.
        MsgProp prop = new MsgProp();
        prop.type = type;
        prop.Id = msgId;
        prop.type = type;
        prop.Title = pro.Title;
        prop.Content = pro.Content;
        prop.okCall = okCall;
        prop.cancelCall = cancelCall;
        // The dynamic values are kept with the message; ShowUI gets the displayed body text from
        // GetFormatContent.
        prop.param = param;
        prop.okParam = okParam;
        prop.cancelParam = cancelParam;

        msgList.Add(prop);

        this.ShowUI();
    }

    public bool isAct
    {
        // True while the dialog GameObject is active, meaning a message is on screen.
        get { return gameObject.active; }
    }

    private void ShowUI()
    {
        if (msgList.Count <= 0) return;
        // While a dialog is shown, new messages stay queued; the next click handler's call to
        // ShowUI picks them up.
        if (this.isAct) return;

        MsgProp prop = msgList[0];
        // The message is removed before it is displayed, so it is shown at most once.
        msgList.RemoveAt(0);
        nowProp = prop;
        string title = prop.Title;
        string content = prop.GetFormatContent();
        switch (prop.type)
        {
            case TYPE_ALERT:
                Alert_Msg(title, content, prop.strOK);
                break;
            case TYPE_CONFIRM:
                Alert_Msg(title, content, prop.strOK, prop.strCancel);
                break;
        }
    }

    /// <summary>
    /// 显示两个按钮消息框
    /// </summary>
    /// <param name="strTitle"></param>
    /// <param name="strContent"></param>
    /// <param name="strOkBtn"></param>
    /// <param name="strCancalBtn"></param>
    private void Alert_Msg(string strTitle, string strContent, string strOkBtn, string strCancalBtn)
    {

        #region 处理消息框显示
        // Empty content returns before the dialog is activated; when called from ShowUI, the
        // message is already dequeued, so nothing shows until ShowUI runs again.
        if (string.IsNullOrEmpty(strContent)) return;

        // Labels are only overwritten by non-empty strings; a null or empty argument leaves the
        // previous text in place.
        if (!string.IsNullOrEmpty(strOkBtn))
        {
            m_txtOKBtn.text = strOkBtn;
        }

        //cancal
        if (!string.IsNullOrEmpty(strCancalBtn))
        {
            m_txtCancelBtn.text = strCancalBtn;
        }

        m_title.text = strTitle;
        // The number of lines from BreakLines drives the height, while m_content shows the text
        // joined by BreakLine.
        string[] contents = Tool.BreakLines(strContent, COUNT_PER_LINE);
        m_content.text = Tool.BreakLine(strContent, COUNT_PER_LINE);

        Vector3 center_Scale = m_center.transform.localScale;
        // Body height is 60 units per line; for example, 3 lines give a height of 180, so top sits
        // at y = 89 and bottom at y = -89, framing the centre piece.
        center_Scale.y = 60 * contents.Length;
        m_center.transform.localScale = center_Scale;
        m_center.transform.localPosition = Vector3.zero;
        m_content.transform.localPosition = new Vector3(0, 0, -1);
        //top
        m_top.transform.localPosition = new Vector3(0, center_Scale.y / 2 - 1, 0);
        //bottom
        m_bottom.transform.localPosition = new Vector3(0, -center_Scale.y / 2 + 1, 0);
        NGUITools.SetActive(gameObject, true);

        // Only the single-button object is hidden here; the OK and Cancel objects keep their
        // current active state.
        NGUITools.SetActive(m_btn.gameObject, false);

        #endregion
    }

    /// <summary>
    /// 显示一个按钮消息框
    /// </summary>
    /// <param name="strTitle"></param>
    /// <param name="strContent"></param>
    /// <param name="strBtn"></param>
    private void Alert_Msg(string strTitle, string strContent, string strBtn)
    {
        if (string.IsNullOrEmpty(strContent)) return;
        if (!string.IsNullOrEmpty(strBtn))
        {
            m_txtBtn.text = strBtn;
        }

        m_title.text = strTitle;
        string[] contents = Tool.BreakLines(strContent, COUNT_PER_LINE);
        m_content.text = Tool.BreakLine(strContent, COUNT_PER_LINE);

        Vector3 center_Scale = m_center.transform.localScale;
        // Same 60-per-line rule, but the top is offset by 5 and the bottom by 3; for example, 2
        // lines give 120, with top at 55 and bottom at -57.
        center_Scale.y = 60 * contents.Length;
        m_center.transform.localScale = center_Scale;
        m_center.transform.localPosition = Vector3.zero;
        m_content.transform.localPosition = Vector3.zero;

        //top
        m_top.transform.localPosition = new Vector3(0, center_Scale.y / 2 - 5, 0);
        //bottom
        m_bottom.transform.localPosition = new Vector3(0, -center_Scale.y / 2 + 3, 0);
        NGUITools.SetActive(gameObject, true);
        // The OK/Cancel pair is hidden; m_btn keeps its current active state.
        NGUITools.SetActive(m_okBtn, false);
        NGUITools.SetActive(m_cancalBtn, false);
    }

    public void AlertMsg(string strTitle, string strContent, string strBtn)
    {
        // Shown immediately without queueing, and with no callbacks for the click handlers to run.
        nowProp = null;
        Alert_Msg(strTitle, strContent, strBtn);
    }

    /// <summary>
    /// 提示信息
    /// </summary>
    /// <param name="strContent"></param>
    public void AlertMsg(string strContent)
    {
        nowProp = null;
        // Uses the localised prompt title and OK label, with the wider 38-character layout.
        Alert_Msg_Scale_Width(LocalLang.CommConst.STR_PROMPT, strContent, LocalLang.UITxtConst.BTNOK);
    }

    public void Alert_Msg_Scale_Width(string strTitle, string strContent, string strBtn)
    {
        if (string.IsNullOrEmpty(strContent)) return;
        if (!string.IsNullOrEmpty(strBtn))
        {
            m_txtBtn.text = strBtn;
        }

        m_title.text = strTitle;
        string[] contents = Tool.BreakLines(strContent, 38);
        m_content.text = Tool.BreakLine(strContent, 38);

        Vector3 center_Scale = m_center.transform.localScale;
        // The height is clamped between the line count and 640 minus both sprite heights; for
        // example, with sprite heights of 100 and 80 the cap is 460, so 10 lines (600) are clamped
        // to 460.
        center_Scale.y = Mathf.Clamp(60 * contents.Length, contents.Length, 640f - m_btmSprite.transform.localScale.y - m_topSprite.transform.localScale.y);
        m_center.transform.localScale = center_Scale;
        m_center.transform.localPosition = Vector3.zero;
        m_content.transform.localPosition = Vector3.zero;

        //top
        m_top.transform.localPosition = new Vector3(0, center_Scale.y / 2 - 5, 0);
        //bottom
        m_bottom.transform.localPosition = new Vector3(0, -center_Scale.y / 2 + 3, 0);
        NGUITools.SetActive(gameObject, true);
        NGUITools.SetActive(m_okBtn, false);
        NGUITools.SetActive(m_cancalBtn, false);
    }

    /// <summary>
    /// 双按钮
    /// </summary>
    /// <param name="strTitle"></param>
    /// <param name="strContent"></param>
    /// <param name="strOkBtn"></param>
    /// <param name="strCancalBtn"></param>
    public void AlertMsg(string strTitle, string strContent, string strOkBtn, string strCancalBtn)
    {
        nowProp = null;
        Alert_Msg(strTitle, strContent, strOkBtn, strCancalBtn);
    }


    void OnClickOK()
    {
        // Hiding before the callback lets a message queued inside the callback be shown at once;
        // the following ShowUI then returns if that happened, or shows the next queued message.
        NGUITools.SetActive(gameObject, false);
        if (nowProp != null && nowProp.okCall != null)
            nowProp.okCall(nowProp.okParam);
        this.ShowUI();
    }

    void OnClickCancel()
    {
        NGUITools.SetActive(gameObject, false);
        if (nowProp != null && nowProp.cancelCall != null)
            nowProp.cancelCall(nowProp.cancelParam);
        this.ShowUI();
    }

    /// <summary>
    /// Closing hides the dialog and advances the queue without running either callback.
    /// </summary>
    void OnClose()
    {
        NGUITools.SetActive(gameObject, false);
        this.ShowUI();
    }

    /// <summary>
    /// 对话框
    /// </summary>
    /// <param name="msgId">消息Id</param>
    /// <param name="okCall">点击确定按钮后执行的事件</param>
    /// <param name="okParam">点击确定后执行的事件的参数</param>
    /// <param name="param">消息内容动态内容</param>
    public void AlertMsg(string msgId, BtnClickCall okCall, object okParam, params string[] param)
    {
        // Single-button dialog built from a message id, with no cancel callback.
        this.AlertMsgType(TYPE_ALERT, msgId, okCall, okParam, null, null, param);
    }

    /// <summary>
    /// 对话框
    /// </summary>
    /// <param name="type">窗口类型</param>
    /// <param name="msgId">消息id</param>
    /// <param name="okCall">点击确定按钮后执行的事件</param>
    /// <param name="okParam">点击确定后执行的事件的参数</param>
    /// <param name="param">消息内容动态内容</param>
    public void AlertMsg(int type, string msgId, BtnClickCall okCall, object okParam, params string[] param)
    {
        this.AlertMsgType(type, msgId, okCall, okParam, null, null, param);
    }

    /// <summary>
    /// 对话框
    /// </summary>
    /// <param name="msgId">消息id</param>
    /// <param name="param">消息内容动态内容</param>
    public void AlertMsg(string msgId, params string[] param)
    {
        // Message-id alert with no OK callback and no parameter.
        this.AlertMsg(msgId, null, null, param);
    }

    /// <summary>
    /// 确认框
    /// </summary>
    /// <param name="type">窗口类型</param>
    /// <param name="msgId">消息id</param>
    /// <param name="okCall">点击确定按钮后执行的事件</param>
    /// <param name="cancelCall">点击取消按钮后执行的事件</param>
    /// <param name="param">消息内容动态内容</param>
    public void AlertMsgTypeNullParam(int type, string msgId, BtnClickCall okCall = null, BtnClickCall cancelCall = null, params string[] param)
    {
        // Passes no parameters to either callback; both callbacks default to null.
        this.AlertMsgType(type, msgId, okCall, null, cancelCall, null, param);
    }
    

    /// <summary>
    /// 确认框
    /// </summary>
    /// <param name="type">窗口类型</param>
    /// <param name="msgId">消息id</param>
    /// <param name="okCall">点击确定按钮后执行的事件</param>
    /// <param name="okParam">点击确定后执行的事件的参数</param>
    /// <param name="cancelCall">点击取消按钮后执行的事件</param>
    /// <param name="cancelParam">点击取消后执行的事件的参数</param>
    /// <param name="param">消息内容动态内容</param>
    public void AlertMsgType(int type, string msgId, BtnClickCall okCall, object okParam,
        BtnClickCall cancelCall, object cancelParam, params string[] param)
    {
        // The cast passes the string array as the object[] parameter array of the message-id
        // overload, which looks up the template and queues the message.
        this.AlertMsg(type, msgId, okCall, okParam, cancelCall, cancelParam, (object[])param);
    }
    

    /// <summary>
    /// 确认框
    /// </summary>
    /// <param name="strTitle"></param>
    /// <param name="strContent"></param>
    /// <param name="strOK"></param>
    /// <param name="strCancel"></param>
    /// <param name="okCall"></param>
    /// <param name="okParam">传递参数，一个参数传这个，多个参数用param</param>
    /// <param name="cancelCall"></param>
    /// <param name="cancelParam"></param>
    public void AlertMsg(string strTitle, string strContent, string strOK, string strCancel, BtnClickCall okCall, object okParam = null, BtnClickCall cancelCall = null, object cancelParam = null)
    {
        // Always queues a two-button dialog from literal texts.
        this.AlertMsg(TYPE_CONFIRM, strTitle, strContent, strOK, strCancel, okCall, okParam, cancelCall, cancelParam);
    }

    private void StartAnimation()
    {
        // Plays the default clip of the attached legacy Animation component.
        animation.Play();
    }
}
