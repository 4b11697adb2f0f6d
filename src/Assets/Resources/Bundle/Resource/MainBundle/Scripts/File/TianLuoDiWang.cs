/*
 * Overrides nothing, so all of its behavior comes from the Skill base class.
 */
using UnityEngine;

public class TianLuoDiWang : Skill
{
	
	public TianLuoDiWang(){
	}
	
}
