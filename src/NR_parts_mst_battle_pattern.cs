/*
 * Holds one battle pattern row: initialize reads its id and name from a dictionary and returns
 * false on a null dictionary or at the first key _parse rejects, and getCombinationData returns
 * them as "id,name;".
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_battle_pattern : NR_Base_parts
{
    string m_battle_pattern_id; public string battle_pattern_id { get { return m_battle_pattern_id; } }
    string m_name; public string name { get { return m_name; } }

	public override bool initialize(  Dictionary<System.Object, System.Object> i_Data )
	{
        if( i_Data == null ) {	return false; }
	    if( !_parse( ref m_battle_pattern_id, i_Data, "battle_pattern_id") ) {	return false; }
	    if( !_parse( ref m_name, i_Data, "name") ) {	return false; }
		return true;
	}

    public string getCombinationData()
    {
        System.Text.StringBuilder l_sb = new System.Text.StringBuilder();
        return l_sb.Append( m_battle_pattern_id+","+ m_name+";").ToString();
    }
}
