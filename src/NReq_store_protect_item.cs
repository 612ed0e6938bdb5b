/*
 * Requests store/protect_item with one id per item kind plus an int is_protect, and parses a reply
 * of single user parts: a character weapon, armor, tank base, tank parts, tank other, shell and
 * tool. start always sends all seven ids along with the flag, stores the callback and calls the
 * inherited _request. The parse overrides set m_ResponseData fully or from the header alone, and
 * _isDoneFunction gives it to the callback.
 */
using System;
using System.Collections.Generic;

/**
 * store/protect_item API用リクエストクラス
 */
public class NReq_store_protect_item : NRequestBase
{
	/// <summary>
	/// Completion callback type; it receives the current m_ResponseData.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_store_protect_item()
	{
		// Clears the inherited retry flag for this request.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initialize(i_Data)){
			// Reached only when i_Data is null, the sole false path of initialize.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// All seven single parts stay null on this path, since only initialize assigns them.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
			// Reported through the base _error; no exception is raised.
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
		/// キャラクタ武器
		/// </summary>
		private NR_parts_user_character_weapon m_user_character_weapon;
		/// <summary>
		/// キャラクタ防具
		/// </summary>
		private NR_parts_user_character_armor m_user_character_armor;
		/// <summary>
		/// ユーザ戦車ベース
		/// </summary>
		private NR_parts_user_tank_base m_user_tank_base;
		/// <summary>
		/// ユーザ戦車パーツ
		/// </summary>
		private NR_parts_user_tank_parts m_user_tank_parts;
		/// <summary>
		/// ユーザ戦車その他
		/// </summary>
		private NR_parts_user_tank_other m_user_tank_other;
		/// <summary>
		/// ユーザ戦車砲
		/// </summary>
		private NR_parts_user_tank_shell m_user_tank_shell;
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

			// header passes true and each item part below passes false as the last argument.
			NRequestUtil < NR_parts_header >.createAndInitParts(out this.m_header , i_Data ,"header", true);
			// Unlike the delete and sell replies, every key here is read as one part, not an
			// array.
			NRequestUtil < NR_parts_user_character_weapon >.createAndInitParts(out this.m_user_character_weapon , i_Data ,"user_character_weapon", false);
			NRequestUtil < NR_parts_user_character_armor >.createAndInitParts(out this.m_user_character_armor , i_Data ,"user_character_armor", false);
			NRequestUtil < NR_parts_user_tank_base >.createAndInitParts(out this.m_user_tank_base , i_Data ,"user_tank_base", false);
			NRequestUtil < NR_parts_user_tank_parts >.createAndInitParts(out this.m_user_tank_parts , i_Data ,"user_tank_parts", false);
			NRequestUtil < NR_parts_user_tank_other >.createAndInitParts(out this.m_user_tank_other , i_Data ,"user_tank_other", false);
			NRequestUtil < NR_parts_user_tank_shell >.createAndInitParts(out this.m_user_tank_shell , i_Data ,"user_tank_shell", false);
			NRequestUtil < NR_parts_user_tool >.createAndInitParts(out this.m_user_tool , i_Data ,"user_tool", false);

			// Returned for any non-null i_Data without checking which parts were filled.
			return true;
		}		
		
		/// <summary>
		/// キャラクタ武器
		/// </summary>
		public NR_parts_user_character_weapon user_character_weapon 
		{
			get { return this.m_user_character_weapon; }

		}
		/// <summary>
		/// キャラクタ防具
		/// </summary>
		public NR_parts_user_character_armor user_character_armor 
		{
			get { return this.m_user_character_armor; }

		}
		/// <summary>
		/// ユーザ戦車ベース
		/// </summary>
		public NR_parts_user_tank_base user_tank_base 
		{
			get { return this.m_user_tank_base; }

		}
		/// <summary>
		/// ユーザ戦車パーツ
		/// </summary>
		public NR_parts_user_tank_parts user_tank_parts 
		{
			get { return this.m_user_tank_parts; }

		}
		/// <summary>
		/// ユーザ戦車その他
		/// </summary>
		public NR_parts_user_tank_other user_tank_other 
		{
			get { return this.m_user_tank_other; }

		}
		/// <summary>
		/// ユーザ戦車砲
		/// </summary>
		public NR_parts_user_tank_shell user_tank_shell 
		{
			get { return this.m_user_tank_shell; }

		}
		/// <summary>
		/// ユーザ道具データ
		/// </summary>
		public NR_parts_user_tool user_tool 
		{
			get { return this.m_user_tool; }

		}
	};

	/// <summary>
	/// Every id parameter is required and always goes into the body, so a caller protecting one
	/// item must still pass values for the other six. is_protect is sent as an int.
	/// </summary>
	public void start(long user_character_weapon_id, long user_character_armor_id, long user_tank_base_id, long user_tank_parts_id, long user_tank_other_id, long user_tank_shell_id, long user_tool_id, int is_protect, callbackIsDone i_callback = null)
	{
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		// Ids are stored as boxed longs under distinct constant keys, so Add never finds a
		// duplicate.
		requestBodyJson.Add("user_character_weapon_id",user_character_weapon_id);
		requestBodyJson.Add("user_character_armor_id",user_character_armor_id);
		requestBodyJson.Add("user_tank_base_id",user_tank_base_id);
		requestBodyJson.Add("user_tank_parts_id",user_tank_parts_id);
		requestBodyJson.Add("user_tank_other_id",user_tank_other_id);
		requestBodyJson.Add("user_tank_shell_id",user_tank_shell_id);
		requestBodyJson.Add("user_tool_id",user_tool_id);
		// For example is_protect = 1 sends "is_protect" → 1; start does not check the range of
		// this value.
		requestBodyJson.Add("is_protect",is_protect);
		m_CallBackIsDone = i_callback;
		// The callback is already set when the request is issued.
		this._request("store/protect_item",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		// Skipped when start was called with the default null callback.
		if(this.m_CallBackIsDone != null){
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
