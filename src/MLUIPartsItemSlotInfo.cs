/*
 * Shows a tank base's icon, rarity, name and enhancement, plus up to three weapon slots. Each
 * SetItem overload fetches the slot master for the base and calls getEnableKinds for slots 1 to 3
 * to learn which equip kinds each allows. Every slot that allows at least one kind fills the next
 * MLUIPartsItemSlotItem, so filled items are packed from index 0. Leftover items are deactivated,
 * and total_slot_num records how many were filled. onClickItem finds the slot whose detail button
 * was tapped and opens a tank-weapon detail modal for that slot's user or master part.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;
using System;

public class MLUIPartsItemSlotInfo : MLMonoBehaviour
{
	/// <summary>
	/// Bounds both the slot item array and the number of slots filled. Each SetItem handles exactly
	/// slots 1 to 3.
	/// </summary>
	public const int SLOT_MAX = 3;

	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_name;
	public UILabel m_tx_enhance;
	/// <summary>
	/// Filled in order from index 0 through setSlotTankParts. Every entry must be assigned, because
	/// unused ones are deactivated and onClickItem reads all of them.
	/// </summary>
	public MLUIPartsItemSlotItem[] m_slot_item = new MLUIPartsItemSlotItem[SLOT_MAX];


	/// <summary>
	/// The modal opened on tap is created from m_mo_tank_weapon's UIModal through parent_modal's
	/// manager.
	/// </summary>
	[Header("call modal")]
	public UIModal parent_modal;
	public ModalDetailTankWeapon m_mo_tank_weapon;

	/// <summary>
	/// Number of slot items filled by the latest SetItem, from 0 to SLOT_MAX.
	/// </summary>
	public int total_slot_num { get; private set; }


	/// <summary>
	/// Variant for a user-owned tank base: enhancement and slot layout follow the base's own
	/// enhance_num.
	/// </summary>
	public void SetItem(NR_parts_user_tank_base user_tank_base)
	{
		m_sp_icon.spriteName = user_tank_base.icon;
		m_sp_rarity.spriteName = AppUtility.GetRarityImageName(user_tank_base.rarity);
		m_tx_name.text = user_tank_base.name;
		m_tx_enhance.text = AppUtility.GetEnhanceNumText(user_tank_base.enhance_num);
		
		//以下、装備の武器セットに公平性が無い（出現比率？）ので、余ったスロットは空白にしとく事とする

		NR_parts_mst_tank_slot mst_slot = Global.param.master.GetMstTankSlotDataByEnhanceNum(user_tank_base.tank_base_id, user_tank_base.enhance_num, true);

		// idx counts the filled items and is also the next index to fill, so a slot that allows no
		// kind leaves no gap. For example, if slot 1 allows nothing but slots 2 and 3 do, those
		// two land in items 0 and 1.
		int idx = 0;
		// With a tank found, each slot's part comes from that tank's matching weapon id: chassis
		// ids for UNDERCARRIAGE, turret ids for TURRET. Any other type fills no slot.
		NR_parts_user_tank user_tank = AppUtility.GetEquipTank(user_tank_base);
		if (user_tank != null)
		{
			//戦車４種
			if (user_tank_base.type == (int)NR_parts_mst_tank_base.Type.UNDERCARRIAGE)
			{
				//get and set part 1
				int[] enable_kinds = getEnableKinds(mst_slot.main_slot_1, mst_slot.sub_slot_1, mst_slot.se_slot_1);
				if (enable_kinds.Length > 0)
				{
					// If the lookup gives null, the slot item shows its empty state instead of a
					// part.
					NR_parts_user_tank_parts part = Global.param.user.GetUserTankPartsData(user_tank.user_chassis_weapon_id_1);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 2
				enable_kinds = getEnableKinds(mst_slot.main_slot_2, mst_slot.sub_slot_2, mst_slot.se_slot_2);
				if (enable_kinds.Length > 0)
				{
					NR_parts_user_tank_parts part = Global.param.user.GetUserTankPartsData(user_tank.user_chassis_weapon_id_2);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 3
				enable_kinds = getEnableKinds(mst_slot.main_slot_3, mst_slot.sub_slot_3, mst_slot.se_slot_3);
				if (enable_kinds.Length > 0)
				{
					NR_parts_user_tank_parts part = Global.param.user.GetUserTankPartsData(user_tank.user_chassis_weapon_id_3);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
			}
			//砲塔
			else 
			if (user_tank_base.type == (int)NR_parts_mst_tank_base.Type.TURRET)
			{
				//get and set part 1
				int[] enable_kinds = getEnableKinds(mst_slot.main_slot_1, mst_slot.sub_slot_1, mst_slot.se_slot_1);
				if (enable_kinds.Length > 0)
				{
					NR_parts_user_tank_parts part = Global.param.user.GetUserTankPartsData(user_tank.user_turret_weapon_id_1);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 2
				enable_kinds = getEnableKinds(mst_slot.main_slot_2, mst_slot.sub_slot_2, mst_slot.se_slot_2);
				if (enable_kinds.Length > 0)
				{
					NR_parts_user_tank_parts part = Global.param.user.GetUserTankPartsData(user_tank.user_turret_weapon_id_2);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 3
				enable_kinds = getEnableKinds(mst_slot.main_slot_3, mst_slot.sub_slot_3, mst_slot.se_slot_3);
				if (enable_kinds.Length > 0)
				{
					NR_parts_user_tank_parts part = Global.param.user.GetUserTankPartsData(user_tank.user_turret_weapon_id_3);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
			}
		}
		else
		{
			//砲塔
			if (user_tank_base.type == (int)NR_parts_mst_tank_base.Type.TURRET)
			{
				//get and set part 1
				int[] enable_kinds = getEnableKinds(mst_slot.main_slot_1, mst_slot.sub_slot_1, mst_slot.se_slot_1);
				if (enable_kinds.Length > 0)
				{
					// Without a tank, only TURRET bases fill slots here. The part is searched
					// among the user's parts with type 1, a fix_user_tank_base_id equal to this
					// base, and fix_slot_num equal to the slot number. An UNDERCARRIAGE base fills
					// none.
					IEnumerable<NR_parts_user_tank_parts> part 
						= Global.param.user.user_tank_parts_list
							.Where(e => e.Value.type == 1)
							.Where(e => e.Value.fix_user_tank_base_id == user_tank_base.user_tank_base_id)
							.Where(e => e.Value.fix_slot_num == 1)
							.Select(e => e.Value);
					// The first match is used. No match passes null, which shows the slot as
					// empty.
					NR_parts_user_tank_parts tank_part = part.Count() <= 0 ? null : part.First();
					setSlotTankParts(idx, tank_part, enable_kinds);
					idx++;
				}

				//get and set part 2
				enable_kinds = getEnableKinds(mst_slot.main_slot_2, mst_slot.sub_slot_2, mst_slot.se_slot_2);
				if (enable_kinds.Length > 0)
				{
					IEnumerable<NR_parts_user_tank_parts> part 
						= Global.param.user.user_tank_parts_list
							.Where(e => e.Value.type == 1)
							.Where(e => e.Value.fix_user_tank_base_id == user_tank_base.user_tank_base_id)
							.Where(e => e.Value.fix_slot_num == 2)
							.Select(e => e.Value);
					NR_parts_user_tank_parts tank_part = part.Count() <= 0 ? null : part.First();
					setSlotTankParts(idx, tank_part, enable_kinds);
					idx++;
				}

				//get and set part 3
				enable_kinds = getEnableKinds(mst_slot.main_slot_3, mst_slot.sub_slot_3, mst_slot.se_slot_3);
				if (enable_kinds.Length > 0)
				{
					IEnumerable<NR_parts_user_tank_parts> part 
						= Global.param.user.user_tank_parts_list
							.Where(e => e.Value.type == 1)
							.Where(e => e.Value.fix_user_tank_base_id == user_tank_base.user_tank_base_id)
							.Where(e => e.Value.fix_slot_num == 3)
							.Select(e => e.Value);
					NR_parts_user_tank_parts tank_part = part.Count() <= 0 ? null : part.First();
					setSlotTankParts(idx, tank_part, enable_kinds);
					idx++;
				}
			}
		}
		
		// total_slot_num is captured before the loop below advances idx.
		total_slot_num = idx;
		// Deactivates the items past those filled; with two filled slots, only item 2 is hidden.
		for(; idx < SLOT_MAX; idx++)
		{
			m_slot_item[idx].gameObject.SetActive(false);
		}
	}

	
	/// <summary>
	/// Variant for master data: enhancement is shown as 0 and the slot master is read at
	/// enhancement 0.
	/// </summary>
	public void SetItem(NR_parts_mst_tank_base mst_tank_base, NR_parts_mst_init_tank i_init_tank = null)
	{
		m_sp_icon.spriteName = mst_tank_base.icon;
		m_sp_rarity.spriteName = AppUtility.GetRarityImageName(mst_tank_base.rarity);
		m_tx_name.text = mst_tank_base.name;
		m_tx_enhance.text = AppUtility.GetEnhanceNumText(0);
		
		//以下、装備の武器セットに公平性が無い（出現比率？）ので、余ったスロットは空白にしとく事とする
		NR_parts_mst_tank_slot mst_slot = Global.param.master.GetMstTankSlotDataByEnhanceNum(mst_tank_base.tank_base_id, 0, true);

		int idx = 0;
		// With an init tank record, parts come from its chassis or turret weapon ids according to
		// the base type, as in the user variant.
		if (i_init_tank != null)
		{
			//戦車４種
			if (mst_tank_base.type == (int)NR_parts_mst_tank_base.Type.UNDERCARRIAGE)
			{
				//get and set part 1
				int[] enable_kinds = getEnableKinds(mst_slot.main_slot_1, mst_slot.sub_slot_1, mst_slot.se_slot_1);
				if (enable_kinds.Length > 0)
				{
					NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(i_init_tank.chassis_weapon_id_1);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 2
				enable_kinds = getEnableKinds(mst_slot.main_slot_2, mst_slot.sub_slot_2, mst_slot.se_slot_2);
				if (enable_kinds.Length > 0)
				{
					NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(i_init_tank.chassis_weapon_id_2);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 3
				enable_kinds = getEnableKinds(mst_slot.main_slot_3, mst_slot.sub_slot_3, mst_slot.se_slot_3);
				if (enable_kinds.Length > 0)
				{
					NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(i_init_tank.chassis_weapon_id_3);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
			}
			//砲塔
			else 
			if (mst_tank_base.type == (int)NR_parts_mst_tank_base.Type.TURRET)
			{
				//get and set part 1
				int[] enable_kinds = getEnableKinds(mst_slot.main_slot_1, mst_slot.sub_slot_1, mst_slot.se_slot_1);
				if (enable_kinds.Length > 0)
				{
					NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(i_init_tank.turret_weapon_id_1);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 2
				enable_kinds = getEnableKinds(mst_slot.main_slot_2, mst_slot.sub_slot_2, mst_slot.se_slot_2);
				if (enable_kinds.Length > 0)
				{
					NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(i_init_tank.turret_weapon_id_2);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
				//get and set part 3
				enable_kinds = getEnableKinds(mst_slot.main_slot_3, mst_slot.sub_slot_3, mst_slot.se_slot_3);
				if (enable_kinds.Length > 0)
				{
					NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(i_init_tank.turret_weapon_id_3);
					setSlotTankParts(idx, part, enable_kinds);
					idx++;
				}
			}
		}
		else
		{
			//砲塔
			if (mst_tank_base.type == (int)NR_parts_mst_tank_base.Type.TURRET)
			{
				NR_parts_mst_init_turret init_turret = null;
				// Linear scan where the first entry whose init_turret_id equals the base's
				// tank_base_id wins. If several match, enumeration order decides.
				foreach (KeyValuePair<string, NR_parts_mst_init_turret> e in Global.param.master.mst_init_turret_list)
				{
					if (e.Value.init_turret_id == mst_tank_base.tank_base_id)
					{
						init_turret = e.Value;
						break;
					}
				}
				
				
				// With no matching init turret, no slot is filled and all three items end up
				// hidden.
				if (init_turret != null)
				{
					//get and set part 1
					int[] enable_kinds = getEnableKinds(mst_slot.main_slot_1, mst_slot.sub_slot_1, mst_slot.se_slot_1);
					if (enable_kinds.Length > 0)
					{
						NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(init_turret.turret_weapon_id_1);
						setSlotTankParts(idx, part, enable_kinds);
						idx++;
					}
					//get and set part 2
					enable_kinds = getEnableKinds(mst_slot.main_slot_2, mst_slot.sub_slot_2, mst_slot.se_slot_2);
					if (enable_kinds.Length > 0)
					{
						NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(init_turret.turret_weapon_id_2);
						setSlotTankParts(idx, part, enable_kinds);
						idx++;
					}
					//get and set part 3
					enable_kinds = getEnableKinds(mst_slot.main_slot_3, mst_slot.sub_slot_3, mst_slot.se_slot_3);
					if (enable_kinds.Length > 0)
					{
						NR_parts_mst_tank_parts part = Global.param.master.GetMstTankPartsData(init_turret.turret_weapon_id_3);
						setSlotTankParts(idx, part, enable_kinds);
						idx++;
					}
				}
			}
		}

		total_slot_num = idx;
		for(; idx < SLOT_MAX; idx++)
		{
			m_slot_item[idx].gameObject.SetActive(false);
		}
	}
	
	//タップ時
	public void onClickItem()
	{
		NR_parts_user_tank_parts tank_parts = null;
		NR_parts_mst_tank_parts mst_tank_parts = null;
		// UIButton.current is the button that raised this click. The slot is matched by GameObject
		// name, so each slot's detail button needs a distinct name, otherwise the first item with
		// that name wins.
		UIButton btn = UIButton.current;
		for(int i = 0; i < m_slot_item.Length; i++)
		{
			if(m_slot_item[i].m_bt_detail.name == btn.name) 
			{
				tank_parts = m_slot_item[i].m_user_tank_parts;
				mst_tank_parts = m_slot_item[i].m_mst_tank_parts;
				break;
			}
		}
		
		//モーダル開く
		UIModal tank_parts_menu = parent_modal.manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon.GetComponent<UIModal>()).modal;
		ModalDetailTankWeapon modal_script = tank_parts_menu.GetComponent<ModalDetailTankWeapon>();

		// A user part takes precedence over a master part. If neither is found, the modal opens
		// with no item set.
		if(tank_parts != null) 
		{
			modal_script.SetItem(tank_parts);
		}
		else if(mst_tank_parts != null) 
		{
			modal_script.SetItem(mst_tank_parts);
		}
		// The modal is always shown with only the OK kind and without the lock display.
		modal_script.SetKind(ModalItemDetailBase.KIND.OK);
		modal_script.ShowLock(false);
	}

	/// <summary>
	/// Both overloads forward to the slot item at idx, so idx must be below SLOT_MAX.
	/// </summary>
	public void setSlotTankParts(int idx,NR_parts_user_tank_parts user_tank_parts, int[] kinds = null) 
	{
		m_slot_item[idx].SetItem(user_tank_parts, kinds);
	}
	public void setSlotTankParts(int idx,NR_parts_mst_tank_parts mst_tank_parts, int[] kinds = null) 
	{
		m_slot_item[idx].SetItem(mst_tank_parts, kinds);
	}


	/// <summary>
	/// Returns the kinds a slot allows in MAIN, SUB, SE order, one for each master field above
	/// zero; for example "1","0","2" gives MAIN and SE. Each field goes through int.Parse, so
	/// non-numeric text throws. An empty result means the slot is unused.
	/// </summary>
	private int[] getEnableKinds(string main_slot, string sub_slot, string se_slot)
	{
		List<int> kinds = new List<int>();
		if (int.Parse(main_slot) > 0)
		{
			kinds.Add((int)ModalItemDetailBase.KIND_EQUIP_TP.MAIN);

		}
		if (int.Parse(sub_slot) > 0)
		{
			kinds.Add((int)ModalItemDetailBase.KIND_EQUIP_TP.SUB);

		}
		if (int.Parse(se_slot) > 0)
		{
			kinds.Add((int)ModalItemDetailBase.KIND_EQUIP_TP.SE);
		}
		return kinds.ToArray();
	}
	
}
