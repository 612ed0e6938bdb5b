/*
 * Holds one battle action type row: initialize fills its three string fields from a key-value
 * dictionary through the base class's _parse, and getCombinationData joins them, in declaration
 * order, into one comma-separated entry ended by a semicolon.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_battle_action_type : NR_Base_parts
{
    string m_battle_action_type_id; public string battle_action_type_id { get { return m_battle_action_type_id; } }
    string m_battle_action_type; public string battle_action_type { get { return m_battle_action_type; } }
    string m_description; public string description { get { return m_description; } }

	public override bool initialize(  Dictionary<System.Object, System.Object> i_Data )
	{
        // A null dictionary fails at once; otherwise the keys are read in order, and the first
        // _parse that returns false ends the call, so the fields after it are not touched by this
        // call.
        if( i_Data == null ) {	return false; }
	    if( !_parse( ref m_battle_action_type_id, i_Data, "battle_action_type_id") ) {	return false; }
	    if( !_parse( ref m_battle_action_type, i_Data, "battle_action_type") ) {	return false; }
	    if( !_parse( ref m_description, i_Data, "description") ) {	return false; }
		return true;
	}

    public string getCombinationData()
    {
        System.Text.StringBuilder l_sb = new System.Text.StringBuilder();
        return l_sb.Append( m_battle_action_type_id+","+ m_battle_action_type+","+ m_description+";").ToString();
    }
}
