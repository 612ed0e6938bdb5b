/*
 * Sets twelve equipment icon sprites for a human character: three weapons and nine armor slots.
 * Each slot starts as the "iconBlank" sprite and is replaced by the icon of the item whose id
 * matches the character's equipped id. Weapons are looked up one by one via GetEquipWeapon. Armor
 * is found by one pass over UserCaracterArmor that tests every slot against each entry.
 */
using UnityEngine;
using UniLinq;

public class MLUIHumanEquipIcon : MLUISetParamBase
{
	public UISprite m_SpWeapon1;
	public UISprite m_SpWeapon2;
	public UISprite m_SpWeapon3;
	public UISprite m_SpHead;
	public UISprite m_SpTop;
	public UISprite m_SpHand;
	public UISprite m_SpBottom;
	public UISprite m_SpFoot;
	public UISprite m_SpExHead;
	public UISprite m_SpExTop;
	public UISprite m_SpExBottom;
	public UISprite m_SpExEtc;

	// Use this for initialization
	void Start()
	{
	}

	/// <summary>
	/// Requires a non-null summary. Unlike the sibling panels there is no null fallback, and all
	/// twelve sprites are written at the end without null checks.
	/// </summary>
	public void Setting(SummaryStatusParam i_SummaryStatusParam)
	{
		string typeToken = "iconBlank";
		string weapon1 = typeToken;
		string weapon2 = typeToken;
		string weapon3 = typeToken;

		// The weapon lookup runs only when its sprite is assigned. A null result from
		// GetEquipWeapon keeps "iconBlank".
		if (null != m_SpWeapon1)
		{
			if (i_SummaryStatusParam.GetEquipWeapon (i_SummaryStatusParam.UserCharacter.user_weapon_id_1) != null) {
				weapon1 = i_SummaryStatusParam.GetEquipWeapon (i_SummaryStatusParam.UserCharacter.user_weapon_id_1).icon;
			}
		}
		if (null != m_SpWeapon2)
		{
			if (i_SummaryStatusParam.GetEquipWeapon (i_SummaryStatusParam.UserCharacter.user_weapon_id_2) != null) {
				weapon2 = i_SummaryStatusParam.GetEquipWeapon (i_SummaryStatusParam.UserCharacter.user_weapon_id_2).icon;
			}
		}
		if (null != m_SpWeapon3)
		{
			if (i_SummaryStatusParam.GetEquipWeapon (i_SummaryStatusParam.UserCharacter.user_weapon_id_3) != null) {
				weapon3 = i_SummaryStatusParam.GetEquipWeapon (i_SummaryStatusParam.UserCharacter.user_weapon_id_3).icon;
			}
		}

		
		string head = typeToken;
		string upperBody = typeToken;
		string hand = typeToken;
		string lowerBody = typeToken;
		string foot = typeToken;
		string faceAccessory = typeToken;
		string upAccessory = typeToken;
		string lowAccessory = typeToken;
		string otherAccessory = typeToken;
		

		NR_parts_user_character chara = i_SummaryStatusParam.UserCharacter;
		// The lambda writes the captured locals, so a slot keeps "iconBlank" unless some armor id
		// matches. If two entries share an id, the later one wins. One armor can fill several
		// slots if the character references it more than once.
		i_SummaryStatusParam.UserCaracterArmor.Do( armor =>  
		{
			if(chara.user_head_id == armor.user_character_armor_id)
			{
				head = armor.icon;
			}
			if(chara.user_upper_body_id == armor.user_character_armor_id)
			{
				upperBody = armor.icon;
			}
			if(chara.user_hand_id == armor.user_character_armor_id)
			{
				hand = armor.icon;
			}
			if(chara.user_lower_body_id == armor.user_character_armor_id)
			{
				lowerBody = armor.icon;
			}
			if(chara.user_foot_id == armor.user_character_armor_id)
			{
				foot = armor.icon;
			}
			if(chara.user_face_accessory_id == armor.user_character_armor_id)
			{
				faceAccessory = armor.icon;
			}
			if(chara.user_upper_accessory_id == armor.user_character_armor_id)
			{
				upAccessory = armor.icon;
			}
			if(chara.user_lower_accessory_id == armor.user_character_armor_id)
			{
				lowAccessory = armor.icon;
			}
			if(chara.user_other_id == armor.user_character_armor_id)
			{
				otherAccessory = armor.icon;
			}
		});

		m_SpWeapon1.spriteName = weapon1;
		m_SpWeapon2.spriteName = weapon2;
		m_SpWeapon3.spriteName = weapon3;
		m_SpHead.spriteName = head;
		m_SpTop.spriteName = upperBody;
		m_SpHand.spriteName = hand;
		m_SpBottom.spriteName = lowerBody;
		m_SpFoot.spriteName = foot;
		m_SpExHead.spriteName = faceAccessory;
		m_SpExTop.spriteName = upAccessory;
		m_SpExBottom.spriteName = lowAccessory;
		m_SpExEtc.spriteName = otherAccessory;
	}
}
