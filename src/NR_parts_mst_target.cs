/*
 * Holds one target record: ids for the target and an enemy, a type, a week, a start and end date
 * kept as text, a grade, a count and a gold amount. Text fields are stored as Base64 of UTF-8
 * bytes, and ints are stored bit-inverted or key-XORed, decoded by private m_ properties on every
 * read. initialize copies the fields in order from a dictionary via _parse and returns false at
 * the first failure. getCombinationData writes them back as one comma-separated line ending in a
 * semicolon.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[System.Serializable]
public class NR_parts_mst_target : NR_Base_parts {
	private string target_id_cse;
	private string m_target_id 
	{
		get { return target_id_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(target_id_cse)) : null; }
		set { target_id_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string target_id {
		get { return m_target_id; }
	}
	private int type_ec;
	private int m_type 
	{
		// The setter inverts and then XORs with the key, and the getter XORs and then inverts. For
		// example, 3 is held as 511875219 ^ ~3 and reads back as ~(~3) = 3.
		get { return ~(511875219 ^ type_ec); }
		set { type_ec = 511875219 ^ ~value; }
	}
	public int type {
		get { return m_type; }
	}
	/// <summary>
	/// Starts at -1, the inverted form of 0, so week reads 0 until a value is stored; grade starts
	/// the same way.
	/// </summary>
	private int week_ec = -1;
	private int m_week 
	{
		get { return ~week_ec; }
		set { week_ec = ~value; }
	}
	public int week {
		get { return m_week; }
	}
	/// <summary>
	/// The two date fields begin with fixed encoded strings instead of null, so their getters
	/// return text even before initialize runs. That text is the starting value passed by ref to
	/// _parse.
	/// </summary>
	private string start_date_cse = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1000-1-1"));
	private string m_start_date 
	{
		get { return start_date_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(start_date_cse)) : null; }
		set { start_date_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string start_date {
		get { return m_start_date; }
	}
	private string end_date_cse = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("9999-12-31"));
	private string m_end_date 
	{
		get { return end_date_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(end_date_cse)) : null; }
		set { end_date_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string end_date {
		get { return m_end_date; }
	}
	private int grade_ec = -1;
	private int m_grade 
	{
		get { return ~grade_ec; }
		set { grade_ec = ~value; }
	}
	public int grade {
		get { return m_grade; }
	}
	/// <summary>
	/// num_ec starts at 0, and since ~0 is -1, num reads -1 until initialize stores a value.
	/// </summary>
	private int num_ec;
	private int m_num 
	{
		get { return ~num_ec; }
		set { num_ec = ~value; }
	}
	public int num {
		get { return m_num; }
	}
	private string enemy_id_cse;
	private string m_enemy_id 
	{
		get { return enemy_id_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enemy_id_cse)) : null; }
		set { enemy_id_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string enemy_id {
		get { return m_enemy_id; }
	}
	private int gold_ec;
	private int m_gold 
	{
		// Same invert-and-XOR pairing as type but with its own key, so a stored gold amount reads
		// back exactly.
		get { return ~(467026073 ^ gold_ec); }
		set { gold_ec = 467026073 ^ ~value; }
	}
	public int gold {
		get { return m_gold; }
	}
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if(i_Data == null) {
			return false;
		}
		var work_target_id = m_target_id;
		if(! _parse (ref work_target_id, i_Data, "target_id", i_bNeed:true)) {
			return false;
		}
		m_target_id = work_target_id;
		// Each int goes in decoded and is re-encoded by its m_ setter only after _parse returns
		// true.
		var work_type = m_type;
		if(! _parse (ref work_type, i_Data, "type")) {
			return false;
		}
		m_type = work_type;
		var work_week = m_week;
		if(! _parse (ref work_week, i_Data, "week")) {
			return false;
		}
		m_week = work_week;
		var work_start_date = m_start_date;
		if(! _parse (ref work_start_date, i_Data, "start_date", i_bNeed:true)) {
			return false;
		}
		m_start_date = work_start_date;
		var work_end_date = m_end_date;
		if(! _parse (ref work_end_date, i_Data, "end_date", i_bNeed:true)) {
			return false;
		}
		m_end_date = work_end_date;
		var work_grade = m_grade;
		if(! _parse (ref work_grade, i_Data, "grade")) {
			return false;
		}
		m_grade = work_grade;
		var work_num = m_num;
		if(! _parse (ref work_num, i_Data, "num")) {
			return false;
		}
		m_num = work_num;
		var work_enemy_id = m_enemy_id;
		if(! _parse (ref work_enemy_id, i_Data, "enemy_id", i_bNeed:true)) {
			return false;
		}
		m_enemy_id = work_enemy_id;
		var work_gold = m_gold;
		if(! _parse (ref work_gold, i_Data, "gold")) {
			return false;
		}
		m_gold = work_gold;
		return true;
	}
	public string getCombinationData(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Holds nine values in the order initialize reads them, with the dates written as their
		// stored text. A null target or enemy id leaves an empty gap between commas.
		return sb.Append( m_target_id + "," + m_type + "," + m_week + "," + m_start_date + "," + m_end_date + "," + m_grade + "," + m_num + "," + m_enemy_id + "," + m_gold + ";" ).ToString();
	}
}
