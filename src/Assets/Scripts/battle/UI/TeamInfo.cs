/*
 * Defines team types numbered from one, so default zero is unnamed.
 */
#region
using UnityEngine;
#endregion

public class TeamInfo
{
	public enum TeamType
	{
		None = 1,
		Self = 2,
		Servant = 3, 
		OnBattle = 4,
	}
}
