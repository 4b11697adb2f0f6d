/*
 * Handles server replies to family message requests, choosing a branch by the "cmd" value read
 * from the sent request. Replies are turned into FMsgInfo objects by ParseTable and stored in
 * FMainPageMgr's per-type dictionaries, keyed by the "type" that was sent. Cmd "1" appends a page
 * of messages and "4" puts new ones at the front. Either way, the page is redrawn only while it is
 * active and showing that type. Cmd "2" asks an open FMainPageUI to fetch new messages at once.
 */
using UnityEngine;
using System.Collections;

public class FamilyMsgAction : AbstractBaseAction
{
    public FamilyMsgAction()
        : base()
    {
    }

    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);

        string cmd = json.GetSend<string>("cmd");
        int type = json.GetSend<int>("type");

        switch (cmd)
        {
            case "1":
                ArrayList list = json.GetRecd<ArrayList>("familyMsgData");
                string gmtCreateNew = json.GetRecd<string>("g_c");
                // The reply's own "g_c" value is stored as the old marker for this type, apart
                // from the per-message times.
                FMainPageMgr.i.oldGmtCreateDic[type] = gmtCreateNew;
                foreach (Hashtable table in list)
                {
                    FMsgInfo info = ParseTable(table);
                    FMainPageMgr.i.dataDic[type].Add(info);
                    // Set only while empty, so with an empty list the first appended message's
                    // time is kept, which is also the message at index 0.
                    if (string.IsNullOrEmpty(FMainPageMgr.i.gmtCreateDic[type]))
                    {
                        FMainPageMgr.i.gmtCreateDic[type] = info.time;
                    }
                }
                // This checks the whole stored list, not the batch just received, so once 20 or
                // more messages are stored, endDic is not set here.
                if (FMainPageMgr.i.dataDic[type].Count < 20)
                {
                    FMainPageMgr.i.endDic[type] = true;
                }

                if (FMainPageUI.i.isAct && type == FMainPageMgr.i.type)
                {
                    FMainPageUI.i.FreshPageUI(type);
                }
                break;

            case "4":
                ArrayList newlist = json.GetRecd<ArrayList>("familyMsgData");

                foreach (Hashtable table in newlist)
                {
                    FMsgInfo info = ParseTable(table);
                    // Inserting each item at index 0 reverses the batch: [a,b,c] becomes
                    // [c,b,a,...old]. The time of c, the last item read, is left in gmtCreateDic,
                    // matching the new front message.
                    FMainPageMgr.i.dataDic[type].Insert(0, info);
                    FMainPageMgr.i.gmtCreateDic[type] = info.time;
                }
                if (FMainPageUI.i.isAct && type == FMainPageMgr.i.type)
                {
                    FMainPageUI.i.FreshPageUI(type);
                }
                break;

            case "2":
                if (FMainPageUI.i != null)
                {
                    FMainPageUI.i.GetNewMsgNow();
                }
                break;
        }
    }

    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);
    }

    public static FMsgInfo ParseTable(Hashtable table)
    {
        FMsgInfo info = new FMsgInfo();
        info.userId = CommonUtils.GetVal<string>(table, "user_id");      
        info.name = CommonUtils.GetVal<string>(table, "nick_name");
        info.name = CommonUtils.Base64Decode(info.name);
        info.time = CommonUtils.GetVal<string>(table, "g_c");
        info.content = CommonUtils.GetVal<string>(table, "content");
        info.content = CommonUtils.Base64Decode(info.content);
        info.headURL = "img/" + info.userId +".jpg";
        // When "img_ver" is absent, imgVer keeps its default value.
        if (table.ContainsKey("img_ver"))
        {
            info.imgVer = CommonUtils.GetVal<int>(table, "img_ver");       
        }
        info.type = CommonUtils.GetVal<int>(table, "type"); 
        // Type 2 content is decoded and then read as "sid|args", with the args split on '&'. For
        // example, "7|Ann&3" looks up the template for "7" through MsgManager.GetMsgContent and
        // fills its placeholders with "Ann" and "3".
        if (info.type == 2)
        {
            string[] strs = info.content.Split('|');
            string sid = strs[0];
            string[] pms = strs[1].Split('&');
            info.content = string.Format(MsgManager.GetMsgContent(sid), pms);
        }
        return info;
    }
}
