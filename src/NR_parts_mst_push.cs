/*
 * Holds one master-data row for a push notification: an id, two position numbers, a type, a
 * variable name, a title, contents and an OS type. Strings are kept as Base64 of their UTF-8
 * bytes, and ints are kept either XORed with a fixed constant or bitwise complemented; each
 * private property reverses its encoding on read. initialize parses the eight keys in order,
 * passing true as the last _parse argument for every string, and stops on the first failure.
 * getCombinationData joins the decoded values with commas and ends the record with a semicolon.
 */
using System;
using System.Collections.Generic;


[System.Serializable]
public class NR_parts_mst_push : NR_Base_parts
{
	private int _push_id_data;
	private int _permission_code_position_data;
	private int _flag_code_position_data;
	private string _push_type_data;
	private string _var_name_data;
	private string _push_title_data;
	private string _push_contents_data;
	private int _os_type_data;

	int _push_id
	{
		// XOR with one constant on both get and set cancels out, so push_id round-trips any int,
		// negative ones included.
		get { return -887694860 ^ _push_id_data; }
		set { _push_id_data = -887694860 ^ value; }
	}
	int _permission_code_position
	{
		// Stored as a complement: setting 0 stores -1, and reading -1 returns 0.
		get { return ~_permission_code_position_data; }
		set { _permission_code_position_data = ~value; }
	}
	int _flag_code_position
	{
		get { return ~_flag_code_position_data; }
		set { _flag_code_position_data = ~value; }
	}
	string _push_type
	{
		get { return _push_type_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_push_type_data)) : null; }
		set { _push_type_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _var_name
	{
		get { return _var_name_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_var_name_data)) : null; }
		set { _var_name_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _push_title
	{
		get { return _push_title_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_push_title_data)) : null; }
		set { _push_title_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _push_contents
	{
		get { return _push_contents_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_push_contents_data)) : null; }
		set { _push_contents_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	int _os_type
	{
		// os_type uses its own constant, and nothing here limits it to the 0, 1 and 2 values named
		// in its summary.
		get { return 941357409 ^ _os_type_data; }
		set { _os_type_data = 941357409 ^ value; }
	}

	
	// 本体（暗号保持）
	int m_push_id
	{
		get { return _push_id; }
		set { _push_id = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] プッシュ通知ID<br />
	/// </summary>
	public int push_id{ get { return _push_id; } }
	// 本体（暗号保持）
	int m_permission_code_position
	{
		get { return _permission_code_position; }
		set { _permission_code_position = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 許可コードポジション<br />
	/// </summary>
	public int permission_code_position{ get { return _permission_code_position; } }
	// 本体（暗号保持）
	int m_flag_code_position
	{
		get { return _flag_code_position; }
		set { _flag_code_position = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] フラグコードポジション<br />
	/// </summary>
	public int flag_code_position{ get { return _flag_code_position; } }

	// 本体（暗号保持）
	string m_push_type
	{
		get { return _push_type; }
		set { _push_type = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] プッシュ通知タイプ<br />
	/// </summary>
	public string push_type{ get { return _push_type; } }
	// 本体（暗号保持）
	string m_var_name
	{
		get { return _var_name; }
		set { _var_name = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] プッシュ通知変数名<br />
	/// </summary>
	public string var_name{ get { return _var_name; } }
	// 本体（暗号保持）
	string m_push_title
	{
		get { return _push_title; }
		set { _push_title = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] プッシュ通知タイトル<br />
	/// </summary>
	public string push_title{ get { return _push_title; } }
	// 本体（暗号保持）
	string m_push_contents
	{
		get { return _push_contents; }
		set { _push_contents = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] プッシュ通知内容<br />
	/// </summary>
	public string push_contents{ get { return _push_contents; } }
	// 本体（暗号保持）
	int m_os_type
	{
		get { return _os_type; }
		set { _os_type = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] OS種類(0:オール　1:iOS 2:Android)<br />
	/// </summary>
	public int os_type{ get { return _os_type; } }
	
	/// <summary>
	/// Returns false on a null dictionary or on the first failed key; fields read before the
	/// failure keep their new values.
	/// </summary>
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}
		{
			// work starts as the current decoded value and is stored back, re-encoded, only when
			// _parse succeeds.
			int work = m_push_id;
			if (!_parse (ref work, i_Data, "push_id")) {
				return false;
			}
			m_push_id = work;
		}
		{
			int work = m_permission_code_position;
			if (!_parse (ref work, i_Data, "permission_code_position")) {
				return false;
			}
			m_permission_code_position = work;
		}
		{
			int work = m_flag_code_position;
			if (!_parse (ref work, i_Data, "flag_code_position")) {
				return false;
			}
			m_flag_code_position = work;
		}
		{
			string work = m_push_type;
			if (!_parse (ref work, i_Data, "push_type", true)) {
				return false;
			}
			m_push_type = work;
		}
		{
			string work = m_var_name;
			if (!_parse (ref work, i_Data, "var_name", true)) {
				return false;
			}
			m_var_name = work;
		}
		{
			string work = m_push_title;
			if (!_parse (ref work, i_Data, "push_title", true)) {
				return false;
			}
			m_push_title = work;
		}
		{
			string work = m_push_contents;
			if (!_parse (ref work, i_Data, "push_contents", true)) {
				return false;
			}
			m_push_contents = work;
		}
		{
			int work = m_os_type;
			if (!_parse (ref work, i_Data, "os_type")) {
				return false;
			}
			m_os_type = work;
		}
		return true;
	}

	public string getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// Ints appear as decoded decimal text, in initialize's order; for example, push_id 7,
		// positions 1 and 2, type "t", var "v", title "a", contents "b" and os_type 0 give
		// "7,1,2,t,v,a,b,0;".
		return builder.Append(
			m_push_id + "," +
			m_permission_code_position + "," +
			m_flag_code_position + "," +
			m_push_type + "," +
			m_var_name + "," +
			m_push_title + "," +
			m_push_contents + "," +
			m_os_type + ";"
		).ToString();
	}
}
