/*
 * A successful cmd "2" passes the reply's url_params and itemid to Native.i.JSCall("buyitem"). A
 * failed cmd "2" is only logged, and cmd "1" does nothing either way.
 */
using UnityEngine;

public class QQAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                break;
            case "2":
                Debug.Log("buygooods ok");
                Native.i.JSCall("buyitem", json.GetRecd<string>("url_params"), json.GetRecd<string>("itemid"));
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                break;
            case "2":
                Debug.Log("buygooods fail");
                break;
        }
    }
}
