/*
 * Holds one behaviour definition parsed by BehavBase. It is mostly plain properties, plus a
 * write-only next list that is read back as a random pick and a map from animation name to
 * pre-animation that is created on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class BehavBaseData
{
	private string name;
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	private string anim;
	public string Anim
	{
		get
		{
			return anim;
		}
		set
		{
			anim = value;
		}
	}
	private int lvl;
	public int Lvl
	{
		get
		{
			return lvl;
		}
		set
		{
			lvl = value;
		}
	}
	private int[] mindStates;
	public int[] MindStates
	{
		get
		{
			return mindStates;
		}
		set
		{
			mindStates = value;
		}
	}
	private string img;
	public string Img
	{
		get
		{
			return img;
		}
		set
		{
			img = value;
		}
	}
	private string des;
	public string Des
	{
		get
		{
			return des;
		}
		set
		{
			des = value;
		}
	}
	private string[] next;
	public string[] Nexts
	{
		set
		{
			next = value;
		}
	}
	
	/// <summary>
	/// Each read may give a different result. It returns null when no list was set or the list is
	/// empty, the single item when there is one, and otherwise a random item. The GetRandomInt
	/// result is used as an index, so it must fall in 0..Length-1.
	/// </summary>
	public string Next
	{
		get{
			if(next == null || next.Length <= 0)
			{
				return null;
			}
			else if(next.Length == 1)
			{
				return next[0];
			}
			else
			{
				int randomIndex = CommonUtils.GetRandomInt(next.Length);
				return next[randomIndex];
			}
		}
	}
	
	
	
	private WrapMode wrapMode;
	public WrapMode WrapMode
	{
		get
		{
			return wrapMode;
		}
		set
		{
			wrapMode = value;
		}
	}
	
	private Dictionary<string,string> preAnim;
	

	/// <summary>
	/// Null until AddPreAnim is first called.
	/// </summary>
	public Dictionary<string,string> PreAnim
	{
		get
		{
			return preAnim;
		}
	}
	
	public void AddPreAnim(string animName,string preAnimName )
	{
		if(preAnim == null)
		{
			preAnim = new Dictionary<string, string>();
		}
		// Adding an animName that is already present replaces its earlier pre-animation.
		preAnim[animName] = preAnimName;
	}
	
	public string GetPreAnim(string animName)
	{
		if(preAnim == null || !preAnim.ContainsKey(animName))
		{
			return null;
		}
		return preAnim[animName];
	}

	private bool rotate;
	private bool gotoPre;
	private string pNow;
	
	public bool Rotate
	{
		get
		{
			return rotate;
		}
		set
		{
			rotate = value;
		}
	}
	public bool GotoPre
	{
		get
		{
			return gotoPre;
		}
		set
		{
			gotoPre = value;
		}
	}
	public string PNow
	{
		get
		{
			return pNow;
		}
		set
		{
			pNow = value;
		}
	}
}
