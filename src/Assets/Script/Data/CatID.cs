// 战斗中一只宠物的标识："用户Id_宠物序号"。
// BOSS 的用户Id为 BattleDataCons.BOSS_ID，序号为 层数 * 100 + 编号；
// 召唤兽的用户Id为 "主人的CatID_召唤类型"。
public struct CatID
{
	/// <summary>
	/// Identifies a battle participant as userId plus index, written as "userId_index". The string
	/// constructor splits at the last underscore, so userId itself may hold underscores. The boss,
	/// summoned and user checks all derive from userId alone.
	/// </summary>
	public string userId;
	public int index;

	public CatID (string userId, int index)
	{
		this.userId = userId;
		this.index = index;
	}

	public CatID (CatID id) : this(id.userId, id.index)
	{
	}

	// 由 ToString() 的结果还原
	public CatID (string idStr)
	{
		userId = idStr;
		index = 0;
		// Example: "12_3_7" gives userId "12_3" and index 7. Text with no underscore becomes the
		// whole userId with index 0, and a non-numeric tail also leaves index 0.
		int p = idStr == null ? -1 : idStr.LastIndexOf('_');
		if (p >= 0)
		{
			userId = idStr.Substring(0, p);
			int.TryParse(idStr.Substring(p + 1), out index);
		}
	}

	public bool IsNull
	{
		get { return string.IsNullOrEmpty(userId); }
	}

	public bool IsBoss
	{
		get { return userId == BattleDataCons.BOSS_ID; }
	}

	public bool IsSummoned
	{
		get { return SummonedId != null; }
	}

	public bool IsUser
	{
		// True only when userId is non-empty, is not BOSS_ID, and does not end in an underscore
		// followed by an integer.
		get { return !IsNull && !IsBoss && !IsSummoned; }
	}

	// BOSS 的种类（所在层）
	public int BossType
	{
		// Example: index 305 gives BossType 3 and BossIndex 5.
		get { return index / 100; }
	}

	// BOSS 在本层中的编号
	public int BossIndex
	{
		get { return index % 100; }
	}

	// 召唤类型的字符串，即宠物表 BattleDataCons.petTable 的 Id；不是召唤兽时为 null
	public string SummonedId
	{
		get
		{
			int p = userId == null ? -1 : userId.LastIndexOf('_');
			int type;
			// Example: userId "12_3" gives "3", while "12" or "12_x" gives null.
			if (p < 0 || !int.TryParse(userId.Substring(p + 1), out type))
			{
				return null;
			}
			return userId.Substring(p + 1);
		}
	}

	public SummonedType summonedType
	{
		get { return IsSummoned ? (SummonedType)int.Parse(SummonedId) : 0; }
	}

	// 召唤者
	public CatID SummonedUserId
	{
		// Example: userId "12_3_5" yields the owner CatID parsed from "12_3", that is userId "12"
		// and index 3.
		get { return IsSummoned ? new CatID(userId.Substring(0, userId.LastIndexOf('_'))) : BattleDataCons.InvalidCatID; }
	}

	public void ClearInfo ()
	{
		userId = string.Empty;
		index = 0;
	}

	public override bool Equals (object obj)
	{
		if (!(obj is CatID))
		{
			return false;
		}
		CatID other = (CatID)obj;
		return userId == other.userId && index == other.index;
	}

	public override int GetHashCode ()
	{
		// Ids that are equal by Equals share both fields, so they also hash equally.
		return (userId == null ? 0 : userId.GetHashCode()) ^ index;
	}

	public override string ToString ()
	{
		return userId + "_" + index;
	}
}
