/*
 * Handles server replies to family member requests, choosing a branch by the sent "cmd". Cmd "1"
 * stores the reply as FamilyMgr.selfInfo, but only when the target user id sent is the current
 * user. Cmds "4" and "7" load member lists into the FAMILY_POST_105 and FAMILY_POST_106 buckets of
 * FamilyMembersMgr through ParseList. Cmd "2" records that joining the family succeeded, and
 * DoFail shows the failure notice for the same cmd. ParseTable turns each reply row into a
 * FamilyPerson, and ParseList merges those rows and then refreshes any active member screens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FamilyPeopleAction : AbstractBaseAction
{
    public FamilyPeopleAction()
        : base()
    {
    }

	private static IDictionary<string, int> head = new Dictionary<string, int> () {
			{ SysConfig.CMD, 0 },
			{ SysConfig.ID, 0 },
			{ SysConfig.T_USER_ID, 0 },
			{ SysConfig.STARTPOS, 0 },
			{ SysConfig.NUM, 0 }
		};

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);

        string cmd = json.GetSend<string>("cmd");
        string userid = json.GetSend<string>("t_user_id");

        switch (cmd)
        {
		case "1":
                if (!string.IsNullOrEmpty(userid) && userid == DataFactory.MyUserId)
                {
                    Hashtable table = json.GetRecd<Hashtable>("familyPeopleData");
                    FamilyMgr.i.selfInfo = ParseTable(table);
                }
                break;
		case "4":
                ArrayList list = json.GetRecd<ArrayList>("familyPeopleData");
                // An empty or null list returns early, so the stored members and the screens stay
                // as they were.
                if (list == null || list.Count == 0)
                {
                    return;
                }

                ParseList(SysConfig.FAMILY_POST_105, list);
                break;
            case "7":
                ArrayList ylist = json.GetRecd<ArrayList>("familyPeopleData");
                if (ylist == null || ylist.Count == 0)
                {
                    return;
                }

                ParseList(SysConfig.FAMILY_POST_106, ylist);
                break;
            case "2":
                {
                    // The family id comes from the sent request, not from the reply. The user's
                    // post is then set to FAMILY_POST_106.
                    int id = json.GetSend<int>("id");
                    DataFactory.MyUserData.family_id = id;
                    DataFactory.MyUserData.family_post = SysConfig.FAMILY_POST_106;
                    if (HomePageUI.i != null && HomePageUI.i.isAct)
                    {
                        HomePageUI.i.ShowTiShi(LocalLang.FAMILY_APPLY_SUC);
                    }
                }
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);

        string cmd = json.GetSend<string>("cmd");

        switch (cmd)
        {
            case "2":
                if (HomePageUI.i != null && HomePageUI.i.isAct)
                {
                    HomePageUI.i.ShowTiShi(LocalLang.FAMILY_APPLY_FAILED);
                }
                break;
        }
    }

    /// <summary>
    /// Rows are merged into a dictionary keyed by user id, so a repeated id overwrites the older
    /// entry. Members missing from this batch are kept.
    /// </summary>
    public static void ParseList(int type, ArrayList list)
    {
        foreach (Hashtable table in list)
        {
            FamilyPerson info = ParseTable(table);
            // Any type other than FAMILY_POST_106 is filed under FAMILY_POST_105.
            if (type == SysConfig.FAMILY_POST_106)
            {
                FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_106][info.t_userid] = info;
            }
            else
            {
                FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_105][info.t_userid] = info;
            }
        }
        if (type == SysConfig.FAMILY_POST_106)
        {
            // The flat list is cleared and rebuilt from the whole dictionary, so it holds earlier
            // batches too, in the dictionary's enumeration order.
            FamilyMembersMgr.i.currentListDic[SysConfig.FAMILY_POST_106].Clear();
            foreach (KeyValuePair<string, FamilyPerson> pair in FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_106])
            {
                FamilyMembersMgr.i.currentListDic[SysConfig.FAMILY_POST_106].Add(pair.Value);
            }
        }
        else
        {
            FamilyMembersMgr.i.currentListDic[SysConfig.FAMILY_POST_105].Clear();
            foreach (KeyValuePair<string, FamilyPerson> pair in FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_105])
            {
                FamilyMembersMgr.i.currentListDic[SysConfig.FAMILY_POST_105].Add(pair.Value);
            }
        }

        // Both member screens are refreshed, but each only when it exists and is active.
        if (FMembermgrUI.i != null && FMembermgrUI.i.isAct)
        {
            FMembermgrUI.i.FreshUI();
        }
        if (FMemberLookUI.i != null && FMemberLookUI.i.isAct)
        {
            FMemberLookUI.i.FreshUI();
        }
    }

    public static FamilyPerson ParseTable(Hashtable table)
    {
        FamilyPerson info = new FamilyPerson();
        // Both names are read and then passed through CommonUtils.Base64Decode. The nickname is
        // read from the "nikename" key.
        info.f_id = CommonUtils.GetVal<int>(table, "id");
        info.f_name = CommonUtils.GetVal<string>(table, "name");
        info.f_name = CommonUtils.Base64Decode(info.f_name);
        info.t_juanxian = CommonUtils.GetVal<int>(table, "contribution");
        info.t_lv = CommonUtils.GetVal<int>(table, "level");
        info.t_lineState = CommonUtils.GetVal<bool>(table, "lineState");
        info.t_userid = CommonUtils.GetVal<string>(table, "user_id");
        info.t_post = CommonUtils.GetVal<int>(table, "post");
        info.t_name = CommonUtils.GetVal<string>(table, "nikename");
        info.t_name = CommonUtils.Base64Decode(info.t_name);
        return info;
    }
}
