/*
 * Holds one user's login record (an id, date strings, counters and history ids) and keeps every
 * value only in a transformed backing field. Each value has a layered set of members that all
 * reach that one field: an encoded_ field, a decoded_ property that converts on every read and
 * write, an m_ alias, and a getter-only public property. initialize fills the fields in
 * declaration order from a dictionary through the base class's _parse and stops at the first
 * failure. getCombinationData joins the decoded values into one comma-separated line ending in
 * ';'.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class NR_parts_user_login:NR_Base_parts{

	
	/// <summary>
	/// Stored as the bitwise complement of the id, so the default of 0 reads back as ~0 = -1 until
	/// initialize assigns a value.
	/// </summary>
	private long encoded_user_id;

	/// <summary>
	/// Applying ~ on both read and write undoes itself: setting 42 stores -43, and reading returns
	/// 42 again.
	/// </summary>
	private long decoded_user_id{
		get{return ~encoded_user_id;}
		set{encoded_user_id = ~value;}
	}
	/// <summary>
	/// The m_ properties only forward to the decoded_ ones, so both names read and write the same
	/// backing field.
	/// </summary>
	private long m_user_id{
		get{ return decoded_user_id;}
		set{decoded_user_id=value;}
	}
	/// <summary>
	/// Getter only, so outside code can read the id; among the shown code, only initialize changes
	/// it.
	/// </summary>
	public long user_id{
		get{ return decoded_user_id;}
	}
	
	/// <summary>
	/// Starts as the Base64 of the UTF-8 text "1970-1-1", so login_date reads "1970-1-1" before
	/// initialize runs, not null.
	/// </summary>
	private string encoded_login_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1970-1-1"));

	private string decoded_login_date{
		// Decodes on every read and builds a new string each time; a null backing field passes
		// through as null in both directions and skips the Base64 step.
		get{return encoded_login_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_login_date));}
		set{encoded_login_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_login_date{
		get{ return decoded_login_date;}
		set{decoded_login_date=value;}
	}
	public string login_date{
		get{ return decoded_login_date;}
	}
	
	/// <summary>
	/// Initialised to the same constant the accessors XOR with, so the decoded value starts at 0,
	/// because k ^ k = 0.
	/// </summary>
	private int encoded_total_login_days = 1441237573;

	
	/// <summary>
	/// XOR with a fixed constant is its own inverse: storing 5 keeps 1441237573 ^ 5, and reading
	/// XORs again to give 5.
	/// </summary>
	private int decoded_total_login_days{
		get{return 1441237573 ^ encoded_total_login_days;}
		set{encoded_total_login_days = 1441237573 ^ value;}
	}
	private int m_total_login_days{
		get{ return decoded_total_login_days;}
		set{decoded_total_login_days=value;}
	}
	public int total_login_days{
		get{ return decoded_total_login_days;}
	}
	
	/// <summary>
	/// Uses the same "1970-1-1" starting value and Base64 round trip as the login date.
	/// </summary>
	private string encoded_last_login_bonus_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1970-1-1"));

	private string decoded_last_login_bonus_date{
		get{return encoded_last_login_bonus_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_last_login_bonus_date));}
		set{encoded_last_login_bonus_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_last_login_bonus_date{
		get{ return decoded_last_login_bonus_date;}
		set{decoded_last_login_bonus_date=value;}
	}
	public string last_login_bonus_date{
		get{ return decoded_last_login_bonus_date;}
	}
	
	/// <summary>
	/// Left at 0, so like user_id it decodes to ~0 = -1 until initialize sets it.
	/// </summary>
	private int encoded_last_continuous_bonus_days;

	private int decoded_last_continuous_bonus_days{
		get{return ~encoded_last_continuous_bonus_days;}
		set{encoded_last_continuous_bonus_days = ~value;}
	}
	private int m_last_continuous_bonus_days{
		get{ return decoded_last_continuous_bonus_days;}
		set{decoded_last_continuous_bonus_days=value;}
	}
	public int last_continuous_bonus_days{
		get{ return decoded_last_continuous_bonus_days;}
	}
	
	/// <summary>
	/// Defaults to "1970-1-1", like the two dates above and last_sys_mail_date below.
	/// </summary>
	private string encoded_last_mail_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1970-1-1"));

	private string decoded_last_mail_date{
		get{return encoded_last_mail_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_last_mail_date));}
		set{encoded_last_mail_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_last_mail_date{
		get{ return decoded_last_mail_date;}
		set{decoded_last_mail_date=value;}
	}
	public string last_mail_date{
		get{ return decoded_last_mail_date;}
	}
	
	/// <summary>
	/// Starts equal to its XOR constant, so the decoded id is 0 before initialize; the helped-win
	/// id below works the same way.
	/// </summary>
	private int encoded_last_user_employed_history_id = -1788741221;

	private int decoded_last_user_employed_history_id{
		get{return -1788741221 ^ encoded_last_user_employed_history_id;}
		set{encoded_last_user_employed_history_id = -1788741221 ^ value;}
	}
	private int m_last_user_employed_history_id{
		get{ return decoded_last_user_employed_history_id;}
		set{decoded_last_user_employed_history_id=value;}
	}
	public int last_user_employed_history_id{
		get{ return decoded_last_user_employed_history_id;}
	}
	
	/// <summary>
	/// The constant appears three times: in the initialiser, in the getter and in the setter.
	/// Changing only one of them makes the stored value read back wrong, so all three must change
	/// together.
	/// </summary>
	private int encoded_last_user_helped_win_history_id = 2122166699;

	private int decoded_last_user_helped_win_history_id{
		get{return 2122166699 ^ encoded_last_user_helped_win_history_id;}
		set{encoded_last_user_helped_win_history_id = 2122166699 ^ value;}
	}
	private int m_last_user_helped_win_history_id{
		get{ return decoded_last_user_helped_win_history_id;}
		set{decoded_last_user_helped_win_history_id=value;}
	}
	public int last_user_helped_win_history_id{
		get{ return decoded_last_user_helped_win_history_id;}
	}
	
	/// <summary>
	/// Has no initialiser, unlike the dates above, so this field and every unlock_ date after it
	/// read as null until initialize gives them a value.
	/// </summary>
	private string encoded_unlock_map_date;

	private string decoded_unlock_map_date{
		get{return encoded_unlock_map_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_map_date));}
		set{encoded_unlock_map_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_map_date{
		get{ return decoded_unlock_map_date;}
		set{decoded_unlock_map_date=value;}
	}
	public string unlock_map_date{
		get{ return decoded_unlock_map_date;}
	}
	
	private string encoded_unlock_map_flag_date;

	private string decoded_unlock_map_flag_date{
		get{return encoded_unlock_map_flag_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_map_flag_date));}
		set{encoded_unlock_map_flag_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_map_flag_date{
		get{ return decoded_unlock_map_flag_date;}
		set{decoded_unlock_map_flag_date=value;}
	}
	public string unlock_map_flag_date{
		get{ return decoded_unlock_map_flag_date;}
	}
	
	private string encoded_unlock_dungeon_detail_date;

	private string decoded_unlock_dungeon_detail_date{
		get{return encoded_unlock_dungeon_detail_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_dungeon_detail_date));}
		set{encoded_unlock_dungeon_detail_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_dungeon_detail_date{
		get{ return decoded_unlock_dungeon_detail_date;}
		set{decoded_unlock_dungeon_detail_date=value;}
	}
	public string unlock_dungeon_detail_date{
		get{ return decoded_unlock_dungeon_detail_date;}
	}
	
	private string encoded_unlock_shop_item_date;

	private string decoded_unlock_shop_item_date{
		get{return encoded_unlock_shop_item_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_shop_item_date));}
		set{encoded_unlock_shop_item_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_shop_item_date{
		get{ return decoded_unlock_shop_item_date;}
		set{decoded_unlock_shop_item_date=value;}
	}
	public string unlock_shop_item_date{
		get{ return decoded_unlock_shop_item_date;}
	}
	
	private string encoded_unlock_guest_date;

	private string decoded_unlock_guest_date{
		get{return encoded_unlock_guest_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_guest_date));}
		set{encoded_unlock_guest_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_guest_date{
		get{ return decoded_unlock_guest_date;}
		set{decoded_unlock_guest_date=value;}
	}
	public string unlock_guest_date{
		get{ return decoded_unlock_guest_date;}
	}
	
	private string encoded_unlock_talk_date;

	private string decoded_unlock_talk_date{
		get{return encoded_unlock_talk_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_talk_date));}
		set{encoded_unlock_talk_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_talk_date{
		get{ return decoded_unlock_talk_date;}
		set{decoded_unlock_talk_date=value;}
	}
	public string unlock_talk_date{
		get{ return decoded_unlock_talk_date;}
	}
	
	private string encoded_unlock_quest_date;

	private string decoded_unlock_quest_date{
		get{return encoded_unlock_quest_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_quest_date));}
		set{encoded_unlock_quest_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_quest_date{
		get{ return decoded_unlock_quest_date;}
		set{decoded_unlock_quest_date=value;}
	}
	public string unlock_quest_date{
		get{ return decoded_unlock_quest_date;}
	}
	
	private string encoded_unlock_daily_quest_date;

	private string decoded_unlock_daily_quest_date{
		get{return encoded_unlock_daily_quest_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_daily_quest_date));}
		set{encoded_unlock_daily_quest_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_daily_quest_date{
		get{ return decoded_unlock_daily_quest_date;}
		set{decoded_unlock_daily_quest_date=value;}
	}
	public string unlock_daily_quest_date{
		get{ return decoded_unlock_daily_quest_date;}
	}
	
	private string encoded_unlock_wanted_date;

	private string decoded_unlock_wanted_date{
		get{return encoded_unlock_wanted_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_wanted_date));}
		set{encoded_unlock_wanted_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_wanted_date{
		get{ return decoded_unlock_wanted_date;}
		set{decoded_unlock_wanted_date=value;}
	}
	public string unlock_wanted_date{
		get{ return decoded_unlock_wanted_date;}
	}
	
	private string encoded_unlock_daily_wanted_date;

	private string decoded_unlock_daily_wanted_date{
		get{return encoded_unlock_daily_wanted_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_unlock_daily_wanted_date));}
		set{encoded_unlock_daily_wanted_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_unlock_daily_wanted_date{
		get{ return decoded_unlock_daily_wanted_date;}
		set{decoded_unlock_daily_wanted_date=value;}
	}
	public string unlock_daily_wanted_date{
		get{ return decoded_unlock_daily_wanted_date;}
	}
	
	/// <summary>
	/// Keeps the "1970-1-1" default, and is the last value both initialize and getCombinationData
	/// handle.
	/// </summary>
	private string encoded_last_sys_mail_date = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1970-1-1"));

	private string decoded_last_sys_mail_date{
		get{return encoded_last_sys_mail_date==null?null:System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_last_sys_mail_date));}
		set{encoded_last_sys_mail_date=value==null?null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	private string m_last_sys_mail_date{
		get{ return decoded_last_sys_mail_date;}
		set{decoded_last_sys_mail_date=value;}
	}
	public string last_sys_mail_date{
		get{ return decoded_last_sys_mail_date;}
	}
	
	// !! WARNING !! NEVER source code modify section begin input_begin
	public override bool initialize( System.Collections.Generic.Dictionary<object,object> i_Data )
	{
		// A null dictionary fails at once and leaves every field as it was.
		if ( i_Data == null ) {
			return false;
		}

		{
			// The current decoded value is copied into temp first, so whatever _parse leaves in
			// temp is what gets stored. It is written back through the decoded setter, which
			// re-encodes it.
			long temp = this.decoded_user_id;
			// A false from _parse returns at once. Fields handled earlier keep their new values
			// and later ones keep their old values, so a failed call can leave the record partly
			// updated.
			if ( !_parse(ref temp, i_Data, "user_id") ) {
				return false;
			}
			this.decoded_user_id = temp;
		}

		{
			string temp = this.decoded_login_date;
			// String fields pass an extra flag to _parse. Here the four dates that start at
			// "1970-1-1" pass true, while the unlock_ dates, which start null, pass false.
			if ( !_parse(ref temp, i_Data, "login_date", true) ) {
				return false;
			}
			// The setter turns the parsed text back into Base64; a null temp stores null.
			this.decoded_login_date = temp;
		}

		{
			int temp = this.decoded_total_login_days;
			if ( !_parse(ref temp, i_Data, "total_login_days") ) {
				return false;
			}
			this.decoded_total_login_days = temp;
		}

		{
			string temp = this.decoded_last_login_bonus_date;
			if ( !_parse(ref temp, i_Data, "last_login_bonus_date", true) ) {
				return false;
			}
			this.decoded_last_login_bonus_date = temp;
		}

		{
			int temp = this.decoded_last_continuous_bonus_days;
			if ( !_parse(ref temp, i_Data, "last_continuous_bonus_days") ) {
				return false;
			}
			this.decoded_last_continuous_bonus_days = temp;
		}

		{
			string temp = this.decoded_last_mail_date;
			if ( !_parse(ref temp, i_Data, "last_mail_date", true) ) {
				return false;
			}
			this.decoded_last_mail_date = temp;
		}

		{
			int temp = this.decoded_last_user_employed_history_id;
			if ( !_parse(ref temp, i_Data, "last_user_employed_history_id") ) {
				return false;
			}
			this.decoded_last_user_employed_history_id = temp;
		}

		{
			int temp = this.decoded_last_user_helped_win_history_id;
			if ( !_parse(ref temp, i_Data, "last_user_helped_win_history_id") ) {
				return false;
			}
			this.decoded_last_user_helped_win_history_id = temp;
		}

		{
			string temp = this.decoded_unlock_map_date;
			if ( !_parse(ref temp, i_Data, "unlock_map_date", false) ) {
				return false;
			}
			this.decoded_unlock_map_date = temp;
		}

		{
			string temp = this.decoded_unlock_map_flag_date;
			if ( !_parse(ref temp, i_Data, "unlock_map_flag_date", false) ) {
				return false;
			}
			this.decoded_unlock_map_flag_date = temp;
		}

		{
			string temp = this.decoded_unlock_dungeon_detail_date;
			if ( !_parse(ref temp, i_Data, "unlock_dungeon_detail_date", false) ) {
				return false;
			}
			this.decoded_unlock_dungeon_detail_date = temp;
		}

		{
			string temp = this.decoded_unlock_shop_item_date;
			if ( !_parse(ref temp, i_Data, "unlock_shop_item_date", false) ) {
				return false;
			}
			this.decoded_unlock_shop_item_date = temp;
		}

		{
			string temp = this.decoded_unlock_guest_date;
			if ( !_parse(ref temp, i_Data, "unlock_guest_date", false) ) {
				return false;
			}
			this.decoded_unlock_guest_date = temp;
		}

		{
			string temp = this.decoded_unlock_talk_date;
			if ( !_parse(ref temp, i_Data, "unlock_talk_date", false) ) {
				return false;
			}
			this.decoded_unlock_talk_date = temp;
		}

		{
			string temp = this.decoded_unlock_quest_date;
			if ( !_parse(ref temp, i_Data, "unlock_quest_date", false) ) {
				return false;
			}
			this.decoded_unlock_quest_date = temp;
		}

		{
			string temp = this.decoded_unlock_daily_quest_date;
			if ( !_parse(ref temp, i_Data, "unlock_daily_quest_date", false) ) {
				return false;
			}
			this.decoded_unlock_daily_quest_date = temp;
		}

		{
			string temp = this.decoded_unlock_wanted_date;
			if ( !_parse(ref temp, i_Data, "unlock_wanted_date", false) ) {
				return false;
			}
			this.decoded_unlock_wanted_date = temp;
		}

		{
			string temp = this.decoded_unlock_daily_wanted_date;
			if ( !_parse(ref temp, i_Data, "unlock_daily_wanted_date", false) ) {
				return false;
			}
			this.decoded_unlock_daily_wanted_date = temp;
		}

		{
			string temp = this.decoded_last_sys_mail_date;
			if ( !_parse(ref temp, i_Data, "last_sys_mail_date", true) ) {
				return false;
			}
			this.decoded_last_sys_mail_date = temp;
		}
		// Reached only after _parse has returned true for all nineteen fields, in declaration
		// order.
		return true;
	}

	/// <summary>
	/// Concatenates the decoded values, not the stored forms, in the same order initialize reads
	/// them. Null strings become empty text, so a fresh object yields
	/// -1,1970-1-1,0,1970-1-1,-1,1970-1-1,0,0,,,,,,,,,,,1970-1-1; with the ten unlock dates empty.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// The whole line is joined with + before the single Append, so the order of the terms here
		// is the output order; adding or moving a field changes the position of every later value.
		return sb
			.Append(
			    this.decoded_user_id
			    + "," + this.decoded_login_date
			    + "," + this.decoded_total_login_days
			    + "," + this.decoded_last_login_bonus_date
			    + "," + this.decoded_last_continuous_bonus_days
			    + "," + this.decoded_last_mail_date
			    + "," + this.decoded_last_user_employed_history_id
			    + "," + this.decoded_last_user_helped_win_history_id
			    + "," + this.decoded_unlock_map_date
			    + "," + this.decoded_unlock_map_flag_date
			    + "," + this.decoded_unlock_dungeon_detail_date
			    + "," + this.decoded_unlock_shop_item_date
			    + "," + this.decoded_unlock_guest_date
			    + "," + this.decoded_unlock_talk_date
			    + "," + this.decoded_unlock_quest_date
			    + "," + this.decoded_unlock_daily_quest_date
			    + "," + this.decoded_unlock_wanted_date
			    + "," + this.decoded_unlock_daily_wanted_date
			    + "," + this.decoded_last_sys_mail_date
			    + ";"
			    )
			.ToString();
	}
	// !! WARNING !! NEVER source code modify section END input_end
}
