/*
 * Holds one configuration record of id, key, value, comment and date range: initialize reads each
 * of them from a dictionary via _parse, and getCombinationData flattens them back into a
 * comma-joined entry.
 */
using UnityEngine;
using System;

using System.Collections.Generic;


[Serializable()]
public class NR_parts_sys_config : NR_Base_parts
{
	protected System.Int64 m_sys_config_id;		public System.Int64 sys_config_id { get{ return m_sys_config_id; } }
	protected System.String m_key;				public System.String key { get{ return m_key; } }
	protected System.String m_value;			public System.String value { get{ return m_value; } }
	protected System.String m_comment;			public System.String comment { get{ return m_comment; } }
	protected System.String m_start_date = "1000-1-1";		public System.String start_date { get{ return m_start_date; } }
	protected System.String m_end_date = "9999-12-31";			public System.String end_date { get{ return m_end_date; } }

	public override bool initialize (Dictionary<object, object> i_Data)
	{
		// A null dictionary fails at once, before any field is touched.
		if( i_Data == null ){ return false; }

		// Keys are read in order and the first failure returns false, so a partly filled object
		// can remain.
		if( !_parse(ref m_sys_config_id, i_Data, "sys_config_id") ){ return false; }
		if( !_parse(ref m_key, i_Data, "key", true) ){ return false; }
		if( !_parse(ref m_value, i_Data, "value", true) ){ return false; }
		if( !_parse(ref m_comment, i_Data, "comment", true) ){ return false; }
		if( !_parse(ref m_start_date, i_Data, "start_date", true) ){ return false; }
		if( !_parse(ref m_end_date, i_Data, "end_date", true) ){ return false; }

		return true;
	}
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		// String concatenation turns a null key, value or comment into an empty field, and the
		// entry always ends with a semicolon.
		return sb.Append ( m_sys_config_id + "," + m_key + "," + m_value + "," + m_comment + "," + m_start_date + "," + m_end_date + ";" ).ToString ();
	}
}
