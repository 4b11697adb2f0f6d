/*
 * Base for reply handlers that routes each reply on its "rm" field: only the string "0" reaches
 * DoSuccess, and any other value goes to DoFail, whose default logs the sent and received JSON.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按回复的 rm 分发：rm 为 "0" 时 DoSuccess，否则 DoFail
/// </summary>
public abstract class AbstractBaseAction : BaseAction
{
    protected string msgVal;                        // 处理的模块 m
    protected Dictionary<string, int> actionIds;    // 模块到动作编号

    /// <summary>
    /// Subclasses that declare no constructor come through here, leaving msgVal and actionIds null.
    /// </summary>
    protected AbstractBaseAction()
    {
    }

    protected AbstractBaseAction(string msgVal, Dictionary<string, int> actionIds)
    {
        this.msgVal = msgVal;
        this.actionIds = actionIds;
    }

    public override void DoProcess(JSONObject respData)
    {
        if (respData.GetRecd<string>("rm") == "0")
        {
            DoSuccess(respData);
        }
        else
        {
            DoFail(respData);
        }
    }

    /// <summary>
    /// Does nothing by default; subclasses call it first and add their own handling.
    /// </summary>
    public virtual void DoSuccess(JSONObject json)
    {
    }

    public virtual void DoFail(JSONObject json)
    {
        Debug.Log("[" + GetType().Name + ".DoFail] send : " + json.SendDataJosn + ", recd : " + json.RecdDataJosn);
    }
}
