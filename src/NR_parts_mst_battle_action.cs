/*
 * Holds one battle action master record. initialize pulls each field from a key/value dictionary
 * through the base class's _parse, and the public read-only properties hand the values back to
 * callers. Each field lives only in a transformed backing field: text is kept as Base64 of its
 * UTF-8 bytes, integers are bitwise-complemented and some are also XORed with a per-field
 * constant, and every read reverses the transform. GetActionCount turns the action_count text into
 * a concrete count, possibly a random one. getCombinationData flattens all eighteen fields back
 * into one comma-separated record ending in a semicolon.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_battle_action : NR_Base_parts
{
	public NR_parts_mst_battle_action()
	{
	}

	/// <summary>
	/// Reads action_count as "n" or "min,max". A single value is returned as-is. With two or more
	/// values, only the first two are used and passed to Unity's integer Random.Range, whose upper
	/// bound is exclusive. So "2,5" yields 2, 3 or 4, and "2,5,9" behaves the same.
	/// </summary>
	public int GetActionCount()
	{
		var c = m_action_count.Split(',');
		if(c.Length <= 0)return 1;
		if(c.Length <= 1)return int.Parse(c[0]);
		return Random.Range(int.Parse(c[0]), int.Parse(c[1]));
	}

	
	public string reaction_message { get { return m_reaction_message; } }

	private string m_reaction_message;
	
	public string fail_message { get { return m_fail_message; } }
		
	/// <summary>
	/// Default failure text. It carries a [name] token and, unlike the record fields below, is kept
	/// as plain text.
	/// </summary>
	private string m_fail_message = "[name]の行動は失敗した！";

	/// <summary>
	/// Inverse of encodeText: turns Base64 text back into a UTF-8 string. Null stays null, so an
	/// absent value survives the round trip.
	/// </summary>
	private static string decodeText(string i_Stored)
	{
		return i_Stored != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(i_Stored)) : null;
	}

	/// <summary>
	/// Encodes a string as Base64 of its UTF-8 bytes, e.g. "ab" becomes "YWI=". Null is passed
	/// through as null.
	/// </summary>
	private static string encodeText(string i_Value)
	{
		return i_Value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
	}

	/// <summary>
	/// Each field follows the same layering. A *_stored backing field holds the transformed value,
	/// and a private *_plain property applies the transform on every get and set. An m_* property
	/// forwards to *_plain for code such as GetActionCount, and a public getter exposes the decoded
	/// value read-only.
	/// </summary>
	private string battle_action_id_stored;
	private string battle_action_id_plain {
		get { return decodeText(battle_action_id_stored); }
		set { battle_action_id_stored = encodeText(value); }
	}
	private string m_battle_action_id {
		get { return battle_action_id_plain; }
		set { battle_action_id_plain = value; }
	}
	public string battle_action_id { get { return battle_action_id_plain; } }

	private string name_stored;
	private string name_plain {
		get { return decodeText(name_stored); }
		set { name_stored = encodeText(value); }
	}
	private string m_name {
		get { return name_plain; }
		set { name_plain = value; }
	}
	public string name { get { return name_plain; } }

	/// <summary>
	/// Integers are kept as their bitwise complement: writing 5 stores -6, and reading applies ~
	/// again to return 5. On a new instance the stored 0 reads back as -1 until initialize assigns
	/// a value.
	/// </summary>
	private int battle_action_type_stored;
	private int battle_action_type_plain {
		get { return ~battle_action_type_stored; }
		set { battle_action_type_stored = ~value; }
	}
	private int m_battle_action_type {
		get { return battle_action_type_plain; }
		set { battle_action_type_plain = value; }
	}
	public int battle_action_type { get { return battle_action_type_plain; } }

	/// <summary>
	/// Stored as the XOR constant combined with the complement. Reading computes ~(K ^ (K ^ ~v)),
	/// where the constants cancel and the double complement leaves v. The constant differs per
	/// field, so it must be identical in the get and the set of the same field.
	/// </summary>
	private int attribute_type_stored;
	private int attribute_type_plain {
		get { return ~(453321829 ^ attribute_type_stored); }
		set { attribute_type_stored = 453321829 ^ ~value; }
	}
	private int m_attribute_type {
		get { return attribute_type_plain; }
		set { attribute_type_plain = value; }
	}
	public int attribute_type { get { return attribute_type_plain; } }

	private string battle_abnormal_id_stored;
	private string battle_abnormal_id_plain {
		get { return decodeText(battle_abnormal_id_stored); }
		set { battle_abnormal_id_stored = encodeText(value); }
	}
	private string m_battle_abnormal_id {
		get { return battle_abnormal_id_plain; }
		set { battle_abnormal_id_plain = value; }
	}
	public string battle_abnormal_id { get { return battle_abnormal_id_plain; } }

	private int target_type_1_stored;
	private int target_type_1_plain {
		get { return ~(692538372 ^ target_type_1_stored); }
		set { target_type_1_stored = 692538372 ^ ~value; }
	}
	private int m_target_type_1 {
		get { return target_type_1_plain; }
		set { target_type_1_plain = value; }
	}
	public int target_type_1 { get { return target_type_1_plain; } }

	private int target_type_2_stored;
	private int target_type_2_plain {
		get { return ~(-1310405686 ^ target_type_2_stored); }
		set { target_type_2_stored = -1310405686 ^ ~value; }
	}
	private int m_target_type_2 {
		get { return target_type_2_plain; }
		set { target_type_2_plain = value; }
	}
	public int target_type_2 { get { return target_type_2_plain; } }

	private int target_type_3_stored;
	private int target_type_3_plain {
		get { return ~(1074205660 ^ target_type_3_stored); }
		set { target_type_3_stored = 1074205660 ^ ~value; }
	}
	private int m_target_type_3 {
		get { return target_type_3_plain; }
		set { target_type_3_plain = value; }
	}
	public int target_type_3 { get { return target_type_3_plain; } }

	/// <summary>
	/// Text such as "3" or "1,3" that GetActionCount parses. Keeping it as a string lets the record
	/// express either a fixed count or a range.
	/// </summary>
	private string action_count_stored;
	private string action_count_plain {
		get { return decodeText(action_count_stored); }
		set { action_count_stored = encodeText(value); }
	}
	private string m_action_count {
		get { return action_count_plain; }
		set { action_count_plain = value; }
	}
	public string action_count { get { return action_count_plain; } }

	/// <summary>
	/// XOR only, without the complement: K ^ (K ^ v) gives v back.
	/// </summary>
	private int special_hit_probability_stored;
	private int special_hit_probability_plain {
		get { return 340987508 ^ special_hit_probability_stored; }
		set { special_hit_probability_stored = 340987508 ^ value; }
	}
	private int m_special_hit_probability {
		get { return special_hit_probability_plain; }
		set { special_hit_probability_plain = value; }
	}
	public int special_hit_probability { get { return special_hit_probability_plain; } }

	private int success_probability_stored;
	private int success_probability_plain {
		get { return ~success_probability_stored; }
		set { success_probability_stored = ~value; }
	}
	private int m_success_probability {
		get { return success_probability_plain; }
		set { success_probability_plain = value; }
	}
	public int success_probability { get { return success_probability_plain; } }

	private int effective_value_stored;
	private int effective_value_plain {
		get { return ~effective_value_stored; }
		set { effective_value_stored = ~value; }
	}
	private int m_effective_value {
		get { return effective_value_plain; }
		set { effective_value_plain = value; }
	}
	public int effective_value { get { return effective_value_plain; } }

	private int limit_count_stored;
	private int limit_count_plain {
		get { return ~limit_count_stored; }
		set { limit_count_stored = ~value; }
	}
	private int m_limit_count {
		get { return limit_count_plain; }
		set { limit_count_plain = value; }
	}
	public int limit_count { get { return limit_count_plain; } }

	private string comment_stored;
	private string comment_plain {
		get { return decodeText(comment_stored); }
		set { comment_stored = encodeText(value); }
	}
	private string m_comment {
		get { return comment_plain; }
		set { comment_plain = value; }
	}
	public string comment { get { return comment_plain; } }

	private string description_stored;
	private string description_plain {
		get { return decodeText(description_stored); }
		set { description_stored = encodeText(value); }
	}
	private string m_description {
		get { return description_plain; }
		set { description_plain = value; }
	}
	public string description { get { return description_plain; } }

	private string fail_description_stored;
	private string fail_description_plain {
		get { return decodeText(fail_description_stored); }
		set { fail_description_stored = encodeText(value); }
	}
	private string m_fail_description {
		get { return fail_description_plain; }
		set { fail_description_plain = value; }
	}
	public string fail_description { get { return fail_description_plain; } }

	private string attack_effect_stored;
	private string attack_effect_plain {
		get { return decodeText(attack_effect_stored); }
		set { attack_effect_stored = encodeText(value); }
	}
	private string m_attack_effect {
		get { return attack_effect_plain; }
		set { attack_effect_plain = value; }
	}
	public string attack_effect { get { return attack_effect_plain; } }

	private string hit_effect_stored;
	private string hit_effect_plain {
		get { return decodeText(hit_effect_stored); }
		set { hit_effect_stored = encodeText(value); }
	}
	private string m_hit_effect {
		get { return hit_effect_plain; }
		set { hit_effect_plain = value; }
	}
	public string hit_effect { get { return hit_effect_plain; } }

    /// <summary>
    /// Fills every field from i_Data in the same order getCombinationData writes them. Each field's
    /// decoded value is copied into a local, passed by ref to the base class's _parse, and then
    /// written back through the setter so it is re-encoded. A property cannot be passed by ref
    /// directly, hence the local. The first failing field returns false at once, leaving earlier
    /// fields already updated and later ones unchanged.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary fails before any field is touched.
		if(i_Data == null)return false;
				
		var m_battle_action_id = battle_action_id_plain;
		if(!_parse(ref m_battle_action_id, i_Data, "battle_action_id", true))return false;
		battle_action_id_plain = m_battle_action_id;
		
		var m_name = name_plain;
		if(!_parse(ref m_name, i_Data, "name", true))return false;
		name_plain = m_name;
		
		var m_battle_action_type = battle_action_type_plain;
		// Integer fields call the _parse overload without the trailing flag that the string fields
		// pass.
		if(!_parse(ref m_battle_action_type, i_Data, "battle_action_type"))return false;
		battle_action_type_plain = m_battle_action_type;
		
		var m_attribute_type = attribute_type_plain;
		if(!_parse(ref m_attribute_type, i_Data, "attribute_type"))return false;
		attribute_type_plain = m_attribute_type;
		
		var m_battle_abnormal_id = battle_abnormal_id_plain;
		if(!_parse(ref m_battle_abnormal_id, i_Data, "battle_abnormal_id", false))return false;
		battle_abnormal_id_plain = m_battle_abnormal_id;
		
		var m_target_type_1 = target_type_1_plain;
		if(!_parse(ref m_target_type_1, i_Data, "target_type_1"))return false;
		target_type_1_plain = m_target_type_1;
		
		var m_target_type_2 = target_type_2_plain;
		if(!_parse(ref m_target_type_2, i_Data, "target_type_2"))return false;
		target_type_2_plain = m_target_type_2;
		
		var m_target_type_3 = target_type_3_plain;
		if(!_parse(ref m_target_type_3, i_Data, "target_type_3"))return false;
		target_type_3_plain = m_target_type_3;
		
		var m_action_count = action_count_plain;
		if(!_parse(ref m_action_count, i_Data, "action_count", true))return false;
		action_count_plain = m_action_count;
		
		var m_special_hit_probability = special_hit_probability_plain;
		if(!_parse(ref m_special_hit_probability, i_Data, "special_hit_probability"))return false;
		special_hit_probability_plain = m_special_hit_probability;
		
		var m_success_probability = success_probability_plain;
		if(!_parse(ref m_success_probability, i_Data, "success_probability"))return false;
		success_probability_plain = m_success_probability;
		
		var m_effective_value = effective_value_plain;
		if(!_parse(ref m_effective_value, i_Data, "effective_value"))return false;
		effective_value_plain = m_effective_value;
		
		var m_limit_count = limit_count_plain;
		if(!_parse(ref m_limit_count, i_Data, "limit_count"))return false;
		limit_count_plain = m_limit_count;
		
		var m_comment = comment_plain;
		if(!_parse(ref m_comment, i_Data, "comment", true))return false;
		comment_plain = m_comment;
		
		var m_description = description_plain;
		if(!_parse(ref m_description, i_Data, "description", true))return false;
		description_plain = m_description;
		
		var m_fail_description = fail_description_plain;
		if(!_parse(ref m_fail_description, i_Data, "fail_description", false))return false;
		fail_description_plain = m_fail_description;
		
		var m_attack_effect = attack_effect_plain;
		if(!_parse(ref m_attack_effect, i_Data, "attack_effect", false))return false;
		attack_effect_plain = m_attack_effect;
		
		var m_hit_effect = hit_effect_plain;
		if(!_parse(ref m_hit_effect, i_Data, "hit_effect", false))return false;
		hit_effect_plain = m_hit_effect;
		
		// Reached only when all eighteen fields parsed.
		return true;
	}

	/// <summary>
	/// Serialises the decoded values in the field order used by initialize, comma-separated and
	/// terminated by ';'. String concatenation turns a null text field into an empty slot, so a
	/// null battle_abnormal_id produces two adjacent commas.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		return s.Append(
			battle_action_id_plain + ","
			+ name_plain + ","
			+ battle_action_type_plain + ","
			+ attribute_type_plain + ","
			+ battle_abnormal_id_plain + ","
			+ target_type_1_plain + ","
			+ target_type_2_plain + ","
			+ target_type_3_plain + ","
			+ action_count_plain + ","
			+ special_hit_probability_plain + ","
			+ success_probability_plain + ","
			+ effective_value_plain + ","
			+ limit_count_plain + ","
			+ comment_plain + ","
			+ description_plain + ","
			+ fail_description_plain + ","
			+ attack_effect_plain + ","
			+ hit_effect_plain
			+ ";"
		).ToString();
	}
}
