/*
 * Holds one slot record for a tank base: an id, an enhancement count, nine slot strings in three
 * groups of three, and five per-category maximums. Strings are kept as Base64 of UTF-8 bytes, and
 * ints are kept bit-inverted, XORed with a key, or both. Private m_ properties convert both ways,
 * and public getters expose only the decoded values. initialize fills the fields from a dictionary
 * in declaration order through _parse, and getCombinationData joins them back into one
 * comma-separated line ending in a semicolon.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[System.Serializable]
public class NR_parts_mst_tank_slot : NR_Base_parts {
	/// <summary>
	/// The value is stored bit-inverted, and the field starts at 0. Because ~0 is -1, tank_slot_id
	/// reads -1 until initialize stores a value.
	/// </summary>
	private int tank_slot_id_cne;
	private int m_tank_slot_id 
	{
		get { return ~tank_slot_id_cne; }
		set { tank_slot_id_cne = ~value; }
	}
	public int tank_slot_id {
		get { return m_tank_slot_id; }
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
	/// <summary>
	/// XORed with one key on both read and write, so the round trip is exact for any int, negative
	/// values included.
	/// </summary>
	private int enhance_num_ec;
	private int m_enhance_num 
	{
		get { return 763695855 ^ enhance_num_ec; }
		set { enhance_num_ec = 763695855 ^ value; }
	}
	public int enhance_num {
		get { return m_enhance_num; }
	}
	/// <summary>
	/// Each of the nine slot strings follows the same pattern: null stays null, any other text is
	/// kept as its Base64 form and decoded again on every read.
	/// </summary>
	private string main_slot_1_cse;
	private string m_main_slot_1 
	{
		get { return main_slot_1_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(main_slot_1_cse)) : null; }
		set { main_slot_1_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string main_slot_1 {
		get { return m_main_slot_1; }
	}
	private string main_slot_2_cse;
	private string m_main_slot_2 
	{
		get { return main_slot_2_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(main_slot_2_cse)) : null; }
		set { main_slot_2_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string main_slot_2 {
		get { return m_main_slot_2; }
	}
	private string main_slot_3_cse;
	private string m_main_slot_3 
	{
		get { return main_slot_3_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(main_slot_3_cse)) : null; }
		set { main_slot_3_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string main_slot_3 {
		get { return m_main_slot_3; }
	}
	private string sub_slot_1_cse;
	private string m_sub_slot_1 
	{
		get { return sub_slot_1_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(sub_slot_1_cse)) : null; }
		set { sub_slot_1_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string sub_slot_1 {
		get { return m_sub_slot_1; }
	}
	private string sub_slot_2_cse;
	private string m_sub_slot_2 
	{
		get { return sub_slot_2_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(sub_slot_2_cse)) : null; }
		set { sub_slot_2_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string sub_slot_2 {
		get { return m_sub_slot_2; }
	}
	private string sub_slot_3_cse;
	private string m_sub_slot_3 
	{
		get { return sub_slot_3_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(sub_slot_3_cse)) : null; }
		set { sub_slot_3_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string sub_slot_3 {
		get { return m_sub_slot_3; }
	}
	private string se_slot_1_cse;
	private string m_se_slot_1 
	{
		get { return se_slot_1_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(se_slot_1_cse)) : null; }
		set { se_slot_1_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string se_slot_1 {
		get { return m_se_slot_1; }
	}
	private string se_slot_2_cse;
	private string m_se_slot_2 
	{
		get { return se_slot_2_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(se_slot_2_cse)) : null; }
		set { se_slot_2_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string se_slot_2 {
		get { return m_se_slot_2; }
	}
	private string se_slot_3_cse;
	private string m_se_slot_3 
	{
		get { return se_slot_3_cse != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(se_slot_3_cse)) : null; }
		set { se_slot_3_cse = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	public string se_slot_3 {
		get { return m_se_slot_3; }
	}
	/// <summary>
	/// Each of these initial values is the bitwise NOT of its key, so the getter yields zero before
	/// anything is stored. Here 1667584276 ^ -1667584277 sets every bit, giving -1, and ~(-1) is 0.
	/// The same holds for cunit_max, engine_max and other_max with their own keys.
	/// </summary>
	private int accessory_max_ec = -1667584277;
	private int m_accessory_max 
	{
		get { return ~(1667584276 ^ accessory_max_ec); }
		// The setter inverts and then XORs, while the getter XORs and then inverts, so the two
		// undo each other. For example, 5 is stored as 1667584276 ^ ~5 and read back as ~(~5) = 5.
		set { accessory_max_ec = 1667584276 ^ ~value; }
	}
	public int accessory_max {
		get { return m_accessory_max; }
	}
	private int cunit_max_ec = 1082271008;
	private int m_cunit_max 
	{
		get { return ~(-1082271009 ^ cunit_max_ec); }
		set { cunit_max_ec = -1082271009 ^ ~value; }
	}
	public int cunit_max {
		get { return m_cunit_max; }
	}
	private int engine_max_ec = -1382844915;
	private int m_engine_max 
	{
		get { return ~(1382844914 ^ engine_max_ec); }
		set { engine_max_ec = 1382844914 ^ ~value; }
	}
	public int engine_max {
		get { return m_engine_max; }
	}
	private int other_max_ec = -6042468;
	private int m_other_max 
	{
		get { return ~(6042467 ^ other_max_ec); }
		set { other_max_ec = 6042467 ^ ~value; }
	}
	public int other_max {
		get { return m_other_max; }
	}
	/// <summary>
	/// Starts at -1, the inverted form of 0, so shell_max also reads 0 before initialize runs.
	/// </summary>
	private int shell_max_ec = -1;
	private int m_shell_max 
	{
		get { return ~shell_max_ec; }
		set { shell_max_ec = ~value; }
	}
	public int shell_max {
		get { return m_shell_max; }
	}
	/// <summary>
	/// Only tank_base_id is required. Every other field is passed without i_bNeed and keeps the
	/// value fed in through ref, such as a max of 0, if _parse leaves it unchanged. Reading stops
	/// at the first failure and keeps the fields already stored.
	/// </summary>
	public override bool initialize (Dictionary<object, object> i_Data)
	{
		if(i_Data == null) {
			return false;
		}
		// In a fresh object the id goes in as -1 from the default, so if _parse leaves it
		// unchanged, -1 is what gets stored.
		var work_tank_slot_id = m_tank_slot_id;
		if(! _parse (ref work_tank_slot_id, i_Data, "tank_slot_id")) {
			return false;
		}
		m_tank_slot_id = work_tank_slot_id;
		var work_tank_base_id = m_tank_base_id;
		if(! _parse (ref work_tank_base_id, i_Data, "tank_base_id", i_bNeed:true)) {
			return false;
		}
		m_tank_base_id = work_tank_base_id;
		var work_enhance_num = m_enhance_num;
		if(! _parse (ref work_enhance_num, i_Data, "enhance_num")) {
			return false;
		}
		m_enhance_num = work_enhance_num;
		// In a fresh object each slot string starts as null, so null goes in by ref unless an
		// earlier call already stored text.
		var work_main_slot_1 = m_main_slot_1;
		if(! _parse (ref work_main_slot_1, i_Data, "main_slot_1")) {
			return false;
		}
		m_main_slot_1 = work_main_slot_1;
		var work_main_slot_2 = m_main_slot_2;
		if(! _parse (ref work_main_slot_2, i_Data, "main_slot_2")) {
			return false;
		}
		m_main_slot_2 = work_main_slot_2;
		var work_main_slot_3 = m_main_slot_3;
		if(! _parse (ref work_main_slot_3, i_Data, "main_slot_3")) {
			return false;
		}
		m_main_slot_3 = work_main_slot_3;
		var work_sub_slot_1 = m_sub_slot_1;
		if(! _parse (ref work_sub_slot_1, i_Data, "sub_slot_1")) {
			return false;
		}
		m_sub_slot_1 = work_sub_slot_1;
		var work_sub_slot_2 = m_sub_slot_2;
		if(! _parse (ref work_sub_slot_2, i_Data, "sub_slot_2")) {
			return false;
		}
		m_sub_slot_2 = work_sub_slot_2;
		var work_sub_slot_3 = m_sub_slot_3;
		if(! _parse (ref work_sub_slot_3, i_Data, "sub_slot_3")) {
			return false;
		}
		m_sub_slot_3 = work_sub_slot_3;
		var work_se_slot_1 = m_se_slot_1;
		if(! _parse (ref work_se_slot_1, i_Data, "se_slot_1")) {
			return false;
		}
		m_se_slot_1 = work_se_slot_1;
		var work_se_slot_2 = m_se_slot_2;
		if(! _parse (ref work_se_slot_2, i_Data, "se_slot_2")) {
			return false;
		}
		m_se_slot_2 = work_se_slot_2;
		var work_se_slot_3 = m_se_slot_3;
		if(! _parse (ref work_se_slot_3, i_Data, "se_slot_3")) {
			return false;
		}
		m_se_slot_3 = work_se_slot_3;
		var work_accessory_max = m_accessory_max;
		if(! _parse (ref work_accessory_max, i_Data, "accessory_max")) {
			return false;
		}
		m_accessory_max = work_accessory_max;
		var work_cunit_max = m_cunit_max;
		if(! _parse (ref work_cunit_max, i_Data, "cunit_max")) {
			return false;
		}
		m_cunit_max = work_cunit_max;
		var work_engine_max = m_engine_max;
		if(! _parse (ref work_engine_max, i_Data, "engine_max")) {
			return false;
		}
		m_engine_max = work_engine_max;
		var work_other_max = m_other_max;
		if(! _parse (ref work_other_max, i_Data, "other_max")) {
			return false;
		}
		m_other_max = work_other_max;
		var work_shell_max = m_shell_max;
		if(! _parse (ref work_shell_max, i_Data, "shell_max")) {
			return false;
		}
		// Every field has been stored by this point, so a true result means the whole row was
		// read.
		m_shell_max = work_shell_max;
		return true;
	}
	/// <summary>
	/// Appends one pre-joined string, so the StringBuilder only wraps and returns it.
	/// </summary>
	public string getCombinationData(){
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Holds seventeen values in the order initialize reads them: id, base id, enhance count,
		// the nine slots, then the five maximums. Null slot strings become empty text between
		// commas, and ints appear through their ToString form.
		return sb.Append( m_tank_slot_id + "," + m_tank_base_id + "," + m_enhance_num + "," + m_main_slot_1 + "," + m_main_slot_2 + "," + m_main_slot_3 + "," + m_sub_slot_1 + "," + m_sub_slot_2 + "," + m_sub_slot_3 + "," + m_se_slot_1 + "," + m_se_slot_2 + "," + m_se_slot_3 + "," + m_accessory_max + "," + m_cunit_max + "," + m_engine_max + "," + m_other_max + "," + m_shell_max + ";" ).ToString();
	}
}
