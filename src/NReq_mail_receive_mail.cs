/*
 * Sends the "mail/receive_mail" request for one user mail id and passes the parsed response to an
 * optional callback. start builds the Hashtable, stores the callback and calls _request. The two
 * parse overrides each store a fresh ResponseData, and _isDoneFunction hands that stored object
 * on. The response shape matches the protect and unprotect mail requests, but the "user_mail" part
 * is read with false as the last argument where those pass true.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// メールの受け取り
/// </summary>
public class NReq_mail_receive_mail : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Stays null until a parse hook runs; a later hook overwrites the object an earlier one
	/// stored.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_mail_receive_mail()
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
		// On failure this reports through _error and does not throw; either way m_ResponseData
		// keeps the new object created just above.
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
	public void start( long user_mail_id , callbackIsDone i_callback = null )
	{
		//---------------------
		Hashtable param = new Hashtable();
		
		// A new table is built on each start call, so the single Add cannot hit the duplicate-key
		// exception that Hashtable.Add raises.
		param.Add( "user_mail_id" , user_mail_id );
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "mail/receive_mail" , param );
	}
	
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
		private NR_parts_user_mail m_user_mail;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ResponseData()
		{
		}

		public NR_parts_user_mail user_mail { get { return m_user_mail; } }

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
			
			// Last argument is false here, unlike the header read above and the same part in the
			// protect and unprotect mail requests.
			NRequestUtil<NR_parts_user_mail>.createAndInitParts( out m_user_mail , i_Data , "user_mail" , false );
			
			//処理終了
			return true;
		}
	}
}
