/*
 * Holds one account-transition record: transition and user ids, a device id, a transition code, a
 * password, a limit date, a completion flag and a previous user id. Values are kept only in
 * transformed form, with numbers XORed, inverted or both and strings stored as Base64 of UTF-8.
 * Each sits behind a private unmasked_ converter, an m_ alias used by initialize, and a public
 * read-only getter. initialize fills all eight values in order from a keyed dictionary, and
 * getCombinationData joins them back into one ';'-terminated comma line.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_user_transition : NR_Base_parts
{
	/// <summary>
	/// Each masked_ field is read and written only by its unmasked_ property, whose get and set
	/// must use the same key and transform.
	/// </summary>
	private long masked_user_transition_id;
	private long masked_user_id;
	private string masked_device_id;
	private string masked_transition_code;
	private string masked_password;
	private string masked_limit_date;
	private int masked_is_complete;
	private long masked_pre_user_id;
	public NR_parts_user_transition()
	{
	}
	/// <summary>
	/// This applies both transforms: for a value of 10, set stores the key XOR ~10 (-11); get XORs
	/// the key out again and inverts the result back to 10.
	/// </summary>
	private long unmasked_user_transition_id
	{
		get { return ~(-861865345L ^ masked_user_transition_id); }
		set { masked_user_transition_id = -861865345L ^ ~value; }
	}
	private long m_user_transition_id
	{
		get { return unmasked_user_transition_id; }
		set { unmasked_user_transition_id = value; }
	}
	public long user_transition_id
	{
		get { return unmasked_user_transition_id; }
	}
	/// <summary>
	/// The key here differs from the one the summary record uses for its user_id, so the same id
	/// has different stored forms in the two classes.
	/// </summary>
	private long unmasked_user_id
	{
		get { return 661239111L ^ masked_user_id; }
		set { masked_user_id = 661239111L ^ value; }
	}
	private long m_user_id
	{
		get { return unmasked_user_id; }
		set { unmasked_user_id = value; }
	}
	public long user_id
	{
		get { return unmasked_user_id; }
	}
	/// <summary>
	/// null is kept as null. Other text is stored as Base64 of its UTF-8 bytes and decoded on each
	/// read.
	/// </summary>
	private string unmasked_device_id
	{
		get { return masked_device_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_device_id)) : null; }
		set { masked_device_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_device_id
	{
		get { return unmasked_device_id; }
		set { unmasked_device_id = value; }
	}
	public string device_id
	{
		get { return unmasked_device_id; }
	}
	private string unmasked_transition_code
	{
		get { return masked_transition_code != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_transition_code)) : null; }
		set { masked_transition_code = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_transition_code
	{
		get { return unmasked_transition_code; }
		set { unmasked_transition_code = value; }
	}
	public string transition_code
	{
		get { return unmasked_transition_code; }
	}
	private string unmasked_password
	{
		get { return masked_password != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_password)) : null; }
		set { masked_password = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_password
	{
		get { return unmasked_password; }
		set { unmasked_password = value; }
	}
	public string password
	{
		get { return unmasked_password; }
	}
	private string unmasked_limit_date
	{
		get { return masked_limit_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_limit_date)) : null; }
		set { masked_limit_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_limit_date
	{
		get { return unmasked_limit_date; }
		set { unmasked_limit_date = value; }
	}
	public string limit_date
	{
		get { return unmasked_limit_date; }
	}
	/// <summary>
	/// is_complete is an int, not a bool; whatever integer _parse produces is stored, and the
	/// inversion turns 0 into a stored -1.
	/// </summary>
	private int unmasked_is_complete
	{
		get { return ~masked_is_complete; }
		set { masked_is_complete = ~value; }
	}
	private int m_is_complete
	{
		get { return unmasked_is_complete; }
		set { unmasked_is_complete = value; }
	}
	public int is_complete
	{
		get { return unmasked_is_complete; }
	}
	private long unmasked_pre_user_id
	{
		get { return ~masked_pre_user_id; }
		set { masked_pre_user_id = ~value; }
	}
	private long m_pre_user_id
	{
		get { return unmasked_pre_user_id; }
		set { unmasked_pre_user_id = value; }
	}
	public long pre_user_id
	{
		get { return unmasked_pre_user_id; }
	}
	/// <summary>
	/// Parses eight keys in declaration order, each through a local passed by ref and written back
	/// through its m_ alias. It returns false for a null dictionary or at the first rejected key;
	/// values parsed before that point stay set.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if(i_Data == null)
		{
			return false;
		}
		long userTransitionId = m_user_transition_id;
		if(!_parse(ref userTransitionId, i_Data, "user_transition_id")){ return false; }
		m_user_transition_id = userTransitionId;
		long userId = m_user_id;
		if(!_parse(ref userId, i_Data, "user_id")){ return false; }
		m_user_id = userId;
		string deviceId = m_device_id;
		if(!_parse(ref deviceId, i_Data, "device_id", true)){ return false; }
		m_device_id = deviceId;
		string transitionCode = m_transition_code;
		if(!_parse(ref transitionCode, i_Data, "transition_code", true)){ return false; }
		m_transition_code = transitionCode;
		string passwordValue = m_password;
		if(!_parse(ref passwordValue, i_Data, "password", true)){ return false; }
		m_password = passwordValue;
		string limitDate = m_limit_date;
		if(!_parse(ref limitDate, i_Data, "limit_date", true)){ return false; }
		m_limit_date = limitDate;
		int isComplete = m_is_complete;
		if(!_parse(ref isComplete, i_Data, "is_complete")){ return false; }
		m_is_complete = isComplete;
		long preUserId = m_pre_user_id;
		if(!_parse(ref preUserId, i_Data, "pre_user_id")){ return false; }
		m_pre_user_id = preUserId;
		// This is reached only when all eight keys have parsed.
		return true;
	}

	/// <summary>
	/// Emits the eight decoded values in initialize's order, comma-separated and ended by ';'. The
	/// password appears as its decoded text, and a null string appends nothing between its commas.
	/// </summary>
	public string getCombinationData()
	{
		
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		
		return builder
			.Append(user_transition_id).Append(",")
			.Append(user_id).Append(",")
			.Append(device_id).Append(",")
			.Append(transition_code).Append(",")
			.Append(password).Append(",")
			.Append(limit_date).Append(",")
			.Append(is_complete).Append(",")
			.Append(pre_user_id).Append(";")
			.ToString();
	}
}
