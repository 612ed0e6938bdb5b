/*
 * Lists monster targets in two tabs, 30 per page. On the first show it loads user monsters,
 * requests the targets from the server, stores them globally and keeps a local copy. Later shows
 * instead drop entries whose user status is 2 from that copy. `_create` rebuilds the list only
 * while `is_reload` is set, so outside code sets it to force a refresh. Tab and page events
 * rebuild the visible page from the local list and the global user targets.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class Panel_Target : ML_UIPanelBase
{
	private enum TAB
	{
		DAILY = 1,
		WEEKLY
	}

	/// <summary>
	/// Page size. `setList` and `setPage` use the literal 30 with the same meaning.
	/// </summary>
	private const int PAGE_ITEM_MAX = 30;

	public HunterOfficeScene m_scene;

	[Space(5f)]
	public MonsterTargetList m_scr_list;

	public ML_UIPageChange m_page;

	private SimpleStateMachine m_StateMachine;

	private Panel_Target.TAB m_tab = Panel_Target.TAB.DAILY;

	private long m_unique_id;

	private List<NR_parts_mst_target> m_mst_target_list;

	/// <summary>
	/// True until the list is first built. Outside code sets it again through `is_reload` to
	/// rebuild on the next show.
	/// </summary>
	private bool m_is_reload = true;

	public bool is_reload
	{
		private get
		{
			return this.m_is_reload;
		}
		set
		{
			this.m_is_reload = value;
		}
	}

	private void Awake()
	{
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	private void Start()
	{
		this.m_is_reload = true;
	}

	private void Update()
	{
		this.m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		if (i_bFirst)
		{
			this.m_scene.HideChara();
			this.m_scene.BgClear();
			// Only the first show fetches. The blocker starts after the request is sent and ends
			// when its response arrives.
			if (this.m_mst_target_list == null)
			{
				this.m_scene.LoadUserMonstar(delegate
				{
					new NReq_hunteroffice_get_target().start(delegate(NReq_hunteroffice_get_target.ResponseData res)
					{
						InteractionBlocker.End();
						// Only a response that passes the error check stores the data and moves on
						// to `_create`.
						bool flag = !ErrorCheck.ResponceErrorCheck(res.header, true);
						if (flag)
						{
							Global.param.master.SetMstTargetList(res.target);
							Global.param.user.SetUserTargetList(res.user_target);
							this.m_mst_target_list = new List<NR_parts_mst_target>();
							foreach (NR_parts_mst_target current in res.target)
							{
								this.m_mst_target_list.Add(current);
							}
							this.m_StateMachine.Goto(new Action<bool>(this._create));
						}
					});
					InteractionBlocker.Start();
				});
			}
			else
			{
				// Walks backwards so that `RemoveAt` does not shift entries not yet checked.
				// Targets with no user record are kept.
				for (int i = this.m_mst_target_list.Count - 1; i >= 0; i--)
				{
					NR_parts_user_target userTarget = this.getUserTarget(this.m_mst_target_list[i].target_id);
					bool flag2 = userTarget == null;
					if (!flag2)
					{
						bool flag3 = userTarget.status == 2;
						if (flag3)
						{
							this.m_mst_target_list.RemoveAt(i);
						}
					}
				}
				this.m_StateMachine.Goto(new Action<bool>(this._create));
			}
		}
	}

	private void _create(bool i_bFirst)
	{
		// The built list is kept between shows unless `is_reload` was set again.
		bool is_reload = this.is_reload;
		if (is_reload)
		{
			this.reloadList();
			this.is_reload = false;
		}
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

	private void setList()
	{
		List<NR_parts_mst_target> itemList = this.getItemList(this.m_tab);
		// Page 1 with 45 entries in the tab shows indices 30 to 44; the loop stops at the end of
		// the list.
		int num = this.m_page.now * 30;
		this.m_scr_list.ClearItem();
		for (int i = num; i < num + 30; i++)
		{
			bool flag = i >= itemList.Count;
			if (flag)
			{
				break;
			}
			NR_parts_user_target i_user = this.getUserTarget(itemList[i].target_id);
			this.m_scr_list.AddItem(itemList[i], i_user);
		}
		this.m_scr_list.Reposition();
	}

	private void reloadList()
	{
		this.setPage(0);
		this.setList();
	}

	private void setPage(int page_now)
	{
		int itemNum = this.getItemNum(this.m_tab);
		int max;
		// Zero or one item gives one page. For example, 61 items give ceil(61/30) = 3 pages.
		if (itemNum > 1)
		{
			max = (int)System.Math.Ceiling((double)itemNum / 30d);
		}
		else
		{
			max = 1;
		}
		this.m_page.max = max;
		this.m_page.now = page_now;
	}

	/// <summary>
	/// Counts master targets whose type field equals the tab's enum value, 1 or 2.
	/// </summary>
	private int getItemNum(Panel_Target.TAB tab)
	{
		int num = 0;
		(from m in this.m_mst_target_list
		where m.type == (int)tab
		select m).Do(delegate(NR_parts_mst_target m)
		{
			num++;
		});
		return num;
	}

	private List<NR_parts_mst_target> getItemList(Panel_Target.TAB tab)
	{
		List<NR_parts_mst_target> list = new List<NR_parts_mst_target>();
		(from m in this.m_mst_target_list
		where m.type == (int)tab
		select m).Do(delegate(NR_parts_mst_target m)
		{
			list.Add(m);
		});
		return list;
	}

	/// <summary>
	/// Linear search of the global user targets by `target_id`. It returns the first match, or null
	/// when the target has no user record.
	/// </summary>
	private NR_parts_user_target getUserTarget(string target_id)
	{
		using (Dictionary<long, NR_parts_user_target>.Enumerator enumerator = Global.param.user.user_target_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<long, NR_parts_user_target> current = enumerator.Current;
				bool flag = current.Value.target_id == target_id;
				if (flag)
				{
					return current.Value;
				}
			}
		}
		return null;
	}

	public void onDetail()
	{
		// Switches to the zako detail panel and hands it the enemy of the selected list item.
		Panel_ZakoDetail panel_ZakoDetail = (Panel_ZakoDetail)this.m_scene.panelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.DetailZako);
		panel_ZakoDetail.mst_enemy = Global.param.master.GetMstEnemyData(this.m_scr_list.select.enemy_id, true);
	}

	public void onChangeTab(GameObject obj)
	{
		// The tab number is parsed from the clicked object's name; `int.Parse` throws if that part
		// is not numeric.
		int num = int.Parse(ML_NguiUtility.GetIdName(obj.name));
		bool flag = num == 2;
		if (flag)
		{
			this.m_tab = Panel_Target.TAB.DAILY;
		}
		else
		{
			this.m_tab = Panel_Target.TAB.WEEKLY;
		}
		// A tab change always returns to page 0.
		this.reloadList();
	}

	public void onChangePage()
	{
		this.setList();
	}
}
