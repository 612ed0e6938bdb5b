/*
 * Holds one hunter rank master record, an id plus rank, required experience and friend limit
 * increase, filled from a raw dictionary by initialize. Each value passes through a private m_
 * property into a stored_ property that keeps the id as Base64 of UTF-8 and each int in a masked
 * form. getCombinationData writes the decoded values as one semicolon-terminated line.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_mst_hunter_rank : NR_Base_parts
{
private string encoded_hunter_rank_id;
/// <summary>
/// Each int has its own masking: hr an XOR constant, exp a bitwise NOT, increment_friend_max both,
/// so each masked field must only be changed through its stored_ setter.
/// </summary>
private int masked_hr;
private int masked_exp;
private int masked_increment_friend_max = -478725874;

public string hunter_rank_id
{
get { return m_hunter_rank_id; }
}

private string m_hunter_rank_id
{
get { return stored_hunter_rank_id; }
set { stored_hunter_rank_id = value; }
}

private string stored_hunter_rank_id
{
// Same encoding as the guest part's encode and decode, written inline: null stays null, otherwise
// Base64 of UTF-8.
get { return encoded_hunter_rank_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(encoded_hunter_rank_id)) : null; }
set { encoded_hunter_rank_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
}


public int hr
{
get { return m_hr; }
}

private int m_hr
{
get { return stored_hr; }
set { stored_hr = value; }
}

private int stored_hr
{
get { return -1054202831 ^ masked_hr; }
set { masked_hr = -1054202831 ^ value; }
}


public int exp
{
get { return m_exp; }
}

private int m_exp
{
get { return stored_exp; }
set { stored_exp = value; }
}

private int stored_exp
{
// Bitwise NOT is its own inverse: storing 5 writes ~5 = -6, and reading returns ~(-6) = 5.
get { return ~masked_exp; }
set { masked_exp = ~value; }
}


public int increment_friend_max
{
get { return m_increment_friend_max; }
}

private int m_increment_friend_max
{
get { return stored_increment_friend_max; }
set { stored_increment_friend_max = value; }
}

private int stored_increment_friend_max
{
// Set stores K ^ ~v; get XORs with K again and then applies NOT, giving ~(~v) = v, so both steps
// must change together.
get { return ~(478725873 ^ masked_increment_friend_max); }
set { masked_increment_friend_max = 478725873 ^ ~value; }
}


/// <summary>
/// Stops at the first key _parse rejects and returns false, leaving earlier fields updated and
/// later ones at their previous values.
/// </summary>
public override bool initialize(Dictionary<object, object> i_Data)
{
	if (i_Data == null)
	{
		return false;
	}

	//ハンターランクID
	string hunter_rank_id = m_hunter_rank_id;
	if (!_parse(ref hunter_rank_id, i_Data, "hunter_rank_id", true))
	{
		return false;
	}
	m_hunter_rank_id = hunter_rank_id;
	
	//ハンターランク
	int hr = m_hr;
	if (!_parse(ref hr, i_Data, "hr"))
	{
		return false;
	}
	m_hr = hr;
	
	//必要経験値
	int exp = m_exp;
	if (!_parse(ref exp, i_Data, "exp"))
	{
		return false;
	}
	m_exp = exp;

	//フレンド上限値
	int increment = m_increment_friend_max;
	if (!_parse(ref increment, i_Data, "increment_friend_max"))
	{
		return false;
	}
	m_increment_friend_max = increment;

	return true;
}
/// <summary>
/// Returns hunter_rank_id,hr,exp,increment_friend_max plus a semicolon, e.g. "r1,2,100,1;" for
/// those values; a null id becomes an empty leading field.
/// </summary>
public string getCombinationData() {
	StringBuilder builder = new StringBuilder();
	return builder.Append(stored_hunter_rank_id+","+stored_hr+","+stored_exp+","+stored_increment_friend_max+";").ToString();
}
}
