/*
 * Holds one encounter row of master data: each column sits in a private backing field in encoded
 * form, is filled by initialize from a key/value dictionary, and is read back decoded through a
 * public read-only property. Strings are kept as Base64 of their UTF-8 bytes and integers as
 * XOR-masked values, so every read decodes again. getCombinationData flattens the decoded values
 * into one comma-separated record ending in a semicolon.
 */
using System.Collections.Generic;

//------------------------------------------------------------------------
// mst_map_encount 出現情報
//------------------------------------------------------------------------
[System.Serializable]
public class NR_parts_mst_map_encount : NR_Base_parts
{
	public NR_parts_mst_map_encount() {}

	/// <summary>
	/// Produces Base64 of the UTF-8 bytes; null passes through as null, so an unset column still
	/// reads back as null.
	/// </summary>
	private static string encodeString(string i_Value)
	{
		return i_Value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
	}

	/// <summary>
	/// Inverse of encodeString; FromBase64String throws if the stored text is not valid Base64.
	/// </summary>
	private static string decodeString(string i_Value)
	{
		return i_Value != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(i_Value)) : null;
	}

	///////////////////////////////////////////////////////////////////////////
	// 出現情報ID
	private string m_map_encount_id_value;
	private string m_map_encount_id { get { return decodeString(m_map_encount_id_value); } set { m_map_encount_id_value = encodeString(value); } }
	public string map_encount_id { get { return m_map_encount_id; } }

	///////////////////////////////////////////////////////////////////////////
	// マップID
	private string m_map_id_value;
	private string m_map_id { get { return decodeString(m_map_id_value); } set { m_map_id_value = encodeString(value); } }
	public string map_id { get { return m_map_id; } }
	public string area_id { get { return m_area_id; } }
	///////////////////////////////////////////////////////////////////////////
	// エリアID
	private string m_area_id_value;
	private string m_area_id { get { return decodeString(m_area_id_value); } set { m_area_id_value = encodeString(value); } }
	///////////////////////////////////////////////////////////////////////////
	// 出現率
	private int m_encount_rate_value = -1026135850;
	/// <summary>
	/// Stored as K ^ ~v and read as ~(K ^ stored): the two XORs with the same K cancel, leaving
	/// ~~v, which is v for any int, negatives included.
	/// </summary>
	private int m_encount_rate { get { return ~(1026135849 ^ m_encount_rate_value); } set { m_encount_rate_value = 1026135849 ^ ~value; } }
	public int encount_rate { get { return m_encount_rate; } }

	private string m_encount_id_list_value;
	private string m_encount_id_list { get { return decodeString(m_encount_id_list_value); } set { m_encount_id_list_value = encodeString(value); } }
	public string encount_id_list { get { return m_encount_id_list; } }
	
	///////////////////////////////////////////////////////////////////////////
	// 最低レベル
	private int m_enemy_lv_min_value = -591393920;
	/// <summary>
	/// Plain XOR with one key and no complement, so v ^ K ^ K gives v. The field starts equal to
	/// its key, so enemy_lv_min reads K ^ K, which is 0, before initialize runs.
	/// </summary>
	private int m_enemy_lv_min { get { return -591393920 ^ m_enemy_lv_min_value; } set { m_enemy_lv_min_value = -591393920 ^ value; } }
	public int enemy_lv_min { get { return m_enemy_lv_min; } }
	///////////////////////////////////////////////////////////////////////////
	// 最高レベル
	private int m_enemy_lv_max_value = 1633338297;
	private int m_enemy_lv_max { get { return ~(-1633338298 ^ m_enemy_lv_max_value); } set { m_enemy_lv_max_value = -1633338298 ^ ~value; } }
	public int enemy_lv_max { get { return m_enemy_lv_max; } }

	///////////////////////////////////////////////////////////////////////////
	// 階層ID
	private string m_room_id_value;
	private string m_room_id { get { return decodeString(m_room_id_value); } set { m_room_id_value = encodeString(value); } }
	public string room_id { get { return m_room_id; } }

	///////////////////////////////////////////////////////////////////////////
	// 初期化
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}

		// 出現情報ID
		string l_map_encount_id = m_map_encount_id;
		// Each column is copied into a local, updated by _parse through ref, then written back
		// through the encoding setter, because a property cannot be passed by ref. A false result
		// returns at once, so columns before it keep their new values and later ones keep their
		// old ones.
		if (!_parse(ref l_map_encount_id, i_Data, "map_encount_id")) { return false; }
		m_map_encount_id = l_map_encount_id;

		// マップID
		string l_map_id = m_map_id;
		if (!_parse(ref l_map_id, i_Data, "map_id")) { return false; }
		m_map_id = l_map_id;
		// エリアID
		string l_area_id = m_area_id;
		if (!_parse(ref l_area_id, i_Data, "area_id")) { return false; }
		m_area_id = l_area_id;
		// 出現率
		int l_encount_rate = m_encount_rate;
		if (!_parse(ref l_encount_rate, i_Data, "encount_rate")) { return false; }
		m_encount_rate = l_encount_rate;
		
		string l_encount_id_list = m_encount_id_list;
		if (!_parse(ref l_encount_id_list, i_Data, "encount_id_list")) { return false; }
		m_encount_id_list = l_encount_id_list;
		
		// 最低レベル
		int l_enemy_lv_min = m_enemy_lv_min;
		if (!_parse(ref l_enemy_lv_min, i_Data, "enemy_lv_min")) { return false; }
		m_enemy_lv_min = l_enemy_lv_min;

		// 最高レベル
		int l_enemy_lv_max = m_enemy_lv_max;
		if (!_parse(ref l_enemy_lv_max, i_Data, "enemy_lv_max")) { return false; }
		m_enemy_lv_max = l_enemy_lv_max;

		// 階層ID
		string l_room_id = m_room_id;
		// This is the only call in this method that passes the extra false argument to _parse.
		if (!_parse(ref l_room_id, i_Data, "room_id", false)) { return false; }
		m_room_id = l_room_id;
		
		return true;
	}

	public string getCombinationData() {
		var Builder = new System.Text.StringBuilder();

		// Operands are decoded values in the order initialize reads them; a null string adds
		// nothing, leaving two adjacent commas.
		return Builder.Append(
			m_map_encount_id + "," +
			m_map_id + "," +
			m_area_id + "," +
			m_encount_rate + "," +
			m_encount_id_list + "," +
			m_enemy_lv_min + "," +
			m_enemy_lv_max + "," +
			m_room_id +
			";"
        ).ToString();
    }
}
