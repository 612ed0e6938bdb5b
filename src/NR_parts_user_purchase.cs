/*
 * Holds one record of six values read from a dictionary, each stored in a transformed enc_ field
 * and exposed only through get-only properties. initialize and getCombinationData both use the
 * order user_purchase_id, trn_purchase_id, user_id, product_id, mt_id, status, which differs from
 * the order the fields are declared in.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_user_purchase : NR_Base_parts
{
	private long enc_user_purchase_id;

	private long enc_user_id;

	private string enc_product_id;

	private string enc_mt_id;

	/// <summary>
	/// -1L is ~0L, so trn_purchase_id reads 0 before initialize. enc_status = -1 below does the
	/// same for status.
	/// </summary>
	private long enc_trn_purchase_id = -1L;

	private int enc_status = -1;

	private long dec_user_purchase_id
	{
		get
		{
			// Stored as the bit inverse, so 10 is kept as -11 and read back as ~(-11) = 10.
			return ~enc_user_purchase_id;
		}
		set
		{
			enc_user_purchase_id = ~value;
		}
	}

	private long m_user_purchase_id
	{
		get
		{
			return dec_user_purchase_id;
		}
		set
		{
			dec_user_purchase_id = value;
		}
	}

	public long user_purchase_id
	{
		get
		{
			return dec_user_purchase_id;
		}
	}

	private long dec_trn_purchase_id
	{
		get
		{
			return ~enc_trn_purchase_id;
		}
		set
		{
			enc_trn_purchase_id = ~value;
		}
	}

	private long m_trn_purchase_id
	{
		get
		{
			return dec_trn_purchase_id;
		}
		set
		{
			dec_trn_purchase_id = value;
		}
	}

	public long trn_purchase_id
	{
		get
		{
			return dec_trn_purchase_id;
		}
	}

	private long dec_user_id
	{
		get
		{
			// Inverts and then XORs with a long constant. The getter applies the two steps in
			// reverse, so any long value round-trips.
			return ~(-501330968L ^ enc_user_id);
		}
		set
		{
			enc_user_id = -501330968L ^ ~value;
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

	private string dec_product_id
	{
		get
		{
			// Null is preserved. Other strings are kept as Base64 of their UTF-8 bytes.
			return enc_product_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_product_id)) : null;
		}
		set
		{
			enc_product_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_product_id
	{
		get
		{
			return dec_product_id;
		}
		set
		{
			dec_product_id = value;
		}
	}

	public string product_id
	{
		get
		{
			return dec_product_id;
		}
	}

	private string dec_mt_id
	{
		get
		{
			return enc_mt_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_mt_id)) : null;
		}
		set
		{
			enc_mt_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	private string m_mt_id
	{
		get
		{
			return dec_mt_id;
		}
		set
		{
			dec_mt_id = value;
		}
	}

	public string mt_id
	{
		get
		{
			return dec_mt_id;
		}
	}

	private int dec_status
	{
		get
		{
			return ~enc_status;
		}
		set
		{
			enc_status = ~value;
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

	/// <summary>
	/// Stops at the first key _parse rejects and returns false, with values parsed before it
	/// already stored.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		long outValue = user_purchase_id;
		if (!_parse(ref outValue, i_Data, "user_purchase_id"))
		{
			return false;
		}
		m_user_purchase_id = outValue;
		long outValue2 = trn_purchase_id;
		// trn_purchase_id is read second, before user_id, matching getCombinationData rather than
		// the field layout.
		if (!_parse(ref outValue2, i_Data, "trn_purchase_id"))
		{
			return false;
		}
		m_trn_purchase_id = outValue2;
		long outValue3 = user_id;
		if (!_parse(ref outValue3, i_Data, "user_id"))
		{
			return false;
		}
		m_user_id = outValue3;
		string outValue4 = product_id;
		if (!_parse(ref outValue4, i_Data, "product_id", true))
		{
			return false;
		}
		m_product_id = outValue4;
		string outValue5 = mt_id;
		if (!_parse(ref outValue5, i_Data, "mt_id", true))
		{
			return false;
		}
		m_mt_id = outValue5;
		int outValue6 = status;
		if (!_parse(ref outValue6, i_Data, "status"))
		{
			return false;
		}
		m_status = outValue6;
		return true;
	}

	/// <summary>
	/// Produces six comma-separated values ending in a semicolon. Null product_id or mt_id
	/// contribute empty fields.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		return stringBuilder.Append(user_purchase_id + "," + trn_purchase_id + "," + user_id + "," + product_id + "," + mt_id + "," + status + ";").ToString();
	}
}
