/*
 * Fills one row of a family message list: it picks a light or dark background by index, shows a
 * shortened message text and a time stamp, and gives the sender's photo a material shared per
 * user, first with a gender icon and then with a downloaded head image. InitUI must run after data
 * and index are set. Selected shows the watch and visit buttons, and ClickButtons handles a press
 * on either one.
 */
using UnityEngine;
using System;

public class FItemEvent : MonoBehaviour {
    public UITexture photo;
    public TextMesh txt_content;
    public TextMesh txt_time;
    public Transform btn_visit;
    public TextMesh txt_visit;
    public Transform btn_see;
    public TextMesh txt_see;
    public FMsgInfo data;
    public Material mat;
    public UISprite bg;

    [HideInInspector]
    public int index = 0;
    /// <summary>
    /// Line width handed to Tool.BreakLine when the full content is shown in the dialog.
    /// </summary>
    public const int LINENUM = 30;
    public void InitFont() {
        txt_content.font = Global.i.nFont;
        txt_content.renderer.material = Global.i.nFontMat;
        txt_time.font = Global.i.nFont;
        txt_time.renderer.material = Global.i.nFontMat;
        txt_visit.font = Global.i.btnFont;
        txt_visit.renderer.material = Global.i.btnMat;
        txt_visit.text = LocalLang.UITxtConst.BTNVISIT;
        txt_see.font = Global.i.btnFont;
        txt_see.renderer.material = Global.i.btnMat;
        txt_see.text = LocalLang.UITxtConst.BTNWATCH;
    }
    void Awake() {
        InitFont();
    }
    public void InitUI() {
        // Only 0 and 1 set a sprite; any other index keeps the current background.
        if (index == 0) {
            bg.spriteName = "msgwhite";
        } else if (index == 1) {
            bg.spriteName = "msgdark";
        }
        // With no data the row is blanked and its photo and buttons hidden, and InitUI stops here.
        if (data == null) {
            txt_content.text = string.Empty;
            txt_time.text = string.Empty;
            NGUITools.SetActive(btn_see.gameObject, false);
            NGUITools.SetActive(btn_visit.gameObject, false);
            NGUITools.SetActive(photo.gameObject, false);
            return;
        } else {
            NGUITools.SetActive(photo.gameObject, true);
        }
        // Rows of the same user share one cached material, so a texture set later shows in all of
        // them; an unseen user gets a fresh copy of mat.
        if (data != null && FMainPageMgr.i.photoMatDic.ContainsKey(data.userId)) {
            photo.material = FMainPageMgr.i.photoMatDic[data.userId];
        } else {
            photo.material = Instantiate(mat) as Material;
            FMainPageMgr.i.photoMatDic[data.userId] = photo.material;
        }
        string temp = string.Empty;
        // Type 1 puts the sender's name in brackets before the text.
        if (data.type == 1) {
            temp += "【" + data.name + "】";
        }
        // Only the first 12 characters are shown, so a 20-character message shows characters 0 to
        // 11.
        if (data.content.Length > 12) {
            temp += data.content.Substring(0, 12);
        } else {
            temp += data.content;
        }
        NGUITools.SetActive(txt_content.gameObject, true);
        txt_content.text = temp;
        NGUITools.SetActive(txt_time.gameObject, true);
        // Messages from today show the time of day, older ones only the date.
        if (CommonUtils.IsSameDay(CommonUtils.DateParse(data.time), DateTime.Now)) {
            txt_time.text = CommonUtils.DateParse(data.time).ToString("HH:mm:ss");
        } else {
            txt_time.text = CommonUtils.DateParse(data.time).ToString("yyyy-MM-dd");
        }
        SetPhoto();
        Selected(false);
    }
    void SetPhoto() {
        SetCameraPhoto(data);
    }
    public void SetCameraPhoto(FMsgInfo data) {
        UserData info = DataFactory.GetData<UserData>(data.userId);
        // The gender icon stays until the download callback replaces it.
        photo.material.mainTexture = info.IsBoy ? ResRef.i.boyIcon : ResRef.i.girlIcon;
        ImgData imgD = new ImgData();
        imgD.HeadUrl = data.headURL;
        imgD.ImgVer = data.imgVer;
        GameUtils.GetWWW(imgD, GetResCallback, data);
    }
    public void GetResCallback(WWW www, object param) {
        // A failed download or a missing texture leaves the icon in place.
        if (www == null || !string.IsNullOrEmpty(www.error)) {
            return;
        }
        Texture2D tex = www.texture;
        if (tex == null) {
            return;
        }
        photo.material.mainTexture = tex;
    }

    public void Selected(bool isSelected) {
        if (data == null) {
            return;
        }
        NGUITools.SetActive(btn_see.gameObject, isSelected);
        NGUITools.SetActive(btn_visit.gameObject, isSelected);
        // The user's own messages never offer a visit, even when selected.
        if (data.userId == DataFactory.MyUserId) {
            NGUITools.SetActive(btn_visit.gameObject, false);
        }
    }

    void ClickButtons(GameObject obj) {
        Transform btn = obj.transform;
        if (btn == btn_see) {
            string title = string.Empty;
            // Types other than 1 and 2 give the dialog an empty title.
            if (data.type == 1) {
                title = LocalLang.LVS_NEW_CONTENT;
            } else if (data.type == 2) {
                title = LocalLang.NEW_EVENT;
            }
            TipDlg.i.AlertMsg(title, Tool.BreakLine(data.content, LINENUM), LocalLang.OK);
        } else if (btn == btn_visit) {
            ParkMgr.i.VisitUser(data.userId);
            FamilyUI.i.OnDestroy();
        }
    }
}
