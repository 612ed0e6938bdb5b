/*
 * Computes and holds the battle parameters of a player-built tank from the user's chassis, turret
 * and wheel bases, parts, other items and shells. Init stores the user tank record and the four
 * lookup arrays, taken either from the global user data or from the caller. It then builds the
 * weapon list through the base class, which reaches _initWeaponDataSub here, and fills in skills
 * and stat totals. The stat totals are summed through the base class's _UpdateParamEquip* calls,
 * and the Remove* methods here subtract them again, so ChangeParam* can apply a swap as a delta.
 * Serialize copies the resulting state into a MetalTankParamData record, and the status getters
 * resolve stored abnormal-state ids through master data.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;


using Battle2AI;

public class MetalTankGeneralParam : MetalTankParamBase
{
	public AIFightEngine.CHARADATA_AI       data;

    /// <summary>
    /// Lookup tables for the user's owned items. Every search in this class scans them linearly by
    /// user id, so they must be assigned before any weapon, skill or stat step runs.
    /// </summary>
    private NR_parts_user_tank_base[]   m_data_array_base;
    private NR_parts_user_tank_parts[]  m_data_array_parts;
    private NR_parts_user_tank_other[]  m_data_arrat_other;
    private NR_parts_user_tank_shell[] m_data_arrat_shell;

    public NR_parts_user_tank_base[] data_array_base
    {
        get { return m_data_array_base; }
    }
    public NR_parts_user_tank_parts[] data_array_parts
    {
        get { return m_data_array_parts; }
    }
    public NR_parts_user_tank_other[] data_arrat_other
    {
        get { return m_data_arrat_other; }
    }

    public NR_parts_user_tank_shell[] data_arrat_shell
    {
        get { return m_data_arrat_shell; }
    }

	public void Init(NR_parts_user_tank i_data)
    {
        // This overload snapshots the global user dictionaries with ToArray, so items added to
        // those dictionaries later are not seen until Init is called again.
        m_data = i_data;
        m_data_array_base = Global.param.user.user_tank_base_list.Values.ToArray();
        m_data_array_parts = Global.param.user.user_tank_parts_list.Values.ToArray();
        m_data_arrat_other = Global.param.user.user_tank_other_list.Values.ToArray();
        m_data_arrat_shell = Global.param.user.user_tank_shell_list.Values.ToArray();

		// 武器初期化
        _initWeaponData();

		// ステータス反映
		base.InitParam(null);
	}

    /// <summary>
    /// 指定したデータでパラメータクラスを初期化
    /// </summary>
    /// <param name="i_data"></param>
    /// <param name="i_data_array_base"></param>
    /// <param name="i_data_array_parts"></param>
    /// <param name="i_data_array_other"></param>
    public void Init(NR_parts_user_tank i_data
                     , NR_parts_user_tank_base[] i_data_array_base
                     , NR_parts_user_tank_parts[] i_data_array_parts
                     , NR_parts_user_tank_other[] i_data_array_other
                     , NR_parts_user_tank_shell[] i_data_array_shell)
    {
        // The arrays are stored by reference, so a caller that later edits an element also changes
        // what this object's lookups return.
        m_data_array_base = i_data_array_base;
        m_data_array_parts = i_data_array_parts;
        m_data_arrat_other = i_data_array_other;
        m_data_arrat_shell = i_data_array_shell;
        m_data = i_data;

        // Order matters: weapon setup reads m_data_array_parts, and skills and stats read all the
        // arrays, so all of them must be assigned first.
        _initWeaponData();
		_InitSkillList();
		InitParam();
	}

	protected override void _InitSkillList()
    {
		ResetSkill();
		// A non-empty rental_tank_id switches to the master-data skill path, which is keyed by
		// init_tank_id rather than by the rental id itself.
		if(!string.IsNullOrEmpty(m_data.rental_tank_id)){
			_InitSkillListMstInitTank( Global.param.master.GetMstInitTankData(m_data.init_tank_id));
		}
		else{
			// init_tank_idは無視し各パーツのuser_tank_parts_idからスキルリスト作る
            NR_parts_user_tank_base tb;
            // An id of 0 marks an empty slot and is skipped. A non-zero id with no matching entry
            // still passes null to _UpdateSkillEquipTankBase.
            if (m_data.user_chassis_id != 0)
            {
                tb = this._getUserTankBaseDataById(m_data.user_chassis_id);
                _UpdateSkillEquipTankBase(tb);
            }
            if (m_data.user_turret_id != 0)
            {
                tb = this._getUserTankBaseDataById(m_data.user_turret_id);
                _UpdateSkillEquipTankBase(tb);
            }
            if (m_data.user_wheel_id != 0)
            {
                tb = this._getUserTankBaseDataById(m_data.user_wheel_id);
                _UpdateSkillEquipTankBase(tb);
            }
			
			NR_parts_user_tank_parts pb;
			if(m_data.user_turret_weapon_id_1 != 0)
            {
                pb = this._getUserTankPartsDataById(m_data.user_turret_weapon_id_1);
				_UpdateSkillEquipTankParts( pb);
			}
			if(m_data.user_turret_weapon_id_2 != 0)
            {
                pb = this._getUserTankPartsDataById(m_data.user_turret_weapon_id_2);
                _UpdateSkillEquipTankParts(pb);
            }
			if(m_data.user_turret_weapon_id_3 != 0)
            {
                pb = this._getUserTankPartsDataById(m_data.user_turret_weapon_id_3);
                _UpdateSkillEquipTankParts(pb);
            }
			// Each list is a comma-separated string of user part ids. For "12,0,34", ids 12 and 34
			// are looked up and 0 is skipped.
			_UpdateSkillEquipTankPartsList( m_data.user_cunit_id_list);
			_UpdateSkillEquipTankPartsList( m_data.user_engine_id_list);
			_UpdateSkillEquipTankPartsList( m_data.user_accessory_id_list);
			// Other items contribute only through the base class's effect list here; they have no
			// per-item skill lookup.
			_UpdateTankOtherEffectList( m_data.user_other_id_list);
		}
	}

    /// <summary>
    /// Scans the whole array and keeps the last matching entry, so if ids repeat, the later one
    /// wins. Returns null when nothing matches.
    /// </summary>
    private NR_parts_user_tank_base _getUserTankBaseDataById(long i_Id)
    {
        NR_parts_user_tank_base tb = null;
        m_data_array_base.Do((tankBase) => { if (i_Id == tankBase.user_tank_base_id) tb = tankBase; });
        return tb;
    }

    private NR_parts_user_tank_parts _getUserTankPartsDataById(long i_Id)
    {
        NR_parts_user_tank_parts tp = null;
        m_data_array_parts.Do((tankParts) => { if (i_Id == tankParts.user_tank_parts_id) tp = tankParts; });
        return tp;
    }

	/// <summary>
	/// Starts LP from the user record, then adds stats only from the three base slots and the
	/// control-unit and engine lists. Weapon, accessory and other ids are not summed here.
	/// </summary>
	public void InitParam()
    {
		// 親クラスのステータスを初期化
		m_lp = m_data.lp;

		// ベースタンク
		if(m_data.user_chassis_id != 0 )
        {
			_UpdateParamEquipTankBase( _getTankBaseByUserTankBaseId( m_data.user_chassis_id, m_data_array_base));
        }
		if(m_data.user_turret_id != 0 )
        {
			_UpdateParamEquipTankBase( _getTankBaseByUserTankBaseId( m_data.user_turret_id, m_data_array_base));
		}
		if(m_data.user_wheel_id != 0 )
        {
			_UpdateParamEquipTankBase( _getTankBaseByUserTankBaseId( m_data.user_wheel_id, m_data_array_base));
		}
		_UpdateParamEquipTankPartsList( m_data.user_cunit_id_list);
		_UpdateParamEquipTankPartsList( m_data.user_engine_id_list);
    }

    // 武器パーツごとの弾情報構築して保持する
	protected override void _initWeaponDataSub(long i_wid, int i_unique_id = 0)
    {
        NR_parts_user_tank_parts tkp = null;
        // Finds the user part whose id matches the weapon id. An unknown id adds no weapon and
        // claims no default slot.
        m_data_array_parts.Do((tankParts) => { if (tankParts.user_tank_parts_id == i_wid) tkp = tankParts; });
        if (tkp == null)
        {
            return;
        }

        // Each weapon starts with its magazine full, at tkp.bullet_num_max.
        m_weapon_list.Add(new MetalTankWeaponParam(m_ride_chara, i_unique_id, tkp, tkp.bullet_num_max));

		NR_parts_mst_tank_parts mstTankParts = Global.param.master.GetMstTankPartsData(tkp.tank_parts_id);

		// 初期装備の決定 メーンが主砲装備になるように
		if(mstTankParts.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.MAIN && m_use_weapon_main_id == 0){
			m_use_weapon_main_id = i_unique_id;
		}
		if(mstTankParts.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SUB && m_use_weapon_sub_id == 0){
			m_use_weapon_sub_id = i_unique_id;
		}
		if(mstTankParts.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SE && m_use_weapon_se_id == 0){
			m_use_weapon_se_id = i_unique_id;
		}

	}


	public override void SetUseWeapon(int i_use_weapon_id)
    {
		base.m_use_weapon_id = i_use_weapon_id;
		// The weapon id is matched against user_tank_parts_id. If no part matches, the pattern
		// test fails on null and the previous m_use_weapon_type is kept.
		NR_parts_user_tank_parts pb_tmp = _getTankPartsByUserTankPartsId(m_use_weapon_id, m_data_array_parts);
		if(pb_tmp is NR_parts_user_tank_parts)
        {
			base.m_use_weapon_type = (MLConstantEnum.TANK_EQUIPMENT_KIND)pb_tmp.kind;
		}
	}

	protected override void _UpdateParamEquipTankBaseList( string i_id_list){
		if(string.IsNullOrEmpty(i_id_list)){
			return;
		}
		// Entries that parse to an id with no matching base are skipped silently, so a malformed
		// or stale id does not stop the rest of the list.
		string[] list = i_id_list.Split(',');
		foreach(string str_id in list){
            long id = ParseUtil.ParseLong(str_id,true);
			NR_parts_user_tank_base tb1 = this._getTankBaseByUserTankBaseId( id, m_data_array_base);
			if(tb1 != null){
				this._UpdateParamEquipTankBase( tb1);
			}
		}
	}

	protected override void _UpdateParamEquipTankOtherList( string i_id_list){
		if(string.IsNullOrEmpty(i_id_list)){
			return;
		}
		string[] list = i_id_list.Split(',');
		foreach(string str_id in list){
            long id = ParseUtil.ParseLong(str_id, true);
            NR_parts_user_tank_other tb1 = this._getTankOtherByUserTankOtherId(id, m_data_arrat_other);
			if(tb1 != null){
				this._UpdateParamEquipTankOther( tb1);
			}
		}
	}
	
	protected override void _UpdateParamEquipTankPartsList( string i_id_list){
		if(string.IsNullOrEmpty(i_id_list)){
			return;
		}
		string[] list = i_id_list.Split(',');
		foreach(string str_id in list){
            long id = ParseUtil.ParseLong(str_id, true);
			NR_parts_user_tank_parts tpart = this._getTankPartsByUserTankPartsId(id, m_data_array_parts);
			if(tpart != null){
				this._UpdateParamEquipTankParts( tpart);
			}
		}
	}

	protected override void _UpdateSkillEquipTankBaseList( string i_id_list){
		if(string.IsNullOrEmpty(i_id_list)){
			return;
		}
		string[] list = i_id_list.Split(',');
		foreach(string str_id in list){
            long id = ParseUtil.ParseLong(str_id, true);
			// The skill variants skip id 0 explicitly, then pass the lookup result on even when it
			// is null.
			if( id == 0) continue;
			NR_parts_user_tank_base tb1 = this._getTankBaseByUserTankBaseId( id, m_data_array_base);
			_UpdateSkillEquipTankBase( tb1);
		}
	}

	protected override void _UpdateSkillEquipTankPartsList( string i_id_list){
		if(string.IsNullOrEmpty(i_id_list)){
			return;
		}
		string[] list = i_id_list.Split(',');
		foreach(string str_id in list){
            long id = ParseUtil.ParseLong(str_id, true);
			if( id == 0) continue;
			NR_parts_user_tank_parts tpart = this._getTankPartsByUserTankPartsId( id, m_data_array_parts);
			_UpdateSkillEquipTankParts( tpart);
		}
	}
	
	// タンクベースインデックス取得
	private NR_parts_user_tank_base _getTankBaseByUserTankBaseId( long i_Id, NR_parts_user_tank_base[] i_Bases){
		NR_parts_user_tank_base res = null;
		foreach(NR_parts_user_tank_base item in i_Bases){
            if (item.user_tank_base_id == i_Id) res = item;
		}
		return res;
	}
	
	// タンクオプションインデックス取得
    private NR_parts_user_tank_other _getTankOtherByUserTankOtherId(long i_Id, NR_parts_user_tank_other[] i_others)
    {
		NR_parts_user_tank_other res = null;
		foreach(NR_parts_user_tank_other item in i_others){
            if (item.user_tank_other_id == i_Id) res = item;
		}
		return res;
	}

	// タンクパーツインデックス取得
	private NR_parts_user_tank_parts _getTankPartsByUserTankPartsId( long i_Id, NR_parts_user_tank_parts[] i_parts){
		NR_parts_user_tank_parts res = null;
		foreach(NR_parts_user_tank_parts item in i_parts){
            if (item.user_tank_parts_id== i_Id) res = item;
		}
		return res;
	}

	/// <summary>
	/// Expects user_chassis_id to match an entry in the base array, because tank_base_id is read
	/// from the result. Returns null when no master data is loaded.
	/// </summary>
	public NR_parts_mst_tank_base GetTankBodyMstBase()
    {
		NR_parts_mst_tank_base res = null;
		NR_parts_user_tank_base base_chara = this._getTankBaseByUserTankBaseId(this.GetUserTank().user_chassis_id, m_data_array_base);
		if(Global.param.master != null){
			res = Global.param.master.GetMstTankBaseData( base_chara.tank_base_id);
		}
		return res;
	}

    /// <summary>
    /// Fields of MetalTankParamData that are not assigned here, such as avoidance, combat and
    /// critical, keep their default of zero.
    /// </summary>
    public MetalTankParamData Serialize()
    {
        MetalTankParamData res = new MetalTankParamData();
        res.user_tank_id = m_data.user_tank_id;
        res.use_weapon_id = m_use_weapon_id;
        res.weapon_list = new List<MetalTankWeaponParamData>();
        // The weapon list is checked for null and empty before copying. Each weapon and shell is
        // converted through its own Serialize.
        if (this.m_weapon_list != null && 0 < this.m_weapon_list.Count)
        {
            this.m_weapon_list.ForEach(p => { res.weapon_list.Add(p.Serialize()); });
        }
        res.use_weapon_id = this.m_use_weapon_id;
        res.use_weapon_type = (int)this.m_use_weapon_type;
        res.use_weapon_main_id = this.m_use_weapon_main_id;
        res.use_weapon_sub_id = this.m_use_weapon_sub_id;
        res.use_weapon_se_id = this.m_use_weapon_se_id;

        res.use_tank_shell_id = m_use_tank_shell_id;
        res.tank_shell_list = new List<MetalTankShellParamData>();
        this.m_shell_list.ForEach(p => { res.tank_shell_list.Add(p.Serialize()); });

        res.lp = this.m_lp;                // 装備段階で設定
        res.lp_max = this.m_lp_max;         // 装備段階で設定
        res.sp = this.m_sp;                // 装備段階で設定
        res.sp_max = this.m_sp_max;         // 装備段階で設定
        res.hit = this.m_hit_parts;           // 装備段階で設定
        res.offense = this.m_offense_parts;        // 装備段階で設定
        res.defense = this.m_defense_parts;     // 装備段階で設定
        res.speed = this.m_speed_parts;        // 装備段階で設定
        res.perception = this.m_perception_parts; // 装備段階で設定（空間認識、索敵）
        res.operation = this.m_operation_parts;  // 装備段階で設定（操縦技術）
        res.lucky = this.m_lucky_parts;      // 装備段階で設定
        res.attr_normal = this.m_attr_normal;              // 装備段階で設定
        res.attr_fire = this.m_attr_fire;                // 装備段階で設定
        res.attr_cold = this.m_attr_cold;                // 装備段階で設定
        res.attr_electric = this.m_attr_electric;             // 装備段階で設定
        res.attr_lazer = this.m_attr_lazer;                // 装備段階で設定
        res.attr_sonic = this.m_attr_sonic;                // 装備段階で設定
        res.attr_air = this.m_attr_air;                  // 装備段階で設定
        res.attr_water = this.m_attr_water;                // 装備段階で設定
        res.abnr_poison = this.m_abnr_poison;              // 装備段階で設定
        res.abnr_acid = this.m_abnr_acid;                // 装備段階で設定
        res.abnr_paralysis = this.m_abnr_paralysis;             // 装備段階で設定
        res.abnr_sleep = this.m_abnr_sleep;                // 装備段階で設定
        res.abnr_chaos = this.m_abnr_chaos;                // 装備段階で設定
        res.abnr_flame = this.m_abnr_flame;                // 装備段階で設定
        res.abnr_freeze = this.m_abnr_freeze;               // 装備段階で設定
        res.abnr_exclude = this.m_abnr_exclude;              // 装備段階で設定
        res.abnr_gas = this.m_abnr_gas;                 // 装備段階で設定
        return res;
    }

	private string  m_status_temporary; // 一時的な状態異常
	public string status_temporary {
		get{ return m_status_temporary; }
		set{ m_status_temporary = value; }
	}
	/// <summary>
	/// A null id means no state and gives NONE. Any other string, including an empty one, is looked
	/// up in master battle abnormal data and its type is cast to the enum.
	/// </summary>
	public MLConstantEnum.STATUS_ABNORMAL GetStatusTemporaryType(){
		if( m_status_temporary != null){
			return (MLConstantEnum.STATUS_ABNORMAL)Global.param.master.GetMstBattleAbnormalData(m_status_temporary).type;
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}
	
	/// <summary>
	/// Same scheme as the temporary status: null means none, and anything else is resolved through
	/// master data.
	/// </summary>
	private string  m_status_continuous; // 継続中の状態異常
	public string status_continuous {
		get{ return m_status_continuous; }
		set{ m_status_continuous = value; }
	}
	public MLConstantEnum.STATUS_ABNORMAL GetStatusContinuousType(){
		if( m_status_continuous != null){
			return (MLConstantEnum.STATUS_ABNORMAL)Global.param.master.GetMstBattleAbnormalData(m_status_continuous).type;
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}
	
	/// <summary>
	/// Gas effects have their own slot, so they can coexist with the temporary and continuous
	/// states.
	/// </summary>
	private string  m_status_gas; // ガスの状態異常
	public string status_gas {
		get{ return m_status_gas; }
		set{ m_status_gas = value; }
	}
	public MLConstantEnum.STATUS_ABNORMAL GetStatusGasType(){
		if( m_status_gas != null){
			return (MLConstantEnum.STATUS_ABNORMAL)Global.param.master.GetMstBattleAbnormalData(m_status_gas).type;
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}
    #region 指定パーツを外して、新しいパーツを付けた時の影響計算

    /// <summary>
    /// i_data is the part being fitted and r_data the part being taken off; either may be null. For
    /// total offense 10, a removed part with 4 and a new part with 6 give 10 + 6 - 4 = 12.
    /// </summary>
    public void ChangeParamEquipTankBase(NR_parts_user_tank_base i_data, NR_parts_user_tank_base r_data)
    {
        if (i_data != null) this._UpdateParamEquipTankBase(i_data);
        if (r_data != null) this.RemoveParamEquipTankBase(r_data);
    }

    /// <summary>
    /// Mirrors the stat fields added for a base but leaves LP and current SP untouched. Only the SP
    /// maximum is lowered.
    /// </summary>
    protected void RemoveParamEquipTankBase(NR_parts_user_tank_base i_data)
    {
        m_offense_parts -= i_data.offense;
        m_defense_parts -= i_data.defense;
        m_operation_parts -= i_data.operation;
        m_perception_parts -= i_data.perception;
        m_speed_parts -= i_data.speed;
        m_lucky_parts -= i_data.lucky;
        m_sp_max -= i_data.sp;

        m_hit_parts -= i_data.hit;

        m_attr_air -= i_data.attr_air;
        m_attr_cold -= i_data.attr_cold;
        m_attr_electric -= i_data.attr_electric;
        m_attr_lazer -= i_data.attr_lazer;
        m_attr_fire -= i_data.attr_fire;
        m_attr_normal -= i_data.attr_normal;
        m_attr_sonic -= i_data.attr_sonic;
        m_attr_water -= i_data.attr_water;

        m_abnr_acid -= i_data.abnr_acid;
        m_abnr_chaos -= i_data.abnr_chaos;
        m_abnr_exclude -= i_data.abnr_exclude;
        m_abnr_flame -= i_data.abnr_flame;
        m_abnr_freeze -= i_data.abnr_freeze;
        m_abnr_gas -= i_data.abnr_gas;
        m_abnr_paralysis -= i_data.abnr_paralysis;
        m_abnr_poison -= i_data.abnr_poison;
        m_abnr_sleep -= i_data.abnr_sleep;
    }

    public void ChangeParamEquipTankParts(NR_parts_user_tank_parts i_data, NR_parts_user_tank_parts r_data)
    {
        if (i_data != null) this._UpdateParamEquipTankParts(i_data);
        if (r_data != null) this.RemoveParamEquipTankParts(r_data);
    }
    
    /// <summary>
    /// Offense, hit and critical are subtracted only when both flags below are set. Every other
    /// listed stat is subtracted whatever the part type.
    /// </summary>
    protected void RemoveParamEquipTankParts(NR_parts_user_tank_parts i_data)
    {
        // 弾は減らない
		bool is_weapon_atk = false;
		bool is_weapon_shell = false;
		// The type field decides the weapon flag, while the shell flag needs both the type and the
		// kind to match CUNIT.
		if( i_data.type == (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.WEAPON){
			is_weapon_atk = true;
		}
		if( i_data.type == (int)MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.CUNIT
			 && i_data.kind == (int)MLConstantEnum.TANK_EQUIPMENT_KIND.CUNIT ){
			is_weapon_shell = true;
		}
		
		if(is_weapon_atk){
			if(is_weapon_shell){
				m_offense_parts -= i_data.offense;
				m_hit_parts -= i_data.hit;
				m_critical_parts -= i_data.critical;
			}
		}

        m_defense_parts -= i_data.defense;
        m_operation_parts -= i_data.operation;
        m_perception_parts -= i_data.perception;
        m_speed_parts -= i_data.speed;
        m_lucky_parts -= i_data.lucky;
        m_sp_max -= i_data.sp;

        m_attr_air -= i_data.attr_air;
        m_attr_cold -= i_data.attr_cold;
        m_attr_electric -= i_data.attr_electric;
        m_attr_lazer -= i_data.attr_lazer;
        m_attr_fire -= i_data.attr_fire;
        m_attr_normal -= i_data.attr_normal;
        m_attr_sonic -= i_data.attr_sonic;
        m_attr_water -= i_data.attr_water;

        m_abnr_acid -= i_data.abnr_acid;
        m_abnr_chaos -= i_data.abnr_chaos;
        m_abnr_exclude -= i_data.abnr_exclude;
        m_abnr_flame -= i_data.abnr_flame;
        m_abnr_freeze -= i_data.abnr_freeze;
        m_abnr_gas -= i_data.abnr_gas;
        m_abnr_paralysis -= i_data.abnr_paralysis;
        m_abnr_poison -= i_data.abnr_poison;
        m_abnr_sleep -= i_data.abnr_sleep;
    }
    #endregion
}
