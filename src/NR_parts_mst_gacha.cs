/*
 * Three serializable master-data records, each filled from a key/value dictionary by initialize
 * and read back through read-only public properties. Every value except the five rarity doubles is
 * kept in its serialized field in encoded form: strings as Base64 of their UTF-8 bytes, ints by
 * bitwise complement, by XOR with a constant, or by both. Each field has a private dec_ property
 * that decodes on get and encodes on set, and every read and write in these classes goes through
 * it, so the raw fields never hold plain values. initialize decodes each current value, hands it
 * to the inherited _parse, and re-encodes the result; getCombinationData joins the decoded values
 * into one comma-separated line ending in a semicolon.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Record NR_parts_mst_gacha; its values change in this class only through initialize and the
/// private m_ wrappers, and callers see them through the decoded public getters.
/// </summary>
[Serializable]
public class NR_parts_mst_gacha : NR_Base_parts
{
	/// <summary>
	/// Each string field prefixed m_enc_ holds the Base64 text of the value's UTF-8 bytes, and a
	/// null value stays null rather than being encoded.
	/// </summary>
	[SerializeField]
	private string
		m_enc_gacha_id;

	[SerializeField]
	private string
		m_enc_gacha_group_id;

	/// <summary>
	/// Stored as the bitwise complement of type, so a fresh instance whose field is 0 reads type as
	/// -1 until initialize sets it.
	/// </summary>
	[SerializeField]
	private int
		m_enc_type;

	[SerializeField]
	private string
		m_enc_name;

	[SerializeField]
	private string
		m_enc_banner;

	[SerializeField]
	private string
		m_enc_description;

	/// <summary>
	/// Stored XORed with a constant key, so an unset field of 0 reads back as the key itself,
	/// 1815521796, not as 0.
	/// </summary>
	[SerializeField]
	private int
		m_enc_no;

	/// <summary>
	/// Until initialize replaces them, start_date decodes to "1000-1-1" and end_date to
	/// "9999-12-31".
	/// </summary>
	[SerializeField]
	private string
		m_enc_start_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1000-1-1"));

	[SerializeField]
	private string
		m_enc_end_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("9999-12-31"));

	/// <summary>
	/// Holds the complement of the value, so this initial -2 makes is_valid read as 1.
	/// </summary>
	[SerializeField]
	private int
		m_enc_is_valid = -2;

	/// <summary>
	/// The getter decodes Base64 back to UTF-8 text and the setter does the reverse, so "ab" is
	/// stored as "YWI=" and reads back as "ab"; if the field holds text that is not valid Base64,
	/// Convert.FromBase64String throws a FormatException on read.
	/// </summary>
	private string dec_gacha_id
	{
		get
		{
			return m_enc_gacha_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_gacha_id)) : null;
		}

		set
		{
			m_enc_gacha_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>
	/// Forwards to dec_gacha_id, so writes through this wrapper are encoded the same way as direct
	/// writes.
	/// </summary>
	private string m_gacha_id
	{
		get { return dec_gacha_id; }
		set { dec_gacha_id = value; }
	}

	public string gacha_id { get { return dec_gacha_id; } }

	private string dec_gacha_group_id
	{
		get
		{
			return m_enc_gacha_group_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_gacha_group_id)) : null;
		}

		set
		{
			m_enc_gacha_group_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_gacha_group_id
	{
		get { return dec_gacha_group_id; }
		set { dec_gacha_group_id = value; }
	}

	public string gacha_group_id { get { return dec_gacha_group_id; } }

	/// <summary>
	/// Complement is its own inverse, so the same ~ both encodes and decodes: setting 3 stores -4,
	/// and ~(-4) reads back 3.
	/// </summary>
	private int dec_type
	{
		get
		{
			return ~m_enc_type;
		}

		set
		{
			m_enc_type = ~value;
		}
	}

	private int
		m_type
	{
		get { return dec_type; }
		set { dec_type = value; }
	}

	public int type { get { return dec_type; } }

	private string dec_name
	{
		get
		{
			return m_enc_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_name)) : null;
		}

		set
		{
			m_enc_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_name
	{
		get { return dec_name; }
		set { dec_name = value; }
	}

	public string name { get { return dec_name; } }

	private string dec_banner
	{
		get
		{
			return m_enc_banner != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_banner)) : null;
		}

		set
		{
			m_enc_banner = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_banner
	{
		get { return dec_banner; }
		set { dec_banner = value; }
	}

	public string banner { get { return dec_banner; } }

	private string dec_start_date
	{
		get
		{
			return m_enc_start_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_start_date)) : null;
		}

		set
		{
			m_enc_start_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_start_date
	{
		get { return dec_start_date; }
		set { dec_start_date = value; }
	}

	public string start_date { get { return dec_start_date; } }

	private string dec_end_date
	{
		get
		{
			return m_enc_end_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_end_date)) : null;
		}

		set
		{
			m_enc_end_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_end_date
	{
		get { return dec_end_date; }
		set { dec_end_date = value; }
	}

	public string end_date { get { return dec_end_date; } }

	private string dec_description
	{
		get
		{
			return m_enc_description != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_description)) : null;
		}

		set
		{
			m_enc_description = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_description
	{
		get { return dec_description; }
		set { dec_description = value; }
	}

	public string description { get { return dec_description; } }

	/// <summary>
	/// XOR with one key on both sides undoes itself, since (v ^ k) ^ k is v; setting 5 stores
	/// 1815521796 ^ 5 and reading applies the key again.
	/// </summary>
	private int dec_no
	{
		get
		{
			return 1815521796 ^ m_enc_no;
		}

		set
		{
			m_enc_no = 1815521796 ^ value;
		}
	}

	private int
		m_no
	{
		get { return dec_no; }
		set { dec_no = value; }
	}

	public int no { get { return dec_no; } }

	private int dec_is_valid
	{
		get
		{
			return ~m_enc_is_valid;
		}

		set
		{
			m_enc_is_valid = ~value;
		}
	}

	private int
		m_is_valid
	{
		get { return dec_is_valid; }
		set { dec_is_valid = value; }
	}

	public int is_valid { get { return dec_is_valid; } }

	/// <summary>
	/// Returns false for a null dictionary or as soon as any _parse call fails; fields parsed
	/// before the failure keep their new values and later ones keep their old ones, so a false
	/// result can leave the record partly updated.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data )
	{
		if( i_Data == null )
		{
			return false;
		}

		// C# cannot pass a property by ref, so each field is decoded into a local, parsed in
		// place, and encoded back only after _parse succeeds.
		var __gacha_id = dec_gacha_id;
		if( !_parse ( ref __gacha_id, i_Data, "gacha_id", true ) ) { return false; }
		dec_gacha_id = __gacha_id;

		var __gacha_group_id = dec_gacha_group_id;
		if( !_parse ( ref __gacha_group_id, i_Data, "gacha_group_id", true ) ) { return false; }
		dec_gacha_group_id = __gacha_group_id;

		var __type = dec_type;
		if( !_parse ( ref __type, i_Data, "type" ) ) { return false; }
		dec_type = __type;

		var __name = dec_name;
		if( !_parse ( ref __name, i_Data, "name", true ) ) { return false; }
		dec_name = __name;

		var __banner = dec_banner;
		if( !_parse ( ref __banner, i_Data, "banner", true ) ) { return false; }
		dec_banner = __banner;

		var __start_date = dec_start_date;
		if( !_parse ( ref __start_date, i_Data, "start_date", true ) ) { return false; }
		dec_start_date = __start_date;

		var __end_date = dec_end_date;
		if( !_parse ( ref __end_date, i_Data, "end_date", true ) ) { return false; }
		dec_end_date = __end_date;

		var __description = dec_description;
		// description is the one string field here whose fourth _parse argument is false, unlike
		// the others.
		if( !_parse ( ref __description, i_Data, "description", false ) ) { return false; }
		dec_description = __description;

		var __no = dec_no;
		if( !_parse ( ref __no, i_Data, "no" ) ) { return false; }
		dec_no = __no;

		var __is_valid = dec_is_valid;
		if( !_parse ( ref __is_valid, i_Data, "is_valid" ) ) { return false; }
		dec_is_valid = __is_valid;

		return true;
	}

	/// <summary>
	/// Decoded values are joined in declaration order with commas and a closing semicolon; null
	/// strings concatenate as empty, so gacha_id "g1", gacha_group_id "g", type 2, name "N", banner
	/// "b", default dates, null description, no 5 and is_valid 1 give
	/// "g1,g,2,N,b,1000-1-1,9999-12-31,,5,1;".
	/// </summary>
	public string getCombinationData()
	{
		var sb = new System.Text.StringBuilder();
		return sb.Append(
				dec_gacha_id+","+dec_gacha_group_id+","+dec_type+","+dec_name+","+dec_banner+","+dec_start_date+","+dec_end_date+","+dec_description+","+dec_no+","+dec_is_valid+";"
			).ToString();
	}
}

/// <summary>
/// Record NR_parts_mst_gacha_detail, built the same way: two Base64-encoded ids, five plain rarity
/// doubles and one encoded int.
/// </summary>
[Serializable]
public class NR_parts_mst_gacha_detail : NR_Base_parts
{
	[SerializeField]
	private string
		m_enc_gacha_detail_id;

	[SerializeField]
	private string
		m_enc_gacha_id;

	/// <summary>
	/// The rarity values are stored as plain doubles with no encoding, and their getters return the
	/// fields directly.
	/// </summary>
	[SerializeField]
	private double
		m_rarity_c;

	[SerializeField]
	private double
		m_rarity_uc;

	[SerializeField]
	private double
		m_rarity_r;

	[SerializeField]
	private double
		m_rarity_sr;

	[SerializeField]
	private double
		m_rarity_ur;

	/// <summary>
	/// The key used by dec_stepup_num is the complement of this initial value, so a fresh instance
	/// reads stepup_num as 0.
	/// </summary>
	[SerializeField]
	private int m_enc_stepup_num = 966805670;

	private string dec_gacha_detail_id
	{
		get
		{
			return m_enc_gacha_detail_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_gacha_detail_id)) : null;
		}

		set
		{
			m_enc_gacha_detail_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_gacha_detail_id
	{
		get { return dec_gacha_detail_id; }
		set { dec_gacha_detail_id = value; }
	}

	public string gacha_detail_id { get { return dec_gacha_detail_id; } }

	private string dec_gacha_id
	{
		get
		{
			return m_enc_gacha_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_gacha_id)) : null;
		}

		set
		{
			m_enc_gacha_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_gacha_id
	{
		get { return dec_gacha_id; }
		set { dec_gacha_id = value; }
	}

	public string gacha_id { get { return dec_gacha_id; } }

	public double rarity_c { get { return m_rarity_c; } }

	public double rarity_uc { get { return m_rarity_uc; } }

	public double rarity_r { get { return m_rarity_r; } }

	public double rarity_sr { get { return m_rarity_sr; } }

	public double rarity_ur { get { return m_rarity_ur; } }

	/// <summary>
	/// Setting v stores -966805671 ^ ~v; reading XORs with the same constant, which gives back ~v,
	/// and complements it again to return v.
	/// </summary>
	private int dec_stepup_num
	{
		get
		{
			return ~(-966805671 ^ m_enc_stepup_num);
		}

		set
		{
			m_enc_stepup_num = -966805671 ^ ~value;
		}
	}

	private int
		m_stepup_num
	{
		get { return dec_stepup_num; }
		set { dec_stepup_num = value; }
	}

	public int stepup_num { get { return dec_stepup_num; } }

	public override bool initialize( Dictionary<object, object> i_Data )
	{
		if( i_Data == null )
		{
			return false;
		}

		var __gacha_detail_id = dec_gacha_detail_id;
		if( !_parse ( ref __gacha_detail_id, i_Data, "gacha_detail_id", true ) ) { return false; }
		dec_gacha_detail_id = __gacha_detail_id;

		var __gacha_id = dec_gacha_id;
		if( !_parse ( ref __gacha_id, i_Data, "gacha_id", true ) ) { return false; }
		dec_gacha_id = __gacha_id;

		// The rarity fields are plain fields, so unlike the encoded values they can go to _parse
		// by ref directly with no local copy.
		if( !_parse ( ref m_rarity_c, i_Data, "rarity_c" ) ) { return false; }

		if( !_parse ( ref m_rarity_uc, i_Data, "rarity_uc" ) ) { return false; }

		if( !_parse ( ref m_rarity_r, i_Data, "rarity_r" ) ) { return false; }

		if( !_parse ( ref m_rarity_sr, i_Data, "rarity_sr" ) ) { return false; }

		if( !_parse ( ref m_rarity_ur, i_Data, "rarity_ur" ) ) { return false; }

		var __stepup_num = dec_stepup_num;
		if( !_parse ( ref __stepup_num, i_Data, "stepup_num" ) ) { return false; }
		dec_stepup_num = __stepup_num;

		return true;
	}

	public string getCombinationData()
	{
		var sb = new System.Text.StringBuilder();
		// The doubles are turned into text with the invariant culture, so the decimal separator
		// is always a period.
		return sb.Append(
				System.FormattableString.Invariant($"{dec_gacha_detail_id},{dec_gacha_id},{m_rarity_c},{m_rarity_uc},{m_rarity_r},{m_rarity_sr},{m_rarity_ur},{dec_stepup_num};")
			).ToString();
	}
}

/// <summary>
/// Record NR_parts_mst_gacha_discount; it follows the same encode-on-set, decode-on-get pattern,
/// with Base64 strings and int values under complement, XOR, or both.
/// </summary>
[Serializable]
public class NR_parts_mst_gacha_discount : NR_Base_parts
{
	[SerializeField]
	private string
		m_enc_gacha_discount_id;

	[SerializeField]
	private string
		m_enc_gacha_price_id;

	[SerializeField]
	private int
		m_enc_price;

	[SerializeField]
	private string
		m_enc_balloon_message;

	/// <summary>
	/// As with stepup_num, the key in dec_total_num is the complement of this initial value, so
	/// total_num starts at 0.
	/// </summary>
	[SerializeField]
	private int m_enc_total_num = 1492412671;

	/// <summary>
	/// Matches the XOR key in dec_daily_num, so daily_num reads 0 until initialize sets it.
	/// </summary>
	[SerializeField]
	private int m_enc_daily_num = 1350588842;

	[SerializeField]
	private string
		m_enc_start_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1000-1-1"));

	[SerializeField]
	private string
		m_enc_end_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("9999-12-31"));

	/// <summary>
	/// Matches the XOR key in dec_balloon_color, so balloon_color reads 0 until initialize sets it.
	/// </summary>
	[SerializeField]
	private int m_enc_balloon_color = 955131746;

	private string dec_gacha_discount_id
	{
		get
		{
			return m_enc_gacha_discount_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_gacha_discount_id)) : null;
		}

		set
		{
			m_enc_gacha_discount_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_gacha_discount_id
	{
		get { return dec_gacha_discount_id; }
		set { dec_gacha_discount_id = value; }
	}

	public string gacha_discount_id { get { return dec_gacha_discount_id; } }

	private string dec_gacha_price_id
	{
		get
		{
			return m_enc_gacha_price_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_gacha_price_id)) : null;
		}

		set
		{
			m_enc_gacha_price_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_gacha_price_id
	{
		get { return dec_gacha_price_id; }
		set { dec_gacha_price_id = value; }
	}

	public string gacha_price_id { get { return dec_gacha_price_id; } }

	/// <summary>
	/// Complement encoding as with type in the first record; an unset field of 0 reads as price -1.
	/// </summary>
	private int dec_price
	{
		get
		{
			return ~m_enc_price;
		}

		set
		{
			m_enc_price = ~value;
		}
	}

	private int
		m_price
	{
		get { return dec_price; }
		set { dec_price = value; }
	}

	public int price { get { return dec_price; } }

	/// <summary>
	/// Round trip: setting v stores -1492412672 ^ ~v, and the getter XORs the constant back out and
	/// complements to return v.
	/// </summary>
	private int dec_total_num
	{
		get
		{
			return ~(-1492412672 ^ m_enc_total_num);
		}

		set
		{
			m_enc_total_num = -1492412672 ^ ~value;
		}
	}

	private int
		m_total_num
	{
		get { return dec_total_num; }
		set { dec_total_num = value; }
	}

	public int total_num { get { return dec_total_num; } }

	private int dec_daily_num
	{
		get
		{
			return 1350588842 ^ m_enc_daily_num;
		}

		set
		{
			m_enc_daily_num = 1350588842 ^ value;
		}
	}

	private int
		m_daily_num
	{
		get { return dec_daily_num; }
		set { dec_daily_num = value; }
	}

	public int daily_num { get { return dec_daily_num; } }

	private string dec_start_date
	{
		get
		{
			return m_enc_start_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_start_date)) : null;
		}

		set
		{
			m_enc_start_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_start_date
	{
		get { return dec_start_date; }
		set { dec_start_date = value; }
	}

	public string start_date { get { return dec_start_date; } }

	private string dec_end_date
	{
		get
		{
			return m_enc_end_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_end_date)) : null;
		}

		set
		{
			m_enc_end_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_end_date
	{
		get { return dec_end_date; }
		set { dec_end_date = value; }
	}

	public string end_date { get { return dec_end_date; } }

	private string dec_balloon_message
	{
		get
		{
			return m_enc_balloon_message != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_enc_balloon_message)) : null;
		}

		set
		{
			m_enc_balloon_message = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string
		m_balloon_message
	{
		get { return dec_balloon_message; }
		set { dec_balloon_message = value; }
	}

	public string balloon_message { get { return dec_balloon_message; } }

	private int dec_balloon_color
	{
		get
		{
			return 955131746 ^ m_enc_balloon_color;
		}

		set
		{
			m_enc_balloon_color = 955131746 ^ value;
		}
	}

	private int
		m_balloon_color
	{
		get { return dec_balloon_color; }
		set { dec_balloon_color = value; }
	}

	public int balloon_color { get { return dec_balloon_color; } }

	/// <summary>
	/// Same flow as the other initialize methods: a null dictionary or the first failing _parse
	/// returns false and leaves the fields already parsed overwritten. balloon_message is the only
	/// field here passed false as the fourth argument.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data )
	{
		if( i_Data == null )
		{
			return false;
		}

		var __gacha_discount_id = dec_gacha_discount_id;
		if( !_parse ( ref __gacha_discount_id, i_Data, "gacha_discount_id", true ) ) { return false; }
		dec_gacha_discount_id = __gacha_discount_id;

		var __gacha_price_id = dec_gacha_price_id;
		if( !_parse ( ref __gacha_price_id, i_Data, "gacha_price_id", true ) ) { return false; }
		dec_gacha_price_id = __gacha_price_id;

		var __price = dec_price;
		if( !_parse ( ref __price, i_Data, "price" ) ) { return false; }
		dec_price = __price;

		var __total_num = dec_total_num;
		if( !_parse ( ref __total_num, i_Data, "total_num" ) ) { return false; }
		dec_total_num = __total_num;

		var __daily_num = dec_daily_num;
		if( !_parse ( ref __daily_num, i_Data, "daily_num" ) ) { return false; }
		dec_daily_num = __daily_num;

		var __start_date = dec_start_date;
		if( !_parse ( ref __start_date, i_Data, "start_date", true ) ) { return false; }
		dec_start_date = __start_date;

		var __end_date = dec_end_date;
		if( !_parse ( ref __end_date, i_Data, "end_date", true ) ) { return false; }
		dec_end_date = __end_date;

		var __balloon_message = dec_balloon_message;
		if( !_parse ( ref __balloon_message, i_Data, "balloon_message", false ) ) { return false; }
		dec_balloon_message = __balloon_message;

		var __balloon_color = dec_balloon_color;
		if( !_parse ( ref __balloon_color, i_Data, "balloon_color" ) ) { return false; }
		dec_balloon_color = __balloon_color;

		return true;
	}

	/// <summary>
	/// Produces one line in field order (discount id, price id, price, total, daily, start, end,
	/// message, color) ended by a semicolon; a null message becomes an empty entry between two
	/// commas.
	/// </summary>
	public string getCombinationData()
	{
		var sb = new System.Text.StringBuilder();
		return sb.Append(
				dec_gacha_discount_id+","+dec_gacha_price_id+","+dec_price+","+dec_total_num+","+dec_daily_num+","+dec_start_date+","+dec_end_date+","+dec_balloon_message+","+dec_balloon_color+";"
			).ToString();
	}
}
