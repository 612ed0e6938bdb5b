/*
 * Holds one record of five values read from a dictionary. The two longs are stored XORed, or
 * inverted and XORed, and the three strings are stored as Base64 of UTF-8. Private m_ properties
 * forward writes to the dec_ converters, and get-only public properties read them. initialize
 * reads the keys in declaration order through _parse, and getCombinationData joins them into a
 * semicolon-terminated line.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_user_serial_code : NR_Base_parts
{
	private long enc_user_transition_id;

	private long enc_user_id;

	private string enc_serial_code_reward;

	private string enc_serial_code;

	private string enc_serial_code_series;

	private long dec_user_transition_id
	{
		get
		{
			// XOR only: the same constant applied twice returns the original, so K ^ (K ^ v) = v.
			return 1330754989L ^ enc_user_transition_id;
		}
		set
		{
			enc_user_transition_id = 1330754989L ^ value;
		}
	}

	private long m_user_transition_id
	{
		get
		{
			return dec_user_transition_id;
		}
		set
		{
			dec_user_transition_id = value;
		}
	}

	public long user_transition_id
	{
		get
		{
			return dec_user_transition_id;
		}
	}

	private long dec_user_id
	{
		get
		{
			// The setter stores K ^ ~v, and the getter's ~(K ^ stored) undoes both steps to give
			// back v.
			return ~(-1465228394L ^ enc_user_id);
		}
		set
		{
			enc_user_id = -1465228394L ^ ~value;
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

	private string dec_serial_code_reward
	{
		get
		{
			// Null stays null in both directions. Other strings round-trip through UTF-8 and
			// Base64.
			return enc_serial_code_reward != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_serial_code_reward)) : null;
		}
		set
		{
			enc_serial_code_reward = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_serial_code_reward
	{
		get
		{
			return dec_serial_code_reward;
		}
		set
		{
			dec_serial_code_reward = value;
		}
	}

	public string serial_code_reward
	{
		get
		{
			return dec_serial_code_reward;
		}
	}

	private string dec_serial_code
	{
		get
		{
			return enc_serial_code != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_serial_code)) : null;
		}
		set
		{
			enc_serial_code = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_serial_code
	{
		get
		{
			return dec_serial_code;
		}
		set
		{
			dec_serial_code = value;
		}
	}

	public string serial_code
	{
		get
		{
			return dec_serial_code;
		}
	}

	private string dec_serial_code_series
	{
		get
		{
			return enc_serial_code_series != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_serial_code_series)) : null;
		}
		set
		{
			enc_serial_code_series = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_serial_code_series
	{
		get
		{
			return dec_serial_code_series;
		}
		set
		{
			dec_serial_code_series = value;
		}
	}

	public string serial_code_series
	{
		get
		{
			return dec_serial_code_series;
		}
	}

	/// <summary>
	/// A null dictionary returns false with nothing changed. Otherwise the method returns false at
	/// the first key _parse rejects, and earlier fields keep their new values.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		long outValue = user_transition_id;
		if (!_parse(ref outValue, i_Data, "user_transition_id"))
		{
			return false;
		}
		m_user_transition_id = outValue;
		long outValue2 = user_id;
		if (!_parse(ref outValue2, i_Data, "user_id"))
		{
			return false;
		}
		m_user_id = outValue2;
		string outValue3 = serial_code_reward;
		// All three string keys in this record pass true as _parse's fourth argument.
		if (!_parse(ref outValue3, i_Data, "serial_code_reward", true))
		{
			return false;
		}
		m_serial_code_reward = outValue3;
		string outValue4 = serial_code;
		if (!_parse(ref outValue4, i_Data, "serial_code", true))
		{
			return false;
		}
		m_serial_code = outValue4;
		string outValue5 = serial_code_series;
		if (!_parse(ref outValue5, i_Data, "serial_code_series", true))
		{
			return false;
		}
		m_serial_code_series = outValue5;
		return true;
	}

	/// <summary>
	/// Five values in initialize's order, comma-separated and ending in a semicolon; a null string
	/// gives an empty field.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.Append(user_transition_id + "," + user_id + "," + serial_code_reward + "," + serial_code + "," + serial_code_series + ";").ToString();
	}
}
