/*
 * Marks the tutorial as complete with an empty request and parses a larger reply: a header, single
 * user and user_param parts, and user_tool, user_get_item and user_voice_pack arrays. start stores
 * the optional callback and sends the request. A parse override builds m_ResponseData, and
 * _isDoneFunction passes it to the callback. Here user_tool is an array, whereas the boost-tool
 * reply carries a single user_tool part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// チュートリアル完了
//--------------------------------------------------
public class NReq_tutorial_complete_tutorial : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_tutorial_complete_tutorial()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// A fresh instance per parse keeps all five parts from the same reply.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// Raised only when i_Data is null; missing keys do not make initialize return false.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Only the inherited header is loaded, so all five private parts stay null on this path.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// The header-only path reports trouble through _error instead of throwing.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Returns null before any parse.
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
		private NR_parts_user m_user;
		private NR_parts_user_param m_user_param;
		private NR_parts_user_tool[] m_user_tool;
		private NR_parts_user_get_item[] m_user_get_item;
		private NR_parts_user_voice_pack[] m_user_voice_pack;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public NR_parts_user user { get { return m_user; } }
		public NR_parts_user_param user_param { get { return m_user_param; } }
		public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }
		public NR_parts_user_get_item[] user_get_item { get { return m_user_get_item; } }
		public NR_parts_user_voice_pack[] user_voice_pack { get { return m_user_voice_pack; } }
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
			// The header is loaded before the user parts, and none of the six loader results are
			// checked.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			// user and user_param are single parts, read with createAndInitParts.
			NRequestUtil<NR_parts_user>.createAndInitParts(out m_user, i_Data, "user");
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param");
			// The three arrays use createAndInitPartsArray with default trailing arguments.
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool");
			NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out m_user_get_item, i_Data, "user_get_item");
			NRequestUtil<NR_parts_user_voice_pack>.createAndInitPartsArray(out m_user_voice_pack, i_Data, "user_voice_pack");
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
		// No request fields are needed, so an empty table is sent.
		Hashtable request = new Hashtable();
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("tutorial/complete_tutorial", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Null when start received no callback; set anew on every start call.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// A callback on the header-only path must expect null for user, user_param and all
			// three arrays.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
