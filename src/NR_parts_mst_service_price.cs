/*
 * Holds one price-table master row (ID, key, count, price, start date and end date) that
 * initialize reads from a dictionary and getCombinationData joins. Strings are held as Base64 of
 * their UTF-8 bytes and the two integers under bit masks; each private m_ accessor pair reverses
 * its own encoding. initialize parses in the order service_price_id, key, num, price, start_date,
 * end_date, which swaps num and price relative to their declaration but matches
 * getCombinationData.
 */
using System;
using System.Text;

/// <summary>
/// 料金表マスタパーツ
/// </summary>
[Serializable]
public class NR_parts_mst_service_price : NR_Base_parts
{
	private string service_price_id_;
	private string key_;
	private int price_;
	/// <summary>
	/// This initializer is in stored form: m_num applies ~, so this is not the plain count; change
	/// both together.
	/// </summary>
	private int num_ = -1;
	/// <summary>
	/// The dates default to encoded strings that m_start_date and m_end_date decode on read.
	/// </summary>
	private string start_date_ = Convert.ToBase64String(Encoding.UTF8.GetBytes("1000-1-1"));
	private string end_date_ = Convert.ToBase64String(Encoding.UTF8.GetBytes("9999-12-31"));

	/// <summary>Field : 料金表ID.</summary>
	private string m_service_price_id
	{
		get
		{
			return this.service_price_id_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.service_price_id_)) : null;
		}

		set
		{
			this.service_price_id_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 料金表ID.</summary>
	public string service_price_id { get { return this.m_service_price_id; } }

	/// <summary>Field : 料金種別.</summary>
	private string m_key
	{
		get
		{
			return this.key_ != null ? Encoding.UTF8.GetString(Convert.FromBase64String(this.key_)) : null;
		}

		set
		{
			this.key_ = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}

	/// <summary>Property : 料金種別.</summary>
	public string key { get { return this.m_key; } }

	/// <summary>Field : 個数.</summary>
	private int m_num
	{
		get
		{
			// ~ is its own inverse, so a count of 2 is stored as -3.
			return ~this.num_;
		}

		set
		{
			this.num_ = ~value;
		}
	}

	/// <summary>Property : 個数.</summary>
	public int num { get { return this.m_num; } }

	/// <summary>Field : 料金.</summary>
	private int m_price
	{
		get
		{
			// XOR with the same constant on write and on read, so any price round-trips.
			return -406967859 ^ this.price_;
		}

		set
		{
			this.price_ = -406967859 ^ value;
		}
	}

	/// <summary>Property : 料金.</summary>
	public int price { get { return this.m_price; } }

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
		// Null input fails before any field changes.
		if( i_Data == null )
		{
			return false;
		}
		string vwork_str;
		int vwork_int;
		vwork_str = this.m_service_price_id;
		if( !this._parse( ref vwork_str, i_Data, "service_price_id", true ) )
		{
			return false;
		}
		this.m_service_price_id = vwork_str;
		vwork_str = this.m_key;
		if( !this._parse( ref vwork_str, i_Data, "key", true ) )
		{
			return false;
		}
		this.m_key = vwork_str;
		// Each step seeds the work variable with the current plain value, lets _parse update it by
		// ref, and stores it back through the setter; a failure returns at once with earlier
		// fields already replaced.
		vwork_int = this.m_num;
		if( !this._parse( ref vwork_int, i_Data, "num" ) )
		{
			return false;
		}
		this.m_num = vwork_int;
		vwork_int = this.m_price;
		if( !this._parse( ref vwork_int, i_Data, "price" ) )
		{
			return false;
		}
		this.m_price = vwork_int;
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
		
		return true;
	}
	/// <summary>
	/// 各値を結合して１つの文字列にする
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		// For example, id "p1", key "gem", num 1, price 100 and the default dates give
		// "p1,gem,1,100,1000-1-1,9999-12-31;".
		return sb.Append(this.m_service_price_id + "," + this.m_key + "," + this.m_num + "," + this.m_price + "," + this.m_start_date + "," + this.m_end_date + ";").ToString();
	}
}
