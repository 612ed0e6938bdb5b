/*
 * Builds a battle item modal with two tabs, one for tools and one for special shells. Args sorts
 * both lists by price, type, kind, name and id. It keeps tools that are owned, usable in battle
 * and of master type 3, and shells that have bullets left. It then opens the first page and
 * disables the shell tab when no matching weapon is held. Switching tabs resets to page 0, and a
 * page change redraws only the slice of the active tab's list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class BattleModalTankItem : BattleModalItemBase
{
	public UIButton m_bt_shell;

	private TAB m_tab;

	public BattleModalTankItem Args(List<BattleToolParam> tool_param, List<BattleTankShellParam> shell_param, List<UIBattleWeaponParam> weapon_list, UIBattleCharacterParam[] chara_list)
	{
		foreach (BattleToolParam item in from e in tool_param
			orderby e.data.mt_price, e.data.type, e.data.kind, e.data.name, e.data.item_id
			select e)
		{
			if (item.num == 0)
			{
				continue;
			}
			if (item.master.battle_use_flag == 0)
			{
				continue;
			}
			if (item.master.type != 3)
			{
				continue;
			}
			bool flag = true;
			// SP recovery tools with target_2 of 3 are listed but disabled unless at least one
			// living tank is below full SP.
			if (item.master.target_2 == 3 && (item.master.tool_effect_id == "recover_sp" || item.master.tool_effect_id == "recover_sp_per" || item.master.tool_effect_id == "recover_sp_max" || item.master.tool_effect_id == "recover_sp_base_repair"))
			{
				flag = false;
				UIBattleCharacterParam[] array = chara_list;
				foreach (UIBattleCharacterParam uIBattleCharacterParam in array)
				{
					if (uIBattleCharacterParam.m_tank_param != null && !uIBattleCharacterParam.m_tank_param.IsDead() && !uIBattleCharacterParam.m_tank_param.IsFullSp())
					{
						flag = true;
						break;
					}
				}
			}
			// Filtered tools go to the tool list and shells to the second list through AddItem2,
			// so each tab pages through its own data.
			AddItem(item, flag);
		}
		if (shell_param != null)
		{
			foreach (BattleTankShellParam item2 in from e in shell_param
				orderby e.data.mt_price, e.data.type, e.data.kind, e.data.name, e.data.item_id
				select e)
			{
				if (item2.bullet_num != 0)
				{
					AddItem2(item2, true);
				}
			}
		}
		reloadList();
		if (TQ_MainControl.Dungeon_RoomSet_TQ3)
		{
			MLTutorialManager.SetActiveBtn(m_bt_back);
		}
		if (!haveWeapon(weapon_list, MLConstantEnum.TABLE_TYPE.TANK_PARTS, 11, BULLET_CHECK.NONE))
		{
			m_bt_shell.isEnabled = false;
		}
		return this;
	}

	public void onChangePage()
	{
		setList();
	}

	public void onClickTool()
	{
		m_tab = TAB.TOOL;
		reloadList();
	}

	public void onClickShell()
	{
		m_tab = TAB.SHELL;
		reloadList();
	}

	private void setList()
	{
		// Example: on page 2 with a page size of 5 this shows indexes 10 to 14, stopping early
		// when the list is shorter.
		int num = m_page.now * PAGE_ITEM_MAX;
		m_item_list.ClearItem();
		if (m_tab == TAB.TOOL)
		{
			for (int i = num; i < num + PAGE_ITEM_MAX; i++)
			{
				if (i >= m_data.Count)
				{
					break;
				}
				m_item_list.AddItem(m_data[i].m_value, m_data[i].m_enable);
			}
		}
		else
		{
			for (int j = num; j < num + PAGE_ITEM_MAX; j++)
			{
				if (j >= m_data2.Count)
				{
					break;
				}
				m_item_list.AddItem(m_data2[j].m_value, m_data2[j].m_enable);
			}
		}
		m_item_list.Reposition();
		if (m_tab == TAB.TOOL)
		{
			// The message is set for the active tab and is meant for when it has nothing to show.
			m_item_list.SetNoneMsg("使用できる道具を所持していません。");
		}
		else
		{
			m_item_list.SetNoneMsg("特殊砲弾を所持していません。");
		}
	}

	private void reloadList()
	{
		// The page is set before the list is drawn because setList reads the current page.
		setPage(0);
		setList();
	}

	private void setPage(int page_now)
	{
		// The item count of the active tab is passed, so the pager depends on which tab is
		// selected.
		int pages = (m_tab == TAB.TOOL) ? m_data.Count : m_data2.Count;
		updatePage(page_now, pages);
	}

	private enum TAB
	{
		TOOL,
		SHELL
	}
}
