/*
 * Holds one master-data row of detail fields: two ids, a type, a rate, a limit count, an item id,
 * an item number range and a message. Each value lives in a private *_data field in encoded form.
 * Strings are stored as Base64 of their UTF-8 bytes, and ints as a bitwise complement, in one case
 * also XORed with a fixed constant. Private property pairs decode on read and encode on write; the
 * m_ members are the writable route initialize uses, and the public getters expose the decoded
 * values read-only. initialize fills the fields in a fixed order and stops at the first key that
 * fails; getCombinationData joins the decoded values into one comma-separated record that ends in
 * a semicolon.
 */
using System;
using System.Collections.Generic;


[System.Serializable]
public class NR_parts_mst_object_detail : NR_Base_parts
{
	/// <summary>
	/// The *_data fields hold only encoded forms, so reading one directly gives Base64 text or a
	/// transformed int rather than the real value; every access in this class goes through the
	/// paired property.
	/// </summary>
	private string _object_detail_id_data;
	private string _object_id_data;
	private int _type_data;
	private int _rate_data;
	private int _limit_count_data;
	private string _item_id_data;
	private string _item_num_range_data;
	private string _message_data;

	string _object_detail_id
	{
		// Reverses the setter by Base64-decoding to bytes and reading them as UTF-8. A null store
		// yields null, and a store that is not valid Base64 makes Convert.FromBase64String throw
		// FormatException. For example, "ab" is stored as "YWI=" and read back as "ab".
		get { return _object_detail_id_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_object_detail_id_data)) : null; }
		set { _object_detail_id_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _object_id
	{
		get { return _object_id_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_object_id_data)) : null; }
		set { _object_id_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	int __type
	{
		// Stored as its bitwise complement, which is its own inverse, so get and set round-trip
		// every int; setting 3 stores -4, and reading -4 returns 3.
		get { return ~_type_data; }
		set { _type_data = ~value; }
	}
	int _rate
	{
		get { return ~_rate_data; }
		set { _rate_data = ~value; }
	}
	int _limit_count
	{
		// Set applies complement then XOR with the constant, and get applies XOR then complement.
		// Both operations undo themselves and commute, so any int round-trips unchanged.
		get { return ~(-2034550079 ^ _limit_count_data); }
		set { _limit_count_data = -2034550079 ^ ~value; }
	}
	string _item_id
	{
		get { return _item_id_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_item_id_data)) : null; }
		set { _item_id_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _item_num_range
	{
		get { return _item_num_range_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_item_num_range_data)) : null; }
		set { _item_num_range_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	string _message
	{
		get { return _message_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_message_data)) : null; }
		set { _message_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}

	// 本体（暗号保持）
	string m_object_detail_id
	{
		// Private writable route to the encoded store, used by initialize and getCombinationData;
		// the public object_detail_id getter reads the same decoded value.
		get { return _object_detail_id; }
		set { _object_detail_id = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] お宝MSTオブジェクト詳細ID<br />
	/// </summary>
	public string object_detail_id{ get { return _object_detail_id; } }
	// 本体（暗号保持）
	string m_object_id
	{
		get { return _object_id; }
		set { _object_id = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] お宝MSTオブジェクトID<br />
	/// </summary>
	public string object_id{ get { return _object_id; } }
	// 本体（暗号保持）
	int m_type
	{
		get { return __type; }
		set { __type = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 1:リング 2:アイテム<br />
	/// </summary>
	public int type{ get { return __type; } }
	// 本体（暗号保持）
	int m_rate
	{
		get { return _rate; }
		set { _rate = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 排出率<br />
	/// </summary>
	public int rate{ get { return _rate; } }
	// 本体（暗号保持）
	int m_limit_count
	{
		get { return _limit_count; }
		set { _limit_count = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 上限<br />
	/// </summary>
	public int limit_count{ get { return _limit_count; } }
	// 本体（暗号保持）
	string m_item_id
	{
		get { return _item_id; }
		set { _item_id = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] アイテムID<br />
	/// </summary>
	public string item_id{ get { return _item_id; } }
	// 本体（暗号保持）
	string m_item_num_range
	{
		get { return _item_num_range; }
		set { _item_num_range = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] アイテムの数量<br />
	/// </summary>
	public string item_num_range{ get { return _item_num_range; } }
	// 本体（暗号保持）
	string m_message
	{
		get { return _message; }
		set { _message = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] メッセージ<br />
	/// </summary>
	public string message{ get { return _message; } }
	
	/// <summary>
	/// Returns false for a null dictionary or as soon as one key fails to parse. Fields assigned
	/// before that key keep their new values and later ones keep their prior values, so the method
	/// returns true only when all eight keys parse.
	/// </summary>
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}
		{
			// Seeding work with the current decoded value lets _parse leave it unchanged, and the
			// result is re-encoded and stored only after _parse reports success.
			string work = m_object_detail_id;
			if (!_parse (ref work, i_Data, "object_detail_id", true)) {
				return false;
			}
			m_object_detail_id = work;
		}
		{
			string work = m_object_id;
			if (!_parse (ref work, i_Data, "object_id", true)) {
				return false;
			}
			m_object_id = work;
		}
		{
			int work = m_type;
			if (!_parse (ref work, i_Data, "type")) {
				return false;
			}
			m_type = work;
		}
		{
			int work = m_rate;
			if (!_parse (ref work, i_Data, "rate")) {
				return false;
			}
			m_rate = work;
		}
		{
			int work = m_limit_count;
			if (!_parse (ref work, i_Data, "limit_count")) {
				return false;
			}
			m_limit_count = work;
		}
		{
			string work = m_item_id;
			// Unlike the id, id and message keys, item_id and item_num_range pass false as the
			// last _parse argument.
			if (!_parse (ref work, i_Data, "item_id", false)) {
				return false;
			}
			m_item_id = work;
		}
		{
			string work = m_item_num_range;
			if (!_parse (ref work, i_Data, "item_num_range", false)) {
				return false;
			}
			m_item_num_range = work;
		}
		{
			string work = m_message;
			if (!_parse (ref work, i_Data, "message", true)) {
				return false;
			}
			m_message = work;
		}
		return true;
	}

	public string getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// Fields appear in the order initialize reads them. Null strings concatenate as empty
		// text, and each int is written as its decoded value, so for example ids "d1" and "o1",
		// type 2, rate 10, limit 5, item "i1", range "1-3" and message "hi" give
		// "d1,o1,2,10,5,i1,1-3,hi;".
		return builder.Append (
			m_object_detail_id + "," + 
			m_object_id + "," + 
			m_type + "," + 
			m_rate + "," + 
			m_limit_count + "," + 
			m_item_id + "," + 
			m_item_num_range + "," + 
			m_message + ";"
		).ToString();
	}
}
