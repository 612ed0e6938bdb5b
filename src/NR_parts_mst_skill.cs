/*
 * Holds one skill master record and keeps every field in a disguised form in memory. Text fields
 * are stored as Base64 of their UTF-8 bytes. Integer fields are stored complemented, XOR-masked,
 * or both. Each private m_ property encodes on set and decodes on get, and the public read-only
 * properties forward to it. initialize pulls each field from a dictionary through the base class's
 * _parse. getCombinationData reads the decoded values back out as one delimited line.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_mst_skill : NR_Base_parts {
	
	/* [{0}] @class NR_parts_mst_skill */
	
	
	/*=====================================================
	 * property
	=====================================================*/
	private string skill_id_data = null;
	/// <summary>
	/// Null is stored as null rather than encoded, and the getter returns it unchanged. Any other
	/// string round-trips exactly, because UTF-8 and Base64 are both lossless.
	/// </summary>
	private string m_skill_id {
		get { return skill_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(skill_id_data) ) : null; }
		set { skill_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string skill_id { get { return m_skill_id; } }
	
	private string name_data = null;
	private string m_name {
		get { return name_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(name_data) ) : null; }
		set { name_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string name { get { return m_name; } }
	
	private int type_data = 0;
	private int m_type {
		// Bitwise complement is its own inverse, so the setter and getter undo each other. With
		// the backing field starting at 0, an unset type reads as ~0 = -1.
		get { return ~type_data; }
		set { type_data = ~value; }
	}
	public int type { get { return m_type; } }
	
	private int character_class_data = 0;
	private int m_character_class {
		// XOR with the same constant in both directions restores the value. Because the backing
		// field starts at 0, an unset character_class reads back as the mask constant itself, not
		// 0.
		get { return -130307616 ^ character_class_data; }
		set { character_class_data = -130307616 ^ value; }
	}
	public int character_class { get { return m_character_class; } }
	
	private int kind_data = 0;
	private int m_kind {
		// Same XOR scheme as character_class, so an unset kind also reads as its nonzero mask
		// rather than 0.
		get { return -1238841913 ^ kind_data; }
		set { kind_data = -1238841913 ^ value; }
	}
	public int kind { get { return m_kind; } }
	
	private int category_data = -2142963771;
	private int m_category {
		// The initializer is the complement of the mask, so the getter gives ~(mask ^ ~mask) =
		// ~(-1) = 0, and an unset category reads 0. The setter stores mask ^ ~value, which the
		// getter inverts exactly.
		get { return ~(2142963770 ^ category_data); }
		set { category_data = 2142963770 ^ ~value; }
	}
	public int category { get { return m_category; } }
	
	private int override_type_data = -1049241790;
	private int m_override_type {
		// Same complement-plus-XOR scheme as category, with the initializer set to the mask's
		// complement, so an unset override_type reads 0.
		get { return ~(1049241789 ^ override_type_data); }
		set { override_type_data = 1049241789 ^ ~value; }
	}
	public int override_type { get { return m_override_type; } }
	
	private int use_override_type_data = -688595307;
	private int m_use_override_type {
		// The initializer equals the mask, so an unset use_override_type reads mask ^ mask = 0.
		get { return -688595307 ^ use_override_type_data; }
		set { use_override_type_data = -688595307 ^ value; }
	}
	public int use_override_type { get { return m_use_override_type; } }
	
	private int unlock_character_lv_data = -1;
	private int m_unlock_character_lv {
		// The backing field starts at -1, and ~(-1) = 0, so an unset level reads 0.
		get { return ~unlock_character_lv_data; }
		set { unlock_character_lv_data = ~value; }
	}
	public int unlock_character_lv { get { return m_unlock_character_lv; } }
	
	private int unlock_hr_data = 1283751951;
	private int m_unlock_hr {
		// The initializer is the complement of the mask, so when unset the getter yields ~(-1) =
		// 0, as with category.
		get { return ~(-1283751952 ^ unlock_hr_data); }
		set { unlock_hr_data = -1283751952 ^ ~value; }
	}
	public int unlock_hr { get { return m_unlock_hr; } }
	
	private string unlock_skill_id_data = null;
	private string m_unlock_skill_id {
		get { return unlock_skill_id_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(unlock_skill_id_data) ) : null; }
		set { unlock_skill_id_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string unlock_skill_id { get { return m_unlock_skill_id; } }
	
	private int unlock_skill_level_data = 1663521474;
	private int m_unlock_skill_level {
		// The initializer equals the mask, so an unset unlock_skill_level reads 0.
		get { return 1663521474 ^ unlock_skill_level_data; }
		set { unlock_skill_level_data = 1663521474 ^ value; }
	}
	public int unlock_skill_level { get { return m_unlock_skill_level; } }
	
	private string unlock_description_data = null;
	private string m_unlock_description {
		get { return unlock_description_data != null ? System.Text.Encoding.UTF8.GetString( System.Convert.FromBase64String(unlock_description_data) ) : null; }
		set { unlock_description_data = value != null ? System.Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes(value) ) : null; }
	}
	public string unlock_description { get { return m_unlock_description; } }
	
	/*=====================================================
	 * method
	=====================================================*/
	public override bool initialize (Dictionary<object,object> i_Data) {
		// A null dictionary fails before any field is touched, leaving the record as it was.
		if (i_Data == null) {
			return false;
		}
		
		// The locals are seeded with the current decoded values and handed to _parse by ref.
		// Whatever each local holds afterwards is what gets re-encoded.
		string 	skill_id = this.m_skill_id;
		string 	name = this.m_name;
		int 	type = this.m_type;
		int 	character_class = this.m_character_class;
		int 	kind = this.m_kind;
		int 	category = this.m_category;
		int 	override_type = this.m_override_type;
		int 	use_override_type = this.m_use_override_type;
		int 	unlock_character_lv = this.m_unlock_character_lv;
		int 	unlock_hr = this.m_unlock_hr;
		string 	unlock_skill_id = this.m_unlock_skill_id;
		int 	unlock_skill_level = this.m_unlock_skill_level;
		string 	unlock_description = this.m_unlock_description;
		
		
		/* [{1}] execute */
		if (!this._parse(ref skill_id,i_Data,"skill_id",true)) { return false; }
		this.m_skill_id=skill_id;
		if (!this._parse(ref name,i_Data,"name",true)) { return false; }
		this.m_name=name;
		if (!this._parse(ref type,i_Data,"type")) { return false; }
		this.m_type=type;
		if (!this._parse(ref character_class,i_Data,"character_class")) { return false; }
		this.m_character_class=character_class;
		if (!this._parse(ref kind,i_Data,"kind")) { return false; }
		this.m_kind=kind;
		if (!this._parse(ref category,i_Data,"category")) { return false; }
		this.m_category=category;
		if (!this._parse(ref override_type,i_Data,"override_type")) { return false; }
		this.m_override_type=override_type;
		if (!this._parse(ref use_override_type,i_Data,"use_override_type")) { return false; }
		this.m_use_override_type=use_override_type;
		if (!this._parse(ref unlock_character_lv,i_Data,"unlock_character_lv")) { return false; }
		this.m_unlock_character_lv=unlock_character_lv;
		if (!this._parse(ref unlock_hr,i_Data,"unlock_hr")) { return false; }
		this.m_unlock_hr=unlock_hr;
		// The two optional-looking unlock strings pass false as the last _parse argument, where
		// skill_id and name pass true. Integer fields use the overload without that flag.
		if (!this._parse(ref unlock_skill_id,i_Data,"unlock_skill_id",false)) { return false; }
		this.m_unlock_skill_id=unlock_skill_id;
		if (!this._parse(ref unlock_skill_level,i_Data,"unlock_skill_level")) { return false; }
		this.m_unlock_skill_level=unlock_skill_level;
		if (!this._parse(ref unlock_description,i_Data,"unlock_description",false)) { return false; }
		this.m_unlock_description=unlock_description;
		
		/* [{1}] return */
		return true;
	}


	/// <summary>
	/// Builds one record line from the thirteen decoded fields in declaration order, separated by
	/// commas and ended by ';'. string.Concat turns a null string into empty text, so a null
	/// unlock_skill_id yields two adjacent commas. Integers appear via their ToString form, for
	/// example a never-set type as -1.
	/// </summary>
	public string getCombinationData()
	{
		/* [{1}] execute */
		System.Text.StringBuilder buf = new System.Text.StringBuilder();
			
		
		/* [{1}] return */
		return buf.Append( string.Concat(
		m_skill_id, ",", m_name, ",",
		m_type, ",", m_character_class, ",", m_kind, ",",
		m_category, ",", m_override_type, ",", m_use_override_type, ",",
		m_unlock_character_lv, ",", m_unlock_hr, ",", m_unlock_skill_id, ",",
		m_unlock_skill_level, ",", m_unlock_description, ";"
		)).ToString();
	}
}
