/*
 * Holds one character-armor row of master data, filled from a key-value dictionary by initialize
 * and read through read-only properties, with each of its own fields kept only in an encoded form.
 * Strings are stored as Base64 of their UTF-8 bytes. Integers are stored as a bitwise complement,
 * an XOR with a per-field constant, or both. The nullable mt is XORed only when it has a value.
 * Each field has an encoded_ backing field, a private decoded_ property that converts on every get
 * and set, and an m_ alias and public getter that both read through decoded_. initialize must
 * succeed before the getters give row values, and getCombinationData renders the decoded row as
 * one text line.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
/// <summary>
/// The only instance fields this class declares are the encoded_ fields below, so a field-by-field
/// copy of its own state holds encoded values only. The five properties at the top present the row
/// in item terms: id, icon, table type, gold price and mt price.
/// </summary>
[Serializable]
public class NR_parts_mst_character_armor : NR_Base_parts, IItemPropertyMaster
{
	/// <summary>
	/// Armor id as Base64 of its UTF-8 bytes. Null stays null. Within this class, only the setter
	/// of decoded_character_armor_id writes this field.
	/// </summary>
	private string encoded_character_armor_id;
	private string encoded_name;
	/// <summary>
	/// Complement-only field: the stored int is ~type. An untouched field of 0 therefore reads back
	/// as type -1 until initialize sets it.
	/// </summary>
	private int encoded_type;
	private int encoded_rarity;
	/// <summary>
	/// XOR-only field, like rarity. The flag is kept as an int and handed out unchanged, with no
	/// conversion to bool.
	/// </summary>
	private int encoded_is_disposable;
	private int encoded_price;
	private int encoded_sale_price;
	/// <summary>
	/// Nullable so an absent mt can be kept. Only a present value is XORed, and null is stored as
	/// null.
	/// </summary>
	private int? encoded_mt;
	/// <summary>
	/// Optional condition class, held as Base64 text like the id. It may stay null after
	/// initialize.
	/// </summary>
	private string encoded_condition_class;
	private int encoded_condition_gender;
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
	private int encoded_attr_normal;
	private int encoded_attr_fire;
	private int encoded_attr_cold;
	private int encoded_attr_electric;
	private int encoded_attr_lazer;
	private int encoded_attr_sonic;
	private int encoded_attr_air;
	private int encoded_attr_water;
	private int encoded_abnr_poison;
	private int encoded_abnr_acid;
	private int encoded_abnr_paralysis;
	private int encoded_abnr_sleep;
	private int encoded_abnr_chaos;
	private int encoded_abnr_flame;
	private int encoded_abnr_freeze;
	private int encoded_abnr_exclude;
	private int encoded_abnr_gas;
	private string encoded_skill_id_1;
	private string encoded_skill_id_2;
	private string encoded_skill_id_3;
	private string encoded_description;
	private string encoded_model_ab;
	private string encoded_model_aj;
	private string encoded_model_am;
	private string encoded_model_ag;
	private string encoded_model_al;
	/// <summary>
	/// Starts at a nonzero encoded value rather than 0. The literal is the stored form, and kind is
	/// only ever read through decoded_kind. Changing either this literal or the key in decoded_kind
	/// changes the kind seen before initialize.
	/// </summary>
	private int encoded_kind = 683464274;
	/// <summary>
	/// Also an encoded starting value, read through the key in decoded_color. Changing either one
	/// alters the color seen before initialize runs.
	/// </summary>
	private int encoded_color = 1297804144;

	/// <summary>
	/// Exposes the armor id as the generic item id. Each read Base64-decodes again and builds a new
	/// string.
	/// </summary>
	public string item_id
	{
		get
		{
			return this.character_armor_id;
		}
	}

	/// <summary>
	/// The icon is chosen from the decoded armor type alone. Two armors of the same type therefore
	/// get the same icon whatever their kind or color.
	/// </summary>
	public string icon
	{
		get
		{
			return MLIcon.GetCharaArmorIcon(this.type);
		}
	}

	/// <summary>
	/// Constant 2 for every instance, whatever the row's contents.
	/// </summary>
	public int table_type
	{
		get
		{
			return 2;
		}
	}

	/// <summary>
	/// Gold price is the plain price read through m_price, so it always equals price. sale_price
	/// plays no part here.
	/// </summary>
	public int gold_price
	{
		get
		{
			return this.m_price;
		}
	}

	/// <summary>
	/// Folds a missing mt into 0: mt null gives 0 and mt 30 gives 30. Callers of this property
	/// cannot tell an absent mt from an explicit 0, but mt itself keeps the difference.
	/// </summary>
	public int mt_price
	{
		get
		{
			return (this.m_mt == null) ? 0 : this.m_mt.Value;
		}
	}

	/// <summary>
	/// Decodes on every read: Base64 text to bytes, then UTF-8 bytes to a string. For example, an
	/// id "ab" is stored as "YWI=" and comes back as "ab".
	/// </summary>
	private string decoded_character_armor_id
	{
		get
		{
			string result;
			if (this.encoded_character_armor_id != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_character_armor_id));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			// A null value is stored as null instead of being passed to GetBytes, so a null id
			// survives the round trip as null.
			this.encoded_character_armor_id = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	/// <summary>
	/// Private alias with no storage of its own: get and set both go through
	/// decoded_character_armor_id. Every m_ property in this class has this same shape.
	/// </summary>
	private string m_character_armor_id
	{
		get
		{
			return this.decoded_character_armor_id;
		}
		set
		{
			this.decoded_character_armor_id = value;
		}
	}

	/// <summary>
	/// Read-only from outside. In this class, only initialize changes the value returned here.
	/// </summary>
	public string character_armor_id
	{
		get
		{
			return this.decoded_character_armor_id;
		}
	}

	private string decoded_name
	{
		get
		{
			string result;
			if (this.encoded_name != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_name));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_name = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_name
	{
		get
		{
			return this.decoded_name;
		}
		set
		{
			this.decoded_name = value;
		}
	}

	public string name
	{
		get
		{
			return this.decoded_name;
		}
	}

	/// <summary>
	/// Bitwise complement is its own inverse, so every int round-trips with no overflow. Setting
	/// type 3 stores -4, and reading ~(-4) gives 3 again.
	/// </summary>
	private int decoded_type
	{
		get
		{
			return ~this.encoded_type;
		}
		set
		{
			this.encoded_type = ~value;
		}
	}

	private int m_type
	{
		get
		{
			return this.decoded_type;
		}
		set
		{
			this.decoded_type = value;
		}
	}

	public int type
	{
		get
		{
			return this.decoded_type;
		}
	}

	/// <summary>
	/// Combines complement with an XOR key K. Each step undoes itself and the two commute, so the
	/// setter's K ^ ~v and the getter's ~(K ^ e) are inverses. For value 7, the setter stores K ^
	/// -8, and the getter computes ~(K ^ K ^ -8) = ~(-8) = 7.
	/// </summary>
	private int decoded_kind
	{
		get
		{
			return ~(-683464275 ^ this.encoded_kind);
		}
		set
		{
			this.encoded_kind = (-683464275 ^ ~value);
		}
	}

	private int m_kind
	{
		get
		{
			return this.decoded_kind;
		}
		set
		{
			this.decoded_kind = value;
		}
	}

	public int kind
	{
		get
		{
			return this.decoded_kind;
		}
	}

	/// <summary>
	/// XOR-only: storing v puts K ^ v in the field, and reading XORs with the same K, so v comes
	/// back for any int. A field left at 0 therefore does not decode to 0.
	/// </summary>
	private int decoded_rarity
	{
		get
		{
			return 1294815636 ^ this.encoded_rarity;
		}
		set
		{
			this.encoded_rarity = (1294815636 ^ value);
		}
	}

	private int m_rarity
	{
		get
		{
			return this.decoded_rarity;
		}
		set
		{
			this.decoded_rarity = value;
		}
	}

	public int rarity
	{
		get
		{
			return this.decoded_rarity;
		}
	}

	private int decoded_is_disposable
	{
		get
		{
			return 961373338 ^ this.encoded_is_disposable;
		}
		set
		{
			this.encoded_is_disposable = (961373338 ^ value);
		}
	}

	private int m_is_disposable
	{
		get
		{
			return this.decoded_is_disposable;
		}
		set
		{
			this.decoded_is_disposable = value;
		}
	}

	public int is_disposable
	{
		get
		{
			return this.decoded_is_disposable;
		}
	}

	/// <summary>
	/// Price uses the complement-plus-XOR scheme of decoded_kind with its own key. Both price and
	/// gold_price read through here.
	/// </summary>
	private int decoded_price
	{
		get
		{
			return ~(-1425452473 ^ this.encoded_price);
		}
		set
		{
			this.encoded_price = (-1425452473 ^ ~value);
		}
	}

	private int m_price
	{
		get
		{
			return this.decoded_price;
		}
		set
		{
			this.decoded_price = value;
		}
	}

	public int price
	{
		get
		{
			return this.decoded_price;
		}
	}

	/// <summary>
	/// Complement-only like type: a sale price of 0 is stored as -1, and an unset field reads back
	/// as -1.
	/// </summary>
	private int decoded_sale_price
	{
		get
		{
			return ~this.encoded_sale_price;
		}
		set
		{
			this.encoded_sale_price = ~value;
		}
	}

	private int m_sale_price
	{
		get
		{
			return this.decoded_sale_price;
		}
		set
		{
			this.decoded_sale_price = value;
		}
	}

	public int sale_price
	{
		get
		{
			return this.decoded_sale_price;
		}
	}

	/// <summary>
	/// Null stays null in both directions, so decoded_mt gives null, not the key, when no mt was
	/// parsed. A present value round-trips by XOR like rarity.
	/// </summary>
	private int? decoded_mt
	{
		get
		{
			return (this.encoded_mt == null) ? null : new int?(-531652127 ^ this.encoded_mt.Value);
		}
		set
		{
			this.encoded_mt = ((value == null) ? null : new int?(-531652127 ^ value.Value));
		}
	}

	private int? m_mt
	{
		get
		{
			return this.decoded_mt;
		}
		set
		{
			this.decoded_mt = value;
		}
	}

	public int? mt
	{
		get
		{
			return this.decoded_mt;
		}
	}

	/// <summary>
	/// Same Base64-of-UTF-8 scheme as the armor id. initialize passes false as the last _parse
	/// argument for this key, while id, name and description pass true.
	/// </summary>
	private string decoded_condition_class
	{
		get
		{
			string result;
			if (this.encoded_condition_class != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_condition_class));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_condition_class = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_condition_class
	{
		get
		{
			return this.decoded_condition_class;
		}
		set
		{
			this.decoded_condition_class = value;
		}
	}

	public string condition_class
	{
		get
		{
			return this.decoded_condition_class;
		}
	}

	/// <summary>
	/// Complement-only; as with type, an unset gender field reads as -1.
	/// </summary>
	private int decoded_condition_gender
	{
		get
		{
			return ~this.encoded_condition_gender;
		}
		set
		{
			this.encoded_condition_gender = ~value;
		}
	}

	private int m_condition_gender
	{
		get
		{
			return this.decoded_condition_gender;
		}
		set
		{
			this.decoded_condition_gender = value;
		}
	}

	public int condition_gender
	{
		get
		{
			return this.decoded_condition_gender;
		}
	}

	/// <summary>
	/// hp, hit, avoidance, defense, attr_fire, attr_electric, attr_lazer, abnr_flame and color use
	/// XOR alone, each with its own key. Changing a key makes values already stored in existing
	/// instances decode differently.
	/// </summary>
	private int decoded_hp
	{
		get
		{
			return -2131600189 ^ this.encoded_hp;
		}
		set
		{
			this.encoded_hp = (-2131600189 ^ value);
		}
	}

	private int m_hp
	{
		get
		{
			return this.decoded_hp;
		}
		set
		{
			this.decoded_hp = value;
		}
	}

	public int hp
	{
		get
		{
			return this.decoded_hp;
		}
	}

	private int decoded_hit
	{
		get
		{
			return 1976392460 ^ this.encoded_hit;
		}
		set
		{
			this.encoded_hit = (1976392460 ^ value);
		}
	}

	private int m_hit
	{
		get
		{
			return this.decoded_hit;
		}
		set
		{
			this.decoded_hit = value;
		}
	}

	public int hit
	{
		get
		{
			return this.decoded_hit;
		}
	}

	/// <summary>
	/// offense, combat, operation and several attr_ and abnr_ fields use the complement-plus-XOR
	/// scheme described at decoded_kind, each with its own key.
	/// </summary>
	private int decoded_offense
	{
		get
		{
			return ~(231459399 ^ this.encoded_offense);
		}
		set
		{
			this.encoded_offense = (231459399 ^ ~value);
		}
	}

	private int m_offense
	{
		get
		{
			return this.decoded_offense;
		}
		set
		{
			this.decoded_offense = value;
		}
	}

	public int offense
	{
		get
		{
			return this.decoded_offense;
		}
	}

	private int decoded_avoidance
	{
		get
		{
			return -1708705558 ^ this.encoded_avoidance;
		}
		set
		{
			this.encoded_avoidance = (-1708705558 ^ value);
		}
	}

	private int m_avoidance
	{
		get
		{
			return this.decoded_avoidance;
		}
		set
		{
			this.decoded_avoidance = value;
		}
	}

	public int avoidance
	{
		get
		{
			return this.decoded_avoidance;
		}
	}

	private int decoded_defense
	{
		get
		{
			return -1746049438 ^ this.encoded_defense;
		}
		set
		{
			this.encoded_defense = (-1746049438 ^ value);
		}
	}

	private int m_defense
	{
		get
		{
			return this.decoded_defense;
		}
		set
		{
			this.decoded_defense = value;
		}
	}

	public int defense
	{
		get
		{
			return this.decoded_defense;
		}
	}

	/// <summary>
	/// speed, critical, perception and lucky are complement-only, so each reads -1 while unset.
	/// </summary>
	private int decoded_speed
	{
		get
		{
			return ~this.encoded_speed;
		}
		set
		{
			this.encoded_speed = ~value;
		}
	}

	private int m_speed
	{
		get
		{
			return this.decoded_speed;
		}
		set
		{
			this.decoded_speed = value;
		}
	}

	public int speed
	{
		get
		{
			return this.decoded_speed;
		}
	}

	private int decoded_critical
	{
		get
		{
			return ~this.encoded_critical;
		}
		set
		{
			this.encoded_critical = ~value;
		}
	}

	private int m_critical
	{
		get
		{
			return this.decoded_critical;
		}
		set
		{
			this.decoded_critical = value;
		}
	}

	public int critical
	{
		get
		{
			return this.decoded_critical;
		}
	}

	private int decoded_perception
	{
		get
		{
			return ~this.encoded_perception;
		}
		set
		{
			this.encoded_perception = ~value;
		}
	}

	private int m_perception
	{
		get
		{
			return this.decoded_perception;
		}
		set
		{
			this.decoded_perception = value;
		}
	}

	public int perception
	{
		get
		{
			return this.decoded_perception;
		}
	}

	private int decoded_combat
	{
		get
		{
			return ~(-1375096995 ^ this.encoded_combat);
		}
		set
		{
			this.encoded_combat = (-1375096995 ^ ~value);
		}
	}

	private int m_combat
	{
		get
		{
			return this.decoded_combat;
		}
		set
		{
			this.decoded_combat = value;
		}
	}

	public int combat
	{
		get
		{
			return this.decoded_combat;
		}
	}

	private int decoded_operation
	{
		get
		{
			return ~(-383054955 ^ this.encoded_operation);
		}
		set
		{
			this.encoded_operation = (-383054955 ^ ~value);
		}
	}

	private int m_operation
	{
		get
		{
			return this.decoded_operation;
		}
		set
		{
			this.decoded_operation = value;
		}
	}

	public int operation
	{
		get
		{
			return this.decoded_operation;
		}
	}

	private int decoded_lucky
	{
		get
		{
			return ~this.encoded_lucky;
		}
		set
		{
			this.encoded_lucky = ~value;
		}
	}

	private int m_lucky
	{
		get
		{
			return this.decoded_lucky;
		}
		set
		{
			this.decoded_lucky = value;
		}
	}

	public int lucky
	{
		get
		{
			return this.decoded_lucky;
		}
	}

	/// <summary>
	/// attr_normal, attr_cold, attr_sonic and attr_water pair the complement with an XOR key.
	/// </summary>
	private int decoded_attr_normal
	{
		get
		{
			return ~(-1399572212 ^ this.encoded_attr_normal);
		}
		set
		{
			this.encoded_attr_normal = (-1399572212 ^ ~value);
		}
	}

	private int m_attr_normal
	{
		get
		{
			return this.decoded_attr_normal;
		}
		set
		{
			this.decoded_attr_normal = value;
		}
	}

	public int attr_normal
	{
		get
		{
			return this.decoded_attr_normal;
		}
	}

	private int decoded_attr_fire
	{
		get
		{
			return 54110222 ^ this.encoded_attr_fire;
		}
		set
		{
			this.encoded_attr_fire = (54110222 ^ value);
		}
	}

	private int m_attr_fire
	{
		get
		{
			return this.decoded_attr_fire;
		}
		set
		{
			this.decoded_attr_fire = value;
		}
	}

	public int attr_fire
	{
		get
		{
			return this.decoded_attr_fire;
		}
	}

	private int decoded_attr_cold
	{
		get
		{
			return ~(479566204 ^ this.encoded_attr_cold);
		}
		set
		{
			this.encoded_attr_cold = (479566204 ^ ~value);
		}
	}

	private int m_attr_cold
	{
		get
		{
			return this.decoded_attr_cold;
		}
		set
		{
			this.decoded_attr_cold = value;
		}
	}

	public int attr_cold
	{
		get
		{
			return this.decoded_attr_cold;
		}
	}

	private int decoded_attr_electric
	{
		get
		{
			return 403356503 ^ this.encoded_attr_electric;
		}
		set
		{
			this.encoded_attr_electric = (403356503 ^ value);
		}
	}

	private int m_attr_electric
	{
		get
		{
			return this.decoded_attr_electric;
		}
		set
		{
			this.decoded_attr_electric = value;
		}
	}

	public int attr_electric
	{
		get
		{
			return this.decoded_attr_electric;
		}
	}

	private int decoded_attr_lazer
	{
		get
		{
			return 2015417378 ^ this.encoded_attr_lazer;
		}
		set
		{
			this.encoded_attr_lazer = (2015417378 ^ value);
		}
	}

	private int m_attr_lazer
	{
		get
		{
			return this.decoded_attr_lazer;
		}
		set
		{
			this.decoded_attr_lazer = value;
		}
	}

	public int attr_lazer
	{
		get
		{
			return this.decoded_attr_lazer;
		}
	}

	private int decoded_attr_sonic
	{
		get
		{
			return ~(-1031532078 ^ this.encoded_attr_sonic);
		}
		set
		{
			this.encoded_attr_sonic = (-1031532078 ^ ~value);
		}
	}

	private int m_attr_sonic
	{
		get
		{
			return this.decoded_attr_sonic;
		}
		set
		{
			this.decoded_attr_sonic = value;
		}
	}

	public int attr_sonic
	{
		get
		{
			return this.decoded_attr_sonic;
		}
	}

	/// <summary>
	/// attr_air is the only attr_ field encoded by complement alone.
	/// </summary>
	private int decoded_attr_air
	{
		get
		{
			return ~this.encoded_attr_air;
		}
		set
		{
			this.encoded_attr_air = ~value;
		}
	}

	private int m_attr_air
	{
		get
		{
			return this.decoded_attr_air;
		}
		set
		{
			this.decoded_attr_air = value;
		}
	}

	public int attr_air
	{
		get
		{
			return this.decoded_attr_air;
		}
	}

	private int decoded_attr_water
	{
		get
		{
			return ~(-799650525 ^ this.encoded_attr_water);
		}
		set
		{
			this.encoded_attr_water = (-799650525 ^ ~value);
		}
	}

	private int m_attr_water
	{
		get
		{
			return this.decoded_attr_water;
		}
		set
		{
			this.decoded_attr_water = value;
		}
	}

	public int attr_water
	{
		get
		{
			return this.decoded_attr_water;
		}
	}

	private int decoded_abnr_poison
	{
		get
		{
			return ~(889691256 ^ this.encoded_abnr_poison);
		}
		set
		{
			this.encoded_abnr_poison = (889691256 ^ ~value);
		}
	}

	private int m_abnr_poison
	{
		get
		{
			return this.decoded_abnr_poison;
		}
		set
		{
			this.decoded_abnr_poison = value;
		}
	}

	public int abnr_poison
	{
		get
		{
			return this.decoded_abnr_poison;
		}
	}

	private int decoded_abnr_acid
	{
		get
		{
			return ~(-545373407 ^ this.encoded_abnr_acid);
		}
		set
		{
			this.encoded_abnr_acid = (-545373407 ^ ~value);
		}
	}

	private int m_abnr_acid
	{
		get
		{
			return this.decoded_abnr_acid;
		}
		set
		{
			this.decoded_abnr_acid = value;
		}
	}

	public int abnr_acid
	{
		get
		{
			return this.decoded_abnr_acid;
		}
	}

	/// <summary>
	/// abnr_paralysis and abnr_freeze are the abnr_ fields encoded by complement alone. The others,
	/// apart from abnr_flame, add an XOR key.
	/// </summary>
	private int decoded_abnr_paralysis
	{
		get
		{
			return ~this.encoded_abnr_paralysis;
		}
		set
		{
			this.encoded_abnr_paralysis = ~value;
		}
	}

	private int m_abnr_paralysis
	{
		get
		{
			return this.decoded_abnr_paralysis;
		}
		set
		{
			this.decoded_abnr_paralysis = value;
		}
	}

	public int abnr_paralysis
	{
		get
		{
			return this.decoded_abnr_paralysis;
		}
	}

	private int decoded_abnr_sleep
	{
		get
		{
			return ~(2056157471 ^ this.encoded_abnr_sleep);
		}
		set
		{
			this.encoded_abnr_sleep = (2056157471 ^ ~value);
		}
	}

	private int m_abnr_sleep
	{
		get
		{
			return this.decoded_abnr_sleep;
		}
		set
		{
			this.decoded_abnr_sleep = value;
		}
	}

	public int abnr_sleep
	{
		get
		{
			return this.decoded_abnr_sleep;
		}
	}

	private int decoded_abnr_chaos
	{
		get
		{
			return ~(1955436245 ^ this.encoded_abnr_chaos);
		}
		set
		{
			this.encoded_abnr_chaos = (1955436245 ^ ~value);
		}
	}

	private int m_abnr_chaos
	{
		get
		{
			return this.decoded_abnr_chaos;
		}
		set
		{
			this.decoded_abnr_chaos = value;
		}
	}

	public int abnr_chaos
	{
		get
		{
			return this.decoded_abnr_chaos;
		}
	}

	/// <summary>
	/// abnr_flame is the only abnr_ field using XOR without the complement.
	/// </summary>
	private int decoded_abnr_flame
	{
		get
		{
			return 2060075790 ^ this.encoded_abnr_flame;
		}
		set
		{
			this.encoded_abnr_flame = (2060075790 ^ value);
		}
	}

	private int m_abnr_flame
	{
		get
		{
			return this.decoded_abnr_flame;
		}
		set
		{
			this.decoded_abnr_flame = value;
		}
	}

	public int abnr_flame
	{
		get
		{
			return this.decoded_abnr_flame;
		}
	}

	private int decoded_abnr_freeze
	{
		get
		{
			return ~this.encoded_abnr_freeze;
		}
		set
		{
			this.encoded_abnr_freeze = ~value;
		}
	}

	private int m_abnr_freeze
	{
		get
		{
			return this.decoded_abnr_freeze;
		}
		set
		{
			this.decoded_abnr_freeze = value;
		}
	}

	public int abnr_freeze
	{
		get
		{
			return this.decoded_abnr_freeze;
		}
	}

	private int decoded_abnr_exclude
	{
		get
		{
			return ~(-2013339486 ^ this.encoded_abnr_exclude);
		}
		set
		{
			this.encoded_abnr_exclude = (-2013339486 ^ ~value);
		}
	}

	private int m_abnr_exclude
	{
		get
		{
			return this.decoded_abnr_exclude;
		}
		set
		{
			this.decoded_abnr_exclude = value;
		}
	}

	public int abnr_exclude
	{
		get
		{
			return this.decoded_abnr_exclude;
		}
	}

	private int decoded_abnr_gas
	{
		get
		{
			return ~(1260562240 ^ this.encoded_abnr_gas);
		}
		set
		{
			this.encoded_abnr_gas = (1260562240 ^ ~value);
		}
	}

	private int m_abnr_gas
	{
		get
		{
			return this.decoded_abnr_gas;
		}
		set
		{
			this.decoded_abnr_gas = value;
		}
	}

	public int abnr_gas
	{
		get
		{
			return this.decoded_abnr_gas;
		}
	}

	/// <summary>
	/// The three skill ids are independent Base64 strings. Each may be null, and initialize parses
	/// each with false as the last _parse argument.
	/// </summary>
	private string decoded_skill_id_1
	{
		get
		{
			string result;
			if (this.encoded_skill_id_1 != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_skill_id_1));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_skill_id_1 = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_skill_id_1
	{
		get
		{
			return this.decoded_skill_id_1;
		}
		set
		{
			this.decoded_skill_id_1 = value;
		}
	}

	public string skill_id_1
	{
		get
		{
			return this.decoded_skill_id_1;
		}
	}

	private string decoded_skill_id_2
	{
		get
		{
			string result;
			if (this.encoded_skill_id_2 != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_skill_id_2));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_skill_id_2 = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_skill_id_2
	{
		get
		{
			return this.decoded_skill_id_2;
		}
		set
		{
			this.decoded_skill_id_2 = value;
		}
	}

	public string skill_id_2
	{
		get
		{
			return this.decoded_skill_id_2;
		}
	}

	private string decoded_skill_id_3
	{
		get
		{
			string result;
			if (this.encoded_skill_id_3 != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_skill_id_3));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_skill_id_3 = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_skill_id_3
	{
		get
		{
			return this.decoded_skill_id_3;
		}
		set
		{
			this.decoded_skill_id_3 = value;
		}
	}

	public string skill_id_3
	{
		get
		{
			return this.decoded_skill_id_3;
		}
	}

	/// <summary>
	/// Description shares the string scheme. Like id and name, it is parsed with true as the last
	/// _parse argument.
	/// </summary>
	private string decoded_description
	{
		get
		{
			string result;
			if (this.encoded_description != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_description));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_description = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_description
	{
		get
		{
			return this.decoded_description;
		}
		set
		{
			this.decoded_description = value;
		}
	}

	public string description
	{
		get
		{
			return this.decoded_description;
		}
	}

	/// <summary>
	/// Color is XOR-only. It is parsed after description and before the model keys, which is also
	/// its column in getCombinationData, even though its field is declared last.
	/// </summary>
	private int decoded_color
	{
		get
		{
			return 1297804144 ^ this.encoded_color;
		}
		set
		{
			this.encoded_color = (1297804144 ^ value);
		}
	}

	private int m_color
	{
		get
		{
			return this.decoded_color;
		}
		set
		{
			this.decoded_color = value;
		}
	}

	public int color
	{
		get
		{
			return this.decoded_color;
		}
	}

	/// <summary>
	/// The five model_ strings share the Base64 scheme. Each is parsed with false as the last
	/// _parse argument and may remain null.
	/// </summary>
	private string decoded_model_ab
	{
		get
		{
			string result;
			if (this.encoded_model_ab != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_model_ab));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_model_ab = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_model_ab
	{
		get
		{
			return this.decoded_model_ab;
		}
		set
		{
			this.decoded_model_ab = value;
		}
	}

	public string model_ab
	{
		get
		{
			return this.decoded_model_ab;
		}
	}

	private string decoded_model_aj
	{
		get
		{
			string result;
			if (this.encoded_model_aj != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_model_aj));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_model_aj = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_model_aj
	{
		get
		{
			return this.decoded_model_aj;
		}
		set
		{
			this.decoded_model_aj = value;
		}
	}

	public string model_aj
	{
		get
		{
			return this.decoded_model_aj;
		}
	}

	private string decoded_model_am
	{
		get
		{
			string result;
			if (this.encoded_model_am != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_model_am));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_model_am = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_model_am
	{
		get
		{
			return this.decoded_model_am;
		}
		set
		{
			this.decoded_model_am = value;
		}
	}

	public string model_am
	{
		get
		{
			return this.decoded_model_am;
		}
	}

	private string decoded_model_ag
	{
		get
		{
			string result;
			if (this.encoded_model_ag != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_model_ag));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_model_ag = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_model_ag
	{
		get
		{
			return this.decoded_model_ag;
		}
		set
		{
			this.decoded_model_ag = value;
		}
	}

	public string model_ag
	{
		get
		{
			return this.decoded_model_ag;
		}
	}

	private string decoded_model_al
	{
		get
		{
			string result;
			if (this.encoded_model_al != null)
			{
				result = Encoding.UTF8.GetString(Convert.FromBase64String(this.encoded_model_al));
			}
			else
			{
				result = null;
			}
			return result;
		}
		set
		{
			this.encoded_model_al = ((!(value != null)) ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
		}
	}

	private string m_model_al
	{
		get
		{
			return this.decoded_model_al;
		}
		set
		{
			this.decoded_model_al = value;
		}
	}

	public string model_al
	{
		get
		{
			return this.decoded_model_al;
		}
	}

	/// <summary>
	/// Fills every field from i_Data in a fixed key order and returns false at the first key for
	/// which _parse reports failure. Fields parsed before that key keep their new values and later
	/// fields keep their old ones, so a false result can leave a partly updated row.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary returns false before any field is touched.
		if (i_Data == null)
		{
			return false;
		}
		// Each field is copied out in decoded form and passed by ref so _parse can overwrite it,
		// then written back through the decoded setter, which re-encodes it. If _parse succeeds
		// without assigning, the prior value is written back unchanged.
		string characterArmorId = this.decoded_character_armor_id;
		// The last _parse argument is true for the id, name and description. It is false for
		// condition_class, the skill ids and the model keys.
		if (!base._parse(ref characterArmorId, i_Data, "character_armor_id", true))
		{
			return false;
		}
		this.decoded_character_armor_id = characterArmorId;
		string armorName = this.decoded_name;
		if (!base._parse(ref armorName, i_Data, "name", true))
		{
			return false;
		}
		this.decoded_name = armorName;
		// Integer keys call _parse without a flag, and the parsed int is encoded by the
		// decoded_type setter on write-back.
		int typeValue = this.decoded_type;
		if (!base._parse(ref typeValue, i_Data, "type"))
		{
			return false;
		}
		this.decoded_type = typeValue;
		int kindValue = this.decoded_kind;
		if (!base._parse(ref kindValue, i_Data, "kind"))
		{
			return false;
		}
		this.decoded_kind = kindValue;
		int rarityValue = this.decoded_rarity;
		if (!base._parse(ref rarityValue, i_Data, "rarity"))
		{
			return false;
		}
		this.decoded_rarity = rarityValue;
		int isDisposable = this.decoded_is_disposable;
		if (!base._parse(ref isDisposable, i_Data, "is_disposable"))
		{
			return false;
		}
		this.decoded_is_disposable = isDisposable;
		int priceValue = this.decoded_price;
		if (!base._parse(ref priceValue, i_Data, "price"))
		{
			return false;
		}
		this.decoded_price = priceValue;
		int salePrice = this.decoded_sale_price;
		if (!base._parse(ref salePrice, i_Data, "sale_price"))
		{
			return false;
		}
		this.decoded_sale_price = salePrice;
		// mt uses a nullable int overload of _parse. A null result is stored as null, and mt_price
		// later reports it as 0.
		int? mtValue = this.decoded_mt;
		if (!base._parse(ref mtValue, i_Data, "mt"))
		{
			return false;
		}
		this.decoded_mt = mtValue;
		string conditionClass = this.decoded_condition_class;
		if (!base._parse(ref conditionClass, i_Data, "condition_class", false))
		{
			return false;
		}
		this.decoded_condition_class = conditionClass;
		int conditionGender = this.decoded_condition_gender;
		if (!base._parse(ref conditionGender, i_Data, "condition_gender"))
		{
			return false;
		}
		this.decoded_condition_gender = conditionGender;
		int hpValue = this.decoded_hp;
		if (!base._parse(ref hpValue, i_Data, "hp"))
		{
			return false;
		}
		this.decoded_hp = hpValue;
		int hitValue = this.decoded_hit;
		if (!base._parse(ref hitValue, i_Data, "hit"))
		{
			return false;
		}
		this.decoded_hit = hitValue;
		int offenseValue = this.decoded_offense;
		if (!base._parse(ref offenseValue, i_Data, "offense"))
		{
			return false;
		}
		this.decoded_offense = offenseValue;
		int avoidanceValue = this.decoded_avoidance;
		if (!base._parse(ref avoidanceValue, i_Data, "avoidance"))
		{
			return false;
		}
		this.decoded_avoidance = avoidanceValue;
		int defenseValue = this.decoded_defense;
		if (!base._parse(ref defenseValue, i_Data, "defense"))
		{
			return false;
		}
		this.decoded_defense = defenseValue;
		int speedValue = this.decoded_speed;
		if (!base._parse(ref speedValue, i_Data, "speed"))
		{
			return false;
		}
		this.decoded_speed = speedValue;
		int criticalValue = this.decoded_critical;
		if (!base._parse(ref criticalValue, i_Data, "critical"))
		{
			return false;
		}
		this.decoded_critical = criticalValue;
		int perceptionValue = this.decoded_perception;
		if (!base._parse(ref perceptionValue, i_Data, "perception"))
		{
			return false;
		}
		this.decoded_perception = perceptionValue;
		int combatValue = this.decoded_combat;
		if (!base._parse(ref combatValue, i_Data, "combat"))
		{
			return false;
		}
		this.decoded_combat = combatValue;
		int operationValue = this.decoded_operation;
		if (!base._parse(ref operationValue, i_Data, "operation"))
		{
			return false;
		}
		this.decoded_operation = operationValue;
		int luckyValue = this.decoded_lucky;
		if (!base._parse(ref luckyValue, i_Data, "lucky"))
		{
			return false;
		}
		this.decoded_lucky = luckyValue;
		int attrNormal = this.decoded_attr_normal;
		if (!base._parse(ref attrNormal, i_Data, "attr_normal"))
		{
			return false;
		}
		this.decoded_attr_normal = attrNormal;
		int attrFire = this.decoded_attr_fire;
		if (!base._parse(ref attrFire, i_Data, "attr_fire"))
		{
			return false;
		}
		this.decoded_attr_fire = attrFire;
		int attrCold = this.decoded_attr_cold;
		if (!base._parse(ref attrCold, i_Data, "attr_cold"))
		{
			return false;
		}
		this.decoded_attr_cold = attrCold;
		int attrElectric = this.decoded_attr_electric;
		if (!base._parse(ref attrElectric, i_Data, "attr_electric"))
		{
			return false;
		}
		this.decoded_attr_electric = attrElectric;
		int attrLazer = this.decoded_attr_lazer;
		if (!base._parse(ref attrLazer, i_Data, "attr_lazer"))
		{
			return false;
		}
		this.decoded_attr_lazer = attrLazer;
		int attrSonic = this.decoded_attr_sonic;
		if (!base._parse(ref attrSonic, i_Data, "attr_sonic"))
		{
			return false;
		}
		this.decoded_attr_sonic = attrSonic;
		int attrAir = this.decoded_attr_air;
		if (!base._parse(ref attrAir, i_Data, "attr_air"))
		{
			return false;
		}
		this.decoded_attr_air = attrAir;
		int attrWater = this.decoded_attr_water;
		if (!base._parse(ref attrWater, i_Data, "attr_water"))
		{
			return false;
		}
		this.decoded_attr_water = attrWater;
		int abnrPoison = this.decoded_abnr_poison;
		if (!base._parse(ref abnrPoison, i_Data, "abnr_poison"))
		{
			return false;
		}
		this.decoded_abnr_poison = abnrPoison;
		int abnrAcid = this.decoded_abnr_acid;
		if (!base._parse(ref abnrAcid, i_Data, "abnr_acid"))
		{
			return false;
		}
		this.decoded_abnr_acid = abnrAcid;
		int abnrParalysis = this.decoded_abnr_paralysis;
		if (!base._parse(ref abnrParalysis, i_Data, "abnr_paralysis"))
		{
			return false;
		}
		this.decoded_abnr_paralysis = abnrParalysis;
		int abnrSleep = this.decoded_abnr_sleep;
		if (!base._parse(ref abnrSleep, i_Data, "abnr_sleep"))
		{
			return false;
		}
		this.decoded_abnr_sleep = abnrSleep;
		int abnrChaos = this.decoded_abnr_chaos;
		if (!base._parse(ref abnrChaos, i_Data, "abnr_chaos"))
		{
			return false;
		}
		this.decoded_abnr_chaos = abnrChaos;
		int abnrFlame = this.decoded_abnr_flame;
		if (!base._parse(ref abnrFlame, i_Data, "abnr_flame"))
		{
			return false;
		}
		this.decoded_abnr_flame = abnrFlame;
		int abnrFreeze = this.decoded_abnr_freeze;
		if (!base._parse(ref abnrFreeze, i_Data, "abnr_freeze"))
		{
			return false;
		}
		this.decoded_abnr_freeze = abnrFreeze;
		int abnrExclude = this.decoded_abnr_exclude;
		if (!base._parse(ref abnrExclude, i_Data, "abnr_exclude"))
		{
			return false;
		}
		this.decoded_abnr_exclude = abnrExclude;
		int abnrGas = this.decoded_abnr_gas;
		if (!base._parse(ref abnrGas, i_Data, "abnr_gas"))
		{
			return false;
		}
		this.decoded_abnr_gas = abnrGas;
		string skillId1 = this.decoded_skill_id_1;
		if (!base._parse(ref skillId1, i_Data, "skill_id_1", false))
		{
			return false;
		}
		this.decoded_skill_id_1 = skillId1;
		string skillId2 = this.decoded_skill_id_2;
		if (!base._parse(ref skillId2, i_Data, "skill_id_2", false))
		{
			return false;
		}
		this.decoded_skill_id_2 = skillId2;
		string skillId3 = this.decoded_skill_id_3;
		if (!base._parse(ref skillId3, i_Data, "skill_id_3", false))
		{
			return false;
		}
		this.decoded_skill_id_3 = skillId3;
		string descriptionValue = this.decoded_description;
		if (!base._parse(ref descriptionValue, i_Data, "description", true))
		{
			return false;
		}
		this.decoded_description = descriptionValue;
		// Color is read between description and the model keys. The same order is used for its
		// column in getCombinationData.
		int colorValue = this.decoded_color;
		if (!base._parse(ref colorValue, i_Data, "color"))
		{
			return false;
		}
		this.decoded_color = colorValue;
		string modelAb = this.decoded_model_ab;
		if (!base._parse(ref modelAb, i_Data, "model_ab", false))
		{
			return false;
		}
		this.decoded_model_ab = modelAb;
		string modelAj = this.decoded_model_aj;
		if (!base._parse(ref modelAj, i_Data, "model_aj", false))
		{
			return false;
		}
		this.decoded_model_aj = modelAj;
		string modelAm = this.decoded_model_am;
		if (!base._parse(ref modelAm, i_Data, "model_am", false))
		{
			return false;
		}
		this.decoded_model_am = modelAm;
		string modelAg = this.decoded_model_ag;
		if (!base._parse(ref modelAg, i_Data, "model_ag", false))
		{
			return false;
		}
		this.decoded_model_ag = modelAg;
		string modelAl = this.decoded_model_al;
		if (!base._parse(ref modelAl, i_Data, "model_al", false))
		{
			return false;
		}
		this.decoded_model_al = modelAl;
		// Reached only after every key has parsed successfully.
		return true;
	}

	/// <summary>
	/// Joins the decoded value of every field with commas, in the key order used by initialize, and
	/// ends with a semicolon instead of a comma. Every decoded_ property is read once, so each
	/// string field is Base64-decoded again here.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder stringBuilder = new StringBuilder();
		// string.Concat over an object array turns a null string or a null mt into an empty piece,
		// so an absent skill id still keeps its column. For example, a row with id "a1" and name
		// "Vest" starts "a1,Vest," and ends with model_al followed by ";".
		return stringBuilder.Append(string.Concat(new object[]
		{
			this.decoded_character_armor_id, ",",
			this.decoded_name, ",",
			this.decoded_type, ",",
			this.decoded_kind, ",",
			this.decoded_rarity, ",",
			this.decoded_is_disposable, ",",
			this.decoded_price, ",",
			this.decoded_sale_price, ",",
			this.decoded_mt, ",",
			this.decoded_condition_class, ",",
			this.decoded_condition_gender, ",",
			this.decoded_hp, ",",
			this.decoded_hit, ",",
			this.decoded_offense, ",",
			this.decoded_avoidance, ",",
			this.decoded_defense, ",",
			this.decoded_speed, ",",
			this.decoded_critical, ",",
			this.decoded_perception, ",",
			this.decoded_combat, ",",
			this.decoded_operation, ",",
			this.decoded_lucky, ",",
			this.decoded_attr_normal, ",",
			this.decoded_attr_fire, ",",
			this.decoded_attr_cold, ",",
			this.decoded_attr_electric, ",",
			this.decoded_attr_lazer, ",",
			this.decoded_attr_sonic, ",",
			this.decoded_attr_air, ",",
			this.decoded_attr_water, ",",
			this.decoded_abnr_poison, ",",
			this.decoded_abnr_acid, ",",
			this.decoded_abnr_paralysis, ",",
			this.decoded_abnr_sleep, ",",
			this.decoded_abnr_chaos, ",",
			this.decoded_abnr_flame, ",",
			this.decoded_abnr_freeze, ",",
			this.decoded_abnr_exclude, ",",
			this.decoded_abnr_gas, ",",
			this.decoded_skill_id_1, ",",
			this.decoded_skill_id_2, ",",
			this.decoded_skill_id_3, ",",
			this.decoded_description, ",",
			this.decoded_color, ",",
			this.decoded_model_ab, ",",
			this.decoded_model_aj, ",",
			this.decoded_model_am, ",",
			this.decoded_model_ag, ",",
			this.decoded_model_al, ";"
		})).ToString();
	}
}
