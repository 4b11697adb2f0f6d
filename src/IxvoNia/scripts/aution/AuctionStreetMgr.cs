/*
 * Caches auction-street plots received from the server and serves them to the street scene and UI
 * by display position or by plot id. Pages of records are fetched lazily: a lookup on an uncached
 * position requests the page around it, and the reply flows through the Parse methods into the id
 * and position dictionaries before a callback refreshes the scene. Plot types come from an XML
 * config parsed once per instance, and plots owned by the player's family are also tracked in
 * separate collections. The instance lives until ExitAuctionStreet drops it, so the next access
 * starts with empty caches.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class AuctionStreetMgr
{
	public int m_nHeadIndx	= 0;
	public int m_nRailIndx	= 0;
	//初始版心内容信息的最大位置
	public int m_nMaxIdx	= 0;
	public int m_nMinIdx	= 0;
	//请求数据的记录位置
	public int lastReqVal	= 0;
	//查询单一地块的请求位置
	public int m_nCurrIndx	= 0;

	public Dictionary< int /*地块id*/ , AuctionStoreData /*地块信息*/> streetAuctionDataDict = new Dictionary<int, AuctionStoreData>();
	//位置与地块的对应关系
	public Dictionary< int /*展示位置*/ , AuctionStoreData /*地块信息*/> streetAuctionIdxDict = new Dictionary<int, AuctionStoreData>();
	public List< AuctionStoreData > streetAuctionDataLt = new List<AuctionStoreData>();

	/// <summary>
	/// Start positions of pages already requested, so a page is asked for at most once until
	/// DelStoreData clears this list.
	/// </summary>
	List<int> m_RQList;//请求标识
	/// <summary>
	/// Plot type settings keyed by type id, filled by the xml setter.
	/// </summary>
	public Dictionary< int, AuctionStoreStd> auctionStoreStdDict = new Dictionary<int, AuctionStoreStd>();

	/// <summary>
	/// Only plots whose family id matches the player's family go here, keyed by plot id.
	/// </summary>
	public Dictionary<int /*地块ID*/ , AuctionStoreData > m_myAuctionDataDict = new Dictionary<int, AuctionStoreData>(); //可以作为判断是否拍卖中
	public List< AuctionStoreData > m_myAuctionDataLt = new List<AuctionStoreData>();

	/// <summary>
	/// Built lazily by i and set back to null by ExitAuctionStreet.
	/// </summary>
	static AuctionStreetMgr _ins;
	public AuctionStreetMgr()
	{
		m_RQList = new List<int>();
		// Assigning to the xml setter parses the config into auctionStoreStdDict, so type settings
		// are ready before any plot is parsed.
		xml = Store.i.GetRes<string>( "xml/lang/AuctionStoreCfg" );
	}

	public static AuctionStreetMgr i
	{
		get
		{
			if( null == _ins )
			{
				_ins = new AuctionStreetMgr();
			}
			return _ins;
		}
	}
	/// <summary>
	/// Declared but not read anywhere in this class.
	/// </summary>
	static Dictionary< string, int> ks;

	/// <summary>
	/// 获某个位置所在的记录首个位置。从0开始
	/// </summary>
	/// <returns>The record index.</returns>
	/// <param name="nIdx">N index.</param>
	public int GetRecordIdx( int nIdx )
	{
		// Rounds a position down to the start of its 20-wide page, e.g. 37 becomes 20; integer
		// division also sends -3 to 0.
		return ( nIdx / 20 )* 20;
	}

	public AuctionStoreData GetDataByIndex( int nIdx, bool bIsCheck = true )
	{
		// Nothing is returned or requested while no positions are cached or the position lies
		// outside 0..m_nMaxIdx.
		if( 0 >= streetAuctionIdxDict.Count || 0 > nIdx || nIdx > m_nMaxIdx )
		{
			return null;
		}

		if( streetAuctionIdxDict.ContainsKey( nIdx ) )
		{
			// A cached hit also prefetches the pages 10 positions ahead and behind when they are
			// missing, not yet requested and in range; for position 15 it checks 25 (page 20) and
			// 5 (page 0).
			if( ( !streetAuctionIdxDict.ContainsKey( nIdx + 10 ) ) && ( !m_RQList.Contains( GetRecordIdx( nIdx + 10 ) ) ) && ( nIdx + 10 <= m_nMaxIdx ) )
			{
				m_RQList.Add( GetRecordIdx( nIdx + 10 ) );
				AuctionStreetLogic.GetRecord( nIdx + 10, new ParamMsgCallBack( StreetCallBack ) );
			}

			if( ( !streetAuctionIdxDict.ContainsKey( nIdx - 10 ) ) && ( !m_RQList.Contains( GetRecordIdx( nIdx - 10 ) ) ) && ( nIdx - 10 >= 0 ) )
			{
				m_RQList.Add( GetRecordIdx( nIdx - 10 ) );
				AuctionStreetLogic.GetRecord( nIdx - 10, new ParamMsgCallBack( StreetCallBack ) );
			}
			return streetAuctionIdxDict[ nIdx ];
		}
		else
		{
			// A miss requests the page holding the position, turns on the dark overlay and returns
			// null; the caller gets the data after StreetCallBack refreshes the scene.
			if( !m_RQList.Contains( GetRecordIdx( nIdx ) ) )
			{
				AuctionStreetLogic.GetRecord( nIdx, new ParamMsgCallBack( StreetCallBack ) );
				m_RQList.Add( GetRecordIdx( nIdx ) );
				NewDarkUI.i.isAct = true;
			}
		}
		return null;
	}

	public AuctionStoreData GetDataById( int nId )
	{
		//通过关键字得到地块信息
		if( streetAuctionDataDict.ContainsKey( nId ) )
		{
			return streetAuctionDataDict[ nId ];
		}
		return null;
	}

	public string GetNameByIdx( int nIdx )
	{
		if( !streetAuctionIdxDict.ContainsKey( nIdx ) )
		{
			return null;
		}
		return streetAuctionIdxDict[ nIdx ].strName;
	}


	public void GetRecordFirstCallBack( JSONObject json )
	{
		// Ignores the reply once the player has left the auction street location.
		if( Locale.AuctionStreet != Global.i.loc )
		{
			return;
		}
		if( AuctionStreetLogic.bIsFirst )
		{
			if( null != AuctionStreetScene.i )
			{
				AuctionStreetScene.i.UpdateZone();
			}
			if( null != AuctionStreetUI.i )
			{
				AuctionStreetUI.i.UpdateHomeInfo();
			}
		}
		NewDarkUI.i.isAct = false;
	}

	public void EnterAuctionStreet()
	{
		NewDarkUI.i.isAct = true;
		HideOtherUI();
		FirstRQ();
	}

	public void ExitAuctionStreet()
	{
		// Drops the singleton so the next call to i builds a fresh instance with empty caches and
		// reparsed config.
		_ins = null;
	}
	
	public void FirstRQ()
	{
		// Always asks for the page at position 0, the first page shown on entry.
		AuctionStreetLogic.GetRecord( 0, new ParamMsgCallBack( StreetCallBack ) );
	}
	
	/// <summary>
	/// Called after every page reply; it refreshes the scene and home info and clears the dark
	/// overlay.
	/// </summary>
	public void StreetCallBack( object param )
	{
		if( null != AuctionStreetScene.i )
		{
			AuctionStreetScene.i.UpdateZone();
		}
		if( null != AuctionStreetUI.i )
		{
			AuctionStreetUI.i.UpdateHomeInfo();
		}
		NewDarkUI.i.isAct = false;
	}

	private void HideOtherUI()
	{
	}

	public void RandomHouseData()
	{
		// Picks a position between the known minimum and maximum and jumps to it as if the player
		// had searched for it.
		int rdm = Tool.Rdm( m_nMinIdx, m_nMaxIdx );
		DoRealFind( rdm );
	}
	
	public void DoRealFind( int nIdx )
	{
		//验证当前记录页面的合法性
		if( 0 >= m_nMaxIdx && 0 >= streetAuctionIdxDict.Count )
		{
			NoticeUi.iNote( LocalLang.PLATE_IS_NOT_EXIST );
			return;
		}
		
		if( nIdx > m_nMaxIdx )
		{
			NoticeUi.iNote( LocalLang.PLATE_IS_NOT_EXIST );
			return;
		}
		
		if( nIdx < 0 )
		{
			NoticeUi.iNote( LocalLang.PLATE_IS_NOT_EXIST );
			return;
		}
		
		//发送请求并等待回调
		bool bRet = FindRQ( nIdx );

		NewDarkUI.i.isAct = true;

		// An uncached position is requested with FindCallBack as its reply handler; a cached one
		// jumps straight away.
		if( bRet )
		{
			SendFindRQ( nIdx );
			NewDarkUI.i.isAct = true;
		}
		else
		{
			FindDirect( nIdx );
		}
	}
	
	public void FindDirect( int nIdx )
	{
		//找到本地数据后直接跳转到相应页面
		if( null != AuctionStreetScene.i )
		{
			AuctionStreetScene.i.SetStart( nIdx );
			AuctionStreetScene.i.UpdateZone();
		}
		// Schedules the dark overlay to clear one second after the jump.
		AuctionStreetScene.i.WaitDarkDisAfterSeconds( 1 );
	}
	
	public bool FindRQ( int nIdx )
	{
		//按照指定位置获取地块
		if( !streetAuctionIdxDict.ContainsKey( nIdx ) )
		{
			return true;
		}
		return false;
	}
	
	public void FindCallBack( object param )
	{
		if( null == param )
		{
			return;
		}
		
		JSONObject json = param as JSONObject;
		
		int nIdx = json.GetSend<int>( "idx" );
		// Jumps only if the reply has put the searched position into the cache.
		if( streetAuctionIdxDict.ContainsKey( nIdx ) )
		{
			FindDirect( nIdx );
			NewDarkUI.i.isAct = false;
		}
		else
		{
			return;
		}
	}

	private bool SendFindRQ( int nIdx )
	{
		AuctionStreetLogic.GetRecord( nIdx, new ParamMsgCallBack( FindCallBack ) );
		return true;
	}
	
	public AuctionStoreStd GetStoreStd( int nType )
	{
		if( auctionStoreStdDict.ContainsKey( nType ) )
		{
			return auctionStoreStdDict[ nType ];
		}
		// An unknown type yields a new default setting rather than null.
		return new AuctionStoreStd();
	}

	public string xml
	{
		set
		{
			// Each XML node becomes one type setting; unrecognised attributes are ignored and a
			// later node with the same id replaces an earlier one.
			foreach ( XmlNode node in XMLFactory.ParseXML( value ) )
			{
				AuctionStoreStd info = new AuctionStoreStd();
				foreach ( XmlAttribute attri in node.Attributes )
				{
					switch( attri.Name )
					{
						case "id":
							info.nId = CommonUtils.ParseInt( attri.Value );
							break;
						case "space":
							info.nSpace = CommonUtils.ParseInt( attri.Value );
							break;
						case "rateMoney":
							info.nRateMoney = CommonUtils.ParseInt( attri.Value );
							break;
						case "name":
							info.strName = attri.Value;
							break;
					}
				}
				auctionStoreStdDict[ info.nId ] = info;
			}
		}
	}

	public void ParseCreatStore( JSONObject json )
	{
		if( null == json )
		{
			return;
		}
		Hashtable table = json.GetRecd<Hashtable>( "auction_street_data" );
		int nIdx = json.GetRecd<int>( "idx" );
		// A newly created plot goes at the end of the street: with max_cnt 41 it lands at position
		// 40.
		m_nMaxIdx =  json.GetRecd<int>( "max_cnt" ) - 1;
		Debug.LogError( "ParseCreatStore m_nMaxIdx =====  " + m_nMaxIdx );
		AuctionStoreData data = ParseDataTable( table, true );
		streetAuctionIdxDict[ m_nMaxIdx ] = data;
		data.nIdx = m_nMaxIdx;
		AuctionStreetScene.i.UpdateZone();
	}
	
	public void ParseReNewData( JSONObject json )
	{
		if( null == json )
		{
			return;
		}
		Hashtable table = json.GetRecd<Hashtable>( "auction_street_data" );
		// Called only for its side effect, since ParseDataTable with bIsAdd true adds the plot or
		// refreshes the cached one with the same id.
		AuctionStoreData data = ParseDataTable( table, true );
	}
	
	public void ParseManyTable( JSONObject json )
	{
		if( null == json )
		{
			return;
		}
		Hashtable hash = json.GetRecd<Hashtable>( "auction_street_data" );
		int nIdx = json.GetRecd<int>( "idx" );
		m_nMaxIdx =  json.GetRecd<int>( "max_cnt" ) - 1;
		
		if( null == hash )
		{
			return;
		}
		
		//将服务器传来的数据片段保存为一个有顺序的链表，根据idx值的所在位置顺序更新摊位数据，丢失的数据空置做小片段检测待后续补充回调查询

		List<AuctionStoreData> tempLt = new List<AuctionStoreData>();
		
		// Hashtable key order is not defined, so the records are collected first and ordered by
		// plot id before positions are given.
		foreach( string strKey in hash.Keys )
		{
			Hashtable table = CommonUtils.GetVal<Hashtable>( hash, strKey );
			AuctionStoreData data = ParseDataTable( table );
			tempLt.Add( data );
		}

		//将链表取出按照从小到大的顺序排列，并且对应之

		tempLt.Sort( SortById );

		// Sorted plots take consecutive positions from the page start, e.g. idx 20 with ids 7, 3,
		// 9 puts 3 at 20, 7 at 21 and 9 at 22; a null record leaves its position unfilled because
		// i still advances.
		for( int i = 0; i < tempLt.Count; i++ )
		{
			if( null == tempLt[ i ] ) continue;
			streetAuctionIdxDict[ nIdx + i ] = tempLt[ i ];
			tempLt[ i ].nIdx = nIdx + i;
		}
	}
	
	public AuctionStoreData ParseDataTable( Hashtable table, bool bIsAdd = true )
	{
		if( null == table )
		{
			return null;
		}
		AuctionStoreData tempStoreData	= new AuctionStoreData();
		
		tempStoreData.nId				= CommonUtils.GetVal<int>( table, "id" );
		// Names arrive Base64 encoded, as do the description and family name in ParseDataJson.
		tempStoreData.strName			= CommonUtils.Base64Decode( CommonUtils.GetVal<string>( table, "name" ) );
		tempStoreData.nType				= CommonUtils.GetVal<int>( table, "type" );
		tempStoreData.nFamilyId			= CommonUtils.GetVal<int>( table, "family_id" );
		tempStoreData.endDateTime		= CommonUtils.GetVal<DateTime>( table, "expire" );
		// Links the plot to its type setting, which is never null because GetStoreStd falls back
		// to a default.
		tempStoreData.auctionStd		= GetStoreStd( tempStoreData.nType );

		Hashtable tableNext = CommonUtils.GetVal< Hashtable >( table, "auction_street_data_json" );
		ParseDataJson( tableNext, tempStoreData );
		if( bIsAdd )
		{
			AddDataToList( tempStoreData );
		}
		return tempStoreData;
	}

	public void ParseDataJson( Hashtable table, AuctionStoreData data )
	{
		if( null == table )
		{
			return;
		}
		data.strAuctionDeclare	= CommonUtils.Base64Decode( CommonUtils.GetVal<string>( table, "des" ) );
		data.strFamilyName		= CommonUtils.Base64Decode( CommonUtils.GetVal<string>( table, "family_name" ) );
		data.nRateMoney			= CommonUtils.GetVal<int>( table, "rate_money" );
		data.strFamilyLv		= CommonUtils.GetVal<string>( table, "family_lv" );
	}
	
	/// <summary>
	/// A new id is stored and, if it belongs to the player's family, added to the own-plot
	/// collections as well; a known id keeps its existing object and gets the new values copied
	/// onto it.
	/// </summary>
	private void AddDataToList( AuctionStoreData data )
	{
		if( !streetAuctionDataDict.ContainsKey( data.nId ) )
		{
			streetAuctionDataDict[ data.nId ] = data;
			//目前版本直接在读取时判断拍的是否自己，但长期看待优化

			if( null != FamilyMgr.i.self_familyInfo )
			{
				if( data.nFamilyId == FamilyMgr.i.self_familyInfo.f_id )
				{
					if( !m_myAuctionDataDict.ContainsKey( data.nId ) )
					{
						m_myAuctionDataDict[ data.nId ] = data;
						m_myAuctionDataLt.Add( data );
						streetAuctionDataLt.Add( data );		//默认第一个即为自己
					}
				}
			}
		}
		else
		{
			//容错处理
			streetAuctionDataDict[ data.nId ].nFamilyId			= data.nFamilyId;
			streetAuctionDataDict[ data.nId ].endDateTime		= data.endDateTime;
			streetAuctionDataDict[ data.nId ].nId				= data.nId;
			streetAuctionDataDict[ data.nId ].nType				= data.nType;
			streetAuctionDataDict[ data.nId ].strAuctionDeclare	= data.strAuctionDeclare;
			streetAuctionDataDict[ data.nId ].strFamilyLv		= data.strFamilyLv;
			streetAuctionDataDict[ data.nId ].strFamilyName		= data.strFamilyName;
			streetAuctionDataDict[ data.nId ].strName			= data.strName;
		}
	}

	/// <summary>
	/// Orders plots by ascending id; a null on either side counts as equal.
	/// </summary>
	public int SortById( AuctionStoreData data1, AuctionStoreData data2 )
	{
		if( null == data1 || null == data2 )
		{
			return 0;
		}

		if( data1.nId > data2.nId )
		{
			return 1;
		}
		else if( data1.nId < data2.nId )
		{
			return -1;
		}
		else if( data1.nId == data2.nId )
		{
			return 0;
		}
		return 0;
	}
	
	public void ParseCloseStore( JSONObject json )
	{
		if( null == json )
		{
			return;
		}
		// The closed plot's id is read from the sent part of the message, not the received record.
		int nId = json.GetSend<int>( "id" );
		DelStoreData( nId );
		
		AuctionStreetScene.i.UpdateZone();
	}
	
	public void DelStoreData( int nId )
	{
		Debug.LogError( "remove start ============" );
		
		if( streetAuctionDataDict.ContainsKey( nId ) )
		{
			AuctionStoreData data = streetAuctionDataDict[ nId ];

			m_myAuctionDataLt.Remove( data );
			m_myAuctionDataDict.Remove( nId );

			Debug.LogError( "m_myAuctionDataDict start remove nId============" );

			if( m_myAuctionDataDict.ContainsKey( nId ) )
			{
				Debug.LogError( "m_myAuctionDataDict start remove nId fail============" );
			}
			
			// After the plot is removed everywhere, positions are rebuilt so every entry above the
			// freed slot moves down by one, e.g. removing position 5 turns 6 into 5 and 7 into 6,
			// while lower positions stay.
			streetAuctionIdxDict.Remove( data.nIdx );
			
			streetAuctionDataDict.Remove( data.nId );
			streetAuctionDataLt.Remove( data );
			
			streetAuctionDataLt.Sort( SortById );
			Dictionary<int, AuctionStoreData> oldIdxDict = new Dictionary<int, AuctionStoreData>( streetAuctionIdxDict );
			streetAuctionIdxDict.Clear();
			// Page boundaries shift with the renumbering, so the record of requested pages is
			// cleared and pages may be fetched again.
			m_RQList.Clear();
			foreach( KeyValuePair<int, AuctionStoreData> pair in oldIdxDict )
			{
				int nNewIdx = pair.Key > data.nIdx ? pair.Key - 1 : pair.Key;
				streetAuctionIdxDict[ nNewIdx ] = pair.Value;
				pair.Value.nIdx = nNewIdx;
			}
		}
	}

	/// <summary>
	/// Empties all plot caches and request records and resets auction email data; position bounds
	/// and type settings are kept.
	/// </summary>
	public void GC()
	{
		m_myAuctionDataDict.Clear();
		m_myAuctionDataLt.Clear();
		streetAuctionDataDict.Clear();
		streetAuctionIdxDict.Clear();
		m_RQList.Clear();
		AuctionEmailMgr.i.ResetEmailData();
	}
}
