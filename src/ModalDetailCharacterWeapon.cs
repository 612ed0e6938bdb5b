/*
 * Fills the character weapon detail modal from an owned weapon or a master record. Both overloads
 * set description and disposable flag, the shared header, kind, attack range and gender labels,
 * the weapon shape, the equipped character, six stats and eight bonus attributes, skills, and
 * finally the fitting button from the weapon's model. Weapons pass no ailment list.
 */
using UnityEngine;

/// <summary>
/// キャラの武器詳細画面
/// </summary>
public class ModalDetailCharacterWeapon : ModalItemDetailBase
{
	#region NGUI - インスペクタ割り当て
	//------------------------------------------------------------
	/// <summary>
	/// 武器タイプテキスト
	/// </summary>
	[Space(10)]
	public UILabel m_tx_kind;
	/// <summary>
	/// 攻撃対象テキスト
	/// </summary>
	public UILabel m_tx_target;
	/// <summary>
	/// 性別テキスト
	/// </summary>
	public UILabel m_tx_sex;

	/// <summary>
	/// 装備の形
	/// </summary>
	public MLUIPartsItemClass m_parts_class;
	#endregion

	/// <summary>
	/// ユーザ:キャラの武器詳細
	/// </summary>
	[HideInInspector]
	public void SetItem(NR_parts_user_character_weapon user_item)
	{
		m_item_detail = user_item.description;
		m_is_disposable = user_item.is_disposable;

		string icon_name = MLIcon.GetCharaWeaponIcon(user_item.type, user_item.kind);

		// Owned weapons show their display name, protect flag and enhancement count; the master
		// overload uses the raw name with 0 for both.
		setItemInfo(user_item.GetNameForDisplay(), icon_name, user_item.rarity, user_item.is_protect, user_item.enhance_num);
		setMT(user_item.master_data.item_id);
		m_tx_kind.text = MLTextUtility.GetCharaWeaponKindText(user_item.kind);
		m_tx_target.text = MLTextUtility.GetTargetRangeText(user_item.attack_target_type);
		m_tx_sex.text = MLTextUtility.GetGenderText(user_item.condition_gender);
		m_parts_class.SetCharacterWeapon(user_item.master_data);
		// The equipped character comes from the owned item; master records pass null.
		setEquipChara(AppUtility.GetEquipChara(user_item));

		// ステータス
		int[] num = {
			user_item.hp,
			user_item.offense,
			user_item.defense,
			user_item.hit,
			user_item.speed,
			user_item.avoidance
		};
		m_parts_status.SetStatusList(num);

		// Bonus attributes go to the weapon attribute list in the fixed positional order normal,
		// fire, cold, electric, sonic, lazer, water, air.
		int[] attr = {
			user_item.bonus_attr_normal,
			user_item.bonus_attr_fire,
			user_item.bonus_attr_cold,
			user_item.bonus_attr_electric,
			user_item.bonus_attr_sonic,
			user_item.bonus_attr_lazer,
			user_item.bonus_attr_water,
			user_item.bonus_attr_air,
		};
		m_parts_status.SetAttrWeaponList(attr);

		// スキル
		setSkill(user_item.skill_id_1, user_item.skill_id_2, user_item.skill_id_3, user_item.skill_level);

		// 見た目ボタン
		enableFittingButton(user_item.master_data.model);
	}

	/// <summary>
	/// マスター：キャラの武器詳細
	/// </summary>
	[HideInInspector]
	public void SetItem(NR_parts_mst_character_weapon mst_item)
	{
		m_item_detail = mst_item.description;
		m_is_disposable = mst_item.is_disposable;

		string icon_name = MLIcon.GetCharaWeaponIcon(mst_item.type, mst_item.kind);

		// Without an owned copy there is no protect state or enhancement to show.
		setItemInfo(mst_item.name, icon_name, mst_item.rarity, 0, 0);
		setMT(mst_item.item_id);
		m_tx_kind.text = MLTextUtility.GetCharaWeaponKindText(mst_item.kind);
		m_tx_target.text = MLTextUtility.GetTargetRangeText(mst_item.attack_target_type);
		m_tx_sex.text = MLTextUtility.GetGenderText(mst_item.condition_gender);
		m_parts_class.SetCharacterWeapon(mst_item);
		setEquipChara(null);

		// ステータス
		int[] num = {
			mst_item.hp,
			mst_item.offense,
			mst_item.defense,
			mst_item.hit,
			mst_item.speed,
			mst_item.avoidance
		};
		m_parts_status.SetStatusList(num);

		int[] attr = {
			mst_item.bonus_attr_normal,
			mst_item.bonus_attr_fire,
			mst_item.bonus_attr_cold,
			mst_item.bonus_attr_electric,
			mst_item.bonus_attr_sonic,
			mst_item.bonus_attr_lazer,
			mst_item.bonus_attr_water,
			mst_item.bonus_attr_air,
		};
		m_parts_status.SetAttrWeaponList(attr);

		// スキル
		setSkill(mst_item.skill_id_1, mst_item.skill_id_2, mst_item.skill_id_3, 1);

		// 見た目ボタン
		enableFittingButton(mst_item.model);
	}
}
