/*
 * Passes a successful world-message reply with cmd "1" to WorldMsgMng for parsing. Other cmd
 * values get only the base handling.
 */
using UnityEngine;

public class WorldMsgAction : AbstractBaseAction
{

    #region implemented abstract members of AbstractBaseAction
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);

        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            //获取
            case "1":
                WorldMsgMng.i.ParseData(json);
                break;
        }
    }

    #endregion
}
