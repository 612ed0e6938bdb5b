/*
 * Holds one skill-detail record in masked form, so the raw fields never hold the plain values.
 * Each string is kept as Base64 of its UTF-8 bytes, and each int is kept XOR-ed with a fixed key,
 * some also bit-complemented. Every value has three accessors: a private secure_ property that
 * encodes on set and decodes on get, a private m_ pass-through to it, and a public get-only
 * property that decodes. initialize fills the fields from a key/value dictionary through the
 * inherited _parse, in declaration order, and stops at the first failure. GetValueList turns the
 * decoded val into ints, and getCombinationData writes all 24 decoded values as one
 * comma-separated record.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class NR_parts_mst_skill_detail : NR_Base_parts {
	/// <summary>
	/// String fields hold Base64 text, or null when unset. Read and write them only through the
	/// secure_ properties, because reading them directly yields the encoded form.
	/// </summary>
	private string _skill_detail_id;
	private string _skill_id;
	private string _name;
	/// <summary>
	/// Each int initializer is paired with its getter so the decoded value starts at 0. Here
	/// -933755849 is ~933755848, so ~(933755848 ^ ~933755848) = ~(-1) = 0. Assigning a plain number
	/// to one of these fields would decode to a different value.
	/// </summary>
	private int _level = 933755848;
	private int _use_max = 1906353384;
	/// <summary>
	/// The getter is a plain complement, so -1 decodes to ~(-1) = 0.
	/// </summary>
	private int _use_condition = -1;
	/// <summary>
	/// For the XOR-only fields the initializer equals the key, and key ^ key = 0.
	/// </summary>
	private int _timing_1 = -213402257;
	private int _timing_2 = 20027285;
	private int _target_1 = -1387273128;
	private int _target_2 = 570328630;
	private int _target_3 = -1651474247;
	private string _skill_effect_id;
	private string _val;
	private int _duration_type = -898967378;
	private string _duration_val;
	private string _description;
	private string _use_description;
	private string _fail_description;
	private int _skill_point = 685054307;
	private string _use_effect;
	private string _hit_effect;
	private string _action_se;
	private string _effect_se;
	private string _model;

	// Use this for initialization
	public NR_parts_mst_skill_detail()
	{
	}
	
	
	/// <summary>
	/// valリストで取得
	/// </summary>
	/// <returns>The value list.</returns>
	public List<int> GetValueList()
	{
		// A new list is built on every call, so callers may modify it freely.
		List<int> num_list = new List<int>();
		// A null or empty val gives an empty list, not an exception.
		if (string.IsNullOrEmpty(val)) return num_list;
		// val is decoded from Base64 on each access, so it is decoded twice in this method. Pieces
		// are split on commas only, so "10,20,5" gives three strings.
		var values = val.Split(new char[] {','}); 

		if (values.Length <= 0) return num_list;

		foreach(string str in values)
		{
			// int.Parse accepts surrounding whitespace and a sign, so " 20" and "-5" parse. An
			// empty piece (from "1,,2" or a trailing comma) or a non-number throws
			// FormatException, and then no list is returned. Example: "10,20,5" becomes [10, 20,
			// 5].
			num_list.Add(int.Parse(str));
		}
		
		return num_list;
	}
	/// <summary>
	/// The setter stores Convert.ToBase64String of the UTF-8 bytes, and the getter reverses it;
	/// null passes through both ways as null. Every string field repeats this pattern. A field
	/// holding text that is not valid Base64 makes the getter throw FormatException.
	/// </summary>
	private string secure_skill_detail_id{
		get {return _skill_detail_id != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_skill_detail_id)) : null; }
		set {_skill_detail_id = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	/// <summary>
	/// The m_ property only forwards to secure_ and adds no encoding of its own.
	/// </summary>
	private string m_skill_detail_id{
		get {return secure_skill_detail_id; }
		set {secure_skill_detail_id = value; }
	}
	/// <summary>
	/// This is the public read path. It decodes on every access, so callers that read it often may
	/// keep the result.
	/// </summary>
	public string skill_detail_id{
		get {return secure_skill_detail_id; }
	}
	private string secure_skill_id{
		get {return _skill_id != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_skill_id)) : null; }
		set {_skill_id = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_skill_id{
		get {return secure_skill_id; }
		set {secure_skill_id = value; }
	}
	public string skill_id{
		get {return secure_skill_id; }
	}
	private string secure_name{
		get {return _name != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_name)) : null; }
		set {_name = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_name{
		get {return secure_name; }
		set {secure_name = value; }
	}
	public string name{
		get {return secure_name; }
	}
	/// <summary>
	/// The setter stores K ^ ~value and the getter returns ~(stored ^ K), with K = -933755849.
	/// Since ~(K ^ ~v ^ K) = ~~v = v, any int round-trips; setting 5 reads back 5.
	/// </summary>
	private int secure_level{
		get {return ~(_level ^ -933755849); }
		set {_level = -933755849 ^ ~value; }
	}
	private int m_level{
		get {return secure_level; }
		set {secure_level = value; }
	}
	public int level{
		get {return secure_level; }
	}
	private int secure_use_max{
		get {return ~(_use_max ^ -1906353385); }
		set {_use_max = -1906353385 ^ ~value; }
	}
	private int m_use_max{
		get {return secure_use_max; }
		set {secure_use_max = value; }
	}
	public int use_max{
		get {return secure_use_max; }
	}
	/// <summary>
	/// This is a complement only, with no key: setting 3 stores -4, and reading gives ~(-4) = 3.
	/// </summary>
	private int secure_use_condition{
		get {return ~_use_condition; }
		set {_use_condition = ~value; }
	}
	private int m_use_condition{
		get {return secure_use_condition; }
		set {secure_use_condition = value; }
	}
	public int use_condition{
		get {return secure_use_condition; }
	}
	/// <summary>
	/// XOR with the same key on set and get cancels out. Setting 2 stores -213402257 ^ 2, and
	/// reading XORs the key out again to give 2.
	/// </summary>
	private int secure_timing_1{
		get {return -213402257 ^ _timing_1; }
		set {_timing_1 = -213402257 ^ value; }
	}
	private int m_timing_1{
		get {return secure_timing_1; }
		set {secure_timing_1 = value; }
	}
	public int timing_1{
		get {return secure_timing_1; }
	}
	private int secure_timing_2{
		get {return 20027285 ^ _timing_2; }
		set {_timing_2 = 20027285 ^ value; }
	}
	private int m_timing_2{
		get {return secure_timing_2; }
		set {secure_timing_2 = value; }
	}
	public int timing_2{
		get {return secure_timing_2; }
	}
	/// <summary>
	/// Uses the same complement-and-XOR scheme as level, with a positive key here.
	/// </summary>
	private int secure_target_1{
		get {return ~(_target_1 ^ 1387273127); }
		set {_target_1 = 1387273127 ^ ~value; }
	}
	private int m_target_1{
		get {return secure_target_1; }
		set {secure_target_1 = value; }
	}
	public int target_1{
		get {return secure_target_1; }
	}
	private int secure_target_2{
		get {return ~(_target_2 ^ -570328631); }
		set {_target_2 = -570328631 ^ ~value; }
	}
	private int m_target_2{
		get {return secure_target_2; }
		set {secure_target_2 = value; }
	}
	public int target_2{
		get {return secure_target_2; }
	}
	private int secure_target_3{
		get {return -1651474247 ^ _target_3; }
		set {_target_3 = -1651474247 ^ value; }
	}
	private int m_target_3{
		get {return secure_target_3; }
		set {secure_target_3 = value; }
	}
	public int target_3{
		get {return secure_target_3; }
	}
	private string secure_skill_effect_id{
		get {return _skill_effect_id != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_skill_effect_id)) : null; }
		set {_skill_effect_id = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_skill_effect_id{
		get {return secure_skill_effect_id; }
		set {secure_skill_effect_id = value; }
	}
	public string skill_effect_id{
		get {return secure_skill_effect_id; }
	}
	/// <summary>
	/// val holds the comma-separated list that GetValueList parses.
	/// </summary>
	private string secure_val{
		get {return _val != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_val)) : null; }
		set {_val = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_val{
		get {return secure_val; }
		set {secure_val = value; }
	}
	public string val{
		get {return secure_val; }
	}
	private int secure_duration_type{
		get {return -898967378 ^ _duration_type; }
		set {_duration_type = -898967378 ^ value; }
	}
	private int m_duration_type{
		get {return secure_duration_type; }
		set {secure_duration_type = value; }
	}
	public int duration_type{
		get {return secure_duration_type; }
	}
	private string secure_duration_val{
		get {return _duration_val != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_duration_val)) : null; }
		set {_duration_val = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_duration_val{
		get {return secure_duration_val; }
		set {secure_duration_val = value; }
	}
	public string duration_val{
		get {return secure_duration_val; }
	}
	private string secure_description{
		get {return _description != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_description)) : null; }
		set {_description = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_description{
		get {return secure_description; }
		set {secure_description = value; }
	}
	public string description{
		get {return secure_description; }
	}
	private string secure_use_description{
		get {return _use_description != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_use_description)) : null; }
		set {_use_description = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_use_description{
		get {return secure_use_description; }
		set {secure_use_description = value; }
	}
	public string use_description{
		get {return secure_use_description; }
	}
	private string secure_fail_description{
		get {return _fail_description != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_fail_description)) : null; }
		set {_fail_description = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_fail_description{
		get {return secure_fail_description; }
		set {secure_fail_description = value; }
	}
	public string fail_description{
		get {return secure_fail_description; }
	}
	private int secure_skill_point{
		get {return 685054307 ^ _skill_point; }
		set {_skill_point = 685054307 ^ value; }
	}
	private int m_skill_point{
		get {return secure_skill_point; }
		set {secure_skill_point = value; }
	}
	public int skill_point{
		get {return secure_skill_point; }
	}
	private string secure_use_effect{
		get {return _use_effect != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_use_effect)) : null; }
		set {_use_effect = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_use_effect{
		get {return secure_use_effect; }
		set {secure_use_effect = value; }
	}
	public string use_effect{
		get {return secure_use_effect; }
	}
	private string secure_hit_effect{
		get {return _hit_effect != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_hit_effect)) : null; }
		set {_hit_effect = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_hit_effect{
		get {return secure_hit_effect; }
		set {secure_hit_effect = value; }
	}
	public string hit_effect{
		get {return secure_hit_effect; }
	}
	private string secure_action_se{
		get {return _action_se != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_action_se)) : null; }
		set {_action_se = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_action_se{
		get {return secure_action_se; }
		set {secure_action_se = value; }
	}
	public string action_se{
		get {return secure_action_se; }
	}
	private string secure_effect_se{
		get {return _effect_se != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_effect_se)) : null; }
		set {_effect_se = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_effect_se{
		get {return secure_effect_se; }
		set {secure_effect_se = value; }
	}
	public string effect_se{
		get {return secure_effect_se; }
	}
	private string secure_model{
		get {return _model != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(_model)) : null; }
		set {_model = value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_model{
		get {return secure_model; }
		set {secure_model = value; }
	}
	public string model{
		get {return secure_model; }
	}
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		// A null dictionary fails before any field changes.
		if( i_Data == null ) return false;
		//skill_detail_id
		var skill_detail_id_iObj = this.secure_skill_detail_id;
		// Each step seeds a local with the current decoded value and lets the inherited _parse
		// update it by ref from the entry named by the key. The result is then written back
		// through the secure_ setter so it is stored encoded again. A false result returns at
		// once. Fields earlier in the order keep their new values and later ones keep their old
		// values, so a failed call can leave the record half updated.
		if( _parse(ref skill_detail_id_iObj, i_Data, "skill_detail_id" ) == false ) return false;
		this.secure_skill_detail_id = skill_detail_id_iObj;
		//skill_id
		var skill_id_iObj = this.secure_skill_id;
		if( _parse(ref skill_id_iObj, i_Data, "skill_id" ) == false ) return false;
		this.secure_skill_id = skill_id_iObj;
		//name
		var name_iObj = this.secure_name;
		if( _parse(ref name_iObj, i_Data, "name" ) == false ) return false;
		this.secure_name = name_iObj;
		//level
		int level_iObj = secure_level;
		if( _parse(ref level_iObj, i_Data, "level") == false ) return false;
		this.secure_level = level_iObj;
		//use_max
		int use_max_iObj = secure_use_max;
		if( _parse(ref use_max_iObj, i_Data, "use_max") == false ) return false;
		this.secure_use_max = use_max_iObj;
		//use_condition
		int use_condition_iObj = secure_use_condition;
		if( _parse(ref use_condition_iObj, i_Data, "use_condition") == false ) return false;
		this.secure_use_condition = use_condition_iObj;
		//timing_1
		int timing_1_iObj = secure_timing_1;
		if( _parse(ref timing_1_iObj, i_Data, "timing_1") == false ) return false;
		this.secure_timing_1 = timing_1_iObj;
		//timing_2
		int timing_2_iObj = secure_timing_2;
		if( _parse(ref timing_2_iObj, i_Data, "timing_2") == false ) return false;
		this.secure_timing_2 = timing_2_iObj;
		//target_1
		int target_1_iObj = secure_target_1;
		if( _parse(ref target_1_iObj, i_Data, "target_1") == false ) return false;
		this.secure_target_1 = target_1_iObj;
		//target_2
		int target_2_iObj = secure_target_2;
		if( _parse(ref target_2_iObj, i_Data, "target_2") == false ) return false;
		this.secure_target_2 = target_2_iObj;
		//target_3
		int target_3_iObj = secure_target_3;
		if( _parse(ref target_3_iObj, i_Data, "target_3") == false ) return false;
		this.secure_target_3 = target_3_iObj;
		//skill_effect_id
		var skill_effect_id_iObj = this.secure_skill_effect_id;
		// From here on, every string key except description passes false as a fourth argument to
		// _parse. skill_detail_id, skill_id, name and description pass nothing there, and neither
		// do the int keys.
		if( _parse(ref skill_effect_id_iObj, i_Data, "skill_effect_id", false ) == false ) return false;
		this.secure_skill_effect_id = skill_effect_id_iObj;
		//val
		var val_iObj = this.secure_val;
		if( _parse(ref val_iObj, i_Data, "val", false ) == false ) return false;
		this.secure_val = val_iObj;
		//duration_type
		int duration_type_iObj = secure_duration_type;
		if( _parse(ref duration_type_iObj, i_Data, "duration_type") == false ) return false;
		this.secure_duration_type = duration_type_iObj;
		//duration_val
		var duration_val_iObj = this.secure_duration_val;
		if( _parse(ref duration_val_iObj, i_Data, "duration_val", false ) == false ) return false;
		this.secure_duration_val = duration_val_iObj;
		//description
		var description_iObj = this.secure_description;
		if( _parse(ref description_iObj, i_Data, "description" ) == false ) return false;
		this.secure_description = description_iObj;
		//use_description
		var use_description_iObj = this.secure_use_description;
		if( _parse(ref use_description_iObj, i_Data, "use_description", false ) == false ) return false;
		this.secure_use_description = use_description_iObj;
		//fail_description
		var fail_description_iObj = this.secure_fail_description;
		if( _parse(ref fail_description_iObj, i_Data, "fail_description", false ) == false ) return false;
		this.secure_fail_description = fail_description_iObj;
		//skill_point
		int skill_point_iObj = secure_skill_point;
		if( _parse(ref skill_point_iObj, i_Data, "skill_point") == false ) return false;
		this.secure_skill_point = skill_point_iObj;
		//use_effect
		var use_effect_iObj = this.secure_use_effect;
		if( _parse(ref use_effect_iObj, i_Data, "use_effect", false ) == false ) return false;
		this.secure_use_effect = use_effect_iObj;
		//hit_effect
		var hit_effect_iObj = this.secure_hit_effect;
		if( _parse(ref hit_effect_iObj, i_Data, "hit_effect", false ) == false ) return false;
		this.secure_hit_effect = hit_effect_iObj;
		//action_se
		var action_se_iObj = this.secure_action_se;
		if( _parse(ref action_se_iObj, i_Data, "action_se", false ) == false ) return false;
		this.secure_action_se = action_se_iObj;
		//effect_se
		var effect_se_iObj = this.secure_effect_se;
		if( _parse(ref effect_se_iObj, i_Data, "effect_se", false ) == false ) return false;
		this.secure_effect_se = effect_se_iObj;
		//model
		var model_iObj = this.secure_model;
		if( _parse(ref model_iObj, i_Data, "model", false ) == false ) return false;
		this.secure_model = model_iObj;
		// Reached only after all 24 keys have parsed.
		return true;
	}
	/// <summary>
	/// Builds the comma-separated record string
	/// </summary>
	public string getCombinationData()
	{
		// The builder receives a single Append of a string already joined with +.
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Values appear in field declaration order, separated by commas and ended by ';', with
		// ints printed in decimal. A null string adds nothing between its commas. Text values such
		// as val or description may themselves contain commas, so splitting the record on commas
		// does not always give 24 pieces.
		sb.Append(secure_skill_detail_id + "," + secure_skill_id + "," + secure_name + "," + secure_level + "," + secure_use_max + "," + secure_use_condition + "," + secure_timing_1 + "," + secure_timing_2 + "," + secure_target_1 + "," + secure_target_2 + "," + secure_target_3 + "," + secure_skill_effect_id + "," + secure_val + "," + secure_duration_type + "," + secure_duration_val + "," + secure_description + "," + secure_use_description + "," + secure_fail_description + "," + secure_skill_point + "," + secure_use_effect + "," + secure_hit_effect + "," + secure_action_se + "," + secure_effect_se + "," + secure_model + ";");
	return sb.ToString();
	}
}
