/*
 * Fills one equipment-change list cell from myData. The data can be a user-owned record or a
 * master record, for tank bases, tank parts, tank others, character weapons or character armor.
 * For each family, ViewData takes the id, name and rarity background either from the user record
 * (reaching the master through master_data) or from the master record itself. It always picks the
 * icon from the master record and stores the master type in myType. The collected strings are then
 * pushed to whichever label and sprite widgets exist, and base.ViewData runs last, after myId and
 * name are set.
 */
using UnityEngine;
using System;

/**
 * 装備換装のユーザーパラメーターアイテムデータ
 * 基本、汎用用
 */
public class EquipChangeGeneralItemData : EquipChangeItemData {
	/** 現在のタイプ */
	[NonSerialized]
	public int myType;
	/** 強化数 */
	private int enhance_num;
	/** ベース/パーツ の部位 */
	[NonSerialized]
	public string mySlot = string.Empty;
	/** アイコン */
	private string iconName = string.Empty;
	/** 背景 */
	private string iconRarity = string.Empty;

	/**
	 * 画面に反映
	 */
	public override void ViewData() {
		// For owned records, myId is the numeric user id turned into text; for master records it
		// is the master id field as it stands.
		if(myData is NR_parts_user_tank_base || myData is NR_parts_mst_tank_base) {
			NR_parts_mst_tank_base master = null;
			if(myData is NR_parts_user_tank_base) {
				// ユーザー所持
				NR_parts_user_tank_base base_tmp = (NR_parts_user_tank_base) myData;
				myId = base_tmp.user_tank_base_id.ToString();
				master = base_tmp.master_data;
				enhance_num = base_tmp.enhance_num;
				iconRarity = AppUtility.GetRarityImageName(base_tmp.rarity);
				this.name = base_tmp.GetNameForDisplay();
			} else {
				// マスター
				master = (NR_parts_mst_tank_base) myData;
				myId = master.tank_base_id;
				this.name = master.name;
				iconRarity = AppUtility.GetRarityImageName(master.rarity);
			}
			// Base icons depend only on the master type.
			iconName = MLIcon.GetTankBaseIcon(master.type);

			myType = master.type;
		}
		
		if(myData is NR_parts_user_tank_parts || myData is NR_parts_mst_tank_parts) {
			NR_parts_mst_tank_parts master = null;
			if(myData is NR_parts_user_tank_parts) {
				// ユーザー所持
				NR_parts_user_tank_parts base_tmp = (NR_parts_user_tank_parts) myData;
				myId = base_tmp.user_tank_parts_id.ToString();
				master = base_tmp.master_data;
				enhance_num = base_tmp.enhance_num;
				iconRarity = AppUtility.GetRarityImageName(base_tmp.rarity);
				this.name = base_tmp.GetNameForDisplay();
			} else {
				// マスター
				master = (NR_parts_mst_tank_parts) myData;
				myId = master.tank_parts_id;
				iconRarity = AppUtility.GetRarityImageName(master.rarity);
			}
			// For parts this overwrites the display name set above, so owned and master parts both
			// show the master name.
			this.name = master.name;
			// Part icons are chosen by the master kind, with the second argument fixed to false.
			iconName = MLIcon.GetTankPartsIcon(master.kind, false);

			myType = master.type;
		}
		
		if(myData is NR_parts_user_tank_other || myData is NR_parts_mst_tank_other) {
			NR_parts_mst_tank_other master = null;
			if(myData is NR_parts_user_tank_other) {
				// ユーザー所持
				NR_parts_user_tank_other base_tmp = (NR_parts_user_tank_other) myData;
				myId = base_tmp.user_tank_other_id.ToString();
				master = base_tmp.master_data;
				iconRarity = AppUtility.GetRarityImageName(base_tmp.rarity);
				this.name = base_tmp.GetNameForDisplay();
			} else {
				// マスター
				master = (NR_parts_mst_tank_other) myData;
				myId = master.tank_other_id;
				iconRarity = AppUtility.GetRarityImageName(master.rarity);
				this.name = master.name;
			}
			// Every tank-other item uses the same icon, whatever its type.
			iconName = MLIcon.GetTankOtherIcon();

			myType = master.type;
		}
		
		if(myData is NR_parts_user_character_weapon || myData is NR_parts_mst_character_weapon) {
			NR_parts_mst_character_weapon master = null;
			if(myData is NR_parts_user_character_weapon) {
				// ユーザー所持
				NR_parts_user_character_weapon base_tmp = (NR_parts_user_character_weapon) myData;
				myId = base_tmp.user_character_weapon_id.ToString();
				master = base_tmp.master_data;
				enhance_num = base_tmp.enhance_num;
				iconRarity = AppUtility.GetRarityImageName(base_tmp.rarity);
				this.name = base_tmp.GetNameForDisplay();
			} else {
				// マスター
				master = (NR_parts_mst_character_weapon) myData;
				myId = master.character_weapon_id;
				iconRarity = AppUtility.GetRarityImageName(master.rarity);
				this.name = master.name;
			}
			// Weapon icons use both the master type and kind.
			iconName = MLIcon.GetCharaWeaponIcon(master.type, master.kind);

			myType = master.type;
		}
		
		if(myData is NR_parts_user_character_armor || myData is NR_parts_mst_character_armor) {
			NR_parts_mst_character_armor master = null;
			if(myData is NR_parts_user_character_armor) {
				// ユーザー所持
				NR_parts_user_character_armor base_tmp = (NR_parts_user_character_armor) myData;
				myId = base_tmp.user_character_armor_id.ToString();
				master = base_tmp.master_data;
				enhance_num = base_tmp.enhance_num;
				iconRarity = AppUtility.GetRarityImageName(base_tmp.rarity);
				this.name = base_tmp.GetNameForDisplay();
			} else {
				// マスター
				master = (NR_parts_mst_character_armor) myData;
				myId = master.character_armor_id;
				iconRarity = AppUtility.GetRarityImageName(master.rarity);
				this.name = master.name;
			}
			// Armor icons depend only on the master type.
			iconName = MLIcon.GetCharaArmorIcon(master.type);

			myType = master.type;
		}

		if(null != nameLabel) {
			nameLabel.text = this.name;
		}

		if(null != icon) {
			icon.spriteName = iconName;
		}

		if(null != iconBack) {
			iconBack.spriteName = iconRarity;
		}

		if(null != numLabel) {
			// Counts of 0 or below give an empty label; a count of 3, for example, shows
			// GetEnhanceNumText(3).
			if(0 < enhance_num) {
				numLabel.text = AppUtility.GetEnhanceNumText(enhance_num);
			} else {
				numLabel.text = string.Empty;
			}
		}
		
		// 親の処理
		base.ViewData();
	}
}
