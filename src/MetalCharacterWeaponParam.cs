/*
 * Represents one equipped character weapon in battle: it wraps the user weapon record and its
 * master record, exposes their stats and precomputes the weapon's passive skills. The constructor
 * or DeSerialize fills m_data and m_master. It then feeds up to three master skill ids both into a
 * MetalSkillTotalParam, read through GetSkillValue, and into a list of BattleSkillParam. With no
 * user record the object stands for bare hands: most stat getters fall back to 0, attack counts to
 * 1, the bullet limit to -1, and name and description to text-table entries. Serialize and
 * DeSerialize round-trip it through MetalCharacterWeaponParamData, which keeps only the ids and
 * the bullet count.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Save form of a weapon; DeSerialize rebuilds everything else by looking the user weapon up by
/// user_character_weapon_id.
/// </summary>
[System.Serializable]
public class MetalCharacterWeaponParamData {
	public int					unique_id;
    public int                  bullet_num;
    public long                 user_character_weapon_id;
}
  
public class MetalCharacterWeaponParam
{
	/// <summary>
	/// Owning character, whose passive skill rates the offense getter applies; only the
	/// three-argument constructor sets it.
	/// </summary>
	MetalCharacterParamBase m_chara;

	/// <summary>
	/// Caller-supplied id, 0 by default; it is stored and serialized but not otherwise read in this
	/// class.
	/// </summary>
	int									m_unique_id;
	NR_parts_user_character_weapon						m_data;
	NR_parts_mst_character_weapon						m_master;
	/// <summary>
	/// Starts at -1 and changes only through the bullet_num property or DeSerialize.
	/// </summary>
	int m_bullet_num      = -1;
	List<BattleSkillParam> m_skill_list   = new List<BattleSkillParam>();
	/// <summary>
	/// Summed passive effects of this weapon's skills, queried through GetSkillValue.
	/// </summary>
	MetalSkillTotalParam m_skill_total = new MetalSkillTotalParam();

	public MetalCharacterWeaponParam()
    {
    }

	/// <summary>
	/// A null i_data leaves m_data and m_master null, which gives the bare-hand weapon; the owning
	/// character and unique id are still stored.
	/// </summary>
	public MetalCharacterWeaponParam(MetalCharacterParamBase i_chara, NR_parts_user_character_weapon i_data, int i_unique_id = 0)
	{
		m_chara = i_chara;
		m_unique_id = i_unique_id;

		if (i_data == null) {
			return;
		}

		m_data = i_data;
		m_master = i_data.master_data;
		
		// スキル計算
		if (!string.IsNullOrEmpty(m_master.skill_id_1))
		{
			// Skill ids come from the master record and use the user record's skill_level; each
			// non-empty slot goes into both the totals and the skill list.
			m_skill_total.CalcSkillTotalData(m_master.skill_id_1 , m_data.skill_level);
			BattleSkillParam  param = new BattleSkillParam();
			param.Init(m_master.skill_id_1 , m_data.skill_level);
            m_skill_list.Add(param);
		}
        if (!string.IsNullOrEmpty(m_master.skill_id_2))
        {
			m_skill_total.CalcSkillTotalData(m_master.skill_id_2 , m_data.skill_level);
			BattleSkillParam  param = new BattleSkillParam();
			param.Init(m_master.skill_id_2 , m_data.skill_level);
            m_skill_list.Add(param);
        }
        if (!string.IsNullOrEmpty(m_master.skill_id_3))
        {
			m_skill_total.CalcSkillTotalData(m_master.skill_id_3 , m_data.skill_level);
			BattleSkillParam  param = new BattleSkillParam();
			param.Init(m_master.skill_id_3 , m_data.skill_level);
		    m_skill_list.Add( param );
        }
	}

	public int unique_id
	{
		get
		{
			return m_unique_id;
		}
		set
		{
			m_unique_id = value;
		}
	}

	public int bullet_num
	{
		get
		{
			return m_bullet_num;
		}
		set
		{
			m_bullet_num = value;
		}
	}

	/// <summary>
	/// Returns the list itself, so changes a caller makes show up in this weapon.
	/// </summary>
	public List<BattleSkillParam> skill_list
	{
		get
		{
			return m_skill_list;
		}
	}



	// 攻撃力(armorの場合のみ使用する。weaponの場合は武器所持数の計で計ること)
	public int offense
	{
		get
		{
			// Bare hand gives 0. Otherwise the base offense is scaled by the product of the
			// character's non-riding passive rates: every weapon takes up_weapon_all, non-type-2
			// weapons also take up_offense_weapon_all, and combat or shoot kinds take their own
			// rate. For example, offense 100 with rates 1.1 and 1.2 gives 132.
			if (m_data == null) return 0;
			int val = m_data.offense;
			
			// 加算比率
			float rate = 1;			
			rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_weapon_all" , false);
			if (m_data.type != 2) {		// 盾以外の場合
				rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_offense_weapon_all" , false);
			}
			if (m_data.kind == (int)MLConstantEnum.CHARACTER_WEAPON_KIND.COMBAT) {		// 格闘
				rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_offense_equip_weapon_combat" , false);
			} else if (m_data.kind == (int)MLConstantEnum.CHARACTER_WEAPON_KIND.SHOOT) {		// 射撃
				rate *= m_chara.GetPassiveSkillParamRateByEffectId( "up_offense_equip_weapon_shoot" , false);
			}
			
			// A non-positive combined rate leaves the base value unchanged instead of zeroing or
			// negating it.
			if (rate > 0) {
				val = MathUtil.Round(val * rate);
			}
			
			return val;
		}
	}

	// 防御力
	public int 	defense
	{
		get
		{
			// This getter and the stat getters below read the user record directly, with no
			// passive-skill scaling.
			return m_data == null ? 0 : m_data.defense;
		}
	}

	// 操作性
	public int 	operation
	{
		get
		{
			return m_data == null ? 0 : m_data.operation;
		}
	}

	// 知覚
	public int 	perception
	{
		get
		{
			return m_data == null ? 0 : m_data.perception;
		}
	}
	
	// 回避
	public int	avoidance
	{
		get
		{
			return m_data == null ? 0 : m_data.avoidance;
		}
	}
	
	// 幸運
	public int	lucky
	{
		get
		{
			return m_data == null ? 0 : m_data.lucky;
		}
	}
	
	// 格闘
	public int combat
	{
		get
		{
			return m_data == null ? 0 : m_data.combat;
		}
	}
	
	// 精密性
	public int	critical
	{
		get
		{
			return m_data == null ? 0 : m_data.critical;
		}
	}
	
	// ヒットポイント
	public int hp
	{
		get
		{
			return m_data == null ? 0 : m_data.hp;
		}
	}
	
	// ヒット数
	public int hit
	{
		get
		{
			return m_data == null ? 0 : m_data.hit;
		}
	}
	
	// スピード
	public int	speed
	{
		get
		{
			return m_data == null ? 0 : m_data.speed;
		}
	}
	
	// 攻撃属性：空
	public int attr_air
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_air;
		}
	}

	// 攻撃力属性：冷
	public int attr_cold
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_cold;
		}
	}

	// 攻撃力属性：電
	public int attr_electric
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_electric;
		}
	}

	// 攻撃力属性：光
	public int attr_lazer
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_lazer;
		}
	}

	// 攻撃力属性：火
	public int attr_fire
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_fire;
		}
	}

	// 攻撃力属性：無
	public int attr_normal
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_normal;
		}
	}

	// 攻撃力属性：音
	public int attr_sonic
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_sonic;
		}
	}

	// 攻撃力属性：水
	public int attr_water
	{
		get
		{
			return m_data == null ? 0 : m_data.attr_water;
		}
	}

	// 状態異常値（酸）
	public int abnr_acid
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_acid;
		}
	}

	// 状態異常値（眠気）
	public int abnr_sleep
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_sleep;
		}
	}
	
	// 状態異常値（混乱）
	public int abnr_chaos
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_chaos;
		}
	}

	// 状態異常値（排気）
	public int abnr_exclude
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_exclude;
		}
	}

	// 状態異常値（炎上）
	public int abnr_flame
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_flame;
		}
	}

	// 状態異常値（氷結）
	public int abnr_freeze
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_freeze;
		}
	}

	// 状態異常値（瘴気）
	public int abnr_gas
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_gas;
		}
	}

	// 状態異常値（麻痺）
	public int abnr_paralysis
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_paralysis;
		}
	}

	// 状態異常値（毒）
	public int abnr_poison
	{
		get
		{
			return m_data == null ? 0 : m_data.abnr_poison;
		}
	}

	// 攻撃対象タイプ
	public int attack_target_type {
		get {
			return m_data == null ? 0 : m_data.attack_target_type;
		}
	}

	// 性別要件
	public int condition_gender {
		get {
			return m_data == null ? 0 : m_data.condition_gender;
		}
	}

	// 種別 (MLConstantEnum.WEAPON_TYPE 参照)
	public int type {
		get {
			return m_data == null ? 0 : m_data.type;
		}
	}

	// 区分 (MLConstantEnum.WEAPON_KIND 参照)
	public int kind {
		get {
			return m_data == null ? 0 : m_data.kind;
		}
	}

	// モデル
	public string model {
		get {
			// Model, effect and sound fields come from the master record while the null test is on
			// m_data; the constructor and DeSerialize set both together.
			return m_data == null ? null : m_master.model;
		}
	}

	// 基本攻撃回数(最小)
	public int attack_count_min {
		get {
			// Without a weapon, the attack count defaults to 1 for both the minimum and the
			// maximum.
			return m_data == null ? 1 : m_data.attack_count_min;
		}
	}

	// 基本攻撃回数(最大)
	public int attack_count_max {
		get {
			return m_data == null ? 1 : m_data.attack_count_max;
		}
	}

	// 基本弾数上限
	public int bullet_num_max {
		get {
			// -1 when bare-handed, the same value m_bullet_num starts with.
			return m_data == null ? -1 : m_data.bullet_num_max;
		}
	}

	// 威力補正対象属性1 (MLConstantEnum.ATTRIBUTE 参照)
	public MLConstantEnum.ATTRIBUTE bonus_attr_1 {
		get {
			// The raw int from the record is cast to the enum; bare hand gives the enum's 0 value.
			return (MLConstantEnum.ATTRIBUTE)(m_data == null ? 0 : m_data.bonus_attr_1);
		}
	}

	// 威力補正値1
	public int bonus_attr_val_1 {
		get {
			return m_data == null ? 0 : m_data.bonus_attr_val_1;
		}
	}

	// 威力補正対象属性2 (MLConstantEnum.ATTRIBUTE 参照)
	public MLConstantEnum.ATTRIBUTE bonus_attr_2 {
		get {
			return (MLConstantEnum.ATTRIBUTE)(m_data == null ? 0 : m_data.bonus_attr_2);
		}
	}

	// 威力補正値2
	public int bonus_attr_val_2 {
		get {
			return m_data == null ? 0 : m_data.bonus_attr_val_2;
		}
	}

	// 威力補正対象属性 (MLConstantEnum.MONSTER_TYPE 参照)
	public MLConstantEnum.MONSTER_TYPE bonus_type {
		get {
			return (MLConstantEnum.MONSTER_TYPE)(m_data == null ? 0 : m_data.bonus_type);
		}
	}
	
	// 属性補正値
	public int bonus_type_val {
		get {
			return m_data == null ? 0 : m_data.bonus_type_val;
		}
	}

	// 攻撃エフェクト
	public string attack_eff {
		get {
			return m_data == null ? null : m_master.attack_eff;
		}
	}

	// 攻撃SE
	public string attack_se {
		get {
			return m_data == null ? null : m_master.attack_se;
		}
	}

	// ヒットエフェクト
	public string hit_eff {
		get {
			return m_data == null ? null : m_master.hit_eff;
		}
	}
	
	// ヒットSE
	public string hit_se {
		get {
			return m_data == null ? null : m_master.hit_se;
		}
	}
	
	// 所持ID
	public long user_character_weapon_id {
		get {
			return m_data == null ? 0 : m_data.user_character_weapon_id;
		}
	}

	// 武器ID
	public string character_weapon_id {
		get {
			return m_data == null ? null : m_data.character_weapon_id;
		}
	}

	// 保護フラグ
	public int is_protect {
		get {
			return m_data == null ? 0 : m_data.is_protect;
		}
	}

	// 強化回数
	public int enhance_num {
		get {
			return m_data == null ? 0 : m_data.enhance_num;
		}
	}

	// スキルレベル
	public int skill_level {
		get {
			return m_data == null ? 0 : m_data.skill_level;
		}
	}

	// スキルマスタID1
	public string skill_id_1 {
		get {
			return m_data == null ? null :  m_data.skill_id_1;
		}
	}

	// スキルマスタID2
	public string skill_id_2 {
		get {
			return m_data == null ? null :  m_data.skill_id_2;
		}
	}

	// スキルマスタID3
	public string skill_id_3 {
		get {
			return m_data == null ? null :  m_data.skill_id_3;
		}
	}

	// 名称
	public string name {
		get {
			// Bare hand uses the text-table entry for bare knuckles; description likewise falls
			// back to the empty-hand text.
			return m_data == null ? TextGet.GetText(StringTableKeys.KEY.battle_weapon_select_bare_knuckle) : m_data.name;
		}
	}

	// レアリティ
	public int rarity {
		get {
			return m_data == null ? 0 : m_data.rarity;
		}
	}

	// 説明
	public string description {
		get {
			return m_data == null ? TextGet.GetText(StringTableKeys.KEY.AVATAR_WEAPON_EMPTY_HAND_DESCRIPTION) : m_data.description;
		}
	}

	// 製作可否区分
	public int is_disposable {
		get {
			return m_data == null ? 0 : m_data.is_disposable;
		}
	}
	
	// 概算価格でパラメータ名
	public int price {
		get {
			return m_data == null ? 0 : m_data.gold_price;
		}
	}

	/// <summary>
	/// Delegates to the user record's own GetNameForDisplay when there is one, and otherwise uses
	/// the name property.
	/// </summary>
	public string GetNameForDisplay() {
		// デフォルト武装で武器を所有していないときはitemのメソッドを1つだけ気づくと死ぬので、各フィールドを使用
		return m_data == null ? this.name : m_data.GetNameForDisplay();
	}
	
	/// <summary>
	/// Integer percentage of this weapon's effect from the ride or non-ride totals; 0 when the
	/// weapon lacks that effect.
	/// </summary>
	public int GetSkillValue(string i_effect_id, bool bRideTank) {
		return this.m_skill_total.GetValue(i_effect_id, bRideTank);
	}

	/// <summary>
	/// Reads m_data, so this expects a weapon backed by a user record.
	/// </summary>
	public MetalCharacterWeaponParamData Serialize() {
		MetalCharacterWeaponParamData ret = new MetalCharacterWeaponParamData();
		ret.unique_id = m_unique_id;
		ret.bullet_num = m_bullet_num;
		ret.user_character_weapon_id = m_data.user_character_weapon_id;
		return ret;
	}

	/// <summary>
	/// Restores from saved ids: the user record comes from Global.param.user and the master from
	/// that record's character_weapon_id, so both lookups must succeed.
	/// </summary>
	public void DeSerialize(MetalCharacterWeaponParamData i_data) {
		m_unique_id = i_data.unique_id;
		m_bullet_num = i_data.bullet_num;
		m_data = Global.param.user.GetUserCharacterWeaponData(i_data.user_character_weapon_id);
		m_master = Global.param.master.GetMstCharacterWeaponData(m_data.character_weapon_id);

		// スキル計算
		m_skill_list.Clear();
		// The totals and skill list are rebuilt from scratch, so repeated calls don't accumulate;
		// the loop covers the same three master slots as the constructor.
		m_skill_total = new MetalSkillTotalParam();
		foreach (string skill_id in new string[] { m_master.skill_id_1, m_master.skill_id_2, m_master.skill_id_3 }) {
			if (string.IsNullOrEmpty(skill_id)) continue;
			m_skill_total.CalcSkillTotalData(skill_id, m_data.skill_level);
			BattleSkillParam param = new BattleSkillParam();
			param.Init(skill_id, m_data.skill_level);
			m_skill_list.Add(param);
		}
	}
}
