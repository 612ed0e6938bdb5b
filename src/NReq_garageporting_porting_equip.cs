// NReq_garageporting_porting_equip.cs
// 　リクエスト全般：porting_equip

using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////
// NReq_garageporting_porting_equip
// 　リクエスト：porting_equip
///////////////////////////////////////////////////////////////////

public class NReq_garageporting_porting_equip : NRequestBase
{

	/// <summary>
	/// Posts a source and a destination id for weapon, armor and tank part, plus a gold amount, to
	/// garageporting/porting_equip. The reply carries the user record and arrays of weapons, armors
	/// and tank parts. start fills the table, saves the callback and sends. One of the two parse
	/// overrides then fills m_ResponseData, and _isDoneFunction hands it on. No scalar field is
	/// parsed, so the full parse rejects the reply only when i_Data is null.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	private callbackIsDone m_CallBackIsDone;

	private ResponseData m_ResponseData;

	public NReq_garageporting_porting_equip()
	{
		// Sets the base class's retry flag to false for every instance.
		m_bEnableRetryRequest = false;
	}

	///////////////////////////////////////////////////////
	// パース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		// Assigned before initialize, so the field already holds the new object when the exception
		// below is thrown.
		m_ResponseData = new ResponseData();

		if( !m_ResponseData.initialize( i_Data ) ) {
			throw new System.Exception( this.GetType().Name + " レスポンスデータ初期化失敗" );
		}
	}

	///////////////////////////////////////////////////////
	// ヘッダ抜き出しパース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData = new ResponseData();

		// Header only; user_param and the three arrays remain null on this path. Failure goes
		// through _error.
		if( !m_ResponseData.initializeHeader( i_Data ) ) {
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	public ResponseData getResponseData()
	{
		// Returns null until a parse override has run.
		return m_ResponseData;
	}

	public void start( long src_user_character_weapon_id, long src_user_character_armor_id, long src_user_tank_parts_id, long dst_user_character_weapon_id, long dst_user_character_armor_id, long dst_user_tank_parts_id, int gold, callbackIsDone i_callback = null )
	{
		Hashtable postData = new Hashtable();
		// For example, start(10, 0, 0, 20, 0, 0, 500) sends seven entries: the three src keys with
		// 10, 0 and 0, the three dst keys with 20, 0 and 0, and gold with 500. No tank base id is
		// part of this request.
		postData.Add( "src_user_character_weapon_id", src_user_character_weapon_id );
		postData.Add( "src_user_character_armor_id", src_user_character_armor_id );
		postData.Add( "src_user_tank_parts_id", src_user_tank_parts_id );
		postData.Add( "dst_user_character_weapon_id", dst_user_character_weapon_id );
		postData.Add( "dst_user_character_armor_id", dst_user_character_armor_id );
		postData.Add( "dst_user_tank_parts_id", dst_user_tank_parts_id );
		postData.Add( "gold", gold );
		// Stored before _request so the completion hook sees it; a second start replaces it.
		m_CallBackIsDone = i_callback;

		_request( "garageporting/porting_equip", postData );
	}


	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null ) {
			// Passes the current result, which is null if no parse override ran.
			m_CallBackIsDone( m_ResponseData );
		}
	}


	///////////////////////////////////////////////////////
	// レスポンスデータ
	///////////////////////////////////////////////////////
	public class ResponseData : NR_Base_response_parts
	{

		// フィールド
		private NR_parts_user_param m_user_param; // ユーザー情報
		/// <summary>
		/// Arrays here, unlike the single objects the enhance replies hold for the same kinds.
		/// </summary>
		private NR_parts_user_character_weapon[] m_user_character_weapon; // ユーザー武器情報
		private NR_parts_user_character_armor[] m_user_character_armor; // ユーザー防具情報
		private NR_parts_user_tank_parts[] m_user_tank_parts; // ユーザー戦車パーツ情報

		// コンストラクタ
		public ResponseData(){}

		// プロパティ
		public NR_parts_user_param user_param {
			get { return m_user_param; }
		}
		public NR_parts_user_character_weapon[] user_character_weapon {
			get { return m_user_character_weapon; }
		}
		public NR_parts_user_character_armor[] user_character_armor {
			get { return m_user_character_armor; }
		}
		public NR_parts_user_tank_parts[] user_tank_parts {
			get { return m_user_tank_parts; }
		}

		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null ) {
				return false;
			}

			// Apart from exceptions thrown by these calls, initialize returns true for any
			// non-null i_Data, because no result below is checked.
			NRequestUtil<NR_parts_header>.createAndInitParts(			out m_header	, i_Data, "header"			,true	);
			// user_param passes true, while the three arrays below pass false.
			NRequestUtil<NR_parts_user_param>.createAndInitParts(			out m_user_param		, i_Data, "user_param"			,true	);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(	out m_user_character_weapon	, i_Data, "user_character_weapon"		,false );
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(	out m_user_character_armor	, i_Data, "user_character_armor"		,false );
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(	out m_user_tank_parts	, i_Data, "user_tank_parts"		,false );
			return true;
		}
	}

}
