/*
 * Shows the enhancement screen for one selected item, under either the equipment tab or the skill
 * tab. The item set through SetUserItemParam drives three things: the list of required materials,
 * the gold cost and whether the OK button is enabled. updateItem refreshes these in order, and
 * setMaterialList fills m_need_items before IsHoldUseItem checks it. When the user confirms in a
 * modal, the item, the cost and the materials (as a JSON array) go into the scene's shared param.
 * This panel is then hidden and ShowWait is called on the matching finish panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class Panel_GarageEnhanceTop : Panel_GarageBase
{
	public enum TAB
	{
		EQUIP,
		SKILL
	}

	public UIModalManager m_ModalManager;

	[Space(5f)]
	public GaragePartsItem m_parts_item;

	public UILabel m_tx_msg;

	public UILabel m_tx_need_gold;

	public UILabel m_tx_hold_gold;

	public UIButton m_bt_ok;

	public UIButton m_bt_equip;

	public UIButton m_bt_skill;

	[Space(5f)]
	public GarageEnhanceItemList m_item_list;

	/// <summary>
	/// Selects equipment or skill enhancement; StartPanel reads it to apply the matching tab before
	/// refreshing.
	/// </summary>
	public TAB tab
	{
		get;
		set;
	}

	private UserItemParam m_sel_item;

	/// <summary>
	/// Cost from updateCost, 0 with no selection; it is passed to the confirmation modal and stored
	/// in the scene param.
	/// </summary>
	private int m_gold;

	/// <summary>
	/// Materials the enhancement uses, rebuilt by setMaterialList and checked against stock by
	/// IsHoldUseItem.
	/// </summary>
	private List<UseItem> m_need_items = new List<UseItem>();

	private void Start()
	{
		tab = TAB.EQUIP;
		resetSelect();
	}


	/// <summary>
	/// Runs as a state of the inherited state machine: it hides the model, reports ready and goes
	/// back to _wait, so it runs for one frame.
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// モデル表示を消す
		m_scene.HideChara();
		
		this._endRady();
		this.m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(_wait);
	}

	[HideInInspector]
	public override void StartPanel()
	{
		AppUtility.SetGoldToLabel(m_tx_hold_gold);

		// The tab handler runs before updateItem; a call that doesn't come from a tab button keeps
		// the current selection, and updateItem then redraws it.
		if (tab == TAB.EQUIP)
		{
			onTabEquip();
		}
		else
		{
			onTabSkill();
		}
		updateItem();

		m_StateMachine.Goto(_beforeShowPanel);

		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();
	}

	[HideInInspector]
	public void SetUserItemParam(UserItemParam sel_item)
	{
		m_sel_item = sel_item;
	}

	public void updateItem()
	{
		if (m_sel_item != null)
		{
			m_parts_item.SetItem(m_sel_item.item_property_user);
		}
		else
		{
			// With no selection the parts slot shows a placeholder label instead of an item.
			m_parts_item.SetParam("未選択", string.Empty, 0, -1, 0, false);
		}

		// 必要素材
		setMaterialList();

		// 費用
		updateCost();

		// 強化ボタン
		m_bt_ok.isEnabled = (Global.param.user.user_param.gold >= m_gold) && IsHoldUseItem();
	}

	private void resetSelect()
	{
		m_sel_item = null;
	}

	private void setMaterialList()
	{
		m_item_list.ClearItem();

		m_need_items.Clear();

		if (m_sel_item != null)
		{

			if (tab == TAB.EQUIP)
			{
				// itemのidを解析して強化素材の情報を取得する
				string item_id = !string.IsNullOrEmpty(m_sel_item.porting_id) ? m_sel_item.porting_id : m_sel_item.mst_id;
				string[] split = item_id.Split ('_');
				string key = (split.Length <= 2) ? item_id : string.Join ("_", split, 0, 2);
				
				NR_parts_mst_enhance pe = null;
				
				// Takes the first master row whose item key matches and whose enhance_num is one
				// above the item's current count, which is the next enhancement step.
				foreach (var kv in Global.param.master.mst_enhance_list) {
					if (kv.Value.enhance_item_id == key && kv.Value.enhance_num == m_sel_item.enhance_num + 1) {
						pe = kv.Value;
						break;
					}
				}
				
				string[] ids = new string[] {
					pe.item_id_1,
					pe.item_id_2,
					pe.item_id_3,
					pe.item_id_4,
					pe.item_id_5
				};
				int[] nums = new int[] {
					pe.item_num_1,
					pe.item_num_2,
					pe.item_num_3,
					pe.item_num_4,
					pe.item_num_5
				};
				// Empty slots are skipped, so the list holds up to five materials in slot order,
				// each with the count from the same slot.
				for (int i = 0; i < ids.Length; i++) {
					if (string.IsNullOrEmpty (ids [i])) continue;
					m_need_items.Add (new UseItem(ids [i], nums [i]));
					m_item_list.AddItem (ids [i], nums [i]);
				}
			}
			else if (tab == TAB.SKILL)
			{
				int lv = m_sel_item.skill_level;
				string[] ids = new string[] { m_sel_item.skill_id_1, m_sel_item.skill_id_2, m_sel_item.skill_id_3 };
				
				// 必要数：次のレベル - 1
				int count = 0;
				// Skills with an empty id, with "0", or with no master entry at the next level add
				// nothing. For example, two level-2 skills each add 3 - 1 = 2, so 4 are needed.
				foreach (string id in ids) {
					if (string.IsNullOrEmpty (id) || id == "0")
						continue;
					
					var st = Global.param.master.GetMstSkillDetailDataByLevel (id, lv + 1);
					if (st == null || st.level != lv + 1)
						continue;
					
					count += (st.level - 1);
				}
				
				// The entry is added even when count stays 0.
				m_item_list.AddItem ("MI_00091", count);
				m_need_items.Add(new UseItem ("MI_00091", count));
			}
			
			m_item_list.Reposition();
		}
	}
	
	/// <summary>
	/// Cost starts at a tenth of the price, rounded to 2 decimals and then up to a whole number. It
	/// is then multiplied once per level, rounding the same way each step. Example: price 1000,
	/// equipment, enhance_num 2 gives 100, then 120, then 144.
	/// </summary>
	private void updateCost()
	{
		if (m_sel_item != null) {
			double start;
			double mult;
			int lv;
			if (tab == TAB.EQUIP) {
				// The float literals widen to doubles a little above 0.1 and 1.2. Rounding to 2
				// decimals before Math.Ceiling stops that tiny excess from pushing an exact result
				// up by one.
				start = 0.1f;
				mult = 1.2f;
				lv = m_sel_item.enhance_num;
			} else {
				start = 0.1f;
				mult = 1.5d;
				// A level-1 skill pays only the base tenth; each level above 1 multiplies once
				// more by 1.5.
				lv = m_sel_item.skill_level - 1;
			}
			
			double price_d = m_sel_item.price * start;
			m_gold = (int)Math.Ceiling (Math.Round (price_d, 2));
			
			for (int i = 1; i <=  lv; i++) {
				price_d = ((double)m_gold) * mult;
				m_gold = (int)Math.Ceiling (Math.Round (price_d, 2));
			}
		} else {
			m_gold = 0;
		}

		AppUtility.SetCostToLabel(m_tx_need_gold, m_gold);
	}

	private bool IsHoldUseItem()
	{
		if (m_sel_item == null) return false;

		foreach (var use in m_need_items) {
			if (IsHoldTool(use) == false) return false;
		}

		return true;
	}

	/// <summary>
	/// Only the first stock entry with a matching id is checked. It counts as held only if its
	/// quantity is enough and is_protect is 0; no entry at all means not held.
	/// </summary>
	private bool IsHoldTool(UseItem use_item)
	{
		foreach (var tool in Global.param.user.user_tool_list)
		{
			if (tool.Value.item_id == use_item.m_item_id)
			{
				return (tool.Value.num >= use_item.m_num) && (tool.Value.is_protect == 0);
			}
		}
		
		return false;
	}

	public void onBack()
	{
		resetSelect();
		m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.Top);
	}

	public void onClickOk()
	{
		if (tab == TAB.EQUIP) {
			// On confirmation the scene param gets the item, the cost and a JSON array of
			// {item_id, item_num} objects. The selection is then cleared and this panel hidden
			// before the equipment finish panel's ShowWait starts it.
			m_ModalManager.Open<GarageModalEnhanceEquipCheck>(m_scene.m_mo_item_check).Args(m_sel_item, m_gold).Callback((f) => {
				if (f) {
					m_scene.m_param.sel_item = m_sel_item;
					m_scene.m_param.gold = m_gold;
					JSONObject ja = new JSONObject(JSONObject.Type.ARRAY);
					m_need_items.Do(e => {
						JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
						json.AddField("item_id", e.m_item_id);
						json.AddField("item_num", e.m_num);
						ja.Add(json);
					});
					m_scene.m_param.item_json = ja.ToString();
					resetSelect();
					m_scene.panelManager.HidePanel(gameObject);
					((Panel_GarageBase)m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.EnhanceFinishItem)).ShowWait();
				}
			});
		} else {
			// Same steps as the equipment branch, but with the skill check modal and the skill
			// finish panel.
			m_ModalManager.Open<GarageModalEnhanceSkillCheck>(m_scene.m_mo_skill_check).Args(m_sel_item, m_gold).Callback((f) => {
				if (f) {
					m_scene.m_param.sel_item = m_sel_item;
					m_scene.m_param.gold = m_gold;
					JSONObject ja = new JSONObject(JSONObject.Type.ARRAY);
					m_need_items.Do(e => {
						JSONObject json = new JSONObject(JSONObject.Type.OBJECT);
						json.AddField("item_id", e.m_item_id);
						json.AddField("item_num", e.m_num);
						ja.Add(json);
					});
					m_scene.m_param.item_json = ja.ToString();
					resetSelect();
					m_scene.panelManager.HidePanel(gameObject);
					((Panel_GarageBase)m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.EnhanceFinishSkill)).ShowWait();
				}
			});
		}
	}

	public void onClickItem()
	{
		// is_equip is set on the panel returned by the change, so the select screen knows which
		// tab called it.
		Panel_GarageEnhanceSelect panel = (Panel_GarageEnhanceSelect)m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.EnhanceSelectItem);
		panel.is_equip = tab == TAB.EQUIP;
	}

	public void onTabEquip()
	{
		tab = TAB.EQUIP;
		m_bt_equip.GetComponent<UIToggle>().value = true;
		m_tx_msg.text = TextGet.GetText (StringTableKeys.KEY.enhancement_select_item);
		
		// The selection is reset only when this tab's own button was the one clicked; calls from
		// StartPanel keep the chosen item.
		UIButton btn = UIButton.current;
		if (null != btn && btn.name == m_bt_equip.name)
		{
			resetSelect();
			updateItem();
		}
	}

	public void onTabSkill()
	{
		tab = TAB.SKILL;
		m_bt_skill.GetComponent<UIToggle>().value = true;
		m_tx_msg.text = TextGet.GetText (StringTableKeys.KEY.skill_enhancement_select_item);
		
		UIButton btn = UIButton.current;
		if (null != btn && btn.name == m_bt_skill.name)
		{
			resetSelect();
			updateItem();
		}
	}

	/// <summary>
	/// One required material: its item id and the quantity the enhancement consumes.
	/// </summary>
	public struct UseItem
	{
		public string m_item_id;
		public int m_num;
		public UseItem(string item_id, int num)
		{
			m_item_id = item_id;
			m_num = num;
		}
	}
}
