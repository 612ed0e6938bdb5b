// NReq_garagedismantle_receive_dismantle.cs
// 　リクエスト全般：receive_dismantle

using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////
// NReq_garagedismantle_receive_dismantle
// 　リクエスト：receive_dismantle
///////////////////////////////////////////////////////////////////

public class NReq_garagedismantle_receive_dismantle : NRequestBase
{

	/// <summary>
	/// Posts a number under the key "no" to garagedismantle/receive_dismantle and parses a reply
	/// that can carry updated lists for the dismantle queue, characters, tools and tanks. start
	/// builds the table, saves the callback and sends. One of the two parse overrides then fills
	/// m_ResponseData, and _isDoneFunction hands that object to the callback. In the full parse,
	/// header, item_json and user_dismantle are read with a true flag and every other list with
	/// false. Only the item_json result is checked, so a failed _parse makes initialize return
	/// false and _parseResponse throw.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	private callbackIsDone m_CallBackIsDone;

	private ResponseData m_ResponseData;

	public NReq_garagedismantle_receive_dismantle()
	{
		// Sets the base class's retry flag to false for every instance of this request.
		m_bEnableRetryRequest = false;
	}

	///////////////////////////////////////////////////////
	// パース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		// The field is assigned before initialize runs. If initialize fails and the exception is
		// thrown, m_ResponseData still refers to the partly filled object.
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
		// Header-only path. ResponseData's private fields are not set by initializeHeader, so
		// item_json and every list stay null. A failure is reported through _error, not through
		// the exception used by the full parse.
		m_ResponseData = new ResponseData();

		if( !m_ResponseData.initializeHeader( i_Data ) ) {
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	public ResponseData getResponseData()
	{
		// Returns null before any parse. After a header-only parse it returns an object whose
		// item_json and lists are null.
		return m_ResponseData;
	}

	public void start( int no, callbackIsDone i_callback = null )
	{
		Hashtable postData = new Hashtable();
		// For example, start(3) sends a table with the single entry "no" = 3 to the path passed to
		// _request below.
		postData.Add( "no", no );
		// Stored before the request is issued, so the completion hook uses this call's callback; a
		// later start on the same instance overwrites it.
		m_CallBackIsDone = i_callback;

		_request( "garagedismantle/receive_dismantle", postData );
	}


	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null ) {
			// The callback receives the same reference that getResponseData returns, which is null
			// if neither parse override ran.
			m_CallBackIsDone( m_ResponseData );
		}
	}


	///////////////////////////////////////////////////////
	// レスポンスデータ
	///////////////////////////////////////////////////////
	public class ResponseData : NR_Base_response_parts
	{

		// フィールド
		private string m_item_json; // 補助素材パック、カスタマイズ素材パックのアイテムJSON
		private NR_parts_user_dismantle[] m_user_dismantle; // 解体中武器防具リスト
		private NR_parts_user_param m_user_param; // ユーザーパラメーター
		private NR_parts_user_character_weapon[] m_user_character_weapon; // ユーザー武器リスト
		private NR_parts_user_character_armor[] m_user_character_armor; // ユーザー防具リスト
		private NR_parts_user_tool[] m_user_tool; // ユーザー所持ツール
		private NR_parts_user_tank[] m_user_tank; // ユーザー戦車リスト
		private NR_parts_user_tank_base[] m_user_tank_base; // ユーザー戦車台リスト
		private NR_parts_user_tank_parts[] m_user_tank_parts; // ユーザー戦車パーツリスト
		private NR_parts_user_tank_other[] m_user_tank_other; // ユーザー戦車その他リスト
		private NR_parts_user_tank_shell[] m_user_tank_shell; // ユーザー戦車換装パターンリスト
		private NR_parts_user_tank_decal[] m_user_tank_decal; // ユーザーペイントリスト
		private NR_parts_user_get_item[] m_user_get_item; // ユーザー入手アイテムリスト

		// コンストラクタ
		public ResponseData(){}

		// プロパティ
		public string item_json {
			get { return m_item_json; }
		}
		public NR_parts_user_dismantle[] user_dismantle {
			get { return m_user_dismantle; }
		}
		public NR_parts_user_param user_param {
			get { return m_user_param; }
		}
		public NR_parts_user_character_weapon[] user_character_weapon {
			get { return m_user_character_weapon; }
		}
		public NR_parts_user_character_armor[] user_character_armor {
			get { return m_user_character_armor; }
		}
		public NR_parts_user_tool[] user_tool {
			get { return m_user_tool; }
		}
		public NR_parts_user_tank[] user_tank {
			get { return m_user_tank; }
		}
		public NR_parts_user_tank_base[] user_tank_base {
			get { return m_user_tank_base; }
		}
		public NR_parts_user_tank_parts[] user_tank_parts {
			get { return m_user_tank_parts; }
		}
		public NR_parts_user_tank_other[] user_tank_other {
			get { return m_user_tank_other; }
		}
		public NR_parts_user_tank_shell[] user_tank_shell {
			get { return m_user_tank_shell; }
		}
		public NR_parts_user_tank_decal[] user_tank_decal {
			get { return m_user_tank_decal; }
		}
		public NR_parts_user_get_item[] user_get_item {
			get { return m_user_get_item; }
		}

		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null ) {
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(			out m_header	, i_Data, "header"			,true	);

			// item_json is the only field whose result is checked. On failure, initialize returns
			// false at once, so none of the lists below are created, and _parseResponse then
			// throws.
			if( !_parse( ref m_item_json , i_Data , "item_json" , true ) )
				return false;

			// user_dismantle gets true like header and item_json. From user_param onward, every
			// call passes false.
			NRequestUtil<NR_parts_user_dismantle>.createAndInitPartsArray(	out m_user_dismantle	, i_Data, "user_dismantle"		,true );
			NRequestUtil<NR_parts_user_param>.createAndInitParts(			out m_user_param		, i_Data, "user_param"			,false	);

			// The results of these calls are not read, so the return value depends only on the
			// null check and the item_json parse.
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(	out m_user_character_weapon	, i_Data, "user_character_weapon"		,false );
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(	out m_user_character_armor	, i_Data, "user_character_armor"		,false );
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(	out m_user_tool	, i_Data, "user_tool"		,false );
			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(	out m_user_tank	, i_Data, "user_tank"		,false );
			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(	out m_user_tank_base	, i_Data, "user_tank_base"		,false );
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(	out m_user_tank_parts	, i_Data, "user_tank_parts"		,false );
			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(	out m_user_tank_other	, i_Data, "user_tank_other"		,false );
			NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(	out m_user_tank_shell	, i_Data, "user_tank_shell"		,false );
			NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(	out m_user_tank_decal	, i_Data, "user_tank_decal"		,false );
			NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(	out m_user_get_item	, i_Data, "user_get_item"		,false );
			return true;
		}
	}

}
