/*
 * Plain data for one command parsed by CmdBase. It is mostly public fields and pass-through
 * properties, with a write-only autoNext list read back as a random pick and a preCmd map created
 * on first use.
 */
using System;
using System.Collections.Generic;

public class CmdBaseData 
{
	public int layer;
	public string Name;
	/// <summary>
	/// 播放动作
	/// </summary>
	public string behav;
	
	public string clsName;
	
	private string type;
	public string[] breakedTypes;
	public int lookAt;
	public bool rotate;
	public string[] pre;
	
	public int lvl;
	
	
	public string[] breakeds;
	public string[] breakedOnly;
	
	
	public string Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	private string[] autoNext;
	public string[] AutoNexts
	{
		set
		{
			autoNext = value;
		}
	}
	
	/// <summary>
	/// Follows the same rule as BehavBaseData.Next: null for a missing or empty list, the only item
	/// when there is one, and otherwise a random item on each read.
	/// </summary>
	public string AutoNext
	{
		get{
			if(autoNext == null || autoNext.Length <= 0)
			{
				return null;
			}
			else if(autoNext.Length == 1)
			{
				return autoNext[0];
			}
			else
			{
				return autoNext[CommonUtils.GetRandomInt(autoNext.Length)];
			}
		}
	}
	public bool gotoPre;
	
	public bool sickCanDo;
	
	
	private Dictionary<string,string> preCmd;
	public void AddPreCmd(string key,string val )
	{
		if(preCmd == null)
		{
			preCmd = new Dictionary<string, string>();
		}
		preCmd[key] = val;
	}
	
	/// <summary>
	/// Returns null both when no preCmd was ever added and when the key is absent.
	/// </summary>
	public string GetPreCmd(string key)
	{
		if(preCmd == null || !preCmd.ContainsKey(key))
		{
			return null;
		}
		return preCmd[key];
	}

	private string addMixTf;
	public string AddMixTf
	{
		get
		{
			return addMixTf;
		}
		set
		{
			addMixTf = value;
		}
	}
	
	private bool optChild;
	
	public bool OptChild
	{
		get
		{
			return optChild;
		}
		set
		{
			optChild = value;
		}
	}
	/// <summary>
	/// Comes from the first part of the duration attribute; stays 0 when that attribute is empty.
	/// </summary>
	private int minSencond;
	public int MinSencond
	{
		get
		{
			return minSencond;
		}
		set
		{
			minSencond = value;
		}
	}
	private int maxSencond;
	
	public int MaxSencond
	{
		get
		{
			return maxSencond;
		}
		set
		{
			maxSencond = value;
		}
	}
	public string[] nexts;
	public string[] Nexts
	{
		get
		{
			return nexts;
		}
		set
		{
			nexts = value;
		}
	}

	



	public string mustAI;
	public string MustAI
	{
		get
		{
			return mustAI;
		}
		set
		{
			mustAI = value;
		}
	}
}
