/*
 * Requests shop/sell_item with seven id strings and an int gold amount, then parses the reply into
 * the user's parameters plus lists of character weapons and armor, tank bases, parts, others,
 * shells and tools. start fills the body, stores the callback and calls the inherited _request.
 * The parse overrides set m_ResponseData from the full reply or only its header, and
 * _isDoneFunction passes it to the callback. A later start replaces the stored callback.
 */
using System;
using System.Collections.Generic;

/**
 * shop/sell_item API用リクエストクラス
 */
public class NReq_shop_sell_item : NRequestBase
{
	/// <summary>
	/// Completion callback type; it receives the current m_ResponseData reference.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_shop_sell_item()
	{
		// Clears the inherited retry flag.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initialize(i_Data)){
			// Thrown only when i_Data is null, because initialize has no other false result.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// Starts a new object; user_param and every list stay null on this path, since only
		// initialize fills them.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
			// Reports through the base _error instead of throwing.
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
		/// ユーザパラメータ
		/// </summary>
		private NR_parts_user_param m_user_param;
		/// <summary>
		/// ユーザキャラクタ武器一覧
		/// </summary>
		private NR_parts_user_character_weapon[] m_user_character_weapon;
		/// <summary>
		/// ユーザキャラクタ防具一覧
		/// </summary>
		private NR_parts_user_character_armor[] m_user_character_armor;
		/// <summary>
		/// ユーザ戦車ベース一覧
		/// </summary>
		private NR_parts_user_tank_base[] m_user_tank_base;
		/// <summary>
		/// ユーザ戦車パーツ一覧
		/// </summary>
		private NR_parts_user_tank_parts[] m_user_tank_parts;
		/// <summary>
		/// ユーザ戦車砲一覧
		/// </summary>
		private NR_parts_user_tank_other[] m_user_tank_other;
		/// <summary>
		/// ユーザ戦車弾一覧
		/// </summary>
		private NR_parts_user_tank_shell[] m_user_tank_shell;
		/// <summary>
		/// ユーザ道具一覧
		/// </summary>
		private NR_parts_user_tool[] m_user_tool;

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
			// header and user_param pass true as the last argument, and each of the seven lists
			// below passes false.
			NRequestUtil < NR_parts_user_param >.createAndInitParts(out this.m_user_param , i_Data ,"user_param", true);
			NRequestUtil < NR_parts_user_character_weapon >.createAndInitPartsArray(out this.m_user_character_weapon , i_Data ,"user_character_weapon", false);
			NRequestUtil < NR_parts_user_character_armor >.createAndInitPartsArray(out this.m_user_character_armor , i_Data ,"user_character_armor", false);
			NRequestUtil < NR_parts_user_tank_base >.createAndInitPartsArray(out this.m_user_tank_base , i_Data ,"user_tank_base", false);
			NRequestUtil < NR_parts_user_tank_parts >.createAndInitPartsArray(out this.m_user_tank_parts , i_Data ,"user_tank_parts", false);
			NRequestUtil < NR_parts_user_tank_other >.createAndInitPartsArray(out this.m_user_tank_other , i_Data ,"user_tank_other", false);
			NRequestUtil < NR_parts_user_tank_shell >.createAndInitPartsArray(out this.m_user_tank_shell , i_Data ,"user_tank_shell", false);
			NRequestUtil < NR_parts_user_tool >.createAndInitPartsArray(out this.m_user_tool , i_Data ,"user_tool", false);

			// True for every non-null i_Data, regardless of which keys were present.
			return true;
		}		
		
		/// <summary>
		/// ユーザパラメータ
		/// </summary>
		public NR_parts_user_param user_param 
		{
			get { return this.m_user_param; }

		}
		/// <summary>
		/// ユーザキャラクタ武器一覧
		/// </summary>
		public NR_parts_user_character_weapon[] user_character_weapon 
		{
			get { return this.m_user_character_weapon; }

		}
		/// <summary>
		/// ユーザキャラクタ防具一覧
		/// </summary>
		public NR_parts_user_character_armor[] user_character_armor 
		{
			get { return this.m_user_character_armor; }

		}
		/// <summary>
		/// ユーザ戦車ベース一覧
		/// </summary>
		public NR_parts_user_tank_base[] user_tank_base 
		{
			get { return this.m_user_tank_base; }

		}
		/// <summary>
		/// ユーザ戦車パーツ一覧
		/// </summary>
		public NR_parts_user_tank_parts[] user_tank_parts 
		{
			get { return this.m_user_tank_parts; }

		}
		/// <summary>
		/// ユーザ戦車砲一覧
		/// </summary>
		public NR_parts_user_tank_other[] user_tank_other 
		{
			get { return this.m_user_tank_other; }

		}
		/// <summary>
		/// ユーザ戦車弾一覧
		/// </summary>
		public NR_parts_user_tank_shell[] user_tank_shell 
		{
			get { return this.m_user_tank_shell; }

		}
		/// <summary>
		/// ユーザ道具一覧
		/// </summary>
		public NR_parts_user_tool[] user_tool 
		{
			get { return this.m_user_tool; }

		}
	};

	/// <summary>
	/// All seven id arguments are forwarded as strings unchanged, whether named _list or _json;
	/// this method does not split or parse them. gold is the only numeric field.
	/// </summary>
	public void start(string user_character_weapon_id_list, string user_character_armor_id_list, string user_tank_base_id_list, string user_tank_parts_id_list, string user_tank_other_id_list, string user_tank_shell_id_json, string user_tool_id_json, int gold, callbackIsDone i_callback = null)
	{
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		// Each key is a distinct constant, so Hashtable.Add never meets a duplicate key here; null
		// strings are kept as null values.
		requestBodyJson.Add("user_character_weapon_id_list",user_character_weapon_id_list);
		requestBodyJson.Add("user_character_armor_id_list",user_character_armor_id_list);
		requestBodyJson.Add("user_tank_base_id_list",user_tank_base_id_list);
		requestBodyJson.Add("user_tank_parts_id_list",user_tank_parts_id_list);
		requestBodyJson.Add("user_tank_other_id_list",user_tank_other_id_list);
		requestBodyJson.Add("user_tank_shell_id_json",user_tank_shell_id_json);
		requestBodyJson.Add("user_tool_id_json",user_tool_id_json);
		// Stored as a boxed int, so start(…, 300) sends "gold" → 300.
		requestBodyJson.Add("gold",gold);
		m_CallBackIsDone = i_callback;
		// The callback is assigned before this call, so it is in place by the time completion
		// runs.
		this._request("shop/sell_item",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		// Skipped when no callback was given.
		if(this.m_CallBackIsDone != null){
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
