/*
 * Handles replies to dog-related requests by switching on the "cmd" that was sent. Care actions
 * and info refreshes update stat values on the stored GameData. Other commands add a newly
 * obtained dog, set its sex, store a decoded send code, drop a used bag item from the cache,
 * rebuild the storage maps or parse a storage listing. On failure only a storage move is handled,
 * by restoring StorageMgr's original layer.
 */
using System.Collections;
using UnityEngine;

public class DogAction : AbstractBaseAction
{
    public DogAction()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        string cmd = json.GetSend<string>("cmd");
        int dogId = 1;
        GameData gameData = null;
        switch (cmd)
        {
            case MsgDef.REQ_ACT_FEED:   //喂养
            case MsgDef.REQ_ACT_WASH:   //洗澡
            case MsgDef.REQ_ACT_CLEAN:  //清洁
                string uk = json.GetSend<string>("ui");
                dogId = json.GetSend<int>("di");
                // Health changes only when the reply carries "h". The user is looked up by the
                // sent "ui" key rather than through MyUserData.
                if(json.RecdHasKey("h"))
                    DataFactory.GetData<UserData>(uk).GetGameData(dogId).Health = 
                        CommonUtils.ParseInt(json.GetRecd<string>("h"));
                break;
            case MsgDef.RES_GET_DOG_INFO:
                gameData = DataFactory.GetData<GameData>(json.GetSend<string>("dk"));
                Hashtable dataDict = json.GetRecd<Hashtable>("dd");
                // A missing "dd" table ends handling without any change.
                if (dataDict == null)
                    return;
                if(dataDict.ContainsKey("h"))
                    gameData.Health = CommonUtils.ParseInt(dataDict["h"] as string);
                // Water, hunger and clean come from the server only when IsBusing() returns false,
                // while health is applied either way.
                if (!DogMgr.i.iDogScript.IsBusing())
                {
                    gameData.Water = CommonUtils.ParseInt(dataDict["w"] as string);
                    gameData.Hunger = CommonUtils.ParseInt(dataDict["hu"] as string);
                    gameData.Clean = CommonUtils.ParseInt(dataDict["c"] as string);
                }
                break;
            case MsgDef.GETDOG:
                {
                    // Achievements are parsed before the table check, so they apply even when "dd"
                    // is missing.
                    AchieveManager.ParseSomeTypeAchieve(json);
                    Hashtable dataTab = json.GetRecd<Hashtable>("dd");
                    if (dataTab == null)
                        return;
                    //add the new dog into the users_data struct
                    AddDogToRoomFromServer(dataTab);
                    break;
                }
            case MsgDef.SETSEX:
                {
                    dogId = json.GetSend<int>("di");
                    gameData = DataFactory.GetMyGameData(dogId);
                    // Only a sent "s" of "1" marks the dog as a boy; any other value clears it.
                    gameData.IsBoy = json.GetSend<string>("s") == "1";

                    if (InfoUi.IsAct)
                        InfoUi.i.UpdateBar(gameData);
                    break;
                }
            case MsgDef.UP_SENDCODE:
                {
                    dogId = json.GetSend<int>("di");
                    gameData = DataFactory.GetMyGameData(dogId);
                    // The code arrives Base64-encoded in "sc" and is stored decoded before the
                    // baby UI text is refreshed.
                    gameData.sendCode = CommonUtils.Base64Decode(json.GetRecd<string>("sc"));
                    BabyUI.FreshTxtSendCode(gameData);
                    break;
                }
            case MsgDef.MODBAG:
                {
                    BagItem bagItem = json.GetSend<BagItem>("use_item");
                    CacheMng.i.DelVal("bd", bagItem.key);
                    break;
                }
            case MsgDef.MODSTORAGE :
                {
                    StorageMgr.i.ParseAllDog(json);
                    // After ParseAllDog, each dog in every storage list is written into
                    // dogStoreDic by dogId. Entries for dogs no longer listed are left in place.
                    foreach (var list in StorageMgr.i.storageDic)
                    {
                        foreach (var dog in list.Value)
                        {
                            StorageMgr.i.dogStoreDic[dog.dogId] = dog.store;
                        }
                    }

                    break;
                }
            case MsgDef.GETSTORE:
                {
                    var modal = json.GetSend<int>("store");
                    // The sent "store" picks the parser: 100 for mail storage, 200 for main-page
                    // storage. Other values do nothing.
                    switch (modal)
                    {
                        case 100 ://邮件仓库
                            {
                                StorageMgr.i.ParseGetStore(json);
                                break;
                            }
                        case 200://首页仓库
                            {
                                FMainPageUI.i.ParseGetStore(json);
                                break;
                            }
                    }
                    break;
                }
            default:
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case MsgDef.MODSTORAGE :
                {
                    StorageMgr.i.SetOriginalLayer();
                    break;
                }
            default:
                break;
        }
    }

    public static void AddDogToRoomFromServer(Hashtable table)
    {
        UserDataAction.AddDogData(DataFactory.MyUserData, table);
        // The dog is always added to the user data. It is built in the scene only when the
        // location is the room and its GameData is found by the table's "di".
        if (Global.i.loc == Locale.Room)
        {
            GameData gData = DataFactory.MyUserData.GetGameData(CommonUtils.ParseInt(table["di"] as string));
            if (gData != null)
            {
                DogMgr.i.BldDog(gData);
            }
        }
    }
}
