/*
 * Defines three record types, each filled from a dictionary of raw values by initialize and
 * flattened back into one text line by getCombinationData. No field ever holds its readable value.
 * Ints are stored bit-inverted, XORed with a constant, or both. Strings are stored as Base64 of
 * their UTF-8 bytes. Private plain_ properties undo the mask on every read and reapply it on every
 * write, and every read and write inside these classes goes through them. The public properties
 * are get-only, so once an instance exists its values change only through initialize.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

// 自動生成用/////////////////////////
// mst_init_character_nameのデータ
[Serializable]

public class NR_parts_mst_init_character_name : NR_Base_parts {

	/// <summary>
	/// The id is stored as its bitwise complement. A new instance has 0 here, so
	/// init_character_name_id reads -1 until initialize assigns it.
	/// </summary>
	private int masked_init_character_name_id;
	/// <summary>
	/// The value is stored XORed with the constant in plain_type. A new instance has 0 here, so
	/// type reads the constant itself rather than 0 until initialize assigns it.
	/// </summary>
	private int masked_type;
	/// <summary>
	/// Holds the Base64 text of the name's UTF-8 bytes, or null when the name is null.
	/// </summary>
	private string masked_name;

	// public :: ---------------------------------------.
	// constructor :: ---------------.
	
	public NR_parts_mst_init_character_name () {
	}
	
	// property :: ------------------.
	
	private int plain_init_character_name_id {// init_character_name_id
		// The ~ operator is its own inverse, so the getter and setter round-trip exactly. For
		// example, setting 7 stores -8, and reading -8 back gives 7.
		get { return ~masked_init_character_name_id; }
		set { masked_init_character_name_id = ~value; }
	}
	private int m_init_character_name_id {
		get { return this.plain_init_character_name_id; }
		set { this.plain_init_character_name_id = value; }
	}

	// getter/setter
	public int init_character_name_id {
		// This property has no setter, so outside code can only read the decoded id. The id is
		// assigned only inside initialize.
		get { return this.plain_init_character_name_id; }
	}

	private int plain_type {// type
		// XOR with the same constant undoes itself. Storing v keeps c ^ v, and reading computes c
		// ^ (c ^ v), which is v again for any int.
		get { return 793692527 ^ masked_type; }
		set { masked_type = 793692527 ^ value; }
	}
	private int m_type {
		get { return this.plain_type; }
		set { this.plain_type = value; }
	}

	// getter/setter
	public int type {
		get { return this.plain_type; }
	}

	private string plain_name {// name
		// Decoding runs Base64 first, then UTF-8. Null passes through unchanged in both
		// directions, and an empty string stores and reads back as empty. Within the class the
		// field is written only by this setter, so the getter only ever decodes text the setter
		// produced.
		get { return masked_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_name)) : null; }
		set { masked_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_name {
		get { return this.plain_name; }
		set { this.plain_name = value; }
	}

	// getter/setter
	public string name {
		get { return this.plain_name; }
	}

	// member :: ------------------------
	public override bool initialize( Dictionary<object,object> i_Data ) {
		// Null 検査
		if ( null == i_Data ) {
			// A null dictionary fails before any field is read or written, so the instance keeps
			// its earlier values.
			return false;
		}
				
		// アサインルーチン
		
		// init_character_name_id
		int value_init_character_name_id = plain_init_character_name_id;
		// The current decoded value goes in by ref. It is written back through the setter only
		// when _parse returns true. On false the method returns at once, so this field and the two
		// after it keep their previous values.
		if( !_parse( ref value_init_character_name_id, i_Data, "init_character_name_id" ) ) {
			return false;
		}
		// Assigning through plain_init_character_name_id reapplies the complement. Writing
		// masked_init_character_name_id directly would store an unmasked value that later reads
		// back inverted.
		plain_init_character_name_id = value_init_character_name_id;
		
		// type
		int value_type = plain_type;
		// The int fields call _parse with three arguments, while the string field below adds a
		// trailing true.
		if( !_parse( ref value_type, i_Data, "type" ) ) {
			return false;
		}
		plain_type = value_type;
		
		// name
		string value_name = plain_name;
		// The name is the only string here, and it passes true as the trailing argument to _parse.
		if( !_parse( ref value_name, i_Data, "name", true ) ) {
			return false;
		}
		plain_name = value_name;
		// This line is reached only when all three keys parsed, in the order id, type, name. A
		// failure partway through leaves the earlier fields updated and the later ones unchanged,
		// so a false result can leave a mixed record.
		return true;
	}

	/// <summary>
	/// Joins the decoded id, type and name with commas and ends the line with a semicolon. For id
	/// 3, type 1 and name "Ann" it returns "3,1,Ann;". A null name concatenates as an empty string,
	/// giving "3,1,;".
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// Each plain_ read decodes its field on the spot, so the line shows readable values while
		// the stored fields stay masked.
		builder.Append(plain_init_character_name_id +  "," + plain_type +  "," + plain_name +  ";");
		return builder.ToString();
	}
}

// mst_init_tankのデータ
[Serializable]

public class NR_parts_mst_init_tank : NR_Base_parts {

	/// <summary>
	/// All twenty string fields from here through masked_shell_id_3 use the same Base64-of-UTF-8
	/// form, and each stays null until initialize assigns it.
	/// </summary>
	private string masked_init_tank_id;
	private string masked_name;
	private string masked_color;
	private string masked_tank_decal_id;
	private string masked_chassis_id;
	private string masked_chassis_weapon_id_1;
	private string masked_chassis_weapon_id_2;
	private string masked_chassis_weapon_id_3;
	private string masked_turret_id;
	private string masked_turret_weapon_id_1;
	private string masked_turret_weapon_id_2;
	private string masked_turret_weapon_id_3;
	private string masked_wheel_id;
	private string masked_accessory_id_list;
	private string masked_cunit_id_list;
	private string masked_engine_id_list;
	private string masked_other_id_list;
	private string masked_shell_id_1;
	private string masked_shell_id_2;
	private string masked_shell_id_3;
	/// <summary>
	/// The value is stored as its complement, so this initializer of -1 makes enhance_num read 0 on
	/// a new instance.
	/// </summary>
	private int masked_enhance_num = -1;
	/// <summary>
	/// With the NOT-and-XOR mask in plain_skill_level, this initializer makes skill_level read 1 on
	/// a new instance. The constant is odd, so XORing it with its own negation gives -2, and ~(-2)
	/// is 1.
	/// </summary>
	private int masked_skill_level = -368613315;
	/// <summary>
	/// This initializer equals the XOR constant in plain_shell_num_1, so c ^ c makes shell_num_1
	/// read 0 on a new instance.
	/// </summary>
	private int masked_shell_num_1 = -1511979980;
	/// <summary>
	/// This initializer is the complement of the constant in plain_shell_num_2. shell_num_2
	/// therefore reads ~(c ^ ~c), which is ~(-1), or 0, on a new instance.
	/// </summary>
	private int masked_shell_num_2 = -2014822424;
	/// <summary>
	/// This initializer equals the XOR constant in plain_shell_num_3, so shell_num_3 also starts at
	/// 0.
	/// </summary>
	private int masked_shell_num_3 = -439257024;

	// public :: ---------------------------------------.
	// constructor :: ---------------.
	
	public NR_parts_mst_init_tank () {
	}
	
	// property :: ------------------.
	
	private string plain_init_tank_id {// init_tank_id
		// Null maps to null in both directions. Otherwise the stored Base64 is decoded to bytes
		// and read as UTF-8. Each read builds a new string, so reading in a loop repeats the
		// decode every time.
		get { return masked_init_tank_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_init_tank_id)) : null; }
		set { masked_init_tank_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_init_tank_id {
		get { return this.plain_init_tank_id; }
		set { this.plain_init_tank_id = value; }
	}

	// getter/setter
	public string init_tank_id {
		// This property has no public setter, so tank values change only through initialize.
		get { return this.plain_init_tank_id; }
	}

	private string plain_name {// name
		get { return masked_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_name)) : null; }
		set { masked_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_name {
		get { return this.plain_name; }
		set { this.plain_name = value; }
	}

	// getter/setter
	public string name {
		get { return this.plain_name; }
	}

	private string plain_color {// color
		get { return masked_color != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_color)) : null; }
		set { masked_color = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_color {
		get { return this.plain_color; }
		set { this.plain_color = value; }
	}

	// getter/setter
	public string color {
		get { return this.plain_color; }
	}

	private string plain_tank_decal_id {// tank_decal_id
		get { return masked_tank_decal_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_tank_decal_id)) : null; }
		set { masked_tank_decal_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_tank_decal_id {
		get { return this.plain_tank_decal_id; }
		set { this.plain_tank_decal_id = value; }
	}

	// getter/setter
	public string tank_decal_id {
		get { return this.plain_tank_decal_id; }
	}

	private int plain_enhance_num {// enhance_num
		// The value is complemented in both directions. For example, an enhance_num of 5 is stored
		// as -6 and read back as 5.
		get { return ~masked_enhance_num; }
		set { masked_enhance_num = ~value; }
	}
	private int m_enhance_num {
		get { return this.plain_enhance_num; }
		set { this.plain_enhance_num = value; }
	}

	// getter/setter
	public int enhance_num {
		get { return this.plain_enhance_num; }
	}

	private int plain_skill_level {// skill_level
		// The mask has two layers: the setter complements and then XORs, and the getter XORs and
		// then complements. Both steps undo themselves, and ~(c ^ m) equals c ^ ~m, so the value
		// round-trips exactly.
		get { return ~(368613315 ^ masked_skill_level); }
		set { masked_skill_level = 368613315 ^ ~value; }
	}
	private int m_skill_level {
		get { return this.plain_skill_level; }
		set { this.plain_skill_level = value; }
	}

	// getter/setter
	public int skill_level {
		get { return this.plain_skill_level; }
	}

	private string plain_chassis_id {// chassis_id
		get { return masked_chassis_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_chassis_id)) : null; }
		set { masked_chassis_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_chassis_id {
		get { return this.plain_chassis_id; }
		set { this.plain_chassis_id = value; }
	}

	// getter/setter
	public string chassis_id {
		get { return this.plain_chassis_id; }
	}

	private string plain_chassis_weapon_id_1 {// chassis_weapon_id_1
		get { return masked_chassis_weapon_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_chassis_weapon_id_1)) : null; }
		set { masked_chassis_weapon_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_chassis_weapon_id_1 {
		get { return this.plain_chassis_weapon_id_1; }
		set { this.plain_chassis_weapon_id_1 = value; }
	}

	// getter/setter
	public string chassis_weapon_id_1 {
		get { return this.plain_chassis_weapon_id_1; }
	}

	private string plain_chassis_weapon_id_2 {// chassis_weapon_id_2
		get { return masked_chassis_weapon_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_chassis_weapon_id_2)) : null; }
		set { masked_chassis_weapon_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_chassis_weapon_id_2 {
		get { return this.plain_chassis_weapon_id_2; }
		set { this.plain_chassis_weapon_id_2 = value; }
	}

	// getter/setter
	public string chassis_weapon_id_2 {
		get { return this.plain_chassis_weapon_id_2; }
	}

	private string plain_chassis_weapon_id_3 {// chassis_weapon_id_3
		get { return masked_chassis_weapon_id_3 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_chassis_weapon_id_3)) : null; }
		set { masked_chassis_weapon_id_3 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_chassis_weapon_id_3 {
		get { return this.plain_chassis_weapon_id_3; }
		set { this.plain_chassis_weapon_id_3 = value; }
	}

	// getter/setter
	public string chassis_weapon_id_3 {
		get { return this.plain_chassis_weapon_id_3; }
	}

	private string plain_turret_id {// turret_id
		get { return masked_turret_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_id)) : null; }
		set { masked_turret_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_id {
		get { return this.plain_turret_id; }
		set { this.plain_turret_id = value; }
	}

	// getter/setter
	public string turret_id {
		get { return this.plain_turret_id; }
	}

	private string plain_turret_weapon_id_1 {// turret_weapon_id_1
		get { return masked_turret_weapon_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_weapon_id_1)) : null; }
		set { masked_turret_weapon_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_weapon_id_1 {
		get { return this.plain_turret_weapon_id_1; }
		set { this.plain_turret_weapon_id_1 = value; }
	}

	// getter/setter
	public string turret_weapon_id_1 {
		get { return this.plain_turret_weapon_id_1; }
	}

	private string plain_turret_weapon_id_2 {// turret_weapon_id_2
		get { return masked_turret_weapon_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_weapon_id_2)) : null; }
		set { masked_turret_weapon_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_weapon_id_2 {
		get { return this.plain_turret_weapon_id_2; }
		set { this.plain_turret_weapon_id_2 = value; }
	}

	// getter/setter
	public string turret_weapon_id_2 {
		get { return this.plain_turret_weapon_id_2; }
	}

	private string plain_turret_weapon_id_3 {// turret_weapon_id_3
		get { return masked_turret_weapon_id_3 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_weapon_id_3)) : null; }
		set { masked_turret_weapon_id_3 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_weapon_id_3 {
		get { return this.plain_turret_weapon_id_3; }
		set { this.plain_turret_weapon_id_3 = value; }
	}

	// getter/setter
	public string turret_weapon_id_3 {
		get { return this.plain_turret_weapon_id_3; }
	}

	private string plain_wheel_id {// wheel_id
		get { return masked_wheel_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_wheel_id)) : null; }
		set { masked_wheel_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_wheel_id {
		get { return this.plain_wheel_id; }
		set { this.plain_wheel_id = value; }
	}

	// getter/setter
	public string wheel_id {
		get { return this.plain_wheel_id; }
	}

	/// <summary>
	/// The list is held as one opaque string, and nothing in this class splits it into separate
	/// ids.
	/// </summary>
	private string plain_accessory_id_list {// accessory_id_list
		get { return masked_accessory_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_accessory_id_list)) : null; }
		set { masked_accessory_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_accessory_id_list {
		get { return this.plain_accessory_id_list; }
		set { this.plain_accessory_id_list = value; }
	}

	// getter/setter
	public string accessory_id_list {
		get { return this.plain_accessory_id_list; }
	}

	private string plain_cunit_id_list {// cunit_id_list
		get { return masked_cunit_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_cunit_id_list)) : null; }
		set { masked_cunit_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_cunit_id_list {
		get { return this.plain_cunit_id_list; }
		set { this.plain_cunit_id_list = value; }
	}

	// getter/setter
	public string cunit_id_list {
		get { return this.plain_cunit_id_list; }
	}

	private string plain_engine_id_list {// engine_id_list
		get { return masked_engine_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_engine_id_list)) : null; }
		set { masked_engine_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_engine_id_list {
		get { return this.plain_engine_id_list; }
		set { this.plain_engine_id_list = value; }
	}

	// getter/setter
	public string engine_id_list {
		get { return this.plain_engine_id_list; }
	}

	private string plain_other_id_list {// other_id_list
		get { return masked_other_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_other_id_list)) : null; }
		set { masked_other_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_other_id_list {
		get { return this.plain_other_id_list; }
		set { this.plain_other_id_list = value; }
	}

	// getter/setter
	public string other_id_list {
		get { return this.plain_other_id_list; }
	}

	private string plain_shell_id_1 {// shell_id_1
		get { return masked_shell_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_shell_id_1)) : null; }
		set { masked_shell_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_shell_id_1 {
		get { return this.plain_shell_id_1; }
		set { this.plain_shell_id_1 = value; }
	}

	// getter/setter
	public string shell_id_1 {
		get { return this.plain_shell_id_1; }
	}

	private int plain_shell_num_1 {// shell_num_1
		// This is a pure XOR mask. A masked field of 0 would decode to the constant, so the
		// matching field initializer is what makes the default read 0.
		get { return -1511979980 ^ masked_shell_num_1; }
		set { masked_shell_num_1 = -1511979980 ^ value; }
	}
	private int m_shell_num_1 {
		get { return this.plain_shell_num_1; }
		set { this.plain_shell_num_1 = value; }
	}

	// getter/setter
	public int shell_num_1 {
		get { return this.plain_shell_num_1; }
	}

	private string plain_shell_id_2 {// shell_id_2
		get { return masked_shell_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_shell_id_2)) : null; }
		set { masked_shell_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_shell_id_2 {
		get { return this.plain_shell_id_2; }
		set { this.plain_shell_id_2 = value; }
	}

	// getter/setter
	public string shell_id_2 {
		get { return this.plain_shell_id_2; }
	}

	private int plain_shell_num_2 {// shell_num_2
		// This uses the same NOT-and-XOR shape as plain_skill_level, but with its own constant.
		// For example, setting 2 stores c ^ ~2, which is c ^ -3.
		get { return ~(2014822423 ^ masked_shell_num_2); }
		set { masked_shell_num_2 = 2014822423 ^ ~value; }
	}
	private int m_shell_num_2 {
		get { return this.plain_shell_num_2; }
		set { this.plain_shell_num_2 = value; }
	}

	// getter/setter
	public int shell_num_2 {
		get { return this.plain_shell_num_2; }
	}

	private string plain_shell_id_3 {// shell_id_3
		get { return masked_shell_id_3 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_shell_id_3)) : null; }
		set { masked_shell_id_3 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_shell_id_3 {
		get { return this.plain_shell_id_3; }
		set { this.plain_shell_id_3 = value; }
	}

	// getter/setter
	public string shell_id_3 {
		get { return this.plain_shell_id_3; }
	}

	private int plain_shell_num_3 {// shell_num_3
		// This is a plain XOR with the same constant as the field's initializer, so the value
		// round-trips and a new instance reads 0.
		get { return -439257024 ^ masked_shell_num_3; }
		set { masked_shell_num_3 = -439257024 ^ value; }
	}
	private int m_shell_num_3 {
		get { return this.plain_shell_num_3; }
		set { this.plain_shell_num_3 = value; }
	}

	// getter/setter
	public int shell_num_3 {
		get { return this.plain_shell_num_3; }
	}
	// member :: ------------------------
	public override bool initialize( Dictionary<object,object> i_Data ) {
		// Null 検査
		if ( null == i_Data ) {
			// A null dictionary fails with every tank field left as it was.
			return false;
		}
				
		// アサインルーチン
		
		// init_tank_id
		string value_init_tank_id = plain_init_tank_id;
		// Strings pass a trailing flag to _parse: true for init_tank_id, name, color and
		// chassis_id, and false for every other string. The int fields use the call without a
		// flag.
		if( !_parse( ref value_init_tank_id, i_Data, "init_tank_id", true ) ) {
			// Returning here leaves all tank fields untouched. A failure on a later key returns
			// only after the earlier fields have already been rewritten.
			return false;
		}
		plain_init_tank_id = value_init_tank_id;
		
		// name
		string value_name = plain_name;
		if( !_parse( ref value_name, i_Data, "name", true ) ) {
			return false;
		}
		plain_name = value_name;
		
		// color
		string value_color = plain_color;
		if( !_parse( ref value_color, i_Data, "color", true ) ) {
			return false;
		}
		plain_color = value_color;
		
		// tank_decal_id
		string value_tank_decal_id = plain_tank_decal_id;
		if( !_parse( ref value_tank_decal_id, i_Data, "tank_decal_id", false ) ) {
			return false;
		}
		plain_tank_decal_id = value_tank_decal_id;
		
		// enhance_num
		int value_enhance_num = plain_enhance_num;
		// The int fields follow the same read, parse and write-back cycle: decode the current
		// value, let _parse update it, and reapply the mask only on success.
		if( !_parse( ref value_enhance_num, i_Data, "enhance_num" ) ) {
			return false;
		}
		plain_enhance_num = value_enhance_num;
		
		// skill_level
		int value_skill_level = plain_skill_level;
		if( !_parse( ref value_skill_level, i_Data, "skill_level" ) ) {
			return false;
		}
		// Writing through plain_skill_level reapplies the two-step mask. Assigning
		// masked_skill_level directly would store a raw value that later decodes to a different
		// number.
		plain_skill_level = value_skill_level;
		
		// chassis_id
		string value_chassis_id = plain_chassis_id;
		if( !_parse( ref value_chassis_id, i_Data, "chassis_id", true ) ) {
			return false;
		}
		plain_chassis_id = value_chassis_id;
		
		// chassis_weapon_id_1
		string value_chassis_weapon_id_1 = plain_chassis_weapon_id_1;
		if( !_parse( ref value_chassis_weapon_id_1, i_Data, "chassis_weapon_id_1", false ) ) {
			return false;
		}
		plain_chassis_weapon_id_1 = value_chassis_weapon_id_1;
		
		// chassis_weapon_id_2
		string value_chassis_weapon_id_2 = plain_chassis_weapon_id_2;
		if( !_parse( ref value_chassis_weapon_id_2, i_Data, "chassis_weapon_id_2", false ) ) {
			return false;
		}
		plain_chassis_weapon_id_2 = value_chassis_weapon_id_2;
		
		// chassis_weapon_id_3
		string value_chassis_weapon_id_3 = plain_chassis_weapon_id_3;
		if( !_parse( ref value_chassis_weapon_id_3, i_Data, "chassis_weapon_id_3", false ) ) {
			return false;
		}
		plain_chassis_weapon_id_3 = value_chassis_weapon_id_3;
		
		// turret_id
		string value_turret_id = plain_turret_id;
		if( !_parse( ref value_turret_id, i_Data, "turret_id", false ) ) {
			return false;
		}
		plain_turret_id = value_turret_id;
		
		// turret_weapon_id_1
		string value_turret_weapon_id_1 = plain_turret_weapon_id_1;
		if( !_parse( ref value_turret_weapon_id_1, i_Data, "turret_weapon_id_1", false ) ) {
			return false;
		}
		plain_turret_weapon_id_1 = value_turret_weapon_id_1;
		
		// turret_weapon_id_2
		string value_turret_weapon_id_2 = plain_turret_weapon_id_2;
		if( !_parse( ref value_turret_weapon_id_2, i_Data, "turret_weapon_id_2", false ) ) {
			return false;
		}
		plain_turret_weapon_id_2 = value_turret_weapon_id_2;
		
		// turret_weapon_id_3
		string value_turret_weapon_id_3 = plain_turret_weapon_id_3;
		if( !_parse( ref value_turret_weapon_id_3, i_Data, "turret_weapon_id_3", false ) ) {
			return false;
		}
		plain_turret_weapon_id_3 = value_turret_weapon_id_3;
		
		// wheel_id
		string value_wheel_id = plain_wheel_id;
		if( !_parse( ref value_wheel_id, i_Data, "wheel_id", false ) ) {
			return false;
		}
		plain_wheel_id = value_wheel_id;
		
		// accessory_id_list
		string value_accessory_id_list = plain_accessory_id_list;
		if( !_parse( ref value_accessory_id_list, i_Data, "accessory_id_list", false ) ) {
			return false;
		}
		plain_accessory_id_list = value_accessory_id_list;
		
		// cunit_id_list
		string value_cunit_id_list = plain_cunit_id_list;
		if( !_parse( ref value_cunit_id_list, i_Data, "cunit_id_list", false ) ) {
			return false;
		}
		plain_cunit_id_list = value_cunit_id_list;
		
		// engine_id_list
		string value_engine_id_list = plain_engine_id_list;
		if( !_parse( ref value_engine_id_list, i_Data, "engine_id_list", false ) ) {
			return false;
		}
		plain_engine_id_list = value_engine_id_list;
		
		// other_id_list
		string value_other_id_list = plain_other_id_list;
		if( !_parse( ref value_other_id_list, i_Data, "other_id_list", false ) ) {
			return false;
		}
		plain_other_id_list = value_other_id_list;
		
		// shell_id_1
		string value_shell_id_1 = plain_shell_id_1;
		if( !_parse( ref value_shell_id_1, i_Data, "shell_id_1", false ) ) {
			return false;
		}
		plain_shell_id_1 = value_shell_id_1;
		
		// shell_num_1
		int value_shell_num_1 = plain_shell_num_1;
		// Each shell count is parsed right after its shell id, so a failure on the count keeps the
		// id that was just written.
		if( !_parse( ref value_shell_num_1, i_Data, "shell_num_1" ) ) {
			return false;
		}
		plain_shell_num_1 = value_shell_num_1;
		
		// shell_id_2
		string value_shell_id_2 = plain_shell_id_2;
		if( !_parse( ref value_shell_id_2, i_Data, "shell_id_2", false ) ) {
			return false;
		}
		plain_shell_id_2 = value_shell_id_2;
		
		// shell_num_2
		int value_shell_num_2 = plain_shell_num_2;
		if( !_parse( ref value_shell_num_2, i_Data, "shell_num_2" ) ) {
			return false;
		}
		plain_shell_num_2 = value_shell_num_2;
		
		// shell_id_3
		string value_shell_id_3 = plain_shell_id_3;
		if( !_parse( ref value_shell_id_3, i_Data, "shell_id_3", false ) ) {
			return false;
		}
		plain_shell_id_3 = value_shell_id_3;
		
		// shell_num_3
		int value_shell_num_3 = plain_shell_num_3;
		if( !_parse( ref value_shell_num_3, i_Data, "shell_num_3" ) ) {
			return false;
		}
		plain_shell_num_3 = value_shell_num_3;
		// This line is reached only after all 25 keys succeed. They are parsed in the order id,
		// name, color, decal, enhance, skill, chassis parts, turret parts, wheel, the four lists,
		// then the shell id and count pairs.
		return true;
	}

	/// <summary>
	/// Emits the 25 values in the same order initialize parses them, separated by commas and closed
	/// with a semicolon. Null strings print as empty. Ints print their decoded values, so a new
	/// instance shows 0 for enhance_num and the shell counts and 1 for skill_level.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// Every plain_ read decodes its field again, and the result is a single line with 24
		// commas.
		builder.Append(plain_init_tank_id +  "," + plain_name +  "," + plain_color +  "," + plain_tank_decal_id +  "," + plain_enhance_num +  "," + plain_skill_level +  "," + plain_chassis_id +  "," + plain_chassis_weapon_id_1 +  "," + plain_chassis_weapon_id_2 +  "," + plain_chassis_weapon_id_3 +  "," + plain_turret_id +  "," + plain_turret_weapon_id_1 +  "," + plain_turret_weapon_id_2 +  "," + plain_turret_weapon_id_3 +  "," + plain_wheel_id +  "," + plain_accessory_id_list +  "," + plain_cunit_id_list +  "," + plain_engine_id_list +  "," + plain_other_id_list +  "," + plain_shell_id_1 +  "," + plain_shell_num_1 +  "," + plain_shell_id_2 +  "," + plain_shell_num_2 +  "," + plain_shell_id_3 +  "," + plain_shell_num_3 +  ";");
		return builder.ToString();
	}
}

// mst_init_turretのデータ
[Serializable]

public class NR_parts_mst_init_turret : NR_Base_parts {

	/// <summary>
	/// The turret record holds five Base64-masked strings and no ints, so no field needs a nonzero
	/// initializer.
	/// </summary>
	private string masked_init_turret_id;
	private string masked_turret_id;
	private string masked_turret_weapon_id_1;
	private string masked_turret_weapon_id_2;
	private string masked_turret_weapon_id_3;

	// public :: ---------------------------------------.
	// constructor :: ---------------.
	
	public NR_parts_mst_init_turret () {
	}
	
	// property :: ------------------.
	
	private string plain_init_turret_id {// init_turret_id
		// This uses the same null-preserving Base64 and UTF-8 mapping as the other string fields.
		// An empty id stores and reads back as empty.
		get { return masked_init_turret_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_init_turret_id)) : null; }
		set { masked_init_turret_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_init_turret_id {
		get { return this.plain_init_turret_id; }
		set { this.plain_init_turret_id = value; }
	}

	// getter/setter
	public string init_turret_id {
		// This property is read-only from outside, and its value is set only by initialize.
		get { return this.plain_init_turret_id; }
	}

	private string plain_turret_id {// turret_id
		get { return masked_turret_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_id)) : null; }
		set { masked_turret_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_id {
		get { return this.plain_turret_id; }
		set { this.plain_turret_id = value; }
	}

	// getter/setter
	public string turret_id {
		get { return this.plain_turret_id; }
	}

	private string plain_turret_weapon_id_1 {// turret_weapon_id_1
		get { return masked_turret_weapon_id_1 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_weapon_id_1)) : null; }
		set { masked_turret_weapon_id_1 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_weapon_id_1 {
		get { return this.plain_turret_weapon_id_1; }
		set { this.plain_turret_weapon_id_1 = value; }
	}

	// getter/setter
	public string turret_weapon_id_1 {
		get { return this.plain_turret_weapon_id_1; }
	}

	private string plain_turret_weapon_id_2 {// turret_weapon_id_2
		get { return masked_turret_weapon_id_2 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_weapon_id_2)) : null; }
		set { masked_turret_weapon_id_2 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_weapon_id_2 {
		get { return this.plain_turret_weapon_id_2; }
		set { this.plain_turret_weapon_id_2 = value; }
	}

	// getter/setter
	public string turret_weapon_id_2 {
		get { return this.plain_turret_weapon_id_2; }
	}

	private string plain_turret_weapon_id_3 {// turret_weapon_id_3
		get { return masked_turret_weapon_id_3 != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_turret_weapon_id_3)) : null; }
		set { masked_turret_weapon_id_3 = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_turret_weapon_id_3 {
		get { return this.plain_turret_weapon_id_3; }
		set { this.plain_turret_weapon_id_3 = value; }
	}

	// getter/setter
	public string turret_weapon_id_3 {
		get { return this.plain_turret_weapon_id_3; }
	}
	// member :: ------------------------
	public override bool initialize( Dictionary<object,object> i_Data ) {
		// Null 検査
		if ( null == i_Data ) {
			// Null input fails with all five turret fields unchanged.
			return false;
		}
				
		// アサインルーチン
		
		// init_turret_id
		string value_init_turret_id = plain_init_turret_id;
		// init_turret_id and turret_id pass true as the trailing flag, while the three weapon ids
		// pass false.
		if( !_parse( ref value_init_turret_id, i_Data, "init_turret_id", true ) ) {
			return false;
		}
		// This line is reached only when _parse succeeded. A failure on a later key still leaves
		// this value in place.
		plain_init_turret_id = value_init_turret_id;
		
		// turret_id
		string value_turret_id = plain_turret_id;
		if( !_parse( ref value_turret_id, i_Data, "turret_id", true ) ) {
			return false;
		}
		plain_turret_id = value_turret_id;
		
		// turret_weapon_id_1
		string value_turret_weapon_id_1 = plain_turret_weapon_id_1;
		// The weapon ids are parsed in slot order 1, 2, 3, and each is written back before the
		// next is tried.
		if( !_parse( ref value_turret_weapon_id_1, i_Data, "turret_weapon_id_1", false ) ) {
			return false;
		}
		plain_turret_weapon_id_1 = value_turret_weapon_id_1;
		
		// turret_weapon_id_2
		string value_turret_weapon_id_2 = plain_turret_weapon_id_2;
		if( !_parse( ref value_turret_weapon_id_2, i_Data, "turret_weapon_id_2", false ) ) {
			return false;
		}
		plain_turret_weapon_id_2 = value_turret_weapon_id_2;
		
		// turret_weapon_id_3
		string value_turret_weapon_id_3 = plain_turret_weapon_id_3;
		if( !_parse( ref value_turret_weapon_id_3, i_Data, "turret_weapon_id_3", false ) ) {
			return false;
		}
		plain_turret_weapon_id_3 = value_turret_weapon_id_3;
		// The method returns true once all five keys have parsed in declaration order.
		return true;
	}

	/// <summary>
	/// Outputs init_turret_id, turret_id and the three weapon ids joined by commas, with a closing
	/// semicolon. For ids "t1" and "T9" and weapons "w1", null and "w3", it returns
	/// "t1,T9,w1,,w3;".
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		// Each plain_ read decodes its Base64 field again, and a null field adds nothing between
		// its commas.
		builder.Append(plain_init_turret_id +  "," + plain_turret_id +  "," + plain_turret_weapon_id_1 +  "," + plain_turret_weapon_id_2 +  "," + plain_turret_weapon_id_3 +  ";");
		return builder.ToString();
	}
}
