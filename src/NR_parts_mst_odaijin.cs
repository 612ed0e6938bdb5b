/*
 * Holds one master-data row of an id, a course number and a price, filled from a dictionary by
 * initialize. The id is stored as Base64 of its UTF-8 bytes, the course is XORed with a constant,
 * and the price is complemented and XORed; each property decodes its value on read, and
 * getCombinationData emits them as "id,course,price;".
 */
using System;
using System.Collections.Generic;


[System.Serializable]
public class NR_parts_mst_odaijin : NR_Base_parts
{
	private string _odaijin_id_data;
	private int _course_data;
	private int _price_data;

	string _odaijin_id
	{
		get { return _odaijin_id_data != null ? System.Text.Encoding.UTF8.GetString (Convert.FromBase64String (_odaijin_id_data)) : null; }
		set { _odaijin_id_data = value != null ? Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null; }
	}
	int _course
	{
		// XOR with the same constant on both sides cancels out, so every int round-trips.
		get { return 1026188376 ^ _course_data; }
		set { _course_data = 1026188376 ^ value; }
	}
	int _price
	{
		get { return ~(-1799589975 ^ _price_data); }
		set { _price_data = -1799589975 ^ ~value; }
	}

	
	// 本体（暗号保持）
	string m_odaijin_id
	{
		get { return _odaijin_id; }
		set { _odaijin_id = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] お題-神MST足跡オーディン<br />
	/// </summary>
	public string odaijin_id{ get { return _odaijin_id; } }
	
	// 本体（暗号保持）
	int m_course
	{
		get { return _course; }
		set { _course = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 周回<br />
	/// </summary>
	public int course{ get { return _course; } }
	// 本体（暗号保持）
	int m_price
	{
		get { return _price; }
		set { _price = value; }
	}
	// 本体（暗号保持）
	
	/// <summary>
	///  [get] 報酬<br />
	/// </summary>
	public int price{ get { return _price; } }
	
	/// <summary>
	/// Stops at the first key that fails and returns false, while keys assigned before it stay
	/// assigned.
	/// </summary>
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}
		{
			string work = m_odaijin_id;
			if (!_parse (ref work, i_Data, "odaijin_id", true)) {
				return false;
			}
			m_odaijin_id = work;
		}
		{
			int work = m_course;
			if (!_parse (ref work, i_Data, "course")) {
				return false;
			}
			m_course = work;
		}
		{
			int work = m_price;
			if (!_parse (ref work, i_Data, "price")) {
				return false;
			}
			m_price = work;
		}
		return true;
	}

	public string getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// For example, id "x", course 2 and price 100 give "x,2,100;".
		return builder.Append(
			m_odaijin_id + "," +
			m_course + "," +
			m_price + ";"
		).ToString();
	}
}
