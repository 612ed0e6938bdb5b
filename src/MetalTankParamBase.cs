/*
 * Builds a tank's battle stats, weapon list, shell stock and passive skills from either the user's
 * own tank record or, for a rental tank, the master init-tank data. The choice between the two is
 * made in each init method by whether m_data.rental_tank_id is empty. InitParam resets and sums
 * part stats into the _parts fields, _initWeaponData and SetUseWeapon fill the _weapon fields, and
 * _InitSkillList fills m_skill_total and the passive skill list. The stat getters add the riding
 * character's stats to those sums and scale the result by the combined passive-skill rate. m_data
 * must be set before any init method runs, since every one of them reads it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MetalTankParamBase {
	/// <summary>
	/// Skill level given to every skill when skills come from master init-tank data, in place of a
	/// per-part skill_level.
	/// </summary>
	public const int RENTAL_TANK_SKILL_LV = 1;

	/// <summary>
	/// Only read by GetMemberNo; nothing in this class assigns it, so it stays 0 unless a derived
	/// type sets it.
	/// </summary>
	protected int m_member_no = 0;

	/// <summary>
	/// The riding character: its operation, perception and combat feed the stat getters, and its
	/// passive rates feed GetPassiveSkillParamRate. When null, those contributions are skipped.
	/// Weapons capture whatever value this holds at the time _initWeaponDataSub runs.
	/// </summary>
	[NonSerialized]
	protected MetalCharacterParamBase m_ride_chara = null;		// 所持者キャラクター

	/// <summary>
	/// User tank record read by every init path and by IsRentalTank; a null value makes them throw.
	/// </summary>
	protected NR_parts_user_tank m_data = null;
    protected List<MetalTankWeaponParam> m_weapon_list = new List<MetalTankWeaponParam>();		// 武器リスト
	/// <summary>
	/// Set by SetUseWeapon even when no weapon in the list has this unique_id.
	/// </summary>
	protected int m_use_weapon_id = 0;		// 使用武器unique_id
	/// <summary>
	/// These three ids are changed only through their property setters and by the reset paths;
	/// SetUseWeapon does not touch them.
	/// </summary>
	protected int m_use_weapon_main_id = 0;
	protected int m_use_weapon_sub_id = 0;
	protected int m_use_weapon_se_id = 0;	// 使用する発射音
	protected int m_use_tank_shell_id = 0;
    /// <summary>
    /// Starts as MAIN, but ResetWeaponList and the empty branch of _SetDefaultUseWeapon set it to
    /// NONE.
    /// </summary>
    protected MLConstantEnum.TANK_EQUIPMENT_KIND m_use_weapon_type = MLConstantEnum.TANK_EQUIPMENT_KIND.MAIN;		// どの使用武器かを判別する

    protected List<BattleSkillParam> m_passive_skill_list = new List<BattleSkillParam>();		// スキルリスト
	protected List<MetalTankShellParam> m_shell_list = new List<MetalTankShellParam>();
	/// <summary>
	/// Running total of passive skill effects from the equipped parts. GetPassiveSkillParamRate and
	/// GetSkillValue read it, and ResetSkill clears it.
	/// </summary>
	protected MetalSkillTotalParam m_skill_total = new MetalSkillTotalParam();
	/// <summary>
	/// Filled from the "other" id lists by CalcTotalData, one entry at a time.
	/// </summary>
	protected MetalTankOtherTotalParam m_tank_other_total = new MetalTankOtherTotalParam();

	// タンク選択スキル
	protected string m_select_skill_detail_id = null;
	protected string m_select_tool_id = null;
	
	// 戦闘用ステータス
	protected int m_lp = 0;
	/// <summary>
	/// Defaults to 5; the lp_max property has no setter and nothing here changes it.
	/// </summary>
	protected int m_lp_max = 5;
	/// <summary>
	/// Current SP; _InitNowSp sets it to either sp_max or 0.
	/// </summary>
	protected int m_sp = 0;
	/// <summary>
	/// Sum of the sp values of all parts, rebuilt by InitParam.
	/// </summary>
	protected int m_sp_max = 0;
	/// <summary>
	/// The _parts fields are sums over equipped parts that InitParam rebuilds, while the _weapon
	/// fields hold the currently selected weapon's values, which _UpdateParamEquipTankWeapon
	/// replaces rather than adds to.
	/// </summary>
	protected int m_hit_parts	= 0;
	protected int m_hit_weapon = 0;
	protected int m_offense_parts	= 0;
	protected int m_offense_weapon = 0;
	protected int m_avoidance_parts = 0;
	protected int m_defense_parts	= 0;
	protected int m_speed_parts		= 0;
	protected int m_critical_parts	= 0;
	protected int m_critical_weapon = 0;
	protected int m_perception_parts = 0;
	protected int m_combat_parts	= 0;
	protected int m_operation_parts	= 0;
	protected int m_lucky_parts		= 0;
	/// <summary>
	/// The attr and abnr fields are part sums that the getters below return unscaled.
	/// </summary>
	protected int m_attr_normal = 0;
	protected int m_attr_fire = 0;
	protected int m_attr_cold = 0;
	protected int m_attr_electric = 0;
	protected int m_attr_lazer = 0;
	protected int m_attr_sonic = 0;
	protected int m_attr_air = 0;
	protected int m_attr_water = 0;
	protected int m_abnr_poison = 0;
	protected int m_abnr_acid = 0;
	protected int m_abnr_paralysis = 0;
	protected int m_abnr_sleep = 0;
	protected int m_abnr_chaos = 0;
	protected int m_abnr_flame = 0;
	protected int m_abnr_freeze = 0;
	protected int m_abnr_exclude = 0;
	protected int m_abnr_gas = 0;


	public int GetMemberNo() {
		return m_member_no;
	}

	public void ChangeRideChara( MetalCharacterParamBase i_ride_chara ) {
		m_ride_chara = i_ride_chara; 
	}

	public NR_parts_user_tank GetUserTank() {
		return m_data;
	}

	public int use_weapon_id {
		get { return m_use_weapon_id; }
	}

	public List<MetalTankWeaponParam> weapon_list {
		get { return m_weapon_list; }
	}
    /// <summary>
    /// Linear search by unique_id that returns the first match, or null when none matches.
    /// </summary>
    public MetalTankWeaponParam GetWeaponData(int i_unique_id)
    {
        MetalTankWeaponParam tankWeapon = weapon_list.Find(p => p.unique_id == i_unique_id);
        return tankWeapon;
    }

	public List<BattleSkillParam> passive_skill_list {
		get { return m_passive_skill_list; }
	}
	public List<MetalTankShellParam> shell_list {
		get { return m_shell_list; }
	}

	public virtual int use_weapon_main_id
	{
		get { return m_use_weapon_main_id; }
		set { m_use_weapon_main_id = value; }
	}
	public virtual int use_weapon_sub_id
	{
		get { return m_use_weapon_sub_id; }
		set { m_use_weapon_sub_id = value; }
	}
	public virtual int use_weapon_se_id
	{
		get { return m_use_weapon_se_id; }
		set { m_use_weapon_se_id = value; }
	}
	public virtual int use_tank_shell_id
	{
		get { return m_use_tank_shell_id; }
		set { m_use_tank_shell_id = value; }
	}

    public virtual MLConstantEnum.TANK_EQUIPMENT_KIND use_weapon_type
	{
		get { return m_use_weapon_type;}
		set { m_use_weapon_type = value; }
	}

	public string select_skill_detail_id
	{
		get { return m_select_skill_detail_id; }
		set { m_select_skill_detail_id = value; }
	}
	public string select_tool_id
	{
		get { return m_select_tool_id; }
		set { m_select_tool_id = value; }
	}

	/// <summary>
	/// Uses the same empty-string test as the init paths, so it tells which data source those paths
	/// used.
	/// </summary>
	public bool IsRentalTank() {
		if ( string.IsNullOrEmpty( m_data.rental_tank_id ) ) {
			return false;
		}
		return true;
	}

	public MetalSkillTotalParam skill_total {
		get { return m_skill_total; }
	}

	/// <summary>
	/// Multiplies the rider's rate by the tank's own skill rate for one effect id, starting from
	/// 1.0. For example, a rider rate of 1.1 and a tank rate of 1.2 give 1.32. With no rider, only
	/// the tank rate applies.
	/// </summary>
	public float GetPassiveSkillParamRate( string i_effect_id ) {
		float rate = 1.0f;

		// 保持キャラ.スキルの効果適用
		if ( m_ride_chara != null ) {
			rate *= m_ride_chara.GetPassiveSkillParamRateByEffectId(i_effect_id, true);
		}
		
		// タンク.スキルの%値適用
		rate *= m_skill_total.GetValueRate(i_effect_id, true);

		return rate;
	}


	/// <summary>
	/// InitParam sets this from m_data.lp, or to 1 for a rental tank.
	/// </summary>
	public virtual int lp
	{
		get { return m_lp; }
		set { m_lp = value; }
	}
	public virtual int lp_max
	{
		get { return m_lp_max; }
	}
	public virtual int sp
	{
		get { return m_sp; }
		set { m_sp = value; }
	}
	public virtual int sp_max
	{
		get { return m_sp_max; }
		set { m_sp_max = value; }
	}
	/// <summary>
	/// Example: weapon hit 10, parts hit 20 and rider operation 15 give 45. With an up_hit rate of
	/// 1.2 this becomes 54.0, which MathUtil.Round returns.
	/// </summary>
	public virtual int hit
	{
		get {
			int calc_hit = m_hit_weapon + m_hit_parts;
			
			// キャラステータス適用
			if ( m_ride_chara != null ) {
				calc_hit += m_ride_chara.operation;
			}

			// スキル
			float rate = GetPassiveSkillParamRate( "up_hit" );
			return MathUtil.Round(calc_hit * rate );
		}
	}


	// BladeAccのATKを引くか否か
	int _GetOffense(bool bApplyWeapon = true)
	{
		// Parts offense plus rider operation, plus m_offense_weapon when bApplyWeapon is set, all
		// scaled by the up_offense rate. Example: 30 + 10 + 20 = 60, and at rate 1.5 the result is
		// 90.
		int calc_offense = m_offense_parts;

		// キャラステータス適用
		if ( m_ride_chara != null ) {
			calc_offense += m_ride_chara.operation;
		}

		// m_offense_weapon holds either the selected weapon's offense or, when no weapon was
		// matched, the summed accessory offense from _GetOffenseBladeAcc.
		if (bApplyWeapon)
		{
			calc_offense += m_offense_weapon;
		}
		
		// スキル
		float rate = GetPassiveSkillParamRate( "up_offense" );
		return MathUtil.Round(calc_offense * rate );
	}
	public virtual int offense
	{
		get { return _GetOffense(); }
	}
	/// <summary>
	/// Not virtual, so a derived type that overrides offense still leaves this value computed by
	/// _GetOffense(false).
	/// </summary>
	public int offense_noweapon
	{
		get { return _GetOffense(false); }
	}

	public virtual int avoidance
	{
		get {
			// Two effect ids are multiplied into the rate. Example: a base of 40 with up_avoidance
			// 1.1 and up_avoid 0.9 gives 40 × 0.99 = 39.6 before rounding.
			int calc_avoidance = m_avoidance_parts;
			
			// キャラステータス適用
			if ( m_ride_chara != null ) {
				calc_avoidance += m_ride_chara.operation;
			}

			// スキル
			float rate = GetPassiveSkillParamRate( "up_avoidance" );
			// 被弾率
			rate *= GetPassiveSkillParamRate( "up_avoid" );
			return MathUtil.Round(calc_avoidance * rate );
		}
	}
	public virtual int defense
	{
		get {
			// Parts defense plus rider operation, scaled by the up_defense rate.
			int calc_defense = m_defense_parts;
			
			// キャラステータス適用
			if ( m_ride_chara != null ) {
				calc_defense += m_ride_chara.operation;
			}

			// スキル
			float rate = GetPassiveSkillParamRate( "up_defense" );
			return MathUtil.Round(calc_defense * rate );
		}
	}
	public virtual int speed
	{
		get {
			// Unlike the other getters, speed takes the rider's perception plus combat rather than
			// operation.
			int calc_speed = m_speed_parts;
			
			// キャラステータス適用
			if ( m_ride_chara != null ) {
				calc_speed += m_ride_chara.perception + m_ride_chara.combat;
			}

			// スキル
			float rate = GetPassiveSkillParamRate( "up_speed" );
			return MathUtil.Round(calc_speed * rate );
		}
	}
	public virtual int critical
	{
		get {
			// The rider adds nothing here; only weapon and parts critical, scaled by up_critical.
			int calc_critical = m_critical_weapon + m_critical_parts;
			
			// スキル
			float rate = GetPassiveSkillParamRate( "up_critical" );
			return MathUtil.Round(calc_critical * rate );
		}
	}
	/// <summary>
	/// These four return the raw part sums with no rider or skill scaling. A setter overwrites the
	/// sum until the next InitParam rebuilds it.
	/// </summary>
	public virtual int perception
	{
		get { return m_perception_parts; }
		set { m_perception_parts = value; }
	}
	public virtual int combat
	{
		get { return m_combat_parts; }
		set { m_combat_parts = value; }
	}
	public virtual int operation
	{
		get { return m_operation_parts; }
		set { m_operation_parts = value; }
	}
	public virtual int lucky
	{
		get { return m_lucky_parts; }
		set { m_lucky_parts = value; }
	}


	/// <summary>
	/// The attribute getters return the part sums as they are; only air and water have setters.
	/// </summary>
	public virtual int attr_normal
	{
		get
		{
			return m_attr_normal;
		}
	}
	public virtual int attr_fire
	{
		get
		{
			return m_attr_fire;
		}
	}
	public virtual int attr_cold
	{
		get
		{
			return m_attr_cold;
		}
	}
	public virtual int attr_electric
	{
		get
		{
			return m_attr_electric;
		}
	}
	public virtual int attr_lazer
	{
		get
		{
			return m_attr_lazer;
		}
	}
	public virtual int attr_sonic
	{
		get
		{
			return m_attr_sonic;
		}
	}
	public virtual int attr_air
	{
		get { return m_attr_air; }
		set { m_attr_air = value; }
	}
	public virtual int attr_water
	{
		get { return m_attr_water; }
		set { m_attr_water = value; }
	}


	public virtual int abnr_poison
	{
		get { return m_abnr_poison; }
		set { m_abnr_poison = value; }
	}
	public virtual int abnr_acid
	{
		get
		{
			return m_abnr_acid;
		}
	}
	public virtual int abnr_paralysis
	{
		get { return m_abnr_paralysis; }
		set { m_abnr_paralysis = value; }
	}
	public virtual int abnr_sleep
	{
		get { return m_abnr_sleep; }
		set { m_abnr_sleep = value; }
	}
	public virtual int abnr_chaos
	{
		get { return m_abnr_chaos; }
		set { m_abnr_chaos = value; }
	}
	public virtual int abnr_flame
	{
		get
		{
			return m_abnr_flame;
		}
	}
	public virtual int abnr_freeze
	{
		get
		{
			return m_abnr_freeze;
		}
	}
	public virtual int abnr_exclude
	{
		get { return m_abnr_exclude; }
		set { m_abnr_exclude = value; }
	}
	public virtual int abnr_gas
	{
		get { return m_abnr_gas; }
		set { m_abnr_gas = value; }
	}

	
#region 初期化処理

	/// <summary>
	/// Clears the weapon list and the selection but leaves m_use_tank_shell_id and the _weapon stat
	/// fields unchanged.
	/// </summary>
	void ResetWeaponList()
	{
		m_weapon_list.Clear();
		m_use_weapon_id = 0;
		m_use_weapon_main_id = 0;
		m_use_weapon_sub_id = 0;
		m_use_weapon_se_id = 0;
        m_use_weapon_type = MLConstantEnum.TANK_EQUIPMENT_KIND.NONE;
	}

	/// <summary>
	/// Rebuilds the weapon list from the six slots, adding chassis slots before turret slots and
	/// skipping zero ids. Each slot gets a fixed unique_id (21–23 chassis, 11–13 turret), and
	/// SetUseWeapon and GetWeaponData match on that id. No weapon is selected here;
	/// _SetDefaultUseWeapon does that afterwards.
	/// </summary>
	protected void _initWeaponData()
	{
		ResetWeaponList();

		if ( m_data.user_chassis_weapon_id_1 != 0 ) {
			_initWeaponDataSub( m_data.user_chassis_weapon_id_1, 21 );
		}
		if ( m_data.user_chassis_weapon_id_2 != 0 ) {
			_initWeaponDataSub( m_data.user_chassis_weapon_id_2, 22 );
		}
		if ( m_data.user_chassis_weapon_id_3 != 0 ) {
			_initWeaponDataSub( m_data.user_chassis_weapon_id_3, 23 );
		}
		if ( m_data.user_turret_weapon_id_1 != 0 ) {
			_initWeaponDataSub( m_data.user_turret_weapon_id_1, 11 );
		}
		if ( m_data.user_turret_weapon_id_2 != 0 ) {
			_initWeaponDataSub( m_data.user_turret_weapon_id_2, 12 );
		}
		if ( m_data.user_turret_weapon_id_3 != 0 ) {
			_initWeaponDataSub( m_data.user_turret_weapon_id_3, 13 );
		}
	}

	// 関数化は　威力表示に必要だったからしただけで引数にしてるのはUniqueアイテムとか使う場合は
	// 任意の攻撃値を指定する必要が出てくる
	protected virtual void _initWeaponDataSub(long i_wid, int i_unique_id)
	{
		// タンクパーツマスタデータ取得
		NR_parts_user_tank_parts ut_parts_data = Global.param.user.GetUserTankPartsData( i_wid, true );
		
		// 武器生成
		MetalTankWeaponParam wp;
		// Each weapon starts with its full bullet_num_max and the rider current at this point.
		// ChangeRideChara does not rebuild m_weapon_list.
		wp = new MetalTankWeaponParam(m_ride_chara, i_unique_id, ut_parts_data, ut_parts_data.bullet_num_max);
		m_weapon_list.Add( wp );
	}

	/// <summary>
	/// Records the id, then copies the matching weapon's kind and offense, hit and critical into
	/// the _weapon fields. When no weapon matches, the fields fall back to the accessory offense
	/// sum with hit and critical set to 0, and m_use_weapon_type keeps its previous value.
	/// </summary>
	public virtual void SetUseWeapon(int i_use_weapon_id)
	{
		m_use_weapon_id = i_use_weapon_id;

		int inWeaponIndex = m_weapon_list.FindIndex( i => i.unique_id == i_use_weapon_id );
		if ( inWeaponIndex >= 0 ) {
			MetalTankWeaponParam weaponData = m_weapon_list [inWeaponIndex];
			if (weaponData != null)
			{
				m_use_weapon_type = (MLConstantEnum.TANK_EQUIPMENT_KIND)weaponData.kind;
				_UpdateParamEquipTankWeapon( weaponData );
			}
		} else {
			// BladeAccだけ武器にATKついてる対応
			_UpdateParamEquipTankWeapon( null );
		}
	}

	/// <summary>
	/// Selects the first weapon in GetDefaultSelectWeaponData order. On an empty list it only
	/// clears the ids and type and leaves the _weapon stat fields as they were.
	/// </summary>
	protected void _SetDefaultUseWeapon()
	{
		if (m_weapon_list.Count > 0)
		{
			SetUseWeapon(GetDefaultSelectWeaponData().unique_id);
		}
		else
		{
			m_use_weapon_id = 0;
			m_use_weapon_main_id = 0;
			m_use_weapon_sub_id = 0;
			m_use_weapon_se_id = 0;
	        m_use_weapon_type = MLConstantEnum.TANK_EQUIPMENT_KIND.NONE;
		}
	}

	/// <summary>
	/// Sorts a copy of the weapon list and returns its first entry. SUB weapons come first, ordered
	/// by ascending unique_id. MAIN weapons follow, also by unique_id, then SE. The result is
	/// null only when the list is empty.
	/// </summary>
	public MetalTankWeaponParam GetDefaultSelectWeaponData()
	{
		// Example: weapons (SUB, 22), (MAIN, 11) and (SUB, 21) sort to 21, 22, 11, so the SUB
		// weapon with unique_id 21 is returned.
		List<MetalTankWeaponParam> sortedWeaponList = ListUtil.GetSortList<MetalTankWeaponParam>( m_weapon_list,
			delegate( MetalTankWeaponParam wp1, MetalTankWeaponParam wp2 ) {
				if ( wp1.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SUB ) {
					if ( wp2.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SUB ) {
						return wp1.unique_id - wp2.unique_id;
					}
					return -1;
				}
				if ( wp2.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SUB ) { return 1; }
				if ( wp1.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.MAIN ) {
					if ( wp2.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.MAIN ) {
						return wp1.unique_id - wp2.unique_id;
					}
					return -1;
				}
				if ( wp2.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.MAIN ) { return 1; }
				if ( wp1.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SE ) {
					return wp1.unique_id - wp2.unique_id;
				}
				if ( wp2.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SE ) {
					return wp1.unique_id - wp2.unique_id;
				}
				// Two entries whose kinds are neither SUB, MAIN nor SE compare as -1 whichever
				// order they arrive in.
				return -1;
			} );
		if ( sortedWeaponList.Count <= 0 ) {
			return null;
		}
		return sortedWeaponList[0];
	}

	/// <summary>
	/// Empties the shell list and sets the selected shell id back to 0.
	/// </summary>
	void ResetTankShellList()
	{
		m_shell_list.Clear();
		m_use_tank_shell_id = 0;
	}

	/// <summary>
	/// Rebuilds the shell stock. A rental tank takes its shells from the master init tank;
	/// otherwise they come from the user's shell JSON.
	/// </summary>
	protected void _initTankShell()
	{
		ResetTankShellList();

		// レンタルタンクの場合
		if ( !string.IsNullOrEmpty( m_data.rental_tank_id ) )
		{
			NR_parts_mst_init_tank mit = Global.param.master.GetMstInitTankData( m_data.init_tank_id, true );
			_initTankShellByMstIniTank( mit );
			return;
		}
		
		// An empty string or the literal text "null" leaves the list empty, so _SetDefaultUseShell
		// then keeps the id at 0.
		if (string.IsNullOrEmpty(m_data.user_shell_json))
		{
			return;
		}
		if (m_data.user_shell_json == "null")
		{
			return;
		}

		// The decoded object is read as a map from shell id to stock count, and each key becomes
		// one MetalTankShellParam.
		Hashtable ht_shell = (Hashtable)RaJsonUtil.decode(m_data.user_shell_json, false);
		foreach (string key in ht_shell.Keys)
		{
			// The count is turned into text and then parsed, so both numeric and string JSON
			// values are handled the same way.
			int stock_count = ParseUtil.ParseInt(ht_shell[key].ToString(), true);

			MetalTankShellParam tsp = new MetalTankShellParam( key, stock_count );
			m_shell_list.Add(tsp);
		}
	}
	/// <summary>
	/// Adds up to three shells in slot order 1, 2, 3, skipping slots with an empty id.
	/// </summary>
	private void _initTankShellByMstIniTank(NR_parts_mst_init_tank i_mst_tank) {

		MetalTankShellParam tsp = null;

		if ( !string.IsNullOrEmpty( i_mst_tank.shell_id_1 ) ) {
			tsp = new MetalTankShellParam( i_mst_tank.shell_id_1, i_mst_tank.shell_num_1 );
			m_shell_list.Add(tsp);
		}
		if ( !string.IsNullOrEmpty( i_mst_tank.shell_id_2 ) ) {
			tsp = new MetalTankShellParam( i_mst_tank.shell_id_2, i_mst_tank.shell_num_2 );
			m_shell_list.Add(tsp);
		}
		if ( !string.IsNullOrEmpty( i_mst_tank.shell_id_3 ) ) {
			tsp = new MetalTankShellParam( i_mst_tank.shell_id_3, i_mst_tank.shell_num_3 );
			m_shell_list.Add(tsp);
		}
	}

	/// <summary>
	/// Picks the first shell in the list. For JSON shells the list follows Hashtable key
	/// enumeration order, which does not follow the JSON text order. An empty list leaves the
	/// current id unchanged.
	/// </summary>
	protected void _SetDefaultUseShell()
	{
		if (m_shell_list.Count > 0)
		{
			m_use_tank_shell_id = m_shell_list[0].unique_id;
		}
	}


	/// <summary>
	/// Clears both the skill total and the skill list so that re-initialising does not count skills
	/// twice.
	/// </summary>
	protected void ResetSkill()
	{
		m_skill_total.Clear();
		m_passive_skill_list.Clear();
	}

	/// <summary>
	/// Collects passive skills from chassis, turret and wheel, then the turret weapon slots, the
	/// cunit, engine and accessory lists, and the "other" list. Of the weapon slots, only the three
	/// turret slots are read here. A rental tank instead takes everything from master data at level
	/// 1.
	/// </summary>
	protected virtual void _InitSkillList()
	{
		ResetSkill();

		// レンタルタンクの場合
		if ( !string.IsNullOrEmpty( m_data.rental_tank_id ) )
		{
			NR_parts_mst_init_tank mit = Global.param.master.GetMstInitTankData( m_data.init_tank_id, true );
			_InitSkillListMstInitTank( mit );
			return;
		}

		// シャーシ
		NR_parts_user_tank_base utb;

		if ( m_data.user_chassis_id != 0 )
		{
			utb = Global.param.user.GetUserTankBaseData( m_data.user_chassis_id, true );
			_UpdateSkillEquipTankBase( utb );
		}
		// 砲塔
		if ( m_data.user_turret_id != 0 )
		{
			utb = Global.param.user.GetUserTankBaseData( m_data.user_turret_id, true );
			_UpdateSkillEquipTankBase( utb );
		}
		// 足回り
		if ( m_data.user_wheel_id != 0 )
		{
			utb = Global.param.user.GetUserTankBaseData( m_data.user_wheel_id, true );
			_UpdateSkillEquipTankBase( utb );
		}

		// 武器
		NR_parts_user_tank_parts utp;

		if ( m_data.user_turret_weapon_id_1 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_turret_weapon_id_1, true );
			_UpdateSkillEquipTankParts( utp );
		}
		if ( m_data.user_turret_weapon_id_2 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_turret_weapon_id_2, true );
			_UpdateSkillEquipTankParts( utp );
		}
		if ( m_data.user_turret_weapon_id_3 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_turret_weapon_id_3, true );
			_UpdateSkillEquipTankParts( utp );
		}

		// 乗り換え回数
		_UpdateSkillEquipTankPartsList( m_data.user_cunit_id_list );
		// Each comma-separated list adds the skills of every listed part, the same way as the
		// cunit list above; entries that parse to 0 are skipped.
		_UpdateSkillEquipTankPartsList( m_data.user_engine_id_list );
		_UpdateSkillEquipTankPartsList( m_data.user_accessory_id_list );

		// その他(ギスモ・プロテクトギア)
		_UpdateTankOtherEffectList(  m_data.user_other_id_list );
	}

	/// <summary>
	/// Calls ResetSkill itself, so it can also be called on its own. Unlike the user path, it reads
	/// all six weapon slots, and every skill is added at RENTAL_TANK_SKILL_LV.
	/// </summary>
	protected void _InitSkillListMstInitTank( NR_parts_mst_init_tank i_mst_ini_tank )
	{
		ResetSkill();

		// シャーシ
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_id ) )
		{
			_UpdateSkillEquipMstTankBase( Global.param.master.GetMstTankBaseData( i_mst_ini_tank.chassis_id, true ) );
		}
		// 砲塔
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_id ) )
		{
			_UpdateSkillEquipMstTankBase( Global.param.master.GetMstTankBaseData( i_mst_ini_tank.turret_id, true ) );
		}
		// 足回り
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.wheel_id ) )
		{
			_UpdateSkillEquipMstTankBase( Global.param.master.GetMstTankBaseData( i_mst_ini_tank.wheel_id, true ) );
		}

		// 武器
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_weapon_id_1 ) )
		{
			_UpdateSkillEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.chassis_weapon_id_1, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_weapon_id_2 ) )
		{
			_UpdateSkillEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.chassis_weapon_id_2, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_weapon_id_3 ) )
		{
			_UpdateSkillEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.chassis_weapon_id_3, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_weapon_id_1 ) )
		{
			_UpdateSkillEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.turret_weapon_id_1, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_weapon_id_2 ) )
		{
			_UpdateSkillEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.turret_weapon_id_2, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_weapon_id_3 ) )
		{
			_UpdateSkillEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.turret_weapon_id_3, true ) );
		}

		// 乗り換え回数
		_UpdateSkillEquipMstTankPartsList( i_mst_ini_tank.cunit_id_list );
		_UpdateSkillEquipMstTankPartsList( i_mst_ini_tank.engine_id_list );
		_UpdateSkillEquipMstTankPartsList( i_mst_ini_tank.accessory_id_list );

		// その他(ギスモ・プロテクトギア)
		_UpdateMstTankOtherEffectList( i_mst_ini_tank.other_id_list );
	}

	/// <summary>
	/// Splits on commas, parses each token, skips zeros and adds each record's master data to
	/// m_tank_other_total. Example: "5,0,7" processes ids 5 and 7.
	/// </summary>
	protected virtual void _UpdateTankOtherEffectList( string i_id_list )
	{
		if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}

		string[] user_other_ids = i_id_list.Split(new char[]{','});
		foreach (string str_id in user_other_ids)
		{
			long id = ParseUtil.ParseLong(str_id);
			if (id == 0)
			{
				continue;
			}
			NR_parts_user_tank_other utb = Global.param.user.GetUserTankOtherData(id);
			_UpdateTankOtherEffect(utb);
		}
	}

	private void _UpdateTankOtherEffect(NR_parts_user_tank_other i_data)
	{
		m_tank_other_total.CalcTotalData( i_data.master_data );
	}
	
	/// <summary>
	/// Passes every token to the master lookup as text with no parse or zero filter, so "a,,b" also
	/// looks up an empty id.
	/// </summary>
	private void _UpdateMstTankOtherEffectList( string i_id_list )
	{
		if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}

		string[] mst_other_ids = i_id_list.Split(new char[]{','});
		foreach (string id in mst_other_ids)
		{
			NR_parts_mst_tank_other mutb = Global.param.master.GetMstTankOtherData(id);
			_UpdateMstTankOtherEffect(mutb);
		}
	}
	
	private void _UpdateMstTankOtherEffect(NR_parts_mst_tank_other i_data)
	{
		m_tank_other_total.CalcTotalData(i_data);
	}

	/// <summary>
	/// For each non-empty skill slot of the part's master data, adds the skill to the total and to
	/// the list at the part's skill_level. A skill found on two parts is added twice.
	/// </summary>
	protected void _UpdateSkillEquipTankBase( NR_parts_user_tank_base i_data ) {

		if ( !string.IsNullOrEmpty( i_data.master_data.skill_id_1 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.master_data.skill_id_1, i_data.skill_level );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.master_data.skill_id_1, i_data.skill_level, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.master_data.skill_id_2 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.master_data.skill_id_2, i_data.skill_level );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.master_data.skill_id_2, i_data.skill_level, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.master_data.skill_id_3 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.master_data.skill_id_3, i_data.skill_level );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.master_data.skill_id_3, i_data.skill_level, 0 );
			m_passive_skill_list.Add( ms );
		}
	}

	/// <summary>
	/// Same as the user version, but reads the skill ids from master data and fixes the level at
	/// RENTAL_TANK_SKILL_LV.
	/// </summary>
	private void _UpdateSkillEquipMstTankBase( NR_parts_mst_tank_base i_data ) {

		if ( !string.IsNullOrEmpty( i_data.skill_id_1 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.skill_id_1, RENTAL_TANK_SKILL_LV );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.skill_id_1, RENTAL_TANK_SKILL_LV, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.skill_id_2 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.skill_id_2, RENTAL_TANK_SKILL_LV );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.skill_id_2, RENTAL_TANK_SKILL_LV, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.skill_id_3 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.skill_id_3, RENTAL_TANK_SKILL_LV );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.skill_id_3, RENTAL_TANK_SKILL_LV, 0 );
			m_passive_skill_list.Add( ms );
		}
	}

	/// <summary>
	/// Same as _UpdateSkillEquipTankBase, applied to tank parts rather than bases.
	/// </summary>
	protected void _UpdateSkillEquipTankParts( NR_parts_user_tank_parts i_data ) {

		if ( !string.IsNullOrEmpty( i_data.master_data.skill_id_1 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.master_data.skill_id_1, i_data.skill_level );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.master_data.skill_id_1, i_data.skill_level, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.master_data.skill_id_2 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.master_data.skill_id_2, i_data.skill_level );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.master_data.skill_id_2, i_data.skill_level, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.master_data.skill_id_3 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.master_data.skill_id_3, i_data.skill_level );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.master_data.skill_id_3, i_data.skill_level, 0 );
			m_passive_skill_list.Add( ms );
		}
	}

	private void _UpdateSkillEquipMstTankParts( NR_parts_mst_tank_parts i_data ) {

		if ( !string.IsNullOrEmpty( i_data.skill_id_1 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.skill_id_1, RENTAL_TANK_SKILL_LV );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.skill_id_1, RENTAL_TANK_SKILL_LV, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.skill_id_2 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.skill_id_2, RENTAL_TANK_SKILL_LV );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.skill_id_2, RENTAL_TANK_SKILL_LV, 0 );
			m_passive_skill_list.Add( ms );
		}
		if ( !string.IsNullOrEmpty( i_data.skill_id_3 ) ) {
			m_skill_total.CalcSkillTotalData( i_data.skill_id_3, RENTAL_TANK_SKILL_LV );
			BattleSkillParam ms = new BattleSkillParam();
			ms.Init( i_data.skill_id_3, RENTAL_TANK_SKILL_LV, 0 );
			m_passive_skill_list.Add( ms );
		}
	}

	/// <summary>
	/// Comma-separated list of user tank base ids; entries that parse to 0 are skipped, and each
	/// remaining base adds its skills.
	/// </summary>
	protected virtual void _UpdateSkillEquipTankBaseList( string i_id_list ) {
        if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}

		string[] user_skill_ids = i_id_list.Split(new char[]{','});
		foreach (string str_skill_id in user_skill_ids)
		{
			long skill_id = ParseUtil.ParseLong(str_skill_id);
			if (skill_id == 0)
			{
				continue;
			}
			NR_parts_user_tank_base utb = Global.param.user.GetUserTankBaseData(skill_id);
			_UpdateSkillEquipTankBase(utb);
		}
	}
	/// <summary>
	/// Master-data version that passes each token straight to the lookup without filtering it.
	/// </summary>
	private void _UpdateSkillEquipMstTankBaseList( string i_id_list ) {
		if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}
		
		string[] user_tank_ids = i_id_list.Split(new char[]{','});
		foreach (string id in user_tank_ids)
		{
			NR_parts_mst_tank_base mutb = Global.param.master.GetMstTankBaseData(id);
			_UpdateSkillEquipMstTankBase(mutb);
		}
	}

	/// <summary>
	/// Comma-separated list of user tank part ids; entries that parse to 0 are skipped.
	/// </summary>
	protected virtual void _UpdateSkillEquipTankPartsList( string i_id_list ) {
		if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}
		
		string[] user_skill_ids = i_id_list.Split(new char[]{','});
		foreach (string str_skill_id in user_skill_ids)
		{
			long skill_id = ParseUtil.ParseLong(str_skill_id);
			if (skill_id == 0)
			{
				continue;
			}
			NR_parts_user_tank_parts utp = Global.param.user.GetUserTankPartsData(skill_id);
			_UpdateSkillEquipTankParts(utp);
		}
	}
	
	/// <summary>
	/// Master-data version that passes each token straight to the lookup without filtering it.
	/// </summary>
	private void _UpdateSkillEquipMstTankPartsList( string i_id_list ) {
		if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}
		
		string[] skill_ids = i_id_list.Split(new char[]{','});
		foreach (string id in skill_ids)
		{
			NR_parts_mst_tank_parts mutb = Global.param.master.GetMstTankPartsData(id);
			_UpdateSkillEquipMstTankParts(mutb);
		}
	}

	/// <summary>
	/// Reads only the tank's own skill total; unlike GetPassiveSkillParamRate, it does not include
	/// the rider.
	/// </summary>
	public int GetSkillValue( string i_effect_id, bool bRideTank ) {
		return m_skill_total.GetValue( i_effect_id, bRideTank );
	}

	/// <summary>
	/// Adds one base part's stats into the sums, including offense and hit. Critical and combat are
	/// not added.
	/// </summary>
	protected void _UpdateParamEquipTankBase(NR_parts_user_tank_base i_data)
	{
		m_offense_parts	+= i_data.offense;
		m_defense_parts	+= i_data.defense;

		m_operation_parts+= i_data.operation;
		m_perception_parts+= i_data.perception;
		m_speed_parts	+= i_data.speed;
		
		m_lucky_parts	+= i_data.lucky;

		m_sp_max += i_data.sp;
		m_hit_parts += i_data.hit;
		
		// 属性
		m_attr_air	 += i_data.attr_air;
		m_attr_cold	 += i_data.attr_cold;
		m_attr_electric	 += i_data.attr_electric;
		m_attr_lazer	 += i_data.attr_lazer;
		m_attr_fire	 += i_data.attr_fire;
		m_attr_normal	 += i_data.attr_normal;
		m_attr_sonic	 += i_data.attr_sonic;
		m_attr_water	 += i_data.attr_water;

		// 異常耐性
		m_abnr_acid += i_data.abnr_acid;
		m_abnr_chaos += i_data.abnr_chaos;
		m_abnr_exclude += i_data.abnr_exclude;
		m_abnr_flame += i_data.abnr_flame;
		m_abnr_freeze += i_data.abnr_freeze;
		m_abnr_gas += i_data.abnr_gas;
		m_abnr_paralysis += i_data.abnr_paralysis;
		m_abnr_poison += i_data.abnr_poison;
		m_abnr_sleep += i_data.abnr_sleep;
	}

	
	/// <summary>
	/// Same sums as _UpdateParamEquipTankBase, taken from a master base record.
	/// </summary>
	protected void _UpdateParamEquipMstTankBase(NR_parts_mst_tank_base i_data)
	{
		m_offense_parts	+= i_data.offense;
		m_defense_parts	+= i_data.defense;

		m_operation_parts+= i_data.operation;
		m_perception_parts+= i_data.perception;
		m_speed_parts	+= i_data.speed;
		
		m_lucky_parts	+= i_data.lucky;

		m_sp_max += i_data.sp;
		m_hit_parts += i_data.hit;
		
		// 属性
		m_attr_air	 += i_data.attr_air;
		m_attr_cold	 += i_data.attr_cold;
		m_attr_electric	 += i_data.attr_electric;
		m_attr_lazer	 += i_data.attr_lazer;
		m_attr_fire	 += i_data.attr_fire;
		m_attr_normal	 += i_data.attr_normal;
		m_attr_sonic	 += i_data.attr_sonic;
		m_attr_water	 += i_data.attr_water;

		// 異常耐性
		m_abnr_acid += i_data.abnr_acid;
		m_abnr_chaos += i_data.abnr_chaos;
		m_abnr_exclude += i_data.abnr_exclude;
		m_abnr_flame += i_data.abnr_flame;
		m_abnr_freeze += i_data.abnr_freeze;
		m_abnr_gas += i_data.abnr_gas;
		m_abnr_paralysis += i_data.abnr_paralysis;
		m_abnr_poison += i_data.abnr_poison;
		m_abnr_sleep += i_data.abnr_sleep;
	}


	/// <summary>
	/// Parses every token and looks it up without a zero filter or a null check.
	/// </summary>
	protected virtual void _UpdateParamEquipTankBaseList(string i_id_list) {

        if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}
		
		string[] user_tank_ids = i_id_list.Split(new char[]{','});
		foreach (string str_id in user_tank_ids)
		{
			long id = ParseUtil.ParseLong(str_id);
			NR_parts_user_tank_base utb = Global.param.user.GetUserTankBaseData(id);
			_UpdateParamEquipTankBase(utb);
		}
	}

	/// <summary>
	/// Sums master_data.offense over every id in the accessory list that resolves to a part; ids
	/// that don't resolve are ignored. Example: ids "3,8" with offenses 5 and 0 give 5. Reads
	/// m_data, so it must be set first.
	/// </summary>
	int _GetOffenseBladeAcc()
	{
		string i_id_list = m_data.user_accessory_id_list;
		int value = 0;
		
		if (string.IsNullOrEmpty(i_id_list))
		{
			return 0;
		}

		string[] user_acc_ids = i_id_list.Split(new char[]{','});
		foreach (string str_id in user_acc_ids)
		{
			long id = ParseUtil.ParseLong(str_id);
			NR_parts_user_tank_parts utp = Global.param.user.GetUserTankPartsData(id, false);
			if (utp != null)
			{
				value += utp.master_data.offense;
			}
		}
		return value;
	}

	// 武器によるパラメータ補正
	private void _UpdateParamEquipTankWeapon( MetalTankWeaponParam i_data )
	{
		// A selected weapon replaces all three _weapon values rather than adding to them.
		if ( i_data != null ) {
			m_offense_weapon = i_data.offense;
       		m_hit_weapon = i_data.hit;
       		m_critical_weapon = i_data.critical;
		}
		else
		{
			// blade_accのみ攻撃補正があるため
			m_offense_weapon = _GetOffenseBladeAcc();
       		m_hit_weapon = 0;
       		m_critical_weapon = 0;
		}
	}
	
	/// <summary>
	/// Adds one user part's stats into the _parts sums. Weapon offense, hit and critical reach the
	/// stat getters through the _weapon fields set by SetUseWeapon.
	/// </summary>
	protected void _UpdateParamEquipTankParts(NR_parts_user_tank_parts i_data)
	{
		bool bSkipWeapon = true;
		bool bBlade=false;	// ブレードかどうかのフラグ trueでブレード
		if ( i_data.type == (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.WEAPON ) {
			bSkipWeapon = false;
        }
        if (i_data.type == (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY && i_data.kind != (int)MLConstantEnum.TANK_ACC_KIND.BLADE) {
			bBlade = false;
		}
		// 武器種ならスキップ
		if ( bSkipWeapon && bBlade)
		{
			m_offense_parts	+= i_data.offense;
       		m_hit_parts	+= i_data.hit;
       		m_critical_parts += i_data.critical;
		}

		// These stats, together with all attr and abnr values below, are added for every part of
		// any type.
		m_defense_parts	+= i_data.defense;

		m_operation_parts+= i_data.operation;
		m_perception_parts+= i_data.perception;
		m_speed_parts	+= i_data.speed;
		m_lucky_parts	+= i_data.lucky;
		m_sp_max += i_data.sp;
		
		// 属性
		m_attr_air	 += i_data.attr_air;
		m_attr_cold	 += i_data.attr_cold;
		m_attr_electric	 += i_data.attr_electric;
		m_attr_lazer	 += i_data.attr_lazer;
		m_attr_fire	 += i_data.attr_fire;
		m_attr_normal	 += i_data.attr_normal;
		m_attr_sonic	 += i_data.attr_sonic;
		m_attr_water	 += i_data.attr_water;

		// 異常耐性
		m_abnr_acid += i_data.abnr_acid;
		m_abnr_chaos += i_data.abnr_chaos;
		m_abnr_exclude += i_data.abnr_exclude;
		m_abnr_flame += i_data.abnr_flame;
		m_abnr_freeze += i_data.abnr_freeze;
		m_abnr_gas += i_data.abnr_gas;
		m_abnr_paralysis += i_data.abnr_paralysis;
		m_abnr_poison += i_data.abnr_poison;
		m_abnr_sleep += i_data.abnr_sleep;
	}


	/// <summary>
	/// Master-data counterpart of _UpdateParamEquipTankParts, with the same summing rules.
	/// </summary>
	protected void _UpdateParamEquipMstTankParts(NR_parts_mst_tank_parts i_data)
	{
		bool bSkipWeapon = true;
		bool bBlade=false;	// ブレードかどうかのフラグ trueでブレード
		if ( i_data.type == (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.WEAPON ) {
			bSkipWeapon = false;
		}
		if ( i_data.type == (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY && i_data.kind != (int)MLConstantEnum.TANK_ACC_KIND.BLADE ) {
			bBlade = false;	
		}
		// 武器種ならスキップ
		if ( bSkipWeapon && bBlade)
		{
			m_offense_parts	+= i_data.offense;
       		m_hit_parts	+= i_data.hit;
       		m_critical_parts += i_data.critical;
		}

		m_defense_parts	+= i_data.defense;

		m_operation_parts+= i_data.operation;
		m_perception_parts+= i_data.perception;
		m_speed_parts	+= i_data.speed;
		m_lucky_parts	+= i_data.lucky;
		m_sp_max += i_data.sp;
		
		// 属性
		m_attr_air	 += i_data.attr_air;
		m_attr_cold	 += i_data.attr_cold;
		m_attr_electric	 += i_data.attr_electric;
		m_attr_lazer	 += i_data.attr_lazer;
		m_attr_fire	 += i_data.attr_fire;
		m_attr_normal	 += i_data.attr_normal;
		m_attr_sonic	 += i_data.attr_sonic;
		m_attr_water	 += i_data.attr_water;

		// 異常耐性
		m_abnr_acid += i_data.abnr_acid;
		m_abnr_chaos += i_data.abnr_chaos;
		m_abnr_exclude += i_data.abnr_exclude;
		m_abnr_flame += i_data.abnr_flame;
		m_abnr_freeze += i_data.abnr_freeze;
		m_abnr_gas += i_data.abnr_gas;
		m_abnr_paralysis += i_data.abnr_paralysis;
		m_abnr_poison += i_data.abnr_poison;
		m_abnr_sleep += i_data.abnr_sleep;
	}

	/// <summary>
	/// The lookup is called with false, and null results are skipped, so ids that do not resolve
	/// add nothing.
	/// </summary>
	protected virtual void _UpdateParamEquipTankPartsList(string i_id_list)
	{
        if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}
		
		string[] user_tank_ids = i_id_list.Split(new char[]{','});
		foreach (string str_id in user_tank_ids)
		{
			long id = ParseUtil.ParseLong(str_id);
			NR_parts_user_tank_parts utp = Global.param.user.GetUserTankPartsData(id, false);
			if (utp != null)
			{
				_UpdateParamEquipTankParts(utp);
			}
		}
	}

	/// <summary>
	/// The master lookup is called with false, and ids that do not resolve to a part are skipped.
	/// </summary>
	private void _UpdateParamEquipMstTankPartsList(string i_id_list)
	{
		if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}
		
		string[] mst_tank_ids = i_id_list.Split(new char[]{','});
		foreach (string id in mst_tank_ids)
		{
			NR_parts_mst_tank_parts mutp = Global.param.master.GetMstTankPartsData(id, false);
			if (mutp != null)
			{
				_UpdateParamEquipMstTankParts(mutp);
			}
		}
	}

	protected void _UpdateParamEquipTankOther( NR_parts_user_tank_other i_data )
	{
	}
	/// <summary>
	/// Parses each id and passes each record that resolves to _UpdateParamEquipTankOther.
	/// </summary>
	protected virtual void _UpdateParamEquipTankOtherList(string i_id_list) {
        if (string.IsNullOrEmpty(i_id_list))
		{
			return;
		}
		
		string[] user_other_ids = i_id_list.Split(new char[]{','});
		foreach (string str_other_id in user_other_ids)
		{
			long id = ParseUtil.ParseLong(str_other_id);
			NR_parts_user_tank_other ut_other = Global.param.user.GetUserTankOtherData(id, false);
			if (ut_other != null)
			{
				_UpdateParamEquipTankOther(ut_other);
			}
		}
	}
	

	/// <summary>
	/// Resets the _weapon fields first through the null path, which sets offense from accessories
	/// and zeroes hit and critical. This means m_data must be set, and after InitParam the selected
	/// weapon's values have to be reapplied with SetUseWeapon. The _parts, attr and abnr sums are
	/// then zeroed.
	/// </summary>
	void ResetParam()
	{
		// 装備品
		_UpdateParamEquipTankWeapon( null );
		m_offense_parts = 0;
		m_defense_parts	= 0;
		m_operation_parts= 0;
		m_perception_parts= 0;
		m_speed_parts = 0;
		m_lucky_parts = 0;
		m_sp_max = 0;
		m_hit_parts = 0;
		
		// 属性
		m_attr_air = 0;
		m_attr_cold = 0;
		m_attr_electric = 0;
		m_attr_lazer = 0;
		m_attr_fire = 0;
		m_attr_normal = 0;
		m_attr_sonic = 0;
		m_attr_water = 0;
		
		// 異常耐性
		m_abnr_acid = 0;
		m_abnr_chaos = 0;
		m_abnr_exclude = 0;
		m_abnr_flame = 0;
		m_abnr_freeze = 0;
		m_abnr_gas = 0;
		m_abnr_paralysis = 0;
		m_abnr_poison = 0;
		m_abnr_sleep = 0;
	}

	/// <summary>
	/// Sums stats from the master chassis, turret and wheel, the six weapon slots, the init-turret
	/// weapons, and the cunit, engine and accessory lists.
	/// </summary>
	private void InitParamByMstIniTank( NR_parts_mst_init_tank i_mst_ini_tank )
	{
		 if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_id ) )
		{
			_UpdateParamEquipMstTankBase( Global.param.master.GetMstTankBaseData( i_mst_ini_tank.chassis_id, true ) );
		}
		// 砲塔
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_id ) )
		{
			_UpdateParamEquipMstTankBase( Global.param.master.GetMstTankBaseData( i_mst_ini_tank.turret_id, true ) );
		}
		// 足回り
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.wheel_id ) )
		{
			_UpdateParamEquipMstTankBase( Global.param.master.GetMstTankBaseData( i_mst_ini_tank.wheel_id, true ) );
		}

		// 武器
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_weapon_id_1 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.chassis_weapon_id_1, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_weapon_id_2 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.chassis_weapon_id_2, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.chassis_weapon_id_3 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.chassis_weapon_id_3, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_weapon_id_1 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.turret_weapon_id_1, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_weapon_id_2 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.turret_weapon_id_2, true ) );
		}
		if ( !string.IsNullOrEmpty( i_mst_ini_tank.turret_weapon_id_3 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( i_mst_ini_tank.turret_weapon_id_3, true ) );
		}
		// Also adds the weapons that the init-turret master lists for this turret id.
		InitParamByMstInitTurret(i_mst_ini_tank.turret_id);

		// 乗り換え回数
		_UpdateParamEquipMstTankPartsList( i_mst_ini_tank.cunit_id_list );
		_UpdateParamEquipMstTankPartsList( i_mst_ini_tank.engine_id_list );
		_UpdateParamEquipMstTankPartsList( i_mst_ini_tank.accessory_id_list );
	}

	/// <summary>
	/// Looks up the init-turret data for a turret id and adds its up to three weapon parts; a null
	/// result adds nothing.
	/// </summary>
	private void InitParamByMstInitTurret(string i_mst_turret_id)
	{
		NR_parts_mst_init_turret mit = Global.param.master.GetMstInitTurretByMstTurretId(i_mst_turret_id);
		if ( mit == null )
		{
			return;
		}

		// 武器
		if ( !string.IsNullOrEmpty( mit.turret_weapon_id_1 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( mit.turret_weapon_id_1, true ) );
		}
		if ( !string.IsNullOrEmpty( mit.turret_weapon_id_2 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( mit.turret_weapon_id_2, true ) );
		}
		if ( !string.IsNullOrEmpty( mit.turret_weapon_id_3 ) )
		{
			_UpdateParamEquipMstTankParts( Global.param.master.GetMstTankPartsData( mit.turret_weapon_id_3, true ) );
		}
	}

	/// <summary>
	/// SP starts full when m_data.state is 1 and at 0 otherwise. Because it reads the sp_max
	/// property, it must run after the SP sums are built.
	/// </summary>
	private void _InitNowSp()
	{
		if(m_data.state == 1)
		{
			m_sp = sp_max;
		}
		else
		{
			m_sp = 0;
		}
	}

    /// <summary>
    /// Zeroes the sums and then rebuilds them from either the rental master data or the user's
    /// bases, six weapon slots and the cunit, engine and accessory lists. LP and current SP are set
    /// at the end.
    /// </summary>
    public virtual void InitParam( MetalCharacterParam i_ride_chara = null ) {

		ResetParam();

		// レンタルタンクの場合
		if ( !string.IsNullOrEmpty( m_data.rental_tank_id ) )
		{
			NR_parts_mst_init_tank mit = Global.param.master.GetMstInitTankData( m_data.init_tank_id, true );
			InitParamByMstIniTank( mit );

			// Rental tanks always start with 1 LP, whatever the user record holds.
			m_lp = 1;	// 固定

			_InitNowSp();
			return;
		}

		NR_parts_user_tank_base utb = null;
		NR_parts_user_tank_parts utp = null;
		
		// A user tank takes its stored LP unchanged; nothing here limits it to lp_max.
		m_lp = m_data.lp;

		// シャーシ
		if ( m_data.user_chassis_id != 0 )
		{
			utb = Global.param.user.GetUserTankBaseData( m_data.user_chassis_id, true );
			_UpdateParamEquipTankBase( utb );
		}
		// 砲塔
		if ( m_data.user_turret_id != 0 )
		{
			utb = Global.param.user.GetUserTankBaseData( m_data.user_turret_id, true );
			_UpdateParamEquipTankBase( utb );
		}
		// 足回り
		if ( m_data.user_wheel_id != 0 )
		{
			utb = Global.param.user.GetUserTankBaseData( m_data.user_wheel_id, true );
			_UpdateParamEquipTankBase( utb );
		}

		// 武器
		if ( m_data.user_chassis_weapon_id_1 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_chassis_weapon_id_1, true );
			_UpdateParamEquipTankParts( utp );
		}
		if ( m_data.user_chassis_weapon_id_2 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_chassis_weapon_id_2, true );
			_UpdateParamEquipTankParts( utp );
		}
		if ( m_data.user_chassis_weapon_id_3 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_chassis_weapon_id_3, true );
			_UpdateParamEquipTankParts( utp );
		}
		if ( m_data.user_turret_weapon_id_1 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_turret_weapon_id_1, true );
			_UpdateParamEquipTankParts( utp );
		}
		if ( m_data.user_turret_weapon_id_2 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_turret_weapon_id_2, true );
			_UpdateParamEquipTankParts( utp );
		}
		if ( m_data.user_turret_weapon_id_3 != 0 )
		{
			utp = Global.param.user.GetUserTankPartsData( m_data.user_turret_weapon_id_3, true );
			_UpdateParamEquipTankParts( utp );
		}
		// 乗り換え回数
		_UpdateParamEquipTankPartsList( m_data.user_cunit_id_list );
		_UpdateParamEquipTankPartsList( m_data.user_engine_id_list );
		_UpdateParamEquipTankPartsList( m_data.user_accessory_id_list );

		// Runs last because current SP depends on the m_sp_max built from the parts above.
		_InitNowSp();
	}

#endregion
}
