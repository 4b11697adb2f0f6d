/*
 * Applies server replies for battle commands to local game state and UI. DoSuccess and DoFail each
 * read the command string from the request the client sent, then branch on it. Most fight-type
 * successes follow the same order: parse the battle record through ClientBattleManager.i, pass its
 * isVictory to BattleConsume, display it, and then patch DataFactory data such as daily counters,
 * master/servant links, tower notes, money and skills. Failures mostly show a localized notice,
 * though the skill-slot commands change slot state instead. GetSend reads values the client sent,
 * while RecdHasKey and GetRecd read values the server returned.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 战斗相关命令
/// </summary>
public class BattleMsgAction : AbstractBaseAction
{
    public BattleMsgAction()
    {

    }

    /// <summary>
    /// Runs the base handling first, then dispatches on the command. Commands with no case, and
    /// BMSG_HASH_CONS, BMSG_RECD, BMSG_EXCHANGE and BMSG_ERROR, change nothing here.
    /// </summary>
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);
        // The command comes from the sent payload, so dispatch follows what this client asked for,
        // not a field in the reply.
        var cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case BattleMsg.BMSG_HASH_CONS:
                break;
            case BattleMsg.BMSG_FIGHT:
                {
                    // The opponent's user and dog ids come from the request, and only the
                    // battle-note step at the end of this case uses them.
                    var t_user_id = json.GetSend<string>("t_user_id");
                    var t_dog_id = json.GetSend<int>("t_dog_id");

                    // The record is parsed first because BattleConsume below needs its isVictory
                    // flag.
                    var recd = ClientBattleManager.i.ParseBattleData(json);
                    var dog_id = json.GetSend<int>("dog_id");
                    var gameData = DataFactory.GetGameData(DataFactory.MyUserId, dog_id);
                    ClientBattleManager.i.BattleConsume(json,DataFactory.MyUserId, dog_id, BattleType.BT_FIGHT, recd.isVictory);
                    ClientBattleManager.i.DisplayRecd(recd);

                    //收到战斗记录后  在答题器中加入最后一次战斗的对象
                    if (json.RecdHasKey("today_battle_cnt"))
                    {
                        // The server's daily count replaces the local value rather than adding to
                        // it.
                        int count = json.GetRecd<int>("today_battle_cnt");
                        DataFactory.MyUserData.userBattleData.TodayBattleCount = count;
                    }
                    if (gameData.battleData != null)
                    {
                        // The opponent's CatID is added to this cat's battleNotes only when the
                        // cat already has battleData loaded.
                        gameData.battleData.battleNotes.Add(new CatID(t_user_id, t_dog_id));
                    }
                    break;
                }
            case BattleMsg.BMSG_CONQUER:
                {
                    var dog_id = json.GetSend<int>("dog_id");
                    var recd = ClientBattleManager.i.ParseBattleData(json);
                    // The conquered target's GameData is read from the request and attached to the
                    // record before DisplayRecd, so the display has the target's data.
                    recd.comquerTarget = json.GetSend<GameData>("bttstgd");
                    ClientBattleManager.i.BattleConsume(json, DataFactory.MyUserId, dog_id, BattleType.BT_CONQUER, recd.isVictory);
                    ClientBattleManager.i.DisplayRecd(recd);

                    // The target id arrives as a single string and is parsed into a CatID, whose
                    // userId and index are used for the lookups below.
                    var target_cat_str = json.GetSend<string>("bttstid");
                    var target_cat_id = new CatID(target_cat_str);
                    var my_cat_id = new CatID(DataFactory.MyUserId, dog_id);
                    if (recd.isVictory)
                    {
                        var target_cat = json.GetSend<string>("bttstid");
                        var user_gamedata = DataFactory.GetGameData(DataFactory.MyUserId, dog_id);
                        var target_gamedata = DataFactory.GetGameData(target_cat_id.userId, target_cat_id.index);
                        // On a win, the target becomes my cat's servant, passing an empty string
                        // as the second argument.
                        user_gamedata.battleData.servantData.AddServant(new CatID(target_cat), string.Empty);

                        var target_gamedata_ = DataFactory.GetGameData(target_cat_id.userId, target_cat_id.index);
                        // The target's side of the relation is updated only if its GameData is
                        // held locally. Otherwise only my side records the new servant.
                        if (target_gamedata_ != null)
                        {
                            target_gamedata_.battleData.servantData.AddMaster(my_cat_id);
                            //设置主猫的昵称
                            var nickname = BattleNickNames.CreateNickName(user_gamedata.Name);
                            target_gamedata_.battleData.btNickName.AddNickName(nickname);
                            target_gamedata_.battleData.btNickName.curSelectNickName = nickname;
                            //如果本地保存有需要 刷新对方的内存数据
                            user_gamedata.battleData.servantData.servantGameData[target_cat_id] = target_gamedata;
                        }
                    }
                    //刷新答题器
                    if (json.RecdHasKey("today_conquer_cnt"))
                    {
                        // Like the fight count, the conquer count is overwritten with the server's
                        // number.
                        int count = json.GetRecd<int>("today_conquer_cnt");
                        DataFactory.MyUserData.userBattleData.TodayConquerCount = count;

                    }
                    break;
                }
            case BattleMsg.BMSG_REVOLT:
                {
                    var t_user_id = json.GetSend<string>("t_user_id");
                    var t_dog_id = json.GetSend<int>("t_dog_id");
                    var dog_id = json.GetSend<int>("dog_id");

                    var recd = ClientBattleManager.i.ParseBattleData(json);
                    ClientBattleManager.i.BattleConsume(json, DataFactory.MyUserId, dog_id, BattleType.BT_REVOLT, recd.isVictory);
                    ClientBattleManager.i.DisplayRecd(recd);

                    var my_cat_id = new CatID(DataFactory.MyUserId, dog_id);
                    var target_cat_id = new CatID(t_user_id, t_dog_id);
                    
                    // The revolt attempt is counted before the victory check, so a loss is counted
                    // too.
                    ClientBattleManager.i.AddRevoltCount(my_cat_id, target_cat_id);
                    if (recd.isVictory)
                    {
                        var gamedata = DataFactory.GetGameData(DataFactory.MyUserId, dog_id);
                        // A successful revolt removes my cat's master, and passing an empty string
                        // to SetBattleNickName clears its battle nickname.
                        gamedata.battleData.servantData.DelMaster();
                        ClientBattleManager.i.SetBattleNickName(gamedata.UserId, gamedata.dogId, string.Empty);
                    }
                    ;
                    break;
                }
            case BattleMsg.BMSG_TOWER:
                {
                    var recd_friend_list = json.GetSend<ArrayList>("recdfrdarylst");
                    // The sent layer value is divided by 100 with integer division wherever a
                    // layer is needed. For example, 1250 gives layer 12.
                    var dest_layer_number = json.GetSend<int>("bttctidx");        //发送塔的层数
                    var tower_diff = (TowerDifficulty)json.GetSend<int>("bttbd");        //发送塔的难度
                    // The index computed from layer and difficulty is the key into towerNotes
                    // below.
                    var tcindex = ClientBattleManager.i.GetTowerCalcIndex(dest_layer_number / 100, tower_diff);
                    var dog_id = json.GetSend<int>("dog_id");

                    var recd = ClientBattleManager.i.ParseBattleData(json);
                    recd.friendArrayList = recd_friend_list;
                    recd.towerLayer = dest_layer_number / 100;
                    recd.towerDiff = tower_diff;

                    if (recd.isVictory)
                    {
                        // The layer is marked cleared only on victory, and this happens before
                        // BattleConsume and DisplayRecd run.
                        DataFactory.MyUserData.userBattleData.towerNotes[tcindex] = true;
                    }

                    ClientBattleManager.i.BattleConsume(json, DataFactory.MyUserId, dog_id, BattleType.BT_TOWER, recd.isVictory);
                    ClientBattleManager.i.DisplayRecd(recd);


                    //处理返回的狗数据
                    if (json.RecdHasKey("dd"))
                    {
                        // Dog data returned in "dd" is merged into my user data through
                        // UserDataAction.AddDogData.
                        Hashtable gd = json.GetRecd<Hashtable>("dd");
                        UserDataAction.AddDogData(DataFactory.MyUserData, gd);
                    }
                    //处理  闯塔次数
                    if (json.RecdHasKey("today_tower_cnt"))
                    {
                        int count = json.GetRecd<int>("today_tower_cnt");
                        DataFactory.MyUserData.userBattleData.TodayTowerCount = count;
                    }
                    //闯塔奖励宝石
                    if (json.RecdHasKey("md"))
                    {
                        Hashtable md = json.GetRecd<Hashtable>("md");
                        // The gem balance is replaced with the server's "rmb" value instead of
                        // having a reward added locally.
                        DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md,"rmb");
                    }
                    break;
                }
            case BattleMsg.BMSG_RECD:                   //请求战斗记录
                break;
            case BattleMsg.BMSG_EXCHANGE:
                {
                    // do noting
                    break;
                }
            case BattleMsg.BMSG_UPGRADE_EQUIP:
                {
                    // The item name comes from the request and is formatted into the localized
                    // success text.
                    var itemNm = json.GetSend<string>("upgdeqnm");
                    var str = LocalLang.Battle.upgrade_sucess;
                    str = string.Format(str, itemNm);
                    NoticeUi.iNote(str);

                    //consume gem and rmb
                    if (json.RecdHasKey("md"))
                    {
                        Hashtable md = json.GetRecd<Hashtable>("md");
                        // Both gm and rmb balances are overwritten with the server's values after
                        // the upgrade cost.
                        DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(md, "gm");
                        DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
                    }
                    //fresh strength ui
                    if (BattleBeforeUI.i != null )
                    {
                        var strengthui = BattleBeforeUI.i.BattleStregthUI.GetComponent<StrengthUI>();
                        if (strengthui != null)
                        {
                            strengthui.InitUI();
                        }
                    }
                    break;
                }
            case BattleMsg.BMSG_ERROR:
                {
                    break;
                }
            case BattleMsg.BMSG_EQSKL:
                {
                    TaskManager.TaskExecute(54, 1);
                    Debug.Log("put on skill sucess");
                    break;
                }
            case BattleMsg.BMSG_UNEQSKL:
                {
                    var btUserId = json.GetSend<string>("btuserid");
                    var dog_id = json.GetSend<int>("dog_id");
                    // The slot is found by its SkillField. If the cat or the slot is not found,
                    // nothing changes. On success the slot stays unlocked and is emptied.
                    var field = json.GetSend<SkillField>("eqsklfld");
                    var gameData = DataFactory.GetGameData(btUserId, dog_id);
                    if (gameData != null)
                    {
                        var skillfieldInfo = gameData.battleData.GetSkillFieldInfo(field);
                        if (skillfieldInfo != null)
                        {
                            skillfieldInfo.isUnLock = true;
                            skillfieldInfo.skill = null;
                        }
                    }
                    // After an unequip, the skill menu of the battle bag is redrawn.
                    BattleBagUI.i.OnClickMenuSkill();
                    break;
                }
            case BattleMsg.BMSG_SETDEFENCE:
                {
                    // The defence cat is always one of the user's own cats, chosen by the dog_id
                    // sent in the request.
                    CatID defenceCatID; defenceCatID = new CatID();
                    defenceCatID.userId = DataFactory.MyUserId;
                    defenceCatID.index = json.GetSend<int>("dog_id");
                    var gameData = DataFactory.GetGameData(defenceCatID.userId, defenceCatID.index);
                    // Alert "10312" is shown with the cat's name before the defence cat is stored.
                    MsgConfirmUI.i.Alert("10312",new string[1]{gameData.Name});
                    DataFactory.MyUserData.userBattleData.defenceCat = defenceCatID;
                    break;
                }
            case BattleMsg.RCVSKLBK:
                {
                    // The skill id comes from the server reply and is cast to SkillTable to find
                    // the template.
                    int originskillId = json.GetRecd<int>("bteqsklid");
                    // A Clone() of the table entry is added, not the table entry itself.
                    Skill newskill = BattleDataCons.skillTable[(SkillTable)originskillId].Clone();
                    int dogId = json.GetSend<int>("dog_id");
                    GameData gameData = DataFactory.MyUserData.GetGameData(dogId);
                    gameData.battleData.skills.Add(newskill);
                    MsgConfirmUI.i.Alert("10298",new string[]{newskill.name});
                    // The skill menu is refreshed only while the battle bag is open.
                    if ((BattleBagUI.IsOpen))
                    {
                        BattleBagUI.i.OnClickMenuSkill();
                    }
                    break;
                }
            case BattleMsg.GETKAORUS:
                {
                    var dogId = json.GetSend<int>("dog_id");
                    var gamedata = DataFactory.GetMyGameData(dogId);
                    // The relation data in the reply is applied to my cat. The whole reply is then
                    // cached in BattleUI.jsonDict under its dog id, replacing any earlier reply
                    // for that dog.
                    ClientBattleManager.i.InitRalation(json,gamedata);
                    BattleUI.jsonDict[dogId] = json;
                    if (BattleBagUI.i != null)
                    {
                        BattleBagUI.i.FreshRelationUI(json);
                    }
                    // Open views are refreshed with the new relations: the bag's relation panel if
                    // the bag exists, and the CatInfo tab if it is open.
                    if (CatInfo.IsOpen(TAB_TYPE.TAB_TYPE_XIAODI))
                    {
                        CatInfo.i.OnClickXiaodi();
                    }
                    break;
                }
            case BattleMsg.OPERATERRAL:
                {
                    var dogId = json.GetSend<int>("dog_id");
                    var userId = json.GetSend<string>("t_user_id");
                    var t_dog_id = json.GetSend<int>("t_dog_id");
                    CatID catId = new CatID(userId, t_dog_id);
                    var gameData = DataFactory.GetGameData(DataFactory.MyUserId, dogId);
                    // The target is first removed from my cat's servants. Then, if the target is
                    // loaded with battleData, its master link and battle nickname are cleared.
                    gameData.battleData.servantData.DelServant(catId);
                    var g = DataFactory.GetGameData(userId, t_dog_id);
                    if (g != null && g.battleData != null)
                    {
                        g.battleData.servantData.DelMaster();
                        ClientBattleManager.i.SetBattleNickName(userId, t_dog_id, string.Empty);
                    }
                    // The relation menu is redrawn only if the bag currently shows the relation
                    // tab.
                    if (BattleBagUI.i != null && BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION)
                    {
                       BattleBagUI.i.OnClickMenuRalation();
                    }
                    if (CatInfo.IsOpen(TAB_TYPE.TAB_TYPE_XIAODI))
                    {
                       CatInfo.i.OnClickXiaodi();
                    }
                    break;
                }
            case BattleMsg.CHUISIZHZH:
                {
                    var dogid = json.GetSend<int>("dog_id");
                    var gameData = DataFactory.GetGameData(DataFactory.MyUserId, dogid);
                    // A Clone() of the ChuiSiZhengZha template from the skill table is appended to
                    // my cat's skills.
                    gameData.battleData.skills.Add(BattleDataCons.skillTable[SkillTable.ChuiSiZhengZha].Clone());
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// Runs the base failure handling first, then shows a notice per command. Commands without a
    /// case fall through the switch and do nothing.
    /// </summary>
    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
        var cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            case BattleMsg.BMSG_HASH_CONS:
                break;
            case BattleMsg.BMSG_FIGHT:
                NoticeUi.iNote(LocalLang.Battle.cant_fight);
                break;
            case BattleMsg.BMSG_CONQUER:
                NoticeUi.iNote(LocalLang.Battle.cant_comquer);
                break;
            case BattleMsg.BMSG_REVOLT:
                NoticeUi.iNote(LocalLang.Battle.cant_revolt);
                break;
            case BattleMsg.BMSG_TOWER:
                NoticeUi.iNote(LocalLang.Battle.cant_tower);
                break;
            case BattleMsg.BMSG_RECD:
                break;
            case BattleMsg.BMSG_EXCHANGE:
                {
                    NoticeUi.iNote(LocalLang.Battle.cant_exchange);
                    break;
                }
            case BattleMsg.BMSG_UPGRADE_EQUIP:
                {
                    // The server's ret_type string selects the message. Values other than "1", "2"
                    // or "3" show no notice.
                    var rett = json.GetRecd<string>("ret_type");
                    switch (rett)
                    {
                        case "1":
                            NoticeUi.iNote(LocalLang.Battle.none_stone);
                            break;
                        case "2":
                            NoticeUi.iNote(LocalLang.Battle.poor_stone);
                            break;
                        case "3":
                            NoticeUi.iNote(LocalLang.Battle.invalide_stone_num);
                            break;
                    }
                    break;
                }
            case BattleMsg.BMSG_EQSKL:
                {
                    var btUserId = json.GetSend<string>("btuserid");
                    var dog_id = json.GetSend<int>("dog_id");
                    var skillTable = json.GetSend<SkillTable>("bteqsklid");
                    var field = json.GetSend<SkillField>("eqsklfld");
                    var gamedata = DataFactory.GetGameData(btUserId, dog_id);
                    if (gamedata != null)
                    {
                        // On a failed equip, TakeOffSkill is called for the slot named in the
                        // request, if the cat's data is loaded.
                        gamedata.battleData.TakeOffSkill(field);
                    }
                    break;
                }
            case BattleMsg.BMSG_UNEQSKL:
                {
                    var btUserId = json.GetSend<string>("btuserid");
                    var dog_id = json.GetSend<int>("dog_id");
                    var field = json.GetSend<SkillField>("eqsklfld");
                    var gamedata = DataFactory.GetGameData(btUserId, dog_id);
                    if (gamedata != null)
                    {
                        var skillfieldInfo = gamedata.battleData.GetSkillFieldInfo(field);
                        if (skillfieldInfo != null)
                        {
                            // A failed unequip leaves the slot locked and empty, where the success
                            // path marks it unlocked.
                            skillfieldInfo.isUnLock = false;
                            skillfieldInfo.skill = null;
                        }
                    }
                    break;
                }
            case BattleMsg.BMSG_SETDEFENCE:
                {
                    // Only a notice is shown, and the stored defenceCat keeps its earlier value.
                    NoticeUi.iNote(LocalLang.Battle.set_fail);
                    break;
                }
        }
    }
}
