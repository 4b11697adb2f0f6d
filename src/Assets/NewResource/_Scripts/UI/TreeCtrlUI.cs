using UnityEngine;

/// <summary>
/// Handles the tree action buttons through MouseGo's press and release callbacks. A press swaps the
/// button's Background sprite to its "Down" name; a release runs the action and restores the normal
/// sprite. Watering and shaking only act in the yard. In the player's own room, the shake button
/// reveals the shake-kind buttons allowed by the tree's stage. In a friend's room it sends a shake
/// request directly. ShowPanel hides the kind buttons each time the panel opens, so they appear
/// only after the shake button is pressed.
/// </summary>
public class TreeCtrlUI : MouseGo
{
    public Transform m_btnWater = null;
    public Transform m_btnShakeTree = null;
    public MonoBehaviour m_btnPrimaryShake = null;
    public MonoBehaviour m_btnMiddleShake = null;
    public MonoBehaviour m_btnAdvancedShake = null;

    public static TreeCtrlUI i;

    void Start()
    {
        i = this;
    }

    public void UpdateTreeCtrlPanel()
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
        // Each stage unlocks its own button plus all lower ones. A stage outside 1–3 leaves the
        // buttons as they were.
        switch (myData.m_nStage)
        {
            case TreeData.SMALL_TREE_STAGE:
                {
                    NGUITools.SetActive(m_btnPrimaryShake.gameObject, true);
                    NGUITools.SetActive(m_btnMiddleShake.gameObject, false);
                    NGUITools.SetActive(m_btnAdvancedShake.gameObject, false);
                }
                break;
            case TreeData.MIDDLE_TREE_STAGE:
                {
                    NGUITools.SetActive(m_btnPrimaryShake.gameObject, true);
                    NGUITools.SetActive(m_btnMiddleShake.gameObject, true);
                    NGUITools.SetActive(m_btnAdvancedShake.gameObject, false);
                }
                break;
            case TreeData.BIG_TREE_STAGE:
                {
                    NGUITools.SetActive(m_btnPrimaryShake.gameObject, true);
                    NGUITools.SetActive(m_btnMiddleShake.gameObject, true);
                    NGUITools.SetActive(m_btnAdvancedShake.gameObject, true);
                }
                break;
        }
    }

    public void ShowPanel(bool bshow)
    {
        NGUITools.SetActive(this.gameObject, bshow);
        if (bshow)
        {
            NGUITools.SetActive(m_btnPrimaryShake.gameObject, false);
            NGUITools.SetActive(m_btnMiddleShake.gameObject, false);
            NGUITools.SetActive(m_btnAdvancedShake.gameObject, false);
        }

    }

    public void HidePanel()
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    void OnClickWaterBtn()
    {
        if (Global.i.loc != Locale.Yard)
        {
            return;
        }
        TreeMgr.i.SendWaterRQ();
    }

    void OnClickShakeTreeBtn()
    {
        if (Global.i.loc != Locale.Yard)
        {
            return;
        }

        if (Global.i.IsMyRoom)
        {
            UpdateTreeCtrlPanel();
        }
        else
        {
            // A friend's tree is shaken without a kind or payment code; both are sent as 0.
            TreeMgr.i.SendShakeTreeRQ(0, 0);
        }
    }

    void OnClickPrimaryShakeBtn()
    {
        if (Global.i.loc != Locale.Yard)
        {
            return;
        }

        TreeMgr.i.SendShakeTreeRQ(TreeData.PRIMARY_SHAKE_TREE, TreeData.SHAKE_TREE_BY_COIN);
        return;
    }

    void OnClickMiddleShakeBtn()
    {
        if (Global.i.loc != Locale.Yard)
        {
            return;
        }

        TreeMgr.i.SendShakeTreeRQ(TreeData.MIDDLE_SHAKE_TREE, TreeData.SHAKE_TREE_BY_COIN);
        return;
    }

    void OnClickAdvancedShakeBtn()
    {
        if (Global.i.loc != Locale.Yard)
        {
            return;
        }

        TreeMgr.i.SendShakeTreeRQ(TreeData.ADVANCED_SHAKE_TREE, TreeData.SHAKE_TREE_BY_COIN);
        return;
    }

    //override OnMouseUp 触发就会执行该函数

    public override void MouseUp(Transform tf, Vector3 posi)
    {
        // The normal sprite is restored after the action runs, whether or not the location check
        // let the action through.
        if (tf == m_btnWater)
        {
            OnClickWaterBtn();
            SetBgAtlas(m_btnWater, "watertree");
        }
        else if (tf == m_btnShakeTree)
        {
            OnClickShakeTreeBtn();
            SetBgAtlas(m_btnShakeTree, "shaketree");
        }
        else if (tf == m_btnPrimaryShake.transform)
        {
            OnClickPrimaryShakeBtn();
            SetBgAtlas(m_btnPrimaryShake.transform, "smalltree");
        }
        else if (tf == m_btnMiddleShake.transform)
        {
            OnClickMiddleShakeBtn();
            SetBgAtlas(m_btnMiddleShake.transform, "middletree");
        }
        else if (tf == m_btnAdvancedShake.transform)
        {
            OnClickAdvancedShakeBtn();
            SetBgAtlas(m_btnAdvancedShake.transform, "bigtree");
        }
        else
        {
            // A release on any other transform closes the whole control panel.
            NGUITools.SetActive(this.gameObject, false);
        }
    }

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        // These are independent checks rather than else-if, so a transform matching more than one
        // button gets each matching sprite in turn.
        if (tf == m_btnWater)
        {
            SetBgAtlas(m_btnWater, "watertreeDown");
        }
        if (tf == m_btnShakeTree)
        {
            SetBgAtlas(m_btnShakeTree, "shaketreeDown");
        }
        if (tf == m_btnPrimaryShake.transform)
        {
            SetBgAtlas(m_btnPrimaryShake.transform, "smalltreeDown");
        }
        if (tf == m_btnMiddleShake.transform)
        {
            SetBgAtlas(m_btnMiddleShake.transform, "middletreeDown");
        }
        if (tf == m_btnAdvancedShake.transform)
        {
            SetBgAtlas(m_btnAdvancedShake.transform, "bigtreeDown");
        }
    }

    void SetBgAtlas(Transform tf, string atlasName)
    {
        // Each button needs a child named "Background" with a UISlicedSprite. Despite the method's
        // name, only the sprite name is changed, not the atlas.
        Transform bg = tf.FindChild("Background");
        UISlicedSprite bgSprite = bg.GetComponent<UISlicedSprite>();
        bgSprite.spriteName = atlasName;
    }
}
