/*
 * Sends the "map/end_map" request for one map id and passes the result to an optional callback.
 * start builds the parameter table, stores the callback and calls _request. The parse overrides
 * put a new ResponseData in m_ResponseData for getResponseData and _isDoneFunction. This
 * ResponseData carries only the "header" part and exposes no properties of its own.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// マップ終了
/// </summary>
public class NReq_map_end_map : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Overwritten by each parse hook; null until the first one runs.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_map_end_map()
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
		// Throws only when i_Data is null, because the header read below cannot make initialize
		// return false.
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
		
		// Hashtable allows null values, so a null map_id is still added under this key.
		param.Add( "map_id" , map_id );
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "map/end_map" , param );
	}
	
	/// <summary>
	/// The callback receives m_ResponseData as it stands, possibly null if no parse hook ran.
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
		/// コンストラクタ
		/// </summary>
		public ResponseData()
		{
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override bool initialize( Dictionary<object , object> i_Data )
		{
			//---------------------
			if( i_Data == null )
			{
				// Returning here leaves m_header unset, and _parseResponse then throws.
				return false;
			}

			//レスポンスデータの取得
			NRequestUtil<NR_parts_header>.createAndInitParts( out m_header , i_Data , "header" , true );

			//処理終了
			return true;
		}
	}
}
