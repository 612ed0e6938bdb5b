/*
 * Sends the "mail/unprotect_mail" request for one user mail id and delivers the parsed result to
 * an optional callback. start fills a new Hashtable, records the callback and calls _request. Each
 * parse override stores a new ResponseData in m_ResponseData, which getResponseData returns and
 * _isDoneFunction passes to the callback. ResponseData reads a "header" part and a "user_mail"
 * part, both with the flag true.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// メールの保護状態を変更する
/// </summary>
public class NReq_mail_unprotect_mail : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null before any parse hook has run, so a caller reading it early gets null.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_mail_unprotect_mail()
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
		// A null i_Data is the only case that makes initialize return false, and here it turns
		// into an exception naming this class.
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
		// Unlike the full parse above, a header failure is passed to _error rather than thrown.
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
		
		// The id is stored as a boxed long under its key; the table is new on every call.
		param.Add( "user_mail_id" , user_mail_id );
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "mail/unprotect_mail" , param );
	}
	
	/// <summary>
	/// Runs the callback registered by the latest start call; with none registered it does nothing.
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

			// Read with the same true flag as the header; the result backs the user_mail property.
			NRequestUtil<NR_parts_user_mail>.createAndInitParts( out m_user_mail , i_Data , "user_mail" , true );
			
			//処理終了
			return true;
		}
	}
}
