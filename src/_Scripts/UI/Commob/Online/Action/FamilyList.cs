/*
 * Handles server replies to family requests, branching on the "cmd" value of the sent request:
 * create, load the player's own family or a page of families, dismiss, edit declaration, bulletin
 * or name, donate, upgrade level, storage or shop, and hand over leadership. Success replies write
 * into the shared FamilyMgr, StorageMgr, FamilyMembersMgr and DataFactory.MyUserData, then refresh
 * whichever family screens report isAct. Failure replies mostly just choose a tip text for the
 * screen that made the request. ParseFamilyTable turns one server row into a FamilyInfo, and
 * PareseFamilyData appends a batch of rows to the list cached under FamilyMgr.i.s_index, so
 * s_index must hold the right key before a list reply arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FamilyListAction : AbstractBaseAction
{
    public FamilyListAction()
        : base()
    {
    }

    /// <summary>
    /// Runs the base success handling first. cmd and id come from the sent request rather than the
    /// reply, so each case knows what was asked even when the reply omits it.
    /// </summary>
    public override void DoSuccess(JSONObject json)
    {
        base.DoSuccess(json);

        string cmd = json.GetSend<string>("cmd");
        int id = json.GetSend<int>("id");

        switch (cmd)
        {
            // Create: the reply carries only the family row. The local player is therefore filled
            // in as leader, with member count 1, leader post FAMILY_POST_100, a fresh FamilyPerson
            // and a donation total of 0.
            case "2":
                Hashtable table = json.GetRecd<Hashtable>("familyListData");
                FamilyMgr.i.self_familyInfo = ParseFamilyTable(table);
                FamilyMgr.i.self_familyInfo.f_leaderName = DataFactory.MyUserData.NickName;
                FamilyMgr.i.self_familyInfo.f_num = 1;
                DataFactory.MyUserData.family_id = FamilyMgr.i.self_familyInfo.f_id;
                DataFactory.MyUserData.family_post = SysConfig.FAMILY_POST_100;

                // Slot 200 of storageMaxDogs takes the capacity for the family's storage level
                // from fStorageMaxDogs. The same lookup is repeated wherever f_storage_lv is
                // loaded or raised.
                StorageMgr.i.storageMaxDogs[200] = StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv];

                FamilyMgr.i.selfInfo = new FamilyPerson();
                FamilyMgr.i.selfInfo.f_id = FamilyMgr.i.self_familyInfo.f_id;
                FamilyMgr.i.selfInfo.f_name = FamilyMgr.i.self_familyInfo.f_name;
                FamilyMgr.i.selfInfo.t_lv = DataFactory.MyUserData.level;
                FamilyMgr.i.selfInfo.t_juanxian = 0;
                FamilyMgr.i.selfInfo.t_post = SysConfig.FAMILY_POST_100;
                FamilyMgr.i.selfInfo.t_name = DataFactory.MyUserData.NickName;
                FamilyMgr.i.selfInfo.t_userid = DataFactory.MyUserId;

                // The home page is torn down before FamilyUI opens, because the player now belongs
                // to a family.
                FamilyHomePageUI.i.GC();
                FamilyUI.OpenUI();
                break;

            // List request: a nonzero id equal to the player's family_id reloads the player's own
            // family; anything else is a page of families for the search key s_index.
            case "1":
                ArrayList list = json.GetRecd<ArrayList>("familyListData");
                // An empty page marks the list under s_index as ended. It also makes sure an empty
                // list exists under that key, so later lookups in familiesDic find an entry.
                if (list.Count == 0)
                {
                    FamilyMgr.i.familiesEndDic[FamilyMgr.i.s_index] = true;
                    if (!FamilyMgr.i.familiesDic.ContainsKey(FamilyMgr.i.s_index))
                    {
                        FamilyMgr.i.familiesDic[FamilyMgr.i.s_index] = new List<FamilyInfo>();
                    }
                    if (HomePageUI.i != null && HomePageUI.i.isAct)
                    {
                        HomePageUI.i.FreshUI();
                    }

                    return;
                }

                // id 0 never counts as the player's own family. A general list request sent with
                // id 0 therefore takes the paging branch, even when the player has no family and
                // family_id is 0.
                if (id != 0 && id == DataFactory.MyUserData.family_id)
                {
                    if (list != null && list.Count > 0)
                    {
                        Hashtable fam = list[0] as Hashtable;
                        FamilyMgr.i.self_familyInfo = ParseFamilyTable(fam);
                        if (FamilyMgr.i.self_familyInfo != null)
                        {
                            StorageMgr.i.storageMaxDogs[200] = StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv];
                        }
                    }

                    if (FMainPageUI.i != null && FMainPageUI.i.isAct)
                    {
                        FMainPageUI.i.FreshFamilyUI();
                    }
                    if (FJuanXianUI.i != null && FJuanXianUI.i.isAct)
                    {
                        FJuanXianUI.i.FreshUI();
                    }
                    if (FDeviceMgrUI.i != null && FDeviceMgrUI.i.isAct)
                    {
                        // Device manager data is rebuilt with GC and then Init before the screen
                        // refreshes, so it reads the family info just reloaded.
                        FDeviceMgrMsg.GC();
                        FDeviceMgrMsg.i.Init();
                        FDeviceMgrUI.i.FreshUI();
                    }
                }
                else
                {
                    if (list != null && list.Count > 0)
                    {
                        // startPos is the number of families cached before this page. For example,
                        // with 20 already cached and 20 arriving it returns 20, so the home page
                        // can refresh from the first new entry.
                        int startPos = PareseFamilyData(list);
                        if (HomePageUI.i != null && HomePageUI.i.isAct)
                        {
                            HomePageUI.i.FreshUI(startPos);
                        }
                    }
                }
                break;

            // Same parse and append as the paging branch, but with no empty-page check and no
            // own-family test. The home page is then refreshed in full.
            case "12":
                ArrayList sl = json.GetRecd<ArrayList>("familyListData");
                PareseFamilyData(sl);
                if (HomePageUI.i != null && HomePageUI.i.isAct)
                {
                    HomePageUI.i.FreshUI();
                }
                break;
            // Dismiss only clears the player's family id and post locally and closes FamilyUI; the
            // cached family info is left as it is.
            case "3":
                DataFactory.MyUserData.family_id = 0;
                DataFactory.MyUserData.family_post = 0;
                FamilyUI.i.GC();
                NoticeUi.iNote(LocalLang.FAMILY_DISMISS_SUC);
                break;
            // Cases 6, 7 and 16 copy FDelcareUI.newContent into the declaration, bulletin or name,
            // because the reply does not echo the text. The tip is shown even when no family info
            // is loaded.
            case "6":
                if (FamilyMgr.i != null && FamilyMgr.i.self_familyInfo != null)
                {
                    FamilyMgr.i.self_familyInfo.f_declare = FDelcareUI.newContent;
                }
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_DEL_MODIFY_SUC);
                break;
            case "7":
                if (FamilyMgr.i != null && FamilyMgr.i.self_familyInfo != null)
                {
                    FamilyMgr.i.self_familyInfo.f_bulletin = FDelcareUI.newContent;
                }
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_BUL_MODIFY_SUC);
                break;
            case "16":
                if (FamilyMgr.i != null && FamilyMgr.i.self_familyInfo != null)
                {
                    FamilyMgr.i.self_familyInfo.f_name = FDelcareUI.newContent;
                }
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_NAME_MODIFY_SUC);
                break;
            // Donation: the family's money total and expire_time come from the reply, while the
            // amount given comes from the sent request. That amount is added to the player's own
            // donation and taken from rmbMoney. For example, giving 50 with t_juanxian at 100
            // makes it 150 and lowers rmbMoney by 50.
            case "8":
                Hashtable jxTable = json.GetRecd<Hashtable>("familyListData");
                int money = CommonUtils.GetVal<int>(jxTable, "money");
                int addMoney = json.GetSend<int>("money");

                FamilyMgr.i.self_familyInfo.expire_time = CommonUtils.GetVal<string>(jxTable, "expire_time");
                FamilyMgr.i.selfInfo.t_juanxian += addMoney;
                FamilyMgr.i.self_familyInfo.f_money = money;
                DataFactory.MyUserData.rmbMoney -= addMoney;

                if (FJuanXianUI.i.isAct)
                {
                    FJuanXianUI.i.ShowTipDlg(LocalLang.FAMILY_JUANXIAN_SUC + "," + LocalLang.FAMILY_SELF_JUANXIAN + FamilyMgr.i.selfInfo.t_juanxian);
                    FJuanXianUI.i.FreshUI();
                }
                if (FMainPageUI.i.isAct)
                {
                    FMainPageUI.i.FreshFamilyUI();
                }
                break;

            // Cases 9, 10 and 11 raise the family level, storage level or shop level by one
            // locally. Family money is then set to the balance the reply reports.
            case "9":
                FamilyMgr.i.self_familyInfo.f_level++;

                Hashtable lvTable = json.GetRecd<Hashtable>("familyListData");
                int money_1 = CommonUtils.GetVal<int>(lvTable, "money");
                FamilyMgr.i.self_familyInfo.f_money = money_1;

                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_SUC);
                    FUpgradeUI.i.FreshUI();
                }
                break;

            case "10":
                // After storage level rises, the slot 200 capacity is read again for the new
                // level.
                FamilyMgr.i.self_familyInfo.f_storage_lv++;
                StorageMgr.i.storageMaxDogs[200] = StorageMgr.i.fStorageMaxDogs[FamilyMgr.i.self_familyInfo.f_storage_lv];

                Hashtable stTable = json.GetRecd<Hashtable>("familyListData");
                int money_2 = CommonUtils.GetVal<int>(stTable, "money");
                FamilyMgr.i.self_familyInfo.f_money = money_2;

                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_SUC);
                    FUpgradeUI.i.FreshUI();
                }
                break;
            case "11":
                FamilyMgr.i.self_familyInfo.f_shop_lv++;

                Hashtable shTable = json.GetRecd<Hashtable>("familyListData");
                int money_3 = CommonUtils.GetVal<int>(shTable, "money");
                FamilyMgr.i.self_familyInfo.f_money = money_3;

                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_SUC);
                    FUpgradeUI.i.FreshUI();
                }
                break;
            // Leadership transfer: the target id comes from the sent request and the target's
            // Base64 encoded nickname from the reply. The player's own post becomes
            // FAMILY_POST_105 both in selfInfo and in MyUserData.
            case "15":
                string userid = json.GetSend<string>("t_user_id");
                string nickname = json.GetRecd<string>("nick_name");

                FamilyMgr.i.self_familyInfo.f_leaderName = CommonUtils.Base64Decode(nickname);
                FamilyMgr.i.self_familyInfo.f_leaderId = userid;
                FamilyMgr.i.selfInfo.t_post = SysConfig.FAMILY_POST_105;
                DataFactory.MyUserData.family_post = SysConfig.FAMILY_POST_105;

                // Within the fmembersDic group keyed FAMILY_POST_105, the target's entry gets post
                // FAMILY_POST_100 and the player's entry gets FAMILY_POST_105, each only if
                // present. The entries stay in that group; they are not moved to another key.
                if (FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_105].Count != 0)
                {
                    if (FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_105].ContainsKey(userid))
                    {
                        FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_105][userid].t_post = SysConfig.FAMILY_POST_100;
                    }
                    if (FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_105].ContainsKey(FamilyMgr.i.selfInfo.t_userid))
                    {
                        FamilyMembersMgr.i.fmembersDic[SysConfig.FAMILY_POST_105][FamilyMgr.i.selfInfo.t_userid].t_post = SysConfig.FAMILY_POST_105;
                    }
                }

                FamilyAssignUI.i.ShowTipDlg(LocalLang.FAMILY_ZR_SUC);
                break;
        }
    }

    /// <summary>
    /// Runs the base failure handling, then chooses a tip for the screen that sent the request.
    /// Where ret_type is checked, an unlisted or missing value falls back to CONTROL_FAILED.
    /// </summary>
    public override void DoFail(JSONObject json)
    {
        base.DoFail(json);

        string cmd = json.GetSend<string>("cmd");

        switch (cmd)
        {
            case "2":
                // A failed create clears self_familyInfo, so no partial family stays cached.
                FamilyMgr.i.self_familyInfo = null;
                string createTip = string.Empty;
                string createRet = json.GetRecd<string>("ret_type");
                // Only ret_type "2" has its own tip, FAMILY_NAME_EXITS.
                switch (createRet)
                {
                    case "2":
                        createTip = LocalLang.FAMILY_NAME_EXITS;
                        break;
                }
                if (string.IsNullOrEmpty(createTip))
                {
                    createTip = LocalLang.CONTROL_FAILED;
                }
                CreateFamilyUI.i.ShowTipDlg(createTip);
                break;
            case "6":
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_DEL_MODIFY_FAILED);
                break;
            case "7":
                FDelcareUI.ShowTiShi(LocalLang.FAMILY_BUL_MODIFY_FAILED);
                break;
            case "8":
                if (FJuanXianUI.i.isAct)
                {
                    FJuanXianUI.i.ShowTipDlg(LocalLang.FAMILY_JUANXIAN_FAILED);
                }
                break;
            // The three upgrade kinds share one failure tip.
            case "9":
            case "10":
            case "11":
                if (FUpgradeUI.i.isAct)
                {
                    FUpgradeUI.i.ShowTipDlg(LocalLang.FAMILY_UPLVL_FAILED);
                }
                break;
            case "15":
                string assignTip = string.Empty;
                string assignRet = json.GetRecd<string>("ret_type");
                // Only ret_type "7" maps to FAMILY_NOT_HAVE_MEM.
                switch (assignRet)
                {
                    case "7":
                        assignTip = LocalLang.FAMILY_NOT_HAVE_MEM;
                        break;
                }
                if (string.IsNullOrEmpty(assignTip))
                {
                    assignTip = LocalLang.CONTROL_FAILED;
                }
                FamilyAssignUI.i.ShowTipDlg(assignTip);
                break;
        }
    }

    /// <summary>
    /// Reads each field of one server row with CommonUtils.GetVal; name, leader nickname,
    /// declaration and bulletin arrive Base64 encoded and are decoded. headURL is built from the
    /// id, so id 42 gives "family_img/42.jpg". f_fix is looked up in FamilyMgr.i.familyFixDic by
    /// level, so that dictionary needs an entry for every level the server sends.
    /// </summary>
    public static FamilyInfo ParseFamilyTable(Hashtable table)
    {
        FamilyInfo info = new FamilyInfo();

        info.f_id = CommonUtils.GetVal<int>(table, "id");
        info.headURL = "family_img/" + info.f_id + ".jpg";
        info.imgVer = CommonUtils.GetVal<int>(table, "img_ver");
        info.f_name = CommonUtils.GetVal<string>(table, "name");
        info.f_name = CommonUtils.Base64Decode(info.f_name);
        info.f_level = CommonUtils.GetVal<int>(table, "level");
        info.f_fix = FamilyMgr.i.familyFixDic[info.f_level];
        info.f_money = CommonUtils.GetVal<int>(table, "money");
        info.f_leaderId = CommonUtils.GetVal<string>(table, "user_id");
        info.f_leaderName = CommonUtils.GetVal<string>(table, "nick_name");
        info.f_leaderName = CommonUtils.Base64Decode(info.f_leaderName);
        info.f_declare = CommonUtils.GetVal<string>(table, "declaration");
        info.f_declare = CommonUtils.Base64Decode(info.f_declare);
        info.f_bulletin = CommonUtils.GetVal<string>(table, "bulletin");
        info.f_bulletin = CommonUtils.Base64Decode(info.f_bulletin);
        info.f_num = CommonUtils.GetVal<int>(table, "num");
        info.f_pangming = CommonUtils.GetVal<int>(table, "pming");
        info.f_shop_lv = CommonUtils.GetVal<int>(table, "shop_lvl");
        info.f_storage_lv = CommonUtils.GetVal<int>(table, "store_lvl");
        info.device_store = CommonUtils.GetVal<string>(table, "store_vals");
        info.device_shop = CommonUtils.GetVal<string>(table, "shop_vals");
        info.expire_time = CommonUtils.GetVal<string>(table, "expire_time");

        // f_num was first read from "num" and is set again here from "people_cnt", so "people_cnt"
        // decides the stored count.
        info.f_num = CommonUtils.GetVal<int>(table, "people_cnt");
        return info;
    }

    /// <summary>
    /// Parses every row, then appends them to the list cached under s_index, or stores them as a
    /// new list when the key is new. Returns the previous count of that list, or 0 for a new key.
    /// </summary>
    public static int PareseFamilyData(ArrayList list)
    {
        int startPos = 0;

        List<FamilyInfo> info = new List<FamilyInfo>();
        foreach (Hashtable table in list)
        {
            FamilyInfo fInfo = FamilyListAction.ParseFamilyTable(table);
            info.Add(fInfo);
        }
        if (FamilyMgr.i.familiesDic.ContainsKey(FamilyMgr.i.s_index))
        {
            startPos = FamilyMgr.i.familiesDic[FamilyMgr.i.s_index].Count;
            FamilyMgr.i.familiesDic[FamilyMgr.i.s_index].AddRange(info);
        }
        else
        {
            FamilyMgr.i.familiesDic[FamilyMgr.i.s_index] = info;
        }

        // For the key " ", a page of fewer than 20 rows, for example 15, marks the list as ended.
        // Other keys are marked ended only by an empty page in DoSuccess.
        if (FamilyMgr.i.s_index == " " && info.Count < 20)
        {
            FamilyMgr.i.familiesEndDic[" "] = true;
        }

        return startPos;
    }
}
