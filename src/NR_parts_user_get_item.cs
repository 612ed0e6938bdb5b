/*
 * Holds one record of an item a user owns: two long IDs, a string item ID and five int values,
 * filled by initialize from a key/value dictionary and exposed through read-only properties. Every
 * value is kept encoded in an enc_ field behind a private dec_ property. That property decodes on
 * get and encodes on set, using bitwise NOT, XOR with a fixed constant, both together, or Base64
 * for the string. getCombinationData writes the decoded values as one comma-separated record
 * ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// ユーザ所持アイテム
/// </summary>
[Serializable]
public class NR_parts_user_get_item : NR_Base_parts
{
	private long enc_user_get_item_id;
	private long enc_user_id;
	private string enc_item_id;
	private int enc_table_type;
	private int enc_item_type;
	private int enc_item_kind;
	/// <summary>
	/// These two start values make dec_get_count and dec_is_check read 0 before initialize:
	/// 2050158813 ^ 2050158813 = 0 and ~(-1) = 0. The other int fields start at 0, so they read as
	/// -1 (table_type, item_kind) or as the XOR constant (item_type).
	/// </summary>
	private int enc_get_count = 2050158813;
	private int enc_is_check = -1;

	/// <summary>
	/// ユーザ所持アイテムID
	/// </summary>
	private long dec_user_get_item_id
	{
		get
		{
			// Set stores C ^ ~v, so get computes ~(C ^ C ^ ~v) = ~~v = v; both halves must change
			// together or stored IDs decode to different numbers.
			return ~(-1773306390L ^ this.enc_user_get_item_id);
		}
		set
		{
			this.enc_user_get_item_id = (-1773306390L ^ ~value);
		}
	}

	/// <summary>
	/// Private pass-through to the dec_ property; like every m_ member here, it reads and writes
	/// the same encoded field.
	/// </summary>
	private long m_user_get_item_id
	{
		get
		{
			return this.dec_user_get_item_id;
		}
		set
		{
			this.dec_user_get_item_id = value;
		}
	}

	public long user_get_item_id
	{
		get
		{
			return this.dec_user_get_item_id;
		}
	}

	/// <summary>
	/// ユーザID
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
	/// アイテムID
	/// </summary>
	private string dec_item_id
	{
		get
		{
			// Base64 over UTF-8 bytes; null is kept as null on both get and set.
			return (this.enc_item_id != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_item_id)) : null;
		}
		set
		{
			this.enc_item_id = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_item_id
	{
		get
		{
			return this.dec_item_id;
		}
		set
		{
			this.dec_item_id = value;
		}
	}

	public string item_id
	{
		get
		{
			return this.dec_item_id;
		}
	}

	/// <summary>
	/// テーブルタイプ　1:Itemテーブル
	/// </summary>
	private int dec_table_type
	{
		get
		{
			return ~this.enc_table_type;
		}
		set
		{
			this.enc_table_type = ~value;
		}
	}

	private int m_table_type
	{
		get
		{
			return this.dec_table_type;
		}
		set
		{
			this.dec_table_type = value;
		}
	}

	public int table_type
	{
		get
		{
			return this.dec_table_type;
		}
	}

	/// <summary>
	/// 種類
	/// </summary>
	private int dec_item_type
	{
		get
		{
			// XOR alone, unlike the NOT used by its neighbours table_type and item_kind.
			return 1653947251 ^ this.enc_item_type;
		}
		set
		{
			this.enc_item_type = (1653947251 ^ value);
		}
	}

	private int m_item_type
	{
		get
		{
			return this.dec_item_type;
		}
		set
		{
			this.dec_item_type = value;
		}
	}

	public int item_type
	{
		get
		{
			return this.dec_item_type;
		}
	}

	/// <summary>
	/// アイテム種別
	/// </summary>
	private int dec_item_kind
	{
		get
		{
			return ~this.enc_item_kind;
		}
		set
		{
			this.enc_item_kind = ~value;
		}
	}

	private int m_item_kind
	{
		get
		{
			return this.dec_item_kind;
		}
		set
		{
			this.dec_item_kind = value;
		}
	}

	public int item_kind
	{
		get
		{
			return this.dec_item_kind;
		}
	}

	/// <summary>
	/// 取得数
	/// </summary>
	private int dec_get_count
	{
		get
		{
			return 2050158813 ^ this.enc_get_count;
		}
		set
		{
			this.enc_get_count = (2050158813 ^ value);
		}
	}

	private int m_get_count
	{
		get
		{
			return this.dec_get_count;
		}
		set
		{
			this.dec_get_count = value;
		}
	}

	public int get_count
	{
		get
		{
			return this.dec_get_count;
		}
	}

	/// <summary>
	/// 確認フラグ
	/// </summary>
	private int dec_is_check
	{
		get
		{
			return ~this.enc_is_check;
		}
		set
		{
			this.enc_is_check = ~value;
		}
	}

	private int m_is_check
	{
		get
		{
			return this.dec_is_check;
		}
		set
		{
			this.dec_is_check = value;
		}
	}

	public int is_check
	{
		get
		{
			return this.dec_is_check;
		}
	}

	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// Fields are parsed in a fixed order; _parse receives the current decoded value by ref,
		// and the result is written back only on success.
		long num = this.dec_user_get_item_id;
		if (!base._parse(ref num, i_Data, "user_get_item_id"))
		{
			// A false return stops parsing; fields before the failing key already hold new values,
			// later ones keep their old ones.
			return false;
		}
		this.dec_user_get_item_id = num;
		long num2 = this.dec_user_id;
		if (!base._parse(ref num2, i_Data, "user_id"))
		{
			return false;
		}
		this.dec_user_id = num2;
		string text = this.dec_item_id;
		if (!base._parse(ref text, i_Data, "item_id", true))
		{
			return false;
		}
		this.dec_item_id = text;
		int num3 = this.dec_table_type;
		if (!base._parse(ref num3, i_Data, "table_type"))
		{
			return false;
		}
		this.dec_table_type = num3;
		int num4 = this.dec_item_type;
		if (!base._parse(ref num4, i_Data, "item_type"))
		{
			return false;
		}
		this.dec_item_type = num4;
		int num5 = this.dec_item_kind;
		if (!base._parse(ref num5, i_Data, "item_kind"))
		{
			return false;
		}
		this.dec_item_kind = num5;
		int num6 = this.dec_get_count;
		if (!base._parse(ref num6, i_Data, "get_count"))
		{
			return false;
		}
		this.dec_get_count = num6;
		int num7 = this.dec_is_check;
		if (!base._parse(ref num7, i_Data, "is_check"))
		{
			return false;
		}
		this.dec_is_check = num7;
		return true;
	}

	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Example: ids 1 and 2, item "a", then 1, 3, 4, 5, 0 yield "1,2,a,1,3,4,5,0;"; a null
		// item_id leaves an empty slot.
		return stringBuilder.Append(string.Concat(new object[]
		{
			this.dec_user_get_item_id,
			",",
			this.dec_user_id,
			",",
			this.dec_item_id,
			",",
			this.dec_table_type,
			",",
			this.dec_item_type,
			",",
			this.dec_item_kind,
			",",
			this.dec_get_count,
			",",
			this.dec_is_check,
			";"
		})).ToString();
	}
}
