/*
 * Sends the labo/recovery_tank_lp request with a tank id, a recovery id and an mt value, and
 * rebuilds the reply into a ResponseData holding the header, the user tank and the user
 * parameters. start records the callback and passes the parameters to _request. A parse hook fills
 * m_ResponseData with a new object, and _isDoneFunction forwards it to the callback stored by the
 * most recent start call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_labo_recovery_tank_lp : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	public class ResponseData : NR_Base_response_parts
	{
		// 実装サンプル
		private NR_parts_user_tank m_user_tank;
		private NR_parts_user_param m_user_param;
		

		// プロパティ取得
		public NR_parts_user_tank user_tank
		{ 
		get {
				return m_user_tank;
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
				// A null payload fails here and nothing below runs, so user_tank and user_param
				// stay null.
				if (i_Data == null)
				{
					return false;
				}
	
				// The tank section takes the place the character section has in the character
				// requests; the header still comes first.
				NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
				NRequestUtil<NR_parts_user_tank>.createAndInitParts(out m_user_tank, i_Data, "user_tank", true);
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
	public NReq_labo_recovery_tank_lp()
	{
		// Clears the inherited retry flag for this request type.
		m_bEnableRetryRequest	= false;
	}

	// ↓をオーバライドして、自分のレスポンス処理を作る
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		// A fresh ResponseData per response means a failed parse leaves the failed object in
		// place, not the previous one.
		m_ResponseData	= new ResponseData();
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw( new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗" ) );
		}
	}
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data) 
	{
		m_ResponseData	= new ResponseData();
		// Reads only the header; a failure is reported through _error, unlike the exception thrown
		// by _parseResponse.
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
	public void start( long user_tank_id ,String lp_recovery_id ,int mt , callbackIsDone i_callback = null )
	{
		Hashtable rec = new Hashtable();
		rec.Add( "user_tank_id" , user_tank_id);
		// A null lp_recovery_id is kept as a null entry, since Hashtable accepts null values.
		rec.Add( "lp_recovery_id" , lp_recovery_id);
		rec.Add( "mt" , mt);
		// Assigned before _request so completion can always find it; a second start call
		// overwrites it.
		m_CallBackIsDone	= i_callback;
		_request("labo/recovery_tank_lp", rec );
	}

	
	// リクエスト成功時処理
	protected override void _isDoneFunction() 
	{
		// Without a callback, success is silent and the data is reachable only through
		// getResponseData.
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
