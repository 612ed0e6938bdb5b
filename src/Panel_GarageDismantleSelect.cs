/*
 * Lets the player pick an inventory item to dismantle. Each show builds one sorted list of
 * unprotected, unequipped items whose master id maps to a dismantle master entry. The list then
 * shows the slice for the selected tab and page, thirty per page, with a group header wherever the
 * equipment type changes. Changing tab resets to page 0, while changing page only redraws.
 * Choosing an item switches to the dismantle top panel and passes it the selected item.
 */
using UniLinq;
using UnityEngine;
using System;
using System.Collections.Generic;


public class Panel_GarageDismantleSelect : Panel_GarageBase
{
	/// <summary>
	/// Page n shows indices n*30 to n*30+29 of the tab's list, so page 1 starts at index 30.
	/// </summary>
	const int PAGE_ITEM_MAX = 30;
	
	[Space (5)]
	public GarageItemList	m_item_list;
	public ML_UIPageChange	m_page;
	public GaragePartsItemTab	m_tab;
	public UILabel			m_tx_none;

	List<UserItemParam>		m_items = new List<UserItemParam>();



	protected void _beforeShowPanel( bool i_bFirst )
	{
		//アイテムリスト生成
		createItemInfo();

		//タブ初期化.
		m_tab.Reset();
		// Tabs 1 to 3 are enabled and tabs 4 to 6 disabled, so only those three can be browsed.
		m_tab.BtnEnable(1, true);	//キャラ
		m_tab.BtnEnable(3, true);	//戦車
		m_tab.BtnEnable(2, true);	//動物
		m_tab.BtnEnable(4, false);	//工具
		m_tab.BtnEnable(5, false);	//素材
		m_tab.BtnEnable(6, false);	//特殊

		//初期表示
		m_tab.sel = 1;	//キャラ
		//変更時の動作-	作ったリストの更新
		m_tab.action = (int sel)=>{
			reloadList();
		};

		reloadList();
		_endRady();
		m_StateMachine.Goto(this._wait);
	}
	protected void _beforeShutPanel( bool i_bFirst )
	{
		_endRady();
		m_StateMachine.Goto(this._wait);
	}

	[HideInInspector] public override void StartPanel()
	{
		this.m_StateMachine.Goto(this._beforeShowPanel);
		base.StartPanel();
	}
	[HideInInspector] public override void ShutPanel()
	{
		this.m_StateMachine.Goto(this._beforeShutPanel);
		base.ShutPanel();
	}

	void createItemInfo()
	{
		m_items.Clear();

		// 武器
		Global.param.user.user_character_weapon_list.Do(e =>
		{
			if( e.Value.is_protect == 0 )
			{
				var ci = new UserItemParam(e.Value);
				if( !ci.is_equip )
					if(isDismantleItem(e.Value.item_id))
						m_items.Add(ci);
			}
		});
		// 衣装
		Global.param.user.user_character_armor_list.Do(e =>
		{
			if( e.Value.is_protect == 0 )
			{
				var ci = new UserItemParam(e.Value);
				if( !ci.is_equip )
					if(isDismantleItem(e.Value.item_id))
						m_items.Add(ci);
			}
		});
		// パーツ
		Global.param.user.user_tank_parts_list.Do(e =>
		{
			if( e.Value.is_protect == 0 )
			{
				// For tank parts, bases and other tank items, an entry is also skipped when its
				// user_item_id is not positive.
				var ci = new UserItemParam(e.Value);
				if( !ci.is_equip )
					if( ci.user_item_id > 0 )
						if(isDismantleItem(e.Value.item_id))
							m_items.Add(ci);
			}
		});
		// 本体
		Global.param.user.user_tank_base_list.Do(e =>
		{
			if( e.Value.is_protect == 0 )
			{
				var ci = new UserItemParam(e.Value);
				if( !ci.is_equip )
					if( ci.user_item_id > 0 )
						if(isDismantleItem(e.Value.item_id))
							m_items.Add(ci);
			}
		});
		// その他
		Global.param.user.user_tank_other_list.Do(e =>
		{
			if( e.Value.is_protect == 0 )
			{
				var ci = new UserItemParam(e.Value);
				if( !ci.is_equip )
					if( ci.user_item_id > 0 )
						if(isDismantleItem(e.Value.item_id))
							m_items.Add(ci);
			}
		});

		m_items.Sort(UserItemParam.SortItem);
	}
	bool isDismantleItem(string mst_item_id)
	{
		var split_array = mst_item_id.Split('_');
		// Ids with more than two underscore-separated segments are cut to their first two before
		// matching dismantle_item_id, so a_b_c matches a_b and a_b is used as it is.
		var key = (split_array.Length <= 2) ? mst_item_id : string.Join("_", split_array, 0, 2);
		foreach(var m in Global.param.master.mst_dismantle_list)
		{
			if(m.Value.dismantle_item_id == key)
			{
				return true;
			}
		}
		return false;
	}

	void setList()
	{
		m_item_list.ClearItem();

		//現在のページのアイテムをリストアップ.
		var work = this.getItemList(m_tab.sel);
		int page_start = m_page.now * PAGE_ITEM_MAX;
		string viwe_eq = string.Empty;
		for(int i=page_start ; i<(page_start+PAGE_ITEM_MAX) ; i++)
		{
			if( i >= work.Count )
				break;

			{
				string eq_type = m_item_list.GetEqTypeString(work[i]);
				// A header goes in whenever the equipment type differs from the previous item's;
				// its count comes from GetKindCount over all collected items, not only this page.
				if( viwe_eq != eq_type )
				{
					this.m_item_list.AddEqType(eq_type, this.m_item_list.GetKindCount(work[i], this.m_items));
					viwe_eq = eq_type;
				}
			}
			m_item_list.AddItem( work[i] );
		}
		m_item_list.Reposition();

		//なかった時の記述.
		if( m_item_list.GetCount() == 0 )
		{
			// Tabs 3 and 2 get their own empty message, and any other tab falls back to the
			// character one.
			StringTableKeys.KEY k = StringTableKeys.KEY.decompose_item_no_chracter;
			switch(m_tab.sel)
			{
			case 3:		k = StringTableKeys.KEY.decompose_item_no_tank;	break;	//戦車
			case 2:		k = StringTableKeys.KEY.decompose_item_no_animal;	break;	//動物
			}

			m_tx_none.text = TextGet.GetText(k);
		}
		else
		{
			m_tx_none.text = string.Empty;
		}
	}
	void reloadList()
	{
		setPage(0);

		setList();
	}
	void setPage(int page_now)
	{
		//総数からページ分プ更新.
		int item_num = this.getItemNum(m_tab.sel);
		this.updatePage(page_now, item_num);
	}
	void updatePage( int page_now, int item_num)
	{
		//総数からページ分プ更新.
		int num;
		// Zero or one item gives one page; otherwise the count is rounded up, so 61 items give 3
		// pages.
		if( item_num > 1 )
		{
			num = (int)System.Math.Ceiling((double)item_num / (double)PAGE_ITEM_MAX);
		}
		else
		{
			num = 1;
		}

		m_page.max = num;
		m_page.now = page_now;
	}
	int getItemNum(int category)
	{
		int num = 0;
		m_items.Where(e=>e.category == category).Do(e=>{
			num ++;
		});
		return num;
	}

	List<UserItemParam> getItemList(int category)
	{
		List<UserItemParam> list = new List<UserItemParam>();
		m_items.Where(e=>e.category == category).Do(e=>{
			list.Add(e);
		});
		return list;
	}



	public void onBack()
	{
		m_scene.panelManager.PanelChangeByIndex( Defines.ePanelIndex_GarageDismantleTop );
	}

	//選択.
	public void onClick()
	{
		//先の画面に設定.
		Panel_GarageDismantleTop panel = (Panel_GarageDismantleTop)m_scene.panelManager.PanelChangeByIndex( Defines.ePanelIndex_GarageDismantleTop );
		// The selected item is handed over after the switch, through the panel that
		// PanelChangeByIndex returns.
		panel.SetUserItemParam( m_item_list.sel_item );
	}

	public void onChangePage()
	{
		this.setList();
	}
}
