/*
 * Runs a message panel built from GUITextures. Start looks up resource sizes through ResInfoMgr,
 * builds the top, middle and bottom backgrounds, the close and next buttons and a text element,
 * and puts all six at one depth. It then sets IsAct to true, which activates the hierarchy and
 * calls NextMsg. NextMsg reads the message at nowMsgIdx from a local list and, when one exists,
 * sizes and places the panel around its wrapped text. MouseDown and MouseUp swap button textures;
 * Next advances and Close sets IsAct to false, which clears the static instance and destroys the
 * component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewMsgUI : BaseUI
{
    public Texture2D picTop;
    public Texture2D picMid;
    public Texture2D picBtm;
    public Texture2D picBtnClose;
    public Texture2D picBtnCloseDown;
    public Texture2D picBtnNext;
    public Texture2D picBtnNextDown;
    private GUITexture bgTop;
    private GUITexture bgMid;
    private GUITexture bgBtm;
    private GUITexture btnClose;
    private GUITexture btnNext;
    private GUIText txtMsg;
    private static NewMsgUI _i;
    private float midV;
    private float initX;
    private bool isAct;
    private ResInfo bgBtmInfo;
    private ResInfo bgMidInfo;
    private ResInfo picBtnCloseInfo;
    private int nowMsgIdx;
    /// <summary>
    /// Skips loading while an instance is showing; otherwise loads the NEW_MSG_UI scene and stores
    /// paramVals under that key.
    /// </summary>
    public static void OpenUI(params object[] paramVals)
    {
      if ((UnityEngine.Object) NewMsgUI.i != (UnityEngine.Object) null && NewMsgUI.i.IsAct)
        return;
      BaseUI.LoadLevel(BaseUI.NEW_MSG_UI);
      BaseUI.pVals[BaseUI.NEW_MSG_UI] = paramVals;
    }

    public static void Unact()
    {
      if ((UnityEngine.Object) NewMsgUI.i == (UnityEngine.Object) null)
        return;
      NewMsgUI.i.IsAct = false;
    }

    public bool IsAct
    {
      get
      {
        return this.isAct;
      }
      // Not guarded against repeats: each true calls NextMsg again, and false clears _i and
      // destroys this component.
      set
      {
        this.isAct = value;
        this.gameObject.SetActiveRecursively(this.isAct);
        if (this.isAct)
        {
          this.NextMsg();
        }
        else
        {
          this.GC();
          Tool.Destroy((Component) this);
        }
      }
    }

    public void GC()
    {
      NewMsgUI._i = (NewMsgUI) null;
    }

    public static NewMsgUI i
    {
      get
      {
        return NewMsgUI._i;
      }
    }

    public void Awake()
    {
      // Needs Global.i to exist, because the panel is re-parented under it before it registers as
      // the instance.
      this.transform.parent = Global.i.transform;
      NewMsgUI._i = this;
    }

    public void Start()
    {
      // Horizontal base position; the close button sits 80 to the right of it and the next button
      // 280 to the right.
      this.initX = 200f;
      string path1 = "Scene/SettleUI/MsgRes/tips_panel_03";
      this.bgBtmInfo = ResInfoMgr.i.GetPic(path1);
      string path2 = "Scene/SettleUI/MsgRes/tips_panel_02";
      this.bgMidInfo = ResInfoMgr.i.GetPic(path2);
      this.picBtnCloseInfo = ResInfoMgr.i.GetPic("Lang/Close");
      this.bgTop = Tool.BldGuiTt((Texture) this.picTop, this.initX, 0.0f, (Component) this, "Scene/SettleUI/NewsRes/new_message01");
      this.bgMid = Tool.BldGuiTt((Texture) this.picMid, this.initX, 0.0f, (Component) this, "Scene/SettleUI/MsgRes/tips_panel_02");
      this.bgBtm = Tool.BldGuiTt((Texture) this.picBtm, this.initX, 0.0f, (Component) this, "Scene/SettleUI/MsgRes/tips_panel_03");
      this.btnClose = Tool.BldGuiTt((Texture) this.picBtnClose, this.initX + 80f, 0.0f, (Component) this, "Lang/Close");
      this.btnNext = Tool.BldGuiTt((Texture) this.picBtnNext, this.initX + 280f, 0.0f, (Component) this, "Lang/b_next_record");
      (this.txtMsg = FontTool.GetGUITextTC((Component) this, this.initX + this.bgMidInfo.h / 2f, 0.0f)).name = "txtMsg";
      Tool.DepthComp(11500f, new object[6]
      {
        (object) this.bgMid,
        (object) this.bgTop,
        (object) this.bgBtm,
        (object) this.btnClose,
        (object) this.btnNext,
        (object) this.txtMsg
      });
      this.nowMsgIdx = 0;
      // Height of the middle background in pixels, used in NextMsg as the multiplier when
      // stretching it.
      this.midV = (float) this.bgMid.pixelInset.height;
      this.IsAct = true;
    }

    public void NextMsg()
    {
      List<MsgData> msgList = (List<MsgData>) null;
      // Returns without change when there is no list, the list is empty, or every message has
      // already been shown.
      if (msgList == null || msgList.Count <= 0 || this.nowMsgIdx >= msgList.Count)
        return;
      // Post-increment: the current entry is read, then the index advances. Reaching Count hides
      // the next button and moves close to the centre of the bottom piece.
      MsgData msgData = msgList[this.nowMsgIdx++];
      if (this.nowMsgIdx >= msgList.Count)
      {
        Tool.ActComp(false, (Component) this.btnNext);
        Tool.GuiEH((GUIElement) this.btnClose, this.initX + this.bgBtmInfo.h / 2f - this.picBtnCloseInfo.h / 2f);
      }
      else
      {
        Tool.GuiEH((GUIElement) this.btnClose, this.initX + 80f);
      }
      string content = MsgManager.GetMsgContent(msgData);
      string[] lines = Tool.BreakLines(content, 30);
      string text = Tool.Concat(lines);
      this.txtMsg.text = text;
      // Height grows by 48 per line plus one spare line, scaled by bgMidInfo.v. Example: 3 lines
      // give 4 * 48 = 192 units, with the top at hGameV + 96 and the middle's bottom edge at
      // hGameV - 96.
      float midHeight = (float) ((lines.Length + 1) * 48) * this.bgMidInfo.v;
      Tool.GuiEV((GUIElement) this.bgTop, Cons.hGameV + midHeight / 2f);
      Tool.GuiEV((GUIElement) this.bgBtm, Cons.hGameV - midHeight / 2f - this.bgBtmInfo.v);
      Tool.GuiEV((GUIElement) this.bgMid, Cons.hGameV - midHeight / 2f);
      Tool.GuiEV((GUIElement) this.txtMsg, Cons.hGameV + midHeight / 2f);
      // Both buttons sit 40 above the bottom edge of the bottom piece.
      float btnY = Cons.hGameV - midHeight / 2f - this.bgBtmInfo.v + 40f;
      Tool.GuiEV((GUIElement) this.btnClose, btnY);
      Tool.GuiEV((GUIElement) this.btnNext, btnY);
      // The middle background is stretched to the same line count multiplied by its original pixel
      // height.
      Tool.GuiTtPxV(this.bgMid, (float) ((lines.Length + 1) * 48) * this.midV);
    }

    /// <summary>
    /// Shows the pressed texture on press; MouseUp swaps it back.
    /// </summary>
    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
      if ((UnityEngine.Object) guiE == (UnityEngine.Object) this.btnNext)
      {
        this.btnNext.texture = (Texture) this.picBtnNextDown;
      }
      else
      {
        if (!((UnityEngine.Object) guiE == (UnityEngine.Object) this.btnClose))
          return;
        this.btnClose.texture = (Texture) this.picBtnCloseDown;
      }
    }

    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
      if ((UnityEngine.Object) guiE == (UnityEngine.Object) this.btnNext)
      {
        this.NextMsg();
        this.btnNext.texture = (Texture) this.picBtnNext;
      }
      else
      {
        if (!((UnityEngine.Object) guiE == (UnityEngine.Object) this.btnClose))
          return;
        // Clearing IsAct destroys the component first; the index and texture are reset after that.
        this.IsAct = false;
        this.nowMsgIdx = 0;
        this.btnClose.texture = (Texture) this.picBtnClose;
      }
    }
}
