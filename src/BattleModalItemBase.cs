/*
 * Shared base for the item and skill modals. It keeps entries as Data (a value plus an enabled
 * flag) in m_data and m_data2, supplies paging and sorting helpers, and offers two close actions.
 * The result reaches the caller through the item list's PassingData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleModalItemBase : UIModalPassingData<BattleItemList.PassingData>
{
	/// <summary>
	/// Pairs an arbitrary list value with whether it can be chosen.
	/// </summary>
	public class Data
	{
		public object m_value;
		public bool m_enable;
		
		public Data(object value, bool enable)
		{
			m_value = value;
			m_enable = enable;
		}
	}
	public BattleItemList m_item_list;
	public ML_UIPageChange m_page;
	public UIButton m_bt_back;
	protected const int PAGE_ITEM_MAX = 30;
	protected List<Data> m_data = new List<Data>();
	/// <summary>
	/// Filled only through AddItem2, and sorted alongside m_data by Sort.
	/// </summary>
	protected List<Data> m_data2 = new List<Data>();

	public BattleItemList.PassingData passing_data
	{
		get { return m_item_list.m_passing_data; }
	}
	
	public override BattleItemList.PassingData Return()
	{
		return passing_data;
	}
	
	// キャンセルで閉じる.
	public void CloseCancel()
	{
		// Cancel resets the passing data before closing, so Return hands back the reset state;
		// CloseUse leaves it as chosen.
		passing_data.Reset();
		modal.Close();
	}
	
	// 使用で閉じる.
	public void CloseUse()
	{
		modal.Close();
	}

	// 要素の追加.
	public void AddItem(object param, bool f)
	{
		m_data.Add(new Data(param, f));
	}
	
	// 要素の追加.
	public void AddItem2(object param, bool f)
	{
		m_data2.Add(new Data(param, f));
	}

	// ページングの更新.
	protected void updatePage(int page_now, int item_num)
	{
		// Page count is the ceiling of item_num / 30, but at least 1. For example, 0 or 1 items
		// give 1 page, and 31 items give 2.
		int page_max;
		if (item_num > 1)
		{
			page_max = (int)Math.Ceiling(item_num / (double)PAGE_ITEM_MAX);
		}
		else
		{
			page_max = 1;
		}
		
		m_page.max = page_max;
		m_page.now = page_now;
	}

	protected void Sort()
	{
		// Descending on a bool puts enabled entries first. LINQ ordering is stable, so entries
		// keep their order within each group.
		m_data = m_data.OrderByDescending(e => e.m_enable).ToList();
		m_data2 = m_data2.OrderByDescending(e => e.m_enable).ToList();
	}

	protected enum BULLET_CHECK
	{
		NONE,
		NEED
	}

	// 武器を持っていならば false を返す.
	protected bool haveWeapon(List<UIBattleWeaponParam> weapon_list, MLConstantEnum.TABLE_TYPE table_type, int kind, BULLET_CHECK check)
	{
		// Returns true at the first weapon whose table type matches, whose m_kind matches when
		// kind is not 0, and which has bullets when check is NEED. An empty list, or no match,
		// gives false.
		foreach(UIBattleWeaponParam e in weapon_list)
		{
			// 種類が異なならばスキップ.
			if(e.m_table_type!=table_type) continue;
			// 種別があるならば同じ種別か調べる.
			if(kind!=0)
			{
				if(e.m_kind!=kind) continue;
			}
			// 弾から調べるならば武器の弾を調べる.
			if(check==BULLET_CHECK.NEED)
			{
				// 弾が無ければスキップ.
				if(e.m_bullet_num==0) continue;
			}
			return true;
		}
		
		return false;
	}
}
