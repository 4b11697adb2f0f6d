using UnityEngine;
using System.Collections.Generic;

public class everyRound
{
	public cat attacker;
	public List<cat> beAttackers;
	public List<cat> otherCats;
	public int skill_id = -1;
	public bool StrikeBack_CriticalStrike = false;

	public everyRound ()
	{
		this.beAttackers = new List<cat> ();
		this.otherCats = new List<cat> ();
	}

	public class cat
	{
		
		public string cat_id;//进入战斗中的狗狗红绿顺序值
		
		public List<int> buffs;//hit Effect buffName(if isn't hurted still has but int 0)
		
		public List<hurt> hurts;
		
		public List<int> buffHurt;

		public cat (string _id)
		{
			this.cat_id = _id;
			this.hurts = new List<hurt> ();
			this.buffs = new List<int> ();
			this.buffHurt = new List<int> ();
		}
	}
	
	public class hurt
	{
		public int Damage;//damge value
		public int isInterrupt = 0;//是否打断
		public int isNoHitRate = 0;//必杀
		public int isDodge = 0;//isdodge
		public int isParry = 0;//isParry

		public int isStrikeBack = 0;//受到格挡反射值

		public hurtOfStrikeBack hurtOfStrikeBack;//格挡反击
  
		public float numCriticalStrike = 1;//是否暴击,mt1.5
		public hurt ()
		{
			this.hurtOfStrikeBack = new hurtOfStrikeBack ();
		}
	}
	//格挡反击
	public class hurtOfStrikeBack
	{
		public int Damage;//受到的伤害值
		public int isInterrupt = 0;//是否打断
		public int isNoHitRate = 0;//必杀
		public int isDodge = 0;//isdodge
		public int isParry = 0;//isParry
		public float numCriticalStrike = 1;//是否暴击,mt1.5
	}

}
