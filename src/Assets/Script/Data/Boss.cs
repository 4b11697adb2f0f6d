/*
 * Plain data for one boss cat: identity, look, level, three base stats, its skills and a separate
 * firstSkills list.
 */
using System.Collections.Generic;

// BOSS 猫，来自 xml/lang/Boss
public class Boss
{
	public CatID id;
	public string name;
	public int type;
	public string skin;
	public int level;
	public int strength;
	public int agile;
	public int stamina;
	public List<Skill> skills = new List<Skill>();
	public List<SkillTable> firstSkills = new List<SkillTable>();
}
