/*
 * Base class for list icons: holds a type code, resource info and one GUI texture, and offers
 * overridable hooks for click testing, placement, reparenting under the icon view, visibility and
 * destruction. Subclasses extend most hooks by calling the base version first and then handling
 * their own extra elements.
 */
using UnityEngine;

public class IconData {
	public const int ICON_TP_ACH = IconManager.ICON_TYPE_ACHIEVE, ICON_TP_TASK = IconManager.ICON_TYPE_TASK, TASK = ICON_TP_TASK;

	private int type;
	private ResInfo iconInfo;
	private GUITexture icon;
	private bool visible;

	public int Type
	{
		get { return type; }
		set { type = value; }
	}

	public ResInfo IconInfo
	{
		get { return iconInfo; }
		set { iconInfo = value; }
	}

	public GUITexture Icon
	{
		get { return icon; }
		set { icon = value; }
	}

	public virtual bool Clicked(GUIElement guiE)
	{
		return Icon == guiE;
	}

	public virtual float GetHeight()
	{
		return iconInfo.v;
	}

	public virtual void InitPos(float posX, float posY)
	{
		if (Icon != null)
		{
			Tool.GuiEHV(Icon, posX, posY);
		}
	}

	public virtual void SetParent()
	{
		icon.transform.parent = IconViewMng.i.transform;
	}

	public virtual void SetVisible(bool val)
	{
		// The flag is stored so that IsVisible can answer without reading the game object.
		visible = val;
		Icon.gameObject.active = visible;
	}

	public bool IsVisible()
	{
		return visible;
	}

	public virtual void GC()
	{
		Tool.Destroy((Component)icon);
	}
}
