/*
 * Builds and sends the auction street requests. Each static method fills a JSONObject with module
 * "auction_street", a command code and its fields. If a callback is given, it is attached under
 * the ParamMsgCallBack type name, and the message is then passed to GameUtils.SendMsg. The methods
 * return nothing, and no reply is handled in this class.
 */
using UnityEngine;


public class AuctionStreetLogic
{
	public static bool bIsFirst = true;
	public static void GetRecord( int nIdx = 0, ParamMsgCallBack callback = null )
	{
		JSONObject obj = new JSONObject();
		obj.Add( "m", "auction_street" );
		obj.Add( "cmd", "1" );
		obj.Add( "idx", nIdx );
		if( null != callback )
		{
			// The callback travels inside the message, keyed by its type name through JustAdd;
			// with a null callback no such entry is added.
			obj.JustAdd( typeof( ParamMsgCallBack ).ToString(), callback );
		}
		GameUtils.SendMsg( obj );
	}

	/// <summary>
	/// Command 3; strFamilyId is an int and is sent as family_id.
	/// </summary>
	public static void CreateStore( string strAuctionName, int strFamilyId, string strDeclare, int nType, int nRateMoney, ParamMsgCallBack callback = null )
	{
		JSONObject obj = new JSONObject();
		obj.Add( "m", "auction_street" );
		obj.Add( "cmd", "3" );
		// The name and declaration text are Base64-encoded before sending, while the ids and
		// numbers go as plain values.
		obj.Add( "name", CommonUtils.Base64Encode( strAuctionName ) );
		obj.Add( "family_id", strFamilyId );
		obj.Add( "type", nType );
		obj.Add( "rate_money", nRateMoney );
		obj.Add( "des", CommonUtils.Base64Encode( strDeclare ) );
		if( null != callback )
		{
			obj.JustAdd( typeof( ParamMsgCallBack ).ToString(), callback );
		}
		GameUtils.SendMsg( obj );
	}

	/// <summary>
	/// Command 5 edits an existing store by id and sends the name, declaration and rate money
	/// together.
	/// </summary>
	public static void ModifyAuction( string strAuctionName, int nId, string strDeclare, int nRateMoney, ParamMsgCallBack callback = null )
	{
		JSONObject obj = new JSONObject();
		obj.Add( "m", "auction_street" );
		obj.Add( "cmd", "5" );
		obj.Add( "name", CommonUtils.Base64Encode( strAuctionName ) );
		obj.Add( "id", nId );
		obj.Add( "des", CommonUtils.Base64Encode( strDeclare ) );
		obj.Add( "rate_money", nRateMoney );
		if( null != callback )
		{
			obj.JustAdd( typeof( ParamMsgCallBack ).ToString(), callback );
		}
		GameUtils.SendMsg( obj );
	}

	public static void ReNewStore( int nId, ParamMsgCallBack callback = null )
	{
		JSONObject obj = new JSONObject();
		obj.Add( "m", "auction_street" );
		// Command 4 carries only the store id.
		obj.Add( "cmd", "4" );
		obj.Add( "id", nId );
		if( null != callback )
		{
			obj.JustAdd( typeof( ParamMsgCallBack ).ToString(), callback );
		}
		GameUtils.SendMsg( obj );
	}

	public static void CloseStore( int nId, ParamMsgCallBack callback = null )
	{
		JSONObject obj = new JSONObject();
		obj.Add( "m", "auction_street" );
		// Command 2 also carries only the store id; it differs from ReNewStore only in the command
		// code.
		obj.Add( "cmd", "2" );
		obj.Add( "id", nId );
		if( null != callback )
		{
			obj.JustAdd( typeof( ParamMsgCallBack ).ToString(), callback );
		}
		GameUtils.SendMsg( obj );
	}
}
