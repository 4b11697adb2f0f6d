/*
 * Handles register activity replies. On success, cmds 1, 2 and 3 go to separate ActivityMgr
 * parsers, but only while ActivityUI.i is set; otherwise the reply is logged and dropped.
 */
using UnityEngine;

public class RegisterAction : AbstractBaseAction
{
    public RegisterAction()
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
        // On failure the cmd is read but nothing is applied, so a failed register reply changes no
        // UI state here.
        string cmd = json.GetSend<string>("cmd");
    }

    /// <summary>
    /// 解析协议成功返回的消息
    /// </summary>
    /// <param name="json"></param>
    void ParseSuccMsg(JSONObject json)
    {
        Debug.Log("[RegisterAction]  成功收到活动消息");
        string cmd = json.GetSend<string>("cmd");
        Debug.Log("[RegisterAction]  cmd " + cmd);
        if (ActivityUI.i == null)
        {
            Debug.Log("[RegisterAction]  收到活动消息 " + cmd + " 场景还没加载完");
            return;
        }
        switch (cmd)
        {
            case "1":
                ActivityMgr.i.ParseRegisterRefrashData(json);
                break;
            case "3":
                ActivityMgr.i.ParseRegisterData(json);
                break;
            case "2":
                ActivityMgr.i.ParseRegisterAwardData(json);
                break;
        }
    }
}
