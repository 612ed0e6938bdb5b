/*
 * Holds one ticket row of master data with amounts, prices and a sale period. Each column lives in
 * an encoded private field that initialize fills from a dictionary and a public getter decodes.
 * Some integers use a plain XOR with a key, others an XOR with the complement; strings are Base64
 * of UTF-8. The sale period has literal defaults at both ends, while most integer fields start at
 * 0 in storage. getCombinationData joins the decoded columns into one comma-separated,
 * semicolon-terminated record.
 */
using System.Collections.Generic;

//------------------------------------------------------------------------
// mst_metal_ticket メタール回復券
//------------------------------------------------------------------------
[System.Serializable]
public class NR_parts_mst_metal_ticket : NR_Base_parts
{
	public NR_parts_mst_metal_ticket() {}

	private static string encodeString(string i_Value)
	{
		return i_Value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
	}

	private static string decodeString(string i_Value)
	{
		return i_Value != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(i_Value)) : null;
	}

	///////////////////////////////////////////////////////////////////////////
	// メタール回復券ID
	private string m_mt_id_value;
	private string m_mt_id { get { return decodeString(m_mt_id_value); } set { m_mt_id_value = encodeString(value); } }
	public string mt_id { get { return m_mt_id; } }

	///////////////////////////////////////////////////////////////////////////
	private int m_os_type_value;
	/// <summary>
	/// Setting v stores K ^ ~v, and reading gives ~(K ^ K ^ ~v), which is v. The field starts at 0
	/// in storage, so before initialize os_type reads ~K, not 0.
	/// </summary>
	private int m_os_type { get { return ~(15731624 ^ m_os_type_value); } set { m_os_type_value = 15731624 ^ ~value; } }
	public int os_type { get { return m_os_type; } }

	private int m_platform_value;
	/// <summary>
	/// Plain XOR with no complement; since the stored field starts at 0, platform reads as the key
	/// itself until initialize sets it.
	/// </summary>
	private int m_platform { get { return 397500466 ^ m_platform_value; } set { m_platform_value = 397500466 ^ value; } }
	public int platform { get { return m_platform; } }

	///////////////////////////////////////////////////////////////////////////
	private int m_mt_value;
	private int m_mt { get { return ~(-1476383764 ^ m_mt_value); } set { m_mt_value = -1476383764 ^ ~value; } }
	public int mt { get { return m_mt; } }

	///////////////////////////////////////////////////////////////////////////
	private int m_bonus_mt_value = -337035553;
	/// <summary>
	/// The field starts equal to its key, so bonus_mt reads 0 before initialize.
	/// </summary>
	private int m_bonus_mt { get { return -337035553 ^ m_bonus_mt_value; } set { m_bonus_mt_value = -337035553 ^ value; } }
	public int bonus_mt { get { return m_bonus_mt; } }

	///////////////////////////////////////////////////////////////////////////
	private int m_price_value;
	private int m_price { get { return ~(-1449319190 ^ m_price_value); } set { m_price_value = -1449319190 ^ ~value; } }
	public int price { get { return m_price; } }

	private int m_tax_free_price_value;
	private int m_tax_free_price { get { return ~(-1350654820 ^ m_tax_free_price_value); } set { m_tax_free_price_value = -1350654820 ^ ~value; } }
	public int tax_free_price { get { return m_tax_free_price; } }

	private int m_tax_rate_value;
	private int m_tax_rate { get { return ~(-2025953262 ^ m_tax_rate_value); } set { m_tax_rate_value = -2025953262 ^ ~value; } }
	public int tax_rate { get { return m_tax_rate; } }

	private string m_product_id_value;
	private string m_product_id { get { return decodeString(m_product_id_value); } set { m_product_id_value = encodeString(value); } }

	public string product_id { get { return m_product_id; } }

	///////////////////////////////////////////////////////////////////////////
	// アイテム名
	private string m_name_value;
	private string m_name { get { return decodeString(m_name_value); } set { m_name_value = encodeString(value); } }
	public string name { get { return m_name; } }
	private string m_adjust_token_value;
	private string m_adjust_token { get { return decodeString(m_adjust_token_value); } set { m_adjust_token_value = encodeString(value); } }
	public string adjust_token { get { return m_adjust_token; } }
	///////////////////////////////////////////////////////////////////////////
	// 販売開始日時
	private string m_start_date_value = encodeString("1000-1-1");
	private string m_start_date { get { return decodeString(m_start_date_value); } set { m_start_date_value = encodeString(value); } }
	public string start_date { get { return m_start_date; } }

	///////////////////////////////////////////////////////////////////////////
	// 販売終了日時
	private string m_end_date_value = encodeString("9999-12-31");
	private string m_end_date { get { return decodeString(m_end_date_value); } set { m_end_date_value = encodeString(value); } }
	public string end_date { get { return m_end_date; } }

	///////////////////////////////////////////////////////////////////////////
	// 初期化
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary returns false before any field changes, so every column keeps its
		// default.
		if (i_Data == null)
		{
			return false;
		}

		// メタール回復券ID
		string l_mt_id = m_mt_id;
		if (!_parse(ref l_mt_id, i_Data, "mt_id")) { return false; }
		m_mt_id = l_mt_id;
		// OS判別
		int l_os_type = m_os_type;
		// Each step reads the decoded field, lets _parse update the local by ref, then writes it
		// back through the encoding setter. Columns are handled in order, and the first false
		// result stops the method with earlier columns already updated.
		if (!_parse(ref l_os_type, i_Data, "os_type")) { return false; }
		m_os_type = l_os_type;
		//プラットホーム
		int l_platform = m_platform;
		if (!_parse(ref l_platform, i_Data, "platform")) { return false; }
		m_platform = l_platform;
		// metal回復量
		int l_mt = m_mt;
		if (!_parse(ref l_mt, i_Data, "mt")) { return false; }
		m_mt = l_mt;
		//メタール回復 ボーナス量
		int l_bonus_mt = m_bonus_mt;
		if (!_parse(ref l_bonus_mt, i_Data, "bonus_mt")) { return false; }
		m_bonus_mt = l_bonus_mt;
		// 価格
		int l_price = m_price;
		if (!_parse(ref l_price, i_Data, "price")) { return false; }
		m_price = l_price;
		// 税抜価格
		int l_tax_free_price = m_tax_free_price;
		if (!_parse(ref l_tax_free_price, i_Data, "tax_free_price")) { return false; }
		m_tax_free_price = l_tax_free_price;
		// 税率
		int l_tax_rate = m_tax_rate;
		if (!_parse(ref l_tax_rate, i_Data, "tax_rate")) { return false; }
		m_tax_rate = l_tax_rate;
		// 商品ID
		string l_product_id = m_product_id;
		if (!_parse(ref l_product_id, i_Data, "product_id")) { return false; }
		m_product_id = l_product_id;
		// アイテム名
		string l_name = m_name;
		if (!_parse(ref l_name, i_Data, "name")) { return false; }
		m_name = l_name;
		// adjust用トークン
		string l_adjust_token = m_adjust_token;
		// adjust_token is the only column here that passes the extra false argument.
		if (!_parse(ref l_adjust_token, i_Data, "adjust_token", false)) { return false; }
		m_adjust_token = l_adjust_token;
		// 販売開始日時
		string l_start_date = m_start_date;
		if (!_parse(ref l_start_date, i_Data, "start_date")) { return false; }
		m_start_date = l_start_date;
		// 販売終了日時
		string l_end_date = m_end_date;
		if (!_parse(ref l_end_date, i_Data, "end_date")) { return false; }
		m_end_date = l_end_date;
		
		return true;
	}

	public string getCombinationData() {
		var Builder = new System.Text.StringBuilder();

		// Thirteen columns in initialize order; a null string such as an unset adjust_token leaves
		// empty text between two commas.
		return Builder.Append(
			m_mt_id + "," +
			m_os_type + "," +
			m_platform + "," +
			m_mt + "," +
			m_bonus_mt + "," +
			m_price + "," +
			m_tax_free_price + "," +
			m_tax_rate + "," +
			m_product_id + "," +
			m_name + "," +
			m_adjust_token + "," +
			m_start_date + "," +
			m_end_date +
			";"
		).ToString();
    }
}
