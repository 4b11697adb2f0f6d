/*
 * Handles server replies to family post requests. Cmd "1" parses each row into a FamilyPostAuthory
 * and merges it into FamilyPostMgr.postAuthoryDic by post id. It then sets isGetFromNet and
 * refreshes whichever post and member screens are active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FamilyPostAction : AbstractBaseAction
{
    public FamilyPostAction()
        : base()
    {
    }

	private static IDictionary<string, int> head = new Dictionary<string, int> () {
			{ SysConfig.CMD, 0 },
			{ SysConfig.ID, 0 },
			{ SysConfig.CITYCODE, 0 }
		};

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);

        string cmd = json.GetSend<string>("cmd");

        switch (cmd)
        {
            case "1":
                ArrayList list = json.GetRecd<ArrayList>("familyPostData");
                // An empty list returns before ParseList runs, so isGetFromNet stays unchanged and
                // no screen is refreshed.
                if (list.Count == 0)
                {
                    return;
                }
                ParseList(list);

                if (FPostMgrUI.i != null && FPostMgrUI.i.isAct)
                {
                    FPostMgrUI.i.FreshUI();
                }
                if (FMembermgrUI.i != null && FMembermgrUI.i.isAct)
                {
                    FMembermgrUI.i.FreshUI();
                }
                if (FMemberLookUI.i != null && FMemberLookUI.i.isAct)
                {
                    FMemberLookUI.i.FreshUI();
                }
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
    }

    public static void ParseList(ArrayList list)
    {
        foreach (Hashtable table in list)
        {
            FamilyPostAuthory info = ParseTable(table);
            // Keyed by post id, so a repeated post overwrites the earlier entry, and posts missing
            // from the reply remain.
            FamilyPostMgr.i.postAuthoryDic[info.postId] = info;
        }

        // The flag is set only after every row has been merged.
        FamilyPostMgr.i.isGetFromNet = true;
    }

    public static FamilyPostAuthory ParseTable(Hashtable table)
    {
        FamilyPostAuthory info = new FamilyPostAuthory();
        info.postId = CommonUtils.GetVal<int>(table, "post");
        info.postName = CommonUtils.GetVal<string>(table, "post_name");
        info.postName = CommonUtils.Base64Decode(info.postName);
        // The "post_limit" value is stored as a plain int in authory, while the post name is
        // decoded.
        info.authory = CommonUtils.GetVal<int>(table, "post_limit");
        return info;
    }
}
