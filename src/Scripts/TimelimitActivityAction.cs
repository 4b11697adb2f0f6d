/*
 * Receives server replies for the time-limited activity and routes them by the "cmd" value of the
 * sent request: "1" refresh replies go to the manager's refresh parser and "2" reward replies go
 * to its reward parser. Failed replies are logged.
 */
using UnityEngine;

/// <summary>
/// 国庆节限时老猫活动协议处理
/// </summary>
public class TimelimitActivityAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        this.ParseSuccMsg(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        this.ParseFailMsg(json);
    }

    /// <summary>
    /// 获取、领取失败解析
    /// </summary>
    /// <param name="json"></param>
    private void ParseFailMsg(JSONObject json)
    {
        Debug.LogError("TimelimitActivityAction DoFail!");

        // The command is read from the sent part of the message, so it matches the code that
        // SendRefreshMsg or SendRewardMsg posted.
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                {

                }
                break;
            case "2":
                {

                }
                break;
        }
    }

	/// <summary>
    /// 获取、领取成功解析
	/// </summary>
	/// <param name="json"></param>
	private void ParseSuccMsg(JSONObject json)
	{
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                {
                    TimelimitActivityMgr.i.ParseRefreshMsg(json);
                }
                break;
            case "2":
                {
                    TimelimitActivityMgr.i.ParseRewardMsg(json);
                }
                break;
        }   
    }
}
