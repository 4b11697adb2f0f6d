/*
 * Awake builds the robot panel's GUITexture buttons and labels once, Start shows them, and while
 * shown their texts are refreshed from DataFactory.MyUserData every frame. Taps arrive through
 * MouseUi: MouseDown swaps in the pressed texture, and MouseUp restores it and acts by button
 * index. That action is a CareRobotMgr request, showing the DialogBuChong child, or closing the
 * panel. Awake creates or completes the dialog from this panel's own textures, and hiding the
 * panel hides the dialog too.
 */
using UnityEngine;

// The care robot's window (level "RobotUI", beside CareRobotMgr): shows the robot's energy and care mode
// and sends its commands through CareRobotMgr; energy is bought with bones in DialogBuChong.
public class CareRobotUI : MouseUi
{
    /// <summary>
    /// Cycle for the timed-care button: each tap sends the entry after the current m_nCareDogTime,
    /// wrapping from 8 back to 0.
    /// </summary>
    private static readonly int[] CARE_HOURS = { 0, 2, 4, 8 };     // periods of the timed care, 0 = none
    /// <summary>
    /// Indexes into BTN_NAMES, btns and btnTxts, so their order must match BTN_NAMES.
    /// </summary>
    private const int ENERGY = 0, SUPPLY = 1, AUTO = 2, TIME = 3, CLOSE = 4;
    private static readonly string[] BTN_NAMES = { "btnEnergy", "btnSupply", "btnAuto", "btnTime", "btnClose" };

    public Texture2D picBg;
    public Texture2D picBtn;
    public Texture2D picBtnDown;
    public GameObject buChongDialog;

    private GUITexture bg;
    private GUIText txtTitle;
    private GUIText txtEnergy;
    private GUITexture[] btns = new GUITexture[BTN_NAMES.Length];
    private GUIText[] btnTxts = new GUIText[BTN_NAMES.Length];
    private bool isAct;

    public void Awake()
    {
        // With no dialog object assigned, an empty one is created and parented under this panel.
        if (buChongDialog == null)
        {
            buChongDialog = new GameObject("buChongDialog");
        }
        buChongDialog.transform.parent = transform;
        DialogBuChong dialog = buChongDialog.GetComponent<DialogBuChong>();
        if (dialog == null)
        {
            dialog = buChongDialog.AddComponent<DialogBuChong>();
        }
        // Only missing textures are filled in, so textures already set on the dialog are kept.
        if (dialog.picBg == null) dialog.picBg = picBg;
        if (dialog.picBtn == null) dialog.picBtn = picBtn;

        bg = BldTt(this, picBg, 240f, 140f, "bg");
        txtTitle = FontTool.GetGUITextWhiteMatCC(this, 480f, 480f, LocalLang.ROBOT_TITLE);
        txtEnergy = FontTool.GetGUITextWhiteMatCC(this, 480f, 410f, string.Empty);
        for (int idx = 0; idx < btns.Length; idx++)
        {
            // The four action buttons sit in one row 115 apart (x 260, 375, 490, 605 at y 220);
            // the close button sits apart at (620, 460).
            float x = idx == CLOSE ? 620f : 260f + idx * 115f;
            float y = idx == CLOSE ? 460f : 220f;
            btns[idx] = BldTt(this, picBtn, x, y, BTN_NAMES[idx]);
            // Each label is centred on its button by adding half the button texture's size; with
            // no texture the offset is zero.
            btnTxts[idx] = FontTool.GetGuiBtnTextCC(this, x + BtnHalf(picBtn).x, y + BtnHalf(picBtn).y, string.Empty);
            btnTxts[idx].name = BTN_NAMES[idx] + "Txt";
        }
        Tool.DepthComp(9000f, bg, txtTitle, txtEnergy, btns, btnTxts);
    }

    // Shown as soon as its level is loaded.
    public void Start()
    {
        ShowPanel(true);
    }

    public void Update()
    {
        // InitUI runs every frame while shown, so the energy and care-mode texts follow changes in
        // the user data without any callback.
        if (isAct) InitUI();
    }

    public static GUITexture BldTt(Component parent, Texture2D tt, float x, float y, string ttName)
    {
        // Without a texture, the element is built with the overload that takes none, so it still
        // gets a name and BtnIdx can still match it.
        GUITexture gt = tt != null ? Tool.BldGuiTt(tt, x, y, parent) : Tool.BldGuiTt(x, y, parent);
        gt.name = ttName;
        return gt;
    }

    public static Vector2 BtnHalf(Texture2D tt)
    {
        return tt == null ? Vector2.zero : new Vector2(tt.width / 2f, tt.height / 2f);
    }

    // Shows the robot's state.
    public void InitUI()
    {
        UserProp prop = DataFactory.MyUserData.prop;
        txtEnergy.text = LocalLang.ROBOT_ENERGY_VALUE + DataFactory.MyUserData.CareMachineEnergy;
        btnTxts[ENERGY].text = LocalLang.ROBOT_BONE_ENERGY;
        btnTxts[SUPPLY].text = LocalLang.ROBOT_SUPPLY;
        // While the care type is "at_3" the button offers stopping, otherwise auto feeding;
        // MouseUp sends the matching request from the same test.
        btnTxts[AUTO].text = prop.m_strCareType == "at_3" ? LocalLang.ROBOT_STOP : LocalLang.ROBOT_AUTO_Feed;
        btnTxts[TIME].text = LocalLang.ROBOT_TIMING_FEED + " " + prop.m_nCareDogTime + LocalLang.ROBOT_Hour;
        btnTxts[CLOSE].text = LocalLang.UITxtConst.BTNCLOSE;
    }

    public void ShowPanel(bool show)
    {
        isAct = show;
        Tool.ActComp(show, bg, txtTitle, txtEnergy, btns, btnTxts);
        if (show)
        {
            InitUI();
        }
        else
        {
            // Hiding the panel also hides the purchase dialog; showing the panel leaves the dialog
            // hidden until the energy button is tapped.
            buChongDialog.GetComponent<DialogBuChong>().Show(false);
        }
    }

    private int BtnIdx(GUIElement guiE)
    {
        for (int idx = 0; idx < btns.Length; idx++)
        {
            // A hit on either a button or its label counts as that button; -1 means the element
            // belongs to neither.
            if (guiE == btns[idx] || guiE == btnTxts[idx]) return idx;
        }
        return -1;
    }

    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        int idx = BtnIdx(guiE);
        if (idx >= 0 && picBtnDown != null) btns[idx].texture = picBtnDown;
    }

    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        int idx = BtnIdx(guiE);
        // Taps outside the buttons are ignored, and the normal texture is restored before the
        // action runs.
        if (idx < 0) return;
        if (picBtn != null) btns[idx].texture = picBtn;
        SoundManager.ClickBtn();
        UserProp prop = DataFactory.MyUserData.prop;
        switch (idx)
        {
            case ENERGY:
                buChongDialog.GetComponent<DialogBuChong>().Show(true);
                break;
            case SUPPLY:
                CareRobotMgr.i.SendFullDogPropRQ();
                break;
            case AUTO:
                if (prop.m_strCareType == "at_3")
                {
                    CareRobotMgr.i.SendStopCareRQ();
                }
                else
                {
                    CareRobotMgr.i.SendAutoCareRQ();
                }
                break;
            case TIME:
                int next = 0;
                for (int h = 0; h < CARE_HOURS.Length; h++)
                {
                    // Example: a care time of 2 matches h 1 and sends 4; 8 matches h 3 and wraps
                    // to 0; a time not in the list leaves next at 0.
                    if (CARE_HOURS[h] == prop.m_nCareDogTime) next = CARE_HOURS[(h + 1) % CARE_HOURS.Length];
                }
                CareRobotMgr.i.SendCareByTimeRQ(next);
                break;
            case CLOSE:
                ShowPanel(false);
                break;
        }
    }
}
