/*
 * Confirmation dialog for throwing away several user items at once. Args builds one row per item
 * under the scroll view's first child, and it shows the warning if any item has rarity 3 or above.
 * CloseOk turns the whole list into one store delete request. When the reply passes the error
 * check, CloseOk replaces the cached user item lists and closes with true; an error reply closes
 * with false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class ModalThrowMultiCheck : UIModalPassingData<bool>
{
	public GameObject m_obj_warning;

	public UIScrollView m_scrollview;
	[Space(10)]
	public MLUIPartsListThrowItem m_item_prefab;

	/// <summary>
	/// Kept from Args for CloseOk, so Args must run first.
	/// </summary>
	List<UserItemParam> m_item_list;

	public ModalThrowMultiCheck Args(List<UserItemParam> item_list)
	{
		m_item_list = item_list;
		// Reset first, so that only addParam can turn the warning on.
		m_obj_warning.SetActive(false);

		for (int i = 0; i < m_item_list.Count; ++i) {
			addParam(m_item_list[i]);
		}
		// Rows are laid out only after all of them are added: the grid is repositioned and the
		// scroll view is reset to its start.
		GameObject obj_content = m_scrollview.transform.GetChild(0).gameObject;
		UIGrid grid = obj_content.GetComponent<UIGrid>();
		grid.Reposition();
		m_scrollview.ResetPosition();
		
		return this;
	}
	
	private void addParam(UserItemParam item)
	{
		GameObject obj_content = m_scrollview.transform.GetChild(0).gameObject;
		// The content object is the scroll view's first child, which must also carry the UIGrid
		// that Args repositions.
		GameObject mine = NGUITools.AddChild(obj_content, m_item_prefab.gameObject);
		MLUIPartsListThrowItem data = mine.GetComponent<MLUIPartsListThrowItem>();
		data.SetParam(item.name, item.icon, item.rarity, item.enhance_num, item.num);
		if (item.rarity >= 3) {
			m_obj_warning.SetActive(true);
		}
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
		Dictionary<long, int> shell_list = new Dictionary<long, int>();
		Dictionary<long, int> tool_list = new Dictionary<long, int>();
		// Equipment ids are joined with commas per table, for example weapons 10 and 11 give
		// "10,11"; shells and tools are totalled per user item id instead.
		m_item_list.Do((item) => {
			switch (item.table_type) {
			case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
				if (user_character_weapon_id_list != string.Empty) {
					user_character_weapon_id_list += ',';
				}
				user_character_weapon_id_list += item.user_item_id.ToString();
				break;
			case (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
				if (user_character_armor_id_list != string.Empty) {
					user_character_armor_id_list += ',';
				}
				user_character_armor_id_list += item.user_item_id.ToString();
				break;
			case (int)MLConstantEnum.TABLE_TYPE.TANK_BASE:
				if (user_tank_base_id_list != string.Empty) {
					user_tank_base_id_list += ',';
				}
				user_tank_base_id_list += item.user_item_id.ToString();
				break;
			case (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS:
				if (user_tank_parts_id_list != string.Empty) {
					user_tank_parts_id_list += ',';
				}
				user_tank_parts_id_list += item.user_item_id.ToString();
				break;
			case (int)MLConstantEnum.TABLE_TYPE.TANK_OTHER:
				if (user_tank_other_id_list != string.Empty) {
					user_tank_other_id_list += ',';
				}
				user_tank_other_id_list += item.user_item_id.ToString();
				break;
			case (int)MLConstantEnum.TABLE_TYPE.TANK_SHELL:
				// Entries for the same shell are summed, for example two entries of 3 and 2 for
				// one id become 5.
				if (shell_list.ContainsKey(item.user_item_id)) {
					shell_list[item.user_item_id] += item.num;
				} else {
					shell_list[item.user_item_id] = item.num;
				}
				break;
			case (int)MLConstantEnum.TABLE_TYPE.TOOL:
				if (tool_list.ContainsKey(item.user_item_id)) {
					tool_list[item.user_item_id] += item.num;
				} else {
					tool_list[item.user_item_id] = item.num;
				}
				break;
			}
		});
		// Each summed shell and tool becomes one field of its JSON object, keyed by the id as
		// text.
		shell_list.Do((e) => {
			user_tank_shell_id_json.AddField(e.Key.ToString(), e.Value);
		});
		tool_list.Do((e) => {
			user_tool_id_json.AddField(e.Key.ToString(), e.Value);
		});

		NReq_store_delete_item req = new NReq_store_delete_item();
		// The callback ends the interaction block started after this call and closes the modal
		// whatever the result.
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
				// A reply without tanks leaves the cached tank list untouched; otherwise the list
				// is cleared and refilled.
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
