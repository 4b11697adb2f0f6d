/*
 * Guide overlay singleton for the start-up scene: it covers the screen around one rectangle with
 * dark or white panels, shows a bouncing arrow pointing at a spot, and shows a framed text box.
 * Awake registers the instance and parents it under Global. Start builds the GUITextures only
 * while TaskManager.IsOnGuide is set; otherwise it destroys itself, so the other public methods
 * rely on Start having built them. Show draws the panels around the target area. ArrowPos picks
 * one arrow and starts the animation that Update then advances every frame, and HideArrows or Gc
 * stop it by clearing isArrowOn.
 */
using UnityEngine;
using System;

public class GuideUI : MouseUi
{
	#region 常量
	/// <summary>
	/// Out-and-back travel of the arrow along y, used by directions 0 and 2, in the same percent
	/// units as the arrow position.
	/// </summary>
	private const float fHArrowOff = 5f;
	/// <summary>
	/// Travel along x for directions 1 and 3; directions 0 and 1 also turn back early, at the end
	/// minus this value divided by 1.5, which is 2 units short of the end.
	/// </summary>
	private const float fVArrowOff = 3f;
	/// <summary>
	/// Fraction of the travel moved per frame on the outward leg: 5 units gives 0.1 per frame going
	/// forward, and the backward directions double it, so 3 units gives 0.12.
	/// </summary>
	private const float fSpeedPercent = 0.02f;
	#endregion
	
	#region 显示出来的内容
	/// <summary>
	/// Dark panels around the highlighted rectangle; Start gives them DarkUi's dark texture.
	/// </summary>
	private GUITexture top, btm, left, right;
	/// <summary>
	/// White set of the four panels, shown together with taskIcon when Show gets isWhite equal to
	/// 1.
	/// </summary>
	private GUITexture top_w, btm_w, left_w, right_w;
	private GUITexture arrowU, arrowD, arrowL, arrowR;
	private GUITexture taskIcon;
	#endregion
	
	#region 资源获取
	public Texture2D arrowUTt, arrowDTt, arrowLTt, arrowRTt;
	public Texture2D picDesTop, picDesMid, picDesBtm;
	#endregion
	
	#region 显示的UI
	private GUITexture guiDesTop, guiDesMid, guiDesBtm;
	private GUIText guiTxtDes;
	/// <summary>
	/// Size info of the top frame piece: ShowDes uses its v to place the bottom piece and half its
	/// h to shift the text right.
	/// </summary>
	private ResInfo picDesTopInfo;
	#endregion
	
	#region 箭头参数
	private bool isArrowOn = false;
	/// <summary>
	/// 0 is arrowD, 1 arrowL, 2 arrowU, 3 arrowR; any other value moves nothing.
	/// </summary>
	private int nArrowDirect;
	/// <summary>
	/// Position given to ArrowPos, in percent of a 960 by 640 layout; the bounce starts from it and
	/// returns to it.
	/// </summary>
	private Vector2 vOrgArrowPos;
	private Vector2 vNowArrowPos;
	#endregion

	#region 单例构造
	private static GuideUI _i;
	public static GuideUI i
	{
		get
		{
			return _i;
		}
	}
	
	public void Awake()
	{
		// The static reference points at the instance that woke most recently.
		transform.parent = Global.i.transform;
		
		_i = this;		
	}
	#endregion

	#region Update
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		UpdateArrowPos();
	}

	/// <summary>
	/// True on the outward leg from the origin toward the end, false on the way back; all four
	/// directions share it, so ArrowPos resets it.
	/// </summary>
	bool isNowUp = true;
	private void UpdateArrowPos()
	{
		if(isArrowOn)
		{
			switch(nArrowDirect)
			{
			// Down arrow: y rises from the origin toward origin+5 at 0.1 per frame and turns back
			// once it reaches origin+3 (5 - 3/1.5). For example, an origin of 40 reaches 43 after
			// 30 frames; the arrow heads outward again when at or below 40.
			case 0:
				float fEndDown = vOrgArrowPos.y + fHArrowOff;
	
				if((fEndDown - fVArrowOff/1.5f) <= vNowArrowPos.y)
				{
						isNowUp = false;
				}
				else if (vOrgArrowPos.y >= vNowArrowPos.y)
				{
						isNowUp = true;	
				}

				vNowArrowPos.y += GetArrowOff(isNowUp, fEndDown, vOrgArrowPos.y, vNowArrowPos.y);
				
				// Percent coordinates are scaled to the 960 by 640 layout, so x 50 and y 25 give
				// 480 and 160.
				Tool.GuiEHV(arrowD, (960 * vNowArrowPos.x) / 100, (640 * vNowArrowPos.y) / 100);
				
			break;
				
			case 1:
				float fEndLeft = vOrgArrowPos.x + fVArrowOff;
				if((fEndLeft - fVArrowOff/1.5f) <= vNowArrowPos.x)
				{
					isNowUp = false;
				}
				else if (vOrgArrowPos.x >= vNowArrowPos.x)
				{
					isNowUp = true;	
				}

				vNowArrowPos.x += GetArrowOff(isNowUp, fEndLeft, vOrgArrowPos.x, vNowArrowPos.x);
				
				Tool.GuiEHV(arrowL, (960 * vNowArrowPos.x) / 100, (640 * vNowArrowPos.y) / 100);

			break;
				
			// Up arrow: the end lies below the origin, so GetArrowOff returns an outward step of
			// 0.4 (5 * 0.02 * 2), which is subtracted; on the way back it returns a negative
			// value, and subtracting that moves y up again.
			case 2:
				float fEndUp = vOrgArrowPos.y - fHArrowOff;
				
				// This case turns back only when the end itself is reached.
				if(fEndUp >= vNowArrowPos.y)
				{
					isNowUp = false;
				}
				else if (vOrgArrowPos.y <= vNowArrowPos.y)
				{
					isNowUp = true;	
				}
				
				vNowArrowPos.y -= GetArrowOff(isNowUp, fEndUp, vOrgArrowPos.y, vNowArrowPos.y);
				
				Tool.GuiEHV(arrowU, (960 * vNowArrowPos.x) / 100, (640 * vNowArrowPos.y) / 100);

			break;
				
			case 3:

				// Right arrow: x falls by up to 3 units at 0.12 per frame, mirroring case 2.
				float fEndRight = vOrgArrowPos.x - fVArrowOff;
				if(fEndRight >= vNowArrowPos.x)
				{
					isNowUp = false;
				}
				else if (vOrgArrowPos.x <= vNowArrowPos.x)
				{
					isNowUp = true;	
				}
				
				vNowArrowPos.x -= GetArrowOff(isNowUp, fEndRight, vOrgArrowPos.x, vNowArrowPos.x);
				
				Tool.GuiEHV(arrowR, (960 * vNowArrowPos.x) / 100, (640 * vNowArrowPos.y) / 100);

			break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Gets the frame off.
	/// </summary>
	/// <returns>The frame off.</returns>
	/// <param name="isUp">If set to <c>true</c> is up.</param>
	/// <param name="dest">Dest.</param>
	/// <param name="orgin">Orgin.</param>
	/// <param name="curr">Curr.</param>
	private float GetArrowOff(bool isUp, float dest ,float orgin, float curr)
	{
		// Returns one frame's step. On the outward leg, a forward end gives speedOff capped to the
		// remaining dest - curr, and a backward end gives speedOff. On the return leg the result
		// is negative and grows as the arrow nears the origin.
		bool isForward = false;
		
		// Forward means the end lies at a larger coordinate than the origin, which holds for
		// directions 0 and 1; directions 2 and 3 are not forward and get double speed.
		if(orgin < dest)
		{
			isForward = true;
		}
		
		float speedOff = 0;
		
		if(isForward)
		{
			speedOff = (dest - orgin) * fSpeedPercent;
		}
		else
		{
			speedOff = (orgin - dest) * fSpeedPercent * 2;;
		}
		
		if(isUp)
		{
			if(isForward)
			{
				if(dest - curr > speedOff)
				{
					return speedOff;
				}
				else
				{
					return dest - curr;
				}
			}
			else
			{
				if(dest - curr < speedOff)
				{
					return speedOff;
				}
				else
				{
					return curr - dest;
				}
			}
		}
		else
		{
			// Return speed is speedOff plus speedOff scaled by remain/diff. Case 0 example: dest
			// 45, origin 40 and curr 43 give 0.1 + 0.1*2/5 = 0.14, and curr 41 gives 0.18.
			float diff = dest - orgin;
			float remain = dest - curr;
			float speedBack = speedOff * (remain/diff);
			float speedIn = speedOff + speedBack;
			
			if(isForward)
			{
				if(dest - curr > speedIn)
				{
					return speedIn * -1;
				}
				else
				{
					return curr - dest;
				}
			}
			else
			{
				if(dest - curr < speedIn)
				{
					return speedIn * -1;
				}
				else
				{
					return curr - dest;
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		// Outside the guide nothing is built and the component removes itself.
		if(!TaskManager.IsOnGuide)
		{
			Gc();
			return;
		}
		
		// 初始化
		btm = Tool.BldGuiTt(this);
		top = Tool.BldGuiTt(this);
		left = Tool.BldGuiTt(this);
		right = Tool.BldGuiTt(this);
		
		btm_w = Tool.BldGuiTt(this);
		top_w = Tool.BldGuiTt(this);
		left_w = Tool.BldGuiTt(this);
		right_w = Tool.BldGuiTt(this);

		taskIcon = Tool.BldGuiTt(this);
		
		btm.texture = DarkUi.i.darkTt;
		top.texture = DarkUi.i.darkTt;
		left.texture = DarkUi.i.darkTt;
		right.texture = DarkUi.i.darkTt;
		 
		arrowU = Tool.BldGuiTt(arrowUTt, this, "Scene/Guide/arrowU");
		arrowD = Tool.BldGuiTt(arrowDTt, this, "Scene/Guide/arrowD");
		arrowL = Tool.BldGuiTt(arrowLTt, this, "Scene/Guide/arrowL");
		arrowR = Tool.BldGuiTt(arrowRTt, this, "Scene/Guide/arrowR");

		string desTopName = "Scene/Guide/text_frame_top";
		// The size of the top frame piece is looked up by the same path its texture is built with.
		picDesTopInfo = ResInfoMgr.i.GetPic(desTopName);

		guiDesTop = Tool.BldGuiTt(picDesTop, this, desTopName);
		guiDesMid = Tool.BldGuiTt(picDesMid, this, "Scene/Guide/text_frame_mid");
		guiDesBtm = Tool.BldGuiTt(picDesBtm, this, "Scene/Guide/text_frame_bottom");

		guiTxtDes = GameUtils.GetGUIText(transform, "txtDe", CustomColor.COLOR_WHITE);

		Tool.GuiTtPxHV(taskIcon, 0, 320, 83, 42);

		Tool.DepthComp(27000f, 
		               new System.Object[]{
			top_w, btm_w, left_w, right_w,
			top, btm, left, right,
			arrowU, arrowD, arrowL, arrowR,taskIcon,
			guiDesTop, guiDesMid, guiDesBtm, guiTxtDes});

		// 隐藏
		Hide();
		// Everything starts hidden; Show, ArrowPos and ShowDes reveal the parts later.
		HideArrows();
		Tool.ActComp(false, guiDesTop, guiDesMid, guiDesBtm, guiTxtDes);
	}

	/// <summary>
	/// Shows the des.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="pos">Position.</param>
	public void ShowDes(string text, Vector3 pos)
	{
		int x = 0;
		
		// Text is broken with width 10 and each line is 30 units tall, so 3 lines give a height of
		// 90, which becomes the middle piece's height.
		string[] breaks = Tool.BreakLines(text, 10);
		
		int len = breaks.Length;
		int height = len * 30;
		
		// ItemManager's hand transform is shown and hidden together with the box.
		Tool.ActComp(true, new System.Object[]{guiDesTop, guiDesMid, guiDesBtm, guiTxtDes, ItemManager.HandTf});
		Tool.GuiTtV(guiDesMid, height);

		Vector3 desPos = guiDesTop.transform.position;
		desPos.x = Tool.PerScrnH(pos.x - x);
		desPos.y = Tool.PerScrnV(pos.y);
		guiDesTop.transform.position = desPos;

		desPos = guiDesMid.transform.position;
		desPos.x = Tool.PerScrnH(pos.x - x);
		// The pieces stack downward from pos.y: the top piece at pos.y, the middle piece lower by
		// height*Cons.vPer, and the bottom piece lower again by the top piece's v. Because x is 0,
		// there is no horizontal offset.
		desPos.y = Tool.PerScrnV(pos.y - height * Cons.vPer);
		guiDesMid.transform.position = desPos;

		desPos = guiDesBtm.transform.position;
		desPos.x = Tool.PerScrnH(pos.x - x);
		desPos.y = Tool.PerScrnV(pos.y - height * Cons.vPer - picDesTopInfo.v * Cons.vPer);
		guiDesBtm.transform.position = desPos;

		desPos = guiTxtDes.transform.position;
		// The text sits half the top piece's width to the right of pos.x and halfway down the
		// middle piece; height is a multiple of 30, so height/2 loses nothing.
		desPos.x = Tool.PerScrnH(pos.x + picDesTopInfo.h/2 * Cons.vPer - x);
		desPos.y = Tool.PerScrnV(pos.y - height/2 * Cons.vPer);
		guiTxtDes.transform.position = desPos;

		guiTxtDes.text = Tool.Concat(breaks);
	}

	/// <summary>
	/// Hides the des.
	/// </summary>
	public void HideDes()
	{
		Tool.ActComp(false, new System.Object[]{guiDesTop, guiDesMid, guiDesBtm, guiTxtDes, ItemManager.HandTf});
	}
	/// <summary>
	/// Only clicks on taskIcon act; they open IconDataViewUI for the current task icon when
	/// IconManager returns one.
	/// </summary>
	public override void MouseUp (GUIElement guiE, Vector3 posi)
	{
		if (guiE == taskIcon)
		{
			IconData iconData = IconManager.GetCurTaskIcon();
			
			if(iconData != null)
			{
				IconDataViewUI.OpenUI("IconDataViewUI", iconData);
			}

			return;
		}
	}
	/// <summary>
	/// Show the specified pos and shade
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public void Show(float isWhite, float x, float y, string path)
	{
		// Looks up a picture's size by path and highlights a rectangle of that size at x, y.
		ResInfo picInfo = ResInfoMgr.i.GetPic(path);
		
		Show(isWhite, x, y, picInfo);
	}
	
	/// <summary>
	/// Show the specified pos and shade
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="info">Pic info.</param>
	public void Show(float isWhite, float x, float y, ResInfo info)
	{
		Show(isWhite, x, y, info.h, info.v);
	}

	/// <summary>
	/// max width set to full
	/// </summary>
	/// <param name="isWhite">Is white.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="w">The width.</param>
	/// <param name="h">The height.</param>
	public void Show(float isWhite, float x, float y , float w, float h)
	{
		// Hiding first clears panels of either colour left up by an earlier call.
		Hide();
		
		float xPx = Tool.PxH(x);
		float wPx = Tool.PxH(w);
		
		float yPx = Tool.PxV(y);
		float hPx = Tool.PxV(h);
		
		// Sizes of the remaining strips: on 960 by 640 pixels, xPx 100, wPx 200, yPx 50 and hPx
		// 100 give a rightW of 660 and a topH of 490. The bottom and top strips span the full
		// width, and the left and right strips fill the band beside the rectangle.
		float topH = Screen.height - yPx - hPx;
		float rightW = Screen.width - xPx - wPx;
		
		// Only exactly 1 selects the white set and the task icon; any other value uses the dark
		// panels.
		if(isWhite == 1f)
		{
			// show white shadow
			Tool.GuiTtPxHV(btm_w, 0, 0, Screen.width, yPx);
			Tool.GuiTtPxHV(top_w, 0, y + h, Screen.width, topH);
			Tool.GuiTtPxHV(left_w, 0, y, xPx, hPx);
			Tool.GuiTtPxHV(right_w, x + w, y, rightW, hPx);

			Tool.ActComp(true, taskIcon);
		}
		else
		{
			// show black shadow
			Tool.GuiTtPxHV(btm, 0, 0, Screen.width, yPx);
			Tool.GuiTtPxHV(top, 0, y + h, Screen.width, topH);
			Tool.GuiTtPxHV(left, 0, y, xPx, hPx);
			Tool.GuiTtPxHV(right, x + w, y, rightW, hPx);
		}
		
		ShowShade(true, isWhite);
	}

	/// <summary>
	/// Shows the shade.
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	/// <param name="isWhite">If set to <c>true</c> is white.</param>
	private void ShowShade(bool isActive, float isWhite)
	{
		if(isWhite == 1f)
		{
			Tool.ActComp(isActive, btm_w, top_w, left_w, right_w, taskIcon);
		}
		else
		{
			Tool.ActComp(isActive, btm, top, left, right);
		}
	}
	
	#region Arrow
	/// <summary>
	/// 把箭头设置为所需要的显示状态
	/// </summary>
	/// <param name="direct">Direct.</param>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public GUITexture SetArrowVisible(int direct, bool visible)
	{
		// All arrows are hidden first, so at most one is visible afterwards. It returns the arrow
		// for direct even when visible is false, and null for values outside 0 to 3.
		HideArrows();

		switch(direct)
		{
		case 0:
			arrowD.gameObject.active = visible;
			
			return arrowD;
			
		case 1:

			arrowL.gameObject.active = visible;

			return arrowL;

		case 2:

			arrowU.gameObject.active = visible;

			return arrowU;
			
		case 3:

			arrowR.gameObject.active = visible;

			return arrowR;
		default:
			
			return null;
		}		
	}
	
	/// <summary>
	/// 显示箭头, 并指定坐标
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="direct">Direct.</param>
	public void ArrowPos(Vector2 pos, int direct)
	{
		// Outside guide mode Start built no arrows, so this returns early.
		if(!TaskManager.IsOnGuide)
		{
			return;				
		}
		
		// 设置箭头显示, 保存原始位置
		GUITexture arrowGui = SetArrowVisible(direct, true);
		if(arrowGui == null)
		{
			return ;
		}
		
		// The arrow is placed at its start position at once, before Update's first step.
		Tool.GuiEHV(arrowGui, (960 * pos.x )/ 100, (640 * pos.y )/ 100);

		// Origin and current position both start at pos, so the bounce begins at pos on its
		// outward leg.
		vOrgArrowPos = pos;

		// 设置变化的当前值
		vNowArrowPos = pos;
		nArrowDirect = direct;
		isNowUp = true;
		isArrowOn = true;
	}
	
	/// <summary>
	/// 隐藏所有箭头
	/// </summary>
	public void HideArrows()
	{
		Tool.ActComp(false, arrowU, arrowD, arrowL, arrowR);
		
        // Clearing the flag stops UpdateArrowPos from moving any arrow.
        isArrowOn = false;
	}
	#endregion

	/// <summary>
	/// Hide this instance.
	/// </summary>
	public void Hide()
	{
		// Both colours are cleared because no record is kept of which one Show used.
		ShowShade(false, 1f);
		
		ShowShade(false, 0f);
	}

	/// <summary>
	/// Gc this instance.
	/// </summary>
	public void Gc()
	{
		// Stops the animation before Tool.Destroy removes this component.
		isArrowOn = false;
		
		Tool.Destroy(this);
	}
}
