/*
 * Holds one master-data row describing a character weapon: its id, name, prices, equip conditions,
 * attack counts, stat modifiers, attribute resistances, status-ailment attacks, skills and
 * presentation assets. initialize fills the row from a key/value dictionary one field at a time
 * through the inherited _parse helper, and returns false at the first field that fails. Every
 * value lives in a private encoded_* field and is converted only when it is accessed: strings
 * become UTF-8 Base64 text, and ints are stored with bitwise NOT, XOR with a per-field constant,
 * or both. Each field is reached through a decoded_* converter, a private m_* alias and a public
 * read-only getter, so outside code can read values but only initialize writes them. The
 * IItemPropertyMaster members present the row to the shared item interface, and getCombinationData
 * writes all decoded values back out as one comma-separated record.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The class derives from NR_Base_parts, overriding its initialize and calling its _parse helper.
/// It implements IItemPropertyMaster through the members in the region below.
/// </summary>
[System.Serializable]
public class NR_parts_mst_character_weapon
	: NR_Base_parts, IItemPropertyMaster
{
	/// <summary>type of a character weapon (MLConstantEnum.ITEM_TYPE_WEAPON numbers): NORMAL for humans, ASSIST for animals.</summary>
	public enum TYPE
	{
		/// <summary>
		/// Each member holds the int value of its MLConstantEnum counterpart, so the stored int
		/// `type` can be cast straight to TYPE, or compared with (int)TYPE.NORMAL, without a lookup
		/// table.
		/// </summary>
		NORMAL = (int)MLConstantEnum.ITEM_TYPE_WEAPON.HUMAN,
		ASSIST = (int)MLConstantEnum.ITEM_TYPE_WEAPON.ANIMAL,
	}

	/// <summary>
	/// 攻撃回数取得
	/// </summary>
	public int GetAttackCount()
	{
		// Unity's int Random.Range never returns its upper bound, so the + 1 makes
		// attack_count_max a possible result. With min 2 and max 4 the call returns 2, 3 or 4;
		// with min and max both 3 it returns 3. The draw uses UnityEngine.Random's shared state,
		// so repeated calls can give different counts for the same weapon.
		return Random.Range(attack_count_min, attack_count_max + 1);
	}

	#region IItemPropertyMaster
	/// <summary>
	/// The interface's generic item id is this row's weapon id, read through the same Base64 decode
	/// as character_weapon_id.
	/// </summary>
	public string item_id { get { return character_weapon_id; } }

	/// <summary>
	/// Recomputed on every read from the decoded type and kind; nothing is cached, so the icon
	/// follows whatever initialize last stored.
	/// </summary>
	public string icon { get { return MLIcon.GetCharaWeaponIcon(type, kind); } }

	/// <summary>
	/// The same constant for every instance; it does not depend on any loaded field.
	/// </summary>
	public int table_type { get { return 1; } }

	/// <summary>
	/// Reads m_price, which resolves to the same decoded value the public price property returns.
	/// </summary>
	public int gold_price { get { return m_price; } }

	/// <summary>
	/// Flattens the nullable mt to a plain int for the interface. A row whose mt is null reports 0,
	/// and a row with mt 300 reports 300, so callers of mt_price cannot tell "no price" from "price
	/// 0".
	/// </summary>
	public int mt_price { get { return m_mt == null ? 0 : m_mt.Value; } }

	/// <summary>
	/// Each bonus_attr_* getter searches the two bonus slots for its own attribute. It checks slot
	/// 1 before slot 2, returns the value paired with the first match, and returns 0 if neither
	/// slot names it. Example: bonus_attr_1 = FIRE with value 10 and bonus_attr_2 = NORMAL with
	/// value 5 gives bonus_attr_normal 5 and bonus_attr_fire 10.
	/// </summary>
	public int bonus_attr_normal
	{
		get
		{
			// Slot 1 is tested first, so if both slots carry NORMAL, only slot 1's value is
			// reported and slot 2's is ignored.
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.NORMAL) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.NORMAL) return bonus_attr_val_2;
			return 0;
		}
	}

	/// <summary>
	/// Same two-slot lookup keyed on FIRE; a weapon without FIRE in either slot yields 0 rather
	/// than a sentinel value.
	/// </summary>
	public int bonus_attr_fire
	{
		get
		{
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.FIRE) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.FIRE) return bonus_attr_val_2;
			return 0;
		}
	}

	/// <summary>
	/// Same lookup for COLD; the result is whatever value the matching slot holds, including 0 or a
	/// negative number.
	/// </summary>
	public int bonus_attr_cold
	{
		get
		{
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.COLD) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.COLD) return bonus_attr_val_2;
			return 0;
		}
	}

	/// <summary>
	/// Same lookup for ELECTRIC; each call decodes the slot fields again instead of reading a
	/// cached result.
	/// </summary>
	public int bonus_attr_electric
	{
		get
		{
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.ELECTRIC) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.ELECTRIC) return bonus_attr_val_2;
			return 0;
		}
	}

	/// <summary>
	/// Same lookup for the LAZER attribute, spelled as in MLConstantEnum.ATTRIBUTE.
	/// </summary>
	public int bonus_attr_lazer
	{
		get
		{
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.LAZER) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.LAZER) return bonus_attr_val_2;
			return 0;
		}
	}

	/// <summary>
	/// Same lookup for SONIC. With only two slots, at most two of these eight getters can report a
	/// non-zero value for one weapon.
	/// </summary>
	public int bonus_attr_sonic
	{
		get
		{
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.SONIC) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.SONIC) return bonus_attr_val_2;
			return 0;
		}
	}

	/// <summary>
	/// Same lookup for AIR; a slot holding an attribute not covered by these eight getters
	/// contributes to none of them.
	/// </summary>
	public int bonus_attr_air
	{
		get
		{
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.AIR) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.AIR) return bonus_attr_val_2;
			return 0;
		}
	}

	/// <summary>
	/// Same lookup for WATER. These getters read only bonus_attr_1/2 and their values, not the
	/// attr_* resistance fields further down.
	/// </summary>
	public int bonus_attr_water
	{
		get
		{
			if (bonus_attr_1 == (int)MLConstantEnum.ATTRIBUTE.WATER) return bonus_attr_val_1;
			if (bonus_attr_2 == (int)MLConstantEnum.ATTRIBUTE.WATER) return bonus_attr_val_2;
			return 0;
		}
	}

	#endregion

	/// <summary>
	/// Backing storage for every column. Each holds its value only in transformed form and is
	/// written and read solely through its matching decoded_* property; the string fields hold
	/// Base64 text or null.
	/// </summary>
	private string encoded_character_weapon_id;
	private string encoded_name;
	private int encoded_rarity;
	private int encoded_is_disposable;
	private int encoded_price;
	private int encoded_sale_price;
	/// <summary>
	/// Nullable so that a missing mt price stays distinct from 0; null is kept as null rather than
	/// transformed.
	/// </summary>
	private int? encoded_mt;
	private string encoded_condition_class;
	private int encoded_attack_target_type;
	private int encoded_attack_count_min;
	private int encoded_attack_count_max;
	private int encoded_hp;
	private int encoded_hit;
	private int encoded_offense;
	private int encoded_avoidance;
	private int encoded_defense;
	private int encoded_speed;
	private int encoded_critical;
	private int encoded_perception;
	private int encoded_combat;
	private int encoded_operation;
	private int encoded_lucky;
	private string encoded_skill_id_1;
	private string encoded_skill_id_2;
	private string encoded_skill_id_3;
	private string encoded_description;
	private string encoded_attack_se;
	private string encoded_hit_se;
	private string encoded_attack_eff;
	private string encoded_hit_eff;
	/// <summary>
	/// The initial values of the int fields are already in encoded form, not the values callers
	/// see. Reading a field before initialize returns whatever that field's own decode produces
	/// from this literal.
	/// </summary>
	private int encoded_type = -1;
	private int encoded_kind = -1;
	private int encoded_condition_gender = 504188587;
	private int encoded_bonus_attr_1 = 2093400909;
	private int encoded_bonus_attr_val_1 = 1726284167;
	private int encoded_bonus_attr_2 = 345057403;
	private int encoded_bonus_attr_val_2 = 1681853399;
	private int encoded_bonus_type = -495118897;
	private int encoded_bonus_type_val = 589495060;
	private int encoded_attr_normal = 681147189;
	private int encoded_attr_fire = -1;
	private int encoded_attr_cold = 1227367201;
	private int encoded_attr_electric = -1;
	private int encoded_attr_lazer = -1338410395;
	private int encoded_attr_sonic = 1397675030;
	private int encoded_attr_air = -1;
	private int encoded_attr_water = -1;
	private int encoded_abnr_poison = 1807982264;
	private int encoded_abnr_acid = -1;
	private int encoded_abnr_paralysis = 818078815;
	private int encoded_abnr_sleep = 1629791978;
	private int encoded_abnr_chaos = -1063147921;
	private int encoded_abnr_flame = -1;
	private int encoded_abnr_freeze = -1164613320;
	private int encoded_abnr_exclude = 1000850626;
	private int encoded_abnr_gas = -1;
	/// <summary>
	/// Unlike the other string fields, this one gets an encoded value at construction, so
	/// decoded_model goes through the Base64 path instead of its null branch before initialize
	/// runs.
	/// </summary>
	private string encoded_model = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(string.Empty));

	// 武器ID
	private string decoded_character_weapon_id
	{
		// Decoding reverses the setter: Base64 text becomes bytes, then UTF-8 bytes become a
		// string, and null passes through both directions untouched. For example, "abc" is stored
		// as "YWJj" and read back as "abc". Convert.FromBase64String throws FormatException if the
		// field holds text that is not valid Base64.
		get { return encoded_character_weapon_id == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_character_weapon_id)); }
		set { encoded_character_weapon_id = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	/// <summary>
	/// Private alias that forwards to the decode property in both directions.
	/// </summary>
	private string m_character_weapon_id
	{
		get { return decoded_character_weapon_id; }
		set { decoded_character_weapon_id = value; }
	}

	/// <summary>
	/// 武器ID
	/// </summary>
	public string character_weapon_id
	{
		// The public view is read-only; only initialize and the private setters write the
		// underlying field.
		get { return decoded_character_weapon_id; }
	}

	// 武器名
	private string decoded_name
	{
		// Same Base64 round trip as the weapon id; names with non-ASCII characters survive it
		// because UTF-8 can encode every string character.
		get { return encoded_name == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_name)); }
		set { encoded_name = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_name
	{
		get { return decoded_name; }
		set { decoded_name = value; }
	}

	/// <summary>
	/// 武器名
	/// </summary>
	public string name
	{
		get { return decoded_name; }
	}

	private int decoded_type
	{
		// Stored as the bitwise complement, which for ints equals -v - 1: a type of 3 is kept as
		// -4, and applying ~ again restores 3. The transform is its own inverse for every int and
		// cannot overflow.
		get { return ~encoded_type; }
		set { encoded_type = ~value; }
	}

	// 武器種別
	private int m_type
	{
		get { return decoded_type; }
		set { decoded_type = value; }
	}

	/// <summary>
	/// 武器種別
	/// </summary>
	public int type
	{
		// The icon property passes this value, together with kind, to MLIcon.GetCharaWeaponIcon.
		// The getter does no range check, so any int that initialize loaded is returned as is.
		get { return decoded_type; }
	}

	private int decoded_kind
	{
		// Same complement encoding as type; reading and writing both apply ~, so the field never
		// holds the plain value.
		get { return ~encoded_kind; }
		set { encoded_kind = ~value; }
	}

	// 武器種類
	private int m_kind
	{
		get { return decoded_kind; }
		set { decoded_kind = value; }
	}

	/// <summary>
	/// 武器種類
	/// </summary>
	public int kind
	{
		get { return decoded_kind; }
	}

	private int decoded_rarity
	{
		// XOR with a fixed constant, applied the same way in get and set. Because (k ^ v) ^ k ==
		// v, every int survives the round trip. Each XOR field uses its own constant, so constants
		// must not be swapped between fields.
		get { return -1352630776 ^ encoded_rarity; }
		set { encoded_rarity = -1352630776 ^ value; }
	}

	private int m_rarity
	{
		get { return decoded_rarity; }
		set { decoded_rarity = value; }
	}

	/// <summary>
	/// レアリティ
	/// </summary>
	public int rarity
	{
		get { return decoded_rarity; }
	}

	private int decoded_is_disposable
	{
		get { return -1112822728 ^ encoded_is_disposable; }
		// Same XOR scheme. is_disposable is kept as an int, not a bool, and is returned exactly as
		// loaded.
		set { encoded_is_disposable = -1112822728 ^ value; }
	}

	// 使い切り
	private int m_is_disposable
	{
		get { return decoded_is_disposable; }
		set { decoded_is_disposable = value; }
	}

	/// <summary>
	/// 使い切り
	/// </summary>
	public int is_disposable
	{
		get { return decoded_is_disposable; }
	}

	private int decoded_price
	{
		get { return 1836887179 ^ encoded_price; }
		// The decoded price feeds both the public price and the interface's gold_price.
		set { encoded_price = 1836887179 ^ value; }
	}

	// 所持金構入価格
	private int m_price
	{
		get { return decoded_price; }
		set { decoded_price = value; }
	}

	/// <summary>
	/// 所持金構入価格
	/// </summary>
	public int price
	{
		get { return decoded_price; }
	}

	private int decoded_sale_price
	{
		get { return 1615179833 ^ encoded_sale_price; }
		// sale_price is loaded as its own key; nothing in this class derives it from price.
		set { encoded_sale_price = 1615179833 ^ value; }
	}

	// 所持金売却価格
	private int m_sale_price
	{
		get { return decoded_sale_price; }
		set { decoded_sale_price = value; }
	}

	/// <summary>
	/// 所持金売却価格
	/// </summary>
	public int sale_price
	{
		get { return decoded_sale_price; }
	}

	private int? decoded_mt
	{
		// Nullable form of the XOR scheme: null stays null in both directions, and a non-null
		// value is XORed like the plain int fields.
		get { return encoded_mt == null ? (int?)null : 57514184 ^ encoded_mt; }
		// GetValueOrDefault is reached only for a non-null value, because the null case is taken
		// first.
		set { encoded_mt = value == null ? (int?)null : 57514184 ^ value.GetValueOrDefault(); }
	}

	private int? m_mt
	{
		get { return decoded_mt; }
		set { decoded_mt = value; }
	}

	/// <summary>
	/// メガトン構入価格
	/// </summary>
	public int? mt
	{
		get { return decoded_mt; }
	}

	private string decoded_condition_class
	{
		// Same Base64 round trip; a null condition_class stays null and reads back as null.
		get { return encoded_condition_class == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_condition_class)); }
		set { encoded_condition_class = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_condition_class
	{
		get { return decoded_condition_class; }
		set { decoded_condition_class = value; }
	}

	/// <summary>
	/// 装備条件クラス
	/// </summary>
	public string condition_class
	{
		get { return decoded_condition_class; }
	}

	private int decoded_condition_gender
	{
		// Two-step transform: the setter complements the value and then XORs, storing k ^ ~v. The
		// getter XORs first and complements last, so ~(k ^ (k ^ ~v)) = ~~v = v. Changing the order
		// in only one direction would make reads return a different number than was written.
		get { return ~(-504188588 ^ encoded_condition_gender); }
		set { encoded_condition_gender = -504188588 ^ ~value; }
	}

	// 装備条件性別
	private int m_condition_gender
	{
		get { return decoded_condition_gender; }
		set { decoded_condition_gender = value; }
	}

	/// <summary>
	/// 装備条件性別
	/// </summary>
	public int condition_gender
	{
		get { return decoded_condition_gender; }
	}

	private int decoded_attack_target_type
	{
		// Complement encoding, as for type; the attack range is returned as a raw int with no enum
		// conversion here.
		get { return ~encoded_attack_target_type; }
		set { encoded_attack_target_type = ~value; }
	}

	// 攻撃範囲
	private int m_attack_target_type
	{
		get { return decoded_attack_target_type; }
		set { decoded_attack_target_type = value; }
	}

	/// <summary>
	/// 攻撃範囲
	/// </summary>
	public int attack_target_type
	{
		get { return decoded_attack_target_type; }
	}

	private int decoded_attack_count_min
	{
		// Lower bound fed to GetAttackCount; it is read through the complement decode on every
		// call.
		get { return ~encoded_attack_count_min; }
		set { encoded_attack_count_min = ~value; }
	}

	// 攻撃回数（最小）
	private int m_attack_count_min
	{
		get { return decoded_attack_count_min; }
		set { decoded_attack_count_min = value; }
	}

	/// <summary>
	/// 攻撃回数（最小）
	/// </summary>
	public int attack_count_min
	{
		get { return decoded_attack_count_min; }
	}

	private int decoded_attack_count_max
	{
		// Upper bound for GetAttackCount. It is inclusive there because of the + 1 added before
		// Random.Range.
		get { return ~encoded_attack_count_max; }
		set { encoded_attack_count_max = ~value; }
	}

	// 攻撃回数（最大）
	private int m_attack_count_max
	{
		get { return decoded_attack_count_max; }
		set { decoded_attack_count_max = value; }
	}

	/// <summary>
	/// 攻撃回数（最大）
	/// </summary>
	public int attack_count_max
	{
		get { return decoded_attack_count_max; }
	}

	private int decoded_hp
	{
		// XOR encoding with its own constant; the decoded value is the HP modifier exactly as
		// loaded.
		get { return -1405550258 ^ encoded_hp; }
		set { encoded_hp = -1405550258 ^ value; }
	}

	// ＨＰ補正
	private int m_hp
	{
		get { return decoded_hp; }
		set { decoded_hp = value; }
	}

	/// <summary>
	/// ＨＰ補正
	/// </summary>
	public int hp
	{
		get { return decoded_hp; }
	}

	private int decoded_hit
	{
		// Complement encoding.
		get { return ~encoded_hit; }
		set { encoded_hit = ~value; }
	}

	// 命中補正
	private int m_hit
	{
		get { return decoded_hit; }
		set { decoded_hit = value; }
	}

	/// <summary>
	/// 命中補正
	/// </summary>
	public int hit
	{
		get { return decoded_hit; }
	}

	private int decoded_offense
	{
		// XOR encoding with its own constant.
		get { return 1837524737 ^ encoded_offense; }
		set { encoded_offense = 1837524737 ^ value; }
	}

	// 攻撃補正
	private int m_offense
	{
		get { return decoded_offense; }
		set { decoded_offense = value; }
	}

	/// <summary>
	/// 攻撃補正
	/// </summary>
	public int offense
	{
		get { return decoded_offense; }
	}

	private int decoded_avoidance
	{
		// Complement encoding; ~ and the XOR fields both round-trip negative modifiers as well as
		// positive ones.
		get { return ~encoded_avoidance; }
		set { encoded_avoidance = ~value; }
	}

	// 回避補正
	private int m_avoidance
	{
		get { return decoded_avoidance; }
		set { decoded_avoidance = value; }
	}

	/// <summary>
	/// 回避補正
	/// </summary>
	public int avoidance
	{
		get { return decoded_avoidance; }
	}

	private int decoded_defense
	{
		// XOR encoding with its own constant.
		get { return -1881854652 ^ encoded_defense; }
		set { encoded_defense = -1881854652 ^ value; }
	}

	// 防御補正
	private int m_defense
	{
		get { return decoded_defense; }
		set { decoded_defense = value; }
	}

	/// <summary>
	/// 防御補正
	/// </summary>
	public int defense
	{
		get { return decoded_defense; }
	}

	private int decoded_speed
	{
		// XOR encoding with its own constant.
		get { return 794927655 ^ encoded_speed; }
		set { encoded_speed = 794927655 ^ value; }
	}

	// 速度補正
	private int m_speed
	{
		get { return decoded_speed; }
		set { decoded_speed = value; }
	}

	/// <summary>
	/// 速度補正
	/// </summary>
	public int speed
	{
		get { return decoded_speed; }
	}

	private int decoded_critical
	{
		// Complement encoding.
		get { return ~encoded_critical; }
		set { encoded_critical = ~value; }
	}

	// 必殺補正
	private int m_critical
	{
		get { return decoded_critical; }
		set { decoded_critical = value; }
	}

	/// <summary>
	/// 必殺補正
	/// </summary>
	public int critical
	{
		get { return decoded_critical; }
	}

	private int decoded_perception
	{
		// Same two-step XOR-then-complement scheme as condition_gender, with a different constant.
		get { return ~(-1467861933 ^ encoded_perception); }
		set { encoded_perception = -1467861933 ^ ~value; }
	}

	// 知覚補正
	private int m_perception
	{
		get { return decoded_perception; }
		set { decoded_perception = value; }
	}

	/// <summary>
	/// 知覚補正
	/// </summary>
	public int perception
	{
		get { return decoded_perception; }
	}

	private int decoded_combat
	{
		// XOR encoding with its own constant.
		get { return -1662489915 ^ encoded_combat; }
		set { encoded_combat = -1662489915 ^ value; }
	}

	// 戦闘補正
	private int m_combat
	{
		get { return decoded_combat; }
		set { decoded_combat = value; }
	}

	/// <summary>
	/// 戦闘補正
	/// </summary>
	public int combat
	{
		get { return decoded_combat; }
	}

	private int decoded_operation
	{
		// XOR encoding with its own constant.
		get { return 560817504 ^ encoded_operation; }
		set { encoded_operation = 560817504 ^ value; }
	}

	// 操作補正
	private int m_operation
	{
		get { return decoded_operation; }
		set { decoded_operation = value; }
	}

	/// <summary>
	/// 操作補正
	/// </summary>
	public int operation
	{
		get { return decoded_operation; }
	}

	private int decoded_lucky
	{
		// XOR encoding with its own constant.
		get { return -848990728 ^ encoded_lucky; }
		set { encoded_lucky = -848990728 ^ value; }
	}

	// 運
	private int m_lucky
	{
		get { return decoded_lucky; }
		set { decoded_lucky = value; }
	}

	/// <summary>
	/// 運
	/// </summary>
	public int lucky
	{
		get { return decoded_lucky; }
	}

	private int decoded_bonus_attr_1
	{
		// Plain XOR encoding. The bonus_attr_* getters compare the decoded value with
		// (int)ATTRIBUTE members, so it matches one of them only if it holds an ATTRIBUTE number.
		get { return 2093400909 ^ encoded_bonus_attr_1; }
		set { encoded_bonus_attr_1 = 2093400909 ^ value; }
	}

	// 追加攻撃種別1
	private int m_bonus_attr_1
	{
		get { return decoded_bonus_attr_1; }
		set { decoded_bonus_attr_1 = value; }
	}

	/// <summary>
	/// 追加攻撃種別1
	/// </summary>
	public int bonus_attr_1
	{
		get { return decoded_bonus_attr_1; }
	}

	private int decoded_bonus_attr_val_1
	{
		// Two-step encoding; this is the value that the bonus_attr_* getters return when slot 1
		// matches.
		get { return ~(-1726284168 ^ encoded_bonus_attr_val_1); }
		set { encoded_bonus_attr_val_1 = -1726284168 ^ ~value; }
	}

	// 追加攻撃種別補正値1
	private int m_bonus_attr_val_1
	{
		get { return decoded_bonus_attr_val_1; }
		set { decoded_bonus_attr_val_1 = value; }
	}

	/// <summary>
	/// 追加攻撃種別補正値1
	/// </summary>
	public int bonus_attr_val_1
	{
		get { return decoded_bonus_attr_val_1; }
	}

	private int decoded_bonus_attr_2
	{
		// Slot 2's attribute uses the two-step encoding, while slot 1 uses plain XOR; each getter
		// is paired only with its own setter.
		get { return ~(-345057404 ^ encoded_bonus_attr_2); }
		set { encoded_bonus_attr_2 = -345057404 ^ ~value; }
	}

	// 追加攻撃種別2
	private int m_bonus_attr_2
	{
		get { return decoded_bonus_attr_2; }
		set { decoded_bonus_attr_2 = value; }
	}

	/// <summary>
	/// 追加攻撃種別2
	/// </summary>
	public int bonus_attr_2
	{
		get { return decoded_bonus_attr_2; }
	}

	private int decoded_bonus_attr_val_2
	{
		// Value returned by the bonus_attr_* getters when slot 2 matches and slot 1 does not.
		get { return ~(-1681853400 ^ encoded_bonus_attr_val_2); }
		set { encoded_bonus_attr_val_2 = -1681853400 ^ ~value; }
	}

	// 追加攻撃種別補正値2
	private int m_bonus_attr_val_2
	{
		get { return decoded_bonus_attr_val_2; }
		set { decoded_bonus_attr_val_2 = value; }
	}

	/// <summary>
	/// 追加攻撃種別補正値2
	/// </summary>
	public int bonus_attr_val_2
	{
		get { return decoded_bonus_attr_val_2; }
	}

	private int decoded_bonus_type
	{
		// XOR encoding. The status effect kind and its value are loaded as two keys; no getter in
		// this class combines them.
		get { return -495118897 ^ encoded_bonus_type; }
		set { encoded_bonus_type = -495118897 ^ value; }
	}

	// 状態付加効果種別
	private int m_bonus_type
	{
		get { return decoded_bonus_type; }
		set { decoded_bonus_type = value; }
	}

	/// <summary>
	/// 状態付加効果種別
	/// </summary>
	public int bonus_type
	{
		get { return decoded_bonus_type; }
	}

	private int decoded_bonus_type_val
	{
		// Two-step encoding paired with bonus_type.
		get { return ~(-589495061 ^ encoded_bonus_type_val); }
		set { encoded_bonus_type_val = -589495061 ^ ~value; }
	}

	// 状態付加効果種別補正値
	private int m_bonus_type_val
	{
		get { return decoded_bonus_type_val; }
		set { decoded_bonus_type_val = value; }
	}

	/// <summary>
	/// 状態付加効果種別補正値
	/// </summary>
	public int bonus_type_val
	{
		get { return decoded_bonus_type_val; }
	}

	private int decoded_attr_normal
	{
		// Resistance fields begin here. They are separate from the bonus slots: bonus_attr_normal
		// reads the slots, never attr_normal.
		get { return 681147189 ^ encoded_attr_normal; }
		set { encoded_attr_normal = 681147189 ^ value; }
	}

	// 属性耐性通常
	private int m_attr_normal
	{
		get { return decoded_attr_normal; }
		set { decoded_attr_normal = value; }
	}

	/// <summary>
	/// 属性耐性通常
	/// </summary>
	public int attr_normal
	{
		get { return decoded_attr_normal; }
	}

	private int decoded_attr_fire
	{
		// Complement encoding.
		get { return ~encoded_attr_fire; }
		set { encoded_attr_fire = ~value; }
	}

	// 属性耐性炎
	private int m_attr_fire
	{
		get { return decoded_attr_fire; }
		set { decoded_attr_fire = value; }
	}

	/// <summary>
	/// 属性耐性炎
	/// </summary>
	public int attr_fire
	{
		get { return decoded_attr_fire; }
	}

	private int decoded_attr_cold
	{
		// Two-step encoding.
		get { return ~(-1227367202 ^ encoded_attr_cold); }
		set { encoded_attr_cold = -1227367202 ^ ~value; }
	}

	// 属性耐性冷
	private int m_attr_cold
	{
		get { return decoded_attr_cold; }
		set { decoded_attr_cold = value; }
	}

	/// <summary>
	/// 属性耐性冷
	/// </summary>
	public int attr_cold
	{
		get { return decoded_attr_cold; }
	}

	private int decoded_attr_electric
	{
		// Complement encoding.
		get { return ~encoded_attr_electric; }
		set { encoded_attr_electric = ~value; }
	}

	// 属性耐性電
	private int m_attr_electric
	{
		get { return decoded_attr_electric; }
		set { decoded_attr_electric = value; }
	}

	/// <summary>
	/// 属性耐性電
	/// </summary>
	public int attr_electric
	{
		get { return decoded_attr_electric; }
	}

	private int decoded_attr_lazer
	{
		// XOR encoding.
		get { return -1338410395 ^ encoded_attr_lazer; }
		set { encoded_attr_lazer = -1338410395 ^ value; }
	}

	// 属性耐性光
	private int m_attr_lazer
	{
		get { return decoded_attr_lazer; }
		set { decoded_attr_lazer = value; }
	}

	/// <summary>
	/// 属性耐性光
	/// </summary>
	public int attr_lazer
	{
		get { return decoded_attr_lazer; }
	}

	private int decoded_attr_sonic
	{
		// XOR encoding.
		get { return 1397675030 ^ encoded_attr_sonic; }
		set { encoded_attr_sonic = 1397675030 ^ value; }
	}

	// 属性耐性音
	private int m_attr_sonic
	{
		get { return decoded_attr_sonic; }
		set { decoded_attr_sonic = value; }
	}

	/// <summary>
	/// 属性耐性音
	/// </summary>
	public int attr_sonic
	{
		get { return decoded_attr_sonic; }
	}

	private int decoded_attr_air
	{
		// Complement encoding.
		get { return ~encoded_attr_air; }
		set { encoded_attr_air = ~value; }
	}

	// 属性耐性風
	private int m_attr_air
	{
		get { return decoded_attr_air; }
		set { decoded_attr_air = value; }
	}

	/// <summary>
	/// 属性耐性風
	/// </summary>
	public int attr_air
	{
		get { return decoded_attr_air; }
	}

	private int decoded_attr_water
	{
		// Complement encoding; this is the last of the eight resistance fields, which are in the
		// same order as the ATTRIBUTE getters above.
		get { return ~encoded_attr_water; }
		set { encoded_attr_water = ~value; }
	}

	// 属性耐性水
	private int m_attr_water
	{
		get { return decoded_attr_water; }
		set { decoded_attr_water = value; }
	}

	/// <summary>
	/// 属性耐性水
	/// </summary>
	public int attr_water
	{
		get { return decoded_attr_water; }
	}

	private int decoded_abnr_poison
	{
		// The status-ailment attack fields begin here, one int per ailment, each with its own
		// encoding.
		get { return 1807982264 ^ encoded_abnr_poison; }
		set { encoded_abnr_poison = 1807982264 ^ value; }
	}

	// 状態異常攻撃（毒）
	private int m_abnr_poison
	{
		get { return decoded_abnr_poison; }
		set { decoded_abnr_poison = value; }
	}

	/// <summary>
	/// 状態異常攻撃（毒）
	/// </summary>
	public int abnr_poison
	{
		get { return decoded_abnr_poison; }
	}

	private int decoded_abnr_acid
	{
		// Complement encoding.
		get { return ~encoded_abnr_acid; }
		set { encoded_abnr_acid = ~value; }
	}

	// 状態異常攻撃（酸）
	private int m_abnr_acid
	{
		get { return decoded_abnr_acid; }
		set { decoded_abnr_acid = value; }
	}

	/// <summary>
	/// 状態異常攻撃（酸）
	/// </summary>
	public int abnr_acid
	{
		get { return decoded_abnr_acid; }
	}

	private int decoded_abnr_paralysis
	{
		// Two-step encoding.
		get { return ~(-818078816 ^ encoded_abnr_paralysis); }
		set { encoded_abnr_paralysis = -818078816 ^ ~value; }
	}

	// 状態異常攻撃（麻痺）
	private int m_abnr_paralysis
	{
		get { return decoded_abnr_paralysis; }
		set { decoded_abnr_paralysis = value; }
	}

	/// <summary>
	/// 状態異常攻撃（麻痺）
	/// </summary>
	public int abnr_paralysis
	{
		get { return decoded_abnr_paralysis; }
	}

	private int decoded_abnr_sleep
	{
		// XOR encoding.
		get { return 1629791978 ^ encoded_abnr_sleep; }
		set { encoded_abnr_sleep = 1629791978 ^ value; }
	}

	// 状態異常攻撃（眠）
	private int m_abnr_sleep
	{
		get { return decoded_abnr_sleep; }
		set { decoded_abnr_sleep = value; }
	}

	/// <summary>
	/// 状態異常攻撃（眠）
	/// </summary>
	public int abnr_sleep
	{
		get { return decoded_abnr_sleep; }
	}

	private int decoded_abnr_chaos
	{
		// Two-step encoding. The constant's sign does not matter, because XOR and ~ each undo
		// themselves.
		get { return ~(1063147920 ^ encoded_abnr_chaos); }
		set { encoded_abnr_chaos = 1063147920 ^ ~value; }
	}

	// 状態異常攻撃（混）
	private int m_abnr_chaos
	{
		get { return decoded_abnr_chaos; }
		set { decoded_abnr_chaos = value; }
	}

	/// <summary>
	/// 状態異常攻撃（混）
	/// </summary>
	public int abnr_chaos
	{
		get { return decoded_abnr_chaos; }
	}

	private int decoded_abnr_flame
	{
		// Complement encoding.
		get { return ~encoded_abnr_flame; }
		set { encoded_abnr_flame = ~value; }
	}

	// 状態異常攻撃（炎）
	private int m_abnr_flame
	{
		get { return decoded_abnr_flame; }
		set { decoded_abnr_flame = value; }
	}

	/// <summary>
	/// 状態異常攻撃（炎）
	/// </summary>
	public int abnr_flame
	{
		get { return decoded_abnr_flame; }
	}

	private int decoded_abnr_freeze
	{
		// XOR encoding.
		get { return -1164613320 ^ encoded_abnr_freeze; }
		set { encoded_abnr_freeze = -1164613320 ^ value; }
	}

	// 状態異常攻撃（氷）
	private int m_abnr_freeze
	{
		get { return decoded_abnr_freeze; }
		set { decoded_abnr_freeze = value; }
	}

	/// <summary>
	/// 状態異常攻撃（氷）
	/// </summary>
	public int abnr_freeze
	{
		get { return decoded_abnr_freeze; }
	}

	private int decoded_abnr_exclude
	{
		// Two-step encoding.
		get { return ~(-1000850627 ^ encoded_abnr_exclude); }
		set { encoded_abnr_exclude = -1000850627 ^ ~value; }
	}

	// 状態異常攻撃（無効化）
	private int m_abnr_exclude
	{
		get { return decoded_abnr_exclude; }
		set { decoded_abnr_exclude = value; }
	}

	/// <summary>
	/// 状態異常攻撃（無効化）
	/// </summary>
	public int abnr_exclude
	{
		get { return decoded_abnr_exclude; }
	}

	private int decoded_abnr_gas
	{
		// Complement encoding; this is the last status-ailment field.
		get { return ~encoded_abnr_gas; }
		set { encoded_abnr_gas = ~value; }
	}

	// 状態異常攻撃（ガス）
	private int m_abnr_gas
	{
		get { return decoded_abnr_gas; }
		set { decoded_abnr_gas = value; }
	}

	/// <summary>
	/// 状態異常攻撃（ガス）
	/// </summary>
	public int abnr_gas
	{
		get { return decoded_abnr_gas; }
	}

	private string decoded_skill_id_1
	{
		// Skill ids use the same Base64 round trip. initialize loads all three with the false
		// flag, like condition_class.
		get { return encoded_skill_id_1 == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_skill_id_1)); }
		set { encoded_skill_id_1 = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_skill_id_1
	{
		get { return decoded_skill_id_1; }
		set { decoded_skill_id_1 = value; }
	}

	/// <summary>
	/// 自動スキル１
	/// </summary>
	public string skill_id_1
	{
		get { return decoded_skill_id_1; }
	}

	private string decoded_skill_id_2
	{
		// Second of the three skill slots; it is independent of the others, so any slot may be
		// null.
		get { return encoded_skill_id_2 == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_skill_id_2)); }
		set { encoded_skill_id_2 = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_skill_id_2
	{
		get { return decoded_skill_id_2; }
		set { decoded_skill_id_2 = value; }
	}

	/// <summary>
	/// 自動スキル２
	/// </summary>
	public string skill_id_2
	{
		get { return decoded_skill_id_2; }
	}

	private string decoded_skill_id_3
	{
		// Third skill slot; same encoding as the other two.
		get { return encoded_skill_id_3 == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_skill_id_3)); }
		set { encoded_skill_id_3 = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_skill_id_3
	{
		get { return decoded_skill_id_3; }
		set { decoded_skill_id_3 = value; }
	}

	/// <summary>
	/// 自動スキル３
	/// </summary>
	public string skill_id_3
	{
		get { return decoded_skill_id_3; }
	}

	private string decoded_description
	{
		// Base64 round trip. initialize loads the description with the true flag, like the id and
		// name.
		get { return encoded_description == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_description)); }
		set { encoded_description = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_description
	{
		get { return decoded_description; }
		set { decoded_description = value; }
	}

	/// <summary>
	/// 説明
	/// </summary>
	public string description
	{
		get { return decoded_description; }
	}

	private string decoded_model
	{
		// Base64 round trip. It starts non-null because of the field initializer, and a successful
		// parse replaces that value.
		get { return encoded_model == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_model)); }
		set { encoded_model = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_model
	{
		get { return decoded_model; }
		set { decoded_model = value; }
	}

	/// <summary>
	/// モデルID
	/// </summary>
	public string model
	{
		get { return decoded_model; }
	}

	private string decoded_attack_se
	{
		// Sound effect names use the true flag in initialize.
		get { return encoded_attack_se == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_attack_se)); }
		set { encoded_attack_se = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_attack_se
	{
		get { return decoded_attack_se; }
		set { decoded_attack_se = value; }
	}

	/// <summary>
	/// 攻撃ＳＥ
	/// </summary>
	public string attack_se
	{
		get { return decoded_attack_se; }
	}

	private string decoded_hit_se
	{
		// Same Base64 round trip as attack_se.
		get { return encoded_hit_se == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_hit_se)); }
		set { encoded_hit_se = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_hit_se
	{
		get { return decoded_hit_se; }
		set { decoded_hit_se = value; }
	}

	/// <summary>
	/// 着弾ＳＥ
	/// </summary>
	public string hit_se
	{
		get { return decoded_hit_se; }
	}

	private string decoded_attack_eff
	{
		// Effect names use the false flag in initialize, unlike the sound effect names.
		get { return encoded_attack_eff == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_attack_eff)); }
		set { encoded_attack_eff = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_attack_eff
	{
		get { return decoded_attack_eff; }
		set { decoded_attack_eff = value; }
	}

	/// <summary>
	/// 攻撃エフェクト
	/// </summary>
	public string attack_eff
	{
		get { return decoded_attack_eff; }
	}

	private string decoded_hit_eff
	{
		// Same Base64 round trip as attack_eff.
		get { return encoded_hit_eff == null ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encoded_hit_eff)); }
		set { encoded_hit_eff = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); }
	}

	private string m_hit_eff
	{
		get { return decoded_hit_eff; }
		set { decoded_hit_eff = value; }
	}

	/// <summary>
	/// 着弾エフェクト
	/// </summary>
	public string hit_eff
	{
		get { return decoded_hit_eff; }
	}

	/// <summary>
	/// Loads every column from i_Data in a fixed order and returns true only after the last one
	/// parses.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary is rejected before any field is touched, so the instance keeps all its
		// previous values.
		if (i_Data == null) return false;

		// 武器ID
		string tmp_character_weapon_id = decoded_character_weapon_id;
		// A property cannot be passed by ref, so each field is copied into a local seeded with its
		// current decoded value and handed to _parse. The setter re-encodes the local only if
		// _parse returns true, and whatever _parse left in the local is what gets stored.
		if (!_parse(ref tmp_character_weapon_id, i_Data, "character_weapon_id", true)) return false;
		decoded_character_weapon_id = tmp_character_weapon_id;
		// 武器名
		string tmp_name = decoded_name;
		// String fields pass an extra bool to _parse; here it is true, as for the id.
		if (!_parse(ref tmp_name, i_Data, "name", true)) return false;
		decoded_name = tmp_name;
		// 武器種別
		int tmp_type = decoded_type;
		// Int fields use the _parse overload without the bool flag.
		if (!_parse(ref tmp_type, i_Data, "type")) return false;
		decoded_type = tmp_type;
		// 武器種類
		int tmp_kind = decoded_kind;
		if (!_parse(ref tmp_kind, i_Data, "kind")) return false;
		decoded_kind = tmp_kind;
		// レアリティ
		int tmp_rarity = decoded_rarity;
		if (!_parse(ref tmp_rarity, i_Data, "rarity")) return false;
		decoded_rarity = tmp_rarity;
		// 使い切り
		int tmp_is_disposable = decoded_is_disposable;
		if (!_parse(ref tmp_is_disposable, i_Data, "is_disposable")) return false;
		decoded_is_disposable = tmp_is_disposable;
		// 所持金構入価格
		int tmp_price = decoded_price;
		if (!_parse(ref tmp_price, i_Data, "price")) return false;
		decoded_price = tmp_price;
		// 所持金売却価格
		int tmp_sale_price = decoded_sale_price;
		if (!_parse(ref tmp_sale_price, i_Data, "sale_price")) return false;
		decoded_sale_price = tmp_sale_price;
		// メガトン構入価格
		int? tmp_mt = decoded_mt;
		// mt goes through the int? overload, so the stored value may be null.
		if (!_parse(ref tmp_mt, i_Data, "mt")) return false;
		decoded_mt = tmp_mt;
		// 装備条件クラス
		string tmp_condition_class = decoded_condition_class;
		// condition_class passes false where the id and name pass true; how the flag changes
		// parsing is decided by _parse.
		if (!_parse(ref tmp_condition_class, i_Data, "condition_class", false)) return false;
		decoded_condition_class = tmp_condition_class;
		// 装備条件性別
		int tmp_condition_gender = decoded_condition_gender;
		if (!_parse(ref tmp_condition_gender, i_Data, "condition_gender")) return false;
		decoded_condition_gender = tmp_condition_gender;
		// 攻撃範囲
		int tmp_attack_target_type = decoded_attack_target_type;
		if (!_parse(ref tmp_attack_target_type, i_Data, "attack_target_type")) return false;
		decoded_attack_target_type = tmp_attack_target_type;
		// 攻撃回数（最小）
		int tmp_attack_count_min = decoded_attack_count_min;
		// The minimum and maximum attack counts are loaded as separate keys; this method does not
		// compare them.
		if (!_parse(ref tmp_attack_count_min, i_Data, "attack_count_min")) return false;
		decoded_attack_count_min = tmp_attack_count_min;
		// 攻撃回数（最大）
		int tmp_attack_count_max = decoded_attack_count_max;
		if (!_parse(ref tmp_attack_count_max, i_Data, "attack_count_max")) return false;
		decoded_attack_count_max = tmp_attack_count_max;
		// ＨＰ補正
		int tmp_hp = decoded_hp;
		if (!_parse(ref tmp_hp, i_Data, "hp")) return false;
		decoded_hp = tmp_hp;
		// 命中補正
		int tmp_hit = decoded_hit;
		if (!_parse(ref tmp_hit, i_Data, "hit")) return false;
		decoded_hit = tmp_hit;
		// 攻撃補正
		int tmp_offense = decoded_offense;
		if (!_parse(ref tmp_offense, i_Data, "offense")) return false;
		decoded_offense = tmp_offense;
		// 回避補正
		int tmp_avoidance = decoded_avoidance;
		if (!_parse(ref tmp_avoidance, i_Data, "avoidance")) return false;
		decoded_avoidance = tmp_avoidance;
		// 防御補正
		int tmp_defense = decoded_defense;
		if (!_parse(ref tmp_defense, i_Data, "defense")) return false;
		decoded_defense = tmp_defense;
		// 速度補正
		int tmp_speed = decoded_speed;
		if (!_parse(ref tmp_speed, i_Data, "speed")) return false;
		decoded_speed = tmp_speed;
		// 必殺補正
		int tmp_critical = decoded_critical;
		if (!_parse(ref tmp_critical, i_Data, "critical")) return false;
		decoded_critical = tmp_critical;
		// 知覚補正
		int tmp_perception = decoded_perception;
		if (!_parse(ref tmp_perception, i_Data, "perception")) return false;
		decoded_perception = tmp_perception;
		// 戦闘補正
		int tmp_combat = decoded_combat;
		if (!_parse(ref tmp_combat, i_Data, "combat")) return false;
		decoded_combat = tmp_combat;
		// 操作補正
		int tmp_operation = decoded_operation;
		if (!_parse(ref tmp_operation, i_Data, "operation")) return false;
		decoded_operation = tmp_operation;
		// 運
		int tmp_lucky = decoded_lucky;
		if (!_parse(ref tmp_lucky, i_Data, "lucky")) return false;
		decoded_lucky = tmp_lucky;
		// 追加攻撃種別1
		int tmp_bonus_attr_1 = decoded_bonus_attr_1;
		// Each bonus slot is loaded as two keys, the attribute and its value, in the order the
		// getters above read them.
		if (!_parse(ref tmp_bonus_attr_1, i_Data, "bonus_attr_1")) return false;
		decoded_bonus_attr_1 = tmp_bonus_attr_1;
		// 追加攻撃種別補正値1
		int tmp_bonus_attr_val_1 = decoded_bonus_attr_val_1;
		if (!_parse(ref tmp_bonus_attr_val_1, i_Data, "bonus_attr_val_1")) return false;
		decoded_bonus_attr_val_1 = tmp_bonus_attr_val_1;
		// 追加攻撃種別2
		int tmp_bonus_attr_2 = decoded_bonus_attr_2;
		if (!_parse(ref tmp_bonus_attr_2, i_Data, "bonus_attr_2")) return false;
		decoded_bonus_attr_2 = tmp_bonus_attr_2;
		// 追加攻撃種別補正値2
		int tmp_bonus_attr_val_2 = decoded_bonus_attr_val_2;
		if (!_parse(ref tmp_bonus_attr_val_2, i_Data, "bonus_attr_val_2")) return false;
		decoded_bonus_attr_val_2 = tmp_bonus_attr_val_2;
		// 状態付加効果種別
		int tmp_bonus_type = decoded_bonus_type;
		if (!_parse(ref tmp_bonus_type, i_Data, "bonus_type")) return false;
		decoded_bonus_type = tmp_bonus_type;
		// 状態付加効果種別補正値
		int tmp_bonus_type_val = decoded_bonus_type_val;
		if (!_parse(ref tmp_bonus_type_val, i_Data, "bonus_type_val")) return false;
		decoded_bonus_type_val = tmp_bonus_type_val;
		// 属性耐性通常
		int tmp_attr_normal = decoded_attr_normal;
		// Resistances are loaded in the same order as the ATTRIBUTE getters.
		if (!_parse(ref tmp_attr_normal, i_Data, "attr_normal")) return false;
		decoded_attr_normal = tmp_attr_normal;
		// 属性耐性炎
		int tmp_attr_fire = decoded_attr_fire;
		if (!_parse(ref tmp_attr_fire, i_Data, "attr_fire")) return false;
		decoded_attr_fire = tmp_attr_fire;
		// 属性耐性冷
		int tmp_attr_cold = decoded_attr_cold;
		if (!_parse(ref tmp_attr_cold, i_Data, "attr_cold")) return false;
		decoded_attr_cold = tmp_attr_cold;
		// 属性耐性電
		int tmp_attr_electric = decoded_attr_electric;
		if (!_parse(ref tmp_attr_electric, i_Data, "attr_electric")) return false;
		decoded_attr_electric = tmp_attr_electric;
		// 属性耐性光
		int tmp_attr_lazer = decoded_attr_lazer;
		if (!_parse(ref tmp_attr_lazer, i_Data, "attr_lazer")) return false;
		decoded_attr_lazer = tmp_attr_lazer;
		// 属性耐性音
		int tmp_attr_sonic = decoded_attr_sonic;
		if (!_parse(ref tmp_attr_sonic, i_Data, "attr_sonic")) return false;
		decoded_attr_sonic = tmp_attr_sonic;
		// 属性耐性風
		int tmp_attr_air = decoded_attr_air;
		if (!_parse(ref tmp_attr_air, i_Data, "attr_air")) return false;
		decoded_attr_air = tmp_attr_air;
		// 属性耐性水
		int tmp_attr_water = decoded_attr_water;
		if (!_parse(ref tmp_attr_water, i_Data, "attr_water")) return false;
		decoded_attr_water = tmp_attr_water;
		// 状態異常攻撃（毒）
		int tmp_abnr_poison = decoded_abnr_poison;
		// The status-ailment keys follow.
		if (!_parse(ref tmp_abnr_poison, i_Data, "abnr_poison")) return false;
		decoded_abnr_poison = tmp_abnr_poison;
		// 状態異常攻撃（酸）
		int tmp_abnr_acid = decoded_abnr_acid;
		if (!_parse(ref tmp_abnr_acid, i_Data, "abnr_acid")) return false;
		decoded_abnr_acid = tmp_abnr_acid;
		// 状態異常攻撃（麻痺）
		int tmp_abnr_paralysis = decoded_abnr_paralysis;
		if (!_parse(ref tmp_abnr_paralysis, i_Data, "abnr_paralysis")) return false;
		decoded_abnr_paralysis = tmp_abnr_paralysis;
		// 状態異常攻撃（眠）
		int tmp_abnr_sleep = decoded_abnr_sleep;
		if (!_parse(ref tmp_abnr_sleep, i_Data, "abnr_sleep")) return false;
		decoded_abnr_sleep = tmp_abnr_sleep;
		// 状態異常攻撃（混）
		int tmp_abnr_chaos = decoded_abnr_chaos;
		if (!_parse(ref tmp_abnr_chaos, i_Data, "abnr_chaos")) return false;
		decoded_abnr_chaos = tmp_abnr_chaos;
		// 状態異常攻撃（炎）
		int tmp_abnr_flame = decoded_abnr_flame;
		if (!_parse(ref tmp_abnr_flame, i_Data, "abnr_flame")) return false;
		decoded_abnr_flame = tmp_abnr_flame;
		// 状態異常攻撃（氷）
		int tmp_abnr_freeze = decoded_abnr_freeze;
		if (!_parse(ref tmp_abnr_freeze, i_Data, "abnr_freeze")) return false;
		decoded_abnr_freeze = tmp_abnr_freeze;
		// 状態異常攻撃（無効化）
		int tmp_abnr_exclude = decoded_abnr_exclude;
		if (!_parse(ref tmp_abnr_exclude, i_Data, "abnr_exclude")) return false;
		decoded_abnr_exclude = tmp_abnr_exclude;
		// 状態異常攻撃（ガス）
		int tmp_abnr_gas = decoded_abnr_gas;
		if (!_parse(ref tmp_abnr_gas, i_Data, "abnr_gas")) return false;
		decoded_abnr_gas = tmp_abnr_gas;
		// 自動スキル１
		string tmp_skill_id_1 = decoded_skill_id_1;
		// All three skill ids use the false flag.
		if (!_parse(ref tmp_skill_id_1, i_Data, "skill_id_1", false)) return false;
		decoded_skill_id_1 = tmp_skill_id_1;
		// 自動スキル２
		string tmp_skill_id_2 = decoded_skill_id_2;
		if (!_parse(ref tmp_skill_id_2, i_Data, "skill_id_2", false)) return false;
		decoded_skill_id_2 = tmp_skill_id_2;
		// 自動スキル３
		string tmp_skill_id_3 = decoded_skill_id_3;
		if (!_parse(ref tmp_skill_id_3, i_Data, "skill_id_3", false)) return false;
		decoded_skill_id_3 = tmp_skill_id_3;
		// 説明
		string tmp_description = decoded_description;
		// Description uses the true flag.
		if (!_parse(ref tmp_description, i_Data, "description", true)) return false;
		decoded_description = tmp_description;
		// モデルID
		string tmp_model = decoded_model;
		// A successful parse overwrites the model value set at construction.
		if (!_parse(ref tmp_model, i_Data, "model", true)) return false;
		decoded_model = tmp_model;
		// 攻撃ＳＥ
		string tmp_attack_se = decoded_attack_se;
		if (!_parse(ref tmp_attack_se, i_Data, "attack_se", true)) return false;
		decoded_attack_se = tmp_attack_se;
		// 着弾ＳＥ
		string tmp_hit_se = decoded_hit_se;
		if (!_parse(ref tmp_hit_se, i_Data, "hit_se", true)) return false;
		decoded_hit_se = tmp_hit_se;
		// 攻撃エフェクト
		string tmp_attack_eff = decoded_attack_eff;
		// Attack and hit effects use false, while attack_se and hit_se above use true.
		if (!_parse(ref tmp_attack_eff, i_Data, "attack_eff", false)) return false;
		decoded_attack_eff = tmp_attack_eff;
		// 着弾エフェクト
		string tmp_hit_eff = decoded_hit_eff;
		if (!_parse(ref tmp_hit_eff, i_Data, "hit_eff", false)) return false;
		decoded_hit_eff = tmp_hit_eff;

		// Any earlier false leaves the fields before the failing key updated and the rest
		// unchanged, so a failed call can leave a mix of old and new values.
		return true;
	}

	/// <summary>
	/// Builds one record from every decoded field, in the same order initialize reads them. Fields
	/// are separated by commas, with no comma after hit_eff and a closing semicolon. String
	/// concatenation turns a null string, or a null mt, into an empty column, so a row without mt
	/// produces two adjacent commas between sale_price and condition_class.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Each Append decodes its field again, and the "+ ','" concatenation runs before Append,
		// so the builder receives whole column strings. A result looks like
		// "W1,Blade,0,...,fx_hit;".
		return sb.Append(decoded_character_weapon_id + ",")	// 武器ID
		.Append(decoded_name + ",")	// 武器名
		.Append(decoded_type + ",")	// 武器種別
		.Append(decoded_kind + ",")	// 武器種類
		.Append(decoded_rarity + ",")	// レアリティ
		.Append(decoded_is_disposable + ",")	// 使い切り
		.Append(decoded_price + ",")	// 所持金構入価格
		.Append(decoded_sale_price + ",")	// 所持金売却価格
		.Append(decoded_mt + ",")	// メガトン構入価格
		.Append(decoded_condition_class + ",")	// 装備条件クラス
		.Append(decoded_condition_gender + ",")	// 装備条件性別
		.Append(decoded_attack_target_type + ",")	// 攻撃範囲
		.Append(decoded_attack_count_min + ",")	// 攻撃回数（最小）
		.Append(decoded_attack_count_max + ",")	// 攻撃回数（最大）
		.Append(decoded_hp + ",")	// ＨＰ補正
		.Append(decoded_hit + ",")	// 命中補正
		.Append(decoded_offense + ",")	// 攻撃補正
		.Append(decoded_avoidance + ",")	// 回避補正
		.Append(decoded_defense + ",")	// 防御補正
		.Append(decoded_speed + ",")	// 速度補正
		.Append(decoded_critical + ",")	// 必殺補正
		.Append(decoded_perception + ",")	// 知覚補正
		.Append(decoded_combat + ",")	// 戦闘補正
		.Append(decoded_operation + ",")	// 操作補正
		.Append(decoded_lucky + ",")	// 運
		.Append(decoded_bonus_attr_1 + ",")	// 追加攻撃種別1
		.Append(decoded_bonus_attr_val_1 + ",")	// 追加攻撃種別補正値1
		.Append(decoded_bonus_attr_2 + ",")	// 追加攻撃種別2
		.Append(decoded_bonus_attr_val_2 + ",")	// 追加攻撃種別補正値2
		.Append(decoded_bonus_type + ",")	// 状態付加効果種別
		.Append(decoded_bonus_type_val + ",")	// 状態付加効果種別補正値
		.Append(decoded_attr_normal + ",")	// 属性耐性通常
		.Append(decoded_attr_fire + ",")	// 属性耐性炎
		.Append(decoded_attr_cold + ",")	// 属性耐性冷
		.Append(decoded_attr_electric + ",")	// 属性耐性電
		.Append(decoded_attr_lazer + ",")	// 属性耐性光
		.Append(decoded_attr_sonic + ",")	// 属性耐性音
		.Append(decoded_attr_air + ",")	// 属性耐性風
		.Append(decoded_attr_water + ",")	// 属性耐性水
		.Append(decoded_abnr_poison + ",")	// 状態異常攻撃（毒）
		.Append(decoded_abnr_acid + ",")	// 状態異常攻撃（酸）
		.Append(decoded_abnr_paralysis + ",")	// 状態異常攻撃（麻痺）
		.Append(decoded_abnr_sleep + ",")	// 状態異常攻撃（眠）
		.Append(decoded_abnr_chaos + ",")	// 状態異常攻撃（混）
		.Append(decoded_abnr_flame + ",")	// 状態異常攻撃（炎）
		.Append(decoded_abnr_freeze + ",")	// 状態異常攻撃（氷）
		.Append(decoded_abnr_exclude + ",")	// 状態異常攻撃（無効化）
		.Append(decoded_abnr_gas + ",")	// 状態異常攻撃（ガス）
		.Append(decoded_skill_id_1 + ",")	// 自動スキル１
		.Append(decoded_skill_id_2 + ",")	// 自動スキル２
		.Append(decoded_skill_id_3 + ",")	// 自動スキル３
		.Append(decoded_description + ",")	// 説明
		.Append(decoded_model + ",")	// モデルID
		.Append(decoded_attack_se + ",")	// 攻撃ＳＥ
		.Append(decoded_hit_se + ",")	// 着弾ＳＥ
		.Append(decoded_attack_eff + ",")	// 攻撃エフェクト
		.Append(decoded_hit_eff)	// 着弾エフェクト
		.Append(";").ToString();
	}
}
