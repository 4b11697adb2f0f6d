/*
 * For cmd "1", the reward id "r_i" is looked up in RwdMng. By reward type, the reply then updates
 * money, exp and level, or adds an item to the bag. An unknown id skips these updates, but RwdUI
 * is still refreshed if it is open.
 */
using UnityEngine;
using System.Collections;

public class RwdAction : AbstractBaseAction
{
    public override void DoProcess(JSONObject jo)
    {
        base.DoProcess(jo);
        string cmd = jo.GetSend<string>("cmd");
        switch (cmd)
        {
            case "1":
                int rwdId = CommonUtils.ParseInt(jo.GetRecd<string>("r_i"));
                RwdXMLData item = RwdMng.GetData(rwdId);
                if (item != null)
                {
                    switch (item.type)
                    {
                        case 1://rmb
                        case 2://gm
                            Hashtable mdTable = jo.GetRecd<Hashtable>("md");
                            // Reward types 1 and 2 both overwrite both balances from "md".
                            DataFactory.MyUserData.rmbMoney = CommonUtils.ParseInt((string)mdTable["rmb"]);
                            DataFactory.MyUserData.gameMoney = CommonUtils.ParseInt((string)mdTable["gm"]);
                            break;
                        case 3://exp
                            DataFactory.MyUserData.exp = CommonUtils.ParseInt(jo.GetRecd<string>("exp"));
                            int lvl = CommonUtils.ParseInt(jo.GetRecd<string>("lvl"));
                            // LevelUp runs only when the reply's level differs from the stored
                            // one, and 0 is passed as its second argument.
                            if (lvl != DataFactory.MyUserData.level)
                            {
                                ExpAction.LevelUp(lvl, 0);
                            }
                            break;
                        case 4://itemid
                            string iid = jo.GetRecd<string>("i");
                            string idx = jo.GetRecd<string>("idx");
                            BagMgr.i.AddItem(iid, idx);
                            break;
                        default:
                            break;
                    }
                }
                if (RwdUI.IsOpen)
                {
                    RwdUI.i.FreshItem(jo);
                }
                break;
            default:
                break;
        }
    }
}
