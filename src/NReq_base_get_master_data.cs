/*
 * Requests master tables from the server endpoint base/get_master_data and turns the reply
 * dictionary into typed arrays, one per table. start packs the name list into a Hashtable, stores
 * the optional callback and calls the inherited _request. The _parseResponse override builds a
 * fresh ResponseData and fills the header and every table from the reply, throwing if that fails,
 * while _parseResponseHeader fills only the header and reports failure through _error.
 * _isDoneFunction then hands whichever ResponseData was built last to the stored callback, and
 * getResponseData returns that same object.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Marks the type as serializable; the nested ResponseData carries its own attribute because
/// Serializable is not inherited and does not apply to nested types.
/// </summary>
[Serializable]
// 共通マスターデータ取得リクエスト
public class NReq_base_get_master_data : NRequestBase
{
	/// <summary>
	/// Each table sits in a private array exposed through a getter-only property, and within this
	/// class only initialize assigns those arrays, so callers cannot replace them, though the
	/// elements stay reachable through the returned references.
	/// </summary>
	[Serializable]
	public class ResponseData : NR_Base_response_parts
	{
		/// <summary>
		/// Map rows from the "map" key; like every table here it is null until initialize has run.
		/// </summary>
		public NR_parts_mst_map[] map{ get{ return this.m_map; } }
		/// <summary>
		/// Rows from the "map_encount" key of the reply.
		/// </summary>
		public NR_parts_mst_map_encount[] map_encount{ get{ return this.m_map_encount; } }
		/// <summary>
		/// Rows from the "map_flag" key of the reply.
		/// </summary>
		public NR_parts_mst_map_flag[] map_flag{ get{ return this.m_map_flag; } }
		// 拠点
		public NR_parts_mst_camp[] camp{ get{ return this.m_camp; } }
		// ルーム
		public NR_parts_mst_room[] room{ get{ return this.m_room; } }
		// 武器
		public NR_parts_mst_character_weapon[] character_weapon{ get{ return this.m_character_weapon; } }
		// 防具
		public NR_parts_mst_character_armor[] character_armor{ get{ return this.m_character_armor; } }
		// ダンジョン
		public NR_parts_mst_dungeon[] dungeon{ get{ return this.m_dungeon; } }
		// ダンジョン詳細
		public NR_parts_mst_dungeon_detail[] dungeon_detail{ get{ return this.m_dungeon_detail; } }
		// バトル
		public NR_parts_mst_battle[] battle{ get{ return this.m_battle; } }
		// バトルパターン
		public NR_parts_mst_battle_pattern[] battle_pattern{ get{ return this.m_battle_pattern; } }
		// バトル条件
		public NR_parts_mst_battle_condition[] battle_condition{ get{ return this.m_battle_condition; } }
		// バトルアクション
		public NR_parts_mst_battle_action[] battle_action{ get{ return this.m_battle_action; } }
		// バトルアクションタイプ
		public NR_parts_mst_battle_action_type[] battle_action_type{ get{ return this.m_battle_action_type; } }
		// バトル状態異常
		public NR_parts_mst_battle_abnormal[] battle_abnormal{ get{ return this.m_battle_abnormal; } }
		/// <summary>
		/// Rows from the "dig_item" key of the reply.
		/// </summary>
		public NR_parts_mst_dig_item[] dig_item{ get{ return this.m_dig_item; } }
		// 敵
		public NR_parts_mst_enemy[] enemy{ get{ return this.m_enemy; } }
		// エンカウント詳細
		public NR_parts_mst_encount_detail[] encount_detail{ get{ return this.m_encount_detail; } }
		// マシン
		public NR_parts_mst_machine[] machine{ get{ return this.m_machine; } }
		// マシンアイテム
		public NR_parts_mst_machine_item[] machine_item{ get{ return this.m_machine_item; } }
		// ハンターランク
		public NR_parts_mst_hunter_rank[] hunter_rank{ get{ return this.m_hunter_rank; } }
		// フラグ管理
		public NR_parts_mst_flag[] flag{ get{ return this.m_flag; } }
		// フラグ解放条件
		public NR_parts_mst_flag_condition[] flag_condition{ get{ return this.m_flag_condition; } }
		// 称号
		public NR_parts_mst_title[] title{ get{ return this.m_title; } }
		// 称号解放条件
		public NR_parts_mst_title_condition[] title_condition{ get{ return this.m_title_condition; } }
		// キャラクター初期設定
		public NR_parts_mst_init_character[] init_character{ get{ return this.m_init_character; } }
		// キャラクター初期名
		public NR_parts_mst_init_character_name[] init_character_name{ get{ return this.m_init_character_name; } }
		// 成長
		public NR_parts_mst_character_growth[] character_growth{ get{ return this.m_character_growth; } }
		/// <summary>
		/// Rows from the "character_level" key of the reply.
		/// </summary>
		public NR_parts_mst_character_level[] character_level{ get{ return this.m_character_level; } }
		// リグベース
		public NR_parts_mst_tank_base[] tank_base{ get{ return this.m_tank_base; } }
		// リグスロット
		public NR_parts_mst_tank_slot[] tank_slot{ get{ return this.m_tank_slot; } }
		// リグパーツ
		public NR_parts_mst_tank_parts[] tank_parts{ get{ return this.m_tank_parts; } }
		// リグオプション
		public NR_parts_mst_tank_other[] tank_other{ get{ return this.m_tank_other; } }
		// リグ砲弾
		public NR_parts_mst_tank_shell[] tank_shell{ get{ return this.m_tank_shell; } }
		// リグデカール
		public NR_parts_mst_tank_decal[] tank_decal{ get{ return this.m_tank_decal; } }
		// 初期リグ構成
		public NR_parts_mst_init_tank[] init_tank{ get{ return this.m_init_tank; } }
		// 初期砲塔
		public NR_parts_mst_init_turret[] init_turret{ get{ return this.m_init_turret; } }
		// ツール
		public NR_parts_mst_tool[] tool{ get{ return this.m_tool; } }
		// ツール効果
		public NR_parts_mst_tool_effect[] tool_effect{ get{ return this.m_tool_effect; } }
		// スキル
		public NR_parts_mst_skill[] skill{ get{ return this.m_skill; } }
		// スキル詳細
		public NR_parts_mst_skill_detail[] skill_detail{ get{ return this.m_skill_detail; } }
		// スキル効果
		public NR_parts_mst_skill_effect[] skill_effect{ get{ return this.m_skill_effect; } }
		// 敵スキル
		public NR_parts_mst_enemy_skill[] enemy_skill{ get{ return this.m_enemy_skill; } }
		// オペレーター
		public NR_parts_mst_operator[] g_operator{ get{ return this.m_operator; } }
		// スタッフ
		public NR_parts_mst_staff[] staff{ get{ return this.m_staff; } }
		// セリフ
		public NR_parts_mst_serif[] serif{ get{ return this.m_serif; } }
		// 分解
		public NR_parts_mst_dismantle[] dismantle{ get{ return this.m_dismantle; } }
		// 強化
		public NR_parts_mst_enhance[] enhance{ get{ return this.m_enhance; } }
		// 金属チケット
		public NR_parts_mst_metal_ticket[] metal_ticket{ get{ return this.m_metal_ticket; } }
		// ボイス
		public NR_parts_mst_voice[] voice{ get{ return this.m_voice; } }
		// ボイスパック
		public NR_parts_mst_voice_pack[] voice_pack{ get{ return this.m_voice_pack; } }
		// スタッフロール
		public NR_parts_mst_staff_roll[] staff_roll{ get{ return this.m_staff_roll; } }

		/// <summary>
		/// The backing arrays below are written only through the out arguments in initialize; m_map
		/// receives the "map" key.
		/// </summary>
		private NR_parts_mst_map[] m_map;
		/// <summary>
		/// Receives the "map_encount" key in initialize.
		/// </summary>
		private NR_parts_mst_map_encount[] m_map_encount;
		/// <summary>
		/// Receives the "map_flag" key in initialize.
		/// </summary>
		private NR_parts_mst_map_flag[] m_map_flag;
		// 拠点
		private NR_parts_mst_camp[] m_camp;
		// ルーム
		private NR_parts_mst_room[] m_room;
		// 武器
		private NR_parts_mst_character_weapon[] m_character_weapon;
		// 防具
		private NR_parts_mst_character_armor[] m_character_armor;
		// ダンジョン
		private NR_parts_mst_dungeon[] m_dungeon;
		// ダンジョン詳細
		private NR_parts_mst_dungeon_detail[] m_dungeon_detail;
		// バトル
		private NR_parts_mst_battle[] m_battle;
		// バトルパターン
		private NR_parts_mst_battle_pattern[] m_battle_pattern;
		// バトル条件
		private NR_parts_mst_battle_condition[] m_battle_condition;
		// バトルアクション
		private NR_parts_mst_battle_action[] m_battle_action;
		// バトルアクションタイプ
		private NR_parts_mst_battle_action_type[] m_battle_action_type;
		// バトル状態異常
		private NR_parts_mst_battle_abnormal[] m_battle_abnormal;
		/// <summary>
		/// Receives the "dig_item" key in initialize.
		/// </summary>
		private NR_parts_mst_dig_item[] m_dig_item;
		// 敵
		private NR_parts_mst_enemy[] m_enemy;
		// エンカウント詳細
		private NR_parts_mst_encount_detail[] m_encount_detail;
		// マシン
		private NR_parts_mst_machine[] m_machine;
		// マシンアイテム
		private NR_parts_mst_machine_item[] m_machine_item;
		// ハンターランク
		private NR_parts_mst_hunter_rank[] m_hunter_rank;
		// フラグ管理
		private NR_parts_mst_flag[] m_flag;
		// フラグ解放条件
		private NR_parts_mst_flag_condition[] m_flag_condition;
		// 称号
		private NR_parts_mst_title[] m_title;
		// 称号解放条件
		private NR_parts_mst_title_condition[] m_title_condition;
		// キャラクター初期設定
		private NR_parts_mst_init_character[] m_init_character;
		// キャラクター初期名
		private NR_parts_mst_init_character_name[] m_init_character_name;
		// 成長
		private NR_parts_mst_character_growth[] m_character_growth;
		/// <summary>
		/// Receives the "character_level" key in initialize.
		/// </summary>
		private NR_parts_mst_character_level[] m_character_level;
		// リグベース
		private NR_parts_mst_tank_base[] m_tank_base;
		// リグスロット
		private NR_parts_mst_tank_slot[] m_tank_slot;
		// リグパーツ
		private NR_parts_mst_tank_parts[] m_tank_parts;
		// リグオプション
		private NR_parts_mst_tank_other[] m_tank_other;
		// リグ砲弾
		private NR_parts_mst_tank_shell[] m_tank_shell;
		// リグデカール
		private NR_parts_mst_tank_decal[] m_tank_decal;
		// 初期リグ構成
		private NR_parts_mst_init_tank[] m_init_tank;
		// 初期砲塔
		private NR_parts_mst_init_turret[] m_init_turret;
		// ツール
		private NR_parts_mst_tool[] m_tool;
		// ツール効果
		private NR_parts_mst_tool_effect[] m_tool_effect;
		// スキル
		private NR_parts_mst_skill[] m_skill;
		// スキル詳細
		private NR_parts_mst_skill_detail[] m_skill_detail;
		// スキル効果
		private NR_parts_mst_skill_effect[] m_skill_effect;
		// 敵スキル
		private NR_parts_mst_enemy_skill[] m_enemy_skill;
		// オペレーター
		private NR_parts_mst_operator[] m_operator;
		// スタッフ
		private NR_parts_mst_staff[] m_staff;
		// セリフ
		private NR_parts_mst_serif[] m_serif;
		// 分解
		private NR_parts_mst_dismantle[] m_dismantle;
		// 強化
		private NR_parts_mst_enhance[] m_enhance;
		// 金属チケット
		private NR_parts_mst_metal_ticket[] m_metal_ticket;
		// ボイス
		private NR_parts_mst_voice[] m_voice;
		// ボイスパック
		private NR_parts_mst_voice_pack[] m_voice_pack;
		// スタッフロール
		private NR_parts_mst_staff_roll[] m_staff_roll;

		/// <summary>
		/// Returns false only when the dictionary is null; once past that check it returns true
		/// regardless of which keys were present, so an incomplete table set is not reported here
		/// unless one of the helper calls throws.
		/// </summary>
		public override bool initialize(Dictionary<System.Object, System.Object> i_Data)
		{
			if (i_Data == null)
			{
				// A null reply yields false, which _parseResponse turns into an exception.
				return false;
			}

			// The header goes into the inherited m_header and is read first, with the final flag
			// set to true, whereas every master table below passes false.
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);

			// C# requires the callee to assign each out argument, so every array field is
			// overwritten on each initialize call, even for a key the reply lacks; the key strings
			// match the property names, except operator.
			NRequestUtil<NR_parts_mst_map>.createAndInitPartsArray(out this.m_map, i_Data, "map", false);
			NRequestUtil<NR_parts_mst_map_encount>.createAndInitPartsArray(out this.m_map_encount, i_Data, "map_encount", false);
			NRequestUtil<NR_parts_mst_map_flag>.createAndInitPartsArray(out this.m_map_flag, i_Data, "map_flag", false);
			NRequestUtil<NR_parts_mst_camp>.createAndInitPartsArray(out this.m_camp, i_Data, "camp", false);
			NRequestUtil<NR_parts_mst_room>.createAndInitPartsArray(out this.m_room, i_Data, "room", false);
			NRequestUtil<NR_parts_mst_character_weapon>.createAndInitPartsArray(out this.m_character_weapon, i_Data, "character_weapon", false);
			NRequestUtil<NR_parts_mst_character_armor>.createAndInitPartsArray(out this.m_character_armor, i_Data, "character_armor", false);
			NRequestUtil<NR_parts_mst_dungeon>.createAndInitPartsArray(out this.m_dungeon, i_Data, "dungeon", false);
			NRequestUtil<NR_parts_mst_dungeon_detail>.createAndInitPartsArray(out this.m_dungeon_detail, i_Data, "dungeon_detail", false);
			NRequestUtil<NR_parts_mst_battle>.createAndInitPartsArray(out this.m_battle, i_Data, "battle", false);
			NRequestUtil<NR_parts_mst_battle_pattern>.createAndInitPartsArray(out this.m_battle_pattern, i_Data, "battle_pattern", false);
			NRequestUtil<NR_parts_mst_battle_condition>.createAndInitPartsArray(out this.m_battle_condition, i_Data, "battle_condition", false);
			NRequestUtil<NR_parts_mst_battle_action>.createAndInitPartsArray(out this.m_battle_action, i_Data, "battle_action", false);
			NRequestUtil<NR_parts_mst_battle_action_type>.createAndInitPartsArray(out this.m_battle_action_type, i_Data, "battle_action_type", false);
			NRequestUtil<NR_parts_mst_battle_abnormal>.createAndInitPartsArray(out this.m_battle_abnormal, i_Data, "battle_abnormal", false);
			NRequestUtil<NR_parts_mst_dig_item>.createAndInitPartsArray(out this.m_dig_item, i_Data, "dig_item", false);
			NRequestUtil<NR_parts_mst_enemy>.createAndInitPartsArray(out this.m_enemy, i_Data, "enemy", false);
			NRequestUtil<NR_parts_mst_encount_detail>.createAndInitPartsArray(out this.m_encount_detail, i_Data, "encount_detail", false);
			NRequestUtil<NR_parts_mst_machine>.createAndInitPartsArray(out this.m_machine, i_Data, "machine", false);
			NRequestUtil<NR_parts_mst_machine_item>.createAndInitPartsArray(out this.m_machine_item, i_Data, "machine_item", false);
			NRequestUtil<NR_parts_mst_hunter_rank>.createAndInitPartsArray(out this.m_hunter_rank, i_Data, "hunter_rank", false);
			NRequestUtil<NR_parts_mst_flag>.createAndInitPartsArray(out this.m_flag, i_Data, "flag", false);
			NRequestUtil<NR_parts_mst_flag_condition>.createAndInitPartsArray(out this.m_flag_condition, i_Data, "flag_condition", false);
			NRequestUtil<NR_parts_mst_title>.createAndInitPartsArray(out this.m_title, i_Data, "title", false);
			NRequestUtil<NR_parts_mst_title_condition>.createAndInitPartsArray(out this.m_title_condition, i_Data, "title_condition", false);
			NRequestUtil<NR_parts_mst_init_character>.createAndInitPartsArray(out this.m_init_character, i_Data, "init_character", false);
			NRequestUtil<NR_parts_mst_init_character_name>.createAndInitPartsArray(out this.m_init_character_name, i_Data, "init_character_name", false);
			NRequestUtil<NR_parts_mst_character_growth>.createAndInitPartsArray(out this.m_character_growth, i_Data, "character_growth", false);
			NRequestUtil<NR_parts_mst_character_level>.createAndInitPartsArray(out this.m_character_level, i_Data, "character_level", false);
			NRequestUtil<NR_parts_mst_tank_base>.createAndInitPartsArray(out this.m_tank_base, i_Data, "tank_base", false);
			NRequestUtil<NR_parts_mst_tank_slot>.createAndInitPartsArray(out this.m_tank_slot, i_Data, "tank_slot", false);
			NRequestUtil<NR_parts_mst_tank_parts>.createAndInitPartsArray(out this.m_tank_parts, i_Data, "tank_parts", false);
			NRequestUtil<NR_parts_mst_tank_other>.createAndInitPartsArray(out this.m_tank_other, i_Data, "tank_other", false);
			NRequestUtil<NR_parts_mst_tank_shell>.createAndInitPartsArray(out this.m_tank_shell, i_Data, "tank_shell", false);
			NRequestUtil<NR_parts_mst_tank_decal>.createAndInitPartsArray(out this.m_tank_decal, i_Data, "tank_decal", false);
			NRequestUtil<NR_parts_mst_init_tank>.createAndInitPartsArray(out this.m_init_tank, i_Data, "init_tank", false);
			NRequestUtil<NR_parts_mst_init_turret>.createAndInitPartsArray(out this.m_init_turret, i_Data, "init_turret", false);
			NRequestUtil<NR_parts_mst_tool>.createAndInitPartsArray(out this.m_tool, i_Data, "tool", false);
			NRequestUtil<NR_parts_mst_tool_effect>.createAndInitPartsArray(out this.m_tool_effect, i_Data, "tool_effect", false);
			NRequestUtil<NR_parts_mst_skill>.createAndInitPartsArray(out this.m_skill, i_Data, "skill", false);
			NRequestUtil<NR_parts_mst_skill_detail>.createAndInitPartsArray(out this.m_skill_detail, i_Data, "skill_detail", false);
			NRequestUtil<NR_parts_mst_skill_effect>.createAndInitPartsArray(out this.m_skill_effect, i_Data, "skill_effect", false);
			NRequestUtil<NR_parts_mst_enemy_skill>.createAndInitPartsArray(out this.m_enemy_skill, i_Data, "enemy_skill", false);
			// operator is a C# keyword, so the reply key "operator" maps to the field m_operator
			// and the property g_operator.
			NRequestUtil<NR_parts_mst_operator>.createAndInitPartsArray(out this.m_operator, i_Data, "operator", false);
			NRequestUtil<NR_parts_mst_staff>.createAndInitPartsArray(out this.m_staff, i_Data, "staff", false);
			NRequestUtil<NR_parts_mst_serif>.createAndInitPartsArray(out this.m_serif, i_Data, "serif", false);
			NRequestUtil<NR_parts_mst_dismantle>.createAndInitPartsArray(out this.m_dismantle, i_Data, "dismantle", false);
			NRequestUtil<NR_parts_mst_enhance>.createAndInitPartsArray(out this.m_enhance, i_Data, "enhance", false);
			NRequestUtil<NR_parts_mst_metal_ticket>.createAndInitPartsArray(out this.m_metal_ticket, i_Data, "metal_ticket", false);
			NRequestUtil<NR_parts_mst_voice>.createAndInitPartsArray(out this.m_voice, i_Data, "voice", false);
			NRequestUtil<NR_parts_mst_voice_pack>.createAndInitPartsArray(out this.m_voice_pack, i_Data, "voice_pack", false);
			NRequestUtil<NR_parts_mst_staff_roll>.createAndInitPartsArray(out this.m_staff_roll, i_Data, "staff_roll", false);

			return true;
		}
	}
	/// <summary>
	/// Callback signature; it receives the ResponseData built by the latest parse, which after a
	/// header-only parse has only the header filled.
	/// </summary>
	public delegate void callbackIsDone(ResponseData i_responseData);

	/// <summary>
	/// Set by start and read by _isDoneFunction; null means nobody is notified.
	/// </summary>
	private callbackIsDone m_CallBackIsDone;
	/// <summary>
	/// Replaced by each parse call; stays null until the first one.
	/// </summary>
	private ResponseData m_ResponseData;

	public NReq_base_get_master_data()
	{
		// Sets the inherited retry flag to false for this request type.
		this.m_bEnableRetryRequest = false;
	}

	/// <summary>
	/// Always allocates a new ResponseData before parsing, so an earlier result already held by a
	/// caller is not modified.
	/// </summary>
	protected override void _parseResponse(System.UInt32 i_RequestID, Dictionary<System.Object, System.Object> i_Data)
	{
		this.m_ResponseData = new ResponseData();
		// initialize is the override above and returns false only for a null dictionary, so a null
		// reply is the case that raises the exception.
		if (this.m_ResponseData.initialize(i_Data) == false)
		{
			// The message starts with the runtime type name, for this class
			// NReq_base_get_master_data, and a subclass would show its own name instead.
			throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	/// <summary>
	/// Used when only the common header is parsed: the fresh ResponseData gets its header through
	/// initializeHeader, and its private table arrays, which only initialize writes, stay null.
	/// </summary>
	protected override void _parseResponseHeader(System.UInt32 i_RequestID, Dictionary<System.Object, System.Object> i_Data)
	{
		this.m_ResponseData = new ResponseData();
		// initializeHeader is inherited from NR_Base_response_parts; its false result is the only
		// failure signal used here.
		if (this.m_ResponseData.initializeHeader(i_Data) == false)
		{
			// Unlike _parseResponse this path reports failure through _error instead of throwing,
			// and m_ResponseData keeps the new, header-only object either way.
			_error(this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	/// <summary>
	/// Returns null before any parse and the header-only object after _parseResponseHeader, so
	/// callers should check the table arrays for null.
	/// </summary>
	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// Sends name_list unchanged; the callback argument defaults to null, in which case the reply
	/// is only reachable through getResponseData.
	/// </summary>
	public void start(
		string name_list, /// @param NbmSche.getMasterTableNamesStr()を使用する [type:string]
		callbackIsDone i_callback = null)
	{
		// The request body carries just the single name_list entry.
		Hashtable hash = new Hashtable();

		hash.Add("name_list", name_list);
		
		// Stored before _request is called so the callback is in place by the time _isDoneFunction
		// runs; a second start on the same instance replaces the previous callback.
		m_CallBackIsDone = i_callback;
		// Endpoint path passed to the inherited _request together with the parameter table.
		this._request("base/get_master_data", hash);
	}
	
	/// <summary>
	/// Completion hook override; it does no parsing itself and depends on a parse having stored
	/// m_ResponseData first.
	/// </summary>
	protected override void _isDoneFunction()
	{
		// Skips the call when no callback was given, and otherwise passes the current
		// m_ResponseData, which can be null if no parse happened.
		if (m_CallBackIsDone != null) m_CallBackIsDone(this.m_ResponseData);
	}
}
