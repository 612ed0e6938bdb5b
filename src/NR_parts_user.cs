/*
 * Holds one user record read from a dictionary, keeping each value in memory only in a transformed
 * form and handing plain values out through get-only public properties. Each value has three
 * layers: an enc_ field with the stored form, a private dec_ property that converts to and from
 * it, and a private m_ property that forwards to dec_ and is what initialize writes through.
 * initialize must run before the public properties carry parsed data; it reads twelve keys in a
 * fixed order through the base class's _parse and stops at the first failure. getCombinationData
 * then joins the twelve decoded values into one delimited line.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_user : NR_Base_parts
{
	private long enc_user_id;

	private string enc_device_id;

	private long enc_player_id;

	private string enc_name;

	private int enc_type;

	private int enc_os_type;

	private string enc_os_info;

	private string enc_device_model;

	private string enc_birthday;

	private int enc_status;

	/// <summary>
	/// The initializer equals ~1762756519, so dec_ban_status computes ~(1762756519 ^ ~1762756519) =
	/// ~(-1) = 0, and ban_status reads 0 until initialize assigns it.
	/// </summary>
	private int enc_ban_status = -1762756520;

	/// <summary>
	/// -1 is the bit inverse of 0, so platform reads 0 before initialize runs.
	/// </summary>
	private int enc_platform = -1;

	private long dec_user_id
	{
		get
		{
			// XOR with one constant serves as both encoder and decoder: storing v writes K ^ v,
			// and reading gives K ^ (K ^ v) = v.
			return 1367908684L ^ enc_user_id;
		}
		set
		{
			enc_user_id = 1367908684L ^ value;
		}
	}

	/// <summary>
	/// The m_ layer is the only writable path to a value; initialize assigns through it, while the
	/// public property below has no setter.
	/// </summary>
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

	private string dec_device_id
	{
		get
		{
			// A null string stays null. Any other string is kept as the Base64 of its UTF-8 bytes,
			// so "0" is stored as "MA==" and decoded back to "0".
			return enc_device_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_device_id)) : null;
		}
		set
		{
			enc_device_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_device_id
	{
		get
		{
			return dec_device_id;
		}
		set
		{
			dec_device_id = value;
		}
	}

	public string device_id
	{
		get
		{
			return dec_device_id;
		}
	}

	private long dec_player_id
	{
		get
		{
			// Plain bit inversion with no constant: storing 5 writes ~5 = -6, and reading computes
			// ~(-6) = 5.
			return ~enc_player_id;
		}
		set
		{
			enc_player_id = ~value;
		}
	}

	private long m_player_id
	{
		get
		{
			return dec_player_id;
		}
		set
		{
			dec_player_id = value;
		}
	}

	public long player_id
	{
		get
		{
			return dec_player_id;
		}
	}

	private string dec_name
	{
		get
		{
			return enc_name != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_name)) : null;
		}
		set
		{
			enc_name = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_name
	{
		get
		{
			return dec_name;
		}
		set
		{
			dec_name = value;
		}
	}

	public string name
	{
		get
		{
			return dec_name;
		}
	}

	private int dec_type
	{
		get
		{
			// The setter inverts and then XORs, storing K ^ ~v. The getter undoes the steps in
			// reverse: ~(K ^ (K ^ ~v)) = ~~v = v, so every int round-trips unchanged.
			return ~(-1933752837 ^ enc_type);
		}
		set
		{
			enc_type = -1933752837 ^ ~value;
		}
	}

	private int m_type
	{
		get
		{
			return dec_type;
		}
		set
		{
			dec_type = value;
		}
	}

	public int type
	{
		get
		{
			return dec_type;
		}
	}

	private int dec_os_type
	{
		get
		{
			return ~enc_os_type;
		}
		set
		{
			enc_os_type = ~value;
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

	private string dec_os_info
	{
		get
		{
			return enc_os_info != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_os_info)) : null;
		}
		set
		{
			enc_os_info = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_os_info
	{
		get
		{
			return dec_os_info;
		}
		set
		{
			dec_os_info = value;
		}
	}

	public string os_info
	{
		get
		{
			return dec_os_info;
		}
	}

	private string dec_device_model
	{
		get
		{
			return enc_device_model != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_device_model)) : null;
		}
		set
		{
			enc_device_model = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_device_model
	{
		get
		{
			return dec_device_model;
		}
		set
		{
			dec_device_model = value;
		}
	}

	public string device_model
	{
		get
		{
			return dec_device_model;
		}
	}

	private string dec_birthday
	{
		get
		{
			return enc_birthday != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_birthday)) : null;
		}
		set
		{
			enc_birthday = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_birthday
	{
		get
		{
			return dec_birthday;
		}
		set
		{
			dec_birthday = value;
		}
	}

	public string birthday
	{
		get
		{
			return dec_birthday;
		}
	}

	private int dec_status
	{
		get
		{
			return ~(67131835 ^ enc_status);
		}
		set
		{
			enc_status = 67131835 ^ ~value;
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

	private int dec_ban_status
	{
		get
		{
			return ~(1762756519 ^ enc_ban_status);
		}
		set
		{
			enc_ban_status = 1762756519 ^ ~value;
		}
	}

	private int m_ban_status
	{
		get
		{
			return dec_ban_status;
		}
		set
		{
			dec_ban_status = value;
		}
	}

	public int ban_status
	{
		get
		{
			return dec_ban_status;
		}
	}

	private int dec_platform
	{
		get
		{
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

	/// <summary>
	/// Returns false at once for a null dictionary. Otherwise it returns false at the first _parse
	/// call that fails, and fields assigned for earlier keys keep their new values.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// Each local starts as the current decoded value and is passed by ref, so whatever _parse
		// leaves in it is what the next line stores.
		long outValue = user_id;
		if (!_parse(ref outValue, i_Data, "user_id"))
		{
			return false;
		}
		m_user_id = outValue;
		string outValue2 = device_id;
		if (!_parse(ref outValue2, i_Data, "device_id", true))
		{
			return false;
		}
		m_device_id = outValue2;
		long outValue3 = player_id;
		if (!_parse(ref outValue3, i_Data, "player_id"))
		{
			return false;
		}
		m_player_id = outValue3;
		string outValue4 = name;
		if (!_parse(ref outValue4, i_Data, "name", true))
		{
			return false;
		}
		m_name = outValue4;
		int outValue5 = type;
		if (!_parse(ref outValue5, i_Data, "type"))
		{
			return false;
		}
		m_type = outValue5;
		int outValue6 = os_type;
		if (!_parse(ref outValue6, i_Data, "os_type"))
		{
			return false;
		}
		m_os_type = outValue6;
		string outValue7 = os_info;
		if (!_parse(ref outValue7, i_Data, "os_info", true))
		{
			return false;
		}
		m_os_info = outValue7;
		string outValue8 = device_model;
		// device_model is the only key in this method whose _parse call passes false as the fourth
		// argument; every other string key passes true.
		if (!_parse(ref outValue8, i_Data, "device_model", false))
		{
			return false;
		}
		m_device_model = outValue8;
		string outValue9 = birthday;
		if (!_parse(ref outValue9, i_Data, "birthday", true))
		{
			return false;
		}
		m_birthday = outValue9;
		int outValue10 = status;
		if (!_parse(ref outValue10, i_Data, "status"))
		{
			return false;
		}
		m_status = outValue10;
		int outValue11 = ban_status;
		if (!_parse(ref outValue11, i_Data, "ban_status"))
		{
			return false;
		}
		m_ban_status = outValue11;
		int outValue12 = platform;
		if (!_parse(ref outValue12, i_Data, "platform"))
		{
			return false;
		}
		m_platform = outValue12;
		return true;
	}

	/// <summary>
	/// Emits the twelve decoded values in the same order initialize reads them, separated by commas
	/// and ending with a semicolon. A null string adds an empty field, because string concatenation
	/// treats null as empty.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.Append(user_id + "," + device_id + "," + player_id + "," + name + "," + type + "," + os_type + "," + os_info + "," + device_model + "," + birthday + "," + status + "," + ban_status + "," + platform + ";").ToString();
	}
}
