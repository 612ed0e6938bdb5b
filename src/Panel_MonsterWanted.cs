/*
 * Shows bounty monsters in pages of ten, split into three types chosen by tabs. On the first show
 * it fetches wanted data once, caches it sorted by enemy number, and then moves the state machine
 * to _create. _create rebuilds the list only when m_is_reload is set. Tab and page changes
 * recompute page count and visible rows from the cached list. onBack sends the shown ids through a
 * user check request, refreshes each entry and returns to the monster top panel.
 */
using System.Collections.Generic;
using System;
using UniLinq;
using UnityEngine;

public class Panel_MonsterWanted : ML_UIPanelBase
{
	private const int PAGE_ITEM_MAX = 10;

	public HunterOfficeScene m_scene;

	[Space(5f)]
	public UIToggle[] m_tg_tab;

	public MonsterWantedList m_scr_list;

	public ML_UIPageChange m_page;

	public UILabel m_tx_none;

	[Header("Loader")]
	public HunterOfficeTexLoader m_tex_loader;

	private SimpleStateMachine m_StateMachine;

	/// <summary>
	/// Filled by the first wanted request and kept for the life of the component, so later shows
	/// skip the request.
	/// </summary>
	private List<HunterOfficeEnemyData> m_enemy_data_list;

	[HideInInspector]
	public bool m_is_reload;

	/// <summary>
	/// Wanted type to show: 1, 2 or 3, matching tabs 0, 1 and 2 and the three empty-list messages.
	/// </summary>
	[HideInInspector]
	public int m_type;

	public long unique_id { get; set; }

	private void Awake()
	{
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
		this.m_is_reload = true;
		this.m_type = 1;
	}

	private void Start()
	{
	}

	private void Update()
	{
		this.m_StateMachine.Update();
	}

	private void OnDestroy()
	{
		this.m_scr_list.ClearItem();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// All work is gated on i_bFirst. If the request fails, no Goto follows and the panel stays
		// in this state without building a list.
		if (i_bFirst)
		{
			this.m_scene.BgClear();
			this.m_scene.HideChara();
			int type = this.m_type;
			if (type != 1)
			{
				if (type != 2)
				{
					if (type == 3)
					{
						this.m_tg_tab[2].value = true;
					}
				}
				else
				{
					this.m_tg_tab[1].value = true;
				}
			}
			else
			{
				this.m_tg_tab[0].value = true;
			}
			if (this.m_enemy_data_list == null)
			{
				NReq_hunteroffice_get_wanted nReq_hunteroffice_get_wanted = new NReq_hunteroffice_get_wanted();
				nReq_hunteroffice_get_wanted.start(delegate(NReq_hunteroffice_get_wanted.ResponseData res)
				{
					InteractionBlocker.End();
					if (!ErrorCheck.ResponceErrorCheck(res.header, true))
					{
						Global.param.master.SetMstWantedList(res.wanted);
						Global.param.user.SetUserWantedList(res.user_wanted);
						Global.param.user.SetUserEnemyList(res.user_enemy);
						List<HunterOfficeEnemyData> list = new List<HunterOfficeEnemyData>();
						res.wanted.Do(delegate(NR_parts_mst_wanted e)
						{
							list.Add(new HunterOfficeEnemyData(e));
						});
						// Sorting by the master enemy number makes page contents stable across
						// reloads.
						this.m_enemy_data_list = (from f in list
						orderby f.mst_enemy.no
						select f).ToList<HunterOfficeEnemyData>();
						this.m_StateMachine.Goto(new System.Action<bool>(this._create));
					}
				});
				// The blocker is ended at the top of the response callback, so input stays blocked
				// until the reply arrives, including on an error reply.
				InteractionBlocker.Start();
			}
			else
			{
				this.m_StateMachine.Goto(new System.Action<bool>(this._create));
			}
		}
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
	}

	private void _create(bool i_bFirst)
	{
		// Clearing the flag after the rebuild means a later show keeps the current page unless a
		// caller sets m_is_reload again.
		if (this.m_is_reload)
		{
			this.reloadList();
			this.m_is_reload = false;
		}
		this._endRady();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
	}

	private void _checkNew(bool i_bFirst)
	{
		if (i_bFirst)
		{
			List<string> list = new List<string>();
			this.m_enemy_data_list.Do(delegate(HunterOfficeEnemyData e)
			{
				// Only entries with user enemy data whose is_new is false are sent. Their ids are
				// joined with commas, for example "12,15", and passed in the eighth argument slot;
				// every other slot gets string.Empty.
				if (e.user_enemy != null && !e.is_new)
				{
					list.Add(e.user_enemy.user_enemy_id.ToString());
				}
			});
			string ids = string.Join(",", list.ToArray());
			NReq_user_check nReq_user_check = new NReq_user_check();
			nReq_user_check.start(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, ids, string.Empty, delegate(NReq_user_check.ResponseData res)
			{
				InteractionBlocker.End();
				if (!ErrorCheck.ResponceErrorCheck(res.header, true))
				{
					Global.param.user.SetUserEnemyList(res.user_enemy);
					this.m_enemy_data_list.Do(delegate(HunterOfficeEnemyData e)
					{
						e.UpdateParam();
					});
					this.m_scene.panelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.MonstarTop);
				}
			});
			InteractionBlocker.Start();
		}
	}

	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(new System.Action<bool>(this._beforeShowPanel));
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new System.Action<bool>(this._beforeShutPanel));
		base.ShutPanel();
	}

	public void AfertHide()
	{
	}

	private void setList()
	{
		List<HunterOfficeEnemyData> itemList = this.getItemList(this.m_type);
		// Page n covers indices n*10 through n*10+9; for example page 2 of 23 items shows indices
		// 20 to 22, and the loop stops at Count.
		int num = this.m_page.now * 10;
		this.m_scr_list.ClearItem();
		for (int i = num; i < num + 10; i++)
		{
			if (i >= itemList.Count)
			{
				break;
			}
			this.m_scr_list.AddItem(itemList[i], this.m_tex_loader);
		}
		this.m_scr_list.Reposition();
		// An empty page gets a message chosen by m_type; otherwise the message text is cleared.
		if (this.m_scr_list.GetCount() == 0)
		{
			int type = this.m_type;
			if (type != 1)
			{
				if (type != 2)
				{
					if (type == 3)
					{
						this.m_tx_none.text = "イベント賞金首はいません";
					}
				}
				else
				{
					this.m_tx_none.text = "デイリー賞金首はいません";
				}
			}
			else
			{
				this.m_tx_none.text = "通常賞金首はいません";
			}
		}
		else
		{
			this.m_tx_none.text = string.Empty;
		}
	}

	private void reloadList()
	{
		this.setPage(0);
		this.setList();
	}

	private void setPage(int page_now)
	{
		int itemNum = this.getItemNum(this.m_type);
		int max;
		if (itemNum > 1)
		{
			// Page count is the ceiling of items over ten; for example 23 items gives 3 pages.
			// Zero or one item gives 1 page, so max never drops below 1.
			max = (int)Math.Ceiling((double)itemNum / 10.0);
		}
		else
		{
			max = 1;
		}
		this.m_page.max = max;
		this.m_page.now = page_now;
	}

	private int getItemNum(int type)
	{
		int result = 0;
		(from e in this.m_enemy_data_list
		where e.mst_wanted.type == this.m_type
		select e).Do(delegate(HunterOfficeEnemyData e)
		{
			result++;
		});
		return result;
	}

	private List<HunterOfficeEnemyData> getItemList(int type)
	{
		List<HunterOfficeEnemyData> list = new List<HunterOfficeEnemyData>();
		(from e in this.m_enemy_data_list
		where e.mst_wanted.type == type
		select e).Do(delegate(HunterOfficeEnemyData e)
		{
			list.Add(e);
		});
		return list;
	}

	public void onBack()
	{
		this.m_StateMachine.Goto(new System.Action<bool>(this._checkNew));
	}

	public void onDetail()
	{
		Panel_WantedDetail panel_WantedDetail = (Panel_WantedDetail)this.m_scene.panelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.DetailWanted);
		panel_WantedDetail.mst_wanted = this.m_scr_list.select;
	}

	public void onChangeTab(GameObject obj)
	{
		// The number is parsed from the tab object's name. Id 2 maps to type 1, id 3 maps to type
		// 2, and any other id maps to type 3, after which the list resets to page 0.
		int num = int.Parse(ML_NguiUtility.GetIdName(obj.name));
		if (num == 2)
		{
			this.m_type = 1;
		}
		else if (num == 3)
		{
			this.m_type = 2;
		}
		else
		{
			this.m_type = 3;
		}
		this.reloadList();
	}

	public void onChangePage()
	{
		this.setList();
	}
}
