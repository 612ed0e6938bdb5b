/*
 * Builds the display-side state of one battle character from MLLocalCharaData.CHARADATA and the
 * user tables in Global.param.user. Init copies the meters and creates a UIBattleWeaponParam for
 * each nonzero weapon id on the character. It also creates a UIBattleTankParam when the character
 * rides. While m_is_ride is set, GetUseWeapon reads the tank's weapon list and the tank's own
 * m_use_weapon_id, and the status getters called with is_ride true return the tank's ailments.
 */
using System.Collections.Generic;
using StatusAbnormal = MLConstantEnum.STATUS_ABNORMAL;

/// <summary>
/// キャラクターバトルパラメータクラス
/// </summary>
public class UIBattleCharacterParam{
	
	/// <summary>
	/// 初期化
	/// </summary>
	public void Init(MLLocalCharaData.CHARADATA chara)
	{
		// 基本
		m_user_character_id= chara.user_character_id;
		m_user_character = Global.param.user.GetUserCharacterData(chara.user_character_id,true);
		m_user_character_param = Global.param.user.GetUserCharacterParamData(chara.user_character_id,true);
		m_hp = 			chara.hp;	// 初期値hp アセットのhp_maxはmaxであってnowではないので
		m_hp_max = 		chara.hp_max_cur;
		m_lp = 			chara.lp;	// 初期値lp
		
		// 武器
		m_weapon_list = new List<UIBattleWeaponParam>();
		// Zero ids mark empty slots and are skipped, so the list holds zero to three weapons in
		// slot order.
		long[] weaponId = {	m_user_character.user_weapon_id_1, m_user_character.user_weapon_id_2,
							m_user_character.user_weapon_id_3};
		foreach(long x in weaponId){
			if( x != 0){
				UIBattleWeaponParam e = new UIBattleWeaponParam();
				e.Init(MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON, x);
				m_weapon_list.Add(e);
			}
		}
		// Zero ids are never added, so GetUseWeapon returns null until this is set to one of the
		// listed ids.
		m_use_weapon_id = 0;

		// 乗り物
		if (chara.Get_user_tank_id_if_ride() != 0)
		{
			// Created only when Get_user_tank_id_if_ride returns nonzero; otherwise m_tank_param
			// stays null.
			m_tank_param = new UIBattleTankParam();
			m_tank_param.Init(chara.user_tank_id, chara.sp, chara.sp_msx_cur, chara.lp_tank);
		}
	}
	/// <summary>
	/// 武器切替
	/// </summary>
	public UIBattleWeaponParam GetUseWeapon()
	{
		UIBattleWeaponParam use_weapon_param = null;

		// Chooses the list by m_is_ride and returns the first weapon whose id matches the selected
		// id, or null when none does.
		if( m_is_ride)
		{
			foreach(UIBattleWeaponParam weapon in m_tank_param.m_weapon_list)
			{
				if(weapon.m_user_weapon_id == m_tank_param.m_use_weapon_id)
				{
					use_weapon_param = weapon;
					break;
				}
			}
		}
		else
		{
			foreach(UIBattleWeaponParam weapon in m_weapon_list)
			{
				if(weapon.m_user_weapon_id == m_use_weapon_id)
				{
					use_weapon_param = weapon;
					break;
				}
			}
		}

		return use_weapon_param;
	}

	/// <summary>
	/// 状態異常取得
	/// </summary>
	public StatusAbnormal m_status_continuous
	{
		get {return _status_continuous;}
		set {_status_continuous = value;}
	}
	public StatusAbnormal m_status_temporary
	{
		get {return _status_temporary;}
		set {_status_temporary = value;}
	}
	public StatusAbnormal m_status_gas
	{
		get {return _status_gas;}
		set {_status_gas = value;}
	}

	/// <summary>
	///  乗り物に乗ると、乗り物の状態異常に差し替わるため取得関数を用意
	/// </summary>
	public StatusAbnormal GetStatusContinues(bool is_ride=false)
	{
		// Falls back to the character's own value when is_ride is false or no tank exists.
		// GetStatusTemporary and GetStatusGas follow the same rule.
		StatusAbnormal status = m_status_continuous;
		if(is_ride && m_tank_param != null)
		{
			status = m_tank_param.m_status_continuous;
		}
		return status;
	}
	public StatusAbnormal GetStatusTemporary(bool is_ride=false)
	{
		StatusAbnormal status = m_status_temporary;
		if(is_ride && m_tank_param != null)
		{
			status = m_tank_param.m_status_temporary;
		}
		return status;
	}
	public StatusAbnormal GetStatusGas(bool is_ride=false)
	{
		StatusAbnormal status = m_status_gas;
		if(is_ride && m_tank_param != null)
		{
			status = m_tank_param.m_status_gas;
		}
		return status;
	}


	/// <summary>
	/// テーブルデータ参照
	/// </summary>
	public NR_parts_user_character m_user_character { get; private set; }
	public NR_parts_user_character_param m_user_character_param { get; private set; }

	/// <summary>
	/// Method
	/// </summary>
	public bool IsDead(){ return m_hp == 0;}
	/// <summary>
	/// Also true when m_hp exceeds m_hp_max.
	/// </summary>
	public bool IsFullHp(){ return m_hp_max <= m_hp;}

	/// <summary>
	/// 変数
	/// </summary>
	public long m_user_character_id;	// UserCharacterID
	public int m_hp;					// HP
	public int m_hp_max;				// HP(最大)
	public int m_lp;					// LP
	StatusAbnormal _status_continuous;	// 通常状態異常
	StatusAbnormal _status_temporary;	// 一時状態異常
	StatusAbnormal _status_gas;			// ガス状態異常
	public long m_use_weapon_id;		// 使用武器UserCharacterWeaponID
	public int m_turn_no;				// ターン番号
	public bool m_is_ride;				// 乗車フラグ
	public enum SIDE{
		RIGHT,
		LEFT,
	};
	public SIDE m_side;					// 座標指定（現在右か左）
	public List<UIBattleWeaponParam> m_weapon_list;	// 武器
	public UIBattleTankParam m_tank_param;			// 乗車時の乗り物のパラメータ
}
