// NReq_hunteroffice_begin_quest.cs
// 　リクエスト全般：begin_quest

using System;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////
// NReq_hunteroffice_begin_quest
// 　リクエスト：begin_quest
///////////////////////////////////////////////////////////////////

public class NReq_hunteroffice_begin_quest : NRequestBase
{

	/// <summary>
	/// Posts a user_quest_id to hunteroffice/begin_quest and parses a reply holding a user_quest
	/// record plus optional user_detail and user_data objects. start adds the single key, saves the
	/// callback and calls _request. One parse override then builds m_ResponseData, and
	/// _isDoneFunction passes it to the callback. The full parse fails only for a null i_Data,
	/// which turns into an exception.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	private callbackIsDone m_CallBackIsDone;

	private ResponseData m_ResponseData;

	public NReq_hunteroffice_begin_quest()
	{
		// Sets the base class's retry flag to false for each instance.
		m_bEnableRetryRequest = false;
	}

	///////////////////////////////////////////////////////
	// パース処理
	///////////////////////////////////////////////////////
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		// The object is assigned before initialize, so after a thrown failure the field still
		// refers to it.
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

		// Only the header is filled; user_quest, user_detail and user_data stay null on this path.
		if( !m_ResponseData.initializeHeader( i_Data ) ) {
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	public ResponseData getResponseData()
	{
		// Returns null before any parse override has run.
		return m_ResponseData;
	}

	public void start( long user_quest_id, callbackIsDone i_callback = null )
	{
		Hashtable postData = new Hashtable();
		// For example, start(42) sends the single entry "user_quest_id" = 42 as a long.
		postData.Add( "user_quest_id", user_quest_id );
		// Saved before the request is sent; a second start on the same instance replaces it.
		m_CallBackIsDone = i_callback;

		_request( "hunteroffice/begin_quest", postData );
	}


	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null ) {
			// Passes the current m_ResponseData, which is null if no parse override ran.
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
		private NR_parts_user_detail m_user_detail; // ユーザー詳細情報
		private NR_parts_user_data m_user_data; // ユーザーデータ情報

		// コンストラクタ
		public ResponseData(){}

		// プロパティ
		public NR_parts_user_quest user_quest {
			get { return m_user_quest; }
		}
		public NR_parts_user_detail user_detail {
			get { return m_user_detail; }
		}
		public NR_parts_user_data user_data {
			get { return m_user_data; }
		}

		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null ) {
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(			out m_header	, i_Data, "header"			,true	);
			// user_quest passes true like the header, while user_detail and user_data pass false.
			// No result here affects the return value.
			NRequestUtil<NR_parts_user_quest>.createAndInitParts(			out m_user_quest		, i_Data, "user_quest"			,true	);
			NRequestUtil<NR_parts_user_detail>.createAndInitParts(			out m_user_detail		, i_Data, "user_detail"			,false	);
			NRequestUtil<NR_parts_user_data>.createAndInitParts(			out m_user_data		, i_Data, "user_data"			,false	);
			return true;
		}
	}

}
