/*
 * Holds one row of a character's starting-status table: ids, class, gender, level, stats, bonus
 * values, elemental and status-ailment values, starting skill and equipment ids, and a battle
 * logic id. Every value sits in memory only in an encoded enc_ field. Each column has a dec_
 * property that encodes on set and decodes on get, an m_ property that passes through to it, and a
 * public read-only getter that reads dec_ directly. initialize fills every column from a
 * dictionary through m_ setters, stopping at the first failure. getCombinationData reads them back
 * through m_ getters into one comma-separated line.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 @brief NR_paerts_mst_init_characterテーブル処理用 Value領域
 * 
 * @date 2013/03/29  (Fri) 12:00:00
 * @date_finish-------(Fri) --:--:--
*/

/**********************
 * 定義無しテーブル
 * ******************/
/// init_character_id		 キャラクター初期ステータスID
/// character_class
/// gender			 性別
/// level				 レベル
/// exp				 経験値
/// skill_pts			 スキルポイント
/// state				 状態
/// lp					 LP
/// hp					 HP
/// perception			 知覚
/// combat				 戦闘
/// operation			 操縦
/// lucky				 幸運
/// gloss				 光沢
/// bonus_attr_1			 初期ボーナス属性1
/// bonus_attr_val_1			 初期ボーナス属性値1
/// bonus_attr_2			 初期ボーナス属性2
/// bonus_attr_val_2			 初期ボーナス属性値2
/// bonus_type			 初期武器ボーナス属性
/// bonus_type_val		 初期武器ボーナス属性値
/// attr_normal			 物理テクニック属性値
/// attr_fire			 火属性テクニック属性値
/// attr_cold			 氷属性テクニック属性値
/// attr_electric		 雷属性テクニック属性値
/// attr_lazer			 光属性テクニック属性値
/// attr_sonic			 超音波属性テクニック属性値
/// attr_air			 風属性テクニック属性値
/// attr_water			 水属性テクニック属性値
/// abnr_poison			 毒状態異常値
/// abnr_acid			 酸化状態異常値
/// abnr_paralysis		 麻痺状態異常値
/// abnr_sleep			 睡眠状態異常値
/// abnr_chaos			 混乱状態異常値
/// abnr_flame			 炎状態異常値
/// abnr_freeze			 凍結状態異常値
/// abnr_exclude			 除外状態異常値
/// abnr_gas			 ガス状態異常値
/// skill_detail_id_1	 スキルマスタID1
/// skill_detail_id_2	 スキルマスタID2
/// skill_detail_id_3	 スキルマスタID3
/// skill_detail_id_4	 スキルマスタID4
/// init_weapon_id_1	 初期所持武器ID1
/// init_weapon_id_2	 初期所持武器ID2
/// init_weapon_id_3	 初期所持武器ID3
/// init_head_id		 初期所持防具ID(頭部)
/// init_upper_body_id	 初期所持防具ID(胴体上部)
/// init_hand_id		 初期所持防具ID(手)
/// init_lower_body_id	 初期所持防具ID(胴体下部)
/// init_foot_id		 初期所持防具ID(足)
/// init_upper_accessory_id	 初期所持アクセサリID(腕)
/// init_lower_accessory_id	 初期所持アクセサリID(腰)
/// init_face_accessory_id	 初期所持アクセサリID(顔)
/// battle_id			 バトルロジックID
[System.Serializable]
public class NR_parts_mst_init_character : NR_Base_parts
{
	/// <summary>
	/// Base64 of the UTF-8 bytes of the row id; stays null until initialize assigns a non-null
	/// value. Read it only through dec_init_character_id, since the raw field is never plain text.
	/// </summary>
	private string enc_init_character_id;
	/// <summary>
	/// Each int enc_ field holds the encoded form of its column, so reading the field directly
	/// gives a meaningless number. The matching dec_ property is the only place that knows that
	/// column's formula.
	/// </summary>
	private int enc_character_class;
	private int enc_gender;
	private int enc_level;
	private int enc_exp;
	private int enc_state;
	private int enc_lp;
	private int enc_hp;
	private int enc_perception;
	private int enc_combat;
	private int enc_operation;
	private int enc_lucky;
	private int enc_attr_normal;
	private int enc_attr_fire;
	private int enc_attr_cold;
	private int enc_attr_electric;
	private int enc_attr_lazer;
	private int enc_attr_sonic;
	private int enc_attr_air;
	private int enc_attr_water;
	private int enc_abnr_poison;
	private int enc_abnr_acid;
	private int enc_abnr_paralysis;
	private int enc_abnr_sleep;
	private int enc_abnr_chaos;
	private int enc_abnr_flame;
	private int enc_abnr_freeze;
	private int enc_abnr_exclude;
	private int enc_abnr_gas;
	/// <summary>
	/// The id columns from here down are stored like enc_init_character_id, as Base64 text or null.
	/// </summary>
	private string enc_skill_detail_id_1;
	private string enc_skill_detail_id_2;
	private string enc_skill_detail_id_3;
	private string enc_skill_detail_id_4;
	private string enc_init_weapon_id_1;
	private string enc_init_weapon_id_2;
	private string enc_init_weapon_id_3;
	private string enc_init_head_id;
	private string enc_init_upper_body_id;
	private string enc_init_hand_id;
	private string enc_init_lower_body_id;
	private string enc_init_foot_id;
	private string enc_init_upper_accessory_id;
	private string enc_init_lower_accessory_id;
	private string enc_init_face_accessory_id;
	private string enc_battle_id;
	/// <summary>
	/// These initializers are written in encoded form, so the readable default of each column is
	/// what its dec_ getter returns, not the literal shown. To change a default, write the encoded
	/// value for the new number; writing the plain number would read back as something else.
	/// </summary>
	private int enc_skill_pts = -1;
	private int enc_gloss = -1;
	private int enc_bonus_attr_1 = -1087915358;
	private int enc_bonus_attr_val_1 = -1136776569;
	private int enc_bonus_attr_2 = -1713706817;
	private int enc_bonus_attr_val_2 = 1696864264;
	private int enc_bonus_type = 2033798579;
	private int enc_bonus_type_val = 97358777;

	/// <summary>
	/// Reverses encodeString: Base64 text to bytes, then bytes to a UTF-8 string. Null passes
	/// through as null, and text that is not valid Base64 makes Convert.FromBase64String throw a
	/// FormatException, which nothing here catches.
	/// </summary>
	private static string decodeString(string i_Encoded)
	{
		return i_Encoded != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(i_Encoded)) : null;
	}
	/// <summary>
	/// Stores a string as Base64 of its UTF-8 bytes, so any text, including non-ASCII characters,
	/// round-trips exactly through decodeString. Null stays null instead of throwing.
	/// </summary>
	private static string encodeString(string i_Value)
	{
		return i_Value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
	}

	/// <summary>
	/// Each get decodes and each set encodes again, so every read of a string column allocates a
	/// new string and nothing keeps a decoded copy between calls.
	/// </summary>
	private string dec_init_character_id {
		get {return decodeString(enc_init_character_id);}
		set {enc_init_character_id = encodeString(value);}
	}
	/// <summary>
	/// A pure pass-through to dec_. initialize and getCombinationData use the m_ names, so a
	/// column's formula lives only in its dec_ property.
	/// </summary>
	private string m_init_character_id {
		get {return dec_init_character_id;}
		set {dec_init_character_id = value;}
	}
	/// <summary>
	/// Read-only to callers: without a public setter, initialize is the only path in this class
	/// that changes a value after construction.
	/// </summary>
	public string init_character_id {
		get {return dec_init_character_id;}
	}
	/// <summary>
	/// Encodes as K ^ ~v and decodes as ~(K ^ enc). XOR with the same K cancels out, and a double
	/// complement cancels too, so every int, negatives and int.MinValue/MaxValue included,
	/// round-trips without overflow. Example with K = 5: storing 3 gives 5 ^ -4 = -7, and reading
	/// gives ~(5 ^ -7) = ~(-4) = 3.
	/// </summary>
	private int dec_character_class {
		get {return ~(673706512 ^ enc_character_class);}
		set {enc_character_class = 673706512 ^ ~value;}
	}
	private int m_character_class {
		get {return dec_character_class;}
		set {dec_character_class = value;}
	}
	public int character_class {
		get {return dec_character_class;}
	}
	/// <summary>
	/// Complement only: storing 3 keeps -4, and reading -4 gives 3 again. The formula is its own
	/// inverse.
	/// </summary>
	private int dec_gender {
		get {return ~enc_gender;}
		set {enc_gender = ~value;}
	}
	private int m_gender {
		get {return dec_gender;}
		set {dec_gender = value;}
	}
	public int gender {
		get {return dec_gender;}
	}
	/// <summary>
	/// Same K ^ ~v pattern as dec_character_class, with its own constant. The getter and setter
	/// must use the same constant, or values will not read back as written.
	/// </summary>
	private int dec_level {
		get {return ~(185470256 ^ enc_level);}
		set {enc_level = 185470256 ^ ~value;}
	}
	private int m_level {
		get {return dec_level;}
		set {dec_level = value;}
	}
	public int level {
		get {return dec_level;}
	}
	/// <summary>
	/// XOR only, without complement: applying the same constant twice restores the value, so enc =
	/// K ^ v and v = K ^ enc.
	/// </summary>
	private int dec_exp {
		get {return 207362850 ^ enc_exp;}
		set {enc_exp = 207362850 ^ value;}
	}
	private int m_exp {
		get {return dec_exp;}
		set {dec_exp = value;}
	}
	public int exp {
		get {return dec_exp;}
	}
	/// <summary>
	/// Complement-only column. Its encoded field initializer is not zero, so a row whose skill_pts
	/// key is never applied keeps whatever default that initializer decodes to.
	/// </summary>
	private int dec_skill_pts {
		get {return ~enc_skill_pts;}
		set {enc_skill_pts = ~value;}
	}
	private int m_skill_pts {
		get {return dec_skill_pts;}
		set {dec_skill_pts = value;}
	}
	public int skill_pts {
		get {return dec_skill_pts;}
	}
	/// <summary>
	/// Complement-only, like dec_gender.
	/// </summary>
	private int dec_state {
		get {return ~enc_state;}
		set {enc_state = ~value;}
	}
	private int m_state {
		get {return dec_state;}
		set {dec_state = value;}
	}
	public int state {
		get {return dec_state;}
	}
	/// <summary>
	/// Complement-only, like dec_gender.
	/// </summary>
	private int dec_lp {
		get {return ~enc_lp;}
		set {enc_lp = ~value;}
	}
	private int m_lp {
		get {return dec_lp;}
		set {dec_lp = value;}
	}
	public int lp {
		get {return dec_lp;}
	}
	/// <summary>
	/// A negative constant behaves exactly like a positive one here, because XOR and complement
	/// work on all 32 bits regardless of sign.
	/// </summary>
	private int dec_hp {
		get {return ~(-989762634 ^ enc_hp);}
		set {enc_hp = -989762634 ^ ~value;}
	}
	private int m_hp {
		get {return dec_hp;}
		set {dec_hp = value;}
	}
	public int hp {
		get {return dec_hp;}
	}
	/// <summary>
	/// XOR-only pattern, like dec_exp.
	/// </summary>
	private int dec_perception {
		get {return 2024030161 ^ enc_perception;}
		set {enc_perception = 2024030161 ^ value;}
	}
	private int m_perception {
		get {return dec_perception;}
		set {dec_perception = value;}
	}
	public int perception {
		get {return dec_perception;}
	}
	/// <summary>
	/// Complement-and-XOR pattern, like dec_character_class.
	/// </summary>
	private int dec_combat {
		get {return ~(1356194412 ^ enc_combat);}
		set {enc_combat = 1356194412 ^ ~value;}
	}
	private int m_combat {
		get {return dec_combat;}
		set {dec_combat = value;}
	}
	public int combat {
		get {return dec_combat;}
	}
	/// <summary>
	/// XOR-only with a negative constant; any int still round-trips.
	/// </summary>
	private int dec_operation {
		get {return -1439115919 ^ enc_operation;}
		set {enc_operation = -1439115919 ^ value;}
	}
	private int m_operation {
		get {return dec_operation;}
		set {dec_operation = value;}
	}
	public int operation {
		get {return dec_operation;}
	}
	/// <summary>
	/// Complement-and-XOR pattern, like dec_character_class.
	/// </summary>
	private int dec_lucky {
		get {return ~(859296192 ^ enc_lucky);}
		set {enc_lucky = 859296192 ^ ~value;}
	}
	private int m_lucky {
		get {return dec_lucky;}
		set {dec_lucky = value;}
	}
	public int lucky {
		get {return dec_lucky;}
	}
	/// <summary>
	/// Complement-only, with a non-zero encoded initializer, so the same default caution as
	/// skill_pts applies.
	/// </summary>
	private int dec_gloss {
		get {return ~enc_gloss;}
		set {enc_gloss = ~value;}
	}
	private int m_gloss {
		get {return dec_gloss;}
		set {dec_gloss = value;}
	}
	public int gloss {
		get {return dec_gloss;}
	}
	/// <summary>
	/// The constant here and the encoded initializer of enc_bonus_attr_1 are two different numbers
	/// that together fix the default. Editing one without the other changes what this column reads
	/// before initialize runs.
	/// </summary>
	private int dec_bonus_attr_1 {
		get {return ~(1087915357 ^ enc_bonus_attr_1);}
		set {enc_bonus_attr_1 = 1087915357 ^ ~value;}
	}
	private int m_bonus_attr_1 {
		get {return dec_bonus_attr_1;}
		set {dec_bonus_attr_1 = value;}
	}
	public int bonus_attr_1 {
		get {return dec_bonus_attr_1;}
	}
	/// <summary>
	/// XOR-only pattern. Its default likewise depends on the encoded initializer of
	/// enc_bonus_attr_val_1.
	/// </summary>
	private int dec_bonus_attr_val_1 {
		get {return -1136776569 ^ enc_bonus_attr_val_1;}
		set {enc_bonus_attr_val_1 = -1136776569 ^ value;}
	}
	private int m_bonus_attr_val_1 {
		get {return dec_bonus_attr_val_1;}
		set {dec_bonus_attr_val_1 = value;}
	}
	public int bonus_attr_val_1 {
		get {return dec_bonus_attr_val_1;}
	}
	/// <summary>
	/// Complement-and-XOR pattern. The encoded initializer of enc_bonus_attr_2 is tied to this
	/// constant.
	/// </summary>
	private int dec_bonus_attr_2 {
		get {return ~(1713706816 ^ enc_bonus_attr_2);}
		set {enc_bonus_attr_2 = 1713706816 ^ ~value;}
	}
	private int m_bonus_attr_2 {
		get {return dec_bonus_attr_2;}
		set {dec_bonus_attr_2 = value;}
	}
	public int bonus_attr_2 {
		get {return dec_bonus_attr_2;}
	}
	/// <summary>
	/// XOR-only pattern tied to the encoded initializer of enc_bonus_attr_val_2.
	/// </summary>
	private int dec_bonus_attr_val_2 {
		get {return 1696864264 ^ enc_bonus_attr_val_2;}
		set {enc_bonus_attr_val_2 = 1696864264 ^ value;}
	}
	private int m_bonus_attr_val_2 {
		get {return dec_bonus_attr_val_2;}
		set {dec_bonus_attr_val_2 = value;}
	}
	public int bonus_attr_val_2 {
		get {return dec_bonus_attr_val_2;}
	}
	/// <summary>
	/// Complement-and-XOR with a negative constant, tied to the encoded initializer of
	/// enc_bonus_type.
	/// </summary>
	private int dec_bonus_type {
		get {return ~(-2033798580 ^ enc_bonus_type);}
		set {enc_bonus_type = -2033798580 ^ ~value;}
	}
	private int m_bonus_type {
		get {return dec_bonus_type;}
		set {dec_bonus_type = value;}
	}
	public int bonus_type {
		get {return dec_bonus_type;}
	}
	/// <summary>
	/// XOR-only pattern tied to the encoded initializer of enc_bonus_type_val.
	/// </summary>
	private int dec_bonus_type_val {
		get {return 97358777 ^ enc_bonus_type_val;}
		set {enc_bonus_type_val = 97358777 ^ value;}
	}
	private int m_bonus_type_val {
		get {return dec_bonus_type_val;}
		set {dec_bonus_type_val = value;}
	}
	public int bonus_type_val {
		get {return dec_bonus_type_val;}
	}
	/// <summary>
	/// The elemental attr_ columns from here mix the three encodings: complement-and-XOR,
	/// complement only, and XOR only, each with its own constant where one is used.
	/// </summary>
	private int dec_attr_normal {
		get {return ~(2033124048 ^ enc_attr_normal);}
		set {enc_attr_normal = 2033124048 ^ ~value;}
	}
	private int m_attr_normal {
		get {return dec_attr_normal;}
		set {dec_attr_normal = value;}
	}
	public int attr_normal {
		get {return dec_attr_normal;}
	}
	private int dec_attr_fire {
		get {return ~(5256149 ^ enc_attr_fire);}
		set {enc_attr_fire = 5256149 ^ ~value;}
	}
	private int m_attr_fire {
		get {return dec_attr_fire;}
		set {dec_attr_fire = value;}
	}
	public int attr_fire {
		get {return dec_attr_fire;}
	}
	/// <summary>
	/// Complement-only column.
	/// </summary>
	private int dec_attr_cold {
		get {return ~enc_attr_cold;}
		set {enc_attr_cold = ~value;}
	}
	private int m_attr_cold {
		get {return dec_attr_cold;}
		set {dec_attr_cold = value;}
	}
	public int attr_cold {
		get {return dec_attr_cold;}
	}
	private int dec_attr_electric {
		get {return ~(1006520861 ^ enc_attr_electric);}
		set {enc_attr_electric = 1006520861 ^ ~value;}
	}
	private int m_attr_electric {
		get {return dec_attr_electric;}
		set {dec_attr_electric = value;}
	}
	public int attr_electric {
		get {return dec_attr_electric;}
	}
	/// <summary>
	/// Complement-only column.
	/// </summary>
	private int dec_attr_lazer {
		get {return ~enc_attr_lazer;}
		set {enc_attr_lazer = ~value;}
	}
	private int m_attr_lazer {
		get {return dec_attr_lazer;}
		set {dec_attr_lazer = value;}
	}
	public int attr_lazer {
		get {return dec_attr_lazer;}
	}
	private int dec_attr_sonic {
		get {return ~(-510525342 ^ enc_attr_sonic);}
		set {enc_attr_sonic = -510525342 ^ ~value;}
	}
	private int m_attr_sonic {
		get {return dec_attr_sonic;}
		set {dec_attr_sonic = value;}
	}
	public int attr_sonic {
		get {return dec_attr_sonic;}
	}
	private int dec_attr_air {
		get {return ~(1745491888 ^ enc_attr_air);}
		set {enc_attr_air = 1745491888 ^ ~value;}
	}
	private int m_attr_air {
		get {return dec_attr_air;}
		set {dec_attr_air = value;}
	}
	public int attr_air {
		get {return dec_attr_air;}
	}
	/// <summary>
	/// Complement-only column.
	/// </summary>
	private int dec_attr_water {
		get {return ~enc_attr_water;}
		set {enc_attr_water = ~value;}
	}
	private int m_attr_water {
		get {return dec_attr_water;}
		set {dec_attr_water = value;}
	}
	public int attr_water {
		get {return dec_attr_water;}
	}
	/// <summary>
	/// The abnr_ columns from here use the same three encodings. Check each getter before copying
	/// its formula to a new column.
	/// </summary>
	private int dec_abnr_poison {
		get {return ~enc_abnr_poison;}
		set {enc_abnr_poison = ~value;}
	}
	private int m_abnr_poison {
		get {return dec_abnr_poison;}
		set {dec_abnr_poison = value;}
	}
	public int abnr_poison {
		get {return dec_abnr_poison;}
	}
	/// <summary>
	/// XOR-only with a negative constant.
	/// </summary>
	private int dec_abnr_acid {
		get {return -814283248 ^ enc_abnr_acid;}
		set {enc_abnr_acid = -814283248 ^ value;}
	}
	private int m_abnr_acid {
		get {return dec_abnr_acid;}
		set {dec_abnr_acid = value;}
	}
	public int abnr_acid {
		get {return dec_abnr_acid;}
	}
	private int dec_abnr_paralysis {
		get {return ~(-472207578 ^ enc_abnr_paralysis);}
		set {enc_abnr_paralysis = -472207578 ^ ~value;}
	}
	private int m_abnr_paralysis {
		get {return dec_abnr_paralysis;}
		set {dec_abnr_paralysis = value;}
	}
	public int abnr_paralysis {
		get {return dec_abnr_paralysis;}
	}
	private int dec_abnr_sleep {
		get {return ~(-1228720090 ^ enc_abnr_sleep);}
		set {enc_abnr_sleep = -1228720090 ^ ~value;}
	}
	private int m_abnr_sleep {
		get {return dec_abnr_sleep;}
		set {dec_abnr_sleep = value;}
	}
	public int abnr_sleep {
		get {return dec_abnr_sleep;}
	}
	private int dec_abnr_chaos {
		get {return ~enc_abnr_chaos;}
		set {enc_abnr_chaos = ~value;}
	}
	private int m_abnr_chaos {
		get {return dec_abnr_chaos;}
		set {dec_abnr_chaos = value;}
	}
	public int abnr_chaos {
		get {return dec_abnr_chaos;}
	}
	private int dec_abnr_flame {
		get {return ~enc_abnr_flame;}
		set {enc_abnr_flame = ~value;}
	}
	private int m_abnr_flame {
		get {return dec_abnr_flame;}
		set {dec_abnr_flame = value;}
	}
	public int abnr_flame {
		get {return dec_abnr_flame;}
	}
	/// <summary>
	/// XOR-only pattern.
	/// </summary>
	private int dec_abnr_freeze {
		get {return -204886762 ^ enc_abnr_freeze;}
		set {enc_abnr_freeze = -204886762 ^ value;}
	}
	private int m_abnr_freeze {
		get {return dec_abnr_freeze;}
		set {dec_abnr_freeze = value;}
	}
	public int abnr_freeze {
		get {return dec_abnr_freeze;}
	}
	/// <summary>
	/// XOR-only pattern.
	/// </summary>
	private int dec_abnr_exclude {
		get {return 2043777175 ^ enc_abnr_exclude;}
		set {enc_abnr_exclude = 2043777175 ^ value;}
	}
	private int m_abnr_exclude {
		get {return dec_abnr_exclude;}
		set {dec_abnr_exclude = value;}
	}
	public int abnr_exclude {
		get {return dec_abnr_exclude;}
	}
	private int dec_abnr_gas {
		get {return ~enc_abnr_gas;}
		set {enc_abnr_gas = ~value;}
	}
	private int m_abnr_gas {
		get {return dec_abnr_gas;}
		set {dec_abnr_gas = value;}
	}
	public int abnr_gas {
		get {return dec_abnr_gas;}
	}
	/// <summary>
	/// The skill, equipment and battle id columns from here all use decodeString/encodeString, so a
	/// null id stays null and an empty slot keeps whatever string _parse writes.
	/// </summary>
	private string dec_skill_detail_id_1 {
		get {return decodeString(enc_skill_detail_id_1);}
		set {enc_skill_detail_id_1 = encodeString(value);}
	}
	private string m_skill_detail_id_1 {
		get {return dec_skill_detail_id_1;}
		set {dec_skill_detail_id_1 = value;}
	}
	public string skill_detail_id_1 {
		get {return dec_skill_detail_id_1;}
	}
	private string dec_skill_detail_id_2 {
		get {return decodeString(enc_skill_detail_id_2);}
		set {enc_skill_detail_id_2 = encodeString(value);}
	}
	private string m_skill_detail_id_2 {
		get {return dec_skill_detail_id_2;}
		set {dec_skill_detail_id_2 = value;}
	}
	public string skill_detail_id_2 {
		get {return dec_skill_detail_id_2;}
	}
	private string dec_skill_detail_id_3 {
		get {return decodeString(enc_skill_detail_id_3);}
		set {enc_skill_detail_id_3 = encodeString(value);}
	}
	private string m_skill_detail_id_3 {
		get {return dec_skill_detail_id_3;}
		set {dec_skill_detail_id_3 = value;}
	}
	public string skill_detail_id_3 {
		get {return dec_skill_detail_id_3;}
	}
	private string dec_skill_detail_id_4 {
		get {return decodeString(enc_skill_detail_id_4);}
		set {enc_skill_detail_id_4 = encodeString(value);}
	}
	private string m_skill_detail_id_4 {
		get {return dec_skill_detail_id_4;}
		set {dec_skill_detail_id_4 = value;}
	}
	public string skill_detail_id_4 {
		get {return dec_skill_detail_id_4;}
	}
	/// <summary>
	/// Equipment id columns follow the same string pattern as the skill ids.
	/// </summary>
	private string dec_init_weapon_id_1 {
		get {return decodeString(enc_init_weapon_id_1);}
		set {enc_init_weapon_id_1 = encodeString(value);}
	}
	private string m_init_weapon_id_1 {
		get {return dec_init_weapon_id_1;}
		set {dec_init_weapon_id_1 = value;}
	}
	public string init_weapon_id_1 {
		get {return dec_init_weapon_id_1;}
	}
	private string dec_init_weapon_id_2 {
		get {return decodeString(enc_init_weapon_id_2);}
		set {enc_init_weapon_id_2 = encodeString(value);}
	}
	private string m_init_weapon_id_2 {
		get {return dec_init_weapon_id_2;}
		set {dec_init_weapon_id_2 = value;}
	}
	public string init_weapon_id_2 {
		get {return dec_init_weapon_id_2;}
	}
	private string dec_init_weapon_id_3 {
		get {return decodeString(enc_init_weapon_id_3);}
		set {enc_init_weapon_id_3 = encodeString(value);}
	}
	private string m_init_weapon_id_3 {
		get {return dec_init_weapon_id_3;}
		set {dec_init_weapon_id_3 = value;}
	}
	public string init_weapon_id_3 {
		get {return dec_init_weapon_id_3;}
	}
	/// <summary>
	/// Armor and accessory slot ids follow the same string pattern.
	/// </summary>
	private string dec_init_head_id {
		get {return decodeString(enc_init_head_id);}
		set {enc_init_head_id = encodeString(value);}
	}
	private string m_init_head_id {
		get {return dec_init_head_id;}
		set {dec_init_head_id = value;}
	}
	public string init_head_id {
		get {return dec_init_head_id;}
	}
	private string dec_init_upper_body_id {
		get {return decodeString(enc_init_upper_body_id);}
		set {enc_init_upper_body_id = encodeString(value);}
	}
	private string m_init_upper_body_id {
		get {return dec_init_upper_body_id;}
		set {dec_init_upper_body_id = value;}
	}
	public string init_upper_body_id {
		get {return dec_init_upper_body_id;}
	}
	private string dec_init_hand_id {
		get {return decodeString(enc_init_hand_id);}
		set {enc_init_hand_id = encodeString(value);}
	}
	private string m_init_hand_id {
		get {return dec_init_hand_id;}
		set {dec_init_hand_id = value;}
	}
	public string init_hand_id {
		get {return dec_init_hand_id;}
	}
	private string dec_init_lower_body_id {
		get {return decodeString(enc_init_lower_body_id);}
		set {enc_init_lower_body_id = encodeString(value);}
	}
	private string m_init_lower_body_id {
		get {return dec_init_lower_body_id;}
		set {dec_init_lower_body_id = value;}
	}
	public string init_lower_body_id {
		get {return dec_init_lower_body_id;}
	}
	private string dec_init_foot_id {
		get {return decodeString(enc_init_foot_id);}
		set {enc_init_foot_id = encodeString(value);}
	}
	private string m_init_foot_id {
		get {return dec_init_foot_id;}
		set {dec_init_foot_id = value;}
	}
	public string init_foot_id {
		get {return dec_init_foot_id;}
	}
	private string dec_init_upper_accessory_id {
		get {return decodeString(enc_init_upper_accessory_id);}
		set {enc_init_upper_accessory_id = encodeString(value);}
	}
	private string m_init_upper_accessory_id {
		get {return dec_init_upper_accessory_id;}
		set {dec_init_upper_accessory_id = value;}
	}
	public string init_upper_accessory_id {
		get {return dec_init_upper_accessory_id;}
	}
	private string dec_init_lower_accessory_id {
		get {return decodeString(enc_init_lower_accessory_id);}
		set {enc_init_lower_accessory_id = encodeString(value);}
	}
	private string m_init_lower_accessory_id {
		get {return dec_init_lower_accessory_id;}
		set {dec_init_lower_accessory_id = value;}
	}
	public string init_lower_accessory_id {
		get {return dec_init_lower_accessory_id;}
	}
	private string dec_init_face_accessory_id {
		get {return decodeString(enc_init_face_accessory_id);}
		set {enc_init_face_accessory_id = encodeString(value);}
	}
	private string m_init_face_accessory_id {
		get {return dec_init_face_accessory_id;}
		set {dec_init_face_accessory_id = value;}
	}
	public string init_face_accessory_id {
		get {return dec_init_face_accessory_id;}
	}
	/// <summary>
	/// Last column. It is also the last one parsed in initialize and the one followed by the ';'
	/// terminator in getCombinationData.
	/// </summary>
	private string dec_battle_id {
		get {return decodeString(enc_battle_id);}
		set {enc_battle_id = encodeString(value);}
	}
	private string m_battle_id {
		get {return dec_battle_id;}
		set {dec_battle_id = value;}
	}
	public string battle_id {
		get {return dec_battle_id;}
	}
	/// <summary>
	/// Fills every column from i_Data, keyed by the column name. Each column's current decoded
	/// value is loaded into a temporary, passed by ref to the inherited _parse, and the result is
	/// written back through the m_ setter, which encodes it again. Any failing _parse returns false
	/// at once, so columns already assigned keep their new values and later ones keep their
	/// previous values; a false result can leave the row half-updated.
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary is rejected before any column changes, so the row keeps its existing
		// values.
		if (null == i_Data) {
			return false;
		}

		// One string and one int temporary are reused for every column. Each is reloaded from the
		// column before its _parse call, so no value leaks from one column into the next.
		string strValue;
		int intValue;

		// init_character_id is parsed first and is the only call given true as the last argument.
		// The string columns further down all pass false.
		strValue = m_init_character_id;
		if (!_parse(ref strValue, i_Data, "init_character_id", true)) { return false; }
		m_init_character_id = strValue;
		// Int columns go through the overload without the extra flag, in the same order as the
		// enc_ list and as getCombinationData.
		intValue = m_character_class;
		if (!_parse(ref intValue, i_Data, "character_class")) { return false; }
		m_character_class = intValue;
		intValue = m_gender;
		if (!_parse(ref intValue, i_Data, "gender")) { return false; }
		m_gender = intValue;
		intValue = m_level;
		if (!_parse(ref intValue, i_Data, "level")) { return false; }
		m_level = intValue;
		intValue = m_exp;
		if (!_parse(ref intValue, i_Data, "exp")) { return false; }
		m_exp = intValue;
		// skill_pts starts from its decoded default, not zero, so that default is what the ref
		// argument carries into _parse.
		intValue = m_skill_pts;
		if (!_parse(ref intValue, i_Data, "skill_pts")) { return false; }
		m_skill_pts = intValue;
		intValue = m_state;
		if (!_parse(ref intValue, i_Data, "state")) { return false; }
		m_state = intValue;
		intValue = m_lp;
		if (!_parse(ref intValue, i_Data, "lp")) { return false; }
		m_lp = intValue;
		intValue = m_hp;
		if (!_parse(ref intValue, i_Data, "hp")) { return false; }
		m_hp = intValue;
		intValue = m_perception;
		if (!_parse(ref intValue, i_Data, "perception")) { return false; }
		m_perception = intValue;
		intValue = m_combat;
		if (!_parse(ref intValue, i_Data, "combat")) { return false; }
		m_combat = intValue;
		intValue = m_operation;
		if (!_parse(ref intValue, i_Data, "operation")) { return false; }
		m_operation = intValue;
		intValue = m_lucky;
		if (!_parse(ref intValue, i_Data, "lucky")) { return false; }
		m_lucky = intValue;
		// gloss, like skill_pts, starts from its initializer's decoded default.
		intValue = m_gloss;
		if (!_parse(ref intValue, i_Data, "gloss")) { return false; }
		m_gloss = intValue;
		// The bonus columns also start from defaults set by their encoded initializers.
		intValue = m_bonus_attr_1;
		if (!_parse(ref intValue, i_Data, "bonus_attr_1")) { return false; }
		m_bonus_attr_1 = intValue;
		intValue = m_bonus_attr_val_1;
		if (!_parse(ref intValue, i_Data, "bonus_attr_val_1")) { return false; }
		m_bonus_attr_val_1 = intValue;
		intValue = m_bonus_attr_2;
		if (!_parse(ref intValue, i_Data, "bonus_attr_2")) { return false; }
		m_bonus_attr_2 = intValue;
		intValue = m_bonus_attr_val_2;
		if (!_parse(ref intValue, i_Data, "bonus_attr_val_2")) { return false; }
		m_bonus_attr_val_2 = intValue;
		intValue = m_bonus_type;
		if (!_parse(ref intValue, i_Data, "bonus_type")) { return false; }
		m_bonus_type = intValue;
		intValue = m_bonus_type_val;
		if (!_parse(ref intValue, i_Data, "bonus_type_val")) { return false; }
		m_bonus_type_val = intValue;
		// The elemental attribute columns.
		intValue = m_attr_normal;
		if (!_parse(ref intValue, i_Data, "attr_normal")) { return false; }
		m_attr_normal = intValue;
		intValue = m_attr_fire;
		if (!_parse(ref intValue, i_Data, "attr_fire")) { return false; }
		m_attr_fire = intValue;
		intValue = m_attr_cold;
		if (!_parse(ref intValue, i_Data, "attr_cold")) { return false; }
		m_attr_cold = intValue;
		intValue = m_attr_electric;
		if (!_parse(ref intValue, i_Data, "attr_electric")) { return false; }
		m_attr_electric = intValue;
		intValue = m_attr_lazer;
		if (!_parse(ref intValue, i_Data, "attr_lazer")) { return false; }
		m_attr_lazer = intValue;
		intValue = m_attr_sonic;
		if (!_parse(ref intValue, i_Data, "attr_sonic")) { return false; }
		m_attr_sonic = intValue;
		intValue = m_attr_air;
		if (!_parse(ref intValue, i_Data, "attr_air")) { return false; }
		m_attr_air = intValue;
		intValue = m_attr_water;
		if (!_parse(ref intValue, i_Data, "attr_water")) { return false; }
		m_attr_water = intValue;
		// The status-ailment columns.
		intValue = m_abnr_poison;
		if (!_parse(ref intValue, i_Data, "abnr_poison")) { return false; }
		m_abnr_poison = intValue;
		intValue = m_abnr_acid;
		if (!_parse(ref intValue, i_Data, "abnr_acid")) { return false; }
		m_abnr_acid = intValue;
		intValue = m_abnr_paralysis;
		if (!_parse(ref intValue, i_Data, "abnr_paralysis")) { return false; }
		m_abnr_paralysis = intValue;
		intValue = m_abnr_sleep;
		if (!_parse(ref intValue, i_Data, "abnr_sleep")) { return false; }
		m_abnr_sleep = intValue;
		intValue = m_abnr_chaos;
		if (!_parse(ref intValue, i_Data, "abnr_chaos")) { return false; }
		m_abnr_chaos = intValue;
		intValue = m_abnr_flame;
		if (!_parse(ref intValue, i_Data, "abnr_flame")) { return false; }
		m_abnr_flame = intValue;
		intValue = m_abnr_freeze;
		if (!_parse(ref intValue, i_Data, "abnr_freeze")) { return false; }
		m_abnr_freeze = intValue;
		intValue = m_abnr_exclude;
		if (!_parse(ref intValue, i_Data, "abnr_exclude")) { return false; }
		m_abnr_exclude = intValue;
		intValue = m_abnr_gas;
		if (!_parse(ref intValue, i_Data, "abnr_gas")) { return false; }
		m_abnr_gas = intValue;
		// String columns start from their current decoded value, null on a fresh instance, and
		// pass false as the flag, unlike init_character_id.
		strValue = m_skill_detail_id_1;
		if (!_parse(ref strValue, i_Data, "skill_detail_id_1", false)) { return false; }
		m_skill_detail_id_1 = strValue;
		strValue = m_skill_detail_id_2;
		if (!_parse(ref strValue, i_Data, "skill_detail_id_2", false)) { return false; }
		m_skill_detail_id_2 = strValue;
		strValue = m_skill_detail_id_3;
		if (!_parse(ref strValue, i_Data, "skill_detail_id_3", false)) { return false; }
		m_skill_detail_id_3 = strValue;
		strValue = m_skill_detail_id_4;
		if (!_parse(ref strValue, i_Data, "skill_detail_id_4", false)) { return false; }
		m_skill_detail_id_4 = strValue;
		// Starting weapon ids.
		strValue = m_init_weapon_id_1;
		if (!_parse(ref strValue, i_Data, "init_weapon_id_1", false)) { return false; }
		m_init_weapon_id_1 = strValue;
		strValue = m_init_weapon_id_2;
		if (!_parse(ref strValue, i_Data, "init_weapon_id_2", false)) { return false; }
		m_init_weapon_id_2 = strValue;
		strValue = m_init_weapon_id_3;
		if (!_parse(ref strValue, i_Data, "init_weapon_id_3", false)) { return false; }
		m_init_weapon_id_3 = strValue;
		// Starting armor and accessory slot ids.
		strValue = m_init_head_id;
		if (!_parse(ref strValue, i_Data, "init_head_id", false)) { return false; }
		m_init_head_id = strValue;
		strValue = m_init_upper_body_id;
		if (!_parse(ref strValue, i_Data, "init_upper_body_id", false)) { return false; }
		m_init_upper_body_id = strValue;
		strValue = m_init_hand_id;
		if (!_parse(ref strValue, i_Data, "init_hand_id", false)) { return false; }
		m_init_hand_id = strValue;
		strValue = m_init_lower_body_id;
		if (!_parse(ref strValue, i_Data, "init_lower_body_id", false)) { return false; }
		m_init_lower_body_id = strValue;
		strValue = m_init_foot_id;
		if (!_parse(ref strValue, i_Data, "init_foot_id", false)) { return false; }
		m_init_foot_id = strValue;
		strValue = m_init_upper_accessory_id;
		if (!_parse(ref strValue, i_Data, "init_upper_accessory_id", false)) { return false; }
		m_init_upper_accessory_id = strValue;
		strValue = m_init_lower_accessory_id;
		if (!_parse(ref strValue, i_Data, "init_lower_accessory_id", false)) { return false; }
		m_init_lower_accessory_id = strValue;
		strValue = m_init_face_accessory_id;
		if (!_parse(ref strValue, i_Data, "init_face_accessory_id", false)) { return false; }
		m_init_face_accessory_id = strValue;
		// The last column. Reaching it means every earlier _parse call returned true.
		strValue = m_battle_id;
		if (!_parse(ref strValue, i_Data, "battle_id", false)) { return false; }
		m_battle_id = strValue;
		// True only when all 53 columns were parsed. A later call parses them all again over the
		// current values.
		return true;
	}

	/// <summary>
	/// Joins all 53 decoded columns into one line, in the same order initialize parses them: 52
	/// commas between values and a ';' at the end. Ints are written as text in the current culture
	/// by StringBuilder.Append(int). Null string columns add nothing, so a missing id shows up as
	/// two adjacent commas instead of shifting the columns that follow.
	/// </summary>
	public string getCombinationData()
	{
		// Each m_ getter decodes its column here, so the output holds the plain values, never the
		// enc_ forms.
		return  new System.Text.StringBuilder()
			.Append(m_init_character_id).Append(",")
			.Append(m_character_class).Append(",")
			.Append(m_gender).Append(",")
			.Append(m_level).Append(",")
			.Append(m_exp).Append(",")
			.Append(m_skill_pts).Append(",")
			.Append(m_state).Append(",")
			.Append(m_lp).Append(",")
			.Append(m_hp).Append(",")
			.Append(m_perception).Append(",")
			.Append(m_combat).Append(",")
			.Append(m_operation).Append(",")
			.Append(m_lucky).Append(",")
			.Append(m_gloss).Append(",")
			.Append(m_bonus_attr_1).Append(",")
			.Append(m_bonus_attr_val_1).Append(",")
			.Append(m_bonus_attr_2).Append(",")
			.Append(m_bonus_attr_val_2).Append(",")
			.Append(m_bonus_type).Append(",")
			.Append(m_bonus_type_val).Append(",")
			.Append(m_attr_normal).Append(",")
			.Append(m_attr_fire).Append(",")
			.Append(m_attr_cold).Append(",")
			.Append(m_attr_electric).Append(",")
			.Append(m_attr_lazer).Append(",")
			.Append(m_attr_sonic).Append(",")
			.Append(m_attr_air).Append(",")
			.Append(m_attr_water).Append(",")
			.Append(m_abnr_poison).Append(",")
			.Append(m_abnr_acid).Append(",")
			.Append(m_abnr_paralysis).Append(",")
			.Append(m_abnr_sleep).Append(",")
			.Append(m_abnr_chaos).Append(",")
			.Append(m_abnr_flame).Append(",")
			.Append(m_abnr_freeze).Append(",")
			.Append(m_abnr_exclude).Append(",")
			.Append(m_abnr_gas).Append(",")
			.Append(m_skill_detail_id_1).Append(",")
			.Append(m_skill_detail_id_2).Append(",")
			.Append(m_skill_detail_id_3).Append(",")
			.Append(m_skill_detail_id_4).Append(",")
			.Append(m_init_weapon_id_1).Append(",")
			.Append(m_init_weapon_id_2).Append(",")
			.Append(m_init_weapon_id_3).Append(",")
			.Append(m_init_head_id).Append(",")
			.Append(m_init_upper_body_id).Append(",")
			.Append(m_init_hand_id).Append(",")
			.Append(m_init_lower_body_id).Append(",")
			.Append(m_init_foot_id).Append(",")
			.Append(m_init_upper_accessory_id).Append(",")
			.Append(m_init_lower_accessory_id).Append(",")
			.Append(m_init_face_accessory_id).Append(",")
			.Append(m_battle_id).Append(";")
			.ToString();
	}
}
