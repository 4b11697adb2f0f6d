/*
 * When a successful reply has a "cd" date, LoginTime is updated and Global.i.ChgDay runs, but only
 * if the day of the month differs. For example, going from the 5th of one month to the 5th of the
 * next triggers nothing.
 */
using UnityEngine;

public class PollerAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        if (json.RecdHasKey("cd"))
        {
            string dayTimeStr = json.GetRecd<string>("cd");
            System.DateTime dayTime = CommonUtils.DateParse(dayTimeStr);
            if (dayTime.Day != DataFactory.MyUserData.LoginTime.Day)
            {
                DataFactory.MyUserData.LoginTime = dayTime;
                Global.i.ChgDay();
            }
        }
    }
}
