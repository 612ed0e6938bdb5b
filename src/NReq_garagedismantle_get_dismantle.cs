// NReq_garagedismantle_get_dismantle.cs
// 　リクエスト全般：get_dismantle

using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////
// NReq_garagedismantle_get_dismantle
// 　リクエスト：get_dismantle
///////////////////////////////////////////////////////////////////

public class NReq_garagedismantle_get_dismantle : NRequestBase
{

	/// <summary>
	/// Sends a POST with no parameters to garagedismantle/get_dismantle and turns the reply into a
	/// ResponseData holding the header and the user_dismantle array. start saves the optional
	/// callback and then calls _request. Either _parseResponse (full parse) or _parseResponseHeader
	/// (header only) then builds m_ResponseData. _isDoneFunction passes whatever that field holds
	/// at that moment to the callback. A failed full parse throws, while a failed header parse goes
	/// through _error.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	private callbackIsDone m_CallBackIsDone;

	private ResponseData m_ResponseData;

	public NReq_garagedismantle_get_dismantle()
	{
		// Sets the base class's retry flag to false for each new instance; nothing else in this
		// class changes it.
		m_bEnableRetryRequest = false;
	}

	///////////////////////////////////////////////////////
	// パース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		// A new object is created on each parse, so a later reply on the same instance replaces
		// the earlier result instead of merging with it.
		m_ResponseData = new ResponseData();

		if( !m_ResponseData.initialize( i_Data ) ) {
			throw new System.Exception( this.GetType().Name + " レスポンスデータ初期化失敗" );
		}
	}

	///////////////////////////////////////////////////////
	// ヘッダ抜き出しパース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		// Only the shared header is filled here; the private user_dismantle field is not touched
		// on this path, so it stays null.
		m_ResponseData = new ResponseData();

		if( !m_ResponseData.initializeHeader( i_Data ) ) {
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	public ResponseData getResponseData()
	{
		// Returns null until one of the two parse overrides has run at least once.
		return m_ResponseData;
	}

	public void start( callbackIsDone i_callback = null )
	{
		Hashtable postData = new Hashtable();
		// The callback is stored before _request runs, so the completion hook sees this call's
		// callback; calling start again on the same instance replaces it.
		m_CallBackIsDone = i_callback;

		_request( "garagedismantle/get_dismantle", postData );
	}


	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null ) {
			m_CallBackIsDone( m_ResponseData );
		}
	}


	///////////////////////////////////////////////////////
	// レスポンスデータ
	///////////////////////////////////////////////////////
	public class ResponseData : NR_Base_response_parts
	{

		// フィールド
		private NR_parts_user_dismantle[] m_user_dismantle; // 解体中武器防具リスト

		// コンストラクタ
		public ResponseData(){}

		// プロパティ
		public NR_parts_user_dismantle[] user_dismantle {
			get { return m_user_dismantle; }
		}

		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null ) {
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(			out m_header	, i_Data, "header"			,true	);

			// Neither this call nor the header call affects the return value, so apart from
			// exceptions, initialize fails only when i_Data is null.
			NRequestUtil<NR_parts_user_dismantle>.createAndInitPartsArray(	out m_user_dismantle	, i_Data, "user_dismantle"		,true );

			return true;
		}
	}

}
