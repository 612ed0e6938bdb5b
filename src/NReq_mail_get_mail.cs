using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the mail/get_mail request with an offset and a new_date string, and reads back the header,
/// an int total, an array of user mail and two date strings. start builds the parameter table,
/// stores the callback and calls _request. The parse hooks fill m_ResponseData, and _isDoneFunction
/// hands it to the callback, which can pass new_date back into a later start call.
/// </summary>
public class NReq_mail_get_mail : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	public class ResponseData : NR_Base_response_parts
	{
		// 実装サンプル
		private int m_total;
		/// <summary>
		/// The page of mail from this reply; the property returns this same array.
		/// </summary>
		private NR_parts_user_mail[] m_user_mail;
		/// <summary>
		/// Kept as the raw string from the reply; nothing here parses it as a date.
		/// </summary>
		private string m_last_date;
		private string m_new_date;
		

		// プロパティ取得
		public int total
		{ 
		get {
				return m_total;
			}
		}
		// プロパティ取得
		public NR_parts_user_mail[] user_mail
		{ 
		get {
				return m_user_mail;
			}
		}
		// プロパティ取得
		public string last_date
		{ 
		get {
				return m_last_date;
			}
		}
		// プロパティ取得
		public string new_date
		{ 
		get {
				return m_new_date;
			}
		}
		
		public ResponseData()
		{
		}

		// 初期化処理
		// 生レスポンス内に、該当の結果が入っているデータから
		// 再構成を行う
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			{
				// A null payload stops everything, and _parseResponse then throws.
				if (i_Data == null)
				{
					return false;
				}
	
				NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
				// Fields are read in order (header, total, user_mail, last_date, new_date), and
				// the first failure returns false, so later fields stay unset; a bad total, for
				// example, leaves user_mail, last_date and new_date null.
				if( !_parse( ref m_total, i_Data, "total") )
				{
					return false;
				}
				NRequestUtil<NR_parts_user_mail>.createAndInitPartsArray(out m_user_mail, i_Data, "user_mail", true);
				// The two string fields pass an extra true argument to _parse, which the int total
				// does not.
				if( !_parse( ref m_last_date, i_Data, "last_date", true) )
				{
					return false;
				}
				// Reached only if last_date parsed, so a bad last_date also leaves new_date null.
				if( !_parse( ref m_new_date, i_Data, "new_date", true) )
				{
					return false;
				}
			}

			return true;
		}
	}

	// このリクエストを使用する場合、このメンバを作成し、
	// start関数から呼び出す
	private callbackIsDone m_CallBackIsDone = null;
	
	// このリクエストを使用する場合、このメンバを作成し、
	// getResponseData関数から呼び出す
	private ResponseData m_ResponseData = null;
	
	// コンストラクタ
	public NReq_mail_get_mail()
	{
		// Clears the inherited retry flag.
		m_bEnableRetryRequest	= false;
	}

	// ↓をオーバライドして、自分のレスポンス処理を作る
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		// A fresh ResponseData per response, so all four fields come from the latest reply.
		m_ResponseData	= new ResponseData();
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw( new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗" ) );
		}
	}
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		m_ResponseData	= new ResponseData();
		// Header only, so total is 0 and the array and both dates are null.
		if( !m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	// サンプル サーバから教えてもらう情報が、リクエストなしで常に取得できるタイプの場合
	public ResponseData getResponseData()
	{
		// Null until a response has been parsed.
		return m_ResponseData;
	}

	// サンプル リクエスト発行メソッド
	public void start( int offset ,String new_date , callbackIsDone i_callback = null )
	{
		Hashtable rec = new Hashtable();
		// offset is sent as the given int; this method neither checks nor adjusts it.
		rec.Add( "offset" , offset);
		// Hashtable accepts null, so a null new_date is sent as a null entry.
		rec.Add( "new_date" , new_date);
		// Stored before the request; null means a silent success.
		m_CallBackIsDone	= i_callback;
		_request("mail/get_mail", rec );
	}

	
	// リクエスト成功時処理
	protected override void _isDoneFunction() 
	{
		// Delivers the latest result, which may hold only the header.
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
