using UnityEngine;

/// <summary>
/// Fills the tree info panel from the current room's tree: the player's own tree in their own room,
/// the friend's tree otherwise. UpdateTreeInfo derives the level from the total watering count
/// using cumulative experience bands, derives the stage from the level, then writes the labels and
/// sets the progress bar. ShowPanel only restores which counter group is visible and does not
/// refresh text, so UpdateTreeInfo must run to show new values. Start registers the static instance
/// and applies the shared font and material.
/// </summary>
public class TreeInfoUI : MonoBehaviour
{
    public TextMesh m_treeStage;
    public TextMesh m_treeLevel;
    public TextMesh m_myWaterTimes;
    public TextMesh m_friendWaterTimes;
    public TextMesh m_shakeTreeTimes;
    public TextMesh m_leafLabel;
    public TextMesh m_btnLabel;
    public TextMesh m_btnDuihuan;
    public Transform m_panel;
    public ProgressCtrl m_progressCtrl;

    public static TreeInfoUI i;

    void Start()
    {
        // Other scripts reach this panel through the static i, so it is only usable after Start
        // has run.
        i = this;
        m_treeStage.font = Global.i.font;
        m_treeLevel.font = Global.i.font;
        m_myWaterTimes.font = Global.i.font;
        m_friendWaterTimes.font = Global.i.font;
        m_shakeTreeTimes.font = Global.i.font;
        m_leafLabel.font = Global.i.font;
        m_btnDuihuan.font = Global.i.font;
        m_btnLabel.font = Global.i.font;
        m_treeStage.renderer.material = Global.i.fontOrgMat;
        m_treeLevel.renderer.material = Global.i.fontOrgMat;
        m_myWaterTimes.renderer.material = Global.i.fontOrgMat;
        m_friendWaterTimes.renderer.material = Global.i.fontOrgMat;
        m_shakeTreeTimes.renderer.material = Global.i.fontOrgMat;
        m_leafLabel.renderer.material = Global.i.fontOrgMat;
        m_btnDuihuan.renderer.material = Global.i.fontOrgMat;
        m_btnLabel.renderer.material = Global.i.fontOrgMat;
    }

    public void UpdateTreeInfo()
    {
        TreeData myData;
        if (Global.i.IsMyRoom)
        {
            myData = TreeMgr.i.m_myTreeData;
        }
        else
        {
            myData = TreeMgr.i.m_friendTreeData;
        }

        //calculate level
        int nLevel = 0;
        // Each entry of TREE_EXP_VALUE is one level's band width, and nLevel accumulates the lower
        // bound. Example: with bands {3, 5} and a total of 6, band [0,3) fails, then [3,8)
        // matches, giving level 1. A total beyond the last band assigns nothing, so the previous
        // m_nLevel stays.
        for (int i = 0; i < Constants.TREE_EXP_VALUE.Length; ++i)
        {
            if (myData.m_nTotalWaterTime >= nLevel && myData.m_nTotalWaterTime < nLevel + Constants.TREE_EXP_VALUE[i])
            {
                myData.m_nLevel = i; 
                break;
            }
            nLevel += Constants.TREE_EXP_VALUE[i];
        }

        //calculate stage
        int nStage = 0;
        // This uses the same band walk, counted in levels instead of waterings. Storing i + 1
        // makes the result line up with the stage codes 1–3. A level past all bands keeps the old
        // stage.
        for (int i = 0; i < Constants.TREE_STAGE_WITH_LEVEL.Length; ++i)
        {
            if (myData.m_nLevel >= nStage && myData.m_nLevel < nStage + Constants.TREE_STAGE_WITH_LEVEL[i])
            {
                myData.m_nStage = i + 1;
                break;
            }
            nStage += Constants.TREE_STAGE_WITH_LEVEL[i];
        }

        //update tree info to ui
        switch (myData.m_nStage)
        {
            case TreeData.SMALL_TREE_STAGE:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_SMALL;
                break;
            case TreeData.MIDDLE_TREE_STAGE:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_MIDDLE;
                break;
            case TreeData.BIG_TREE_STAGE:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_BIG;
                break;
            default:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_SMALL;
                break;
        }

        m_treeLevel.text = myData.m_nLevel.ToString();

        // The bar's maximum is the current level's band width, so m_nLevel must be a valid index
        // into TREE_EXP_VALUE.
        m_progressCtrl.SetSize(1, Constants.TREE_EXP_VALUE[myData.m_nLevel]);
        // expSum is the lower bound of the current level. With bands {3, 5} and total 6, expSum is
        // 3, so the bar shows 3 of 5.
        int expSum = 0;
        for (int i = 0; i < myData.m_nLevel; ++i)
        {
            expSum += Constants.TREE_EXP_VALUE[i];
        }
        m_progressCtrl.SetCurValue(myData.m_nTotalWaterTime - expSum);
        // Activating the bar makes ProgressCtrl redraw on every frame until the value reaches the
        // maximum.
        m_progressCtrl.activeUse(true);
        if (myData.m_waterData.m_nTotalTimes < TreeData.WaterData.TOTAL_FULL_WATERING_TIME)
        {
            m_myWaterTimes.text = string.Format(LocalLang.TreeConst.TREE_MY_WATER_TIME_LABEL, myData.m_waterData.m_nMyWaterTime, TreeData.WaterData.TOTAL_WATERING_TIME_BY_MYSELF);
            // The friend count is not stored; it is derived as the total minus the player's own
            // count. Example: 5 total and 3 own gives 2.
            int friendTimes = myData.m_waterData.m_nTotalTimes - myData.m_waterData.m_nMyWaterTime;
            m_friendWaterTimes.text = string.Format(LocalLang.TreeConst.TREE_FRIEND_WATER_TIME_LABEL, friendTimes, TreeData.WaterData.TOTAL_WATERING_TIME_BY_FRIEND);
            NGUITools.SetActive(m_myWaterTimes.gameObject, true);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, true);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, false);
        }
        else
        {
            m_shakeTreeTimes.text = string.Format(LocalLang.TreeConst.SHAKE_TREE_TIMES_LABEL, myData.m_shakeTreeData.m_nMyShakeTimes, TreeData.ShakeTreeData.OWNER_SHAKE_TIMES);
            NGUITools.SetActive(m_myWaterTimes.gameObject, false);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, false);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, true);
        }

        m_btnLabel.text = LocalLang.TreeConst.SHAKE_TREE_BY_BONE_BUTTON;
        m_btnDuihuan.text = LocalLang.TreeConst.DUIHUAN_BTN_TEXT;
        // The leaf count comes from the owner of the tree being shown.
        if (Global.i.IsMyRoom)
        {
            m_leafLabel.text = string.Format(LocalLang.TreeConst.COLOR_LEAF_COUNT, DataFactory.MyUserData.m_nLeaf);
        }
        else
        {
            m_leafLabel.text = string.Format(LocalLang.TreeConst.COLOR_LEAF_COUNT, DataFactory.OUserData.m_nLeaf);
        }
    }

    public void ShowPanel(bool bshow){
        // The panel is shown or hidden first. The counter-group check below runs even when hiding,
        // and it is skipped if the tree data is missing.
        NGUITools.SetActive(this.gameObject, bshow);
        TreeData myData;
        if (Global.i.IsMyRoom)
        {
            myData = TreeMgr.i.m_myTreeData;
        }
        else
        {
            myData = TreeMgr.i.m_friendTreeData;
        }
        //显示的时候为上次的状态
        if (myData == null)
        {
            return;
        }
        if (myData.m_waterData.m_nTotalTimes < TreeData.WaterData.TOTAL_FULL_WATERING_TIME)
        {
            NGUITools.SetActive(m_myWaterTimes.gameObject, true);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, true);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(m_myWaterTimes.gameObject, false);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, false);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, true);
        }
    }

    /// <summary>
    /// This always reads the player's own tree, whatever room is shown. A stage outside 1–3 leaves
    /// the kind at 0 and still sends the request.
    /// </summary>
    void OnClickShakeByBones()
    {
        int nTreeKind = 0;
        if (TreeMgr.i.m_myTreeData.m_nStage == TreeData.SMALL_TREE_STAGE)
        {
            nTreeKind = TreeData.PRIMARY_SHAKE_TREE;
        }
        else if (TreeMgr.i.m_myTreeData.m_nStage == TreeData.MIDDLE_TREE_STAGE)
        {
            nTreeKind = TreeData.MIDDLE_SHAKE_TREE;
        }
        else if (TreeMgr.i.m_myTreeData.m_nStage == TreeData.BIG_TREE_STAGE)
        {
            nTreeKind = TreeData.ADVANCED_SHAKE_TREE;
        }
        TreeMgr.i.SendShakeTreeRQ(nTreeKind, TreeData.SHAKE_TREE_BY_BONE);
    }

    public void OnClickDuihuanBtn()
    {
        // The panel is hidden before the shop opens.
        ShowPanel(false);

        // 0 ===> 装饰 1 宠物 2 作物 3 兑换 0 economy，装饰
        ShopUi.ActPage(3, 2);
    }

    private void OnClickTitle()
    {
        if (m_panel.gameObject.active)
        {
            NGUITools.SetActive(m_panel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(m_panel.gameObject, true);
        }
        // Refreshes on every toggle, including when hiding, so the data is current the next time
        // it opens.
        UpdateTreeInfo();
    }
}
