/*
 * Keeps on-screen icons grouped by type and lays them out in a vertical stack. A SortedList orders
 * types ascending, so achievement icons (1) are placed before task icons (2). Adding or removing
 * an icon, or calling Fresh, resets the start height and re-lays every icon. Only the first three
 * icons laid out are shown; later ones are hidden but remembered in overLimit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IconManager {
	public const int ICON_TYPE_ACHIEVE = 1;
	public const int ICON_TYPE_TASK = 2;
	public const int INIT_Y_NORMAL = 300;
	public const int INIT_Y_BALL = 420;

	private static SortedList<int, List<IconData>> iconList = new SortedList<int, List<IconData>>();
	private static float initY = 300f;
	private static bool updFlg = false;
	/// <summary>
	/// Icons hidden only because of the three-icon cap; they stay in the layout and can reappear
	/// when a slot frees up.
	/// </summary>
	private static HashSet<IconData> overLimit = new HashSet<IconData>();

	public static float InitY
	{
		get { return initY; }
		set { initY = value; }
	}

	public static SortedList<int, List<IconData>> IconList
	{
		get { return iconList; }
	}

	/// <summary>
	/// Needed before each layout because FreshIcons moves initY down as it places icons.
	/// </summary>
	public static void Fresh(float y)
	{
		InitY = y;
		FreshIcons();
	}

	public static void Update()
	{
		// Re-lays icons only when updFlg is set, then clears it so one request causes a single
		// refresh.
		if (!updFlg)
		{
			return;
		}
		updFlg = false;
		FreshIcons();
	}

	public static void AddIconData(IconData icon)
	{
		if (!iconList.ContainsKey(icon.Type))
		{
			iconList[icon.Type] = new List<IconData>();
		}
		iconList[icon.Type].Add(icon);
		// Adding always restarts the layout at INIT_Y_NORMAL, discarding any earlier start height.
		Fresh(INIT_Y_NORMAL);
	}

	private static void FreshIcons()
	{
		// In these locations the icon view is turned off and no layout is done.
		if (Global.i.loc == Locale.Park || Global.i.loc == Locale.Sport || Global.i.loc == Locale.Buty || Global.i.loc == Locale.AuctionStreet || Global.i.loc == Locale.AuctionHouse)
		{
			IconViewMng.i.IsAct = false;
			return;
		}
		int shown = 0;
		foreach (List<IconData> icons in iconList.Values)
		{
			if (icons == null)
			{
				continue;
			}
			foreach (IconData icon in icons)
			{
				// An achievement icon that reports itself hidden is skipped, unless the cap hid
				// it; it then takes no slot or space.
				if (icon.Type == ICON_TYPE_ACHIEVE && !icon.IsVisible() && !overLimit.Contains(icon))
				{
					icon.SetVisible(false);
				}
				else
				{
					shown++;
					// Each shown icon sits one unit below the previous one. With Fresh(300) and
					// 40-high icons, the tops are 259, 218 and 177; a fourth at 136 is hidden and
					// added to overLimit.
					initY -= icon.GetHeight() + 1f;
					icon.InitPos(0f, initY);
					icon.SetVisible(shown <= 3);
					if (shown > 3)
					{
						overLimit.Add(icon);
					}
					else
					{
						overLimit.Remove(icon);
					}
				}
			}
		}
	}

	public static void FreshParent()
	{
		foreach (List<IconData> icons in iconList.Values)
		{
			foreach (IconData icon in icons)
			{
				icon.SetParent();
			}
		}
	}

	public static T GetIconData<T>(int type, int idx) where T : IconData
	{
		// Throws if the type has no list, idx is out of range, or the icon is not a T.
		return (T)iconList[type][idx];
	}

	public static IconData GetCurTaskIcon()
	{
		if (iconList.ContainsKey(ICON_TYPE_TASK) && iconList[ICON_TYPE_TASK].Count > 0)
		{
			return iconList[ICON_TYPE_TASK][0];
		}
		return null;
	}

	public static IconData GetIconData(GUIElement guiE)
	{
		foreach (List<IconData> icons in iconList.Values)
		{
			// Types are searched in ascending order, and the first icon that claims the click is
			// returned.
			foreach (IconData icon in icons)
			{
				if (icon.Clicked(guiE))
				{
					return icon;
				}
			}
		}
		return null;
	}

	public static void RemoveIconData(int type, params string[] paramValues)
	{
		if (!iconList.ContainsKey(type))
		{
			return;
		}
		// Only task icons are removed; any other type just triggers a re-layout.
		if (type == ICON_TYPE_TASK)
		{
			if (paramValues == null || paramValues.Length <= 0)
			{
				// The loop runs backwards, so RemoveAt never shifts indices not yet visited.
				for (int i = iconList[type].Count - 1; i >= 0; i--)
				{
					TaskIcon task = (TaskIcon)iconList[type][i];
					task.GC();
					iconList[type].RemoveAt(i);
				}
			}
			else
			{
				string taskId = paramValues[0];
				// Scanning from the end, only the last icon with a matching task id is removed.
				for (int i = iconList[type].Count - 1; i >= 0; i--)
				{
					TaskIcon task = (TaskIcon)iconList[type][i];
					if (task.TaskId.Equals(taskId))
					{
						task.GC();
						iconList[type].RemoveAt(i);
						break;
					}
				}
			}
		}
		Fresh(INIT_Y_NORMAL);
	}

	public static void LogoutGC()
	{
		// Icon objects are not GC'd here; only the two collections are emptied for the next
		// session.
		iconList.Clear();
		overLimit.Clear();
	}
}
