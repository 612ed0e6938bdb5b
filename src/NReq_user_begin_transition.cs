/*
 * Starts a transition for the user with an empty request and parses the reply into the header and
 * one user_transition part. start stores the optional callback and sends the request.
 * _parseResponse or _parseResponseHeader builds m_ResponseData, and _isDoneFunction hands it to
 * the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// トランジション開始
//--------------------------------------------------
public class NReq_user_begin_transition : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_user_begin_transition()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Creating a new ResponseData on each parse means user_transition always comes from the
		// latest reply.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// Only a null i_Data makes initialize return false, so only that case reaches this
			// exception.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Only the inherited header loader runs, so user_transition stays null on this path.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// Reported through _error without throwing, unlike the full parse.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Returns null if no reply has been parsed yet.
		return m_ResponseData;
	}
	//--------------------------------------------------
	// レスポンスデータクラス
	//--------------------------------------------------
	public class ResponseData : NR_Base_response_parts
	{
		//--------------------------------------------------
		// フィールド
		//--------------------------------------------------
		private NR_parts_user_transition m_user_transition;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public NR_parts_user_transition user_transition { get { return m_user_transition; } }
		//--------------------------------------------------
		// コントロールメソッド
		//--------------------------------------------------
		public ResponseData() : base()
		{
		}
		//--------------------------------------------------
		// 初期化メソッド
		//--------------------------------------------------
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}
			// The header is loaded first into the inherited m_header, and neither loader's result
			// is checked.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			// user_transition is read as a single part from the key of the same name.
			NRequestUtil<NR_parts_user_transition>.createAndInitParts(out m_user_transition, i_Data, "user_transition");
			return true;
		}
	}
	//--------------------------------------------------
	// フィールド
	//--------------------------------------------------
	private ResponseData m_ResponseData;
	//--------------------------------------------------
	// 通信開始メソッド
	//--------------------------------------------------
	public void start(callbackIsDone i_callback = null)
	{
		// The endpoint takes no parameters, so the table stays empty.
		Hashtable request = new Hashtable();
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("user/begin_transition", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Replaced on each start call; when null, nothing is notified.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// A callback reached through the header-only path receives a null user_transition.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
