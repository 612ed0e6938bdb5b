/*
 * Holds one battle menu master record: an id, a name, a price, three display messages and a set of
 * range strings for hit, offense, avoidance, defense, speed, eight attributes and nine abnormal
 * states. initialize fills every value from a key/value dictionary through the base class's _parse
 * helper, in declaration order, and stops at the first failure. Each value is kept only in an
 * encoded backing field: strings as Base64 of their UTF-8 bytes, the price as an
 * XOR-and-complement mask. Private m_ properties decode and re-encode on every read and write, and
 * public getters expose the plain values read-only. getCombinationData joins all 28 values into
 * one comma-separated line.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Only the encoded backing fields hold data, so any field-based serialization of this type stores
/// the encoded forms, not the plain values.
/// </summary>
[System.Serializable]
public class NR_parts_mst_bar_menu : NR_Base_parts
{
	#region Constructor.
	
	/// <summary>
	/// Every encoded field starts null and the price mask starts at 0, so until initialize runs the
	/// strings read as null and price reads as the complement of the mask constant, not 0.
	/// </summary>
	public NR_parts_mst_bar_menu()
	{
	}
	
	#endregion // Constructor.
	
	#region Property.
	
	/// <summary>
	/// バトルメニューマスタ.
	/// </summary>
	private string m_bar_menu_id_encoded;
	/// <summary>
	/// Decodes the stored Base64 text back through UTF-8 on each read and encodes on each write, so
	/// every access allocates new arrays and strings; null passes through both ways unchanged.
	/// </summary>
	private string bar_menu_id_plain
	{
		get
		{
			// The backing field is written only by the setter below, which always produces valid
			// Base64, so FromBase64String gets well-formed input here.
			return m_bar_menu_id_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_bar_menu_id_encoded)) : null;
		}
		set
		{
			// An empty string encodes to an empty Base64 string, which is not null, so it reads
			// back as empty rather than null.
			m_bar_menu_id_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	/// <summary>
	/// Reads and writes here go through the encoding property, so code in this class can treat
	/// m_bar_menu_id as a plain string while only the encoded form is stored.
	/// </summary>
	private string m_bar_menu_id { get { return bar_menu_id_plain; } set { bar_menu_id_plain = value; } }
	/// <summary>
	/// Read-only from outside; the value can change only through initialize.
	/// </summary>
	public string bar_menu_id { get { return this.m_bar_menu_id; } }
	/// <summary>
	/// 名称.
	/// </summary>
	private string m_name_encoded;
	/// <summary>
	/// Same Base64 round trip as the id: null stays null, any other string is stored as Base64 of
	/// its UTF-8 bytes.
	/// </summary>
	private string name_plain
	{
		get
		{
			return m_name_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_name_encoded)) : null;
		}
		set
		{
			m_name_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_name { get { return name_plain; } set { name_plain = value; } }
	/// <summary>
	/// Exposes the decoded name; callers cannot set it directly.
	/// </summary>
	public string name { get { return this.m_name; } }
	/// <summary>
	/// 価格.
	/// </summary>
	private int m_price_masked;
	/// <summary>
	/// Stores the price as K ^ ~value with K the literal constant, and reads it back as ~(K ^
	/// stored); since XOR with K cancels itself and the two complements cancel, the value returns
	/// unchanged, e.g. writing 0 stores K ^ -1 = ~K, and reading gives ~(K ^ ~K) = ~(-1) = 0.
	/// </summary>
	private int price_plain
	{
		get
		{
			// Both operations are bitwise, so every int, including negatives and
			// int.MinValue/MaxValue, round-trips without overflow.
			return ~(420738352 ^ m_price_masked);
		}
		set
		{
			// The same constant must appear here and in the getter; changing one without the other
			// makes every stored price read back as a different number.
			m_price_masked = 420738352 ^ ~value;
		}
	}
	/// <summary>
	/// Reads and writes pass through the mask, so arithmetic in this class should use m_price,
	/// never the masked field.
	/// </summary>
	private int m_price { get { return price_plain; } set { price_plain = value; } }
	public int price { get { return this.m_price; } }
	/// <summary>
	/// 表示メッセージ1.
	/// </summary>
	private string m_message_1_encoded;
	private string message_1_plain
	{
		get
		{
			return m_message_1_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_message_1_encoded)) : null;
		}
		set
		{
			m_message_1_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_message_1 { get { return message_1_plain; } set { message_1_plain = value; } }
	/// <summary>
	/// Like the other messages, this is null until initialize assigns it; whatever _parse leaves
	/// for an absent key is what gets stored.
	/// </summary>
	public string message_1 { get { return this.m_message_1; } }
	/// <summary>
	/// 表示メッセージ2.
	/// </summary>
	private string m_message_2_encoded;
	private string message_2_plain
	{
		get
		{
			return m_message_2_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_message_2_encoded)) : null;
		}
		set
		{
			m_message_2_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_message_2 { get { return message_2_plain; } set { message_2_plain = value; } }
	public string message_2 { get { return this.m_message_2; } }
	/// <summary>
	/// 表示メッセージ3.
	/// </summary>
	private string m_message_3_encoded;
	private string message_3_plain
	{
		get
		{
			return m_message_3_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_message_3_encoded)) : null;
		}
		set
		{
			m_message_3_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_message_3 { get { return message_3_plain; } set { message_3_plain = value; } }
	public string message_3 { get { return this.m_message_3; } }
	/// <summary>
	/// ヒット時範囲.
	/// </summary>
	private string m_hit_range_encoded;
	private string hit_range_plain
	{
		get
		{
			return m_hit_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_hit_range_encoded)) : null;
		}
		set
		{
			m_hit_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_hit_range { get { return hit_range_plain; } set { hit_range_plain = value; } }
	/// <summary>
	/// The hit range and the other range fields below are kept as raw strings; nothing in this
	/// class parses their contents.
	/// </summary>
	public string hit_range { get { return this.m_hit_range; } }
	/// <summary>
	/// 攻撃側効果範囲.
	/// </summary>
	private string m_offense_range_encoded;
	private string offense_range_plain
	{
		get
		{
			return m_offense_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_offense_range_encoded)) : null;
		}
		set
		{
			m_offense_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_offense_range { get { return offense_range_plain; } set { offense_range_plain = value; } }
	public string offense_range { get { return this.m_offense_range; } }
	/// <summary>
	/// 回避側効果範囲.
	/// </summary>
	private string m_avoidance_range_encoded;
	private string avoidance_range_plain
	{
		get
		{
			return m_avoidance_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_avoidance_range_encoded)) : null;
		}
		set
		{
			m_avoidance_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_avoidance_range { get { return avoidance_range_plain; } set { avoidance_range_plain = value; } }
	public string avoidance_range { get { return this.m_avoidance_range; } }
	/// <summary>
	/// 防御側効果範囲.
	/// </summary>
	private string m_defense_range_encoded;
	private string defense_range_plain
	{
		get
		{
			return m_defense_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_defense_range_encoded)) : null;
		}
		set
		{
			m_defense_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_defense_range { get { return defense_range_plain; } set { defense_range_plain = value; } }
	public string defense_range { get { return this.m_defense_range; } }
	/// <summary>
	/// 行動順範囲.
	/// </summary>
	private string m_speed_range_encoded;
	private string speed_range_plain
	{
		get
		{
			return m_speed_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_speed_range_encoded)) : null;
		}
		set
		{
			m_speed_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_speed_range { get { return speed_range_plain; } set { speed_range_plain = value; } }
	public string speed_range { get { return this.m_speed_range; } }
	/// <summary>
	/// 属性：無属性範囲.
	/// </summary>
	private string m_attr_normal_range_encoded;
	private string attr_normal_range_plain
	{
		get
		{
			return m_attr_normal_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_normal_range_encoded)) : null;
		}
		set
		{
			m_attr_normal_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_normal_range { get { return attr_normal_range_plain; } set { attr_normal_range_plain = value; } }
	/// <summary>
	/// The eight attribute ranges that start here follow the same Base64 storage pattern as every
	/// other string field.
	/// </summary>
	public string attr_normal_range { get { return this.m_attr_normal_range; } }
	/// <summary>
	/// 属性：炎範囲.
	/// </summary>
	private string m_attr_fire_range_encoded;
	private string attr_fire_range_plain
	{
		get
		{
			return m_attr_fire_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_fire_range_encoded)) : null;
		}
		set
		{
			m_attr_fire_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_fire_range { get { return attr_fire_range_plain; } set { attr_fire_range_plain = value; } }
	public string attr_fire_range { get { return this.m_attr_fire_range; } }
	/// <summary>
	/// 属性：氷結範囲.
	/// </summary>
	private string m_attr_cold_range_encoded;
	private string attr_cold_range_plain
	{
		get
		{
			return m_attr_cold_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_cold_range_encoded)) : null;
		}
		set
		{
			m_attr_cold_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_cold_range { get { return attr_cold_range_plain; } set { attr_cold_range_plain = value; } }
	public string attr_cold_range { get { return this.m_attr_cold_range; } }
	/// <summary>
	/// 属性：電撃範囲.
	/// </summary>
	private string m_attr_electric_range_encoded;
	private string attr_electric_range_plain
	{
		get
		{
			return m_attr_electric_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_electric_range_encoded)) : null;
		}
		set
		{
			m_attr_electric_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_electric_range { get { return attr_electric_range_plain; } set { attr_electric_range_plain = value; } }
	public string attr_electric_range { get { return this.m_attr_electric_range; } }
	/// <summary>
	/// 属性：光線範囲.
	/// </summary>
	private string m_attr_lazer_range_encoded;
	private string attr_lazer_range_plain
	{
		get
		{
			return m_attr_lazer_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_lazer_range_encoded)) : null;
		}
		set
		{
			m_attr_lazer_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_lazer_range { get { return attr_lazer_range_plain; } set { attr_lazer_range_plain = value; } }
	public string attr_lazer_range { get { return this.m_attr_lazer_range; } }
	/// <summary>
	/// 属性：音波範囲.
	/// </summary>
	private string m_attr_sonic_range_encoded;
	private string attr_sonic_range_plain
	{
		get
		{
			return m_attr_sonic_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_sonic_range_encoded)) : null;
		}
		set
		{
			m_attr_sonic_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_sonic_range { get { return attr_sonic_range_plain; } set { attr_sonic_range_plain = value; } }
	public string attr_sonic_range { get { return this.m_attr_sonic_range; } }
	/// <summary>
	/// 属性：風範囲.
	/// </summary>
	private string m_attr_air_range_encoded;
	private string attr_air_range_plain
	{
		get
		{
			return m_attr_air_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_air_range_encoded)) : null;
		}
		set
		{
			m_attr_air_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_air_range { get { return attr_air_range_plain; } set { attr_air_range_plain = value; } }
	public string attr_air_range { get { return this.m_attr_air_range; } }
	/// <summary>
	/// 属性：水範囲.
	/// </summary>
	private string m_attr_water_range_encoded;
	private string attr_water_range_plain
	{
		get
		{
			return m_attr_water_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_attr_water_range_encoded)) : null;
		}
		set
		{
			m_attr_water_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_attr_water_range { get { return attr_water_range_plain; } set { attr_water_range_plain = value; } }
	public string attr_water_range { get { return this.m_attr_water_range; } }
	/// <summary>
	/// 異常：毒範囲.
	/// </summary>
	private string m_abnr_poison_range_encoded;
	private string abnr_poison_range_plain
	{
		get
		{
			return m_abnr_poison_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_poison_range_encoded)) : null;
		}
		set
		{
			m_abnr_poison_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_poison_range { get { return abnr_poison_range_plain; } set { abnr_poison_range_plain = value; } }
	/// <summary>
	/// The nine abnormal-state ranges that start here use the same storage pattern and are parsed
	/// in the same order in initialize.
	/// </summary>
	public string abnr_poison_range { get { return this.m_abnr_poison_range; } }
	/// <summary>
	/// 異常：硫酸範囲.
	/// </summary>
	private string m_abnr_acid_range_encoded;
	private string abnr_acid_range_plain
	{
		get
		{
			return m_abnr_acid_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_acid_range_encoded)) : null;
		}
		set
		{
			m_abnr_acid_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_acid_range { get { return abnr_acid_range_plain; } set { abnr_acid_range_plain = value; } }
	public string abnr_acid_range { get { return this.m_abnr_acid_range; } }
	/// <summary>
	/// 異常：麻痺範囲.
	/// </summary>
	private string m_abnr_paralysis_range_encoded;
	private string abnr_paralysis_range_plain
	{
		get
		{
			return m_abnr_paralysis_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_paralysis_range_encoded)) : null;
		}
		set
		{
			m_abnr_paralysis_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_paralysis_range { get { return abnr_paralysis_range_plain; } set { abnr_paralysis_range_plain = value; } }
	public string abnr_paralysis_range { get { return this.m_abnr_paralysis_range; } }
	/// <summary>
	/// 異常：睡眠範囲.
	/// </summary>
	private string m_abnr_sleep_range_encoded;
	private string abnr_sleep_range_plain
	{
		get
		{
			return m_abnr_sleep_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_sleep_range_encoded)) : null;
		}
		set
		{
			m_abnr_sleep_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_sleep_range { get { return abnr_sleep_range_plain; } set { abnr_sleep_range_plain = value; } }
	public string abnr_sleep_range { get { return this.m_abnr_sleep_range; } }
	/// <summary>
	/// 異常：狂気範囲.
	/// </summary>
	private string m_abnr_chaos_range_encoded;
	private string abnr_chaos_range_plain
	{
		get
		{
			return m_abnr_chaos_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_chaos_range_encoded)) : null;
		}
		set
		{
			m_abnr_chaos_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_chaos_range { get { return abnr_chaos_range_plain; } set { abnr_chaos_range_plain = value; } }
	public string abnr_chaos_range { get { return this.m_abnr_chaos_range; } }
	/// <summary>
	/// 異常：炎上範囲.
	/// </summary>
	private string m_abnr_flame_range_encoded;
	private string abnr_flame_range_plain
	{
		get
		{
			return m_abnr_flame_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_flame_range_encoded)) : null;
		}
		set
		{
			m_abnr_flame_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_flame_range { get { return abnr_flame_range_plain; } set { abnr_flame_range_plain = value; } }
	public string abnr_flame_range { get { return this.m_abnr_flame_range; } }
	/// <summary>
	/// 異常：凍結範囲.
	/// </summary>
	private string m_abnr_freeze_range_encoded;
	private string abnr_freeze_range_plain
	{
		get
		{
			return m_abnr_freeze_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_freeze_range_encoded)) : null;
		}
		set
		{
			m_abnr_freeze_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_freeze_range { get { return abnr_freeze_range_plain; } set { abnr_freeze_range_plain = value; } }
	public string abnr_freeze_range { get { return this.m_abnr_freeze_range; } }
	/// <summary>
	/// 異常：重複防止範囲.
	/// </summary>
	private string m_abnr_exclude_range_encoded;
	private string abnr_exclude_range_plain
	{
		get
		{
			return m_abnr_exclude_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_exclude_range_encoded)) : null;
		}
		set
		{
			m_abnr_exclude_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_exclude_range { get { return abnr_exclude_range_plain; } set { abnr_exclude_range_plain = value; } }
	public string abnr_exclude_range { get { return this.m_abnr_exclude_range; } }
	/// <summary>
	/// 異常：煙範囲.
	/// </summary>
	private string m_abnr_gas_range_encoded;
	private string abnr_gas_range_plain
	{
		get
		{
			return m_abnr_gas_range_encoded != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_abnr_gas_range_encoded)) : null;
		}
		set
		{
			m_abnr_gas_range_encoded = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	private string m_abnr_gas_range { get { return abnr_gas_range_plain; } set { abnr_gas_range_plain = value; } }
	/// <summary>
	/// Last field in declaration order; it is also the last value parsed in initialize and the last
	/// entry in getCombinationData.
	/// </summary>
	public string abnr_gas_range { get { return this.m_abnr_gas_range; } }
	
	#endregion // Property.
	
	#region Method.
	
	/// <summary>
	/// パースを行います.
	/// </summary>
	/// <returns>The initialize.</returns>
	/// <param name="i_Data">_data.</param>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// 初期化チェック.
		if(i_Data == null)
		{
			// A null dictionary is rejected before any field is touched, so the record keeps its
			// previous values.
			return false;
		}

		// バトルメニューマスタ.
		string bar_menu_id = m_bar_menu_id;
		// Each field is copied into a local that starts with its current value and is passed by
		// ref to the base _parse with its dictionary key; the local is written back only when
		// _parse returns true. The id and name pass true as the last argument while the messages
		// and ranges pass false, and that flag's meaning belongs to _parse.
		if(this._parse(ref bar_menu_id, i_Data, "bar_menu_id", true) == false)
		{
			// Returning here leaves every field untouched; a failure on a later key returns after
			// earlier fields have already been assigned, so a failed initialize can leave the
			// record partly updated.
			return false;
		}
		// Assigning through m_bar_menu_id re-encodes the parsed string into the Base64 backing
		// field.
		m_bar_menu_id = bar_menu_id;
		// 名称.
		string name = m_name;
		if(this._parse(ref name, i_Data, "name", true) == false)
		{
			return false;
		}
		m_name = name;
		// 価格.
		int price = m_price;
		// The int overload of _parse is called without the extra flag used by the string fields.
		if(this._parse(ref price, i_Data, "price") == false)
		{
			return false;
		}
		// Writing through m_price applies the mask, so the masked field always matches the parsed
		// value.
		m_price = price;
		// 表示メッセージ1.
		string message_1 = m_message_1;
		// The three messages are parsed one after another under their own keys; a failure on any
		// of them stops the remaining fields from being read.
		if(this._parse(ref message_1, i_Data, "message_1", false) == false)
		{
			return false;
		}
		m_message_1 = message_1;
		// 表示メッセージ2.
		string message_2 = m_message_2;
		if(this._parse(ref message_2, i_Data, "message_2", false) == false)
		{
			return false;
		}
		m_message_2 = message_2;
		// 表示メッセージ3.
		string message_3 = m_message_3;
		if(this._parse(ref message_3, i_Data, "message_3", false) == false)
		{
			return false;
		}
		m_message_3 = message_3;
		// ヒット時範囲.
		string hit_range = m_hit_range;
		// The range fields follow the same pattern from here on: seed with the current value,
		// parse by key, write back only on success.
		if(this._parse(ref hit_range, i_Data, "hit_range", false) == false)
		{
			return false;
		}
		m_hit_range = hit_range;
		// 攻撃側効果範囲.
		string offense_range = m_offense_range;
		if(this._parse(ref offense_range, i_Data, "offense_range", false) == false)
		{
			return false;
		}
		m_offense_range = offense_range;
		// 回避側効果範囲.
		string avoidance_range = m_avoidance_range;
		if(this._parse(ref avoidance_range, i_Data, "avoidance_range", false) == false)
		{
			return false;
		}
		m_avoidance_range = avoidance_range;
		// 防御側効果範囲.
		string defense_range = m_defense_range;
		if(this._parse(ref defense_range, i_Data, "defense_range", false) == false)
		{
			return false;
		}
		m_defense_range = defense_range;
		// 行動順範囲.
		string speed_range = m_speed_range;
		if(this._parse(ref speed_range, i_Data, "speed_range", false) == false)
		{
			return false;
		}
		m_speed_range = speed_range;
		// 属性：無属性範囲.
		string attr_normal_range = m_attr_normal_range;
		// The attribute ranges are parsed in the same order as their declarations.
		if(this._parse(ref attr_normal_range, i_Data, "attr_normal_range", false) == false)
		{
			return false;
		}
		m_attr_normal_range = attr_normal_range;
		// 属性：炎範囲.
		string attr_fire_range = m_attr_fire_range;
		if(this._parse(ref attr_fire_range, i_Data, "attr_fire_range", false) == false)
		{
			return false;
		}
		m_attr_fire_range = attr_fire_range;
		// 属性：氷結範囲.
		string attr_cold_range = m_attr_cold_range;
		if(this._parse(ref attr_cold_range, i_Data, "attr_cold_range", false) == false)
		{
			return false;
		}
		m_attr_cold_range = attr_cold_range;
		// 属性：電撃範囲.
		string attr_electric_range = m_attr_electric_range;
		if(this._parse(ref attr_electric_range, i_Data, "attr_electric_range", false) == false)
		{
			return false;
		}
		m_attr_electric_range = attr_electric_range;
		// 属性：光線範囲.
		string attr_lazer_range = m_attr_lazer_range;
		if(this._parse(ref attr_lazer_range, i_Data, "attr_lazer_range", false) == false)
		{
			return false;
		}
		m_attr_lazer_range = attr_lazer_range;
		// 属性：音波範囲.
		string attr_sonic_range = m_attr_sonic_range;
		if(this._parse(ref attr_sonic_range, i_Data, "attr_sonic_range", false) == false)
		{
			return false;
		}
		m_attr_sonic_range = attr_sonic_range;
		// 属性：風範囲.
		string attr_air_range = m_attr_air_range;
		if(this._parse(ref attr_air_range, i_Data, "attr_air_range", false) == false)
		{
			return false;
		}
		m_attr_air_range = attr_air_range;
		// 属性：水範囲.
		string attr_water_range = m_attr_water_range;
		if(this._parse(ref attr_water_range, i_Data, "attr_water_range", false) == false)
		{
			return false;
		}
		m_attr_water_range = attr_water_range;
		// 異常：毒範囲.
		string abnr_poison_range = m_abnr_poison_range;
		if(this._parse(ref abnr_poison_range, i_Data, "abnr_poison_range", false) == false)
		{
			return false;
		}
		m_abnr_poison_range = abnr_poison_range;
		// 異常：硫酸範囲.
		string abnr_acid_range = m_abnr_acid_range;
		if(this._parse(ref abnr_acid_range, i_Data, "abnr_acid_range", false) == false)
		{
			return false;
		}
		m_abnr_acid_range = abnr_acid_range;
		// 異常：麻痺範囲.
		string abnr_paralysis_range = m_abnr_paralysis_range;
		if(this._parse(ref abnr_paralysis_range, i_Data, "abnr_paralysis_range", false) == false)
		{
			return false;
		}
		m_abnr_paralysis_range = abnr_paralysis_range;
		// 異常：睡眠範囲.
		string abnr_sleep_range = m_abnr_sleep_range;
		if(this._parse(ref abnr_sleep_range, i_Data, "abnr_sleep_range", false) == false)
		{
			return false;
		}
		m_abnr_sleep_range = abnr_sleep_range;
		// 異常：狂気範囲.
		string abnr_chaos_range = m_abnr_chaos_range;
		if(this._parse(ref abnr_chaos_range, i_Data, "abnr_chaos_range", false) == false)
		{
			return false;
		}
		m_abnr_chaos_range = abnr_chaos_range;
		// 異常：炎上範囲.
		string abnr_flame_range = m_abnr_flame_range;
		if(this._parse(ref abnr_flame_range, i_Data, "abnr_flame_range", false) == false)
		{
			return false;
		}
		m_abnr_flame_range = abnr_flame_range;
		// 異常：凍結範囲.
		string abnr_freeze_range = m_abnr_freeze_range;
		if(this._parse(ref abnr_freeze_range, i_Data, "abnr_freeze_range", false) == false)
		{
			return false;
		}
		m_abnr_freeze_range = abnr_freeze_range;
		// 異常：重複防止範囲.
		string abnr_exclude_range = m_abnr_exclude_range;
		if(this._parse(ref abnr_exclude_range, i_Data, "abnr_exclude_range", false) == false)
		{
			return false;
		}
		m_abnr_exclude_range = abnr_exclude_range;
		// 異常：煙範囲.
		string abnr_gas_range = m_abnr_gas_range;
		if(this._parse(ref abnr_gas_range, i_Data, "abnr_gas_range", false) == false)
		{
			return false;
		}
		// Reaching this point means all 28 keys were handled, so every field now holds the value
		// _parse produced.
		m_abnr_gas_range = abnr_gas_range;

		// True only when every _parse call succeeded.
		return true;
	}

	/// <summary>
	/// 情報を文字列化します.
	/// </summary>
	/// <returns>The combination data.</returns>
	public string getCombinationData()
	{
		// A single Append call receives the string already built by concatenation, so the builder
		// holds one piece.
		StringBuilder sb = new StringBuilder();
		// Values are joined with commas in declaration order, 28 values and 27 commas, with a
		// closing semicolon. Null strings become empty between commas, price is written as its
		// decoded integer text, and values are neither quoted nor escaped, e.g. id "a", name "b",
		// price 5 and all others null give "a,b,5" followed by 25 commas and ";".
		return sb.Append(m_bar_menu_id+","+m_name+","+m_price+","+m_message_1+","+m_message_2+","+m_message_3+","+m_hit_range+","+m_offense_range+","+m_avoidance_range+","+m_defense_range+","+m_speed_range+","+m_attr_normal_range+","+m_attr_fire_range+","+m_attr_cold_range+","+m_attr_electric_range+","+m_attr_lazer_range+","+m_attr_sonic_range+","+m_attr_air_range+","+m_attr_water_range+","+m_abnr_poison_range+","+m_abnr_acid_range+","+m_abnr_paralysis_range+","+m_abnr_sleep_range+","+m_abnr_chaos_range+","+m_abnr_flame_range+","+m_abnr_freeze_range+","+m_abnr_exclude_range+","+m_abnr_gas_range+";").ToString();
	}
	
	#endregion // Method.
}
