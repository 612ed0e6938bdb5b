/*
 * Holds a received item as an ID string and a quantity, filled from a dictionary by initialize.
 * The ID is kept as Base64 text, and the quantity is kept bit-complemented.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_get_item : NR_Base_parts
{
	string m_item_id_masked;
	string item_id_value { get { return m_item_id_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_item_id_masked)) : null; } set { m_item_id_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_item_id { get { return item_id_value; } set { item_id_value = value; } } //!< アイテムID
	public string item_id { get { return item_id_value;} }
	int m_item_num_masked;
	/// <summary>
	/// A quantity of 5 is stored as -6. A new object reads as -1 until initialize sets the value.
	/// </summary>
	int item_num_value { get { return ~m_item_num_masked; } set { m_item_num_masked = ~value; } }
	int m_item_num { get { return item_num_value; } set { item_num_value = value; } } //!< 数量
	public int item_num { get { return item_num_value; } }
	/// <summary>
	/// Reads item_id and then item_num. It returns false on null input or on the first key that
	/// _parse rejects.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		string item_id_work = m_item_id;
		if(_parse(ref item_id_work, i_Data, "item_id", true) == false) {return false;}
		m_item_id = item_id_work;
		int item_num_work = m_item_num;
		if(_parse(ref item_num_work, i_Data, "item_num", false) == false) {return false;}
		m_item_num = item_num_work;
		return true;
	}
}
