/*
 * Sets the user's displayed title by sending a title_id string, and reads back a user_detail part
 * with the header. start records the optional callback and issues the request. A parse override
 * fills m_ResponseData, and _isDoneFunction passes it to the callback. The reply has the same
 * shape as NReq_tutorial_update_tutorial's, with a header and a single user_detail part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// 称号設定
//--------------------------------------------------
public class NReq_title_set_title : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_title_set_title()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// A new ResponseData per parse means user_detail always reflects the latest reply.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// initialize returns false only for a null body, so only that case throws here.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// This path leaves the private m_user_detail null, since only the inherited header loader
		// runs.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// Failure is reported through _error without throwing.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Null until a reply has been parsed.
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
			// Both loaders run without their results being checked, so initialize succeeds for any
			// non-null i_Data.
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
	public void start(string title_id, callbackIsDone i_callback = null)
	{
		// title_id is sent as a string under the key of the same name.
		Hashtable request = new Hashtable();
		// リクエストデータセット
		request.Add("title_id", title_id);
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("title/set_title", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Replaced by each start call; when it is null, _isDoneFunction is a no-op.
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
