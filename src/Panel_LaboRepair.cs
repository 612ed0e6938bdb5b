/*
 * Lists the player's tanks that have state 0 and an empty rental_tank_id, 30 to a page, and runs a
 * repair sequence for the selected one. Rows come from getTankList, which sorts through
 * PartyDataUtil and then filters. getItemNum and getLpZeroNum count the same set, to size the
 * pager and to pick the voice clip played on opening. Confirming the check modal puts the
 * SimpleStateMachine into _effect, which plays a movie clip, waits for its loop label, shows a
 * done alert and reloads the list when that alert is closed. Every click handler returns early
 * while _effect is the current state.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class Panel_LaboRepair : ML_UIPanelBase
{

	private const int PAGE_ITEM_MAX = 30;

	public LaboScene m_scene;

	public MLUIMovieClipLabo m_MovieClip;

	[Space(5)]
	public UILabel m_tx_gold;
	public UIButton m_bt_ok;
	public UIButton m_bt_filter;
	public UILabel m_tx_filter;
	public UILabel m_tx_sort;
	public UILabel m_tx_msg;
	public UILabel m_tx_none;
	public GameObject m_obj_none;

	[Space(5)]
	public LaboItemList m_item_list;
	public ML_UIPageChange m_page;

	[Header("Prefab")]
	public LaboModalRepairCheck m_mo_check;
	public UITankSortModal m_mo_sort;

	SimpleStateMachine m_StateMachine;
	SortData m_sort;    // ソートデータ
	private PartyDataUtil partyUtil;
	private TankDataIndex tankIndex;
	private TankDataUtil tankUtil;
	public PartyPanalViewData myViewData = null;

	/**
	 * 初期化
	 */
	void Start()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);

		if (partyUtil == null)
		{
			partyUtil = PartyDataUtil.Instance;
		}
		if (null == tankIndex)
		{
			tankIndex = TankAssemblerAPI.TankDatas;
		}
		// Labels are fixed once here and the filter button stays disabled, since tanks have no
		// filter; the empty-list text is set only here, and setList just toggles its object.
		m_sort = new SortData();
		m_tx_sort.text = ((PartyDataUtil.SortType_Tank) m_sort.SortTypeCode).ToString();
		m_tx_msg.text = TextGet.GetText(StringTableKeys.KEY.drub_repair_choose_tank);
		m_tx_none.text = "      " + TextGet.GetText(StringTableKeys.KEY.drub_repair_no_tank);
		m_bt_filter.isEnabled = false;
		m_tx_filter.text = string.Empty;

		m_item_list.is_repair = true;
	}

	void Update()
	{
		m_StateMachine.Update();
	}

	void OnDestroy()
	{

	}

	// パネル表示前
	protected void _beforeShowPanel(bool i_bFirst)
	{
		m_scene.HideHeaderFooder();
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	// パネル非表示前
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	// パネル表示前
	[HideInInspector]
	public override void StartPanel()
	{
		AppUtility.SetGoldToLabel(m_tx_gold);
		reloadList();

		m_scene.bgManager.DisplayBg(UIBgManager.BgKind.bg08_labo01);

		// Example: with 3 eligible tanks, all 3 at lp 0 or below plays the first voice pair, 1 of
		// 3 plays the second, and none plays the third; with no eligible tanks zero_num is 0, so
		// the third pair plays.
		int num = getItemNum();
		int zero_num = getLpZeroNum();
		if (num > 0 && zero_num == num)
		{
			string[] pathArray = { "10010_0038", "10010_0039" };
			AudioManager.PlayVoice(pathArray.RandomElement(), true);
		}
		else if (zero_num > 0)
		{
			string[] pathArray = { "10010_0034", "10010_0035" };
			AudioManager.PlayVoice(pathArray.RandomElement(), true);
		}
		else
		{
			string[] pathArray = { "10010_0026", "10010_0027" };
			AudioManager.PlayVoice(pathArray.RandomElement(), true);
		}

		m_StateMachine.Goto(_beforeShowPanel);

		base.StartPanel();
	}

	// パネル非表示前
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();
	}

	#region update function

	/**
	 * 演出
	 */
	void _effect(bool i_bFirst)
	{
		// The first tick starts the clip, and later ticks poll until it is showing and at its loop
		// label.
		if (i_bFirst)
		{
			m_MovieClip.Play("s_mc_labo_repair");
		}
		else
		{
			if (m_MovieClip.IsShow() && m_MovieClip.IsCurrentLabel("loop"))
			{
				string[] pathArray = { "10010_0030", "10010_0031" };
				AudioManager.PlayVoice(pathArray.RandomElement(), true);
				// Closing the alert stops and hides the clip and rebuilds the list from page 0.
				m_scene.modalManager.GetComponent<UIModalGeneralPurpose>()
					  .Alert(
						  TextGet.GetText(StringTableKeys.KEY.drub_repair_done),
						  () =>
						  {
							  m_MovieClip.Stop();
							  m_MovieClip.Hide();
							  reloadList();
						  });
				// Leaving _effect at once stops the alert from opening again on the next frame and
				// lets the click handlers run again.
				m_StateMachine.Goto(_wait);
			}
		}
	}

	/**
	 * リスト設定
	 */
	void setList()
	{
		int start_num = m_page.now * PAGE_ITEM_MAX;
		m_item_list.ClearItem();
		List<NR_parts_user_tank> list = getTankList();
		for (int i = start_num; i < start_num + PAGE_ITEM_MAX; i++)
		{
			if (i >= list.Count)
			{
				break;
			}
			// The third argument is whether the tank still has lp above zero, and the second is
			// false here, while the recovery panel passes true.
			m_item_list.AddTank(list[i], false, list[i].lp > 0);
		}
		m_item_list.Reposition();

		m_obj_none.SetActive(m_item_list.GetCount() == 0);
	}

	/**
	 * リスト再セット
	 */
	void reloadList()
	{
		setPage(0);
		setList();
	}

	/**
	 * ページ設定
	 */
	void setPage(int page_now)
	{
		updatePage(page_now, getItemNum());
	}

	/**
	 * ページ設定
	 */
	void updatePage(int page_now, int item_num)
	{
		int page_max;
		if (item_num > 1)
		{
			// Same rule as the recovery panel: 31 tanks give 2 pages, and 0 or 1 tank gives 1
			// page.
			page_max = (int)Math.Ceiling((double)((double)item_num / PAGE_ITEM_MAX));
		}
		else
		{
			page_max = 1;
		}
		m_page.max = page_max;
		m_page.now = page_now;
	}

	/**
	 * アイテム表示数取得
	 */
	int getItemNum()
	{
		int num = 0;
		foreach (var t in Global.param.user.user_tank_list)
		{
			// Uses the same rental and state checks as getTankList, so the page count fits the
			// rows.
			if (string.IsNullOrEmpty(t.Value.rental_tank_id) && t.Value.state == 0)
			{
				num++;
			}
		}
		return num;
	}

	/**
	 * 表示するタンクリストを取得
	 */
	List<NR_parts_user_tank> getTankList()
	{
		List<NR_parts_user_tank> list = new List<NR_parts_user_tank>();
		if (tankUtil == null)
		{
			tankUtil = TankDataUtil.Instance;
			tankUtil.LoadAllUserData(null);
		}
		List<AssembleParamBase> srcList = partyUtil.GetParamList(tankIndex.tanks, false);
		partyUtil.SortDataItems(ref srcList, m_sort.SortTypeCode, m_sort.SortUpBotCode);
		foreach (AssembleParamBase d in srcList)
		{
			NR_parts_user_tank tankData = Global.param.user.GetUserTankData(int.Parse(d.id));
			if (!string.IsNullOrEmpty(tankData.rental_tank_id)) continue;
			if (tankData.state != 0) continue;
			list.Add(tankData);
		}
		return list;
	}

	/**
	 * ランプが0のタンクの数を取得
	 */
	int getLpZeroNum()
	{
		int num = 0;
		foreach (var t in Global.param.user.user_tank_list)
		{
			// Counts the eligible tanks whose lp is 0 or below; only StartPanel uses it, to choose
			// a voice pair.
			if (string.IsNullOrEmpty(t.Value.rental_tank_id) && t.Value.state == 0 && t.Value.lp <= 0)
			{
				num++;
			}
		}
		return num;
	}

	#endregion

	#region OnClick

	public void onBack()
	{
		// Ignored while the repair effect is running.
		if (m_StateMachine.CheckState(_effect)) return;
		m_scene.panelManager.PanelChangeByIndex((int)MLLaboPanelManager.Panel_Kind.Top);
	}

	public void onClickOk()
	{
		if (m_StateMachine.CheckState(_effect)) return;

		NR_parts_user_tank data = Global.param.user.GetUserTankData(m_item_list.select);
		m_scene.modalManager.Open<LaboModalRepairCheck>(m_mo_check)
			.Args(data)
			.Callback(f =>
				{
					// A true result starts the effect; false leaves the panel idle.
					if (f)
					{
						m_StateMachine.Goto(_effect);
					}
				});
	}

	public void onClickStatus()
	{
		if (m_StateMachine.CheckState(_effect)) return;

		// The view data is created on the first use and reused afterwards with only its id
		// updated; panel 4 receives it before the switch.
		if (myViewData == null)
		{
			myViewData = new PartyPanalViewData(m_item_list.select.ToString(), gameObject, MLPartyPanelManager.ViewMode.LandShip);
		}
		else
		{
			myViewData.id = m_item_list.select.ToString();
		}
		ML_UIPanelBase panel;
		panel = m_scene.panelManager.GetPanel(4);
		panel.m_ExData = myViewData;
		m_scene.panelManager.PanelChangeByIndex(4);
	}

	public void onChangePage()
	{
		if (m_StateMachine.CheckState(_effect)) return;

		setList();
	}

	public void onSort()
	{
		if (m_StateMachine.CheckState(_effect))
		{
			return;
		}

		m_scene.modalManager.Open<UITankSortModal>(m_mo_sort)
			.Args(m_sort)
			.Callback(sort =>
			{
				m_sort = sort;
				m_tx_sort.text = ((PartyDataUtil.SortType_Tank) m_sort.SortTypeCode).ToString();
				reloadList();
			});
	}

	#endregion
}
