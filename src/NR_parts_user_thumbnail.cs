/*
 * Holds a user's thumbnail record: three numeric IDs plus a file name and thumbnail text. The
 * numbers use complemented-XOR or plain-XOR masks, and the strings are kept as Base64. initialize
 * fills the record from a dictionary, and getCombinationData emits it as one comma-separated line.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_user_thumbnail : NR_Base_parts
{
	long m_user_thumbnail_id_masked;
	/// <summary>
	/// The setter stores K ^ ~v, and the getter's ~(K ^ stored) returns v.
	/// </summary>
	long user_thumbnail_id_value { get { return ~(-52376338L ^ m_user_thumbnail_id_masked); } set { m_user_thumbnail_id_masked = -52376338L ^ ~value; } }
	long m_user_thumbnail_id { get { return user_thumbnail_id_value; } set { user_thumbnail_id_value = value; } } //!< ユーザサムネイル管理ID
	public long user_thumbnail_id { get { return user_thumbnail_id_value; } }
	long m_user_id_masked;
	long user_id_value { get { return ~(534528763L ^ m_user_id_masked); } set { m_user_id_masked = 534528763L ^ ~value; } }
	long m_user_id { get { return user_id_value; } set { user_id_value = value; } } //!< ユーザーID
	public long user_id { get { return user_id_value; } }
	long m_user_character_id_masked;
	/// <summary>
	/// Plain XOR, so the same constant masks and unmasks the value.
	/// </summary>
	long user_character_id_value { get { return 716434569L ^ m_user_character_id_masked; } set { m_user_character_id_masked = 716434569L ^ value; } }
	long m_user_character_id { get { return user_character_id_value; } set { user_character_id_value = value; } } //!< ユーザキャラクタ管理ID
	public long user_character_id { get { return user_character_id_value; } }
	string m_file_name_masked;
	string file_name_value { get { return m_file_name_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_file_name_masked)) : null; } set { m_file_name_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_file_name { get { return file_name_value; } set { file_name_value = value; } } //!< ファイル名
	public string file_name { get { return file_name_value;} }
	string m_thumbnail_masked;
	string thumbnail_value { get { return m_thumbnail_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_thumbnail_masked)) : null; } set { m_thumbnail_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_thumbnail { get { return thumbnail_value; } set { thumbnail_value = value; } } //!< サムネ情報
	public string thumbnail { get { return thumbnail_value;} }
	/// <summary>
	/// Parses the three IDs and then the two strings. It stops with false at the first key that
	/// _parse rejects, and it returns false on a null dictionary.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		long user_thumbnail_id_work = m_user_thumbnail_id;
		if(_parse(ref user_thumbnail_id_work, i_Data, "user_thumbnail_id", false) == false) {return false;}
		m_user_thumbnail_id = user_thumbnail_id_work;
		long user_id_work = m_user_id;
		if(_parse(ref user_id_work, i_Data, "user_id", false) == false) {return false;}
		m_user_id = user_id_work;
		long user_character_id_work = m_user_character_id;
		if(_parse(ref user_character_id_work, i_Data, "user_character_id", false) == false) {return false;}
		m_user_character_id = user_character_id_work;
		string file_name_work = m_file_name;
		if(_parse(ref file_name_work, i_Data, "file_name", true) == false) {return false;}
		m_file_name = file_name_work;
		string thumbnail_work = m_thumbnail;
		if(_parse(ref thumbnail_work, i_Data, "thumbnail", true) == false) {return false;}
		m_thumbnail = thumbnail_work;
		return true;
	}
	/// <summary>
	/// Emits the decoded values in the order thumbnail ID, user ID, character ID, file name,
	/// thumbnail, followed by a semicolon. For example, 1, 2, 3, "f" and "t" give "1,2,3,f,t;". A
	/// null string contributes an empty field.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append(user_thumbnail_id_value+","+user_id_value+","+user_character_id_value+","+file_name_value+","+thumbnail_value+";");
		return sb.ToString();
	}
}
