/*
 * Drives one armor slot cell in an equipment list. It holds a user armor record and a slot index,
 * writes the name, rarity background and enhancement text to its sprites and labels, and passes
 * clicks to a listener supplied by the caller. SetDataEmpty shows the empty-equipment text with
 * the icon dimmed. Either SetData_ArmorPart overload brightens the icon and calls ViewData, which
 * reads myData and so needs it set first.
 */
using UnityEngine;
using System;

/**
 * キャラパーツスロットアイテムデータ
 */
public class EquipArmorSlotItemData : ItemBase {
	/** クリックリスナー */
	public Action<ItemBase> clickListner = null;


	/** 管理データ */
	public NR_parts_user_character_armor myData = null;
	/** 背景アイコン */
	public UISprite iconBack;
	/** アイコン */
	public UISprite icon;
	/** 名前 */
	public UILabel nameLabel;
	/** 数 */
	public UILabel numLabel;


	/** スロット */
	public int slot = 0;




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
		slot = inSlot;

		if(inMethod != null) {
			clickListner = inMethod;
		}

		// An empty slot always uses the rarity-1 background.
		iconBack.spriteName = AppUtility.GetRarityImageName(1);

		// The object name is cleared here; ViewData sets it back to the record's name.
		this.name = string.Empty;
		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_EMPTY);

		if(null != numLabel) {
			numLabel.text = string.Empty;
		}

		LightUpIcon(false);
	}

	/// <summary>
	/// This overload swaps only the record, so the slot index and click listener stay as they were.
	/// </summary>
	public void SetData_ArmorPart(NR_parts_user_character_armor inData) {
		myData = inData;

		// アイコン明るく
		LightUpIcon(true);

		// 画面に反映
		ViewData();
	}

	public void SetData_ArmorPart(NR_parts_user_character_armor inData, int inSlot, Action<ItemBase> inMethod = null) {
		myData = inData;
		slot = inSlot;

		if(inMethod != null) {
			clickListner = inMethod;
		}

		// アイコン明るく
		LightUpIcon(true);

		// 画面に反映
		ViewData();
	}

	public void ViewData() {
		// The object name takes the raw record name, while the label shows the display form of it.
		name = myData.name;
		nameLabel.text = myData.GetNameForDisplay();

		iconBack.spriteName = AppUtility.GetRarityImageName(myData.rarity);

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
