/*
 * Keeps a tank's battle state on top of MetalTankParamBase: three status-ailment ids, equipped
 * special items, SP and LP, and a save snapshot. Each ailment id maps to its type through the
 * battle abnormal master data. Equipped items are stored as a comma-separated id string and
 * resolved through the user item table. Setup takes two steps. The constructor runs InitFirst with
 * the user tank record and member number, and Init(rider) runs once the owning character exists.
 * MetalTeamParam._AddMember calls them in that order.
 */
using System.Collections.Generic;
using UnityEngine;

/*----------------------------------------------------------------------------------------------------------*/
// 戦車パラメータ
/*----------------------------------------------------------------------------------------------------------*/
[System.Serializable]
public class MetalTankParam : MetalTankParamBase
{
	private string m_status_temporary;  // 一時的な状態異常ID
	public string status_temporary {
		get { return m_status_temporary; }
		set { m_status_temporary = value; }
	}

	/// <summary>
	/// Returns NONE when no temporary ailment id is set. Otherwise it looks the id up in the battle
	/// abnormal master data and casts that entry's type to the enum. The continuous and gas getters
	/// below follow the same pattern with their own ids.
	/// </summary>
	public MLConstantEnum.STATUS_ABNORMAL GetStatusTemporaryType()
	{
		if(m_status_temporary != null) {
			return (MLConstantEnum.STATUS_ABNORMAL)(Global.param.master.GetMstBattleAbnormalData(m_status_temporary).type);
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}

	private string m_status_continuous;  // 継続的な状態異常ID
	public string status_continuous {
		get { return m_status_continuous; }
		set { m_status_continuous = value; }
	}

	public MLConstantEnum.STATUS_ABNORMAL GetStatusContinuousType()
	{
		if(m_status_continuous != null) {
			return (MLConstantEnum.STATUS_ABNORMAL)(Global.param.master.GetMstBattleAbnormalData(m_status_continuous).type);
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}

	private string m_status_gas;         // ガス状態異常ID
	public string status_gas {
		get { return m_status_gas; }
		set { m_status_gas = value; }
	}

	public MLConstantEnum.STATUS_ABNORMAL GetStatusGasType()
	{
		if(m_status_gas != null) {
			return (MLConstantEnum.STATUS_ABNORMAL)(Global.param.master.GetMstBattleAbnormalData(m_status_gas).type);
		}
		return MLConstantEnum.STATUS_ABNORMAL.NONE;
	}

    // 戦車の「特殊アイテムの効果」のパラメータ取得
    public int GetTankOtherEffectParam(string i_effect_id)
    {
        return m_tank_other_total.GetValue(i_effect_id);
    }

    // 戦車に装備しているアイテムの内、指定したidのアイテムが未使用ならidを返す
    // なければ０
    private long _GetEnableUseTankOther(string i_effect_id)
    {
        // A null or empty equipped-item string means no item can be used, so the method returns 0,
        // which UseTankOther(string) treats as not found.
        if (string.IsNullOrEmpty(m_data.user_other_id_list)) {
            return 0;
        }
        // The string is a comma-separated id list. Each id is parsed and looked up in the user
        // item table, and items whose master effect id differs from the requested one are skipped.
        string[] list = m_data.user_other_id_list.Split(',');
        foreach (string item in list) {
            long id = ParseUtil.ParseLong(item);
            NR_parts_user_tank_other data = Global.param.user.GetUserTankOtherData(id);
            if (data.master_data.tank_other_effect_id != i_effect_id) {
                continue;
            }
            // Any matching effect other than tank_safty_amulet is returned as soon as it is found.
            // An amulet is returned only while CheckEnableUsed reports false. With two equipped
            // amulets where the first reports true, the second one's id is returned.
            if (data.master_data.tank_other_effect_id != "tank_safty_amulet") {
                return id;
            }
            else
            {
                if (!data.CheckEnableUsed()) {
                    return id;
                }                
            }
        }
        return 0;
    }

    // 戦車に装備しているアイテムのi_effect_idを使用済みにする。
    public bool UseTankOther(string i_effect_id)
    {
        // Takes the first usable matching item and marks it with UseOther. False means no equipped
        // item with that effect qualified, and nothing was changed.
        long id = _GetEnableUseTankOther(i_effect_id);
        if (id == 0){
            return false;
        }

        NR_parts_user_tank_other data = Global.param.user.GetUserTankOtherData(id);
        data.UseOther();

        return true;
    }
    /// <summary>
    /// idが一致するとリストの中にあるアイテムの効果を使用する
    /// </summary>
    /// <param name="i_id"></param>
    /// <returns></returns>
    public bool UseTankOther(long i_id)
    {
        // With no equipped items there is nothing to match, so the result is false.
        if (string.IsNullOrEmpty(m_data.user_other_id_list))
        {
            return false;
        }

        // Scans the same comma-separated list for an exact id match. A dogsystem item returns true
        // without being consumed. An amulet is consumed and returns true only when CheckEnableUsed
        // is false; otherwise the break leaves the switch and the loop keeps scanning. Any other
        // effect, a missing item or no match ends in false.
        string[] list = m_data.user_other_id_list.Split(',');

        foreach (string item in list)
        {
            long id = ParseUtil.ParseLong(item);
            if (id != i_id)
            {
                continue;
            }

            NR_parts_user_tank_other data = Global.param.user.GetUserTankOtherData(id);
            if (data != null)
            {
                switch (data.master_data.tank_other_effect_id)
                {
                    case "dogsystem": //対象の
                        return true;
                    case "tank_safty_amulet": //セーフティー・アミュレットだった場合
                        if (data.CheckEnableUsed())//使われていなければ
                        {
                            break;
                        }
                        data.UseOther();//使用する
                        return true;
                }
            }
        }

        return false;
    }

    public MetalTankParam()
	{
	}
	public MetalTankParam( NR_parts_user_tank i_data, int i_no )
	{
        InitFirst( i_data, i_no );
    }

    /// <summary>
    /// Stores the member slot number and user tank record, then builds the skill list. This is all
    /// the tank can set up before it has a rider; Init(rider) completes the setup later.
    /// </summary>
    public void InitFirst(NR_parts_user_tank i_data, int i_no )
    {
        m_member_no = i_no;
        m_data = i_data;
        _InitSkillList();
    }

    public void Init(MetalCharacterParam i_possession_chara)
	{
		// The rider is stored first. The skill list is then rebuilt, weapons are set up, stats are
		// computed with InitParam(null), and a default weapon is chosen, in that order.
		m_ride_chara = i_possession_chara;

		_InitSkillList();
		_initWeaponData();

		InitParam(null);

		// 武器を初期化(とりあえず適当に選んでおく)
		_SetDefaultUseWeapon();
	}


    public void AddSp(int i_sp_buff)
	{
		// Adds the amount and clamps the result to 0..m_sp_max. With m_sp at 30 and a maximum of
		// 50, adding 40 gives 50 and adding -40 gives 0.
		m_sp += i_sp_buff;
		if(m_sp < 0) {
			m_sp = 0;
		}
		if(m_sp > m_sp_max) {
			m_sp = m_sp_max;
		}
	}

	public void AddLp(int i_val)
	{
		// Applies the same clamping to LP, between 0 and m_lp_max.
		m_lp += i_val;
		if(m_lp < 0) {
			m_lp = 0;
		}
		if(m_lp > m_lp_max) {
			m_lp = m_lp_max;
		}
	}

	// 復活
	public void Revival()
	{
		// Refills SP to its maximum and adds one LP through AddLp, so the cap still applies. A
		// tank at LP 0 comes back with LP 1.
		m_sp = m_sp_max;
		AddLp(1);
	}

    // 撃破?
	public bool IsDead()
	{
        // 耐久力がゼロなら死亡
        if (sp <= 0) {
			return true;
		}

		// 残機がゼロなら死亡
		if(lp <= 0) {
			return true;
		}

		return false;
	}

	// 直列化
	public MetalTankParamData Serialize()
	{
		MetalTankParamData res = new MetalTankParamData();

		// The user tank record is saved only by its id. Weapons and shells each serialize
		// themselves into their own data objects.
		res.user_tank_id = m_data.user_tank_id;

		res.use_weapon_id = m_use_weapon_id;

		res.weapon_list = new List<MetalTankWeaponParamData>();
		m_weapon_list.ForEach(p => { res.weapon_list.Add(p.Serialize()); });

        res.use_weapon_id = m_use_weapon_id;

        res.use_weapon_type = (int)m_use_weapon_type;
        res.use_weapon_main_id = m_use_weapon_main_id;
        res.use_weapon_sub_id = m_use_weapon_sub_id;
        res.use_weapon_se_id = m_use_weapon_se_id;

		res.use_tank_shell_id = m_use_tank_shell_id;

        // Shells are appended to the tank_shell_list that the new MetalTankParamData already
        // holds; no list is created here.
        m_shell_list.ForEach(p => { res.tank_shell_list.Add(p.Serialize()); });

        return res;
	}

	// 逆直列化
	public void DeSerialize(MetalTankParamData i_data)
	{
	}
}
