using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One weapon a player owns. Every stored value lives only in its encoded field, and reads and
/// writes go through a matching decoded property. Each get and set pair must use the same key and
/// the same order of XOR and complement, or values written earlier decode to garbage.
/// </summary>
[System.Serializable]
public class NR_parts_user_character_weapon : NR_Base_parts, IItemPropertyUser
{
	private NR_parts_mst_character_weapon m_master_data = null;
	private NR_parts_mst_character_weapon m_porting_master_data = null;
	private long m_user_character_weapon_id_encoded;
	private long m_user_id_encoded;
	/// <summary>
	/// The nullable XOR in the accessors is lifted, so a null id stays null through both encode and
	/// decode.
	/// </summary>
	private long? m_user_character_id_encoded;
	/// <summary>
	/// Ids are kept as Base64 of their UTF-8 bytes. Null stays null, and any string, including an
	/// empty one, comes back unchanged.
	/// </summary>
	private string m_character_weapon_id_encoded;
	private string m_porting_character_weapon_id_encoded;
	private int m_enhance_num_encoded;
	private int m_skill_level_encoded;
	/// <summary>
	/// Each initializer is chosen so that its decoded property reads 0 before initialize runs. For
	/// example, ~(-1) is 0, and a field set to its own XOR key decodes to 0. If you change a key,
	/// change its initializer with it, or the default stops being 0.
	/// </summary>
	private int m_porting_count_encoded = -1;
	private long m_helper_user_id_encoded = 548358881L;
	private int m_is_protect_encoded = -1;
	private int m_add_hit_encoded = -1;
	private int m_add_offense_encoded = -1223058293;
	private int m_add_avoidance_encoded = -1;
	private int m_add_defense_encoded = -1159476582;
	private int m_add_speed_encoded = -367514070;
	private int m_add_hp_encoded = 2126595194;
	private int m_add_bonus_attr_val_1_encoded = -1;
	private int m_add_bonus_attr_val_2_encoded = 1218703058;
	private int m_add_bonus_type_val_encoded = -1424474045;

	private long user_character_weapon_id_decoded
    {
		get { return 1639033249L ^ m_user_character_weapon_id_encoded; }
		set { m_user_character_weapon_id_encoded = 1639033249L ^ value; }
	}
	/// <summary>
	/// This wrapper and the decoded property above are interchangeable. The code below uses this m_
	/// name as if it were a plain field.
	/// </summary>
	private long m_user_character_weapon_id
    {
		get { return user_character_weapon_id_decoded; }
		set { user_character_weapon_id_decoded = value; }
	}
	public long user_character_weapon_id { get { return user_character_weapon_id_decoded; } }
	private long user_id_decoded
    {
		// This one complements as well as XORs. Set applies ~ before the XOR, and get undoes it in
		// the reverse order, so the two lines must stay mirrored.
		get { return ~( 904743024L ^ m_user_id_encoded ); }
		set { m_user_id_encoded = 904743024L ^ ~value; }
	}
	private long m_user_id
    {
		get { return user_id_decoded; }
		set { user_id_decoded = value; }
	}
	public long user_id { get { return user_id_decoded; } }
	private long? user_character_id_decoded
    {
		get { return 572382240L ^ m_user_character_id_encoded; }
		set { m_user_character_id_encoded = 572382240L ^ value; }
	}
	private long? m_user_character_id
    {
		get { return user_character_id_decoded; }
		set { user_character_id_decoded = value; }
	}
	public long? user_character_id { get { return user_character_id_decoded; } }
	private string character_weapon_id_decoded
    {
		get { return m_character_weapon_id_encoded != null ? Encoding.UTF8.GetString( Convert.FromBase64String( m_character_weapon_id_encoded ) ) : null; }
		set { m_character_weapon_id_encoded = value != null ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
	}
	private string m_character_weapon_id
    {
		get { return character_weapon_id_decoded; }
		set { character_weapon_id_decoded = value; }
	}
	public string character_weapon_id { get { return character_weapon_id_decoded; } }
	private string porting_character_weapon_id_decoded
    {
		get { return m_porting_character_weapon_id_encoded != null ? Encoding.UTF8.GetString( Convert.FromBase64String( m_porting_character_weapon_id_encoded ) ) : null; }
		set { m_porting_character_weapon_id_encoded = value != null ? Convert.ToBase64String( Encoding.UTF8.GetBytes( value ) ) : null; }
	}
	private string m_porting_character_weapon_id
    {
		get { return porting_character_weapon_id_decoded; }
		set { porting_character_weapon_id_decoded = value; }
	}
	public string porting_character_weapon_id { get { return porting_character_weapon_id_decoded; } }
	private int porting_count_decoded
    {
		get { return ~m_porting_count_encoded; }
		set { m_porting_count_encoded = ~value; }
	}
	private int m_porting_count
    {
		get { return porting_count_decoded; }
		set { porting_count_decoded = value; }
	}
	public int porting_count { get { return porting_count_decoded; } }
	private long helper_user_id_decoded
    {
		get { return 548358881L ^ m_helper_user_id_encoded; }
		set { m_helper_user_id_encoded = 548358881L ^ value; }
	}
	private long m_helper_user_id
    {
		get { return helper_user_id_decoded; }
		set { helper_user_id_decoded = value; }
	}
	public long helper_user_id { get { return helper_user_id_decoded; } }
	private int enhance_num_decoded
    {
		get { return -58348258 ^ m_enhance_num_encoded; }
		set { m_enhance_num_encoded = -58348258 ^ value; }
	}
	private int m_enhance_num
    {
		get { return enhance_num_decoded; }
		set { enhance_num_decoded = value; }
	}
	public int enhance_num { get { return enhance_num_decoded; } }
	private int skill_level_decoded
    {
		get { return ~( -540744831 ^ m_skill_level_encoded ); }
		set { m_skill_level_encoded = -540744831 ^ ~value; }
	}
	private int m_skill_level
    {
		get { return skill_level_decoded; }
		set { skill_level_decoded = value; }
	}
	public int skill_level { get { return skill_level_decoded; } }
	private int is_protect_decoded
    {
		get { return ~m_is_protect_encoded; }
		set { m_is_protect_encoded = ~value; }
	}
	private int m_is_protect
    {
		get { return is_protect_decoded; }
		set { is_protect_decoded = value; }
	}
	public int is_protect { get { return is_protect_decoded; } }
	private int add_hit_decoded
    {
		get { return ~m_add_hit_encoded; }
		set { m_add_hit_encoded = ~value; }
	}
	private int m_add_hit
    {
		get { return add_hit_decoded; }
		set { add_hit_decoded = value; }
	}
	public int add_hit { get { return add_hit_decoded; } }
	private int add_offense_decoded
    {
		get { return -1223058293 ^ m_add_offense_encoded; }
		set { m_add_offense_encoded = -1223058293 ^ value; }
	}
	private int m_add_offense
    {
		get { return add_offense_decoded; }
		set { add_offense_decoded = value; }
	}
	public int add_offense { get { return add_offense_decoded; } }
	private int add_avoidance_decoded
    {
		get { return ~m_add_avoidance_encoded; }
		set { m_add_avoidance_encoded = ~value; }
	}
	private int m_add_avoidance
    {
		get { return add_avoidance_decoded; }
		set { add_avoidance_decoded = value; }
	}
	public int add_avoidance { get { return add_avoidance_decoded; } }
	private int add_defense_decoded
    {
		get { return ~( 1159476581 ^ m_add_defense_encoded ); }
		set { m_add_defense_encoded = 1159476581 ^ ~value; }
	}
	private int m_add_defense
    {
		get { return add_defense_decoded; }
		set { add_defense_decoded = value; }
	}
	public int add_defense { get { return add_defense_decoded; } }
	private int add_speed_decoded
    {
		get { return -367514070 ^ m_add_speed_encoded; }
		set { m_add_speed_encoded = -367514070 ^ value; }
	}
	private int m_add_speed
    {
		get { return add_speed_decoded; }
		set { add_speed_decoded = value; }
	}
	public int add_speed { get { return add_speed_decoded; } }
	private int add_hp_decoded
    {
		get { return ~( -2126595195 ^ m_add_hp_encoded ); }
		set { m_add_hp_encoded = -2126595195 ^ ~value; }
	}
	private int m_add_hp
    {
		get { return add_hp_decoded; }
		set { add_hp_decoded = value; }
	}
	public int add_hp { get { return add_hp_decoded; } }
	private int add_bonus_attr_val_1_decoded
    {
		get { return ~m_add_bonus_attr_val_1_encoded; }
		set { m_add_bonus_attr_val_1_encoded = ~value; }
	}
	private int m_add_bonus_attr_val_1
    {
		get { return add_bonus_attr_val_1_decoded; }
		set { add_bonus_attr_val_1_decoded = value; }
	}
	public int add_bonus_attr_val_1 { get { return add_bonus_attr_val_1_decoded; } }
	private int add_bonus_attr_val_2_decoded
    {
		get { return ~( -1218703059 ^ m_add_bonus_attr_val_2_encoded ); }
		set { m_add_bonus_attr_val_2_encoded = -1218703059 ^ ~value; }
	}
	private int m_add_bonus_attr_val_2
    {
		get { return add_bonus_attr_val_2_decoded; }
		set { add_bonus_attr_val_2_decoded = value; }
	}
	public int add_bonus_attr_val_2 { get { return add_bonus_attr_val_2_decoded; } }
	private int add_bonus_type_val_decoded
    {
		get { return -1424474045 ^ m_add_bonus_type_val_encoded; }
		set { m_add_bonus_type_val_encoded = -1424474045 ^ value; }
	}
	private int m_add_bonus_type_val
    {
		get { return add_bonus_type_val_decoded; }
		set { add_bonus_type_val_decoded = value; }
	}
	public int add_bonus_type_val { get { return add_bonus_type_val_decoded; } }

	/////////////
	// Property

	// マスターデータを取得
	public NR_parts_mst_character_weapon master_data
    {
		get
        {
			// The lookup runs again when the cached record has an empty id. That way a placeholder
			// record returned by an earlier lookup is not kept for good.
			if( m_master_data == null )
            {
				m_master_data = Global.param.master.GetMstCharacterWeaponData( m_character_weapon_id, true );
			}
            else if( String.IsNullOrEmpty( m_master_data.character_weapon_id ) == true )
            {
				m_master_data = Global.param.master.GetMstCharacterWeaponData( m_character_weapon_id, true );
			}
			return m_master_data;
		}
	}

	public NR_parts_mst_character_weapon porting_master_data
    {
		get
        {
			// With no transferred weapon id, this returns null and does no lookup. Callers must
			// check for null or go through GetEnhanceMstData.
			if( String.IsNullOrEmpty( m_porting_character_weapon_id ) == true ) return null;
			// The record is cached after its first lookup. Unlike master_data, it is not fetched
			// again later.
			if( m_porting_master_data == null )
            {
				m_porting_master_data = Global.param.master.GetMstCharacterWeaponData( m_porting_character_weapon_id, true );
			}
			return m_porting_master_data;
		}
	}

	/// <summary>
	/// Picks the record that stats are derived from. Once a transferred weapon id is set, that
	/// weapon's data replaces the weapon's own catalogue record. Returns null only if the porting
	/// lookup itself returned null.
	/// </summary>
	public NR_parts_mst_character_weapon GetEnhanceMstData()
    {
		if( String.IsNullOrEmpty( m_porting_character_weapon_id ) == true )
        {
			return this.master_data;
		}
		return this.porting_master_data;
	}


	/// <summary>
	/// Identity and display fields always come from the weapon's own record, even after a transfer.
	/// These are id, name, icon, type, skills and description. Rarity, prices, attack pattern and
	/// stats follow GetEnhanceMstData.
	/// </summary>
	public string item_id        { get { return this.master_data.character_weapon_id; } }
	public string name           { get { return this.master_data.name; } }
	public int    type           { get { return this.master_data.type; } }
	public int    kind           { get { return this.master_data.kind; } }
	public int    rarity         { get { return this.GetEnhanceMstData().rarity; } }
	public int    is_disposable  { get { return this.master_data.is_disposable; } }
	public int    gold_price     { get { return this.GetEnhanceMstData().price; } }
	public int    mt_price       { get { return this.master_data.mt_price; } }
	public int    sale_price     { get { return this.GetEnhanceMstData().sale_price; } }
	public int    table_type     { get { return this.master_data.table_type; } }
	public string icon           { get { return this.master_data.icon; } }
	public string condition_class    { get { return this.master_data.condition_class; } }
	public int    condition_gender   { get { return this.master_data.condition_gender; } }
	public int    attack_target_type { get { return this.GetEnhanceMstData().attack_target_type; } }
	public int    attack_count_min   { get { return this.GetEnhanceMstData().attack_count_min; } }
	public int    attack_count_max   { get { return this.GetEnhanceMstData().attack_count_max; } }
	/// <summary>
	/// This is always -1. Weapons do not use this value of the item interface.
	/// </summary>
	public int    bullet_num_max     { get { return -1; } } // 使用しない
	/// <summary>
	/// Each stat is the base value from the chosen record, scaled by the current enhancement level
	/// through MLCalculateUtil.GetEnhanceParam. It is recomputed on every read, so a change to
	/// enhance_num shows up at once.
	/// </summary>
	public int hp                 { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().hp, m_enhance_num ); } }
	public int hit                { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().hit, m_enhance_num );} }
	public int offense            { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().offense, m_enhance_num ); } }
	public int defense            { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().defense, m_enhance_num ); } }
	public int avoidance          { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().avoidance, m_enhance_num ); } }
	public int speed              { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().speed, m_enhance_num ); } }
	// 特殊能力値　
	public int critical           { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().critical, m_enhance_num ); } }
	public int perception         { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().perception, m_enhance_num ); } }
	public int combat             { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().combat, m_enhance_num ); } }
	public int operation          { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().operation, m_enhance_num ); } }
	public int lucky              { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().lucky, m_enhance_num ); } }
	// ボーナス属性
	public int bonus_attr_1       { get { return this.GetEnhanceMstData().bonus_attr_1; } }
	public int bonus_attr_val_1   { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_val_1, m_enhance_num ); } }
	public int bonus_attr_2       { get { return this.GetEnhanceMstData().bonus_attr_2; } }
	public int bonus_attr_val_2   { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_val_2, m_enhance_num ); } }
	// ボーナスタイプ
	public int bonus_type         { get { return this.GetEnhanceMstData().bonus_type; } }
	public int bonus_type_val     { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_type_val, m_enhance_num ); } }
	// 使用しない
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )] public int attr_normal   { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_normal, m_enhance_num ); } }
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )] public int attr_fire     { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_fire, m_enhance_num ); } }
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )]public int attr_cold      { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_cold, m_enhance_num ); } }
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )] public int attr_electric { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_electric, m_enhance_num ); } }
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )] public int attr_lazer    { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_lazer, m_enhance_num ); } }
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )] public int attr_sonic    { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_sonic, m_enhance_num ); } }
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )] public int attr_air      { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_air, m_enhance_num ); } }
	[Obsolete( "使用しません。ボーナス属性の値を使って下さい" )] public int attr_water    { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().attr_water, m_enhance_num ); } }
	[Obsolete( "使用しません。" )] public int abnr_poison     { get { return this.GetEnhanceMstData().abnr_poison; } }
	[Obsolete( "使用しません。" )] public int abnr_acid       { get { return this.GetEnhanceMstData().abnr_acid; } }
	[Obsolete( "使用しません。" )] public int abnr_paralysis  { get { return this.GetEnhanceMstData().abnr_paralysis; } }
	[Obsolete( "使用しません。" )] public int abnr_sleep      { get { return this.GetEnhanceMstData().abnr_sleep; } }
	[Obsolete( "使用しません。" )] public int abnr_chaos      { get { return this.GetEnhanceMstData().abnr_chaos; } }
	[Obsolete( "使用しません。" )] public int abnr_flame      { get { return this.GetEnhanceMstData().abnr_flame; } }
	[Obsolete( "使用しません。" )] public int abnr_freeze     { get { return this.GetEnhanceMstData().abnr_freeze; } }
	[Obsolete( "使用しません。" )] public int abnr_exclude    { get { return this.GetEnhanceMstData().abnr_exclude; } }
	[Obsolete( "使用しません。" )] public int abnr_gas        { get { return this.GetEnhanceMstData().abnr_gas; } }
	// そうびスキル
	public string skill_id_1      { get { return this.master_data.skill_id_1; } }
	public string skill_id_2      { get { return this.master_data.skill_id_2; } }
	public string skill_id_3      { get { return this.master_data.skill_id_3; } }
	// 説明文
	public string description                    { get { return this.master_data.description; } }

	// ------------------------------
	// IItemPropertyインターフェース
	public IItemPropertyMaster property_master   { get{ return this.master_data; } }
	/// <summary>
	/// A weapon is one owned instance, so the count is always 1.
	/// </summary>
	public int num                               { get{ return 1; } }							// クリエイトする個数は常に1固定
	/// <summary>
	/// For weapons, the item id of the interface is the per-player weapon id, not the catalogue id.
	/// </summary>
	public long user_item_id                     { get{ return this.user_character_weapon_id; } }
	public int bonus_attr_normal   { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_normal, m_enhance_num ); } }
	public int bonus_attr_fire     { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_fire, m_enhance_num ); } }
	public int bonus_attr_cold     { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_cold, m_enhance_num ); } }
	public int bonus_attr_electric { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_electric, m_enhance_num ); } }
	public int bonus_attr_lazer    { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_lazer, m_enhance_num ); } }
	public int bonus_attr_sonic    { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_sonic, m_enhance_num ); } }
	public int bonus_attr_air      { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_air, m_enhance_num ); } }
	public int bonus_attr_water    { get { return  MLCalculateUtil.GetEnhanceParam( this.GetEnhanceMstData().bonus_attr_water, m_enhance_num ); } }



	/////////////////
	// Method

	// 初期化
	public override bool initialize( Dictionary< object, object > i_Data )
    {
		// Each field is copied into a local, passed by ref to _parse, then written back through
		// its encoding property. The encoded field cannot be passed by ref, and this keeps it
		// scrambled.
		if( i_Data == null ) return false;
		long l_user_character_weapon_id = m_user_character_weapon_id;
		// The first field that fails makes initialize return false at once. Fields assigned before
		// it keep their new values, and later ones keep their old ones, so the object may be half
		// updated.
		if( !_parse( ref l_user_character_weapon_id, i_Data, "user_character_weapon_id" ) ) return false;
		m_user_character_weapon_id = l_user_character_weapon_id;
		long l_user_id = m_user_id;
		if( !_parse( ref l_user_id, i_Data, "user_id" ) ) return false;
		m_user_id = l_user_id;
		long? l_user_character_id = m_user_character_id;
		if( !_parse( ref l_user_character_id, i_Data, "user_character_id" ) ) return false;
		m_user_character_id = l_user_character_id;
		string l_character_weapon_id = m_character_weapon_id;
		// The trailing flag differs between the main weapon id (true) and the transferred weapon
		// id (false). Keep each as it is when adding string fields.
		if( !_parse( ref l_character_weapon_id, i_Data, "character_weapon_id", true ) ) return false;
		m_character_weapon_id = l_character_weapon_id;
		string l_porting_character_weapon_id = m_porting_character_weapon_id;
		if( !_parse( ref l_porting_character_weapon_id, i_Data, "porting_character_weapon_id", false ) ) return false;
		m_porting_character_weapon_id = l_porting_character_weapon_id;
		m_porting_master_data = null;
		// Each local starts from the current value, so whatever _parse leaves in the ref argument
		// is what gets stored.
		int l_porting_count = m_porting_count;
		if( !_parse( ref l_porting_count, i_Data, "porting_count" ) ) return false;
		m_porting_count = l_porting_count;
		long l_helper_user_id = m_helper_user_id;
		if( !_parse( ref l_helper_user_id, i_Data, "helper_user_id" ) ) return false;
		m_helper_user_id = l_helper_user_id;
		int l_enhance_num = m_enhance_num;
		if( !_parse( ref l_enhance_num, i_Data, "enhance_num" ) ) return false;
		m_enhance_num = l_enhance_num;
		int l_skill_level = m_skill_level;
		if( !_parse( ref l_skill_level, i_Data, "skill_level" ) ) return false;
		m_skill_level = l_skill_level;
		int l_is_protect = m_is_protect;
		if( !_parse( ref l_is_protect, i_Data, "is_protect" ) ) return false;
		m_is_protect = l_is_protect;
		int l_add_hit = m_add_hit;
		if( !_parse( ref l_add_hit, i_Data, "add_hit" ) ) return false;
		m_add_hit = l_add_hit;
		int l_add_offense = m_add_offense;
		if( !_parse( ref l_add_offense, i_Data, "add_offense" ) ) return false;
		m_add_offense = l_add_offense;
		int l_add_avoidance = m_add_avoidance;
		if( !_parse( ref l_add_avoidance, i_Data, "add_avoidance" ) ) return false;
		m_add_avoidance = l_add_avoidance;
		int l_add_defense = m_add_defense;
		if( !_parse( ref l_add_defense, i_Data, "add_defense" ) ) return false;
		m_add_defense = l_add_defense;
		int l_add_speed = m_add_speed;
		if( !_parse( ref l_add_speed, i_Data, "add_speed" ) ) return false;
		m_add_speed = l_add_speed;
		int l_add_hp = m_add_hp;
		if( !_parse( ref l_add_hp, i_Data, "add_hp" ) ) return false;
		m_add_hp = l_add_hp;
		int l_add_bonus_attr_val_1 = m_add_bonus_attr_val_1;
		if( !_parse( ref l_add_bonus_attr_val_1, i_Data, "add_bonus_attr_val_1" ) ) return false;
		m_add_bonus_attr_val_1 = l_add_bonus_attr_val_1;
		int l_add_bonus_attr_val_2 = m_add_bonus_attr_val_2;
		if( !_parse( ref l_add_bonus_attr_val_2, i_Data, "add_bonus_attr_val_2" ) ) return false;
		m_add_bonus_attr_val_2 = l_add_bonus_attr_val_2;
		int l_add_bonus_type_val = m_add_bonus_type_val;
		if( !_parse( ref l_add_bonus_type_val, i_Data, "add_bonus_type_val" ) ) return false;
		m_add_bonus_type_val = l_add_bonus_type_val;
		return true;
	}
	
	/// <summary>
	/// Returns every stored field as decoded values, comma separated, ending with ';'. The field
	/// order is fixed and positional. Anything that reads this string depends on it, so add new
	/// fields at the end only.
	/// </summary>
	public string getCombinationData() {
		StringBuilder sb = new StringBuilder ();
		// A null user_character_id or weapon id turns into an empty field, so the field count
		// stays the same.
		return sb.Append (m_user_character_weapon_id + ","
			+ m_user_id + ","
		    + m_user_character_id + ","
		    + m_character_weapon_id + ","
		    + m_porting_character_weapon_id + ","
		    + m_porting_count + ","
		    + m_helper_user_id + ","
		    + m_enhance_num + ","
		    + m_skill_level + ","
		    + m_is_protect + ","
		    + m_add_hit + ","
		    + m_add_offense + ","
		    + m_add_avoidance + ","
		    + m_add_defense + ","
		    + m_add_speed + ","
		    + m_add_hp + ","
		    + m_add_bonus_attr_val_1 + ","
		    + m_add_bonus_attr_val_2 + ","
		    + m_add_bonus_type_val + ";").ToString ();
	}
}
