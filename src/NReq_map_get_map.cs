/*
 * Sends the "map/get_map" request with an empty parameter table and hands the result to an
 * optional callback. start records the callback and calls _request. The parse overrides store a
 * new ResponseData, which getResponseData returns and _isDoneFunction passes on. ResponseData
 * reads the "header" part and an array of "user_map" parts.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 未開放のマップチップ取得
/// </summary>
public class NReq_map_get_map : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null until a parse hook stores a ResponseData; each hook replaces the previous one.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_map_get_map()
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
		// A null response dictionary is the only input that reaches this throw.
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
		// Returns the stored object directly, so callers share it with any later callback.
		return m_ResponseData;
	}
	
	
	//----------------------------------------
	/// <summary>
	/// リクエストの実行
	/// </summary>
	public void start( callbackIsDone i_callback = null )
	{
		//---------------------
		Hashtable param = new Hashtable();
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "map/get_map" , param );
	}
	
	/// <summary>
	/// With no callback passed to start, the parsed data is reachable only through getResponseData.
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
		/// Filled by createAndInitPartsArray in initialize and exposed unchanged by user_map.
		/// </summary>
		private NR_parts_user_map[] m_user_map;
	
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ResponseData()
		{
		}

		public NR_parts_user_map[] user_map { get { return m_user_map; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public override bool initialize( Dictionary<object , object> i_Data )
		{
			//---------------------
			if( i_Data == null )
			{
				// Leaves m_header and m_user_map unset, and the caller throws.
				return false;
			}

			//レスポンスデータの取得
			NRequestUtil<NR_parts_header>.createAndInitParts( out m_header , i_Data , "header" , true );

			// Uses the array helper with the true flag; initialize returns true whatever this call
			// produces, unless it throws.
			NRequestUtil<NR_parts_user_map>.createAndInitPartsArray( out m_user_map , i_Data , "user_map" , true );

			//処理終了
			return true;
		}
	}
}
