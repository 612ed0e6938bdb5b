/*
 * Holds one banner record taken from a key-value dictionary: initialize fills each field through
 * the inherited _parse, and getCombinationData joins the stored values into a single
 * comma-separated entry.
 */
using UnityEngine;
using System;

using System.Collections.Generic;


[Serializable()]
public class NR_parts_sys_banner : NR_Base_parts
{
	protected System.Int64 m_banner_id;		public System.Int64 banner_id { get{ return m_banner_id; } }
	protected System.String m_link;			public System.String link { get{ return m_link; } }
	protected System.String m_banner;		public System.String banner { get{ return m_banner; } }
	protected System.Int32 m_week;			public System.Int32 week { get{ return m_week; } }
	/// <summary>
	/// Both date strings keep these initial values until a _parse call writes them.
	/// </summary>
	protected System.String m_start_date = "1000-1-1";	public System.String start_date { get{ return m_start_date; } }
	protected System.String m_end_date = "9999-12-31";		public System.String end_date { get{ return m_end_date; } }

	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if( i_Data == null ){ return false; }

		// The first failing key ends the method with false, and fields parsed before it keep their
		// new values.
		if( !_parse(ref m_banner_id, i_Data, "banner_id") ){ return false; }
		if( !_parse(ref m_link, i_Data, "link", true) ){ return false; }
		if( !_parse(ref m_banner, i_Data, "banner", true) ){ return false; }
		if( !_parse(ref m_week, i_Data, "week") ){ return false; }
		if( !_parse(ref m_start_date, i_Data, "start_date", true) ){ return false; }
		if( !_parse(ref m_end_date, i_Data, "end_date", true) ){ return false; }

		return true;
	}
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		// Fields go out in declaration order. For banner_id 5, link "a", banner "b", week 2 and
		// untouched dates, this yields 5,a,b,2,1000-1-1,9999-12-31; and a null string becomes an
		// empty field.
		return sb.Append ( m_banner_id + "," + m_link + "," + m_banner + "," + m_week + "," + m_start_date + "," + m_end_date + ";" ).ToString ();
	}
}
