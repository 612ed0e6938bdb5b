/*
 * Combines a nested gacha discount record with two limit counters. initialize builds the nested
 * record from a sub-dictionary when one is present and then parses the counters. The counters use
 * two different masks: a plain XOR for the total limit and a complemented XOR for the daily limit.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_gacha_discount_info : NR_Base_parts
{
	/// <summary>
	/// Stays null on a new object when the input has no gacha_discount key. It is replaced by a
	/// fresh object on each call that finds the key.
	/// </summary>
	NR_parts_mst_gacha_discount m_gacha_discount; //!< ガチャ割引情報
	public NR_parts_mst_gacha_discount gacha_discount { get { return m_gacha_discount; } }
	int m_total_count_masked;
	/// <summary>
	/// Plain XOR: reading applies the same constant again and gets back the stored value.
	/// </summary>
	int total_count_value { get { return 1079619692 ^ m_total_count_masked; } set { m_total_count_masked = 1079619692 ^ value; } }
	int m_total_count { get { return total_count_value; } set { total_count_value = value; } } //!< 累計制限回数
	public int total_count { get { return total_count_value; } }
	int m_daily_count_masked;
	/// <summary>
	/// Complemented XOR: the setter stores K ^ ~v, and the getter's ~(K ^ stored) undoes both
	/// steps.
	/// </summary>
	int daily_count_value { get { return ~(1781070605 ^ m_daily_count_masked); } set { m_daily_count_masked = 1781070605 ^ ~value; } }
	int m_daily_count { get { return daily_count_value; } set { daily_count_value = value; } } //!< 日別制限回数
	public int daily_count { get { return daily_count_value; } }
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// The nested record is optional. Without the key this block is skipped and the counters
		// are still parsed.
		if (i_Data.ContainsKey ("gacha_discount")) {
				// The check uses exact type equality, so only a Dictionary<object,object> itself
				// is accepted. Any other type, including a derived type, makes initialize return
				// false.
				if (typeof(Dictionary<object,object>) != i_Data ["gacha_discount"].GetType ())
						return false;
				// A new instance is created before parsing. A failed nested parse therefore leaves
				// m_gacha_discount pointing at that partly filled object while initialize returns
				// false.
				m_gacha_discount = new NR_parts_mst_gacha_discount ();
				if (!m_gacha_discount.initialize ((Dictionary<object,object>)i_Data ["gacha_discount"]))
						return false;
		}
		int total_count_work = m_total_count;
		if(_parse(ref total_count_work, i_Data, "total_count", false) == false) {return false;}
		m_total_count = total_count_work;
		int daily_count_work = m_daily_count;
		if(_parse(ref daily_count_work, i_Data, "daily_count", false) == false) {return false;}
		m_daily_count = daily_count_work;
		return true;
	}
}
