/*
 * Loads one record of one string and two integers from a dictionary, keeping the string as Base64
 * of its UTF-8 bytes and each integer bit-inverted. getCombinationData returns them as
 * id,num,price; in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class NR_parts_mst_lp_recovery : NR_Base_parts
{
	private string enc_lp_recovery_id;
	/// <summary>
	/// Both fields start at 0 and are stored as ~value, so num and price read as -1 until
	/// initialize writes them.
	/// </summary>
	private int enc_num;
	private int enc_price;
	
	public NR_parts_mst_lp_recovery()
	{
		
	}
	
	string val_lp_recovery_id { get { return enc_lp_recovery_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_lp_recovery_id)) : null; } set { enc_lp_recovery_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_lp_recovery_id { get { return val_lp_recovery_id; } set { val_lp_recovery_id = value; } }
	public string lp_recovery_id { get { return val_lp_recovery_id; } }
	
	private int val_num { get { return ~enc_num; } set { enc_num = ~value; } }
	private	int m_num { get { return val_num; } set { val_num = value; } }
	public int num { get { return val_num; } }
	
	private int val_price { get { return ~enc_price; } set { enc_price = ~value; } }
	private	int m_price { get { return val_price; } set { val_price = value; } }
	public int price { get { return val_price; } }
	
	/// <summary>
	/// Returns false for a null dictionary or at the first failed key, and keeps any field already
	/// assigned before that point.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if(i_Data == null)
			return false;
		string a = val_lp_recovery_id;
		if(!_parse(ref a, i_Data, "lp_recovery_id", true))
			return false;
		val_lp_recovery_id = a;
		int b = val_num;
		if(!_parse(ref b, i_Data, "num"))
			return false;
		val_num = b;
		int c = val_price;
		if(!_parse(ref c, i_Data, "price"))
			return false;
		val_price = c;
		return true;
	}
	
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		return sb.Append(val_lp_recovery_id).Append(",").Append(val_num).Append(",").Append(val_price).Append(";").ToString();
	}
}
