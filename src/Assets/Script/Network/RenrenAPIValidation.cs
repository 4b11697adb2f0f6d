/*
 * Keeps Renren credentials in one static dictionary shared by every instance, so a value added
 * through AddField is seen by any RenrenAPIValidation created later.
 */
using System;
using System.Collections.Generic;

/**
 * 用于保存和生成验证
 */
public class RenrenAPIValidation
{
	
	public const string UID="uid";
	public const string ACCESS_TOKEN="access_token";
	public const string REFRESH_TOKEN="refresh_token";
	public const string SESSION_KEY="session_key";

	private static Dictionary<string, string>  validationDict = new Dictionary<string, string>();
	
	public  RenrenAPIValidation ()
	{
		
	}
	
	public static void AddField(string key , string val)
	{
		// Adding a key that already exists overwrites its old value.
		validationDict[key] = val;
	}
	
	public string GetAccessToken()
	{
		string val = string.Empty ;
		try{
			
			if(validationDict.ContainsKey (ACCESS_TOKEN)==false)
				return val;
			
			val = validationDict[ACCESS_TOKEN];
		}
		catch{
			val = string.Empty ;
		}
		
		// A missing key yields an empty string. Double quotes are removed, so a stored value of
		// abc wrapped in quote marks comes back as plain abc.
		val = val.Replace("\"", string.Empty);
		return val;
	}
	
	public string GetSessionKey()
	{
		string val = string.Empty ;
		if (validationDict.ContainsKey (SESSION_KEY)) {
			val = validationDict[SESSION_KEY];
		}
		val = val.Replace ("\"", string.Empty);
		return val;
	}
}
