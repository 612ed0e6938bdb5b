/*
 * Sends the "map/use_map_tool" request with three string parameters and passes the result to an
 * optional callback. start stores the three strings under their keys, records the callback and
 * calls _request. The parse overrides create a ResponseData in m_ResponseData for getResponseData
 * and _isDoneFunction. ResponseData reads the header and three arrays: user_tool with the flag
 * true, and user_character_param and user_tank with false.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// マップツール使用
/// </summary>
public class NReq_map_use_map_tool : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null until a parse hook runs; each hook overwrites it.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_map_use_map_tool()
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
		// Only a null i_Data leads here, and it is thrown rather than passed to _error.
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
	public void start( string result_tool_json , string result_character_json , string result_tank_json , callbackIsDone i_callback = null )
	{
		//---------------------
		Hashtable param = new Hashtable();
		
		// The three strings are passed through as given, with no parsing or checks, and null
		// values are allowed by Hashtable.
		param.Add( "result_tool_json" , result_tool_json );
		param.Add( "result_character_json" , result_character_json );
		param.Add( "result_tank_json" , result_tank_json );
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "map/use_map_tool" , param );
	}
	
	/// <summary>
	/// The callback receives the stored object, or null if no parse hook has run.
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
		/// Filled by the array helper in initialize; the properties return these arrays unchanged.
		/// </summary>
		private NR_parts_user_tool[] m_user_tool;
		private NR_parts_user_character_param[] m_user_character_param;
		private NR_parts_user_tank[] m_user_tank;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ResponseData()
		{
		}

		public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }
		public NR_parts_user_character_param[] user_character_param { get { return m_user_character_param; } }
		public NR_parts_user_tank[] user_tank { get { return m_user_tank; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public override bool initialize( Dictionary<object , object> i_Data )
		{
			//---------------------
			if( i_Data == null )
			{
				// Leaves the header and all three arrays unset.
				return false;
			}

			//レスポンスデータの取得
			NRequestUtil<NR_parts_header>.createAndInitParts( out m_header , i_Data , "header" , true );

			// The only array here read with true; the next two use false.
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray( out m_user_tool , i_Data , "user_tool" , true );

			NRequestUtil<NR_parts_user_character_param>.createAndInitPartsArray( out m_user_character_param , i_Data , "user_character_param" , false );

			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray( out m_user_tank , i_Data , "user_tank" , false );

			//処理終了
			return true;
		}
	}
}
