/*
 * A Skill subclass whose empty constructor leaves all behavior to Skill.
 */
using UnityEngine;

public class WeiKaiDeHunZhiYan : Skill
{
	
	public WeiKaiDeHunZhiYan(){
	}
	
}
