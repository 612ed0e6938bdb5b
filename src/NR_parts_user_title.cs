/*
 * Holds one title owned by a user: a record ID, a user ID, a title ID string and a display flag.
 * Each is stored masked and decoded on read. initialize fills them from a dictionary in that
 * order, and getCombinationData renders them as one semicolon-terminated line.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_user_title : NR_Base_parts
{
	long m_user_title_id_masked;
	/// <summary>
	/// Complemented XOR: the setter stores K ^ ~v, and the getter undoes it with ~(K ^ stored).
	/// </summary>
	long user_title_id_value { get { return ~(872180978L ^ m_user_title_id_masked); } set { m_user_title_id_masked = 872180978L ^ ~value; } }
	long m_user_title_id { get { return user_title_id_value; } set { user_title_id_value = value; } } //!< 称号キャラクタ
	public long user_title_id { get { return user_title_id_value; } }
	long m_user_id_masked;
	/// <summary>
	/// Plain complement, so a new object reads user_id as -1 until it is assigned.
	/// </summary>
	long user_id_value { get { return ~m_user_id_masked; } set { m_user_id_masked = ~value; } }
	long m_user_id { get { return user_id_value; } set { user_id_value = value; } } //!< ユーザID
	public long user_id { get { return user_id_value; } }
	string m_title_id_masked;
	string title_id_value { get { return m_title_id_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_title_id_masked)) : null; } set { m_title_id_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_title_id { get { return title_id_value; } set { title_id_value = value; } } //!< 称号ID
	public string title_id { get { return title_id_value;} }
	/// <summary>
	/// The initializer -1 is the complement of 0, so the flag reads as 0 before initialize runs.
	/// </summary>
	int m_is_check_masked = -1;
	int is_check_value { get { return ~m_is_check_masked; } set { m_is_check_masked = ~value; } }
	int m_is_check { get { return is_check_value; } set { is_check_value = value; } } //!< 表示フラグ
	public int is_check { get { return is_check_value; } }
	/// <summary>
	/// Returns false for null input or at the first rejected key. Fields already processed keep
	/// their new values.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		long user_title_id_work = m_user_title_id;
		if(_parse(ref user_title_id_work, i_Data, "user_title_id", false) == false) {return false;}
		m_user_title_id = user_title_id_work;
		long user_id_work = m_user_id;
		if(_parse(ref user_id_work, i_Data, "user_id", false) == false) {return false;}
		m_user_id = user_id_work;
		string title_id_work = m_title_id;
		if(_parse(ref title_id_work, i_Data, "title_id", true) == false) {return false;}
		m_title_id = title_id_work;
		int is_check_work = m_is_check;
		if(_parse(ref is_check_work, i_Data, "is_check", false) == false) {return false;}
		m_is_check = is_check_work;
		return true;
	}
	/// <summary>
	/// Joins the decoded values with commas and ends with a semicolon. For example, 7, 8, "T" and 1
	/// give "7,8,T,1;".
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append(user_title_id_value+","+user_id_value+","+title_id_value+","+is_check_value+";");
		return sb.ToString();
	}
}
