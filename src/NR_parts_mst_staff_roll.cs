/*
 * Holds a staff-roll master record: an integer id kept XOR-masked, plus two post strings and a
 * name kept as Base64-encoded UTF-8. The private m_ properties do the encoding on each set and the
 * decoding on each get. initialize reads the four fields from a dictionary in order through the
 * base class's _parse, writing each back only after it parses. getCombinationData turns the
 * decoded values into one comma-separated, ';'-terminated line.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_staff_roll : NR_Base_parts {
	
	/* [{0}] @class NR_parts_mst_staff_roll */
	
	
	/*=====================================================
	 * property
	=====================================================*/
	private int staff_roll_id_data = 0;
	/// <summary>
	/// XOR with one constant both ways restores the id. Since the backing field starts at 0, an
	/// unset staff_roll_id reads as that constant, not 0.
	/// </summary>
	private int m_staff_roll_id {
		get { return 763497019 ^ staff_roll_id_data; }
		set { staff_roll_id_data = 763497019 ^ value; }
	}
	public int staff_roll_id { get { return m_staff_roll_id; } }
	
	private string post1_data = null;
	private string m_post1 {
		get { return post1_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(post1_data) ) : null; }
		set { post1_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string post1 { get { return m_post1; } }
	
	private string post2_data = null;
	private string m_post2 {
		get { return post2_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(post2_data) ) : null; }
		set { post2_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string post2 { get { return m_post2; } }
	
	private string name_data = null;
	private string m_name {
		get { return name_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(name_data) ) : null; }
		set { name_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string name { get { return m_name; } }
	
	/*=====================================================
	 * method
	=====================================================*/
	public override bool initialize (Dictionary<object,object> i_Data) {
		// A null dictionary fails before any field changes.
		if (i_Data == null) {
			return false;
		}
		
		int 	staff_roll_id = this.m_staff_roll_id;
		string 	post1 = this.m_post1;
		string 	post2 = this.m_post2;
		string 	name = this.m_name;
		
		
		/* [{1}] execute */
		if (!this._parse(ref staff_roll_id,i_Data,"staff_roll_id")) { return false; }
		this.m_staff_roll_id=staff_roll_id;
		if (!this._parse(ref post1,i_Data,"post1",true)) { return false; }
		this.m_post1=post1;
		// post2 and name pass false as the last _parse argument, where post1 passes true.
		if (!this._parse(ref post2,i_Data,"post2",false)) { return false; }
		this.m_post2=post2;
		if (!this._parse(ref name,i_Data,"name",false)) { return false; }
		this.m_name=name;
		
		/* [{1}] return */
		return true;
	}


	/// <summary>
	/// Nulls become empty text in string.Concat. For example, id 5, post1 "x", and null post2 and
	/// name give "5,x,,;".
	/// </summary>
	public string getCombinationData()
	{
		/* [{1}] execute */
		System.Text.StringBuilder buf = new System.Text.StringBuilder();
			
		
		/* [{1}] return */
		return buf.Append( string.Concat(
		m_staff_roll_id, ",", m_post1, ",", m_post2, ",",
		m_name, ";"
		)).ToString();
	}
}
