/*
 * Holds one map-flag row of master data on the same pattern as the encounter row: encoded private
 * fields are filled in order by initialize from a dictionary and read decoded through public
 * getters. Integers are masked by a plain XOR with a per-field key, and strings are stored as
 * Base64 of UTF-8. regist_date starts from a literal default string, so it has a value even before
 * initialize. getCombinationData emits the decoded columns as one comma-separated record ending in
 * a semicolon.
 */
using System.Collections.Generic;

//------------------------------------------------------------------------
// mst_map_flag マップフラグ
//------------------------------------------------------------------------
[System.Serializable]
public class NR_parts_mst_map_flag : NR_Base_parts
{
	public NR_parts_mst_map_flag() {}

	private static string encodeString(string i_Value)
	{
		return i_Value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
	}

	/// <summary>
	/// Reverses encodeString; a field holding null returns null without calling FromBase64String.
	/// </summary>
	private static string decodeString(string i_Value)
	{
		return i_Value != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(i_Value)) : null;
	}

	///////////////////////////////////////////////////////////////////////////
	// マップフラグID
	private string m_map_flag_id_value;
	private string m_map_flag_id { get { return decodeString(m_map_flag_id_value); } set { m_map_flag_id_value = encodeString(value); } }
	public string map_flag_id { get { return m_map_flag_id; } }

	///////////////////////////////////////////////////////////////////////////
	// マップID
	private string m_map_id_value;
	private string m_map_id { get { return decodeString(m_map_id_value); } set { m_map_id_value = encodeString(value); } }
	public string map_id { get { return m_map_id; } }
	// ポジションID
	private string m_position_id_value;
	private string m_position_id { get { return decodeString(m_position_id_value); } set { m_position_id_value = encodeString(value); } }
	public string position_id { get { return m_position_id; } }
	///////////////////////////////////////////////////////////////////////////
	// 表示可能フラグ
	private int m_is_lock_value = 1692085447;
	/// <summary>
	/// Getter and setter use the same key, so v ^ K ^ K returns v. The backing field starts equal
	/// to its key, so before initialize the getter returns K ^ K, which is 0.
	/// </summary>
	private int m_is_lock { get { return 1692085447 ^ m_is_lock_value; } set { m_is_lock_value = 1692085447 ^ value; } }
	public int is_lock { get { return m_is_lock; } }
	///////////////////////////////////////////////////////////////////////////
	// 解除ハート消費
	private int m_unlock_hr_value = -1200454599;
	/// <summary>
	/// Same pattern; the initial field value equals the key, so unlock_hr reads 0 until initialize
	/// sets it.
	/// </summary>
	private int m_unlock_hr { get { return -1200454599 ^ m_unlock_hr_value; } set { m_unlock_hr_value = -1200454599 ^ value; } }
	public int unlock_hr { get { return m_unlock_hr; } }
	///////////////////////////////////////////////////////////////////////////
	// 解除クエストID
	private string m_unlock_quest_id_value;
	private string m_unlock_quest_id { get { return decodeString(m_unlock_quest_id_value); } set { m_unlock_quest_id_value = encodeString(value); } }
	public string unlock_quest_id { get { return m_unlock_quest_id; } }
	///////////////////////////////////////////////////////////////////////////
	// 解除指名手配ID
	private string m_unlock_wanted_id_value;
	private string m_unlock_wanted_id { get { return decodeString(m_unlock_wanted_id_value); } set { m_unlock_wanted_id_value = encodeString(value); } }
	public string unlock_wanted_id { get { return m_unlock_wanted_id; } }
	///////////////////////////////////////////////////////////////////////////
	// 解除トークID
	private string m_unlock_talk_id_value;
	private string m_unlock_talk_id { get { return decodeString(m_unlock_talk_id_value); } set { m_unlock_talk_id_value = encodeString(value); } }
	public string unlock_talk_id { get { return m_unlock_talk_id; } }
	///////////////////////////////////////////////////////////////////////////
	// 新規追加日
	private string m_regist_date_value = encodeString("1000-1-1");
	private string m_regist_date { get { return decodeString(m_regist_date_value); } set { m_regist_date_value = encodeString(value); } }
	public string regist_date { get { return m_regist_date; } }

	///////////////////////////////////////////////////////////////////////////
	// 初期化
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}

		// マップフラグID
		string l_map_flag_id = m_map_flag_id;
		// _parse gets the current decoded value by ref, and the local is re-encoded into the field
		// only after it returns true. Any false return leaves initialize at once, with the columns
		// before it already updated.
		if (!_parse(ref l_map_flag_id, i_Data, "map_flag_id")) { return false; }
		m_map_flag_id = l_map_flag_id;

		// マップID
		string l_map_id = m_map_id;
		if (!_parse(ref l_map_id, i_Data, "map_id")) { return false; }
		m_map_id = l_map_id;
		// ポジションID
		string l_position_id = m_position_id;
		if (!_parse(ref l_position_id, i_Data, "position_id")) { return false; }
		m_position_id = l_position_id;
		// 表示可能フラグ
		int l_is_lock = m_is_lock;
		if (!_parse(ref l_is_lock, i_Data, "is_lock")) { return false; }
		m_is_lock = l_is_lock;
		// 解除ハート消費
		int l_unlock_hr = m_unlock_hr;
		if (!_parse(ref l_unlock_hr, i_Data, "unlock_hr")) { return false; }
		m_unlock_hr = l_unlock_hr;
		// 解除クエストID
		string l_unlock_quest_id = m_unlock_quest_id;
		// The three unlock ID columns pass the extra false argument to _parse; the other columns
		// in this method do not.
		if (!_parse(ref l_unlock_quest_id, i_Data, "unlock_quest_id", false)) { return false; }
		m_unlock_quest_id = l_unlock_quest_id;
		// 解除指名手配ID
		string l_unlock_wanted_id = m_unlock_wanted_id;
		if (!_parse(ref l_unlock_wanted_id, i_Data, "unlock_wanted_id", false)) { return false; }
		m_unlock_wanted_id = l_unlock_wanted_id;
		// 解除トークID
		string l_unlock_talk_id = m_unlock_talk_id;
		if (!_parse(ref l_unlock_talk_id, i_Data, "unlock_talk_id", false)) { return false; }
		m_unlock_talk_id = l_unlock_talk_id;
		// 新規追加日
		string l_regist_date = m_regist_date;
		// Because the current value is copied in first, the literal default is the value handed to
		// _parse here.
		if (!_parse(ref l_regist_date, i_Data, "regist_date")) { return false; }
		m_regist_date = l_regist_date;
		
		return true;
	}

	public string getCombinationData() {
		var Builder = new System.Text.StringBuilder();

		// Decoded values are written in initialize order; null strings add nothing between their
		// commas, and is_lock and unlock_hr print as decimal ints.
		return Builder.Append(
			m_map_flag_id + "," +
			m_map_id + "," +
			m_position_id + "," +
			m_is_lock + "," +
			m_unlock_hr + "," +
			m_unlock_quest_id + "," +
			m_unlock_wanted_id + "," +
			m_unlock_talk_id + "," +
			m_regist_date +
			";"
        ).ToString();
    }
}
