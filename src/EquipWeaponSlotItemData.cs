/*
 * Shows one character weapon slot. It holds a user weapon record and a slot index, writes the
 * name, weapon icon, rarity background, offense, hit and enhancement text, and passes clicks to a
 * listener. SetDataEmpty shows a dimmed default weapon icon with zero stats. The
 * SetData_WeaponPart overloads brighten the icon and call ViewData, which reads myData and its
 * master_data, so both must be set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * パーツスロットアイテムデータ
 */
public class EquipWeaponSlotItemData : ItemBase {
	/** クリックリスナー */
	public Action<ItemBase> clickListner = null;


	/** 管理データ */
	public NR_parts_user_character_weapon myData = null;
	/** 背景アイコン */
	public UISprite iconBack;
	/** アイコン */
	public UISprite icon;
	/** 名前 */
	public UILabel nameLabel;
	/** 守備力 */
	public UILabel guardLabel;
	/** 攻撃力 */
	public UILabel atkLabel;
	/** 数 */
	public UILabel numLabel;


	/** スロット */
	public int slot = 0;

	private Dictionary<int, string> partIcon = null;


	/**
	 * アイコン明るく
	 */
	public void LightUpIcon(bool flg) {
		if(flg) {
			icon.color = Color.white;
			iconBack.color = Color.white;
		} else {
			icon.color = Color.gray;
			iconBack.color = Color.gray;
		}
	}

	/**
	 * 空っぽで見る
	 */
	public void SetDataEmpty(int inSlot = 0, Action<ItemBase> inMethod = null) {
		myData = null;

		if(inMethod != null) {
			clickListner = inMethod;
		}

		slot = inSlot;

		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_EMPTY);
		// An empty slot uses the icon for type 1, kind 0 on a rarity-1 background.
		icon.spriteName = MLIcon.GetCharaWeaponIcon(1, 0);
		iconBack.spriteName = AppUtility.GetRarityImageName(1);

		if(null != atkLabel) {
			atkLabel.text = "0";
		}
		if(null != guardLabel) {
			guardLabel.text = "0";
		}
		if(null != numLabel) {
			numLabel.text = string.Empty;
		}

		LightUpIcon(false);
	}

	/// <summary>
	/// This overload swaps only the record and keeps the current slot and listener.
	/// </summary>
	public void SetData_WeaponPart(NR_parts_user_character_weapon inData) {
		myData = inData;

		// アイコン明るく
		LightUpIcon(true);

		// 画面に反映
		ViewData();
	}

	public void SetData_WeaponPart(NR_parts_user_character_weapon inData, int inSlot, Action<ItemBase> inMethod = null) {
		myData = inData;

		if(inMethod != null) {
			clickListner = inMethod;
		}

		slot = inSlot;

		// アイコン明るく
		LightUpIcon(true);

		// 画面に反映
		ViewData();
	}

	public void ViewData() {
		nameLabel.text = myData.GetNameForDisplay();
		// The icon comes from the master type and kind, while rarity and stats come from the user
		// record.
		icon.spriteName = MLIcon.GetCharaWeaponIcon(myData.master_data.type, myData.master_data.kind);
		iconBack.spriteName = AppUtility.GetRarityImageName(myData.rarity);

		if(null != atkLabel) {
			atkLabel.text = myData.offense.ToString();
		}
		if(null != guardLabel) {
			// The guard label shows the weapon's hit value.
			guardLabel.text = myData.hit.ToString();
		}
		if(null != numLabel) {
			numLabel.text = AppUtility.GetEnhanceNumText(myData.enhance_num);
		}
	}

	/**
	 * アイテムのクリック処理
	 */
	public void ClickItem() {
		clickListner(this);
	}
}
