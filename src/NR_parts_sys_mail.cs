/*
 * Holds one mail record: id, game date, title, body, OS type, platform, a date range and five item
 * id and count pairs. initialize copies each entry from a dictionary through _parse in declaration
 * order and stops with false at the first failure. getCombinationData writes the same eighteen
 * values back as one comma-separated entry ending in a semicolon.
 */
using UnityEngine;
using System;

using System.Collections.Generic;


[Serializable()]
public class NR_parts_sys_mail : NR_Base_parts
{
	protected System.Int64 m_mail_id;		public System.Int64 mail_id { get{ return m_mail_id; } }
	protected System.String m_game_date = "9999-12-31";	public System.String game_date { get{ return m_game_date; } }
	protected System.String m_title;		public System.String title { get{ return m_title; } }
	protected System.String m_body;			public System.String body { get{ return m_body; } }
	/// <summary>
	/// os_type starts at -1 rather than 0, and game_date and end_date start at the far date; these
	/// values stand until _parse writes them.
	/// </summary>
	protected System.Int32 m_os_type = -1;		public System.Int32 os_type { get{ return m_os_type; } }
	protected System.Int32 m_platform;		public System.Int32 platform { get{ return m_platform; } }
	/// <summary>
	/// Unlike the other record types here, start_date has no initializer, so it stays null until
	/// parsed.
	/// </summary>
	protected System.String m_start_date;	public System.String start_date { get{ return m_start_date; } }
	protected System.String m_end_date = "9999-12-31";		public System.String end_date { get{ return m_end_date; } }
	/// <summary>
	/// The five item slots are independent pairs of a string id and an Int32 count, and nothing
	/// here ties a count to a non-empty id.
	/// </summary>
	protected System.String m_item_id_1;	public System.String item_id_1 { get{ return m_item_id_1; } }
	protected System.Int32 m_item_num_1;	public System.Int32 item_num_1 { get{ return m_item_num_1; } }
	protected System.String m_item_id_2;	public System.String item_id_2 { get{ return m_item_id_2; } }
	protected System.Int32 m_item_num_2;	public System.Int32 item_num_2 { get{ return m_item_num_2; } }
	protected System.String m_item_id_3;	public System.String item_id_3 { get{ return m_item_id_3; } }
	protected System.Int32 m_item_num_3;	public System.Int32 item_num_3 { get{ return m_item_num_3; } }
	protected System.String m_item_id_4;	public System.String item_id_4 { get{ return m_item_id_4; } }
	protected System.Int32 m_item_num_4;	public System.Int32 item_num_4 { get{ return m_item_num_4; } }
	protected System.String m_item_id_5;	public System.String item_id_5 { get{ return m_item_id_5; } }
	protected System.Int32 m_item_num_5;	public System.Int32 item_num_5 { get{ return m_item_num_5; } }

	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if( i_Data == null ){ return false; }

		if( !_parse(ref m_mail_id, i_Data, "mail_id") ){ return false; }
		if( !_parse(ref m_game_date, i_Data, "game_date", true) ){ return false; }
		if( !_parse(ref m_title, i_Data, "title", true) ){ return false; }
		if( !_parse(ref m_body, i_Data, "body", true) ){ return false; }
		if( !_parse(ref m_os_type, i_Data, "os_type") ){ return false; }
		if( !_parse(ref m_platform, i_Data, "platform") ){ return false; }
		if( !_parse(ref m_start_date, i_Data, "start_date", true) ){ return false; }
		if( !_parse(ref m_end_date, i_Data, "end_date", true) ){ return false; }
		// Item ids pass false as the last _parse argument, where every other string field passes
		// true.
		if( !_parse(ref m_item_id_1, i_Data, "item_id_1", false) ){ return false; }
		if( !_parse(ref m_item_num_1, i_Data, "item_num_1") ){ return false; }
		if( !_parse(ref m_item_id_2, i_Data, "item_id_2", false) ){ return false; }
		if( !_parse(ref m_item_num_2, i_Data, "item_num_2") ){ return false; }
		if( !_parse(ref m_item_id_3, i_Data, "item_id_3", false) ){ return false; }
		if( !_parse(ref m_item_num_3, i_Data, "item_num_3") ){ return false; }
		if( !_parse(ref m_item_id_4, i_Data, "item_id_4", false) ){ return false; }
		if( !_parse(ref m_item_num_4, i_Data, "item_num_4") ){ return false; }
		if( !_parse(ref m_item_id_5, i_Data, "item_id_5", false) ){ return false; }
		if( !_parse(ref m_item_num_5, i_Data, "item_num_5") ){ return false; }

		return true;
	}
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		// All eighteen values appear even for unused item slots. A mail with one item, whose other
		// ids are null and counts zero, still ends in eight trailing fields, as in
		// ...,a1,3,,0,,0,,0,,0;
		return sb.Append ( m_mail_id + "," + m_game_date + "," + m_title + "," + m_body + "," + m_os_type + "," + m_platform + "," + m_start_date + "," + m_end_date + "," + m_item_id_1 + "," + m_item_num_1 + "," + m_item_id_2 + "," + m_item_num_2 + "," + m_item_id_3 + "," + m_item_num_3 + "," + m_item_id_4 + "," + m_item_num_4 + "," + m_item_id_5 + "," + m_item_num_5 + ";" ).ToString ();
	}
}
