/*
 * Builds the weapon list for a weapon-choosing modal. The riding flag decides whether tank parts
 * or character weapons are listed. The effect id then either drops weapons or adds them disabled,
 * and setList renders the result.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleModalWeapon : BattleModalItemBase
{
	public const string EFFECT_TANK_SHELL = "effect_tank_shell";

	private bool m_hide_bullet;

	public BattleModalWeapon()
	{
	}

	public BattleModalWeapon Args(List<UIBattleWeaponParam> list, bool is_ride, string effect_id)
	{
		// The tank-shell effect also hides the bullet counts in the rendered list.
		this.m_hide_bullet = (effect_id == "effect_tank_shell");
		foreach (UIBattleWeaponParam current in list)
		{
			bool enable = true;
			if (is_ride)
			{
				if (current.m_table_type != MLConstantEnum.TABLE_TYPE.TANK_PARTS)
				{
					continue;
				}
			}
			else if (current.m_table_type != MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON)
			{
				continue;
			}
			// For tank shells, weapons not of kind 11 are left out entirely, and the bullet count
			// is not checked.
			if (effect_id == "effect_tank_shell")
			{
				if (current.m_kind != 11)
				{
					continue;
				}
			}
			else
			{
				// Weapons with no bullets stay listed but disabled.
				if (current.m_bullet_num == 0)
				{
					enable = false;
				}
				if (effect_id == "atk_equip_weapon_sub_select_up_damage")
				{
					if (current.m_kind != 12)
					{
						enable = false;
					}
				}
				else if (effect_id == "atk_equip_weapon_main_select_up_damage")
				{
					if (current.m_kind != 11)
					{
						enable = false;
					}
				}
				else if (effect_id == "atk_equip_weapon_se_select_up_damage")
				{
					if (current.m_kind != 13)
					{
						enable = false;
					}
				}
				else if (effect_id == "atk_weapon_combat")
				{
					if (current.m_kind != 1)
					{
						enable = false;
					}
				}
				else if (effect_id == "atk_weapon_shoot")
				{
					if (current.m_kind != 2)
					{
						enable = false;
					}
				}
			}
			base.AddItem(current, enable);
		}
		this.setList();
		return this;
	}

	/// <summary>
	/// Rebuilds the visible list from m_data, which base.AddItem fills.
	/// </summary>
	private void setList()
	{
		this.m_item_list.ClearItem();
		foreach (BattleModalItemBase.Data current in this.m_data)
		{
			this.m_item_list.AddItem(current.m_value, current.m_enable, this.m_hide_bullet);
		}
		this.m_item_list.Reposition();
	}
}
