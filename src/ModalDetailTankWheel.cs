/*
 * Fills the item-detail modal for a wheel part from a user-owned part or a master record. It sets
 * a fixed part label, the equipped tank, the status, attribute and resistance arrays, skills and
 * the fitting button. Unlike the chassis and turret modals, it builds no slot rows.
 */
using UnityEngine;

public class ModalDetailTankWheel : ModalItemDetailBase
{
	[Space(10.0f)]
	public UILabel m_tx_parts;

	
    public ModalDetailTankWheel()
    {
    }

    /// <summary>
    /// The equipped tank, protect flag, enhancement count and skill level come from the owned part,
    /// and the stats are read from the part itself rather than its master record.
    /// </summary>
    public void SetItem(NR_parts_user_tank_base user_item)
	{
		// 詳細
		m_item_detail=user_item.master_data.description;
		// 破棄不可
		m_is_disposable=user_item.is_disposable;
		// アイテム情報
		string wheel_icon=MLIcon.GetTankBaseIcon(user_item.type);
		setItemInfo(user_item.name, wheel_icon, user_item.rarity, user_item.is_protect, user_item.enhance_num);
		setMT(user_item.item_id);
		m_tx_parts.text="足回り";
		// 装備戦車
		setEquipTank(AppUtility.GetEquipTank(user_item));
		// ステータスレベル
		int[] tank_status=new int[6]{user_item.sp,user_item.offense,user_item.defense,user_item.hit,user_item.speed,user_item.avoidance};
		// The order is fixed as sp, offense, defense, hit, speed, avoidance, matching the other
		// tank-part modals.
		m_parts_status.SetStatusList(tank_status);
		int[] equip_status=new int[8]{
			user_item.attr_normal, user_item.attr_fire, user_item.attr_cold,  user_item.attr_electric,
			user_item.attr_sonic,  user_item.attr_lazer,user_item.attr_water, user_item.attr_air
		};
		m_parts_status.SetAttrEquipList(equip_status);
		int[] abnr_parameter=new int[4]{user_item.abnr_acid,user_item.abnr_freeze,user_item.abnr_flame,user_item.abnr_gas};
		m_parts_status.SetAbnrTankList(abnr_parameter);
		// スキル
		setSkill(user_item.master_data.skill_id_1, user_item.master_data.skill_id_2, user_item.master_data.skill_id_3, user_item.skill_level);
		// 着脱ボタン
		enableFittingButton(user_item.master_data.model);
	}

	/// <summary>
	/// With only a master record there is no tank, the protect flag is 0 and the skill level is 1.
	/// </summary>
	public void SetItem(NR_parts_mst_tank_base mst_item)
	{
		// 詳細
		m_item_detail=mst_item.description;
		// 破棄不可
		m_is_disposable=mst_item.is_disposable;
		// アイテム情報
		string wheel_icon=MLIcon.GetTankBaseIcon(mst_item.type);
		setItemInfo(mst_item.name, wheel_icon, mst_item.rarity, 0);
		setMT(mst_item.item_id);
		m_tx_parts.text="足回り";
		setEquipTank(null);
		// ステータスレベル
		int[] tank_status=new int[6]{mst_item.sp,mst_item.offense,mst_item.defense,mst_item.hit,mst_item.speed,mst_item.avoidance};
		m_parts_status.SetStatusList(tank_status);
		int[] equip_status=new int[8]{
			mst_item.attr_normal, mst_item.attr_fire, mst_item.attr_cold,  mst_item.attr_electric,
			mst_item.attr_sonic,  mst_item.attr_lazer,mst_item.attr_water, mst_item.attr_air
		};
		m_parts_status.SetAttrEquipList(equip_status);
		int[] abnr_parameter=new int[4]{mst_item.abnr_acid,mst_item.abnr_freeze,mst_item.abnr_flame,mst_item.abnr_gas};
		m_parts_status.SetAbnrTankList(abnr_parameter);
		// スキル
		setSkill(mst_item.skill_id_1, mst_item.skill_id_2, mst_item.skill_id_3, 1);
		// 着脱ボタン
		enableFittingButton(mst_item.model);
	}
}
