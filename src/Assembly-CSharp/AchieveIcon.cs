/*
 * Pairs the base icon texture with a max-score and a current-score label, and moves, shows, hides
 * and destroys the labels along with it.
 */
using UnityEngine;

public class AchieveIcon : IconData {
	private GUIText maxScore;
	private GUIText nowScore;

	public GUIText MaxScore
	{
		get { return maxScore; }
		set { maxScore = value; }
	}

	public GUIText NowScore
	{
		get { return nowScore; }
		set { nowScore = value; }
	}

	/// <summary>
	/// Always false, so these icons ignore clicks, even on their own texture.
	/// </summary>
	public override bool Clicked(GUIElement guiE)
	{
		return false;
	}

	public override void InitPos(float posX, float posY)
	{
		base.InitPos(posX, posY);
		// Both labels share an X offset of 76.8, and the current score gets the larger Y offset
		// (102.4 against 44.8).
		Tool.GuiEHV(NowScore, posX + 76.8f, posY + 102.4f);
		Tool.GuiEHV(MaxScore, posX + 76.8f, posY + 44.8f);
	}

	public override void SetVisible(bool val)
	{
		base.SetVisible(val);
		MaxScore.gameObject.active = val;
		NowScore.gameObject.active = val;
	}

	public void SetText(int max, int now)
	{
		maxScore.text = max.ToString();
		nowScore.text = now.ToString();
	}

	public override void GC()
	{
		base.GC();
		Tool.Destroy((Component)maxScore);
		Tool.Destroy((Component)nowScore);
	}
}
