/*
 * Builds two optional child parts, employed history and summary, from a dictionary. Each is parsed
 * only when its key is present with a non-null value, and a wrong type or a failed child
 * initialize makes the call return false.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class NR_parts_user_employed_history_extended : NR_Base_parts
{
	private NR_parts_user_employed_history					m_user_employed_history = null;
	private NR_parts_user_summary					m_user_summary = null;

	public NR_parts_user_employed_history_extended() : base() {}

	public NR_parts_user_employed_history					user_employed_history				{get{return m_user_employed_history;}}
	public NR_parts_user_summary					user_summary				{get{return m_user_summary;}}

	public
	override
	bool
	initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}
		do {
			// A key mapped to null is treated like a missing key, leaving the field null instead
			// of failing.
			if (i_Data.ContainsKey("user_employed_history") && i_Data["user_employed_history"] != null) {
				if (typeof(Dictionary<object, object>) != i_Data["user_employed_history"].GetType()) {
					break;
				}
				m_user_employed_history = new NR_parts_user_employed_history();
				if (!m_user_employed_history.initialize((Dictionary<object, object>)i_Data["user_employed_history"])) {
					break;
				}
			}
			if (i_Data.ContainsKey("user_summary") && i_Data["user_summary"] != null) {
				if (typeof(Dictionary<object, object>) != i_Data["user_summary"].GetType()) {
					break;
				}
				m_user_summary = new NR_parts_user_summary();
				if (!m_user_summary.initialize((Dictionary<object, object>)i_Data["user_summary"])) {
					break;
				}
			}
			// An empty dictionary, or one with both values null, returns true with both fields
			// null.
			return true;
		} while (false);
		return false;
	}
}
