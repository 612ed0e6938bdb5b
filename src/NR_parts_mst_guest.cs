/*
 * Holds one guest master record read from a dictionary of raw values. initialize passes each key
 * through _parse and writes the result into a private m_ property. That property forwards to a
 * stored_ property, which keeps strings as Base64 of their UTF-8 bytes and ints XORed with a fixed
 * constant, so plain values exist only while being read. Public getters expose the decoded values
 * read-only, and getCombinationData joins them into one text record.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_mst_guest : NR_Base_parts
{
/// <summary>
/// Each string field holds Base64 text of the UTF-8 value, or null when the value is null; they are
/// read and written only through encode and decode.
/// </summary>
private string encoded_guest_id;
private string encoded_name;
private string encoded_unlock_quest_id;
private string encoded_unlock_wanted_id;
private string encoded_unlock_talk_id;
private string encoded_close_quest_id;
/// <summary>
/// Each int field holds its value XORed with the constant repeated in its stored_ property. The
/// initializer is already in that form, so changing a constant means changing it in all three
/// places.
/// </summary>
private int masked_is_lock = 678590430;
private int masked_unlock_hr = -1276919679;
/// <summary>
/// The default date is kept encoded like any later value, so regist_date returns this text before
/// initialize has run.
/// </summary>
private string encoded_regist_date = Convert.ToBase64String(Encoding.UTF8.GetBytes("1000-1-1"));

private static string encode(string value)
{
	// Null passes through unchanged, so an unset value round-trips as null instead of reaching
	// GetBytes.
	return value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
}

private static string decode(string value)
{
	// FromBase64String throws FormatException on text that is not Base64, so these fields must
	// only be filled by encode.
	return value != null ? Encoding.UTF8.GetString(Convert.FromBase64String(value)) : null;
}

public string guest_id
{
get { return m_guest_id; }
}

/// <summary>
/// The m_ layer is what initialize reads and writes; it forwards straight to stored_, keeping the
/// encoding out of the parsing code.
/// </summary>
private string m_guest_id
{
get { return stored_guest_id; }
set { stored_guest_id = value; }
}

private string stored_guest_id
{
get { return decode(encoded_guest_id); }
set { encoded_guest_id = encode(value); }
}


public string name
{
get { return m_name; }
}

private string m_name
{
get { return stored_name; }
set { stored_name = value; }
}

private string stored_name
{
get { return decode(encoded_name); }
set { encoded_name = encode(value); }
}


public int is_lock
{
get { return m_is_lock; }
}

private int m_is_lock
{
get { return stored_is_lock; }
set { stored_is_lock = value; }
}

private int stored_is_lock
{
// XOR with the same constant on set and get cancels out: storing v writes K^v, and reading gives
// K^(K^v) = v.
get { return 678590430 ^ masked_is_lock; }
set { masked_is_lock = 678590430 ^ value; }
}


public int unlock_hr
{
get { return m_unlock_hr; }
}

private int m_unlock_hr
{
get { return stored_unlock_hr; }
set { stored_unlock_hr = value; }
}

private int stored_unlock_hr
{
get { return -1276919679 ^ masked_unlock_hr; }
set { masked_unlock_hr = -1276919679 ^ value; }
}


public string unlock_quest_id
{
get { return m_unlock_quest_id; }
}

private string m_unlock_quest_id
{
get { return stored_unlock_quest_id; }
set { stored_unlock_quest_id = value; }
}

private string stored_unlock_quest_id
{
get { return decode(encoded_unlock_quest_id); }
set { encoded_unlock_quest_id = encode(value); }
}


public string unlock_wanted_id
{
get { return m_unlock_wanted_id; }
}

private string m_unlock_wanted_id
{
get { return stored_unlock_wanted_id; }
set { stored_unlock_wanted_id = value; }
}

private string stored_unlock_wanted_id
{
get { return decode(encoded_unlock_wanted_id); }
set { encoded_unlock_wanted_id = encode(value); }
}


public string unlock_talk_id
{
get { return m_unlock_talk_id; }
}

private string m_unlock_talk_id
{
get { return stored_unlock_talk_id; }
set { stored_unlock_talk_id = value; }
}

private string stored_unlock_talk_id
{
get { return decode(encoded_unlock_talk_id); }
set { encoded_unlock_talk_id = encode(value); }
}


public string close_quest_id
{
get { return m_close_quest_id; }
}

private string m_close_quest_id
{
get { return stored_close_quest_id; }
set { stored_close_quest_id = value; }
}

private string stored_close_quest_id
{
get { return decode(encoded_close_quest_id); }
set { encoded_close_quest_id = encode(value); }
}


public string regist_date
{
get { return m_regist_date; }
}

private string m_regist_date
{
get { return stored_regist_date; }
set { stored_regist_date = value; }
}

private string stored_regist_date
{
get { return decode(encoded_regist_date); }
set { encoded_regist_date = encode(value); }
}


/// <summary>
/// Fills every field from i_Data in a fixed order and returns false at the first key _parse
/// rejects. Fields parsed before that point keep their new values and the rest keep their old ones,
/// so a failed call can leave a mix.
/// </summary>
public override bool initialize(Dictionary<object, object> i_Data)
{
	if (i_Data == null)
	{
		return false;
	}

	//ID
	string guest_id = m_guest_id;
	if (!_parse(ref guest_id, i_Data, "guest_id", true))
	{
		return false;
	}
	m_guest_id = guest_id;
	
	//名前
	string name = m_name;
	if (!_parse(ref name, i_Data, "name", true))
	{
		return false;
	}
	m_name = name;

	//ロックフラグ
	int is_lock = m_is_lock;
	if (!_parse(ref is_lock, i_Data, "is_lock"))
	{
		return false;
	}
	m_is_lock = is_lock;

	//アンロックHR
	int unlock_hr = m_unlock_hr;
	if (!_parse(ref unlock_hr, i_Data, "unlock_hr"))
	{
		return false;
	}
	m_unlock_hr = unlock_hr;

	//アンロック依頼ID
	string unlock_quest_id = m_unlock_quest_id;
	// The four unlock and close ids pass false as the last _parse argument, where guest_id, name
	// and regist_date pass true.
	if (!_parse(ref unlock_quest_id, i_Data, "unlock_quest_id", false))
	{
		return false;
	}
	m_unlock_quest_id = unlock_quest_id;

	//アンロック指名手配ID
	string unlock_wanted_id = m_unlock_wanted_id;
	if (!_parse(ref unlock_wanted_id, i_Data, "unlock_wanted_id", false))
	{
		return false;
	}
	m_unlock_wanted_id = unlock_wanted_id;

	//アンロックトークID
	string unlock_talk_id = m_unlock_talk_id;
	if (!_parse(ref unlock_talk_id, i_Data, "unlock_talk_id", false))
	{
		return false;
	}
	m_unlock_talk_id = unlock_talk_id;

	//クローズ依頼ID
	string close_quest_id = m_close_quest_id;
	if (!_parse(ref close_quest_id, i_Data, "close_quest_id", false))
	{
		return false;
	}
	m_close_quest_id = close_quest_id;

	//登録日
	string regist_date = m_regist_date;
	if (!_parse(ref regist_date, i_Data, "regist_date", true))
	{
		return false;
	}
	m_regist_date = regist_date;

	return true;
}
/// <summary>
/// Builds
/// guest_id,name,is_lock,unlock_hr,unlock_quest_id,unlock_wanted_id,unlock_talk_id,close_quest_id,regist_date
/// followed by a semicolon. Null strings concatenate as empty, so unset ids give adjacent commas,
/// e.g. "g1,n1,0,3,,,,,1000-1-1;".
/// </summary>
public string getCombinationData() {
	StringBuilder builder = new StringBuilder();
	return builder.Append(stored_guest_id+","+stored_name+","+stored_is_lock+","+stored_unlock_hr+","+stored_unlock_quest_id+","+stored_unlock_wanted_id+","+stored_unlock_talk_id+","+stored_close_quest_id+","+stored_regist_date+";").ToString();
}
}
