/*
 * Applies a successful user-prop reply by branching on the "cmd" value of the request that was
 * sent. Each branch copies values into DataFactory.MyUserData, drops items, or refreshes UI. Some
 * branches read from what was sent (GetSend) rather than from the reply (GetRecd). base.DoSuccess
 * always runs before the switch. A cmd value with no matching case does nothing more.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserPropAction : AbstractBaseAction
{

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);

        string cmd = json.GetSend<string>("cmd");
        switch (cmd)
        {
            //立即复活dog
            case "1":
                // Power changes only when the reply carries "p"; otherwise the previous value
                // stays.
                if (json.RecdHasKey("p"))
                {
                    DataFactory.MyUserData.power = CommonUtils.ParseInt(json.GetRecd<string>("p"));
                }
                break;
            //购买狗粮
            case "3":
                Hashtable u3 = json.GetRecd<Hashtable>("md");
                // The rmb balance is overwritten with the server's value from the "md" table, not
                // reduced locally.
                DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(u3, "rmb");
                break;
            //发送红心
            case "4":
                DataFactory.MyUserData.love = CommonUtils.ParseInt(json.GetRecd<string>("love"));
                FixUi.FreshTxtLove();
                break;
            //狗仔摇骰子
            case "6":
                //dog掉落
                GameData data = json.GetSend<GameData>("dd");
                int coin = json.GetSend<int>("mpk");
                // Both the coin amount and the dog looked up by data.key come from the sent
                // request, so the drop follows what the client asked for.
                ItemFactory.DropCoin(DogMgr.i.GetDog(data.key).transform.position, coin, "dog");
                break;
            //使用美人计
            case "7":
                // beautyCnt is counted up locally by one per success, while rmb is replaced from
                // the server.
                DataFactory.MyUserData.beautyCnt++;
                Hashtable u5 = json.GetRecd<Hashtable>("md");
                DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(u5, "rmb");
                break;
            //修改家族职位
            case "8":
                Hashtable ht4 = json.GetRecd<Hashtable>("upda");
                // The "upda" table is applied to my user data first, and its "post" value is then
                // reused for the family caches.
                UserDataAction.ParseUserPropData(DataFactory.MyUserData, ht4);

                string fresh_type = json.GetSend<string>("fresh_type");
                // Family caches and member windows are refreshed only when the request sent
                // fresh_type "1" and FamilyMgr exists.
                if (fresh_type == "1" && FamilyMgr.i != null)
                {
                    if (FamilyMgr.i.selfInfo != null)
                    {
                        //更新我的家族信息
                        FamilyMgr.i.selfInfo.t_post = CommonUtils.GetVal<int>(ht4, "post");

                        // Creating the bucket keyed 105 and my own entry when missing lets the
                        // post assignment below run without a KeyNotFoundException.
                        if (!FamilyMembersMgr.i.fmembersDic.ContainsKey(105))
                        {
                            FamilyMembersMgr.i.fmembersDic[105] = new Dictionary<string, FamilyPerson>();
                        }
                        if (!FamilyMembersMgr.i.fmembersDic[105].ContainsKey(DataFactory.MyUserId))
                        {
                            FamilyMembersMgr.i.fmembersDic[105][DataFactory.MyUserId] = new FamilyPerson();
                        }
                        FamilyMembersMgr.i.fmembersDic[105][DataFactory.MyUserId].t_post = FamilyMgr.i.selfInfo.t_post;
                    }

                    // Each window is redrawn only if it exists and is active.
                    if (FMemberLookUI.i != null && FMemberLookUI.i.isAct)
                    {
                        FMemberLookUI.i.FreshUI();
                    }

                    if (FMembermgrUI.i != null && FMembermgrUI.i.isAct)
                    {
                        FMembermgrUI.i.FreshUI();
                    }
                }

                // Task 44 advances by one whenever family_id is non-zero after the update,
                // whatever fresh_type was.
                if (DataFactory.MyUserData.family_id != 0)
                {
                    TaskManager.TaskExecute(44, 1);
                }
                break;
            case "9":
                Debug.Log("收到服务器拜年消息");
                //装入包
                Hashtable ht5 = json.GetRecd<Hashtable>("bd");
                // With no "bd" table nothing goes into the bag, but InterUI.GC still runs.
                if (ht5 != null)
                {
                    string id = CommonUtils.GetVal<string>(ht5, "i");
                    string gets_idx = CommonUtils.GetVal<string>(ht5, "idx");

                    Debug.Log("得到" + id);

                    //道具
                    StdItem data2 = ItemMgr.i[id];
                    // An id unknown to ItemMgr is skipped, so neither the bag nor the alert sees
                    // it.
                    if (data2 != null)
                    {
                        BagMgr.i.AddItem(id, gets_idx);


                        // The id is parsed as a 16-bit value and mapped by Global.ItemId2Sub. A
                        // match drops a bonus at my selected dog instead of showing the alert.
                        if (Global.ItemId2Sub(CommonUtils.ParseInt16(id)) == 543162368)
                        {
                            ItemFactory.DropBonus(DogMgr.i.GetDog(InterUI.mySltName).position, id);
                        }
                        else
                        {
                            if (data2 != null)
                            {
                                MsgConfirmUI.i.Alert("10253", new string[] { data2.std.name });
                            }
                        }
                    }

                }
                InterUI.GC();
                break;
        }

    }
}
