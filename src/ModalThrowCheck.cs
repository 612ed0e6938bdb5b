/*
 * Confirmation dialog for throwing away one user item. Args fills the preview and must run before
 * CloseOk, which sends a store delete request for that item. The modal returns true only when the
 * server reply passes the error check; by then the cached user item lists have been replaced from
 * the reply. Cancel and error replies return false.
 */
using System;
using UnityEngine;

public class ModalThrowCheck : UIModalPassingData<bool>
{
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_item_name;
	public UILabel m_tx_item_enhance;
	public UILabel m_tx_item_num;
	public GameObject m_obj_warning;

	UserItemParam m_item;
	int m_num;

	public ModalThrowCheck Args(UserItemParam item, int num)
	{
		m_item = item;
		m_num = num;

		if (m_item.rarity > 0) {
			m_sp_rarity.enabled = true;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(m_item.rarity);
		} else {
			m_sp_rarity.enabled = false;
		}

		// The warning object appears for rarity 3 and above.
		m_obj_warning.SetActive(m_item.rarity >= 3);

		m_sp_icon.spriteName = m_item.icon;
		m_tx_item_name.text = m_item.name;
		m_tx_item_enhance.text = AppUtility.GetEnhanceNumText(m_item.enhance_num);
		m_tx_item_num.text = m_num + "個";
		// The count label appears only when two or more are being thrown away.
		m_tx_item_num.enabled = m_num >= 2;

		return this;
	}

	public void CloseOk()
	{
		string user_character_weapon_id_list = string.Empty;
		string user_character_armor_id_list = string.Empty;
		string user_tank_base_id_list = string.Empty;
		string user_tank_parts_id_list = string.Empty;
		string user_tank_other_id_list = string.Empty;
		JSONObject user_tank_shell_id_json = new JSONObject(JSONObject.Type.OBJECT);
		JSONObject user_tool_id_json = new JSONObject(JSONObject.Type.OBJECT);
		// Only the field matching the item's table type is filled. Equipment tables send the
		// single user item id and ignore m_num; shells and tools send a JSON object mapping the id
		// to m_num, for example {"5":3}. A table type not listed here leaves every field empty.
		switch (m_item.table_type) {
		case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
			user_character_weapon_id_list = m_item.user_item_id.ToString();
			break;
		case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
			user_character_armor_id_list = m_item.user_item_id.ToString();
			break;
		case (int)MLConstantEnum.TABLE_TYPE.TANK_BASE:
			user_tank_base_id_list = m_item.user_item_id.ToString();
			break;
		case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS:
			user_tank_parts_id_list = m_item.user_item_id.ToString();
			break;
		case (int)MLConstantEnum.TABLE_TYPE.TANK_OTHER:
			user_tank_other_id_list = m_item.user_item_id.ToString();
			break;
		case (int)MLConstantEnum.TABLE_TYPE.TANK_SHELL:
			user_tank_shell_id_json.AddField(m_item.user_item_id.ToString(), m_num);
			break;
		case (int)MLConstantEnum.TABLE_TYPE.TOOL:
			user_tool_id_json.AddField(m_item.user_item_id.ToString(), m_num);
			break;
		}
		
		NReq_store_delete_item req = new NReq_store_delete_item();
		// The reply callback ends the interaction block started below and closes the modal on both
		// success and error.
		req.start(user_character_weapon_id_list, user_character_armor_id_list, user_tank_base_id_list, user_tank_parts_id_list, user_tank_other_id_list, user_tank_shell_id_json.ToString(), user_tool_id_json.ToString(), (NReq_store_delete_item.ResponseData res) => {
			InteractionBlocker.End();

			if (ErrorCheck.ResponceErrorCheck(res.header, true) == false) {
				Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, false);
				Global.param.user.SetUserCharacterArmorList(res.user_character_armor, false);
				Global.param.user.SetUserTankPartsList(res.user_tank_parts, false);
				Global.param.user.SetUserTankBaseList(res.user_tank_base, false);
				Global.param.user.SetUserTankOtherList(res.user_tank_other, false);
				Global.param.user.SetUserTankShellList(res.user_tank_shell, true);
				Global.param.user.SetUserToolList(res.user_tool, true);
				// A reply without tanks leaves the cached tank list as it was; otherwise the list
				// is cleared and refilled from the reply.
				if (res.user_tank != null) {
					Global.param.user.user_tank_list.Clear();
					Global.param.user.SetUserTankList(res.user_tank, false);
				}
				Global.param.user.SetUserTeamList(res.user_team, false);

				returnValue = true;

			} else {
				returnValue = false;
			}

			modal.Close();
			
		});
		InteractionBlocker.Start();
	}
	
	public void CloseCancel()
	{
		returnValue = false;
		modal.Close();
	}
}
