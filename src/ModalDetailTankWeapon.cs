/*
 * Fills the item-detail modal for tank weapons and other tank parts, from user-owned or master
 * records. Weapons show kind, target range, ammo and bonus attributes through the weapon attribute
 * list, with no resistance list. Other parts show kind and target, but with zeroed stats, no ammo
 * text and no skills. User overloads add the equipped tank, protect flag and skill level; master
 * overloads use none, 0 and 1.
 */
using UnityEngine;

public class ModalDetailTankWeapon : ModalItemDetailBase
{
	[Space(10.0f)]
	public UILabel m_tx_kind;
	public UILabel m_tx_target;
	public UILabel m_tx_bullet;

	
    public ModalDetailTankWeapon()
    {
    }

    [HideInInspector]
	public void SetItem(NR_parts_user_tank_parts new_user_item)
	{
        // Re-reads the stored record for this part id and falls back to the passed object when
        // none is found. The description still comes from the passed object.
        NR_parts_user_tank_parts user_item = Global.param.user.GetUserTankPartsData(new_user_item.user_tank_parts_id, false);
		if (user_item == null) user_item = new_user_item;

		// 詳細
		m_item_detail=new_user_item.description;
		// 破棄不可
		m_is_disposable=user_item.is_disposable;
		// アイテム情報
		string weapon_icon=MLIcon.GetTankPartsIcon(user_item.kind,false);
		setItemInfo(user_item.GetNameForDisplay(), weapon_icon, user_item.rarity, user_item.is_protect, user_item.enhance_num);
		setMT(user_item.item_id);
		m_tx_kind.text = MLTextUtility.GetTankPartsTypeText(user_item.type,user_item.kind);
		m_tx_target.text = MLTextUtility.GetTargetRangeText(user_item.attack_target_type);
		// bullet_num_max -1 marks unlimited ammo; otherwise it shows current over max, so 3 of 8
		// displays as 3/8.
		if (user_item.bullet_num_max == -1)
		{
			m_tx_bullet.text = "∞";
		}
		else
		{
			m_tx_bullet.text = string.Format("{0}/{1}",user_item.bullet_num,user_item.bullet_num_max);
		}
		// 装備戦車
		setEquipTank(AppUtility.GetEquipTank(user_item));
		// ステータスレベル
		int[] tank_status=new int[6]{user_item.sp,user_item.offense,user_item.defense,user_item.hit,user_item.speed,user_item.avoidance};
		m_parts_status.SetStatusList(tank_status);
		int[] equip_status=new int[8]{
			user_item.bonus_attr_normal, user_item.bonus_attr_fire, user_item.bonus_attr_cold,  user_item.bonus_attr_electric,
			user_item.bonus_attr_sonic,  user_item.bonus_attr_lazer,user_item.bonus_attr_water, user_item.bonus_attr_air
		};
		// Weapons use bonus attributes and the weapon attribute list, and no resistance array is
		// sent.
		m_parts_status.SetAttrWeaponList(equip_status);
		// スキル
		setSkill(user_item.skill_id_1, user_item.skill_id_2, user_item.skill_id_3,user_item.skill_level);
		// 着脱ボタン
		enableFittingButton(user_item.master_data.model);
	}


    /// <summary>
    /// For other parts, the name comes from user_item.name and the target range is read through its
    /// master_data.
    /// </summary>
    [HideInInspector]
    public void SetItem(NR_parts_user_tank_other user_item)
    {
        // 詳細
        m_item_detail = user_item.master_data.description;
        // 破棄不可
        m_is_disposable = user_item.is_disposable;
        // アイテム情報
        string other_icon = MLIcon.GetTankOtherIcon();
        setItemInfo(user_item.name, other_icon, user_item.rarity, user_item.is_protect);
        setMT(user_item.item_id);
		m_tx_kind.text = MLTextUtility.GetTankPartsTypeText(user_item.type, user_item.kind);
        m_tx_target.text = MLTextUtility.GetTargetRangeText(user_item.master_data.attack_target_type);
        // Clears any ammo text left from a weapon shown earlier in this modal.
        m_tx_bullet.text = string.Empty;
        // 装備戦車
        setEquipTank(AppUtility.GetEquipTank(user_item));
        // ステータスレベル
        int[] tank_status = new int[6] { 0, 0, 0, 0, 0, 0 };
        m_parts_status.SetStatusList(tank_status);
        int[] equip_status = new int[8] { 0, 0, 0, 0, 0, 0, 0, 0};
        m_parts_status.SetAttrWeaponList(equip_status);
        // スキル
        setSkill(string.Empty, string.Empty, string.Empty, 1);
        // 着脱ボタン
        enableFittingButton(user_item.master_data.model);
    }


    [HideInInspector]
	public void SetItem(NR_parts_mst_tank_parts mst_item)
	{
		// 詳細
		m_item_detail=mst_item.description;
		// 破棄不可
		m_is_disposable=mst_item.is_disposable;
		// アイテム情報
		string weapon_icon=MLIcon.GetTankPartsIcon(mst_item.kind,false);
		setItemInfo(mst_item.name, weapon_icon, mst_item.rarity, 0);
		setMT(mst_item.item_id);
		m_tx_kind.text=MLTextUtility.GetTankPartsTypeText(mst_item.type,mst_item.kind);
		m_tx_target.text = MLTextUtility.GetTargetRangeText(mst_item.attack_target_type);
		if (mst_item.bullet_num_max == -1)
		{
			m_tx_bullet.text = "∞";
		}
		else
		{
			// With no owned instance the ammo shows as full, so a max of 6 displays 6/6; -1 still
			// shows ∞.
			m_tx_bullet.text = string.Format("{0}/{1}",mst_item.bullet_num_max,mst_item.bullet_num_max);
		}
		setEquipTank(null);
		// ステータスレベル
		int[] tank_status=new int[6]{mst_item.sp,mst_item.offense,mst_item.defense,mst_item.hit,mst_item.speed,mst_item.avoidance};
		m_parts_status.SetStatusList(tank_status);
		int[] equip_status=new int[8]{
			mst_item.bonus_attr_normal, mst_item.bonus_attr_fire, mst_item.bonus_attr_cold,  mst_item.bonus_attr_electric,
			mst_item.bonus_attr_sonic,  mst_item.bonus_attr_lazer,mst_item.bonus_attr_water, mst_item.bonus_attr_air
		};
		m_parts_status.SetAttrWeaponList(equip_status);
		// スキル
		setSkill(mst_item.skill_id_1, mst_item.skill_id_2, mst_item.skill_id_3, 1);
		// 着脱ボタン
		enableFittingButton(mst_item.model);
	}

    /// <summary>
    /// Master version of the other-part display; the target range is read straight from the master
    /// record.
    /// </summary>
    [HideInInspector]
    public void SetItem(NR_parts_mst_tank_other mst_item)
    {
        // 詳細
        m_item_detail = mst_item.description;
        // 破棄不可
        m_is_disposable = mst_item.is_disposable;
        // アイテム情報
        string other_icon = MLIcon.GetTankOtherIcon();
        setItemInfo(mst_item.name, other_icon, mst_item.rarity, 0);
        setMT(mst_item.item_id);
		m_tx_kind.text = MLTextUtility.GetTankPartsTypeText(mst_item.type, mst_item.kind);
        m_tx_target.text = MLTextUtility.GetTargetRangeText(mst_item.attack_target_type);
        m_tx_bullet.text = string.Empty;
        setEquipTank(null);
        // ステータスレベル
        int[] tank_status = new int[6] { 0, 0, 0, 0, 0, 0 };
        m_parts_status.SetStatusList(tank_status);
        int[] equip_status = new int[8] { 0, 0, 0, 0, 0, 0, 0, 0 };
        m_parts_status.SetAttrWeaponList(equip_status);
        // スキル
        setSkill(string.Empty, string.Empty, string.Empty, 1);
        // 着脱ボタン
        enableFittingButton(mst_item.model);
    }
}
