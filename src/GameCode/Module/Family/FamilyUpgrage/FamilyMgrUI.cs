/*
 * Drives the family management menu, whose buttons open the info, upgrade, post management and
 * transfer screens or dismiss the family. ClickButtons checks the permission each button needs,
 * hides this menu and opens the target screen. A target whose singleton is still null has never
 * woken, so its root object is activated directly and Awake and Start run; otherwise its OpenUI is
 * called. Post management also refetches post data at most once a minute, and dismissal is sent by
 * DismissFamilyCallBack after confirmation.
 */
using UnityEngine;
using System;

public class FamilyMgrUI : MonoBehaviour {

    static FamilyMgrUI _i;


    public Transform t_UpGradeUI;
    public Transform t_DelcareUI;
    public Transform t_PostMgrUI;
    public Transform t_AssignUI;


    /// <summary>
    /// Time of the last post data request; it is static, so the one-minute limit holds across
    /// reopenings of this menu.
    /// </summary>
    public static DateTime preGuildFreshTime = DateTime.Now;
    public TextMesh txt_title;


    public Transform btn_xuanyan;
    public TextMesh txt_xuanyan;


    public Transform btn_upgrade;
    public TextMesh txt_upgrade;

    public Transform btn_promgr;
    public TextMesh txt_promgr;

    public Transform btn_zhuanrang;
    public TextMesh txt_zhuanrang;

    public Transform btn_dismiss;
    public TextMesh txt_dismiss;

    public static FamilyMgrUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }

    [HideInInspector]
    public bool isAct
    {
        get { return gameObject.active; }
    }

    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);
    }

    void Awake()
    {
        _i = this;
    }


	// Use this for initialization
	void Start () {
        InitFont();
	}

    void InitFont()
    {
        txt_dismiss.font = Global.i.btnFont;
        txt_dismiss.renderer.material = Global.i.btnMat;
        txt_dismiss.text = LocalLang.FAMILY_DISMISS;

        txt_promgr.font = Global.i.btnFont;
        txt_promgr.renderer.material = Global.i.btnMat;
        txt_promgr.text = LocalLang.FAMILY_POST_MGR;


        txt_title.font = Global.i.btnFont;
        txt_title.renderer.material = Global.i.btnMat;
        txt_title.text = LocalLang.FAMILY_MGR;

        txt_upgrade.font = Global.i.btnFont;
        txt_upgrade.renderer.material = Global.i.btnMat;
        txt_upgrade.text = LocalLang.FAMILY_UPLVL_TAG;


        txt_xuanyan.font = Global.i.btnFont;
        txt_xuanyan.renderer.material = Global.i.btnMat;
        txt_xuanyan.text = LocalLang.FAMILY_INFO;


        txt_zhuanrang.font = Global.i.btnFont;
        txt_zhuanrang.renderer.material = Global.i.btnMat;
        txt_zhuanrang.text = LocalLang.FAMILY_ZHUANGRANG;
    }

    void ClickButtons(GameObject obj)
    {
        Transform t = obj.transform;

        if (t == btn_xuanyan)
        {
            // The info screen needs no permission check.
            if (FInfoMgrUI.i == null)
            {
                Tool.NGUIActive(true, new GameObject[] { FMainPageUI.i.tfFInfoMgrUI.gameObject });
            }
            else
            {
                FInfoMgrUI.OpenUI();
            }
            SetAwake(false);
            FMainPageUI.i.SetAwake(false);
        }
        else if (t == btn_upgrade)
        {
            if(FamilyMgr.i.selfInfo == null)
                return ;

            // selfInfo.t_post must be a key of postAuthoryDic; only the bit with value 32 of that
            // post's authory mask is tested.
            if ((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 32) == 0)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                return;
            }

            SetAwake(false);
            if (FUpgradeUI.i == null)
            {
                NGUITools.SetActive(t_UpGradeUI.gameObject, true);
            }
            else
            {
                FUpgradeUI.OpenUI();
            }
            FMainPageUI.i.SetAwake(false);
        }
        else if (t == btn_zhuanrang)
        {
            if (FamilyMgr.i.self_familyInfo.f_leaderId != DataFactory.MyUserId)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                return;
            }

            // Unlike the other screens, this branch leaves FMainPageUI visible.
            SetAwake(false);
            if (FamilyAssignUI.i == null)
            {
                NGUITools.SetActive(t_AssignUI.gameObject, true);
            }
            else
            {
                FamilyAssignUI.OpenUI();
            }
            return;
        }
        else if (t == btn_promgr)
        {
            if (FamilyMgr.i.self_familyInfo.f_leaderId != DataFactory.MyUserId)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                return;
            }

            // A request is sent when posts have not been loaded yet or more than a minute has
            // passed; a second click 30 seconds after the first sends nothing. The post screen
            // opens either way, with whatever data is already held.
            if (!FamilyPostMgr.i.isGetFromNet || DateTime.Now.Subtract(preGuildFreshTime).TotalMinutes > 1)
            {
                preGuildFreshTime = DateTime.Now;
                GameUtils.SendMsg("familypost", "1", new object[] { "id", DataFactory.MyUserData.family_id });
            }
            

            
            SetAwake(false);
            if (FPostMgrUI.i == null)
            {
                NGUITools.SetActive(t_PostMgrUI.gameObject, true);
            }
            else
            {
                FPostMgrUI.OpenUI();
            }
            FMainPageUI.i.SetAwake(false);
            
        }
        else if (t == btn_dismiss)
        {
            if (FamilyMgr.i.self_familyInfo.f_leaderId != DataFactory.MyUserId)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
                return;
            }
            // A family can only be dismissed when it has at most one member.
            if (FamilyMgr.i.self_familyInfo.f_num > 1)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.FAMILY_NO_DELETE_ALL_MEMBER, LocalLang.OK);
                return;
            }
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_DISMISS_INS, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, DismissFamilyCallBack);

        }
    }

    /// <summary>
    /// Unlike the sub-screens' Close, this reopens only the main page.
    /// </summary>
    void Close()
    {
        SetAwake(false);
        FMainPageUI.OpenUI();
    }

    /// <summary>
    /// param is not read; sends the dismiss request for the current family id.
    /// </summary>
    public void DismissFamilyCallBack(System.Object param)
    {
        GameUtils.SendMsg("familylist", "3", new object[] { "id", FamilyMgr.i.self_familyInfo.f_id});
    }
}
