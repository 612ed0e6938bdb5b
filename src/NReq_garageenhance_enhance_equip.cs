// NReq_garageenhance_enhance_equip.cs
// 　リクエスト全般：enhance_equip

using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////
// NReq_garageenhance_enhance_equip
// 　リクエスト：enhance_equip
///////////////////////////////////////////////////////////////////

public class NReq_garageenhance_enhance_equip : NRequestBase
{

	/// <summary>
	/// Posts ids for a weapon, an armor, a tank base and a tank part, together with item_json and
	/// gold, to garageenhance/enhance_equip. The reply carries a levelup count plus updated user,
	/// tool and equipment records. start fills the table, saves the callback and calls _request.
	/// One parse override then builds m_ResponseData, and _isDoneFunction forwards it. In the full
	/// parse, levelup must pass _parse or the whole reply is rejected with an exception. The four
	/// equipment records are single objects read with a false flag.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	private callbackIsDone m_CallBackIsDone;

	private ResponseData m_ResponseData;

	public NReq_garageenhance_enhance_equip()
	{
		// Sets the base class's retry flag to false for each instance.
		m_bEnableRetryRequest = false;
	}

	///////////////////////////////////////////////////////
	// パース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		// Assigned before initialize, so even when the exception below is thrown, the field still
		// holds the partly filled object.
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

		// Only the header is filled on this path; levelup keeps its default 0 and every record
		// stays null. Failure is reported through _error rather than an exception.
		if( !m_ResponseData.initializeHeader( i_Data ) ) {
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	public ResponseData getResponseData()
	{
		// Returns null until a parse override has run.
		return m_ResponseData;
	}

	public void start( long user_character_weapon_id, long user_character_armor_id, long user_tank_base_id, long user_tank_parts_id, string item_json, int gold, callbackIsDone i_callback = null )
	{
		Hashtable postData = new Hashtable();
		// All six keys are added on every call, whatever their values. A null item_json becomes a
		// null entry, which Hashtable allows as a value.
		postData.Add( "user_character_weapon_id", user_character_weapon_id );
		postData.Add( "user_character_armor_id", user_character_armor_id );
		postData.Add( "user_tank_base_id", user_tank_base_id );
		postData.Add( "user_tank_parts_id", user_tank_parts_id );
		postData.Add( "item_json", item_json );
		postData.Add( "gold", gold );
		// Saved before _request so the completion hook sees it; a second start replaces the
		// earlier callback.
		m_CallBackIsDone = i_callback;

		_request( "garageenhance/enhance_equip", postData );
	}


	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null ) {
			// Passes the current m_ResponseData, which is null if no parse override ran.
			m_CallBackIsDone( m_ResponseData );
		}
	}


	///////////////////////////////////////////////////////
	// レスポンスデータ
	///////////////////////////////////////////////////////
	public class ResponseData : NR_Base_response_parts
	{

		// フィールド
		private int m_levelup; // レベルアップした回数
		private NR_parts_user_param m_user_param; // ユーザー情報
		private NR_parts_user_tool[] m_user_tool; // 獲得ツール情報
		/// <summary>
		/// These are single objects, not the arrays used for the same kinds in the
		/// receive_dismantle reply.
		/// </summary>
		private NR_parts_user_character_weapon m_user_character_weapon; // ユーザー武器情報
		private NR_parts_user_character_armor m_user_character_armor; // ユーザー防具情報
		private NR_parts_user_tank_base m_user_tank_base; // ユーザー戦車台情報
		private NR_parts_user_tank_parts m_user_tank_parts; // ユーザー戦車パーツ情報

		// コンストラクタ
		public ResponseData(){}

		// プロパティ
		public int levelup {
			get { return m_levelup; }
		}
		public NR_parts_user_param user_param {
			get { return m_user_param; }
		}
		public NR_parts_user_tool[] user_tool {
			get { return m_user_tool; }
		}
		public NR_parts_user_character_weapon user_character_weapon {
			get { return m_user_character_weapon; }
		}
		public NR_parts_user_character_armor user_character_armor {
			get { return m_user_character_armor; }
		}
		public NR_parts_user_tank_base user_tank_base {
			get { return m_user_tank_base; }
		}
		public NR_parts_user_tank_parts user_tank_parts {
			get { return m_user_tank_parts; }
		}

		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null ) {
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(			out m_header	, i_Data, "header"			,true	);

			// levelup is read before user_param and the rest. If _parse fails, initialize returns
			// false before any of them are created, and _parseResponse throws. No trailing flag is
			// passed here.
			if( !_parse( ref m_levelup , i_Data , "levelup" ) )
				return false;

			// user_param and user_tool pass true, and the four equipment objects pass false. None
			// of these results change the return value.
			NRequestUtil<NR_parts_user_param>.createAndInitParts(			out m_user_param		, i_Data, "user_param"			,true	);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(	out m_user_tool	, i_Data, "user_tool"		,true );
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitParts(			out m_user_character_weapon		, i_Data, "user_character_weapon"			,false	);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitParts(			out m_user_character_armor		, i_Data, "user_character_armor"			,false	);
			NRequestUtil<NR_parts_user_tank_base>.createAndInitParts(			out m_user_tank_base		, i_Data, "user_tank_base"			,false	);
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitParts(			out m_user_tank_parts		, i_Data, "user_tank_parts"			,false	);
			return true;
		}
	}

}
