/*
 * Shows one tank part slot with attack, hit and enhancement numbers, TC/TD/TE markers and a lock
 * mask, and keeps a reference to the slot dictionary it belongs to. SetData_WeaponPart stores the
 * data, dictionary and listener, then either falls back to SetDataEmpty on null or brightens the
 * icon and calls ViewData. SetDataEmpty and SetNoEquip blank the icon, use the blank background
 * and zero the numbers. ViewData fills the cell only when the PartData param is a user tank part,
 * choosing the icon by partType from a shared table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * パーツアイテムデータ
 */
public class EquipPartSlotItemData : ItemBase {
	/** クリックリスナー */
	public Action<ItemBase> clickListner = null;


	/** スロット番号 */
	public int slotNo = 0;
	/** 親のベース */
	public MLConstantEnum.ITEM_TYPE_TANK_BASE baseType;
	/** 管理データ */
	public PartData myData = null;
	/** 紐づくスロット */
	public Dictionary<string, PartSlotData> mySlots = null;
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
	/** TC */
	public GameObject tcIcon;
	/** TD */
	public GameObject tdIcon;
	/** TE */
	public GameObject teIcon;
	/** 鍵 */
	public GameObject lockMask;
	/** 作成時に設定する数値 */
	public int fixedCode = 1;
	/// <summary>
	/// Fetched on the first ViewData from TankDataUtil.Instance.PART_ICON and reused afterwards; it
	/// maps partType to a sprite name.
	/// </summary>
	private Dictionary<string, string> partIcon = null;

	/**
	 * 鍵をつける
	 */
	public void LockItem(bool flg) {
		// This toggles only the mask; the button state is left unchanged.
		lockMask.SetActive(flg);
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
	 * アイコン
	 */
	public void SetIconsActive(bool tcFlg, bool tdFlg, bool teFlg) {
		tcIcon.SetActive(tcFlg);
		tdIcon.SetActive(tdFlg);
		teIcon.SetActive(teFlg);
		// The item is enabled when at least one marker shows: (false, false, true) enables it,
		// while all false disables it.
		EnableItem( tcFlg || tdFlg || teFlg );
	}

	/**
	 * 空っぽで見る
	 */
	public void SetDataEmpty(Dictionary<string, PartSlotData> inSlotData = null, Action<ItemBase> inMethod = null) {
		myData = null;
		if(inSlotData != null) {
			mySlots = inSlotData;
		}

		if(inMethod != null) {
			clickListner = inMethod;
		}

		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_EMPTY);
		icon.spriteName = string.Empty;
		// Empty and unmountable slots use the blank background, not a rarity background.
		iconBack.spriteName = MLIcon.GetBlankIcon();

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

	/**
	 * 装備できないで
	 */
	public void SetNoEquip() {
		myData = null;

		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_CANNOT_MOUNT);
		icon.spriteName = string.Empty;
		iconBack.spriteName = MLIcon.GetBlankIcon();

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

	/**
	 * 主砲パーツのデータ登録
	 */
	public void SetData_WeaponPart(PartData inData, Dictionary<string, PartSlotData> inSlotData = null, Action<ItemBase> inMethod = null) {
		myData = inData;

		if(inSlotData != null) {
			mySlots = inSlotData;
		}

		if(inMethod != null) {
			clickListner = inMethod;
		}

		if(myData == null) {
			// Called with no arguments, so the slot dictionary and listener stored just above are
			// kept.
			SetDataEmpty();
			return;
		}

		// アイコン明るく
		LightUpIcon(true);

		// 画面に反映
		ViewData();
	}

	/**
	 * 画面に反映
	 */
	public void ViewData() {
		if(myData.param is NR_parts_user_tank_parts) {
			NR_parts_user_tank_parts tmpParam = (NR_parts_user_tank_parts) myData.param;

			nameLabel.text = tmpParam.GetNameForDisplay();

			if(null == partIcon) {
				partIcon = TankDataUtil.Instance.PART_ICON;
			}
			// A partType missing from the table gets no icon and the blank background, even with
			// valid data.
			if(partIcon.ContainsKey(myData.partType)) {
				icon.spriteName = partIcon[myData.partType];
				iconBack.spriteName = AppUtility.GetRarityImageName(tmpParam.rarity);
			} else {
				icon.spriteName = string.Empty;
				iconBack.spriteName = MLIcon.GetBlankIcon();
			}

			if(null != atkLabel) {
				atkLabel.text = tmpParam.offense.ToString();
			}
			if(null != guardLabel) {
				// The guard label shows the part's hit value, not a defense stat.
				guardLabel.text = tmpParam.hit.ToString();
			}
			if(null != numLabel) {
				numLabel.text = AppUtility.GetEnhanceNumText(tmpParam.enhance_num);
			}
		}
	}

	/**
	 * アイテムのクリック処理
	 */
	public void ClickItem() {
		clickListner(this);
	}
}
