/*
 * Fetches talk information with an empty request and parses the reply into a header and four
 * arrays: guest, talk, user_guest and user_talk. The layout and loader calls match those of
 * NReq_talk_exec_talk; only the endpoint and the absence of request fields differ. start keeps the
 * optional callback, a parse override fills m_ResponseData, and _isDoneFunction passes it on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// トーク情報取得
//--------------------------------------------------
public class NReq_talk_get_talk : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_talk_get_talk()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// A new instance is built on every parse, so nothing carries over from an earlier reply.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// initialize fails only on a null dictionary, so a body that is present but lacks keys
			// does not reach this exception.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Only the inherited header is read here, so guest, talk, user_guest and user_talk are all
		// left null.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// The failure goes to _error and is not thrown, unlike the full parse.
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
		private NR_parts_mst_guest[] m_guest;
		private NR_parts_mst_talk[] m_talk;
		private NR_parts_user_guest[] m_user_guest;
		private NR_parts_user_talk[] m_user_talk;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public NR_parts_mst_guest[] guest { get { return m_guest; } }
		public NR_parts_mst_talk[] talk { get { return m_talk; } }
		public NR_parts_user_guest[] user_guest { get { return m_user_guest; } }
		public NR_parts_user_talk[] user_talk { get { return m_user_talk; } }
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
			// No loader result is inspected, so initialize reports success once i_Data is
			// non-null, whatever keys it holds.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			NRequestUtil<NR_parts_mst_guest>.createAndInitPartsArray(out m_guest, i_Data, "guest");
			NRequestUtil<NR_parts_mst_talk>.createAndInitPartsArray(out m_talk, i_Data, "talk");
			// The trailing false is passed only for user_guest and user_talk; guest and talk rely
			// on the default.
			NRequestUtil<NR_parts_user_guest>.createAndInitPartsArray(out m_user_guest, i_Data, "user_guest", false);
			NRequestUtil<NR_parts_user_talk>.createAndInitPartsArray(out m_user_talk, i_Data, "user_talk", false);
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
		// The table is left empty because this endpoint takes no parameters, but it is still
		// passed to _request.
		Hashtable request = new Hashtable();
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("talk/get_talk", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Set by each start call, and null when the caller gave no callback.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// A callback reached through the header-only path must expect all four arrays to be
			// null.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
