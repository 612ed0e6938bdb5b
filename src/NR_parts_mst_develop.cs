/*
 * Holds one develop row: unlock and rate settings, three item ids, and three item slots that each
 * have an id and min and max counts. initialize reads all of them from a dictionary in declaration
 * order and returns false at the first key _parse rejects. getCombinationData writes all sixteen
 * values in that same order as one comma-separated entry.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_develop : NR_Base_parts
{
    int m_develop_id; public int develop_id { get { return m_develop_id; } }
    int m_unlock_hr; public int unlock_hr { get { return m_unlock_hr; } }
    bool m_is_no_rarity; public bool is_no_rarity { get { return m_is_no_rarity; } }
    int m_rate; public int rate { get { return m_rate; } }
    string m_human_item_id; public string human_item_id { get { return m_human_item_id; } }
    string m_tank_item_id; public string tank_item_id { get { return m_tank_item_id; } }
    string m_animal_item_id; public string animal_item_id { get { return m_animal_item_id; } }
    string m_item_id_1; public string item_id_1 { get { return m_item_id_1; } }
    int m_item_min_1; public int item_min_1 { get { return m_item_min_1; } }
    int m_item_max_1; public int item_max_1 { get { return m_item_max_1; } }
    string m_item_id_2; public string item_id_2 { get { return m_item_id_2; } }
    int m_item_min_2; public int item_min_2 { get { return m_item_min_2; } }
    int m_item_max_2; public int item_max_2 { get { return m_item_max_2; } }
    string m_item_id_3; public string item_id_3 { get { return m_item_id_3; } }
    int m_item_min_3; public int item_min_3 { get { return m_item_min_3; } }
    int m_item_max_3; public int item_max_3 { get { return m_item_max_3; } }

	public override bool initialize(  Dictionary<System.Object, System.Object> i_Data )
	{
        if( i_Data == null ) {	return false; }
	    if( !_parse( ref m_develop_id, i_Data, "develop_id") ) {	return false; }
	    if( !_parse( ref m_unlock_hr, i_Data, "unlock_hr") ) {	return false; }
	    if( !_parse( ref m_is_no_rarity, i_Data, "is_no_rarity") ) {	return false; }
	    if( !_parse( ref m_rate, i_Data, "rate") ) {	return false; }
	    // The string id keys get an extra false argument that the numeric keys do not; its effect
	    // lies in _parse, so keep the same argument when you add or move such a key.
	    if( !_parse( ref m_human_item_id, i_Data, "human_item_id", false ) ) {	return false; }
	    if( !_parse( ref m_tank_item_id, i_Data, "tank_item_id", false ) ) {	return false; }
	    if( !_parse( ref m_animal_item_id, i_Data, "animal_item_id", false ) ) {	return false; }
	    if( !_parse( ref m_item_id_1, i_Data, "item_id_1", false ) ) {	return false; }
	    // The three slots repeat the same id, min, max pattern, and getCombinationData lists them
	    // in that order too, so a new slot needs matching lines in both methods.
	    if( !_parse( ref m_item_min_1, i_Data, "item_min_1") ) {	return false; }
	    if( !_parse( ref m_item_max_1, i_Data, "item_max_1") ) {	return false; }
	    if( !_parse( ref m_item_id_2, i_Data, "item_id_2", false ) ) {	return false; }
	    if( !_parse( ref m_item_min_2, i_Data, "item_min_2") ) {	return false; }
	    if( !_parse( ref m_item_max_2, i_Data, "item_max_2") ) {	return false; }
	    if( !_parse( ref m_item_id_3, i_Data, "item_id_3", false ) ) {	return false; }
	    if( !_parse( ref m_item_min_3, i_Data, "item_min_3") ) {	return false; }
	    if( !_parse( ref m_item_max_3, i_Data, "item_max_3") ) {	return false; }
		return true;
	}

    public string getCombinationData()
    {
        System.Text.StringBuilder l_sb = new System.Text.StringBuilder();
        // The bool prints as "True" or "False" and a null item id as an empty string. So
        // develop_id 1, unlock_hr 0, is_no_rarity true, rate 50 and no item ids give an entry that
        // starts "1,0,True,50,,,,,".
        return l_sb.Append( m_develop_id+","+ m_unlock_hr+","+ m_is_no_rarity+","+ m_rate+","+ m_human_item_id+","+ m_tank_item_id+","+ m_animal_item_id+","+ m_item_id_1+","+ m_item_min_1+","+ m_item_max_1+","+ m_item_id_2+","+ m_item_min_2+","+ m_item_max_2+","+ m_item_id_3+","+ m_item_min_3+","+ m_item_max_3+";").ToString();
    }
}
