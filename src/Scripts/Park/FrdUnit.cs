/*
 * Shows a window of friend or blacklist users in a row of cells, with the list picked by the
 * object's tag, "Friend" or "Blacklist". _Start fills the cells array by cloning, and Init sets
 * the type to Curr and fills from index 0. UpdCell first cancels downloads for the users it showed
 * before, then sets minIdx and maxIdx and fills each cell's textures and text. It stores each user
 * in users at that cell's position and requests head pictures. GetImgBack applies a picture only
 * while the cell's name still equals the requested id.
 */
using UnityEngine;

public class FrdUnit : MonoBehaviour
{
	public FrdCell[] cells;
	
	public Texture2D boyBgTt;
	public Texture2D girlBgTt;
	public Texture2D npcBgTt;
	public Texture2D iBgTt;
	public Texture2D xBgTt;
	public Texture2D platBgTt;
	public Texture2D platIconTt;
	
	public User[] users;
	public NbType type;
	public int minIdx;
	public int maxIdx;
	
	/// <summary>
	/// cells must already have its full length with cells[0] set. Each later cell is cloned from
	/// the one before it and shifted by minus Friend.i.eachH, so the shifts add up along the row.
	/// </summary>
	public void _Start(int onQ)
	{
		// on
		FrdCell cell = cells[0];
		cell.on.renderer.sharedMaterial.mainTexture = DarkUi.i.darkTt;
		cell.on.renderer.sharedMaterial.renderQueue = onQ;
		
		// others
		for (int i = 1; i < cells.Length; ++i)
		{
			cell = Tool.Inst(cells[i-1]);
			Tool.CompDeltaX(cell, -Friend.i.eachH);
			cells[i] = cell;
		}
	}
	
	public void Init()
	{
		UpdType(NbType.Curr);
		UpdCell(0);
	}
	
	/// <summary>
	/// Returns false and changes nothing when the type already matches. It never refills cells, so
	/// the caller must call UpdCell.
	/// </summary>
	public bool TryUpd(NbType t)
	{
		if (type == t)
			return false;
		
		UpdType(t);
		return true;
	}
	
	public void UpdType(NbType t)
	{
		type = t;
		
		// The object name becomes the tag followed by the enum name, for example "Friend" and Prev
		// give "FriendPrev".
		name = transform.tag + t;
	}
	
	public void UpdCell()
	{
		if (type == NbType.None)
			return;
		
		// Redraws the same window: Prev is anchored at its last index and other types at their
		// first.
		UpdCell(type == NbType.Prev ? maxIdx : minIdx);
	}
	
	public void UpdCell(int idx)
	{
		// clear
		if (users == null)
		{
			// The first call allocates one user slot per cell.
			users = new User[cells.Length];
		}
		else
		{
			for (int i = 0; i < users.Length; ++i)
			{
				User u = users[i];
				if (u == null)
					continue;
				
				GameUtils.CancelDown(u.sId);
				users[i] = null;
			}
		}
		
		// calc
		if (type == NbType.Prev)
		{
			// With 5 cells and idx 9, Prev covers 5..9 and other types cover 9..13.
			minIdx = idx - cells.Length + 1;
			maxIdx = idx;
		}
		else
		{
			minIdx = idx;
			maxIdx = idx + cells.Length - 1;
		}
		
		// each
		for (int i = 0; i < cells.Length; ++i)
		{
			// calc
			
			// index
			int toIdx;
			
			// index position
			int toI;
			
			if (type == NbType.Prev)
			{
				// Prev fills from the last cell backward, so cell j always shows minIdx + j
				// whichever the type.
				toIdx = idx - i;
				toI = cells.Length - 1 - i;
			}
			else
			{
				toIdx = idx + i;
				toI = i;
			}
			
			// cell
			FrdCell cell = cells[toI];
			
			// user
			User toUser = null;
			if (transform.tag == "Friend")
			{
				// friends
				if (ParkMgr.i.HasFrd(toIdx))
				{
					toUser = ParkMgr.i.GetFrd(toIdx);
					if (Friend.i.m_nCurType == 1)
					{
						// A cell is active only if its index exists and the list type is current:
						// 1 for friends, 2 for blacklist.
						Tool.ActComp(true, cell);
					}
					else
					{
						Tool.ActComp(false, cell);
					}
				}
				else
				{
					Tool.ActComp(false, cell);	
				}
			}
			else if (transform.tag == "Blacklist")
			{
				// blacklist
				if (ParkMgr.i.HasBlackList(toIdx))
				{
					toUser = ParkMgr.i.GetBlacklist(toIdx);
					if (Friend.i.m_nCurType == 2)
					{
						Tool.ActComp(true, cell);
					}
					else
					{
						Tool.ActComp(false, cell);	
					}
				}
				else
				{
					Tool.ActComp(false, cell);	
				}
			}
			
			// on
			Tool.ActComp(false, cell.on);
			
			// not
			if (toUser == null)
			{
				// name
				if (transform.tag == "Friend")
				{
					// The name "-1" means an empty cell, so GetImgBack's name check drops late
					// pictures for it.
					cell.name = "-1";
					
					// default cover
					cell.bg.renderer.material.mainTexture = xBgTt;
					
					// un display
					Tool.ActComp(false, cell.sex, cell.invite, cell.icon, cell.nick, cell.lv, cell.m_onLine);
				}
				else
				{
					cell.name = "-1";
					
					// un display
					Tool.ActComp(false, cell.sex, cell.invite, cell.icon, cell.nick, cell.lv, cell.m_onLine, cell.bg);
				}

				
			}
			else
			{
				if (toUser.isInGame)
				{	
					// invite
					Tool.ActComp(false, cell.invite);
					
					// sex
					if (toUser.uIsBoy)
					{
						cell.sex.renderer.material.mainTexture = ResRef.i.boySex;
						cell.bg.renderer.material.mainTexture = boyBgTt;
						cell.icon.renderer.material.mainTexture = ResRef.i.boyIcon;
					}
					else
					{
						cell.sex.renderer.material.mainTexture = ResRef.i.girlSex;
						cell.bg.renderer.material.mainTexture = girlBgTt;
						cell.icon.renderer.material.mainTexture = ResRef.i.girlIcon;
					}
					
					if (toUser.isOnline)
					{
						cell.m_onLine.renderer.material.mainTexture = ResRef.i.m_picOnline;
					}
					else
					{
						cell.m_onLine.renderer.material.mainTexture = ResRef.i.m_picOffline;
					}
					
					// Your own user and the NPC override the sex-based background, and the NPC
					// also gets its own icon.
					if (toUser.nId == DataFactory.MyUserNId)
					{
						cell.bg.renderer.material.mainTexture = iBgTt;
					}
					else if (toUser.nId == Constants.NPC_NID)
					{
						cell.bg.renderer.material.mainTexture = npcBgTt;
						cell.icon.renderer.material.mainTexture = ResRef.i.npcIcon;
					}
				}
				else
				{
					// Users not in game get platform textures, and their sex and online markers
					// are hidden.
					Tool.ActComp(false, cell.sex, cell.m_onLine);
					cell.bg.renderer.material.mainTexture = platBgTt;
					cell.icon.renderer.material.mainTexture = platIconTt;
				}
				
				// name
				cell.name = toUser.sId;
				
				// info
				cell.nick.text = toUser.uNick;
				cell.lv.text = toUser.lv.ToString();
				
				// save
				users[toI] = toUser;
				
				// non show pic mode
				if (Friend.i.isDelayPic)
					continue;
				
				// load head pic
				GameUtils.GetImg(toUser.sId, GetImgBack, cell);
			}
		
		} // for
	}
	
	void GetImgBack(string id, Texture tt, object param)
	{
		// param
		FrdCell cell = param as FrdCell;
		
		if (tt == null)
		{
			Debug.LogWarning("[FrdUnit.GetImgBack] Callback texture is null. id: " + id);
			return;
		}
		
		// Skips the update when the cell now shows a different user.
		if (cell == null || cell.name != id)
			return;
		
		// update
		cell.icon.renderer.material.mainTexture = tt;
	}
	
	/// <summary>
	/// users[i] belongs to cells[i]. The method returns true after the first match.
	/// </summary>
	public bool UpdMyPic(Texture2D tt)
	{
		// param check
		if (users == null)
			return false;
		
		int len = users.Length;
		for (int i = 0; i < len; i++) {
			// param check
			User user = users[i];
			if (user == null)
				continue;
			
			// is my user id
			if (user.sId != DataFactory.MyUserId)
				continue;
			
			// update
			cells[i].icon.renderer.material.mainTexture = tt;
			
			return true;
		}
		
		return false;
	}
	
	public void UpdAllPic()
	{
		if (users == null)
			return;
				
		int len = users.Length;
		for (int i = 0; i < len; i++)
		{
			User user = users[i];
			if (user == null)
				continue;
					
			GameUtils.GetImg(user.sId, GetImgBack, cells[i]);
		}
	}
	
	/// <summary>
	/// Passes Gc on to each non-null cell.
	/// </summary>
	public void Gc()
	{
		foreach (FrdCell cell in cells)
		{
			if (cell == null)
				continue;
			
			cell.Gc();
		}
	}
}
