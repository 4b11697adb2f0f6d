/*
 * Passes recharge activity replies to ActivityMgr according to the cmd of the sent request.
 * Replies that arrive while ActivityUI.i is null are only logged and dropped, so data is applied
 * only while the activity window exists.
 */
using UnityEngine;

public class RechargeAction : AbstractBaseAction
{
    public RechargeAction()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        ParseSuccMsg(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        ParseFailMsg(json);
    }

    /// <summary>
    /// 解析协议失败的消息
    /// </summary>
    /// <param name="json"></param>
    void ParseFailMsg(JSONObject json)
    {
        string cmd = json.GetSend<string>("cmd");
        if (ActivityUI.i == null)
        {
            Debug.Log("[RechargeAction]  收到充值活动消息 cmd " + cmd + " 场景还没加载完");
            return;
        }
        switch (cmd)
        {
            // Cmd 1 is handled the same on failure as on success, so the refresh data is parsed
            // either way.
            case "1":
                ActivityMgr.i.ParseRechargeRefrashData(json);
                break;
        }

    }

    /// <summary>
    /// 解析协议成功返回的消息
    /// </summary>
    /// <param name="json"></param>
    void ParseSuccMsg(JSONObject json)
    {
        Debug.Log("[RechargeAction]  成功收到充值活动消息");
        string cmd = json.GetSend<string>("cmd");        
        if (ActivityUI.i == null)
        {
            Debug.Log("[RechargeAction]  收到充值活动消息 cmd " + cmd + " 场景还没加载完");
            return;
        }
        switch (cmd)
        {
            case "1":
                ActivityMgr.i.ParseRechargeRefrashData(json);
                break;
            // Cmd 2, the award data, is parsed only on success.
            case "2":
                ActivityMgr.i.ParseRechargeAwardData(json);
                break;
        }
    }
}
