/*
 * Holds one user help count record: the record ID, the user ID, the helping user's ID and four int
 * counts. initialize loads these from a dictionary, and read-only properties expose them. Each
 * value is stored encoded in an enc_ field and reached only through a private dec_ property whose
 * get and set use matching bitwise NOT and XOR steps. getCombinationData lists the decoded values
 * in order as one comma-separated record ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;
/// <summary>
/// ユーザヘルプカウント
/// </summary>
[Serializable]
public class NR_parts_user_help_count : NR_Base_parts
{
	private long enc_user_help_count_id;
	private long enc_user_id;
	private long enc_helper_user_id;
	/// <summary>
	/// The four count fields start at values that decode to 0 before initialize runs. The three
	/// long IDs start at 0, so they decode to their XOR constant or, for helper_user_id, to the NOT
	/// of its constant.
	/// </summary>
	private int enc_friend_help_count = -570145737;
	private int enc_other_help_count = -1;
	private int enc_win_count = 589879364;
	private int enc_get_hpt = 484340382;

	/// <summary>
	/// Ｈ（ヘルプ）人数テーブルID
	/// </summary>
	private long dec_user_help_count_id
	{
		get
		{
			// XOR alone; the same constant on get and set makes the pair cancel.
			return -94778911L ^ this.enc_user_help_count_id;
		}
		set
		{
			this.enc_user_help_count_id = (-94778911L ^ value);
		}
	}

	private long m_user_help_count_id
	{
		get
		{
			return this.dec_user_help_count_id;
		}
		set
		{
			this.dec_user_help_count_id = value;
		}
	}

	public long user_help_count_id
	{
		get
		{
			return this.dec_user_help_count_id;
		}
	}

	/// <summary>
	/// ユーザID
	/// </summary>
	private long dec_user_id
	{
		get
		{
			return 871111003L ^ this.enc_user_id;
		}
		set
		{
			this.enc_user_id = (871111003L ^ value);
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
	/// HELPしてくれたユーザのID
	/// </summary>
	private long dec_helper_user_id
	{
		get
		{
			// Set stores C ^ ~v and get computes ~(C ^ stored), which gives back v; both halves
			// must use the same constant.
			return ~(-645344810L ^ this.enc_helper_user_id);
		}
		set
		{
			this.enc_helper_user_id = (-645344810L ^ ~value);
		}
	}

	private long m_helper_user_id
	{
		get
		{
			return this.dec_helper_user_id;
		}
		set
		{
			this.dec_helper_user_id = value;
		}
	}

	public long helper_user_id
	{
		get
		{
			return this.dec_helper_user_id;
		}
	}

	/// <summary>
	/// 友人へのＨの数
	/// </summary>
	private int dec_friend_help_count
	{
		get
		{
			// -570145737 is the bitwise NOT of 570145736, so at the field's start value the XOR
			// gives -1 and the outer NOT gives 0.
			return ~(570145736 ^ this.enc_friend_help_count);
		}
		set
		{
			this.enc_friend_help_count = 570145736 ^ ~value;
		}
	}

	private int m_friend_help_count
	{
		get
		{
			return this.dec_friend_help_count;
		}
		set
		{
			this.dec_friend_help_count = value;
		}
	}

	public int friend_help_count
	{
		get
		{
			return this.dec_friend_help_count;
		}
	}

	/// <summary>
	/// その他へのＨの数
	/// </summary>
	private int dec_other_help_count
	{
		get
		{
			// Plain NOT, so the -1 start value reads as 0.
			return ~this.enc_other_help_count;
		}
		set
		{
			this.enc_other_help_count = ~value;
		}
	}

	private int m_other_help_count
	{
		get
		{
			return this.dec_other_help_count;
		}
		set
		{
			this.dec_other_help_count = value;
		}
	}

	public int other_help_count
	{
		get
		{
			return this.dec_other_help_count;
		}
	}

	/// <summary>
	/// 囮の日を除く入れた回数
	/// </summary>
	private int dec_win_count
	{
		get
		{
			// The field starts equal to this constant, so the XOR yields 0 until a value is set.
			return 589879364 ^ this.enc_win_count;
		}
		set
		{
			this.enc_win_count = (589879364 ^ value);
		}
	}

	private int m_win_count
	{
		get
		{
			return this.dec_win_count;
		}
		set
		{
			this.dec_win_count = value;
		}
	}

	public int win_count
	{
		get
		{
			return this.dec_win_count;
		}
	}

	/// <summary>
	/// 貰ったハピネストライアングル
	/// </summary>
	private int dec_get_hpt
	{
		get
		{
			// Same shape as friend_help_count: 484340382 is the NOT of -484340383, so the start
			// value decodes to 0.
			return ~(-484340383 ^ this.enc_get_hpt);
		}
		set
		{
			this.enc_get_hpt = -484340383 ^ ~value;
		}
	}

	private int m_get_hpt
	{
		get
		{
			return this.dec_get_hpt;
		}
		set
		{
			this.dec_get_hpt = value;
		}
	}

	public int get_hpt
	{
		get
		{
			return this.dec_get_hpt;
		}
	}

	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// Parsing follows declaration order; _parse gets the current decoded value by ref, and the
		// encoded field is updated only after a successful call.
		long num = this.dec_user_help_count_id;
		if (!base._parse(ref num, i_Data, "user_help_count_id"))
		{
			// Returning false here leaves every later field unchanged, while earlier ones already
			// hold their parsed values.
			return false;
		}
		this.dec_user_help_count_id = num;
		long num2 = this.dec_user_id;
		if (!base._parse(ref num2, i_Data, "user_id"))
		{
			return false;
		}
		this.dec_user_id = num2;
		long num3 = this.dec_helper_user_id;
		if (!base._parse(ref num3, i_Data, "helper_user_id"))
		{
			return false;
		}
		this.dec_helper_user_id = num3;
		int num4 = this.dec_friend_help_count;
		if (!base._parse(ref num4, i_Data, "friend_help_count"))
		{
			return false;
		}
		this.dec_friend_help_count = num4;
		int num5 = this.dec_other_help_count;
		if (!base._parse(ref num5, i_Data, "other_help_count"))
		{
			return false;
		}
		this.dec_other_help_count = num5;
		int num6 = this.dec_win_count;
		if (!base._parse(ref num6, i_Data, "win_count"))
		{
			return false;
		}
		this.dec_win_count = num6;
		int num7 = this.dec_get_hpt;
		if (!base._parse(ref num7, i_Data, "get_hpt"))
		{
			return false;
		}
		this.dec_get_hpt = num7;
		return true;
	}

	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// Output order matches the fields; ids 1, 2, 3 and counts 4, 5, 6, 7 give
		// "1,2,3,4,5,6,7;".
		return stringBuilder.Append(string.Concat(new object[]
		{
			this.dec_user_help_count_id,
			",",
			this.dec_user_id,
			",",
			this.dec_helper_user_id,
			",",
			this.dec_friend_help_count,
			",",
			this.dec_other_help_count,
			",",
			this.dec_win_count,
			",",
			this.dec_get_hpt,
			";"
		})).ToString();
	}
}
