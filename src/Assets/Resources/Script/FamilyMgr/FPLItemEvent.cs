/*
 * Drives one row of the post list: it shows a post name and, in edit mode, a right-hand button
 * that opens an input for renaming the post. Selected shows or hides the button, and ClickRight
 * alternates between editing and saving. Saving writes a non-empty input into
 * FamilyPostMgr.i.postAuthoryDic, and ClickRight calls FPostMgrUI.i.FreshRightClick with false
 * while editing and true afterwards.
 */
using UnityEngine;

public class FPLItemEvent : MonoBehaviour {
    public YxInput yx_input;
    public TextMesh txt_name;
    public Transform btn_right;//右边按钮


    /// <summary>
    /// True while the rename input is open. Selected resets it to false.
    /// </summary>
    public bool state;

    public FamilyPostAuthory data;
    void Start()
    {
        InitFont();
    }

    private void InitFont()
    {
        yx_input.label.font = Global.i.nFont;
        yx_input.label.renderer.material = Global.i.nFontMat;
        txt_name.font = Global.i.nFont;
        txt_name.renderer.material = Global.i.nFontMat;
    }

    public void InitUI(FamilyPostAuthory data)
    {
        this.data = data;
        txt_name.text = data.postName;
    }

    public void Selected(bool isSelected)
    {
        if (isSelected)
        {
            state = false;
            NGUITools.SetActive(btn_right.gameObject, true);
            // The button's "bg" child sprite shows "modify" while not editing and "sava" while
            // editing.
            Transform c = btn_right.Find("bg");
            UISprite sprite = c.gameObject.GetComponent<UISprite>();
            sprite.spriteName = "modify";
            NGUITools.SetActive(yx_input.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(btn_right.gameObject, false);
            NGUITools.SetActive(yx_input.gameObject, false);
        }
    }

    private void  ClickRight()
    {
        Debug.LogWarning("clickRight ......");
        // On save, an empty input is refilled with the current post name and nothing is stored.
        // Otherwise the new name replaces the entry in postAuthoryDic, which throws if the post id
        // is missing.
        if (state)
        {
            if (string.IsNullOrEmpty(yx_input.text))
            {
                yx_input.text = data.postName;
            }
            else
            {
                FamilyPostMgr.i.postAuthoryDic[data.postId].postName = yx_input.text;
            }
           
        }
        state = !state;
        Transform c = btn_right.Find("bg");
        UISprite sprite = c.gameObject.GetComponent<UISprite>();
        if (state)
        {
           
            NGUITools.SetActive(yx_input.gameObject, true);
            sprite.spriteName = "sava";
            FPostMgrUI.i.FreshRightClick(false);
        }
        else
        {
            NGUITools.SetActive(yx_input.gameObject, false);
            sprite.spriteName = "modify";
            FPostMgrUI.i.FreshRightClick(true);
        }
    }

    /// <summary>
    /// Reports editing from the input's active flag rather than from state.
    /// </summary>
    public bool isEdit()
    {
        return yx_input.gameObject.active;
    }
}
