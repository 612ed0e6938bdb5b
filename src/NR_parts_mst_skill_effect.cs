/*
 * Holds a skill-effect master record with a single id, stored as Base64 of its UTF-8 bytes and
 * decoded on each read. initialize fills it from a dictionary through the base class's _parse, and
 * getCombinationData emits it as a ';'-terminated line.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_skill_effect : NR_Base_parts {
	
	/* [{0}] @class NR_parts_mst_skill_effect */
	
	
	/*=====================================================
	 * property
	=====================================================*/
	private string skill_effect_id_data = null;
	private string m_skill_effect_id {
		get { return skill_effect_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(skill_effect_id_data) ) : null; }
		set { skill_effect_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string skill_effect_id { get { return m_skill_effect_id; } }
	
	/*=====================================================
	 * method
	=====================================================*/
	public override bool initialize (Dictionary<object,object> i_Data) {
		// Null input fails without changing the stored id.
		if (i_Data == null) {
			return false;
		}
		
		string 	skill_effect_id = this.m_skill_effect_id;
		
		
		/* [{1}] execute */
		if (!this._parse(ref skill_effect_id,i_Data,"skill_effect_id",true)) { return false; }
		this.m_skill_effect_id=skill_effect_id;
		
		/* [{1}] return */
		return true;
	}


	/// <summary>
	/// A null id concatenates as empty text, so in that case the output is just ";".
	/// </summary>
	public string getCombinationData()
	{
		/* [{1}] execute */
		System.Text.StringBuilder buf = new System.Text.StringBuilder();
			
		
		/* [{1}] return */
		return buf.Append( m_skill_effect_id + ";").ToString();
	}
}
