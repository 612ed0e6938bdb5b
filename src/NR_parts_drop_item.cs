/*
 * Holds one dropped item: a rarity, an item ID and a quantity, filled from a dictionary by
 * initialize. Each value is stored masked and unmasked on every read. The two integers each use a
 * different XOR constant, and the ID is stored as Base64 text.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_drop_item : NR_Base_parts
{
	int m_rarity_masked;
	/// <summary>
	/// Setting stores K ^ ~v. Reading computes ~(K ^ stored), which is ~~v, so the original value
	/// comes back for every int, including negative ones.
	/// </summary>
	int rarity_value { get { return ~(-1383590187 ^ m_rarity_masked); } set { m_rarity_masked = -1383590187 ^ ~value; } }
	int m_rarity { get { return rarity_value; } set { rarity_value = value; } } //!< レアリティ
	public int rarity { get { return rarity_value; } }
	string m_item_id_masked;
	string item_id_value { get { return m_item_id_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_item_id_masked)) : null; } set { m_item_id_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_item_id { get { return item_id_value; } set { item_id_value = value; } } //!< アイテムID
	public string item_id { get { return item_id_value;} }
	int m_item_num_masked;
	/// <summary>
	/// Plain XOR mask. Because (v ^ K) ^ K == v, the same constant both masks and unmasks the
	/// value.
	/// </summary>
	int item_num_value { get { return 1985998488 ^ m_item_num_masked; } set { m_item_num_masked = 1985998488 ^ value; } }
	int m_item_num { get { return item_num_value; } set { item_num_value = value; } } //!< 数量
	public int item_num { get { return item_num_value; } }
	/// <summary>
	/// Reads rarity, item_id and item_num in that order. It stops with false at the first key that
	/// _parse rejects.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		int rarity_work = m_rarity;
		if(_parse(ref rarity_work, i_Data, "rarity", false) == false) {return false;}
		m_rarity = rarity_work;
		string item_id_work = m_item_id;
		if(_parse(ref item_id_work, i_Data, "item_id", true) == false) {return false;}
		m_item_id = item_id_work;
		int item_num_work = m_item_num;
		if(_parse(ref item_num_work, i_Data, "item_num", false) == false) {return false;}
		m_item_num = item_num_work;
		return true;
	}
}
