/*
 * Shows one miscellaneous equipment slot holding a tank base, tank parts or tank-other record, and
 * reports clicks. The long SetData routes null data to SetDataEmpty. Otherwise it stores the icon,
 * listener, slot number and type, brightens the icon and calls ViewData, which copies the name,
 * id, kind, rarity background and enhancement count from the record. The one-argument SetData
 * swaps only the record and leaves slot, type and listener as they were. LockItem shows the lock
 * mask and disables the button together.
 */
using UnityEngine;
using System;

/**
 * その他スロットアイテムデータ
 * シェル、弾頭、迷彩、アタッチメント、装飾
 */
public class EquipOtherSlotItemData : ItemBase {
	/** クリックリスナー */
	public Action<ItemBase> clickListner = null;


	/** 管理データ */
	[NonSerialized]
	public NR_Base myData = null;
	/** id */
	[NonSerialized]
	public long partsId = 0;
	/** スロット番号 */
	[NonSerialized]
	public int slotNo = 0;
	/** アイテム種類 */
	[NonSerialized]
	public int type = 0;
	/** カインド */
	[NonSerialized]
	public int kind = 0;


	/** 背景アイコン */
	public UISprite iconBack;
	/** アイコン */
	public UISprite icon;
	/** 名前 */
	public UILabel nameLabel;
	/** 数 */
	public UILabel numLabel;


	/** 鍵 */
	public GameObject lockMask;

	/**
	 * 鍵をつける
	 */
	public void LockItem(bool flg) {
		lockMask.SetActive(flg);
		SetButtonActive(!flg);
	}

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
	 * ボタンアクティブ
	 */
	public void SetButtonActive(bool flg) {
		button.isEnabled = flg;
	}

	/**
	 * 空っぽで見る
	 */
	public void SetDataEmpty(int inSlotNo, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT inType, string iconName = "", Action<ItemBase> inMethod = null) {
		// The icon and the rarity-1 background change only when an icon name is given; otherwise
		// the previous sprites stay.
		if(!string.IsNullOrEmpty(iconName)) {
			icon.spriteName = iconName;
			iconBack.spriteName = AppUtility.GetRarityImageName(1);
		}

		if(inMethod != null) {
			clickListner = inMethod;
		}

		myData = null;
		slotNo = inSlotNo;
		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_EMPTY);
		// The enum is stored as its int value.
		type = (int) inType;

		LightUpIcon(false);

		if(null != numLabel) {
			numLabel.text = string.Empty;
		}
	}

	/**
	 * データ登録
	 */
	public void SetData(NR_Base inData) {
		myData = inData;

		// Null data here dims the icon and shows the empty text, but keeps the sprites, slot, type
		// and count text unchanged.
		if(myData == null) {
			nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_EMPTY);
			LightUpIcon(false);
			return;
		}

		// アイコン明るく
		LightUpIcon(true);

		// 画面に反映
		ViewData();
	}

	/**
	 * データ登録
	 */
	public void SetData(NR_Base inData, int inSlotNo, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT inType, string iconName = "", Action<ItemBase> inMethod = null) {
		if(inData == null) {
			SetDataEmpty(inSlotNo, inType, iconName, inMethod);
			return;
		}

		if(!string.IsNullOrEmpty(iconName)) {
			icon.spriteName = iconName;
		}

		if(inMethod != null) {
			clickListner = inMethod;
		}

		myData = inData;
		slotNo = inSlotNo;
		type = (int) inType;

		// アイコン明るく
		LightUpIcon(true);

		// 画面に反映
		ViewData();
	}

	/**
	 * 画面に反映
	 */
	public void ViewData() {
		// Starts at 0, so a record of any other type still shows GetEnhanceNumText(0) and leaves
		// the name unchanged.
		int enhanceNum = 0;

		if(myData is NR_parts_user_tank_base) {
			NR_parts_user_tank_base baseParam = (NR_parts_user_tank_base) myData;
			nameLabel.text = baseParam.GetNameForDisplay();
			partsId = baseParam.user_tank_base_id;
			kind = baseParam.kind;
			iconBack.spriteName = AppUtility.GetRarityImageName(baseParam.rarity);
			enhanceNum = baseParam.enhance_num;
		}

		if(myData is NR_parts_user_tank_parts) {
			NR_parts_user_tank_parts partsParam = (NR_parts_user_tank_parts) myData;
			nameLabel.text = partsParam.GetNameForDisplay();
			partsId = partsParam.user_tank_parts_id;
			kind = partsParam.kind;
			iconBack.spriteName = AppUtility.GetRarityImageName(partsParam.rarity);
			enhanceNum = partsParam.enhance_num;
		}

		if(myData is NR_parts_user_tank_other) {
			NR_parts_user_tank_other otherParam = (NR_parts_user_tank_other) myData;
			// Tank-other names come from the master table, looked up by tank_other_id, not from
			// the user record.
			NR_parts_mst_tank_other otherMaster = Global.param.master.GetMstTankOtherData(otherParam.tank_other_id, true);
			nameLabel.text = otherMaster.name;
			partsId = otherParam.user_tank_other_id;
			kind = otherParam.kind;
			iconBack.spriteName = AppUtility.GetRarityImageName(otherParam.rarity);
			// Tank-other records carry no enhancement, so the count text is always built from 0.
			enhanceNum = 0;
		}

		if(null != numLabel) {
			numLabel.text = AppUtility.GetEnhanceNumText(enhanceNum);
		}
	}

	/**
	 * アイテムのクリック処理
	 */
	public void ClickItem() {
		clickListner(this);
	}
}
