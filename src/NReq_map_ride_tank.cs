/*
 * Sends the "map/ride_tank" request with four user tank ids and passes the result to an optional
 * callback. start adds the four ids under their own keys, records the callback and calls _request.
 * Both parse overrides store a new ResponseData, read through getResponseData and passed on by
 * _isDoneFunction. ResponseData reads the "header" part and a single "user_team" part.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// タンク搭乗
/// </summary>
public class NReq_map_ride_tank : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null before any parse hook runs; each hook puts a fresh object here.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_map_ride_tank()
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
		// Thrown only for a null response dictionary; a header-only failure goes to _error in the
		// next method.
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
	public void start( int leader_user_tank_id , int member1_user_tank_id , int member2_user_tank_id , int helper_user_tank_id , callbackIsDone i_callback = null )
	{
		//---------------------
		Hashtable param = new Hashtable();
		
		// Four distinct keys in a new table, so no Add can raise the duplicate-key exception; each
		// int is stored as given, with no range check here.
		param.Add( "leader_user_tank_id" , leader_user_tank_id );
		param.Add( "member1_user_tank_id" , member1_user_tank_id );
		param.Add( "member2_user_tank_id" , member2_user_tank_id );
		param.Add( "helper_user_tank_id" , helper_user_tank_id );
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "map/ride_tank" , param );
	}
	
	/// <summary>
	/// The registered callback gets m_ResponseData; without one, nothing runs.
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
		/// Holds one part, not an array, unlike the user_team array read by the mypage top request.
		/// </summary>
		private NR_parts_user_team m_user_team;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ResponseData()
		{
		}

		public NR_parts_user_team user_team { get { return m_user_team; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public override bool initialize( Dictionary<object , object> i_Data )
		{
			//---------------------
			if( i_Data == null )
			{
				return false;
			}

			//レスポンスデータの取得
			NRequestUtil<NR_parts_header>.createAndInitParts( out m_header , i_Data , "header" , true );

			// Read with the flag true; initialize returns true whatever this call produces, unless
			// it throws.
			NRequestUtil<NR_parts_user_team>.createAndInitParts( out m_user_team , i_Data , "user_team" , true );

			//処理終了
			return true;
		}
	}
}
