/*
 * A panel that shows a searchable helper list, driven by a SimpleStateMachine ticked each Update.
 * StartPanel enters _beforeShowPanel, which restores the previous filter and page when returning
 * from a detail screen. It then requests one page of helpers and goes straight back to _wait. The
 * list is filled, and the panel is marked ready, only when the response callback runs. Shutting
 * the panel marks it ready at once, so a pending request does not block the transition.
 */
using UnityEngine;

public class Panel_Employ : ML_UIPanelBase
{
	private SimpleStateMachine 	m_StateMachine;

	public MLReqCompSearchHelper	m_ReqSearchHelper;

	public MLPanelManagerWithHF	m_PanelManager;
	public UIModalManager	m_ModalManager;

	public HelperList			m_HelperList;

	/// <summary>
	/// Also used as the request's page size and passed to the list, so the list and the server
	/// agree on rows per page.
	/// </summary>
	private readonly int	display_par_page = 15;	//!< 表示数

	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto( _wait );
	}

	void Start()
	{
	}
	
	void Update()
	{
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// パネル表示前処理
	/// </summary>
	/// <param name="i_bFirst"></param>
	protected void _beforeShowPanel( bool i_bFirst )
	{
		// These defaults apply on a first visit: all jobs, sort key 1, ascending, levels 1 to 99,
		// target 0, first page.
		int displaySelect = 0;
		int sortOder = 1;
		int alignmentOder = 1;
		int minLv = 1;
		int maxLv = 99;
		int targetOder = 0;
		int offset = 0;
		int page = 0;
		
		// 詳細画面から復帰
		if (null != m_ExData) {
			// Only HelperListTakeOverData restores state. Any other m_ExData type leaves the
			// defaults.
			var pastData = m_ExData as HelperList.HelperListTakeOverData;
			if (null != pastData) {
				displaySelect = pastData.m_FilterType;
				sortOder = pastData.m_SortType;
				alignmentOder = pastData.m_OrderType;
				minLv = pastData.m_MinLevel;
				maxLv = pastData.m_MaxLevel;
				targetOder = pastData.m_TargetType;
				offset = pastData.m_Offset;
				page = pastData.m_nowPage;
			}
		}
		
		// リストを作る情報をリクエスト
		if (null != m_ReqSearchHelper) {
			m_ReqSearchHelper.Request (
				displaySelect,
				sortOder,
				alignmentOder,
				minLv,
				maxLv,
				targetOder,
				offset,
				display_par_page,
				(MLReqCompSearchHelper resComp ) => {
					if (null != m_HelperList) {
						m_HelperList.Initialize (
							display_par_page,
							displaySelect,
							sortOder,
							alignmentOder,
							maxLv,
							minLv,
							targetOder,
							page,
							resComp.m_ResSearchHelper);
					}
					_endRady();
				});
		}
	
		// The state only lasts one tick. The request finishes asynchronously and calls _endRady
		// itself.
		m_StateMachine.Goto( _wait );
	}

	/// <summary>
	/// 出る前の処理
	/// </summary>
	/// <param name="i_bFirst"></param>
	protected void _beforeShutPanel( bool i_bFirst )
	{
		// レスポンス受ける前に捨てる可能性
		_endRady ();
		m_StateMachine.Goto( _wait );
	}

	public void AfterHide()
	{
	}

	public override void StartPanel()
	{
		// The state is switched before base.StartPanel, so the next Update runs _beforeShowPanel.
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}
	
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		
		base.ShutPanel();
	}

	public void OnBackClick()
	{
		// 戻る
		m_PanelManager.PanelChangeByIndex( (int)SalonScene.Panel_Kind.SalonTop, false );
		m_PanelManager.ShowHeader();
		m_PanelManager.ShowFooter();
	}
}
