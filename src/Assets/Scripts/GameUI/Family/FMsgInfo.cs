using UnityEngine;

public class FMsgInfo {
	public int type;
	public string userId;
	public string name;
	public string headURL;
	/// <summary>
	/// Defaults to 1 unless assigned, while the other fields start at their type defaults.
	/// </summary>
	public int imgVer = 1;
	public string time;
	public string content;
	
	
}
