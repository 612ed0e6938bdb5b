/*
 * Asks the server to play one talk, chosen by a guest_id and a talk_id, and parses the reply into
 * a header plus four arrays: guest, talk, user_guest and user_talk. start stores the optional
 * callback and sends both ids. One of the parse overrides fills m_ResponseData, and
 * _isDoneFunction delivers it to the callback. The reply layout is the same one that
 * NReq_talk_get_talk parses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// トーク再生
//--------------------------------------------------
public class NReq_talk_exec_talk : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_talk_exec_talk()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Replaces any earlier ResponseData, so the arrays always come from the latest reply.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// Thrown only when i_Data is null, since that is the one case in which initialize
			// returns false.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// On this path only the inherited header is loaded, so all four arrays stay null.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// This path reports failure through _error and does not throw.
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	public ResponseData getResponseData()
	{
		// Returns null before any parse has run.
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
			// The header is loaded into the inherited m_header before the arrays, and none of the
			// loader results are checked.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			// guest and talk use createAndInitPartsArray with its default trailing arguments.
			NRequestUtil<NR_parts_mst_guest>.createAndInitPartsArray(out m_guest, i_Data, "guest");
			NRequestUtil<NR_parts_mst_talk>.createAndInitPartsArray(out m_talk, i_Data, "talk");
			// user_guest and user_talk pass an extra false argument, which is the only difference
			// from the guest and talk calls.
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
	public void start(string guest_id, string talk_id, callbackIsDone i_callback = null)
	{
		// Both ids are sent as strings under the keys guest_id and talk_id.
		Hashtable request = new Hashtable();
		// リクエストデータセット
		request.Add("guest_id", guest_id);
		request.Add("talk_id", talk_id);
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("talk/exec_talk", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Replaced on every start call; when it is null, _isDoneFunction skips the call.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// The callback receives whatever the last parse produced, which after a header-only
			// parse has null arrays.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
