/*
 * Handles the server's success and failure replies to the sign-in request. After the base class
 * has processed the reply, each path reads the "cmd" value and passes the whole JSON to
 * ChildrenActivityMgr.i.ParseRegisterRefrashData so the activity data is refreshed. On success,
 * cmds "1" to "5" trigger that refresh and "6" is ignored. On failure, only "1" and "6" trigger
 * it.
 */
using UnityEngine;

/// <summary>
/// 六一活动签到
/// </summary>
public class ChildrenRegisterAction : AbstractBaseAction
{

    public ChildrenRegisterAction()
    { 
    }

    public override void DoSuccess(JSONObject json)
    {
        // Base handling always runs before the cmd-specific dispatch below.
        base.DoSuccess(json);
        ParseSuccMsg(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        ParseFailMsg(json);
    }

    #region

    //解析失败消息，主要处理前端需要消息
    void ParseFailMsg(JSONObject json)
    {
        Debug.Log("[ChildrenRegisterAction]  没有收到六一签到活动消息");

        // Dispatch is keyed by the string value of "cmd". Any value not listed, including a
        // missing one, falls through and does nothing.
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                {
                    ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
                }
                break;
			case "6":
                {
                    ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
                }
                break;
        }
    }

    //解析成功消息
    void ParseSuccMsg(JSONObject json)
    {
        Debug.Log("[ChildrenRegisterAction]  成功收到六一签到活动消息");
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                {
                    ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
                }
                break;
            case "2":
                {
                    ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
                }
                break;
            case "3":
                {
                    ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
                }
                break;
            case "4":
                {
                    ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
                }
                break;
            case "5":
                {
                    ChildrenActivityMgr.i.ParseRegisterRefrashData(json);
                }
                break;
			// On success, cmd "6" is a no-op, whereas the failure path refreshes for the same cmd.
			case "6":
                break;
        }
    }

    #endregion

}
