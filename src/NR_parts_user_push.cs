/*
 * Holds one record of nine values read from a dictionary. Each value is stored in a transformed
 * enc_ field, converted by a dec_ property, written through an m_ property and exposed by a
 * get-only property. Before initialize runs, the two string values read "0" and the two flag ints
 * read 0, because their initializers encode those values. initialize then reads all nine keys in
 * declaration order through _parse and stops at the first failure, and getCombinationData joins
 * the decoded values into one semicolon-terminated line.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_user_push : NR_Base_parts
{
	private long enc_push_id;

	private string enc_device_token;

	private int enc_os_type;

	private int enc_platform;

	private long enc_user_id;

	/// <summary>
	/// Initialized to the Base64 of "0", so permission_status reads "0" rather than null before
	/// initialize. flag_status below does the same.
	/// </summary>
	private string enc_permission_status = Convert.ToBase64String(Encoding.UTF8.GetBytes("0"));

	private string enc_flag_status = Convert.ToBase64String(Encoding.UTF8.GetBytes("0"));

	/// <summary>
	/// The initializer is the bit inverse of the -1772655582 constant, so the getter computes ~(K ^
	/// ~K) = ~(-1) = 0, and flag_friend_requested reads 0 by default.
	/// </summary>
	private int enc_flag_friend_requested = 1772655581;

	/// <summary>
	/// -1 is ~0, so this flag also reads 0 until assigned.
	/// </summary>
	private int enc_flag_friend_request_accepted = -1;

	private long dec_push_id
	{
		get
		{
			// The setter stores K ^ ~v and the getter computes ~(K ^ (K ^ ~v)) = v, so any push_id
			// round-trips unchanged.
			return ~(774962013L ^ enc_push_id);
		}
		set
		{
			enc_push_id = 774962013L ^ ~value;
		}
	}

	private long m_push_id
	{
		get
		{
			return dec_push_id;
		}
		set
		{
			dec_push_id = value;
		}
	}

	public long push_id
	{
		get
		{
			return dec_push_id;
		}
	}

	private string dec_device_token
	{
		get
		{
			// A null token stays null. Any other token is held as Base64 of its UTF-8 bytes.
			return enc_device_token != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_device_token)) : null;
		}
		set
		{
			enc_device_token = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_device_token
	{
		get
		{
			return dec_device_token;
		}
		set
		{
			dec_device_token = value;
		}
	}

	public string device_token
	{
		get
		{
			return dec_device_token;
		}
	}

	private int dec_os_type
	{
		get
		{
			return ~(-892483035 ^ enc_os_type);
		}
		set
		{
			enc_os_type = -892483035 ^ ~value;
		}
	}

	private int m_os_type
	{
		get
		{
			return dec_os_type;
		}
		set
		{
			dec_os_type = value;
		}
	}

	public int os_type
	{
		get
		{
			return dec_os_type;
		}
	}

	private int dec_platform
	{
		get
		{
			// Bit inversion alone: platform 2 is kept as -3.
			return ~enc_platform;
		}
		set
		{
			enc_platform = ~value;
		}
	}

	private int m_platform
	{
		get
		{
			return dec_platform;
		}
		set
		{
			dec_platform = value;
		}
	}

	public int platform
	{
		get
		{
			return dec_platform;
		}
	}

	private long dec_user_id
	{
		get
		{
			return ~(-1259606885L ^ enc_user_id);
		}
		set
		{
			enc_user_id = -1259606885L ^ ~value;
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

	private string dec_permission_status
	{
		get
		{
			return enc_permission_status != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_permission_status)) : null;
		}
		set
		{
			enc_permission_status = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_permission_status
	{
		get
		{
			return dec_permission_status;
		}
		set
		{
			dec_permission_status = value;
		}
	}

	public string permission_status
	{
		get
		{
			return dec_permission_status;
		}
	}

	private string dec_flag_status
	{
		get
		{
			return enc_flag_status != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_flag_status)) : null;
		}
		set
		{
			enc_flag_status = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_flag_status
	{
		get
		{
			return dec_flag_status;
		}
		set
		{
			dec_flag_status = value;
		}
	}

	public string flag_status
	{
		get
		{
			return dec_flag_status;
		}
	}

	private int dec_flag_friend_requested
	{
		get
		{
			return ~(-1772655582 ^ enc_flag_friend_requested);
		}
		set
		{
			enc_flag_friend_requested = -1772655582 ^ ~value;
		}
	}

	private int m_flag_friend_requested
	{
		get
		{
			return dec_flag_friend_requested;
		}
		set
		{
			dec_flag_friend_requested = value;
		}
	}

	public int flag_friend_requested
	{
		get
		{
			return dec_flag_friend_requested;
		}
	}

	private int dec_flag_friend_request_accepted
	{
		get
		{
			return ~enc_flag_friend_request_accepted;
		}
		set
		{
			enc_flag_friend_request_accepted = ~value;
		}
	}

	private int m_flag_friend_request_accepted
	{
		get
		{
			return dec_flag_friend_request_accepted;
		}
		set
		{
			dec_flag_friend_request_accepted = value;
		}
	}

	public int flag_friend_request_accepted
	{
		get
		{
			return dec_flag_friend_request_accepted;
		}
	}

	/// <summary>
	/// Returns false for a null dictionary, or at the first key _parse rejects; values assigned
	/// before that key stay changed.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		long outValue = push_id;
		if (!_parse(ref outValue, i_Data, "push_id"))
		{
			return false;
		}
		m_push_id = outValue;
		string outValue2 = device_token;
		if (!_parse(ref outValue2, i_Data, "device_token", true))
		{
			return false;
		}
		m_device_token = outValue2;
		int outValue3 = os_type;
		if (!_parse(ref outValue3, i_Data, "os_type"))
		{
			return false;
		}
		m_os_type = outValue3;
		int outValue4 = platform;
		if (!_parse(ref outValue4, i_Data, "platform"))
		{
			return false;
		}
		m_platform = outValue4;
		long outValue5 = user_id;
		if (!_parse(ref outValue5, i_Data, "user_id"))
		{
			return false;
		}
		m_user_id = outValue5;
		// The local starts as the current value, which is "0" on a fresh object, so "0" is stored
		// again unless _parse changes it.
		string outValue6 = permission_status;
		if (!_parse(ref outValue6, i_Data, "permission_status", true))
		{
			return false;
		}
		m_permission_status = outValue6;
		string outValue7 = flag_status;
		if (!_parse(ref outValue7, i_Data, "flag_status", true))
		{
			return false;
		}
		m_flag_status = outValue7;
		int outValue8 = flag_friend_requested;
		if (!_parse(ref outValue8, i_Data, "flag_friend_requested"))
		{
			return false;
		}
		m_flag_friend_requested = outValue8;
		int outValue9 = flag_friend_request_accepted;
		if (!_parse(ref outValue9, i_Data, "flag_friend_request_accepted"))
		{
			return false;
		}
		m_flag_friend_request_accepted = outValue9;
		return true;
	}

	/// <summary>
	/// Nine decoded values in initialize's order, separated by commas and ending with a semicolon.
	/// Null strings become empty fields.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.Append(push_id + "," + device_token + "," + os_type + "," + platform + "," + user_id + "," + permission_status + "," + flag_status + "," + flag_friend_requested + "," + flag_friend_request_accepted + ";").ToString();
	}
}
