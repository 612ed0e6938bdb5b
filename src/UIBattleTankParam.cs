/*
 * Holds a ridden tank's meters, ailment slots and weapons for the battle UI. Init stores the given
 * SP, maximum and lp, and looks up the tank record. It then turns each nonzero chassis or turret
 * weapon id into a UIBattleWeaponParam read from the tank parts table.
 */
using System.Collections.Generic;
using static MLConstantEnum;
using StatusAbnormal = MLConstantEnum.STATUS_ABNORMAL;

/// <summary>
/// 乗り物のパラメータクラス
/// </summary>
public class UIBattleTankParam {

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(long user_tank_id, int sp, int sp_max, int lp)
	{
		m_user_tank_id = user_tank_id;
		m_user_tank = Global.param.user.GetUserTankData(user_tank_id,true);

		m_sp = sp;
		m_sp_max = sp_max;
		m_lp = lp;

		// 武器
		m_weapon_list = new List<UIBattleWeaponParam>();
		// Chassis ids come first, then turret ids. Zeros are skipped, leaving zero to six weapons
		// in that order.
		long[] weaponId = {	m_user_tank.user_chassis_weapon_id_1,
							m_user_tank.user_chassis_weapon_id_2,
							m_user_tank.user_chassis_weapon_id_3,
							m_user_tank.user_turret_weapon_id_1,
							m_user_tank.user_turret_weapon_id_2,
							m_user_tank.user_turret_weapon_id_3,
							};
		foreach(long x in weaponId){
			if( x != 0){
				UIBattleWeaponParam e = new UIBattleWeaponParam();
				e.Init(MLConstantEnum.TABLE_TYPE.TANK_PARTS, x);
				m_weapon_list.Add(e);
			}
		}
		// Reset so that no listed weapon matches until one of their ids is chosen.
		m_use_weapon_id = 0;
	}
	
	/// <summary>
	/// テーブルデータ参照
	/// </summary>
	public NR_parts_user_tank m_user_tank { get; private set;}

	/// <summary>
	/// Method
	/// </summary>
	public bool IsDead(){ return m_sp == 0;}
	/// <summary>
	/// Also true when m_sp exceeds m_sp_max.
	/// </summary>
	public bool IsFullSp(){ return m_sp_max <= m_sp;}

	/// <summary>
	/// 変数
	/// </summary>
	public long m_user_tank_id;	// UserTankID
	public int m_sp;			// SP(戦車HP)
	public int m_sp_max;		// SP(戦車HP)(最大)
	public int m_lp;			// LP(戦車)
	public long m_use_weapon_id;// 武器ID
	public List<UIBattleWeaponParam> m_weapon_list;	// 武器
	public StatusAbnormal m_status_continuous;	// 通常状態異常
	public StatusAbnormal m_status_temporary;	// 一時状態異常
	public StatusAbnormal m_status_gas;			// ガス状態異常
}
