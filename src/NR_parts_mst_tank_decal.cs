/*
 * Holds one tank decal record that initialize reads from a key-value dictionary and
 * getCombinationData writes back as a comma-separated line. Each string is kept in memory only as
 * Base64 of its UTF-8 bytes, and the int is kept XORed with a fixed key. Private m_ properties
 * encode on write and decode on read, and the public getters expose only the decoded values.
 * initialize reads the fields in a fixed order and returns false at the first failed _parse.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[System.Serializable]
public class NR_parts_mst_tank_decal : NR_Base_parts {
	/// <summary>
	/// Holds the encoded text, and null stands for no value: both accessors map null to null rather
	/// than encoding it.
	/// </summary>
	private string tank_decal_id_cse;
	private string m_tank_decal_id 
	{
		get { return tank_decal_id_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(tank_decal_id_cse)) : null; }
		set { tank_decal_id_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string tank_decal_id {
		get { return m_tank_decal_id; }
	}
	private string tank_base_id_cse;
	private string m_tank_base_id 
	{
		get { return tank_base_id_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(tank_base_id_cse)) : null; }
		set { tank_base_id_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string tank_base_id {
		get { return m_tank_base_id; }
	}
	private string name_cse;
	private string m_name 
	{
		get { return name_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(name_cse)) : null; }
		set { name_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string name {
		get { return m_name; }
	}
	/// <summary>
	/// The field starts as the encoded form of 0, so before initialize stores a value the getter
	/// returns 0.
	/// </summary>
	private int is_unlock_ec = 1506841617;
	/// <summary>
	/// The getter and setter XOR with the same key, so any int written reads back unchanged; for
	/// example, storing 1 yields 1 again.
	/// </summary>
	private int m_is_unlock 
	{
		get { return 1506841617 ^ is_unlock_ec; }
		set { is_unlock_ec = 1506841617 ^ value; }
	}
	public int is_unlock {
		get { return m_is_unlock; }
	}
	private string decal_type_id_cse;
	private string m_decal_type_id 
	{
		get { return decal_type_id_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(decal_type_id_cse)) : null; }
		set { decal_type_id_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string decal_type_id {
		get { return m_decal_type_id; }
	}
	private string decal_code_cse;
	private string m_decal_code 
	{
		get { return decal_code_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(decal_code_cse)) : null; }
		set { decal_code_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string decal_code {
		get { return m_decal_code; }
	}
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if(i_Data == null) {
			return false;
		}
		// The current decoded value goes in by ref as the starting value, and _parse may replace
		// it. The field is re-encoded only after a true result, so fields already stored stay set
		// if a later step fails.
		var work_tank_decal_id = m_tank_decal_id;
		if(! _parse (ref work_tank_decal_id, i_Data, "tank_decal_id", i_bNeed:true)) {
			return false;
		}
		m_tank_decal_id = work_tank_decal_id;
		var work_tank_base_id = m_tank_base_id;
		if(! _parse (ref work_tank_base_id, i_Data, "tank_base_id", i_bNeed:true)) {
			return false;
		}
		m_tank_base_id = work_tank_base_id;
		var work_name = m_name;
		if(! _parse (ref work_name, i_Data, "name", i_bNeed:true)) {
			return false;
		}
		m_name = work_name;
		var work_is_unlock = m_is_unlock;
		// Unlike the id, name and code fields, is_unlock and decal_type_id are passed without
		// i_bNeed.
		if(! _parse (ref work_is_unlock, i_Data, "is_unlock")) {
			return false;
		}
		m_is_unlock = work_is_unlock;
		var work_decal_type_id = m_decal_type_id;
		if(! _parse (ref work_decal_type_id, i_Data, "decal_type_id")) {
			return false;
		}
		m_decal_type_id = work_decal_type_id;
		var work_decal_code = m_decal_code;
		if(! _parse (ref work_decal_code, i_Data, "decal_code", i_bNeed:true)) {
			return false;
		}
		m_decal_code = work_decal_code;
		return true;
	}
	/// <summary>
	/// Builds the line with a single Append of a pre-joined string, so the StringBuilder only holds
	/// and returns it.
	/// </summary>
	public string getCombinationData(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Fields appear in the same order initialize reads them, and null strings concatenate as
		// empty text. With only name missing, for example, the line shows two commas in a row at
		// that spot.
		return sb.Append( m_tank_decal_id + "," + m_tank_base_id + "," + m_name + "," + m_is_unlock + "," + m_decal_type_id + "," + m_decal_code + ";" ).ToString();
	}
}
