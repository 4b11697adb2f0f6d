/*
 * Routes successful auction-mail replies to AuctionEmailMgr by the cmd of the sent request, using
 * the codes in AuctionEmailConst, then runs any UI callback attached to that request. Failures
 * reach only the base handler, since DoFail is not overridden here.
 */
using UnityEngine;

public class AuctionEmailAction : AbstractBaseAction {
    public AuctionEmailAction()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        ParamMsgCallBack uiCallBack =  json.GetSend<ParamMsgCallBack>(typeof(ParamMsgCallBack).ToString());
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case AuctionEmailConst.CMD_GET:
                AuctionEmailMgr.i.ParseGet(json);
                break;
            case AuctionEmailConst.CMD_OPEN:
                AuctionEmailMgr.i.OpenEmailCallBack(json);
                break;
            case AuctionEmailConst.CMD_CLEAR:
                AuctionEmailMgr.i.ClearEmailCallBack(json);
                break;
        }
        if (uiCallBack != null)
            uiCallBack(json);
    }
}
