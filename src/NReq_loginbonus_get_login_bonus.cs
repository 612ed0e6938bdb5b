/*
 * Sends the loginbonus/get_login_bonus request with an empty parameter table and rebuilds the
 * reply into a ResponseData holding the header, an array of user login bonus history entries and
 * an array of login bonus entries. start takes only a callback. The overridden parse hooks store a
 * new ResponseData, and _isDoneFunction passes it to that callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_loginbonus_get_login_bonus : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	public class ResponseData : NR_Base_response_parts
	{
		// 実装サンプル
		private NR_parts_user_login_bonus_history[] m_user_login_bonus_history;
		private NR_parts_mst_login_bonus[] m_login_bonus;
		

		// プロパティ取得
		public NR_parts_user_login_bonus_history[] user_login_bonus_history
		{ 
		get {
				return m_user_login_bonus_history;
			}
		}
		// プロパティ取得
		public NR_parts_mst_login_bonus[] login_bonus
		{ 
		get {
				return m_login_bonus;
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
				// A null payload returns false, so _parseResponse throws and neither array is
				// built.
				if (i_Data == null)
				{
					return false;
				}
	
				// The header is built with createAndInitParts and true as its last argument; the
				// two sections below use createAndInitPartsArray with false.
				NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
				// Fills the array field through its out parameter; the property hands back this
				// same array, so callers can change its elements.
				NRequestUtil<NR_parts_user_login_bonus_history>.createAndInitPartsArray(out m_user_login_bonus_history, i_Data, "user_login_bonus_history", false);
				NRequestUtil<NR_parts_mst_login_bonus>.createAndInitPartsArray(out m_login_bonus, i_Data, "login_bonus", false);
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
	public NReq_loginbonus_get_login_bonus()
	{
		// Clears the inherited retry flag for this request.
		m_bEnableRetryRequest	= false;
	}

	// ↓をオーバライドして、自分のレスポンス処理を作る
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		// A fresh object per response; both arrays come from this response alone.
		m_ResponseData	= new ResponseData();
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw( new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗" ) );
		}
	}
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		m_ResponseData	= new ResponseData();
		// The header-only path leaves both arrays null, so a callback must check them before
		// indexing.
		if( !m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	// サンプル サーバから教えてもらう情報が、リクエストなしで常に取得できるタイプの場合
	public ResponseData getResponseData()
	{
		// Null before any response has been parsed.
		return m_ResponseData;
	}

	// リクエスト発行メソッド
	public void start(callbackIsDone i_callback = null)
	{
		// No parameters are added, so the table goes to _request empty.
		Hashtable rec = new Hashtable();
		// Set before the request is sent; a later start call replaces it.
		m_CallBackIsDone	= i_callback;
		_request("loginbonus/get_login_bonus", rec );
	}
	
	// リクエスト成功時処理
	protected override void _isDoneFunction() 
	{
		// Forwards the current result, which after a header-only parse has null arrays.
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
