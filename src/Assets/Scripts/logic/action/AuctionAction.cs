/*
 * Handles auction house server replies, choosing the work by the cmd value of the sent request. On
 * success, AuctionHouseMgr parses the reply for cmds 1, 2, 3 and 5. The UI callback stored in the
 * request under the ParamMsgCallBack type name then runs for every cmd. On failure, cmds 2 to 5
 * are parsed and a notice is shown; for 4 and 5 its text comes from ParseRetTypeStr.
 */
using UnityEngine;

public class AuctionAction : AbstractBaseAction {
    public AuctionAction()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        // The callback travels inside the outgoing JSON, keyed by the type name, the same way
        // AuctionEmailLogic attaches it with JustAdd.
        ParamMsgCallBack uiCallBack = json.GetSend<ParamMsgCallBack>(typeof(ParamMsgCallBack).ToString());
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                AuctionHouseMgr.i.ParseGet(json);
                break;
            case "2":
                AuctionHouseMgr.i.ParseGet(json);
                break;
            case "3":
                AuctionHouseMgr.i.ParseGet(json);
                break;
            // Cmd 4 skips parsing on success, but the UI callback below still runs.
            case "4":
                break;
            case "5":
                AuctionHouseMgr.i.ParseGet(json);
                break;
        }
        if (uiCallBack != null)
            uiCallBack(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "2":
                AuctionHouseMgr.i.ParseGet(json);
                NoticeUi.iNote(LocalLang.Market.FAIL_ADD);
                break;
            case "3":
                AuctionHouseMgr.i.ParseGet(json);
                NoticeUi.iNote(LocalLang.FAIL_OFF_BOUGHT_BY_OTHER);
                break;
            case "4":
                AuctionHouseMgr.i.ParseGet(json);
                NoticeUi.iNote(ParseRetTypeStr(json));
                break;
            case "5":
                AuctionHouseMgr.i.ParseGet(json);
                NoticeUi.iNote(ParseRetTypeStr(json));
                break;
        }
    }

    /// <summary>
    /// 解析 ret_type
    /// </summary>
    /// <param name="json"></param>
    /// <returns></returns>
    public string ParseRetTypeStr(JSONObject json)
    {
        // ret_type is read from the received data, while cmd comes from the sent request. Codes 1
        // and 5 share one message, code 4 adds the auction-failure prefix, and any other code
        // gives an empty string, which is passed to the notice as it is.
        string ret_type = json.GetRecd<string>("ret_type");
        switch (ret_type)
        {
            case "4":
                return LocalLang.AUCTION_FAIL + LocalLang.Market.ERROR_2;
            case "6":
                return LocalLang.FAIL_BUY_ITEM_EXPIRED;
            case "1":
                return LocalLang.Market.ERROR_4;
            case "3":
                return LocalLang.Market.ERROR_1;
            case "2":
                return LocalLang.Market.ERROR_5;
            case "5":
                return LocalLang.Market.ERROR_4;
            default:
                return string.Empty;
        }
    }
}
