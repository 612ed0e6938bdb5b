/*
 * Loads one record of six integer and ten string values from a key/value dictionary, and keeps
 * each value only in a transformed private field. Integers are stored XORed with a constant,
 * bit-inverted, or both, and strings are stored as Base64 of their UTF-8 bytes. Three properties
 * sit over each field: a val_ accessor that applies or reverses the transform, an m_ wrapper that
 * forwards to it, and a public read-only getter. initialize fills the fields in a fixed order
 * through the inherited _parse. getCombinationData reads them back in that same order as one
 * comma-separated line ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class NR_parts_mst_item_param_range : NR_Base_parts
{
	/// <summary>
	/// Integer fields left at the default 0 do not read back as 0, because the read transform still
	/// applies its mask; for example, enc_item_param_range_id = 0 reads as ~(-2076706668 ^ 0) =
	/// 2076706667.
	/// </summary>
	private int enc_item_param_range_id;
	private int enc_table_type;
	private int enc_item_rarity;
	/// <summary>
	/// String fields hold either Base64 text of the UTF-8 bytes or null, and null stays null in
	/// both directions.
	/// </summary>
	private string enc_hit;
	private string enc_offense;
	private string enc_avoidance;
	private string enc_defense;
	private string enc_speed;
	private string enc_hp;
	private string enc_sp;
	private string enc_bonus_attr_val_1;
	private string enc_bonus_attr_val_2;
	private string enc_bonus_type_val;
	/// <summary>
	/// This starts as the bitwise complement of the mask in val_item_type, so before initialize
	/// runs the value reads as ~(-2019409801 ^ 2019409800) = ~(-1) = 0.
	/// </summary>
	private int enc_item_type = 2019409800;
	/// <summary>
	/// Because ~(-1) = 0, both item_kind and num (next line) read as 0 until they are set.
	/// </summary>
	private int enc_item_kind = -1;
	private int enc_num = -1;
	
	public NR_parts_mst_item_param_range()
	{
		
	}
	
	/// <summary>
	/// The setter stores mask ^ ~value and the getter reverses it with ~(mask ^ enc). For value 5
	/// the stored field is -2076706668 ^ -6, and reading it gives ~(-6) = 5.
	/// </summary>
	private int val_item_param_range_id { get { return ~(-2076706668 ^ enc_item_param_range_id); } set { enc_item_param_range_id = -2076706668 ^ ~value; } }
	/// <summary>
	/// This forwards to val_ with no extra logic, as does every other m_ property in the class.
	/// </summary>
	private	int m_item_param_range_id { get { return val_item_param_range_id; } set { val_item_param_range_id = value; } }
	/// <summary>
	/// The public getter has no setter, so only code inside the class, such as initialize, can
	/// change the value.
	/// </summary>
	public int item_param_range_id { get { return val_item_param_range_id; } }
	
	private int val_table_type { get { return ~(1625720338 ^ enc_table_type); } set { enc_table_type = 1625720338 ^ ~value; } }
	private	int m_table_type { get { return val_table_type; } set { val_table_type = value; } }
	public int table_type { get { return val_table_type; } }
	
	private int val_item_type { get { return ~(-2019409801 ^ enc_item_type); } set { enc_item_type = -2019409801 ^ ~value; } }
	private	int m_item_type { get { return val_item_type; } set { val_item_type = value; } }
	public int item_type { get { return val_item_type; } }
	
	/// <summary>
	/// This is pure bit inversion with no mask (enc = ~value), so a stored -1 reads as 0.
	/// </summary>
	private int val_item_kind { get { return ~enc_item_kind; } set { enc_item_kind = ~value; } }
	private	int m_item_kind { get { return val_item_kind; } set { val_item_kind = value; } }
	public int item_kind { get { return val_item_kind; } }
	
	/// <summary>
	/// This is plain XOR with no inversion, so a stored 0 reads as 437639067 rather than 0.
	/// </summary>
	private int val_item_rarity { get { return 437639067 ^ enc_item_rarity; } set { enc_item_rarity = 437639067 ^ value; } }
	private	int m_item_rarity { get { return val_item_rarity; } set { val_item_rarity = value; } }
	public int item_rarity { get { return val_item_rarity; } }
	
	private int val_num { get { return ~enc_num; } set { enc_num = ~value; } }
	private	int m_num { get { return val_num; } set { val_num = value; } }
	public int num { get { return val_num; } }
	
	/// <summary>
	/// Every read runs Convert.FromBase64String and builds a new string. If enc_hit were not valid
	/// Base64, the getter would throw FormatException.
	/// </summary>
	string val_hit { get { return enc_hit != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_hit)) : null; } set { enc_hit = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_hit { get { return val_hit; } set { val_hit = value; } }
	public string hit { get { return val_hit; } }
	
	string val_offense { get { return enc_offense != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_offense)) : null; } set { enc_offense = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_offense { get { return val_offense; } set { val_offense = value; } }
	public string offense { get { return val_offense; } }
	
	string val_avoidance { get { return enc_avoidance != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_avoidance)) : null; } set { enc_avoidance = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_avoidance { get { return val_avoidance; } set { val_avoidance = value; } }
	public string avoidance { get { return val_avoidance; } }
	
	string val_defense { get { return enc_defense != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_defense)) : null; } set { enc_defense = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_defense { get { return val_defense; } set { val_defense = value; } }
	public string defense { get { return val_defense; } }
	
	string val_speed { get { return enc_speed != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_speed)) : null; } set { enc_speed = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_speed { get { return val_speed; } set { val_speed = value; } }
	public string speed { get { return val_speed; } }
	
	string val_hp { get { return enc_hp != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_hp)) : null; } set { enc_hp = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_hp { get { return val_hp; } set { val_hp = value; } }
	public string hp { get { return val_hp; } }
	
	string val_sp { get { return enc_sp != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_sp)) : null; } set { enc_sp = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_sp { get { return val_sp; } set { val_sp = value; } }
	public string sp { get { return val_sp; } }
	
	string val_bonus_attr_val_1 { get { return enc_bonus_attr_val_1 != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_bonus_attr_val_1)) : null; } set { enc_bonus_attr_val_1 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_bonus_attr_val_1 { get { return val_bonus_attr_val_1; } set { val_bonus_attr_val_1 = value; } }
	public string bonus_attr_val_1 { get { return val_bonus_attr_val_1; } }
	
	string val_bonus_attr_val_2 { get { return enc_bonus_attr_val_2 != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_bonus_attr_val_2)) : null; } set { enc_bonus_attr_val_2 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_bonus_attr_val_2 { get { return val_bonus_attr_val_2; } set { val_bonus_attr_val_2 = value; } }
	public string bonus_attr_val_2 { get { return val_bonus_attr_val_2; } }
	
	string val_bonus_type_val { get { return enc_bonus_type_val != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_bonus_type_val)) : null; } set { enc_bonus_type_val = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_bonus_type_val { get { return val_bonus_type_val; } set { val_bonus_type_val = value; } }
	public string bonus_type_val { get { return val_bonus_type_val; } }
	
	/// <summary>
	/// Returns false at once for a null dictionary, or at the first field whose _parse fails.
	/// Fields assigned before that point keep their new values, so a false result can leave the
	/// object partly updated.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if(i_Data == null)
			return false;
		// Each value is read from its transformed field into a local and passed by ref to _parse.
		// It is written back through the val_ setter only when _parse returns true, and whatever
		// _parse leaves in the local is what gets stored.
		int a = val_item_param_range_id;
		if(!_parse(ref a, i_Data, "item_param_range_id"))
			return false;
		val_item_param_range_id = a;
		int b = val_table_type;
		if(!_parse(ref b, i_Data, "table_type"))
			return false;
		val_table_type = b;
		int c = val_item_type;
		if(!_parse(ref c, i_Data, "item_type"))
			return false;
		val_item_type = c;
		int d = val_item_kind;
		if(!_parse(ref d, i_Data, "item_kind"))
			return false;
		val_item_kind = d;
		int e = val_item_rarity;
		if(!_parse(ref e, i_Data, "item_rarity"))
			return false;
		val_item_rarity = e;
		int f = val_num;
		if(!_parse(ref f, i_Data, "num"))
			return false;
		val_num = f;
		// Every string key in this class passes false as the extra _parse argument, while the
		// integer keys pass no such argument.
		string g = val_hit;
		if(!_parse(ref g, i_Data, "hit", false))
			return false;
		val_hit = g;
		string h = val_offense;
		if(!_parse(ref h, i_Data, "offense", false))
			return false;
		val_offense = h;
		string i = val_avoidance;
		if(!_parse(ref i, i_Data, "avoidance", false))
			return false;
		val_avoidance = i;
		string j = val_defense;
		if(!_parse(ref j, i_Data, "defense", false))
			return false;
		val_defense = j;
		string k = val_speed;
		if(!_parse(ref k, i_Data, "speed", false))
			return false;
		val_speed = k;
		string l = val_hp;
		if(!_parse(ref l, i_Data, "hp", false))
			return false;
		val_hp = l;
		string m = val_sp;
		if(!_parse(ref m, i_Data, "sp", false))
			return false;
		val_sp = m;
		string n = val_bonus_attr_val_1;
		if(!_parse(ref n, i_Data, "bonus_attr_val_1", false))
			return false;
		val_bonus_attr_val_1 = n;
		string o = val_bonus_attr_val_2;
		if(!_parse(ref o, i_Data, "bonus_attr_val_2", false))
			return false;
		val_bonus_attr_val_2 = o;
		string p = val_bonus_type_val;
		if(!_parse(ref p, i_Data, "bonus_type_val", false))
			return false;
		val_bonus_type_val = p;
		return true;
	}
	
	/// <summary>
	/// Appends the sixteen decoded values in the order initialize reads them, separated by commas
	/// and ending with ';'. A null string adds nothing, which leaves two adjacent commas, for
	/// example 1,2,0,0,3,1,,5,...
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		return sb.Append(val_item_param_range_id).Append(",").Append(val_table_type).Append(",").Append(val_item_type).Append(",").Append(val_item_kind).Append(",").Append(val_item_rarity).Append(",").Append(val_num).Append(",").Append(val_hit).Append(",").Append(val_offense).Append(",").Append(val_avoidance).Append(",").Append(val_defense).Append(",").Append(val_speed).Append(",").Append(val_hp).Append(",").Append(val_sp).Append(",").Append(val_bonus_attr_val_1).Append(",").Append(val_bonus_attr_val_2).Append(",").Append(val_bonus_type_val).Append(";").ToString();
	}
}
