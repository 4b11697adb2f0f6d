/*
 * Stores Weibo credentials in one static dictionary shared by all callers. Three of the
 * PARAME_NAME values (session_key, source and timestamp) are also the request parameter names used
 * by SinaApiClent.AddParams.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// S api validation.
/// </summary>
public class SinaAPIValidation
{
	public static string PARAME_NAME_Sina_ID="uid";
	public static string PARAME_NAME_Access_String="session_key";
	public static string PARAME_NAME_AppKey="source";
	public static string PARAME_NAME_TimeStamp="timestamp";

	private static Dictionary<string, string>  validationDict = new Dictionary<string, string>();
	
	public  SinaAPIValidation ()
	{
		
	}
	
	public static void AddField(string key , string val)
	{
		validationDict[key] = val;
	}
	
	public static string GetField(string key)
	{
		// A missing key yields an empty string.
		if (validationDict.ContainsKey (key)) {
			return validationDict[key];
		}
		return string.Empty;
	}
	
	public static string GetAccessToken()
	{
		string val = string.Empty ;
		if (validationDict.ContainsKey (PARAME_NAME_Access_String)) {
			val = validationDict[PARAME_NAME_Access_String];
		}
		// Double quotes are stripped from the stored session key before it is returned.
		val = val.Replace ("\"", string.Empty);
		return val;
	}
}
