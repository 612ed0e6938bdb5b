/*
 * Shows a paged list of the player's characters or tanks whose lp is below 5, and opens an LP
 * recovery modal for the selected one. The tab field chooses which list is built. reloadList goes
 * back to page 0 and rebuilds the rows from getCharaList or getTankList, which sort through
 * PartyDataUtil and then filter, while getItemNum counts the same kind of set to size the pager.
 * The filter and sort modals write their results back into fields and reload. A successful
 * recovery refreshes the ticket label and the current tab. Show and shut requests go through a
 * SimpleStateMachine that Update ticks every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UniLinq;

public class Panel_LaboRecovery : ML_UIPanelBase
{

	/// <summary>
	/// Rows per page: page n shows list indices n*30 up to n*30+29, and updatePage divides the item
	/// count by this value.
	/// </summary>
	private const int PAGE_ITEM_MAX = 30;

	public LaboScene m_scene;
	public UILabel m_tx_ticket;
	public UIButton m_bt_lp;
	public UIButton m_bt_filter;
	public UIToggle m_tg_chara;
	public UIToggle m_tg_tank;
	public UILabel m_tx_filter;
	public UILabel m_tx_sort;
	public UILabel m_tx_none;
	public GameObject m_obj_none;

	[Space(5)]
	public LaboItemList m_item_list;
	public ML_UIPageChange m_page;

	[Header("Prefab")]
	public MetalShopModalBuyMTTop buyTicketModal;
	public UiLpRexoveryModal lpRexoveryModal;
	public UIFilterModal m_mo_filter;
	public UIAvatarSortModal m_mo_sortChara;
	public UITankSortModal m_mo_sortTank;

	SimpleStateMachine m_StateMachine;
	TAB m_tab;				// 現在のタブ
	int m_filter;			// 職業フィルタ
	SortData m_sortChara;	// ソートデータ
	SortData m_sortTank;
	/// <summary>
	/// partyUtil, avatarIndex and tankIndex are filled in Start when still null; avatarUtil and
	/// tankUtil are filled on the first list build for their tab.
	/// </summary>
	private PartyDataUtil partyUtil;
	private AvatarDataIndex avatarIndex;
	private AvatarDataUtil avatarUtil;
	private TankDataIndex tankIndex;
	private TankDataUtil tankUtil;
	public PartyPanalViewData myViewData = null;

	enum TAB
	{
		CHARA,
		TANK
	}


	/// <summary>
	/// Sets the defaults once, so later StartPanel calls keep whatever tab, filter and sort the
	/// player last left, and the machine starts idle in _wait.
	/// </summary>
	void Start()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
		m_filter = 0;
		m_sortChara = new SortData();
		m_sortTank = new SortData();
		m_tab = TAB.CHARA;

		if (partyUtil == null)
		{
			partyUtil = PartyDataUtil.Instance;
		}
		if (null == avatarIndex)
		{
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
		}
		if (null == tankIndex)
		{
			tankIndex = TankAssemblerAPI.TankDatas;
		}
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
		// Entered through the state machine from StartPanel; after hiding the scene header and
		// footer and calling _endRady it returns to _wait so it runs only once per show.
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
		updateTicket();

		m_scene.bgManager.DisplayBg(UIBgManager.BgKind.bg08_labo01);

		// Re-selecting the stored tab rebuilds the list from page 0, and it also plays that tab's
		// voice clip each time the panel opens.
		if (m_tab == TAB.CHARA)
		{
			onClickHuman();
		}
		else
		{
			onClickTank();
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

	/**
	 * リスト設定
	 */
	void setList()
	{
		// Example: page 2 starts at index 60; each loop stops at 90 or at the list end, whichever
		// comes first, so the last page can be short.
		int start_num = m_page.now * PAGE_ITEM_MAX;
		m_item_list.ClearItem();
		if (m_tab == TAB.CHARA)
		{
			List<NR_parts_user_character> list = getCharaList();
			for (int i = start_num; i < start_num + PAGE_ITEM_MAX; i++)
			{
				if (i >= list.Count)
				{
					break;
				}
				m_item_list.AddChara(list[i], true, true);
			}
		}
		else
		{
			List<NR_parts_user_tank> list = getTankList();
			for (int i = start_num; i < start_num + PAGE_ITEM_MAX; i++)
			{
				if (i >= list.Count)
				{
					break;
				}
				m_item_list.AddTank(list[i], true, true);
			}
		}
		m_item_list.Reposition();

		// The empty message depends on the tab, and m_obj_none is shown whenever this page
		// received no rows.
		if (m_item_list.GetCount() == 0)
		{
			if (m_tab == TAB.CHARA)
			{
				m_tx_none.text = "      " + TextGet.GetText(StringTableKeys.KEY.recover_lp_no_character);
			}
			else
			{
				m_tx_none.text = "      " + TextGet.GetText(StringTableKeys.KEY.recover_lp_no_tank);
			}
		}

		m_obj_none.SetActive(m_item_list.GetCount() == 0);
	}

	/**
	 * リスト再セット
	 */
	void reloadList()
	{
		// Returns to the first page because a new tab, filter or sort can change how many items
		// there are.
		setFilterMsg();
		setPage(0);
		setList();
	}

	/**
	 * ページ設定
	 */
	void setPage(int page_now)
	{
		int item_num = getItemNum();
		updatePage(page_now, item_num);
	}

	/**
	 * ページ設定
	 */
	void updatePage(int page_now, int item_num)
	{
		int page_max;
		// Example: 61 items give ceil(61/30) = 3 pages; 0 or 1 item gives 1 page, so the pager
		// never has zero pages.
		if (item_num > 1)
		{
			page_max = (int)Math.Ceiling((double)item_num / (double)PAGE_ITEM_MAX);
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
		if (m_tab == TAB.CHARA)
		{
			// Applies the same class filter (0 means all classes), helper_user_id of 0 and lp
			// below 5 checks as getCharaList; tanks only need lp below 5, as in getTankList.
			foreach (KeyValuePair<long, NR_parts_user_character> t in Global.param.user.user_character_list)
			{
				if (m_filter != 0 && t.Value.character_class != m_filter)
				{
					continue;
				}
				NR_parts_user_character_param character_data = Global.param.user.GetUserCharacterParamData(t.Value.user_character_id);
				if (character_data.helper_user_id.Equals(0) && character_data.lp < 5)
				{
					num++;
				}
			}
		}
		else
		{
			Global.param.user.user_tank_list.Do(m => { if (m.Value.lp < 5) num++; });
		}
		return num;
	}



	/**
	 * 表示するキャラリストを取得
	 */
	List<NR_parts_user_character> getCharaList()
	{
		List<NR_parts_user_character> list = new List<NR_parts_user_character>();
		// The first character list build creates AvatarDataUtil and loads all user data; later
		// builds reuse it.
		if (avatarUtil == null)
		{
			avatarUtil = AvatarDataUtil.Instance;
			avatarUtil.LoadAllUserData();
		}
		// The whole param list is sorted before filtering, so the kept rows stay in the chosen
		// order; d.id is parsed as an int to look up the user character, and int.Parse throws if
		// it is not numeric.
		List<AssembleParamBase> srcList = partyUtil.GetParamList(avatarIndex.avatars, false);
		partyUtil.SortDataItems(ref srcList, m_sortChara.SortTypeCode, m_sortChara.SortUpBotCode);
		foreach (AssembleParamBase d in srcList)
		{
			NR_parts_user_character character_data = Global.param.user.GetUserCharacterData(int.Parse(d.id));
			if (m_filter != 0 && character_data.character_class != m_filter)
			{
				continue;
			}
			if (character_data.helper_user_id.Equals(0) && d.lp < 5)
			{
				list.Add(character_data);
			}
		}
		return list;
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
		// Same sort-then-filter flow as getCharaList, without the class or helper checks.
		List<AssembleParamBase> srcList = partyUtil.GetParamList(tankIndex.tanks, false);
		partyUtil.SortDataItems(ref srcList, m_sortTank.SortTypeCode, m_sortTank.SortUpBotCode);
		foreach (AssembleParamBase d in srcList)
		{
			NR_parts_user_tank tankData = Global.param.user.GetUserTankData(int.Parse(d.id));
			if (tankData.lp < 5)
			{
				list.Add(tankData);
			}
		}
		return list;
	}



	/**
	 * 絞込ラベル更新
	 */
	void setFilterMsg()
	{
		// Tanks have no class filter, so the label is cleared on that tab.
		if (m_tab == TAB.CHARA)
		{
			m_tx_filter.text = MLTextUtility.GetFilterJobText(m_filter);
		}
		else
		{
			m_tx_filter.text = string.Empty;
		}
	}

	/**
	 * チケット数更新
	 */
	void updateTicket()
	{
		int ticket = Global.param.user.user_param.mt_all;
		m_tx_ticket.text = ticket.ToString();
	}

	#region OnClick



	public void onBack()
	{
		m_scene.panelManager.PanelChangeByIndex((int)MLLaboPanelManager.Panel_Kind.Top);
	}

	public void onClickLp()
	{
		LpRexoveryData data;
		if (m_tab == TAB.CHARA)
		{
			// m_item_list.select is the id of the chosen row, and the flag passed to
			// LpRexoveryData is false for characters and true for tanks.
			var data1 = AvatarDataUtil.Instance.GetWorkStatus(m_item_list.select);
			data = new LpRexoveryData(data1,false);
		}
		else
		{
			var data1 = TankDataUtil.Instance.GetWorkStatus(m_item_list.select);
			data = new LpRexoveryData(data1, true);
		}

		m_scene.modalManager.Open<UiLpRexoveryModal>(lpRexoveryModal)
			.Args(data)
			.Callback(f =>
				{
					// Only a non-null result with NomalEnd refreshes anything; re-running the tab
					// handler rebuilds from page 0, so an item whose lp is now 5 or more drops out
					// of the list.
					if (f != null && LpRexoveryData.LP_RECOVERY_CODE.NomalEnd.Equals(f.returnCode))
					{
						updateTicket();
						if (m_tab == TAB.CHARA)
						{
							onClickHuman();
						}
						else
						{
							onClickTank();
						}
					}
				});
	}

	public void onClickStatus()
	{
		ML_UIPanelBase panel;
		if (m_tab == TAB.CHARA)
		{
			// The target panel is fetched before the switch and given its m_ExData afterwards;
			// index 5 is used for characters and 4 for tanks.
			panel = m_scene.panelManager.GetPanel(5);
			m_scene.panelManager.PanelChangeByIndex(5);
		}
		else
		{
			panel = m_scene.panelManager.GetPanel(4);
			m_scene.panelManager.PanelChangeByIndex(4);
		}

		var data = new PartyPanalViewData(m_item_list.select.ToString(), gameObject, MLPartyPanelManager.ViewMode.LandShip);
		panel.m_ExData = data;
	}



	public void onClickHuman()
	{
		m_tab = TAB.CHARA;
		m_tg_chara.value = true;
		// Only this tab offers filtering; onClickTank disables the button.
		m_bt_filter.isEnabled = true;

		// The sort label shows the enum name of the stored sort code.
		m_tx_sort.text = ((PartyDataUtil.SortType_Avatar)m_sortChara.SortTypeCode).ToString();


		reloadList();

		// Picks one of the two voice clips at random each time the tab is selected.
		string[] pathArray = { "10010_0008", "10010_0009" };
		AudioManager.PlayVoice(pathArray.RandomElement(), true);
	}

	public void onClickTank()
	{
		m_tab = TAB.TANK;
		m_tg_tank.value = true;
		m_bt_filter.isEnabled = false;

		m_tx_sort.text = ((PartyDataUtil.SortType_Tank)m_sortTank.SortTypeCode).ToString();


		reloadList();

		string[] pathArray = { "10010_0010", "10010_0011" };
		AudioManager.PlayVoice(pathArray.RandomElement(), true);
	}

	public void onChangePage()
	{
		// Keeps the current filter and sort and only rebuilds the rows for m_page.now.
		setList();
	}

	public void OnClickAddTicket()
	{
		m_scene.modalManager.Open<MetalShopModalBuyMTTop>(buyTicketModal).Args(m_scene.modalManager);
	}

	public void onClickFilter()
	{
		// Does nothing on the tank tab, where there is no class filter.
		if (m_tab == TAB.TANK) return;

		m_scene.modalManager.Open<UIFilterModal>(m_mo_filter)
			.Args(m_filter)
			.Callback(filter =>
					  {
						  // The modal returns the new class code, where 0 clears the filter, and
						  // the reload goes back to page 0.
						  m_filter = filter;
						  reloadList();
					  });
	}

	public void onSort()
	{
		if (m_tab == TAB.CHARA)
		{
			m_scene.modalManager.Open<UIAvatarSortModal>(m_mo_sortChara)
				.Args(m_sortChara)
				.Callback(sort =>
						  {
						  	 // Each tab keeps its own SortData, so switching tabs restores that
						  	 // tab's last order.
						  	 m_sortChara = sort;
						  	 m_tx_sort.text = ((PartyDataUtil.SortType_Avatar)m_sortChara.SortTypeCode).ToString();
						     reloadList();
						  });
		}
		else
		{
			m_scene.modalManager.Open<UITankSortModal>(m_mo_sortTank)
				.Args(m_sortTank)
				.Callback(sort =>
						  {
						  	m_sortTank = sort;
						  	m_tx_sort.text = ((PartyDataUtil.SortType_Tank)m_sortTank.SortTypeCode).ToString();
						      reloadList();
						  });
		}
	}

	#endregion
}
