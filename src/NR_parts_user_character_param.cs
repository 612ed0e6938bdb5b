/*
 * Holds one character's parameter record, read from a key/value dictionary, and passes attribute
 * resistances and bonuses through to a master row looked up from the user's character data.
 * initialize fills the private fields in a fixed key order. It stops at the first key that _parse
 * rejects, so fields before that key keep their parsed values and later ones keep their previous
 * values. init_master resolves lazily from user_character_id, so it should be read only after
 * initialize has succeeded. getCombinationData flattens the parsed fields into one delimited
 * record.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class NR_parts_user_character_param : NR_Base_parts
{
	/// <summary>
	/// Leaves every field at its default (zero), except m_state, which starts at 1 until initialize
	/// overwrites it.
	/// </summary>
	public NR_parts_user_character_param(){ }

	
	// マスタデータ
	private NR_parts_mst_init_character m_init_master;
	/// <summary>
	/// Looks up the user's character by user_character_id, then uses that character's gender and
	/// class to pick the init master row. The row is cached after the first non-null result and is
	/// not refreshed if initialize later loads a different user_character_id. A null result is not
	/// cached, so the lookup runs again on the next access.
	/// </summary>
	public NR_parts_mst_init_character init_master{
		get{
			if (m_init_master == null){
				NR_parts_user_character charaData = Global.param.user.GetUserCharacterData(user_character_id, true); 
				m_init_master = Global.param.master.GetMstInitCharacterDataByGenderAndClass(charaData.gender, charaData.character_class, true);
			}
			return m_init_master;
		}
	}
	/// <summary>
	/// Each of these read-only pass-throughs calls init_master, so the first one read triggers the
	/// master lookup.
	/// </summary>
	public int bonus_attr_1{ get { return init_master.bonus_attr_1; } }
	public int bonus_attr_val_1{ get { return init_master.bonus_attr_val_1; } }
	public int bonus_attr_2{ get { return init_master.bonus_attr_2; } }
	public int bonus_attr_val_2{ get { return init_master.bonus_attr_val_2; } }
	public int bonus_type{ get { return init_master.bonus_type; } }
	public int bonus_type_val{ get { return init_master.bonus_type_val; } }
	public int attr_normal{ get { return init_master.attr_normal; } }
	public int attr_fire{ get { return init_master.attr_fire; } }
	public int attr_cold{ get { return init_master.attr_cold; } }
	public int attr_electric{ get { return init_master.attr_electric; } }
	public int attr_lazer{ get { return init_master.attr_lazer; } }
	public int attr_sonic{ get { return init_master.attr_sonic; } }
	public int attr_air{ get { return init_master.attr_air; } }
	public int attr_water{ get { return init_master.attr_water; } }
	public int abnr_poison{ get { return init_master.abnr_poison; } }
	public int abnr_acid{ get { return init_master.abnr_acid; } }
	public int abnr_paralysis{ get { return init_master.abnr_paralysis; } }
	public int abnr_sleep{ get { return init_master.abnr_sleep; } }
	public int abnr_chaos{ get { return init_master.abnr_chaos; } }
	public int abnr_flame{ get { return init_master.abnr_flame; } }
	public int abnr_freeze{ get { return init_master.abnr_freeze; } }
	public int abnr_exclude{ get { return init_master.abnr_exclude; } }
	public int abnr_gas{ get { return init_master.abnr_gas; } }

	#region Variables

	private long m_user_character_param_id;
	public long user_character_param_id{ get { return m_user_character_param_id; } }

	private long m_user_id;
	public long user_id{ get { return m_user_id; } }

	private long m_helper_user_id;
	public long helper_user_id{ get { return m_helper_user_id; } }

	private long m_user_character_id;
	public long user_character_id{ get { return m_user_character_id; } }

	private int m_level;
	public int level{ get { return m_level; } }

	private int m_exp;
	public int exp{ get { return m_exp; } }

	private int m_skill_point;
	public int skill_point{ get { return m_skill_point; } }

	/// <summary>
	/// Defaults to 1 rather than 0, and keeps that value if initialize is never called or fails
	/// before reaching the "state" key.
	/// </summary>
	private int m_state = 1;
	public int state{ get { return m_state; } }

	private int m_lp;
	public int lp{ get { return m_lp; } }

	private int m_hp_max;
	public int hp_max{ get { return m_hp_max; } }

	private int m_perception;
	public int perception{ get { return m_perception; } }

	private int m_combat;
	public int combat{ get { return m_combat; } }

	private int m_operation;
	public int operation{ get { return m_operation; } }

	private int m_lucky;
	public int lucky{ get { return m_lucky; } }

	private int m_gloss;
	public int gloss{ get { return m_gloss; } }

	/// <summary>
	/// The sort_ values are separate keys taken as received. They are not derived here from the
	/// unprefixed stats above.
	/// </summary>
	private int m_sort_param_state;
	public int sort_param_state{ get { return m_sort_param_state; } }

	private int m_sort_hp_max;
	public int sort_hp_max{ get { return m_sort_hp_max; } }

	private int m_sort_hit;
	public int sort_hit{ get { return m_sort_hit; } }

	private int m_sort_offense;
	public int sort_offense{ get { return m_sort_offense; } }

	private int m_sort_avoidance;
	public int sort_avoidance{ get { return m_sort_avoidance; } }

	private int m_sort_defense;
	public int sort_defense{ get { return m_sort_defense; } }

	private int m_sort_speed;
	public int sort_speed{ get { return m_sort_speed; } }

	private int m_sort_perception;
	public int sort_perception{ get { return m_sort_perception; } }

	private int m_sort_combat;
	public int sort_combat{ get { return m_sort_combat; } }

	private int m_sort_operation;
	public int sort_operation{ get { return m_sort_operation; } }

	private int m_sort_lucky;
	public int sort_lucky{ get { return m_sort_lucky; } }

	#endregion

	#region Public Method

    /// <summary>
    /// Returns false for a null dictionary or on the first failed key, without undoing fields
    /// already written. Each key name must match the dictionary entry exactly.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
		if (i_Data == null){ return false; }
		if (!_parse(ref m_user_character_param_id, i_Data, "user_character_param_id")) { return false; }
		if (!_parse(ref m_user_id, i_Data, "user_id")) { return false; }
		if (!_parse(ref m_helper_user_id, i_Data, "helper_user_id")) { return false; }
		if (!_parse(ref m_user_character_id, i_Data, "user_character_id")) { return false; }
		if (!_parse(ref m_level, i_Data, "level")) { return false; }
		if (!_parse(ref m_exp, i_Data, "exp")) { return false; }
		if (!_parse(ref m_skill_point, i_Data, "skill_point")) { return false; }
		// This overwrites the default of 1 only when the "state" key parses; if an earlier key
		// fails, the default stays.
		if (!_parse(ref m_state, i_Data, "state")) { return false; }
		if (!_parse(ref m_lp, i_Data, "lp")) { return false; }
		if (!_parse(ref m_hp_max, i_Data, "hp_max")) { return false; }
		if (!_parse(ref m_perception, i_Data, "perception")) { return false; }
		if (!_parse(ref m_combat, i_Data, "combat")) { return false; }
		if (!_parse(ref m_operation, i_Data, "operation")) { return false; }
		if (!_parse(ref m_lucky, i_Data, "lucky")) { return false; }
		if (!_parse(ref m_gloss, i_Data, "gloss")) { return false; }
		if (!_parse(ref m_sort_param_state, i_Data, "sort_param_state")) { return false; }
		if (!_parse(ref m_sort_hp_max, i_Data, "sort_hp_max")) { return false; }
		if (!_parse(ref m_sort_hit, i_Data, "sort_hit")) { return false; }
		if (!_parse(ref m_sort_offense, i_Data, "sort_offense")) { return false; }
		if (!_parse(ref m_sort_avoidance, i_Data, "sort_avoidance")) { return false; }
		if (!_parse(ref m_sort_defense, i_Data, "sort_defense")) { return false; }
		if (!_parse(ref m_sort_speed, i_Data, "sort_speed")) { return false; }
		if (!_parse(ref m_sort_perception, i_Data, "sort_perception")) { return false; }
		if (!_parse(ref m_sort_combat, i_Data, "sort_combat")) { return false; }
		if (!_parse(ref m_sort_operation, i_Data, "sort_operation")) { return false; }
		if (!_parse(ref m_sort_lucky, i_Data, "sort_lucky")) { return false; }
        return true;
    }

	// ソート用に独自のデータ結合する
	public string getCombinationData ()
	{
		// The fields are joined by commas in the same order initialize reads them, and the record
		// ends with a semicolon so several records can be appended one after another. For example,
		// param id 10, user 20, helper 0 and character 5 give a string that starts "10,20,0,5,"
		// and ends with sort_lucky followed by ";".
		return (new System.Text.StringBuilder ()).Append (
			m_user_character_param_id + "," +
			m_user_id + "," +
			m_helper_user_id + "," +
			m_user_character_id + "," +
			m_level + "," +
			m_exp + "," +
			m_skill_point + "," +
			m_state + "," +
			m_lp + "," +
			m_hp_max + "," +
			m_perception + "," +
			m_combat + "," +
			m_operation + "," +
			m_lucky + "," +
			m_gloss + "," +
			m_sort_param_state + "," +
			m_sort_hp_max + "," +
			m_sort_hit + "," + 
			m_sort_offense + "," + 
			m_sort_avoidance + "," + 
			m_sort_defense + "," + 
			m_sort_speed + "," + 
			m_sort_perception + "," + 
			m_sort_combat + "," + 
			m_sort_operation + "," + 
			m_sort_lucky + ";"
		).ToString ();
	}

	#endregion 
}
