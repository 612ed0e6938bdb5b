/*
 * Holds a talk master record of ids, a title, lock and unlock settings, and three date strings.
 * Strings are kept as Base64-encoded UTF-8, and integers are XOR-masked or complemented. Private
 * m_ properties convert on every set and get, and public getters expose only the decoded values.
 * initialize parses the thirteen fields from a dictionary in a fixed order through the base
 * class's _parse, storing each before the next. getCombinationData emits them as one
 * comma-separated, ';'-terminated line.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_talk : NR_Base_parts {
	
	/* [{0}] @class NR_parts_mst_talk */
	
	
	/*=====================================================
	 * property
	=====================================================*/
	private string talk_id_data = null;
	private string m_talk_id {
		get { return talk_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(talk_id_data) ) : null; }
		set { talk_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string talk_id { get { return m_talk_id; } }
	
	private string guest_id_data = null;
	private string m_guest_id {
		get { return guest_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(guest_id_data) ) : null; }
		set { guest_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string guest_id { get { return m_guest_id; } }
	
	private int type_data = 0;
	private int m_type {
		// XOR with the same constant in both directions restores type. With the backing field at
		// 0, an unset type reads as that constant rather than 0.
		get { return 1214991115 ^ type_data; }
		set { type_data = 1214991115 ^ value; }
	}
	public int type { get { return m_type; } }
	
	private string title_data = null;
	private string m_title {
		get { return title_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(title_data) ) : null; }
		set { title_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string title { get { return m_title; } }
	
	private int is_lock_data = 890912164;
	private int m_is_lock {
		// The initializer equals the mask, so an unset is_lock reads 0.
		get { return 890912164 ^ is_lock_data; }
		set { is_lock_data = 890912164 ^ value; }
	}
	public int is_lock { get { return m_is_lock; } }
	
	private int unlock_hr_data = -1;
	private int m_unlock_hr {
		// The backing field starts at -1, and ~(-1) = 0, so an unset unlock_hr reads 0.
		get { return ~unlock_hr_data; }
		set { unlock_hr_data = ~value; }
	}
	public int unlock_hr { get { return m_unlock_hr; } }
	
	private string unlock_quest_id_data = null;
	/// <summary>
	/// Like every string field here, null stays null and other strings are stored as Base64 of
	/// their UTF-8 bytes.
	/// </summary>
	private string m_unlock_quest_id {
		get { return unlock_quest_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(unlock_quest_id_data) ) : null; }
		set { unlock_quest_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string unlock_quest_id { get { return m_unlock_quest_id; } }
	
	private string unlock_wanted_id_data = null;
	private string m_unlock_wanted_id {
		get { return unlock_wanted_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(unlock_wanted_id_data) ) : null; }
		set { unlock_wanted_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string unlock_wanted_id { get { return m_unlock_wanted_id; } }
	
	private string unlock_talk_id_data = null;
	private string m_unlock_talk_id {
		get { return unlock_talk_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(unlock_talk_id_data) ) : null; }
		set { unlock_talk_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string unlock_talk_id { get { return m_unlock_talk_id; } }
	
	private string close_quest_id_data = null;
	private string m_close_quest_id {
		get { return close_quest_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(close_quest_id_data) ) : null; }
		set { close_quest_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string close_quest_id { get { return m_close_quest_id; } }
	
	/// <summary>
	/// The three date strings start from non-null literals encoded at field initialization. Before
	/// initialize runs, their getters return those literals, not null.
	/// </summary>
	private string start_date_data = System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes("1000-1-1") );
	private string m_start_date {
		get { return start_date_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(start_date_data) ) : null; }
		set { start_date_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string start_date { get { return m_start_date; } }
	
	private string end_date_data = System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes("9999-12-31") );
	private string m_end_date {
		get { return end_date_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(end_date_data) ) : null; }
		set { end_date_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string end_date { get { return m_end_date; } }
	
	private string regist_date_data = System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes("1000-1-1") );
	private string m_regist_date {
		get { return regist_date_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(regist_date_data) ) : null; }
		set { regist_date_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string regist_date { get { return m_regist_date; } }
	
	/*=====================================================
	 * method
	=====================================================*/
	public override bool initialize (Dictionary<object,object> i_Data) {
		// Null input fails before any field is read or written.
		if (i_Data == null) {
			return false;
		}
		
		// Locals are seeded with the current decoded values, including the date literals, before
		// being passed by ref to _parse.
		string 	talk_id = this.m_talk_id;
		string 	guest_id = this.m_guest_id;
		int 	type = this.m_type;
		string 	title = this.m_title;
		int 	is_lock = this.m_is_lock;
		int 	unlock_hr = this.m_unlock_hr;
		string 	unlock_quest_id = this.m_unlock_quest_id;
		string 	unlock_wanted_id = this.m_unlock_wanted_id;
		string 	unlock_talk_id = this.m_unlock_talk_id;
		string 	close_quest_id = this.m_close_quest_id;
		string 	start_date = this.m_start_date;
		string 	end_date = this.m_end_date;
		string 	regist_date = this.m_regist_date;
		
		
		/* [{1}] execute */
		if (!this._parse(ref talk_id,i_Data,"talk_id",true)) { return false; }
		this.m_talk_id=talk_id;
		if (!this._parse(ref guest_id,i_Data,"guest_id",true)) { return false; }
		this.m_guest_id=guest_id;
		if (!this._parse(ref type,i_Data,"type")) { return false; }
		this.m_type=type;
		if (!this._parse(ref title,i_Data,"title",true)) { return false; }
		this.m_title=title;
		if (!this._parse(ref is_lock,i_Data,"is_lock")) { return false; }
		this.m_is_lock=is_lock;
		if (!this._parse(ref unlock_hr,i_Data,"unlock_hr")) { return false; }
		this.m_unlock_hr=unlock_hr;
		// The four unlock and close ids pass false as the last _parse argument. The other string
		// fields, including the three dates, pass true.
		if (!this._parse(ref unlock_quest_id,i_Data,"unlock_quest_id",false)) { return false; }
		this.m_unlock_quest_id=unlock_quest_id;
		if (!this._parse(ref unlock_wanted_id,i_Data,"unlock_wanted_id",false)) { return false; }
		this.m_unlock_wanted_id=unlock_wanted_id;
		if (!this._parse(ref unlock_talk_id,i_Data,"unlock_talk_id",false)) { return false; }
		this.m_unlock_talk_id=unlock_talk_id;
		if (!this._parse(ref close_quest_id,i_Data,"close_quest_id",false)) { return false; }
		this.m_close_quest_id=close_quest_id;
		if (!this._parse(ref start_date,i_Data,"start_date",true)) { return false; }
		this.m_start_date=start_date;
		if (!this._parse(ref end_date,i_Data,"end_date",true)) { return false; }
		this.m_end_date=end_date;
		if (!this._parse(ref regist_date,i_Data,"regist_date",true)) { return false; }
		this.m_regist_date=regist_date;
		
		/* [{1}] return */
		return true;
	}


	/// <summary>
	/// Joins the thirteen decoded fields in declaration order with commas and ends with ';'. Null
	/// strings become empty text, so four null unlock and close ids produce a run of five
	/// consecutive commas between unlock_hr and start_date.
	/// </summary>
	public string getCombinationData()
	{
		/* [{1}] execute */
		System.Text.StringBuilder buf = new System.Text.StringBuilder();
			
		
		/* [{1}] return */
		return buf.Append( string.Concat(
		m_talk_id, ",", m_guest_id, ",", m_type, ",",
		m_title, ",", m_is_lock, ",", m_unlock_hr, ",",
		m_unlock_quest_id, ",", m_unlock_wanted_id, ",", m_unlock_talk_id, ",",
		m_close_quest_id, ",", m_start_date, ",", m_end_date, ",",
		m_regist_date, ";"
		)).ToString();
	}
}
