/*
 * Base component for an item detail modal. It lays out the item's icon, rarity, name, enhancement,
 * lock toggle, skills, slots, equipping owner and MT price, and it picks which action buttons
 * appear. Subclasses fill the panel through the protected setters and choose the button set with
 * SetKind; _Start applies the stored kind again. onClickLock only records a lock click, and the
 * next _Update handles it by refreshing the throw button and passing the toggle state to
 * m_action_lock. The detail label shows either the stored item text (status tab) or the
 * description of a tapped skill entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ModalItemDetailBase : MLMonoBehaviour
{
	/// <summary>Tank weapon slot kinds (MLConstantEnum.TANK_EQUIPMENT_KIND numbers).</summary>
	public enum KIND_EQUIP_TP
	{
		MAIN = (int)MLConstantEnum.TANK_EQUIPMENT_KIND.MAIN,
		SUB = (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SUB,
		SE = (int)MLConstantEnum.TANK_EQUIPMENT_KIND.SE,
	}

	/// <summary>
	/// Read by updateThrowButton: the throw button is enabled only while this is 0.
	/// </summary>
	protected int m_is_disposable;

	/// <summary>
	/// Numbered from 1, so WAREHOUSE is 1 and OK is 7; each value selects one button set in
	/// SetKind.
	/// </summary>
	public enum KIND
	{
		WAREHOUSE = 1,
		WAREHOUSE_NO_USE,
		BUY,
		BUY_MT,
		SELL,
		EXCHANGE,
		OK,
	};

	protected KIND m_kind = KIND.WAREHOUSE;

	[Header("Buton")]
	public UIButton m_bt_throw;
	public UIButton m_bt_use;
	public UIButton m_bt_buy;
	public UIButton m_bt_sell;
	public UIButton m_bt_fitting;
	public UIButton m_bt_exchange;
	public UIButton m_bt_ok;
	public UIButton m_bt_buy_mt;
	
	[Header("Tab")]
	public UIButton m_bt_status;
	public UIButton m_bt_skill;
	public UIButton m_bt_slot;
	
	[Header("Item")]
	public UIToggle m_tg_lock;
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_item_name;

	[Header("ItemMT")]
	public GameObject m_obj_mt;
	public UILabel m_tx_mt;

	[Header("Item Option")]
	public UILabel m_tx_enhance;
	public UISprite m_sp_e_icon;
	[Space(10)]
	public UISprite m_sp_rarity_detail;
	public UILabel m_tx_item_detail;

	[Space(5)]
	public MLUIPartsItemStatus m_parts_status;
	public UILabel m_tx_skill_none;
	public MLUIPartsItemSlotInfo m_parts_slot;

	[Space(5)]
	public GameObject m_obj_equip;
	public UISprite m_sp_equip;
	public UILabel m_tx_equip;

	[Space(5)]
	public Action<bool> m_action_lock;
	/// <summary>
	/// Set by onClickLock and cleared by _Update after the click has been handled.
	/// </summary>
	private bool m_click_lock = false;

	/// <summary>
	/// Maps a character_class value to the job mark sprite name used by setEquipChara; a class that
	/// is not a key here makes the indexer throw KeyNotFoundException.
	/// </summary>
	private Dictionary<int, string> m_jobs = new Dictionary<int, string>() {
		{ 110, "jobMark01" },
		{ 130, "jobMark02" },
		{ 120, "jobMark03" },
		{ 140, "jobMark04" },
		{ 210, "jobMark05" },
	};

	public List<MLUIPartsItemSkill> m_parts_skill = new List<MLUIPartsItemSkill>();

	/// <summary>
	/// Text that onStatus puts back into the detail label, replacing any skill description shown by
	/// onSkillItem.
	/// </summary>
	protected string m_item_detail = string.Empty;
	
	protected override void _Start()
	{
		// Turning the status toggle on and calling onStatus makes the panel open on the item's own
		// detail text.
		if (m_bt_status != null) {
			m_bt_status.gameObject.GetComponent<UIToggle>().value = true;
			onStatus();
		}
		// Applies the stored kind again, so the visible buttons match it even if SetKind ran
		// before Start.
		SetKind(m_kind);
	}
	
	protected override void _Update(float i_deltaTime)
	{
		// The toggle is read here rather than in onClickLock, and the flag is cleared afterwards
		// so each click is handled once.
		if (m_click_lock) {
			updateThrowButton();
			if (m_action_lock != null) {
				m_action_lock(m_tg_lock.value);
			}

			m_click_lock = false;
		}
	}
	
	[HideInInspector]
	public virtual void SetKind(KIND kind)
	{
		m_kind = kind;
		
		// Every button and the MT price panel are hidden first, so switching kinds never leaves a
		// previous kind's buttons visible; each is null-checked because a prefab may leave it
		// unassigned.
		if (m_bt_throw != null) {
			m_bt_throw.gameObject.SetActive(false);
		}
		if (m_bt_use != null) {
			m_bt_use.gameObject.SetActive(false);
		}
		if (m_bt_buy != null) {
			m_bt_buy.gameObject.SetActive(false);
		}
		if (m_bt_buy_mt != null) {
			m_bt_buy_mt.gameObject.SetActive(false);
		}
		if (m_bt_sell != null) {
			m_bt_sell.gameObject.SetActive(false);
		}
		if (m_bt_fitting != null) {
			m_bt_fitting.gameObject.SetActive(false);
		}
		if (m_bt_exchange != null) {
			m_bt_exchange.gameObject.SetActive(false);
		}
		if (m_bt_ok != null) {
			m_bt_ok.gameObject.SetActive(false);
		}

		if (m_obj_mt != null) {
			m_obj_mt.SetActive(false);
		}
		
		// Example: BUY_MT shows the MT buy button, the fitting button and the MT price panel; a
		// value outside the enum leaves everything hidden.
		switch (kind) {
			case KIND.WAREHOUSE:
				if (m_bt_throw != null) {
					m_bt_throw.gameObject.SetActive(true);
				}
				if (m_bt_use != null) {
					m_bt_use.gameObject.SetActive(true);
				}
				break;
			
			case KIND.WAREHOUSE_NO_USE:
				if (m_bt_throw != null) {
					m_bt_throw.gameObject.SetActive(true);
				}
				break;
			
			case KIND.BUY:
				if (m_bt_buy != null) {
					m_bt_buy.gameObject.SetActive(true);
				}
				if (m_bt_fitting != null) {
					m_bt_fitting.gameObject.SetActive(true);
				}
				break;
			
			case KIND.BUY_MT:
				if (m_bt_buy_mt != null) {
					m_bt_buy_mt.gameObject.SetActive(true);
				}
				if (m_bt_fitting != null) {
					m_bt_fitting.gameObject.SetActive(true);
				}
				if (m_obj_mt != null) {
					m_obj_mt.SetActive(true);
				}
				break;
				
			case KIND.SELL:
				if (m_bt_sell != null) {
					m_bt_sell.gameObject.SetActive(true);
				}
				break;

			case KIND.EXCHANGE:
				if (m_bt_exchange != null) {
					m_bt_exchange.gameObject.SetActive(true);
				}
				if (m_bt_fitting != null) {
					m_bt_fitting.gameObject.SetActive(true);
				}
				break;
				
			case KIND.OK:
				if (m_bt_ok != null) {
					m_bt_ok.gameObject.SetActive(true);
				}
				break;
		}
	}

	public void ShowLock(bool f)
	{
		if (m_tg_lock != null) {
			m_tg_lock.gameObject.SetActive(f);
		}
	}
	
	public void onStatus()
	{
		setItemDetail(m_item_detail);
	}
	public void onSkill()
	{
	}
	public void onSlot()
	{
	}
	
	/// <summary>
	/// Wired to a skill entry's button: UIButton.current is the button being clicked, and its
	/// MLUIPartsItemSkill description replaces the detail text until onStatus restores it.
	/// </summary>
	public void onSkillItem()
	{
		UIButton button = UIButton.current;
		if (button != null) {
			MLUIPartsItemSkill data = button.GetComponent<MLUIPartsItemSkill>();
			if (data != null) {
				setItemDetail(data.description);
			}
		}
	}
	
	public void onClickLock()
	{
		m_click_lock = true;
	}

	protected virtual void updateThrowButton()
	{
		bool lock_flg = m_tg_lock.value;
		if (m_bt_throw != null) {
			// Throwing the item away is allowed only when it is unlocked and m_is_disposable is 0.
			m_bt_throw.GetComponent<UIButton>().isEnabled = lock_flg == false && m_is_disposable == 0;
		}
	}
	
	protected void setItemDetail(string msg)
	{
		m_tx_item_detail.text = msg;
	}
	
	protected void setItemInfo(string name, string icon_name, int rarity, int is_protect, int enhance_num = 0)
	{
		// An empty icon name falls back to the iconBlank sprite.
		if (icon_name != string.Empty) {
			m_sp_icon.spriteName = icon_name;
		} else {
			m_sp_icon.spriteName = "iconBlank";
		}
		// A rarity of 0 or below hides both the rarity frame and the detail rarity mark.
		if (rarity > 0) {
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(rarity);
			if (m_sp_rarity_detail != null) {
				m_sp_rarity_detail.spriteName = AppUtility.GetRarityMarkImageName(rarity);
				m_sp_rarity_detail.enabled = true;
			}
			m_sp_rarity.enabled = true;
		} else {
			m_sp_rarity.enabled = false;
			if (m_sp_rarity_detail != null) {
				m_sp_rarity_detail.enabled = false;
			}
		}
		
		m_tx_item_name.text = name;
		// Any nonzero is_protect turns the lock on; the throw button is refreshed right after so
		// its state matches the new lock.
		m_tg_lock.value = is_protect != 0;
		updateThrowButton();
		
		if (m_tx_enhance != null) {
			m_tx_enhance.text = AppUtility.GetEnhanceNumText(enhance_num);
		}
	}
	
	/// <summary>
	/// Fills skill entries in order and skips empty ids and "0", so the skills that are present sit
	/// at the front. Example: ids "", "12", "0" put skill 12 in entry 0 and hide every other entry.
	/// </summary>
	protected void setSkill(string skill_id_1, string skill_id_2, string skill_id_3, int skill_level)
	{
		string[] skill_ids = new string[] { skill_id_1, skill_id_2, skill_id_3 };
		int n = 0;
		foreach (string skill_id in skill_ids) {
			// Ids beyond the number of entries are dropped.
			if (n >= m_parts_skill.Count) {
				break;
			}
			if (!string.IsNullOrEmpty(skill_id) && skill_id != "0") {
				BattleSkillParam param = new BattleSkillParam();
				param.Init(skill_id, skill_level, 0);
				m_parts_skill[n].SetParam(param);
				m_parts_skill[n].gameObject.SetActive(true);
				++n;
			}
		}
		for (; n < m_parts_skill.Count; ++n) {
			m_parts_skill[n].gameObject.SetActive(false);
		}
		
		// Entry 0 is hidden only when no skill was set, and in that case the no-skill message
		// appears; m_parts_skill must hold at least one entry.
		m_tx_skill_none.text = m_parts_skill[0].gameObject.activeSelf == false ? "スキルはありません。" : string.Empty;
	}

	protected void setSlot(NR_parts_user_tank_base user_tank_base)
	{
		m_parts_slot.SetItem(user_tank_base);
	}
	protected void setSlot(NR_parts_mst_tank_base mst_tank_base)
	{
		// The cast selects the master-data overload of SetItem and passes no initial tank.
		m_parts_slot.SetItem(mst_tank_base, (NR_parts_mst_init_tank)null);
	}

	public void SetSlotTankParts(int idx, NR_parts_user_tank_parts user_tank_parts)
	{
		if (m_parts_slot != null) {
			m_parts_slot.setSlotTankParts(idx, user_tank_parts, null);
		}
	}
	public void SetSlotTankParts(int idx, NR_parts_mst_tank_parts mst_tank_parts)
	{
		if (m_parts_slot != null) {
			m_parts_slot.setSlotTankParts(idx, mst_tank_parts, null);
		}
	}
	
	/// <summary>
	/// A null character hides the equip display; otherwise the character is looked up again by id,
	/// and its job mark and name are shown.
	/// </summary>
	protected void setEquipChara(NR_parts_user_character user_character)
	{
		if (user_character == null) {
			m_obj_equip.SetActive(false);
			if (m_sp_e_icon != null) {
				m_sp_e_icon.enabled = false;
			}
		} else {
			NR_parts_user_character data = Global.param.user.GetUserCharacterData(user_character.user_character_id, true);
			m_sp_equip.spriteName = m_jobs[data.character_class];
			m_tx_equip.text = data.name;
			if (m_sp_e_icon != null) {
				m_sp_e_icon.enabled = true;
			}
		}
	}
	protected void setEquipTank(NR_parts_user_tank user_tank)
	{
		if (m_obj_equip == null) {
			return;
		}

		if (user_tank == null) {
			m_obj_equip.SetActive(false);
			if (m_sp_e_icon != null) {
				m_sp_e_icon.enabled = false;
			}
		} else {
			// Only the name is set for a tank; the equip sprite keeps whatever it showed before.
			NR_parts_user_tank data = Global.param.user.GetUserTankData(user_tank.user_tank_id, true);
			m_tx_equip.text = data.name;
			if (m_sp_e_icon != null) {
				m_sp_e_icon.enabled = true;
			}
		}
	}

	protected void enableFittingButton(string model_name)
	{
	}
	
	/// <summary>
	/// Shows the MT shop price for item_id only while the MT panel is active, so
	/// SetKind(KIND.BUY_MT) must run first; an item with no MT shop data shows 0.
	/// </summary>
	protected void setMT(string item_id)
	{
		if (m_obj_mt == null) {
			return;
		}
		if (!m_obj_mt.activeSelf) {
			return;
		}

		NR_parts_mst_shop_item data = Global.param.master.GetMstShopItemDataByItemId(MLConstantEnum.SHOP_TYPE.MT, item_id, false);
		int price = data == null ? 0 : data.fix_price;
		m_tx_mt.text = price.ToString();
	}
	
	/// <summary>
	/// The buy, MT buy and exchange buttons share one enabled state.
	/// </summary>
	public void EnableBuyButton(bool f)
	{
		if (m_bt_buy != null) {
			m_bt_buy.isEnabled = f;
		}
		if (m_bt_buy_mt != null) {
			m_bt_buy_mt.isEnabled = f;
		}
		if (m_bt_exchange != null) {
			m_bt_exchange.isEnabled = f;
		}
	}
	
	public void EnableFittingButton(bool f)
	{
		if (m_bt_fitting != null) {
			m_bt_fitting.isEnabled = f;
		}
	}
}
