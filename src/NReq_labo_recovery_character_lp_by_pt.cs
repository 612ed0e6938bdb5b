/*
 * Sends the labo/recovery_character_lp_by_pt request with a character id and a recovery_pt amount,
 * and turns the reply into a ResponseData with the header, the user character parameters and the
 * user parameters. start stores the callback and hands an id/amount table to _request. A parse
 * hook then replaces m_ResponseData, and _isDoneFunction passes that object to the callback, so
 * one instance holds one callback and one latest result at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_labo_recovery_character_lp_by_pt : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	public class ResponseData : NR_Base_response_parts
	{
		// 実装サンプル
		private NR_parts_user_character_param m_user_character_param;
		private NR_parts_user_param m_user_param;
		

		// プロパティ取得
		public NR_parts_user_character_param user_character_param
		{ 
		get {
				return m_user_character_param;
			}
		}
		// プロパティ取得
		public NR_parts_user_param user_param
		{ 
		get {
				return m_user_param;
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
				// Returning false here makes _parseResponse throw, naming this class in the
				// message.
				if (i_Data == null)
				{
					return false;
				}
	
				// Header first, then the character and user sections; each output field is filled
				// by the utility through its out parameter.
				NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
				NRequestUtil<NR_parts_user_character_param>.createAndInitParts(out m_user_character_param, i_Data, "user_character_param", true);
				NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);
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
	public NReq_labo_recovery_character_lp_by_pt()
	{
		// Retries are switched off through the inherited flag.
		m_bEnableRetryRequest	= false;
	}

	// ↓をオーバライドして、自分のレスポンス処理を作る
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		// A new object per response replaces any earlier result held by this instance.
		m_ResponseData	= new ResponseData();
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw( new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗" ) );
		}
	}
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		m_ResponseData	= new ResponseData();
		// The header-only path leaves user_character_param and user_param null and reports failure
		// through _error instead of throwing.
		if( !m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	// サンプル サーバから教えてもらう情報が、リクエストなしで常に取得できるタイプの場合
	public ResponseData getResponseData()
	{
		// Returns null before any response has been parsed.
		return m_ResponseData;
	}

	// サンプル リクエスト発行メソッド
	public void start( long user_character_id ,int recovery_pt , callbackIsDone i_callback = null )
	{
		// recovery_pt is sent as the int given, with no range check in this method.
		Hashtable rec = new Hashtable();
		rec.Add( "user_character_id" , user_character_id);
		rec.Add( "recovery_pt" , recovery_pt);
		// Stored before the request goes out; passing null means nobody is notified on success.
		m_CallBackIsDone	= i_callback;
		_request("labo/recovery_character_lp_by_pt", rec );
	}

	
	// リクエスト成功時処理
	protected override void _isDoneFunction() 
	{
		// Hands over whatever m_ResponseData holds, which after a header-only parse has no user
		// parts.
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
