/*
 * Holds one record of five text-valued boost rates read from a dictionary. Each value is kept only
 * as the Base64 form of its UTF-8 bytes and is decoded on every read. initialize is the only code
 * that writes the values. It fills them in a fixed order and stops at the first key that _parse
 * rejects.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_boost_tool_list : NR_Base_parts
{
	/// <summary>
	/// Backing store for multiplier A. It never holds the plain text, only its Base64 encoding, or
	/// null when no value has been set.
	/// </summary>
	string m_up_battle_getexp_per_a_masked;
	/// <summary>
	/// The setter encodes the text as UTF-8 bytes and then as Base64, and the getter reverses both
	/// steps, so any string round-trips unchanged. For example, "1.5" becomes the bytes 31 2E 35,
	/// which is stored as "MS41". Null passes through both directions without encoding.
	/// </summary>
	string up_battle_getexp_per_a_value { get { return m_up_battle_getexp_per_a_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_up_battle_getexp_per_a_masked)) : null; } set { m_up_battle_getexp_per_a_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	/// <summary>
	/// Private alias that initialize reads and writes. Every assignment through it goes through the
	/// encoding setter above.
	/// </summary>
	string m_up_battle_getexp_per_a { get { return up_battle_getexp_per_a_value; } set { up_battle_getexp_per_a_value = value; } } //!< 捕獲経験値増加率倍率A
	/// <summary>
	/// Read-only public view. With no public setter, code outside this class cannot change the
	/// value after initialize.
	/// </summary>
	public string up_battle_getexp_per_a { get { return up_battle_getexp_per_a_value;} }
	string m_up_battle_getexp_per_b_masked;
	string up_battle_getexp_per_b_value { get { return m_up_battle_getexp_per_b_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_up_battle_getexp_per_b_masked)) : null; } set { m_up_battle_getexp_per_b_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_up_battle_getexp_per_b { get { return up_battle_getexp_per_b_value; } set { up_battle_getexp_per_b_value = value; } } //!< 捕獲経験値増加率倍率B
	public string up_battle_getexp_per_b { get { return up_battle_getexp_per_b_value;} }
	string m_up_battle_getgold_per_a_masked;
	string up_battle_getgold_per_a_value { get { return m_up_battle_getgold_per_a_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_up_battle_getgold_per_a_masked)) : null; } set { m_up_battle_getgold_per_a_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_up_battle_getgold_per_a { get { return up_battle_getgold_per_a_value; } set { up_battle_getgold_per_a_value = value; } } //!< 捕獲ゴールド増加率倍率A
	public string up_battle_getgold_per_a { get { return up_battle_getgold_per_a_value;} }
	string m_up_battle_getgold_per_b_masked;
	string up_battle_getgold_per_b_value { get { return m_up_battle_getgold_per_b_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_up_battle_getgold_per_b_masked)) : null; } set { m_up_battle_getgold_per_b_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_up_battle_getgold_per_b { get { return up_battle_getgold_per_b_value; } set { up_battle_getgold_per_b_value = value; } } //!< 捕獲ゴールド増加率倍率B
	public string up_battle_getgold_per_b { get { return up_battle_getgold_per_b_value;} }
	string m_up_battle_getdrop_times_a_masked;
	string up_battle_getdrop_times_a_value { get { return m_up_battle_getdrop_times_a_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_up_battle_getdrop_times_a_masked)) : null; } set { m_up_battle_getdrop_times_a_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_up_battle_getdrop_times_a { get { return up_battle_getdrop_times_a_value; } set { up_battle_getdrop_times_a_value = value; } } //!< ドロップ率増加倍率A
	public string up_battle_getdrop_times_a { get { return up_battle_getdrop_times_a_value;} }
	/// <summary>
	/// Returns false for a null dictionary or as soon as any _parse call fails. It returns true
	/// only after all five keys have been processed. A failure partway leaves the earlier fields
	/// already updated.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// C# cannot pass a property by ref, so the decoded current value is copied into a local.
		// That local is handed to _parse, and the result is written back through the property.
		string up_battle_getexp_per_a_work = m_up_battle_getexp_per_a;
		// Each string field in these records passes true as the last _parse argument, and each
		// numeric field passes false.
		if(_parse(ref up_battle_getexp_per_a_work, i_Data, "up_battle_getexp_per_a", true) == false) {return false;}
		// This write-back is skipped when _parse fails, because the method has already returned
		// false.
		m_up_battle_getexp_per_a = up_battle_getexp_per_a_work;
		string up_battle_getexp_per_b_work = m_up_battle_getexp_per_b;
		if(_parse(ref up_battle_getexp_per_b_work, i_Data, "up_battle_getexp_per_b", true) == false) {return false;}
		m_up_battle_getexp_per_b = up_battle_getexp_per_b_work;
		string up_battle_getgold_per_a_work = m_up_battle_getgold_per_a;
		if(_parse(ref up_battle_getgold_per_a_work, i_Data, "up_battle_getgold_per_a", true) == false) {return false;}
		m_up_battle_getgold_per_a = up_battle_getgold_per_a_work;
		string up_battle_getgold_per_b_work = m_up_battle_getgold_per_b;
		if(_parse(ref up_battle_getgold_per_b_work, i_Data, "up_battle_getgold_per_b", true) == false) {return false;}
		m_up_battle_getgold_per_b = up_battle_getgold_per_b_work;
		string up_battle_getdrop_times_a_work = m_up_battle_getdrop_times_a;
		if(_parse(ref up_battle_getdrop_times_a_work, i_Data, "up_battle_getdrop_times_a", true) == false) {return false;}
		m_up_battle_getdrop_times_a = up_battle_getdrop_times_a_work;
		return true;
	}
}
