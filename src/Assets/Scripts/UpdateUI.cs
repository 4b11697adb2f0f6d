/*
 * Shows one on-screen progress panel with two text lines. Act builds it once under Global's
 * object, and UnAct destroys it so a later Act can build a new one. The static setters change its
 * text and do nothing while no panel exists.
 */
using UnityEngine;

// Shows the progress of the resource update that LoadMgr downloads after login.
public class UpdateUI : MonoBehaviour
{
	private static UpdateUI i;
	private GUIText infoText;
	private GUIText progressText;

	public void Awake()
	{
		infoText = FontTool.GetGUITextWhiteMatCC(this, 480f, 340f, string.Empty);
		progressText = FontTool.GetGUITextWhiteMatCC(this, 480f, 300f, string.Empty);
		Tool.DepthComp(26600f, infoText, progressText);
	}

	public static void Act()
	{
		if (i != null) return;
		GameObject go = new GameObject("UpdateUI");
		go.transform.parent = Global.i.transform;
		i = go.AddComponent<UpdateUI>();
	}

	public static void UnAct()
	{
		if (i == null) return;
		Tool.Destroy(i.gameObject);
		i = null;
	}

	public static void SetInfoText(string text)
	{
		if (i != null) i.infoText.text = text;
	}

	public static void SetprogressText(string text)
	{
		if (i != null) i.progressText.text = text;
	}

	public static void SetprogressText(float per)
	{
		// A share of 0.456 shows "45%", since the value is floored; values outside 0–1 clamp to 0%
		// or 100%.
		SetprogressText(Mathf.FloorToInt(Mathf.Clamp01(per) * 100f) + "%");
	}
}
