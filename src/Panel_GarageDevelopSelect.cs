/*
 * Lists the tools that may be put into the development frame being edited on the top panel, and
 * passes the chosen tool and count back to it. Each show rebuilds the candidates from
 * Global.param.user.user_tool_list, leaving out tools already placed in the top panel's other
 * frames, sorts them and starts at page 0. Pages hold 30 entries and are drawn from m_items by the
 * page control's current page. Confirming switches back to the top panel and stores the choice in
 * its current frame.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class Panel_GarageDevelopSelect : Panel_GarageBase
{
	private const int PAGE_ITEM_MAX = 30;

	private const string BATOKIT_ID = "batokit";

	public UIModalManager m_ModalManager;

	[Space(5f)]
	public GarageItemList m_item_list;

	public ML_UIPageChange m_page;

	public UILabel m_tx_num;

	public UILabel m_tx_none;

	/// <summary>
	/// Candidate entries for the current show, sorted; rebuilt by createItemInfo and sliced into
	/// pages by setList.
	/// </summary>
	private List<UserItemParam> m_items = new List<UserItemParam>();

	protected void _beforeShowPanel(bool i_bFirst)
	{
		this.createItemInfo();
		int warehouseContentsNum = Global.param.user.GetWarehouseContentsNum();
		int store_max = Global.param.user.user_detail.store_max;
		// The label reads warehouse contents over store_max, for example "42/200".
		this.m_tx_num.text = warehouseContentsNum.ToString() + "/" + store_max.ToString();
		this.reloadList();
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShowPanel));
        base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShutPanel));
        base.ShutPanel();
	}

	private void createItemInfo()
	{
		this.m_items.Clear();
		// Panel slot 3 is cast to the top panel; its m_sel_items and m_item_frame decide what is
		// left out here.
		Panel_GarageDevelopTop panel_GarageDevelopTop = (Panel_GarageDevelopTop)base.m_scene.panelManager.m_Panels[3];
		Dictionary<long, UserItemParam> sel_items = new Dictionary<long, UserItemParam>();
		for (int i = 0; i < panel_GarageDevelopTop.m_sel_items.Length; i++)
		{
			if (panel_GarageDevelopTop.m_sel_items[i] != null)
			{
				// The frame being edited is skipped so the item it already holds stays selectable.
				// Add throws if two other frames hold the same user_item_id.
				if (i != panel_GarageDevelopTop.m_item_frame)
				{
					sel_items.Add(panel_GarageDevelopTop.m_sel_items[i].user_item_id, panel_GarageDevelopTop.m_sel_items[i]);
				}
			}
		}
		Global.param.user.user_tool_list.Do(delegate(KeyValuePair<long, NR_parts_user_tool> e)
		{
			// A tool is listed only when it is not protected, has a positive count, has kind 4 or
			// 5, and passes isEnableItem.
			if (e.Value.is_protect == 0 && e.Value.num > 0)
			{
				if (e.Value.kind == 5 || e.Value.kind == 4)
				{
					if (this.isEnableItem(sel_items, e.Value))
					{
						List<NR_parts_user_tool> list = new List<NR_parts_user_tool>();
						list.Add(e.Value);
						// SplitToWrap may turn one tool into several wrappers; each becomes its
						// own entry with that wrapper's num.
						ItemPropertyUserWrapForSell<IItemPropertyUser>[] array = list.Cast<IItemPropertyUser>().SplitToWrap<IItemPropertyUser>().ToArray<ItemPropertyUserWrapForSell<IItemPropertyUser>>();
						array.Do(delegate(ItemPropertyUserWrapForSell<IItemPropertyUser> tool)
						{
							this.m_items.Add(new UserItemParam(tool.item_property_user, tool.num));
						});
					}
				}
			}
		});
		this.m_items.Sort(new Comparison<UserItemParam>(UserItemParam.SortItem));
		if (this.m_items.Count == 0)
		{
			this.m_tx_none.text = TextGet.GetText(StringTableKeys.KEY.develop_material_none);
		}
		else
		{
			this.m_tx_none.text = string.Empty;
		}
	}

	private bool isEnableItem(Dictionary<long, UserItemParam> sel_items, NR_parts_user_tool user_tool)
	{
		// Keys of sel_items are the other frames' user_item_id values, compared here with
		// user_tool_id.
		if (sel_items.ContainsKey(user_tool.user_tool_id))
		{
			return false;
		}
		// A tool with effect id "batokit" is refused when any other frame already holds an item
		// whose master tool has that effect id, so a second frame cannot also take one.
		if ("batokit" == user_tool.master_data.tool_effect_id)
		{
			using (Dictionary<long, UserItemParam>.Enumerator enumerator = sel_items.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<long, UserItemParam> keyValuePair = enumerator.Current;
					NR_parts_mst_tool mstToolData = Global.param.master.GetMstToolData(keyValuePair.Value.mst_id, true);
					if ("batokit" == mstToolData.tool_effect_id)
					{
						return false;
					}
				}
			}
		}
		return true;
	}

	private void setList()
	{
		// First index of the page: page 2 starts at 60 and shows items 60 to 89, stopping early at
		// the end of m_items.
		int num = this.m_page.now * 30;
		this.m_item_list.ClearItem();
		for (int i = num; i < num + 30; i++)
		{
			if (i >= this.m_items.Count)
			{
				break;
			}
			this.m_item_list.AddItem(this.m_items[i]);
		}
		this.m_item_list.Reposition();
	}

	private void reloadList()
	{
		this.updatePage(0, this.m_items.Count);
		this.setList();
	}

	private void setPage(int page_now)
	{
		// Updates only the page bounds; the shown rows change when setList runs.
		this.updatePage(page_now, this.m_items.Count);
	}

	private void updatePage(int page_now, int item_num)
	{
		int max;
		if (item_num > 1)
		{
			// The page count rounds up, so 65 items give ceil(65/30) = 3 pages. 0 or 1 item gives
			// 1 page.
			max = (int)Math.Ceiling((double)((float)item_num / 30f));
		}
		else
		{
			max = 1;
		}
		this.m_page.max = max;
		this.m_page.now = page_now;
	}

	public void onBack()
	{
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopTop);
	}

	public void onClickNum()
	{
		// Defaults to 1 unless the frame being edited already holds this same item, in which case
		// its current count is offered.
		int item_num = 1;
		Panel_GarageDevelopTop panel_GarageDevelopTop = (Panel_GarageDevelopTop)base.m_scene.panelManager.m_Panels[3];
		UserItemParam userItemParam = panel_GarageDevelopTop.activetItem();
		if (userItemParam != null)
		{
			if (userItemParam.user_item_id == this.m_item_list.sel_item.user_item_id)
			{
				item_num = panel_GarageDevelopTop.activetNum();
			}
		}
		this.m_ModalManager.Open<GarageModalItemNum>(base.m_scene.m_mo_item_num).Args(this.m_item_list.sel_item, item_num).Callback(delegate(int e)
		{
			// A count of 0 or less leaves this panel open and changes nothing.
			if (e > 0)
			{
				Panel_GarageDevelopTop panel_GarageDevelopTop2 = (Panel_GarageDevelopTop)base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopTop);
				panel_GarageDevelopTop2.SetSelectItem(this.m_item_list.sel_item, e);
			}
		});
	}

	public void onClickOK()
	{
		// Confirms the chosen tool with a count of 1.
		int item_num = 1;
		Panel_GarageDevelopTop panel_GarageDevelopTop = (Panel_GarageDevelopTop)base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopTop);
		panel_GarageDevelopTop.SetSelectItem(this.m_item_list.sel_item, item_num);
	}

	public void onChangePage()
	{
		this.setList();
	}
}
