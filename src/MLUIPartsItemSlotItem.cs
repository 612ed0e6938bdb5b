/*
 * One slot row that shows a tank part from user data or from master data, the equip kinds the slot
 * allows, or an empty state. Each SetItem stores its part in one field and clears the other.
 * MLUIPartsItemSlotInfo.onClickItem reads those fields to decide which detail to show.
 */
using UniLinq;
using UnityEngine;
using System;

public class MLUIPartsItemSlotItem : MLMonoBehaviour
{
	/// <summary>
	/// Index 0 is lit for MAIN, 1 for SUB and 2 for SE, as set in setSlotKind.
	/// </summary>
	public UISprite[] m_sp_type = new UISprite[3];
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_item_name;
	public UILabel m_tx_enhance;
	public UIButton m_bt_detail;
	
	[HideInInspector]
	public NR_parts_user_tank_parts m_user_tank_parts;
	[HideInInspector]
	public NR_parts_mst_tank_parts m_mst_tank_parts;

	//user data or master data
	//装備中
	public void SetItem(NR_parts_user_tank_parts tank_parts, int[] kinds)
	{
		// After either SetItem, only one of the two part fields can be non-null, so a tap never
		// picks up a part left from an earlier call.
		m_user_tank_parts = tank_parts;
		m_mst_tank_parts = null;
		setSlotKind(kinds);

		if (tank_parts == null)
		{
			setEmpty();
		}
		else
		{
			m_sp_icon.spriteName = tank_parts.icon;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(tank_parts.rarity);
			m_tx_item_name.text = tank_parts.name;
			m_tx_enhance.text = AppUtility.GetEnhanceNumText(tank_parts.enhance_num);
			m_sp_rarity.enabled = true;
			m_bt_detail.gameObject.SetActive(true);

		}
	}
	//初期
	public void SetItem(NR_parts_mst_tank_parts tank_parts, int[] kinds)
	{
		m_user_tank_parts = null;
		m_mst_tank_parts = tank_parts;
		setSlotKind(kinds);

		if (tank_parts == null)
		{
			setEmpty();
		}
		else
		{
			m_sp_icon.spriteName = tank_parts.icon;
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(tank_parts.rarity);
			m_tx_item_name.text = tank_parts.name;
			// Master parts always show enhancement 0.
			m_tx_enhance.text = AppUtility.GetEnhanceNumText(0);
			m_sp_rarity.enabled = true;
			m_bt_detail.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// A null part shows a blank icon and a placeholder name, and hides the rarity and the detail
	/// button so the row cannot be tapped.
	/// </summary>
	private void setEmpty()
	{
		m_sp_icon.spriteName = "iconBlank";
		m_sp_rarity.enabled = false;
		m_tx_item_name.text = "装備していません";
		m_tx_enhance.text = "";
		m_bt_detail.gameObject.SetActive(false);
	}
	

	private void setSlotKind(int[] equip_kinds)
	{
		// Null kinds leave the three type icons as they were.
		if (equip_kinds != null)
		{
			m_sp_type[0].enabled = equip_kinds.Contains((int)ModalItemDetailBase.KIND_EQUIP_TP.MAIN);
			m_sp_type[1].enabled = equip_kinds.Contains((int)ModalItemDetailBase.KIND_EQUIP_TP.SUB);
			m_sp_type[2].enabled = equip_kinds.Contains((int)ModalItemDetailBase.KIND_EQUIP_TP.SE);
		}
	}
}
