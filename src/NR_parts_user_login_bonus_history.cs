/*
 * Holds one login bonus history entry: two ids, a bonus id and type, a day count, item JSON, a
 * check value and a start and end date. Each value is stored only in a transformed backing field
 * and is read through decoded_ properties. Numbers are XORed with fixed constants, complemented,
 * or both, and strings are kept as Base64 of their UTF-8 bytes; only getters are public.
 * initialize loads the nine fields in order from a dictionary via _parse and stops at the first
 * failure, and getCombinationData writes them out as one comma-separated line ending in ';'.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class NR_parts_user_login_bonus_history:NR_Base_parts{

	
	/// <summary>
	/// Left at 0, so before initialize this id decodes to its XOR constant itself rather than 0.
	/// login_bonus_type, which also has no initialiser, behaves the same with its own constant.
	/// </summary>
	private long encoded_user_login_bonus_history_id;

	private long decoded_user_login_bonus_history_id{
		get{return 143187327L ^ encoded_user_login_bonus_history_id;}
		set{encoded_user_login_bonus_history_id = 143187327L ^ value;}
	}
	private long m_user_login_bonus_history_id{
		get{ return decoded_user_login_bonus_history_id;}
		set{decoded_user_login_bonus_history_id=value;}
	}
	public long user_login_bonus_history_id{
		get{ return decoded_user_login_bonus_history_id;}
	}
	
	private long encoded_user_id;

	/// <summary>
	/// Complement scheme: the default stored 0 reads as -1.
	/// </summary>
	private long decoded_user_id{
		get{return ~encoded_user_id;}
		set{encoded_user_id = ~value;}
	}
	private long m_user_id{
		get{ return decoded_user_id;}
		set{decoded_user_id=value;}
	}
	public long user_id{
		get{ return decoded_user_id;}
	}
	
	private string encoded_login_bonus_id;

	private string decoded_login_bonus_id{
		get{return encoded_login_bonus_id==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_login_bonus_id));}
		set{encoded_login_bonus_id=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_login_bonus_id{
		get{ return decoded_login_bonus_id;}
		set{decoded_login_bonus_id=value;}
	}
	public string login_bonus_id{
		get{ return decoded_login_bonus_id;}
	}
	
	private int encoded_login_bonus_type;

	private int decoded_login_bonus_type{
		get{return -199920094 ^ encoded_login_bonus_type;}
		set{encoded_login_bonus_type = -199920094 ^ value;}
	}
	private int m_login_bonus_type{
		get{ return decoded_login_bonus_type;}
		set{decoded_login_bonus_type=value;}
	}
	public int login_bonus_type{
		get{ return decoded_login_bonus_type;}
	}
	
	private int encoded_days;

	
	/// <summary>
	/// Combines both schemes. Storing v keeps k ^ ~v, and reading computes ~(k ^ stored) = v. With
	/// the default stored 0, it therefore reads ~k rather than 0.
	/// </summary>
	private int decoded_days{
		get{return ~(-902838035 ^ encoded_days);}
		set{encoded_days = -902838035 ^ ~value;}
	}
	private int m_days{
		get{ return decoded_days;}
		set{decoded_days=value;}
	}
	public int days{
		get{ return decoded_days;}
	}
	
	private string encoded_item_json;

	private string decoded_item_json{
		get{return encoded_item_json==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_item_json));}
		set{encoded_item_json=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_item_json{
		get{ return decoded_item_json;}
		set{decoded_item_json=value;}
	}
	public string item_json{
		get{ return decoded_item_json;}
	}
	
	/// <summary>
	/// Starts equal to its constant, so is_check decodes to 0 before initialize.
	/// </summary>
	private int encoded_is_check = -1794346289;

	
	private int decoded_is_check{
		get{return -1794346289 ^ encoded_is_check;}
		set{encoded_is_check = -1794346289 ^ value;}
	}
	private int m_is_check{
		get{ return decoded_is_check;}
		set{decoded_is_check=value;}
	}
	public int is_check{
		get{ return decoded_is_check;}
	}
	
	/// <summary>
	/// Together with end_date, the defaults decode to the range "1000-1-1" to "9999-12-31" until
	/// initialize replaces them.
	/// </summary>
	private string encoded_start_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1000-1-1"));

	private string decoded_start_date{
		get{return encoded_start_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_start_date));}
		set{encoded_start_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_start_date{
		get{ return decoded_start_date;}
		set{decoded_start_date=value;}
	}
	public string start_date{
		get{ return decoded_start_date;}
	}
	
	private string encoded_end_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("9999-12-31"));

	private string decoded_end_date{
		get{return encoded_end_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_end_date));}
		set{encoded_end_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_end_date{
		get{ return decoded_end_date;}
		set{decoded_end_date=value;}
	}
	public string end_date{
		get{ return decoded_end_date;}
	}
	
	// !! WARNING !! NEVER source code modify section begin input_begin
	public override bool initialize( System.Collections.Generic.Dictionary<object,object> i_Data )
	{
		if ( i_Data == null ) {
			return false;
		}

		{
			// Seeds temp with the current decoded value, lets _parse update it, and writes it back
			// through the setter so it is re-encoded. If _parse fails, the method returns false,
			// and fields handled earlier stay changed.
			long temp = this.decoded_user_login_bonus_history_id;
			if ( !_parse(ref temp, i_Data, "user_login_bonus_history_id") ) {
				return false;
			}
			this.decoded_user_login_bonus_history_id = temp;
		}

		{
			long temp = this.decoded_user_id;
			if ( !_parse(ref temp, i_Data, "user_id") ) {
				return false;
			}
			this.decoded_user_id = temp;
		}

		{
			string temp = this.decoded_login_bonus_id;
			// Every string field in this class, including item_json and both dates, passes true as
			// the extra argument to _parse.
			if ( !_parse(ref temp, i_Data, "login_bonus_id", true) ) {
				return false;
			}
			this.decoded_login_bonus_id = temp;
		}

		{
			int temp = this.decoded_login_bonus_type;
			if ( !_parse(ref temp, i_Data, "login_bonus_type") ) {
				return false;
			}
			this.decoded_login_bonus_type = temp;
		}

		{
			int temp = this.decoded_days;
			if ( !_parse(ref temp, i_Data, "days") ) {
				return false;
			}
			this.decoded_days = temp;
		}

		{
			string temp = this.decoded_item_json;
			if ( !_parse(ref temp, i_Data, "item_json", true) ) {
				return false;
			}
			this.decoded_item_json = temp;
		}

		{
			int temp = this.decoded_is_check;
			if ( !_parse(ref temp, i_Data, "is_check") ) {
				return false;
			}
			this.decoded_is_check = temp;
		}

		{
			string temp = this.decoded_start_date;
			if ( !_parse(ref temp, i_Data, "start_date", true) ) {
				return false;
			}
			this.decoded_start_date = temp;
		}

		{
			string temp = this.decoded_end_date;
			if ( !_parse(ref temp, i_Data, "end_date", true) ) {
				return false;
			}
			this.decoded_end_date = temp;
		}
		return true;
	}

	/// <summary>
	/// Writes the decoded values in initialize's order, separated by commas and closed with ';'. A
	/// null string, such as an unset item_json, comes out as empty text between two commas.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		return sb
			.Append(
			    this.decoded_user_login_bonus_history_id
			    + "," + this.decoded_user_id
			    + "," + this.decoded_login_bonus_id
			    + "," + this.decoded_login_bonus_type
			    + "," + this.decoded_days
			    + "," + this.decoded_item_json
			    + "," + this.decoded_is_check
			    + "," + this.decoded_start_date
			    + "," + this.decoded_end_date
			    + ";"
			    )
			.ToString();
	}
	// !! WARNING !! NEVER source code modify section END input_end
}
