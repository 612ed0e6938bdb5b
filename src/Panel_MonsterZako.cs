/*
 * Shows the user's monster catalogue as a paged, type-filtered list driven by a small state
 * machine. On the first show it asks the scene to load user monster data, then builds and caches a
 * sorted list of displayable enemies, and the _create state fills the current page from that
 * cache. Filter and page changes rebuild the visible page from the same cache. Going back sends
 * the ids of seen entries to the server before switching to the monster top panel.
 */
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

public class Panel_MonsterZako : ML_UIPanelBase
{
	/// <summary>
	/// Rows per page; page n shows list indices n*24 up to n*24+23.
	/// </summary>
	private const int PAGE_ITEM_MAX = 24;

	[SerializeField] public HunterOfficeScene m_scene;

	[SerializeField, Space(5)] public MonsterZakoList m_scr_list;
	[SerializeField] public ML_UIPageChange m_page;
	[SerializeField] public UILabel m_tx_filter;

	[Header("Loader")]
	[SerializeField] public HunterOfficeTexLoader m_tex_loader;

	private SimpleStateMachine m_StateMachine;

	/// <summary>
	/// Filter value: 0 shows every enemy, and any other value keeps only enemies whose master type
	/// equals it.
	/// </summary>
	private int m_type;
	/// <summary>
	/// When true, the next _create rebuilds the filter label, page count and page 0, then clears
	/// this flag, so later shows keep the current rows unless a caller sets it again.
	/// </summary>
	private bool m_is_reload = true;

	private List<HunterOfficeEnemyData> m_enemy_data_list;

	public bool is_reload
	{
		set {
			m_is_reload = value;
		}
		private get {
			return m_is_reload;
		}
	}


	#region Monobehaviour

	// Use this for initialization
	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
		m_scr_list.ClearItem();
	}

	#endregion

	// ----------------------------------------------- //

	#region Callback function

	//初回表示時にコールバック
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if (i_bFirst) {
			m_scene.BgClear();
			m_scene.HideChara();
			// The enemy list is built once per panel instance; later shows go straight to _create
			// with the cached list.
			if (m_enemy_data_list == null) {
				m_scene.LoadUserMonstar(() => {
					List<HunterOfficeEnemyData> enemy_data_list = new List<HunterOfficeEnemyData>();
					Global.param.master.mst_enemy_list.Do((e) => {
						// Only enemies marked for picture display and not of master type 6 enter
						// the catalogue, which is then sorted by catalogue number.
						if (e.Value.is_disp_picture > 0 && e.Value.type != 6) {
							enemy_data_list.Add(new HunterOfficeEnemyData(e.Value));
						}
					});
					m_enemy_data_list = enemy_data_list.OrderBy(f => f.mst_enemy.no).ToList();

					m_StateMachine.Goto(_create);
				});
			}
			else {
				m_StateMachine.Goto(_create);
			}
		}
	}

	//表示するのに必要であれば作成
	void _create(bool i_bFirst)
	{
		if (is_reload) {
			reloadList();
			is_reload = false;
		}

		//表示処理終了
		_endRady();

		//待機に戻る
		m_StateMachine.Goto(_wait);
	}

	//非表示になるのにコールバック
	protected void _beforeShutPanel(bool i_bFirst)
	{
		//表示処理終了
		_endRady();

		//待機に戻る
		m_StateMachine.Goto(_wait);
	}

	//表示しなくなったのでコールバック
	void _checkNew(bool i_bFirst)
	{
		if (i_bFirst) {
			List<string> user_enemy_id_list = new List<string>();
			// Collects entries that have user data and are no longer flagged new; setList clears
			// that flag on every row it shows.
			m_enemy_data_list.Do(e => {
				if (e.user_enemy != null && !e.is_new) {
					user_enemy_id_list.Add(e.user_enemy.user_enemy_id.ToString());
				}
			});
			string user_enemy_ids = string.Join(",", user_enemy_id_list.ToArray());

			NReq_user_check request = new NReq_user_check();
			request.start("", "", "", "", "", "", "", user_enemy_ids, "",
				delegate (NReq_user_check.ResponseData res) {
					InteractionBlocker.End();
					if (!ErrorCheck.ResponceErrorCheck(res.header)) {
						Global.param.user.SetUserEnemyList(res.user_enemy);
						m_enemy_data_list.Do(e => {
							e.UpdateParam();
						});
						m_scene.panelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.MonstarTop);		// ハンター業のTOPに戻る
					}
				}
			);
			// The blocker started here is ended in the response handler, whether or not the error
			// check passes.
			InteractionBlocker.Start();
		}
	}

	#endregion

	// ----------------------------------------------- //

	#region Button function

	[HideInInspector] // ボタンのイベント設定時に表示させるため
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}
	[HideInInspector] // ボタンのイベント設定時に表示させるため
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}
	public void AfertHide()
	{
	}

	private void setList()
	{
		List<HunterOfficeEnemyData> list = getItemList(m_type);
		// Example: page 2 covers indices 48 to 71, stopping early at the end of the filtered list.
		int start = m_page.now * PAGE_ITEM_MAX;

		m_scr_list.ClearItem();
		for (int i=start;i<start+PAGE_ITEM_MAX;i++) {
			if (i >= list.Count)
				break;
			m_scr_list.AddItem(list[i], m_tex_loader);
			// Showing a row counts as having seen it, which is what _checkNew later reports.
			list[i].is_new = false;
		}
		m_scr_list.Reposition();
	}

	private void reloadList()
	{
		setFilterMsg();
		setPage(0);
		setList();
	}

	private void setPage(int page_now)
	{
		int itemNum = getItemNum(m_type);
		int maxPage;
		// Example: 50 items gives ceil(50/24) = 3 pages; 0 or 1 item gives 1 page.
		if (itemNum > 1)
			maxPage = (int)System.Math.Ceiling((double)(itemNum / (double)PAGE_ITEM_MAX));
		else
			maxPage = 1;

		m_page.max = maxPage;
		m_page.now = page_now;
	}

	private int getItemNum(int type)
	{
		if (type == 0) {
			return m_enemy_data_list.Count;
		} else {
			int num = 0;
			m_enemy_data_list.Where(e => e.mst_enemy.type == type).Do(e => {
				num++;
			});
			return num;
		}
	}

	private List<HunterOfficeEnemyData> getItemList(int type)
	{
		List<HunterOfficeEnemyData> list = new List<HunterOfficeEnemyData>();
		if (type == 0) {
			m_enemy_data_list.Do(e => {
				list.Add(e);
			});
		} else {
			m_enemy_data_list.Where(e => e.mst_enemy.type == type).Do(e => {
				list.Add(e);
			});
		}
		return list;
	}

	private void setFilterMsg()
	{
		switch (m_type) {
		case 0:
			m_tx_filter.text = "ALL";
			break;
		case 1:
			m_tx_filter.text = "バイオのみ";
			break;
		case 2:
			m_tx_filter.text = "マシーンのみ";
			break;
		case 3:
			m_tx_filter.text = "サイバーのみ";
			break;
		case 4:
			m_tx_filter.text = "ヴィーグルのみ";
			break;
		case 5:
			m_tx_filter.text = "正体不明のみ";
			break;
		default:
			break;
		}
	}

	public void onBack()
	{
		m_StateMachine.Goto(_checkNew);
	}

	public void onDetail()
	{
		var panel_detail = (Panel_ZakoDetail)m_scene.panelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.DetailZako);
		// The detail panel receives the list's current selection after the panel switch returns
		// it.
		panel_detail.mst_enemy = m_scr_list.select;
	}

	public void onClickFilter()
	{
		m_scene.modalManager.Open<ModalMonsterFilter>(m_scene.m_mo_filter)
			.Args(m_type)
			.Callback(sel => {
				// Reloading only on a changed selection keeps the current page; a reload always
				// returns to page 0.
				if (m_type != sel) {
					m_type = sel;
					reloadList();
				}
			});
	}

	public void onChangePage()
	{
		setList();
	}

	#endregion
}
