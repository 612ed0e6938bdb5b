/*
 * Maps one quest master record from a key/value dictionary into typed private fields and exposes
 * them through read-only properties. initialize reads every key in a fixed sequence through the
 * base class's _parse overloads and stops at the first failure. getCombinationData then writes the
 * same fields, in that same sequence, as a single comma-joined line. The fields are private and
 * assigned only by their initializers and by initialize, so a record cannot change after it is
 * loaded except by calling initialize again.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// Holds one quest record. Each field has a default initializer and a matching get-only property,
/// and there are no setters. String fields without an initializer start as null, and int fields
/// mostly start at 0, except for the explicit -1, 100 and other values below.
/// </summary>
[System.Serializable]
public class NR_parts_mst_quest : NR_Base_parts
{
	
	/// <summary>
	/// Returns true only after every key has been parsed. Keys are read in a fixed sequence from
	/// quest_id to regist_date. If any _parse call reports failure, the method returns false at
	/// once. Fields handled before that key keep their newly parsed values, and fields after it
	/// keep whatever they held before the call. A false result can therefore leave the record half
	/// loaded.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary is rejected before any field is touched, so on this path the record is
		// left exactly as it was.
		if ((i_Data == null)) {
			return false;
		}
		// Every key follows the same three steps. The local is seeded with the field's current
		// value, _parse fills it by ref, and the local is copied back only when _parse succeeds.
		// If a call fails, the local is discarded, so that field itself is not overwritten,
		// although earlier fields already have been.
		string tbinnerquest_id = m_quest_id;
		// String keys pass an extra bool to _parse. It is true for quest_id, name, start_date,
		// end_date, quest_close_id, description, end_description and regist_date, and false for
		// every other string key. Int keys call an overload that takes no such flag.
		if (!_parse(ref tbinnerquest_id, i_Data, "quest_id", true)) {
			return false;
		}
		m_quest_id = tbinnerquest_id;
		string tbinnername = m_name;
		if (!_parse(ref tbinnername, i_Data, "name", true)) {
			return false;
		}
		m_name = tbinnername;
		// Int keys use the same seed-and-copy-back pattern. Seeding with m_type means its
		// initializer value is what _parse starts from for this key.
		int tbinnertype = m_type;
		if (!_parse(ref tbinnertype, i_Data, "type")) {
			return false;
		}
		m_type = tbinnertype;
		int tbinnerweek = m_week;
		if (!_parse(ref tbinnerweek, i_Data, "week")) {
			return false;
		}
		m_week = tbinnerweek;
		int tbinnerm_is_tutorial = m_is_tutorial;
		if (!_parse(ref tbinnerm_is_tutorial, i_Data, "is_tutorial")) {
			return false;
		}
		m_is_tutorial = tbinnerm_is_tutorial;
		// The two date keys are kept as plain strings. Nothing in this class parses them as dates
		// or checks that start_date comes before end_date.
		string tbinnerstart_date = m_start_date;
		if (!_parse(ref tbinnerstart_date, i_Data, "start_date", true)) {
			return false;
		}
		m_start_date = tbinnerstart_date;
		string tbinnerend_date = m_end_date;
		if (!_parse(ref tbinnerend_date, i_Data, "end_date", true)) {
			return false;
		}
		m_end_date = tbinnerend_date;
		int tbinnerm_is_repeat = m_is_repeat;
		if (!_parse(ref tbinnerm_is_repeat, i_Data, "is_repeat")) {
			return false;
		}
		m_is_repeat = tbinnerm_is_repeat;
		int tbinnerrank = m_rank;
		if (!_parse(ref tbinnerrank, i_Data, "rank")) {
			return false;
		}
		m_rank = tbinnerrank;
		int tbinnerm_open_is_lock = m_open_is_lock;
		if (!_parse(ref tbinnerm_open_is_lock, i_Data, "open_is_lock")) {
			return false;
		}
		m_open_is_lock = tbinnerm_open_is_lock;
		// The open_ keys form one group: a lock flag, four string ids or values, and then a
		// sub-character class and level plus a sub-item id and count. The receive_ keys further
		// down follow the same layout in the same sequence.
		string tbinnerm_open_hr = m_open_hr;
		if (!_parse(ref tbinnerm_open_hr, i_Data, "open_hr", false)) {
			return false;
		}
		m_open_hr = tbinnerm_open_hr;
		string tbinnerm_open_talk_id = m_open_talk_id;
		if (!_parse(ref tbinnerm_open_talk_id, i_Data, "open_talk_id", false)) {
			return false;
		}
		m_open_talk_id = tbinnerm_open_talk_id;
		string tbinnerm_open_quest_id = m_open_quest_id;
		if (!_parse(ref tbinnerm_open_quest_id, i_Data, "open_quest_id", false)) {
			return false;
		}
		m_open_quest_id = tbinnerm_open_quest_id;
		string tbinnerm_open_wanted_id = m_open_wanted_id;
		if (!_parse(ref tbinnerm_open_wanted_id, i_Data, "open_wanted_id", false)) {
			return false;
		}
		m_open_wanted_id = tbinnerm_open_wanted_id;
		int tbinnerm_open_sub_character_class = m_open_sub_character_class;
		if (!_parse(ref tbinnerm_open_sub_character_class, i_Data, "open_sub_character_class")) {
			return false;
		}
		m_open_sub_character_class = tbinnerm_open_sub_character_class;
		int tbinnerm_open_sub_character_level = m_open_sub_character_level;
		if (!_parse(ref tbinnerm_open_sub_character_level, i_Data, "open_sub_character_level")) {
			return false;
		}
		m_open_sub_character_level = tbinnerm_open_sub_character_level;
		string tbinnerm_open_sub_item_id = m_open_sub_item_id;
		if (!_parse(ref tbinnerm_open_sub_item_id, i_Data, "open_sub_item_id", false)) {
			return false;
		}
		m_open_sub_item_id = tbinnerm_open_sub_item_id;
		int tbinnerm_open_sub_item_num = m_open_sub_item_num;
		if (!_parse(ref tbinnerm_open_sub_item_num, i_Data, "open_sub_item_num")) {
			return false;
		}
		m_open_sub_item_num = tbinnerm_open_sub_item_num;
		int tbinnerm_receive_is_lock = m_receive_is_lock;
		if (!_parse(ref tbinnerm_receive_is_lock, i_Data, "receive_is_lock")) {
			return false;
		}
		m_receive_is_lock = tbinnerm_receive_is_lock;
		// This group mirrors the open_ group field for field, so if you add or remove a key in one
		// group, check whether the other group needs the same change.
		string tbinnerm_receive_hr = m_receive_hr;
		if (!_parse(ref tbinnerm_receive_hr, i_Data, "receive_hr", false)) {
			return false;
		}
		m_receive_hr = tbinnerm_receive_hr;
		string tbinnerm_receive_talk_id = m_receive_talk_id;
		if (!_parse(ref tbinnerm_receive_talk_id, i_Data, "receive_talk_id", false)) {
			return false;
		}
		m_receive_talk_id = tbinnerm_receive_talk_id;
		string tbinnerm_receive_quest_id = m_receive_quest_id;
		if (!_parse(ref tbinnerm_receive_quest_id, i_Data, "receive_quest_id", false)) {
			return false;
		}
		m_receive_quest_id = tbinnerm_receive_quest_id;
		string tbinnerm_receive_wanted_id = m_receive_wanted_id;
		if (!_parse(ref tbinnerm_receive_wanted_id, i_Data, "receive_wanted_id", false)) {
			return false;
		}
		m_receive_wanted_id = tbinnerm_receive_wanted_id;
		int tbinnerm_receive_sub_character_class = m_receive_sub_character_class;
		if (!_parse(ref tbinnerm_receive_sub_character_class, i_Data, "receive_sub_character_class")) {
			return false;
		}
		m_receive_sub_character_class = tbinnerm_receive_sub_character_class;
		int tbinnerm_receive_sub_character_level = m_receive_sub_character_level;
		if (!_parse(ref tbinnerm_receive_sub_character_level, i_Data, "receive_sub_character_level")) {
			return false;
		}
		m_receive_sub_character_level = tbinnerm_receive_sub_character_level;
		string tbinnerm_receive_sub_item_id = m_receive_sub_item_id;
		if (!_parse(ref tbinnerm_receive_sub_item_id, i_Data, "receive_sub_item_id", false)) {
			return false;
		}
		m_receive_sub_item_id = tbinnerm_receive_sub_item_id;
		int tbinnerm_receive_sub_item_num = m_receive_sub_item_num;
		if (!_parse(ref tbinnerm_receive_sub_item_num, i_Data, "receive_sub_item_num")) {
			return false;
		}
		m_receive_sub_item_num = tbinnerm_receive_sub_item_num;
		// quest_close_id is the only string in this middle stretch parsed with the flag set to
		// true. num, val_1 and val_2 that follow are parsed with it off, or without it for the
		// int.
		string tbinnerm_quest_close_id = m_quest_close_id;
		if (!_parse(ref tbinnerm_quest_close_id, i_Data, "quest_close_id", true)) {
			return false;
		}
		m_quest_close_id = tbinnerm_quest_close_id;
		int tbinnerm_num = m_num;
		if (!_parse(ref tbinnerm_num, i_Data, "num")) {
			return false;
		}
		m_num = tbinnerm_num;
		string tbinnerm_val_1 = m_val_1;
		if (!_parse(ref tbinnerm_val_1, i_Data, "val_1", false)) {
			return false;
		}
		m_val_1 = tbinnerm_val_1;
		string tbinnerm_val_2 = m_val_2;
		if (!_parse(ref tbinnerm_val_2, i_Data, "val_2", false)) {
			return false;
		}
		m_val_2 = tbinnerm_val_2;
		// Of the five description keys, description and end_description pass true and the other
		// three pass false.
		string tbinnerm_description = m_description;
		if (!_parse(ref tbinnerm_description, i_Data, "description", true)) {
			return false;
		}
		m_description = tbinnerm_description;
		string tbinnerm_receive_description_1 = m_receive_description_1;
		if (!_parse(ref tbinnerm_receive_description_1, i_Data, "receive_description_1", false)) {
			return false;
		}
		m_receive_description_1 = tbinnerm_receive_description_1;
		string tbinnerm_receive_description_2 = m_receive_description_2;
		if (!_parse(ref tbinnerm_receive_description_2, i_Data, "receive_description_2", false)) {
			return false;
		}
		m_receive_description_2 = tbinnerm_receive_description_2;
		string tbinnerm_progress_description = m_progress_description;
		if (!_parse(ref tbinnerm_progress_description, i_Data, "progress_description", false)) {
			return false;
		}
		m_progress_description = tbinnerm_progress_description;
		string tbinnerm_end_description = m_end_description;
		if (!_parse(ref tbinnerm_end_description, i_Data, "end_description", true)) {
			return false;
		}
		m_end_description = tbinnerm_end_description;
		int tbinnerm_hr_exp = m_hr_exp;
		if (!_parse(ref tbinnerm_hr_exp, i_Data, "hr_exp")) {
			return false;
		}
		m_hr_exp = tbinnerm_hr_exp;
		int tbinnerm_gold = m_gold;
		if (!_parse(ref tbinnerm_gold, i_Data, "gold")) {
			return false;
		}
		m_gold = tbinnerm_gold;
		// Rewards are read as five id/count pairs in turn: item_id_1, then item_num_1, up to
		// item_id_5 and item_num_5. The serialized output keeps this same interleaving.
		string tbinnerm_item_id_1 = m_item_id_1;
		if (!_parse(ref tbinnerm_item_id_1, i_Data, "item_id_1", false)) {
			return false;
		}
		m_item_id_1 = tbinnerm_item_id_1;
		int tbinnerm_item_num_1 = m_item_num_1;
		if (!_parse(ref tbinnerm_item_num_1, i_Data, "item_num_1")) {
			return false;
		}
		m_item_num_1 = tbinnerm_item_num_1;
		string tbinnerm_item_id_2 = m_item_id_2;
		if (!_parse(ref tbinnerm_item_id_2, i_Data, "item_id_2", false)) {
			return false;
		}
		m_item_id_2 = tbinnerm_item_id_2;
		int tbinnerm_item_num_2 = m_item_num_2;
		if (!_parse(ref tbinnerm_item_num_2, i_Data, "item_num_2")) {
			return false;
		}
		m_item_num_2 = tbinnerm_item_num_2;
		string tbinnerm_item_id_3 = m_item_id_3;
		if (!_parse(ref tbinnerm_item_id_3, i_Data, "item_id_3", false)) {
			return false;
		}
		m_item_id_3 = tbinnerm_item_id_3;
		int tbinnerm_item_num_3 = m_item_num_3;
		if (!_parse(ref tbinnerm_item_num_3, i_Data, "item_num_3")) {
			return false;
		}
		m_item_num_3 = tbinnerm_item_num_3;
		string tbinnerm_item_id_4 = m_item_id_4;
		if (!_parse(ref tbinnerm_item_id_4, i_Data, "item_id_4", false)) {
			return false;
		}
		m_item_id_4 = tbinnerm_item_id_4;
		int tbinnerm_item_num_4 = m_item_num_4;
		if (!_parse(ref tbinnerm_item_num_4, i_Data, "item_num_4")) {
			return false;
		}
		m_item_num_4 = tbinnerm_item_num_4;
		string tbinnerm_item_id_5 = m_item_id_5;
		if (!_parse(ref tbinnerm_item_id_5, i_Data, "item_id_5", false)) {
			return false;
		}
		m_item_id_5 = tbinnerm_item_id_5;
		int tbinnerm_item_num_5 = m_item_num_5;
		if (!_parse(ref tbinnerm_item_num_5, i_Data, "item_num_5")) {
			return false;
		}
		m_item_num_5 = tbinnerm_item_num_5;
		// title_id sits between the item pairs and the first_only flags. Its position matters,
		// because getCombinationData emits it in the same slot.
		string tbinnerm_title_id = m_title_id;
		if (!_parse(ref tbinnerm_title_id, i_Data, "title_id", false)) {
			return false;
		}
		m_title_id = tbinnerm_title_id;
		// Seven int keys follow: hr_exp_first_only, gold_first_only, and then item_first_only_1
		// through item_first_only_5. Their numbering lines up with the five item pairs above.
		int tbinnerm_hr_exp_first_only = m_hr_exp_first_only;
		if (!_parse(ref tbinnerm_hr_exp_first_only, i_Data, "hr_exp_first_only")) {
			return false;
		}
		m_hr_exp_first_only = tbinnerm_hr_exp_first_only;
		int tbinnerm_gold_first_only = m_gold_first_only;
		if (!_parse(ref tbinnerm_gold_first_only, i_Data, "gold_first_only")) {
			return false;
		}
		m_gold_first_only = tbinnerm_gold_first_only;
		int tbinnerm_item_first_only_1 = m_item_first_only_1;
		if (!_parse(ref tbinnerm_item_first_only_1, i_Data, "item_first_only_1")) {
			return false;
		}
		m_item_first_only_1 = tbinnerm_item_first_only_1;
		int tbinnerm_item_first_only_2 = m_item_first_only_2;
		if (!_parse(ref tbinnerm_item_first_only_2, i_Data, "item_first_only_2")) {
			return false;
		}
		m_item_first_only_2 = tbinnerm_item_first_only_2;
		int tbinnerm_item_first_only_3 = m_item_first_only_3;
		if (!_parse(ref tbinnerm_item_first_only_3, i_Data, "item_first_only_3")) {
			return false;
		}
		m_item_first_only_3 = tbinnerm_item_first_only_3;
		int tbinnerm_item_first_only_4 = m_item_first_only_4;
		if (!_parse(ref tbinnerm_item_first_only_4, i_Data, "item_first_only_4")) {
			return false;
		}
		m_item_first_only_4 = tbinnerm_item_first_only_4;
		int tbinnerm_item_first_only_5 = m_item_first_only_5;
		if (!_parse(ref tbinnerm_item_first_only_5, i_Data, "item_first_only_5")) {
			return false;
		}
		m_item_first_only_5 = tbinnerm_item_first_only_5;
		// There are three dungeon triples, each made of a string id followed by min and max rank
		// ints. No ordering between min and max is enforced here.
		string tbinnerm_dungeon_id = m_dungeon_id;
		if (!_parse(ref tbinnerm_dungeon_id, i_Data, "dungeon_id", false)) {
			return false;
		}
		m_dungeon_id = tbinnerm_dungeon_id;
		int tbinnerm_min_rank = m_min_rank;
		if (!_parse(ref tbinnerm_min_rank, i_Data, "min_rank")) {
			return false;
		}
		m_min_rank = tbinnerm_min_rank;
		int tbinnerm_max_rank = m_max_rank;
		if (!_parse(ref tbinnerm_max_rank, i_Data, "max_rank")) {
			return false;
		}
		m_max_rank = tbinnerm_max_rank;
		string tbinnerm_dungeon_id_2 = m_dungeon_id_2;
		if (!_parse(ref tbinnerm_dungeon_id_2, i_Data, "dungeon_id_2", false)) {
			return false;
		}
		m_dungeon_id_2 = tbinnerm_dungeon_id_2;
		int tbinnerm_min_rank_2 = m_min_rank_2;
		if (!_parse(ref tbinnerm_min_rank_2, i_Data, "min_rank_2")) {
			return false;
		}
		m_min_rank_2 = tbinnerm_min_rank_2;
		int tbinnerm_max_rank_2 = m_max_rank_2;
		if (!_parse(ref tbinnerm_max_rank_2, i_Data, "max_rank_2")) {
			return false;
		}
		m_max_rank_2 = tbinnerm_max_rank_2;
		string tbinnerm_dungeon_id_3 = m_dungeon_id_3;
		if (!_parse(ref tbinnerm_dungeon_id_3, i_Data, "dungeon_id_3", false)) {
			return false;
		}
		m_dungeon_id_3 = tbinnerm_dungeon_id_3;
		int tbinnerm_min_rank_3 = m_min_rank_3;
		if (!_parse(ref tbinnerm_min_rank_3, i_Data, "min_rank_3")) {
			return false;
		}
		m_min_rank_3 = tbinnerm_min_rank_3;
		int tbinnerm_max_rank_3 = m_max_rank_3;
		if (!_parse(ref tbinnerm_max_rank_3, i_Data, "max_rank_3")) {
			return false;
		}
		m_max_rank_3 = tbinnerm_max_rank_3;
		// rate is seeded from its initializer of 100, which is the value _parse starts from for
		// this key.
		int tbinnerm_rate = m_rate;
		if (!_parse(ref tbinnerm_rate, i_Data, "rate")) {
			return false;
		}
		m_rate = tbinnerm_rate;
		// The next four keys are string ids read in sequence: encount_id, treasure_id,
		// deposit_treasure_id and then deposit_id.
		string tbinnerm_encount_id = m_encount_id;
		if (!_parse(ref tbinnerm_encount_id, i_Data, "encount_id", false)) {
			return false;
		}
		m_encount_id = tbinnerm_encount_id;
		string tbinnerm_treasure_id = m_treasure_id;
		if (!_parse(ref tbinnerm_treasure_id, i_Data, "treasure_id", false)) {
			return false;
		}
		m_treasure_id = tbinnerm_treasure_id;
		string tbinnerm_deposit_treasure_id = m_deposit_treasure_id;
		if (!_parse(ref tbinnerm_deposit_treasure_id, i_Data, "deposit_treasure_id", false)) {
			return false;
		}
		m_deposit_treasure_id = tbinnerm_deposit_treasure_id;
		string tbinnerm_deposit_id = m_deposit_id;
		if (!_parse(ref tbinnerm_deposit_id, i_Data, "deposit_id", false)) {
			return false;
		}
		m_deposit_id = tbinnerm_deposit_id;
		// regist_date is the last key. If it fails, every other field has already been overwritten
		// with the new data while this one keeps its old value.
		string tbinnerm_regist_date = m_regist_date;
		if (!_parse(ref tbinnerm_regist_date, i_Data, "regist_date", true)) {
			return false;
		}
		m_regist_date = tbinnerm_regist_date;
		// This point is reached only if all keys parsed. There is no step after the loop that
		// validates values against one another.
		return true;
	}
	
	/// <summary>
	/// Builds a one-line text form of the record. Field values are joined with commas, and a
	/// semicolon is added at the end. The fields appear in exactly the sequence initialize reads
	/// them, so anything that splits this line by position depends on that sequence.
	/// </summary>
	public string getCombinationData() {
		StringBuilder sb = new StringBuilder();
		// The line holds 71 values separated by 70 commas. Ints are written in decimal, and
		// strings are appended as they are, without quoting. StringBuilder.Append with a null
		// string appends nothing, so an unset string leaves an empty slot. For example, with
		// m_open_hr null and m_open_is_lock 0, that part reads "0,,", followed by the open_talk_id
		// value.
		return sb.Append(m_quest_id).Append(",").Append(m_name).Append(",").Append(m_type).Append(",").Append(m_week).Append(",").Append(m_is_tutorial).Append(",").Append(m_start_date).Append(",").Append(m_end_date).Append(",").Append(m_is_repeat).Append(",").Append(m_rank).Append(",").Append(m_open_is_lock).Append(",").Append(m_open_hr).Append(",").Append(m_open_talk_id).Append(",").Append(m_open_quest_id).Append(",").Append(m_open_wanted_id).Append(",").Append(m_open_sub_character_class).Append(",").Append(m_open_sub_character_level).Append(",").Append(m_open_sub_item_id).Append(",").Append(m_open_sub_item_num).Append(",").Append(m_receive_is_lock).Append(",").Append(m_receive_hr).Append(",").Append(m_receive_talk_id).Append(",").Append(m_receive_quest_id).Append(",").Append(m_receive_wanted_id).Append(",").Append(m_receive_sub_character_class).Append(",").Append(m_receive_sub_character_level).Append(",").Append(m_receive_sub_item_id).Append(",").Append(m_receive_sub_item_num).Append(",").Append(m_quest_close_id).Append(",").Append(m_num).Append(",").Append(m_val_1).Append(",").Append(m_val_2).Append(",").Append(m_description).Append(",").Append(m_receive_description_1).Append(",").Append(m_receive_description_2).Append(",").Append(m_progress_description).Append(",").Append(m_end_description).Append(",").Append(m_hr_exp).Append(",").Append(m_gold).Append(",").Append(m_item_id_1).Append(",").Append(m_item_num_1).Append(",").Append(m_item_id_2).Append(",").Append(m_item_num_2).Append(",").Append(m_item_id_3).Append(",").Append(m_item_num_3).Append(",").Append(m_item_id_4).Append(",").Append(m_item_num_4).Append(",").Append(m_item_id_5).Append(",").Append(m_item_num_5).Append(",").Append(m_title_id).Append(",").Append(m_hr_exp_first_only).Append(",").Append(m_gold_first_only).Append(",").Append(m_item_first_only_1).Append(",").Append(m_item_first_only_2).Append(",").Append(m_item_first_only_3).Append(",").Append(m_item_first_only_4).Append(",").Append(m_item_first_only_5).Append(",").Append(m_dungeon_id).Append(",").Append(m_min_rank).Append(",").Append(m_max_rank).Append(",").Append(m_dungeon_id_2).Append(",").Append(m_min_rank_2).Append(",").Append(m_max_rank_2).Append(",").Append(m_dungeon_id_3).Append(",").Append(m_min_rank_3).Append(",").Append(m_max_rank_3).Append(",").Append(m_rate).Append(",").Append(m_encount_id).Append(",").Append(m_treasure_id).Append(",").Append(m_deposit_treasure_id).Append(",").Append(m_deposit_id).Append(",").Append(m_regist_date).Append(";").ToString();
	}
	
	/// <summary>
	/// The first field group has no initializer. quest_id and name stay null until initialize
	/// assigns them, and unless parsing sets them, getCombinationData writes them as empty slots.
	/// </summary>
	private string m_quest_id;
	public string quest_id{get {return m_quest_id;}}
	
	private string m_name;
	public string name{get {return m_name;}}
	
	/// <summary>
	/// m_type starts from this literal instead of 0. Because initialize seeds its local from the
	/// field, this is the starting value handed to _parse for the type key.
	/// </summary>
	private int m_type = 1272015766;
	public int type{get {return m_type;}}
	
	private int m_week = 0;
	public int week{get {return m_week;}}
	
	private int m_is_tutorial = 0;
	public int is_tutorial{get {return m_is_tutorial;}}
	
	/// <summary>
	/// The start and end dates default to the strings "1000-1-1" and "9999-12-31". These are held
	/// as text only, not as date values.
	/// </summary>
	private string m_start_date = "1000-1-1";
	public string start_date{get {return m_start_date;}}
	
	private string m_end_date = "9999-12-31";
	public string end_date{get {return m_end_date;}}
	
	/// <summary>
	/// Like m_rank and m_hr_exp, m_is_repeat starts at -1 instead of 0, so a record that was never
	/// initialized shows -1 in these three slots.
	/// </summary>
	private int m_is_repeat = -1;
	public int is_repeat{get {return m_is_repeat;}}
	
	private int m_rank = -1;
	public int rank{get {return m_rank;}}
	
	private int m_open_is_lock = 0;
	public int open_is_lock{get {return m_open_is_lock;}}
	
	/// <summary>
	/// All open_ and receive_ string fields start as null, while their int siblings start at 0.
	/// </summary>
	private string m_open_hr;
	public string open_hr{get {return m_open_hr;}}
	
	private string m_open_talk_id;
	public string open_talk_id{get {return m_open_talk_id;}}
	
	private string m_open_quest_id;
	public string open_quest_id{get {return m_open_quest_id;}}
	
	private string m_open_wanted_id;
	public string open_wanted_id{get {return m_open_wanted_id;}}
	
	private int m_open_sub_character_class = 0;
	public int open_sub_character_class{get {return m_open_sub_character_class;}}
	
	private int m_open_sub_character_level = 0;
	public int open_sub_character_level{get {return m_open_sub_character_level;}}
	
	private string m_open_sub_item_id;
	public string open_sub_item_id{get {return m_open_sub_item_id;}}
	
	private int m_open_sub_item_num = 0;
	public int open_sub_item_num{get {return m_open_sub_item_num;}}
	
	/// <summary>
	/// The receive lock flag defaults to 0, the same as open_is_lock above.
	/// </summary>
	private int m_receive_is_lock = 0;
	public int receive_is_lock{get {return m_receive_is_lock;}}
	
	private string m_receive_hr;
	public string receive_hr{get {return m_receive_hr;}}
	
	private string m_receive_talk_id;
	public string receive_talk_id{get {return m_receive_talk_id;}}
	
	private string m_receive_quest_id;
	public string receive_quest_id{get {return m_receive_quest_id;}}
	
	private string m_receive_wanted_id;
	public string receive_wanted_id{get {return m_receive_wanted_id;}}
	
	private int m_receive_sub_character_class = 0;
	public int receive_sub_character_class{get {return m_receive_sub_character_class;}}
	
	private int m_receive_sub_character_level = 0;
	public int receive_sub_character_level{get {return m_receive_sub_character_level;}}
	
	private string m_receive_sub_item_id;
	public string receive_sub_item_id{get {return m_receive_sub_item_id;}}
	
	private int m_receive_sub_item_num = 0;
	public int receive_sub_item_num{get {return m_receive_sub_item_num;}}
	
	/// <summary>
	/// quest_close_id has no initializer, so before initialize runs it serializes as an empty slot
	/// like the other null strings.
	/// </summary>
	private string m_quest_close_id;
	public string quest_close_id{get {return m_quest_close_id;}}
	
	private int m_num = 0;
	public int num{get {return m_num;}}
	
	private string m_val_1;
	public string val_1{get {return m_val_1;}}
	
	private string m_val_2;
	public string val_2{get {return m_val_2;}}
	
	private string m_description;
	public string description{get {return m_description;}}
	
	private string m_receive_description_1;
	public string receive_description_1{get {return m_receive_description_1;}}
	
	private string m_receive_description_2;
	public string receive_description_2{get {return m_receive_description_2;}}
	
	private string m_progress_description;
	public string progress_description{get {return m_progress_description;}}
	
	private string m_end_description;
	public string end_description{get {return m_end_description;}}
	
	/// <summary>
	/// hr_exp defaults to -1 while gold defaults to 0, so the two reward amounts do not share a
	/// common unset value.
	/// </summary>
	private int m_hr_exp = -1;
	public int hr_exp{get {return m_hr_exp;}}
	
	private int m_gold = 0;
	public int gold{get {return m_gold;}}
	
	private string m_item_id_1;
	public string item_id_1{get {return m_item_id_1;}}
	
	/// <summary>
	/// Each item count defaults to 0, and its matching item id defaults to null.
	/// </summary>
	private int m_item_num_1 = 0;
	public int item_num_1{get {return m_item_num_1;}}
	
	private string m_item_id_2;
	public string item_id_2{get {return m_item_id_2;}}
	
	private int m_item_num_2 = 0;
	public int item_num_2{get {return m_item_num_2;}}
	
	private string m_item_id_3;
	public string item_id_3{get {return m_item_id_3;}}
	
	private int m_item_num_3 = 0;
	public int item_num_3{get {return m_item_num_3;}}
	
	private string m_item_id_4;
	public string item_id_4{get {return m_item_id_4;}}
	
	private int m_item_num_4 = 0;
	public int item_num_4{get {return m_item_num_4;}}
	
	private string m_item_id_5;
	public string item_id_5{get {return m_item_id_5;}}
	
	private int m_item_num_5 = 0;
	public int item_num_5{get {return m_item_num_5;}}
	
	private string m_title_id;
	public string title_id{get {return m_title_id;}}
	
	/// <summary>
	/// The first_only ints all default to 0.
	/// </summary>
	private int m_hr_exp_first_only = 0;
	public int hr_exp_first_only{get {return m_hr_exp_first_only;}}
	
	private int m_gold_first_only = 0;
	public int gold_first_only{get {return m_gold_first_only;}}
	
	private int m_item_first_only_1 = 0;
	public int item_first_only_1{get {return m_item_first_only_1;}}
	
	private int m_item_first_only_2 = 0;
	public int item_first_only_2{get {return m_item_first_only_2;}}
	
	private int m_item_first_only_3 = 0;
	public int item_first_only_3{get {return m_item_first_only_3;}}
	
	private int m_item_first_only_4 = 0;
	public int item_first_only_4{get {return m_item_first_only_4;}}
	
	private int m_item_first_only_5 = 0;
	public int item_first_only_5{get {return m_item_first_only_5;}}
	
	private string m_dungeon_id;
	public string dungeon_id{get {return m_dungeon_id;}}
	
	/// <summary>
	/// The min and max rank of each dungeon triple default to 0, and the dungeon ids default to
	/// null.
	/// </summary>
	private int m_min_rank = 0;
	public int min_rank{get {return m_min_rank;}}
	
	private int m_max_rank = 0;
	public int max_rank{get {return m_max_rank;}}
	
	private string m_dungeon_id_2;
	public string dungeon_id_2{get {return m_dungeon_id_2;}}
	
	private int m_min_rank_2 = 0;
	public int min_rank_2{get {return m_min_rank_2;}}
	
	private int m_max_rank_2 = 0;
	public int max_rank_2{get {return m_max_rank_2;}}
	
	private string m_dungeon_id_3;
	public string dungeon_id_3{get {return m_dungeon_id_3;}}
	
	private int m_min_rank_3 = 0;
	public int min_rank_3{get {return m_min_rank_3;}}
	
	private int m_max_rank_3 = 0;
	public int max_rank_3{get {return m_max_rank_3;}}
	
	/// <summary>
	/// rate is the only field initialized to 100.
	/// </summary>
	private int m_rate = 100;
	public int rate{get {return m_rate;}}
	
	private string m_encount_id;
	public string encount_id{get {return m_encount_id;}}
	
	private string m_treasure_id;
	public string treasure_id{get {return m_treasure_id;}}
	
	private string m_deposit_treasure_id;
	public string deposit_treasure_id{get {return m_deposit_treasure_id;}}
	
	private string m_deposit_id;
	public string deposit_id{get {return m_deposit_id;}}
	
	/// <summary>
	/// regist_date shares the "1000-1-1" default used by start_date and is the final value in the
	/// serialized line before the semicolon.
	/// </summary>
	private string m_regist_date = "1000-1-1";
	public string regist_date{get {return m_regist_date;}}
}
