/*
 * Builds and pages the list of items the player can pick for one side of a porting operation. When
 * shown, it reads the porting top panel's current frame and the item already chosen on the other
 * side, gathers eligible items from the user's weapon, armor and tank-part lists into m_items,
 * sorts them, and opens the tab for that item's category. Tab and page changes redraw from m_items
 * filtered by the selected category, thirty per page, with a header between equipment types and a
 * frame- and tab-specific message when nothing matches. Clicking an item returns to the top panel
 * and hands it the selection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

/// <summary>移植アイテム選択パネル</summary>
public class Panel_GaragePortingSelect : Panel_GarageBase
{
	/// <summary>
	/// Rows per page: setList shows indices page*30 up to page*30+29 of the category list, and
	/// updatePage divides by this to get the page count.
	/// </summary>
	private const int PAGE_ITEM_MAX = 30;

	[Space(5)]
	public GarageItemList m_item_list;
	public ML_UIPageChange m_page;
	public GaragePartsItemTab m_tab;
	public UILabel m_tx_total_num;
	public UILabel m_tx_none;
	/// <summary>
	/// Copied from the top panel in createItemInfo; FROM means the source side is being picked, TO
	/// the destination, and it changes which filters apply and which empty message is shown.
	/// </summary>
	private Panel_GaragePortingTop.FRAME m_now_frame;	// 今見ているフレーム
	private int m_start_tab;
	/// <summary>
	/// Every candidate item across all categories, rebuilt on each show; tabs only filter this list
	/// and never requery the user data.
	/// </summary>
	private List<UserItemParam> m_items = new List<UserItemParam>();

	/// <summary>アニメ開始前処理</summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// Default tab, overwritten by createItemInfo with the other side's item category when one
		// is chosen, so createItemInfo must run before m_tab.sel is assigned below.
		m_start_tab = (int)Def.FILTER_CATEGORY.CHARACTER;
		createItemInfo();

		// Shows the warehouse fill as "count/max", for example 57 items against a store_max of 200
		// gives "57/200".
		var total_num = Global.param.user.GetWarehouseContentsNum();
		var max_num = Global.param.user.user_detail.store_max;
		m_tx_total_num.text = total_num + "/" + max_num;

		m_tab.Reset();
		m_tab.BtnEnable((int)Def.FILTER_CATEGORY.CHARACTER, true);
		m_tab.BtnEnable((int)Def.FILTER_CATEGORY.TANK, true);
		m_tab.BtnEnable((int)Def.FILTER_CATEGORY.ANIMAL, true);
		m_tab.BtnEnable((int)Def.FILTER_CATEGORY.SOFT, false);
		m_tab.BtnEnable((int)Def.FILTER_CATEGORY.NPC, false);
		m_tab.BtnEnable((int)Def.FILTER_CATEGORY.AVATAR, false);
		m_tab.sel = m_start_tab;
		// Switching tabs resets to the first page and rebuilds the visible list via reloadList.
		m_tab.action = (int sel) =>
		{
			reloadList ();
		};
		reloadList ();

		_endRady();

		// アニメーション関連は終了
		m_StateMachine.Goto(_wait);
	}

	/// <summary>終了アニメ開始前処理</summary>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();

		// アニメーション関連は終了
		m_StateMachine.Goto(_wait);
	}

	/// <summary>パネルスタート(外部から参照する用)</summary>
	[HideInInspector]
	public override void StartPanel()
	{
		// ここで自分のステートを変える
		m_StateMachine.Goto(_beforeShowPanel);

		// 基底処理呼び出し
		base.StartPanel();
	}

	/// <summary>パネル終了(外部から参照する用)</summary>
	[HideInInspector]
	public override void ShutPanel()
	{
		// ここで自分のステートを変える
		m_StateMachine.Goto(_beforeShutPanel);

		// 基底処理呼び出し
		base.ShutPanel();
	}

	/// <summary>Filter選択中のアイテムリストを作る</summary>
	private void createItemInfo()
	{
		m_items.Clear();
		// The top panel is fetched by its subpanel index; its m_frame must already be set by
		// onClickItemFrom or onClickItemTo before this panel opens.
		var panel = (Panel_GaragePortingTop)m_scene.panelManager.m_Panels[(int)Def.SCENE_MENU_SUBPANEL.trade_top_porting];
		m_now_frame = panel.m_frame;

		// Takes the item on the opposite side: choosing the source looks at the chosen
		// destination, choosing the destination looks at the chosen source.
		UserItemParam sel_item = (m_now_frame == Panel_GaragePortingTop.FRAME.FROM) ? panel.m_sel_item_to : panel.m_sel_item_from;
		// キャラの移植元はtype、kindの同じアイテムしか出せないので絞る
		if (sel_item != null && m_now_frame == Panel_GaragePortingTop.FRAME.FROM)
		{
			// With a destination already chosen, the source must match it: weapons and non-body
			// armor by type, tank parts by kind, or by type when that item's type is 4.
			switch ((MLConstantEnum.TABLE_TYPE)sel_item.table_type)
			{
			case MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON:
				Global.param.user.user_character_weapon_list.Do (e =>
				{
					if (e.Value.is_protect == 0)
					{
						var item = new UserItemParam(e.Value);
						// Equipped items are skipped here, and the destination item itself is
						// excluded by its user_item_id.
						if (item.type == sel_item.type && (!item.is_equip || m_now_frame == Panel_GaragePortingTop.FRAME.TO))
						{
							// 自身が選んでいる武器は出さない
							if (item.user_item_id != sel_item.user_item_id)
							{
								m_items.Add (item);
							}
						}
					}
				});
				break;
			case MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR:
				Global.param.user.user_character_armor_list.Do (e =>
				{
					// ボディ以外
					if (e.Value.type != (int)Def.KIND_CA.BODY)
					{
						if (e.Value.is_protect == 0)
						{
							var item = new UserItemParam(e.Value);
							if (item.type == sel_item.type && (!item.is_equip || m_now_frame == Panel_GaragePortingTop.FRAME.TO))
							{
								// 自身が選んでいる武器は出さない
								if (item.user_item_id != sel_item.user_item_id)
								{
									m_items.Add (item);
								}
							}
						}
					}
				});
				break;
			case MLConstantEnum.TABLE_TYPE.TANK_PARTS:
				Global.param.user.user_tank_parts_list.Do (e =>
				{
					// Tank parts with a user_tank_parts_id of zero or less are never listed.
					if (e.Value.is_protect == 0 && e.Value.user_tank_parts_id > 0L)
					{
						var item = new UserItemParam(e.Value);
						if ((item.kind == sel_item.kind || (item.type == sel_item.type && sel_item.type == 4)) && (!item.is_equip || m_now_frame == Panel_GaragePortingTop.FRAME.TO))
						{
							// 自身が選んでいる武器は出さない
							if (item.user_item_id != sel_item.user_item_id)
							{
								m_items.Add (item);
							}
						}
					}
				});
				break;
			}
		}
		else
		{
			// With no item on the other side the id is 0, so only an item whose user_item_id is 0
			// would be excluded.
			long sel_item_id = (sel_item == null) ? 0 : sel_item.user_item_id;
			Global.param.user.user_character_weapon_list.Do (e =>
			{
				// 移植先の場合はis_protectは無視
				if (m_now_frame == Panel_GaragePortingTop.FRAME.TO || e.Value.is_protect == 0)
				{
					var item = new UserItemParam(e.Value);
					if (!item.is_equip || m_now_frame == Panel_GaragePortingTop.FRAME.TO)
					{
						// 自身が選んでいる武器は出さない
						if (item.user_item_id != sel_item_id)
						{
							m_items.Add(item);
						}
					}
				}
			});

			Global.param.user.user_character_armor_list.Do (e =>
			{
				// ボディ以外
				if (e.Value.type != (int)Def.KIND_CA.BODY)
				{
					// 移植先の場合はis_protectは無視
					if (m_now_frame == Panel_GaragePortingTop.FRAME.TO || e.Value.is_protect == 0)
					{
						var item = new UserItemParam(e.Value);
						if (!item.is_equip || m_now_frame == Panel_GaragePortingTop.FRAME.TO)
						{
							// 自身が選んでいる武器は出さない
							if (item.user_item_id != sel_item_id)
							{
								m_items.Add(item);
							}
						}
					}
				}
			});
			Global.param.user.user_tank_parts_list.Do (e =>
			{
				// 移植先の場合はis_protectは無視
				if (m_now_frame == Panel_GaragePortingTop.FRAME.TO || e.Value.is_protect == 0)
				{
					var item = new UserItemParam(e.Value);
					if (!item.is_equip || m_now_frame == Panel_GaragePortingTop.FRAME.TO)
					{
						// 運営テストのため無効
						if (e.Value.user_tank_parts_id > 0L)
						{
							// 自身が選んでいる武器は出さない
							if (item.user_item_id != sel_item_id)
							{
								m_items.Add(item);
							}
						}
					}
				}
			});
		}
		// Sorted once here so every category filter and page slice keeps the same order.
		m_items.Sort (UserItemParam.SortItem);

		if (sel_item != null)
		{
			m_start_tab = sel_item.category;
		}
	}

	private void setList()
	{
		m_item_list.ClearItem ();

		var item_list = getItemList (m_tab.sel);
		// m_page.now is zero-based: page 2 starts at index 60.
		var page = m_page.now * PAGE_ITEM_MAX;
		var type = string.Empty;
		for (int i = page; i < page + PAGE_ITEM_MAX; ++i)
		{
			if (i >= item_list.Count)
			{
				break;
			}
			// A header row is added whenever the type string differs from the previous row,
			// including the first row of each page; its count comes from the full m_items list,
			// not just this page.
			var et_type = m_item_list.GetEqTypeString (item_list [i]);
			if (type != et_type)
			{
				var kind_num = m_item_list.GetKindCount (item_list [i], m_items);
				m_item_list.AddEqType (et_type, kind_num);
				type = et_type;
			}
			m_item_list.AddItem (item_list [i]);
		}
		m_item_list.Reposition ();
		// When the list is empty, the message depends on frame and tab; tabs other than the three
		// handled fall back to the source-character message.
		if (m_item_list.GetCount () == 0)
		{
			StringTableKeys.KEY no_msg = StringTableKeys.KEY.graft_src_no_character;
			if (m_now_frame == Panel_GaragePortingTop.FRAME.FROM)
			{
				switch (m_tab.sel)
				{
				case (int)Def.FILTER_CATEGORY.CHARACTER:
					no_msg = StringTableKeys.KEY.graft_src_no_character;
					break;
				case (int)Def.FILTER_CATEGORY.TANK:
					no_msg = StringTableKeys.KEY.graft_src_no_tank;
					break;
				case (int)Def.FILTER_CATEGORY.ANIMAL:
					no_msg = StringTableKeys.KEY.graft_src_no_animal;
					break;
				}
			}
			else
			{
				switch (m_tab.sel)
				{
				case (int)Def.FILTER_CATEGORY.CHARACTER:
					no_msg = StringTableKeys.KEY.graft_dst_no_character;
					break;
				case (int)Def.FILTER_CATEGORY.TANK:
					no_msg = StringTableKeys.KEY.graft_dst_no_tank;
					break;
				case (int)Def.FILTER_CATEGORY.ANIMAL:
					no_msg = StringTableKeys.KEY.graft_dst_no_animal;
					break;
				}
			}
			m_tx_none.text = TextGet.GetText (no_msg);
		}
		else
		{
			m_tx_none.text = string.Empty;
		}
	}

	/// <summary>リストのリロード</summary>
	private void reloadList()
	{
		// Always returns to page 0 because the category count may have changed.
		var item_num = getItemNum (m_tab.sel);
		updatePage (0, item_num);
		setList ();
	}

	/// <summary>ページ設定</summary>
	private void setPage(int page_now)
	{
		var item_num = getItemNum (m_tab.sel);
		updatePage (page_now, item_num);
	}
	
	/// <summary>ページ設定</summary>
	/// <param name="page_now">現在ページ</param>
	/// <param name="item_num">アイテム数</param>
	private void updatePage(int page_now, int item_num)
	{
		// Zero or one item still gives one page; otherwise it rounds up, for example 61 items
		// gives ceil(61/30) = 3 pages.
		int max;
		if (item_num > 1)
		{
			max = (int)Math.Ceiling ((double)item_num / PAGE_ITEM_MAX);
		}
		else
		{
			max = 1;
		}
		m_page.max = max;
		m_page.now = page_now;
	}
	
	/// <summary>アイテム総数</summary>
	private int getItemNum(int category)
	{
		int num = 0;
		m_items.Where (e => e.category == category).Do (e =>
		{
			num++;
		});
		return num;
	}
	
	/// <summary>カテゴリで絞ったアイテムリストを取得</summary>
	private List<UserItemParam> getItemList(int category)
	{
		var numList = new List<UserItemParam>();
		m_items.Where (e => e.category == category).Do (e =>
		{
			numList.Add (e);
		});
		return numList;
	}

	public void onBack()
	{
		m_scene.panelManager.PanelChangeByIndex((int)Def.SCENE_MENU_SUBPANEL.trade_top_porting);
	}

	/// <summary>
	/// PanelChangeByIndex returns the top panel it switched to, which then stores the clicked item
	/// on the side recorded in its m_frame.
	/// </summary>
	public void onClick()
	{
		var porting_wnd = (Panel_GaragePortingTop)m_scene.panelManager.PanelChangeByIndex((int)Def.SCENE_MENU_SUBPANEL.trade_top_porting);
		porting_wnd.SetSelectItem (m_item_list.sel_item);
	}

	/// <summary>
	/// Paging changes only m_page.now, so the list is redrawn from the existing m_items without
	/// rebuilding it.
	/// </summary>
	public void onChangePage()
	{
		setList ();
	}
}
