/*
 * Shows one user's profile in two modes that share the same UserData: a read-only view and an edit
 * view whose YxInput fields are filled from that data. Saving copies the inputs back into
 * UserData, syncs the park avatar and friend entry, and sends the fields to the server as a JSON
 * message, plus an optional head-image upload. OpenUI stores the user in a static field before
 * loading the scene, and the new instance's Start reads it. The cat slots are rebuilt each time
 * the read-only view is shown. A second tab builds one achievement row per stage, with a cup or
 * award icon chosen by progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SelfInfo : MonoBehaviour
{

    public TextMesh txtID;

    public UITexture port;
    public UISlicedSprite signBox;
    /// <summary>
    /// Fields with Ch in their name appear only in the edit view (see SetModifyVisiable). Their
    /// parent objects carry the YxInput that InitInput fills. The matching fields without Ch belong
    /// to the read-only view.
    /// </summary>
    public TextMesh txtSign;
    public UISlicedSprite bgSign;
    public TextMesh txtChSign;

    public TextMesh txtNick;
    public UISlicedSprite bgNick;
    public TextMesh txtChNick;

    public TextMesh txtNameTitle;
    public TextMesh txtName;
    public TextMesh txtChNameTitle;
    public UISlicedSprite bgName;
    public TextMesh txtChName;

    public TextMesh txtBirthdayTitle;
    public TextMesh txtBirthday;
    public TextMesh txtChBirthdayTitle;

    public UISlicedSprite bgYY;
    public TextMesh txtYY;
    public UISlicedSprite bgMM;
    public TextMesh txtMM;
    public UISlicedSprite bgDD;
    public TextMesh txtDD;
    public UITexture sex;
    public UISlicedSprite btnMale;
    public UISlicedSprite btnFemale;

    public TextMesh txtXingZuoTitle;
    public TextMesh txtXingZuo;
    public TextMesh txtChXingZuoTitle;
    public UISlicedSprite bgXingZuo;
    public TextMesh txtChXingZuo;

    public TextMesh txtAdrTitle;
    public TextMesh txtAdr;
    public TextMesh txtChAdrTitle;
    public TextMesh txtSexBoy;
    public TextMesh txtSexGirl;
    public UISlicedSprite bgAdr;
    public TextMesh txtChAdr;

    public UISlicedSprite lvl;
    public TextMesh txtLvl;
    public UISlicedSprite exp;
    public TextMesh txtExp;
    public UISlicedSprite family;
    public TextMesh txtFamily;
    /// <summary>
    /// Its sprite shows "modify" or "sava". It is set to "empty" when the shown user is not the
    /// local user.
    /// </summary>
    public UISlicedSprite modifyOrSave;
    /// <summary>
    /// Its sprite name also serves as state: "empty" marks the read-only view, and OnClickBack
    /// ignores clicks while it is set.
    /// </summary>
    public UISlicedSprite back;

    public UITexture vip;//VIP会员头像
    public TextMesh m_tmVipValue;//VIP值

    /// <summary>
    /// Template cloned once per cat slot under parentTransform; each clone's UIDragCamera is
    /// pointed at camera.
    /// </summary>
    public CatItem m_item;
    public Transform parentTransform;
    public UIDraggableCamera camera;

    /// <summary>
    /// True while the edit view is shown; the sex buttons and the portrait change are ignored
    /// otherwise.
    /// </summary>
    private bool bModify;
    /// <summary>
    /// Static so the value set in OpenUI is still there when the newly loaded instance runs Start;
    /// every instance shares it.
    /// </summary>
    private static UserData userData;
    /// <summary>
    /// Indexable copy of userData.dogList made in InitData; its order matches the order of cat
    /// items under parentTransform, which UpdateItems relies on.
    /// </summary>
    private List<GameData> catList;
    public UISlicedSprite portChange;
    /// <summary>
    /// Local path of a newly picked head image; when it is non-empty, CommitInfo(bool) adds an img
    /// field and starts an upload.
    /// </summary>
    private string headURL;

    public UISprite uiSpriteInfo;
    public UISprite uiSpriteAchieve;

    public Transform trans_grid;//UI控件
    public GameObject gameO_item;
    public Texture2D bgCupKing;
    public Texture2D bgCupSliver;
    public Texture2D bgCupCopper;
    public Texture2D bgCupNone;
    public UIDraggableCamera moveCamera;

    public Transform tfInfoParent;
    public Transform tfDogListParent;
    public Transform tfAchieveParent;

    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    private static SelfInfo _i;
    public static SelfInfo i
    {
        get { return _i; }
    }

    /// <summary>
    /// Must run before the scene loads, because Start reads the static userData and does not check
    /// it for null.
    /// </summary>
    public static void OpenUI(UserData d)
    {
        userData = d;
        Native.i.LoadLv("SelfInfo");
    }

    /// <summary>
    /// Order matters: InitData fills catList before NoticeShow, because InitAllCatList returns
    /// early while catList is null.
    /// </summary>
    void Start()
    {
        //tab1  tab2
        uiSpriteInfo.spriteName = "tab1";
        uiSpriteAchieve.spriteName = "tab2";
        Tool.NGUIActive(false, tfAchieveParent);
        Tool.NGUIActive(true, tfInfoParent, tfDogListParent);

        InitData();
        NoticeShow();

        AchieveManager.CheckCatAdoptAchive();
    }


    /// <summary>
    /// Runs every frame so the nickname input is clamped while the user types.
    /// </summary>
    void Update()
    {
        UpdataNick();
    }

    /// <summary>
    /// Registers the instance, parents it under Global's transform, and fills the title labels of
    /// both views with localized text.
    /// </summary>
    public void Awake()
    {
        _i = this;
        _i.transform.parent = Global.i.transform;

        txtBirthdayTitle.text = LocalLang.UITxtConst.BIRTHDAY;
        txtAdrTitle.text = LocalLang.UITxtConst.LOCATION;
        txtNameTitle.text = LocalLang.UITxtConst.NAME;
        txtXingZuoTitle.text = LocalLang.UITxtConst.XINGZUO;

        txtChBirthdayTitle.text = LocalLang.UITxtConst.BIRTHDAY;
        txtChAdrTitle.text = LocalLang.UITxtConst.LOCATION;
        txtChNameTitle.text = LocalLang.UITxtConst.NAME;
        txtChXingZuoTitle.text = LocalLang.UITxtConst.XINGZUO;

        txtSexBoy.text = LocalLang.UITxtConst.BOY;
        txtSexGirl.text = LocalLang.UITxtConst.GIRL;
    }


    public void OnClickBack()
    {
        // An "empty" back sprite means the read-only view is already showing. Edits are not
        // written here: the next switch into edit mode calls UpdataNotice, which refills the
        // inputs from userData and so drops unsaved changes.
        if (back.spriteName == "empty")
        {
            return;
        }
        modifyOrSave.spriteName = "modify";
        NoticeShow();
        bModify = false;
    }


    /// <summary>
    /// 关闭详细信息界面
    /// </summary>
    public void OnClickClose()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 修改或保存数据
    /// </summary>
    public void OnClickModifyOrSave()
    {
        // Only the local user's own profile can be edited.
        if (userData.ID != DataFactory.MyUserData.ID)
        {
            return;
        }
        // Entering edit mode first refreshes the inputs from userData. Leaving it saves through
        // CommitInfo(true), which also updates the server.
        bModify = !bModify;
        if (bModify)
        {
            UpdataNotice();
            modifyOrSave.spriteName = "sava";
            ModifyShow();
        }
        else
        {
            modifyOrSave.spriteName = "modify";
            NoticeShow();
            CommitInfo(true);
        }
    }


    public void OnClickMale()
    {
        if (!bModify)
        {
            return;
        }
        // Acts only when the choice actually changes.
        if (!m_bMale)
        {
            IsMale(true);
        }
    }

    public void OnClickFemale()
    {
        if (!bModify)
        {
            return;
        }
        if (m_bMale)
        {
            IsMale(false);
        }
    }

    /// <summary>
    /// 修改头像
    /// </summary>
    public void OnClickPortChange()
    {
        if (!bModify)
        {
            return;
        }
        // Opens the native camera/photo view; it calls SetLocalImgPath with the chosen image path.
        Native.i.ActView("CameIphoneViewController", new NativeCallback(SetLocalImgPath));
    }

    /// <summary>
    /// Expects the path as a string. HeadUrl keeps only the file name, so "a/b/c.jpg" gives
    /// "c.jpg"; a path without '/' gives LastIndexOf -1 + 1 = 0, so the whole string is kept. The
    /// load always passes the local user's id as its parameter.
    /// </summary>
    private void SetLocalImgPath(object param)
    {
        string sPath = param as string;
        headURL = sPath;

        HeadImgManager.MyImgData.HeadUrl = sPath.Substring(sPath.LastIndexOf('/') + 1);
        GameUtils.StartGetLocalWWW(sPath, LoadEndFunc, DataFactory.MyUserId);
    }

    /// <summary>
    /// The parameter is the user id passed to StartGetLocalWWW. The new texture goes onto this
    /// portrait and, when present, the UserUi head; for the local user, the friend and shop views
    /// are updated as well.
    /// </summary>
    private void LoadEndFunc(WWW res, object param)
    {
        string uid = param as string;
        ImgData img = HeadImgManager.GetImgData(uid);
        Texture2D m2dTexture2D = GameUtils.GetImgToData(img, res);
        port.material.mainTexture = m2dTexture2D;

        if (UserUi.i != null)
            UserUi.i.FreshHead(uid, m2dTexture2D);

        //添加兼容
        if (uid == DataFactory.MyUserId)
        {
            Friend.iUpdMyPic(m2dTexture2D);
            ShopUi.iUpdHead(m2dTexture2D);
        }
    }


    /// <summary>
    /// Always returns true. It hides the modify button for other users, resets edit mode, copies
    /// the cat list and fills both views.
    /// </summary>
    private bool InitData()
    {
        bool bFlag = false;
        bModify = false;

        if (userData.ID != DataFactory.MyUserData.ID)
        {
            modifyOrSave.spriteName = "empty";
        }

        LinkedList<GameData> catLinkList = userData.dogList;
        catList = new List<GameData>();
        foreach (GameData data in catLinkList)
        {
            catList.Add(data);
        }
        UpdataNotice();
        bFlag = true;
        return bFlag;
    }


    /// <summary>
    /// Fills both the read-only labels and the edit inputs from userData. It is called on open, on
    /// entering edit mode and after a save.
    /// </summary>
    private void UpdataNotice()
    {

        txtID.text = "ID:" + userData.ID;

        ImgData headImg = HeadImgManager.GetImgData(userData.ID);
        // With no cached head texture, the NPC id gets its fixed icon. Any other user gets a load
        // request plus a gender default icon to show meanwhile.
        if (headImg.HeadTt == null)
        {
            if (userData.ID == Constants.NPC_SID)
            {
                port.material.mainTexture = ResRef.i.npcIcon;
            }
            else
            {
                HeadImgManager.LoadHead(headImg.key, 2);
                if (userData.IsBoy)
                {
                    port.material.mainTexture = ResRef.i.boyIcon;
                }
                else
                {
                    port.material.mainTexture = ResRef.i.girlIcon;
                }
            }
        }
        else
        {
            port.material.mainTexture = headImg.HeadTt;
        }


        string sign = userData.Sign;
        // Wraps the signature with Tool.BreakLine at 26 before it reaches both views.
        sign = Tool.BreakLine(sign, 26);
        txtSign.text = sign;
        txtChSign.text = sign;
        InitInput(txtChSign.transform, sign);

        string nickName = userData.NickName;
        txtNick.text = nickName;
        txtChNick.text = nickName;
        InitInput(txtChNick.transform, nickName);

        string name = userData.RealName;
        txtName.text = name;
        txtChName.text = name;
        InitInput(txtChName.transform, name);


        string birthday = userData.Birthday;
        txtBirthday.text = birthday;
        // "1990-05-12" splits into "1990", "05" and "12". Fewer than three parts becomes three
        // empty fields; extra parts beyond the third are ignored.
        string[] bDayArr = birthday.Split('-');
        if (bDayArr.Length < 3)
        {
            bDayArr = new string[] { string.Empty, string.Empty, string.Empty };
        }
        txtYY.text = bDayArr[0];
        InitInput(txtYY.transform, bDayArr[0]);
        txtMM.text = bDayArr[1];
        InitInput(txtMM.transform, bDayArr[1]);
        txtDD.text = bDayArr[2];
        InitInput(txtDD.transform, bDayArr[2]);


        //男生
        if (userData.IsBoy)
        {
            sex.material.mainTexture = ResRef.i.boySex;
        }
        else
        {
            sex.material.mainTexture = ResRef.i.girlSex;
        }
        // IsMale also sets sltSex, so a save without touching the sex buttons resends the current
        // value.
        IsMale(userData.IsBoy);


        //用户等级
        string levelStr = string.Empty + userData.level;
        txtLvl.text = levelStr;

        string xingzuo = userData.Constellation;
        txtXingZuo.text = xingzuo;
        txtChXingZuo.text = xingzuo;
        InitInput(txtChXingZuo.transform, xingzuo);

        string adr = userData.Address;
        txtAdr.text = adr;
        txtChAdr.text = adr;
        InitInput(txtChAdr.transform, adr);


        // 设置VIP会员
        vip.material.mainTexture = ResRef.i.vipLvs(userData.vipLvl);
        m_tmVipValue.text = userData.vipVal.ToString();

        string expStr = string.Empty + userData.exp;
        txtExp.text = expStr + "/" + userData.levelExp;

        string familyStr = userData.familyName;
        txtFamily.text = familyStr;
    }


    /// <summary>
    /// Counts ASCII characters as width 1 and all others as 2. When the running width reaches 17,
    /// the text is cut before the character that reached it. For example, eight wide characters
    /// give 16, and a ninth gives 18, so eight are kept; with only ASCII, the 17th character is
    /// dropped, leaving 16. This runs every frame in either view.
    /// </summary>
    private void UpdataNick()
    {
        YxInput nickInput = (YxInput)txtChNick.transform.parent.gameObject.GetComponent("YxInput");
        int len = 0;
        int len2 = 0;
        int count = 0;
        string txt = nickInput.text;
        for (int i = 0; i < txt.Length; i++)
        {
            char ch = txt[i];
            count++;
            if (Tool.IsAsc(ch))
                len2 = 1;
            else
                len2 = 2;

            len = len + len2;
            if (len >= 17)
            {
                string str = nickInput.text.Substring(0, count - 1);
                nickInput.SetTxtAndDefault(str);
                break;
            }
        }
    }

    private void InitInput(Transform t, string str)
    {
        // The YxInput lives on the label's parent; its text and default are both set to str.
        YxInput input = (YxInput)t.parent.gameObject.GetComponent("YxInput");
        input.SetTxtAndDefault(str);
    }


    /// <summary>
    /// sltSex holds "1" for male and "2" for female. It is stored in userData.Sex and sent as "us".
    /// </summary>
    private bool m_bMale;
    private string sltSex;
    private void IsMale(bool bMale)
    {
        m_bMale = bMale;
        if (bMale)
        {
            btnMale.spriteName = "maleChoose";
            btnFemale.spriteName = "female";
            sltSex = "1";
        }
        else
        {
            btnMale.spriteName = "male";
            btnFemale.spriteName = "femaleChoose";
            sltSex = "2";
        }
    }

    /// <summary>
    /// Read-only mode: both views' shared header stays on, the edit inputs are hidden and the cat
    /// slots are rebuilt.
    /// </summary>
    private void NoticeShow()
    {
        back.spriteName = "empty";
        SetColVisiable(true);
        SetNoticeVisiable(true);
        SetModifyVisiable(false);

        InitAllCatList();
    }

    /// <summary>
    /// Edit mode shows the back button and removes the cat slots while editing.
    /// </summary>
    private void ModifyShow()
    {
        back.spriteName = "back";
        SetColVisiable(true);
        SetNoticeVisiable(false);
        SetModifyVisiable(true);

        DestroyList();
    }


    private void SetParentActive(Transform child, bool bActive)
    {
        // The input controls are toggled through their container parents as well as the labels
        // themselves.
        NGUITools.SetActive(child.parent.gameObject, bActive);
    }

    private void SetColVisiable(bool bVisiable)
    {
        NGUITools.SetActive(txtID.gameObject, bVisiable);
        NGUITools.SetActive(port.gameObject, bVisiable);
    }

    private void SetModifyVisiable(bool bVisiable)
    {
        //修改界面
        NGUITools.SetActive(portChange.gameObject, bVisiable);
        SetParentActive(portChange.transform, bVisiable);

        NGUITools.SetActive(bgSign.gameObject, bVisiable);
        NGUITools.SetActive(txtChSign.gameObject, bVisiable);
        SetParentActive(bgSign.transform, bVisiable);

        NGUITools.SetActive(bgNick.gameObject, bVisiable);
        NGUITools.SetActive(txtChNick.gameObject, bVisiable);
        SetParentActive(bgNick.transform, bVisiable);

        NGUITools.SetActive(txtChNameTitle.gameObject, bVisiable);
        NGUITools.SetActive(bgName.gameObject, bVisiable);
        NGUITools.SetActive(txtChName.gameObject, bVisiable);
        SetParentActive(bgName.transform, bVisiable);

        NGUITools.SetActive(txtChBirthdayTitle.gameObject, bVisiable);
        NGUITools.SetActive(bgYY.gameObject, bVisiable);
        NGUITools.SetActive(txtYY.gameObject, bVisiable);
        SetParentActive(bgYY.transform, bVisiable);

        NGUITools.SetActive(bgMM.gameObject, bVisiable);
        NGUITools.SetActive(txtMM.gameObject, bVisiable);
        SetParentActive(bgMM.transform, bVisiable);

        NGUITools.SetActive(bgDD.gameObject, bVisiable);
        NGUITools.SetActive(txtDD.gameObject, bVisiable);
        SetParentActive(bgDD.transform, bVisiable);

        NGUITools.SetActive(btnMale.gameObject, bVisiable);
        SetParentActive(btnMale.transform, bVisiable);

        NGUITools.SetActive(btnFemale.gameObject, bVisiable);
        SetParentActive(btnFemale.transform, bVisiable);

        NGUITools.SetActive(txtChXingZuoTitle.gameObject, bVisiable);
        NGUITools.SetActive(bgXingZuo.gameObject, bVisiable);
        NGUITools.SetActive(txtChXingZuo.gameObject, bVisiable);
        SetParentActive(bgXingZuo.transform, bVisiable);

        NGUITools.SetActive(txtChAdrTitle.gameObject, bVisiable);
        NGUITools.SetActive(bgAdr.gameObject, bVisiable);
        NGUITools.SetActive(txtChAdr.gameObject, bVisiable);
        SetParentActive(bgAdr.transform, bVisiable);
    }

    private void SetNoticeVisiable(bool bVisiable)
    {
        //显示界面
        NGUITools.SetActive(signBox.gameObject, bVisiable);
        NGUITools.SetActive(txtSign.gameObject, bVisiable);

        NGUITools.SetActive(txtNick.gameObject, bVisiable);

        NGUITools.SetActive(txtNameTitle.gameObject, bVisiable);
        NGUITools.SetActive(txtName.gameObject, bVisiable);

        NGUITools.SetActive(txtBirthdayTitle.gameObject, bVisiable);
        NGUITools.SetActive(txtBirthday.gameObject, bVisiable);

        NGUITools.SetActive(sex.gameObject, bVisiable);

        NGUITools.SetActive(lvl.gameObject, bVisiable);
        NGUITools.SetActive(txtLvl.gameObject, bVisiable);

        NGUITools.SetActive(txtXingZuoTitle.gameObject, bVisiable);
        NGUITools.SetActive(txtXingZuo.gameObject, bVisiable);

        NGUITools.SetActive(txtAdrTitle.gameObject, bVisiable);
        NGUITools.SetActive(txtAdr.gameObject, bVisiable);

        // 设置VIP会员         
        NGUITools.SetActive(vip.gameObject, userData.vipLvl > 0 && bVisiable);
        NGUITools.SetActive(m_tmVipValue.gameObject, userData.vipLvl > 0 && bVisiable);

        NGUITools.SetActive(exp.gameObject, bVisiable);
        NGUITools.SetActive(txtExp.gameObject, bVisiable);

        NGUITools.SetActive(family.gameObject, bVisiable);
        NGUITools.SetActive(txtFamily.gameObject, bVisiable);
    }

    private void DestroyList()
    {
        // Destroy takes effect at the end of the frame, so childCount stays the same during this
        // loop and every index stays valid.
        for (int i = 0; i < parentTransform.childCount; i++)
        {
            Transform t = parentTransform.GetChild(i);
            if (t != null)
            {
                Destroy(t.gameObject);
            }
        }
    }

    /// <summary>
    /// 初始化所有猫信息
    /// </summary>
    public bool InitAllCatList()
    {
        bool bFlag = false;

        if (catList == null)
        {
            return bFlag;
        }

        DestroyList();

        for (int i = 0; i < catList.Count; i++)
        {
            GameData data = catList[i];
            GameObject o = (GameObject)Instantiate(m_item.gameObject);

            o.name = "item" + i;
            o.transform.parent = parentTransform;
            o.transform.localScale = Vector3.one;
            o.layer = parentTransform.gameObject.layer;

            UIDragCamera move = (UIDragCamera)o.transform.gameObject.GetComponent("UIDragCamera");
            move.draggableCamera = camera;

            TextMesh txt = (TextMesh)o.transform.Find("txtName").gameObject.GetComponent("TextMesh");
            txt.text = data.Name;

            UITexture portImg = (UITexture)o.transform.Find("dogPort").gameObject.GetComponent("UITexture");
            // Each clone gets its own material, so setting one cat's texture does not change the
            // material of the other clones.
            portImg.material = new Material(Shader.Find("Unlit/Transparent"));
            portImg.material.mainTexture = ResRef.i.dogPics(data.type);

            UITexture sexImg = (UITexture)o.transform.Find("dogSex").gameObject.GetComponent("UITexture");
            sexImg.material = new Material(Shader.Find("Unlit/Transparent"));
            if (data.IsBoy)
            {
                sexImg.material.mainTexture = ResRef.i.boySex;
            }
            else
            {
                sexImg.material.mainTexture = ResRef.i.girlSex;
            }
        }
        int catSpace = 4 - catList.Count;
        for (int i = 0; i < catSpace; i++)
        {
            GameObject o = (GameObject)Instantiate(m_item.gameObject);

            o.name = "item_null" + i;
            o.transform.parent = parentTransform;
            o.transform.localScale = Vector3.one;
            o.layer = parentTransform.gameObject.layer;

            UIDragCamera move = (UIDragCamera)o.transform.gameObject.GetComponent("UIDragCamera");
            move.draggableCamera = camera;

            TextMesh txt = (TextMesh)o.transform.Find("txtName").gameObject.GetComponent("TextMesh");
            txt.text = string.Empty;

            UITexture portImg = (UITexture)o.transform.Find("dogPort").gameObject.GetComponent("UITexture");
            // Placeholders keep the frame but hide the portrait and sex images.
            NGUITools.SetActive(portImg.gameObject, false);

            UITexture sexImg = (UITexture)o.transform.Find("dogSex").gameObject.GetComponent("UITexture");
            NGUITools.SetActive(sexImg.gameObject, false);
        }

        UITable grid = (UITable)parentTransform.gameObject.GetComponent("UITable");
        // Asks the UITable to lay out the new children on its next update.
        grid.repositionNow = true;
        bFlag = true;
        return bFlag;
    }


    /// <summary>
    /// With flag true, the inputs are first copied into userData; UpdataNotice then redraws both
    /// views from it. Free-text fields are Base64-encoded, while birthday and sex are sent as they
    /// are.
    /// </summary>
    private void CommitInfo(bool flag)
    {
        JSONObject json = new JSONObject();
        if (flag)
            CommitInfo();
        UpdataNotice();

        json.Add("m", "u");
        json.Add("cmd", "4");

        json.Add("rn", CommonUtils.Base64Encode(userData.RealName));
        json.Add("s", CommonUtils.Base64Encode(userData.Sign));
        json.Add("cn", CommonUtils.Base64Encode(userData.Constellation));
        json.Add("a", CommonUtils.Base64Encode(userData.Address));
        json.Add("b", userData.Birthday);
        json.Add("us", sltSex);
        json.Add("n", CommonUtils.Base64Encode(userData.NickName));

        if (!CommonUtils.IsEmpty(headURL))
        {
            // The suffix starts at the last '.', so "/x/photo.png" gives an img value of the user
            // ID followed by "_head.png". The file upload goes out as its own message before the
            // profile message is sent.
            int index = headURL.LastIndexOf(".");
            string suffix = headURL.Substring(index);
            json.Add("img", userData.ID + "_head" + suffix);
            JSONObject fileObj = GameUtils.GetJSONObject("u", "6");
            GameUtils.UploadImg(headURL, fileObj);
        }
        GameUtils.SendMsg(json);
    }


    /// <summary>
    /// 更新本地用户数据
    /// </summary>
    public void CommitInfo()
    {
        userData.NickName = txtChNick.text;
        userData.Sign = txtChSign.text;
        userData.RealName = txtChName.text;
        userData.Birthday = txtYY.text + "-" + txtMM.text + "-" + txtDD.text;
        userData.Address = txtChAdr.text;
        userData.Constellation = txtChXingZuo.text;
        userData.Sex = sltSex;

        if (ParkMgr.i.me != null)
        {
            ParkMgr.i.me.uNick = txtChNick.text;
            ParkMgr.i.me.uIsBoy = userData.IsBoy;
            User u = ParkMgr.i.GetFrdByYxId(userData.ID);
            if (u != null)
            {
                u.uNick = txtChNick.text;
                u.uIsBoy = userData.IsBoy;
                if (ProtocolConstants.CookieConst.USE_COOKIE)
                {
                    HTTPBase.SetCookieVal("nick_name", txtChNick.text);
                }
            }
        }
    }



    /// <summary>
    /// 猫咪详细信息界面
    /// </summary>
    public void UpdateItems(Transform tf)
    {
        if (catList == null || catList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < parentTransform.childCount; i++)
        {
            Transform t = parentTransform.GetChild(i);
            if (t == tf && i < catList.Count)
            {
                CatInfo.OpenCatInfo(catList[i]);
                Destroy(this.gameObject);
            }
        }
    }


    public void OnClickAchieve()
    {
        // Leaves edit mode without saving before switching tabs.
        OnClickBack();

        uiSpriteInfo.spriteName = "tab2";
        uiSpriteAchieve.spriteName = "tab1";
        Tool.NGUIActive(true, tfAchieveParent);
        Tool.NGUIActive(false, tfInfoParent, tfDogListParent);

        InitAchieveUI();
    }

    /// <summary>
    /// Restores read-only visibility, but does not rebuild the cat slots.
    /// </summary>
    public void OnClickInfo()
    {
        uiSpriteInfo.spriteName = "tab1";
        uiSpriteAchieve.spriteName = "tab2";
        Tool.NGUIActive(false, tfAchieveParent);
        Tool.NGUIActive(true, tfInfoParent, tfDogListParent);

        SetNoticeVisiable(true);
        SetModifyVisiable(false);
    }

    /// <summary>
    /// 刷新成就界面
    /// </summary>
    private void InitAchieveUI()
    {
        //删除节点
        int childCount = trans_grid.childCount;
        // Children are detached before destruction so they stop counting as grid children at once,
        // and the Reposition below sees only the new rows.
        for (int i = childCount - 1; i >= 0; i--)
        {
            Transform child = trans_grid.GetChild(i);
            child.parent = null;
            Tool.Destroy(child);
        }
        //刷新
        int itemCount = AchieveManager.propDict.Count;
        // Achievement ids are 1-based: a dictionary with N entries yields InitItem(1) through
        // InitItem(N).
        for (int i = 0; i < itemCount; i++)
        {
            InitItem(i + 1);
        }

        SpringPosition sp = moveCamera.GetComponent<SpringPosition>();
        // The spring is turned off so it does not pull the camera away from the reset position set
        // below.
        if (sp != null)
            sp.enabled = false;

        //设置显示
        trans_grid.GetComponent<UIGrid>().Reposition();
        trans_grid.GetComponent<UIGrid>().repositionNow = true;
        moveCamera.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// 生成一个成就界面
    /// </summary>
    /// <returns></returns>
    private GameObject CreateItem()
    {
        // Each row is parented to the grid on the grid's layer with neutral transform values, and
        // can drag moveCamera.
        GameObject go = GameObject.Instantiate(gameO_item) as GameObject;
        go.layer = trans_grid.gameObject.layer;
        go.transform.parent = trans_grid;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        go.GetComponent<UIDragCamera>().draggableCamera = moveCamera;        
        return go;
    }

    //刷新多个成就 行
    private void InitItem(int index)
    {
        //获取UserID
        string userId = DataFactory.MyUserId;
        if (!Global.i.IsMyRoom)
        {
            userId = DataFactory.VisitUserId;
        }
        //获取用户数据
        AchieveData achieveData = DataFactory.GetData<AchieveData>(userId);
        //获取道具数据
        AchieveProp prop = AchieveManager.GetAchieveProp(index);
        string id = prop.id;
        // Every stage of the achievement becomes its own row; all of them share the achievement's
        // background and progress value.
        List<AchieveItem> propList = prop.GetAchieveItemList();
        //当前进度
        int achieveValue = achieveData.GetTargetVal(id);
        
        string itemBg = GetBgSpriteName(index);
        foreach (var item in propList)
        {
            GameObject obj = CreateItem();
            AchieveArrItem arrItem = obj.GetComponent<AchieveArrItem>();
            if (arrItem != null)
            {
                Texture2D iconTt;
                string nameStr = string.Empty;
                string process = string.Empty;
                string description = string.Empty;

                nameStr = item.Name;
                // The stage value is inserted into the achievement's format text, and the result
                // is wrapped with Tool.BreakLine at 42.
                description = Tool.BreakLine(LocalLang.AchieveConst.ACHIEVE_TARGET + string.Format(prop.content, item.Val), 42);
                // A stage is complete once progress reaches its value; with progress 3 and a value
                // of 5, the text is the prefix followed by "3/5".
                if (item.Val <= achieveValue)
                {
                    process = LocalLang.AchieveConst.PROCESS_COMPLETE;
                }
                else
                {
                    process = LocalLang.AchieveConst.PROCESS_PREFIX + achieveValue + "/" + item.Val;
                }

                iconTt = GetIconByLv(item, achieveValue);
                // A row whose icon comes back null stays as instantiated and is not filled.
                if (iconTt != null)
                {
                    arrItem.FreshData(index, itemBg, iconTt, nameStr, process, description);
                }
            }
        }
    }

    private string GetBgSpriteName(int index)
    {
        return (index % 2 == 0) ? "itembg2" : "itembg";
    }

    /// <summary>
    /// 获取进度对应额图标
    /// </summary>
    /// <param name="nowItem">当前阶段进度</param>
    /// <param name="achieveValue">成就数值</param>
    /// <returns></returns>
    public Texture2D GetIconByLv(AchieveItem nowItem, int achieveValue)
    {
        //初始图标(无)
        Texture2D iconTt = bgCupNone;
        if (nowItem == null)
        {
            return iconTt;
        }

        if (achieveValue >= nowItem.Val)    //进度达到条件
        {
            if (nowItem.HasAward())   //物品奖励判断
            {
                iconTt = Store.i.GetIconTt(nowItem.awardId);    //加载物品图标
                if (iconTt == null)   //图标即使空也显示阶位图标
                {
                    iconTt = GetIconByLv(nowItem.lvl);          //根据阶位(铜、银、金杯)显示成就图标
                }
            }
            else
            {
                iconTt = GetIconByLv(nowItem.lvl);              //根据阶位(铜、银、金杯)显示成就图标
            }
        }

        return iconTt;
    }

    /// <summary>
    /// Level 1 is bgCupCopper, 2 is bgCupSliver and 3 is bgCupKing; 0 and any other value give
    /// bgCupNone.
    /// </summary>
    private Texture2D GetIconByLv(int lv)
    {
        Texture2D iconTt = bgCupNone;

        switch (lv)
        {
            case 0:
                iconTt = bgCupNone;
                break;

            case 1:
                iconTt = bgCupCopper;
                break;

            case 2:
                iconTt = bgCupSliver;
                break;

            case 3:
                iconTt = bgCupKing;
                break;

            default:
                iconTt = bgCupNone;
                break;
        }
        return iconTt;
    }
}
