/*
 * Shows the user's unequipped warehouse items under category tabs, 30 rows per page, with a type
 * bar before each run of same-type rows, and lets the user lock, discard or use them.
 * createItemInfo rebuilds the shared model m_items from the global user data, and setList draws
 * the current tab and page into pooled row and bar objects. m_item holds the last clicked row, so
 * throwing, using and locking act on it. In multi mode, per-item throw_check flags in m_items
 * gather a batch to discard. The server's seen flags are saved before the list changes, and the
 * click and page steps finish on later state-machine updates driven from Update.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class Panel_Warehouse : ML_UIPanelBase
{
	/// <summary>Master table numbers of an item (MLConstantEnum.TABLE_TYPE numbers).</summary>
	enum TableType
	{
		TABLE_TYPE_WEAPON = 1,
		TABLE_KIND_ARMOR = 2,
		TABLE_KIND_TANK_BASE = 3,
		TABLE_KIND_TANK = 4,
		TABLE_KIND_TANK_SHELL = 5,
		TABLE_KIND_TANK_OTHER = 6,
		TABLE_KIND_TOOL = 7,
	}

	/// <summary>Warehouse scene panels by index (MLWarehousePanelManager.Panel_Kind).</summary>
	enum SectionIdx
	{
		GETCHARACTER = (int)MLWarehousePanelManager.Panel_Kind.Target,
		IDX_ChangeScoutDuty = (int)MLWarehousePanelManager.Panel_Kind.OperratorChange01,
	}

	/// <summary>
	/// Rows per page; setList and updatePage both derive page bounds from it.
	/// </summary>
	private const int PAGE_ITEM_MAX = 30;
	/// <summary>
	/// Cap on items checked at once in multi-discard mode, enforced by isCheckFull in onClickItem.
	/// </summary>
	private const int THROW_ITEM_MAX = 30;
	private const int GROUP_LIST = 11;	// リスト用ToggleGroupは、UIPanelで使われているToggleGroup(Shuffで使用)よりも小さい数字を使用する。

	public WarehouseScene m_scene;

	[Space(5f)]
	public UIToggle m_tg_throw_all = null;
	public UIButton m_bt_throw_one = null;
	public UIButton m_bt_throw_pair = null;
	public UIButton m_bt_use_pair = null;
	public ML_UIPageChange m_page = null;
	public GaragePartsItemTab m_tab = null;
	public UIScrollView m_scrollview = null;
	public UILabel m_tx_none = null;
	public UILabel m_tx_total_num = null;
	public UILabel m_tx_money = null;

	[Header("Modal")]
	public ModalThrowCheck m_mo_throw_check;
	public ModalThrowMultiCheck m_mo_throw_multi_check;
	public UIModal m_mo_throw_num;
	public ModalOpChangeCheck m_mo_opchange_check;

	[Header("Prefab")]
	public MLUIPartsListItem m_item_prefab = null;
	public MLUIPartsEquipTypeBar m_eqtype_prefab = null;

	/// <summary>
	/// Pooled row objects indexed by position on the page; hidden rather than destroyed between
	/// pages and reused by setList.
	/// </summary>
	private List<GameObject> m_item_list = new List<GameObject>();
	/// <summary>
	/// Pooled type-bar objects indexed by the order the bars appear on the page.
	/// </summary>
	private List<GameObject> m_type_list = new List<GameObject>();
	/// <summary>
	/// Row the user last clicked. Throw, use, lock and the detail modal all read it, and
	/// resetSelect clears it to null.
	/// </summary>
	private UserItemParam m_item = null;
	private SimpleStateMachine m_StateMachine = null;
	/// <summary>
	/// Created once in createOperator and reused; only the tool id is rewritten on each use.
	/// </summary>
	private Panel_OperSelect.OperSelectExData	m_exData;
	[HideInInspector]
	public List<NGUIEventDelegate> onAction = new List<NGUIEventDelegate>();
	/// <summary>
	/// Every warehouse item across all tabs. It is rebuilt by createItemInfo, and its throw_check
	/// flags carry the multi-discard selection across pages.
	/// </summary>
	List<UserItemParam> m_items = new List<UserItemParam>();

	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	void Start()
	{
		// The grid orders children by local z, which setList assigns so type bars sort ahead of
		// their rows.
		GameObject grid = m_scrollview.transform.GetChild(0).gameObject;
		UIGrid ui_grid = grid.GetComponent<UIGrid>();
		ui_grid.sorting = UIGrid.Sorting.Custom;
		ui_grid.onCustomSort = SortByLocalPositionZ;
		m_tab.Reset();
		m_tab.sel = 1;
		// On a tab change, seen flags are first saved for the rows still shown. Then the single
		// selection is dropped, while multi-mode checks survive, and the list reloads at page 0.
		m_tab.action = delegate(int sel) {
			saveCheckList(()=> {
				if(!this.m_tg_throw_all.value) {
					resetSelect();
				}
				setThrowUseButton();
				reloadList();
			});
		};
	}

	void Update ()
	{
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
		destroyList();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// The model must be rebuilt before reloadList, because the list reads m_items.
		createItemInfo();
		reloadList();
		m_tg_throw_all.value = false;
		// The mode toggle is cleared first, so onChangeMode sets up single-select buttons and row
		// toggles.
		onChangeMode();	
		updateHeader();
		
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	[HideInInspector]
	public override void StartPanel()
	{
		m_scene.bgManager.DisplayBg(UIBgManager.BgKind.bg02_mypage02, null);
		// Showing is deferred to the state machine, so _beforeShowPanel runs on its next update.
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}
	
	void S_CLICK(bool bFirst)
	{
		// After a click, the button enable state is refreshed once, then control returns to _wait.
		if(bFirst)
		{
			updateThrowUseButton();
			m_StateMachine.Goto(_wait);
		}
	}
	
	void S_PAGE(bool bFirst)
	{
		// Nothing happens on the entering call; the reset and toggle enabling run on the next
		// update.
		if(bFirst)
		{
			return;
		}

		bool multi = this.m_tg_throw_all.value;
		if(!multi) {
			resetSelect();
		}

		// Row toggles stay enabled only in single mode; in multi mode a click flips check marks
		// instead.
		m_item_list.Do( e => {
			var item = e.GetComponent<MLUIPartsListItem>();
			item.EnableToggle(!multi);
		});

		m_StateMachine.Goto(_wait);
	}

    void setPage(int page_now)
    {
		int item_num = getItemNum( m_tab.sel );
		updatePage(page_now, item_num);
	}

	void updatePage(int page_now, int item_num)
	{
        int page_max;
        // Pages round up: for example, 61 items / 30 = 2.03, which gives 3 pages. With 0 or 1
        // items there is one page.
        if(item_num > 1)
        {
            page_max = (int)Math.Ceiling(item_num/(double)PAGE_ITEM_MAX);
        }
        else
        {
            page_max = 1;
        }

		m_page.max = page_max;
        m_page.now = page_now;
	}

	void setList()
	{
        clearList();

        List<UserItemParam> items = getItemList(m_tab.sel);
        List<string> items_info = new List<string>();

        // m_page.now is zero-based, so page 1 starts at item index 30.
        int page_from = m_page.now*PAGE_ITEM_MAX;

        GameObject grid = m_scrollview.transform.GetChild(0).gameObject;
        UIGrid ui_grid = grid.GetComponent<UIGrid>();

        GameObject go;
		MLUIPartsListItem pli;
		string eq_type = string.Empty;
		int type_index = 0;
        for(int j = page_from; j < page_from+PAGE_ITEM_MAX; j++)
        {
            if(j >= items.Count) break;
            UserItemParam item = items[j];

			// 区切り
			string new_type = getEqTypeString(item);
			// A new bar is placed whenever the type label differs from the previous row's label,
			// starting from an empty label.
			if(eq_type != new_type) {
				go = (type_index < m_type_list.Count) ? m_type_list[type_index] : null;
				if (go == null) {
					go = NGUITools.AddChild (grid, m_eqtype_prefab.gameObject);
					m_type_list.Add (go);
				}
				else {
					go.SetActive(true);
				}
				// The bar takes z = j + type_index before the increment, and its rows take it
				// after. For example, the first row gets bar z=0 and row z=1; a new type at j=2
				// gets bar z=3 and row z=4. This keeps each bar above its rows.
				go.transform.localPosition = new Vector3(0f, 0f, j+type_index);

				var bar = go.GetComponent<MLUIPartsEquipTypeBar>();
				// The count shown on the bar covers the whole category and is not limited to this
				// page.
				bar.SetParam(new_type, getKindCount(item));

				eq_type = new_type;
				type_index++;
			}

            // Row objects are indexed by position on the page, so page 2's first item reuses the
            // same object as page 1's.
            int i = j-page_from;
            go = (i < m_item_list.Count) ? m_item_list[i] : null;
            if (go == null) {
                go = NGUITools.AddChild (grid, m_item_prefab.gameObject);
                m_item_list.Add (go);
                pli = go.GetComponent<MLUIPartsListItem>();
				// Only newly created rows are added to the group, since pooled rows already belong
				// to it.
				pli.ToggleGroup(GROUP_LIST);
            }
			else {
				pli = go.GetComponent<MLUIPartsListItem>();
			}
			go.SetActive(true);
			go.transform.localPosition = new Vector3(0f, 0f, j + type_index);
			
            pli.SetParam( item, onClickItem );
			// The check mark reflects throw_check, so multi-mode selections made on other pages
			// reappear.
			pli.ShowCheck(item.throw_check);
        }

		// Reposition applies the custom z sort after all rows and bars are active.
		ui_grid.Reposition();
		m_scrollview.ResetPosition();

		updateNoneMsg();
	}

	private void destroyList()
	{
		// Full teardown is used only on destroy; page and tab changes use clearList, which keeps
		// the pool.
		m_item_list.Do(item => GameObject.DestroyImmediate(item));
		m_item_list.Clear();
		m_type_list.Do(item => GameObject.DestroyImmediate(item));
		m_type_list.Clear();
	}

	void clearList()
	{
		m_item_list.Do( e => e.SetActive(false) );
		m_type_list.Do( e => e.SetActive(false) );
	}

	void createDetailModal()
	{
		var modal = UIModalItemDetailPack.FindObjectOfType<UIModalItemDetailPack>();
		// Lock toggles in the detail modal go straight to lockItem for m_item.
		modal.action_lock = lockItem;

		// Modal result 0 means discard, skipped for disposable items, and 1 means use. The item's
		// seen flag is saved before either action runs.
		var action = new Action<int>(e => {
			saveCheckOne(m_item.mst_id, () => {
				updatePartsItemList();
				if(e == 0) {
					if(m_item.is_disposable != 1) throwSimple();
				}
				else if(e == 1) checkUse();
			});
		});
	
		modal.SetUserItem(m_item.item_property_user, action);
	}

	void createThrowNumModal()
	{
		var action = new Action<int>(e => {
			// A count of 0 or less cancels the discard without opening the confirm modal.
			if(e > 0) createThrowModal(e);
		});
		var modal = m_scene.modalManager.Open<UIModalPassingDataForItemNum>( m_mo_throw_num.GetComponent<UIModal>() ).Callback(action).modal;

		var mdl = modal.GetComponent<ModalThrowNum>();
		mdl.SetParam(m_item, m_item.num);
	}

	void createThrowModal(int num)
	{
		m_scene.modalManager.Open<ModalThrowCheck>( m_mo_throw_check ).Args(m_item, num).Callback(e => {
			if(e) {
				// After a confirmed discard, the model is rebuilt from global data, the selection
				// is cleared, and the list returns to page 0 with a fresh header count.
				var genmodal = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
				genmodal.Alert( TextGet.GetText(StringTableKeys.KEY.warehouse_modal_discard_done) );
				createItemInfo();
				resetSelect();
				reloadList();
				updateHeader();
			}
		});
	}

	void createThrowMultiModal()
	{
		List<UserItemParam> sel_items = new List<UserItemParam>();

		// The batch comes from all of m_items, so checks made on pages that are not shown are
		// included.
		m_items.Where(item=>item.throw_check).Do(item => {
			sel_items.Add(item);
		});

		m_scene.modalManager.Open<ModalThrowMultiCheck>( m_mo_throw_multi_check ).Args(sel_items).Callback(e => {
			if(e) {
				var genmodal = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
				genmodal.Alert( TextGet.GetText(StringTableKeys.KEY.warehouse_modal_discard_done) );
				createItemInfo();
				resetSelect();
				reloadList();
				updateHeader();
			}
		});
	}

	void createUseModal()
	{
		var genmodal = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
		genmodal.Alert( m_item.description );
	}

	/// 隊員を変更するか確認ダイアログを作る
	void createOperator()
	{
		m_scene.modalManager.Open<ModalOpChangeCheck>( this.m_mo_opchange_check ).Callback(e => {
			if(e) {
				// 確認ダイアログで「はい」
				if(m_exData == null) {
					m_exData = new Panel_OperSelect.OperSelectExData();	
					m_exData.m_PanelManager	= this.m_scene.panelManager;
					m_exData.m_BackPanel = gameObject;
				}
				// The current tool's id is set on every call, so a reused m_exData never carries a
				// previous tool.
				m_exData.m_UserToolId = this.m_item.user_item_id;
				// 索敵専門担当者を変える画面へ
				var panel = m_scene.panelManager.PanelChangeByIndex((int)SectionIdx.IDX_ChangeScoutDuty, false);
				panel.m_ExData = m_exData;
			}
		});
	}

	void checkUse()
	{
		// m_item must hold a tool, because the cast fails on other item types.
		var item = (NR_parts_user_tool)m_item.item_property_user;
		if (item.master_data.tool_effect_id == "change_operator") {
			// 索敵専門担当者の変更チケットの場合
			createOperator();
		}
		else if (item.master_data.target_1 == 2 && item.master_data.target_2 == 1) {
			// The tool id is kept on the scene for the target panel, which the panel switch then
			// opens.
			m_scene.user_tool_id = item.user_tool_id;
			m_scene.panelManager.PanelChangeByIndex((int)SectionIdx.GETCHARACTER, false);
		}
		else {
			createUseModal();
		}
	}

	void reloadList()
	{
		// Every reload returns to the first page.
		setPage(0);
		setList();
	}

	void resetSelect()
	{
		m_item = null;
		m_item_list.Do( e => {
			var pli = e.GetComponent<MLUIPartsListItem>();
			pli.ShowCheck(false);
			pli.SetToggle(false);
		});
		// Flags are cleared on every item in the model, not only on the visible rows, which ends
		// any multi-mode batch.
		m_items.Do( e => e.throw_check = false );
		updateThrowUseButton();
	}

	private void lockItem(bool f)
	{
		// Exactly one of these ids gets the item id, chosen by table_type, and the others are sent
		// as 0. Unknown table types send all zeros.
		long user_character_weapon_id = 0;
		long user_character_armor_id = 0;
		long user_tank_base_id = 0;
		long user_tank_parts_id = 0;
		long user_tank_other_id = 0;
		long user_tank_shell_id = 0;
		long user_tool_id = 0;

		int protect_flg = f ? 1 : 0;
		switch(m_item.table_type) {
			case (int)TableType.TABLE_TYPE_WEAPON: user_character_weapon_id = m_item.user_item_id; break;
			case (int)TableType.TABLE_KIND_ARMOR: user_character_armor_id = m_item.user_item_id; break;
			case (int)TableType.TABLE_KIND_TANK_BASE: user_tank_base_id = m_item.user_item_id; break;
			case (int)TableType.TABLE_KIND_TANK: user_tank_parts_id = m_item.user_item_id; break;
			case (int)TableType.TABLE_KIND_TANK_OTHER: user_tank_other_id = m_item.user_item_id; break;
			case (int)TableType.TABLE_KIND_TANK_SHELL: user_tank_shell_id = m_item.user_item_id; break;
			case (int)TableType.TABLE_KIND_TOOL: user_tool_id = m_item.user_item_id; break;
		}
		// ロック状態の変更を通信
		NReq_store_protect_item api  = new NReq_store_protect_item();
		api.start(
			user_character_weapon_id,
			user_character_armor_id,
			user_tank_base_id,
			user_tank_parts_id,
			user_tank_other_id,
			user_tank_shell_id,
			user_tool_id,
			protect_flg, (NReq_store_protect_item.ResponseData res) =>
		{
			// The blocker started right after the request is released before any other handling,
			// including on error.
			InteractionBlocker.End();
			if (ErrorCheck.ResponceErrorCheck(res.header, true) == false)
			{
				Global.param.user.SetUserCharacterWeapon(res.user_character_weapon);
				Global.param.user.SetUserCharacterArmor(res.user_character_armor);
				Global.param.user.SetUserTankBase(res.user_tank_base);
				Global.param.user.SetUserTankParts(res.user_tank_parts);
				Global.param.user.SetUserTankOther(res.user_tank_other);
				Global.param.user.SetUserTankShell(res.user_tank_shell);
				Global.param.user.SetUserTool(res.user_tool);

				// The first non-null record returned updates m_item. For shells and tools, every
				// m_items entry with that id and table type is updated instead.
				if (res.user_character_weapon != null) {
					m_item.SetData(res.user_character_weapon);
				}
				else if (res.user_character_armor != null) {
					m_item.SetData(res.user_character_armor);
				}
				else if (res.user_tank_base != null) {
					m_item.SetData(res.user_tank_base);
				}
				else if (res.user_tank_parts != null) {
					m_item.SetData(res.user_tank_parts);
				}
				else if (res.user_tank_other != null) {
					m_item.SetData(res.user_tank_other);
				}
				else if (res.user_tank_shell != null) {
					m_items.Where(e => e.user_item_id == res.user_tank_shell.user_tank_shell_id).Do(e => {
						if(e.table_type == (int)TableType.TABLE_KIND_TANK_SHELL) e.SetData(res.user_tank_shell);
					});
				}
				else if (res.user_tool != null) {
					m_items.Where(e => e.user_item_id == res.user_tool.user_tool_id).Do(e => {
						if(e.table_type == (int)TableType.TABLE_KIND_TOOL) e.SetData(res.user_tool);
					});
				}
				updatePartsItemList();

				// Lock state decides whether throwing is allowed, so the buttons are re-evaluated.
				updateThrowUseButton();
			}
		});
		InteractionBlocker.Start();
	}

	private void setThrowUseButton()
	{
		bool ban = false;
		bool multi = this.m_tg_throw_all.value;
		if(!multi) {
			// Per updateNoneMsg, tabs 4 and 5 are the tool tabs. In single mode they show the
			// throw and use pair instead of the lone throw button.
			if(m_tab.sel == 4 || m_tab.sel == 5) {
				ban = true;
			}
		}
		m_bt_throw_one.gameObject.SetActive(!ban);
		m_bt_throw_pair.gameObject.SetActive(ban);
		m_bt_use_pair.gameObject.SetActive(ban);
	}

	private void updateThrowUseButton()
	{
		bool throw_is = false;
		bool use_is = false;

		bool multi = this.m_tg_throw_all.value;
		if(multi) {
			// In multi mode, only throwing can be enabled, and only when at least one item is
			// checked.
			foreach(var item in m_items) {
				if(item.throw_check) {
					throw_is = true;
					break;
				}
			}
		}
		else {
			// In single mode, the first toggled row decides both buttons. Throwing requires the
			// item to be neither protected nor disposable.
			foreach(var item in m_item_list) {
				var pli = item.GetComponent<MLUIPartsListItem>();
				if(pli.GetToggle()) {
					if(pli.item.is_protect == 0 && pli.item.is_disposable == 0) {
						throw_is = true;
					}
					use_is = (pli.item.store_use_flag > 0);
					break;
				}
			}
		}

		m_bt_throw_one.isEnabled = throw_is;
		m_bt_throw_pair.isEnabled = throw_is;
		m_bt_use_pair.isEnabled = use_is;
	}

	private void createItemInfo()
	{
		// 倉庫内のユーザーが持ってるアイテム全再生成
		m_items.Clear();

		// キャラクター武器追加
		var wp_list = Global.param.user.GetNotEquipUserCharacterWeaponList();
		wp_list.Do(e => {
			m_items.Add( new UserItemParam(e.Value) );
		});

		// キャラクター装備品追加
		var am_list = Global.param.user.GetNotEquipUserCharacterArmorList();
		am_list.Do( e => {
			m_items.Add( new UserItemParam(e.Value) );
		});

		// 戦車装備品追加
		var tp_list = Global.param.user.GetNotEquipUserTankPartsList();
		tp_list.Do( e => {
			m_items.Add( new UserItemParam(e.Value) );
		});

		// 戦車底盤追加
		Global.param.user.GetNotEquipUserTankBaseList().Do( e => {
			// Tank bases with negative ids are left out of the warehouse.
			if(0 > e.Value.user_tank_base_id){//IDが負の戦車は表示しない
				return;
			}
			m_items.Add( new UserItemParam(e.Value) );
		});

		// 戦車その他追加
		Global.param.user.GetNotEquipUserTankOtherList().Do( e => {
			m_items.Add( new UserItemParam(e.Value) );
		});

		// キャラクター用アイテム追加
		var list = new List<NR_parts_user_tool>();
		Global.param.user.user_tool_list.Do( e => {
			// Tools and shells with a stack count of zero are skipped. The remaining stacks are
			// then wrapped into item params with their own num.
			if(e.Value.num > 0) list.Add(e.Value);
		});
		var wraps = list.Cast<IItemPropertyUser>().SplitToWrap().ToArray();
		wraps.Do(tool => {
			m_items.Add(new UserItemParam((NR_parts_user_tool)tool.item_property_user, tool.num));
		});

		// 戦車用アイテム追加
		var list2 = new List<NR_parts_user_tank_shell>();
		Global.param.user.user_tank_shell_list.Do( e => {
			if(e.Value.num > 0) list2.Add(e.Value);
		});
		var wraps2 = list2.Cast<IItemPropertyUser>().SplitToWrap().ToArray();
		wraps2.Do(tank_shell => {
			m_items.Add(new UserItemParam((NR_parts_user_tank_shell)tank_shell.item_property_user, tank_shell.num));
		});

		// Sorting the full model makes each category filter come out in this order. setList relies
		// on that order to group rows under type bars.
		m_items.Sort(UserItemParam.SortItem);
	}

	private int getItemNum( int category )
	{
		// カテゴリで絞り込み
		int num = 0;
		// The category equals the tab number, so this counts what getItemList returns.
		m_items.Where( e => e.category == category ).Do( e => {
			num++;
		});
		return num;
	}

	private List<UserItemParam> getItemList ( int category )
	{
		// カテゴリで絞り込み
		List<UserItemParam> ret = new List<UserItemParam>();
		m_items.Where( e => e.category == category ).Do( e => {
			ret.Add(e);
		});
		return ret;
	}

	private MLUIPartsListItem getPartsItem(UserItemParam item)
	{
		foreach(var obj in m_item_list)
		{
			var pli = obj.GetComponent<MLUIPartsListItem>();
			if( pli.item.user_item_id == item.user_item_id &&
				pli.item.table_type == item.table_type )
			{	// 同じアイテムならOKとする
				return pli;
			}
		}
		return null;
	}

	private void updatePartsItemList()
	{
		foreach(var obj in m_item_list)
		{
			var pli = obj.GetComponent<MLUIPartsListItem>();
			pli.UpdateParam();
		}
	}

	private bool isCheckThrow()
	{
		foreach (var item in m_items) {
			if(item.throw_check) {
				return true;
			}
		}
		return false;
	}

	private void updateHeader()
	{
		// The header shows the total against the capacity, for example "45/200".
		int total = Global.param.user.GetWarehouseContentsNum();
		int max = Global.param.user.user_detail.store_max;
		m_tx_total_num.text = total.ToString() + "/" + max.ToString();

		AppUtility.SetGoldToLabel(m_tx_money);
	}

	private int getKindCount(UserItemParam item)
	{
		int num = 0;

		// MTだけ別集計
		if(item.item_property_user.mt_price > 0) {
			num = m_items.Where( e => e.category == item.category && e.item_property_user.mt_price > 0 ).Count();
		}
		else {
			// MT以外
			// カテゴリ、テーブル種別、種別、種類で絞り込み(武器は種類で絞り込まない)
			num = m_items.Where( e => e.category == item.category && e.item_property_user.mt_price <=0 && e.table_type == item.table_type && e.type == item.type && 
				(item.table_type == (int)TableType.TABLE_TYPE_WEAPON || e.kind == item.kind) ).Count();
		}
		return num;
	}

	private string getEqTypeString(UserItemParam item)
	{
		// Any non-zero MT price puts the item under the MT bar, whatever its table.
		if(item.item_property_user.mt_price != 0) {
			return TextGet.GetText(StringTableKeys.KEY.ITEM_MT);
		}
		switch(item.table_type) {
		case (int)TableType.TABLE_TYPE_WEAPON:
			return TextGet.GetText(StringTableKeys.KEY.ITEM_TYPE_WEAPON);
		case (int)TableType.TABLE_KIND_ARMOR:
			return MLTextUtility.GetCharaArmorTypeText(item.type);
		case (int)TableType.TABLE_KIND_TOOL:
			return MLTextUtility.GetToolKindText(item.kind);
		case (int)TableType.TABLE_KIND_TANK_BASE:
			return MLTextUtility.GetTankBaseTypeText(item.type);
		case (int)TableType.TABLE_KIND_TANK:
		case (int)TableType.TABLE_KIND_TANK_SHELL:
		case (int)TableType.TABLE_KIND_TANK_OTHER:
			return MLTextUtility.GetTankPartsTypeText(item.type, item.kind);
		default:
			return "?";
		}
	}

	public static int SortByLocalPositionZ(Transform a, Transform b)
	{
		var pos_a = a.localPosition;
		// The comparison sorts ascending by z, matching the ordering that setList assigns.
		return pos_a.z.CompareTo(b.localPosition.z);
	}

	private bool isCheckFull()
	{
		int ct = 0;
		m_items.Where( e => e.throw_check == true ).Do( e => {
			ct++;
		});
		// Reaching 30 counts as full, so a 31st check is refused.
		return (ct >= THROW_ITEM_MAX);
	}

	// リストにアイテムがなかった場合のメッセージ
	private void updateNoneMsg()
	{
		bool show_empty = false;
		// An active bar means the page shows rows, because setList activates a bar when the first
		// row's label differs from the empty starting label.
		foreach(var obj in m_type_list) {
			if(obj.activeSelf) {
				show_empty = true;
				break;
			}
		}
		if(show_empty) {
			m_tx_none.text = string.Empty;
			return;
		}
		var strTblKey = StringTableKeys.KEY.warehouse_list_item_no_character_equip;
		// Tabs with no entry here keep the character-equipment message.
		switch(m_tab.sel) {
		case 1: strTblKey = StringTableKeys.KEY.warehouse_list_item_no_character_equip; break;
		case 3: strTblKey = StringTableKeys.KEY.warehouse_list_item_no_tank_equip; break;
		case 2: strTblKey = StringTableKeys.KEY.warehouse_list_item_no_animal_equip; break;
		case 4: strTblKey = StringTableKeys.KEY.warehouse_list_item_no_character_tool; break;
		case 5: strTblKey = StringTableKeys.KEY.warehouse_list_item_no_tank_tool; break;
		case 6: strTblKey = StringTableKeys.KEY.warehouse_list_item_no_material; break;
		};
		m_tx_none.text = TextGet.GetText(strTblKey);
	}

	private void saveCheckAll(System.Action action)
	{
		var item_ids = new List<string>();
		m_items.Do(e => {
			// Master ids are deduplicated, so stacks that share an id produce one lookup.
			if(!item_ids.Contains(e.mst_id)) item_ids.Add(e.mst_id);
		});
		saveCheck(item_ids, ()=>{action();});
	}

	private void saveCheckList(System.Action action)
	{
		var item_ids = new List<string>();
		// Only active rows, which are the ones on the shown page, are marked as seen.
		m_item_list.Where(e => e.activeSelf == true).Do(e => {
			MLUIPartsListItem pli = e.GetComponent<MLUIPartsListItem>();
			if(!item_ids.Contains(pli.item.mst_id)) item_ids.Add(pli.item.mst_id);
		});
		saveCheck(item_ids, ()=>{action();});
	}

	private void saveCheckOne(string item_id, System.Action action)
	{
		var item_ids = new List<string>();
		item_ids.Add(item_id);
		saveCheck(item_ids, ()=>{action();});
	}

	private void saveCheck(List<string> item_ids, System.Action action)
	{
		var user_get_item_ids = new List<string>();
		item_ids.Do(item_id => {
			var data = Global.param.user.GetUserGetItemDataByItemId(item_id, false);
			// Only records not yet checked are sent; they are joined with commas, for example
			// "12,15".
			if(data != null && data.is_check == 0) {
				user_get_item_ids.Add(data.user_get_item_id.ToString());
			}
		});
		if(user_get_item_ids.Count > 0) {
			string user_get_item_id = string.Join(",", user_get_item_ids.ToArray());
			var api = new NReq_user_check();
			api.start( string.Empty, string.Empty, string.Empty, string.Empty, user_get_item_id, string.Empty, string.Empty, string.Empty, string.Empty, (NReq_user_check.ResponseData res) => {
				InteractionBlocker.End();
				if (ErrorCheck.ResponceErrorCheck(res.header, true) == false) {
					Global.param.user.SetUserGetItemList(res.user_get_item);
				}
				// The continuation runs even when the response has an error, so the list still
				// updates.
				action();
			});
			InteractionBlocker.Start();
		}
		else {
			// With nothing to save, the continuation runs at once without a request.
			action();
		}
	}

	public void onBack()
	{
		// Seen flags for every warehouse item are saved before leaving for the my-page scene.
		saveCheckAll(()=>{
			MLSceneManager.ChangeScene("MyPageScene", null);
			Global.commParam.bGoFacilities = false;
		});
	}

	public void onThrow()
	{
		bool multi = this.m_tg_throw_all.value;
		if( multi )
		{
			createThrowMultiModal();
		}
		else
		{
			throwSimple();
		}
	}

	private void throwSimple()
	{
		// Stacks larger than one ask for a quantity first; single items go straight to
		// confirmation.
		if(m_item.num > 1) {
			createThrowNumModal();
		}
		else {
			createThrowModal(m_item.num);
		}
	}

	public void onUse()
	{
		checkUse();
	}

	public void onChangeMode()
	{
		// Switching modes always drops any checks and the single selection.
		resetSelect();
		setThrowUseButton();

		bool multi = this.m_tg_throw_all.value;
		m_item_list.Do( e => {
			var item = e.GetComponent<MLUIPartsListItem>();
			item.EnableToggle(!multi);
		});
	}

	[HideInInspector]
	public void onClickItem(MLUIPartsListItem.CMD cmd, UserItemParam item)
	{
		m_item = item;
		if(cmd ==  MLUIPartsListItem.CMD.SELECT) {
			UIButton btn = UIButton.current;
			if( btn != null )
			{	// ボタン押してたら(トグルのオート枠外し)
				// The row is the clicked button's parent, so rows must keep their button as a
				// direct child.
				MLUIPartsListItem pli = btn.transform.parent.GetComponent<MLUIPartsListItem>();
				bool multi = this.m_tg_throw_all.value;
				if( multi )
				{	// 複数選択
					// Unchecking is still allowed when the limit is reached; only adding a 31st
					// check is refused.
					if(this.m_item.throw_check==false && isCheckFull()) {
						var genmodal = m_scene.modalManager.GetComponent<UIModalGeneralPurpose>();
						genmodal.Alert( TextGet.GetText(StringTableKeys.KEY.warehouse_modal_multiple_discard_over_caution), (System.Action)null, UIModalGeneralPurposeFlags.Caution );
						return;
					}
					// Protected or disposable items never get checked. Their mark is still
					// redrawn, so it stays unchecked.
					if(this.m_item.is_protect == 0 && this.m_item.is_disposable == 0) {
						// 破棄チェックだったら、チェックをオン・オフ
						this.m_item.throw_check = !this.m_item.throw_check;
					}
					pli.ShowCheck(this.m_item.throw_check);
				}
			}
			m_StateMachine.Goto(S_CLICK);
		}
		else {
			createDetailModal();
		}
	}

	public void onChangePage()
	{
		// Seen flags for the old page's rows are saved before setList redraws the page now set in
		// m_page.
		saveCheckList (() => {
			setList();
			m_StateMachine.Goto(S_PAGE);
		});
	}
}
