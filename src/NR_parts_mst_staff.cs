/*
 * Holds a staff master record of three strings: id, name and standing file. Each is kept as
 * Base64-encoded UTF-8 and decoded whenever a property is read. initialize copies the current
 * values into locals, runs each through the base class's _parse in a fixed order, and re-encodes
 * after each success. getCombinationData joins the decoded values into one comma-separated,
 * ';'-terminated line.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_staff : NR_Base_parts {
	
	/* [{0}] @class NR_parts_mst_staff */
	
	
	/*=====================================================
	 * property
	=====================================================*/
	private string staff_id_data = null;
	/// <summary>
	/// Null is stored as null rather than encoded, so the Base64 decode in the getter only sees
	/// strings this setter produced.
	/// </summary>
	private string m_staff_id {
		get { return staff_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(staff_id_data) ) : null; }
		set { staff_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string staff_id { get { return m_staff_id; } }
	
	private string name_data = null;
	private string m_name {
		get { return name_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(name_data) ) : null; }
		set { name_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string name { get { return m_name; } }
	
	private string standing_file_data = null;
	private string m_standing_file {
		get { return standing_file_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(standing_file_data) ) : null; }
		set { standing_file_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string standing_file { get { return m_standing_file; } }
	
	/*=====================================================
	 * method
	=====================================================*/
	public override bool initialize (Dictionary<object,object> i_Data) {
		if (i_Data == null) {
			return false;
		}
		
		// Locals are seeded with the current decoded values before being passed by ref to _parse.
		string 	staff_id = this.m_staff_id;
		string 	name = this.m_name;
		string 	standing_file = this.m_standing_file;
		
		
		/* [{1}] execute */
		if (!this._parse(ref staff_id,i_Data,"staff_id",true)) { return false; }
		this.m_staff_id=staff_id;
		if (!this._parse(ref name,i_Data,"name",true)) { return false; }
		this.m_name=name;
		if (!this._parse(ref standing_file,i_Data,"standing_file",true)) { return false; }
		this.m_standing_file=standing_file;
		
		/* [{1}] return */
		return true;
	}


	/// <summary>
	/// Uses + concatenation, under which a null field becomes empty text. For example, staff_id
	/// "a", a null name and file "b" give "a,,b;".
	/// </summary>
	public string getCombinationData()
	{
		/* [{1}] execute */
		System.Text.StringBuilder buf = new System.Text.StringBuilder();
			
		
		/* [{1}] return */
		return buf.Append( m_staff_id + "," + m_name + "," + m_standing_file + ";").ToString();
	}
}
