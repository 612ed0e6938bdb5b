/*
 * Uploads a thumbnail string for one user_character_id to thumbnailapi/save_image and reads back
 * the stored file_name. start sends both values and keeps the optional callback. _parseResponse or
 * _parseResponseHeader builds m_ResponseData, and _isDoneFunction gives it to the callback. Unlike
 * the part-only replies, initialize here fails when file_name cannot be parsed, so a bad reply
 * surfaces as an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 
//--------------------------------------------------
// サムネイル画像保存
//--------------------------------------------------
public class NReq_thumbnailapi_save_image : NRequestBase
{
	//--------------------------------------------------
	// コントロールメソッド
	//--------------------------------------------------
	public NReq_thumbnailapi_save_image()
	{
		// リトライさせない
		m_bEnableRetryRequest = false;
	}
	//--------------------------------------------------
	// レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Always starts from a new ResponseData, so an earlier file_name cannot survive into the
		// next result.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data))
		{
			// Raised when i_Data is null or when file_name cannot be parsed.
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	//--------------------------------------------------
	// 共通レスポンスパースメソッド
	//--------------------------------------------------
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// The header-only path never sets m_file_name, so file_name stays null here.
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data))
		{
			// Header failures are reported through _error and are not thrown.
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
		private string m_file_name;
		//--------------------------------------------------
		// パラメータ
		//--------------------------------------------------
		public string file_name { get { return m_file_name; } }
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
			// The header loader's result is ignored; only the file_name parse can make initialize
			// fail once i_Data is non-null.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
			// The true argument is passed only here; check_title's _parse call leaves it out.
			if (!_parse(ref m_file_name, i_Data, "file_name", true))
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
	public void start(string thumbnail, int user_character_id, callbackIsDone i_callback = null)
	{
		// thumbnail is sent as a string and user_character_id as an int.
		Hashtable request = new Hashtable();
		// リクエストデータセット
		request.Add("thumbnail", thumbnail);
		request.Add("user_character_id", user_character_id);
		// コールバックセット
		m_CallBackIsDone = i_callback;
		// プロトコルエンドポイントはファイルパスに沿った形にしておく
		this._request("thumbnailapi/save_image", request);
	}
	//--------------------------------------------------
	// コールバック登録
	//--------------------------------------------------
	public delegate void callbackIsDone(ResponseData i_responseData);
	/// <summary>
	/// Stays null without a callback, and _isDoneFunction then does nothing.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	//--------------------------------------------------
	protected override void _isDoneFunction()
	{
		if (m_CallBackIsDone != null)
		{
			// After a header-only parse the callback sees a null file_name.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
