/*
 * Turns one user tank decal record, an object-keyed dictionary, into a serializable NR_Base_parts
 * object with three values. The values are stored masked, read back through getter-only
 * properties, and rendered as one line by getCombinationData.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_user_tank_decal : NR_Base_parts {
	/** ユーザ戦車デカールID */
	private long p_user_tank_decal_id { get {return 1810138147L ^ f_user_tank_decal_id;} set {f_user_tank_decal_id = 1810138147L ^ value;} }
	private long m_user_tank_decal_id { get { return p_user_tank_decal_id; } set { p_user_tank_decal_id = value; } } /** ユーザ戦車デカールID */
	public long user_tank_decal_id { get { return p_user_tank_decal_id; } } /** ユーザ戦車デカールID */
	/** ユーザID */
	private long p_user_id { get {return ~(-1987077719L ^ f_user_id);} set {f_user_id = -1987077719L ^ ~value;} }
	private long m_user_id { get { return p_user_id; } set { p_user_id = value; } } /** ユーザID */
	public long user_id { get { return p_user_id; } } /** ユーザID */
	/** タンクデカールID */
	private string p_tank_decal_id { get {return f_tank_decal_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_tank_decal_id)) : null;} set {f_tank_decal_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_tank_decal_id { get { return p_tank_decal_id; } set { p_tank_decal_id = value; } } /** タンクデカールID */
	public string tank_decal_id { get { return p_tank_decal_id; } } /** タンクデカールID */
	
	/// <summary>
	/// user_tank_decal_id is masked with XOR alone, user_id with XOR and complement, and
	/// tank_decal_id holds Base64 of its UTF-8 bytes. Read and write them only through p_.
	/// </summary>
	private long f_user_tank_decal_id;
	private long f_user_id;
	private string f_tank_decal_id;
	/// <summary>
	/// Stops at the first key _parse rejects and returns false, with earlier fields already stored.
	/// tank_decal_id passes true as its string flag.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data ) {
		if( i_Data == null ) {
			return false;
		}
		// user_tank_decal_idを変換
		{
			long value = user_tank_decal_id;
			if( !_parse( ref value, i_Data, "user_tank_decal_id" ) ) {
				return false;
			}
			p_user_tank_decal_id = value;
		}
		// user_idを変換
		{
			long value = user_id;
			if( !_parse( ref value, i_Data, "user_id" ) ) {
				return false;
			}
			p_user_id = value;
		}
		// tank_decal_idを変換
		{
			string value = tank_decal_id;
			if( !_parse( ref value, i_Data, "tank_decal_id", true ) ) {
				return false;
			}
			p_tank_decal_id = value;
		}
		return true;
	}

	/// <summary>
	/// Example: ids 9 and 4 with tank_decal_id "d" give "9,4,d;"; a null tank_decal_id leaves the
	/// last slot empty.
	/// </summary>
	public string getCombinationData() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		return sb.Append (user_tank_decal_id).Append (",").Append (user_id).Append (",").Append (tank_decal_id == null ? "" : tank_decal_id).Append (";").ToString ();
	}
}
