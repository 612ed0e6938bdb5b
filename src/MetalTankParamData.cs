using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain serializable record of a tank's full state, so Unity can store it and copy it as a value
/// holder.
/// </summary>
[System.Serializable]
public class MetalTankParamData
{
	/// <summary>
	/// Identifies which user tank this snapshot belongs to.
	/// </summary>
	public long user_tank_id;			// 使用している個人戦車パーツID

	/// <summary>
	/// Refers to the weapons' unique ids, not to part ids. The value 0 means no weapon is selected.
	/// </summary>
	public int use_weapon_id;
    /// <summary>
    /// Holds the equipment kind enum stored as an int.
    /// </summary>
    public int use_weapon_type;
	public int use_weapon_main_id;		// 使用している主砲
	public int use_weapon_sub_id;		// 使用している副砲
	public int use_weapon_se_id;		// 使用している特殊砲
    public int use_tank_shell_id;		// 使用している弾 
    
	public List<MetalTankWeaponParamData> weapon_list;
    public List<MetalTankShellParamData> tank_shell_list;

	/// <summary>
	/// Stats are the totals computed from the equipped parts at the time of the snapshot.
	/// </summary>
	public int lp;					// 装備段階で設定
	public int lp_max;				// 装備段階で設定
	public int sp;				// 装備段階で設定
	public int sp_max;				// 装備段階で設定
	public int hit;				// 装備段階で設定
	public int offense;				// 装備段階で設定
	public int avoidance;			// 装備段階で設定
	public int defense;				// 装備段階で設定
	public int speed;				// 装備段階で設定
	public int perception;			// 装備段階で設定（空間認識、索敵）
	public int combat;			// 装備段階で設定（戦闘認識、戦闘計算）
	public int operation;		// 装備段階で設定（操縦技術）
	public int lucky;				// 装備段階で設定
	public int critical; 			// 装備段階で設定
	public int attr_normal;				// 装備段階で設定
	public int attr_fire;					// 装備段階で設定
	public int attr_cold;					// 装備段階で設定
	public int attr_electric;				// 装備段階で設定
	public int attr_lazer;					// 装備段階で設定
	public int attr_sonic;					// 装備段階で設定
	public int attr_air;					// 装備段階で設定
	public int attr_water;					// 装備段階で設定
	public int abnr_poison;				// 装備段階で設定
	public int abnr_acid;					// 装備段階で設定
	public int abnr_paralysis;				// 装備段階で設定
	public int abnr_sleep;					// 装備段階で設定
	public int abnr_chaos;					// 装備段階で設定
	public int abnr_flame;					// 装備段階で設定
    public int abnr_freeze;					// 装備段階で設定
    public int abnr_exclude;					// 装備段階で設定
    public int abnr_gas;					// 装備段階で設定
}
