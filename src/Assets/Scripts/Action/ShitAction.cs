/*
 * Acts only when "rm" is "0", then dispatches on the sent "cmd". "2" initialises ShitManager data,
 * "4" updates it, and "5" parses achievements. "1" and "3" do nothing, and any other "rm" is
 * ignored.
 */
using UnityEngine;

public class ShitAction : AbstractBaseAction
{
    public override void DoProcess(JSONObject respData)
    {
        switch (respData.GetRecd<string>("rm"))
        {
            case "0":
                Success(respData);
                break;
            default:
                break;
        }
    }

    private void Success(JSONObject respData)
    {
        string cmd = respData.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                break;
            case "2":/*小便数据帧同步*/
                ShitManager.InitShitData(respData);
                break;
            case "3":
                break;
            case "5":
                AchieveManager.ParseSomeTypeAchieve(respData);
                break;
            case "4":/*打屎更新数据*/
                ShitManager.UpdData(respData);
                break;
        }
    }
}
