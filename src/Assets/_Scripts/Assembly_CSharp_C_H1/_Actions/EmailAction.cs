/// <summary>
/// 邮件处理动作
/// </summary>
public class EmailAction : AbstractBaseAction
{
    public EmailAction ()
    {
    }

    public override void DoSuccess (JSONObject json)
    {
        base.DoSuccess (json);
        EmailMng.i.MsgExec (json);
    }

    /// <summary>
    /// Only an EMAIL_IGNORE failure with "rt" "1" is handled: it shows alert 10092 with the visited
    /// user's nickname, then still passes the reply to EmailMng.MsgExec. Every other failure is
    /// dropped without calling the base DoFail.
    /// </summary>
    public override void DoFail (JSONObject json)
    {
        var cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case EmailMsg.EMAIL_IGNORE:
                {
                    var rt = json.GetRecd<string>("rt");
                    switch (rt)
                    {
                        case "1":
                            MsgConfirmUI.i.Alert("10092", DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName);
                            EmailMng.i.MsgExec(json);
                            break;
                    }
                    break;
                }
        }
    }
}
