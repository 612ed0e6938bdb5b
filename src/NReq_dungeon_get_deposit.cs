/*
 * Calls dungeon/get_deposit with a map id and dungeon detail id, and turns the reply into a
 * ResponseData holding received items, a message and several user inventory lists. start builds
 * the parameter table, keeps the callback and issues _request. _parseResponse or
 * _parseResponseHeader then swaps in a fresh ResponseData, and _isDoneFunction forwards that
 * object to the callback. ResponseData exposes only read-only properties, and its fields are
 * filled solely by initialize.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NReq_dungeon_get_deposit : NRequestBase
{
	public NReq_dungeon_get_deposit()
	{
		m_bEnableRetryRequest = false;
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// Held from start until _isDoneFunction; a second start on the same instance replaces it, so
	/// only the latest callback is invoked.
	/// </summary>
	callbackIsDone	m_CallBackIsDone;
	ResponseData m_ResponseData;
	
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();

		if(!m_ResponseData.initialize(i_Data))
			throw new System.Exception(this.GetType().Name+" レスポンスデータ初期化失敗");
		
		return;
	}
	
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		
		// Builds a new object even if one exists, so a header-only parse discards any fully parsed
		// data from before.
		m_ResponseData = new ResponseData();
		
		// Unlike _parseResponse, a header failure is reported through _error instead of throwing.
		if(!m_ResponseData.initializeHeader(i_Data))
			_error(this.GetType().Name+" 共通レスポンスデータ初期化失敗");
		
		return;
	}

	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}
	

	//	リクエスト送信(call to GameWebAPI)
	public void start(
		string map_id,string dungeon_detail_id,// key=map_idの値
		callbackIsDone	i_callback = null)
	{
		// Keys must match what the server reads; both ids are sent as strings exactly as given.
		Hashtable hash = new Hashtable();
		hash.Add("map_id",map_id);
		hash.Add("dungeon_detail_id",dungeon_detail_id);

		m_CallBackIsDone = i_callback;
		
		_request("dungeon/get_deposit", hash);
	}
	
	/// <summary>
	/// Does nothing without a callback; with one, it passes m_ResponseData, which is null if no
	/// parse method ran on this instance.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}

	/** param of response: 汎用レスポンスパーツ */
	public class ResponseData : NR_Base_response_parts
	{

		NR_parts_item[] m_get_item;

		/// <summary>
		/// Read-only views: each property returns the stored array itself, so callers share it with
		/// this object.
		/// </summary>
		public NR_parts_item[] get_item
		{
			get
			{
				return m_get_item;
			}
		}

		string m_message;

		public string message
		{
			get
			{
				return m_message;
			}
		}
				NR_parts_user_param m_user_param;

		public NR_parts_user_param user_param
		{
			get
			{
				return m_user_param;
			}
		}
				NR_parts_user_character_weapon[] m_user_character_weapon;

		public NR_parts_user_character_weapon[] user_character_weapon
		{
			get
			{
				return m_user_character_weapon;
			}
		}
				NR_parts_user_character_armor[] m_user_character_armor;

		public NR_parts_user_character_armor[] user_character_armor
		{
			get
			{
				return m_user_character_armor;
			}
		}
				NR_parts_user_tool[] m_user_tool;

		public NR_parts_user_tool[] user_tool
		{
			get
			{
				return m_user_tool;
			}
		}
				NR_parts_user_tank[] m_user_tank;

		public NR_parts_user_tank[] user_tank
		{
			get
			{
				return m_user_tank;
			}
		}
				NR_parts_user_tank_base[] m_user_tank_base;

		public NR_parts_user_tank_base[] user_tank_base
		{
			get
			{
				return m_user_tank_base;
			}
		}
				NR_parts_user_tank_parts[] m_user_tank_parts;

		public NR_parts_user_tank_parts[] user_tank_parts
		{
			get
			{
				return m_user_tank_parts;
			}
		}
				NR_parts_user_tank_other[] m_user_tank_other;

		public NR_parts_user_tank_other[] user_tank_other
		{
			get
			{
				return m_user_tank_other;
			}
		}
				NR_parts_user_tank_shell[] m_user_tank_shell;

		public NR_parts_user_tank_shell[] user_tank_shell
		{
			get
			{
				return m_user_tank_shell;
			}
		}
				NR_parts_user_tank_decal[] m_user_tank_decal;

		public NR_parts_user_tank_decal[] user_tank_decal
		{
			get
			{
				return m_user_tank_decal;
			}
		}
				NR_parts_user_get_item[] m_user_get_item;

		public NR_parts_user_get_item[] user_get_item
		{
			get
			{
				return m_user_get_item;
			}
		}
		
		public ResponseData()
		{
		}
		
		//	データ初期化
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
				return false;

			
			//	共通パラメータ
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header",true);
			
			
				//	アイテムのパーツ
				NRequestUtil<NR_parts_item>.createAndInitPartsArray(out m_get_item, i_Data, "get_item",true);


			//	メッセージ
			if (!this._parse(ref m_message, i_Data, "message",true))
				return false;
				//	ユーザ情報
				NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param",false);

				//	キャラボ武器
				NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out m_user_character_weapon, i_Data, "user_character_weapon",false);

				//	キャラボ防具
				NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out m_user_character_armor, i_Data, "user_character_armor",false);

				//	戦車用ツール
				NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool",false);

				//	戦車まとめ
				NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out m_user_tank, i_Data, "user_tank",false);

				//	戦車本体
				NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out m_user_tank_base, i_Data, "user_tank_base",false);

				//	戦車部品
				NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out m_user_tank_parts, i_Data, "user_tank_parts",false);

				//	戦車他パーツ
				NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out m_user_tank_other, i_Data, "user_tank_other",false);

				//	戦車砲弾
				NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out m_user_tank_shell, i_Data, "user_tank_shell",false);

				//	戦車装飾
				NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out m_user_tank_decal, i_Data, "user_tank_decal",false);

				//	所持アイテム一覧
				NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out m_user_get_item, i_Data, "user_get_item",false);

			// Reaching here only means the data was non-null and message parsed; the part arrays
			// are not checked for presence.
			return true;
			
		}
		
	}
}
