/*
 * Holds platform friends in one dictionary keyed by platform id, so adding an id that is already
 * there replaces its entry; GetIds joins the keys with commas and returns an empty string when the
 * dictionary is empty.
 */
using System.Collections.Generic;

/// <summary>
/// 平台上的好友（平台 id → User），问过服务器后，也在玩的由 ParkMgr 删掉，剩下的是还没来玩的
/// </summary>
public class PlatformData
{
	private Dictionary<string, User> frds = new Dictionary<string, User>();

	public void AddFrd(string platId, string name, string headUrl)
	{
		User u = new User();
		u.sId = platId;
		u.platId = platId;
		u.uNick = name;
		u.uPicUrl = headUrl;
		u.isInGame = false;
		frds[platId] = u;
	}

	public void DelFrd(string platId)
	{
		frds.Remove(platId);
	}

	public User[] GetFrds()
	{
		return new List<User>(frds.Values).ToArray();
	}

	public string GetIds()
	{
		return string.Join(",", new List<string>(frds.Keys).ToArray());
	}

	public void Gc()
	{
		frds.Clear();
	}
}
