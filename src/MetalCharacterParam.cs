/*
 * Keeps one party member's battle state on top of MetalCharacterParamBase: HP, recovery points,
 * status ailments and the assigned tank. It also converts that state to and from
 * MetalCharacterParamData. Setup runs in order: InitFirst (or the matching constructor) stores the
 * user records and builds the skill list, Init loads weapons and base parameters from those
 * records, and InitParamAfterInitTank turns riding on once a usable tank is assigned.
 * Passive-skill lookups combine the character's own totals with the tank's while riding.
 * SwitchRideTank and SetTankParam decide riding again when the team slot or side changes.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[System.Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
public class MetalCharacterParam : MetalCharacterParamBase
{
	// 戦う側/支援側
	bool m_bLeader;	

	/// <summary>
	/// Null means no tank: IsEnableRideTank then returns false and Serialize writes null tank_data.
	/// </summary>
	protected MetalTankParam m_tank;				// 戦車パラメータ
	/// <summary>
	/// Each of the three status fields holds a master abnormal-data id or null; the matching
	/// Get...Type method maps null to STATUS_ABNORMAL.NONE and otherwise reads the type from master
	/// data.
	/// </summary>
	string	m_status_temporary;		//通常状態異常
	string	m_status_continuous;	//継続可能状態異常
	string	m_status_gas;			//瘴気状態異常

	public MetalCharacterParam()
    {
	}
 
    public MetalCharacterParam(
	    NR_parts_user_character i_data,
	    NR_parts_user_character_param i_data_param,
	    int i_no,
	    bool bLeader = false,
	    bool bHelper = false
    )
	{
	    // Same as the parameterless constructor followed by InitFirst; Init is still a separate
	    // step.
	    InitFirst(i_data , i_data_param , i_no , bLeader , bHelper );
    }

	// クエスト開始時は、戦う側か、支援側にキャラクターが何人いるか不定のため、bLeaderで使用者を特定する

	public bool IsLeader()
	{
		return m_bLeader;
	}

	/// <summary>
	/// 戦車パラメータ
	/// </summary>
	public virtual MetalTankParam tank
	{
		get
		{
			return m_tank;
		}
		set
		{
			m_tank = value;
		}
	}

	/// <summary>
	/// Riding needs all four checks to pass: character_class is not 210, the user parameter state
	/// is nonzero, a tank is assigned, and that tank is not dead.
	/// </summary>
	public override bool IsEnableRideTank()
	{
		if (character_class == 210) {	// probot
			return false;
		}
		if (m_data_param.state == 0) {
			return false;
		}
		if (m_tank == null) {
			return false;
		}
		if (m_tank.IsDead()) {
			return false;
		}
		return true;
	}
	
	public string status_temporary
	{
		get
		{
	    	return m_status_temporary;
		}
		set
		{
	    	m_status_temporary = value;
		}
	}

	public MLConstantEnum.STATUS_ABNORMAL GetStatusTemporaryType() {
		if (m_status_temporary != null) {
			return (MLConstantEnum.STATUS_ABNORMAL)Global.param.master.GetMstBattleAbnormalData(m_status_temporary).type;
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}

	public string status_continuous
	{
		get
		{
	    	return m_status_continuous;
		}
		set
		{
	    	m_status_continuous = value;
		}
	}

	public MLConstantEnum.STATUS_ABNORMAL GetStatusContinuousType() {
		if (m_status_continuous != null) {
			return (MLConstantEnum.STATUS_ABNORMAL)Global.param.master.GetMstBattleAbnormalData(m_status_continuous).type;
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}

	public string status_gas
	{
		get
		{
	    	return m_status_gas;
		}
		set
		{
	    	m_status_gas = value;
		}
	}

	public MLConstantEnum.STATUS_ABNORMAL GetStatusGasType() {
		if (m_status_gas != null) {
			return (MLConstantEnum.STATUS_ABNORMAL)Global.param.master.GetMstBattleAbnormalData(m_status_gas).type;
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}

	/// <summary>
	/// When riding, the character's own passive rate is multiplied by the tank's ride-condition
	/// rate; e.g. 1.2 from the character and 1.1 from the tank give 1.32, and a missing effect
	/// counts as 1 on either side.
	/// </summary>
	public  override float GetPassiveSkillParamRateByEffectId(string i_effect_id , bool bRideTank)
	{
		float val = this.passive_skill_total.GetValueRate(i_effect_id, bRideTank);
		if( bRideTank ) {
			val *= m_tank.skill_total.GetValueRate(i_effect_id, true);	// trueで動かないといけない為
		}
		return val;
	}
	/// <summary>
	/// Same combined rate as GetPassiveSkillParamRateByEffectId, turned into a signed percentage:
	/// 1.32 becomes 32 and 0.8 becomes -20.
	/// </summary>
	public override int GetPassiveSkillParamByEffectId(string i_effect_id, bool bRideTank)
	{
		float val = this.passive_skill_total.GetValueRate(i_effect_id, bRideTank);
		if( bRideTank ) {
			val *= m_tank.skill_total.GetValueRate(i_effect_id, true);	// trueで動かないといけない為
		}
		
		// 100%をプラスマイナス0とした、計算。50%だと、/2. 150%/150。みたいな。
		int intVal = MathUtil.Round((val -1) * 100);
		return intVal;
	}

	/// <summary>
	/// Stores only the raw user records, member number and flags, then builds the skill list; Init
	/// reads the m_data and m_data_param set here, so this must run first.
	/// </summary>
	public void InitFirst(NR_parts_user_character i_data, NR_parts_user_character_param i_data_param, int i_no , bool bLeader = false , bool bHelper = false)
    {
    	m_member_no = i_no;
	    m_data = i_data;
	    m_data_param = i_data_param;
	    m_bLeader = bLeader;
	    m_bHelper = bHelper;
		InitSkillList();
    }

	public void Init()
	{
		// 使用武器
		this._initWeaponData(m_data);
		
		// パラメータ初期化
		this.InitParam();
	    // Taken from m_data_param, so InitFirst or DeSerialize must have set it before Init runs.
	    m_exp = m_data_param.exp;
	    m_skill_point = m_data_param.skill_point;
	    m_state = m_data_param.state;
		this._SetDefaultUseWeapon();
	}

	/// <summary>
	/// Only ever turns riding on; call it after the tank is assigned, because IsEnableRideTank
	/// returns false while m_tank is null.
	/// </summary>
	public void InitParamAfterInitTank() {
		// 戦車対応。中で、戦車持ちかも見ている
		if (IsEnableRideTank()) {
			m_bRideTank = true;
		}
	}
	
  	/// <summary>
   	/// 回復
  	/// </summary>
	public void AddHp(int i_val)
	{
		// The result is clamped to 0..hp_max, so a negative i_val deals damage: with hp 30 and
		// hp_max 100, i_val -50 gives 0 and i_val 90 gives 100.
		m_hp += i_val;
		if(m_hp < 0)
		{
			m_hp = 0;
		}
		
		if(m_hp > hp_max)
		{
			m_hp = hp_max;
		}
	}

	/// <summary>
	/// 復帰ポイント増減
	/// </summary>
	public void AddLp(int i_val)
	{
		// Same clamping as AddHp, here to 0..lp_max.
		m_lp += i_val;
		if(m_lp < 0)
		{
			m_lp = 0;
		}
		
		// 復帰ポイントがmax以上なら、max
		if(m_lp > lp_max)
		{
			m_lp = lp_max;
		}
	}

	/// <summary>
	/// 復帰（全快、価値ポイント-1）
	/// </summary>
	public void Revival()
	{
		// Refills HP to hp_max, then adds 1 recovery point through AddLp, so the count stays
		// within lp_max.
		m_hp = hp_max;
		AddLp(1);
	}
	
	// ==============================================================

	// パラメータをシリアライズしたものを返す
	public MetalCharacterParamData Serialize() {
		// Weapons and tank are written through their own Serialize methods; the rest are plain
		// copies of the growth and HP fields.
		MetalCharacterParamData res = new MetalCharacterParamData();
	    res.user_character_id = m_data.user_character_id;
		res.use_weapon_id = m_use_weapon_id;
		res.weapon_list = new List<MetalCharacterWeaponParamData>();
		m_weapon_list.ForEach( p => { res.weapon_list.Add(p.Serialize()); } );
		res.bRideTank = m_bRideTank;
		res.tank_data = m_tank!=null ? m_tank.Serialize() : null ; 
		res.level = m_level;
		res.exp = m_exp;
		res.skill_point = m_skill_point;
		res.state = m_state;
		res.lp = m_lp;
		res.lp_max = m_lp_max;
		res.hp = m_hp;
		res.hp_max = m_hp_max_armor;
		res.hp_max = m_hp_max_weapon;
		return res;
	}

	/// <summary>
	/// Entries are appended to any existing weapon list. Null tank_data (a character saved without
	/// a tank) or a tank id of 0 leaves m_tank unchanged.
	/// </summary>
	public void DeSerialize(MetalCharacterParamData i_data) {
		// The user character records are looked up again in Global.param.user by id, not read from
		// the saved data, so that id must still exist there.
		this.m_data = Global.param.user.GetUserCharacterData(i_data.user_character_id);
		m_data_param = Global.param.user.GetUserCharacterParamData(i_data.user_character_id);
		this.m_use_weapon_id = i_data.use_weapon_id;
		this.m_bRideTank = i_data.bRideTank;
		if (m_weapon_list == null) {
			m_weapon_list = new List<MetalCharacterWeaponParam>();
		}
		i_data.weapon_list.ForEach( p => { 
			MetalCharacterWeaponParam wp = new MetalCharacterWeaponParam();
			wp.DeSerialize(p);
			m_weapon_list.Add(wp);
		} );
		if (i_data.tank_data != null && i_data.tank_data.user_tank_id != 0) {
			m_tank = new MetalTankParam();
			m_tank.DeSerialize(i_data.tank_data);
		}
		this.m_level = i_data.level;
		this.m_exp = i_data.exp;
		this.m_skill_point = i_data.skill_point;
		this.m_state = i_data.state;
		this.m_lp = i_data.lp;
		this.m_lp_max = i_data.lp_max;
		this.m_hp = i_data.hp;
	}

	/// <summary>
	/// A helper always takes helper_user_tank_id. Any other character matches its user_character_id
	/// against the leader and the two member slots of i_team, and gets 0 when no slot matches.
	/// </summary>
	private long _getEnableRideTankId(NR_parts_user_team i_team)
	{
		// 支援キャラの場合は支援キャラ用の戦車を返す
		if (bHelper) {
			return i_team.helper_user_tank_id;
		}
		if (GetUserCharacter().user_character_id == i_team.leader_user_character_id) {
			return i_team.leader_user_tank_id;
		} else if(GetUserCharacter().user_character_id == i_team.member1_user_character_id) {
			return i_team.member1_user_tank_id;
		} else if(GetUserCharacter().user_character_id == i_team.member2_user_character_id) {
			return i_team.member2_user_tank_id;
		}
		return 0;
	}

	// リーダ用とメンバー１、２用とで切り替わることに対応
	public void SwitchRideTank(NR_parts_user_team i_team)
	{
		// Does nothing without a tank; otherwise riding ends up true exactly when this character's
		// team slot has a nonzero tank id.
		if (this.tank != null) {
			long enable_tank_id = this._getEnableRideTankId(i_team);
			if (this.bRideTank) {
				if (enable_tank_id == 0) {
					this.bRideTank = false;
				}
			} else {
				if (enable_tank_id != 0) {
					this.bRideTank = true;
				}
			}
		}
	}
	
	// 戦う側、支援側用にセット
	public void SetTankParam(MetalTankParam i_tank, bool i_rideTank)
	{
		// i_rideTank is taken as given; IsEnableRideTank is not consulted here.
		this.tank = i_tank;
		this.bRideTank = i_rideTank;
	}
}
