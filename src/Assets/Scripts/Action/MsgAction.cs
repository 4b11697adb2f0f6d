/*
 * Acts only when "rm" is "0". Sent gt "1" requests the achievement for the sent "u", and "2"
 * updates the per-minute gift. The reply is then passed to MsgManager.Instance. Replies with any
 * other "rm" are dropped, MsgManager included.
 */
using UnityEngine;

public class MsgAction : AbstractBaseAction
{
    public override void DoProcess(JSONObject respData)
    {
        string retStr = respData.GetRecd<string>("rm");
        switch (retStr)
        {
            case "0":
                MsgSuccess(respData);
                break;
            default:
                break;
        }
    }

    private void MsgSuccess(JSONObject respData)
    {
        string gt = respData.GetSend<string>("gt");
        string u = respData.GetSend<string>("u");
        switch (gt)
        {
            case "1"://成就
                AchieveManager.SendGetMsg(u);
                break;
            case "2"://3分钟礼物
                GiftManager.i.UpdatePerMin();
                break;
        }
        MsgManager.Instance.DoProcess(respData);
    }
}
