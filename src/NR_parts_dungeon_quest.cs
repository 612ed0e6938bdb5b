/*
 * Holds a difficulty rank and a list of quest IDs for a dungeon, both filled from a dictionary by
 * initialize. The rank is stored bit-complemented, and the array is kept as given.
 */
using System.Collections.Generic;

[System.Serializable()]
public class NR_parts_dungeon_quest : NR_Base_parts
{
	int m_rank_masked;
	/// <summary>
	/// Stores the complement, so a rank of 3 is held as -4. A freshly created object reads as -1
	/// until initialize assigns a value.
	/// </summary>
	int rank_value { get { return ~m_rank_masked; } set { m_rank_masked = ~value; } }
	int m_rank { get { return rank_value; } set { rank_value = value; } } //!< 難易度
	public int rank { get { return rank_value; } }
	int[] m_quest_id_array;
	public int[] quest_id_array { get { return m_quest_id_array; } }
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if (i_Data == null)
		{
			return false;
		}
		int rank_work = m_rank;
		if(_parse(ref rank_work, i_Data, "rank", false) == false) {return false;}
		m_rank = rank_work;
		// Because the parameter is out, the called method must assign m_quest_id_array before it
		// returns. The field is therefore replaced even when the result is false.
		if(_parse_array(out m_quest_id_array, i_Data, "quest_id_array", true) == false) {return false;}
		return true;
	}
}
