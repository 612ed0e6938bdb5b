/*
 * Sends a free-text details string to system/cr and parses a reply that carries nothing but the
 * common header. start stores the optional callback and issues the request. Either parse override
 * then builds m_ResponseData, and _isDoneFunction passes that object to the callback when one was
 * given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// クリティカルレポート
//--------------------------------------------------
public class NReq_system_cr : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_system_cr()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Each parse builds a new ResponseData, so getResponseData never returns data left over
		// from an earlier reply on this object.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// The only way initialize returns false here is a null i_Data, so this throws only
			// when the body is absent.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// The header-only path produces the same ResponseData type, because the reply has no other
		// fields to leave empty.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// A header failure is passed to _error; no exception is thrown.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Returns null if called before any reply has been parsed.
		return m_ResponseData;
	}
	//--------------------------------------------------
	// レスポンスデータクラス
	//--------------------------------------------------
	public class ResponseData : NR_Base_response_parts
	{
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
			// Only the "header" key is read; the result of createAndInitParts is ignored, so any
			// non-null dictionary counts as a success.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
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
	public void start(string details, callbackIsDone i_callback = null)
	{
		// details is added to the request as given, including a null value.
		Hashtable request = new Hashtable();
		// リクエストデータセット
		request.Add("details", details);
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("system/cr", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Stays null when start was called without a callback, and _isDoneFunction then does nothing.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
