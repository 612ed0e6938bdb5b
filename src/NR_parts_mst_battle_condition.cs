/*
 * Holds one battle condition row, read from a dictionary by initialize and flattened by
 * getCombinationData; num and ope are nullable ints, so their slots in the text can be empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_battle_condition : NR_Base_parts
{
    string m_battle_condition_id; public string battle_condition_id { get { return m_battle_condition_id; } }
    string m_name; public string name { get { return m_name; } }
    int m_type; public int type { get { return m_type; } }
    int? m_num; public int? num { get { return m_num; } }
    int? m_ope; public int? ope { get { return m_ope; } }

	public override bool initialize(  Dictionary<System.Object, System.Object> i_Data )
	{
        if( i_Data == null ) {	return false; }
	    if( !_parse( ref m_battle_condition_id, i_Data, "battle_condition_id") ) {	return false; }
	    if( !_parse( ref m_name, i_Data, "name") ) {	return false; }
	    if( !_parse( ref m_type, i_Data, "type") ) {	return false; }
	    if( !_parse( ref m_num, i_Data, "num") ) {	return false; }
	    if( !_parse( ref m_ope, i_Data, "ope") ) {	return false; }
		return true;
	}

    public string getCombinationData()
    {
        System.Text.StringBuilder l_sb = new System.Text.StringBuilder();
        // String concatenation turns a null int? into an empty string, so id "c1", name "n", type
        // 2 and no num or ope give "c1,n,2,,;".
        return l_sb.Append( m_battle_condition_id+","+ m_name+","+ m_type+","+ m_num+","+ m_ope+";").ToString();
    }
}
