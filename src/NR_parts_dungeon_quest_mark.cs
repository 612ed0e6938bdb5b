/*
 * Links a dungeon ID to a quest ID. Both are strings kept as Base64 of their UTF-8 bytes and
 * filled from a dictionary by initialize.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_dungeon_quest_mark : NR_Base_parts
{
	string m_dungeon_id_masked;
	string dungeon_id_value { get { return m_dungeon_id_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_dungeon_id_masked)) : null; } set { m_dungeon_id_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_dungeon_id { get { return dungeon_id_value; } set { dungeon_id_value = value; } } //!< ダンジョンID
	public string dungeon_id { get { return dungeon_id_value;} }
	string m_quest_id_masked;
	string quest_id_value { get { return m_quest_id_masked != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_quest_id_masked)) : null; } set { m_quest_id_masked = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; } }
	string m_quest_id { get { return quest_id_value; } set { quest_id_value = value; } } //!< クエストID
	public string quest_id { get { return quest_id_value;} }
	/// <summary>
	/// Parses dungeon_id and then quest_id. It returns false on a null dictionary or on the first
	/// rejected key.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		// The work copy exists only because a property cannot be passed by ref. It starts from the
		// current decoded value.
		string dungeon_id_work = m_dungeon_id;
		if(_parse(ref dungeon_id_work, i_Data, "dungeon_id", true) == false) {return false;}
		m_dungeon_id = dungeon_id_work;
		string quest_id_work = m_quest_id;
		if(_parse(ref quest_id_work, i_Data, "quest_id", true) == false) {return false;}
		m_quest_id = quest_id_work;
		return true;
	}
}
