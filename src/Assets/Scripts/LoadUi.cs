/*
 * Shows a loading screen with a background, a three-part progress bar and a percentage text. Start
 * builds the pieces, first holding a platform logo for two seconds if the flag is set, then stacks
 * them by depth. After Go, Update raises the percentage by one each frame until it reaches a
 * target, which GoFaster raises by 12.5 and GoFastest sets to 100. At 100 a coroutine waits 0.3
 * seconds, hands this component to Tool.Destroy, clears the static instance and calls Global's
 * Undraw.
 */
using System.Collections;
using UnityEngine;

public class LoadUi : MouseUi
{
    
	#region 实例化

	/// <summary>
	/// Set in Awake and reset to null in Undraw, once loading has finished.
	/// </summary>
	public static LoadUi i;

	public void Awake()
	{
		i = this;
	}

	#endregion

	#region 变量

	private const string DFT_NUM = "0%";

	public Texture2D bgTt;
	public Texture2D lBarTt;
	public Texture2D mBarTt;
	public Texture2D rBarTt;
	public Texture2D mBarBgTt;
	public Texture2D rBarBgTt;
    public Texture2D picKRAll;


    private GUITexture guiKRAll;
	private GUITexture bg;
	private GUITexture lBar;
	private GUITexture mBar;
	private GUITexture rBar;
	private GUITexture mBarBg;
	private GUITexture rBarBg;
	private GUIText num;

	private float barH;
	private int per;
    private float eachPer;
	/// <summary>
	/// The bar advances only while per is below this. It starts at one step, so without GoFaster
	/// the bar halts at 13%, the first integer past 12.5.
	/// </summary>
	private float tarPer;
	private bool isGo;

    #endregion

	public IEnumerator Start()
	{
		float mBarH = 595f;
		barH = Tool.PxH(mBarH);
        eachPer = 12.5f;
        tarPer = eachPer;
        Texture2D _bgTt = SwithPlat.i.GetPlatLogo() ?? bgTt;
        bg = Tool.BldGuiTt(_bgTt, 0f, 0f, this, "Scene/LoadRes/Load/Ui/Bg");
        Tool.DepthComp(26500f, bg);
        if (SwithPlat.isPlatLogo)
        {
            SwithPlat.isPlatLogo = false;
            yield return new WaitForSeconds(2f);
        }
        bg.texture = bgTt;
        ResInfo barInfo = ResInfoMgr.i.GetPic("Scene/LoadRes/Load/Ui/Bar2");
        lBar = Tool.BldGuiTt(lBarTt, 159f, 63f, this, "Scene/LoadRes/Load/Ui/Bar1");
        mBar = Tool.BldGuiTt(mBarTt, 191f, 63f, this, "Scene/LoadRes/Load/Ui/Bar2");
        rBar = Tool.BldGuiTt(rBarTt, 0f, 63f, this, "Scene/LoadRes/Load/Ui/Bar1");

        mBarBg = Tool.BldGuiTt(mBarBgTt, 191f, 63f, mBarH, barInfo.v, this);
        rBarBg = Tool.BldGuiTt(rBarBgTt, 191f + mBarH, 63f, this, "Scene/LoadRes/Load/Ui/Bar1");
        // Text stays empty unless Go ran before Start. Otherwise Go fills it in later.
        num = FontTool.GetGUITextWhiteMatCC(this, 480f, 45f, isGo ? DFT_NUM : string.Empty);
        guiKRAll = Tool.BldGuiTt(picKRAll, 832f, 512f, this);
        UpdRBar();
		Tool.DepthComp(25000f, bg, mBarBg, rBarBg, lBar, mBar, rBar, num, guiKRAll);
        Tool.ActComp(SwithPlat.IsKR() && LocalLang.myLang == MyLang.KR, guiKRAll);
    }

	public void Update()
	{
		if (isGo && num != null && per < tarPer)
        {
			UpdBar();
        }
	}

	public override void MouseDown(GUIElement guiE, Vector3 posi)
	{
		Native.i.UnactKb();
	}

	public void Go()
	{
		isGo = true;
		if (num != null)
		{
			num.text = DFT_NUM;
		}
	}

	public void GoFaster()
    {
        tarPer += eachPer;
        Debug.Log("[LoadUi.GoFaster] tar per : " + tarPer);
    }

    public void GoFastest()
    {
        tarPer = 100f;
    }

	void UpdBar()
	{
		per++;
		num.text = per + "%";
		// Middle bar width scales with the percentage. For example, at per 50 it is half of barH.
		Tool.GuiTtPxH(mBar, barH * per / 100f);
		UpdRBar();
		// Per rises by exactly one, so equality always catches 100, even when tarPer exceeds it.
		if (per == 100)
		{
			isGo = false;
			StartCoroutine(Undraw());
		}
	}

	void UpdRBar()
	{
		// Places the right cap just past the middle bar's current right end.
		float x = 191f + Tool.UnPxH(mBar.pixelInset.width);
		Tool.GuiEH(rBar, x);
	}

	IEnumerator Undraw()
	{
		yield return new WaitForSeconds(0.3f);
        SwithPlat.i.GcPlatLogo();
		Tool.Destroy(this);
		i = null;
		Global.i.Undraw();
	}
}
