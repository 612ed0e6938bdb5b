/*
 * Shows one tank base part in a list cell and reports clicks to a caller-supplied listener.
 * SetData_BasePart stores the data and listener, then either falls back to SetDataEmpty on null or
 * brightens the icon and calls ViewData. SetNoEquip uses the same dimmed layout as the empty
 * state, but with the cannot-mount text. ViewData fills the cell only when the PartData's param is
 * a user tank base; any other param type leaves the previous text and sprites in place. The
 * background, guard and count widgets are optional and are null-checked everywhere.
 */
using UnityEngine;
using System;

/**
 * ベースパーツアイテムデータ
 */
public class EquipBasePartItemData : ItemBase {
	/** クリックリスナー */
	public Action<ItemBase> clickListner = null;


	/** 管理データ */
	public PartData myData = null;
	/** 背景アイコン */
	public UISprite iconBack;
	/** アイコン */
	public UISprite icon;
	/** 名前 */
	public UILabel nameLabel;
	/** 守備力 */
	public UILabel guardLabel;
	/** 数 */
	public UILabel numLabel;
	/** 作成時に設定する数値 */
	public int fixedCode = 1;

	/**
	 * ボタンアクティブ
	 */
	public void SetButtonActive(bool flg) {
		// button comes from ItemBase; disabling it stops this cell from being clicked.
		button.isEnabled = flg;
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
	 * 空っぽで見る
	 */
	public void SetDataEmpty(Action<ItemBase> inMethod = null) {
		myData = null;

		if(inMethod != null) {
			clickListner = inMethod;
		}

		nameLabel.text = TextGet.GetText(StringTableKeys.KEY.EQUIPMENT_EMPTY);

		if(null != iconBack) {
			iconBack.spriteName = AppUtility.GetRarityImageName(1);
		}

		if(null != guardLabel) {
			// The guard value shows 0 rather than blank when there is no part.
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

		if(null != iconBack) {
			iconBack.spriteName = AppUtility.GetRarityImageName(1);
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
	 * ベースパーツのデータ登録
	 */
	public void SetData_BasePart(PartData inData, Action<ItemBase> inMethod = null) {
		myData = inData;

		if(inMethod != null) {
			clickListner = inMethod;
		}

		if(myData == null) {
			// inMethod was already stored above, so passing it again only reassigns the same
			// listener.
			SetDataEmpty(inMethod);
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
		// Only user tank base params are drawn; the name label is not null-checked, so the prefab
		// must have one.
		if(myData.param is NR_parts_user_tank_base) {
			NR_parts_user_tank_base tmpParam = (NR_parts_user_tank_base) myData.param;

			nameLabel.text = tmpParam.GetNameForDisplay();

			if(null != iconBack) {
				iconBack.spriteName = AppUtility.GetRarityImageName(tmpParam.rarity);
			}

			if(null != guardLabel) {
				guardLabel.text = tmpParam.defense.ToString();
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
		// Unlike the slot cells, a click with no listener set is ignored here.
		if(clickListner != null) {
			clickListner(this);
		}
	}
}
