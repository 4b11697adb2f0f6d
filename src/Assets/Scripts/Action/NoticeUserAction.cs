/*
 * After base handling, passes each successful reply to NoticeUserMng.i.MsgExec with false as its
 * second argument.
 */
using UnityEngine;

public class NoticeUserAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        NoticeUserMng.i.MsgExec(json, false);
    }
}
