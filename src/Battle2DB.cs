/*
 * Static lookups that answer battle code's questions about the current encounter, enemies, battle
 * actions, the player's characters, tanks, skills and tools. Almost all of it reads the global
 * master tables (`Global.param.master`) or the global user tables (`Global.param.user`) and turns
 * the records into ids, counts, names or display strings. Encounter queries share one piece of
 * state, the encounter id held in `Battle2Info`. The encounter methods feed each other:
 * `Get_encount_details` does the prefix search that the pattern, monster-count and info methods
 * all start from. Two arrays are built on first request and cached in static fields for the rest
 * of the run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static MLConstantEnum;

public static class Battle2DB {

	/// <summary>
	/// When true, the dungeon id properties below report null, because the encounter is not tied to
	/// a dungeon.
	/// </summary>
	public static bool isEncountOnMap = false;

	/// <summary>
	/// Passes straight through to `Battle2Info.m_encount_id`, so reading or writing here is the
	/// same as touching that field.
	/// </summary>
	public static string encount_id {
		get {
			return Battle2Info.m_encount_id;
		}
		set {
			Battle2Info.m_encount_id = value;
		}
	}

	public static string dungeon_detail_id {
		get {
			return isEncountOnMap ? null : DungeonInfo.m_dungeon_detail_id;
		}
	}

	public static string dungeon_id {
		get {
			return isEncountOnMap ? null : DungeonInfo.m_dungeon_id;
		}
	}
	
	/// <summary>
	/// Mirrors the boot-time parameter initialization flag, so master and user lookups here should
	/// wait until it is true.
	/// </summary>
	public static bool isReady
	{
		get {
			return Boot.mst_bParamInitialize;
		}
	}

	public static int area_id
	{
		get {
			return DungeonInfo.m_areaId;
		}
	}
	
	/// <summary>
	/// Always returns the same fixed id, whatever the current area or dungeon.
	/// </summary>
	public static string map_id
	{
		get {
			return "MP_0000";
		}
	}

	#region 敵検索系

	/// <summary>
	/// Cache for `m_all_encount_ids`; it is filled on first read and nothing in this class resets
	/// it.
	/// </summary>
	static string[] __all_encount_ids = null;
	public static string[] m_all_encount_ids {
		get {
			if (__all_encount_ids == null)
			{
				__all_encount_ids = Global.param.master.GetEncountIdListAll();
			}
			return __all_encount_ids;
		}
	}

	/// <summary>
	/// Collects every encounter detail record whose master key starts with the current encounter
	/// id. Returns null when the id is null, empty or shorter than 3 characters. Returns an empty
	/// array when the id is valid but no key matches, so callers must handle both null and empty.
	/// </summary>
	public static NR_parts_mst_encount_detail[] Get_encount_details()
	{
		if (string.IsNullOrEmpty(encount_id) || encount_id.Length < 3)
		{
			return null;
		}
		List<NR_parts_mst_encount_detail> a = new List<NR_parts_mst_encount_detail>();

		foreach (var kvp in Global.param.master.mst_encount_detail_list)
		{
			// This is a prefix match, so an id such as "E1" would also pick up keys like "E10…";
			// the 3-character minimum above limits how short the prefix can be.
			if (kvp.Key.StartsWith(Battle2Info.m_encount_id))
			{
				a.Add(kvp.Value);
			}
		}

		return a.ToArray();
	}

	/// <summary>
	/// Builds a compact pattern string from the encounter: one "countSizePlace" part per distinct
	/// size place, joined with "_". The count is the sum of `EncountGetMax` over the details in
	/// that size place. For example, two details in the same size place yielding 2 and 1 give that
	/// key 3, so its part is "3" followed by the key. Returns null when there are no details.
	/// </summary>
	public static string Get_encount_pattern_id()
	{
		NR_parts_mst_encount_detail[] arr = Get_encount_details();
		if (arr == null || arr.Length == 0)
		{
			return null;
		}
		Hashtable a = new Hashtable();
		foreach (NR_parts_mst_encount_detail e in arr)
		{
			int clss = Battle2Util.EncountGetMax(e.encount_detail_id);
			string sizePlace = Battle2Util.EnemySizePlace(e.enemy_id);
			
			// Sums per size place rather than per enemy, so different enemies of the same size
			// place merge into one part.
			if (a.ContainsKey(sizePlace))
			{
				int cl = (int)a[sizePlace];
				a[sizePlace] = cl + clss;
			}
			else
			{
				a[sizePlace] = clss;
			}
		}
		
		string r = null;
		// Parts come out in `Hashtable` enumeration order, which is not insertion order, so the
		// order of parts in the result is not fixed by the order of the details.
		foreach (object clss in a.Keys)
		{
			if (r != null)
			{
				r += "_";
			}
			r += a[clss] + clss.ToString();
		}
		return r;
	}

	/// <summary>
	/// エンカウントモンスターのidとその頭数のリストを返す
	/// </summary>
	/// <returns>The encount monster identifiers.</returns>
	public static Dictionary<string, int> Get_encount_monster_ids()
	{
		// The dictionary is keyed by the enemy's model name, not its enemy id, so enemies sharing
		// a model are counted together. Each detail record adds exactly one, regardless of its
		// maximum enemy number. A null detail array yields an empty dictionary.
		NR_parts_mst_encount_detail[] arr = Get_encount_details();
		Dictionary<string, int> a = new Dictionary<string, int>();
		if (arr == null)
		{
			return a;
		}
		foreach (NR_parts_mst_encount_detail e in arr)
		{
			NR_parts_mst_enemy c = Global.param.master.GetMstEnemyData(e.enemy_id ,true);
			if (a.ContainsKey(c.model))
			{
				a[c.model]++;
			}
			else
			{
				a.Add(c.model, 1);
			}
		}
		return a;
	}

	/// <summary>
	/// Returns null for a null or empty id without touching the master table.
	/// </summary>
	public static NR_parts_mst_enemy Get_EnemyData(string enemy_id)
	{
		if (string.IsNullOrEmpty(enemy_id))
		{
			return null;
		}
		else
		{
			return Global.param.master.GetMstEnemyData(enemy_id, true);
		}
	}

	public static string Get_sizePlace(string enemy_id)
	{
		return Battle2Util.EnemySizePlace(enemy_id);
	}
	#endregion

	#region 敵情報取得系
	/// <summary>
	/// Produces a debug-style summary such as "name(max),name(max)[WANTED]". Returns "?" when no
	/// encounter id is set, and null when the id is valid but no details match, since the result
	/// string starts out null.
	/// </summary>
	public static string GetEncountInfo()
	{
		string res = null;

		NR_parts_mst_encount_detail[] arr = Get_encount_details();
		if (arr == null)
		{
			return "?";
		}
		foreach (NR_parts_mst_encount_detail e in arr)
		{
			if (res != null)
			{
				res += ",";
			}
			
			NR_parts_mst_enemy mst = Global.param.master.GetMstEnemyData(e.enemy_id, true);
			// An enemy id without a master record is shown as the raw id followed by "?".
			if (mst == null)
			{
				res += e.enemy_id + "?";
			}
			else
			{
				res += mst.name + "(" + e.GetEnemyMaxNum() + ")";
			}
			// Tags any detail whose enemy id contains "_W", independently of whether its master
			// record was found.
			if (e.enemy_id.Contains("_W"))
			{
				res += "[WANTED]";
			}
		}
		return res;
	}
	#endregion

	/// <summary>
	/// 自分情報取得系
	/// </summary>
	/// <value>The user detail.</value>
	public static NR_parts_user_detail user_detail
	{
		get {
			return Global.param.user.user_detail;
		}
	}

	/// <summary>
	/// Looks up the team by the `user_team_id` stored in the user detail, so it depends on
	/// `user_detail` being loaded.
	/// </summary>
	public static NR_parts_user_team user_team
	{
		get {
			return Global.param.user.user_team_list[user_team_id];
		}
	}

	public static NR_parts_user_character Get_user_character(long character_id)
	{
		return Global.param.user.GetUserCharacterData(character_id, false);
	}

	/// <summary>
	/// Searches by the record's `user_character_id` field rather than by dictionary key. It scans
	/// the whole parameter list and returns null when no entry matches.
	/// </summary>
	public static NR_parts_user_character_param Get_user_character_param(long character_id)
	{
		//ディクショナリの価を検索します。
		KeyValuePair<long, NR_parts_user_character_param>? p =
			DictionaryUtil.Find(
				Global.param.user.user_character_param_list,
				(k, v) => {
					return v.user_character_id == character_id;
				}
			);
		return p.HasValue ? p.Value.Value : null;
	}

	public static long user_id
	{
		get {
			return user_detail.user_id;
		}
	}

	public static long user_team_id
	{
		get {
			return user_detail.user_team_id;
		}
	}

	/// <summary>
	/// A character id of 0 yields null; any other id is read directly from the character list and
	/// cast to the body type enum.
	/// </summary>
	public static AVATAR_BODY_TYPE? GetBodyType(long character_id)
	{
		return character_id == 0L ? (AVATAR_BODY_TYPE?)null : (AVATAR_BODY_TYPE)Global.param.user.user_character_list[character_id].body;
	}

	public static string GetCharacterName(long character_id)
	{
		NR_parts_user_character a = Get_user_character(character_id);
		return a == null ? null : a.name;
	}

	public static CHARACTER_CLASS? GetCharacterClass(long character_id)
	{
		NR_parts_user_character a = Get_user_character(character_id);
		return a == null ? (CHARACTER_CLASS?)null : (CHARACTER_CLASS)a.character_class;
	}

	/// <summary>
	/// Distinguishes two failure cases in its text: "none" for an empty id or the id "0", and "no!"
	/// when the id has no master tool record.
	/// </summary>
	public static string GetItemName(string item_id)
	{
		if (string.IsNullOrEmpty(item_id) || item_id == "0")
		{
			return "none";
		}
		NR_parts_mst_tool a = Global.param.master.GetMstToolData(item_id, true);
		if (a == null)
		{
			return "no!";
		}
		return a.name;
	}

	/// <summary>
	/// Cache for `Get_mst_character_weapon_all_models`, built once from the whole weapon master
	/// list.
	/// </summary>
	static string[] ____character_weapon_all_models = null;

	public static string[] Get_mst_character_weapon_all_models()
	{
		if (____character_weapon_all_models != null)
		{
			return ____character_weapon_all_models;
		}
		List<string> a = new List<string>();
		
		foreach (var kvp in Global.param.master.mst_character_weapon_list)
		{
			a.Add(kvp.Value.model);
		}

		____character_weapon_all_models = a.ToArray();
		return ____character_weapon_all_models;
	}

	/// <summary>
	/// With a null `startWord`, every tank part model is returned. Otherwise only parts whose key
	/// starts with it are returned. An empty string also matches every key.
	/// </summary>
	public static string[] Get_mst_tank_parts_models(string startWord = null) {
		List<string> result = new List<string>();
		
		foreach (var kvp in Global.param.master.mst_tank_parts_list)
		{
			bool IsValid = false;
			if (startWord != null)
			{
				if (kvp.Key.StartsWith(startWord))
				{
					IsValid = true;
				}
			}
			else
			{
				IsValid = true;
			}

			if (IsValid)
			{
				result.Add(kvp.Value.model);
			}
		}
		
		return result.ToArray();
	}

	public static string[] Get_mst_tank_shell()
	{
		List<string> result = new List<string>();
		
		foreach (var kvp in Global.param.master.mst_tank_shell_list)
		{
			result.Add(kvp.Key);
		}
		
		return result.ToArray();
	}
	
	/// <summary>
	/// Both out values are zeroed first, so callers see 0/0 whenever the enemy id is not in the
	/// master list and the method returns false.
	/// </summary>
	public static bool Get_exp_gold(string enemy_id, out int exp, out int gold)
	{
		exp = gold = 0;
		if (!Global.param.master.mst_enemy_list.ContainsKey(enemy_id))
		{
			return false;
		}
		NR_parts_mst_enemy target = Global.param.master.mst_enemy_list[enemy_id];
		exp = target.experience;
		gold = target.gold;
		return true;
	}
	
	/// <summary>
	/// Returns -1 for an unknown enemy so callers can tell it apart from an enemy whose gold is
	/// really 0.
	/// </summary>
	public static int Get_gold(string enemy_id)
	{
		int exp;
		int gold;
		if (Get_exp_gold(enemy_id, out exp, out gold))
		{
			return gold;
		}
		return -1;
	}
	
	/// <summary>
	/// Returns -1 for an unknown enemy so callers can tell it apart from an enemy whose experience
	/// is really 0.
	/// </summary>
	public static int Get_exp(string enemy_id)
	{
		int exp;
		int gold;
		if (Get_exp_gold(enemy_id, out exp, out gold))
		{
			return exp;
		}
		return -1;
	}

	public static NR_parts_mst_battle Get_BattleData(string battle_id)
	{
		return Global.param.master.GetMstBattleData(battle_id, false);
	}
	/// <summary>
	/// The result is the highest numbered condition slot (2 to 6) that is non-empty, not a count of
	/// filled slots. If slot 2 is empty but slot 3 is filled, the result is 3. With only slot 1 (or
	/// nothing) filled, it stays 1.
	/// </summary>
	public static int Get_NumOfActions_InBattleData(string battle_id)
	{
		NR_parts_mst_battle mst_batle_data = Battle2DB.Get_BattleData(battle_id);
		int num_of_actions = 1;
		if (! string.IsNullOrEmpty(mst_batle_data.battle_condition_id_2))
		{
			num_of_actions = 2;
		}
		if (! string.IsNullOrEmpty(mst_batle_data.battle_condition_id_3))
		{
			num_of_actions = 3;
		}
		if (! string.IsNullOrEmpty(mst_batle_data.battle_condition_id_4))
		{
			num_of_actions = 4;
		}
		if (! string.IsNullOrEmpty(mst_batle_data.battle_condition_id_5))
		{
			num_of_actions = 5;
		}
		if (! string.IsNullOrEmpty(mst_batle_data.battle_condition_id_6))
		{
			num_of_actions = 6;
		}
		return num_of_actions;
	}
	
	/// <summary>
	/// Returns 0 when the enemy id is empty or unknown, otherwise the action count of the enemy's
	/// `battle_id`.
	/// </summary>
	public static int Get_NumOfActions_InBattleData_byEnemyID(string enemy_id)
	{
		NR_parts_mst_enemy mst_enemy_data = Battle2DB.Get_EnemyData(enemy_id);
		if (mst_enemy_data == null)
		{
			return 0;
		}
		return Battle2DB.Get_NumOfActions_InBattleData(mst_enemy_data.battle_id);
	}

	/// <summary>
	/// Flattens one numbered slot of a battle master record (`battle_condition_id_N`,
	/// `motion_name_N` and so on) into named fields, so callers can work with any slot without
	/// switching on N themselves.
	/// </summary>
	[Serializable]
	public class BattleActionData {
		public string battle_id;
		public string battle_pattern_id;
		public string battle_condition_id;
		public string battle_action_id;
		public string motion_name;
		public string motion_effect;
		public string motion_se;
		public string action_effect;
		public string action_se;
		public string effect;
		public string effect_se;
	}

	/// <summary>
	/// `select_action` is 1-based and must be 1 to 6. Null is returned both when the battle record
	/// is missing and when the slot number is out of range.
	/// </summary>
	public static Battle2DB.BattleActionData Get_BattleDataByNum(string battle_id, int select_action)
	{
		Battle2DB.BattleActionData result = new Battle2DB.BattleActionData();
		NR_parts_mst_battle mst_batle_data = Battle2DB.Get_BattleData(battle_id);
		if (mst_batle_data == null)
		{
			return null;
		}
		result.battle_id = battle_id;
		result.battle_pattern_id = mst_batle_data.battle_pattern_id;
		if (select_action <= 0 || select_action > 6)
		{
			return null;
		}
		switch (select_action)
		{
		case 1:
			result.battle_condition_id = mst_batle_data.battle_condition_id_1;
			result.battle_action_id = mst_batle_data.battle_action_id_1;
			result.motion_name = mst_batle_data.motion_name_1;
			// The master's `action_start_N` column is stored as `motion_effect` here, and the
			// other slots follow the same mapping.
			result.motion_effect = mst_batle_data.action_start_1;
			result.motion_se = mst_batle_data.motion_se_1;
			result.action_effect = mst_batle_data.action_effect_1;
			result.action_se = mst_batle_data.action_se_1;
			result.effect = mst_batle_data.effect_1;
			result.effect_se = mst_batle_data.effect_se_1;
			break;
		case 2:
			result.battle_condition_id = mst_batle_data.battle_condition_id_2;
			result.battle_action_id = mst_batle_data.battle_action_id_2;
			result.motion_name = mst_batle_data.motion_name_2;
			result.motion_effect = mst_batle_data.action_start_2;
			result.motion_se = mst_batle_data.motion_se_2;
			result.action_effect = mst_batle_data.action_effect_2;
			result.action_se = mst_batle_data.action_se_2;
			result.effect = mst_batle_data.effect_2;
			result.effect_se = mst_batle_data.effect_se_2;
			break;
		case 3:
			result.battle_condition_id = mst_batle_data.battle_condition_id_3;
			result.battle_action_id = mst_batle_data.battle_action_id_3;
			result.motion_name = mst_batle_data.motion_name_3;
			result.motion_effect = mst_batle_data.action_start_3;
			result.motion_se = mst_batle_data.motion_se_3;
			result.action_effect = mst_batle_data.action_effect_3;
			result.action_se = mst_batle_data.action_se_3;
			result.effect = mst_batle_data.effect_3;
			result.effect_se = mst_batle_data.effect_se_3;
			break;
		case 4:
			result.battle_condition_id = mst_batle_data.battle_condition_id_4;
			result.battle_action_id = mst_batle_data.battle_action_id_4;
			result.motion_name = mst_batle_data.motion_name_4;
			result.motion_effect = mst_batle_data.action_start_4;
			result.motion_se = mst_batle_data.motion_se_4;
			result.action_effect = mst_batle_data.action_effect_4;
			result.action_se = mst_batle_data.action_se_4;
			result.effect = mst_batle_data.effect_4;
			result.effect_se = mst_batle_data.effect_se_4;
			break;
		case 5:
			result.battle_condition_id = mst_batle_data.battle_condition_id_5;
			result.battle_action_id = mst_batle_data.battle_action_id_5;
			result.motion_name = mst_batle_data.motion_name_5;
			result.motion_effect = mst_batle_data.action_start_5;
			result.motion_se = mst_batle_data.motion_se_5;
			result.action_effect = mst_batle_data.action_effect_5;
			result.action_se = mst_batle_data.action_se_5;
			result.effect = mst_batle_data.effect_5;
			result.effect_se = mst_batle_data.effect_se_5;
			break;
		case 6:
			result.battle_condition_id = mst_batle_data.battle_condition_id_6;
			result.battle_action_id = mst_batle_data.battle_action_id_6;
			result.motion_name = mst_batle_data.motion_name_6;
			result.motion_effect = mst_batle_data.action_start_6;
			result.motion_se = mst_batle_data.motion_se_6;
			result.action_effect = mst_batle_data.action_effect_6;
			result.action_se = mst_batle_data.action_se_6;
			result.effect = mst_batle_data.effect_6;
			result.effect_se = mst_batle_data.effect_se_6;
			break;
		default:
			throw new System.Exception();
		}
		return result;
	}

	/// <summary>
	/// Builds a debug text: the action id and name, the three target types after "T:", a newline,
	/// then the action comment wrapped with inserted newlines. Returns "?" when the slot cannot be
	/// read and "??" when the slot's action id has no master record.
	/// </summary>
	public static string Get_BattleActionInfo(string battle_id, int battle_action_select)
	{
		Battle2DB.BattleActionData a = Battle2DB.Get_BattleDataByNum(battle_id, battle_action_select);
		if (a == null)
		{
			return "?";
		}
		NR_parts_mst_battle_action b = Battle2DB.Get_BattleAction(a.battle_action_id);
		if (b == null)
		{
			return "??";
		}
		string text = b.battle_action_id + "(" + b.name + ")";
		text = text + "T:" + b.target_type_1.ToString() + "," + b.target_type_2.ToString() + "," + b.target_type_3.ToString();
		text += "\n";
		string comment = b.comment;
		for (int i = 0; i < 5; i++)
		{
			// The insert positions are 28, 58, 90, 124 and 160, measured in the string after the
			// earlier inserts. A 100-character comment gets newlines at 28, 58 and 90 (it grows to
			// 103 characters) and stops there, because 124 and 160 are past its end.
			int num = (28 + i) * (i + 1);
			if (comment.Length > num)
			{
				comment = comment.Insert(num, "\n");
			}
		}
		text += comment;
		return text;
	}

	/// <summary>
	/// Returns "?" for an unknown enemy; otherwise the result comes from `Get_BattleActionInfo` for
	/// the enemy's `battle_id`, including its own "?" and "??" cases.
	/// </summary>
	public static string Get_BattleActionInfoByEnemyID(string enemy_id, int battle_action_select)
	{
		NR_parts_mst_enemy a = Battle2DB.Get_EnemyData(enemy_id);
		if (a == null)
		{
			return "?";
		}
		return Battle2DB.Get_BattleActionInfo(a.battle_id, battle_action_select);
	}

	/// <summary>
	/// Returns null for a null id or an id missing from the action master, without throwing.
	/// </summary>
	public static NR_parts_mst_battle_action Get_BattleAction(string battle_action_id)
	{
		if (battle_action_id == null)
		{
			return null;
		}
		Dictionary<string, NR_parts_mst_battle_action> mst_battle_action_list = Global.param.master.mst_battle_action_list;
		if (! mst_battle_action_list.ContainsKey(battle_action_id))
		{
			return null;
		}
		return mst_battle_action_list[battle_action_id];
	}
	/// <summary>
	/// Gathers every user weapon whose owner is the given character by scanning the whole user
	/// weapon list; the returned list is new on each call.
	/// </summary>
	public static List<NR_parts_user_character_weapon> Get_user_character_weapon_list(long character_id)
	{
		List<NR_parts_user_character_weapon> list = new List<NR_parts_user_character_weapon>();
		DictionaryUtil.Foreach(Global.param.user.user_character_weapon_list, delegate(KeyValuePair<long, NR_parts_user_character_weapon> p)
			{
				if (p.Value.user_character_id == character_id && p.Value.user_character_id != null)
				{
					list.Add(p.Value);
				}
			}
		);
		return list;
	}

	/// <summary>
	/// An unknown action id is cast from -1, so callers get an enum value outside the defined
	/// members rather than an exception.
	/// </summary>
	public static Battle2ST.ACT_TYPE Get_BattleActionType(string battle_action_id)
	{
		NR_parts_mst_battle_action a = Battle2DB.Get_BattleAction(battle_action_id);
		return (Battle2ST.ACT_TYPE)(a != null ? a.battle_action_type : -1);
	}

	public static string Get_BattleActionDescription(string battle_action_id)
	{
		NR_parts_mst_battle_action a = Battle2DB.Get_BattleAction(battle_action_id);
		return a != null ? a.description : null;
	}

	public static string Get_BattleActionDescriptionNG(string battle_action_id)
	{
		NR_parts_mst_battle_action a = Battle2DB.Get_BattleAction(battle_action_id);
		return a != null ? a.fail_description : null;
	}

	/// <summary>
	/// Only enemy units with monster data produce text; a null unit, a unit with `bPlayerOrEnemy`
	/// set, or one without monster data gives null. Only the first entry of `target_players` is
	/// used to fill in the target name.
	/// </summary>
	public static string Get_BattleActionDescription(Battle2AI.BattleUnit ud)
	{
		if (ud == null || ud.bPlayerOrEnemy || ud.m_monsterData == null)
		{
			return null;
		}
		Battle2.MONSTERDATA mst_battle_action_pattern = ud.m_monsterData;
		string text = null;
		if (mst_battle_action_pattern.target_players != null && mst_battle_action_pattern.target_players.Count > 0)
		{
			int target_pos = mst_battle_action_pattern.target_players[0];
			Battle2AI.BattleUnit target = Battle2Util.GetUnitData(target_pos);
			if (target != null)
			{
				text = target.name;
			}
		}
		return Battle2DB.Get_BattleActionDescription(mst_battle_action_pattern.name, mst_battle_action_pattern.battle_action_id, text);
	}

	/// <summary>
	/// Replaces "[name]" with the monster name. "[target]" is replaced only when a non-empty target
	/// name is given, otherwise the placeholder remains in the returned text.
	/// </summary>
	public static string Get_BattleActionDescription(string monster_name, string battle_action_id, string target = null)
	{
		string text = Battle2DB.Get_BattleActionDescription(battle_action_id);
		if (text != null)
		{
			string text2 = text.Replace("[name]", monster_name);
			if (!string.IsNullOrEmpty(target))
			{
				text2 = text2.Replace("[target]", target);
			}
			return text2;
		}
		return null;
	}

	/// <summary>
	/// Only "[name]" is substituted in the failure text; there is no target placeholder handling
	/// here.
	/// </summary>
	public static string Get_BattleActionDescriptionNG(string monster_name, string battle_action_id)
	{
		string text = Battle2DB.Get_BattleActionDescriptionNG(battle_action_id);
		if (text != null)
		{
			return text.Replace("[name]", monster_name);
		}
		return null;
	}

	[Obsolete]
	public static bool IsAttachableTankShell(out TARGET_RANGE target, long user_tank_id)
	{
		NR_parts_user_tank userTankData = Global.param.user.GetUserTankData(user_tank_id, false);
		target = TARGET_RANGE.NONE;
		bool result = false;
		if (userTankData != null)
		{
			long[] array = new long[]
			{
				userTankData.user_turret_weapon_id_1,
				userTankData.user_turret_weapon_id_2,
				userTankData.user_turret_weapon_id_3,
				userTankData.user_chassis_weapon_id_1,
				userTankData.user_chassis_weapon_id_2,
				userTankData.user_chassis_weapon_id_3
			};
			long[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				long num = array2[i];
				// A slot id of 0 is treated as empty and skipped.
				if (num != 0L)
				{
					NR_parts_user_tank_parts userTankPartsData = Global.param.user.GetUserTankPartsData(num, false);
					if (userTankPartsData != null)
					{
						NR_parts_mst_tank_parts mstTankPartsData = Global.param.master.GetMstTankPartsData(userTankPartsData.tank_parts_id, true);
						if (mstTankPartsData != null)
						{
							if (mstTankPartsData.kind == 11)
							{
								if (!mstTankPartsData.model.Contains("_tm"))
								{
									target = (TARGET_RANGE)mstTankPartsData.attack_target_type;
									result = true;
									break;
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Applies the same slot filter as the older overload but counts every qualifying part, so true
	/// means at least one slot qualified.
	/// </summary>
	public static bool IsAttachableTankShell(long user_tank_id)
	{
		return Battle2DB.ListAttachableTankShell(user_tank_id).Count > 0;
	}

	public static int CountAttachableTankShell(long user_tank_id)
	{
		return Battle2DB.ListAttachableTankShell(user_tank_id).Count;
	}

	/// <summary>
	/// Returns the user tank part ids (not master ids) that pass the same kind and model test, in
	/// slot order. An unknown tank gives an empty list.
	/// </summary>
	public static List<long> ListAttachableTankShell(long user_tank_id)
	{
		List<long> result = new List<long>();
		NR_parts_user_tank userTankData = Global.param.user.GetUserTankData(user_tank_id, false);
		if (userTankData != null)
		{
			long[] array = new long[]
			{
				userTankData.user_turret_weapon_id_1,
				userTankData.user_turret_weapon_id_2,
				userTankData.user_turret_weapon_id_3,
				userTankData.user_chassis_weapon_id_1,
				userTankData.user_chassis_weapon_id_2,
				userTankData.user_chassis_weapon_id_3
			};
			long[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				long num = array2[i];
				if (num != 0L)
				{
					NR_parts_user_tank_parts userTankPartsData = Global.param.user.GetUserTankPartsData(num, false);
					if (userTankPartsData != null)
					{
						NR_parts_mst_tank_parts mstTankPartsData = Global.param.master.GetMstTankPartsData(userTankPartsData.tank_parts_id, true);
						if (mstTankPartsData != null)
						{
							if (mstTankPartsData.kind == 11)
							{
								if (!mstTankPartsData.model.Contains("_tm"))
								{
									result.Add(num);
								}
							}
						}
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Lists every non-zero weapon slot id in turret-then-chassis order, with no master-data
	/// filtering.
	/// </summary>
	public static List<long> GetTankWeaponIds(long user_tank_id)
	{
		List<long> result = new List<long>();
		NR_parts_user_tank userTankData = Global.param.user.GetUserTankData(user_tank_id, false);
		if (userTankData != null)
		{
			long[] array = new long[]
			{
				userTankData.user_turret_weapon_id_1,
				userTankData.user_turret_weapon_id_2,
				userTankData.user_turret_weapon_id_3,
				userTankData.user_chassis_weapon_id_1,
				userTankData.user_chassis_weapon_id_2,
				userTankData.user_chassis_weapon_id_3
			};
            long[] array2 = array;
			for (int i = 0; i < array2.Length; i++)
			{
				long num = array2[i];
				if (num != 0L)
				{
					result.Add(num);
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The target range comes from the first qualifying slot in slot order, via the obsolete
	/// overload.
	/// </summary>
	public static TARGET_RANGE GetTankShellTarget(long user_tank_id)
	{
		TARGET_RANGE result;
		bool flag = Battle2DB.IsAttachableTankShell(out result, user_tank_id);
		return (!flag) ? TARGET_RANGE.NONE : result;
	}

	/// <summary>
	/// Returns the dictionary key of the first user shell entry with a matching master shell id, or
	/// 0 when none matches.
	/// </summary>
	public static long Get_user_tank_shell_id(string tank_shell_id)
	{
		KeyValuePair<long, NR_parts_user_tank_shell>? keyValuePair = DictionaryUtil.Find<long, NR_parts_user_tank_shell>(Global.param.user.user_tank_shell_list, (long k, NR_parts_user_tank_shell v) => v.tank_shell_id == tank_shell_id);
		if (keyValuePair == null)
		{
			return 0L;
		}
		return keyValuePair.Value.Key;
	}

	/// <summary>
	/// Returns null when the user skill id is absent or maps to a null entry.
	/// </summary>
	public static string Get_skill_id(long user_character_skill_id)
	{
		if (Global.param.user.user_character_skill_list.ContainsKey(user_character_skill_id))
		{
			NR_parts_user_character_skill nR_parts_user_character_skill = Global.param.user.user_character_skill_list[user_character_skill_id];
			if (nR_parts_user_character_skill != null)
			{
				return nR_parts_user_character_skill.skill_id;
			}
		}
		return null;
	}

	/// <summary>
	/// Finds the master skill detail matching both the user skill's `skill_id` and its
	/// `skill_level` by a full scan. The first match in dictionary enumeration order is returned;
	/// null is returned when there is no match.
	/// </summary>
	public static string Get_skill_detail_id(long user_character_skill_id)
	{
		if (Global.param.user.user_character_skill_list.ContainsKey(user_character_skill_id))
		{
			NR_parts_user_character_skill nR_parts_user_character_skill = Global.param.user.user_character_skill_list[user_character_skill_id];
			if (nR_parts_user_character_skill != null)
			{
				foreach (var current in Global.param.master.mst_skill_detail_list)
				{
					if (current.Value.skill_id == nR_parts_user_character_skill.skill_id && 
					    current.Value.level == nR_parts_user_character_skill.skill_level)
					{
						return current.Value.skill_detail_id;
					}
				}
			}
		}
		return null;
	}

	public static string Get_skill_name(long user_character_skill_id)
	{
		NR_parts_user_character_skill userCharacterSkillData = Global.param.user.GetUserCharacterSkillData(user_character_skill_id, false);
		if (userCharacterSkillData == null)
		{
			return null;
		}
		NR_parts_mst_skill mstSkillData = Global.param.master.GetMstSkillData(userCharacterSkillData.skill_id, false);
		if (mstSkillData != null)
		{
			return mstSkillData.name;
		}
		return null;
	}

	/// <summary>
	/// ツールの個数取得
	/// </summary>
	/// <returns>The count tool.</returns>
	/// <param name="user_tool_id">User tool identifier.</param>
	public static int GetCount_tool(long user_tool_id)
	{
		NR_parts_user_tool userData = Global.param.user.GetUserToolData(user_tool_id, false);
		if (userData == null)
		{
			return 0;
		}
		return userData.num;
	}

	/// <summary>
	/// ツールのID取得
	/// </summary>
	/// <returns>The tool identifier.</returns>
	/// <param name="user_tool_id">User tool identifier.</param>
	public static string Get_tool_id(long user_tool_id)
	{
		NR_parts_user_tool userData = Global.param.user.GetUserToolData(user_tool_id, false);
		if (userData == null)
		{
			return null;
		}
		return userData.tool_id;
	}
	
	/// <summary>
	/// Unlike `Get_user_tank_shell_id`, this returns the matched entry's `user_tool_id` field
	/// rather than its key, and 0 when no tool matches.
	/// </summary>
	public static long Get_user_tool_id(string tool_id)
	{
		KeyValuePair<long, NR_parts_user_tool>? keyValuePair = DictionaryUtil.Find<long, NR_parts_user_tool>(Global.param.user.user_tool_list, (long k, NR_parts_user_tool v) => v.tool_id == tool_id);
		if (keyValuePair == null)
		{
			return 0L;
		}
		return keyValuePair.Value.Value.user_tool_id;
	}

	public static bool Check_TankParts(long local_id, string sid)
	{
		NR_parts_user_tank_parts userTankPartsData = Global.param.user.GetUserTankPartsData(local_id, false);
		return userTankPartsData != null && userTankPartsData.tank_parts_id == sid;
	}
	
	/// <summary>
	/// Returns 0 for an unknown part id, the same value as a part that really has no bullets.
	/// </summary>
	public static int GetBulletNum(long local_id)
	{
		NR_parts_user_tank_parts userTankPartsData = Global.param.user.GetUserTankPartsData(local_id, false);
		return userTankPartsData != null ? userTankPartsData.bullet_num : 0;
	}

	/// <summary>
	/// The shell counts are stored as JSON on the user tank and decoded on every call into a table
	/// keyed by shell id. Returns 0 for tank id 0, an unknown tank, a failed decode, or a shell id
	/// that is not present.
	/// </summary>
	public static int GetCount_shell(long user_tank_id, string sid)
	{
		if (user_tank_id == 0L)
		{
			return 0;
		}
		NR_parts_user_tank userTankData = Global.param.user.GetUserTankData(user_tank_id, false);
		if (userTankData == null)
		{
			return 0;
		}
		Hashtable hashtable = (Hashtable)RaJsonUtil.decode(userTankData.user_shell_json, false);
		if (hashtable == null)
		{
			return 0;
		}
		foreach (object current in ((IEnumerable)hashtable.Keys))
		{
			// The lookup is by `sid` directly, so when the key exists it returns on the first
			// pass, and an empty table falls through to 0.
			if (hashtable.ContainsKey(sid))
			{
				return ParseUtil.ParseInt(hashtable[sid].ToString(), true);
			}
		}
		return 0;
	}

	/// <summary>
	/// Both messages stay null unless the enemy's skill list contains the fixed skill id
	/// "SMNS_0000" and that skill has a master record. Only the use message gets "[name]" replaced;
	/// the failure message is returned as stored.
	/// </summary>
	public static void GetAddMonsterMessages(string monster_name, string enemy_id, out string msg, out string msg_ng)
	{
		msg = null;
		msg_ng = null;
		string text = "SMNS_0000";
		NR_parts_mst_enemy nR_parts_mst_enemy = Battle2DB.Get_EnemyData(enemy_id);
		if (nR_parts_mst_enemy != null && nR_parts_mst_enemy.enemy_skill_id_list != null && nR_parts_mst_enemy.enemy_skill_id_list.Contains(text))
		{
			NR_parts_mst_enemy_skill mstEnemySkillData = Global.param.master.GetMstEnemySkillData(text, false);
			if (mstEnemySkillData != null)
			{
				msg = mstEnemySkillData.use_description;
				msg_ng = mstEnemySkillData.fail_description;
				if (msg != null)
				{
					msg = msg.Replace("[name]", monster_name);
				}
			}
		}
	}
}
