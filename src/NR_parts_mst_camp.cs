/*
 * Holds one camp row of seven string fields, filled by initialize from a dictionary and joined by
 * getCombinationData in declaration order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_camp : NR_Base_parts
{
    string m_camp_id; public string camp_id { get { return m_camp_id; } }
    string m_map_id; public string map_id { get { return m_map_id; } }
    string m_position_id; public string position_id { get { return m_position_id; } }
    string m_name; public string name { get { return m_name; } }
    string m_npc_name; public string npc_name { get { return m_npc_name; } }
    /// <summary>
    /// The dictionary key "stainding_file" is a literal in initialize, so it has to match the
    /// source data regardless of what this field is called.
    /// </summary>
    string m_stainding_file; public string stainding_file { get { return m_stainding_file; } }
    string m_background_file; public string background_file { get { return m_background_file; } }

	public override bool initialize(  Dictionary<System.Object, System.Object> i_Data )
	{
        // Keys are read in a fixed order, and the first failed _parse returns false, so true means
        // every one of the seven keys was accepted.
        if( i_Data == null ) {	return false; }
	    if( !_parse( ref m_camp_id, i_Data, "camp_id") ) {	return false; }
	    if( !_parse( ref m_map_id, i_Data, "map_id") ) {	return false; }
	    if( !_parse( ref m_position_id, i_Data, "position_id") ) {	return false; }
	    if( !_parse( ref m_name, i_Data, "name") ) {	return false; }
	    if( !_parse( ref m_npc_name, i_Data, "npc_name") ) {	return false; }
	    if( !_parse( ref m_stainding_file, i_Data, "stainding_file") ) {	return false; }
	    if( !_parse( ref m_background_file, i_Data, "background_file") ) {	return false; }
		return true;
	}

    public string getCombinationData()
    {
        System.Text.StringBuilder l_sb = new System.Text.StringBuilder();
        // The output is the seven values separated by commas and ended with a semicolon, e.g.
        // "c1,m1,p1,Camp,Npc,a,b;".
        return l_sb.Append( m_camp_id+","+ m_map_id+","+ m_position_id+","+ m_name+","+ m_npc_name+","+ m_stainding_file+","+ m_background_file+";").ToString();
    }
}
