/*
 * Loads one record of three string and two integer values from a key/value dictionary, and exposes
 * each through a read-only public getter. Strings are kept as Base64 of their UTF-8 bytes, and
 * integers in masked or bit-inverted form. initialize fills the fields in order, and
 * getCombinationData returns them comma-separated with a trailing ';'.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class NR_parts_mst_login_bonus_reward : NR_Base_parts
{
	private string enc_login_bonus_reward_id;
	private string enc_login_bonus_id;
	/// <summary>
	/// Both integer fields start at 0, so until initialize writes them, days reads as ~2016367948 =
	/// -2016367949 and item_num reads as ~0 = -1.
	/// </summary>
	private int enc_days;
	private string enc_item_id;
	private int enc_item_num;
	
	public NR_parts_mst_login_bonus_reward()
	{
		
	}
	
	string val_login_bonus_reward_id { get { return enc_login_bonus_reward_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_login_bonus_reward_id)) : null; } set { enc_login_bonus_reward_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_login_bonus_reward_id { get { return val_login_bonus_reward_id; } set { val_login_bonus_reward_id = value; } }
	public string login_bonus_reward_id { get { return val_login_bonus_reward_id; } }
	
	string val_login_bonus_id { get { return enc_login_bonus_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_login_bonus_id)) : null; } set { enc_login_bonus_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_login_bonus_id { get { return val_login_bonus_id; } set { val_login_bonus_id = value; } }
	public string login_bonus_id { get { return val_login_bonus_id; } }
	
	/// <summary>
	/// The setter stores mask ^ ~value and the getter reverses it; for example, 3 is stored as
	/// 2016367948 ^ -4 and read back as ~(-4) = 3.
	/// </summary>
	private int val_days { get { return ~(2016367948 ^ enc_days); } set { enc_days = 2016367948 ^ ~value; } }
	private	int m_days { get { return val_days; } set { val_days = value; } }
	public int days { get { return val_days; } }
	
	string val_item_id { get { return enc_item_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_item_id)) : null; } set { enc_item_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; } }
	private	string m_item_id { get { return val_item_id; } set { val_item_id = value; } }
	public string item_id { get { return val_item_id; } }
	
	private int val_item_num { get { return ~enc_item_num; } set { enc_item_num = ~value; } }
	private	int m_item_num { get { return val_item_num; } set { val_item_num = value; } }
	public int item_num { get { return val_item_num; } }
	
	/// <summary>
	/// Returns false for a null dictionary or at the first failed key, and keys assigned before the
	/// failure stay assigned.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		if(i_Data == null)
			return false;
		// The id keys and item_id pass true as the extra _parse argument; the integer keys pass
		// none.
		string a = val_login_bonus_reward_id;
		if(!_parse(ref a, i_Data, "login_bonus_reward_id", true))
			return false;
		val_login_bonus_reward_id = a;
		string b = val_login_bonus_id;
		if(!_parse(ref b, i_Data, "login_bonus_id", true))
			return false;
		val_login_bonus_id = b;
		int c = val_days;
		if(!_parse(ref c, i_Data, "days"))
			return false;
		val_days = c;
		string d = val_item_id;
		if(!_parse(ref d, i_Data, "item_id", true))
			return false;
		val_item_id = d;
		int e = val_item_num;
		if(!_parse(ref e, i_Data, "item_num"))
			return false;
		val_item_num = e;
		return true;
	}
	
	/// <summary>
	/// The output order is reward id, bonus id, days, item id, item num, giving for example
	/// r1,b1,2,i1,5; for those values.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		return sb.Append(val_login_bonus_reward_id).Append(",").Append(val_login_bonus_id).Append(",").Append(val_days).Append(",").Append(val_item_id).Append(",").Append(val_item_num).Append(";").ToString();
	}
}
