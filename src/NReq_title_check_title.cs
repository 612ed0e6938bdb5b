/*
 * Asks the server to check whether a title has been earned, with an empty request, and reads an
 * integer result plus the common header. start stores the optional callback and sends the request.
 * A parse override fills m_ResponseData, and _isDoneFunction passes it to the callback. The full
 * parse throws when result cannot be read, so a reply without a usable result never reaches the
 * callback through that path.
 */
using System;
using System.Collections;
using System.Collections.Generic;

//--------------------------------------------------
// 称号獲得チェック
//--------------------------------------------------
public class NReq_title_check_title : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_title_check_title()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Each reply gets a fresh ResponseData, so an old result value is never reused.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// Thrown when i_Data is null or when the "result" value cannot be parsed.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// m_result is never assigned on this path, so result keeps the int default of 0.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// Reported through _error rather than thrown.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Null until a parse has run.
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
		private int m_result;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public int result { get { return m_result; } }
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
			// The header loader's return is ignored; only the _parse call below can turn a
			// non-null body into a failure.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			// This _parse call takes no fourth argument, unlike the file_name parse in the
			// thumbnail request.
			if (!_parse(ref m_result, i_Data, "result"))
			{
				return false;
			}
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
		// No parameters are sent; the empty table is still handed to _request.
		Hashtable request = new Hashtable();
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("title/check_title", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Replaced on every start call; null means no notification is made.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// After a header-only parse the callback sees result as 0, which cannot be told apart
			// from a parsed 0.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
