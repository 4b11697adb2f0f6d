using UnityEngine;

// The tower's choice of floor and difficulty (in the BattleBeforeUI level). The team panel (TeamUI)
// that it opens asks for the battle with this choice, and comes back here when closed.
public class BattleChoice : MonoBehaviour
{
	static BattleChoice _i;
	public static BattleChoice i {
		get {
			return _i;
		}
	}

	[HideInInspector]
	public int cur_Floor = 1;
	[HideInInspector]
	public TowerDifficulty tdf;

	void Awake()
	{
		_i = this;
	}

	void OnDestroy()
	{
		if (_i == this) _i = null;
	}

	public static void OpenUI()
	{
		if (i != null) NGUITools.SetActive(i.gameObject, true);
	}

	// Chooses a floor (from 1) and a difficulty, and goes on to the team when the tower lets in.
	public void Choose(int floor, TowerDifficulty dif)
	{
		if (ClientBattleManager.i.JudgeBattleConditions(floor, dif) == BattleReturnType.FALSE) return;
		cur_Floor = floor;
		tdf = dif;
		OnClickClose();
		BattleBeforeUI.i.OpenUI(BattleBeforeUI.BattleUIType.BattleTeam);
	}

	// A floor's button, named floor_difficulty ("1_0": floor 1, the first difficulty), chooses them.
	public void OnClickFloor(GameObject button)
	{
		string[] fd = button.name.Split('_');
		Choose(int.Parse(fd[0]), (TowerDifficulty)int.Parse(fd[1]));
	}

	public void OnClickClose()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
