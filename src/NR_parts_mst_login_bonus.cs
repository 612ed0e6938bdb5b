/*
 * Loads one record of seven string and five integer values from a key/value dictionary into
 * transformed private fields, and exposes each through a read-only public property. Integers are
 * kept XORed with a constant, bit-inverted, or both, and strings are kept as Base64 of their UTF-8
 * bytes. initialize reads the keys in a fixed order through the inherited _parse and stops at the
 * first failure. getCombinationData emits the decoded values in the same order as a
 * comma-separated line ending in ';'.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class NR_parts_mst_login_bonus : NR_Base_parts
{
	private string enc_login_bonus_id;
	/// <summary>
	/// Both enc_type and enc_item_num start at 0, so until they are set they read as 1514518025 and
	/// ~(-2124165281) = 2124165280 respectively.
	/// </summary>
	private int enc_type;
	private string enc_login_bonus_title;
	private string enc_item_id;
	private int enc_item_num;
	private string enc_item_id_2;
	private string enc_item_id_3;
	/// <summary>
	/// Each of these three starting values cancels its own property's mask, so days, item_num_2 and
	/// item_num_3 all read as 0 before initialize; for days, ~(-753949833 ^ 753949832) = ~(-1) = 0.
	/// </summary>
	private int enc_days = 753949832;
	private int enc_item_num_2 = 1461964061;
	private int enc_item_num_3 = -1673035502;
	/// <summary>
	/// The default dates are stored already Base64-encoded, so the getters return "1000-1-1" and
	/// "9999-12-31" until a value is written.
	/// </summary>
	private string enc_start_date = Convert.ToBase64String(Encoding.UTF8.GetBytes("1000-1-1"));
	private string enc_end_date = Convert.ToBase64String(Encoding.UTF8.GetBytes("9999-12-31"));
	
	public NR_parts_mst_login_bonus()
	{
		
	}
	
	string val_login_bonus_id { get { return enc_login_bonus_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_login_bonus_id)) : null; } set { enc_login_bonus_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_login_bonus_id { get { return val_login_bonus_id; } set { val_login_bonus_id = value; } }
	public string login_bonus_id { get { return val_login_bonus_id; } }
	
	/// <summary>
	/// This is plain XOR with no inversion, so storing value 2 gives 1514518025 ^ 2, and reading
	/// XORs the same constant back out to get 2.
	/// </summary>
	private int val_type { get { return 1514518025 ^ enc_type; } set { enc_type = 1514518025 ^ value; } }
	private	int m_type { get { return val_type; } set { val_type = value; } }
	public int type { get { return val_type; } }
	
	private int val_days { get { return ~(-753949833 ^ enc_days); } set { enc_days = -753949833 ^ ~value; } }
	private	int m_days { get { return val_days; } set { val_days = value; } }
	public int days { get { return val_days; } }
	
	string val_login_bonus_title { get { return enc_login_bonus_title != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_login_bonus_title)) : null; } set { enc_login_bonus_title = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_login_bonus_title { get { return val_login_bonus_title; } set { val_login_bonus_title = value; } }
	public string login_bonus_title { get { return val_login_bonus_title; } }
	
	string val_item_id { get { return enc_item_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_item_id)) : null; } set { enc_item_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_item_id { get { return val_item_id; } set { val_item_id = value; } }
	public string item_id { get { return val_item_id; } }
	
	private int val_item_num { get { return ~(-2124165281 ^ enc_item_num); } set { enc_item_num = -2124165281 ^ ~value; } }
	private	int m_item_num { get { return val_item_num; } set { val_item_num = value; } }
	public int item_num { get { return val_item_num; } }
	
	string val_item_id_2 { get { return enc_item_id_2 != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_item_id_2)) : null; } set { enc_item_id_2 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_item_id_2 { get { return val_item_id_2; } set { val_item_id_2 = value; } }
	public string item_id_2 { get { return val_item_id_2; } }
	
	private int val_item_num_2 { get { return ~(-1461964062 ^ enc_item_num_2); } set { enc_item_num_2 = -1461964062 ^ ~value; } }
	private	int m_item_num_2 { get { return val_item_num_2; } set { val_item_num_2 = value; } }
	public int item_num_2 { get { return val_item_num_2; } }
	
	string val_item_id_3 { get { return enc_item_id_3 != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_item_id_3)) : null; } set { enc_item_id_3 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_item_id_3 { get { return val_item_id_3; } set { val_item_id_3 = value; } }
	public string item_id_3 { get { return val_item_id_3; } }
	
	/// <summary>
	/// Unlike the other counts, this uses plain XOR with no inversion, so its field initializer
	/// must equal the mask itself to read as 0; changing one without the other shifts the default.
	/// </summary>
	private int val_item_num_3 { get { return -1673035502 ^ enc_item_num_3; } set { enc_item_num_3 = -1673035502 ^ value; } }
	private	int m_item_num_3 { get { return val_item_num_3; } set { val_item_num_3 = value; } }
	public int item_num_3 { get { return val_item_num_3; } }
	
	string val_start_date { get { return enc_start_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_start_date)) : null; } set { enc_start_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_start_date { get { return val_start_date; } set { val_start_date = value; } }
	public string start_date { get { return val_start_date; } }
	
	string val_end_date { get { return enc_end_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_end_date)) : null; } set { enc_end_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_end_date { get { return val_end_date; } set { val_end_date = value; } }
	public string end_date { get { return val_end_date; } }
	
	/// <summary>
	/// The key order here matches getCombinationData. A null dictionary or any failed _parse
	/// returns false, and fields written before that point keep their values.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if(i_Data == null)
			return false;
		string a = val_login_bonus_id;
		// Most string keys pass true as the extra _parse argument; only item_id_2 and item_id_3
		// pass false.
		if(!_parse(ref a, i_Data, "login_bonus_id", true))
			return false;
		val_login_bonus_id = a;
		int b = val_type;
		if(!_parse(ref b, i_Data, "type"))
			return false;
		val_type = b;
		int c = val_days;
		if(!_parse(ref c, i_Data, "days"))
			return false;
		val_days = c;
		string d = val_login_bonus_title;
		if(!_parse(ref d, i_Data, "login_bonus_title", true))
			return false;
		val_login_bonus_title = d;
		string e = val_item_id;
		if(!_parse(ref e, i_Data, "item_id", true))
			return false;
		val_item_id = e;
		int f = val_item_num;
		if(!_parse(ref f, i_Data, "item_num"))
			return false;
		val_item_num = f;
		string g = val_item_id_2;
		if(!_parse(ref g, i_Data, "item_id_2", false))
			return false;
		val_item_id_2 = g;
		int h = val_item_num_2;
		if(!_parse(ref h, i_Data, "item_num_2"))
			return false;
		val_item_num_2 = h;
		string i = val_item_id_3;
		if(!_parse(ref i, i_Data, "item_id_3", false))
			return false;
		val_item_id_3 = i;
		int j = val_item_num_3;
		if(!_parse(ref j, i_Data, "item_num_3"))
			return false;
		val_item_num_3 = j;
		// The dates are seeded with their non-null defaults, so whatever _parse leaves in the
		// local is what gets written back.
		string k = val_start_date;
		if(!_parse(ref k, i_Data, "start_date", true))
			return false;
		val_start_date = k;
		string l = val_end_date;
		if(!_parse(ref l, i_Data, "end_date", true))
			return false;
		val_end_date = l;
		return true;
	}
	
	/// <summary>
	/// Each integer is appended as decimal text and each null string as nothing, so the output
	/// always has eleven commas followed by one ';'.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		return sb.Append(val_login_bonus_id).Append(",").Append(val_type).Append(",").Append(val_days).Append(",").Append(val_login_bonus_title).Append(",").Append(val_item_id).Append(",").Append(val_item_num).Append(",").Append(val_item_id_2).Append(",").Append(val_item_num_2).Append(",").Append(val_item_id_3).Append(",").Append(val_item_num_3).Append(",").Append(val_start_date).Append(",").Append(val_end_date).Append(";").ToString();
	}
}
