/*
 * Builds auction mail requests tagged with MSG_VAL and a CMD_* code, optionally carrying a UI
 * callback that AuctionEmailAction invokes on success. The list request is sent at once, while
 * opening and clearing first show a confirmation dialog.
 */
using UnityEngine;

public class AuctionEmailLogic : MonoBehaviour {
    public AuctionEmailLogic()
    {
    }

    /// <summary>
    /// 邮箱获取邮件列表接口
    /// </summary>
    public static void SendGet(ParamMsgCallBack uicallBack = null)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", AuctionEmailConst.MSG_VAL);
        jo.Add("cmd", AuctionEmailConst.CMD_GET);
        if (uicallBack != null)
            jo.JustAdd(typeof(ParamMsgCallBack).ToString(), uicallBack);
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// 邮箱打开邮件接口
    /// </summary>
    public static void SendOpen(int nId, ParamMsgCallBack uicallBack = null)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", AuctionEmailConst.MSG_VAL);
        jo.Add("cmd", AuctionEmailConst.CMD_OPEN);
        jo.Add(AuctionEmailConst.ID, nId);
        if (uicallBack != null)
            jo.JustAdd(typeof(ParamMsgCallBack).ToString(), uicallBack);

        // The request is built now but sent only from this delegate, which is handed to
        // TipDlg.i.AlertMsg along with the OK and cancel labels.
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.SURE_TO_GET_ATTACHMENT, LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, delegate(object a) {//取出附件
            GameUtils.SendMsg(jo);
        });
    }

    /// <summary>
    /// 邮箱清空邮件列表接口
    /// </summary>
    public static void ClearEmailList(ParamMsgCallBack uicallBack = null)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", AuctionEmailConst.MSG_VAL);
        jo.Add("cmd", AuctionEmailConst.CMD_CLEAR);
        if (uicallBack != null)
            jo.JustAdd(typeof(ParamMsgCallBack).ToString(), uicallBack);

        // Same confirm-then-send pattern as SendOpen, used here for clearing the list.
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.SURE_TO_CLEAR_EMAIL, LocalLang.UITxtConst.BTNOK, LocalLang.UITxtConst.BTNCANCEL, delegate(object a)
        {//清除邮箱
            GameUtils.SendMsg(jo);
        });
    }
}
