/*
 * Requests store/delete_item with seven id strings and parses a reply of user lists: character
 * weapons and armor, tank bases, parts, others, shells, tools, tanks and teams. start fills the
 * body, stores the callback and calls the inherited _request. The base overrides set
 * m_ResponseData fully or from the header alone. _isDoneFunction passes that object to the
 * callback. The request mirrors shop/sell_item, but it has no gold field, and its response adds
 * tank and team lists in place of user_param.
 */
using System;
using System.Collections.Generic;

/**
 * store/delete_item API用リクエストクラス
 */
public class NReq_store_delete_item : NRequestBase
{
	/// <summary>
	/// Completion callback type; it receives the current m_ResponseData.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_store_delete_item()
	{
		// Clears the inherited retry flag.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initialize(i_Data)){
			// initialize returns false only when i_Data is null, so this is the one case that
			// throws here.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// Replaces the stored response; all nine arrays stay null on this path, since only
		// initialize assigns them.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
			// Header failure goes to the base _error and does not throw.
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
		/// キャラクタ武器一覧
		/// </summary>
		private NR_parts_user_character_weapon[] m_user_character_weapon;
		/// <summary>
		/// キャラクタ防具一覧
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
		/// ユーザ戦車その他一覧
		/// </summary>
		private NR_parts_user_tank_other[] m_user_tank_other;
		/// <summary>
		/// ユーザ戦車砲一覧
		/// </summary>
		private NR_parts_user_tank_shell[] m_user_tank_shell;
		/// <summary>
		/// ユーザ道具データ一覧
		/// </summary>
		private NR_parts_user_tool[] m_user_tool;
		/// <summary>
		/// ユーザ戦車一覧
		/// </summary>
		private NR_parts_user_tank[] m_user_tank;
		/// <summary>
		/// ユーザチーム一覧
		/// </summary>
		private NR_parts_user_team[] m_user_team;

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

			// Only header passes true as the last argument; all nine lists pass false.
			NRequestUtil < NR_parts_header >.createAndInitParts(out this.m_header , i_Data ,"header", true);
			// Each list is read from the key with the same name, so a reply needs no particular
			// key order.
			NRequestUtil < NR_parts_user_character_weapon >.createAndInitPartsArray(out this.m_user_character_weapon , i_Data ,"user_character_weapon", false);
			NRequestUtil < NR_parts_user_character_armor >.createAndInitPartsArray(out this.m_user_character_armor , i_Data ,"user_character_armor", false);
			NRequestUtil < NR_parts_user_tank_base >.createAndInitPartsArray(out this.m_user_tank_base , i_Data ,"user_tank_base", false);
			NRequestUtil < NR_parts_user_tank_parts >.createAndInitPartsArray(out this.m_user_tank_parts , i_Data ,"user_tank_parts", false);
			NRequestUtil < NR_parts_user_tank_other >.createAndInitPartsArray(out this.m_user_tank_other , i_Data ,"user_tank_other", false);
			NRequestUtil < NR_parts_user_tank_shell >.createAndInitPartsArray(out this.m_user_tank_shell , i_Data ,"user_tank_shell", false);
			NRequestUtil < NR_parts_user_tool >.createAndInitPartsArray(out this.m_user_tool , i_Data ,"user_tool", false);
			//未削除（利用中のためエラー）
			NRequestUtil < NR_parts_user_tank >.createAndInitPartsArray(out this.m_user_tank , i_Data ,"user_tank", false);
			//未削除（利用中のためエラー）
			NRequestUtil < NR_parts_user_team >.createAndInitPartsArray(out this.m_user_team , i_Data ,"user_team", false);

			// Returned for any non-null payload; the method does not check whether any list was
			// present.
			return true;
		}		
		
		/// <summary>
		/// キャラクタ武器一覧
		/// </summary>
		public NR_parts_user_character_weapon[] user_character_weapon 
		{
			get { return this.m_user_character_weapon; }

		}
		/// <summary>
		/// キャラクタ防具一覧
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
		/// ユーザ戦車その他一覧
		/// </summary>
		public NR_parts_user_tank_other[] user_tank_other 
		{
			get { return this.m_user_tank_other; }

		}
		/// <summary>
		/// ユーザ戦車砲一覧
		/// </summary>
		public NR_parts_user_tank_shell[] user_tank_shell 
		{
			get { return this.m_user_tank_shell; }

		}
		/// <summary>
		/// ユーザ道具データ一覧
		/// </summary>
		public NR_parts_user_tool[] user_tool 
		{
			get { return this.m_user_tool; }

		}
		/// <summary>
		/// ユーザ戦車一覧
		/// </summary>
		public NR_parts_user_tank[] user_tank 
		{
			get { return this.m_user_tank; }

		}
		/// <summary>
		/// ユーザチーム一覧
		/// </summary>
		public NR_parts_user_team[] user_team 
		{
			get { return this.m_user_team; }

		}
	};

	/// <summary>
	/// The string arguments are forwarded unchanged; whether a value is a list or JSON text is not
	/// checked here.
	/// </summary>
	public void start(string user_character_weapon_id_list, string user_character_armor_id_list, string user_tank_base_id_list, string user_tank_parts_id_list, string user_tank_other_id_list, string user_tank_shell_id_json, string user_tool_id_json, callbackIsDone i_callback = null)
	{
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		// Seven distinct constant keys, so Add cannot hit a duplicate; null strings are stored as
		// null values.
		requestBodyJson.Add("user_character_weapon_id_list",user_character_weapon_id_list);
		requestBodyJson.Add("user_character_armor_id_list",user_character_armor_id_list);
		requestBodyJson.Add("user_tank_base_id_list",user_tank_base_id_list);
		requestBodyJson.Add("user_tank_parts_id_list",user_tank_parts_id_list);
		requestBodyJson.Add("user_tank_other_id_list",user_tank_other_id_list);
		requestBodyJson.Add("user_tank_shell_id_json",user_tank_shell_id_json);
		requestBodyJson.Add("user_tool_id_json",user_tool_id_json);
		m_CallBackIsDone = i_callback;
		// The callback is set just before the request starts, so it is in place by the time
		// completion runs.
		this._request("store/delete_item",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		// Skipped when no callback was supplied.
		if(this.m_CallBackIsDone != null){
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
