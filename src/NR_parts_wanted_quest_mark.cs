/*
 * Reads a wanted id and a quest id from a dictionary through _parse and stores each only as
 * Base64-encoded UTF-8, decoding it on every read through the public getters. initialize fails if
 * either _parse call fails.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class NR_parts_wanted_quest_mark : NR_Base_parts
{
	private string					m_wanted_id_encoded;
	/// <summary>
	/// The setter encodes and the getter decodes on every access, and null stays null in both
	/// directions. Example: storing "ab" keeps "YWI=" in the field.
	/// </summary>
	private string wanted_id_value
	{
		get{return m_wanted_id_encoded != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m_wanted_id_encoded)) : null;}
		set{m_wanted_id_encoded = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;}
	}
	private string							m_wanted_id
	{
		get{return wanted_id_value;}
		set{wanted_id_value = value;}
	}
	public string wanted_id
	{get{return wanted_id_value;}}
	private string					m_quest_id_encoded;
	private string quest_id_value
	{
		get{return m_quest_id_encoded != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m_quest_id_encoded)) : null;}
		set{m_quest_id_encoded = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;}
	}
	private string							m_quest_id
	{
		get{return quest_id_value;}
		set{quest_id_value = value;}
	}
	public string quest_id
	{get{return quest_id_value;}}

	public NR_parts_wanted_quest_mark() : base() {}

	public
	override
	bool
	initialize(Dictionary<object, object> i_Data)
	{
		if (i_Data == null) {
			return false;
		}
		do {
			// The current decoded value, which is null on a new object, goes into _parse by ref;
			// the result is encoded back only if _parse succeeds.
			string wantedId = wanted_id_value;
			if (!_parse(ref wantedId, i_Data, "wanted_id", true)) {
				break;
			}
			wanted_id_value = wantedId;
			string questId = quest_id_value;
			if (!_parse(ref questId, i_Data, "quest_id", true)) {
				break;
			}
			quest_id_value = questId;
			return true;
		} while (false);
		return false;
	}
}
