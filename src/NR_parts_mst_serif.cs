/*
 * Holds one dialogue master row with nine strings, two ints and two nullable ints; initialize
 * fills it from a dictionary and getCombinationData flattens it. Strings are held as Base64 of
 * UTF-8 bytes and numbers under bit masks, and the private m_ accessors decode on read and
 * re-encode on write. initialize walks the fields in a fixed order, feeding each current value to
 * _parse and storing the result back, and returns false at the first failed field. The two date
 * fields start out holding encoded defaults, and those defaults are what initialize hands to
 * _parse for them.
 */
using System;
using System.Text;

/// <summary>
/// 立ち絵会話テーブルマスタパーツ
/// </summary>
[Serializable]
public class NR_parts_mst_serif : NR_Base_parts
{
	private string serif_id_;
	private int type_;
	private string relate_id_;
	private string timing_id_;
	private int? start_hour_;
	private int? end_hour_;
	private string name_;
	private string message_;
	private string voice_file_;
	private string face_;
	/// <summary>
	/// This initializer is in stored form and pairs with the mask in m_no; change both together.
	/// </summary>
	private int no_ = -385526708;
	/// <summary>
	/// The default is stored already encoded, matching what m_start_date's setter would produce for
	/// this date string.
	/// </summary>
	private string start_date_ = Convert.ToBase64String(Encoding.UTF8.GetBytes("1000-1-1"));
	private string end_date_ = Convert.ToBase64String(Encoding.UTF8.GetBytes("9999-12-31"));

	/// <summary>Field : 立ち絵会話ID.</summary>
	private string m_serif_id
	{
		get
		{
			// A null backing field reads as null; otherwise the Base64 text is decoded back to the
			// original UTF-8 string.
			return this.serif_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.serif_id_)) : null;
		}

		set
		{
			this.serif_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 立ち絵会話ID.</summary>
	public string serif_id { get { return this.m_serif_id; } }

	/// <summary>Field : 会話のタイプ.</summary>
	private int m_type
	{
		get
		{
			// XOR with the same constant on both sides, so the backing field never holds the plain
			// type.
			return 445515838 ^ this.type_;
		}

		set
		{
			this.type_ = 445515838 ^ value;
		}
	}

	/// <summary>Property : 会話のタイプ.</summary>
	public int type { get { return this.m_type; } }

	/// <summary>Field : 関連ID.</summary>
	private string m_relate_id
	{
		get
		{
			return this.relate_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.relate_id_)) : null;
		}

		set
		{
			this.relate_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 関連ID.</summary>
	public string relate_id { get { return this.m_relate_id; } }

	/// <summary>Field : 関連タイミングID.</summary>
	private string m_timing_id
	{
		get
		{
			return this.timing_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.timing_id_)) : null;
		}

		set
		{
			this.timing_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 関連タイミングID.</summary>
	public string timing_id { get { return this.m_timing_id; } }

	/// <summary>Field : 番号.</summary>
	private int m_no
	{
		get
		{
			return -385526708 ^ this.no_;
		}

		set
		{
			this.no_ = -385526708 ^ value;
		}
	}

	/// <summary>Property : 番号.</summary>
	public int no { get { return this.m_no; } }

	/// <summary>Field : 開始インデックス.</summary>
	private int? m_start_hour
	{
		get
		{
			// Null passes through both accessors untouched; only a present value is bit-flipped.
			if (this.start_hour_ == null)
			{
				return null;
			}
			else
			{
				// ~ applies to the value only; for example, a start hour of 9 is stored as -10.
				return new int?(~this.start_hour_.Value);
			}
		}
		set
		{
			if (value == null)
			{
				this.start_hour_ = null;
			}
			else
			{
				this.start_hour_ = new int?(~value.Value);
			}
		}
	}

	/// <summary>Property : 開始インデックス.</summary>
	public int? start_hour { get { return this.m_start_hour; } }

	/// <summary>Field : 終了インデックス.</summary>
	private int? m_end_hour
	{
		get
		{
			if (this.end_hour_ == null)
			{
				return null;
			}
			else
			{
				// end_hour is encoded with an XOR constant rather than the ~ that start_hour uses;
				// XOR with the same constant again restores the value.
				return new int?(259788384 ^ this.end_hour_.Value);
			}
		}
		set
		{
			if (value == null)
			{
				this.end_hour_ = null;
			}
			else
			{
				this.end_hour_ = new int?(259788384 ^ value.Value);
			}
		}
	}

	/// <summary>Property : 終了インデックス.</summary>
	public int? end_hour { get { return this.m_end_hour; } }

	/// <summary>Field : 名前.</summary>
	private string m_name
	{
		get
		{
			return this.name_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.name_)) : null;
		}

		set
		{
			this.name_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 名前.</summary>
	public string name { get { return this.m_name; } }

	/// <summary>Field : メッセージ.</summary>
	private string m_message
	{
		get
		{
			return this.message_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.message_)) : null;
		}

		set
		{
			this.message_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : メッセージ.</summary>
	public string message { get { return this.m_message; } }

	/// <summary>Field : 音声ファイル.</summary>
	private string m_voice_file
	{
		get
		{
			return this.voice_file_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.voice_file_)) : null;
		}

		set
		{
			this.voice_file_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 音声ファイル.</summary>
	public string voice_file { get { return this.m_voice_file; } }

	/// <summary>Field : 表情ファイル.</summary>
	private string m_face
	{
		get
		{
			return this.face_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.face_)) : null;
		}

		set
		{
			this.face_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 表情ファイル.</summary>
	public string face { get { return this.m_face; } }

	/// <summary>Field : 開始日付.</summary>
	private string m_start_date
	{
		get
		{
			return this.start_date_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.start_date_)) : null;
		}

		set
		{
			this.start_date_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 開始日付.</summary>
	public string start_date { get { return this.m_start_date; } }

	/// <summary>Field : 終了日付.</summary>
	private string m_end_date
	{
		get
		{
			return this.end_date_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.end_date_)) : null;
		}

		set
		{
			this.end_date_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 終了日付.</summary>
	public string end_date { get { return this.m_end_date; } }
	

	/// <summary>
	/// データから復元.
	/// </summary>
	/// <returns>成否 (true:成功).</returns>
	/// <param name="i_Data">データ.</param>
	public override bool initialize( System.Collections.Generic.Dictionary<object, object> i_Data )
	{
		// A null dictionary fails before any field is touched, so the instance keeps its previous
		// values.
		if( i_Data == null )
		{
			return false;
		}
		string vwork_str;
		int vwork_int;
		// Work variable for the two nullable hours, so a null hour can go through _parse and back
		// into the setter.
		System.Nullable<int> vwork_obj;
		// Each field's current plain value goes in by ref, _parse updates it, and the setter
		// re-encodes it. On failure the method returns at once, leaving earlier fields replaced
		// and later ones as they were.
		vwork_str = this.m_serif_id;
		if( !this._parse( ref vwork_str, i_Data, "serif_id", true ) )
		{
			return false;
		}
		this.m_serif_id = vwork_str;
		vwork_int = this.m_type;
		if( !this._parse( ref vwork_int, i_Data, "type" ) )
		{
			return false;
		}
		this.m_type = vwork_int;
		vwork_str = this.m_relate_id;
		// relate_id, timing_id, voice_file and face pass false as the last argument, where
		// serif_id, name, message and the dates pass true.
		if( !this._parse( ref vwork_str, i_Data, "relate_id", false ) )
		{
			return false;
		}
		this.m_relate_id = vwork_str;
		vwork_str = this.m_timing_id;
		if( !this._parse( ref vwork_str, i_Data, "timing_id", false ) )
		{
			return false;
		}
		this.m_timing_id = vwork_str;
		vwork_int = this.m_no;
		if( !this._parse( ref vwork_int, i_Data, "no" ) )
		{
			return false;
		}
		this.m_no = vwork_int;
		// The hours use the Nullable<int> overload of _parse, unlike type and no.
		vwork_obj = this.m_start_hour;
		if( !this._parse( ref vwork_obj, i_Data, "start_hour" ) )
		{
			return false;
		}
		this.m_start_hour = vwork_obj;
		vwork_obj = this.m_end_hour;
		if( !this._parse( ref vwork_obj, i_Data, "end_hour" ) )
		{
			return false;
		}
		this.m_end_hour = vwork_obj;
		vwork_str = this.m_name;
		if( !this._parse( ref vwork_str, i_Data, "name", true ) )
		{
			return false;
		}
		this.m_name = vwork_str;
		vwork_str = this.m_message;
		if( !this._parse( ref vwork_str, i_Data, "message", true ) )
		{
			return false;
		}
		this.m_message = vwork_str;
		vwork_str = this.m_voice_file;
		if( !this._parse( ref vwork_str, i_Data, "voice_file", false ) )
		{
			return false;
		}
		this.m_voice_file = vwork_str;
		vwork_str = this.m_face;
		if( !this._parse( ref vwork_str, i_Data, "face", false ) )
		{
			return false;
		}
		this.m_face = vwork_str;
		// On a fresh instance, these enter _parse holding the default date strings from the field
		// initializers.
		vwork_str = this.m_start_date;
		if( !this._parse( ref vwork_str, i_Data, "start_date", true ) )
		{
			return false;
		}
		this.m_start_date = vwork_str;
		vwork_str = this.m_end_date;
		if( !this._parse( ref vwork_str, i_Data, "end_date", true ) )
		{
			return false;
		}
		this.m_end_date = vwork_str;
		
		// Reached only after all thirteen fields have been parsed and stored.
		return true;
	}
	/// <summary>
	/// 各値を結合して１つの文字列にする
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		// Joins all thirteen plain values in declaration order with commas and a closing ';'. Null
		// strings and null hours become empty, so no 1, start_hour null and end_hour 5 give
		// "...,1,,5,...".
		return sb.Append(this.m_serif_id + "," + this.m_type + "," + this.m_relate_id + "," + this.m_timing_id + "," + this.m_no + "," + this.m_start_hour + "," + this.m_end_hour + "," + this.m_name + "," + this.m_message + "," + this.m_voice_file + "," + this.m_face + "," + this.m_start_date + "," + this.m_end_date + ";").ToString();
	}
}
