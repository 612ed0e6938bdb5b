/*
 * Asks the server for development state through "garagedevelop/get_develop" with an empty body.
 * The reply becomes a ResponseData holding the header and the user_develop array. As in the
 * sibling requests, start stores the callback and calls _request, a parse override replaces
 * m_ResponseData, and _isDoneFunction forwards it.
 */
using System;
using System.Collections.Generic;
using System.Collections;

// --------------------------------------------------------------
// ガレージ→開発（開発状況取得API）
// --------------------------------------------------------------
public class NReq_garagedevelop_get_develop : NRequestBase
{

	/// <summary>
	/// Replaced on each start call. A null value makes _isDoneFunction skip the call.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;

	/// <summary>
	/// Null until the first parse, then replaced by each later one.
	/// </summary>
	private ResponseData m_ResponseData = null;


	//-----------------------------------------------------------------------------------
	// コンストラクタ
	//-----------------------------------------------------------------------------------
	public NReq_garagedevelop_get_develop()
	{
		// Clears the inherited retry flag before any start call.
		m_bEnableRetryRequest = false;
	}


	//-----------------------------------------------------------------------------------
	// レスポンス解析
	//-----------------------------------------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData = new ResponseData();
			
		// Throws with the type name when initialize returns false, which only a null dictionary
		// causes here.
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}				
	}
	
	
	// ヘッダーだけ解析
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
			
		// After this path user_develop is null, since only the header is initialised.
		if( !m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}


	//-----------------------------------------------------------------------------------
	//! レスポンスデータ取得
	//-----------------------------------------------------------------------------------
	public ResponseData getResponseData()
	{
		
		// Null if called before either parse override has run.
		return m_ResponseData;
	}


	//-----------------------------------------------------------------------------------
	//! リクエスト開始
	//-----------------------------------------------------------------------------------
	public void start(callbackIsDone i_callback = null)
	{
		// The body stays empty but is still passed to _request as a Hashtable rather than null.
		Hashtable l_body = new Hashtable();


		// コールバック
		m_CallBackIsDone = i_callback;

		_request("garagedevelop/get_develop", l_body );
	}


	//-----------------------------------------------------------------------------------
	// 終了時呼ばれる関数
	//-----------------------------------------------------------------------------------
	protected override void _isDoneFunction()
	{
		// Forwards the current m_ResponseData, with no check on whether it came from the full or
		// the header-only parse.
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}


	//-----------------------------------------------------------------------------------
	// レスポンスデータ
	//-----------------------------------------------------------------------------------
	public class ResponseData : NR_Base_response_parts
	{
		private NR_parts_user_develop[] m_user_develop;

		public ResponseData()
		{
		}

		public NR_parts_user_develop[] user_develop { get { return m_user_develop; } }

		/// <summary>
		/// Returns false only for a null dictionary. With a non-null dictionary it runs both calls
		/// and returns true.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if( i_Data == null )
			{
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// Passes true as the last argument, the same as the header call above.
			NRequestUtil<NR_parts_user_develop>.createAndInitPartsArray(out m_user_develop, i_Data, "user_develop", true);
			return true;
		}
	}


	// コールバック型
	public delegate void callbackIsDone(ResponseData i_responseData);

}
