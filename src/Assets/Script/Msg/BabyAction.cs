/*
 * Applies a successful baby reply to the local user in a fixed order. A system take-back first
 * deletes the dog named in the request. Then any returned dog is added to the room and dog storage
 * is reloaded, the baby list and both money balances are replaced when present, and an open baby
 * screen is closed. A failed adoption-code command shows an alert after the base log.
 */
using System.Collections;

/// <summary>
/// 宝宝生产（m = "bb"）的回复：
/// 新出生或领到的狗 "dd"，剩下的宝宝列表 "bbd"，钱币 "md"；系统收回（cmd 7）时去掉那只狗。
/// </summary>
public class BabyAction : AbstractBaseAction
{
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        UserData me = DataFactory.MyUserData;
        string cmd = json.GetSend<string>("cmd");

        // The command and dog id come from the sent request, not the reply.
        if (cmd == ProtocolConstants.BabyAttrName.CMD_SYS_BK)
        {
            int dogId = json.GetSend<int>("di");
            // An id already gone from dogDict is ignored, so a repeated take-back does nothing.
            if (me.dogDict.ContainsKey(dogId))
            {
                me.DelGameData(me.dogDict[dogId]);
            }
        }

        Hashtable dd = json.GetRecd<Hashtable>("dd");
        if (dd != null)
        {
            DogAction.AddDogToRoomFromServer(dd);
            // Reloaded after the dog is added, so the rebuilt storage includes the new dog.
            StorageMgr.i.Init();
            // 狗仓开着：像重新打开一样刷新列表
            if (StorageUI.i != null && StorageUI.i.isAct)
            {
                StorageUI.i.SetActive(true);
            }
        }

        // Tested by key, so a present but empty "bbd" still replaces the list with an empty one.
        if (json.RecdHasKey("bbd"))
        {
            me.babyList = UserDataAction.ParseBabyData(json.GetRecd<ArrayList>("bbd"));
        }

        Hashtable md = json.GetRecd<Hashtable>("md");
        if (md != null)
        {
            me.gameMoney = CommonUtils.GetVal<int>(md, "gm");
            me.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
        }

        if (BabyUI.IsOpen)
        {
            BabyUI.Unact();
        }
    }

    // 领养码不对：服务器拒绝时提示
    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        if (json.GetSend<string>("cmd") == ProtocolConstants.BabyAttrName.CMD_INPUT_CODE)
        {
            MsgConfirmUI.i.Alert(MsgConstants.MSG_ID_10145);
        }
    }
}
