/*
 * Shows a saved screenshot in an NGUI panel and copies the picture into an album folder when the
 * panel closes. OpenUi stores the path and time on the instance registered in Awake, then
 * activates it. SetShow hides the picture and share button until the file loads, and InitPic then
 * fills the texture and reveals them. Closing and sharing both go through OnSave.
 */
using UnityEngine;

public class ScreenShotShow : MonoBehaviour {
    public TextMesh txt_time;
    public TextMesh txt_share;
    public GameObject gameO_btnShare;
    public GameObject gameO_bgDefault;
    public Material mat;
    public UITexture pic;
    private string picPath;
    private string time;
    private static ScreenShotShow _i;
    public static ScreenShotShow i
    {
        get
        {
            return _i;
        }
    }

    void Awake()
    {
        // Each instance gets its own copy of mat, so setting mainTexture later leaves the shared
        // asset unchanged.
        pic.material = Instantiate(mat) as Material;
        transform.parent = Global.i.transform;
        _i = this;
    }

    public static void OpenUi(string picPath, string time)
    {
        // _i is only set in Awake, so calls made before then are silently dropped.
        if(i != null)
        {
            i.picPath = picPath;
            i.time = time;
            // IsAct ignores a repeated value, so opening an already shown panel updates picPath
            // and time but does not reload the picture.
            i.IsAct = true;
        }
    }

    void Start()
    {
        InitContentFont();
    }

    private bool isAct;
    private bool IsAct
    {
        get { return isAct; }
        set
        {
            if (value == isAct)
            {
                return;
            }

            SetShow(value);
        }
    }

    private bool HasBtnShare()
    {
        return LocalLang.myLang == MyLang.CN && !SwithPlat.IsMinu() && !SwithPlat.isIPhone;
    }

    private void SetShow(bool show)
    {
        isAct = show;
        if (show)
        {
            NGUITools.SetActiveChildren(gameObject, show);
            NGUITools.SetActive(pic.gameObject, false);
            NGUITools.SetActive(gameO_btnShare, false);
            // The load runs asynchronously, with InitPic as its callback.
            GameUtils.StartGetLocalWWW(picPath, InitPic, null);
        }
        else
        {
            DarkUi.i.Unact();
            NGUITools.SetActiveChildren(gameObject, show);
            txt_time.text = string.Empty;
        }
    }

    private void InitContentFont()
    {
        Tool.InitBtnTextMesh(txt_share, LocalLang.UITxtConst.BTNSHARE);
        Tool.InitBtnTextMesh(txt_time, null);
    }

    private void InitPic(WWW www, object param)
    {
        // If the load fails, the default background stays up and no picture or time is shown.
        Texture2D tex = www == null ? null : www.texture;
        if(tex != null)
        {
            pic.material.mainTexture = tex;
            DarkUi.i.ActInNGUI();
            txt_time.text = time;
            if(HasBtnShare())
            {
                NGUITools.SetActive(gameO_btnShare, true);
            }

            NGUITools.SetActive(pic.gameObject, true);
            NGUITools.SetActive(gameO_bgDefault, false);
        }
    }

    void OnClose()
    {
        OnSave();
    }

    void OnShare()
    {
        OnSave();
        string content = LocalLang.CommConst.RR_IVT_MSG + DataFactory.MyUserId;
        Weibo.i.UploadImg(content, picPath);
    }

    void OnSave()
    {
        // The panel is closed first, so it closes even when saving is skipped.
        IsAct = false;
        if (!Native.i.HasSDCard())
        {
            Debug.Log("[ScreenShotShow] : No SDCard");
            return;
        }
        if (!System.IO.Directory.Exists(Native.i.ablumSavePath))
        {
            System.IO.Directory.CreateDirectory(Native.i.ablumSavePath);
        }
        // The milliseconds in the name keep saves within the same second from sharing a file.
        // Invariant culture keeps the digits the same in every locale.
        string name = System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss_fff", System.Globalization.DateTimeFormatInfo.InvariantInfo) + ".png";
        string toPath = Native.i.ablumSavePath + name;
        try
        {
            // Passing true overwrites an existing file. Failures are logged, not rethrown.
            System.IO.File.Copy(picPath, toPath, true);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

    void Update()
    {	
	}
}
