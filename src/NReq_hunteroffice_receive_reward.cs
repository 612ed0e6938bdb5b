/*
 * Sends hunteroffice/receive_reward with no parameters and delivers the parsed reply to an
 * optional callback. start stores the callback and calls _request. The parse overrides each
 * replace m_ResponseData with a new ResponseData built from the reply dictionary, and
 * _isDoneFunction hands the current object to the callback. The reply is read as quest, target and
 * wanted lists, an optional levelup_hr number, an unlock list, single user objects, and arrays of
 * character equipment, tools, tank parts including decals, and gained items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レスポンスデータ取得＆コールバック呼び出し
/// </summary>
public class NReq_hunteroffice_receive_reward : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );

	/// <summary>
	/// コールバック
	/// </summary>
	private callbackIsDone	m_CallBackIsDone	= null;

	/// <summary>
	/// レスポンスデータ生成
	/// </summary>
	private ResponseData m_ResponseData	= null;

	/// <summary>
	/// レスポンスデータを取得
	/// </summary>
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_hunteroffice_receive_reward() : base()
	{
		// Applied in the constructor, so every request from this object runs with the inherited
		// flag false.
		m_bEnableRetryRequest = false;
	}

	/// <summary>
	/// レスポンスデータの解析
	/// </summary>
	protected override void _parseResponse( uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData	= new ResponseData();
		if( ! m_ResponseData.initialize( i_Data ) )
		{
			// Thrown when i_Data is null or when levelup_hr fails to parse, since those are the
			// only false returns from initialize.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// 共通レスポンスデータの解析
	/// </summary>
	protected override void _parseResponseHeader( uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData	= new ResponseData();
		if( ! m_ResponseData.initializeHeader( i_Data ) )
		{
			// Reports through _error and does not throw, so control returns normally with the
			// fresh object in m_ResponseData.
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// リクエストを投げる
	/// </summary>
	public void start(
		NReq_hunteroffice_receive_reward.callbackIsDone i_callback = null
	)
	{
		// Stays empty because start here takes only a callback.
		Hashtable parameters	= new Hashtable();
		// コールバック
		m_CallBackIsDone	= i_callback;
		// The callback is stored first, so it is in place before the request is handed to the base
		// class.
		_request( "hunteroffice/receive_reward", parameters );
	}

	/// <summary>
	/// 通信完了関数
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			// Skipped for a null callback. The delegate gets the stored object itself, which can
			// be null if no parse override ran.
			m_CallBackIsDone( m_ResponseData );
		}
	}
	

	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public new class ResponseData : NR_Base_response_parts
	{
		NR_parts_mst_quest[] m_quest;
		public NR_parts_mst_quest[] quest
		{
			get { return m_quest; }
		}
		NR_parts_mst_target[] m_target;
		public NR_parts_mst_target[] target
		{
			get { return m_target; }
		}
		NR_parts_user_quest[] m_user_quest;
		public NR_parts_user_quest[] user_quest
		{
			get { return m_user_quest; }
		}
		NR_parts_user_target[] m_user_target;
		public NR_parts_user_target[] user_target
		{
			get { return m_user_target; }
		}
		NR_parts_user_wanted[] m_user_wanted;
		public NR_parts_user_wanted[] user_wanted
		{
			get { return m_user_wanted; }
		}
		/// <summary>
		/// Starts as null and can only change through the _parse call in initialize.
		/// </summary>
		Nullable<int> m_levelup_hr;
		public Nullable<int> levelup_hr
		{
			get { return m_levelup_hr; }
		}
		NR_parts_unlock_id_list m_unlock_id_list;
		public NR_parts_unlock_id_list unlock_id_list
		{
			get { return m_unlock_id_list; }
		}
		NR_parts_user_param m_user_param;
		public NR_parts_user_param user_param
		{
			get { return m_user_param; }
		}
		NR_parts_user_team m_user_team;
		public NR_parts_user_team user_team
		{
			get { return m_user_team; }
		}
		NR_parts_user_character_param m_user_character_param;
		public NR_parts_user_character_param user_character_param
		{
			get { return m_user_character_param; }
		}
		NR_parts_user_character_weapon[] m_user_character_weapon;
		public NR_parts_user_character_weapon[] user_character_weapon
		{
			get { return m_user_character_weapon; }
		}
		NR_parts_user_character_armor[] m_user_character_armor;
		public NR_parts_user_character_armor[] user_character_armor
		{
			get { return m_user_character_armor; }
		}
		NR_parts_user_tool[] m_user_tool;
		public NR_parts_user_tool[] user_tool
		{
			get { return m_user_tool; }
		}
		NR_parts_user_tank[] m_user_tank;
		public NR_parts_user_tank[] user_tank
		{
			get { return m_user_tank; }
		}
		NR_parts_user_tank_base[] m_user_tank_base;
		public NR_parts_user_tank_base[] user_tank_base
		{
			get { return m_user_tank_base; }
		}
		NR_parts_user_tank_parts[] m_user_tank_parts;
		public NR_parts_user_tank_parts[] user_tank_parts
		{
			get { return m_user_tank_parts; }
		}
		NR_parts_user_tank_other[] m_user_tank_other;
		public NR_parts_user_tank_other[] user_tank_other
		{
			get { return m_user_tank_other; }
		}
		NR_parts_user_tank_decal[] m_user_tank_decal;
		public NR_parts_user_tank_decal[] user_tank_decal
		{
			get { return m_user_tank_decal; }
		}
		NR_parts_user_tank_shell[] m_user_tank_shell;
		public NR_parts_user_tank_shell[] user_tank_shell
		{
			get { return m_user_tank_shell; }
		}
		NR_parts_user_get_item[] m_user_get_item;
		public NR_parts_user_get_item[] user_get_item
		{
			get { return m_user_get_item; }
		}
		NR_parts_user_data m_user_data;
		public NR_parts_user_data user_data
		{
			get { return m_user_data; }
		}

		///////////////////////////////////////////
		/// レスポンスデータ
		/// </summary>
		/// <param name="i_Data">レスポンスデータ</param>
		/// <returns>処理の成否</returns>
		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null )
			{
				return false;
			}

			// Only the header passes true as the last argument. Every other part in this reply
			// passes false, including quest and user_quest, which receive_quest_reward reads with
			// true.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_mst_quest>.createAndInitPartsArray(out m_quest, i_Data, "quest", false);
			NRequestUtil<NR_parts_mst_target>.createAndInitPartsArray(out m_target, i_Data, "target", false);
			NRequestUtil<NR_parts_user_quest>.createAndInitPartsArray(out m_user_quest, i_Data, "user_quest", false);
			NRequestUtil<NR_parts_user_target>.createAndInitPartsArray(out m_user_target, i_Data, "user_target", false);
			NRequestUtil<NR_parts_user_wanted>.createAndInitPartsArray(out m_user_wanted, i_Data, "user_wanted", false);
			// If _parse fails, initialize returns false before unlock_id_list through user_data
			// are read. The fields read above keep their values, the later ones stay null, and
			// _parseResponse throws.
			if( ! _parse(ref m_levelup_hr, i_Data, "levelup_hr") )
			{
				return false;
			}
			// The five single-object parts use createAndInitParts. The others are arrays read with
			// createAndInitPartsArray.
			NRequestUtil<NR_parts_unlock_id_list>.createAndInitParts(out m_unlock_id_list, i_Data, "unlock_id_list", false);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", false);
			NRequestUtil<NR_parts_user_team>.createAndInitParts(out m_user_team, i_Data, "user_team", false);
			NRequestUtil<NR_parts_user_character_param>.createAndInitParts(out m_user_character_param, i_Data, "user_character_param", false);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out m_user_character_weapon, i_Data, "user_character_weapon", false);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out m_user_character_armor, i_Data, "user_character_armor", false);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool", false);
			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out m_user_tank, i_Data, "user_tank", false);
			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out m_user_tank_base, i_Data, "user_tank_base", false);
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out m_user_tank_parts, i_Data, "user_tank_parts", false);
			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out m_user_tank_other, i_Data, "user_tank_other", false);
			// user_tank_decal is read here but not by receive_quest_reward, which otherwise reads
			// the same user and tank keys.
			NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out m_user_tank_decal, i_Data, "user_tank_decal", false);
			NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out m_user_tank_shell, i_Data, "user_tank_shell", false);
			NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out m_user_get_item, i_Data, "user_get_item", false);
			NRequestUtil<NR_parts_user_data>.createAndInitParts(out m_user_data, i_Data, "user_data", false);
			// Reached once user_data has been read, whatever the helpers found for any optional
			// part.
			return true;
		}
	}
}
