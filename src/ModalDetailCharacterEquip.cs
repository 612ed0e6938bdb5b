/*
 * Fills the armor detail modal from either an owned item or a master record. Both overloads follow
 * the same sequence: description and disposable flag, then the shared header through setItemInfo
 * and setMT, then part and gender labels, shape, equipped character, three positional value arrays
 * and skills, ending with the fitting button enabled from the armor's model_ab. The owned version
 * reads its master record through user_item.master_data for the id, shape and model.
 */
using UnityEngine;

/// <summary>
/// キャラのアイテム画面
/// </summary>
public class ModalDetailCharacterEquip : ModalItemDetailBase
{
	#region NGUI - インスペクタ割り当て
	//------------------------------------------------------------
	/// <summary>
	/// 装備箇所テキスト
	/// </summary>
	[Space(10)]
	public UILabel m_tx_parts;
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
	/// キャラ装備の表示
	/// </summary>
	/// <param name="user_item"></param>
	[HideInInspector]
	public void SetItem(NR_parts_user_character_armor user_item)
	{
		m_item_detail = user_item.description;
		m_is_disposable = user_item.is_disposable;

		string icon_name = MLIcon.GetCharaArmorIcon(user_item.type);

		// Owned items pass their own display name, protect flag and enhancement count, so this
		// header can differ from the master overload, which passes 0 for both.
		setItemInfo( user_item.GetNameForDisplay(), icon_name, user_item.rarity, user_item.is_protect, user_item.enhance_num);
		setMT(user_item.master_data.item_id);
		m_tx_parts.text = MLTextUtility.GetCharaArmorTypeText(user_item.type);
		m_tx_sex.text = MLTextUtility.GetGenderText(user_item.condition_gender);
		m_parts_class.SetCharacterArmor(user_item.master_data);
		// The equipped character is looked up from the owned item; the master overload passes null
		// because a bare master record is not held by anyone.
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
		// The arrays carry no names, so element order is the only link between each value and its
		// slot: six stats here, eight attributes and eight ailments below.
		m_parts_status.SetStatusList(num);

		// 耐性
		int[] attr = {
			user_item.attr_normal,
			user_item.attr_fire,
			user_item.attr_cold,
			user_item.attr_electric,
			user_item.attr_sonic,
			user_item.attr_lazer,
			user_item.attr_water,
			user_item.attr_air
		};
		m_parts_status.SetAttrEquipList(attr);

		// 状態異常
		int[] abnr = {
			user_item.abnr_poison,
			user_item.abnr_acid,
			user_item.abnr_paralysis,
			user_item.abnr_sleep,
			user_item.abnr_chaos,
			user_item.abnr_freeze,
			user_item.abnr_flame,
			user_item.abnr_gas
		};
		m_parts_status.SetAbnrCharaList(abnr);

		// スキル
		setSkill(user_item.skill_id_1, user_item.skill_id_2, user_item.skill_id_3, user_item.skill_level);

		// 見た目ボタン
		enableFittingButton(user_item.master_data.model_ab);
	}

	/// <summary>
	/// マスタ：キャラ装備の表示
	/// </summary>
	[HideInInspector]
	public void SetItem(NR_parts_mst_character_armor mst_item)
	{
		m_item_detail = mst_item.description;
		m_is_disposable = mst_item.is_disposable;

		string icon_name = MLIcon.GetCharaArmorIcon(mst_item.type);

		// A master record has no protect state or enhancement of its own, so both are 0.
		setItemInfo(mst_item.name, icon_name, mst_item.rarity, 0, 0);
		setMT(mst_item.item_id);
		m_tx_parts.text = MLTextUtility.GetCharaArmorTypeText(mst_item.type);
		m_tx_sex.text = MLTextUtility.GetGenderText(mst_item.condition_gender);
		m_parts_class.SetCharacterArmor(mst_item);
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

		// 耐性
		int[] attr = {
			mst_item.attr_normal,
			mst_item.attr_fire,
			mst_item.attr_cold,
			mst_item.attr_electric,
			mst_item.attr_sonic,
			mst_item.attr_lazer,
			mst_item.attr_water,
			mst_item.attr_air
		};
		m_parts_status.SetAttrEquipList(attr);

		// 状態異常
		int[] abnr = {
			mst_item.abnr_poison,
			mst_item.abnr_acid,
			mst_item.abnr_paralysis,
			mst_item.abnr_sleep,
			mst_item.abnr_chaos,
			mst_item.abnr_freeze,
			mst_item.abnr_flame,
			mst_item.abnr_gas
		};
		m_parts_status.SetAbnrCharaList(abnr);

		// スキル
		setSkill(mst_item.skill_id_1, mst_item.skill_id_2, mst_item.skill_id_3, 1);

		// 見た目ボタン
		enableFittingButton(mst_item.model_ab);
	}
}
