/*
 * Adds an optional second texture, Img, to the base icon; the visibility, parenting, placement and
 * cleanup hooks skip it when it is null.
 */
using UnityEngine;

public class TaskIcon : IconData {
	private string taskId;
	private GUITexture img;
	private float imgV;
	private float imgH;

	public string TaskId
	{
		get { return taskId; }
		set { taskId = value; }
	}

	public GUITexture Img
	{
		get { return img; }
		set
		{
			img = value;
			if (img != null)
			{
				// The inset size is read only here and InitPos later passes half of each value, so
				// reassigning Img is the only way to refresh them.
				imgV = img.pixelInset.height;
				imgH = img.pixelInset.width;
			}
		}
	}

	public override bool Clicked(GUIElement guiE)
	{
		return Icon == guiE || Img == guiE;
	}

	public override void SetVisible(bool val)
	{
		base.SetVisible(val);
		if (Img != null)
		{
			Img.gameObject.active = val;
		}
	}

	public override void SetParent()
	{
		base.SetParent();
		if (Img != null)
		{
			Img.transform.parent = IconViewMng.i.transform;
		}
	}

	public override void InitPos(float posX, float posY)
	{
		// The base texture moves 6 to the left and gets depth 7000, while Img gets 7010, which
		// fixes their relative depth.
		base.InitPos(posX - 6f, posY);
		Tool.DepthComp(7000f, Icon);
		if (Img != null)
		{
			Tool.GuiEHV(Img, posX + 66f, posY + 6f);
			Tool.GuiTtPxHV(Img, imgH * 0.5f, imgV * 0.5f);
			Tool.DepthComp(7010f, Img);
		}
	}

	public override void GC()
	{
		base.GC();
		if (Img != null)
		{
			Tool.Destroy((Component)Img);
			Img = null;
		}
	}
}
