// 战斗背包的技能栏
public class BattleSkillField {
	// 当前的拖动是否从技能栏开始
	public static bool dragFromSkillField = false;
}
