/*
 * Holds one record with a single id, stored as Base64 of its UTF-8 bytes and decoded on each read.
 * initialize copies the id from the dictionary through _parse, and getCombinationData writes it
 * back followed by a semicolon, or as a lone semicolon when it is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[System.Serializable]
public class NR_parts_mst_tank_other_effect : NR_Base_parts {
	private string tank_other_effect_id_cse;
	private string m_tank_other_effect_id 
	{
		get { return tank_other_effect_id_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(tank_other_effect_id_cse)) : null; }
		set { tank_other_effect_id_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string tank_other_effect_id {
		get { return m_tank_other_effect_id; }
	}
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if(i_Data == null) {
			return false;
		}
		var work_tank_other_effect_id = m_tank_other_effect_id;
		if(! _parse (ref work_tank_other_effect_id, i_Data, "tank_other_effect_id", i_bNeed:true)) {
			return false;
		}
		// Reached only when _parse returns true, so a failed read leaves the earlier value in
		// place.
		m_tank_other_effect_id = work_tank_other_effect_id;
		return true;
	}
	public string getCombinationData(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		return sb.Append( m_tank_other_effect_id + ";" ).ToString();
	}
}
