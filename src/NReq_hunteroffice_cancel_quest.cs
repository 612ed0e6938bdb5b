// NReq_hunteroffice_cancel_quest.cs
// 　リクエスト全般：cancel_quest

using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////
// NReq_hunteroffice_cancel_quest
// 　リクエスト：cancel_quest
///////////////////////////////////////////////////////////////////

public class NReq_hunteroffice_cancel_quest : NRequestBase
{

	/// <summary>
	/// Posts a user_quest_id to hunteroffice/cancel_quest and reads back the header and a single
	/// user_quest record. start adds the id, saves the callback and sends. _parseResponse or
	/// _parseResponseHeader then fills m_ResponseData, and _isDoneFunction hands it to the
	/// callback. Only a null i_Data makes the full parse fail and throw.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	private callbackIsDone m_CallBackIsDone;

	private ResponseData m_ResponseData;

	public NReq_hunteroffice_cancel_quest()
	{
		// Sets the base class's retry flag to false for every instance.
		m_bEnableRetryRequest = false;
	}

	///////////////////////////////////////////////////////
	// パース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		// Assigned before initialize, so on the failure path the field already refers to the new
		// object.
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
		m_ResponseData = new ResponseData();

		// Header only; user_quest is left null on this path, and failure is reported through
		// _error.
		if( !m_ResponseData.initializeHeader( i_Data ) ) {
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	public ResponseData getResponseData()
	{
		// Returns null until a parse override has run.
		return m_ResponseData;
	}

	public void start( long user_quest_id, callbackIsDone i_callback = null )
	{
		Hashtable postData = new Hashtable();
		postData.Add( "user_quest_id", user_quest_id );
		// Stored before _request so the completion hook sees it; calling start again overwrites
		// it.
		m_CallBackIsDone = i_callback;

		_request( "hunteroffice/cancel_quest", postData );
	}


	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null ) {
			// Forwards the current result, which is null if no parse override ran.
			m_CallBackIsDone( m_ResponseData );
		}
	}


	///////////////////////////////////////////////////////
	// レスポンスデータ
	///////////////////////////////////////////////////////
	public class ResponseData : NR_Base_response_parts
	{

		// フィールド
		private NR_parts_user_quest m_user_quest; // 途中開始クエスト情報

		// コンストラクタ
		public ResponseData(){}

		// プロパティ
		public NR_parts_user_quest user_quest {
			get { return m_user_quest; }
		}

		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null ) {
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(			out m_header	, i_Data, "header"			,true	);
			// Both calls pass true. Their results are not read, so initialize returns true for any
			// non-null input unless a call throws.
			NRequestUtil<NR_parts_user_quest>.createAndInitParts(			out m_user_quest		, i_Data, "user_quest"			,true	);
			return true;
		}
	}

}
