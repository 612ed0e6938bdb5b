/*
 * Holds one record of six values read from a dictionary, using the same three layers: an encoded
 * enc_ field, a converting dec_ property and a forwarding m_ property. Only the public getters are
 * visible outside. initialize fills the values in declaration order through _parse, and
 * getCombinationData emits them as one comma-separated line ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_user_friend : NR_Base_parts
{
	private long enc_user_friend_id;

	private long enc_user_id;

	private long enc_friend_user_id;

	private int enc_status;

	private string enc_request_date;

	/// <summary>
	/// -1 is ~0, so is_check reads 0 until initialize assigns it.
	/// </summary>
	private int enc_is_check = -1;

	private long dec_user_friend_id
	{
		get
		{
			// XOR alone, with one constant for both directions, so K ^ (K ^ v) returns v.
			return 1955774711L ^ enc_user_friend_id;
		}
		set
		{
			enc_user_friend_id = 1955774711L ^ value;
		}
	}

	private long m_user_friend_id
	{
		get
		{
			return dec_user_friend_id;
		}
		set
		{
			dec_user_friend_id = value;
		}
	}

	public long user_friend_id
	{
		get
		{
			return dec_user_friend_id;
		}
	}

	private long dec_user_id
	{
		get
		{
			// The setter stores K ^ ~v and the getter reverses both steps; for 7, the getter
			// computes ~(K ^ (K ^ ~7)) = ~~7 = 7.
			return ~(-2025056897L ^ enc_user_id);
		}
		set
		{
			enc_user_id = -2025056897L ^ ~value;
		}
	}

	private long m_user_id
	{
		get
		{
			return dec_user_id;
		}
		set
		{
			dec_user_id = value;
		}
	}

	public long user_id
	{
		get
		{
			return dec_user_id;
		}
	}

	private long dec_friend_user_id
	{
		get
		{
			return ~(512112498L ^ enc_friend_user_id);
		}
		set
		{
			enc_friend_user_id = 512112498L ^ ~value;
		}
	}

	private long m_friend_user_id
	{
		get
		{
			return dec_friend_user_id;
		}
		set
		{
			dec_friend_user_id = value;
		}
	}

	public long friend_user_id
	{
		get
		{
			return dec_friend_user_id;
		}
	}

	private int dec_status
	{
		get
		{
			// XOR only, with no inversion here. Reusing the same constant on read restores the
			// value.
			return -1023106421 ^ enc_status;
		}
		set
		{
			enc_status = -1023106421 ^ value;
		}
	}

	private int m_status
	{
		get
		{
			return dec_status;
		}
		set
		{
			dec_status = value;
		}
	}

	public int status
	{
		get
		{
			return dec_status;
		}
	}

	private string dec_request_date
	{
		get
		{
			// Null stays null. Other strings round-trip through UTF-8 bytes and Base64.
			return enc_request_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_request_date)) : null;
		}
		set
		{
			enc_request_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_request_date
	{
		get
		{
			return dec_request_date;
		}
		set
		{
			dec_request_date = value;
		}
	}

	public string request_date
	{
		get
		{
			return dec_request_date;
		}
	}

	private int dec_is_check
	{
		get
		{
			return ~enc_is_check;
		}
		set
		{
			enc_is_check = ~value;
		}
	}

	private int m_is_check
	{
		get
		{
			return dec_is_check;
		}
		set
		{
			dec_is_check = value;
		}
	}

	public int is_check
	{
		get
		{
			return dec_is_check;
		}
	}

	/// <summary>
	/// A null dictionary returns false before any field changes. A failing key returns false with
	/// the earlier fields already overwritten.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		long outValue = user_friend_id;
		if (!_parse(ref outValue, i_Data, "user_friend_id"))
		{
			return false;
		}
		m_user_friend_id = outValue;
		long outValue2 = user_id;
		if (!_parse(ref outValue2, i_Data, "user_id"))
		{
			return false;
		}
		m_user_id = outValue2;
		long outValue3 = friend_user_id;
		if (!_parse(ref outValue3, i_Data, "friend_user_id"))
		{
			return false;
		}
		m_friend_user_id = outValue3;
		int outValue4 = status;
		if (!_parse(ref outValue4, i_Data, "status"))
		{
			return false;
		}
		m_status = outValue4;
		string outValue5 = request_date;
		// request_date is the only string in this record and is parsed with true as the fourth
		// argument.
		if (!_parse(ref outValue5, i_Data, "request_date", true))
		{
			return false;
		}
		m_request_date = outValue5;
		int outValue6 = is_check;
		if (!_parse(ref outValue6, i_Data, "is_check"))
		{
			return false;
		}
		m_is_check = outValue6;
		return true;
	}

	/// <summary>
	/// Fields come out in initialize's order. A null request_date leaves an empty slot between two
	/// commas.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.Append(user_friend_id + "," + user_id + "," + friend_user_id + "," + status + "," + request_date + "," + is_check + ";").ToString();
	}
}
