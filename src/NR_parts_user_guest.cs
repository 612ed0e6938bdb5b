/*
 * Holds one guest record for a user: the record ID, the user ID, a string guest ID and an is_close
 * int. initialize fills these from a dictionary, and read-only properties expose them. Values sit
 * encoded in enc_ fields behind private dec_ properties that encode on set and decode on get.
 * getCombinationData emits them as one comma-separated record ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// ユーザーのGUEST（クローズの開催用）テーブル
/// </summary>
[Serializable]
public class NR_parts_user_guest : NR_Base_parts
{
	private long enc_user_guest_id;
	private long enc_user_id;
	private string enc_guest_id;
	/// <summary>
	/// -1 makes dec_is_close read ~(-1) = 0 before initialize; the two long IDs start at 0, so they
	/// read as the XOR constant and as -1 respectively.
	/// </summary>
	private int enc_is_close = -1;

	/// <summary>
	/// ユーザーのGUESTテーブルのID
	/// </summary>
	private long dec_user_guest_id
	{
		get
		{
			// XOR with one constant on both get and set, so the two operations cancel and a stored
			// ID reads back unchanged.
			return -1313651180L ^ this.enc_user_guest_id;
		}
		set
		{
			this.enc_user_guest_id = (-1313651180L ^ value);
		}
	}

	private long m_user_guest_id
	{
		get
		{
			return this.dec_user_guest_id;
		}
		set
		{
			this.dec_user_guest_id = value;
		}
	}

	public long user_guest_id
	{
		get
		{
			return this.dec_user_guest_id;
		}
	}

	/// <summary>
	/// ユーザのID
	/// </summary>
	private long dec_user_id
	{
		get
		{
			return ~this.enc_user_id;
		}
		set
		{
			this.enc_user_id = ~value;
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
	/// GUESTのID
	/// </summary>
	private string dec_guest_id
	{
		get
		{
			// Base64 of UTF-8 bytes; null is preserved in both directions.
			return (this.enc_guest_id != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_guest_id)) : null;
		}
		set
		{
			this.enc_guest_id = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_guest_id
	{
		get
		{
			return this.dec_guest_id;
		}
		set
		{
			this.dec_guest_id = value;
		}
	}

	public string guest_id
	{
		get
		{
			return this.dec_guest_id;
		}
	}

	/// <summary>
	/// クローズする？
	/// </summary>
	private int dec_is_close
	{
		get
		{
			return ~this.enc_is_close;
		}
		set
		{
			this.enc_is_close = ~value;
		}
	}

	private int m_is_close
	{
		get
		{
			return this.dec_is_close;
		}
		set
		{
			this.dec_is_close = value;
		}
	}

	public int is_close
	{
		get
		{
			return this.dec_is_close;
		}
	}

	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// Each key is parsed into the current decoded value by ref and stored back only when
		// _parse succeeds; the first failure returns false with earlier fields already changed.
		long num = this.dec_user_guest_id;
		if (!base._parse(ref num, i_Data, "user_guest_id"))
		{
			return false;
		}
		this.dec_user_guest_id = num;
		long num2 = this.dec_user_id;
		if (!base._parse(ref num2, i_Data, "user_id"))
		{
			return false;
		}
		this.dec_user_id = num2;
		string text = this.dec_guest_id;
		if (!base._parse(ref text, i_Data, "guest_id", true))
		{
			return false;
		}
		this.dec_guest_id = text;
		int num3 = this.dec_is_close;
		if (!base._parse(ref num3, i_Data, "is_close"))
		{
			return false;
		}
		this.dec_is_close = num3;
		return true;
	}

	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// For example, ids 3 and 4, guest "g" and is_close 1 give "3,4,g,1;"; a null guest_id
		// leaves that slot empty.
		return stringBuilder.Append(string.Concat(new object[]
		{
			this.dec_user_guest_id,
			",",
			this.dec_user_id,
			",",
			this.dec_guest_id,
			",",
			this.dec_is_close,
			";"
		})).ToString();
	}
}
