/*
 * Writes the names of a human character's three weapons and nine armor pieces into twelve labels.
 * Every slot starts with the localized EQUIPMENT_EMPTY text and is overwritten when an owned
 * item's id matches the character's equipped id. Weapon names come from a pass over
 * UserCaracterWeapon, and armor names from a pass over UserCaracterArmor using GetNameForDisplay.
 * _setName then writes all twelve at once, skipping unassigned labels.
 */
using UnityEngine;
using UniLinq;

public class MLUIHumanEquipName : MLUISetParamBase
{
	public UILabel m_TxWeapon1;
	public UILabel m_TxWeapon2;
	public UILabel m_TxWeapon3;
	public UILabel m_TxHead;
	public UILabel m_TxTop;
	public UILabel m_TxHand;
	public UILabel m_TxBottom;
	public UILabel m_TxFoot;
	public UILabel m_TxExHead;
	public UILabel m_TxExTop;
	public UILabel m_TxExBottom;
	public UILabel m_TxExEtc;

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// A null summary returns immediately and leaves whatever text the labels already hold; there
	/// are no dummy values here.
	/// </summary>
	public void Setting(SummaryStatusParam i_SummaryStatusParam = null)
	{
		if (i_SummaryStatusParam == null) {
			return;
		}

		string emptyText = TextGet.GetText( StringTableKeys.KEY.EQUIPMENT_EMPTY );
		string weapon1 = emptyText;
		string weapon2 = emptyText;
		string weapon3 = emptyText;

		// Each weapon entry is tested against all three weapon slot ids, so the same weapon can
		// appear in more than one slot. With duplicate ids, the last entry visited wins.
		i_SummaryStatusParam.UserCaracterWeapon.Do( weapon =>  
		{
			if(i_SummaryStatusParam.UserCharacter.user_weapon_id_1 == weapon.user_character_weapon_id)
			{
				weapon1 = weapon.name;
			}
			if(i_SummaryStatusParam.UserCharacter.user_weapon_id_2 == weapon.user_character_weapon_id)
			{
				weapon2 = weapon.name;
			}
			if(i_SummaryStatusParam.UserCharacter.user_weapon_id_3 == weapon.user_character_weapon_id)
			{
				weapon3 = weapon.name;
			}
		});


		string head = emptyText;
		string upperBody = emptyText;
		string hand = emptyText;
		string lowerBody = emptyText;
		string foot = emptyText;
		string faceAccessory = emptyText;
		string upAccessory = emptyText;
		string lowAccessory = emptyText;
		string otherAccessory = emptyText;
		

		NR_parts_user_character chara = i_SummaryStatusParam.UserCharacter;
		// Uses the same matching as the weapon pass: a slot that is not equipped, or whose id
		// matches no armor entry, keeps the empty text.
		i_SummaryStatusParam.UserCaracterArmor.Do( armor =>  
		{
			if(chara.user_head_id == armor.user_character_armor_id)
			{
				head = armor.GetNameForDisplay();
			}
			if(chara.user_upper_body_id == armor.user_character_armor_id)
			{
				upperBody = armor.GetNameForDisplay();
			}
			if(chara.user_hand_id == armor.user_character_armor_id)
			{
				hand = armor.GetNameForDisplay();
			}
			if(chara.user_lower_body_id == armor.user_character_armor_id)
			{
				lowerBody = armor.GetNameForDisplay();
			}
			if(chara.user_foot_id == armor.user_character_armor_id)
			{
				foot = armor.GetNameForDisplay();
			}
			if(chara.user_face_accessory_id == armor.user_character_armor_id)
			{
				faceAccessory = armor.GetNameForDisplay();
			}
			if(chara.user_upper_accessory_id == armor.user_character_armor_id)
			{
				upAccessory = armor.GetNameForDisplay();
			}
			if(chara.user_lower_accessory_id == armor.user_character_armor_id)
			{
				lowAccessory = armor.GetNameForDisplay();
			}
			if(chara.user_other_id == armor.user_character_armor_id)
			{
				otherAccessory = armor.GetNameForDisplay();
			}
		});


		_setName(weapon1, weapon2, weapon3, head, upperBody, hand,  lowerBody, foot, faceAccessory, upAccessory, lowAccessory, otherAccessory);
	}

	/// <summary>
	/// Parameters follow the label fields in declaration order. Because all are plain strings,
	/// swapped arguments would silently put names under the wrong slot.
	/// </summary>
	void _setName(string i_Weapon1,
	              string i_Weapon2,
	              string i_Weapon3,
	              string i_Head,
	              string i_UpperBody,
	              string i_Hand,
	              string i_LowerBody,
	              string i_Foot,
	              string i_FaceAccessory,
	              string i_UpAccessory,
	              string i_LowAccessory,
	              string i_OtherAccessory)
	{
		_setParam( m_TxWeapon1, i_Weapon1 );
		_setParam( m_TxWeapon2, i_Weapon2 );
		_setParam( m_TxWeapon3, i_Weapon3 );
		_setParam( m_TxHead, i_Head );
		_setParam( m_TxTop,i_UpperBody );
		_setParam( m_TxHand, i_Hand );
		_setParam( m_TxBottom, i_LowerBody );
		_setParam( m_TxFoot, i_Foot );
		_setParam( m_TxExHead, i_FaceAccessory );
		_setParam( m_TxExTop, i_UpAccessory );
		_setParam( m_TxExBottom, i_LowAccessory );
		_setParam( m_TxExEtc, i_OtherAccessory );
	}
}
