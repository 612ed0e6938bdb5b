/*
 * Holds one row of wanted-target master data and keeps every value in its private field only in
 * encoded form: strings as Base64 of their UTF-8 bytes, integers XORed with a fixed constant,
 * bit-inverted, or both. Each value has a private property that decodes on get and encodes on set,
 * plus a public get-only property that returns the decoded value. initialize is the only method
 * that writes the fields: for each key of the supplied dictionary it starts from the current
 * decoded value, lets the base class's _parse update it, and stores the result back through the
 * encoding setter. getCombinationData reads the same decoded values in the same key order and
 * joins them into one comma-separated record ending in a semicolon.
 */
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// 指名手配モデルパラメータ用補足
/// </summary>
[System.Serializable]
public class NR_parts_mst_wanted : NR_Base_parts
{

	/// <summary> 軽い難読化の定義 </summary>
	private string enc_wanted_id;

	/// <summary>  指名手配ID </summary>
	private string m_wanted_id {
		// Null maps to null in both directions, so a field with no initializer reads as null
		// instead of being handed to Convert.FromBase64String, which would throw on null.
		get {
			// Decoding reverses the setter step for step: string to UTF-8 bytes to Base64 text,
			// then back. For example, "W01" is stored as "VzAx" and read back as "W01".
			return enc_wanted_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_wanted_id)) : null;
		}
		// Every write through this setter produces Base64 made from UTF-8, which the getter above
		// can always decode back to the same string.
		set { enc_wanted_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	/// <summary>
	/// Public access is read-only. The private setter is used only inside initialize, so a value
	/// changes only when the object is reloaded from a dictionary.
	/// </summary>
	public string wanted_id { get { return this.m_wanted_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_wanted_name;

	/// <summary>  指名手配名 </summary>
	private string m_wanted_name {
		get {
			// Same Base64 round trip as wanted_id. There is no initializer, so the name reads as
			// null until initialize stores one.
			return enc_wanted_name != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_wanted_name)) : null;
		}
		set { enc_wanted_name = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	/// <summary>
	/// A null name stays null here. It is not turned into an empty string.
	/// </summary>
	public string wanted_name { get { return this.m_wanted_name; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_type;

	/// <summary>  指名手配タイプ </summary>
	private int m_type {
		get {
			// XOR with the same constant on get and set undoes itself. A type of 2 is stored as 2
			// ^ 148454819, and the getter XORs again to give 2. The uint casts only reinterpret
			// the bits, so negative values round-trip as well.
			return (int) ((uint)enc_type ^ 148454819);
		}
		// The setter must use exactly the same constant as the getter. Changing one without the
		// other would make every stored type read back as a different number.
		set { enc_type = (int) (( uint) value ^ 148454819);
		}
	}
	public int type { get { return this.m_type; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_week = 536210370;

	/// <summary>  指名手配何週目 </summary>
	private int m_week {
		get {
			// The field initializer equals the XOR key, so before initialize runs, week decodes to
			// 536210370 ^ 536210370 = 0.
			return (int) ((uint)enc_week ^ 536210370);
		}
		// Same self-inverse XOR as type. Any int, including a negative one, reads back unchanged.
		set { enc_week = (int) (( uint) value ^ 536210370);
		}
	}
	public int week { get { return this.m_week; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_start_date = Convert.ToBase64String(Encoding.UTF8.GetBytes("1000-1-1"));

	/// <summary>  開始日 </summary>
	private string m_start_date {
		get {
			// The initializer stores the Base64 form of a default date string, so start_date reads
			// as that text, not null, until initialize overwrites it.
			return enc_start_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_start_date)) : null;
		}
		set { enc_start_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string start_date { get { return this.m_start_date; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_end_date = Convert.ToBase64String(Encoding.UTF8.GetBytes("9999-12-31"));

	/// <summary>  終了日 </summary>
	private string m_end_date {
		get {
			// Like start_date, end_date starts from an encoded default string instead of null.
			return enc_end_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_end_date)) : null;
		}
		set { enc_end_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string end_date { get { return this.m_end_date; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_enemy_id;

	/// <summary>  敵コード（※必須） </summary>
	private string m_enemy_id {
		get {
			// enemy_id has no initializer, so it reads null until loaded. initialize passes true
			// as the extra flag for this key.
			return enc_enemy_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_enemy_id)) : null;
		}
		set { enc_enemy_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string enemy_id { get { return this.m_enemy_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_gold;

	/// <summary>  獲得ゴールド </summary>
	private int m_gold {
		get {
			// Bitwise NOT is its own inverse. A gold of 500 is stored as ~500 = -501 and read back
			// as ~(-501) = 500.
			return (int) ~enc_gold;
		}
		set { enc_gold = (int) ~ value;
		}
	}
	public int gold { get { return this.m_gold; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_repop_hour = -1;

	/// <summary>  再出現時間 </summary>
	private int m_repop_hour {
		get {
			// enc_repop_hour starts at -1, and ~(-1) = 0, so repop_hour reads 0 before initialize.
			return (int) ~enc_repop_hour;
		}
		set { enc_repop_hour = (int) ~ value;
		}
	}
	public int repop_hour { get { return this.m_repop_hour; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_is_lock = -1160070324;

	/// <summary>  ロック状態 </summary>
	private int m_is_lock {
		get {
			// NOT and XOR are combined. The setter stores 1160070323 ^ ~value, and the getter
			// applies the same operations, so both cancel. The initializer -1160070324 equals
			// ~1160070323, so the default reads 1160070323 ^ 1160070323 = 0.
			return (int) ((uint)1160070323 ^ ~enc_is_lock);
		}
		// Because the NOT applies to value before the XOR, a maintainer editing this must keep the
		// getter applying NOT to the field in the same position, or values will not round-trip.
		set { enc_is_lock = (int) (( uint) 1160070323 ^ ~ value);
		}
	}
	public int is_lock { get { return this.m_is_lock; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_unlock_hr = 1477443372;

	/// <summary>  ロック解除時間 </summary>
	private int m_unlock_hr {
		get {
			// This is the plain XOR pattern. The initializer equals the key, so unlock_hr defaults
			// to 0.
			return (int) ((uint)enc_unlock_hr ^ 1477443372);
		}
		set { enc_unlock_hr = (int) (( uint) value ^ 1477443372);
		}
	}
	public int unlock_hr { get { return this.m_unlock_hr; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_unlock_quest_id;

	/// <summary>  ロック解除に必要なクエストID </summary>
	private string m_unlock_quest_id {
		get {
			// This field starts null. initialize passes false as the extra flag for this key,
			// unlike wanted_id and enemy_id.
			return enc_unlock_quest_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_unlock_quest_id)) : null;
		}
		set { enc_unlock_quest_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string unlock_quest_id { get { return this.m_unlock_quest_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_unlock_wanted_id;

	/// <summary>  ロック解除に必要な指名手配ID </summary>
	private string m_unlock_wanted_id {
		get {
			return enc_unlock_wanted_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_unlock_wanted_id)) : null;
		}
		set { enc_unlock_wanted_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string unlock_wanted_id { get { return this.m_unlock_wanted_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_unlock_talk_id;

	/// <summary>  ロック解除に必要なトークID </summary>
	private string m_unlock_talk_id {
		get {
			// The three unlock IDs (quest, wanted, talk) all share this null default and the false
			// flag in initialize.
			return enc_unlock_talk_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_unlock_talk_id)) : null;
		}
		set { enc_unlock_talk_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string unlock_talk_id { get { return this.m_unlock_talk_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_regist_date = Convert.ToBase64String(Encoding.UTF8.GetBytes("1000-1-1"));

	/// <summary>  登録日時 </summary>
	private string m_regist_date {
		get {
			// regist_date, like start_date and end_date, begins as an encoded default string
			// rather than null.
			return enc_regist_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_regist_date)) : null;
		}
		set { enc_regist_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string regist_date { get { return this.m_regist_date; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_encount_id;

	/// <summary>  エンカウントID </summary>
	private string m_encount_id {
		get {
			// encount_id starts null and is parsed with the false flag.
			return enc_encount_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_encount_id)) : null;
		}
		set { enc_encount_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string encount_id { get { return this.m_encount_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_encount_rate = -101;

	/// <summary>  エンカウント率 </summary>
	private int m_encount_rate {
		get {
			// enc_encount_rate starts at -101, so encount_rate reads ~(-101) = 100 until
			// initialize stores the parsed value.
			return (int) ~enc_encount_rate;
		}
		set { enc_encount_rate = (int) ~ value;
		}
	}
	public int encount_rate { get { return this.m_encount_rate; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_area_id_list;

	/// <summary>  発生エリアIDリスト </summary>
	private string m_area_id_list {
		get {
			// The list is stored and returned as one string. This class does not split it into
			// separate IDs.
			return enc_area_id_list != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_area_id_list)) : null;
		}
		set { enc_area_id_list = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string area_id_list { get { return this.m_area_id_list; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_dungeon_id_1;

	/// <summary>  発生ダンジョンID 1 </summary>
	private string m_dungeon_id_1 {
		get {
			// dungeon_id_1 through dungeon_id_5 each pair with the min_rank_N and max_rank_N that
			// follow them. All five IDs start null.
			return enc_dungeon_id_1 != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_dungeon_id_1)) : null;
		}
		set { enc_dungeon_id_1 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string dungeon_id_1 { get { return this.m_dungeon_id_1; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_min_rank_1 = -1036352022;

	/// <summary>  最小発生ランク 1 </summary>
	private int m_min_rank_1 {
		get {
			// XOR with a negative int key needs no uint cast because both operands are int. The
			// initializer equals the key, so min_rank_1 defaults to 0.
			return (int) (-1036352022 ^ enc_min_rank_1);
		}
		set { enc_min_rank_1 = (int) (-1036352022 ^ value);
		}
	}
	public int min_rank_1 { get { return this.m_min_rank_1; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_max_rank_1 = 433166109;

	/// <summary>  最大発生ランク 1 </summary>
	private int m_max_rank_1 {
		get {
			// max_rank_1 uses the uint XOR pattern. Its initializer equals the key, so it defaults
			// to 0.
			return (int) ((uint)enc_max_rank_1 ^ 433166109);
		}
		set { enc_max_rank_1 = (int) (( uint) value ^ 433166109);
		}
	}
	public int max_rank_1 { get { return this.m_max_rank_1; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_dungeon_id_2;

	/// <summary>  発生ダンジョンID 2 </summary>
	private string m_dungeon_id_2 {
		get {
			return enc_dungeon_id_2 != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_dungeon_id_2)) : null;
		}
		set { enc_dungeon_id_2 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string dungeon_id_2 { get { return this.m_dungeon_id_2; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_min_rank_2 = -1;

	/// <summary>  最小発生ランク 2 </summary>
	private int m_min_rank_2 {
		get {
			// A -1 initializer combined with NOT yields a default of 0. The same holds for
			// max_rank_2, max_rank_3, min_rank_4, max_rank_4, min_rank_5 and max_rank.
			return (int) ~ enc_min_rank_2;
		}
		set { enc_min_rank_2 = (int) ~ value;
		}
	}
	public int min_rank_2 { get { return this.m_min_rank_2; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_max_rank_2 = -1;

	/// <summary>  最大発生ランク 2 </summary>
	private int m_max_rank_2 {
		get {
			return (int) ~enc_max_rank_2;
		}
		set { enc_max_rank_2 = (int) ~ value;
		}
	}
	public int max_rank_2 { get { return this.m_max_rank_2; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_dungeon_id_3;

	/// <summary>  発生ダンジョンID 3 </summary>
	private string m_dungeon_id_3 {
		get {
			return enc_dungeon_id_3 != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_dungeon_id_3)) : null;
		}
		set { enc_dungeon_id_3 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string dungeon_id_3 { get { return this.m_dungeon_id_3; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_min_rank_3 = -1031656616;

	/// <summary>  最小発生ランク 3 </summary>
	private int m_min_rank_3 {
		get {
			// This is the same negative-key XOR as min_rank_1. The initializer equals the key, so
			// the default is 0.
			return (int) (-1031656616 ^ enc_min_rank_3);
		}
		set { enc_min_rank_3 = (int) (-1031656616 ^ value);
		}
	}
	public int min_rank_3 { get { return this.m_min_rank_3; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_max_rank_3 = -1;

	/// <summary>  最大発生ランク 3 </summary>
	private int m_max_rank_3 {
		get {
			return (int) ~enc_max_rank_3;
		}
		set { enc_max_rank_3 = (int) ~ value;
		}
	}
	public int max_rank_3 { get { return this.m_max_rank_3; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_dungeon_id_4;

	/// <summary>  発生ダンジョンID 4 </summary>
	private string m_dungeon_id_4 {
		get {
			return enc_dungeon_id_4 != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_dungeon_id_4)) : null;
		}
		set { enc_dungeon_id_4 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string dungeon_id_4 { get { return this.m_dungeon_id_4; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_min_rank_4 = -1;

	/// <summary>  最小発生ランク 4 </summary>
	private int m_min_rank_4 {
		get {
			return (int) ~enc_min_rank_4;
		}
		set { enc_min_rank_4 = (int) ~ value;
		}
	}
	public int min_rank_4 { get { return this.m_min_rank_4; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_max_rank_4 = -1;

	/// <summary>  最大発生ランク 4 </summary>
	private int m_max_rank_4 {
		get {
			return (int) ~enc_max_rank_4;
		}
		set { enc_max_rank_4 = (int) ~ value;
		}
	}
	public int max_rank_4 { get { return this.m_max_rank_4; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_dungeon_id_5;

	/// <summary>  発生ダンジョンID 5 </summary>
	private string m_dungeon_id_5 {
		get {
			return enc_dungeon_id_5 != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_dungeon_id_5)) : null;
		}
		set { enc_dungeon_id_5 = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string dungeon_id_5 { get { return this.m_dungeon_id_5; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_min_rank_5 = -1;

	/// <summary>  最小発生ランク 5 </summary>
	private int m_min_rank_5 {
		get {
			return (int) ~enc_min_rank_5;
		}
		set { enc_min_rank_5 = (int) ~ value;
		}
	}
	public int min_rank_5 { get { return this.m_min_rank_5; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_max_rank_5 = 1148254924;

	/// <summary>  最大発生ランク 5 </summary>
	private int m_max_rank_5 {
		get {
			// max_rank_5 is XORed with its own key, and its initializer equals that key, so it
			// reads 0 before loading.
			return (int) ((uint)enc_max_rank_5 ^ 1148254924);
		}
		set { enc_max_rank_5 = (int) (( uint) value ^ 1148254924);
		}
	}
	public int max_rank_5 { get { return this.m_max_rank_5; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_map_id = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Empty));

	/// <summary>  発生マップID </summary>
	private string m_map_id {
		get {
			// enc_map_id is initialized from an empty string, so map_id reads as non-null before
			// loading, unlike the numbered dungeon IDs.
			return enc_map_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_map_id)) : null;
		}
		set { enc_map_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string map_id { get { return this.m_map_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private string enc_dungeon_id = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Empty));

	/// <summary>  発生ダンジョンID </summary>
	private string m_dungeon_id {
		get {
			// dungeon_id shares map_id's non-null empty default. initialize parses it with the
			// true flag.
			return enc_dungeon_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String (this.enc_dungeon_id)) : null;
		}
		set { enc_dungeon_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	public string dungeon_id { get { return this.m_dungeon_id; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_min_rank = 211425460;

	/// <summary>  最小発生ランク </summary>
	private int m_min_rank {
		get {
			// The setter stores -211425461 ^ ~value, and the getter XORs with the same key and
			// then applies NOT, undoing both steps. The initializer 211425460 is ~(-211425461), so
			// the default reads ~(-211425461 ^ 211425460) = ~(-1) = 0.
			return (int) ~ (-211425461 ^ enc_min_rank);
		}
		// Example: a min_rank of 5 is stored as -211425461 ^ ~5 = -211425461 ^ -6. The getter XORs
		// that with -211425461 to get -6, and ~(-6) = 5.
		set { enc_min_rank = (int) (-211425461 ^ ~ value);
		}
	}
	public int min_rank { get { return this.m_min_rank; } }
	/// <summary> 軽い難読化の定義 </summary>
	private int enc_max_rank = -1;

	/// <summary>  最大発生ランク </summary>
	private int m_max_rank {
		get {
			// max_rank defaults to 0 through the -1 initializer and NOT.
			return (int) ~enc_max_rank;
		}
		set { enc_max_rank = (int) ~ value;
		}
	}
	public int max_rank { get { return this.m_max_rank; } }

	/// <summary>
	/// Loads every value from i_Data in a fixed order of 37 keys and returns true only if each key
	/// parses. It returns false at the first failure. Fields handled before that key keep their new
	/// values and later ones keep their old values, so a false result can leave the object partly
	/// updated.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data) 
	{
		
		// A null dictionary fails before any field is touched.
		if (i_Data == null) return false;

		// Each field follows the same three steps: decode the current value into a local, let
		// _parse change it by ref, then encode it back. A property cannot be passed as a ref
		// argument in C#, which is why the local is needed.
		var cur_wanted_id = m_wanted_id;
		// The trailing true is passed unchanged to _parse for this string key. String keys pass an
		// explicit true or false, while integer keys omit it.
		if(!_parse(ref cur_wanted_id, i_Data, "wanted_id", true)) return false;
		// The value is written back only after _parse succeeds, so a failing key leaves this field
		// at its previous value.
		m_wanted_id = cur_wanted_id;

		var cur_wanted_name = m_wanted_name;
		if(!_parse(ref cur_wanted_name, i_Data, "wanted_name", true)) return false;
		m_wanted_name = cur_wanted_name;

		var cur_type = m_type;
		// Integer keys use the _parse overload that takes a ref int and no flag.
		if(!_parse(ref cur_type, i_Data, "type")) return false;
		m_type = cur_type;

		var cur_week = m_week;
		if(!_parse(ref cur_week, i_Data, "week")) return false;
		m_week = cur_week;

		var cur_start_date = m_start_date;
		if(!_parse(ref cur_start_date, i_Data, "start_date", true)) return false;
		m_start_date = cur_start_date;

		var cur_end_date = m_end_date;
		if(!_parse(ref cur_end_date, i_Data, "end_date", true)) return false;
		m_end_date = cur_end_date;

		var cur_enemy_id = m_enemy_id;
		if(!_parse(ref cur_enemy_id, i_Data, "enemy_id", true)) return false;
		m_enemy_id = cur_enemy_id;

		var cur_gold = m_gold;
		// gold goes through the NOT-encoded setter on write-back. The local holds the plain
		// number.
		if(!_parse(ref cur_gold, i_Data, "gold")) return false;
		m_gold = cur_gold;

		var cur_repop_hour = m_repop_hour;
		if(!_parse(ref cur_repop_hour, i_Data, "repop_hour")) return false;
		m_repop_hour = cur_repop_hour;

		var cur_is_lock = m_is_lock;
		// is_lock goes through the combined NOT and XOR setter.
		if(!_parse(ref cur_is_lock, i_Data, "is_lock")) return false;
		m_is_lock = cur_is_lock;

		var cur_unlock_hr = m_unlock_hr;
		if(!_parse(ref cur_unlock_hr, i_Data, "unlock_hr")) return false;
		m_unlock_hr = cur_unlock_hr;

		var cur_unlock_quest_id = m_unlock_quest_id;
		// The unlock IDs pass false, where the ID keys above pass true.
		if(!_parse(ref cur_unlock_quest_id, i_Data, "unlock_quest_id", false)) return false;
		m_unlock_quest_id = cur_unlock_quest_id;

		var cur_unlock_wanted_id = m_unlock_wanted_id;
		if(!_parse(ref cur_unlock_wanted_id, i_Data, "unlock_wanted_id", false)) return false;
		m_unlock_wanted_id = cur_unlock_wanted_id;

		var cur_unlock_talk_id = m_unlock_talk_id;
		if(!_parse(ref cur_unlock_talk_id, i_Data, "unlock_talk_id", false)) return false;
		m_unlock_talk_id = cur_unlock_talk_id;

		var cur_regist_date = m_regist_date;
		if(!_parse(ref cur_regist_date, i_Data, "regist_date", true)) return false;
		m_regist_date = cur_regist_date;

		var cur_encount_id = m_encount_id;
		if(!_parse(ref cur_encount_id, i_Data, "encount_id", false)) return false;
		m_encount_id = cur_encount_id;

		var cur_encount_rate = m_encount_rate;
		// If this key parses, the parsed value replaces the default of 100.
		if(!_parse(ref cur_encount_rate, i_Data, "encount_rate")) return false;
		m_encount_rate = cur_encount_rate;

		var cur_area_id_list = m_area_id_list;
		if(!_parse(ref cur_area_id_list, i_Data, "area_id_list", false)) return false;
		m_area_id_list = cur_area_id_list;

		var cur_dungeon_id_1 = m_dungeon_id_1;
		// The numbered dungeon IDs pass false, unlike map_id and dungeon_id further down.
		if(!_parse(ref cur_dungeon_id_1, i_Data, "dungeon_id_1", false)) return false;
		m_dungeon_id_1 = cur_dungeon_id_1;

		var cur_min_rank_1 = m_min_rank_1;
		if(!_parse(ref cur_min_rank_1, i_Data, "min_rank_1")) return false;
		m_min_rank_1 = cur_min_rank_1;

		var cur_max_rank_1 = m_max_rank_1;
		if(!_parse(ref cur_max_rank_1, i_Data, "max_rank_1")) return false;
		m_max_rank_1 = cur_max_rank_1;

		var cur_dungeon_id_2 = m_dungeon_id_2;
		if(!_parse(ref cur_dungeon_id_2, i_Data, "dungeon_id_2", false)) return false;
		m_dungeon_id_2 = cur_dungeon_id_2;

		var cur_min_rank_2 = m_min_rank_2;
		if(!_parse(ref cur_min_rank_2, i_Data, "min_rank_2")) return false;
		m_min_rank_2 = cur_min_rank_2;

		var cur_max_rank_2 = m_max_rank_2;
		if(!_parse(ref cur_max_rank_2, i_Data, "max_rank_2")) return false;
		m_max_rank_2 = cur_max_rank_2;

		var cur_dungeon_id_3 = m_dungeon_id_3;
		if(!_parse(ref cur_dungeon_id_3, i_Data, "dungeon_id_3", false)) return false;
		m_dungeon_id_3 = cur_dungeon_id_3;

		var cur_min_rank_3 = m_min_rank_3;
		if(!_parse(ref cur_min_rank_3, i_Data, "min_rank_3")) return false;
		m_min_rank_3 = cur_min_rank_3;

		var cur_max_rank_3 = m_max_rank_3;
		if(!_parse(ref cur_max_rank_3, i_Data, "max_rank_3")) return false;
		m_max_rank_3 = cur_max_rank_3;

		var cur_dungeon_id_4 = m_dungeon_id_4;
		if(!_parse(ref cur_dungeon_id_4, i_Data, "dungeon_id_4", false)) return false;
		m_dungeon_id_4 = cur_dungeon_id_4;

		var cur_min_rank_4 = m_min_rank_4;
		if(!_parse(ref cur_min_rank_4, i_Data, "min_rank_4")) return false;
		m_min_rank_4 = cur_min_rank_4;

		var cur_max_rank_4 = m_max_rank_4;
		if(!_parse(ref cur_max_rank_4, i_Data, "max_rank_4")) return false;
		m_max_rank_4 = cur_max_rank_4;

		var cur_dungeon_id_5 = m_dungeon_id_5;
		if(!_parse(ref cur_dungeon_id_5, i_Data, "dungeon_id_5", false)) return false;
		m_dungeon_id_5 = cur_dungeon_id_5;

		var cur_min_rank_5 = m_min_rank_5;
		if(!_parse(ref cur_min_rank_5, i_Data, "min_rank_5")) return false;
		m_min_rank_5 = cur_min_rank_5;

		var cur_max_rank_5 = m_max_rank_5;
		if(!_parse(ref cur_max_rank_5, i_Data, "max_rank_5")) return false;
		m_max_rank_5 = cur_max_rank_5;

		var cur_map_id = m_map_id;
		// map_id and dungeon_id pass true, unlike dungeon_id_1 to dungeon_id_5.
		if(!_parse(ref cur_map_id, i_Data, "map_id", true)) return false;
		m_map_id = cur_map_id;

		var cur_dungeon_id = m_dungeon_id;
		if(!_parse(ref cur_dungeon_id, i_Data, "dungeon_id", true)) return false;
		m_dungeon_id = cur_dungeon_id;

		var cur_min_rank = m_min_rank;
		// min_rank goes back through the nested NOT and XOR setter.
		if(!_parse(ref cur_min_rank, i_Data, "min_rank")) return false;
		m_min_rank = cur_min_rank;

		var cur_max_rank = m_max_rank;
		if(!_parse(ref cur_max_rank, i_Data, "max_rank")) return false;
		m_max_rank = cur_max_rank;

		// This point is reached only when all 37 keys have parsed.
		return true;
	}

	/// <summary>	
	/// 各値をカンマ区切りで連結した文字列を返す	
	/// </summary>	
	public string getCombinationData() 
	{
		// Builds one record from the decoded values, not the encoded fields, in the same 37-key
		// order that initialize reads. Null strings append nothing, so an unset ID leaves an empty
		// slot between two commas.
		var b = new System.Text.StringBuilder ();
		// Integers append as decimal text, and values are joined as they are, with ";" after the
		// last one instead of a comma. For example, a row whose first values are "W01", "Boss" and
		// 2 begins "W01,Boss,2," and ends with its max_rank followed by ";".
		return b.Append(m_wanted_id).Append(",").Append(m_wanted_name).Append(",").Append(m_type).Append(",").Append(m_week).Append(",").Append(m_start_date).Append(",").Append(m_end_date).Append(",").Append(m_enemy_id).Append(",").Append(m_gold).Append(",").Append(m_repop_hour).Append(",").Append(m_is_lock).Append(",").Append(m_unlock_hr).Append(",").Append(m_unlock_quest_id).Append(",").Append(m_unlock_wanted_id).Append(",").Append(m_unlock_talk_id).Append(",").Append(m_regist_date).Append(",").Append(m_encount_id).Append(",").Append(m_encount_rate).Append(",").Append(m_area_id_list).Append(",").Append(m_dungeon_id_1).Append(",").Append(m_min_rank_1).Append(",").Append(m_max_rank_1).Append(",").Append(m_dungeon_id_2).Append(",").Append(m_min_rank_2).Append(",").Append(m_max_rank_2).Append(",").Append(m_dungeon_id_3).Append(",").Append(m_min_rank_3).Append(",").Append(m_max_rank_3).Append(",").Append(m_dungeon_id_4).Append(",").Append(m_min_rank_4).Append(",").Append(m_max_rank_4).Append(",").Append(m_dungeon_id_5).Append(",").Append(m_min_rank_5).Append(",").Append(m_max_rank_5).Append(",").Append(m_map_id).Append(",").Append(m_dungeon_id).Append(",").Append(m_min_rank).Append(",").Append(m_max_rank).Append(";").ToString();
	}
}
