/*
 * Holds the game's master tables in memory and answers lookups over them. Almost every table
 * follows one pattern. A Set method takes an array of records, creates a dictionary on first use
 * keyed by one id field of the record, and writes each record into it. A Get method then returns a
 * record by key, either returning null on a miss or routing the miss through AppUtility.Assert. A
 * few Set methods also build extra indexes, and search methods scan dictionary values for records
 * matching other fields. Each dictionary stays null until its Set method runs with a non-null
 * array, so loading must come before any getter, search or SetMstCharacterWeaponModelListAll.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Two methods below read tables through Global.param.master instead of through this instance. They
/// see this object's data only when this instance is the one stored there.
/// </summary>
public class MLMasterData
{
	//------------------------------------------------------------
	// プロパティ
	//------------------------------------------------------------

	// マップ情報
	private Dictionary<string, NR_parts_mst_map> m_mst_map_list;
	/// <summary>
	/// Every table property returns the backing dictionary itself, not a copy. Records that callers
	/// add or remove through it change what the Get methods see. The property stays null until the
	/// matching Set method has been given a non-null array.
	/// </summary>
	public Dictionary<string, NR_parts_mst_map> mst_map_list{
		get{ return m_mst_map_list; }
	}

	// マップエンカウント情報
	private Dictionary<string, NR_parts_mst_map_encount> m_mst_map_encount_list;
	public Dictionary<string, NR_parts_mst_map_encount> mst_map_encount_list{
		get{ return m_mst_map_encount_list; }
	}
	
	// マップフラグ情報
	private Dictionary<string, NR_parts_mst_map_flag> m_mst_map_flag_list;
	public Dictionary<string, NR_parts_mst_map_flag> mst_map_flag_list{
		get{ return m_mst_map_flag_list; }
	}
	
	// キャンプ情報
	private Dictionary<string, NR_parts_mst_camp> m_mst_camp_list;
	public Dictionary<string, NR_parts_mst_camp> mst_camp_list{
		get{ return m_mst_camp_list; }
	}
	
	// 部屋情報
	private Dictionary<string, NR_parts_mst_room> m_mst_room_list;
	public Dictionary<string, NR_parts_mst_room> mst_room_list{
		get{ return m_mst_room_list; }
	}

	// ダンジョン情報
	private Dictionary<string, NR_parts_mst_dungeon> m_mst_dungeon_list;
	public Dictionary<string, NR_parts_mst_dungeon> mst_dungeon_list{
		get{ return m_mst_dungeon_list; }
	}

	// ダンジョン詳細情報
	private Dictionary<string, NR_parts_mst_dungeon_detail> m_mst_dungeon_detail_list;
	public Dictionary<string, NR_parts_mst_dungeon_detail> mst_dungeon_detail_list{
		get{ return m_mst_dungeon_detail_list; }
	}
	
	// バトル情報
	private Dictionary<string, NR_parts_mst_battle> m_mst_battle_list;
	public Dictionary<string, NR_parts_mst_battle> mst_battle_list{
		get{ return m_mst_battle_list; }
	}
	
	// バトルパターン情報
	private Dictionary<string, NR_parts_mst_battle_pattern> m_mst_battle_pattern_list;
	public Dictionary<string, NR_parts_mst_battle_pattern> mst_battle_pattern_list{
		get{ return m_mst_battle_pattern_list; }
	}

	// 戦闘条件マスタ
	private Dictionary<string, NR_parts_mst_battle_condition> m_mst_battle_condition_list;
	public Dictionary<string, NR_parts_mst_battle_condition> mst_battle_condition_list{
		get{ return m_mst_battle_condition_list; }
	}
	
	// 戦闘行動マスタ
	private Dictionary<string, NR_parts_mst_battle_action> m_mst_battle_action_list;
	public Dictionary<string, NR_parts_mst_battle_action> mst_battle_action_list{
		get{ return m_mst_battle_action_list; }
	}

	// 戦闘行動対象マスタ
	private Dictionary<string, NR_parts_mst_battle_action_type> m_mst_battle_action_type_list;
	public Dictionary<string, NR_parts_mst_battle_action_type> mst_battle_action_type_list{
		get{ return m_mst_battle_action_type_list; }
	}

	// 戦闘異常マスタ
	private Dictionary<string, NR_parts_mst_battle_abnormal> m_mst_battle_abnormal_list;
	public Dictionary<string, NR_parts_mst_battle_abnormal> mst_battle_abnormal_list{
		get{ return m_mst_battle_abnormal_list; }
	}

	// 敵情報
	private Dictionary<string, NR_parts_mst_enemy> m_mst_enemy_list;
	public Dictionary<string, NR_parts_mst_enemy> mst_enemy_list{
		get{ return m_mst_enemy_list; }
	}
	
	// エンカウント情報
	private Dictionary<string, NR_parts_mst_encount_detail> m_mst_encount_detail_list;
	public Dictionary<string, NR_parts_mst_encount_detail> mst_encount_detail_list{
		get{ return m_mst_encount_detail_list; }
	}
	
	// 工場内オブジェクト情報
	private Dictionary<string, NR_parts_mst_object_detail> m_mst_object_detail_list;
	public Dictionary<string, NR_parts_mst_object_detail> mst_object_detail_list{
		get{ return m_mst_object_detail_list; }
	}
	
	// 工場設置機械情報
	private Dictionary<string, NR_parts_mst_machine> m_mst_machine_list;
	public Dictionary<string, NR_parts_mst_machine> mst_machine_list{
		get{ return m_mst_machine_list; }
	}

	// 工場内設置機械の提供アイテム情報
	private Dictionary<string, NR_parts_mst_machine_item> m_mst_machine_item_list;
	public Dictionary<string, NR_parts_mst_machine_item> mst_machine_item_list{
		get{ return m_mst_machine_item_list; }
	}
	
	// クエスト情報
	private Dictionary<string, NR_parts_mst_quest> m_mst_quest_list;
	public Dictionary<string, NR_parts_mst_quest> mst_quest_list{
		get{ return m_mst_quest_list; }
	}
	
	// クエスト解放条件情報
	private Dictionary<string, NR_parts_mst_quest_close> m_mst_quest_close_list;
	public Dictionary<string, NR_parts_mst_quest_close> mst_quest_close_list{
		get{ return m_mst_quest_close_list; }
	}
	
	// 討伐対象情報
	private Dictionary<string, NR_parts_mst_target> m_mst_target_list;
	public Dictionary<string, NR_parts_mst_target> mst_target_list{
		get{ return m_mst_target_list; }
	}

	// 手配書情報
	private Dictionary<string, NR_parts_mst_wanted> m_mst_wanted_list;
	public Dictionary<string, NR_parts_mst_wanted> mst_wanted_list{
		get{ return m_mst_wanted_list; }
	}
	
	// ハンターランク情報
	private Dictionary<string, NR_parts_mst_hunter_rank> m_mst_hunter_rank_list;
	public Dictionary<string, NR_parts_mst_hunter_rank> mst_hunter_rank_list{
		get{ return m_mst_hunter_rank_list; }
	}

	// ハンターランク情報HRキー
	private Dictionary<string, NR_parts_mst_hunter_rank> m_mst_hunter_rank_list_hr_Key;
	/// <summary>
	/// This is a second index over the same hunter rank records, keyed by each record's hr value
	/// turned into a string with ToString. Only SetMstHunterRankList creates and fills it, in the
	/// same pass that fills mst_hunter_rank_list.
	/// </summary>
	public Dictionary<string, NR_parts_mst_hunter_rank> mst_hunter_rank_list_hr_Key{
		get{ return m_mst_hunter_rank_list_hr_Key; }
	}
	
	// フラグ情報
	private Dictionary<string, NR_parts_mst_flag> m_mst_flag_list;
	public Dictionary<string, NR_parts_mst_flag> mst_flag_list{
		get{ return m_mst_flag_list; }
	}
	
	// フラグ解除条件情報
	private Dictionary<string, NR_parts_mst_flag_condition> m_mst_flag_condition_list;
	public Dictionary<string, NR_parts_mst_flag_condition> mst_flag_condition_list{
		get{ return m_mst_flag_condition_list; }
	}
	
	// 初期キャラクター情報
	private Dictionary<string, NR_parts_mst_init_character> m_mst_init_character_list;
	public Dictionary<string, NR_parts_mst_init_character> mst_init_character_list{
		get{ return m_mst_init_character_list; }
	}

	// 初期キャラクター情報のニックネーム
	private Dictionary<int, NR_parts_mst_init_character_name> m_mst_init_character_name_list;
	/// <summary>
	/// This table has an int key, so its getter has no null-key branch. The same holds for every
	/// other int-keyed table in this class.
	/// </summary>
	public Dictionary<int, NR_parts_mst_init_character_name> mst_init_character_name_list{
		get{ return m_mst_init_character_name_list; }
	}

	// キャラクター成長情報
	private Dictionary<string, NR_parts_mst_character_growth> m_mst_character_growth_list;
	public Dictionary<string, NR_parts_mst_character_growth> mst_character_growth_list{
		get{ return m_mst_character_growth_list; }
	}

	// キャラクターレベル情報
	private Dictionary<string, NR_parts_mst_character_level> m_mst_character_level_list;
	public Dictionary<string, NR_parts_mst_character_level> mst_character_level_list{
		get{ return m_mst_character_level_list; }
	}

	// キャラクター装備武器情報
	private Dictionary<string, NR_parts_mst_character_weapon> m_mst_character_weapon_list;
	public Dictionary<string, NR_parts_mst_character_weapon> mst_character_weapon_list{
		get{ return m_mst_character_weapon_list; }
	}

	// キャラクター装備防具情報
	private Dictionary<string, NR_parts_mst_character_armor> m_mst_character_armor_list;
	public Dictionary<string, NR_parts_mst_character_armor> mst_character_armor_list{
		get{ return m_mst_character_armor_list; }
	}

	// キャラクター装備武器のモデル情報
	private List<string> m_character_weapon_model_list = new List<string>();
	/// <summary>
	/// Unlike the dictionaries, this starts as an empty list rather than null.
	/// SetMstCharacterWeaponModelListAll swaps in a new list object, so a reference taken before
	/// that call keeps the old contents.
	/// </summary>
	public List<string> character_weapon_model_list{
		get{ return m_character_weapon_model_list; }
	}

	// 戦車ベース情報
	private Dictionary<string, NR_parts_mst_tank_base> m_mst_tank_base_list;
	public Dictionary<string, NR_parts_mst_tank_base> mst_tank_base_list{
		get{ return m_mst_tank_base_list; }
	}
	
	// 戦車強化別スロット数
	private Dictionary<int, NR_parts_mst_tank_slot> m_mst_tank_slot_list;
	public Dictionary<int, NR_parts_mst_tank_slot> mst_tank_slot_list{
		get{ return m_mst_tank_slot_list; }
	}
	
	// 戦車装備別HP増加量
	private Dictionary<string, NR_parts_mst_tank_parts> m_mst_tank_parts_list;
	public Dictionary<string, NR_parts_mst_tank_parts> mst_tank_parts_list{
		get{ return m_mst_tank_parts_list; }
	}
	
	// 戦車その他装備情報
	private Dictionary<string, NR_parts_mst_tank_other> m_mst_tank_other_list;
	public Dictionary<string, NR_parts_mst_tank_other> mst_tank_other_list{
		get{ return m_mst_tank_other_list; }
	}
	
	// 戦車砲弾情報
	private Dictionary<string, NR_parts_mst_tank_shell> m_mst_tank_shell_list;
	public Dictionary<string, NR_parts_mst_tank_shell> mst_tank_shell_list{
		get{ return m_mst_tank_shell_list; }
	}
	
	// 戦車見た目情報
	private Dictionary<string, NR_parts_mst_tank_decal> m_mst_tank_decal_list;
	public Dictionary<string, NR_parts_mst_tank_decal> mst_tank_decal_list{
		get{ return m_mst_tank_decal_list; }
	}

	// 初期戦車情報
	private Dictionary<string, NR_parts_mst_init_tank> m_mst_init_tank_list;
	public Dictionary<string, NR_parts_mst_init_tank> mst_init_tank_list{
		get{ return m_mst_init_tank_list; }
	}

	// 初期砲台情報
	private Dictionary<string, NR_parts_mst_init_turret> m_mst_init_turret_list;
	public Dictionary<string, NR_parts_mst_init_turret> mst_init_turret_list{
		get{ return m_mst_init_turret_list; }
	}
	
	// アイテム情報
	private Dictionary<string, NR_parts_mst_tool> m_mst_tool_list;
	public Dictionary<string, NR_parts_mst_tool> mst_tool_list{
		get{ return m_mst_tool_list; }
	}
	
	// アイテム効果情報
	private Dictionary<string, NR_parts_mst_tool_effect> m_mst_tool_effect_list;
	public Dictionary<string, NR_parts_mst_tool_effect> mst_tool_effect_list{
		get{ return m_mst_tool_effect_list; }
	}
	
	// スキル情報
	private Dictionary<string, NR_parts_mst_skill> m_mst_skill_list;
	public Dictionary<string, NR_parts_mst_skill> mst_skill_list{
		get{ return m_mst_skill_list; }
	}

	// スキル詳細情報
	private Dictionary<string, NR_parts_mst_skill_detail> m_mst_skill_detail_list;
	public Dictionary<string, NR_parts_mst_skill_detail> mst_skill_detail_list{
		get{ return m_mst_skill_detail_list; }
	}
	
	// スキル効果情報
	private Dictionary<string, NR_parts_mst_skill_effect> m_mst_skill_effect_list;
	public Dictionary<string, NR_parts_mst_skill_effect> mst_skill_effect_list{
		get{ return m_mst_skill_effect_list; }
	}
	
	// 敵のスキル情報
	private Dictionary<string, NR_parts_mst_enemy_skill> m_mst_enemy_skill_list;
	public Dictionary<string, NR_parts_mst_enemy_skill> mst_enemy_skill_list{
		get{ return m_mst_enemy_skill_list; }
	}
	
	// 開発情報
	private Dictionary<int, NR_parts_mst_develop> m_mst_develop_list; 
	public Dictionary<int, NR_parts_mst_develop> mst_develop_list{
		get{ return m_mst_develop_list; }
	}
	
	// 戦車分解情報
	private Dictionary<int, NR_parts_mst_dismantle> m_mst_dismantle_list; 
	public Dictionary<int, NR_parts_mst_dismantle> mst_dismantle_list{
		get{ return m_mst_dismantle_list; }
	}

	// 戦車強化情報
	private Dictionary<int, NR_parts_mst_enhance> m_mst_enhance_list; 
	public Dictionary<int, NR_parts_mst_enhance> mst_enhance_list{
		get{ return m_mst_enhance_list; }
	}
	
	// 戦車生産時間
	private Dictionary<int, NR_parts_mst_garage_time> m_mst_garage_time_list; 
	public Dictionary<int, NR_parts_mst_garage_time> mst_garage_time_list{
		get{ return m_mst_garage_time_list; }
	}

	// レンタル戦車
	private Dictionary<string, NR_parts_mst_rental_tank> m_mst_rental_tank_list;
	public Dictionary<string, NR_parts_mst_rental_tank> mst_rental_tank_list{
		get{ return m_mst_rental_tank_list; }
	}
	
	// ショップアイテム情報
	private Dictionary<string, NR_parts_mst_shop_item> m_mst_shop_item_list;
	public Dictionary<string, NR_parts_mst_shop_item> mst_shop_item_list{
		get{ return m_mst_shop_item_list; }
	}

	// LP回復情報
	private Dictionary<string, NR_parts_mst_lp_recovery> m_mst_lp_recovery_list;
	public Dictionary<string, NR_parts_mst_lp_recovery> mst_lp_recovery_list{
		get{ return m_mst_lp_recovery_list; }
	}
	
	// バーメニュー
	private Dictionary<string, NR_parts_mst_bar_menu> m_mst_bar_menu_list;
	public Dictionary<string, NR_parts_mst_bar_menu> mst_bar_menu_list{
		get{ return m_mst_bar_menu_list; }
	}

	// おだいじん情報
	private Dictionary<string, NR_parts_mst_odaijin> m_mst_odaijin_list;
	public Dictionary<string, NR_parts_mst_odaijin> mst_odaijin_list{
		get{ return m_mst_odaijin_list; }
	}
	
	// 来客情報
	private Dictionary<string, NR_parts_mst_guest> m_mst_guest_list;
	public Dictionary<string, NR_parts_mst_guest> mst_guest_list{
		get{ return m_mst_guest_list; }
	}
	
	// 会話情報
	private Dictionary<string, NR_parts_mst_talk> m_mst_talk_list;
	public Dictionary<string, NR_parts_mst_talk> mst_talk_list{
		get{ return m_mst_talk_list; }
	}
	
	// オペレーター会話情報
	private Dictionary<string, NR_parts_mst_operator> m_mst_operator_list;
	public Dictionary<string, NR_parts_mst_operator> mst_operator_list{
		get{ return m_mst_operator_list; }
	}
	
	// 称号情報
	private Dictionary<string, NR_parts_mst_title> m_mst_title_list;
	public Dictionary<string, NR_parts_mst_title> mst_title_list{
		get{ return m_mst_title_list; }
	}
	
	// 称号獲得条件情報
	private Dictionary<int, NR_parts_mst_title_condition> m_mst_title_condition_list;
	public Dictionary<int, NR_parts_mst_title_condition> mst_title_condition_list{
		get{ return m_mst_title_condition_list; }
	}
	
	// ログインボーナス情報
	private Dictionary<string, NR_parts_mst_login_bonus> m_mst_login_bonus_list;
	public Dictionary<string, NR_parts_mst_login_bonus> mst_login_bonus_list{
		get{ return m_mst_login_bonus_list; }
	}
	
	// ログインボーナス報酬情報
	private Dictionary<string, NR_parts_mst_login_bonus_reward> m_mst_login_bonus_reward_list;
	public Dictionary<string, NR_parts_mst_login_bonus_reward> mst_login_bonus_reward_list{
		get{ return m_mst_login_bonus_reward_list; }
	}

	// 採用ランキング開催期間情報
	private Dictionary<string, NR_parts_mst_employ_ranking_term> m_mst_employ_ranking_term_list;
	public Dictionary<string, NR_parts_mst_employ_ranking_term> mst_employ_ranking_term_list{
		get{ return m_mst_employ_ranking_term_list; }
	}
	
	// 採用ランキング報酬情報
	private Dictionary<int, NR_parts_mst_employ_ranking_reward> m_mst_employ_ranking_reward_list;
	public Dictionary<int, NR_parts_mst_employ_ranking_reward> mst_employ_ranking_reward_list{
		get{ return m_mst_employ_ranking_reward_list; }
	}

	// NGワードマスタ
	private Dictionary<int, NR_parts_mst_ng_word> m_mst_ng_word_list;
	public Dictionary<int, NR_parts_mst_ng_word> mst_ng_word_list{
		get{ return m_mst_ng_word_list; }
	}

	// メタルチケットマスタ
	private Dictionary<string, NR_parts_mst_metal_ticket> m_mst_metal_ticket_list;
	public Dictionary<string, NR_parts_mst_metal_ticket> mst_metal_ticket_list{
		get{ return m_mst_metal_ticket_list; }
	}

	// セリフマスタ
	private Dictionary<string, NR_parts_mst_voice> m_mst_voice_list;
	public Dictionary<string, NR_parts_mst_voice> mst_voice_list{
		get{ return m_mst_voice_list; }
	}

	// セリフパックマスタ
	private Dictionary<string, NR_parts_mst_voice_pack> m_mst_voice_pack_list;
	public Dictionary<string, NR_parts_mst_voice_pack> mst_voice_pack_list{
		get{ return m_mst_voice_pack_list; }
	}
	
	
	// ExpandMaxマスタ
	public NR_parts_expand_max_list expand_max_list {
		// Only SetMstExpandMaxList writes the private setter, storing the passed object as is. The
		// value is null until that call.
		get;
		private set;
	}
	
	// Increase Characterマスタ
	public NR_parts_increase_character_list increase_character_list {
		// Only SetMstIncreaseCharacterList writes this, storing the passed object without copying
		// or checking it.
		get;
		private set;
	}
	
	// 起動ツールマスタ
	public NR_parts_boost_tool_list boost_tool_list {
		// Only SetMstBoostToolList writes this. Passing null clears it.
		get;
		private set;
	}
	
	// セリフマスタ
	private Dictionary<string, NR_parts_mst_serif> m_mst_serif_list;
	/// <summary>
	/// Primary dialogue-line table keyed by serif_id. The two grouped indexes below are built in
	/// the same SetMstSerifList pass.
	/// </summary>
	public Dictionary<string, NR_parts_mst_serif> mst_serif_list{
		get{ return m_mst_serif_list; }
	}
	
	// セリフマスタ（キーがTimingID）
	private Dictionary<string, List<NR_parts_mst_serif>> m_mst_serif_list_by_timing_id;
	/// <summary>
	/// Each list holds every record that shares one timing_id, in the order those records appeared
	/// in the array last given to SetMstSerifList. Records whose timing_id is null do not appear
	/// here.
	/// </summary>
	public Dictionary<string, List<NR_parts_mst_serif>> mst_serif_list_by_timing_id{
		get{ return m_mst_serif_list_by_timing_id; }
	}
	
	// セリフマスタ（キーがRelateID）
	private Dictionary<string, List<NR_parts_mst_serif>> m_mst_serif_list_by_relate_id;
	/// <summary>
	/// Same grouping as the timing index, but on relate_id. A record with both ids set appears in
	/// both indexes.
	/// </summary>
	public Dictionary<string, List<NR_parts_mst_serif>> mst_serif_list_by_relate_id{
		get{ return m_mst_serif_list_by_relate_id; }
	}

	// スタッフロールマスタ
	private Dictionary<int, NR_parts_mst_staff_roll> m_mst_staff_roll_list;
	/// <summary>
	/// Each SetMstStaffRollList call replaces this dictionary with a fresh one, so entries from
	/// earlier calls do not carry over.
	/// </summary>
	public Dictionary<int, NR_parts_mst_staff_roll> mst_staff_roll_list{
		get{ return m_mst_staff_roll_list; }
	}

	// スタッフマスタ
	private Dictionary<string, NR_parts_mst_staff> m_mst_staff_list;
	/// <summary>
	/// Each SetMstStaffList call replaces this dictionary with a fresh one, so entries from earlier
	/// calls do not carry over.
	/// </summary>
	public Dictionary<string, NR_parts_mst_staff> mst_staff_list{
		get{ return m_mst_staff_list; }
	}


	//------------------------------------------------------------
	// マスタデータセット
	//------------------------------------------------------------
	public void SetMstMapList(NR_parts_mst_map[] i_mst_map_list)
	{
		// A null array returns early and leaves the table untouched. A table that never received
		// data stays null, and the getters then throw NullReferenceException at ContainsKey.
		if (i_mst_map_list == null) {
			return;
		}

		// The dictionary is created once and then reused, so repeated calls merge. Loading ids A
		// and B, then B and C, leaves A, the newer B, and C. Nothing is ever removed.
		if (m_mst_map_list == null) {
			m_mst_map_list = new Dictionary<string, NR_parts_mst_map>();
		}

		// Indexer assignment is used rather than Add, so a duplicate map_id silently overwrites
		// and the later record in the array wins. A null map_id makes the string-keyed dictionary
		// throw ArgumentNullException.
		foreach (NR_parts_mst_map item in i_mst_map_list) {
			m_mst_map_list[item.map_id] = item;
		}
	}
	
	/// <summary>
	/// Shared getter pattern. With bAssert false, a null key or a missing id returns null. With the
	/// default of true, the presence check goes through AppUtility.Assert and the record is read
	/// with the indexer.
	/// </summary>
	public NR_parts_mst_map GetMstMapData(string i_key, bool bAssert=true)
	{
		// The null key is checked before ContainsKey because Dictionary.ContainsKey throws
		// ArgumentNullException for a null string key.
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_map_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_map_list[i_key];
		}

		// In the asserting path a null i_key reaches ContainsKey unguarded and throws
		// ArgumentNullException. A missing id, if Assert returns, makes the indexer below throw
		// KeyNotFoundException.
		AppUtility.Assert(m_mst_map_list.ContainsKey(i_key) == true,"mst_map_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_map_list[i_key];
	}
	
	
	/// <summary>
	/// Loads map encounter records keyed by map_encount_id. It merges into any earlier load,
	/// overwriting records with the same id.
	/// </summary>
	public void SetMstMapEncountList(NR_parts_mst_map_encount[] i_mst_map_encount_list){
		if (i_mst_map_encount_list == null){
			return;
		}
		
		if (m_mst_map_encount_list == null){
			m_mst_map_encount_list = new Dictionary<string, NR_parts_mst_map_encount>();
		}
		
		
		foreach(NR_parts_mst_map_encount item in i_mst_map_encount_list){
			m_mst_map_encount_list[item.map_encount_id] = item;
		}
	}

	/// <summary>
	/// Looks up by map_encount_id under the null-or-assert rule. The table must already be loaded,
	/// or ContainsKey throws NullReferenceException.
	/// </summary>
	public NR_parts_mst_map_encount GetMstMapEncountData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_map_encount_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_map_encount_list[i_key];
		}
		
		AppUtility.Assert(m_mst_map_encount_list.ContainsKey(i_key) == true,"mst_map_encount_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_map_encount_list[i_key];
	}
	
	
	/// <summary>
	/// Map flag records are keyed by map_flag_id. An empty array still creates the dictionary but
	/// adds nothing, so later lookups miss instead of throwing on a null table.
	/// </summary>
	public void SetMstMapFlagList(NR_parts_mst_map_flag[] i_mst_map_flag_list){
		if (i_mst_map_flag_list == null){
			return;
		}
		
		if (m_mst_map_flag_list == null){
			m_mst_map_flag_list = new Dictionary<string, NR_parts_mst_map_flag>();
		}
		
		
		foreach(NR_parts_mst_map_flag item in i_mst_map_flag_list){
			m_mst_map_flag_list[item.map_flag_id] = item;
		}
	}

	/// <summary>
	/// Looks up by map_flag_id. Pass bAssert false where a missing flag is an expected case, and
	/// check the result for null.
	/// </summary>
	public NR_parts_mst_map_flag GetMstMapFlagData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_map_flag_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_map_flag_list[i_key];
		}
		
		AppUtility.Assert(m_mst_map_flag_list.ContainsKey(i_key) == true,"mst_map_flag_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_map_flag_list[i_key];
	}


	/// <summary>
	/// Camp records are keyed by camp_id. Records from earlier calls that are absent from this
	/// array stay in the table.
	/// </summary>
	public void SetMstCampList(NR_parts_mst_camp[] i_mst_camp_list)
	{
		if (i_mst_camp_list == null) {
			return;
		}
		
		if (m_mst_camp_list == null) {
			m_mst_camp_list = new Dictionary<string, NR_parts_mst_camp>();
		}
		
		
		foreach (NR_parts_mst_camp item in i_mst_camp_list) {
			m_mst_camp_list[item.camp_id] = item;
		}
	}

	/// <summary>
	/// Looks up by camp_id. The returned object is the stored record, not a copy.
	/// </summary>
	public NR_parts_mst_camp GetMstCampData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_camp_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_camp_list[i_key];
		}
		
		AppUtility.Assert(m_mst_camp_list.ContainsKey(i_key) == true,"mst_camp_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_camp_list[i_key];
	}

	/// <summary>
	/// Room records are keyed by room_id. The array's own elements are stored, so later edits to
	/// those objects show through the table.
	/// </summary>
	public void SetMstRoomList(NR_parts_mst_room[] i_mst_room_list)
	{
		if (i_mst_room_list == null) {
			return;
		}
		
		if (m_mst_room_list == null) {
			m_mst_room_list = new Dictionary<string, NR_parts_mst_room>();
		}

		foreach (NR_parts_mst_room item in i_mst_room_list) {
			m_mst_room_list[item.room_id] = item;
		}
	}

	/// <summary>
	/// Looks up by room_id. Editing the returned record changes the master data for every later
	/// caller.
	/// </summary>
	public NR_parts_mst_room GetMstRoomData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_room_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_room_list[i_key];
		}
		
		AppUtility.Assert(m_mst_room_list.ContainsKey(i_key) == true,"mst_room_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_room_list[i_key];
	}

	/// <summary>
	/// Dungeon records are keyed by dungeon_id and merged across calls.
	/// </summary>
	public void SetMstDungeonList(NR_parts_mst_dungeon[] i_mst_dungeon_list)
	{
		if (i_mst_dungeon_list == null) {
			return;
		}
		
		if (m_mst_dungeon_list == null) {
			m_mst_dungeon_list = new Dictionary<string, NR_parts_mst_dungeon>();
		}
		
		foreach (NR_parts_mst_dungeon item in i_mst_dungeon_list) {
			m_mst_dungeon_list[item.dungeon_id] = item;
		}
	}

	/// <summary>
	/// Looks up by dungeon_id. A miss returns null only when bAssert is false. The default routes
	/// the miss into AppUtility.Assert with the id in the message.
	/// </summary>
	public NR_parts_mst_dungeon GetMstDungeonData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_dungeon_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_dungeon_list[i_key];
		}
		
		AppUtility.Assert(m_mst_dungeon_list.ContainsKey(i_key) == true,"mst_dungeon_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_dungeon_list[i_key];
	}
	
	/// <summary>
	/// Dungeon detail records are keyed by dungeon_detail_id. GetEncountListByDungeonDetailId reads
	/// encount_id_list from these through the asserting getter below.
	/// </summary>
	public void SetMstDungeonDetailList(NR_parts_mst_dungeon_detail[] i_mst_dungeon_detail_list)
	{
		if (i_mst_dungeon_detail_list == null) {
			return;
		}
		
		if (m_mst_dungeon_detail_list == null) {
			m_mst_dungeon_detail_list = new Dictionary<string, NR_parts_mst_dungeon_detail>();
		}
		
		foreach (NR_parts_mst_dungeon_detail item in i_mst_dungeon_detail_list) {
			m_mst_dungeon_detail_list[item.dungeon_detail_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by dungeon_detail_id. GetEncountListByDungeonDetailId calls this with the default
	/// bAssert of true.
	/// </summary>
	public NR_parts_mst_dungeon_detail GetMstDungeonDetailData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_dungeon_detail_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_dungeon_detail_list[i_key];
		}
		
		AppUtility.Assert(m_mst_dungeon_detail_list.ContainsKey(i_key) == true,"mst_dungeon_detail_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_dungeon_detail_list[i_key];
	}

	/// <summary>
	/// Battle records are keyed by battle_id. A duplicate id within one array keeps the last
	/// record.
	/// </summary>
	public void SetMstBattleList(NR_parts_mst_battle[] i_mst_battle_list)
	{
		if (i_mst_battle_list == null) {
			return;
		}
		
		if (m_mst_battle_list == null) {
			m_mst_battle_list = new Dictionary<string, NR_parts_mst_battle>();
		}
		
		foreach (NR_parts_mst_battle item in i_mst_battle_list) {
			m_mst_battle_list[item.battle_id] = item;
		}
	}

	/// <summary>
	/// Looks up by battle_id under the shared rule: null on a miss when bAssert is false, the
	/// assertion otherwise.
	/// </summary>
	public NR_parts_mst_battle GetMstBattleData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_battle_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_battle_list[i_key];
		}
		
		AppUtility.Assert(m_mst_battle_list.ContainsKey(i_key) == true,"mst_battle_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_battle_list[i_key];
	}
	
	/// <summary>
	/// Battle pattern records are keyed by battle_pattern_id and merged into any earlier load.
	/// </summary>
	public void SetMstBattlePatternList(NR_parts_mst_battle_pattern[] i_mst_battle_pattern_list){
		if (i_mst_battle_pattern_list == null){
			return;
		}
		
		if (m_mst_battle_pattern_list == null){
			m_mst_battle_pattern_list = new Dictionary<string, NR_parts_mst_battle_pattern>();
		}
		
		
		foreach(NR_parts_mst_battle_pattern item in i_mst_battle_pattern_list){
			m_mst_battle_pattern_list[item.battle_pattern_id] = item;
		}
	}

	/// <summary>
	/// Looks up by battle_pattern_id. The table must be loaded first, whichever bAssert value is
	/// passed.
	/// </summary>
	public NR_parts_mst_battle_pattern GetMstBattlePatternData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_battle_pattern_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_battle_pattern_list[i_key];
		}
		
		AppUtility.Assert(m_mst_battle_pattern_list.ContainsKey(i_key) == true,"mst_battle_pattern_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_battle_pattern_list[i_key];
	}
	
	
	/// <summary>
	/// Battle condition records are keyed by battle_condition_id.
	/// </summary>
	public void SetMstBattleConditionList(NR_parts_mst_battle_condition[] i_mst_battle_condition_list){
		if (i_mst_battle_condition_list == null){
			return;
		}
		
		if (m_mst_battle_condition_list == null){
			m_mst_battle_condition_list = new Dictionary<string, NR_parts_mst_battle_condition>();
		}
		
		foreach(NR_parts_mst_battle_condition item in i_mst_battle_condition_list){
			m_mst_battle_condition_list[item.battle_condition_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by battle_condition_id, returning the stored record itself.
	/// </summary>
	public NR_parts_mst_battle_condition GetMstBattleConditionData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_battle_condition_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_battle_condition_list[i_key];
		}
		
		AppUtility.Assert(m_mst_battle_condition_list.ContainsKey(i_key) == true,"mst_battle_condition_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_battle_condition_list[i_key];
	}
	
	/// <summary>
	/// Battle action records are keyed by battle_action_id.
	/// </summary>
	public void SetMstBattleActionList(NR_parts_mst_battle_action[] i_mst_battle_action_list){
		if (i_mst_battle_action_list == null){
			return;
		}
		
		if (m_mst_battle_action_list == null){
			m_mst_battle_action_list = new Dictionary<string, NR_parts_mst_battle_action>();
		}
		
		foreach(NR_parts_mst_battle_action item in i_mst_battle_action_list){
			m_mst_battle_action_list[item.battle_action_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by battle_action_id. With bAssert true, a null id throws inside ContainsKey instead
	/// of returning null.
	/// </summary>
	public NR_parts_mst_battle_action GetMstBattleActionData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_battle_action_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_battle_action_list[i_key];
		}
		
		AppUtility.Assert(m_mst_battle_action_list.ContainsKey(i_key) == true,"mst_battle_action_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_battle_action_list[i_key];
	}
	
	/// <summary>
	/// Battle action type records are keyed by battle_action_type_id.
	/// </summary>
	public void SetMstBattleActionTypeList(NR_parts_mst_battle_action_type[] i_mst_battle_action_type_list){
		if (i_mst_battle_action_type_list == null){
			return;
		}
		
		if (m_mst_battle_action_type_list == null){
			m_mst_battle_action_type_list = new Dictionary<string, NR_parts_mst_battle_action_type>();
		}
		
		foreach(NR_parts_mst_battle_action_type item in i_mst_battle_action_type_list){
			m_mst_battle_action_type_list[item.battle_action_type_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by battle_action_type_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_battle_action_type GetMstBattleActionTypeData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_battle_action_type_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_battle_action_type_list[i_key];
		}
		
		AppUtility.Assert(m_mst_battle_action_type_list.ContainsKey(i_key) == true,"mst_battle_action_type_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_battle_action_type_list[i_key];
	}
	
	/// <summary>
	/// Abnormal status records are keyed by battle_abnormal_id. GetDummyMstBattleAbnormalDataByType
	/// below scans the same table by type instead.
	/// </summary>
	public void SetMstBattleAbnormalList(NR_parts_mst_battle_abnormal[] i_mst_battle_abnormal_list){
		if (i_mst_battle_abnormal_list == null){
			return;
		}
		
		if (m_mst_battle_abnormal_list == null){
			m_mst_battle_abnormal_list = new Dictionary<string, NR_parts_mst_battle_abnormal>();
		}
		
		foreach(NR_parts_mst_battle_abnormal item in i_mst_battle_abnormal_list){
			m_mst_battle_abnormal_list[item.battle_abnormal_id] = item;
		}
	}

	/// <summary>
	/// Looks up by battle_abnormal_id. Use GetDummyMstBattleAbnormalDataByType when only the status
	/// type is known.
	/// </summary>
	public NR_parts_mst_battle_abnormal GetMstBattleAbnormalData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_battle_abnormal_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_battle_abnormal_list[i_key];
		}
		
		AppUtility.Assert(m_mst_battle_abnormal_list.ContainsKey(i_key) == true,"mst_battle_abnormal_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_battle_abnormal_list[i_key];
	}
	
	/// <summary>
	/// Scans the abnormal records linearly for one whose int type equals the enum's numeric value.
	/// Dictionary enumeration order is not a guaranteed order, so when several records share a
	/// type, which one is returned is not fixed. Returns null on no match. There is no null check
	/// on the table, so it must be loaded first.
	/// </summary>
	public NR_parts_mst_battle_abnormal GetDummyMstBattleAbnormalDataByType( MLConstantEnum.STATUS_ABNORMAL i_status )
	{
		foreach( KeyValuePair<string, NR_parts_mst_battle_abnormal> item in m_mst_battle_abnormal_list )
		{
			// The enum is cast to int so it can be compared with the stored integer type. For
			// example, a status whose underlying value is 3 matches a record with type 3.
			if( item.Value.type == (int)i_status )
				return item.Value;
		}
		
		return null;
	}

	/// <summary>
	/// Enemy records are keyed by enemy_id. GetMonsterModelList later collects their model fields.
	/// </summary>
	public void SetMstEnemyList(NR_parts_mst_enemy[] i_mst_enemy_list){
		if (i_mst_enemy_list == null){
			return;
		}
		
		if (m_mst_enemy_list == null){
			m_mst_enemy_list = new Dictionary<string, NR_parts_mst_enemy>();
		}
		
		foreach(NR_parts_mst_enemy item in i_mst_enemy_list){
			m_mst_enemy_list[item.enemy_id] = item;
		}
	}

	/// <summary>
	/// Looks up by enemy_id under the shared null-or-assert rule.
	/// </summary>
	public NR_parts_mst_enemy GetMstEnemyData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_enemy_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_enemy_list[i_key];
		}
		
		AppUtility.Assert(m_mst_enemy_list.ContainsKey(i_key) == true,"mst_enemy_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_enemy_list[i_key];
	}
	
	/// <summary>
	/// Encounter detail records are keyed by encount_detail_id. Several records may share one
	/// encount_id, which the search methods near the end group or match by.
	/// </summary>
	public void SetMstEncountDetailList(NR_parts_mst_encount_detail[] i_mst_encount_detail_list){
		if (i_mst_encount_detail_list == null){
			return;
		}
		
		if (m_mst_encount_detail_list == null){
			m_mst_encount_detail_list = new Dictionary<string, NR_parts_mst_encount_detail>();
		}
		
		foreach(NR_parts_mst_encount_detail item in i_mst_encount_detail_list){
			m_mst_encount_detail_list[item.encount_detail_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by encount_detail_id, not by encount_id. For encount_id, use
	/// GetMstEncountDetailByEncountId or GetMstEncountDetailDataListByEncountId.
	/// </summary>
	public NR_parts_mst_encount_detail GetMstEncountDetailData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_encount_detail_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_encount_detail_list[i_key];
		}
		
		AppUtility.Assert(m_mst_encount_detail_list.ContainsKey(i_key) == true,"mst_encount_detail_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_encount_detail_list[i_key];
	}

	/// <summary>
	/// Object detail records are keyed by object_detail_id and merged into any earlier load.
	/// </summary>
	public void SetMstObjectDetailList(NR_parts_mst_object_detail[] i_mst_object_detail_list){
		if (i_mst_object_detail_list == null){
			return;
		}
		
		if (m_mst_object_detail_list == null){
			m_mst_object_detail_list = new Dictionary<string, NR_parts_mst_object_detail>();
		}
		
		foreach(NR_parts_mst_object_detail item in i_mst_object_detail_list){
			m_mst_object_detail_list[item.object_detail_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by object_detail_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_object_detail GetMstObjectDetailData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_object_detail_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_object_detail_list[i_key];
		}
		
		AppUtility.Assert(m_mst_object_detail_list.ContainsKey(i_key) == true,"mst_object_detail_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_object_detail_list[i_key];
	}

	/// <summary>
	/// Machine records are keyed by machine_id.
	/// </summary>
	public void SetMstMachineList(NR_parts_mst_machine[] i_mst_machine_list){
		if (i_mst_machine_list == null){
			return;
		}
		
		if (m_mst_machine_list == null){
			m_mst_machine_list = new Dictionary<string, NR_parts_mst_machine>();
		}
		
		foreach(NR_parts_mst_machine item in i_mst_machine_list){
			m_mst_machine_list[item.machine_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by machine_id. The record returned is the one stored by the most recent load
	/// containing that id.
	/// </summary>
	public NR_parts_mst_machine GetMstMachineData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_machine_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_machine_list[i_key];
		}
		
		AppUtility.Assert(m_mst_machine_list.ContainsKey(i_key) == true,"mst_machine_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_machine_list[i_key];
	}
	
	/// <summary>
	/// Machine item records are keyed by machine_item_id.
	/// </summary>
	public void SetMstMachineItemList(NR_parts_mst_machine_item[] i_mst_machine_item_list){
		if (i_mst_machine_item_list == null){
			return;
		}
		
		if (m_mst_machine_item_list == null){
			m_mst_machine_item_list = new Dictionary<string, NR_parts_mst_machine_item>();
		}
		
		foreach(NR_parts_mst_machine_item item in i_mst_machine_item_list){
			m_mst_machine_item_list[item.machine_item_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by machine_item_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_machine_item GetMstMachineItemData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_machine_item_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_machine_item_list[i_key];
		}
		
		AppUtility.Assert(m_mst_machine_item_list.ContainsKey(i_key) == true,"mst_machine_item_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_machine_item_list[i_key];
	}

	/// <summary>
	/// Quest records are keyed by quest_id. Reloading with a partial array updates only the ids it
	/// contains.
	/// </summary>
	public void SetMstQuestList(NR_parts_mst_quest[] i_mst_quest_list){
		if (i_mst_quest_list == null){
			return;
		}
		
		if (m_mst_quest_list == null){
			m_mst_quest_list = new Dictionary<string, NR_parts_mst_quest>();
		}
		
		foreach(NR_parts_mst_quest item in i_mst_quest_list){
			m_mst_quest_list[item.quest_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by quest_id. The table must be loaded first, or ContainsKey throws
	/// NullReferenceException.
	/// </summary>
	public NR_parts_mst_quest GetMstQuestData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_quest_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_quest_list[i_key];
		}
		
		AppUtility.Assert(m_mst_quest_list.ContainsKey(i_key) == true,"mst_quest_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_quest_list[i_key];
	}
	
	/// <summary>
	/// Quest close records are keyed by quest_close_id.
	/// </summary>
	public void SetMstQuestCloseList(NR_parts_mst_quest_close[] i_mst_quest_close_list){
		if (i_mst_quest_close_list == null){
			return;
		}
		
		if (m_mst_quest_close_list == null){
			m_mst_quest_close_list = new Dictionary<string, NR_parts_mst_quest_close>();
		}
		
		foreach(NR_parts_mst_quest_close item in i_mst_quest_close_list){
			m_mst_quest_close_list[item.quest_close_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by quest_close_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_quest_close GetMstQuestCloseData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_quest_close_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_quest_close_list[i_key];
		}
		
		AppUtility.Assert(m_mst_quest_close_list.ContainsKey(i_key) == true,"mst_quest_close_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_quest_close_list[i_key];
	}
	
	/// <summary>
	/// Target records are keyed by target_id.
	/// </summary>
	public void SetMstTargetList(NR_parts_mst_target[] i_mst_target_list){
		if (i_mst_target_list == null){
			return;
		}
		
		if (m_mst_target_list == null){
			m_mst_target_list = new Dictionary<string, NR_parts_mst_target>();
		}
		
		foreach(NR_parts_mst_target item in i_mst_target_list){
			m_mst_target_list[item.target_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by target_id, returning the stored instance.
	/// </summary>
	public NR_parts_mst_target GetMstTargetData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_target_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_target_list[i_key];
		}
		
		AppUtility.Assert(m_mst_target_list.ContainsKey(i_key) == true,"mst_target_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_target_list[i_key];
	}

	/// <summary>
	/// Wanted records are keyed by wanted_id. GetMstWantedData_forEnemyId searches the same records
	/// by enemy_id.
	/// </summary>
	public void SetMstWantedList(NR_parts_mst_wanted[] i_mst_wanted_list){
		if (i_mst_wanted_list == null){
			return;
		}
		
		if (m_mst_wanted_list == null){
			m_mst_wanted_list = new Dictionary<string, NR_parts_mst_wanted>();
		}
		
		foreach(NR_parts_mst_wanted item in i_mst_wanted_list){
			m_mst_wanted_list[item.wanted_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by wanted_id. Use the _forEnemyId variant when only the enemy is known.
	/// </summary>
	public NR_parts_mst_wanted GetMstWantedData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_wanted_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_wanted_list[i_key];
		}
		
		AppUtility.Assert(m_mst_wanted_list.ContainsKey(i_key) == true,"mst_wanted_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_wanted_list[i_key];
	}
	
	/// <summary>
	/// Searches the wanted records by enemy_id instead of by the table key. Returns the first
	/// record whose enemy_id equals i_key in enumeration order. When nothing matches, it returns
	/// null, after the bAssert branch.
	/// </summary>
	public NR_parts_mst_wanted GetMstWantedData_forEnemyId(string i_key, bool bAssert=true)
	{
		// The values are copied into a new list before the scan, so the loop walks a snapshot of
		// the table as it was at this point.
		List<NR_parts_mst_wanted> wantedList = new List<NR_parts_mst_wanted>(m_mst_wanted_list.Values);
		foreach (var wanted in wantedList) {
			if (wanted.enemy_id.Equals(i_key)) {
				return wanted;
			}
		}

		if (bAssert) {
			AppUtility.Assert(m_mst_wanted_list.ContainsKey(i_key) == true,"mst_wanted_listにenemy_id[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return null;
	}

	/// <summary>
	/// One pass fills two indexes over the same records: one by hunter_rank_id and one by the hr
	/// value as a string. For example, a record with hr 12 is stored under "12" in the hr index.
	/// </summary>
	public void SetMstHunterRankList(NR_parts_mst_hunter_rank[] i_mst_hunter_rank_list){
		if (i_mst_hunter_rank_list == null){
			return;
		}
		
		// Both dictionaries are created together, and only when the id index is null. Later calls
		// merge into both.
		if (m_mst_hunter_rank_list == null){
			m_mst_hunter_rank_list = new Dictionary<string, NR_parts_mst_hunter_rank>();
			m_mst_hunter_rank_list_hr_Key = new Dictionary<string, NR_parts_mst_hunter_rank>();
		}
		
		foreach(NR_parts_mst_hunter_rank item in i_mst_hunter_rank_list){
			// If two records share an hr value, the later one in the array replaces the earlier in
			// the hr index, while both stay in the id index under their own hunter_rank_id.
			m_mst_hunter_rank_list_hr_Key[item.hr.ToString()] = item;
			m_mst_hunter_rank_list[item.hunter_rank_id] = item;
		}
	}

	/// <summary>
	/// Looks up by hunter_rank_id in the primary index. Use GetMstHunterRankDataByHr to look up by
	/// hr.
	/// </summary>
	public NR_parts_mst_hunter_rank GetMstHunterRankData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_hunter_rank_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_hunter_rank_list[i_key];
		}
		
		AppUtility.Assert(m_mst_hunter_rank_list.ContainsKey(i_key) == true,"mst_hunter_rank_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_hunter_rank_list[i_key];
	}
	
	/// <summary>
	/// Looks up in the hr index. The key is a string, so callers must pass the hr formatted exactly
	/// as hr.ToString() produced it; for an integer hr that is "12", not "012".
	/// </summary>
	public NR_parts_mst_hunter_rank GetMstHunterRankDataByHr(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_hunter_rank_list_hr_Key.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_hunter_rank_list_hr_Key[i_key];
		}
		
		AppUtility.Assert(m_mst_hunter_rank_list_hr_Key.ContainsKey(i_key) == true,"mst_hunter_rank_list_hr_KeyにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_hunter_rank_list_hr_Key[i_key];
	}
	
	/// <summary>
	/// Flag records are keyed by flag_id.
	/// </summary>
	public void SetMstFlagList(NR_parts_mst_flag[] i_mst_flag_list){
		if (i_mst_flag_list == null){
			return;
		}
		
		if (m_mst_flag_list == null){
			m_mst_flag_list = new Dictionary<string, NR_parts_mst_flag>();
		}
		
		foreach(NR_parts_mst_flag item in i_mst_flag_list){
			m_mst_flag_list[item.flag_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by flag_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_flag GetMstFlagData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_flag_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_flag_list[i_key];
		}
		
		AppUtility.Assert(m_mst_flag_list.ContainsKey(i_key) == true,"mst_flag_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_flag_list[i_key];
	}
	
	
	/// <summary>
	/// Flag condition records are keyed by flag_condition_id.
	/// </summary>
	public void SetMstFlagConditionList(NR_parts_mst_flag_condition[] i_mst_flag_condition_list){
		if (i_mst_flag_condition_list == null){
			return;
		}
		
		if (m_mst_flag_condition_list == null){
			m_mst_flag_condition_list = new Dictionary<string, NR_parts_mst_flag_condition>();
		}
		
		foreach(NR_parts_mst_flag_condition item in i_mst_flag_condition_list){
			m_mst_flag_condition_list[item.flag_condition_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by flag_condition_id, returning the stored record.
	/// </summary>
	public NR_parts_mst_flag_condition GetMstFlagConditionData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_flag_condition_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_flag_condition_list[i_key];
		}
		
		AppUtility.Assert(m_mst_flag_condition_list.ContainsKey(i_key) == true,"mst_flag_condition_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_flag_condition_list[i_key];
	}
	
	/// <summary>
	/// Initial character records are keyed by init_character_id.
	/// GetMstInitCharacterDataByGenderAndClass searches the same records by gender and class.
	/// </summary>
	public void SetMstInitCharacterList(NR_parts_mst_init_character[] i_mst_init_character_list){
		if (i_mst_init_character_list == null){
			return;
		}
		
		if (m_mst_init_character_list == null){
			m_mst_init_character_list = new Dictionary<string, NR_parts_mst_init_character>();
		}
		
		foreach(NR_parts_mst_init_character item in i_mst_init_character_list){
			m_mst_init_character_list[item.init_character_id] = item;
		}
	}

	/// <summary>
	/// Looks up by init_character_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_init_character GetMstInitCharacterData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_init_character_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_init_character_list[i_key];
		}
		
		AppUtility.Assert(m_mst_init_character_list.ContainsKey(i_key) == true,"mst_init_character_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_init_character_list[i_key];
	}


	/// <summary>
	/// Nickname records are keyed by the int init_character_name_id, so no null key can reach the
	/// dictionary.
	/// </summary>
	public void SetMstInitCharacterNameList(NR_parts_mst_init_character_name[] i_mst_init_character_name_list){
		if (i_mst_init_character_name_list == null){
			return;
		}
		
		if (m_mst_init_character_name_list == null){
			m_mst_init_character_name_list = new Dictionary<int, NR_parts_mst_init_character_name>();
		}
		
		foreach(NR_parts_mst_init_character_name item in i_mst_init_character_name_list){
			m_mst_init_character_name_list[item.init_character_name_id] = item;
		}
	}
	
	/// <summary>
	/// With an int key there is no null-key branch. A missing id returns null only when bAssert is
	/// false.
	/// </summary>
	public NR_parts_mst_init_character_name GetMstInitCharacterNameData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_init_character_name_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_init_character_name_list[i_key];
		}
		
		AppUtility.Assert(m_mst_init_character_name_list.ContainsKey(i_key) == true, "mst_init_character_name_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_init_character_name_list[i_key];
	}

	/// <summary>
	/// Growth records are keyed by character_growth_id. There is no getter by that id; only the
	/// class search below reads this table.
	/// </summary>
	public void SetMstCharacterGrowthList(NR_parts_mst_character_growth[] i_mst_character_growth_list){
		if (i_mst_character_growth_list == null){
			return;
		}
		
		if (m_mst_character_growth_list == null){
			m_mst_character_growth_list = new Dictionary<string, NR_parts_mst_character_growth>();
		}
		
		foreach(NR_parts_mst_character_growth item in i_mst_character_growth_list){
			m_mst_character_growth_list[item.character_growth_id] = item;
		}
	}
	/// <summary>
	/// Returns the first growth record whose character_class equals the enum's int value, or null
	/// if none match. It reads through the public property, so it throws NullReferenceException if
	/// the growth table was never loaded.
	/// </summary>
	public NR_parts_mst_character_growth GetMstCharacterGrowthDataByClass(MLConstantEnum.CHARACTER_CLASS i_character_class)
	{
		foreach(KeyValuePair<string, NR_parts_mst_character_growth> item in mst_character_growth_list){
			if(item.Value.character_class == (int)i_character_class){
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// Character level records are keyed by character_level_id.
	/// </summary>
	public void SetMstCharacterLevelList(NR_parts_mst_character_level[] i_mst_character_level_list){
		if (i_mst_character_level_list == null){
			return;
		}
		
		if (m_mst_character_level_list == null){
			m_mst_character_level_list = new Dictionary<string, NR_parts_mst_character_level>();
		}
		
		foreach(NR_parts_mst_character_level item in i_mst_character_level_list){
			m_mst_character_level_list[item.character_level_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by character_level_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_character_level GetMstCharacterLevelData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_character_level_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_character_level_list[i_key];
		}

		AppUtility.Assert(m_mst_character_level_list.ContainsKey(i_key) == true, "mst_character_level_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);

		return m_mst_character_level_list[i_key];
	}

	/// <summary>
	/// Weapon records are keyed by character_weapon_id. SetMstCharacterWeaponModelListAll reads
	/// their model fields.
	/// </summary>
	public void SetMstCharacterWeaponList(NR_parts_mst_character_weapon[] i_mst_character_weapon_list){
		if (i_mst_character_weapon_list == null){
			return;
		}
		
		if (m_mst_character_weapon_list == null){
			m_mst_character_weapon_list = new Dictionary<string, NR_parts_mst_character_weapon>();
		}
		
		foreach(NR_parts_mst_character_weapon item in i_mst_character_weapon_list){
			m_mst_character_weapon_list[item.character_weapon_id] = item;
		}
	}

	/// <summary>
	/// Looks up by character_weapon_id, returning the stored record.
	/// </summary>
	public NR_parts_mst_character_weapon GetMstCharacterWeaponData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_character_weapon_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_character_weapon_list[i_key];
		}

		AppUtility.Assert(m_mst_character_weapon_list.ContainsKey(i_key) == true, "mst_character_weapon_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);

		return m_mst_character_weapon_list[i_key];
	}

	/// <summary>
	/// Fixed-key lookup on the weapon table. It returns null instead of asserting when that entry
	/// is absent, and it needs the weapon table to be loaded.
	/// </summary>
	public NR_parts_mst_character_weapon GetMstCharacterWeaponData_Fist()
	{
		if (m_mst_character_weapon_list.ContainsKey("HW_99999")) {
			return m_mst_character_weapon_list["HW_99999"];
		}

		return null;
	}

	/// <summary>
	/// Armor records are keyed by character_armor_id.
	/// </summary>
	public void SetMstCharacterArmorList(NR_parts_mst_character_armor[] i_mst_character_armor_list){
		if (i_mst_character_armor_list == null){
			return;
		}
		
		if (m_mst_character_armor_list == null){
			m_mst_character_armor_list = new Dictionary<string, NR_parts_mst_character_armor>();
		}
		
		foreach(NR_parts_mst_character_armor item in i_mst_character_armor_list){
			m_mst_character_armor_list[item.character_armor_id] = item;
		}
	}

	/// <summary>
	/// Looks up by character_armor_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_character_armor GetMstCharacterArmorData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_character_armor_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_character_armor_list[i_key];
		}

		AppUtility.Assert(m_mst_character_armor_list.ContainsKey(i_key) == true, "mst_character_armor_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);

		return m_mst_character_armor_list[i_key];
	}


	/// <summary>
	/// Tank base records are keyed by tank_base_id. Slot records refer back to them through
	/// tank_base_id.
	/// </summary>
	public void SetMstTankBaseList(NR_parts_mst_tank_base[] i_mst_tank_base_list){
		if (i_mst_tank_base_list == null){
			return;
		}
		
		if (m_mst_tank_base_list == null){
			m_mst_tank_base_list = new Dictionary<string, NR_parts_mst_tank_base>();
		}

		foreach(NR_parts_mst_tank_base item in i_mst_tank_base_list){
			m_mst_tank_base_list[item.tank_base_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by tank_base_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_tank_base GetMstTankBaseData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_tank_base_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tank_base_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tank_base_list.ContainsKey(i_key) == true,"mst_tank_base_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tank_base_list[i_key];
	}
	
	/// <summary>
	/// Slot records are keyed by the int tank_slot_id. GetMstTankSlotDataByEnhanceNum finds them by
	/// base id and enhance count instead.
	/// </summary>
	public void SetMstTankSlotList(NR_parts_mst_tank_slot[] i_mst_tank_slot_list){
		if (i_mst_tank_slot_list == null){
			return;
		}
		
		if (m_mst_tank_slot_list == null){
			m_mst_tank_slot_list = new Dictionary<int, NR_parts_mst_tank_slot>();
		}
		
		foreach(NR_parts_mst_tank_slot item in i_mst_tank_slot_list){
			m_mst_tank_slot_list[item.tank_slot_id] = item;
		}
	}

	/// <summary>
	/// Int-keyed lookup with no null branch. It asserts on a miss unless bAssert is false.
	/// </summary>
	public NR_parts_mst_tank_slot GetMstTankSlotData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_tank_slot_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tank_slot_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tank_slot_list.ContainsKey(i_key) == true, "mst_tank_slot_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tank_slot_list[i_key];
	}

	/// <summary>
	/// Tank parts records are keyed by tank_parts_id.
	/// </summary>
	public void SetMstTankPartsList(NR_parts_mst_tank_parts[] i_mst_tank_parts_list){
		if (i_mst_tank_parts_list == null){
			return;
		}
		
		if (m_mst_tank_parts_list == null){
			m_mst_tank_parts_list = new Dictionary<string, NR_parts_mst_tank_parts>();
		}
		
		foreach(NR_parts_mst_tank_parts item in i_mst_tank_parts_list){
			m_mst_tank_parts_list[item.tank_parts_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by tank_parts_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_tank_parts GetMstTankPartsData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_tank_parts_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tank_parts_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tank_parts_list.ContainsKey(i_key) == true,"mst_tank_parts_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tank_parts_list[i_key];
	}

	/// <summary>
	/// Fixed-key lookup on the parts table. It returns null without asserting when the entry is
	/// absent, and it needs the parts table to be loaded.
	/// </summary>
	public NR_parts_mst_tank_parts GetMstTankPartsData_RunOver()
	{
		if (m_mst_tank_parts_list.ContainsKey("TW_99999")) {
			return m_mst_tank_parts_list["TW_99999"];
		}
		
		return null;
	}


	/// <summary>
	/// Records for other tank equipment are keyed by tank_other_id.
	/// </summary>
	public void SetMstTankOtherList(NR_parts_mst_tank_other[] i_mst_tank_other_list){
		if (i_mst_tank_other_list == null){
			return;
		}
		
		if (m_mst_tank_other_list == null){
			m_mst_tank_other_list = new Dictionary<string, NR_parts_mst_tank_other>();
		}
		
		foreach(NR_parts_mst_tank_other item in i_mst_tank_other_list){
			m_mst_tank_other_list[item.tank_other_id] = item;
		}
	}

	/// <summary>
	/// Looks up by tank_other_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_tank_other GetMstTankOtherData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_tank_other_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tank_other_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tank_other_list.ContainsKey(i_key) == true,"mst_tank_other_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tank_other_list[i_key];
	}

	/// <summary>
	/// Shell records are keyed by tank_shell_id. GetMstTankShellDataExceptUnxp reads both this
	/// getter and the whole table.
	/// </summary>
	public void SetMstTankShellList(NR_parts_mst_tank_shell[] i_mst_tank_shell_list){
		if (i_mst_tank_shell_list == null){
			return;
		}
		
		if (m_mst_tank_shell_list == null){
			m_mst_tank_shell_list = new Dictionary<string, NR_parts_mst_tank_shell>();
		}
		
		foreach(NR_parts_mst_tank_shell item in i_mst_tank_shell_list){
			m_mst_tank_shell_list[item.tank_shell_id] = item;
		}
	}

	/// <summary>
	/// Looks up by tank_shell_id. With bAssert false it can return null, and callers must check for
	/// that before reading fields.
	/// </summary>
	public NR_parts_mst_tank_shell GetMstTankShellData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_tank_shell_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tank_shell_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tank_shell_list.ContainsKey(i_key) == true,"mst_tank_shell_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tank_shell_list[i_key];
	}
	
	/// <summary>
	/// Decal records are keyed by tank_decal_id.
	/// </summary>
	public void SetMstTankDecalList(NR_parts_mst_tank_decal[] i_mst_tank_decal_list){
		if (i_mst_tank_decal_list == null){
			return;
		}
		
		if (m_mst_tank_decal_list == null){
			m_mst_tank_decal_list = new Dictionary<string, NR_parts_mst_tank_decal>();
		}
		
		foreach(NR_parts_mst_tank_decal item in i_mst_tank_decal_list){
			m_mst_tank_decal_list[item.tank_decal_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by tank_decal_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_tank_decal GetMstTankDecalData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_tank_decal_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tank_decal_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tank_decal_list.ContainsKey(i_key) == true,"mst_tank_decal_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tank_decal_list[i_key];
	}

	/// <summary>
	/// Initial tank records are keyed by init_tank_id.
	/// </summary>
	public void SetMstInitTankList(NR_parts_mst_init_tank[] i_mst_init_tank_list){
		if (i_mst_init_tank_list == null){
			return;
		}
		
		if (m_mst_init_tank_list == null){
			m_mst_init_tank_list = new Dictionary<string, NR_parts_mst_init_tank>();
		}
		
		foreach(NR_parts_mst_init_tank item in i_mst_init_tank_list){
			m_mst_init_tank_list[item.init_tank_id] = item;
		}
	}

	/// <summary>
	/// Looks up by init_tank_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_init_tank GetMstInitTankData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_init_tank_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_init_tank_list[i_key];
		}
		
		AppUtility.Assert(m_mst_init_tank_list.ContainsKey(i_key) == true,"mst_init_tank_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_init_tank_list[i_key];
	}

	/// <summary>
	/// Initial turret records are keyed by init_turret_id. GetMstInitTurretByMstTurretId searches
	/// them by turret_id instead.
	/// </summary>
	public void SetMstInitTurretList(NR_parts_mst_init_turret[] i_mst_init_turret_list){
		if (i_mst_init_turret_list == null){
			return;
		}
		
		if (m_mst_init_turret_list == null){
			m_mst_init_turret_list = new Dictionary<string, NR_parts_mst_init_turret>();
		}
		
		foreach(NR_parts_mst_init_turret item in i_mst_init_turret_list){
			m_mst_init_turret_list[item.init_turret_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by init_turret_id, not by turret_id.
	/// </summary>
	public NR_parts_mst_init_turret GetMstInitTurretData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_init_turret_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_init_turret_list[i_key];
		}
		
		AppUtility.Assert(m_mst_init_turret_list.ContainsKey(i_key) == true,"mst_init_turret_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_init_turret_list[i_key];
	}

	/// <summary>
	/// Tool records are keyed by tool_id. Their model fields starting with "wp_" feed the weapon
	/// model list.
	/// </summary>
	public void SetMstToolList(NR_parts_mst_tool[] i_mst_tool_list){
		if (i_mst_tool_list == null){
			return;
		}
		
		if (m_mst_tool_list == null){
			m_mst_tool_list = new Dictionary<string, NR_parts_mst_tool>();
		}
		
		foreach(NR_parts_mst_tool item in i_mst_tool_list){
			m_mst_tool_list[item.tool_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by tool_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_tool GetMstToolData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_tool_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tool_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tool_list.ContainsKey(i_key) == true,"mst_tool_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tool_list[i_key];
	}
	
	/// <summary>
	/// Tool effect records are keyed by tool_effect_id.
	/// </summary>
	public void SetMstToolEffectList(NR_parts_mst_tool_effect[] i_mst_tool_effect_list){
		if (i_mst_tool_effect_list == null){
			return;
		}
		
		if (m_mst_tool_effect_list == null){
			m_mst_tool_effect_list = new Dictionary<string, NR_parts_mst_tool_effect>();
		}
		
		foreach(NR_parts_mst_tool_effect item in i_mst_tool_effect_list){
			m_mst_tool_effect_list[item.tool_effect_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by tool_effect_id, returning the stored record.
	/// </summary>
	public NR_parts_mst_tool_effect GetMstToolEffectData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_tool_effect_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_tool_effect_list[i_key];
		}
		
		AppUtility.Assert(m_mst_tool_effect_list.ContainsKey(i_key) == true,"mst_tool_effect_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_tool_effect_list[i_key];
	}
	
	/// <summary>
	/// Skill records are keyed by skill_id. Per-level data lives in the skill detail table.
	/// </summary>
	public void SetMstSkillList(NR_parts_mst_skill[] i_mst_skill_list){
		if (i_mst_skill_list == null){
			return;
		}
		
		if (m_mst_skill_list == null){
			m_mst_skill_list = new Dictionary<string, NR_parts_mst_skill>();
		}
		
		foreach(NR_parts_mst_skill item in i_mst_skill_list){
			m_mst_skill_list[item.skill_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by skill_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_skill GetMstSkillData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_skill_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_skill_list[i_key];
		}
		
		AppUtility.Assert(m_mst_skill_list.ContainsKey(i_key) == true,"mst_skill_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_skill_list[i_key];
	}
	
	/// <summary>
	/// Skill detail records are keyed by skill_detail_id. Several records can share a skill_id at
	/// different levels, which three search methods scan for.
	/// </summary>
	public void SetMstSkillDetailList(NR_parts_mst_skill_detail[] i_mst_skill_detail_list){
		if (i_mst_skill_detail_list == null){
			return;
		}
		
		if (m_mst_skill_detail_list == null){
			m_mst_skill_detail_list = new Dictionary<string, NR_parts_mst_skill_detail>();
		}
		
		foreach(NR_parts_mst_skill_detail item in i_mst_skill_detail_list){
			m_mst_skill_detail_list[item.skill_detail_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by skill_detail_id. Use the level-based searches to look up by skill and level.
	/// </summary>
	public NR_parts_mst_skill_detail GetMstSkillDetailData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_skill_detail_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_skill_detail_list[i_key];
		}
		
		AppUtility.Assert(m_mst_skill_detail_list.ContainsKey(i_key) == true,"mst_skill_detail_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);

		return m_mst_skill_detail_list[i_key];
	}

	/// <summary>
	/// Needs an exact match on both skill_id and level, with none of the fallback that
	/// GetMstSkillDetailDataByLevel applies. A null id, an unloaded table or no match all give
	/// null, and it never asserts.
	/// </summary>
	public NR_parts_mst_skill_detail GetMstSkillDetailDataByIdAndLevel(string i_skillId, int i_skillLevel)
	{
		if (i_skillId == null) {
			return null;
		}
		
		if (m_mst_skill_detail_list == null) {
			return null;
		}

		foreach( KeyValuePair<string, NR_parts_mst_skill_detail> item in m_mst_skill_detail_list )
		{
			if (item.Value.skill_id == i_skillId
				&& item.Value.level == i_skillLevel) {
				return item.Value;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Skill effect records are keyed by skill_effect_id.
	/// </summary>
	public void SetMstSkillEffectList(NR_parts_mst_skill_effect[] i_mst_skill_effect_list){
		if (i_mst_skill_effect_list == null){
			return;
		}
		
		if (m_mst_skill_effect_list == null){
			m_mst_skill_effect_list = new Dictionary<string, NR_parts_mst_skill_effect>();
		}
		
		foreach(NR_parts_mst_skill_effect item in i_mst_skill_effect_list){
			m_mst_skill_effect_list[item.skill_effect_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by skill_effect_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_skill_effect GetMstSkillEffectData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_skill_effect_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_skill_effect_list[i_key];
		}
		
		AppUtility.Assert(m_mst_skill_effect_list.ContainsKey(i_key) == true,"mst_skill_effect_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_skill_effect_list[i_key];
	}
	
	/// <summary>
	/// Enemy skill records are keyed by enemy_skill_id and kept apart from the player skill table.
	/// </summary>
	public void SetMstEnemySkillList(NR_parts_mst_enemy_skill[] i_mst_enemy_skill_list){
		if (i_mst_enemy_skill_list == null){
			return;
		}
		
		if (m_mst_enemy_skill_list == null){
			m_mst_enemy_skill_list = new Dictionary<string, NR_parts_mst_enemy_skill>();
		}
		
		foreach(NR_parts_mst_enemy_skill item in i_mst_enemy_skill_list){
			m_mst_enemy_skill_list[item.enemy_skill_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by enemy_skill_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_enemy_skill GetMstEnemySkillData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_enemy_skill_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_enemy_skill_list[i_key];
		}
		
		AppUtility.Assert(m_mst_enemy_skill_list.ContainsKey(i_key) == true,"mst_skill_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_enemy_skill_list[i_key];
	}
	
	
	/// <summary>
	/// Develop records are keyed by the int develop_id and merged across calls.
	/// </summary>
	public void SetMstDevelopList(NR_parts_mst_develop[] i_mst_develop_list){
		if (i_mst_develop_list == null) {
			return;
		}
		
		if (m_mst_develop_list == null) {
			m_mst_develop_list = new Dictionary<int, NR_parts_mst_develop>();
		}
		
		foreach(NR_parts_mst_develop item in i_mst_develop_list){
			m_mst_develop_list[item.develop_id] = item;
		}
	}
	
	/// <summary>
	/// Int-keyed lookup. A miss returns null only when bAssert is false.
	/// </summary>
	public NR_parts_mst_develop GetMstDevelopData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_develop_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_develop_list[i_key];
		}
		
		AppUtility.Assert(m_mst_develop_list.ContainsKey(i_key) == true, "mst_develop_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_develop_list[i_key];
	}

	/// <summary>
	/// Dismantle records are keyed by the int dismantle_id.
	/// </summary>
	public void SetMstDismantleList(NR_parts_mst_dismantle[] i_mst_dismantle_list){
		if (i_mst_dismantle_list == null) {
			return;
		}
		
		if (m_mst_dismantle_list == null) {
			m_mst_dismantle_list = new Dictionary<int, NR_parts_mst_dismantle>();
		}
		
		foreach(NR_parts_mst_dismantle item in i_mst_dismantle_list){
			m_mst_dismantle_list[item.dismantle_id] = item;
		}
	}
	
	/// <summary>
	/// Int-keyed lookup under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_dismantle GetMstDismantleData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_dismantle_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_dismantle_list[i_key];
		}
		
		AppUtility.Assert(m_mst_dismantle_list.ContainsKey(i_key) == true, "mst_dismantle_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_dismantle_list[i_key];
	}

	/// <summary>
	/// Enhance records are keyed by the int enhance_id.
	/// </summary>
	public void SetMstEnhanceList(NR_parts_mst_enhance[] i_mst_enhance_list){
		if (i_mst_enhance_list == null) {
			return;
		}
		
		if (m_mst_enhance_list == null) {
			m_mst_enhance_list = new Dictionary<int, NR_parts_mst_enhance>();
		}
		
		foreach(NR_parts_mst_enhance item in i_mst_enhance_list){
			m_mst_enhance_list[item.enhance_id] = item;
		}
	}
	
	/// <summary>
	/// Int-keyed lookup. The table must be loaded first, or ContainsKey throws
	/// NullReferenceException.
	/// </summary>
	public NR_parts_mst_enhance GetMstEnhanceData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_enhance_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_enhance_list[i_key];
		}
		
		AppUtility.Assert(m_mst_enhance_list.ContainsKey(i_key) == true, "mst_enhance_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_enhance_list[i_key];
	}
	
	/// <summary>
	/// Garage time records are keyed by the int garage_time_id.
	/// </summary>
	public void SetMstGarageTimeList(NR_parts_mst_garage_time[] i_mst_garage_time_list){
		if (i_mst_garage_time_list == null) {
			return;
		}
		
		if (m_mst_garage_time_list == null) {
			m_mst_garage_time_list = new Dictionary<int, NR_parts_mst_garage_time>();
		}
		
		foreach(NR_parts_mst_garage_time item in i_mst_garage_time_list){
			m_mst_garage_time_list[item.garage_time_id] = item;
		}
	}
	
	/// <summary>
	/// Int-keyed lookup under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_garage_time GetMstGarageTimeData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_garage_time_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_garage_time_list[i_key];
		}
		
		AppUtility.Assert(m_mst_garage_time_list.ContainsKey(i_key) == true, "mst_garage_time_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_garage_time_list[i_key];
	}

	/// <summary>
	/// Rental tank records are keyed by rental_tank_id.
	/// </summary>
	public void SetMstRentalTankList(NR_parts_mst_rental_tank[] i_mst_rental_tank_list){
		if (i_mst_rental_tank_list == null){
			return;
		}
		
		if (m_mst_rental_tank_list == null){
			m_mst_rental_tank_list = new Dictionary<string, NR_parts_mst_rental_tank>();
		}
		
		foreach(NR_parts_mst_rental_tank item in i_mst_rental_tank_list){
			m_mst_rental_tank_list[item.rental_tank_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by rental_tank_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_rental_tank GetMstRentalTankData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_rental_tank_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_rental_tank_list[i_key];
		}
		
		AppUtility.Assert(m_mst_rental_tank_list.ContainsKey(i_key) == true,"mst_rental_tank_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_rental_tank_list[i_key];
	}
	
	/// <summary>
	/// Shop item records are keyed by shop_item_id. GetMstShopItemDataByItemId finds them by shop
	/// type and item_id instead.
	/// </summary>
	public void SetMstShopItemList(NR_parts_mst_shop_item[] i_mst_shop_item_list){
		if (i_mst_shop_item_list == null){
			return;
		}
		
		if (m_mst_shop_item_list == null){
			m_mst_shop_item_list = new Dictionary<string, NR_parts_mst_shop_item>();
		}
		
		foreach(NR_parts_mst_shop_item item in i_mst_shop_item_list){
			m_mst_shop_item_list[item.shop_item_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by shop_item_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_shop_item GetMstShopItemData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_shop_item_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_shop_item_list[i_key];
		}
		
		AppUtility.Assert(m_mst_shop_item_list.ContainsKey(i_key) == true,"mst_shop_item_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_shop_item_list[i_key];
	}
	
	/// <summary>
	/// Finds a shop record by type and item_id rather than by shop_item_id. Records of another type
	/// are skipped before item_id is compared, so one item_id listed under two shop types resolves
	/// per type. A miss asserts when bAssert is true and then returns null. An unloaded table
	/// returns null without asserting.
	/// </summary>
	public NR_parts_mst_shop_item GetMstShopItemDataByItemId(MLConstantEnum.SHOP_TYPE i_type, string i_item_id, bool bAssert=true)
	{
		if (m_mst_shop_item_list == null) {
			return null;
		}

		foreach( KeyValuePair<string, NR_parts_mst_shop_item> item in m_mst_shop_item_list )
		{
			if(item.Value.type != (int)i_type){
				continue;
			}
			if(item.Value.item_id == i_item_id){
				return item.Value;
			}
		}
		
		if( bAssert ) {
			AppUtility.Assert(false, "mst_shop_item_listにitem_id[" + i_item_id + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}

		return null;
	}
	
	/// <summary>
	/// LP recovery records are keyed by lp_recovery_id.
	/// </summary>
	public void SetMstLpRecoveryList(NR_parts_mst_lp_recovery[] i_mst_lp_recovery_list){
		if (i_mst_lp_recovery_list == null){
			return;
		}
		
		if (m_mst_lp_recovery_list == null){
			m_mst_lp_recovery_list = new Dictionary<string, NR_parts_mst_lp_recovery>();
		}
		
		foreach(NR_parts_mst_lp_recovery item in i_mst_lp_recovery_list){
			m_mst_lp_recovery_list[item.lp_recovery_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by lp_recovery_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_lp_recovery GetMstLpRecoveryData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_lp_recovery_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_lp_recovery_list[i_key];
		}
		
		AppUtility.Assert(m_mst_lp_recovery_list.ContainsKey(i_key) == true,"mst_lp_recovery_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_lp_recovery_list[i_key];
	}

	/// <summary>
	/// Bar menu records are keyed by bar_menu_id.
	/// </summary>
	public void SetMstBarMenuList(NR_parts_mst_bar_menu[] i_mst_bar_menu_list){
		if (i_mst_bar_menu_list == null){
			return;
		}
		
		if (m_mst_bar_menu_list == null){
			m_mst_bar_menu_list = new Dictionary<string, NR_parts_mst_bar_menu>();
		}
		
		foreach(NR_parts_mst_bar_menu item in i_mst_bar_menu_list){
			m_mst_bar_menu_list[item.bar_menu_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by bar_menu_id, returning the stored record.
	/// </summary>
	public NR_parts_mst_bar_menu GetMstBarMenuData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_bar_menu_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_bar_menu_list[i_key];
		}
		
		AppUtility.Assert(m_mst_bar_menu_list.ContainsKey(i_key) == true,"mst_bar_menu_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_bar_menu_list[i_key];
	}

	/// <summary>
	/// Odaijin records are keyed by odaijin_id.
	/// </summary>
	public void SetMstOdaijinList(NR_parts_mst_odaijin[] i_mst_odaijin_list){
		if (i_mst_odaijin_list == null){
			return;
		}
		
		if (m_mst_odaijin_list == null){
			m_mst_odaijin_list = new Dictionary<string, NR_parts_mst_odaijin>();
		}
		
		foreach(NR_parts_mst_odaijin item in i_mst_odaijin_list){
			m_mst_odaijin_list[item.odaijin_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by odaijin_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_odaijin GetMstOdaijinData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_odaijin_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_odaijin_list[i_key];
		}
		
		AppUtility.Assert(m_mst_odaijin_list.ContainsKey(i_key) == true,"mst_odaijin_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_odaijin_list[i_key];
	}
	
	
	/// <summary>
	/// Guest records are keyed by guest_id.
	/// </summary>
	public void SetMstGuestList(NR_parts_mst_guest[] i_mst_guest_list){
		if (i_mst_guest_list == null){
			return;
		}
		
		if (m_mst_guest_list == null){
			m_mst_guest_list = new Dictionary<string, NR_parts_mst_guest>();
		}
		
		foreach(NR_parts_mst_guest item in i_mst_guest_list){
			m_mst_guest_list[item.guest_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by guest_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_guest GetMstGuestData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_guest_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_guest_list[i_key];
		}
		
		AppUtility.Assert(m_mst_guest_list.ContainsKey(i_key) == true,"mst_guest_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_guest_list[i_key];
	}
	
	/// <summary>
	/// Talk records are keyed by talk_id.
	/// </summary>
	public void SetMstTalkList(NR_parts_mst_talk[] i_mst_talk_list){
		if (i_mst_talk_list == null){
			return;
		}
		
		if (m_mst_talk_list == null){
			m_mst_talk_list = new Dictionary<string, NR_parts_mst_talk>();
		}
		
		foreach(NR_parts_mst_talk item in i_mst_talk_list){
			m_mst_talk_list[item.talk_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by talk_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_talk GetMstTalkData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_talk_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_talk_list[i_key];
		}
		
		AppUtility.Assert(m_mst_talk_list.ContainsKey(i_key) == true,"mst_talk_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_talk_list[i_key];
	}
	
	/// <summary>
	/// Operator records are keyed by operator_id.
	/// </summary>
	public void SetMstOperatorList(NR_parts_mst_operator[] i_mst_operator_list){
		if (i_mst_operator_list == null){
			return;
		}
		
		if (m_mst_operator_list == null){
			m_mst_operator_list = new Dictionary<string, NR_parts_mst_operator>();
		}
		
		foreach(NR_parts_mst_operator item in i_mst_operator_list){
			m_mst_operator_list[item.operator_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by operator_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_operator GetMstOperatorData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_operator_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_operator_list[i_key];
		}
		
		AppUtility.Assert(m_mst_operator_list.ContainsKey(i_key) == true,"mst_operator_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_operator_list[i_key];
	}
	
	/// <summary>
	/// Title records are keyed by title_id.
	/// </summary>
	public void SetMstTitleList(NR_parts_mst_title[] i_mst_title_list){
		if (i_mst_title_list == null){
			return;
		}
		
		if (m_mst_title_list == null){
			m_mst_title_list = new Dictionary<string, NR_parts_mst_title>();
		}
		
		foreach(NR_parts_mst_title item in i_mst_title_list){
			m_mst_title_list[item.title_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by title_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_title GetMstTitleListData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_title_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_title_list[i_key];
		}
		
		AppUtility.Assert(m_mst_title_list.ContainsKey(i_key) == true,"m_mst_title_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_title_list[i_key];
	}
	
	/// <summary>
	/// Title condition records are keyed by the int title_condition_id.
	/// </summary>
	public void SetMstTitleConditionList(NR_parts_mst_title_condition[] i_mst_title_condition_list){
		if (i_mst_title_condition_list == null){
			return;
		}
		
		if (m_mst_title_condition_list == null){
			m_mst_title_condition_list = new Dictionary<int, NR_parts_mst_title_condition>();
		}
		
		foreach(NR_parts_mst_title_condition item in i_mst_title_condition_list){
			m_mst_title_condition_list[item.title_condition_id] = item;
		}
	}
	
	/// <summary>
	/// Int-keyed lookup under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_title_condition GetMstTitleConditionData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_title_condition_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_title_condition_list[i_key];
		}
		
		AppUtility.Assert(m_mst_title_condition_list.ContainsKey(i_key) == true, "mst_title_condition_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_title_condition_list[i_key];
	}

	/// <summary>
	/// Login bonus records are keyed by login_bonus_id.
	/// </summary>
	public void SetMstLoginBonusList(NR_parts_mst_login_bonus[] i_mst_login_bonus_list){
		if (i_mst_login_bonus_list == null){
			return;
		}
		
		if (m_mst_login_bonus_list == null){
			m_mst_login_bonus_list = new Dictionary<string, NR_parts_mst_login_bonus>();
		}
		
		foreach(NR_parts_mst_login_bonus item in i_mst_login_bonus_list){
			m_mst_login_bonus_list[item.login_bonus_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by login_bonus_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_login_bonus GetMstLoginBonusData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_login_bonus_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_login_bonus_list[i_key];
		}
		
		AppUtility.Assert(m_mst_login_bonus_list.ContainsKey(i_key) == true,"mst_login_bonus_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_login_bonus_list[i_key];
	}
	
	/// <summary>
	/// Login bonus reward records are keyed by login_bonus_reward_id.
	/// </summary>
	public void SetMstLoginBonusRewardList(NR_parts_mst_login_bonus_reward[] i_mst_login_bonus_reward_list){
		if (i_mst_login_bonus_reward_list == null){
			return;
		}
		
		if (m_mst_login_bonus_reward_list == null){
			m_mst_login_bonus_reward_list = new Dictionary<string, NR_parts_mst_login_bonus_reward>();
		}
		
		foreach(NR_parts_mst_login_bonus_reward item in i_mst_login_bonus_reward_list){
			m_mst_login_bonus_reward_list[item.login_bonus_reward_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by login_bonus_reward_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_login_bonus_reward GetMstLoginBonusRewardData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_login_bonus_reward_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_login_bonus_reward_list[i_key];
		}
		
		AppUtility.Assert(m_mst_login_bonus_reward_list.ContainsKey(i_key) == true,"mst_login_bonus_reward_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_login_bonus_reward_list[i_key];
	}

	/// <summary>
	/// Ranking term records are keyed by employ_ranking_term_id.
	/// </summary>
	public void SetMstEmployRankingTermList(NR_parts_mst_employ_ranking_term[] i_mst_employ_ranking_term_list){
		if (i_mst_employ_ranking_term_list == null){
			return;
		}
		
		if (m_mst_employ_ranking_term_list == null){
			m_mst_employ_ranking_term_list = new Dictionary<string, NR_parts_mst_employ_ranking_term>();
		}
		
		foreach(NR_parts_mst_employ_ranking_term item in i_mst_employ_ranking_term_list){
			m_mst_employ_ranking_term_list[item.employ_ranking_term_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by employ_ranking_term_id under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_employ_ranking_term GetMstEmployRankingTermData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_employ_ranking_term_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_employ_ranking_term_list[i_key];
		}
		
		AppUtility.Assert(m_mst_employ_ranking_term_list.ContainsKey(i_key) == true,"mst_employ_ranking_term_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_employ_ranking_term_list[i_key];
	}

	/// <summary>
	/// Ranking reward records are keyed by the int employ_ranking_reward_id.
	/// </summary>
	public void SetMstEmployRankingRewardList(NR_parts_mst_employ_ranking_reward[] i_mst_employ_ranking_reward_list){
		if (i_mst_employ_ranking_reward_list == null){
			return;
		}
		
		if (m_mst_employ_ranking_reward_list == null){
			m_mst_employ_ranking_reward_list = new Dictionary<int, NR_parts_mst_employ_ranking_reward>();
		}
		
		foreach(NR_parts_mst_employ_ranking_reward item in i_mst_employ_ranking_reward_list){
			m_mst_employ_ranking_reward_list[item.employ_ranking_reward_id] = item;
		}
	}
	
	/// <summary>
	/// Int-keyed lookup under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_employ_ranking_reward GetMstEmployRankingRewardData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_employ_ranking_reward_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_employ_ranking_reward_list[i_key];
		}
		
		AppUtility.Assert(m_mst_employ_ranking_reward_list.ContainsKey(i_key) == true, "mst_employ_ranking_reward_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_employ_ranking_reward_list[i_key];
	}
	
	/// <summary>
	/// NG word records are keyed by the int ng_word_id.
	/// </summary>
	public void SetMstNgWordList(NR_parts_mst_ng_word[] i_mst_ng_word_list){
		if (i_mst_ng_word_list == null){
			return;
		}
		
		if (m_mst_ng_word_list == null){
			m_mst_ng_word_list = new Dictionary<int, NR_parts_mst_ng_word>();
		}
		
		foreach(NR_parts_mst_ng_word item in i_mst_ng_word_list){
			m_mst_ng_word_list[item.ng_word_id] = item;
		}
	}
	
	/// <summary>
	/// Int-keyed lookup under the null-or-assert rule.
	/// </summary>
	public NR_parts_mst_ng_word GetMstNgWordData(int i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (m_mst_ng_word_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_ng_word_list[i_key];
		}
		
		AppUtility.Assert(m_mst_ng_word_list.ContainsKey(i_key) == true, "mst_ng_word_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_ng_word_list[i_key];
	}

	/// <summary>
	/// Voice records are keyed by voice_id.
	/// </summary>
	public void SetMstVoiceList(NR_parts_mst_voice[] i_mst_voice_list){
		if (i_mst_voice_list == null){
			return;
		}
		
		if (m_mst_voice_list == null){
			m_mst_voice_list = new Dictionary<string, NR_parts_mst_voice>();
		}
		
		foreach(NR_parts_mst_voice item in i_mst_voice_list){
			m_mst_voice_list[item.voice_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by voice_id. A miss returns null only when bAssert is false.
	/// </summary>
	public NR_parts_mst_voice GetMstVoiceData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_voice_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_voice_list[i_key];
		}
		
		AppUtility.Assert(m_mst_voice_list.ContainsKey(i_key) == true,"mst_enhance_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_voice_list[i_key];
	}
	
	/// <summary>
	/// Voice pack records are keyed by voice_pack_id.
	/// </summary>
	public void SetMstVoicePackList(NR_parts_mst_voice_pack[] i_mst_voice_pack_list){
		if (i_mst_voice_pack_list == null){
			return;
		}
		
		if (m_mst_voice_pack_list == null){
			m_mst_voice_pack_list = new Dictionary<string, NR_parts_mst_voice_pack>();
		}
		
		foreach(NR_parts_mst_voice_pack item in i_mst_voice_pack_list){
			m_mst_voice_pack_list[item.voice_pack_id] = item;
		}
	}
	
	/// <summary>
	/// Looks up by voice_pack_id. A miss returns null only when bAssert is false.
	/// </summary>
	public NR_parts_mst_voice_pack GetMstVoicePackData(string i_key, bool bAssert=true)
	{
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_voice_pack_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_voice_pack_list[i_key];
		}
		
		AppUtility.Assert(m_mst_voice_pack_list.ContainsKey(i_key) == true,"mst_enhance_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		
		return m_mst_voice_pack_list[i_key];
	}
	/// <summary>
	/// Loads dialogue lines into the serif_id table and, in the same loop, groups them by timing_id
	/// and by relate_id.
	/// </summary>
	public void SetMstSerifList(NR_parts_mst_serif[] i_mst_serif_list) {
		if (i_mst_serif_list == null){
			return;
		}
		
		// The main table is recreated whenever any of the three dictionaries is null, so the first
		// call starts from empty. Once all three exist, later calls keep the earlier serif_id
		// entries and merge into them.
		if (m_mst_serif_list == null || m_mst_serif_list_by_timing_id == null || m_mst_serif_list_by_relate_id == null) {
			m_mst_serif_list = new Dictionary<string, NR_parts_mst_serif>();
		}
		
		// Both grouped indexes are rebuilt on every call. After a second call they hold only
		// records from that call's array, while mst_serif_list still holds older records too.
		m_mst_serif_list_by_timing_id = new Dictionary<string, List<NR_parts_mst_serif>>();
		m_mst_serif_list_by_relate_id = new Dictionary<string, List<NR_parts_mst_serif>>();
		
		foreach(NR_parts_mst_serif item in i_mst_serif_list) {
			m_mst_serif_list[item.serif_id] = item;
			// TimingIDベースのハッシュもここで作成しちゃう。
			if (item.timing_id != null) {
				// The first record seen with a timing_id creates its list, and later ones append
				// to it. For example, records a, b, c with timing ids "t", null, "t" produce one
				// entry "t" mapped to [a, c], and b is not indexed.
				if (m_mst_serif_list_by_timing_id.ContainsKey(item.timing_id)) {
					m_mst_serif_list_by_timing_id[item.timing_id].Add(item);
				} else {
					List<NR_parts_mst_serif> newList = new List<NR_parts_mst_serif>();
					newList.Add(item);
					m_mst_serif_list_by_timing_id.Add(item.timing_id, newList);
				}
			}
			// Relate ids follow the same rule. A record is added to each index whose id it has, so
			// it can appear in both.
			if (item.relate_id != null) {
				if (m_mst_serif_list_by_relate_id.ContainsKey(item.relate_id)) {
					m_mst_serif_list_by_relate_id[item.relate_id].Add(item);
				} else {
					List<NR_parts_mst_serif> newList = new List<NR_parts_mst_serif>();
					newList.Add(item);
					m_mst_serif_list_by_relate_id.Add(item.relate_id, newList);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns one record looked up by serif_id, under the shared null-or-assert rule.
	/// </summary>
	public NR_parts_mst_serif GetMstSerifList(string i_key, bool bAssert=true) {
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_serif_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_serif_list[i_key];
		}
		
		AppUtility.Assert(m_mst_serif_list.ContainsKey(i_key) == true,"mst_serif_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return m_mst_serif_list[i_key];
	}
	/// <summary>
	/// Returns the stored list itself, so a caller that adds to or removes from it changes the
	/// index for everyone.
	/// </summary>
	public List<NR_parts_mst_serif> GetMstSerifListByTimingId(string i_key, bool bAssert=true) {
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_serif_list_by_timing_id.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_serif_list_by_timing_id[i_key];
		}
		
		AppUtility.Assert(m_mst_serif_list_by_timing_id.ContainsKey(i_key) == true,"mst_serif_list_by_timing_idにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return m_mst_serif_list_by_timing_id[i_key];
	}
	/// <summary>
	/// Looks up the group for a relate_id and returns the live list, or null on a miss when bAssert
	/// is false.
	/// </summary>
	public List<NR_parts_mst_serif> GetMstSerifListByReleteId(string i_key, bool bAssert=true) {
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_serif_list_by_relate_id.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_serif_list_by_relate_id[i_key];
		}
		
		AppUtility.Assert(m_mst_serif_list_by_relate_id.ContainsKey(i_key) == true,"mst_serif_list_by_relate_idにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return m_mst_serif_list_by_relate_id[i_key];
	}
	/// <summary>
	/// Loads staff records keyed by staff_id, replacing the whole table on each call rather than
	/// merging.
	/// </summary>
	public void SetMstStaffList(NR_parts_mst_staff[] i_mst_serif_list) {
		if (i_mst_serif_list == null){
			return;
		}
		
		if (m_mst_staff_list == null) {
			m_mst_staff_list = new Dictionary<string, NR_parts_mst_staff>();
		}
		
		// This fresh dictionary drops everything from earlier calls. Loading staff A and B, then
		// only C, leaves just C.
		m_mst_staff_list = new Dictionary<string, NR_parts_mst_staff>();
		
		foreach(NR_parts_mst_staff item in i_mst_serif_list) {
			m_mst_staff_list[item.staff_id] = item;
		}
	}

	/// <summary>
	/// Looks up one staff record by staff_id under the shared null-or-assert rule.
	/// </summary>
	public NR_parts_mst_staff GetMstStaffList(string i_key, bool bAssert=true) {
		if( !bAssert ) {
			if (i_key == null) {
				return null;
			}

			if (m_mst_staff_list.ContainsKey(i_key) == false) {
				return null;
			}
			
			return m_mst_staff_list[i_key];
		}
		
		AppUtility.Assert(m_mst_staff_list.ContainsKey(i_key) == true, "mst_staff_listにID[" + i_key + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		return m_mst_staff_list[i_key];
	}

	/// <summary>
	/// Loads staff roll records keyed by the int staff_roll_id. Like the staff table, the table is
	/// replaced on every call.
	/// </summary>
	public void SetMstStaffRollList(NR_parts_mst_staff_roll[] i_mst_serif_list){
		if (i_mst_serif_list == null){
			return;
		}
		
		if (m_mst_staff_roll_list == null) {
			m_mst_staff_roll_list = new Dictionary<int, NR_parts_mst_staff_roll>();
		}

		m_mst_staff_roll_list = new Dictionary<int, NR_parts_mst_staff_roll>();
		
		foreach(NR_parts_mst_staff_roll item in i_mst_serif_list) {
			m_mst_staff_roll_list[item.staff_roll_id] = item;
		}
	}
	
	/// <summary>
	/// Finds the detail record for skill i_key at level i_level, falling back to the skill's
	/// highest level when i_level is above it. It returns the first exact match it meets. Otherwise
	/// it tracks the highest-levelled record of that skill seen during the scan.
	/// </summary>
	public NR_parts_mst_skill_detail GetMstSkillDetailDataByLevel(string i_key, int i_level, bool bAssert=true)
	{
		NR_parts_mst_skill_detail final_skill_detail = null;
		// max_level starts at 0 and the comparison below is strict, so a record with level 0 or
		// lower never becomes the fallback.
		int max_level = 0;
		foreach(KeyValuePair<string, NR_parts_mst_skill_detail> item in m_mst_skill_detail_list) {
			if (item.Value.skill_id == i_key) {
				if (item.Value.level == i_level) {
					return item.Value;
				}
				if (max_level < item.Value.level) {
					max_level = item.Value.level;
					final_skill_detail = item.Value;
				}
			}
		}
		
		// 設定したレベルのデータがない
		if (max_level < i_level) {
			// Example with levels 1, 2, 3 stored: asking for 5 gives max 3 < 5, so the level 3
			// record comes back. With only levels 1 and 3 stored, asking for 2 falls through,
			// since 3 is not below 2. With no records for the skill, asking for 1 returns the
			// still-null fallback without asserting.
			return final_skill_detail;
		}
		
		// This point is reached only when i_level is at or below the highest stored level but has
		// no exact record, or when the skill has no records and i_level is 0 or less.
		if( bAssert ) {
			AppUtility.Assert(false, "m_mst_skill_detail_listにID[" + i_key + "] LV[" + i_level + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		
		return null;
	}
	
	
	
	/// <summary>
	/// Returns the first initial character record whose class and gender both match. If none match,
	/// it asserts when bAssert is true and returns null. The init character table must be loaded.
	/// </summary>
	public NR_parts_mst_init_character GetMstInitCharacterDataByGenderAndClass(int i_gender, int i_class, bool bAssert=true) {
		
		foreach(KeyValuePair<string, NR_parts_mst_init_character> item in m_mst_init_character_list) {
			if (item.Value.character_class == i_class && item.Value.gender == i_gender) {
				return item.Value;
			}
		}

		if (bAssert) {
			AppUtility.Assert(false, "m_mst_init_character_listにGENDER[" + i_gender + "] CLASS[" + i_class + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return null;
	}

	
	/// <summary>
	/// Returns the requested shell when its effect id equals the literal checked below. Otherwise
	/// it returns a random shell chosen from all shells whose effect id differs from that literal.
	/// </summary>
	public NR_parts_mst_tank_shell GetMstTankShellDataExceptUnxp(string i_key, bool bAssert=true)
	{
		// bAssert passes straight through. With bAssert false and a missing id this can be null,
		// so data is dereferenced only when the id exists.
		NR_parts_mst_tank_shell data = GetMstTankShellData(i_key, bAssert);
		if (data.tank_shell_effect_id == "atk_unxp") {
			return data;
		}
		
		// The candidate ids are collected from the whole table. The requested shell is among them,
		// so it can be picked again.
		List<string> list = new List<string>();
		foreach (KeyValuePair<string,NR_parts_mst_tank_shell> item in m_mst_tank_shell_list) {
			if (item.Value.tank_shell_effect_id != "atk_unxp") {
				list.Add(item.Value.tank_shell_id);
			}
		}
		
		// The index bounds 0 and list.Count - 1 go to MathUtil.RandomRange, whose range rule
		// decides which candidates can be drawn. The chosen id is then read back from the shell
		// table.
		int max = MathUtil.RandomRange(0, list.Count - 1);
		return m_mst_tank_shell_list[list[max]];
	}

	/// <summary>
	/// Collects every encounter detail record whose encount_id equals i_encount_id into a new list.
	/// The list keeps enumeration order and is empty when nothing matches.
	/// </summary>
	public List<NR_parts_mst_encount_detail> GetMstEncountDetailDataListByEncountId(string i_encount_id, bool bAssert=true)
	{
		List<NR_parts_mst_encount_detail> data = new List<NR_parts_mst_encount_detail>();
		// The table is read through Global.param.master, not through this instance's field.
		Dictionary<string, NR_parts_mst_encount_detail> detail = Global.param.master.mst_encount_detail_list;
		foreach (KeyValuePair<string, NR_parts_mst_encount_detail> item in detail) {
			if (item.Value.encount_id == i_encount_id) {
				data.Add(item.Value);
			}
		}
		
		if (bAssert) {
			AppUtility.Assert(detail.Count > 0, "[" + i_encount_id + "]のエンカウントデータがない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return data;
	}

	/// <summary>
	/// Returns the first slot record matching both the tank base id and the enhance count. If none
	/// match, it asserts when bAssert is true and returns null. The slot table must be loaded.
	/// </summary>
	public NR_parts_mst_tank_slot GetMstTankSlotDataByEnhanceNum(string i_tank_base_id, int i_enhance_num, bool bAssert=true)
	{
		foreach(KeyValuePair<int, NR_parts_mst_tank_slot> item in m_mst_tank_slot_list) {
			if (item.Value.tank_base_id == i_tank_base_id &&
			    item.Value.enhance_num == i_enhance_num) {
				return item.Value;
			}
		}

		if (bAssert) {
			AppUtility.Assert(false, "m_mst_tank_slot_listにTANK_BASE_ID[" + i_tank_base_id + "] ENHANCE_NUM[" + i_enhance_num + "]のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return null;
	}

	
	/// <summary>
	/// Returns the first skill detail record whose skill_effect_id equals the literal below,
	/// without regard to skill_id or level. If none exists, it asserts when bAssert is true and
	/// returns null.
	/// </summary>
	public NR_parts_mst_skill_detail GetMstBaseRepairSkill(bool bAssert=true)
	{
		foreach (KeyValuePair<string, NR_parts_mst_skill_detail> item in m_mst_skill_detail_list) {
			if (item.Value.skill_effect_id == "recover_sp") {
				return item.Value;
			}
		}

		if (bAssert) {
			AppUtility.Assert(false, "スキル『基本修理』のデータが存在しない", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}
		return null;
	}

	/// <summary>
	/// Returns each distinct encount_id found in the encounter detail table. It returns null when
	/// that table was never loaded.
	/// </summary>
	public string[] GetEncountIdListAll()
	{
		// The Hashtable acts as a set: writing the same id again leaves one key. For example, five
		// records spread over ids x and y give two keys. The order of the returned array depends
		// on HashTableUtil.GetAllKeys.
		Hashtable encountId = new Hashtable();
		if (m_mst_encount_detail_list == null) {
			return null;
		}
		
		foreach (KeyValuePair<string, NR_parts_mst_encount_detail> item in m_mst_encount_detail_list) {
			encountId[item.Value.encount_id] = true;
		}

		return HashTableUtil.GetAllKeys(encountId);
	}

	/// <summary>
	/// Joins all distinct encount ids into one string with StringUtil.MakeStringList. It needs the
	/// encounter table loaded, because a null array from GetEncountIdListAll makes the List
	/// constructor throw ArgumentNullException.
	/// </summary>
	public string GetEncountIdStrAll() {
		List<string> res = new List<string>(GetEncountIdListAll());
		return StringUtil.MakeStringList(res);
	}

	/// <summary>
	/// Builds the distinct model names used by enemy records, in enumeration order. It returns an
	/// empty list, never null, when no enemy table is loaded.
	/// </summary>
	public List<string> GetMonsterModelList()
	{
		List<string> list = new List<string>();
		if (m_mst_enemy_list == null) {
			return list;
		}
		
		foreach (KeyValuePair<string, NR_parts_mst_enemy> item in m_mst_enemy_list) {
			// 重複している場合は追加しない。
			if (list.Contains(item.Value.model))
				continue;

			list.Add(item.Value.model);
		}

		return list;
	}

	/// <summary>
	/// Returns the first encounter detail record with the given encount_id, or null when the table
	/// is unloaded or nothing matches. Use GetMstEncountDetailDataListByEncountId to get all
	/// matches.
	/// </summary>
	public NR_parts_mst_encount_detail GetMstEncountDetailByEncountId(string i_encount_id)
	{
		if (m_mst_encount_detail_list == null) {
			return null;
		}

		foreach(KeyValuePair<string, NR_parts_mst_encount_detail> item in m_mst_encount_detail_list) {
			if (item.Value.encount_id == i_encount_id) {
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches initial turret records by turret_id rather than init_turret_id. Returns the first
	/// match, or null when the table is unloaded or nothing matches.
	/// </summary>
	public NR_parts_mst_init_turret GetMstInitTurretByMstTurretId(string i_mst_turret_id)
	{
		if (m_mst_init_turret_list == null) {
			return null;
		}
		
		foreach(KeyValuePair<string, NR_parts_mst_init_turret> item in m_mst_init_turret_list) {
			if (item.Value.turret_id == i_mst_turret_id) {
				return item.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the encount_id_list string of one dungeon detail record through the asserting getter
	/// on Global.param.master.
	/// </summary>
	public string GetEncountListByDungeonDetailId(string i_mst_dungeon_detail_id)
	{
		NR_parts_mst_dungeon_detail item = Global.param.master.GetMstDungeonDetailData(i_mst_dungeon_detail_id);
		return item.encount_id_list;
	}
	/// <summary>
	/// Metal ticket records are keyed by mt_id converted with ToString. For example, an mt_id of 7
	/// is stored under "7". The table merges across calls like the others.
	/// </summary>
	public void SetMstMLTicketList(NR_parts_mst_metal_ticket[] i_mst_metal_ticket_list){
		if (i_mst_metal_ticket_list == null) {
			return;
		}
		if (m_mst_metal_ticket_list == null) {
			m_mst_metal_ticket_list = new Dictionary<string, NR_parts_mst_metal_ticket>();
		}

		foreach (NR_parts_mst_metal_ticket item in i_mst_metal_ticket_list) {
			m_mst_metal_ticket_list[item.mt_id.ToString()] = item;
		}
	}

	/// <summary>
	/// Returns the loaded metal tickets whose os_type matches the running platform. The result is
	/// null when the table was never loaded and empty when none match.
	/// </summary>
	public IEnumerable<NR_parts_mst_metal_ticket> GetMstMLTicketList() {
		IEnumerable<NR_parts_mst_metal_ticket> res = null;
		if (m_mst_metal_ticket_list == null) {
			return res;
		}

		List<NR_parts_mst_metal_ticket> list = new List<NR_parts_mst_metal_ticket>();
		// The platform code comes from Unity's SystemInfo.operatingSystem string. A string
		// containing "Android" gives 1; otherwise one containing "iPhone" gives 2; anything else,
		// such as a desktop OS string, gives 3.
		int os_type = 3;
		if (SystemInfo.operatingSystem.Contains("Android")) {
			os_type = 1;
		} else if (SystemInfo.operatingSystem.Contains("iPhone")) {
			os_type = 2;
		}

		foreach (KeyValuePair<string, NR_parts_mst_metal_ticket> item in m_mst_metal_ticket_list) {
			if (item.Value.os_type != os_type) {
				continue;
			}
			list.Add(item.Value);
		}

		// The result is an array copied from the filtered list, so later changes to the ticket
		// table do not alter a result already returned.
		res = list.ToArray();

		return res;
	}
	/// <summary>
	/// These three setters store the passed objects directly into the auto properties, with no null
	/// check, so passing null clears the stored value.
	/// </summary>
	public void SetMstExpandMaxList(NR_parts_expand_max_list expand_max_list)
	{
		this.expand_max_list = expand_max_list;
	}
	public void SetMstIncreaseCharacterList(NR_parts_increase_character_list increase_character_list)
	{
		this.increase_character_list = increase_character_list;
	}
	public void SetMstBoostToolList(NR_parts_boost_tool_list boost_tool_list)
	{
		this.boost_tool_list = boost_tool_list;
	}

	//キャラクター武器のモデル一覧を取得
	public void SetMstCharacterWeaponModelListAll()
	{
		// Rebuilds the weapon model list from three tables, without duplicates. Weapon records are
		// added first with any non-empty model. Tool records and skill detail records follow, but
		// only those whose model starts with "wp_". Three fixed names are then appended if absent.
		// Only the weapon table is null-checked, so the tool and skill detail tables must already
		// be loaded or the loops throw NullReferenceException.
		if (m_mst_character_weapon_list == null){
			return;
		}

		// A fresh list is built rather than clearing the old one, so a model that no table
		// mentions any more disappears from the result.
		List<string> list = new List<string>();

		//キャラクター装備武器のモデル一覧
		foreach (var item in m_mst_character_weapon_list) {
			if (string.IsNullOrEmpty(item.Value.model)) {
				continue;
			}

			// 重複している場合は追加しない。
			if (list.Contains(item.Value.model)) {
				continue;
			}
			
			list.Add(item.Value.model);
		}

		//アイテムの武器モデル一覧
		foreach (var item in m_mst_tool_list) {
			// Empty and null models are skipped before Contains, so neither can enter the list.
			if (string.IsNullOrEmpty(item.Value.model)) {
				continue;
			}
			
			// 重複している場合は追加しない。
			if ( list.Contains(item.Value.model)) {
				continue;
			}

			// 先にwp_のみ。
			if (!item.Value.model.StartsWith("wp_")) {
				continue;
			}

			list.Add(item.Value.model);
		}

		//スキル詳細情報の武器のモデル
		foreach (var item in m_mst_skill_detail_list) {
			if (string.IsNullOrEmpty(item.Value.model)) {
				continue;
			}
			
			// 重複している場合は追加しない。
			if (list.Contains(item.Value.model)) {
				continue;
			}
			
			// 先にwp_のみ。
			if (!item.Value.model.StartsWith("wp_")) {
				continue;
			}
			
			list.Add(item.Value.model);
		}

		// 追加データ
		if (!list.Contains("wp_HG_141")) {
			// These names are added after the scans, so when a table already supplied one of them
			// it keeps its earlier position and is not added twice.
			list.Add("wp_HG_141");
		}
		
		if (!list.Contains("wp_HG_146")) {
			list.Add("wp_HG_146");
		}
		
		if (!list.Contains("wp_HG_406")) {
			list.Add("wp_HG_406");
		}
		
		// The field is swapped in only at the end, so character_weapon_model_list keeps the
		// previous list while this method is running.
		m_character_weapon_model_list = list;
	}
}
