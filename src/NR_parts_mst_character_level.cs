/*
 * Holds one character level row, an id and three integers, filled from a dictionary by initialize
 * and turned into a text entry by getCombinationData.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_character_level : NR_Base_parts
{
    string m_character_level_id; public string character_level_id { get { return m_character_level_id; } }
    int m_level; public int level { get { return m_level; } }
    int m_exp; public int exp { get { return m_exp; } }
    int m_skill_point; public int skill_point { get { return m_skill_point; } }

	public override bool initialize(  Dictionary<System.Object, System.Object> i_Data )
	{
        if( i_Data == null ) {	return false; }
	    if( !_parse( ref m_character_level_id, i_Data, "character_level_id") ) {	return false; }
	    if( !_parse( ref m_level, i_Data, "level") ) {	return false; }
	    if( !_parse( ref m_exp, i_Data, "exp") ) {	return false; }
	    if( !_parse( ref m_skill_point, i_Data, "skill_point") ) {	return false; }
		return true;
	}

    public string getCombinationData()
    {
        System.Text.StringBuilder l_sb = new System.Text.StringBuilder();
        // The integers print in their default string form, so id "lv5", level 5, exp 1200 and
        // skill_point 3 give "lv5,5,1200,3;".
        return l_sb.Append( m_character_level_id+","+ m_level+","+ m_exp+","+ m_skill_point+";").ToString();
    }
}
