/*
 * Holds a user's initial character settings: the record ID, the user ID, a name, six int
 * appearance values and a string hair colour. The six ints are class, gender, body, body colour,
 * face and hair. initialize fills them from a key/value dictionary, the read-only public
 * properties expose them, and getCombinationData joins them into one comma-separated record ending
 * in a semicolon. Every value is stored only in an enc_ field and reached through a private dec_
 * property that encodes on set and decodes on get.
 */
using System;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// ユーザ初期キャラクタ
/// </summary>
[Serializable]
public class NR_parts_user_init_character : NR_Base_parts
{
	/// <summary>
	/// No field has an initializer, so before initialize the decoded ints are not 0. A NOT-only
	/// field such as enc_hair reads -1, an XOR-only field such as enc_face reads its constant, and
	/// a NOT-and-XOR field reads the NOT of its constant.
	/// </summary>
	private long enc_user_init_character_id;
	private long enc_user_id;
	private string enc_name;
	private int enc_character_class;
	private int enc_gender;
	private int enc_body;
	private int enc_body_color;
	private int enc_face;
	private int enc_hair;
	private string enc_hair_color;

	/// <summary>
	/// ユーザ初期キャラクタID
	/// </summary>
	private long dec_user_init_character_id
	{
		get
		{
			// Set stores 366963499 ^ ~v; get XORs the same constant back off and inverts, giving v
			// again.
			return ~(366963499L ^ this.enc_user_init_character_id);
		}
		set
		{
			this.enc_user_init_character_id = (366963499L ^ ~value);
		}
	}

	/// <summary>
	/// Private pass-through to the dec_ property, so it shares the one encoded field.
	/// </summary>
	private long m_user_init_character_id
	{
		get
		{
			return this.dec_user_init_character_id;
		}
		set
		{
			this.dec_user_init_character_id = value;
		}
	}

	public long user_init_character_id
	{
		get
		{
			return this.dec_user_init_character_id;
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
	/// 名前
	/// </summary>
	private string dec_name
	{
		get
		{
			// Base64 over UTF-8, so a name with any characters round-trips exactly; null stays
			// null.
			return (this.enc_name != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_name)) : null;
		}
		set
		{
			this.enc_name = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_name
	{
		get
		{
			return this.dec_name;
		}
		set
		{
			this.dec_name = value;
		}
	}

	public string name
	{
		get
		{
			return this.dec_name;
		}
	}

	/// <summary>
	/// クラス
	/// </summary>
	private int dec_character_class
	{
		get
		{
			// Same XOR-and-NOT pairing as the record ID; changing the constant on only one side
			// would make every stored class value decode to a different number.
			return ~(866924033 ^ this.enc_character_class);
		}
		set
		{
			this.enc_character_class = 866924033 ^ ~value;
		}
	}

	private int m_character_class
	{
		get
		{
			return this.dec_character_class;
		}
		set
		{
			this.dec_character_class = value;
		}
	}

	public int character_class
	{
		get
		{
			return this.dec_character_class;
		}
	}

	/// <summary>
	/// 性別
	/// </summary>
	private int dec_gender
	{
		get
		{
			return ~(-1328554929 ^ this.enc_gender);
		}
		set
		{
			this.enc_gender = -1328554929 ^ ~value;
		}
	}

	private int m_gender
	{
		get
		{
			return this.dec_gender;
		}
		set
		{
			this.dec_gender = value;
		}
	}

	public int gender
	{
		get
		{
			return this.dec_gender;
		}
	}

	/// <summary>
	/// 体型
	/// </summary>
	private int dec_body
	{
		get
		{
			return ~(1731929417 ^ this.enc_body);
		}
		set
		{
			this.enc_body = 1731929417 ^ ~value;
		}
	}

	private int m_body
	{
		get
		{
			return this.dec_body;
		}
		set
		{
			this.dec_body = value;
		}
	}

	public int body
	{
		get
		{
			return this.dec_body;
		}
	}

	/// <summary>
	/// 体の色
	/// </summary>
	private int dec_body_color
	{
		get
		{
			return ~(385841487 ^ this.enc_body_color);
		}
		set
		{
			this.enc_body_color = 385841487 ^ ~value;
		}
	}

	private int m_body_color
	{
		get
		{
			return this.dec_body_color;
		}
		set
		{
			this.dec_body_color = value;
		}
	}

	public int body_color
	{
		get
		{
			return this.dec_body_color;
		}
	}

	/// <summary>
	/// 顔
	/// </summary>
	private int dec_face
	{
		get
		{
			// Face uses XOR alone, unlike the neighbouring appearance fields, which also invert.
			return -1030073805 ^ this.enc_face;
		}
		set
		{
			this.enc_face = (-1030073805 ^ value);
		}
	}

	private int m_face
	{
		get
		{
			return this.dec_face;
		}
		set
		{
			this.dec_face = value;
		}
	}

	public int face
	{
		get
		{
			return this.dec_face;
		}
	}

	/// <summary>
	/// 髪
	/// </summary>
	private int dec_hair
	{
		get
		{
			// NOT alone, so the 0 start value reads as -1.
			return ~this.enc_hair;
		}
		set
		{
			this.enc_hair = ~value;
		}
	}

	private int m_hair
	{
		get
		{
			return this.dec_hair;
		}
		set
		{
			this.dec_hair = value;
		}
	}

	public int hair
	{
		get
		{
			return this.dec_hair;
		}
	}

	/// <summary>
	/// 髪の色
	/// </summary>
	private string dec_hair_color
	{
		get
		{
			// Hair colour is stored as a string, not as an int like body_color, and goes through
			// the same Base64 step as name.
			return (this.enc_hair_color != null) ? Encoding.UTF8.GetString(Convert.FromBase64String(this.enc_hair_color)) : null;
		}
		set
		{
			this.enc_hair_color = ((value != null) ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null);
		}
	}

	private string m_hair_color
	{
		get
		{
			return this.dec_hair_color;
		}
		set
		{
			this.dec_hair_color = value;
		}
	}

	public string hair_color
	{
		get
		{
			return this.dec_hair_color;
		}
	}

	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// Each value is handed to _parse by ref, starting from its current decoded value, and
		// stored back through its encoding setter only on success.
		long num = this.dec_user_init_character_id;
		if (!base._parse(ref num, i_Data, "user_init_character_id"))
		{
			// The first failure returns false; name, class and all later fields stay as they were
			// if an earlier key fails.
			return false;
		}
		this.dec_user_init_character_id = num;
		long num2 = this.dec_user_id;
		if (!base._parse(ref num2, i_Data, "user_id"))
		{
			return false;
		}
		this.dec_user_id = num2;
		string text = this.dec_name;
		if (!base._parse(ref text, i_Data, "name", true))
		{
			return false;
		}
		this.dec_name = text;
		int num3 = this.dec_character_class;
		if (!base._parse(ref num3, i_Data, "character_class"))
		{
			return false;
		}
		this.dec_character_class = num3;
		int num4 = this.dec_gender;
		if (!base._parse(ref num4, i_Data, "gender"))
		{
			return false;
		}
		this.dec_gender = num4;
		int num5 = this.dec_body;
		if (!base._parse(ref num5, i_Data, "body"))
		{
			return false;
		}
		this.dec_body = num5;
		int num6 = this.dec_body_color;
		if (!base._parse(ref num6, i_Data, "body_color"))
		{
			return false;
		}
		this.dec_body_color = num6;
		int num7 = this.dec_face;
		if (!base._parse(ref num7, i_Data, "face"))
		{
			return false;
		}
		this.dec_face = num7;
		int num8 = this.dec_hair;
		if (!base._parse(ref num8, i_Data, "hair"))
		{
			return false;
		}
		this.dec_hair = num8;
		string text2 = this.dec_hair_color;
		// Like name, hair_color is parsed with true as the last argument.
		if (!base._parse(ref text2, i_Data, "hair_color", true))
		{
			return false;
		}
		this.dec_hair_color = text2;
		return true;
	}

	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Field order follows declaration: ids 1 and 2, name "n", ints 3 to 8 and colour "c" give
		// "1,2,n,3,4,5,6,7,8,c;"; a null name or colour leaves that slot empty.
		return stringBuilder.Append(string.Concat(new object[]
		{
			this.dec_user_init_character_id,
			",",
			this.dec_user_id,
			",",
			this.dec_name,
			",",
			this.dec_character_class,
			",",
			this.dec_gender,
			",",
			this.dec_body,
			",",
			this.dec_body_color,
			",",
			this.dec_face,
			",",
			this.dec_hair,
			",",
			this.dec_hair_color,
			";"
		})).ToString();
	}
}
