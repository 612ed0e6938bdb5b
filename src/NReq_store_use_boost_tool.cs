/*
 * Asks the server to use one boost tool, identified by user_tool_id, and turns the reply into a
 * ResponseData with a header, a user_param part and a user_tool part. A caller creates the object
 * and calls start with the id and an optional callback. The overrides _parseResponse or
 * _parseResponseHeader then fill m_ResponseData, and _isDoneFunction hands that same object to the
 * stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// ブースト道具を使う
//--------------------------------------------------
public class NReq_store_use_boost_tool : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_store_use_boost_tool()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// A fresh ResponseData replaces any earlier one, so parts from an earlier reply on this
		// object are never mixed into the new one.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// initialize returns false only when i_Data is null, so this exception signals a
			// missing body and not a missing key.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Only the inherited header loader runs on this path, so the private user_param and
		// user_tool fields of the new instance stay null.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// Unlike _parseResponse, a failure here is reported through _error and does not throw.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Null until one of the parse methods has run; after that it is the instance created by
		// the most recent parse.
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
		private NR_parts_user_param m_user_param;
		private NR_parts_user_tool m_user_tool;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public NR_parts_user_param user_param { get { return m_user_param; } }
		public NR_parts_user_tool user_tool { get { return m_user_tool; } }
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
			// The header goes into the inherited m_header, and each part is read from the key of
			// the same name; the loaders' results are not checked, so initialize succeeds whenever
			// i_Data is non-null.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param");
			NRequestUtil<NR_parts_user_tool>.createAndInitParts(out m_user_tool, i_Data, "user_tool");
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
	public void start(long user_tool_id, callbackIsDone i_callback = null)
	{
		// The request body holds a single entry, user_tool_id, sent as a long.
		Hashtable request = new Hashtable();
		// リクエストデータセット
		request.Add("user_tool_id", user_tool_id);
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("store/use_boost_tool", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Overwritten by every start call; it stays null when no callback was given.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// After the header-only path the callback receives an object whose user_param and
			// user_tool are null, so callers must check for that.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
