/*
 * Fetches the user's title list with an empty request and parses it into a header and a user_title
 * array. start stores the optional callback and issues the request. _parseResponse builds the full
 * data, while _parseResponseHeader builds a header-only copy. _isDoneFunction then hands the
 * result to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

//--------------------------------------------------
// 称号一覧取得
//--------------------------------------------------
public class NReq_title_get_title : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_title_get_title()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Replacing the instance on each parse keeps the list tied to the latest reply.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// Happens only for a null i_Data, the one case in which initialize returns false.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Only the header is filled here, so user_title stays null on this path.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// Sent to _error; this path does not throw.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Returns null if no parse has run yet.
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
		private NR_parts_user_title[] m_user_title;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public NR_parts_user_title[] user_title { get { return m_user_title; } }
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
			// The header goes into the inherited m_header first, and the result of neither loader
			// is checked.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			// The array loader is called with its default trailing arguments.
			NRequestUtil<NR_parts_user_title>.createAndInitPartsArray(out m_user_title, i_Data, "user_title");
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
		// This endpoint takes no request fields, so the table stays empty.
		Hashtable request = new Hashtable();
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("title/get_title", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Overwritten by each start call and null when omitted.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// A callback reached through the header-only path receives a null user_title.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
