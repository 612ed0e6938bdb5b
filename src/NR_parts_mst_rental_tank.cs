/*
 * Holds one tank-rental master row: three strings and four integers that initialize reads from a
 * dictionary and getCombinationData joins into one record. Strings are held as Base64 of their
 * UTF-8 bytes and integers under bitwise masks. Each private m_ accessor pair undoes on read what
 * its setter did on write, and the public getters only read through them. initialize reads each
 * field's current plain value, lets _parse update it, then stores it back through the setter, so
 * the encoding is reapplied.
 */
using System;
using System.Text;

/// <summary>
/// 戦車レンタルテーブルマスタパーツ
/// </summary>
[Serializable]
public class NR_parts_mst_rental_tank : NR_Base_parts
{
	private string rental_tank_id_;
	private string init_tank_id_;
	private int no_;
	private int rental_rate_;
	private int repair_time_;
	private string description_;
	/// <summary>
	/// This initializer is in stored, masked form, not a plain value; it pairs with the mask in
	/// m_unlock_hr, so change both together.
	/// </summary>
	private int unlock_hr_ = 694057552;

	/// <summary>Field : 戦車レンタルテーブルID.</summary>
	private string m_rental_tank_id
	{
		get
		{
			return this.rental_tank_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.rental_tank_id_)) : null;
		}

		set
		{
			this.rental_tank_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 戦車レンタルテーブルID.</summary>
	public string rental_tank_id { get { return this.m_rental_tank_id; } }

	/// <summary>Field : 出現戦車ID.</summary>
	private string m_init_tank_id
	{
		get
		{
			return this.init_tank_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.init_tank_id_)) : null;
		}

		set
		{
			this.init_tank_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 出現戦車ID.</summary>
	public string init_tank_id { get { return this.m_init_tank_id; } }

	/// <summary>Field : 番号.</summary>
	private int m_no
	{
		get
		{
			// XOR with the same constant on write and on read cancels out, so any int round-trips
			// unchanged.
			return 252656773 ^ this.no_;
		}

		set
		{
			this.no_ = 252656773 ^ value;
		}
	}

	/// <summary>Property : 番号.</summary>
	public int no { get { return this.m_no; } }

	/// <summary>Field : ギフト代金.</summary>
	private int m_rental_rate
	{
		get
		{
			// Reads undo the setter: ~(a ^ ~v) equals a ^ v, and XOR with a again gives v.
			return 1135993650 ^ ~this.rental_rate_;
		}

		set
		{
			this.rental_rate_ = 1135993650 ^ ~value;
		}
	}

	/// <summary>Property : ギフト代金.</summary>
	public int rental_rate { get { return this.m_rental_rate; } }

	/// <summary>Field : 修理時間.</summary>
	private int m_repair_time
	{
		get
		{
			// Bitwise NOT is its own inverse, so a repair time of 30 is stored as -31.
			return ~this.repair_time_;
		}

		set
		{
			this.repair_time_ = ~value;
		}
	}

	/// <summary>Property : 修理時間.</summary>
	public int repair_time { get { return this.m_repair_time; } }

	/// <summary>Field : 解放時間.</summary>
	private int m_unlock_hr
	{
		get
		{
			return -694057553 ^ ~this.unlock_hr_;
		}

		set
		{
			this.unlock_hr_ = -694057553 ^ ~value;
		}
	}

	/// <summary>Property : 解放時間.</summary>
	public int unlock_hr { get { return this.m_unlock_hr; } }

	/// <summary>Field : 説明.</summary>
	private string m_description
	{
		get
		{
			return this.description_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.description_)) : null;
		}

		set
		{
			this.description_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 説明.</summary>
	public string description { get { return this.m_description; } }
	

	/// <summary>
	/// データから復元.
	/// </summary>
	/// <returns>成否 (true:成功).</returns>
	/// <param name="i_Data">データ.</param>
	public override bool initialize( System.Collections.Generic.Dictionary<object, object> i_Data )
	{
		if( i_Data == null )
		{
			return false;
		}
		string vwork_str;
		int vwork_int;
		// Each field is seeded with its current plain value before _parse, so what gets stored is
		// whatever _parse leaves in the work variable.
		vwork_str = this.m_rental_tank_id;
		if( !this._parse( ref vwork_str, i_Data, "rental_tank_id", true ) )
		{
			// A failure stops here: fields earlier in the sequence are already replaced, and later
			// ones keep their old values.
			return false;
		}
		this.m_rental_tank_id = vwork_str;
		vwork_str = this.m_init_tank_id;
		if( !this._parse( ref vwork_str, i_Data, "init_tank_id", true ) )
		{
			return false;
		}
		this.m_init_tank_id = vwork_str;
		vwork_int = this.m_no;
		if( !this._parse( ref vwork_int, i_Data, "no" ) )
		{
			return false;
		}
		this.m_no = vwork_int;
		vwork_int = this.m_rental_rate;
		if( !this._parse( ref vwork_int, i_Data, "rental_rate" ) )
		{
			return false;
		}
		this.m_rental_rate = vwork_int;
		vwork_int = this.m_repair_time;
		if( !this._parse( ref vwork_int, i_Data, "repair_time" ) )
		{
			return false;
		}
		this.m_repair_time = vwork_int;
		vwork_int = this.m_unlock_hr;
		if( !this._parse( ref vwork_int, i_Data, "unlock_hr" ) )
		{
			return false;
		}
		this.m_unlock_hr = vwork_int;
		vwork_str = this.m_description;
		if( !this._parse( ref vwork_str, i_Data, "description", true ) )
		{
			return false;
		}
		this.m_description = vwork_str;
		
		return true;
	}
	/// <summary>
	/// 各値を結合して１つの文字列にする
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		// Plain values go out in declaration order, comma-separated and ending in ';'; a null
		// string adds nothing between its commas.
		return sb.Append(this.m_rental_tank_id + "," + this.m_init_tank_id + "," + this.m_no + "," + this.m_rental_rate + "," + this.m_repair_time + "," + this.m_unlock_hr + "," + this.m_description + ";").ToString();
	}
}
