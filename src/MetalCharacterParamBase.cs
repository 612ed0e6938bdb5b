/*
 * Holds one party member's stored records and derives battle stats from them: a base value from
 * the parameter record, plus a weapon field and an armor field per stat, scaled by rates from an
 * accumulated passive-skill total and by the MLCalculateUtil doping helpers. InitSkillList clears
 * and rebuilds the skill lists and total from character or helper skills and from every equipped
 * weapon and armor piece. InitParam re-sums the armor fields, copies level and LP, then sets
 * current HP from hp_max. Armor defense and hp_max read the skill total, so skills should be built
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MetalCharacterParamBase
{
	/// <summary>
	/// Member number returned by GetMemberNo; this class reads it but assigns it nowhere, so it
	/// keeps the int default of zero unless a subclass sets it.
	/// </summary>
	protected int m_member_no;
	/// <summary>
	/// Source record for equipment ids, the character id, the class and the helper skill JSON;
	/// character_id tolerates null, but InitSkillList, InitParam, character_class and
	/// _UpdateCharacterSkill dereference it directly, so it must be attached before those run.
	/// </summary>
	protected NR_parts_user_character m_data;
	/// <summary>
	/// Base stat record: hp_max, perception, combat, operation and lucky add its values to the
	/// equipment fields, and InitParam, UpdateCharacterDataParam and _InitNowHp read level, lp and
	/// state from it.
	/// </summary>
	protected NR_parts_user_character_param m_data_param;

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_use_weapon_id;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_use_combat_weapon_id;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_use_shoot_weapon_id;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected string m_select_skill_detail_id;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected string m_select_tool_id;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected bool m_bHelper;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected bool m_bRideTank;

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_level;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_exp;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_skill_point;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_state;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_lp;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_hp;
	/// <summary>
	/// Each stat has a _weapon field, overwritten as a whole from the selected weapon by
	/// _UpdateParamEquipWeapon, and an _armor field, summed over every worn piece by
	/// _UpdateParamEquipArmor after ResetParam zeroes it.
	/// </summary>
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_hp_max_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_hp_max_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_hit_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_hit_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_offense_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_offense_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_avoidance_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_avoidance_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_defense_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_defense_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_speed_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_speed_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_perception_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_perception_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_combat_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_combat_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_operation_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_operation_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_lucky_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_lucky_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_critical_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_critical_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_normal_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_normal_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_fire_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_fire_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_cold_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_cold_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_electric_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_electric_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_lazer_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_lazer_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_sonic_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_sonic_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_air_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_air_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_water_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_attr_water_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_poison_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_poison_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_acid_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_acid_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_paralysis_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_paralysis_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_sleep_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_sleep_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_chaos_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_chaos_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_flame_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_flame_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_freeze_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_freeze_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_exclude_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_exclude_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_gas_weapon;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_abnr_gas_armor;
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected List<MetalActiveSkillParam> m_active_skill_list = new List<MetalActiveSkillParam>();
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected List<BattleSkillParam> m_passive_equip_skill_list = new List<BattleSkillParam>();
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected List<BattleSkillParam> m_passive_character_skill_list = new List<BattleSkillParam>();
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	private MetalSkillTotalParam m_passive_skill_total = new MetalSkillTotalParam();
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected List<MetalCharacterWeaponParam> m_weapon_list = new List<MetalCharacterWeaponParam>();
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected int m_lp_max = 5;


	public MetalCharacterParamBase()
	{
	}

	public int GetMemberNo()
	{
		return m_member_no;
	}

	//乗組員は乗らないので、virtualを使う
	public virtual bool IsEnableRideTank()
	{
		return false;
	}

	public long character_id
	{
		get
		{
			// Returns 0 instead of dereferencing when no record is attached.
			return m_data == null ? 0 : m_data.user_character_id;
		}
	}

	public NR_parts_user_character GetUserCharacter()
	{
		return m_data;
	}
	public NR_parts_user_character_param GetUserCharacterParam()
	{
		return m_data_param;
	}

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public List<MetalActiveSkillParam> active_skill_list
    {
        get{ return m_active_skill_list; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public List<BattleSkillParam> passive_equip_skill_list
    {
        get{ return m_passive_equip_skill_list; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public List<BattleSkillParam> passive_character_skill_list
    {
        get{ return m_passive_character_skill_list; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public MetalSkillTotalParam passive_skill_total
    {
        get{ return m_passive_skill_total; }
    }

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	public virtual float GetPassiveSkillParamRateByEffectId(string i_effect_id, bool bRideTank)
	{
		// Passes the caller's tank flag through to the shared total; the stat properties below
		// always pass false instead.
		return m_passive_skill_total.GetValueRate(i_effect_id, bRideTank);
	}

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	public virtual int GetPassiveSkillParamByEffectId(string i_effect_id, bool bRideTank)
	{
		return m_passive_skill_total.GetValue(i_effect_id, bRideTank);
	}
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	public List<MetalCharacterWeaponParam> weapon_list
	{
		get{ return m_weapon_list; }
	}

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	public MetalCharacterWeaponParam GetWeaponData(int i_unique_id)
	{
		// Searches by the sequential unique id assigned in _initWeaponData, not by the stored
		// weapon id; the first match wins and a miss returns null.
		int index = m_weapon_list.FindIndex(w => w.unique_id == i_unique_id);
		if(index < 0){
			return null;
		}
		return m_weapon_list[index];
	}
	/// <summary>
	/// Setting this directly changes only the id and leaves the weapon stat fields as they are;
	/// SetUseWeapon updates both together.
	/// </summary>
	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	public virtual int use_weapon_id
	{
		get{
			return m_use_weapon_id;
		}
		set {
			m_use_weapon_id = value;
		}
	}

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int use_combat_weapon_id
    {
        get{
          return m_use_combat_weapon_id;
        }
        set {
          m_use_combat_weapon_id = value;
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int use_shoot_weapon_id
    {
        get{
          return m_use_shoot_weapon_id;
        }
        set {
          m_use_shoot_weapon_id = value;
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public string select_skill_detail_id
    {
        get{
          return m_select_skill_detail_id;
        }
        set {
          m_select_skill_detail_id = value;
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public string select_tool_id
    {
        get{
          return m_select_tool_id;
        }
        set {
          m_select_tool_id = value;
        }
    }

    /// <summary>
    /// Decides which branch _UpdateCharacterSkill takes, so it needs its final value before
    /// InitSkillList runs.
    /// </summary>
    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual bool bHelper
    {
        get{
          return m_bHelper;
        }
        set {
          m_bHelper = value;
        }
    }
    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual bool bRideTank
    {
        get{
          return m_bRideTank;
        }
        set {
          m_bRideTank = value;
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int character_class
    {
        get{ return m_data.character_class; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual int level
    {
        get{ return m_level; }
        set { m_level = value; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual int exp
    {
        get{ return m_exp; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual int skill_point
    {
        get{ return m_skill_point; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual int state
    {
        get{ return m_state; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual int lp
    {
        get{ return m_lp; }
        set { m_lp = value; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual int lp_max
    {
        get{ return m_lp_max; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual int hp
    {
        get{ return m_hp; }
        set { m_hp = value; }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int hp_max
    {
        get{ 
			// Example: base 100, weapon 20 and armor 30 give 150; an up_hp rate of 1.1 makes 165
			// after MathUtil.Round. The tank flag is passed as false.
			int val = m_data_param.hp_max + m_hp_max_weapon + m_hp_max_armor;
			float rate = m_passive_skill_total.GetValueRate("up_hp", false);
			return MathUtil.Round(val * rate);
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int hit
    {
        get{
			// Uses the combat total, which already holds base, weapon and armor combat, as its
			// base, then multiplies the up_hit rate by the doping hit rate before rounding: 50 at
			// 1.2 and 1.0 gives 60.
			int val = combat + m_hit_weapon + m_hit_armor;
			float rate = m_passive_skill_total.GetValueRate("up_hit", false);
			rate *= MLCalculateUtil.GetHitRateByDoping();
			return MathUtil.Round(val * rate);
		}
    }

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	private int _GetOffense(bool bApplyWeapon=true)
	{
		// Shared by offense and offense_noweapon; the flag only decides whether m_offense_weapon
		// is added, so a weapon's combat value still enters through combat either way.
		int val = combat + m_offense_armor;
		if(bApplyWeapon){
			val += m_offense_weapon;
		}
		float rate = m_passive_skill_total.GetValueRate("up_offense", false);
		// This test reads the selected weapon id, not bApplyWeapon, so offense_noweapon gets no
		// unarmed rate while a weapon is selected. Example with none selected: val 50, up_offense
		// 1.2, up_offense_unequip 1.5 and doping 1.0 give 90.
		if(m_use_weapon_id == 0)
		{
			//武器を装備していない場合は、倍率計算が違う
			rate *= m_passive_skill_total.GetValueRate("up_offense_unequip", false);
		}
		rate *= MLCalculateUtil.GetOffenseRateByDoping();
		return MathUtil.Round(val * rate);
	}

    public int offense
    {
        get{ 
			return _GetOffense(true);
		}
    }

    /// <summary>
    /// Same formula as offense without the selected weapon's own offense value.
    /// </summary>
    public int offense_noweapon
    {
        get{ 
			return _GetOffense(false);
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int avoidance
    {
        get{
			int val = combat + m_avoidance_weapon + m_avoidance_armor;
			float rate = m_passive_skill_total.GetValueRate("up_avoidance", false);
			// Two separate effect ids both scale avoidance and are multiplied together, so rates
			// of 1.1 and 1.2 give 1.32 before the doping rate is applied.
			rate *= m_passive_skill_total.GetValueRate("up_avoid", false);
			rate *= MLCalculateUtil.GetAvoidanceRateByDoping();
			return MathUtil.Round(val * rate);
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int defense
    {
        get{
			int val = combat + m_defense_weapon + m_defense_armor;
			float rate = m_passive_skill_total.GetValueRate("up_defense", false);
			rate *= MLCalculateUtil.GetDefenseRateByDoping();
			return MathUtil.Round(val * rate);
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int speed
    {
        get{
			// Adds the perception and combat totals, each already including weapon and armor
			// parts, to speed's own weapon and armor values; a weapon with perception 5, combat 5
			// and speed 5 thus raises the unscaled sum by 15.
			int val = perception + combat + m_speed_weapon + m_speed_armor;
			float rate = m_passive_skill_total.GetValueRate("up_speed", false);
			rate *= MLCalculateUtil.GetSpeedRateByDoping();
			return MathUtil.Round(val * rate);
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int perception
    {
        get{ 
			// Plain sum with no skill or doping rate; speed adds this value into its own base.
			int val = m_data_param.perception + m_perception_weapon + m_perception_armor;
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int combat
    {
        get{ 
			// Base for hit, offense, avoidance, defense and speed, so a change to the combat base,
			// weapon or armor value moves all five.
			int val = m_data_param.combat + m_combat_weapon + m_combat_armor;
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int operation
    {
        get {
			int val = m_data_param.operation + m_operation_weapon + m_operation_armor;
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int lucky
    {
        get{ 
			int val = m_data_param.lucky + m_lucky_weapon + m_lucky_armor;
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int critical
    {
        get{ 
			// No base from the parameter record: critical comes only from the weapon and armor
			// fields, scaled by up_critical.
			int val = m_critical_weapon + m_critical_armor;
			float rate = m_passive_skill_total.GetValueRate("up_critical", false);
			return MathUtil.Round(val * rate);
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_normal
    {
		get{ 
			int val = m_attr_normal_weapon + m_attr_normal_armor;
			// Element and ailment values add a flat doping amount instead of a rate; every attr_
			// and abnr_ property below follows this pattern with its own helper.
			val += MLCalculateUtil.GetAttrNormalValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_fire
    {
		get{ 
			int val = m_attr_fire_weapon + m_attr_fire_armor;
			val += MLCalculateUtil.GetAttrFireValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_cold
    {
		get{ 
			int val = m_attr_cold_weapon + m_attr_cold_armor;
			val += MLCalculateUtil.GetAttrColdValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_electric
    {
		get{ 
			int val = m_attr_electric_weapon + m_attr_electric_armor;
			val += MLCalculateUtil.GetAttrElectricValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_lazer
    {
		get{ 
			int val = m_attr_lazer_weapon + m_attr_lazer_armor;
			val += MLCalculateUtil.GetAttrLazerValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_sonic
    {
		get{ 
			int val = m_attr_sonic_weapon + m_attr_sonic_armor;
			val += MLCalculateUtil.GetAttrSonicValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_air
    {
		get{ 
			int val = m_attr_air_weapon + m_attr_air_armor;
			val += MLCalculateUtil.GetAttrAirValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int attr_water
    {
		get{ 
			int val = m_attr_water_weapon + m_attr_water_armor;
			val += MLCalculateUtil.GetAttrWaterValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_poison
    {
		get{ 
			int val = m_abnr_poison_weapon + m_abnr_poison_armor;
			val += MLCalculateUtil.GetAbnrPoisonValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_acid
    {
		get{ 
			int val = m_abnr_acid_weapon + m_abnr_acid_armor;
			val += MLCalculateUtil.GetAbnrAcidValueByDoping();
			//Rateはない
			return val;
		}
    }


    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_paralysis
    {
		get{ 
			int val = m_abnr_paralysis_weapon + m_abnr_paralysis_armor;
			val += MLCalculateUtil.GetAbnrParalysisValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_sleep
    {
		get{ 
			int val = m_abnr_sleep_weapon + m_abnr_sleep_armor;
			val += MLCalculateUtil.GetAbnrSleepValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_chaos
    {
		get{ 
			int val = m_abnr_chaos_weapon + m_abnr_chaos_armor;
			val += MLCalculateUtil.GetAttrChaosValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_flame
    {
		get{ 
			int val = m_abnr_flame_weapon + m_abnr_flame_armor;
			val += MLCalculateUtil.GetAbnrFlameValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_freeze
    {
		get{ 
			int val = m_abnr_freeze_weapon + m_abnr_freeze_armor;
			val += MLCalculateUtil.GetAbnrFreezeValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_exclude
    {
		get{ 
			int val = m_abnr_exclude_weapon + m_abnr_exclude_armor;
			val += MLCalculateUtil.GetAbnrExcludeValueByDoping();
			//Rateはない
			return val;
		}
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public int abnr_gas
    {
		get{ 
			int val = m_abnr_gas_weapon + m_abnr_gas_armor;
			val += MLCalculateUtil.GetAbnrGasValueByDoping();
			//Rateはない
			return val;
		}
    }




    // 武器一覧の取得とリセット
    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    private void ResetWeaponList()
    {
        // Clears the list and all three selected ids, leaving the weapon stat fields as they are.
        m_weapon_list.Clear();
        m_use_weapon_id = 0;
        m_use_combat_weapon_id = 0;
        m_use_shoot_weapon_id = 0;
    }

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected void _initWeaponData(NR_parts_user_character i_user_character)
	{
		// Unique ids are given in order over non-empty slots only: with slot 1 empty and slots 2
		// and 3 filled, those get ids 1 and 2. The list is appended to, so earlier entries remain
		// unless it is cleared first.
		int index = 1;
		if(i_user_character.user_weapon_id_1 != 0){
			_initWeaponDataSub(i_user_character.user_weapon_id_1, index);
			index++;
		}
		if(i_user_character.user_weapon_id_2 != 0){
			_initWeaponDataSub(i_user_character.user_weapon_id_2, index);
			index++;
		}
		if(i_user_character.user_weapon_id_3 != 0){
			_initWeaponDataSub(i_user_character.user_weapon_id_3, index);
			index++;
		}
	}

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public void SetUseWeapon(int i_use_weapon_id)
    {
        // The id is stored even when no entry matches; in that case the weapon stat fields are
        // zeroed, while a match overwrites them from that entry.
        m_use_weapon_id = i_use_weapon_id;
        int index = m_weapon_list.FindIndex(i => i.unique_id == i_use_weapon_id);
        if (index >= 0)
        {
            MetalCharacterWeaponParam wp = m_weapon_list[index];
            if (wp != null)
            {
                _UpdateParamEquipWeapon(wp);
                // Only COMBAT and SHOOT kinds update their own slot id; a weapon of another kind
                // changes the stats and m_use_weapon_id but neither slot id.
                if (wp.kind == (int)MLConstantEnum.CHARACTER_WEAPON_KIND.COMBAT)
                {
                    m_use_combat_weapon_id = m_use_weapon_id;
                }
                else if (wp.kind == (int)MLConstantEnum.CHARACTER_WEAPON_KIND.SHOOT)
                {
                    m_use_shoot_weapon_id = m_use_weapon_id;
                }
            }
        }
        else
        {
            _UpdateParamEquipWeapon(null);
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    protected void _SetDefaultUseWeapon()
    {
        // With an empty list only the id is cleared; SetUseWeapon is not called, so the weapon
        // stat fields keep their current values.
        if (m_weapon_list.Count > 0)
        {
            //先頭の武器を装備させる。
            SetUseWeapon(m_weapon_list[0].unique_id);
        }
        else
        {
            m_use_weapon_id = 0;
        }
    }

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	protected virtual void _initWeaponDataSub(long i_wid, int i_unique_id)
	{
		// Zero marks an empty slot and adds nothing.
		if (i_wid == 0){
			return;
		}
		
        // Each entry is built from this object, the stored weapon record and the sequential unique
        // id.
        NR_parts_user_character_weapon uc_wp = Global.param.user.GetUserCharacterWeaponData(i_wid, true);
		
        m_weapon_list.Add(new MetalCharacterWeaponParam(this, uc_wp, i_unique_id));
	}

	/////////////////////////
	// スキル
    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    protected void ResetSkill()
    {
        // Clears all three lists and the total first, so a repeated InitSkillList rebuilds from
        // scratch instead of adding the same skills twice.
        m_active_skill_list.Clear();
        m_passive_character_skill_list.Clear();
        m_passive_equip_skill_list.Clear();

        m_passive_skill_total.Clear();
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual void InitSkillList()
    {
        ResetSkill();

        {
            _UpdateCharacterSkill();
        }

        // Skills from all three weapon slots are added, not only those of the selected weapon,
        // followed by the nine armor slots; each non-zero id is looked up and passed on.
        NR_parts_user_character_weapon i_user_weapon;
        if (m_data.user_weapon_id_1 != 0)
        {
            i_user_weapon = Global.param.user.GetUserCharacterWeaponData(m_data.user_weapon_id_1, true);
            _UpdateSkillEquipWeapon(i_user_weapon);
        }
        if (m_data.user_weapon_id_2 != 0)
        {
            i_user_weapon = Global.param.user.GetUserCharacterWeaponData(m_data.user_weapon_id_2, true);
            _UpdateSkillEquipWeapon(i_user_weapon);
        }
        if (m_data.user_weapon_id_3 != 0)
        {
            i_user_weapon = Global.param.user.GetUserCharacterWeaponData(m_data.user_weapon_id_3, true);
            _UpdateSkillEquipWeapon(i_user_weapon);
        }

        //アーマー系
        NR_parts_user_character_armor i_armor;
        if (m_data.user_lower_accessory_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_lower_accessory_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_lower_body_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_lower_body_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_face_accessory_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_face_accessory_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_foot_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_foot_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_hand_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_hand_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_head_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_head_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_other_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_other_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_upper_accessory_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_upper_accessory_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
        if (m_data.user_upper_body_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(m_data.user_upper_body_id, true);
            _UpdateSkillEquipArmor(i_armor);
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    protected virtual void _UpdateCharacterSkill()
    {
        // Regular characters scan the whole user skill dictionary and keep entries whose
        // user_character_id matches m_data, so the cost grows with the dictionary, not with this
        // character's skill count.
        if (!m_bHelper)
        {
            //乗組員ではない。スキルを元に戻す
            foreach (KeyValuePair<long, NR_parts_user_character_skill> pair in Global.param.user.user_character_skill_list)
            {
                if (m_data.user_character_id != pair.Value.user_character_id)
                {
                    continue;
                }

                // 影響があるもの発見
                NR_parts_mst_skill_detail mst_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(pair.Value.skill_id, pair.Value.skill_level, true);
                NR_parts_mst_skill mst_skill = Global.param.master.GetMstSkillData(pair.Value.skill_id, true);

                //アクティブスキル
                if (mst_skill.kind == (int)MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE)
                {
                    MetalActiveSkillParam active_skill_param = new MetalActiveSkillParam();
                    // Regular skills are initialised from the user skill record id, while helper
                    // skills below pass skill id and level instead.
                    active_skill_param.Init(pair.Value.user_character_skill_id);
                    m_active_skill_list.Add(active_skill_param);
                }
                else
                {
                    BattleSkillParam passive_skill_param = new BattleSkillParam();
                    passive_skill_param.Init(pair.Value.user_character_skill_id);
                    m_passive_character_skill_list.Add(passive_skill_param);
                }

                // Only PASSIVE kind reaches the total; a kind that is neither ACTIVE nor PASSIVE
                // sits in the passive list yet adds nothing to it.
                _InitSkillTotalData(mst_skill, mst_skill_detail);

            }
        }
        else
        {
            //乗組員は　pormaster.dbにしたがって処理

            JSONObject skill_slot_object = new JSONObject(m_data.helper_skill_json);

            // Helpers read skills from m_data.helper_skill_json instead: each element needs a
            // string skill_id and a numeric skill_level, which the cast truncates to int, so 3.0
            // becomes 3.
            foreach (JSONObject skill_obj in skill_slot_object.list)
            {
                string skill_id = skill_obj.GetField("skill_id").str;
                int skill_level = (int)skill_obj.GetField("skill_level").n;
                // 影響があるもの発見
                NR_parts_mst_skill_detail mst_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(skill_id, skill_level, true);
                NR_parts_mst_skill mst_skill = Global.param.master.GetMstSkillData(skill_id, true);

                //アクティブスキル
                if (mst_skill.kind == (int)MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE)
                {
                    //アクティブスキルなんて本当はないけど
                    MetalActiveSkillParam active_skill_param = new MetalActiveSkillParam();
                    active_skill_param.Init(skill_id, skill_level);
                    m_active_skill_list.Add(active_skill_param);
                }
                else
                {
                    BattleSkillParam passive_skill_param = new BattleSkillParam();
                    passive_skill_param.Init(skill_id, skill_level, 0);
                    m_passive_character_skill_list.Add(passive_skill_param);
                }

                _InitSkillTotalData(mst_skill, mst_skill_detail);

            }
        }

    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    protected void _UpdateSkillEquipWeapon(NR_parts_user_character_weapon i_data)
    {
        // All three skill slots share the item's single skill_level, and equipment skills go
        // straight into the total without the PASSIVE kind check that character skills pass
        // through _InitSkillTotalData.
        if (!string.IsNullOrEmpty(i_data.skill_id_1))
        {
            NR_parts_mst_skill i_skill = Global.param.master.GetMstSkillData(i_data.skill_id_1, true);
            NR_parts_mst_skill_detail i_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_data.skill_id_1, i_data.skill_level, true);
            m_passive_skill_total.CalcSkillTotalData(i_skill, i_skill_detail);

            BattleSkillParam param = new BattleSkillParam();
            param.Init(i_data.skill_id_1, i_data.skill_level, 0);
            m_passive_equip_skill_list.Add(param);
        }

        if (!string.IsNullOrEmpty(i_data.skill_id_2))
        {
            NR_parts_mst_skill i_skill = Global.param.master.GetMstSkillData(i_data.skill_id_2, true);
            NR_parts_mst_skill_detail i_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_data.skill_id_2, i_data.skill_level, true);
            m_passive_skill_total.CalcSkillTotalData(i_skill, i_skill_detail);

            BattleSkillParam param = new BattleSkillParam();
            param.Init(i_data.skill_id_2, i_data.skill_level, 0);
            m_passive_equip_skill_list.Add(param);
        }

        if (!string.IsNullOrEmpty(i_data.skill_id_3))
        {
            NR_parts_mst_skill i_skill = Global.param.master.GetMstSkillData(i_data.skill_id_3, true);
            NR_parts_mst_skill_detail i_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_data.skill_id_3, i_data.skill_level, true);
            m_passive_skill_total.CalcSkillTotalData(i_skill, i_skill_detail);

            BattleSkillParam param = new BattleSkillParam();
            param.Init(i_data.skill_id_3, i_data.skill_level, 0);
            m_passive_equip_skill_list.Add(param);
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    protected void _UpdateSkillEquipArmor(NR_parts_user_character_armor i_armor)
    {
        // Same three-slot handling as for weapons, applied to an armor record; null or empty skill
        // ids are skipped.
        if (!string.IsNullOrEmpty(i_armor.skill_id_1))
        {
            NR_parts_mst_skill i_skill = Global.param.master.GetMstSkillData(i_armor.skill_id_1, true);
            NR_parts_mst_skill_detail i_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_armor.skill_id_1, i_armor.skill_level, true);
            m_passive_skill_total.CalcSkillTotalData(i_skill, i_skill_detail);

            BattleSkillParam param = new BattleSkillParam();
            param.Init(i_armor.skill_id_1, i_armor.skill_level, 0);
            m_passive_equip_skill_list.Add(param);
        }

        if (!string.IsNullOrEmpty(i_armor.skill_id_2))
        {
            NR_parts_mst_skill i_skill = Global.param.master.GetMstSkillData(i_armor.skill_id_2, true);
            NR_parts_mst_skill_detail i_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_armor.skill_id_2, i_armor.skill_level, true);
            m_passive_skill_total.CalcSkillTotalData(i_skill, i_skill_detail);

            BattleSkillParam param = new BattleSkillParam();
            param.Init(i_armor.skill_id_2, i_armor.skill_level, 0);
            m_passive_equip_skill_list.Add(param);
        }

        if (!string.IsNullOrEmpty(i_armor.skill_id_3))
        {
            NR_parts_mst_skill i_skill = Global.param.master.GetMstSkillData(i_armor.skill_id_3, true);
            NR_parts_mst_skill_detail i_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(i_armor.skill_id_3, i_armor.skill_level, true);
            m_passive_skill_total.CalcSkillTotalData(i_skill, i_skill_detail);

            BattleSkillParam param = new BattleSkillParam();
            param.Init(i_armor.skill_id_3, i_armor.skill_level, 0);
            m_passive_equip_skill_list.Add(param);
        }

    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    protected virtual void _InitSkillTotalData(NR_parts_mst_skill mst_skill, NR_parts_mst_skill_detail mst_skill_detail)
    {
        //再影響のある、パッシブスキルなら、入力する
        if (mst_skill.kind == (int)MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE)
        {
            // Virtual, so subclasses can change which character skills reach the total; equipment
            // skills bypass this method.
            m_passive_skill_total.CalcSkillTotalData(mst_skill, mst_skill_detail);
        }
    }

    // 防具のDBからのコピー
    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    protected void _UpdateParamEquipArmor(NR_parts_user_character_armor i_armor)
    {

        // 必要なら、減ずること。
        m_offense_armor += i_armor.offense;
		// Armor defense is boosted by up_defense_equip_armor only when that rate exceeds 1.0: 20
		// at 1.25 becomes 25, while 0.9 leaves 20. The rate comes from the current total, so it
		// only applies after InitSkillList has built it.
		int defence = i_armor.defense;
		float defence_rate = m_passive_skill_total.GetValueRate("up_defense_equip_armor", false);
		if(defence_rate > 1.0f)
		{
			defence = MathUtil.Round(defence * defence_rate);
		}
		// Every armor field accumulates with +=, which is why InitParam calls ResetParam before
		// summing the worn pieces again.
		m_defense_armor += defence;
        m_operation_armor += i_armor.operation;
        m_perception_armor += i_armor.perception;
        m_speed_armor += i_armor.speed;
        m_lucky_armor += i_armor.lucky;

        m_hp_max_armor += i_armor.hp;
        m_hit_armor += i_armor.hit;

        m_attr_air_armor += i_armor.attr_air;
        m_attr_cold_armor += i_armor.attr_cold;
        m_attr_electric_armor += i_armor.attr_electric;
        m_attr_lazer_armor += i_armor.attr_lazer;
        m_attr_fire_armor += i_armor.attr_fire;
        m_attr_normal_armor += i_armor.attr_normal;
        m_attr_sonic_armor += i_armor.attr_sonic;
        m_attr_water_armor += i_armor.attr_water;

        m_abnr_acid_armor += i_armor.abnr_acid;
        m_abnr_chaos_armor += i_armor.abnr_chaos;
        m_abnr_exclude_armor += i_armor.abnr_exclude;
        m_abnr_flame_armor += i_armor.abnr_flame;
        m_abnr_freeze_armor += i_armor.abnr_freeze;
        m_abnr_gas_armor += i_armor.abnr_gas;
        m_abnr_paralysis_armor += i_armor.abnr_paralysis;
        m_abnr_poison_armor += i_armor.abnr_poison;
        m_abnr_sleep_armor += i_armor.abnr_sleep;
    }


    // 武器のDBからのコピー
    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    private void _UpdateParamEquipWeapon(MetalCharacterWeaponParam i_wp)
    {
        // A null entry, used when no weapon matches, zeroes every weapon field so the derived
        // stats rest on base and armor values alone.
        if (i_wp == null)
        {
            m_offense_weapon = 0;
            m_defense_weapon = 0;
            m_operation_weapon = 0;
            m_perception_weapon = 0;
            m_lucky_weapon = 0;
            m_critical_weapon = 0;
            m_combat_weapon = 0;

            m_hp_max_weapon = 0;
            m_hit_weapon = 0;
            m_speed_weapon = 0;

            m_attr_air_weapon = 0;
            m_attr_cold_weapon = 0;
            m_attr_electric_weapon = 0;
            m_attr_lazer_weapon = 0;
            m_attr_fire_weapon = 0;
            m_attr_normal_weapon = 0;
            m_attr_sonic_weapon = 0;
            m_attr_water_weapon = 0;

            m_abnr_acid_weapon = 0;
            m_abnr_chaos_weapon = 0;
            m_abnr_exclude_weapon = 0;
            m_abnr_flame_weapon = 0;
            m_abnr_freeze_weapon = 0;
            m_abnr_gas_weapon = 0;
            m_abnr_paralysis_weapon = 0;
            m_abnr_poison_weapon = 0;
            m_abnr_sleep_weapon = 0;

            return;
        }

        {
            // Plain assignment rather than accumulation: only one weapon contributes at a time,
            // and selecting another replaces the previous values entirely.
            m_offense_weapon = i_wp.offense;
            m_defense_weapon = i_wp.defense;
            m_operation_weapon = i_wp.operation;
            m_perception_weapon = i_wp.perception;
            m_lucky_weapon = i_wp.lucky;
            m_critical_weapon = i_wp.critical;
            m_combat_weapon = i_wp.combat;

            m_hp_max_weapon = i_wp.hp;
            m_hit_weapon = i_wp.hit;
            m_speed_weapon = i_wp.speed;

            m_attr_air_weapon = i_wp.attr_air;
            m_attr_cold_weapon = i_wp.attr_cold;
            m_attr_electric_weapon = i_wp.attr_electric;
            m_attr_lazer_weapon = i_wp.attr_lazer;
            m_attr_fire_weapon = i_wp.attr_fire;
            m_attr_normal_weapon = i_wp.attr_normal;
            m_attr_sonic_weapon = i_wp.attr_sonic;
            m_attr_water_weapon = i_wp.attr_water;

            m_abnr_acid_weapon = i_wp.abnr_acid;
            m_abnr_chaos_weapon = i_wp.abnr_chaos;
            m_abnr_exclude_weapon = i_wp.abnr_exclude;
            m_abnr_flame_weapon = i_wp.abnr_flame;
            m_abnr_freeze_weapon = i_wp.abnr_freeze;
            m_abnr_gas_weapon = i_wp.abnr_gas;
            m_abnr_paralysis_weapon = i_wp.abnr_paralysis;
            m_abnr_poison_weapon = i_wp.abnr_poison;
            m_abnr_sleep_weapon = i_wp.abnr_sleep;
        }
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    private void ResetParam()
    {
        // Zeroes the armor fields that _UpdateParamEquipArmor adds to; weapon fields are left for
        // SetUseWeapon to overwrite.
        m_offense_armor = 0;
        m_defense_armor = 0;
        m_operation_armor = 0;
        m_perception_armor = 0;
        m_speed_armor = 0;
        m_lucky_armor = 0;

        m_hp_max_armor = 0;
        m_hit_armor = 0;

        m_attr_air_armor = 0;
        m_attr_cold_armor = 0;
        m_attr_electric_armor = 0;
        m_attr_lazer_armor = 0;
        m_attr_fire_armor = 0;
        m_attr_normal_armor = 0;
        m_attr_sonic_armor = 0;
        m_attr_water_armor = 0;

        m_abnr_acid_armor = 0;
        m_abnr_chaos_armor = 0;
        m_abnr_exclude_armor = 0;
        m_abnr_flame_armor = 0;
        m_abnr_freeze_armor = 0;
        m_abnr_gas_armor = 0;
        m_abnr_paralysis_armor = 0;
        m_abnr_poison_armor = 0;
        m_abnr_sleep_armor = 0;
    }

	[Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
	private void _InitNowHp()
	{
		// A state of 1 starts the character at full hp_max and any other state sets HP to 0;
		// hp_max reads weapon, armor and the up_hp rate as they stand at this call.
		if (m_data_param.state == 1)
		{
			m_hp = hp_max;
		}
		else
		{
			//HP無し状態
			m_hp = 0;
		}
	}

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public void UpdateCharacterDataParam()
    {
        //同一キャラの時に呼ばれる
        m_level = m_data_param.level;
        // Refreshes only level and LP from the record; equipment and skill contributions stay as
        // they were.
        m_lp = m_data_param.lp;
    }

    [Obsolete("確証がとれたら本属性を消すか、ＤＢからの個別処理に移行へ。または新規作成して下さい")]
    public virtual void InitParam()
    {
        // Rebuilds the armor totals from scratch but leaves the weapon fields and the skill total
        // alone, so the skill totals and weapon selection must already be in place for defense and
        // HP to include them.
        ResetParam();

        NR_parts_user_character uc = m_data;
        NR_parts_user_character_param ucp = m_data_param;

        m_level = ucp.level;
        m_lp = ucp.lp;

        NR_parts_user_character_armor i_armor;
        // Same nine armor slots as InitSkillList; zero ids are skipped.
        if (uc.user_lower_accessory_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_lower_accessory_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_lower_body_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_lower_body_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_face_accessory_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_face_accessory_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_foot_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_foot_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_hand_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_hand_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_head_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_head_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_other_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_other_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_upper_accessory_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_upper_accessory_id, true);
            _UpdateParamEquipArmor(i_armor);
        }
        if (uc.user_upper_body_id != 0)
        {
            i_armor = Global.param.user.GetUserCharacterArmorData(uc.user_upper_body_id, true);
            _UpdateParamEquipArmor(i_armor);
        }

		// Runs last so hp_max sees the freshly summed armor HP.
		_InitNowHp();

    }
}
