/*
 * Holds one title-condition record read from a key/value dictionary. initialize fills each private
 * field through the base-class _parse in a fixed key order, and the read-only properties expose
 * the results. getCombinationData flattens the same fields into one comma-separated entry that
 * ends in a semicolon. Call initialize first; until then the fields keep their defaults of -1, 0
 * or null.
 */
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_title_condition : NR_Base_parts
{
	/// <summary>
	/// Stays -1 until initialize reads title_condition_id.
	/// </summary>
	private int m_title_condition_id = -1;
	public int title_condition_id
	{
		get { return m_title_condition_id; }
	}
	private string m_title_id = null;
	public string title_id
	{
		get { return m_title_id; }
	}
	private string m_title_condition_type_id = null;
	public string title_condition_type_id
	{
		get { return m_title_condition_type_id; }
	}
	private string m_name = null;
	public string name
	{
		get { return m_name; }
	}
	private int m_no = 0;
	public int no
	{
		get { return m_no; }
	}
	private string m_description = null;
	public string description
	{
		get { return m_description; }
	}
	private int m_num = 0;
	public int num
	{
		get { return m_num; }
	}
	private string m_val = null;
	public string val
	{
		get { return m_val; }
	}
	private string m_achievement_id_android = null;
	public string achievement_id_android
	{
		get { return m_achievement_id_android; }
	}
	private string m_achievement_id_ios = null;
	public string achievement_id_ios
	{
		get { return m_achievement_id_ios; }
	}


	/// <summary>
	/// Returns false for a null dictionary, or as soon as any _parse call fails, so later keys are
	/// not read and fields handled before the failing key keep whatever earlier calls wrote. The
	/// int fields use the three-argument _parse. The string fields pass a flag that is true for
	/// title_id through description and false for val and both achievement ids.
	/// </summary>
	public override bool initialize( Dictionary< object , object > i_Data )
	{
		if ( i_Data == null ) { return false; }

		//title_condition_id
		if( !_parse( ref		m_title_condition_id    , i_Data , "title_condition_id"				) ) { return false; }
		//title_id
		if( !_parse( ref		m_title_id				, i_Data , "title_id"					, true) ) { return false; }
		//title_condition_type_id
		if( !_parse( ref		m_title_condition_type_id					, i_Data , "title_condition_type_id"					, true) ) { return false; }
		//name
		if( !_parse( ref		m_name					, i_Data , "name"					, true) ) { return false; }
		//no
		if( !_parse( ref		m_no				, i_Data , "no"	            	) ) { return false; }
		//description
		if( !_parse( ref		m_description				, i_Data , "description"					, true) ) { return false; }
		//num
		if( !_parse( ref		m_num				, i_Data , "num"	            	) ) { return false; }
		//val
		if( !_parse( ref		m_val				, i_Data , "val"					, false) ) { return false; }
		//achievement_id_android
		if( !_parse( ref		m_achievement_id_android					, i_Data , "achievement_id_android"					, false) ) { return false; }
		//achievement_id_ios
		if( !_parse( ref		m_achievement_id_ios					, i_Data , "achievement_id_ios"					, false) ) { return false; }

		return true;
	}
		
	#region ExtensionCombinationDataAccessor
	/// <summary>
	/// Joins all ten fields with commas in the order initialize reads them and closes the entry
	/// with ';'. Null strings concatenate as empty text, so with id 3, no 1, num 0 and every string
	/// null the result is "3,,,,1,,0,,,;".
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder result = new System.Text.StringBuilder ();
		return result.Append ( 
			  m_title_condition_id + "," 
			+ m_title_id + "," 
			+ m_title_condition_type_id + "," 
			+ m_name + "," 
			+ m_no + "," 
			+ m_description + "," 
			+ m_num + "," 
			+ m_val + "," 
			+ m_achievement_id_android + "," 
			+ m_achievement_id_ios + ";" 
		).ToString ();
	}
	#endregion ExtensionCombinationDataAccessor
}
