/*
 * Turns one user tank record, delivered as an object-keyed dictionary, into a serializable
 * NR_Base_parts object covering name, LP, state, colour, chassis, turret, wheel, weapon slots,
 * part-id lists, shell JSON and rental data. initialize walks the keys in a fixed order through
 * the base class's _parse and writes each result via a private p_ property, which masks it into an
 * f_ field. The public getter-only properties unmask on each read. rental_status_date and
 * getCombinationData are built solely from those public getters, so they see decoded values.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_user_tank : NR_Base_parts {
	/// <summary>state of a user tank: 0 is wrecked (中破), 1 is usable.</summary>
	public enum STATE
	{
		/// <summary>
		/// state is stored as a plain int rather than this enum, so its values arrive as whatever
		/// _parse yields.
		/// </summary>
		中破 = 0,
	}

	/** ユーザ戦車ID */
	private long p_user_tank_id { get {return ~f_user_tank_id;} set {f_user_tank_id = ~value;} }
	private long m_user_tank_id { get { return p_user_tank_id; } set { p_user_tank_id = value; } } /** ユーザ戦車ID */
	/// <summary>
	/// p_user_tank_id is a bare complement, so the zero-initialized field reads as -1 until
	/// initialize stores a value.
	/// </summary>
	public long user_tank_id { get { return p_user_tank_id; } } /** ユーザ戦車ID */
	/** ユーザID */
	private long p_user_id { get {return ~(-1244658135L ^ f_user_id);} set {f_user_id = -1244658135L ^ ~value;} }
	private long m_user_id { get { return p_user_id; } set { p_user_id = value; } } /** ユーザID */
	public long user_id { get { return p_user_id; } } /** ユーザID */
	/** 戦車名 */
	private string p_name { get {return f_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_name)) : null;} set {f_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_name { get { return p_name; } set { p_name = value; } } /** 戦車名 */
	/// <summary>
	/// Each read decodes Base64 afresh and builds a new string; an empty name comes back empty and
	/// a null name comes back null.
	/// </summary>
	public string name { get { return p_name; } } /** 戦車名 */
	/** LP */
	private int p_lp { get {return 1047401837 ^ f_lp;} set {f_lp = 1047401837 ^ value;} }
	private int m_lp { get { return p_lp; } set { p_lp = value; } } /** LP */
	public int lp { get { return p_lp; } } /** LP */
	/** 状態 */
	private int p_state { get {return ~f_state;} set {f_state = ~value;} }
	private int m_state { get { return p_state; } set { p_state = value; } } /** 状態 */
	public int state { get { return p_state; } } /** 状態 */
	/** キャラクタ色 */
	private string p_color { get {return f_color != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_color)) : null;} set {f_color = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_color { get { return p_color; } set { p_color = value; } } /** キャラクタ色 */
	public string color { get { return p_color; } } /** キャラクタ色 */
	/** タンクデカールID */
	private string p_tank_decal_id { get {return f_tank_decal_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_tank_decal_id)) : null;} set {f_tank_decal_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_tank_decal_id { get { return p_tank_decal_id; } set { p_tank_decal_id = value; } } /** タンクデカールID */
	public string tank_decal_id { get { return p_tank_decal_id; } } /** タンクデカールID */
	/** シャシID */
	private long p_user_chassis_id { get {return ~(935361169L ^ f_user_chassis_id);} set {f_user_chassis_id = 935361169L ^ ~value;} }
	private long m_user_chassis_id { get { return p_user_chassis_id; } set { p_user_chassis_id = value; } } /** シャシID */
	public long user_chassis_id { get { return p_user_chassis_id; } } /** シャシID */
	/** シャシ武器ID1 */
	private long p_user_chassis_weapon_id_1 { get {return ~f_user_chassis_weapon_id_1;} set {f_user_chassis_weapon_id_1 = ~value;} }
	private long m_user_chassis_weapon_id_1 { get { return p_user_chassis_weapon_id_1; } set { p_user_chassis_weapon_id_1 = value; } } /** シャシ武器ID1 */
	public long user_chassis_weapon_id_1 { get { return p_user_chassis_weapon_id_1; } } /** シャシ武器ID1 */
	/** シャシ武器ID2 */
	private long p_user_chassis_weapon_id_2 { get {return ~f_user_chassis_weapon_id_2;} set {f_user_chassis_weapon_id_2 = ~value;} }
	private long m_user_chassis_weapon_id_2 { get { return p_user_chassis_weapon_id_2; } set { p_user_chassis_weapon_id_2 = value; } } /** シャシ武器ID2 */
	public long user_chassis_weapon_id_2 { get { return p_user_chassis_weapon_id_2; } } /** シャシ武器ID2 */
	/** シャシ武器ID3 */
	private long p_user_chassis_weapon_id_3 { get {return ~f_user_chassis_weapon_id_3;} set {f_user_chassis_weapon_id_3 = ~value;} }
	private long m_user_chassis_weapon_id_3 { get { return p_user_chassis_weapon_id_3; } set { p_user_chassis_weapon_id_3 = value; } } /** シャシ武器ID3 */
	public long user_chassis_weapon_id_3 { get { return p_user_chassis_weapon_id_3; } } /** シャシ武器ID3 */
	/** タレットID */
	private long p_user_turret_id { get {return ~(487038618L ^ f_user_turret_id);} set {f_user_turret_id = 487038618L ^ ~value;} }
	private long m_user_turret_id { get { return p_user_turret_id; } set { p_user_turret_id = value; } } /** タレットID */
	public long user_turret_id { get { return p_user_turret_id; } } /** タレットID */
	/** タレット武器ID1 */
	private long p_user_turret_weapon_id_1 { get {return ~f_user_turret_weapon_id_1;} set {f_user_turret_weapon_id_1 = ~value;} }
	private long m_user_turret_weapon_id_1 { get { return p_user_turret_weapon_id_1; } set { p_user_turret_weapon_id_1 = value; } } /** タレット武器ID1 */
	public long user_turret_weapon_id_1 { get { return p_user_turret_weapon_id_1; } } /** タレット武器ID1 */
	/** タレット武器ID2 */
	private long p_user_turret_weapon_id_2 { get {return 1848796210L ^ f_user_turret_weapon_id_2;} set {f_user_turret_weapon_id_2 = 1848796210L ^ value;} }
	private long m_user_turret_weapon_id_2 { get { return p_user_turret_weapon_id_2; } set { p_user_turret_weapon_id_2 = value; } } /** タレット武器ID2 */
	/// <summary>
	/// Unlike most long ids here, this pair uses XOR alone, with no complement. Each field has its
	/// own mask, so a getter and its setter must be changed together.
	/// </summary>
	public long user_turret_weapon_id_2 { get { return p_user_turret_weapon_id_2; } } /** タレット武器ID2 */
	/** タレット武器ID3 */
	private long p_user_turret_weapon_id_3 { get {return ~(-816304086L ^ f_user_turret_weapon_id_3);} set {f_user_turret_weapon_id_3 = -816304086L ^ ~value;} }
	private long m_user_turret_weapon_id_3 { get { return p_user_turret_weapon_id_3; } set { p_user_turret_weapon_id_3 = value; } } /** タレット武器ID3 */
	public long user_turret_weapon_id_3 { get { return p_user_turret_weapon_id_3; } } /** タレット武器ID3 */
	/** ホイールID */
	private long p_user_wheel_id { get {return ~(805121667L ^ f_user_wheel_id);} set {f_user_wheel_id = 805121667L ^ ~value;} }
	private long m_user_wheel_id { get { return p_user_wheel_id; } set { p_user_wheel_id = value; } } /** ホイールID */
	public long user_wheel_id { get { return p_user_wheel_id; } } /** ホイールID */
	/** 装備品リスト */
	private string p_user_accessory_id_list { get {return f_user_accessory_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_user_accessory_id_list)) : null;} set {f_user_accessory_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_user_accessory_id_list { get { return p_user_accessory_id_list; } set { p_user_accessory_id_list = value; } } /** 装備品リスト */
	public string user_accessory_id_list { get { return p_user_accessory_id_list; } } /** 装備品リスト */
	/** ユーザ改造パーツID（可動部品）リスト */
	private string p_user_cunit_id_list { get {return f_user_cunit_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_user_cunit_id_list)) : null;} set {f_user_cunit_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_user_cunit_id_list { get { return p_user_cunit_id_list; } set { p_user_cunit_id_list = value; } } /** ユーザ改造パーツID（可動部品）リスト */
	public string user_cunit_id_list { get { return p_user_cunit_id_list; } } /** ユーザ改造パーツID（可動部品）リスト */
	/** ユーザ改造パーツID（エンジン）リスト */
	private string p_user_engine_id_list { get {return f_user_engine_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_user_engine_id_list)) : null;} set {f_user_engine_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_user_engine_id_list { get { return p_user_engine_id_list; } set { p_user_engine_id_list = value; } } /** ユーザ改造パーツID（エンジン）リスト */
	public string user_engine_id_list { get { return p_user_engine_id_list; } } /** ユーザ改造パーツID（エンジン）リスト */
	/** ユーザ改造パーツID（その他）リスト */
	private string p_user_other_id_list { get {return f_user_other_id_list != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_user_other_id_list)) : null;} set {f_user_other_id_list = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_user_other_id_list { get { return p_user_other_id_list; } set { p_user_other_id_list = value; } } /** ユーザ改造パーツID（その他）リスト */
	public string user_other_id_list { get { return p_user_other_id_list; } } /** ユーザ改造パーツID（その他）リスト */
	/** ユーザ砲弾JSON */
	private string p_user_shell_json { get {return f_user_shell_json != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_user_shell_json)) : null;} set {f_user_shell_json = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_user_shell_json { get { return p_user_shell_json; } set { p_user_shell_json = value; } } /** ユーザ砲弾JSON */
	public string user_shell_json { get { return p_user_shell_json; } } /** ユーザ砲弾JSON */
	/** レンタル戦車ID */
	private string p_rental_tank_id { get {return f_rental_tank_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_rental_tank_id)) : null;} set {f_rental_tank_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_rental_tank_id { get { return p_rental_tank_id; } set { p_rental_tank_id = value; } } /** レンタル戦車ID */
	public string rental_tank_id { get { return p_rental_tank_id; } } /** レンタル戦車ID */
	/** 初期戦車ID */
	private string p_init_tank_id { get {return f_init_tank_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_init_tank_id)) : null;} set {f_init_tank_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_init_tank_id { get { return p_init_tank_id; } set { p_init_tank_id = value; } } /** 初期戦車ID */
	public string init_tank_id { get { return p_init_tank_id; } } /** 初期戦車ID */
	/** レンタル状態 */
	private int? p_rental_status { get {var o = f_rental_status; return o == null ? null : (int?)(-1280373433 ^ o);} set {f_rental_status = value == null ? null : (int?)(-1280373433 ^ value);} }
	/// <summary>
	/// Null stays null both ways, because the code checks for null before applying the XOR. Only a
	/// non-null value is masked.
	/// </summary>
	private int? m_rental_status { get { return p_rental_status; } set { p_rental_status = value; } } /** レンタル状態 */
	public int? rental_status { get { return p_rental_status; } } /** レンタル状態 */
	/** レンタル日時 */
	private string p_rental_date { get {return f_rental_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_rental_date)) : null;} set {f_rental_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_rental_date { get { return p_rental_date; } set { p_rental_date = value; } } /** レンタル日時 */
	public string rental_date { get { return p_rental_date; } } /** レンタル日時 */
	/// <summary>
	/// Computed on every access, with nothing cached. A null or empty rental_date gives
	/// DateTime.MinValue without calling the parser, so MinValue stands for no rental date. Any
	/// other text goes to NRequestTimeUtil.getDateTimeFromString after rental_date has decoded it
	/// from Base64.
	/// </summary>
	public System.DateTime rental_status_date { get { return string.IsNullOrEmpty(rental_date) ? System.DateTime.MinValue : NRequestTimeUtil.getDateTimeFromString(rental_date); } }
	
	/// <summary>
	/// Backing store for every property above; none holds the plain value. Longs and ints are XORed
	/// with a per-field constant, complemented, or both, and strings hold Base64 of their UTF-8
	/// bytes. The masks differ field by field, so copy neither a constant nor an initializer from
	/// one field to another.
	/// </summary>
	private long f_user_tank_id;
	private long f_user_id;
	private string f_name;
	private int f_lp;
	private string f_color;
	private string f_tank_decal_id;
	private string f_user_accessory_id_list;
	private string f_user_cunit_id_list;
	private string f_user_engine_id_list;
	private string f_user_other_id_list;
	private string f_user_shell_json;
	private string f_rental_tank_id;
	private string f_init_tank_id;
	/// <summary>
	/// A null here encodes a null rental_status, so no initializer is needed.
	/// </summary>
	private int? f_rental_status;
	private string f_rental_date;
	/// <summary>
	/// -2 is ~1, so state reads 1 until initialize runs.
	/// </summary>
	private int f_state = -2;
	/// <summary>
	/// Each initializer from here through f_user_wheel_id is the encoding of 0 under its own mask,
	/// so these ids read 0 before initialize. For example, 935361169 ^ -935361170 is -1 and ~(-1)
	/// is 0. Changing a mask constant without recomputing its initializer changes that default.
	/// </summary>
	private long f_user_chassis_id = -935361170L;
	private long f_user_chassis_weapon_id_1 = -1L;
	private long f_user_chassis_weapon_id_2 = -1L;
	private long f_user_chassis_weapon_id_3 = -1L;
	private long f_user_turret_id = -487038619L;
	private long f_user_turret_weapon_id_1 = -1L;
	/// <summary>
	/// This mask has no complement, so encoding 0 means storing the XOR constant itself.
	/// </summary>
	private long f_user_turret_weapon_id_2 = 1848796210L;
	/// <summary>
	/// 816304085 is ~(-816304086); the XOR gives -1 and the outer ~ turns that into 0.
	/// </summary>
	private long f_user_turret_weapon_id_3 = 816304085L;
	private long f_user_wheel_id = -805121668L;
	/// <summary>
	/// Walks the keys in the order of these blocks. Each block seeds value with the current decoded
	/// value, so whatever _parse leaves in it is written back through p_. The first key _parse
	/// rejects returns false at once: fields handled earlier keep their new values and the rest
	/// keep their old ones. A null dictionary returns false with nothing changed.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data ) {
		if( i_Data == null ) {
			return false;
		}
		// user_tank_idを変換
		{
			// On a fresh object, value enters _parse as -1, the decoded default of f_user_tank_id.
			long value = user_tank_id;
			if( !_parse( ref value, i_Data, "user_tank_id" ) ) {
				return false;
			}
			p_user_tank_id = value;
		}
		// user_idを変換
		{
			long value = user_id;
			if( !_parse( ref value, i_Data, "user_id" ) ) {
				return false;
			}
			p_user_id = value;
		}
		// nameを変換
		{
			string value = name;
			// String keys pass a trailing flag to _parse. It is true for name, color and
			// init_tank_id, and false for tank_decal_id, the id lists, user_shell_json,
			// rental_tank_id and rental_date. Keep each field's flag when moving or adding blocks.
			if( !_parse( ref value, i_Data, "name", true ) ) {
				return false;
			}
			p_name = value;
		}
		// lpを変換
		{
			int value = lp;
			if( !_parse( ref value, i_Data, "lp" ) ) {
				return false;
			}
			p_lp = value;
		}
		// stateを変換
		{
			// With no prior initialize, value enters _parse as 1, the decoded default of f_state.
			int value = state;
			if( !_parse( ref value, i_Data, "state" ) ) {
				return false;
			}
			p_state = value;
		}
		// colorを変換
		{
			string value = color;
			if( !_parse( ref value, i_Data, "color", true ) ) {
				return false;
			}
			p_color = value;
		}
		// tank_decal_idを変換
		{
			string value = tank_decal_id;
			// tank_decal_id passes false here, whereas NR_parts_user_tank_decal passes true for
			// the same key.
			if( !_parse( ref value, i_Data, "tank_decal_id", false ) ) {
				return false;
			}
			p_tank_decal_id = value;
		}
		// user_chassis_idを変換
		{
			// The chassis, turret, weapon and wheel ids all start at 0, so 0 is what _parse
			// receives for them on a fresh object.
			long value = user_chassis_id;
			if( !_parse( ref value, i_Data, "user_chassis_id" ) ) {
				return false;
			}
			p_user_chassis_id = value;
		}
		// user_chassis_weapon_id_1を変換
		{
			long value = user_chassis_weapon_id_1;
			if( !_parse( ref value, i_Data, "user_chassis_weapon_id_1" ) ) {
				return false;
			}
			p_user_chassis_weapon_id_1 = value;
		}
		// user_chassis_weapon_id_2を変換
		{
			long value = user_chassis_weapon_id_2;
			if( !_parse( ref value, i_Data, "user_chassis_weapon_id_2" ) ) {
				return false;
			}
			p_user_chassis_weapon_id_2 = value;
		}
		// user_chassis_weapon_id_3を変換
		{
			long value = user_chassis_weapon_id_3;
			if( !_parse( ref value, i_Data, "user_chassis_weapon_id_3" ) ) {
				return false;
			}
			p_user_chassis_weapon_id_3 = value;
		}
		// user_turret_idを変換
		{
			long value = user_turret_id;
			if( !_parse( ref value, i_Data, "user_turret_id" ) ) {
				return false;
			}
			p_user_turret_id = value;
		}
		// user_turret_weapon_id_1を変換
		{
			long value = user_turret_weapon_id_1;
			if( !_parse( ref value, i_Data, "user_turret_weapon_id_1" ) ) {
				return false;
			}
			p_user_turret_weapon_id_1 = value;
		}
		// user_turret_weapon_id_2を変換
		{
			// Goes through the XOR-only mask: storing 5 keeps 1848796210 ^ 5 in the field.
			long value = user_turret_weapon_id_2;
			if( !_parse( ref value, i_Data, "user_turret_weapon_id_2" ) ) {
				return false;
			}
			p_user_turret_weapon_id_2 = value;
		}
		// user_turret_weapon_id_3を変換
		{
			// Round trip example: storing 3 sets the field to -816304086 ^ ~3, that is -816304086
			// ^ -4. The getter then computes ~(-816304086 ^ that), which is ~(-4) = 3.
			long value = user_turret_weapon_id_3;
			if( !_parse( ref value, i_Data, "user_turret_weapon_id_3" ) ) {
				return false;
			}
			p_user_turret_weapon_id_3 = value;
		}
		// user_wheel_idを変換
		{
			long value = user_wheel_id;
			if( !_parse( ref value, i_Data, "user_wheel_id" ) ) {
				return false;
			}
			p_user_wheel_id = value;
		}
		// user_accessory_id_listを変換
		{
			// The list fields stay single strings. Nothing here splits them into ids, and the
			// Base64 setter encodes the whole text.
			string value = user_accessory_id_list;
			if( !_parse( ref value, i_Data, "user_accessory_id_list", false ) ) {
				return false;
			}
			p_user_accessory_id_list = value;
		}
		// user_cunit_id_listを変換
		{
			string value = user_cunit_id_list;
			if( !_parse( ref value, i_Data, "user_cunit_id_list", false ) ) {
				return false;
			}
			p_user_cunit_id_list = value;
		}
		// user_engine_id_listを変換
		{
			string value = user_engine_id_list;
			if( !_parse( ref value, i_Data, "user_engine_id_list", false ) ) {
				return false;
			}
			p_user_engine_id_list = value;
		}
		// user_other_id_listを変換
		{
			string value = user_other_id_list;
			if( !_parse( ref value, i_Data, "user_other_id_list", false ) ) {
				return false;
			}
			p_user_other_id_list = value;
		}
		// user_shell_jsonを変換
		{
			// user_shell_json is kept as raw text; this class does not parse it as JSON.
			string value = user_shell_json;
			if( !_parse( ref value, i_Data, "user_shell_json", false ) ) {
				return false;
			}
			p_user_shell_json = value;
		}
		// rental_tank_idを変換
		{
			string value = rental_tank_id;
			if( !_parse( ref value, i_Data, "rental_tank_id", false ) ) {
				return false;
			}
			p_rental_tank_id = value;
		}
		// init_tank_idを変換
		{
			string value = init_tank_id;
			if( !_parse( ref value, i_Data, "init_tank_id", true ) ) {
				return false;
			}
			p_init_tank_id = value;
		}
		// rental_statusを変換
		{
			// Uses the int? overload of _parse. A null result is stored as null because
			// p_rental_status masks only non-null values.
			int? value = rental_status;
			if( !_parse( ref value, i_Data, "rental_status" ) ) {
				return false;
			}
			p_rental_status = value;
		}
		// rental_dateを変換
		{
			// Stored as text; conversion to DateTime happens later, in rental_status_date, each
			// time that property is read.
			string value = rental_date;
			if( !_parse( ref value, i_Data, "rental_date", false ) ) {
				return false;
			}
			p_rental_date = value;
		}
		return true;
	}

	/// <summary>
	/// Writes every public value in declaration order, comma-separated and ending with ';', with
	/// null strings as empty slots. A null rental_status also yields an empty slot, since
	/// StringBuilder.Append of a null object appends nothing.
	/// </summary>
	public string getCombinationData() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		// Example tail: rental_tank_id "r", with init_tank_id, rental_status and rental_date all
		// null, ends the line as "...,r,,,;".
		return sb.Append (user_tank_id).Append (",").Append (user_id).Append (",").Append (name == null ? "" : name).Append (",").Append (lp).Append (",").Append (state).Append (",").Append (color == null ? "" : color).Append (",").Append (tank_decal_id == null ? "" : tank_decal_id).Append (",").Append (user_chassis_id).Append (",").Append (user_chassis_weapon_id_1).Append (",").Append (user_chassis_weapon_id_2).Append (",").Append (user_chassis_weapon_id_3).Append (",").Append (user_turret_id).Append (",").Append (user_turret_weapon_id_1).Append (",").Append (user_turret_weapon_id_2).Append (",").Append (user_turret_weapon_id_3).Append (",").Append (user_wheel_id).Append (",").Append (user_accessory_id_list == null ? "" : user_accessory_id_list).Append (",").Append (user_cunit_id_list == null ? "" : user_cunit_id_list).Append (",").Append (user_engine_id_list == null ? "" : user_engine_id_list).Append (",").Append (user_other_id_list == null ? "" : user_other_id_list).Append (",").Append (user_shell_json == null ? "" : user_shell_json).Append (",").Append (rental_tank_id == null ? "" : rental_tank_id).Append (",").Append (init_tank_id == null ? "" : init_tank_id).Append (",").Append (rental_status).Append (",").Append (rental_date == null ? "" : rental_date).Append (";").ToString ();
	}
}
