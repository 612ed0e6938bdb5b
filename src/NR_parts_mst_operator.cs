/*
 * Holds one master-data row describing an operator: an id, a name, a file name, a cv, a category,
 * a profile and three voice file entries, all strings. Each value is kept in a *_data field as
 * Base64 of its UTF-8 bytes and is decoded by its private property on every read. initialize reads
 * the nine keys in declaration order, passing true as the last _parse argument for each, and stops
 * at the first failure. getCombinationData emits the decoded values in that same order, separated
 * by commas and ending with a semicolon.
 */
using System;
using System.Collections.Generic;


[System.Serializable]
public class NR_parts_mst_operator : NR_Base_parts
{
	/// <summary>
	/// Encoded store for the operator id; reading it directly gives Base64 text, not the id itself.
	/// </summary>
	private string _operator_id_data;
	private string _name_data;
	private string _file_name_data;
	private string _cv_data;
	private string _category_data;
	private string _profile_data;
	private string _voice_file_1_data;
	private string _voice_file_2_data;
	private string _voice_file_3_data;

	string _operator_id
	{
		// Null passes through as null in both directions, and a store that is not Base64 makes
		// FromBase64String throw FormatException. Multibyte text such as Japanese names
		// round-trips because UTF-8 is used both ways.
		get { return _operator_id_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_operator_id_data)) : null; }
		set { _operator_id_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _name
	{
		get { return _name_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_name_data)) : null; }
		set { _name_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _file_name
	{
		get { return _file_name_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_file_name_data)) : null; }
		set { _file_name_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _cv
	{
		get { return _cv_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_cv_data)) : null; }
		set { _cv_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _category
	{
		// Nothing here limits category to the values named in its summary; any string from the
		// dictionary is stored.
		get { return _category_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_category_data)) : null; }
		set { _category_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _profile
	{
		get { return _profile_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_profile_data)) : null; }
		set { _profile_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _voice_file_1
	{
		get { return _voice_file_1_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_voice_file_1_data)) : null; }
		set { _voice_file_1_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _voice_file_2
	{
		get { return _voice_file_2_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_voice_file_2_data)) : null; }
		set { _voice_file_2_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _voice_file_3
	{
		get { return _voice_file_3_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_voice_file_3_data)) : null; }
		set { _voice_file_3_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}


	// 本体（暗号保持）
	string m_operator_id
	{
		// Writable private route used by initialize and getCombinationData; the public operator_id
		// getter reads the same decoded value.
		get { return _operator_id; }
		set { _operator_id = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 企画話MSTオペレーターID [admin_mst_mylord_id]<br />
	/// </summary>
	public string operator_id{ get { return _operator_id; } }
	// 本体（暗号保持）
	string m_name
	{
		get { return _name; }
		set { _name = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] オペレータの名前<br />
	/// </summary>
	public string name{ get { return _name; } }
	// 本体（暗号保持）
	string m_file_name
	{
		get { return _file_name; }
		set { _file_name = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] ファイル名<br />
	/// </summary>
	public string file_name{ get { return _file_name; } }
	// 本体（暗号保持）
	string m_cv
	{
		get { return _cv; }
		set { _cv = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] CV<br />
	/// </summary>
	public string cv{ get { return _cv; } }
	// 本体（暗号保持）
	string m_category
	{
		get { return _category; }
		set { _category = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] [gift]ギフト,[special]スペシャル,[god]女神<br />
	/// </summary>
	public string category{ get { return _category; } }
	// 本体（暗号保持）
	string m_profile
	{
		get { return _profile; }
		set { _profile = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] プロフィール<br />
	/// </summary>
	public string profile{ get { return _profile; } }
	// 本体（暗号保持）
	string m_voice_file_1
	{
		get { return _voice_file_1; }
		set { _voice_file_1 = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] ゲーム開始時の口調<br />
	/// </summary>
	public string voice_file_1{ get { return _voice_file_1; } }
	// 本体（暗号保持）
	string m_voice_file_2
	{
		get { return _voice_file_2; }
		set { _voice_file_2 = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 2体目のファイル名<br />
	/// </summary>
	public string voice_file_2{ get { return _voice_file_2; } }
	// 本体（暗号保持）
	string m_voice_file_3
	{
		get { return _voice_file_3; }
		set { _voice_file_3 = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 3体目のファイル名<br />
	/// </summary>
	public string voice_file_3{ get { return _voice_file_3; } }
	
	/// <summary>
	/// A null dictionary returns false before any field changes. A failed key returns false
	/// part-way through, which can leave a partly filled object, so the result should be checked
	/// before any field is relied on.
	/// </summary>
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}
		{
			// work starts as the current value, and whatever _parse leaves in it is re-encoded and
			// stored only after _parse succeeds.
			string work = m_operator_id;
			if (!_parse (ref work, i_Data, "operator_id", true)) {
				return false;
			}
			m_operator_id = work;
		}
		{
			string work = m_name;
			if (!_parse (ref work, i_Data, "name", true)) {
				return false;
			}
			m_name = work;
		}
		{
			string work = m_file_name;
			if (!_parse (ref work, i_Data, "file_name", true)) {
				return false;
			}
			m_file_name = work;
		}
		{
			string work = m_cv;
			if (!_parse (ref work, i_Data, "cv", true)) {
				return false;
			}
			m_cv = work;
		}
		{
			string work = m_category;
			if (!_parse (ref work, i_Data, "category", true)) {
				return false;
			}
			m_category = work;
		}
		{
			string work = m_profile;
			if (!_parse (ref work, i_Data, "profile", true)) {
				return false;
			}
			m_profile = work;
		}
		{
			string work = m_voice_file_1;
			if (!_parse (ref work, i_Data, "voice_file_1", true)) {
				return false;
			}
			m_voice_file_1 = work;
		}
		{
			string work = m_voice_file_2;
			if (!_parse (ref work, i_Data, "voice_file_2", true)) {
				return false;
			}
			m_voice_file_2 = work;
		}
		{
			string work = m_voice_file_3;
			if (!_parse (ref work, i_Data, "voice_file_3", true)) {
				return false;
			}
			m_voice_file_3 = work;
		}
		return true;
	}

	public string getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// Fields follow initialize's order, and null strings add nothing between the commas, so an
		// object with all nine values null gives eight commas followed by a semicolon.
		return builder.Append(
			m_operator_id + "," +
			m_name + "," +
			m_file_name + "," +
			m_cv + "," +
			m_category + "," +
			m_profile + "," +
			m_voice_file_1 + "," +
			m_voice_file_2 + "," +
			m_voice_file_3 + ";"
		).ToString();
	}
}
