/*
 * Reports tutorial progress as an int tutorial_progress and reads back the header with a
 * user_detail part. start puts the value in the request, keeps the optional callback and sends the
 * request. A parse override fills m_ResponseData, and _isDoneFunction passes it to the callback.
 * The reply has the same shape as NReq_title_set_title's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// チュートリアル更新
//--------------------------------------------------
public class NReq_tutorial_update_tutorial : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_tutorial_update_tutorial()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Each reply gets its own ResponseData, so no user_detail from an earlier call remains.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// Thrown only when i_Data is null, the one failure initialize reports.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// The header-only path leaves user_detail null, because only the inherited loader runs.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// Failure is passed to _error; no exception is thrown.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Null until the first parse.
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
		private NR_parts_user_detail m_user_detail;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public NR_parts_user_detail user_detail { get { return m_user_detail; } }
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
			// The loader results are not checked, so initialize always succeeds once i_Data is
			// non-null.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			NRequestUtil<NR_parts_user_detail>.createAndInitParts(out m_user_detail, i_Data, "user_detail");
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
	public void start(int tutorial_progress, callbackIsDone i_callback = null)
	{
		// tutorial_progress is added as an int; its value is not validated here, so zero or
		// negative values are sent as they are.
		Hashtable request = new Hashtable();
		// リクエストデータセット
		request.Add("tutorial_progress", tutorial_progress);
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("tutorial/update_tutorial", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Overwritten by every start call and null if no callback was supplied.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// After a header-only parse the callback receives a null user_detail.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
