/*
 * Holds the common header of a server response, filled from a decoded key-value dictionary: time,
 * status, error code and message, optional master and resource versions, a debug string and an
 * optional nested maintenance block. initialize fills it from data; GetDummySuccessHeader builds
 * one in code without a dictionary.
 */
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_header : NR_Base_parts
{
    private long m_time;    public long time { get { return m_time; } } private string m_status;    public string status { get { return m_status; } } private int m_error_code;    public int error_code { get { return m_error_code; } } private string m_error_message;    public string error_message { get { return m_error_message; } } private long? m_master_version;    public long? master_version { get { return m_master_version; } } private long? m_resource_version;    public long? resource_version { get { return m_resource_version; } } private string m_debug_post;    public string debug_post { get { return m_debug_post; } } public NR_parts_maintenance maintenance { get { return m_maintenance; } }
    private NR_parts_maintenance m_maintenance;

	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// Keys are read in this order and the first failed _parse returns false; fields set before
		// that point keep their new values.
		if		(i_Data == null) { return false; }		if (!_parse(ref m_time, i_Data, "time")) { return false; }		if (!_parse(ref m_status, i_Data, "status", false)) { return false; }		if (!_parse(ref m_error_code, i_Data, "error_code")) { return false; }		if (!_parse(ref m_error_message, i_Data, "error_message", false)) { return false; }		if (!_parse(ref m_master_version, i_Data, "master_version")) { return false; }		if (!_parse(ref m_resource_version, i_Data, "resource_version")) { return false; }		if (!_parse(ref m_debug_post, i_Data, "debug_post", false)) { return false; }
		// Maintenance is optional: without the key m_maintenance stays null and parsing still
		// succeeds.
		if (i_Data.ContainsKey("maintenance"))
		{
			// The exact-type comparison refuses any value that is not precisely a
			// Dictionary<object, object>, derived types included.
			if (typeof(Dictionary<object, object>) != i_Data["maintenance"].GetType()) { return false; }
			m_maintenance = new NR_parts_maintenance();
			if		(!m_maintenance.initialize((Dictionary<object, object>)i_Data["maintenance"])) { return false; }		}
		return true;
	}	
	/// <summary>
	/// Builds a header as if the server had answered ok with error code 0 and an empty message,
	/// stamped from the local clock; versions, debug string and maintenance stay null.
	/// </summary>
	static public NR_parts_header GetDummySuccessHeader()
	{
		NR_parts_header header = new NR_parts_header();
		header.m_error_code = 0;
		header.m_error_message = string.Empty;
		header.m_status = "ok";
		header.m_time = RaDateUtil.toUnixTime(System.DateTime.Now);
		return header;
	}
}
