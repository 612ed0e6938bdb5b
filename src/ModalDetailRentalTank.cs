/*
 * Fills the item-detail modal for a rental tank. SetItem first picks where the stats come from:
 * the tank's initial configuration, or the live user tank when it matches an entry in the user's
 * talk list. It then sets the rental status label, sends the status, attribute and resistance
 * arrays to the shared panel, and builds the skill and slot rows. Skill ids are gathered from the
 * init tank's base parts, weapons and comma-separated part lists. Each id becomes a prefab row,
 * and tapping a row shows that skill's description.
 */
using System;
using UniLinq;
using System.Collections.Generic;
using UnityEngine;

public class ModalDetailRentalTank : ModalItemDetailBase
{
	/// <summary>
	/// Extra vertical gap added to the chassis slot row's measured height when the slot grid's cell
	/// height is resized.
	/// </summary>
	private const int SLOT_SPACE_Y   = 15;

	[Header("rental_tank")]
	public UILabel m_tx_chassis_name;
	public UILabel m_tx_rental_rate;
	public UILabel m_tx_status;
	[Space(5.0f)]
	public UIScrollView m_scr_skill;
	public UIScrollView m_scr_slot;
	public UIGrid m_grid_skill;
	public UIGrid m_grid_slot;
	[Header("Prefab")]
	public MLUIPartsItemSkill m_skill_prefab;
	public MLUIPartsItemSlotInfo m_slot_prefab;

	
    public ModalDetailRentalTank()
    {
    }

    /// <summary>
    /// user_tank may be null, which shows the tank as only available for rental. mst_rental_tank
    /// must resolve to an init tank in both cases, because the chassis name, skills and slots are
    /// read from that init tank.
    /// </summary>
    [HideInInspector]
	public void SetItem(NR_parts_mst_rental_tank mst_rental_tank, NR_parts_user_tank user_tank)
	{
        NR_parts_mst_init_tank rental_init_tank = Global.param.master.GetMstInitTankData(mst_rental_tank.init_tank_id);
        
        Battle2AI.AIFightEngine.CHARADATA_AI work_status;

        if (user_tank == null)
        {
            work_status = TankDataUtil.Instance.GetWorkStatus(rental_init_tank);
        }
        else
        {
            bool bHit = false; // もし砲台が戦車に括り付けられていた場合、ステータスの表示が異なるため

            if (Global.param.user.user_talk_list != null)
            {
                // Every entry is scanned; all that matters is whether any entry's user_talk_id
                // equals this tank's id.
                Global.param.user.user_talk_list.Do(tank =>
                {
                    if (tank.Value.user_talk_id == user_tank.user_tank_id)
                    {
                        bHit = true; // 戦車に括り付けられていた
                    }
                });
            }

            if (bHit)
            {
                // For a matched tank the live work status is used, and its hp_max is replaced with
                // the current_max_sp computed for that tank id.
                work_status = TankDataUtil.Instance.GetWorkStatus(user_tank.user_tank_id);
                work_status.hp_max = MLMaxHpSp._createTankData(user_tank.user_tank_id).current_max_sp;
            }
            else
            {
                work_status = TankDataUtil.Instance.GetWorkStatus(rental_init_tank);
            }
        }

		m_tx_item_name.text    = work_status.name;
        m_tx_chassis_name.text = Global.param.master.GetMstTankBaseData(rental_init_tank.chassis_id).name;
		m_tx_rental_rate.text  = "戦闘報酬の" + mst_rental_tank.rental_rate + "%";
        // Status precedence: with no user tank the tank is rentable. Otherwise rental_status 1
        // takes priority over any date. After that, a rental_date now or later shows the repair
        // label, while an empty, "null" (any case) or past date shows rentable. A string
        // DateTime.Parse cannot read throws.
        if (user_tank == null)
        {
            m_tx_status.text = "レンタル可能";
        }
        else
        {
            if (user_tank.rental_status == 1) {
                m_tx_status.text = "貸出中";
            } else {
                DateTime? rt = string.IsNullOrEmpty(user_tank.rental_date) || user_tank.rental_date.ToLower() == "null"
                    ? new DateTime?() : DateTime.Parse(user_tank.rental_date);
                // Example: a rental_date one hour ahead gives a positive difference, so 修理中; a
                // rental_date one hour ago gives a negative one, so レンタル可能.
                if (rt.HasValue && (rt.Value - DateTime.Now).TotalMilliseconds >= 0) {
                    m_tx_status.text = "修理中";
                } else {
                    m_tx_status.text = "レンタル可能";
                }
            }
        }
		// ステータスレベル
		m_item_detail         = mst_rental_tank.description;
		Battle2AI.AIFightEngine.PARAM_AI param = work_status.param;
		// The array order is fixed and must match the panel's slots: six stats with hp first, then
		// eight attributes, then four resistances.
		int[] tank_status     = new int[6]{(int)work_status.hp_max, param.offense, param.defense, param.hit, param.speed, param.avoidance};
		m_parts_status.SetStatusList(tank_status);
		int[] equip_status    = new int[8]{
			param.attr_normal, param.attr_fire, param.attr_cold, param.attr_electric,
			param.attr_sonic,  param.attr_lazer,param.attr_water,param.attr_air
		};
		m_parts_status.SetAttrEquipList(equip_status);
		int[] abnr_parameter  = new int[4]{param.abnr_acid,param.abnr_freeze,param.abnr_flame,param.abnr_gas};
		m_parts_status.SetAbnrTankList(abnr_parameter);
		// Skills and slots always come from the init tank, whichever stat source was chosen above.
		setSkillTank(rental_init_tank);
        setSlotTank(rental_init_tank);
	}

	/// <summary>
	/// Collects ids in a fixed order: chassis, turret and wheel base data, then three chassis
	/// weapons, three turret weapons, and the unit, engine and accessory lists. Duplicates are
	/// kept, and every skill is shown at level 1.
	/// </summary>
	private void setSkillTank(NR_parts_mst_init_tank init_tank)
	{
		var skill_ids = new List<string>();
		if (string.IsNullOrEmpty(init_tank.chassis_id) == false) {
            addSkillTankBase(ref skill_ids, Global.param.master.GetMstTankBaseData(init_tank.chassis_id));
		}
		if (string.IsNullOrEmpty(init_tank.turret_id) == false) {
            addSkillTankBase(ref skill_ids, Global.param.master.GetMstTankBaseData(init_tank.turret_id));
		}
		if (string.IsNullOrEmpty(init_tank.wheel_id) == false) {
            addSkillTankBase(ref skill_ids, Global.param.master.GetMstTankBaseData(init_tank.wheel_id));
		}
		if (string.IsNullOrEmpty(init_tank.chassis_weapon_id_1) == false) {
            addSkillTankParts(ref skill_ids, Global.param.master.GetMstTankPartsData(init_tank.chassis_weapon_id_1));
		}
		if (string.IsNullOrEmpty(init_tank.chassis_weapon_id_2) == false) {
            addSkillTankParts(ref skill_ids, Global.param.master.GetMstTankPartsData(init_tank.chassis_weapon_id_2));
		}
		if (string.IsNullOrEmpty(init_tank.chassis_weapon_id_3) == false) {
            addSkillTankParts(ref skill_ids, Global.param.master.GetMstTankPartsData(init_tank.chassis_weapon_id_3));
		}
		if (string.IsNullOrEmpty(init_tank.turret_weapon_id_1) == false) {
            addSkillTankParts(ref skill_ids, Global.param.master.GetMstTankPartsData(init_tank.turret_weapon_id_1));
		}
		if (string.IsNullOrEmpty(init_tank.turret_weapon_id_2) == false) {
            addSkillTankParts(ref skill_ids, Global.param.master.GetMstTankPartsData(init_tank.turret_weapon_id_2));
		}
		if (string.IsNullOrEmpty(init_tank.turret_weapon_id_3) == false) {
            addSkillTankParts(ref skill_ids, Global.param.master.GetMstTankPartsData(init_tank.turret_weapon_id_3));
		}
		addSkillTankPartsList(ref skill_ids, init_tank.cunit_id_list);
        addSkillTankPartsList(ref skill_ids, init_tank.engine_id_list);
        addSkillTankPartsList(ref skill_ids, init_tank.accessory_id_list);

		setSkillScroll(skill_ids, skill_level:1);
	}

	private void addSkillTankBase(ref List<string> skill_ids, NR_parts_mst_tank_base data)
	{
		if (string.IsNullOrEmpty(data.skill_id_1) == false) {
			skill_ids.Add(data.skill_id_1);
		}
		if (string.IsNullOrEmpty(data.skill_id_2) == false) {
			skill_ids.Add(data.skill_id_2);
		}
		if (string.IsNullOrEmpty(data.skill_id_3) == false) {
			skill_ids.Add(data.skill_id_3);
		}
	}

	private void addSkillTankParts(ref List<string> skill_ids, NR_parts_mst_tank_parts data)
	{
		if (string.IsNullOrEmpty(data.skill_id_1) == false) {
			skill_ids.Add(data.skill_id_1);
		}
		if (string.IsNullOrEmpty(data.skill_id_2) == false) {
			skill_ids.Add(data.skill_id_2);
		}
		if (string.IsNullOrEmpty(data.skill_id_3) == false) {
			skill_ids.Add(data.skill_id_3);
		}
	}

    /// <summary>
    /// Splits a comma-separated id list and adds each part's skills; "a,b" looks up part a, then
    /// part b. Ids are not trimmed, and a null or empty list adds nothing.
    /// </summary>
    private void addSkillTankPartsList(ref List<string> skill_ids, string id_list)
    {
        if (string.IsNullOrEmpty(id_list))
        {
            return;
        }
        string[] parts_list = id_list.Split(',');
        foreach (string parts_id in parts_list)
        {
            NR_parts_mst_tank_parts mst_parts = Global.param.master.GetMstTankPartsData(parts_id);
            addSkillTankParts(ref skill_ids, mst_parts);
        }
    }

	/// <summary>
	/// Creates rows only for ids that are neither empty nor "0", then repositions the grid and
	/// resets the scroll view once all rows exist.
	/// </summary>
	private void setSkillScroll(List<string> skill_ids, int skill_level)
	{
		foreach (string skill_id in skill_ids) {
			if (string.IsNullOrEmpty(skill_id) == false && skill_id != "0") {
				addSkill(skill_id, skill_level);
			}
		}
		m_grid_skill.Reposition();
		m_scr_skill.ResetPosition();
		// The none message depends on the size of the collected list, not on how many rows were
		// created.
		m_tx_skill_none.text = (skill_ids.Count <= 0) ? "スキルはありません。" : string.Empty;
	}

	/// <summary>
	/// Adds one prefab row under the skill grid. This class never clears the grid, so another
	/// SetItem on the same modal adds to the existing rows.
	/// </summary>
	private void addSkill(string skill_id, int skill_level)
	{
		GameObject gobj                  = NGUITools.AddChild(m_grid_skill.gameObject, m_skill_prefab.gameObject);
		MLUIPartsItemSkill item_skill    = gobj.GetComponent<MLUIPartsItemSkill>();
		BattleSkillParam param            = new BattleSkillParam();
		param.Init(skill_id, skill_level);
		item_skill.SetParam(param);
		item_skill.SetAction(onScrollSkillItem);
	}

	/// <summary>
	/// Replaces the shown detail text with the tapped skill's description; m_item_detail keeps the
	/// tank's own description.
	/// </summary>
	private void onScrollSkillItem(string description)
	{
		// 詳細
		setItemDetail(description);
	}

	private void setSlotTank(NR_parts_mst_init_tank init_tank)
	{
		MLUIPartsItemSlotInfo chassisParts = null;
		MLUIPartsItemSlotInfo turretParts = null;

		if (string.IsNullOrEmpty(init_tank.chassis_id) == false) {
            chassisParts = addSlot(Global.param.master.GetMstTankBaseData(init_tank.chassis_id), init_tank);
		}
		if (string.IsNullOrEmpty(init_tank.turret_id) == false) {
            turretParts = addSlot(Global.param.master.GetMstTankBaseData(init_tank.turret_id), init_tank);
		}
		m_grid_slot.Reposition();
		m_scr_slot.ResetPosition();

		if (chassisParts == null || turretParts == null) {
			return;
		}

		// Example: a chassis with total_slot_num 1 gives slotNone 2, so the chassis row gets a
		// collider and the cell height becomes its measured height plus 15. A chassis with 3 or
		// more slots leaves the cell height unchanged.
		int slotNone = 3 - chassisParts.total_slot_num;

		if (slotNone > 0) {
			NGUITools.AddWidgetCollider(chassisParts.gameObject);
			Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(chassisParts.transform);
			m_grid_slot.cellHeight = bounds.size.y + SLOT_SPACE_Y;
		}
	}

	/// <summary>
	/// Fills the row from the base part and the init tank, then links it to the UIModal on this
	/// object.
	/// </summary>
	private MLUIPartsItemSlotInfo addSlot(NR_parts_mst_tank_base data, NR_parts_mst_init_tank init_tank)
	{
		GameObject              gobj = NGUITools.AddChild(m_grid_slot.gameObject, m_slot_prefab.gameObject);
		MLUIPartsItemSlotInfo item   = gobj.GetComponent<MLUIPartsItemSlotInfo>();
		item.SetItem(data, init_tank);
		item.parent_modal = this.GetComponent<UIModal>();
		return item;
	}
}
