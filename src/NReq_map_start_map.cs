/*
 * Sends the "map/start_map" request for one map id and hands the parsed data to an optional
 * callback. start fills the parameter table, stores the callback and calls _request. Each parse
 * override leaves a new ResponseData in m_ResponseData, which getResponseData returns and
 * _isDoneFunction passes on. ResponseData reads the header and seven arrays with the flag true,
 * the same set of keys and types as the get_map_info request.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// マップ開始
/// </summary>
public class NReq_map_start_map : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Replaced by each parse hook and null until one runs.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_map_start_map()
	{
		//リクエストのリトライは了承を取るまでは不使用
		m_bEnableRetryRequest = false;
	}
	
	
	/// <summary>
	/// レスポンスデータのパース処理
	/// </summary>
	protected override void _parseResponse( uint i_RequestID , Dictionary<object , object> i_Data )
	{
		//---------------------
		m_ResponseData = new ResponseData();
		// initialize fails only on a null i_Data, and that case becomes an exception here.
		if( m_ResponseData.initialize( i_Data ) == false )
		{
			//レスポンスデータ初期化失敗
			throw new System.Exception( GetType ().Name + " レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// 共通レスポンスデータのパース処理
	/// </summary>
	protected override void _parseResponseHeader( uint i_RequestID , Dictionary<object , object> i_Data )
	{
		//---------------------
		m_ResponseData = new ResponseData();
		if( m_ResponseData.initializeHeader( i_Data ) == false )
		{
			//共通レスポンスデータ初期化失敗
			_error( GetType ().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// レスポンスデータの取得
	/// </summary>
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}
	
	
	//----------------------------------------
	/// <summary>
	/// リクエストの実行
	/// </summary>
	public void start( string map_id , callbackIsDone i_callback = null )
	{
		//---------------------
		Hashtable param = new Hashtable();
		
		// A null map_id is added as a null value rather than failing.
		param.Add( "map_id" , map_id );
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "map/start_map" , param );
	}
	
	/// <summary>
	/// Passes the current m_ResponseData to the callback, even if it is still null.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}
	
	
	//----------------------------------------
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class ResponseData : NR_Base_response_parts
	{
		/// <summary>
		/// The seven array fields are assigned only in initialize; the properties below return them
		/// unchanged.
		/// </summary>
		private NR_parts_user_map_flag[] m_user_map_flag;
		private NR_parts_mst_quest[] m_quest;
		private NR_parts_user_quest[] m_user_quest;
		private NR_parts_mst_wanted[] m_wanted;
		private NR_parts_user_wanted[] m_user_wanted;
		private NR_parts_dungeon_quest_mark[] m_dungeon_quest_mark;
		private NR_parts_wanted_quest_mark[] m_wanted_quest_mark;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ResponseData()
		{
		}

		public NR_parts_user_map_flag[] user_map_flag { get { return m_user_map_flag; } }
		public NR_parts_mst_quest[] quest { get { return m_quest; } }
		public NR_parts_user_quest[] user_quest { get { return m_user_quest; } }
		public NR_parts_mst_wanted[] wanted { get { return m_wanted; } }
		public NR_parts_user_wanted[] user_wanted { get { return m_user_wanted; } }
		public NR_parts_dungeon_quest_mark[] dungeon_quest_mark { get { return m_dungeon_quest_mark; } }
		public NR_parts_wanted_quest_mark[] wanted_quest_mark { get { return m_wanted_quest_mark; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public override bool initialize( Dictionary<object , object> i_Data )
		{
			//---------------------
			if( i_Data == null )
			{
				// All seven arrays and m_header stay unset when this returns.
				return false;
			}

			//レスポンスデータの取得
			NRequestUtil<NR_parts_header>.createAndInitParts( out m_header , i_Data , "header" , true );

			// The array reads run in declaration order with the true flag; initialize's result
			// depends only on the null check above.
			NRequestUtil<NR_parts_user_map_flag>.createAndInitPartsArray( out m_user_map_flag , i_Data , "user_map_flag" , true );

			NRequestUtil<NR_parts_mst_quest>.createAndInitPartsArray( out m_quest , i_Data , "quest" , true );

			NRequestUtil<NR_parts_user_quest>.createAndInitPartsArray( out m_user_quest , i_Data , "user_quest" , true );

			NRequestUtil<NR_parts_mst_wanted>.createAndInitPartsArray( out m_wanted , i_Data , "wanted" , true );

			NRequestUtil<NR_parts_user_wanted>.createAndInitPartsArray( out m_user_wanted , i_Data , "user_wanted" , true );

			NRequestUtil<NR_parts_dungeon_quest_mark>.createAndInitPartsArray( out m_dungeon_quest_mark , i_Data , "dungeon_quest_mark" , true );

			NRequestUtil<NR_parts_wanted_quest_mark>.createAndInitPartsArray( out m_wanted_quest_mark , i_Data , "wanted_quest_mark" , true );

			//処理終了
			return true;
		}
	}
}
