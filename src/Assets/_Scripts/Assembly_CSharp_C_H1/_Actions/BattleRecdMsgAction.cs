/*
 * Handles the battle-record reply. On success each hash in "battle_recode_data" is parsed by
 * ClientBattleManager and added to the user's battle data, then the data is flagged as loaded and
 * an open news panel is refreshed. A failure only logs.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗记录
/// </summary>
public class BattleRecdMsgAction : AbstractBaseAction
{
    public BattleRecdMsgAction()
    {

    }

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);

        Debug.Log("get battle recd sucess!");
        ParseBattleRecd(json);
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        Debug.Log("get battle recd failed!");
    }

    private void ParseBattleRecd(JSONObject json)
    {
        var datar = json.GetRecd<ArrayList>("battle_recode_data");
        for (int i = 0; i < datar.Count; i++)
        {
            var hash = (Hashtable) datar[i];
            var recd = ClientBattleManager.i.ParseBattleData(hash);
            DataFactory.MyUserData.userBattleData.AddRecd(recd);
        }
        // The flag is set only after the loop, so it is raised once every record in the array has
        // been added.
        DataFactory.MyUserData.userBattleData.isGetRecdData = true;
        if (NewsUI.i != null)
        {
            Debug.Log("---------------------------------000000000000000000000000000");
            NewsUI.i.FreshNews((int)(NewsUIFreshType.TYPE_RECD));
        }
    }
}
