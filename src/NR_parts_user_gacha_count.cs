/*
 * Holds one user gacha count record: two long IDs, four strings and one int count. initialize
 * fills these values from a key/value dictionary, and read-only public properties expose them.
 * Each value lives only in an enc_ field in encoded form. Every read or write goes through a
 * private dec_ property that encodes on set and decodes on get, so the public and m_ properties
 * all see the same data. getCombinationData turns the decoded values into one comma-separated
 * record ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// ユーザガチャカウント
/// </summary>
[Serializable]
public class NR_parts_user_gacha_count : NR_Base_parts
{
	/// <summary>
	/// The enc_ fields hold encoded values and are reached only through their dec_ property;
	/// reading one raw gives a different number or a Base64 string rather than the real value.
	/// </summary>
	private long enc_user_gacha_count_id;
	private long enc_user_id;
	private string enc_count_date;
	private string enc_gacha_group_id;
	private string enc_gacha_price_id;
	private string enc_gacha_discount_id;
	/// <summary>
	/// Starts at -1 so that dec_purchase_count, which applies bitwise NOT, reads 0 before
	/// initialize runs: ~(-1) = 0.
	/// </summary>
	private int enc_purchase_count = -1;

	/// <summary>
	/// ユーザガチャカウントID
	/// </summary>
	private long dec_user_gacha_count_id
	{
		get
		{
			// Bitwise NOT is its own inverse, so the set below followed by this get returns the
			// value unchanged; while the field still holds its default 0, this reads as -1.
			return ~this.enc_user_gacha_count_id;
		}
		set
		{
			this.enc_user_gacha_count_id = ~value;
		}
	}

	/// <summary>
	/// Private pass-through to dec_user_gacha_count_id; the same pattern repeats for every value in
	/// the class, so all paths share one stored field.
	/// </summary>
	private long m_user_gacha_count_id
	{
		get
		{
			return this.dec_user_gacha_count_id;
		}
		set
		{
			this.dec_user_gacha_count_id = value;
		}
	}

	/// <summary>
	/// Read-only; within this class the value is set only by initialize.
	/// </summary>
	public long user_gacha_count_id
	{
		get
		{
			return this.dec_user_gacha_count_id;
		}
	}

	/// <summary>
	/// ユーザID
	/// </summary>
	private long dec_user_id
	{
		get
		{
			// XOR with the same constant on get and set cancels out, so a stored value reads back
			// unchanged; an untouched field (0) reads as the constant itself.
			return 2135760544L ^ this.enc_user_id;
		}
		set
		{
			this.enc_user_id = (2135760544L ^ value);
		}
	}

	private long m_user_id
	{
		get
		{
			return this.dec_user_id;
		}
		set
		{
			this.dec_user_id = value;
		}
	}

	public long user_id
	{
		get
		{
			return this.dec_user_id;
		}
	}

	/// <summary>
	/// カウント日
	/// </summary>
	private string dec_count_date
	{
		get
		{
			// Strings are kept as Base64 of their UTF-8 bytes; null stays null in both directions,
			// and any string round-trips exactly.
			return (this.enc_count_date != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_count_date)) : null;
		}
		set
		{
			this.enc_count_date = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_count_date
	{
		get
		{
			return this.dec_count_date;
		}
		set
		{
			this.dec_count_date = value;
		}
	}

	public string count_date
	{
		get
		{
			return this.dec_count_date;
		}
	}

	/// <summary>
	/// ガチャグループマスタID
	/// </summary>
	private string dec_gacha_group_id
	{
		get
		{
			return (this.enc_gacha_group_id != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_gacha_group_id)) : null;
		}
		set
		{
			this.enc_gacha_group_id = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_gacha_group_id
	{
		get
		{
			return this.dec_gacha_group_id;
		}
		set
		{
			this.dec_gacha_group_id = value;
		}
	}

	public string gacha_group_id
	{
		get
		{
			return this.dec_gacha_group_id;
		}
	}

	/// <summary>
	/// ガチャ価格ID
	/// </summary>
	private string dec_gacha_price_id
	{
		get
		{
			return (this.enc_gacha_price_id != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_gacha_price_id)) : null;
		}
		set
		{
			this.enc_gacha_price_id = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_gacha_price_id
	{
		get
		{
			return this.dec_gacha_price_id;
		}
		set
		{
			this.dec_gacha_price_id = value;
		}
	}

	public string gacha_price_id
	{
		get
		{
			return this.dec_gacha_price_id;
		}
	}

	/// <summary>
	/// ガチャ割引ID
	/// </summary>
	private string dec_gacha_discount_id
	{
		get
		{
			return (this.enc_gacha_discount_id != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_gacha_discount_id)) : null;
		}
		set
		{
			this.enc_gacha_discount_id = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_gacha_discount_id
	{
		get
		{
			return this.dec_gacha_discount_id;
		}
		set
		{
			this.dec_gacha_discount_id = value;
		}
	}

	public string gacha_discount_id
	{
		get
		{
			return this.dec_gacha_discount_id;
		}
	}

	/// <summary>
	/// 購入回数
	/// </summary>
	private int dec_purchase_count
	{
		get
		{
			return ~this.enc_purchase_count;
		}
		set
		{
			this.enc_purchase_count = ~value;
		}
	}

	private int m_purchase_count
	{
		get
		{
			return this.dec_purchase_count;
		}
		set
		{
			this.dec_purchase_count = value;
		}
	}

	public int purchase_count
	{
		get
		{
			return this.dec_purchase_count;
		}
	}

	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary fails before any field is touched.
		if (i_Data == null)
		{
			return false;
		}
		// Each step hands _parse the current decoded value by ref and stores the result back
		// through the encoding setter only when _parse returns true.
		long num = this.dec_user_gacha_count_id;
		if (!base._parse(ref num, i_Data, "user_gacha_count_id"))
		{
			// Failure returns at once: fields already parsed keep their new values and the rest
			// keep their old ones, so a false result can leave the object partly updated.
			return false;
		}
		this.dec_user_gacha_count_id = num;
		long num2 = this.dec_user_id;
		if (!base._parse(ref num2, i_Data, "user_id"))
		{
			return false;
		}
		this.dec_user_id = num2;
		string text = this.dec_count_date;
		if (!base._parse(ref text, i_Data, "count_date", true))
		{
			return false;
		}
		this.dec_count_date = text;
		string text2 = this.dec_gacha_group_id;
		if (!base._parse(ref text2, i_Data, "gacha_group_id", true))
		{
			return false;
		}
		this.dec_gacha_group_id = text2;
		string text3 = this.dec_gacha_price_id;
		if (!base._parse(ref text3, i_Data, "gacha_price_id", true))
		{
			return false;
		}
		this.dec_gacha_price_id = text3;
		string text4 = this.dec_gacha_discount_id;
		// This is the only string parsed here with false as the last argument; the other three
		// strings pass true.
		if (!base._parse(ref text4, i_Data, "gacha_discount_id", false))
		{
			return false;
		}
		this.dec_gacha_discount_id = text4;
		int num3 = this.dec_purchase_count;
		if (!base._parse(ref num3, i_Data, "purchase_count"))
		{
			return false;
		}
		this.dec_purchase_count = num3;
		return true;
	}

	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Concatenates decoded values in declaration order, and string.Concat writes a null string
		// as empty; id 5, user 7, date "d", group "g", price "p", no discount and count 2 give
		// "5,7,d,g,p,,2;".
		return stringBuilder.Append(string.Concat(new object[]
		{
			this.dec_user_gacha_count_id,
			",",
			this.dec_user_id,
			",",
			this.dec_count_date,
			",",
			this.dec_gacha_group_id,
			",",
			this.dec_gacha_price_id,
			",",
			this.dec_gacha_discount_id,
			",",
			this.dec_purchase_count,
			";"
		})).ToString();
	}
}
