/*
 * Holds one information message with a push flag and a date range, filled key by key from a
 * dictionary through _parse and flattened by getCombinationData into a comma-separated entry.
 */
using UnityEngine;
using System;

using System.Collections.Generic;


[Serializable()]
public class NR_parts_sys_information : NR_Base_parts
{
	protected System.Int64 m_information_id;		public System.Int64 information_id { get{ return m_information_id; } }
	protected System.String m_message;				public System.String message { get{ return m_message; } }
	protected System.Boolean m_is_push;				public System.Boolean is_push { get{ return m_is_push; } }
	protected System.String m_start_date = "1000-1-1";			public System.String start_date { get{ return m_start_date; } }
	protected System.String m_end_date = "9999-12-31";				public System.String end_date { get{ return m_end_date; } }

	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if( i_Data == null ){ return false; }

		if( !_parse(ref m_information_id, i_Data, "information_id") ){ return false; }
		if( !_parse(ref m_message, i_Data, "message", true) ){ return false; }
		// Like the id, is_push is read without the trailing argument that each string field passes
		// as true.
		if( !_parse(ref m_is_push, i_Data, "is_push") ){ return false; }
		if( !_parse(ref m_start_date, i_Data, "start_date", true) ){ return false; }
		if( !_parse(ref m_end_date, i_Data, "end_date", true) ){ return false; }

		return true;
	}
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		// The Boolean prints as True or False, so id 7, message "hi", is_push set and default
		// dates give 7,hi,True,1000-1-1,9999-12-31;
		return sb.Append ( m_information_id + "," + m_message + "," + m_is_push + "," + m_start_date + "," + m_end_date + ";" ).ToString ();
	}
}
