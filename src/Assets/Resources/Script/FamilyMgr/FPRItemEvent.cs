/*
 * Shows one authority checkbox and keeps the selected post's authority bitmask in FamilyPostMgr
 * matching it. InitUI sets the box from data.isHave, and OnActivate receives the new check state.
 * It then adds or removes data.id in the mask of the post row held in FPostMgrUI.i.selectedObj.
 */
using UnityEngine;

public class FPRItemEvent : MonoBehaviour {

    [HideInInspector]
    public bool isChecked;

    public TextMesh txt_typeName;
    public UICheckbox checkBox;
    public Transform t_cannotClick;

    public FamilyAuthory data;

    // Use this for initialization
    void Start()
    {
        InitFont();
    }

    private void InitFont()
    {
        txt_typeName.font = Global.i.nFont;
        txt_typeName.renderer.material = Global.i.nFontMat;
    }

    public void SetBoxActive(bool isActive)
    {
        // Shows t_cannotClick when isActive is true and hides it otherwise.
        NGUITools.SetActive(t_cannotClick.gameObject, isActive);
    }

    public void InitUI()
    {
        txt_typeName.text = data.name;
        // Sets the checkbox and the isChecked mirror together from data.isHave.
        if (data.isHave)
        {
            checkBox.isChecked = true;
            isChecked = true;
        }
        else
        {
            checkBox.isChecked = false;
            isChecked = false;
        }
    }

    private void OnActivate(bool isCheck)
    {
        isChecked = isCheck;
        AddPostAuthory(isChecked);
    }

    private void AddPostAuthory(bool isAdd)
    {
        // Stops when FPostMgrUI exists but no post row is selected.
        if(FPostMgrUI.i != null && FPostMgrUI.i.selectedObj == null)
        {
            return;
        }
        FPLItemEvent fplInfo = FPostMgrUI.i.selectedObj.GetComponent<FPLItemEvent>();

        // Posts absent from postAuthoryDic are left unchanged.
        if (FamilyPostMgr.i.postAuthoryDic.ContainsKey(fplInfo.data.postId))
        {
            if (isAdd)
            {
                // The & test stops a repeated check or uncheck from changing the mask twice. With
                // data.id 4, a mask of 1 becomes 5 when checked, stays 5 if checked again, and
                // returns to 1 when unchecked.
                if ((FamilyPostMgr.i.postAuthoryDic[fplInfo.data.postId].authory & data.id) == 0)
                {
                    FamilyPostMgr.i.postAuthoryDic[fplInfo.data.postId].authory += data.id;
                }
            }
            else
            {
                if ((FamilyPostMgr.i.postAuthoryDic[fplInfo.data.postId].authory & data.id) != 0)
                {
                    FamilyPostMgr.i.postAuthoryDic[fplInfo.data.postId].authory -= data.id;
                }
            }
        }
    }
}
