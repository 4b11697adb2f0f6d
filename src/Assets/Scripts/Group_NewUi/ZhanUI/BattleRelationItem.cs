/*
 * Drives the action panel for a relation entry, meaning another cat's GameData, shown in the
 * battle bag, with Check, Visit and React or Release buttons. OnInit shows the entry's battle
 * description and places the shared panel. It switches the third button to Release unless the
 * entry is the current cat's master. OnFreeEvent starts a revolt battle against a master, capped
 * by a revolt count, or otherwise asks the server to free that servant. Both of those paths then
 * reopen the relation tab.
 */
using UnityEngine;

public class BattleRelationItem : MonoBehaviour
{
    public TextMesh txt_Check;
    public TextMesh txt_Equip;
    public TextMesh txt_Stregth;
    public GameObject bg_Check;
    public GameObject bg_Stregth;
    public GameObject bg_Equip;
    [HideInInspector]
    public GameData data;

    public static BattleRelationItem _i;
    public static BattleRelationItem i { get { return _i; } }
    void Awake()
    {
        _i = this;
        initFont();
    }

    void initFont()
    {
        if (txt_Check)
        {
            txt_Check.font = Global.i.nFont;
            txt_Check.renderer.material = Global.i.nFontMat;
            txt_Check.text = LocalLang.Battle.Battle_Check;
        }
        if (txt_Equip)
        {
            txt_Equip.font = Global.i.nFont;
            txt_Equip.renderer.material = Global.i.nFontMat;
            // The middle button reuses txt_Equip but shows the visit caption, and OnBaifangEvent
            // handles it.
            txt_Equip.text = LocalLang.UITxtConst.BTNVISIT;
        }
        if (txt_Stregth)
        {
            txt_Stregth.font = Global.i.nFont;
            txt_Stregth.renderer.material = Global.i.nFontMat;
            // The react caption set here stays only while the selected entry is the current cat's
            // master; OnInit switches it to release otherwise.
            txt_Stregth.text = LocalLang.Battle.Battle_React;
        }
    }
    public void OnCheckEvent() {
        CheckUI.i.CheckRelation(data);
    }

    public void OnBaifangEvent() {
        // Nothing happens without a selected entry; otherwise the owner is visited and the bag
        // closes.
        if (data != null) { 
            ParkMgr.i.VisitUser(data.UserId);
            BattleBagUI.i.OnClickClose(); 
        }
    }

    private void SetTextRelease() {
        if (txt_Stregth) {
            txt_Stregth.font = Global.i.nFont;
            txt_Stregth.renderer.material = Global.i.nFontMat;
            txt_Stregth.text = LocalLang.Battle.Battle_Release;
        }
    }

    public void OnFreeEvent()
    {
        // Identifies the selected entry by its owner and dog id so it can be compared with the
        // current cat's master.
        CatID mySevant = new CatID(data.UserId , data.dogId);
        ///当前是我的meishi是否放走
        if (BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.Equals(mySevant))
        {
            int times = ClientBattleManager.i.GetRevoltCount(BattleBagUI.i.curCatData.dogId, BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.userId, BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.index);
            // For example, with a cap of 3 and 3 earlier revolts, a notice is shown and the method
            // returns before the tab reset below.
            if (times >= BattleDataCons.MAX_REVOLT_TIMES)
            {
                NoticeUi.iNote(LocalLang.Battle.already_max_revolt);
                return;
            }
            else
            {
                // The current cat is the challenger and the selected master is the target.
                ClientBattleManager.i.RequestBattle(BattleBagUI.i.curCatData.UserId, BattleBagUI.i.curCatData.dogId, data.UserId, data.dogId, BattleType.BT_REVOLT);
                BattleBagUI.i.OnClickClose();
            }
        }
        else
        {
            Debug.Log("shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang");
            // The arguments go in the order dogId, then the servant's user id and index.
            ClientBattleManager.i.ServerNotify(BattleCmd.ReqFreeServant,new object[]{data.dogId, mySevant.userId, mySevant.index
            });
        }
        // Reached after both the revolt request and the free request, so the relation list is
        // redrawn on either path.
        BattleBagUI.i.tf_Ralation.spriteName = "tap1";
        BattleBagUI.i.OnClickMenuRalation();
    }
    public void OnInit(GameObject go, BattleBeforeBaseItem proj)
    {
        Debug.Log("OnInit" + go.name);
        if (go)
        {
            if (FactoryBeforeItem.i.baseitem)
            {
                FactoryBeforeItem.i.baseitem.Selected(false);
            }
            BattleBeforeBaseItem battleBaseItem = (BattleBeforeBaseItem)proj;
            data = (GameData)(battleBaseItem.Data);
            proj.Selected(true);

            BattleBagUI.i.FreshDes(data.battleData);

            CatID mySevant = new CatID(data.UserId, data.dogId);

            FactoryBeforeItem.i.dataob.transform.parent = go.transform;

            // The master entry puts the panel at (-150, 155); other entries put it at (-71, 74).
            if (BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.Equals(mySevant) == true)
            {
                FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-150, 155, 0);
            }
            else
            {
                FactoryBeforeItem.i.dataob.transform.localPosition = new Vector3(-71, 74, 0);
            }
            FactoryBeforeItem.i.dataob.transform.localEulerAngles = Vector3.zero;
            FactoryBeforeItem.i.dataob.transform.localScale = Vector3.one;
            FactoryBeforeItem.i.baseitem = proj;

            CatID catID = new CatID(data.UserId, data.dogId);
            // The same master check decides the caption: every entry except the master gets
            // Release.
            if (BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.Equals(catID) == false)
            {
                SetTextRelease();
            }
        }
    }
}
