/*
 * The dialog builds its GUI elements lazily on the first Show(true), and each time it is shown the
 * amount resets to STEP. Minus and plus change the amount by STEP, never going below STEP. OK
 * first checks the amount against the bones held, then sends the request and hides; Cancel only
 * hides.
 */
using UnityEngine;

// The care robot's energy purchase: the bones to pay are set with - and +, OK sends them
// (CareRobotMgr.SendAddEnergyRQ); the server's answer gives the bones left (SetMyBoneNumContent).
public class DialogBuChong : MouseUi
{
    /// <summary>
    /// Both the minimum amount and the increment of the bones to pay.
    /// </summary>
    private const int STEP = 10;

    public Texture2D picBg;
    public Texture2D picBtn;

    private GUITexture bg, btnSub, btnAdd, btnOk, btnCancel;
    private GUIText txtBone, txtNum, txtSub, txtAdd, txtOk, txtCancel;
    private int num = STEP;
    private bool isBuilt;

    private void Build()
    {
        isBuilt = true;
        Vector2 half = CareRobotUI.BtnHalf(picBtn);
        bg = CareRobotUI.BldTt(this, picBg, 330f, 200f, "bg");
        txtBone = FontTool.GetGUITextWhiteMatCC(this, 480f, 400f, DataFactory.MyUserData.allRMB.ToString());
        txtNum = FontTool.GetGUITextWhiteMatCC(this, 480f, 340f, string.Empty);
        btnSub = CareRobotUI.BldTt(this, picBtn, 350f, 270f, "btnSub");
        txtSub = FontTool.GetGuiBtnTextCC(this, 350f + half.x, 270f + half.y, "-");
        btnAdd = CareRobotUI.BldTt(this, picBtn, 530f, 270f, "btnAdd");
        txtAdd = FontTool.GetGuiBtnTextCC(this, 530f + half.x, 270f + half.y, "+");
        btnOk = CareRobotUI.BldTt(this, picBtn, 380f, 210f, "btnOk");
        txtOk = FontTool.GetGuiBtnTextCC(this, 380f + half.x, 210f + half.y, LocalLang.OK);
        btnCancel = CareRobotUI.BldTt(this, picBtn, 500f, 210f, "btnCancel");
        txtCancel = FontTool.GetGuiBtnTextCC(this, 500f + half.x, 210f + half.y, LocalLang.UITxtConst.BTNCANCEL);
        Tool.DepthComp(9100f, bg, txtBone, txtNum, btnSub, txtSub, btnAdd, txtAdd, btnOk, txtOk, btnCancel, txtCancel);
    }

    public void Show(bool show)
    {
        // Hiding before the first build does nothing, so a hide request never builds the elements.
        if (!isBuilt)
        {
            if (!show) return;
            Build();
        }
        Tool.ActComp(show, bg, txtBone, txtNum, btnSub, txtSub, btnAdd, txtAdd, btnOk, txtOk, btnCancel, txtCancel);
        if (show)
        {
            num = STEP;
            UpdNum();
        }
    }

    public void SetMyBoneNumContent(int rmb)
    {
        // Before the first build this update is skipped; Build reads allRMB itself when it runs.
        if (isBuilt) txtBone.text = rmb.ToString();
    }

    private void UpdNum()
    {
        txtNum.text = LocalLang.ROBOT_ADD_NUM + num;
    }

    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (guiE == btnSub || guiE == txtSub)
        {
            // Never drops under STEP: at 10, minus leaves 10; at 30, it gives 20.
            num = Mathf.Max(STEP, num - STEP);
            UpdNum();
        }
        else if (guiE == btnAdd || guiE == txtAdd)
        {
            num += STEP;
            UpdNum();
        }
        else if (guiE == btnOk || guiE == txtOk)
        {
            // The amount is checked against the bones held locally before sending; a shortfall
            // shows a notice and keeps the dialog open.
            if (num > DataFactory.MyUserData.allRMB)
            {
                NoticeUi.iNote(LocalLang.ROBOT_BONE_LACK);
                return;
            }
            CareRobotMgr.i.SendAddEnergyRQ(num);
            Show(false);
        }
        else if (guiE == btnCancel || guiE == txtCancel)
        {
            Show(false);
        }
    }
}
