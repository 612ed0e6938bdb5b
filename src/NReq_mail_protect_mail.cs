/*
 * Sends the "mail/protect_mail" request for one user mail id and hands the parsed result to an
 * optional callback. start puts the id into a new Hashtable, stores the callback and calls
 * _request with the endpoint path. Either parse override builds a fresh ResponseData into
 * m_ResponseData, and _isDoneFunction passes that field to the callback. The nested ResponseData
 * reads a "header" part and a "user_mail" part from the response dictionary.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// メールの保護状態を変更する
/// </summary>
public class NReq_mail_protect_mail : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Replaced, not reset, by each parse hook, so whichever hook ran last decides what
	/// getResponseData and the callback see; it is null until one of them has run.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_mail_protect_mail()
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
		// initialize returns false only for a null i_Data; this path then throws, while the
		// header-only path below reports through _error instead.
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
	public void start( long user_mail_id , callbackIsDone i_callback = null )
	{
		//---------------------
		Hashtable param = new Hashtable();
		
		param.Add( "user_mail_id" , user_mail_id );
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "mail/protect_mail" , param );
	}
	
	/// <summary>
	/// Passes whatever m_ResponseData holds at that moment, which can still be null; if start got
	/// no callback, nothing happens.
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
			
			// The user_mail property returns this field; the same true flag is used here as for
			// the header read.
			NRequestUtil<NR_parts_user_mail>.createAndInitParts( out m_user_mail , i_Data , "user_mail" , true );
			
			//処理終了
			return true;
		}
	}
}
