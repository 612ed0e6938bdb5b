/*
 * Builds one character's battle parameters from user data. Init takes either the global user lists
 * or caller-supplied arrays. It rebuilds the skill lists from the character's own skills and
 * equipped gear, sets up weapons, and adds armor stats into the base-class totals. Later equipment
 * changes adjust those totals: armor through add and remove calls, and weapons by overwriting
 * every weapon field. Serialize copies the current state into a MetalCharacterParamData. m_data
 * and m_data_param must be assigned before InitSkillList, _initWeaponData and InitParam, because
 * all three read them.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using Battle2AI;

public class MetalCharacterGeneralParam : MetalCharacterParamBase
{
	/// <summary>
	/// AI用トレーニングデータ
	/// </summary>
	public AIFightEngine.CHARADATA_AI data;
	
	protected MetalTankGeneralParam m_tank;
	public MetalTankGeneralParam tank
	{
		set{m_tank = value;}
		get{return m_tank;}
	}

	#region プロパティ
	NR_parts_user_character_armor[] m_data_array_armor;
	public NR_parts_user_character_armor[] data_array_armor
	{
		get
		{
			return m_data_array_armor;
		}
	}

	NR_parts_user_character_skill[] m_data_array_skill;
	public NR_parts_user_character_skill[] data_array_skill
	{
		get
		{
			return m_data_array_skill;
		}
	}

	NR_parts_user_character_weapon[] m_data_array_wepon;
	public NR_parts_user_character_weapon[] data_arrat_wepon
	{
		get
		{
			return m_data_array_wepon;
		}
	}

	public override int use_weapon_id
	{
		get
		{
			return m_use_weapon_id;
		}
	}

	public override bool bHelper
	{
		get
		{
			return m_bHelper;
		}
	}

	public override bool bRideTank
	{
		get
		{
			return m_bRideTank;
		}
	}

	public override int level
	{
		get
		{
			return m_level;
		}
	}

	public override int lp
	{
		get
		{
			return m_lp;
		}
	}

	public override int lp_max
	{
		get
		{
			return m_lp_max;
		}
	}

	public override int hp
	{
		get
		{
			return m_hp;
		}
	}
	#endregion プロパティ

	public void Init(NR_parts_user_character i_data)
	{
		// ToArray snapshots the user dictionaries at this moment. Entries added to them later are
		// not seen until Init runs again.
		m_data_array_skill = Global.param.user.user_character_skill_list.Values.ToArray();
		m_data_array_armor = Global.param.user.user_character_armor_list.Values.ToArray();
		m_data_array_wepon = Global.param.user.user_character_weapon_list.Values.ToArray();

		m_data = i_data;
		m_data_param = Global.param.user.GetUserCharacterParamData(i_data.user_character_id, true);

		// Skills are built first, then weapons, then the armor stat totals. Experience, skill
		// points and state are copied from the param record afterwards.
		InitSkillList();
		_initWeaponData(m_data);
		InitParam();

		m_exp = m_data_param.exp;
		m_skill_point = m_data_param.skill_point;
		m_state = m_data_param.state;
	}

	public void Init(NR_parts_user_character i_data, NR_parts_user_character_param i_data_param, NR_parts_user_character_skill[] i_data_array_skill, NR_parts_user_character_armor[] i_data_array_armor, NR_parts_user_character_weapon[] i_data_arrat_wepon)
	{
		// The caller's arrays are kept by reference, not copied. Changes the caller makes to them
		// are visible to later lookups.
		m_data_array_skill = i_data_array_skill;
		m_data_array_armor = i_data_array_armor;
		m_data_array_wepon = i_data_arrat_wepon;

		m_data = i_data;
		m_data_param = i_data_param;
		
		InitSkillList();
		_initWeaponData(m_data);
		InitParam();

		m_exp = m_data_param.exp;
		m_skill_point = m_data_param.skill_point;
		m_state = m_data_param.state;
	}

	public override void InitSkillList()
	{
		// Rebuilds the skill lists by starting from ResetSkill and adding the character's own
		// skills. It then adds skills from the three weapon slots and nine armor slots. A zero
		// slot id means nothing is equipped, so that slot is skipped.
		ResetSkill();

		_UpdateCharacterSkill();

		if(m_data.user_weapon_id_1 != 0)
		{
			// The lookup leaves null when no weapon in m_data_array_wepon has this id.
			NR_parts_user_character_weapon weaponData = _getUserCharacterWeaponById(m_data.user_weapon_id_1);
			_UpdateSkillEquipWeapon(weaponData);
		}
		if(m_data.user_weapon_id_2 != 0)
		{
			NR_parts_user_character_weapon weaponData = _getUserCharacterWeaponById(m_data.user_weapon_id_2);
			_UpdateSkillEquipWeapon(weaponData);
		}
		if(m_data.user_weapon_id_3 != 0)
		{
			NR_parts_user_character_weapon weaponData = _getUserCharacterWeaponById(m_data.user_weapon_id_3);
			_UpdateSkillEquipWeapon(weaponData);
		}
		
		if(m_data.user_lower_accessory_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_lower_accessory_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_lower_body_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_lower_body_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_face_accessory_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_face_accessory_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_foot_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_foot_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_hand_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_hand_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_head_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_head_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_other_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_other_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_upper_accessory_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_upper_accessory_id);
			_UpdateSkillEquipArmor(armorData);
		}
		if(m_data.user_upper_body_id != 0)
		{
			NR_parts_user_character_armor armorData = _getUserCharacterArmorById(m_data.user_upper_body_id);
			_UpdateSkillEquipArmor(armorData);
		}
	}

	private NR_parts_user_character_weapon _getUserCharacterWeaponById(long i_Id)
	{
		// Searches m_data_array_wepon by user_character_weapon_id. The result stays null unless an
		// entry matches.
		NR_parts_user_character_weapon userWeapon = null;
		
		m_data_array_wepon.Do(weapon =>{
			if(i_Id == weapon.user_character_weapon_id){userWeapon = weapon;}
		});
		
		return userWeapon;
	}

	private NR_parts_user_character_armor _getUserCharacterArmorById(long i_Id)
	{
		NR_parts_user_character_armor userArmor = null;
		
		m_data_array_armor.Do(armor =>{
			if(i_Id == armor.user_character_armor_id){userArmor = armor;}
		});
		
		return userArmor;
	}

	/// <summary>
	/// キャラクター自身が持っているスキル更新
	/// </summary>
	[System.Obsolete()]
	void _UpdateCharacterSkill()
	{
		// Helper characters take their skills from m_data.helper_skill_json. All other characters
		// take them from the owned skill array.
		if(false == m_bHelper)
		{
			foreach (NR_parts_user_character_skill chara_skill in m_data_array_skill)
			{
				// In the global Init, the array holds every character's skills, so entries
				// belonging to other characters are skipped here.
				if(chara_skill.user_character_id != m_data.user_character_id)
				{
					continue;
				}

				// キャラクターが持っているスキルを更新
				NR_parts_mst_skill_detail mst_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(chara_skill.skill_id, chara_skill.skill_level, true);
				NR_parts_mst_skill mst_skill = Global.param.master.GetMstSkillData(chara_skill.skill_id, true);

				// Active-kind skills become MetalActiveSkillParam entries in m_active_skill_list.
				// Every other kind goes to m_passive_character_skill_list. Both paths then feed
				// the totals through _InitSkillTotalData.
				if(mst_skill.kind == (int)MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE)
				{
					// アクティブスキル
					MetalActiveSkillParam active_param = new MetalActiveSkillParam();
					active_param.Init(chara_skill.user_character_skill_id);
					m_active_skill_list.Add(active_param);
				}
				else
				{
					// パッシブスキル
					BattleSkillParam skill_param = new BattleSkillParam();
					skill_param.Init(m_data_array_skill, chara_skill.user_character_skill_id);
					m_passive_character_skill_list.Add(skill_param);
				}

				_InitSkillTotalData(mst_skill, mst_skill_detail);
			}
		}
		else
		{
			// Expects a JSON list whose elements carry skill_id and a numeric skill_level. The
			// level is truncated to int.
			JSONObject json = new JSONObject( m_data.helper_skill_json, -2, false, false ); 
			foreach(JSONObject skill in json.list)
			{
				string skill_id = skill.GetField("skill_id").str;
				int skill_level = (int)skill.GetField("skill_level").n;

				// キャラクターが持っているスキルを更新
				NR_parts_mst_skill_detail mst_skill_detail = Global.param.master.GetMstSkillDetailDataByLevel(skill_id, skill_level, true);
				NR_parts_mst_skill mst_skill = Global.param.master.GetMstSkillData(skill_id, true);

				if(mst_skill.kind == (int)MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE)
				{
					// アクティブスキル
					MetalActiveSkillParam active_param = new MetalActiveSkillParam();
					// This overload also marks the active param as a helper and gives it a fresh
					// unique id.
					active_param.Init(skill_id, skill_level);
					m_active_skill_list.Add(active_param);
				}
				else
				{
					// パッシブスキル
					BattleSkillParam skill_param = new BattleSkillParam();
					skill_param.Init(skill_id, skill_level, 0);
					m_passive_character_skill_list.Add(skill_param);
				}

				_InitSkillTotalData(mst_skill, mst_skill_detail);
			}
		}
	}

	public override void InitParam()
	{
		NR_parts_user_character data = m_data;
		NR_parts_user_character_param param = m_data_param;
		
		NR_parts_user_character_weapon weapon_data = null;


		// Level and LP come straight from the param record. Armor bonuses are then added slot by
		// slot.
		m_level = param.level;
		m_lp = param.lp;
		
		if(m_use_weapon_id != 0)
		{
			foreach(NR_parts_user_character_weapon wepon in m_data_array_wepon)
			{
				if(wepon.user_character_weapon_id == m_use_weapon_id)
				{
					weapon_data = wepon;
				}
			}
		}

		//----------------
		//armor
		NR_parts_user_character_armor ArmorData;
		// Each nonzero armor slot id is resolved against m_data_array_armor, and that armor's
		// stats are added to the armor totals.
		if(data.user_lower_accessory_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_lower_accessory_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_lower_body_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_lower_body_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_face_accessory_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_face_accessory_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_foot_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_foot_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_hand_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_hand_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_head_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_head_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_other_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_other_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_upper_accessory_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_upper_accessory_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		
		if(data.user_upper_body_id != 0)
		{
			ArmorData = this._getArmorDataByUserCharacterArmorId(data.user_upper_body_id, m_data_array_armor);
			_UpdateParamEquipArmor(ArmorData);
		}
		//----------------
	}

	protected override void _initWeaponDataSub(long i_wid, int i_unique_id = 0)
	{
		// A zero weapon id means an empty slot, so nothing is added to m_weapon_list.
		if(i_wid == 0)
		{
			return;
		}

		NR_parts_user_character_weapon nr_weapon = null;
		foreach(NR_parts_user_character_weapon wepon in m_data_array_wepon)
		{
			// Keeps scanning after a match, so if several entries share the id, the last one wins.
			if(wepon.user_character_weapon_id == i_wid){nr_weapon = wepon;}
		}
		m_weapon_list.Add(new MetalCharacterWeaponParam(this, nr_weapon, 0));
	}

	/// <summary>
	/// Linear scan over the given array. It returns the last matching entry, or null when none
	/// matches.
	/// </summary>
	private NR_parts_user_character_armor _getArmorDataByUserCharacterArmorId(long i_Id, NR_parts_user_character_armor[] i_Armors)
	{
		NR_parts_user_character_armor armor = null;
		
		foreach(NR_parts_user_character_armor userArmor in i_Armors)
		{
			if(i_Id == userArmor.user_character_armor_id){armor = userArmor;}
		}
		
		return armor;
	}


	/// <summary>
	/// シリアル化する
	/// </summary>
	public MetalCharacterParamData Serialize()
	{
		// Identity, weapon and tank fields come from fields. hp_max and the combat stats are read
		// through their base-class properties instead.
		MetalCharacterParamData res = new MetalCharacterParamData();
		res.user_character_id = m_data.user_character_id;
		res.use_weapon_id = m_use_weapon_id;
		res.weapon_list = new List<MetalCharacterWeaponParamData>();
		// Each weapon serializes itself, in the same order as m_weapon_list.
		m_weapon_list.ForEach(p =>
		{
			res.weapon_list.Add(p.Serialize());
		});
		res.bRideTank = m_bRideTank;
		// A character without a tank serializes tank_data as null.
		res.tank_data = (m_tank == null)? null : m_tank.Serialize();

		res.level = m_level;
		res.exp = m_exp;
		res.skill_point = m_skill_point;
		res.state = m_state;
		res.lp = m_lp;
		res.lp_max = m_lp_max;
		res.hp = m_hp;
		res.hp_max = hp_max;
		res.hit = hit;
		res.offense = offense;
		res.avoidance = avoidance;
		res.defense = defense;
		res.speed = speed;
		res.perception = perception;
		res.combat = combat;
		res.operation = operation;
		res.lucky = lucky;
		res.critical = critical;
		res.attr_normal = attr_normal;
		res.attr_fire = attr_fire;
		res.attr_cold = attr_cold;
		res.attr_electric = attr_electric;
		res.attr_lazer = attr_lazer;
		res.attr_sonic = attr_sonic;
		res.attr_air = attr_air;
		res.attr_water = attr_water;
		res.abnr_poison = abnr_poison;
		res.abnr_acid = abnr_acid;
		res.abnr_paralysis = abnr_paralysis;
		res.abnr_sleep = abnr_sleep;
		res.abnr_chaos = abnr_chaos;
		res.abnr_flame = abnr_flame;
		res.abnr_freeze = abnr_freeze;
		res.abnr_exclude = abnr_exclude;
		res.abnr_gas = abnr_gas;
		return res;
	}


	/// <summary>
	/// 装備変更時パラメーター変更
	/// </summary>
	public void ChangeParamEquipArmor(NR_parts_user_character_armor i_data, NR_parts_user_character_armor r_data)
	{
		// 追加
		if(i_data != null)
		{
			// Either argument may be null, which covers equipping into an empty slot or
			// unequipping without a replacement. For the plain additive fields, the order of add
			// and remove does not change the result.
			_UpdateParamEquipArmor(i_data);
		}
		// 削除
		if(r_data != null)
		{
			RemoveParamEquipArmor(r_data);
		}
	}

	public void RemoveParamEquipArmor(NR_parts_user_character_armor i_armor)
	{
		// Subtracts this armor's contribution from each m_*_armor total. The totals return to
		// their earlier values only if the same amounts were added when it was equipped.
		m_offense_armor -= i_armor.offense;

		// アーマー防御のスキル補正
		int def = i_armor.defense;
		// The rate is read at removal time. It must equal the rate in force at equipping, or the
		// defense total ends up shifted. A rate of 1.0 or below leaves def unscaled.
		float up_defense = passive_skill_total.GetValueRate("up_defense_equip_armor", false);
		// As equipping added it: defence 40 with a rate of 1.25 removes Round(50.0) = 50.
		if(up_defense > 1.0f){def = MathUtil.Round(def*up_defense);}
		m_defense_armor -= def;

		m_operation_armor -= i_armor.operation;
		m_perception_armor -= i_armor.perception;
		m_speed_armor -= i_armor.speed;
		m_lucky_armor -= i_armor.lucky;

		m_hp_max_armor -= i_armor.hp;


		
		m_hit_armor			-= i_armor.hit;
		
		m_attr_air_armor		-= i_armor.attr_air;
		m_attr_cold_armor		-= i_armor.attr_cold;
		m_attr_electric_armor	-= i_armor.attr_electric;
		m_attr_lazer_armor		-= i_armor.attr_lazer;
		m_attr_fire_armor		-= i_armor.attr_fire;
		m_attr_normal_armor		-= i_armor.attr_normal;
		m_attr_sonic_armor		-= i_armor.attr_sonic;
		m_attr_water_armor		-= i_armor.attr_water;
		
		m_abnr_acid_armor		-= i_armor.abnr_acid;
		m_abnr_chaos_armor		-= i_armor.abnr_chaos;
		m_abnr_exclude_armor	-= i_armor.abnr_exclude;
		m_abnr_flame_armor		-= i_armor.abnr_flame;
		m_abnr_freeze_armor		-= i_armor.abnr_freeze;
		m_abnr_gas_armor		-= i_armor.abnr_gas;
		m_abnr_paralysis_armor	-= i_armor.abnr_paralysis;
		m_abnr_poison_armor		-= i_armor.abnr_poison;
		m_abnr_sleep_armor		-= i_armor.abnr_sleep;
	}
	
	public void ChangeParamEquipWeapon(MetalCharacterWeaponParam i_wp)
	{
		// Replaces the weapon contributions instead of adjusting them. Null zeroes every weapon
		// field, and otherwise each field is copied from i_wp, so nothing from an earlier weapon
		// remains.
		if(i_wp == null)
		{
			m_offense_weapon		= 0;
			m_defense_weapon		= 0;
			m_operation_weapon		= 0;
			m_perception_weapon		= 0;
			m_lucky_weapon			= 0;
			m_critical_weapon		= 0;
			m_combat_weapon			= 0;
			
			m_hp_max_weapon			= 0;
			m_hit_weapon			= 0;
			m_speed_weapon			= 0;
			
			m_attr_air_weapon		= 0;
			m_attr_cold_weapon		= 0;
			m_attr_electric_weapon	= 0;
			m_attr_lazer_weapon		= 0;
			m_attr_fire_weapon		= 0;
			m_attr_normal_weapon	= 0;
			m_attr_sonic_weapon		= 0;
			m_attr_water_weapon		= 0;
			
			m_abnr_acid_weapon		= 0;
			m_abnr_chaos_weapon		= 0;
			m_abnr_exclude_weapon	= 0;
			m_abnr_flame_weapon		= 0;
			m_abnr_freeze_weapon	= 0;
			m_abnr_gas_weapon		= 0;
			m_abnr_paralysis_weapon	= 0;
			m_abnr_poison_weapon	= 0;
			m_abnr_sleep_weapon		= 0;
		}
		else
		{
			m_offense_weapon		= i_wp.offense;
			m_defense_weapon		= i_wp.defense;
			m_operation_weapon		= i_wp.operation;
			m_perception_weapon		= i_wp.perception;
			m_lucky_weapon			= i_wp.lucky;
			m_critical_weapon		= i_wp.critical;
			m_combat_weapon			= i_wp.combat;
			
			m_hp_max_weapon			= i_wp.hp;
			m_hit_weapon			= i_wp.hit;
			m_speed_weapon			= i_wp.speed;
			
			m_attr_air_weapon		= i_wp.attr_air;
			m_attr_cold_weapon		= i_wp.attr_cold;
			m_attr_electric_weapon	= i_wp.attr_electric;
			m_attr_lazer_weapon		= i_wp.attr_lazer;
			m_attr_fire_weapon		= i_wp.attr_fire;
			m_attr_normal_weapon	= i_wp.attr_normal;
			m_attr_sonic_weapon		= i_wp.attr_sonic;
			m_attr_water_weapon		= i_wp.attr_water;
			
			m_abnr_acid_weapon		= i_wp.abnr_acid;
			m_abnr_chaos_weapon		= i_wp.abnr_chaos;
			m_abnr_exclude_weapon	= i_wp.abnr_exclude;
			m_abnr_flame_weapon		= i_wp.abnr_flame;
			m_abnr_freeze_weapon	= i_wp.abnr_freeze;
			m_abnr_gas_weapon		= i_wp.abnr_gas;
			m_abnr_paralysis_weapon	= i_wp.abnr_paralysis;
			m_abnr_poison_weapon	= i_wp.abnr_poison;
			m_abnr_sleep_weapon		= i_wp.abnr_sleep;
		}
	}
}
