/*
 * Requests store/increase_character_param for a character id and a tool id, and parses a reply
 * holding one character parameter part and one tool part. start builds the body, stores the
 * callback and calls the inherited _request. The parse overrides set m_ResponseData from the full
 * reply or only its header, and _isDoneFunction passes it to the callback.
 */
using System;
using System.Collections.Generic;

/**
 * store/increase_character_param API用リクエストクラス
 */
public class NReq_store_increase_character_param : NRequestBase
{
	/// <summary>
	/// Completion callback type; the argument is the instance's m_ResponseData.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_store_increase_character_param()
	{
		// Disables the inherited retry flag.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initialize(i_Data)){
			// Thrown only for a null i_Data, since initialize returns false in no other case.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// Leaves user_character_param and user_tool null, because only initialize assigns them.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
			this._error( this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}
	
	//==============================================
	// レスポンスデータクラス
	//==============================================
	public new class ResponseData :NR_Base_response_parts
	{
		/// <summary>
		/// ユーザキャラクタパラメータ
		/// </summary>
		private NR_parts_user_character_param m_user_character_param;
		/// <summary>
		/// ユーザ道具データ
		/// </summary>
		private NR_parts_user_tool m_user_tool;

		//==============================================
		// レスポンスデータクラス
		//==============================================
		public ResponseData()
		{

		}

		public override bool initialize(Dictionary<object,object>  i_Data)
		{
			if(i_Data == null){
				return false;
			}

			NRequestUtil < NR_parts_header >.createAndInitParts(out this.m_header , i_Data ,"header", true);
			// Both parts pass true as the last argument and are read as single objects. The shop
			// and delete replies read user_tool as an array.
			NRequestUtil < NR_parts_user_character_param >.createAndInitParts(out this.m_user_character_param , i_Data ,"user_character_param", true);
			NRequestUtil < NR_parts_user_tool >.createAndInitParts(out this.m_user_tool , i_Data ,"user_tool", true);

			// True for any non-null i_Data.
			return true;
		}		
		
		/// <summary>
		/// ユーザキャラクタパラメータ
		/// </summary>
		public NR_parts_user_character_param user_character_param 
		{
			get { return this.m_user_character_param; }

		}
		/// <summary>
		/// ユーザ道具データ
		/// </summary>
		public NR_parts_user_tool user_tool 
		{
			get { return this.m_user_tool; }

		}
	};

	public void start(long user_character_id, long user_tool_id, callbackIsDone i_callback = null)
	{
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		// Both ids are boxed longs, for example (5, 9) gives "user_character_id" → 5L and
		// "user_tool_id" → 9L.
		requestBodyJson.Add("user_character_id",user_character_id);
		requestBodyJson.Add("user_tool_id",user_tool_id);
		m_CallBackIsDone = i_callback;
		this._request("store/increase_character_param",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		if(this.m_CallBackIsDone != null){
			// Invoked only when start received a callback.
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
