/*
 * Holds one tank base master record, filled from a key/value dictionary and exposed through
 * read-only properties. Each value lives in a private underscore field in transformed form.
 * Strings are kept as UTF-8 Base64, and ints are bitwise-complemented, XORed with a per-field
 * constant, or both. The private m_ properties convert on every read and write, and the public
 * properties only read through them. initialize is the single writer: for each key it seeds a
 * temporary with the current decoded value, hands it to the inherited _parse, and stores the
 * result back through the m_ setter. getCombinationData reads the same getters to build one
 * delimited line.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Binary serialization of this class stores the underscore backing fields, so a serialized copy
/// holds the transformed values rather than the plain ones. Changing a field's key or transform
/// changes what such data decodes to.
/// </summary>
[Serializable]
public class NR_parts_mst_tank_base : NR_Base_parts, IItemPropertyMaster {
    /// <summary>type of a tank base (MLConstantEnum.ITEM_TYPE_TANK_BASE numbers).</summary>
    public enum Type
    {
        /// <summary>
        /// Each member takes its number from MLConstantEnum.ITEM_TYPE_TANK_BASE, so a cast between
        /// the two enums keeps the value. UNDERCARRIAGE carries the CHASSIS number.
        /// </summary>
        UNDERCARRIAGE = (int)MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS,
        TURRET = (int)MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET,
    }

    /// <summary>
    /// Identifies the record by the decoded tank_base_id, so it reads null until initialize stores
    /// one.
    /// </summary>
    public string item_id {
        get {
            return tank_base_id;
        }
    }

    /// <summary>
    /// The icon is chosen from the decoded type number alone, so two records with the same type get
    /// the same icon.
    /// </summary>
    public string icon {
        get {
            return MLIcon.GetTankBaseIcon(type);
        }
    }

    /// <summary>
    /// A fixed value that depends on no field of the record.
    /// </summary>
    public int table_type {
        get {
            return 3;
        }
    }

    /// <summary>
    /// Reads m_price directly, so it always equals price.
    /// </summary>
    public int gold_price {
        get {
            return m_price;
        }
    }

    /// <summary>
    /// mt is optional. A missing amount reads as 0 here, while mt itself keeps null, so only mt
    /// tells 0 apart from absent.
    /// </summary>
    public int mt_price {
        get {
            return m_mt == null ? 0 : m_mt.Value;
        }
    }

    /// <summary>
    /// Reverses encodeText: Base64 text back to bytes, then UTF-8 bytes to a string. Null stays
    /// null. A non-null value that is not valid Base64 makes Convert.FromBase64String throw
    /// FormatException.
    /// </summary>
    private static string decodeText(string i_Stored) {
        return i_Stored != null ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(i_Stored)) : null;
    }

    /// <summary>
    /// Null stays null. "A" encodes to "QQ==" and decodes back to "A", so string fields round-trip
    /// through the pair unchanged.
    /// </summary>
    private static string encodeText(string i_Value) {
        return i_Value != null ? Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
    }

    /// <summary>
    /// Each string lives only in its underscore field in encoded form. The m_ property beside it is
    /// the path that encodes on write and decodes on read, and each read builds a fresh decoded
    /// string.
    /// </summary>
    private string _tank_base_id;
    private string m_tank_base_id {get{return decodeText(_tank_base_id);} set { _tank_base_id = encodeText(value);}}
    public string tank_base_id { get { return m_tank_base_id; } }

    private string _name;
    private string m_name {get{return decodeText(_name);} set { _name = encodeText(value);}}
    public string name { get { return m_name; } }

    private int _type;
    /// <summary>
    /// Ints use one of three reversible transforms. XOR with a key works because k ^ (k ^ v) = v,
    /// and complement works because ~~v = v. Combining both stores k ^ ~v and reads ~(k ^ stored).
    /// Each getter must undo exactly its own setter, so editing one side alone corrupts every later
    /// read.
    /// </summary>
    private int m_type {get{return 945979069 ^ _type;} set { _type = 945979069 ^ value;}}
    public int type { get { return m_type; }}

    /// <summary>
    /// This initializer is the bitwise complement of the key, so the getter yields ~(key ^ ~key) =
    /// ~(-1) = 0 before initialize runs. Every nonzero initializer below is built the same way, or
    /// equals its XOR key, and likewise reads as 0.
    /// </summary>
    private int _kind = 1445743178;
    private int m_kind {get{return ~(-1445743179 ^ _kind);} set { _kind = -1445743179 ^ ~value;}}
    public int kind { get { return m_kind; }}

    private int _rarity;
    /// <summary>
    /// A field with no initializer starts at 0 in storage, which does not read as 0. A complement
    /// field like this one reads ~0 = -1, and an XOR-only field reads back its own key, until
    /// initialize writes it.
    /// </summary>
    private int m_rarity {get{return ~_rarity;} set { _rarity = ~value;}}
    public int rarity { get { return m_rarity; }}

    private int _is_disposable;
    private int m_is_disposable {get{return ~(1836842709 ^ _is_disposable);} set { _is_disposable = 1836842709 ^ ~value;}}
    public int is_disposable { get { return m_is_disposable; } }

    private int _price;
    private int m_price {get{return ~(-1975369645 ^ _price);} set { _price = -1975369645 ^ ~value;}}
    public int price { get { return m_price; } }

    private int _sale_price;
    private int m_sale_price {get{return 1588618413 ^ _sale_price;} set { _sale_price = 1588618413 ^ value;}}
    public int sale_price { get { return m_sale_price; }}

    private int? _mt;
    private int? m_mt {
        // Null is kept as null and only a present value is XORed, so both absence and any int
        // round-trip. For example, 7 is stored as key ^ 7 and read back as 7.
        get { return _mt == null ? null : (int?)(430817680 ^ _mt.Value); }
        set { _mt = value == null ? null : (int?)(430817680 ^ value.Value); }
    }
    public int? mt { get { return m_mt; }}

    private int _condition_hr;
    private int m_condition_hr {get{return ~_condition_hr;} set { _condition_hr = ~value;}}
    public int condition_hr { get { return m_condition_hr; }}

    /// <summary>
    /// -1 in storage reads as ~(-1) = 0, so lp starts at 0 rather than the -1 an uninitialized
    /// complement field gives.
    /// </summary>
    private int _lp = -1;
    private int m_lp {get{return ~_lp;} set { _lp = ~value;}}
    public int lp { get { return m_lp; }}

    private int _sp;
    private int m_sp {get{return ~_sp;} set { _sp = ~value;}}
    public int sp { get { return m_sp; }}

    private int _hit;
    private int m_hit {get{return ~_hit;} set { _hit = ~value;}}
    public int hit { get { return m_hit; }}

    private int _offense;
    private int m_offense {get{return 2057162314 ^ _offense;} set { _offense = 2057162314 ^ value;}}
    public int offense { get { return m_offense; }}

    private int _avoidance;
    private int m_avoidance {get{return ~_avoidance;} set { _avoidance = ~value;}}
    public int avoidance { get { return m_avoidance; }}

    private int _defense;
    private int m_defense {get{return 1278756943 ^ _defense;} set { _defense = 1278756943 ^ value;}}
    public int defense { get { return m_defense; }}

    private int _speed;
    private int m_speed {get{return ~_speed;} set { _speed = ~value;}}
    public int speed { get { return m_speed; } }

    private int _critical;
    private int m_critical {get{return 685083121 ^ _critical;} set { _critical = 685083121 ^ value;}}
    public int critical { get { return m_critical; } }

    private int _perception = 1638069761;
    private int m_perception {get{return ~(-1638069762 ^ _perception);} set { _perception = -1638069762 ^ ~value;}}
    public int perception { get { return m_perception; }}

    private int _combat = -1;
    private int m_combat {get{return ~_combat;} set { _combat = ~value;}}
    public int combat { get { return m_combat; }}

    private int _operation = -1483325421;
    private int m_operation {get{return ~(1483325420 ^ _operation);} set { _operation = 1483325420 ^ ~value;}}
    public int operation { get { return m_operation; }}

    /// <summary>
    /// The initializer equals the XOR key itself, so the getter returns key ^ key = 0.
    /// _attach_wheel uses the same pattern.
    /// </summary>
    private int _lucky = -1443412553;
    private int m_lucky {get{return -1443412553 ^ _lucky;} set { _lucky = -1443412553 ^ value;}}
    public int lucky { get { return m_lucky; }}

    private int _attr_normal;
    private int m_attr_normal {get{return ~_attr_normal;} set { _attr_normal = ~value;}}
    public int attr_normal { get { return m_attr_normal; }}

    private int _attr_fire;
    private int m_attr_fire {get{return ~(72798898 ^ _attr_fire);} set { _attr_fire = 72798898 ^ ~value;}}
    public int attr_fire { get { return m_attr_fire; } }

    private int _attr_cold;
    private int m_attr_cold {get{return ~_attr_cold;} set { _attr_cold = ~value;}}
    public int attr_cold { get { return m_attr_cold; }}

    private int _attr_electric;
    private int m_attr_electric {get{return ~_attr_electric;} set { _attr_electric = ~value;}}
    public int attr_electric { get { return m_attr_electric; }}

    private int _attr_lazer;
    private int m_attr_lazer {get{return ~(-1318610899 ^ _attr_lazer);} set { _attr_lazer = -1318610899 ^ ~value;}}
    public int attr_lazer { get { return m_attr_lazer; }}

    private int _attr_sonic;
    private int m_attr_sonic {get{return -950706527 ^ _attr_sonic;} set { _attr_sonic = -950706527 ^ value;}}
    public int attr_sonic { get { return m_attr_sonic; }}

    private int _attr_air;
    private int m_attr_air {get{return ~(-929654939 ^ _attr_air);} set { _attr_air = -929654939 ^ ~value;}}
    public int attr_air { get { return m_attr_air; }}

    private int _attr_water;
    private int m_attr_water {get{return ~_attr_water;} set { _attr_water = ~value;}}
    public int attr_water { get { return m_attr_water; }}

    private int _abnr_poison;
    private int m_abnr_poison {get{return ~(-1839338808 ^ _abnr_poison);} set { _abnr_poison = -1839338808 ^ ~value;}}
    public int abnr_poison { get { return m_abnr_poison; }}

    private int _abnr_acid;
    private int m_abnr_acid {get{return 1109723211 ^ _abnr_acid;} set { _abnr_acid = 1109723211 ^ value;}}
    public int abnr_acid { get { return m_abnr_acid; }}

    private int _abnr_paralysis;
    private int m_abnr_paralysis {get{return ~_abnr_paralysis;} set { _abnr_paralysis = ~value;}}
    public int abnr_paralysis { get { return m_abnr_paralysis; }}

    private int _abnr_sleep;
    private int m_abnr_sleep {get{return ~(390461977 ^ _abnr_sleep);} set { _abnr_sleep = 390461977 ^ ~value;}}
    public int abnr_sleep { get { return m_abnr_sleep; }}

    private int _abnr_chaos;
    private int m_abnr_chaos {get{return 1301837388 ^ _abnr_chaos;} set { _abnr_chaos = 1301837388 ^ value;}}
    public int abnr_chaos { get { return m_abnr_chaos; }}

    private int _abnr_flame;
    private int m_abnr_flame {get{return ~(-2058170325 ^ _abnr_flame);} set { _abnr_flame = -2058170325 ^ ~value;}}
    public int abnr_flame { get { return m_abnr_flame; }}

    private int _abnr_freeze;
    private int m_abnr_freeze {get{return ~_abnr_freeze;} set { _abnr_freeze = ~value;}}
    public int abnr_freeze { get { return m_abnr_freeze; }}

    private int _abnr_exclude;
    private int m_abnr_exclude {get{return ~(178557220 ^ _abnr_exclude);} set { _abnr_exclude = 178557220 ^ ~value;}}
    public int abnr_exclude { get { return m_abnr_exclude; }}

    private int _abnr_gas;
    private int m_abnr_gas {get{return ~_abnr_gas;} set { _abnr_gas = ~value;}}
    public int abnr_gas { get { return m_abnr_gas; }}

    /// <summary>
    /// Skill ids are stored like name, encoded as strings, and a null id stays null through both
    /// transforms.
    /// </summary>
    private string _skill_id_1;
    private string m_skill_id_1 {get{return decodeText(_skill_id_1);} set { _skill_id_1 = encodeText(value);}}
    public string skill_id_1 { get { return m_skill_id_1; } }

    private string _skill_id_2;
    private string m_skill_id_2 {get{return decodeText(_skill_id_2);} set { _skill_id_2 = encodeText(value);}}
    public string skill_id_2 { get { return m_skill_id_2 ; } }

    private string _skill_id_3;
    private string m_skill_id_3 {get{return decodeText(_skill_id_3);} set { _skill_id_3 = encodeText(value);}}
    public string skill_id_3 { get { return m_skill_id_3; }}

    private string _description;
    private string m_description {get{return decodeText(_description);} set { _description = encodeText(value);}}
    public string description { get { return m_description; }}

    private int _attach_weapon_1 = -1;
    private int m_attach_weapon_1 {get{return ~_attach_weapon_1;} set { _attach_weapon_1 = ~value;}}
    public int attach_weapon_1 { get { return m_attach_weapon_1; }}

    private int _attach_weapon_2 = 202312136;
    private int m_attach_weapon_2 {get{return ~(-202312137 ^ _attach_weapon_2);} set { _attach_weapon_2 = -202312137 ^ ~value;}}
    public int attach_weapon_2 { get { return m_attach_weapon_2; }}

    private int _attach_weapon_3 = -668012475;
    private int m_attach_weapon_3 {get{return ~(668012474 ^ _attach_weapon_3);} set { _attach_weapon_3 = 668012474 ^ ~value;}}
    public int attach_weapon_3 { get { return m_attach_weapon_3; }}

    private int _attach_turret = -1;
    private int m_attach_turret {get{return ~_attach_turret;} set { _attach_turret = ~value;}}
    public int attach_turret { get { return m_attach_turret; }}

    private int _attach_wheel = -938078881;
    private int m_attach_wheel {get{return -938078881 ^ _attach_wheel;} set { _attach_wheel = -938078881 ^ value;}}
    public int attach_wheel { get { return m_attach_wheel; }}

    /// <summary>
    /// The whole list is held as one encoded string; nothing in this class splits it into separate
    /// ids.
    /// </summary>
    private string _allowed_tank_id_list;
    private string m_allowed_tank_id_list {get{return decodeText(_allowed_tank_id_list);} set { _allowed_tank_id_list = encodeText(value);}}
    public string allowed_tank_id_list { get { return m_allowed_tank_id_list; }}

    private int _color_change = -1;
    private int m_color_change {get{return ~_color_change;} set { _color_change = ~value;}}
    public int color_change { get { return m_color_change; }}

    private string _model;
    private string m_model {get{return decodeText(_model);} set { _model = encodeText(value);}}
    public string model { get { return m_model; }}

    /// <summary>
    /// Reads fields from i_Data in a fixed key order, one block per field. It returns true only
    /// when every _parse call succeeds. On the first false it returns at once, so fields handled
    /// earlier are already updated and later ones keep their previous values. A failed call can
    /// therefore leave a mix of new and old data.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data) {
        if(i_Data == null) { return false; }
    
        {
            // tmp is seeded with the current decoded value and passed by ref, so whatever _parse
            // leaves in it, changed or not, is written back through the m_ setter and re-encoded.
            // Writing tmp elsewhere would leave the stored field untouched.
            string tmp = m_tank_base_id;
            // String fields pass a flag to _parse. It is true here and for name and description,
            // and false for the skill ids, allowed_tank_id_list and model. The int and int? calls
            // take no flag.
            if(!_parse(ref tmp, i_Data, "tank_base_id", true)) { return false; }
            m_tank_base_id = tmp;
        }
        {
            string tmp = m_name;
            if(!_parse(ref tmp, i_Data, "name", true)) { return false; }
            m_name = tmp;
        }
        {
            // type is stored like every other int, so icon and any comparison with the Type enum
            // go through this decoded value.
            int tmp = m_type;
            if(!_parse(ref tmp, i_Data, "type")) { return false; }
            m_type = tmp;
        }
        {
            int tmp = m_kind;
            if(!_parse(ref tmp, i_Data, "kind")) { return false; }
            m_kind = tmp;
        }
        {
            int tmp = m_rarity;
            if(!_parse(ref tmp, i_Data, "rarity")) { return false; }
            m_rarity = tmp;
        }
        {
            int tmp = m_is_disposable;
            if(!_parse(ref tmp, i_Data, "is_disposable")) { return false; }
            m_is_disposable = tmp;
        }
        {
            int tmp = m_price;
            if(!_parse(ref tmp, i_Data, "price")) { return false; }
            m_price = tmp;
        }
        {
            int tmp = m_sale_price;
            if(!_parse(ref tmp, i_Data, "sale_price")) { return false; }
            m_sale_price = tmp;
        }
        {
            // mt goes through the int? overload. Whatever nullable value _parse leaves, null
            // included, is kept as is by the m_mt setter.
            int? tmp = m_mt;
            if(!_parse(ref tmp, i_Data, "mt")) { return false; }
            m_mt = tmp;
        }
        {
            int tmp = m_condition_hr;
            if(!_parse(ref tmp, i_Data, "condition_hr")) { return false; }
            m_condition_hr = tmp;
        }
        {
            int tmp = m_lp;
            if(!_parse(ref tmp, i_Data, "lp")) { return false; }
            m_lp = tmp;
        }
        {
            int tmp = m_sp;
            if(!_parse(ref tmp, i_Data, "sp")) { return false; }
            m_sp = tmp;
        }
        {
            int tmp = m_hit;
            if(!_parse(ref tmp, i_Data, "hit")) { return false; }
            m_hit = tmp;
        }
        {
            int tmp = m_offense;
            if(!_parse(ref tmp, i_Data, "offense")) { return false; }
            m_offense = tmp;
        }
        {
            int tmp = m_avoidance;
            if(!_parse(ref tmp, i_Data, "avoidance")) { return false; }
            m_avoidance = tmp;
        }
        {
            int tmp = m_defense;
            if(!_parse(ref tmp, i_Data, "defense")) { return false; }
            m_defense = tmp;
        }
        {
            int tmp = m_speed;
            if(!_parse(ref tmp, i_Data, "speed")) { return false; }
            m_speed = tmp;
        }
        {
            int tmp = m_critical;
            if(!_parse(ref tmp, i_Data, "critical")) { return false; }
            m_critical = tmp;
        }
        {
            int tmp = m_perception;
            if(!_parse(ref tmp, i_Data, "perception")) { return false; }
            m_perception = tmp;
        }
        {
            int tmp = m_combat;
            if(!_parse(ref tmp, i_Data, "combat")) { return false; }
            m_combat = tmp;
        }
        {
            int tmp = m_operation;
            if(!_parse(ref tmp, i_Data, "operation")) { return false; }
            m_operation = tmp;
        }
        {
            int tmp = m_lucky;
            if(!_parse(ref tmp, i_Data, "lucky")) { return false; }
            m_lucky = tmp;
        }
        {
            int tmp = m_attr_normal;
            if(!_parse(ref tmp, i_Data, "attr_normal")) { return false; }
            m_attr_normal = tmp;
        }
        {
            int tmp = m_attr_fire;
            if(!_parse(ref tmp, i_Data, "attr_fire")) { return false; }
            m_attr_fire = tmp;
        }
        {
            int tmp = m_attr_cold;
            if(!_parse(ref tmp, i_Data, "attr_cold")) { return false; }
            m_attr_cold = tmp;
        }
        {
            int tmp = m_attr_electric;
            if(!_parse(ref tmp, i_Data, "attr_electric")) { return false; }
            m_attr_electric = tmp;
        }
        {
            int tmp = m_attr_lazer;
            if(!_parse(ref tmp, i_Data, "attr_lazer")) { return false; }
            m_attr_lazer = tmp;
        }
        {
            int tmp = m_attr_sonic;
            if(!_parse(ref tmp, i_Data, "attr_sonic")) { return false; }
            m_attr_sonic = tmp;
        }
        {
            int tmp = m_attr_air;
            if(!_parse(ref tmp, i_Data, "attr_air")) { return false; }
            m_attr_air = tmp;
        }
        {
            int tmp = m_attr_water;
            if(!_parse(ref tmp, i_Data, "attr_water")) { return false; }
            m_attr_water = tmp;
        }
        {
            int tmp = m_abnr_poison;
            if(!_parse(ref tmp, i_Data, "abnr_poison")) { return false; }
            m_abnr_poison = tmp;
        }
        {
            int tmp = m_abnr_acid;
            if(!_parse(ref tmp, i_Data, "abnr_acid")) { return false; }
            m_abnr_acid = tmp;
        }
        {
            int tmp = m_abnr_paralysis;
            if(!_parse(ref tmp, i_Data, "abnr_paralysis")) { return false; }
            m_abnr_paralysis = tmp;
        }
        {
            int tmp = m_abnr_sleep;
            if(!_parse(ref tmp, i_Data, "abnr_sleep")) { return false; }
            m_abnr_sleep = tmp;
        }
        {
            int tmp = m_abnr_chaos;
            if(!_parse(ref tmp, i_Data, "abnr_chaos")) { return false; }
            m_abnr_chaos = tmp;
        }
        {
            int tmp = m_abnr_flame;
            if(!_parse(ref tmp, i_Data, "abnr_flame")) { return false; }
            m_abnr_flame = tmp;
        }
        {
            int tmp = m_abnr_freeze;
            if(!_parse(ref tmp, i_Data, "abnr_freeze")) { return false; }
            m_abnr_freeze = tmp;
        }
        {
            int tmp = m_abnr_exclude;
            if(!_parse(ref tmp, i_Data, "abnr_exclude")) { return false; }
            m_abnr_exclude = tmp;
        }
        {
            int tmp = m_abnr_gas;
            if(!_parse(ref tmp, i_Data, "abnr_gas")) { return false; }
            m_abnr_gas = tmp;
        }
        {
            // Adding a skill slot needs a backing field, an m_ pair, a public getter, a block
            // here, and a slot in getCombinationData, kept in the same order.
            string tmp = m_skill_id_1;
            if(!_parse(ref tmp, i_Data, "skill_id_1", false)) { return false; }
            m_skill_id_1 = tmp;
        }
        {
            string tmp = m_skill_id_2;
            if(!_parse(ref tmp, i_Data, "skill_id_2", false)) { return false; }
            m_skill_id_2 = tmp;
        }
        {
            string tmp = m_skill_id_3;
            if(!_parse(ref tmp, i_Data, "skill_id_3", false)) { return false; }
            m_skill_id_3 = tmp;
        }
        {
            string tmp = m_description;
            if(!_parse(ref tmp, i_Data, "description", true)) { return false; }
            m_description = tmp;
        }
        {
            int tmp = m_attach_weapon_1;
            if(!_parse(ref tmp, i_Data, "attach_weapon_1")) { return false; }
            m_attach_weapon_1 = tmp;
        }
        {
            int tmp = m_attach_weapon_2;
            if(!_parse(ref tmp, i_Data, "attach_weapon_2")) { return false; }
            m_attach_weapon_2 = tmp;
        }
        {
            int tmp = m_attach_weapon_3;
            if(!_parse(ref tmp, i_Data, "attach_weapon_3")) { return false; }
            m_attach_weapon_3 = tmp;
        }
        {
            int tmp = m_attach_turret;
            if(!_parse(ref tmp, i_Data, "attach_turret")) { return false; }
            m_attach_turret = tmp;
        }
        {
            int tmp = m_attach_wheel;
            if(!_parse(ref tmp, i_Data, "attach_wheel")) { return false; }
            m_attach_wheel = tmp;
        }
        {
            string tmp = m_allowed_tank_id_list;
            if(!_parse(ref tmp, i_Data, "allowed_tank_id_list", false)) { return false; }
            m_allowed_tank_id_list = tmp;
        }
        {
            int tmp = m_color_change;
            if(!_parse(ref tmp, i_Data, "color_change")) { return false; }
            m_color_change = tmp;
        }
        {
            // model is the last key read, so it is updated only if every earlier key parsed
            // successfully.
            string tmp = m_model;
            if(!_parse(ref tmp, i_Data, "model", false)) { return false; }
            m_model = tmp;
        }
        // Reached only when no _parse call returned false.
        return true;
    }

    /// <summary>
    /// 各項目の値を[,]区切りで順に格納した文字列。
    /// マスタデータに項目が存在しない場合は、空文字を格納。
    /// 末尾は{;}で締める。
    /// </summary>
    public string getCombinationData() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // Reads each m_ getter in the same order initialize parses: 51 values, 50 commas and a
        // closing semicolon. String concatenation turns a null string or a null mt into nothing,
        // so a record with tank_base_id "T1" and a null name starts "T1,,". Adding or reordering a
        // field here shifts every later position in the line.
        return builder.Append(m_tank_base_id + "," + m_name + "," + m_type + "," + m_kind + "," + m_rarity + "," + m_is_disposable + "," + m_price + "," + m_sale_price + "," + m_mt + "," + m_condition_hr + "," + m_lp + "," + m_sp + "," + m_hit + "," + m_offense + "," + m_avoidance + "," + m_defense + "," + m_speed + "," + m_critical + "," + m_perception + "," + m_combat + "," + m_operation + "," + m_lucky + "," + m_attr_normal + "," + m_attr_fire + "," + m_attr_cold + "," + m_attr_electric + "," + m_attr_lazer + "," + m_attr_sonic + "," + m_attr_air + "," + m_attr_water + "," + m_abnr_poison + "," + m_abnr_acid + "," + m_abnr_paralysis + "," + m_abnr_sleep + "," + m_abnr_chaos + "," + m_abnr_flame + "," + m_abnr_freeze + "," + m_abnr_exclude + "," + m_abnr_gas + "," + m_skill_id_1 + "," + m_skill_id_2 + "," + m_skill_id_3 + "," + m_description + "," + m_attach_weapon_1 + "," + m_attach_weapon_2 + "," + m_attach_weapon_3 + "," + m_attach_turret + "," + m_attach_wheel + "," + m_allowed_tank_id_list + "," + m_color_change + "," + m_model + ";").ToString();
    }
};
